/*
 * Drives CUDPChNumResponse with datagrams sent to local UDP port 9636. The tests check that a
 * numeric datagram raises ChannelPlay once with that number on the test's own thread, that
 * non-numeric or negative text raises nothing and does not replace a pending number, and that
 * EndUDPServer returns when the port is already taken. The handler is reached through the
 * dispatcher, so the tests pump this thread's dispatcher with PumpUntil; plain sleeping would
 * never let it run.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using LanneNor;
using Xunit;

namespace LanneNor.Tests
{
    public class CUDPChNumResponseTests
    {
        /// <summary>
        /// Runs the dispatcher of this thread until stop is set or the time runs out.
        /// </summary>
        private static void PumpUntil(Func<bool> stop, int milliseconds)
        {
            // PushFrame runs a nested message loop on this thread until frame.Continue is false;
            // the timer ticks on that same loop every 20 ms and ends it once stop() is true or the
            // deadline has passed.
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherTimer poll = new DispatcherTimer();
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            poll.Interval = TimeSpan.FromMilliseconds(20);
            poll.Tick += delegate
            {
                if (stop() || DateTime.Now >= end)
                {
                    poll.Stop();
                    frame.Continue = false;
                }
            };
            poll.Start();
            Dispatcher.PushFrame(frame);
        }

        [Fact]
        public void ChannelNumberDatagram_RaisesChannelPlayOnTheDispatcher()
        {
            CUDPChNumResponse udp = new CUDPChNumResponse();
            int received = -1;
            int count = 0;
            int threadId = -1;
            udp.ChannelPlay += delegate(object sender, UDPChNumResponsEventArgs e)
            {
                received = e.ChannelNum;
                threadId = Environment.CurrentManagedThreadId;
                count++;
            };
            udp.startUDPServer();
            try
            {
                using (UdpClient client = new UdpClient())
                {
                    byte[] text = Encoding.Default.GetBytes("열두");
                    client.Send(text, text.Length, "127.0.0.1", 9636);
                    // The 500 ms window waits for nothing: "열두" holds no digits, so count must
                    // stay 0.
                    PumpUntil(() => count > 0, 500);
                    Assert.Equal(0, count);

                    byte[] number = Encoding.Default.GetBytes("12");
                    client.Send(number, number.Length, "127.0.0.1", 9636);
                    PumpUntil(() => count > 0, 5000);
                }
                // Exactly one call is expected, for "12".
                Assert.Equal(1, count);
                Assert.Equal(12, received);
                // The handler must have run on the thread that pumped the dispatcher, not on the
                // socket's receiving thread.
                Assert.Equal(Environment.CurrentManagedThreadId, threadId);
            }
            finally
            {
                udp.EndUDPServer();
            }
        }

        [Fact]
        public void BadDatagramWhileANumberIsPending_KeepsThatNumber()
        {
            CUDPChNumResponse udp = new CUDPChNumResponse();
            List<int> received = new List<int>();
            udp.ChannelPlay += delegate(object sender, UDPChNumResponsEventArgs e) { received.Add(e.ChannelNum); };
            udp.startUDPServer();
            try
            {
                using (UdpClient client = new UdpClient())
                {
                    // "7" is sent first, then a negative number and plain text; the result must be
                    // exactly [7], so neither bad datagram raises an event or overwrites the
                    // pending 7.
                    foreach (string text in new string[] { "7", "-3", "x" })
                    {
                        byte[] bytes = Encoding.Default.GetBytes(text);
                        client.Send(bytes, bytes.Length, "127.0.0.1", 9636);
                    }
                    // The pause gives all three datagrams time to arrive before the dispatcher is
                    // pumped, so the bad ones land while 7 is still waiting.
                    Thread.Sleep(50);
                    PumpUntil(() => received.Count > 0, 5000);
                }
                Assert.Equal(new int[] { 7 }, received);
            }
            finally
            {
                udp.EndUDPServer();
            }
        }

        [Fact]
        public void PortAlreadyBound_EndUDPServerStillCloses()
        {
            using (Socket holder = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // ExclusiveAddressUse stops the server from sharing port 9636; the test passes as
                // long as startUDPServer and EndUDPServer return without throwing.
                holder.ExclusiveAddressUse = true;
                holder.Bind(new IPEndPoint(IPAddress.Any, 9636));
                CUDPChNumResponse udp = new CUDPChNumResponse();
                udp.startUDPServer();
                udp.EndUDPServer();
            }
        }
    }
}
