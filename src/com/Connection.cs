using System;
using System.Collections;
using System.Net.Sockets;

namespace display_viewer.com
{
    /// <summary>
    /// One accepted TCP client with a protocol instance of its own. The protocol queues the
    /// bytes for the client through BufferData, and SendBufferedData sends them.
    /// </summary>
    public class Connection
    {
        public enum Protocol
        {
            Raw,
            Gp2p
        }

        #region Fields

        private Socket mSocket;
        private IProtocol mProtocol;
        private Queue mTxBuf = new Queue();
        private byte[] mRxBuf;
        // Each request is answered once: the protocol is asked for answers until it has buffered
        // one for every telegram received. A GP2P frame ends the request before it, answered or
        // dropped, as Gp2pProtocol answers one at a time.
        private int mAnswersPending = 0;

        #endregion

        #region Constructor

        public Connection(Socket socket, Protocol protocol)
        {
            mSocket = socket;
            mSocket.Blocking = false;
            mProtocol = (protocol == Protocol.Gp2p) ? (IProtocol)new Gp2pProtocol() : new RawProtocol();
            mRxBuf = new byte[mSocket.ReceiveBufferSize];
        }

        #endregion

        #region Public methods

        public void BufferData(byte[] data)
        {
            mAnswersPending--;
            mTxBuf.Enqueue(data);
        }

        /// <summary>
        /// Passes what the client sent to the protocol, asks it for the controller's answer and
        /// sends what was buffered. Returns false when the client has closed.
        /// </summary>
        public bool Service()
        {
            try
            {
                if (mSocket.Poll(0, SelectMode.SelectRead))
                {
                    int count = mSocket.Receive(mRxBuf);
                    if (count == 0)
                    {
                        return false;
                    }
                    byte[] data = new byte[count];
                    Array.Copy(mRxBuf, data, count);
                    mProtocol.HandleDataFromSocket(data, count);
                    mAnswersPending = (mProtocol is RawProtocol) ? mAnswersPending + CountTelegrams(data, count) : 1;
                }
                for (int i = mAnswersPending; i > 0; i--)
                {
                    mProtocol.HandleDataFromCu(this);
                }
                while (mTxBuf.Count > 0)
                {
                    byte[] data = (byte[])mTxBuf.Dequeue();
                    mSocket.Send(data);
                }
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Close()
        {
            mSocket.Close();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A raw packet may hold several telegrams, each of its length byte plus 4, up to a zero
        /// length byte or a partial telegram, as RawProtocol splits it.
        /// </summary>
        private int CountTelegrams(byte[] data, int count)
        {
            int telegrams = 0;
            if (data[0] == (byte)'\'')
            {
                for (int i = 0; i + 1 < count && data[i + 1] > 0 && i + data[i + 1] + 4 <= count; i += data[i + 1] + 4)
                {
                    telegrams++;
                }
            }
            return Math.Max(1, telegrams);
        }

        #endregion
    }
}
