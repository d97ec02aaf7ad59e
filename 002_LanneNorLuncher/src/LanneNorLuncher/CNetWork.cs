using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;
using System.Resources;


namespace LanneNorLuncher
{
    public class DoubleArgs: EventArgs
    {
        public double dValue;
        public DoubleArgs(double d)
        {
            dValue = d;
        }
    }

    public class CNetwork
    {
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        extern static bool InternetGetConnectedState(
            out int Description, int ReservedValue);

        public event DoubleHandler CurDownSized;

        bool bDownComplate = false;
        /// <summary>
        /// HTTP서버로 부터 파일을 다운로드 한다.
        /// </summary>
        /// <param name="URL">파일 위치(http://localohost/test.dll)</param>
        /// <param name="sPath">저장할 위치</param>
        public bool RequstHttpFile(string URL, string sPath)
        {
            long dSize = 0;


            string[] ary;
            if (URL.IndexOf("/") >= 0)
            {
                ary = URL.Split('/');
            }
            else
            {
                ary = URL.Split('\\');
            }
            string s = string.Format(sPath + "\\" + ary[ary.Length - 1]);
            if (File.Exists(s))
            {
                File.Delete(s);
            }

            using (WebClient wc = new WebClient())
            {
                wc.Credentials = System.Net.CredentialCache.DefaultCredentials;
                wc.OpenRead(new Uri(URL));

                dSize = Int64.Parse(wc.ResponseHeaders[System.Net.HttpResponseHeader.ContentLength]);
                Func_CurDownSized(0);
                bDownComplate = false;
                wc.DownloadFileAsync(new Uri(URL), sPath + "\\" + ary[ary.Length - 1]);
                wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wc_DownloadFileCompleted);
                wc.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);

                while (true)
                { 
                    System.Threading.Thread.Sleep(200);
                    if (bDownComplate)
                        break;
                }
                wc.DownloadFileCompleted -= wc_DownloadFileCompleted;
                wc.DownloadProgressChanged -= wc_DownloadProgressChanged;
            }
            return true;
        }

        bool bDownloadsuccess = false;
        void wc_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                bDownloadsuccess = false;
            }
            else if (e.Error != null)
            {
                bDownloadsuccess = false;
            }
            else
            {
                bDownloadsuccess = true;
            }
            bDownComplate = true;
        }

        void wc_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            Func_CurDownSized(e.BytesReceived);
        }

        public bool GetIsNetworkAvailable()
        {
            int desc;
            return InternetGetConnectedState(out desc, 0);
        }

        private long m_CurDownSized = 0;
        private void Func_CurDownSized(long l)
        {
            if (CurDownSized != null)
            {
                if (l >= 0)
                {
                    CurDownSized(this, new DoubleArgs(l - m_CurDownSized));
                    m_CurDownSized = l;
                }
            }
        }
    }
}
