/*
 * Runs the launcher's update pass on a worker thread when the window's visibility first changes.
 * It parses the previous and current update lists, which are XML files in the program directory.
 * It queues every listed file that is missing locally or differs from the old list, then downloads
 * the queue, stopping running processes of any exe being replaced. Finally it starts the program
 * to run and begins a one-second timer whose tick closes the window. Download progress reaches
 * pbUpdate through CNetwork's CurDownSized event and through Dispatcher calls, and the size totals
 * are read and written under lock(this).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Threading;
using System.Xml;


namespace LanneNorLuncher
{
    /// <summary>
    /// One File entry from an update list. All three fields hold raw XML text, and Date and Size
    /// are compared as strings when deciding whether a file changed.
    /// </summary>
    class CFileInfo
    {
        public string Name;
        public string Date;
        public string Size;
    }


    /// <summary>
    /// Window1.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Window1 : Window
    {
		public delegate void CloseWindow();
		public delegate void ProgressBarUpdate();
		private List<CFileInfo> listUFN;
		CNetwork m_Network;
        /// <summary>
        /// Location where File List is saved
        /// 파일 리스트가 저장되는 위치
        /// </summary>
        static readonly string UpdateListPath
            = string.Format("{0}\\UpdateList.xml", CRegistry.ProgPath);
        /// <summary>
        /// Save location of past file lists
        /// 과거 파일 리스트의 저장위치
        /// </summary>
        static readonly string OldUpdateListPath
            = string.Format("{0}\\UpdateListOld.xml", CRegistry.ProgPath);

		/// <summary>
		/// This is the sum of the Size values of queued files. It is the denominator of the
		/// percentage shown by CNetwork_CurDownSized.
		/// </summary>
		private double m_UpdateFiles_TotalSize = 0;
		/// <summary>
		/// Need to download total file capacity
		/// 다운로드 받아야 하는 파일 총 용량
		/// </summary>
		public double UFs_TotalSize
		{
			get
			{
				lock (this)
				{
					return m_UpdateFiles_TotalSize;
				}
			}
			set
			{
				lock (this)
				{
					m_UpdateFiles_TotalSize = value;
				}
			}
		}

		private double m_UpdateFiles_CurDownSize = 0;
		/// <summary>
		/// Capacity to currently download files
		/// 현재 다운로드 중인 파일들의 용량
		/// </summary>
		public double UFs_CurDownSize
		{
			get
			{	
				lock (this)
				{
					return m_UpdateFiles_CurDownSize;
				}
			}
			set
			{
				lock (this)
				{
					m_UpdateFiles_CurDownSize = value;
				}
			}
		}
        /// <summary>
        /// File name of to execute after the update is complete
        /// 업데이트가 완료된 후 실행 할 파일 이름
        /// </summary>
        private string ExeProgramName = "";

        DispatcherTimer dtProgClose;
        /// <summary>
        /// Only the first visibility change starts an update. IsVisibleChanged also fires on
        /// hiding, and later firings return at once.
        /// </summary>
        bool bBeginUpdate;
        
        /// <summary>
        /// Constructor
        /// 생성자
        /// </summary>
        public Window1()
        {
			InitializeComponent();

			pbUpdate.Value = 0;
			listUFN = new List<CFileInfo>();
			m_Network = new CNetwork();
			m_Network.CurDownSized += CNetwork_CurDownSized;
            this.IsVisibleChanged += Window1_IsVisibleChanged;


            dtProgClose = new DispatcherTimer();
            dtProgClose.Interval = TimeSpan.FromMilliseconds(1000);
            dtProgClose.Tick += dtProgClose_Tick;
        }

        void Window1_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (bBeginUpdate) 
                return;
            bBeginUpdate = true;

            // A new Thread is a foreground thread by default, so the process stays alive until the
            // update pass finishes. Process waits, downloads and 200 ms sleeps all happen off the
            // UI thread.
            ThreadStart oThread = new ThreadStart(UpdateFunc);
            Thread updateThread = new Thread(oThread);
            updateThread.Start();  
        }

        void UpdateFunc()
        {
            // Order matters here. The lists are compared before the old list is deleted. The queue
            // and ExeProgramName are filled before UpdateFile and ExeProgram read them.
            FindUpdateFileName();

            // 삭제되어야 할 이전 파일목록 삭제
            if (File.Exists(OldUpdateListPath))
            {
                // The old list is deleted only after FindUpdateFileName has read it.
                File.Delete(OldUpdateListPath);
            }

            UpdateFile();
            ExeProgram();

            //Close this Program after 1 second 
            dtProgClose.Start();
        }

        void dtProgClose_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes the tick fire only once. Close is then queued through
            // the window's dispatcher.
            dtProgClose.Stop();
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal
              , new CloseWindow(this.Close));
        }

        /// <summary>
        /// Update File Download
        /// 업데이트 파일 다운로드
        /// </summary>
        private void UpdateFile()
        {
            // With no network the method returns before queuing ComplateDown, so the bar is not
            // set to 100. ExeProgram still runs afterwards.
            if (!m_Network.GetIsNetworkAvailable())
                return;

            foreach (CFileInfo cur in listUFN)
            {
                // Any name containing ".exe", matched case-sensitively, marks a program to stop
                // before its file is replaced. The loop kills every process named like the file
                // without its extension and repeats every 200 ms until a pass finds none.
                if (cur.Name.IndexOf(".exe") >= 0)
                {
                    bool bBreak; 

                    do
                    {
                        bBreak = false;
                        foreach (System.Diagnostics.Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(cur.Name)))
                        {
                            p.Kill();
                            bBreak = true;
                        }
                        System.Threading.Thread.Sleep(200);
                    } while (bBreak); 
                } 
                // The URL joins UpdateHomeURL and the listed name with a slash, and the download
                // goes to ProgPath.
                if (!m_Network.RequstHttpFile(string.Format("{0}/{1}", CRegistry.UpdateHomeURL, cur.Name), CRegistry.ProgPath))
                {
                    // 이미 삭제 된 파일이 있다 하더라도 대용량 프로그래스바 상승을 위해 강제적으로 상승시킴 
                    double dSize = double.Parse(cur.Size);
                    // dSize is a local copy, so the queued delegate adds this entry's raw listed
                    // size to the bar value. A 30 in Size adds 30, not a share of UFs_TotalSize.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal
                      , new ProgressBarUpdate(delegate() { pbUpdate.Value += dSize; }));
                }
            }
            // This is queued after every per-entry increment. Normal-priority items run in order,
            // so the bar ends at 100.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal
              , new ProgressBarUpdate(this.ComplateDown));
        }
        void ComplateDown()
        {
			pbUpdate.Value = 100;
        } 

        void CNetwork_CurDownSized(object sender, DoubleArgs e)
        {
            // Each report adds to the running total, and the bar shows it as a percentage. For
            // example, with a total of 500, reports of 100 and then 150 set the bar to 20 and then
            // 50.
            UFs_CurDownSize += e.dValue;

			pbUpdate.Value = (UFs_CurDownSize * 100) / UFs_TotalSize;
        }

        /// <summary>
        /// Checking Real to Matching files and updated files 
        /// 업데이트 파일들과 실제 매칭 파일들 체크
        /// </summary>
        private void FindUpdateFileName()
        {
            List<CFileInfo> prevUFIL = new List<CFileInfo>();
            List<CFileInfo> curUFIL = new List<CFileInfo>();
            bool bUFisNew = false;

            // A missing list file leaves its list empty. With no previous list, every entry in the
            // current list counts as new and is queued.
            ParsorUpdateXML(OldUpdateListPath, ref prevUFIL);
            ParsorUpdateXML(UpdateListPath, ref curUFIL);

            foreach (CFileInfo curfi in curUFIL)
            {
                // A file absent from ProgPath is queued whatever the old list says, and the change
                // check below still runs for it.
                if (!File.Exists(string.Format("{0}\\{1}", CRegistry.ProgPath, curfi.Name)))
                {
                    AddListUFN(curfi);
                }
                // 이미 있는 파일과 이전리스팅 파일이 같지 않다면 List에 포함을 시킨다.
                bUFisNew = true;
                // An entry counts as unchanged only if the old list holds one with identical Name,
                // Date and Size strings. A Size going from "1024" to "2048" with the same Name and
                // Date queues the file.
                foreach (CFileInfo prevfi in prevUFIL)
                {
                    if (curfi.Name == prevfi.Name && curfi.Date == prevfi.Date && curfi.Size == prevfi.Size)
                    {
                        bUFisNew = false;
                        break;
                    }
                }
                if (bUFisNew)
                {
                    AddListUFN(curfi);
                }
            }
        }

        private void AddListUFN(CFileInfo fi)
        {
            // double.Parse uses the current culture and throws on a missing or non-numeric Size.
            UFs_TotalSize += double.Parse(fi.Size);
            listUFN.Add(fi);
        }

        /// <summary>
        /// XML파일에서 필요한 자료 파싱
        /// </summary>
        /// <param name="FileName">
        /// 파싱 할 파일 명
        /// </param>
        /// <param name="UFIL">
        /// 파싱한 결과를 저장할 리스트 
        /// </param>
        private void ParsorUpdateXML(string FileName, ref List<CFileInfo> UFIL)
        {
            if (!File.Exists(FileName))
            {
                return;
            }

            CFileInfo cfi = null;
            XmlTextReader reader = null;

            // ufit records which field the next text node belongs to. An element start sets it and
            // any end element resets it to None, while </File> also appends the open entry. Text
            // inside Name, Date or Size fills the open entry. ExecuteFileName text is taken only
            // outside a File block, where cfi is null. Each such text overwrites ExeProgramName,
            // and the current list is parsed second, so a later value wins.
            UpdateFileInfoType ufit = UpdateFileInfoType.None;

            try
            {
                reader = new XmlTextReader(FileName);
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "File")
                        {
                            cfi = new CFileInfo();
                            ufit = UpdateFileInfoType.File;
                        }
                        else if (reader.Name == "Name")
                        {
                            ufit = UpdateFileInfoType.Name;
                        }
                        else if (reader.Name == "Date")
                        {
                            ufit = UpdateFileInfoType.Date;
                        }
                        else if (reader.Name == "Size")
                        {
                            ufit = UpdateFileInfoType.Size;
                        }
                        else if (reader.Name == "ExecuteFileName")
                        {
                            ufit = UpdateFileInfoType.ExecuteFileName;
                        }
                        else
                        {
                            ufit = UpdateFileInfoType.None;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        if (reader.Name == "File")
                        {
                            UFIL.Add(cfi);
                            cfi = null;
                        }
                        ufit = UpdateFileInfoType.None;
                    }
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        if (cfi != null)
                        {
                            if (ufit == UpdateFileInfoType.Name)
                            {
                                cfi.Name = reader.Value;
                            }
                            else if (ufit == UpdateFileInfoType.Date)
                            {
                                cfi.Date = reader.Value;
                            }
                            else if (ufit == UpdateFileInfoType.Size)
                            {
                                cfi.Size = reader.Value;
                            }
                        }
                        else if (ufit == UpdateFileInfoType.ExecuteFileName)
                        {
                            ExeProgramName = reader.Value;
                        }
                    }
                }
            }
            finally
            {
                // The reader is closed even when parsing throws. The exception still propagates to
                // the caller.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// 업데이트 파일 구조체
        /// </summary>
        enum UpdateFileInfoType
        {
            None,
            File,
            Name,
            Date,
            Size,
            ExecuteFileName
        }

        /// <summary>
        /// 업데이트 완료 후 실행시켜야 할 파일 이름이 없다면 등록된 실행 파일로 간주한다.
        /// </summary>
        private void ExeProgram()
        {
            // With no ExecuteFileName in either list, the program to start is CRegistry.ExeName,
            // which defaults to LanneNor.exe.
            if (ExeProgramName.CompareTo("") == 0)
            {
                ExeProgramName = CRegistry.ExeName;
            }

            string s = string.Format("{0}\\{1}", CRegistry.ProgPath, ExeProgramName);

            bool bBreak;
            
            do
            {
                bBreak = false;
                // Running copies of the target are killed first, using the same 200 ms polling
                // loop as UpdateFile, before a new instance is started.
                foreach (System.Diagnostics.Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ExeProgramName)))
                {
                    p.Kill();
                    bBreak = true;
                }
                System.Threading.Thread.Sleep(200);
            } while (bBreak);

            // If the file is missing, nothing starts and no message appears. A failed start shows
            // the exception message. In every case UpdateFunc then starts the close timer.
            if (File.Exists(s))
            {
                try
                {
                    if (Process.Start(s) != null)
                    {
                        return;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
        }
    }
}
