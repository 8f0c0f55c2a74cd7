/*
 * Moves DisplayPort topology between the static Driver tables and objects the caller owns.
 * GetDPTopology copies each port's leaf list into entries the caller has already allocated.
 * GetDisplayNames looks up a single leaf's monitor name by port type and RAD. SetDPTopology
 * replaces a port's whole leaf list, so the next get returns it.
 */
using System.Collections.Generic;
using IgfxDriver;

namespace ServiceLibrary
{
    public struct DP_RAD
    {
        public byte ucTotalLinkCount;
        public byte[] ucAddress;// branch port on each link
    }
    public class DPLeafDevice
    {
        public uint parentIndex;
        public bool bActiveDisplay;
        public bool bOSAwareDisplay;
        public DP_RAD rad;
        public string displayName;
    }
    public class DPTopology
    {
        public uint PortType;
        public DPLeafDevice[] leaves;
    }
    public class CDisplayNode
    {
        public int bridgeNumber;
        public bool bDisplayActive;
        public bool IsOSAware;
        public int RADLinkCount;
        public byte[] RADAddress;
    }
    public class DPTopologyServices
    {
        // fills the caller's own elements, port by port, until the list is full
        public void GetDPTopology(ref int totalPorts, DPTopology[] topologyList)
        {
            totalPorts = 0;
            // Ports is sorted by key, so entries fill in ascending port type: ports 5, 1, 4, 2, 3
            // read into four slots give 1, 2, 3, 4, and 5 is dropped.
            foreach (KeyValuePair<uint, List<DPLeafDevice>> port in Driver.Ports)
            {
                if (totalPorts == topologyList.Length)
                    break;
                topologyList[totalPorts].PortType = port.Key;
                topologyList[totalPorts].leaves = port.Value.ToArray();
                totalPorts++;
            }
        }

        public void GetDisplayNames(uint portType, DPLeafDevice leaf)
        {
            string name;
            // A missing key leaves name null, which overwrites any earlier name; address {2, 1}
            // looks up "2.1".
            Driver.Monitors.TryGetValue((portType, string.Join(".", leaf.rad.ucAddress)), out name);
            leaf.displayName = name;
        }

        public void SetDPTopology(uint portType, List<DPLeafDevice> leaves)
        {
            Driver.Ports[portType] = leaves;
        }
    }
}
