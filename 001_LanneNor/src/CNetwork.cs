/*
 * Watches system network notifications and reports them as NetworkChanged, debounced by a
 * one-second DispatcherTimer, and also provides a real connectivity probe and HTTP file download.
 * The lazily created singleton subscribes to NetworkChange and creates the timer in its
 * constructor. NetState keeps the last reported state: an address change resets it to None, and an
 * availability change sets Available or NotAvailable. The two static methods share no state with
 * the instance and swallow every exception, reporting failure as false.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Threading;

namespace LanneNor
{
    /// <summary>
    /// 네트워크 상태 감시와 HTTP 파일 다운로드
    /// </summary>
    class CNetwork
    {
        /// <summary>
        /// None means unknown: the initial state, or the state after an address change.
        /// </summary>
        public enum NetworkState
        {
            Available,
            NotAvailable,
            None
        };

        private static CNetwork m_Instance;
        /// <summary>
        /// 처음 사용하는 스레드(UI)의 Dispatcher에서 NetworkChanged가 발생한다.
        /// </summary>
        public static CNetwork Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new CNetwork();
                return m_Instance;
            }
        }

        /// <summary>
        /// A public delegate field, not an event, so assignment replaces any earlier handler; it is
        /// raised with the timer as sender and null args, and handlers read NetState.
        /// </summary>
        public EventHandler NetworkChanged;
        private NetworkState m_NetworkState = NetworkState.None;
        public NetworkState NetState { get { return m_NetworkState; } }

        private DispatcherTimer dtDelay;

        private CNetwork()
        {
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

            dtDelay = new DispatcherTimer();
            dtDelay.Interval = TimeSpan.FromMilliseconds(1000);
            dtDelay.Tick += new EventHandler(dtDelay_Tick);
        }

        void dtDelay_Tick(object sender, EventArgs e)
        {
            // Stopped on the first tick, so a burst of changes within the interval produces one
            // NetworkChanged.
            dtDelay.Stop();
            if (NetworkChanged != null)
            {
                NetworkChanged(sender, null);
            }
        }

        // 네트워크상태변경
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
                m_NetworkState = NetworkState.Available;
            else
                m_NetworkState = NetworkState.NotAvailable;

            dtDelay.Start();
        }

        // 네트워크주소변경
        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // An address change says nothing about availability, so the state is unknown until the
            // next availability notification.
            m_NetworkState = NetworkState.None;

            dtDelay.Start();
        }

        /// <summary>
        /// 랜케이블이 없어도 연결된 상태로 리턴되는 경우가 있어
        /// 채널리스트 주소로 실제 Request를 날려보는것으로 체크합니다.
        /// </summary>
        public static bool GetIsNetworkAvailable()
        {
            // 물리적 연결 상태 체크
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

            // 실제 Request 날려본다. 응답이 있으면 연결 되어있음.
            try
            {
                // Any exception counts as offline, including the WebException that GetResponse
                // throws for HTTP error statuses.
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
        /// Http다운로드: DownLoadFolder에 URL의 파일 이름으로 저장한다.
        /// </summary>
        public static bool RequstHttpFile(string fileUrl, string DownLoadFolder)
        {
            string strPath = null;

            try
            {
                // GetFileName takes the text after the last slash, so a URL ending in '/' gives an
                // empty name and returns false without a request.
                string fileName = Path.GetFileName(fileUrl);
                if (fileName.CompareTo("") == 0)
                    return false;

                HttpWebRequest wrq = (HttpWebRequest)HttpWebRequest.Create(fileUrl);
                using (HttpWebResponse wrs = (HttpWebResponse)wrq.GetResponse())
                {
                    if (wrs.StatusCode != HttpStatusCode.OK)
                        return false;

                    // File.Create overwrites an existing copy with the same name.
                    strPath = string.Format(@"{0}\{1}", DownLoadFolder, fileName);
                    using (Stream strm = wrs.GetResponseStream())
                    using (FileStream fs = File.Create(strPath))
                    {
                        strm.CopyTo(fs);
                    }
                }
                return true;
            }
            catch
            {
                // 받다 만 파일은 지운다 (호출자는 파일이 있으면 받은 것으로 본다)
                try
                {
                    // strPath is set only after an OK response, so an earlier failure leaves any
                    // existing file untouched, while a failure during the copy deletes the
                    // overwritten, partly written file.
                    if (strPath != null)
                        File.Delete(strPath);
                }
                catch
                {
                }
                return false;
            }
        }
    }
}
