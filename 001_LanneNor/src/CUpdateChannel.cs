/*
 * Refreshes local copies: it downloads ChannelList.xml into the program folder, reads that copy
 * for Image and Schedule URLs, and downloads each one into the Channel subfolder. The work runs on
 * a background thread. Progress and completion are posted with BeginInvoke to the dispatcher
 * captured in BeginUpdate, so BeginUpdate must run on the UI thread. FinishUpdate is raised even
 * after a failure and carries no success flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using System.Xml;

namespace LanneNor
{
    /// <summary>
    /// 채널리스트와 그 리스트가 가리키는 탭 이미지, 편성표 파일을 내려받는다.
    /// </summary>
    class CUpdateChannel
    {
        public event EventHandler FinishUpdate;
        public event UpdateChHandler UpdatingPersent;

        private Dispatcher m_Dispatcher;
        private string m_ChannelXMLURL;
        private string m_ProgPath;

        /// <summary>
        /// 곧바로 돌아오고, 작업 스레드에서 받는다. 이벤트는 부른 스레드(UI)에서 발생한다.
        /// </summary>
        public void BeginUpdate()
        {
            m_Dispatcher = Dispatcher.CurrentDispatcher;
            // 레지스트리 오류 창(MessageDlg)은 UI 스레드에서만 뜰 수 있으므로 여기서 읽는다.
            m_ChannelXMLURL = CRegistry.ChannelXMLURL;
            m_ProgPath = CRegistry.ProgPath;
            Thread thread = new Thread(new ThreadStart(UpdateFunc));
            // A background thread does not keep the process alive if the app exits mid-download.
            thread.IsBackground = true;
            thread.Start();
        }

        private void UpdateFunc()
        {
            try
            {
                // The result is ignored: after a failure the previous ChannelList.xml may remain,
                // or be gone if the copy broke, so the list below may be stale or empty.
                CNetwork.RequstHttpFile(m_ChannelXMLURL, m_ProgPath);

                List<string> listFile = ReadFileURL(string.Format("{0}\\ChannelList.xml", m_ProgPath));
                string strFolder = string.Format("{0}\\Channel", m_ProgPath);
                // Does nothing if the folder already exists.
                Directory.CreateDirectory(strFolder);

                // The +1 counts the channel list itself. With 3 files the steps are 1/4 … 4/4,
                // giving 25, 50, 75 and 100; with none, a single 100.
                int nTotal = listFile.Count + 1;
                SendPersent(1, nTotal);
                for (int i = 0; i < listFile.Count; i++)
                {
                    // A failed file is skipped silently, and progress still advances.
                    CNetwork.RequstHttpFile(listFile[i], strFolder);
                    SendPersent(i + 2, nTotal);
                }
            }
            catch
            {
            }
            finally
            {
                // In finally so the UI always hears that the update ended, even after an
                // exception.
                m_Dispatcher.BeginInvoke(new Action(delegate()
                {
                    if (FinishUpdate != null)
                        FinishUpdate(this, EventArgs.Empty);
                }));
            }
        }

        private void SendPersent(int nDone, int nTotal)
        {
            // The args are built on the worker thread and passed to the UI thread inside the
            // closure.
            UpdateChEventArgs args = new UpdateChEventArgs(nDone * 100.0 / nTotal);
            m_Dispatcher.BeginInvoke(new Action(delegate()
            {
                if (UpdatingPersent != null)
                    UpdatingPersent(this, args);
            }));
        }

        /// <summary>
        /// 채널리스트에서 탭 이미지(Image)와 편성표(Schedule) 주소를 모은다.
        /// </summary>
        private List<string> ReadFileURL(string strPath)
        {
            List<string> listFile = new List<string>();
            if (!File.Exists(strPath))
                return listFile;

            XmlTextReader tr = null;
            string ielename = "";
            try
            {
                tr = new XmlTextReader(strPath);
                tr.XmlResolver = null;
                while (tr.Read())
                {
                    // Collects every Image and Schedule text in document order, both group and
                    // channel ones, with duplicates kept.
                    if (tr.NodeType == XmlNodeType.Element)
                        ielename = tr.Name;
                    else if (tr.NodeType == XmlNodeType.EndElement)
                        ielename = "";
                    else if (tr.NodeType == XmlNodeType.Text && (ielename == "Image" || ielename == "Schedule"))
                        listFile.Add(tr.Value.Trim());
                }
            }
            catch
            {
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
            return listFile;
        }
    }
}
