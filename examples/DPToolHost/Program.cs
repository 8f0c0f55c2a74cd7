// The control panel's part, on the stand-in driver.
using System;
using System.Collections.Generic;
using DPTopologyApp;
using IgfxDriver;
using ServiceLibrary;

// A non-null adapter name marks the driver as loaded; family 15 is what the title line reports as
// the chipset.
Driver.AdapterName = "Intel(R) HD Graphics 4600";
Driver.FamilyName = 15;
DPLeafDevice monitor = new DPLeafDevice();
monitor.rad.ucAddress = new byte[] { 1 };
Driver.Ports[1] = new List<DPLeafDevice> { monitor };
// The key's RAD text joins the address bytes with dots, so address {1} matches "1".
Driver.Monitors[(1, "1")] = "DELL P2419H";

gfxFunc gfx = new gfxFunc();
DPTopologies topologies = gfx.m_builder.topologyList;
topologies.StatesChanged += ui => Console.WriteLine($"{gfxFunc.appName}, chipset {gfx.GetChipsetID()}");
topologies.GfxUIDPTopologyInstance = "page";

// Sets the request and port each time, because each call clears both to zero.
void Run(uint request, int port)
{
    topologies.IsServiceReq = request;
    topologies.selectedPort = port;
    object service = topologies;
    gfx.callServiceLayer(ref service);
}
void ShowTopology()
{
    Run(1, 0);
    for (int i = 0; i < topologies.totalPorts; i++)
        Console.WriteLine($"Port {topologies.topologyList[i].PortType}: RAD " +
            string.Join(", ", Array.ConvertAll(topologies.topologyList[i].leaves, l => string.Join(".", l.rad.ucAddress))));
}

ShowTopology();
Run(1, 1);
Console.WriteLine($"Display: {topologies.topologyList[0].leaves[0].displayName}");
gfx.m_builder.activeDisplays = new List<CDisplayNode>
{
    new CDisplayNode { RADLinkCount = 1, RADAddress = new byte[] { 1 } },
    new CDisplayNode { bridgeNumber = 1, RADLinkCount = 2, RADAddress = new byte[] { 1, 2 } }
};
// Request 2 with port 1 writes the two builder displays as port 1's leaves, so the next listing
// shows RAD 1, 1.2.
Run(2, 1);
ShowTopology();
