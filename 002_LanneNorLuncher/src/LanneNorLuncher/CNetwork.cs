/*
 * Watches system network events, checks connectivity with a real HTTP request, and downloads a
 * file over HTTP in 1000-byte chunks. Both network event handlers record a state and start a
 * one-second DispatcherTimer. Its tick stops the timer and raises NetworkChanged, so events
 * arriving before the tick share one notification. During a download, each chunk's size is stored
 * and a zero-interval timer is started. That timer's tick raises CurDownSized with the last stored
 * value on the dispatcher thread.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using System.Net;
using System.IO;

namespace LanneNorLuncher
{
    public delegate void DoubleHandler(object sender, DoubleArgs e);

    public class CNetwork
    {
        private static readonly object padlock = new object();

        public enum NetworkState
        {
            Connect,
            Close,
            None
        };

        /// <summary>
        /// Carries the byte count of the most recent chunk only, not a running total.
        /// </summary>
        public event DoubleHandler CurDownSized;


        /// <summary>
        /// A public delegate field, not an event, raised with null EventArgs. When it fires,
        /// NetState holds whatever the last network event set.
        /// </summary>
        public EventHandler NetworkChanged;
        private NetworkState m_NetworkState = NetworkState.None;
        public NetworkState NetState { get { return m_NetworkState; } }

        private DispatcherTimer dtDelay;
        private DispatcherTimer dtCurDown;

        private double m_CurDown;


        public CNetwork()
        {
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

            dtDelay = new System.Windows.Threading.DispatcherTimer();
            dtDelay.Interval = TimeSpan.FromMilliseconds(1000);
            dtDelay.Tick += new EventHandler(dtDelay_Tick);

            dtCurDown = new DispatcherTimer();
            // A zero interval makes the tick run as soon as the dispatcher gets to it. If
            // RequstHttpFile runs on that dispatcher's thread, no tick can run until the loop
            // returns.
            dtCurDown.Interval = TimeSpan.FromMilliseconds(0);
            dtCurDown.Tick += new EventHandler(dtCurDown_Tick);


        }

        #region dispatcherTimer events

        void dtCurDown_Tick(object sender, EventArgs e)
        {
            // Stopping first means each Start yields a single tick.
            dtCurDown.Stop();
            if (CurDownSized != null)
            {
                CurDownSized(null, new DoubleArgs(m_CurDown));
            }
        }

        void dtDelay_Tick(object sender, EventArgs e)
        {
            dtDelay.Stop();
            if (NetworkChanged != null)
            {
                NetworkChanged(sender, null);
            }
        }

        #endregion

        // 네트워크상태변경
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
            {
                m_NetworkState = NetworkState.Connect;
            }
            else
            {
                m_NetworkState = NetworkState.Close;
            }

            dtDelay.Start();
        }

        // 네트워크주소변경
        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // An address change sets None, so NetState shows neither Connect nor Close until an
            // availability event arrives.
            m_NetworkState = NetworkState.None;

            dtDelay.Start();

        }
       

        /// <summary>
        /// 네트워크 연결상태를 리턴합니다.
        /// GetIsNetworkAvailable() 사용시 랜케이블이 없어도 연결된상태로 리턴이 되서
        /// WebRequest 사용하여 실제 Request를 날려보는것으로 체크합니다.
        /// </summary>
        /// <returns></returns>
        public bool GetIsNetworkAvailable()
        {
            // 물리적 연결 상태 체크
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }

            // 실제 Request 날려본다. 응답이 있으면 연결 되어있음.
            try
            {
                // GetResponse throws for failed connections and error statuses, and the catch
                // turns any such exception into false.
                HttpWebRequest wrq = (HttpWebRequest)HttpWebRequest.Create(CRegistry.ChannelXMLURL);
                HttpWebResponse wrs = (HttpWebResponse)wrq.GetResponse();
                wrs.Close();
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 시스템의 인터넷 어뎁터 리스트를 리턴합니다.
        /// </summary>
        /// <returns></returns>
        public NetworkInterface[] GetAllNetworkInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces();
        }

        /// <summary>
        /// Http다운로드
        /// </summary>
        /// <param name="fileUrl"></param>
        /// <param name="DownLoadFolder"></param>
        /// <returns></returns>
        public bool RequstHttpFile(string fileUrl, string DownLoadFolder)
        {
            bool bSuccess = true;
            HttpWebRequest wrq = null;
            HttpWebResponse wrs = null;
            Stream strm = null;

            FileStream fs = null;
            BinaryReader r = null;

            try
            {
                string fileName = Path.GetFileName(fileUrl);
                // A URL ending in a slash has an empty file name, so nothing is requested.
                if (fileName.CompareTo("") == 0)
                {
                    bSuccess = false;
                    // Returning inside the try still runs the finally block, which closes whatever
                    // was opened.
                    return false;
                }

                wrq = (HttpWebRequest)HttpWebRequest.Create(fileUrl);
                wrs = (HttpWebResponse)wrq.GetResponse();

                // Any status other than 200, such as 206, is treated as failure.
                if (wrs.StatusCode != HttpStatusCode.OK)
                {
                    bSuccess = false;
                    return false;
                }

                strm = wrs.GetResponseStream();


                // File.Create overwrites an existing file with the same name in the folder.
                fs = File.Create(string.Format(@"{0}\{1}", DownLoadFolder, fileName));


                r = new BinaryReader(strm);

                int bufSize = 1000;
                int recvSize = 0;
                do
                {
                    byte[] buf = r.ReadBytes(bufSize);
                    fs.Write(buf, 0, buf.Length);
                    recvSize = buf.Length;

                    m_CurDown = recvSize;
                    if (dtCurDown != null)
                    {
                        dtCurDown.Start();
                    }
                } while (recvSize == bufSize);

            }
            catch (System.Exception e)
            {
                bSuccess = false;
                // The error is shown to the user and false is returned; a partially written file
                // stays on disk.
                System.Windows.MessageBox.Show(e.Message);
            }
            finally
            {

                // Readers and streams are closed before the response, and each one only if it was
                // created.
                if (r != null)
                    r.Close();
                if (fs != null)
                    fs.Close();
                if (strm != null)
                    strm.Close();
                if (wrs != null)
                    wrs.Close();

            }

            return bSuccess;
        }
    }
}
