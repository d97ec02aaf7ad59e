/*
 * Listens on UDP port 9636 for channel numbers sent as text and passes each one to the UI thread
 * as a ChannelPlay event. startUDPServer must run on a thread with a WPF dispatcher, because the
 * DispatcherTimer it creates ticks on that thread. A background thread receives datagrams, parses
 * them as integers, stores the number in ChNumber and starts the timer. About 100 ms later the
 * tick stops the timer and raises ChannelPlay with whatever ChNumber holds at that moment.
 * EndUDPServer ends the loop by closing the socket, which makes the blocking Receive throw.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Threading;

namespace LanneNor
{
    #region 이벤트 핸들러등록

    public class UDPChNumResponsEventArgs : EventArgs
    {
        public int ChannelNum;

        public UDPChNumResponsEventArgs(int chnum)
        {
            ChannelNum = chnum;
        }
    }

    #endregion

    class CUDPChNumResponse
    {
        public UDPChNumResponsEvent ChannelPlay;

        /// <summary>
        /// Receive overwrites this with each sender's address; its initial port plays no part in
        /// listening.
        /// </summary>
        private IPEndPoint clientPoint = null;
        private UdpClient server = null;
        private Thread thread = null;
        private bool Alive;
        /// <summary>
        /// Written by the receive thread and read in the timer tick on the dispatcher thread.
        /// </summary>
        private volatile int ChNumber;
        private DispatcherTimer dtSendChannelPlay;


        #region UDP 서버

        public void startUDPServer()
        {
            try
            {
                this.clientPoint = new IPEndPoint(IPAddress.Any, 6646);
                server = new UdpClient(9636);

                dtSendChannelPlay = new DispatcherTimer();          // UDP 에서는 Dispatcher timer로만 동작해야 함.
                dtSendChannelPlay.Interval = TimeSpan.FromMilliseconds(100);
                dtSendChannelPlay.Tick += dtSendChannelPlay_Tick;

                ThreadStart th = new ThreadStart(ThreadLoop);
                thread = new Thread(th);
                Alive = true;
                // Any failure here, such as port 9636 already being bound, is swallowed and leaves
                // the listener not running; EndUDPServer then has nothing to close.
                thread.Start();
            }
            catch
            { }
        }

        #endregion

        #region Dispatch Timer

        private void dtSendChannelPlay_Tick(object sender, EventArgs e)
        {
            dtSendChannelPlay.Stop();
            // The sender argument is null; handlers get only the number.
            ChannelPlay(null, new UDPChNumResponsEventArgs(ChNumber));
        }

        #endregion

        private void ThreadLoop()
        {
            while (Alive)
            {
                try
                {
                    Thread.Sleep(0);
                    Byte[] receivedBytes = server.Receive(ref clientPoint);

                    string szReceived;
                    int nNumber;

                    try
                    {
                        szReceived = System.Text.Encoding.Default.GetString(receivedBytes);
                        try
                        {
                            // int.Parse accepts surrounding whitespace, so "12" and "12\r\n" both
                            // give 12; any other text skips the datagram.
                            nNumber = int.Parse(szReceived);
                        }
                        catch {
                            continue;
                        }

                        // A bad or negative number leaves a pending valid one as it is.
                        if (ChannelPlay != null && nNumber >= 0)
                        {
                            ChNumber = nNumber;
                            dtSendChannelPlay.Start();
                        }
                    }
                    catch{
                        continue;
                    }
                }
                catch
                {
                    // Closing the socket in EndUDPServer lands here and ends the thread.
                    break;
                }
            }
        }

        /// <summary>
        /// After a failed startUDPServer, server is null and there is nothing to close.
        /// </summary>
        public void EndUDPServer()
        {
            Alive = false;
            if (server != null)
                server.Close();
        }
    }
}
