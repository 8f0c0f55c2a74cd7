/*
 * Holds the shared request state for display-port topology work: up to four per-port topology
 * entries, the port count, the chosen port and a request code that a service layer reads and then
 * clears. DPTopology adds a chosen leaf index to the library type, and Builder pairs the active
 * display list with one DPTopologies instance. Subscribers to StatesChanged are notified whenever
 * the UI instance property is assigned.
 */
using System;
using System.Collections.Generic;
using ServiceLibrary;

namespace DPTopologyApp
{
    public class DPTopologies : ICloneable
    {
        private StateChangedDelegate onStateChanged;
        public delegate void StateChangedDelegate(Object aService);
        public DPTopology[] topologyList = new DPTopology[4];// may have max 4 topologies
        /// <summary>
        /// Custom accessors update the handler field with a compare-and-swap loop, retrying when
        /// another thread changed it between read and write, so concurrent subscribes and
        /// unsubscribes are not lost.
        /// </summary>
        public event StateChangedDelegate StatesChanged
        {
            add
            {
                StateChangedDelegate tmpEventHandler = onStateChanged;
                StateChangedDelegate prevEventHandler;
                do
                {
                    prevEventHandler = tmpEventHandler;
                    StateChangedDelegate combinedEventHandler = (StateChangedDelegate)Delegate.Combine(prevEventHandler, value);
                    tmpEventHandler = System.Threading.Interlocked.CompareExchange<StateChangedDelegate>(ref onStateChanged, combinedEventHandler, prevEventHandler);
                } while ((object)tmpEventHandler != (object)prevEventHandler);
            }
            remove
            {
                StateChangedDelegate tmpEventHandler = onStateChanged;
                StateChangedDelegate prevEventHandler;
                do
                {
                    prevEventHandler = tmpEventHandler;
                    StateChangedDelegate combinedEventHandler = (StateChangedDelegate)Delegate.Remove(prevEventHandler, value);
                    tmpEventHandler = System.Threading.Interlocked.CompareExchange<StateChangedDelegate>(ref onStateChanged, combinedEventHandler, prevEventHandler);
                } while ((object)tmpEventHandler != (object)prevEventHandler);
            }
        }
        public int totalPorts = 0;
        /// <summary>
        /// Port numbers here are 1-based and 0 selects the all-ports path, so port 2 maps to
        /// topologyList[1].
        /// </summary>
        public int selectedPort = 0; //service will be executed on certain port or across ports like service for all ports
        private uint _isServiceReq = 0;//when service not required, it is 0; first service is getDPTopology. second is setDPTopology
        public uint IsServiceReq
        {
            get { return _isServiceReq; }
            set { _isServiceReq = value; }
        }

        private Object _GfxUIDPTopology;
        public Object GfxUIDPTopologyInstance
        {
            set
            {
                _GfxUIDPTopology = value;
                // The handler field is invoked directly, so assign this only after at least one
                // handler has subscribed to StatesChanged.
                onStateChanged(_GfxUIDPTopology);
            }
        }
        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the same topologyList array, so changing an entry
            // through one is seen by the other.
            return MemberwiseClone();
        }

        #endregion
    }
    public class DPTopology : ServiceLibrary.DPTopology
    {
        public int SelectedLeaf = 0;//leaf corresponds to an active display or inactive display
    }
    public class Builder
    {
        public List<CDisplayNode> activeDisplays;
        public DPTopologies topologyList = new DPTopologies();
    }
}
