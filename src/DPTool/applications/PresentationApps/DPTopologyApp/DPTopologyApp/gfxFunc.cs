/*
 * Routes service requests from the UI to the topology service library. callServiceLayer accepts
 * any object but acts only on DPTopologies. Its IsServiceReq code picks a query of all ports, a
 * display-name query for one port's chosen leaf, or writing a topology built from the Builder's
 * active displays. The request fields are cleared afterwards. Static helpers report the graphics
 * family, the localized application name and the chipset family ID.
 */
using ServiceLibrary;
using System.Collections.Generic;
using System;

namespace DPTopologyApp
{

    public class gfxFunc
    {
        public Builder m_builder;

        /////////////////////////////////////////////////////////////////////////////
        // constructor
        /////////////////////////////////////////////////////////////////////////////
        public gfxFunc()
        {
            m_builder = new Builder();
        }

        /////////////////////////////////////////////////////////////////////////////
        // callService
        /////////////////////////////////////////////////////////////////////////////
        public Object callServiceLayer(ref Object aService)
        {
            // Other types pass through unchanged, and the same object is returned whether or not
            // it was handled.
            if (aService is DPTopologies)
            {
                ServiceDPTopologies(ref aService);
            }
            return aService;
        }
        // fill topology related data per port in the the aService object
        void ServiceDPTopologies(ref Object aService)
        {
            DPTopologies topologies = (DPTopologies)aService;
            DPTopologyServices service = new DPTopologyServices();
            if (1u == topologies.IsServiceReq) // get topology
            {
                // A nonzero port means a single-port query, and the leaf index stored on that
                // port's entry picks which leaf's display names are fetched.
                if (0 != topologies.selectedPort)
                {
                    int selectedLeaf = topologies.topologyList[topologies.selectedPort - 1].SelectedLeaf;
                    service.GetDisplayNames(topologies.topologyList[topologies.selectedPort - 1].PortType,
                                            topologies.topologyList[topologies.selectedPort - 1].leaves[selectedLeaf]);
                }
                else
                {
                    // All four entries are replaced with fresh objects before the service fills
                    // them, so no data from an earlier query remains.
                    for (int i = 0; i < topologies.topologyList.Length; i++)
                        topologies.topologyList[i] = new DPTopology();

                    service.GetDPTopology(ref topologies.totalPorts, topologies.topologyList);
                }
            }
            else if (2u == topologies.IsServiceReq) // set topology
            {
                List<DPLeafDevice> leaves = new List<DPLeafDevice>();
                // Each active display becomes one leaf device, and the RAD address bytes are
                // copied into a new array so the leaf does not share the display's buffer.
                for (int i = 0; i < m_builder.activeDisplays.Count; i++)
                {
                    DPLeafDevice dev = new DPLeafDevice();
                    dev.parentIndex = (uint)m_builder.activeDisplays[i].bridgeNumber;
                    dev.bActiveDisplay = m_builder.activeDisplays[i].bDisplayActive;
                    dev.bOSAwareDisplay = m_builder.activeDisplays[i].IsOSAware;
                    dev.rad.ucTotalLinkCount = (byte)m_builder.activeDisplays[i].RADLinkCount;
                    dev.rad.ucAddress = new byte[m_builder.activeDisplays[i].RADAddress.Length];
                    m_builder.activeDisplays[i].RADAddress.CopyTo(dev.rad.ucAddress, 0);
                    leaves.Add(dev);
                }
                // The set path needs selectedPort to be a 1-based port, since the port type is
                // read from topologyList[selectedPort - 1].
                service.SetDPTopology(topologies.topologyList[topologies.selectedPort - 1].PortType, leaves);
            }

            // Both fields are cleared on every call, including for unknown codes, so each request
            // runs once and the next call does nothing until a new code is set.
            topologies.selectedPort = 0;//reinitialize the counter
            topologies.IsServiceReq = 0;
        }

        public static bool IsIrisGraphics()
        {
            return ServiceLibrary.Settings.IsIrisGraphics();
        }

        public static string appName
        {
            get
            {
                return GfxUIMetro.Utils.LoadResource(IsIrisGraphics() ? "ApplicationNameForIris" : "ApplicationName");
            }
        }

        public ulong GetChipsetID()
        {
            ulong chipID = 0;
            GRAPHICS_FAMILY_NAME fm = new GRAPHICS_FAMILY_NAME();
            bool ret = ServiceLibrary.Settings.GetDisplayDriverInformation(ref fm); //Function to check family name
            // A failed driver query yields 0 rather than an error.
            if (ret == false)
            {
                chipID = 0;
            }
            else
            {
                chipID = fm.eFamilyName;
            }
            return chipID;
        } //Get Chipset ID
    }
}
