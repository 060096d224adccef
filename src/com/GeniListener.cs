/*
 * Opens a TCP listener on each added port, accepts waiting clients and services every open
 * connection, all in one non-blocking Listen call meant to be repeated. Listeners are created on
 * the first Listen after construction or after Close, from the ports known at that moment. Each
 * accepted socket becomes a Connection with the protocol currently set. A connection whose Service
 * returns false is closed and dropped.
 */
using System.Collections;
using System.Net;
using System.Net.Sockets;

namespace display_viewer.com
{
    /// <summary>
    /// Listens on every port added and services the connected clients. Listen never blocks, so
    /// GeniService calls it in its loop.
    /// </summary>
    public class GeniListener
    {
        #region Fields

        /// <summary>
        /// Read only when a client is accepted, so a change affects only connections accepted
        /// afterwards.
        /// </summary>
        private Connection.Protocol mProtocol = Connection.Protocol.Raw;
        private ArrayList mPorts = new ArrayList();
        private ArrayList mListeners = new ArrayList();
        private ArrayList mConnections = new ArrayList();

        #endregion

        #region Properties

        public Connection.Protocol Protocol
        {
            set
            {
                mProtocol = value;
            }
        }

        public int NumberOfPorts
        {
            get
            {
                return mPorts.Count;
            }
        }

        #endregion

        #region Public methods

        public void AddPort(int port)
        {
            mPorts.Add(port);
        }

        public void Listen()
        {
            // Ports added after listening has started are not opened until Close has emptied the
            // listener list.
            if (mListeners.Count == 0)
            {
                foreach (int port in mPorts)
                {
                    TcpListener listener = new TcpListener(IPAddress.Any, port);
                    listener.Start();
                    mListeners.Add(listener);
                }
            }

            foreach (TcpListener listener in mListeners)
            {
                // Pending does not block, and every client waiting on this port is accepted in the
                // same pass.
                while (listener.Pending())
                {
                    mConnections.Add(new Connection(listener.AcceptSocket(), mProtocol));
                }
            }

            // Runs backwards so that RemoveAt(i) shifts only entries that have already been
            // serviced.
            for (int i = mConnections.Count - 1; i >= 0; i--)
            {
                Connection con = (Connection)mConnections[i];
                if (!con.Service())
                {
                    con.Close();
                    mConnections.RemoveAt(i);
                }
            }
        }

        public void Close()
        {
            foreach (TcpListener listener in mListeners)
            {
                listener.Stop();
            }
            mListeners.Clear();
            foreach (Connection con in mConnections)
            {
                con.Close();
            }
            mConnections.Clear();
        }

        #endregion
    }
}
