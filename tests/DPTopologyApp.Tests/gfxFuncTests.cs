/*
 * Drive gfxFunc the way the panel does: set a request and port on the builder's topologies, pass
 * them as a ref object to callServiceLayer, then check the result against the static Driver
 * tables. Request 1 at port 0 reads all ports, request 1 at port 1 names the selected leaf's
 * monitor, and request 2 writes the builder's displays to the selected port. Driver is static, so
 * the topology tests clear Ports first.
 */
using System.Collections.Generic;
using IgfxDriver;
using ServiceLibrary;
using Xunit;

namespace DPTopologyApp.Tests
{
    // one class: the tests share the stand-in driver, so they run one after another
    public class gfxFuncTests
    {
        /// <summary>
        /// rad is a struct field, so its address can be set in place through leaf.rad.
        /// </summary>
        static DPLeafDevice Leaf(params byte[] rad)
        {
            DPLeafDevice leaf = new DPLeafDevice();
            leaf.rad.ucAddress = rad;
            return leaf;
        }

        // one request, as the panel makes it
        static DPTopologies Call(gfxFunc gfx, uint request, int port)
        {
            DPTopologies topologies = gfx.m_builder.topologyList;
            topologies.IsServiceReq = request;
            topologies.selectedPort = port;
            object service = topologies;
            gfx.callServiceLayer(ref service);
            // Every call is expected to clear the request and port, so each call must set both
            // again.
            Assert.Equal(0u, topologies.IsServiceReq);
            Assert.Equal(0, topologies.selectedPort);
            return topologies;
        }

        [Fact]
        public void GetReadsThePortsInOrderAtMostFour()
        {
            Driver.Ports.Clear();
            // The ports go in out of order and one more than the list holds, so the result must
            // come back sorted with port 5 cut off.
            foreach (uint port in new uint[] { 5, 1, 4, 2, 3 })
                Driver.Ports[port] = new List<DPLeafDevice> { Leaf() };
            DPTopologies topologies = Call(new gfxFunc(), 1, 0);
            Assert.Equal(4, topologies.totalPorts);
            for (uint i = 0; i < 4; i++)
            {
                Assert.Equal(i + 1, topologies.topologyList[i].PortType);
                Assert.Equal(Driver.Ports[i + 1], topologies.topologyList[i].leaves);
            }
        }

        [Fact]
        public void GetNamesTheMonitorAtTheSelectedLeafsPortAndRAD()
        {
            Driver.Ports.Clear();
            Driver.Ports[1] = new List<DPLeafDevice> { Leaf(1), Leaf(2, 1) };
            Driver.Monitors[(1, "2.1")] = "DELL U2415";
            // Port 2's entry has the same RAD as leaf 0 but another port type, so leaf 0 must stay
            // unnamed.
            Driver.Monitors[(2, "1")] = "on port 2";
            gfxFunc gfx = new gfxFunc();
            DPTopology port = Call(gfx, 1, 0).topologyList[0];
            port.SelectedLeaf = 1;
            Call(gfx, 1, 1);
            // Asking for leaf 0 after naming leaf 1 checks that only the selected leaf is written.
            port.SelectedLeaf = 0;
            Call(gfx, 1, 1);
            Assert.Equal("DELL U2415", port.leaves[1].displayName);
            Assert.Null(port.leaves[0].displayName);
        }

        [Fact]
        public void SetGivesThePortTheBuildersDisplays()
        {
            Driver.Ports.Clear();
            Driver.Ports[1] = new List<DPLeafDevice> { Leaf() };
            Driver.Ports[2] = new List<DPLeafDevice> { Leaf() };
            gfxFunc gfx = new gfxFunc();
            Call(gfx, 1, 0);
            // Each field maps to a leaf field checked below: bridgeNumber 3 becomes parentIndex 3,
            // and RADLinkCount 2 becomes ucTotalLinkCount.
            CDisplayNode display = new CDisplayNode { bridgeNumber = 3, bDisplayActive = true, IsOSAware = true, RADLinkCount = 2, RADAddress = new byte[] { 2, 1 } };
            gfx.m_builder.activeDisplays = new List<CDisplayNode> { display };
            // Port 2 is entry 1 once the ports are reread, while port 1's leaves stay the driver's
            // own.
            Call(gfx, 2, 2);
            DPTopologies topologies = Call(gfx, 1, 0);
            DPLeafDevice leaf = Assert.Single(topologies.topologyList[1].leaves);
            Assert.True(leaf.parentIndex == 3 && leaf.bActiveDisplay && leaf.bOSAwareDisplay && leaf.rad.ucTotalLinkCount == 2);
            Assert.Equal(new byte[] { 2, 1 }, leaf.rad.ucAddress);
            Assert.Equal(Driver.Ports[1], topologies.topologyList[0].leaves);
        }

        [Fact]
        public void OtherServicesComeBackUntouched()
        {
            object service = "other";
            // Anything other than a topologies object is handed back as the same reference.
            Assert.Same(service, new gfxFunc().callServiceLayer(ref service));
        }

        [Fact]
        public void StatesChangedGetsTheUIInstance()
        {
            DPTopologies topologies = new DPTopologies();
            object seen = null;
            topologies.StatesChanged += ui => seen = ui;
            topologies.GfxUIDPTopologyInstance = "page";
            Assert.Equal("page", seen);
        }

        [Fact]
        public void DriverInformationFollowsTheAdapter()
        {
            gfxFunc gfx = new gfxFunc();
            Driver.FamilyName = 15;
            Driver.AdapterName = null;
            // GetChipsetID yields 0 with no adapter and the family number once an adapter is
            // named; the title switches to Iris when the name contains "Iris".
            Assert.Equal(0ul, gfx.GetChipsetID());
            Assert.False(gfxFunc.IsIrisGraphics());
            Driver.AdapterName = "Intel(R) HD Graphics 4600";
            Assert.Equal(15ul, gfx.GetChipsetID());
            Assert.Equal("Intel® HD Graphics DP Topology", gfxFunc.appName);
            Driver.AdapterName = "Intel(R) Iris(R) Xe Graphics";
            Assert.True(gfxFunc.IsIrisGraphics());
            Assert.Equal("Intel® Iris™ Graphics DP Topology", gfxFunc.appName);
        }

        [Fact]
        public void CloneCopiesTheTopologies()
        {
            DPTopologies topologies = new DPTopologies { totalPorts = 2, selectedPort = 1 };
            DPTopologies copy = (DPTopologies)topologies.Clone();
            Assert.NotSame(topologies, copy);
            // Clone is shallow: the copy is a new object but shares the same topologyList array.
            Assert.True(copy.totalPorts == 2 && copy.selectedPort == 1 && copy.topologyList == topologies.topologyList);
        }
    }
}
