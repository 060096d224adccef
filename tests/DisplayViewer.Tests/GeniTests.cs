using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using display_viewer.com;
using Xunit;

namespace display_viewer.tests
{
    /// <summary> GENIbus telegrams over TCP to the controller and back</summary>
    public class GeniTests
    {
        public GeniTests()
        {
            Gui.StartController();
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary> A GENIbus request that sets class 5 item 3 to 7 and reads it back</summary>
        private static byte[] GeniRequest()
        {
            return GeniRequest(3, 7);
        }

        /// <summary> A GENIbus request that sets class 5 item to value and reads it back</summary>
        private static byte[] GeniRequest(byte item, byte value)
        {
            byte[] t = new byte[] { 0x27, 9, 0x20, 0x01, 5, 0x82, item, value, 5, 0x01, item, 0, 0 };
            ushort crc = (ushort)~GeniCrcUtil.Calc(t, 1, 10);
            t[11] = (byte)(crc >> 8);
            t[12] = (byte)crc;
            return t;
        }

        private static byte[] Gp2pFrame(byte[] payload, byte dataType, bool badCrc)
        {
            byte[] f = new byte[11 + payload.Length];
            f[0] = 0x1b;
            f[1] = 0x01;
            f[3] = (byte)(payload.Length + 7);
            f[5] = 0x12;
            f[6] = 0x34;
            f[8] = dataType;
            Array.Copy(payload, 0, f, 9, payload.Length);
            ushort crc = (ushort)~GeniCrcUtil.Calc(f, 4, payload.Length + 5);
            f[9 + payload.Length] = (byte)(crc >> 8);
            f[10 + payload.Length] = (byte)(badCrc ? crc ^ 1 : crc);
            return f;
        }

        /// <summary> Sends the bytes and returns the answer, or null when none comes</summary>
        private static byte[] Exchange(GeniListener listener, int port, byte[] request)
        {
            return Exchange(listener, port, request, 1);
        }

        /// <summary> Sends the bytes and returns what comes back until length bytes are in</summary>
        private static byte[] Exchange(GeniListener listener, int port, byte[] request, int length)
        {
            // The first Listen starts listening on the ports added, as GeniService's loop does.
            listener.Listen();
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, port);
                return Exchange(listener, client, request, length);
            }
        }

        /// <summary> Sends the bytes on the client's connection and returns what comes back until
        /// length bytes are in, or null when nothing comes</summary>
        private static byte[] Exchange(GeniListener listener, TcpClient client, byte[] request, int length)
        {
            client.GetStream().Write(request, 0, request.Length);
            client.ReceiveTimeout = 100;
            byte[] buffer = new byte[300];
            int n = 0;
            for (int i = 0; i < 30 && n < length; i++)
            {
                listener.Listen();
                try
                {
                    n += client.GetStream().Read(buffer, n, buffer.Length - n);
                }
                catch (System.IO.IOException)
                {
                }
            }
            if (n == 0)
            {
                return null;
            }
            byte[] answer = new byte[n];
            Array.Copy(buffer, answer, n);
            return answer;
        }

        [Fact]
        public void RawTelegramIsAnsweredByTheController()
        {
            GeniListener listener = new GeniListener();
            int port = FreePort();
            listener.AddPort(port);
            listener.Protocol = Connection.Protocol.Raw;
            try
            {
                byte[] answer = Exchange(listener, port, GeniRequest());
                // Reply start byte, addresses swapped, the set value read back, a valid inverted CRC.
                Assert.Equal(new byte[] { 0x24, 7, 0x01, 0x20, 5, 0, 5, 1, 7 }, Sub(answer, 0, 9));
                ushort crc = (ushort)~GeniCrcUtil.Calc(answer, 1, 8);
                Assert.Equal(new byte[] { (byte)(crc >> 8), (byte)crc }, Sub(answer, 9, 2));
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void EachRawTelegramInOnePacketGetsItsOwnReply()
        {
            GeniListener listener = new GeniListener();
            int port = FreePort();
            listener.AddPort(port);
            listener.Protocol = Connection.Protocol.Raw;
            try
            {
                byte[] first = GeniRequest(3, 7);
                byte[] second = GeniRequest(4, 9);
                byte[] packet = new byte[first.Length + second.Length];
                first.CopyTo(packet, 0);
                second.CopyTo(packet, first.Length);
                byte[] answer = Exchange(listener, port, packet, 22);
                Assert.Equal(22, answer.Length);
                Assert.Equal(7, answer[8]);
                Assert.Equal(9, answer[19]);
                // The next request, on a new connection, gets its own reply, not a queued one.
                byte[] next = Exchange(listener, port, GeniRequest(5, 11));
                Assert.Equal(11, next.Length);
                Assert.Equal(11, next[8]);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void Gp2pFrameIsAnsweredInTheSameFraming()
        {
            GeniListener listener = new GeniListener();
            int port = FreePort();
            listener.AddPort(port);
            listener.Protocol = Connection.Protocol.Gp2p;
            try
            {
                byte[] answer = Exchange(listener, port, Gp2pFrame(GeniRequest(), 0, false));
                // ESC SOH, length 11 + 7, flags, the request's transaction id, no error, type 0.
                Assert.Equal(new byte[] { 0x1b, 0x01, 0, 18, 0x01, 0x12, 0x34, 0, 0, 0x24 }, Sub(answer, 0, 10));
                Assert.Equal(22, answer.Length);

                byte[] echo = Exchange(listener, port, Gp2pFrame(new byte[0], 0xff, false));
                Assert.Equal(new byte[] { 0x1b, 0x01, 0, 7, 0x01, 0x12, 0x34, 0, 0xff }, Sub(echo, 0, 9));
                Assert.Equal(11, echo.Length);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void Gp2pFrameWithWrongCrcOrDataTypeGetsNoAnswerAndTheNextEchoOne()
        {
            GeniListener listener = new GeniListener();
            int port = FreePort();
            listener.AddPort(port);
            listener.Protocol = Connection.Protocol.Gp2p;
            try
            {
                listener.Listen();
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    Assert.Null(Exchange(listener, client, Gp2pFrame(GeniRequest(), 0, true), 1));
                    Assert.Null(Exchange(listener, client, Gp2pFrame(new byte[0], 5, false), 1));
                    // Waits for more than one reply, so that a second copy would be read too.
                    Assert.Equal(11, Exchange(listener, client, Gp2pFrame(new byte[0], 0xff, false), 12).Length);
                    Assert.Equal(22, Exchange(listener, client, Gp2pFrame(GeniRequest(), 0, false), 23).Length);
                }
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void TelegramLongerThanTheControllersBufferIsCutToItsSize()
        {
            // A GP2P frame may carry more data than the controller's buffer of one telegram. A
            // stub of its own keeps the controller's thread from taking the telegram first.
            GeniDllStub stub = (GeniDllStub)Activator.CreateInstance(typeof(GeniDllStub), true);
            byte[] telegram = new byte[300];
            for (int i = 0; i < telegram.Length; i++)
            {
                telegram[i] = 0x27;
            }
            stub.TransmitToCu(telegram, telegram.Length);
            IntPtr buffer = Marshal.AllocHGlobal(telegram.Length);
            try
            {
                Marshal.Copy(new byte[telegram.Length], 0, buffer, telegram.Length);
                Assert.Equal((uint)stub.MaxTelegramSize, stub.Get(buffer, (uint)stub.MaxTelegramSize));
                byte[] written = new byte[telegram.Length];
                Marshal.Copy(buffer, written, 0, written.Length);
                Assert.Equal(0x27, written[stub.MaxTelegramSize - 1]);
                Assert.Equal(0, written[stub.MaxTelegramSize]);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private static byte[] Sub(byte[] data, int start, int count)
        {
            Assert.NotNull(data);
            byte[] part = new byte[count];
            Array.Copy(data, start, part, 0, count);
            return part;
        }
    }
}
