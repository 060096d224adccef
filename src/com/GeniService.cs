/*
 * Runs a polling loop over one shared GeniListener. Callers set the protocol and add ports first,
 * then Run calls Listen every 100 ms until Close clears the running flag. Set the ports before
 * Run, because Run adds the default port 4001 only when no port has been added.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace display_viewer.com
{
    public class GeniService
    {
        private static GeniService mInstance;
        public static GeniService GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new GeniService();
            }
            return mInstance;
        }

        private bool mRunning = true;
        private readonly int DEFAULT_PORT = 4001;
        private GeniListener mListener;

        private GeniService()
        {
            mListener = new GeniListener();
        }

        public void Close()
        {
            mRunning = false;
        }

        public Connection.Protocol Protocol
        {
            set
            {
                mListener.Protocol = value;
            }
        }

        public void AddPort(int port)
        {
            mListener.AddPort(port);
        }

        public void Run()
        {
            try
            {
                Thread.CurrentThread.Priority = System.Threading.ThreadPriority.BelowNormal;
                if (mListener.NumberOfPorts == 0)
                {
                    mListener.AddPort(DEFAULT_PORT);
                }

                // Close only clears the flag, so the loop ends after the Listen and sleep already
                // in progress.
                while (mRunning)
                {
                    mListener.Listen();
                    Thread.Sleep(100);
                }
                mListener.Close();
            }
            catch (Exception e)
            {
                // A failure in the default AddPort or in Listen closes the listener before the
                // message is shown.
                mListener.Close();
                MessageBox.Show(e.Message, "Unable to run Geni service");
            }
        }
    }
}
