/*
 * Keeps a media playlist in listFile, where each row is a ListViewItem whose Content is a
 * CMediaFile holding a 1-based Number, a display Name and a path in NamePath. Rows come from file
 * dialogs, a folder, .mxml list files, a URL or InsertFiles, and the first row added in a batch
 * usually becomes the playing row and is sent out through SetMediaSource. playListItem is the
 * shared state: SetPlayListItem recolors it, and deletion, renumbering, swaps and the next,
 * previous and replay methods all track it by reference. Hovering the three buttons opens one of
 * three side menus with storyboards; ShowMenu first hides any other open menu and starts the new
 * one only after that hide completes. SetShowImgFileHelp runs after list changes so the help image
 * shows only while the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Windows.Media.Animation;
using System.IO;

namespace LanneNor
{
    public partial class ucFileList : UserControl
    {
        /// <summary>
        /// Names the side menu most recently asked for; NONE means no menu is wanted, so
        /// HidenAllMenu will hide whichever one is visible.
        /// </summary>
        private enum SHOWMENU
        {
            NONE = 0,
            LOAD = 1,
            SAVE = 2,
            DELETE = 3,
        }

        /// <summary>
        /// Raised with null args when the mouse leaves the control, or when it or a row gets
        /// keyboard focus while the mouse is outside it.
        /// </summary>
        public event EventHandler GotMouseFocus;
        /// <summary>
        /// Carries the source and name of the entry to play; raised after adds, on double click and
        /// by the next, previous and replay methods.
        /// </summary>
        public event MediaHandler SetMediaSource;
        /// <summary>
        /// Raised when the playing entry is removed: btnAllDel_Click passes its name and path,
        /// btnDelFile_Click passes null args.
        /// </summary>
        public event MediaHandler SetDelMediaSource;
        /// <summary>
        /// Raised with null args only by btnLoadFile_Click and InsertFiles, right after
        /// SetMediaSource.
        /// </summary>
        public event EventHandler LoadPlayMedia;

        /// <summary>
        /// The row drawn as playing. It is compared by reference, so after a removal it can point
        /// at a row no longer in the list, which FindItemIndex reports as -1.
        /// </summary>
        private ListViewItem playListItem = null;
        /// <summary>
        /// Set through the Owner property and used as the owner of the URL dialog.
        /// </summary>
        private System.Windows.Window m_Owner = null;
        /// <summary>
        /// Compared by HidenAllMenu, which leaves the menu matching this value open and hides the
        /// other visible one.
        /// </summary>
        private SHOWMENU m_CurShowMenu = SHOWMENU.NONE;

        public ucFileList()
        {
            InitializeComponent();

            InitBinding();
            InitEvent();
        }

        private void InitBinding()
        {
            colName.DisplayMemberBinding = new Binding("Name");
            colNo.DisplayMemberBinding = new Binding("No");
        }

        private void InitEvent()
        {
            btnLoadFile.MouseEnter += new MouseEventHandler(btnLoadFile_MouseEnter);
            // MouseMove is wired to the same handler so a button that is still under the mouse
            // reopens its menu after a hide; the handler returns at once while that menu is
            // visible.
            btnLoadFile.MouseMove += new MouseEventHandler(btnLoadFile_MouseEnter);
            btnSaveList.MouseEnter += new MouseEventHandler(btnSaveList_MouseEnter);
            btnSaveList.MouseMove += new MouseEventHandler(btnSaveList_MouseEnter);
            btnDelFile.MouseEnter += new MouseEventHandler(btnDelFile_MouseEnter);
            btnDelFile.MouseMove += new MouseEventHandler(btnDelFile_MouseEnter);
            // Moving into the list itself closes whichever menu is open.
            listFile.MouseEnter += new MouseEventHandler(listFile_MouseEnter);
            this.MouseLeave += new MouseEventHandler(ucFileList_MouseLeave);

			// Menu buttons reuse the same handlers as the direct actions, often calling them with
			// null sender and args.
			FileAddMenu.btnAddFile.Click += new RoutedEventHandler(btnAddFile_Click);
			FileAddMenu.btnAddFolder.Click += new RoutedEventHandler(btnAddFolder_Click);
			FileAddMenu.btnAddList.Click += new RoutedEventHandler(btnAddList_Click);
			FileAddMenu.btnAddUrl.Click += new RoutedEventHandler(btnAddUrl_Click);

            FileSaveMenu.btnSaveList.Click += new RoutedEventHandler(btnSaveList_Click);
            FileSaveMenu.btnOpenList.Click += new RoutedEventHandler(btnOpenList_Click);

            FileDelMenu.btnSelDel.Click += new RoutedEventHandler(btnSelDel_Click);
            FileDelMenu.btnAllDel.Click += new RoutedEventHandler(btnAllDel_Click);

            listFile.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(listFile_GotKeyboardFocus);
            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ucFileList_GotKeyboardFocus);
        }

        void ucFileList_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus gained while the mouse is elsewhere is reported the same way as a mouse leave.
            if (!this.IsMouseOver)
            {
                if (GotMouseFocus != null)
                    GotMouseFocus(this, null);
            }
        }

        void listFile_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!this.IsMouseOver)
            {
                if (GotMouseFocus != null)
                    GotMouseFocus(this, null);
            }
        }

        /// <summary>
        /// Adds the entry only when the modal dialog reports DlgResult true; any exception from the
        /// dialog or AddURL is shown in a message box.
        /// </summary>
        public void btnAddUrl_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UrlInsertDlg inputDlg = new UrlInsertDlg();

                inputDlg.Owner = m_Owner;
                inputDlg.ShowDialog();

                if (inputDlg.DlgResult == true)
                    AddURL(inputDlg.editName.Text, inputDlg.editURL.Text);

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Appends one stream entry, marks it playing and hands it to SetMediaSource. new Uri runs
        /// before the row is built, so a URL it rejects adds no row and the error is shown.
        /// </summary>
        public void AddURL(string Name, string URL)
        {
            try
            {
                CMediaFile mf = new CMediaFile();
                MediaEventArgs eventarg = new MediaEventArgs();

                // Number is the 1-based position the row will take; with 3 rows already present
                // the new one gets 4.
                mf.Number = listFile.Items.Count + 1;
                // The marker suffix is part of Name, so it shows in the row, its tooltip and the
                // name sent out.
                mf.Name = Name + " 『 LIVE 』";
                mf.NamePath = URL;
                eventarg.MediaSource = new Uri(mf.NamePath);
                eventarg.MediaName = mf.Name;

                SetPlayListItem(ListFileAddItem(mf));

                // Clears the selection so the new playing row is not also shown as selected.
                listFile.SelectedItems.Clear();

                SetMediaSource(this, eventarg);

                SetShowImgFileHelp();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Looks for the playing row before clearing so listeners can stop it; only the first match
        /// is reported, then the whole list is emptied.
        /// </summary>
        private void btnAllDel_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < listFile.Items.Count; i++)
            {
                if (playListItem == listFile.Items[i] && SetDelMediaSource != null)
                {
                    MediaEventArgs eventarg = new MediaEventArgs();
                    // The row's content is taken to be a CMediaFile, as ListFileAddItem always
                    // sets it.
                    CMediaFile mf = ((ListViewItem)listFile.Items[i]).Content as CMediaFile;

                    eventarg.MediaName = mf.Name;
                    eventarg.MediaSourceToString = mf.NamePath;

                    SetDelMediaSource(this, eventarg);

                    break;
                }
            }
            listFile.Items.Clear();

            SetShowImgFileHelp();
        }

        private void btnSelDel_Click(object sender, RoutedEventArgs e)
        {
            btnDelFile_Click(null, null);
        }

		private void btnAddList_Click(object sender, RoutedEventArgs e)
		{
            btnLoadList_Click(null, null);
		}

		/// <summary>
		/// Adds the media files found directly in the chosen folder, not in subfolders, and plays
		/// the first one added.
		/// </summary>
		private void btnAddFolder_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();

			fbd.ShowNewFolderButton = false;
			
			if (fbd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;


			string[] files;

			// Directory.GetFiles with only a path lists the top folder only.
			files = Directory.GetFiles(fbd.SelectedPath);

			CMediaFile mf;
			MediaEventArgs eventarg = new MediaEventArgs();
			int index;
			int index2;
			bool bFlag = true;
			int i;

			for (i = 0; i < files.Length; i++)
			{
				// IsMediaFile decides by extension alone, so every file that passes has a '.'
				// after its last '\\'.
				if (IsMediaFile(files[i]) == false)
					continue;

				mf = new CMediaFile();

				mf.Number = listFile.Items.Count + 1;
				index = files[i].Length;
				index = files[i].LastIndexOf('.');
				index2 = files[i].LastIndexOf('\\');
				// Takes the text between the last '\\' and the last '.'; for "C:\m\song.mp3"
				// index2 is 4 and index is 9, giving Substring(5, 4) = "song".
				mf.Name = files[i].Substring(index2 + 1, index - index2 - 1);
				mf.NamePath = files[i];

				ListViewItem lvi = ListFileAddItem(mf);

				// Only the first media file added fills eventarg and becomes the playing row.
				if (bFlag == true)
				{
					eventarg.MediaSource = new Uri(files[i]);
					eventarg.MediaName = mf.Name;
					SetPlayListItem(lvi);
				}

				bFlag = false;
			}



			// bFlag is cleared by the first media file added; a folder with none sends nothing.
			if (SetMediaSource != null && bFlag == false)
			{
				listFile.SelectedItems.Clear();
				SetMediaSource(this, eventarg);
			}

			SetShowImgFileHelp();

		}

		/// <summary>
		/// Only the extension is tested. ".mp" matches any extension that starts with it, such as
		/// ".mp3" and ".mp4"; the others must match whole. Case counts, so ".AVI" fails.
		/// </summary>
		public bool IsMediaFile(string filename)
		{
			// GetExtension returns an empty string for a name with no extension, and that matches
			// none of the tests below.
			filename = System.IO.Path.GetExtension(filename);
			if (filename.StartsWith(".mp"))
				return true;
			if (filename == ".dat")
				return true;
			if (filename == ".ogg")
				return true;
			if (filename == ".avi")
				return true;
			if (filename == ".asf")
				return true;
			if (filename == ".wmf")
				return true;
			if (filename == ".wmv")
				return true;
			if (filename == ".wma")
				return true;
			if (filename == ".wav")
				return true;
			if (filename == ".ra")
				return true;
			if (filename == ".rm")
				return true;
			if (filename == ".ram")
				return true;
			if (filename == ".mov")
				return true;
			return false;
		}
		private void btnAddFile_Click(object sender, RoutedEventArgs e)
		{
			btnLoadFile_Click(null, null);
		}

		/// <summary>
		/// Setting NONE first makes HidenAllMenu hide whichever menu is visible, since none then
		/// counts as the wanted one.
		/// </summary>
		private void ucFileList_MouseLeave(object sender, MouseEventArgs e)
		{
			m_CurShowMenu = SHOWMENU.NONE;
			HidenAllMenu();
			if(GotMouseFocus != null)
				GotMouseFocus(this, null);
		}

        /// <summary>
        /// Same reset as a mouse leave, but without raising GotMouseFocus.
        /// </summary>
        private void listFile_MouseEnter(object sender, MouseEventArgs e)
        {
            m_CurShowMenu = SHOWMENU.NONE;
            HidenAllMenu();
        }

        private void btnDelFile_MouseEnter(object sender, MouseEventArgs e)
        {
            // 이미 선택된 메뉴이면 리턴
            if (FileDelMenu.Visibility == Visibility.Visible)
                return;

            ShowMenu(SHOWMENU.DELETE);
        }

        private void btnSaveList_MouseEnter(object sender, MouseEventArgs e)
        {
            // 이미 선택된 메뉴이면 리턴
            if (FileSaveMenu.Visibility == Visibility.Visible)
                return;

            ShowMenu(SHOWMENU.SAVE);
        }

		private void btnLoadFile_MouseEnter(object sender, MouseEventArgs e)
		{
			// 이미 선택된 메뉴이면 리턴
            if (FileAddMenu.Visibility == Visibility.Visible)
				return;

			ShowMenu(SHOWMENU.LOAD);
		}

        /// <summary>
        /// Hides at most one menu per call, checked in the order add, save, delete, and only one
        /// that is not the wanted m_CurShowMenu. Returns true when a hide storyboard was started,
        /// which tells ShowMenu to wait for sb_HidenCompleted before showing its own menu.
        /// </summary>
        private bool HidenAllMenu()
        {
            Storyboard sb = null;
            if (FileAddMenu.Visibility == Visibility.Visible &&
                    m_CurShowMenu != SHOWMENU.LOAD)
            {
                sb = this.FindResource("sbFileAddMenuHiden") as Storyboard;
            }
            else if (FileSaveMenu.Visibility == Visibility.Visible &&
                    m_CurShowMenu != SHOWMENU.SAVE)
            {
                sb = this.FindResource("sbFileSaveMenuHiden") as Storyboard;
            }
            else if (FileDelMenu.Visibility == Visibility.Visible &&
                    m_CurShowMenu != SHOWMENU.DELETE)
            {
                sb = this.FindResource("sbFileDelMenuHiden") as Storyboard;
            }

            if (sb != null)
            {
                // The shared resource keeps one Completed handler, however often this runs.
                sb.Completed -= new EventHandler(sb_HidenCompleted);
                sb.Completed += new EventHandler(sb_HidenCompleted);
                // The hide storyboard is a shared resource; its Completed handler starts any show
                // waiting in sbShowMenu.
                this.BeginStoryboard(sb);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts the waiting sbShowMenu. After the show storyboard has completed, sbShowMenu is
        /// null and nothing runs.
        /// </summary>
        private void sb_HidenCompleted(object sender, EventArgs e)
        {
            // 숨김 스토리보드 동작  ShowMenu()->HidenAllMenu()->sb_HidenCompleted()
            if (sbShowMenu != null)
                BeginStoryboard(sbShowMenu);
        }

        /// <summary>
        /// The show storyboard chosen by the last ShowMenu call and not yet completed;
        /// sb_ShowCompleted clears it.
        /// </summary>
        Storyboard sbShowMenu = null;
        /// <summary>
        /// m_CurShowMenu is set before HidenAllMenu runs so that call hides the old menu and keeps
        /// the new one. With the save menu open and the mouse moving to the add button,
        /// m_CurShowMenu becomes LOAD, the save menu's hide starts, and the add menu's show runs
        /// when that hide completes.
        /// </summary>
        private void ShowMenu(SHOWMENU sm)
        {
            // 이미 보이는 메뉴는 리턴
            if (m_CurShowMenu == sm)
                return;

            // Clears any earlier waiting show so a late hide completion cannot start a menu that
            // is no longer wanted.
            sbShowMenu = null;
            if (sm == SHOWMENU.LOAD)
            {
                m_CurShowMenu = sm;
                sbShowMenu = this.FindResource("sbFileAddMenuShow") as Storyboard;
            }
            else if (sm == SHOWMENU.SAVE)
            {
                m_CurShowMenu = sm;
                sbShowMenu = this.FindResource("sbFileSaveMenuShow") as Storyboard;
            }
            else if (sm == SHOWMENU.DELETE)
            {
                m_CurShowMenu = sm;
                sbShowMenu = this.FindResource("sbFileDelMenuShow") as Storyboard;
            }

            // The storyboard taken from resources keeps one Completed handler. With no match,
            // sbShowMenu is null and this line throws.
            sbShowMenu.Completed -= new EventHandler(sb_ShowCompleted);
            sbShowMenu.Completed += new EventHandler(sb_ShowCompleted);

            // With no other menu visible nothing has to be hidden first, so the show starts at
            // once.
            if(HidenAllMenu() == false)
                this.BeginStoryboard(sbShowMenu);
        }

        private void sb_ShowCompleted(object sender, EventArgs e)
        {
            // Once the show has run, a later hide completion starts nothing.
            sbShowMenu = null;
        }


        /// <summary>
        /// Counts down because removing a row from Items also drops it from SelectedItems; the
        /// items before index i stay where they are.
        /// </summary>
        private void btnDelFile_Click(object sender, RoutedEventArgs e)
        {
            for (int i = listFile.SelectedItems.Count - 1; i >= 0; i--)
            {
                if (playListItem == listFile.SelectedItems[i] && SetDelMediaSource != null)
                {
                    SetDelMediaSource(this, null);
                }
                listFile.Items.Remove(listFile.SelectedItems[i]);
            }

            // Rebuilding closes the gaps that removal leaves in the Number values, which the move
            // handlers use as row indexes.
            SortItemIndex();
            
            SetShowImgFileHelp();
        }

        /// <summary>
        /// Rebuilds every row from its content, numbering 1 to n in list order, which also redoes
        /// the alternating backgrounds. Because the rows are new objects, the playing mark moves to
        /// any row whose NamePath equals the old playing row's; with duplicate paths the last match
        /// ends up playing.
        /// </summary>
        private void SortItemIndex()
        {
            int index = 1;
            List<CMediaFile> ArrMF = new List<CMediaFile>();
            foreach (ListViewItem lvi in listFile.Items)
            {
                ArrMF.Add(lvi.Content as CMediaFile);
            }
            // The contents were copied out above because clearing drops the old ListViewItems.
            listFile.Items.Clear();

            foreach (CMediaFile mf in ArrMF)
            {
                mf.Number = index;

                if (mf.NamePath == (playListItem.Content as CMediaFile).NamePath)
                {
                    SetPlayListItem(ListFileAddItem(mf));
                }
                else
                {
                    ListFileAddItem(mf);
                }

                index++;
            }
        }

        /// <summary>
        /// Builds one row around mf, wires double click and focus, styles it and appends it.
        /// Returns the new row so callers can mark it playing.
        /// </summary>
        private ListViewItem ListFileAddItem(CMediaFile mf)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.Content = mf;

            lvi.MouseDoubleClick += new MouseButtonEventHandler(lvi_MouseDoubleClick);
            lvi.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(listFile_GotKeyboardFocus);

            // Count + 1 is the new row's 1-based position, so even positions get the background:
            // adding to a list of 1 row makes the 2nd row, which is filled.
            if (((listFile.Items.Count + 1) % 2) == 0)
            {
                lvi.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x2b,0x2b,0x2b));
            }

            lvi.Foreground = new SolidColorBrush(Color_NomalText);
            lvi.FontFamily = new System.Windows.Media.FontFamily("맑은 고딕");
            // The tooltip holds the name; SwapListItem moves it together with the content.
            lvi.ToolTip = mf.Name;
            lvi.FontSize = 11;
            lvi.Padding = new Thickness(0, 2, 0, 2);

            listFile.Items.Add(lvi);

            return lvi;
        }

        /// <summary>
        /// Replaces the whole list with the entries read from the chosen .mxml files and plays the
        /// first entry read.
        /// </summary>
        private void btnOpenList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.Title = "미디어 리스트 열기";
            string filter = "*.mxml|*.mxml||";
            openFileDlg.Filter = filter;

            if (openFileDlg.ShowDialog() != true)
                return;

            if (openFileDlg.FileNames.Length <= 0)
                return;

            // Clearing through btnAllDel_Click first tells listeners if the playing row is going
            // away.
            btnAllDel_Click(null, null);

            string srcFileName;
            int i = 0;
            int index1;
            int index2;
            bool bFlag = true;
            CMediaFile mf;
            MediaEventArgs eventarg = new MediaEventArgs();

            for (i = 0; i < openFileDlg.FileNames.Length; i++)
            {
                // Only the file name without a folder is opened, so XmlTextReader resolves it
                // against the process's current directory.
                srcFileName = openFileDlg.SafeFileNames[i];

                XmlTextReader reader = new XmlTextReader(srcFileName);
                // With no resolver, external resources referenced by the XML are not fetched.
                reader.XmlResolver = null;

                try
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "FileInfo")
                            {
                                // The path is read from the first attribute, whatever its name, so
                                // the saved format must keep PathName as the only or first
                                // attribute of FileInfo.
                                reader.MoveToAttribute(0);

                                srcFileName = reader.Value;

                                mf = new CMediaFile();
                                mf.Number = listFile.Items.Count + 1;
                                // A path with no extension keeps its whole file name: for
                                // "C:\a.b\clip" the last '.' (4) comes before the last '\\' (6),
                                // so index1 becomes 11 and Substring(7, 4) = "clip".
                                index1 = srcFileName.Length;
                                index1 = srcFileName.LastIndexOf('.');
                                index2 = srcFileName.LastIndexOf('\\');
                                if (index1 <= index2)
                                    index1 = srcFileName.Length;
                                mf.Name = srcFileName.Substring(index2 + 1, index1 - index2 - 1);
                                mf.NamePath = srcFileName;

                                ListViewItem lvi = ListFileAddItem(mf);

                                if (bFlag == true)
                                {
                                    eventarg.MediaSource = new Uri(srcFileName);
                                    eventarg.MediaName = mf.Name;
                                    SetPlayListItem(lvi);
                                    bFlag = false;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }
            }

            if (SetMediaSource != null && openFileDlg.FileNames.Length > 0)
            {
                listFile.SelectedItems.Clear();
                SetMediaSource(this, eventarg);
            }

            SetShowImgFileHelp();
        } 

        /// <summary>
        /// Writes a PlayFileList root with a ListInfo row count and then one FileInfo element per
        /// row, each with PathName as its only attribute, which the list loaders read back.
        /// </summary>
        private void btnSaveList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();
            saveFileDlg.Title = "미디어 리스트 저장";
            string filter = "*.mxml|*.mxml||";
            saveFileDlg.Filter = filter;

            if (saveFileDlg.ShowDialog() != true)
                return;


            CMediaFile mf;
            // A null encoding makes XmlTextWriter write UTF-8 without an encoding attribute in the
            // declaration.
            System.Xml.XmlTextWriter xmlTxtWri = new XmlTextWriter(saveFileDlg.FileName,null);

            xmlTxtWri.Formatting = Formatting.Indented;
            
            xmlTxtWri.WriteStartDocument();
            xmlTxtWri.WriteComment("CalleRa Playfile List");
            xmlTxtWri.WriteStartElement("PlayFileList");
            xmlTxtWri.WriteStartElement("ListInfo");
            // The loaders in this class read only FileInfo elements and never use FileCount.
            xmlTxtWri.WriteAttributeString("FileCount", string.Format("{0}",listFile.Items.Count));
            xmlTxtWri.WriteEndElement();
            foreach (ListViewItem lvi in listFile.Items)
            {
                mf = lvi.Content as CMediaFile;

                xmlTxtWri.WriteStartElement("FileInfo");
                xmlTxtWri.WriteAttributeString("PathName", mf.NamePath);
                xmlTxtWri.WriteEndElement();
            }
            xmlTxtWri.WriteEndElement();
            xmlTxtWri.WriteEndDocument();
            
            // Flush and Close write out any buffered text and release the file.
            xmlTxtWri.Flush();
            xmlTxtWri.Close();
        }

        /// <summary>
        /// Appends the entries of the chosen .mxml file to the list without clearing it, then plays
        /// the first entry read.
        /// </summary>
        private void btnLoadList_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.Title = "미디어 리스트 열기";
            string filter = "*.mxml|*.mxml||";
            openFileDlg.Filter = filter;

            if (openFileDlg.ShowDialog() != true)
                return;

            string srcFileName;
            int i=0;
            int index1;
            int index2;
            bool bFlag = true;
            CMediaFile mf;
            MediaEventArgs eventarg = new MediaEventArgs();
            XmlTextReader reader = null;
            ListViewItem lvi = null;

            for (i = 0; i < openFileDlg.FileNames.Length; i++)
            {
                srcFileName = openFileDlg.SafeFileNames[i];
                // Reset on each pass so the finally block closes only a reader opened for this
                // file.
                reader = null;

                try
                {
                    reader = new XmlTextReader(srcFileName);
                    reader.XmlResolver = null;

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "FileInfo")
                            {
                                reader.MoveToAttribute(0);

                                srcFileName = reader.Value;

                                mf = new CMediaFile();
                                mf.Number = listFile.Items.Count + 1;
                                index1 = srcFileName.Length;
                                index1 = srcFileName.LastIndexOf('.');
                                index2 = srcFileName.LastIndexOf('\\');
                                // Same name rule as btnOpenList_Click: with no '.' after the last
                                // '\\' the whole file name is kept.
                                if (index1 <= index2)
                                    index1 = srcFileName.Length;
                                mf.Name = srcFileName.Substring(index2 + 1, index1 - index2 - 1);
                                mf.NamePath = srcFileName;

                                lvi = ListFileAddItem(mf);

                                if (bFlag == true)
                                {
                                    eventarg.MediaSource = new Uri(srcFileName);
                                    eventarg.MediaName = mf.Name;
                                    SetPlayListItem(lvi);
                                    bFlag = false;
                                }
                            }
                        }
                    }

                }
                finally
                {
                    if (reader != null)
                        reader.Close();

                }
            }

            if (SetMediaSource != null && openFileDlg.FileNames.Length > 0)
            {
                listFile.SelectedItems.Clear();
                SetMediaSource(this, eventarg);
            }

            SetShowImgFileHelp();
        }

        /// <summary>
        /// Adds each selected file in the order the dialog returns them and plays the first, then
        /// raises LoadPlayMedia.
        /// </summary>
        public void btnLoadFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.Title = "미디어 파일 열기";
            string filter = "미디어 파일|*.mp*;*.dat;*.ogg;*.avi;*.asf;*.wmf;*.wmv;*.wma;*.wav;*.ra;*.rm;*.ram;*.mov|Mpeg layerⅠ, Ⅱ or Ⅲ (*.mp*,*.dat)|*.mp*;*.dat|Ogg Vorbis (*.ogg)|*.ogg|Avi format (*.avi)|*.avi|Advanced Streaming Format (*.asf)|*.asf|Window Media Format (*.wmf,*wmv,*.wma)|*.wmf;*.wmv;*.wma|Wave (*.wav)|*.wav|Real Media Format (*.ra,*.rm,*.ram)|*.ra;*.rm;*.ram|QuickTime Format (*.mov)|*.mov||";
            openFileDlg.Filter = filter;
            // Several files can be chosen at once; FileNames and SafeFileNames line up by index.
            openFileDlg.Multiselect = true;

            if (openFileDlg.ShowDialog() != true)
                return;

            int i = 0;
            int index;
            CMediaFile mf;
            MediaEventArgs eventarg = new MediaEventArgs();

            for (i = 0; i < openFileDlg.FileNames.Length; i++)
            {
                mf = new CMediaFile();
                mf.Number = listFile.Items.Count + 1;
                index = openFileDlg.SafeFileNames[i].Length;
                index = openFileDlg.SafeFileNames[i].LastIndexOf('.');
                // The name is the short file name up to its last '.': "clip.avi" gives "clip".
                mf.Name = openFileDlg.SafeFileNames[i].Substring(0, index);
                mf.NamePath = openFileDlg.FileNames[i];
                
                ListViewItem lvi = ListFileAddItem(mf);

                // The first chosen file fills eventarg and becomes the playing row.
                if (i == 0)
                {
                    eventarg.MediaSource = new Uri(openFileDlg.FileNames[i]);
                    eventarg.MediaName = mf.Name;
                    SetPlayListItem(lvi);
                }
            }

            if (SetMediaSource != null && openFileDlg.FileNames.Length > 0)
            {
                listFile.SelectedItems.Clear();
                SetMediaSource(this, eventarg);
                if (LoadPlayMedia != null)
                    LoadPlayMedia(null, null);
            }

            SetShowImgFileHelp();
        }

        /// <summary>
        /// Adds the given paths in array order and skips null elements. Only element 0 can become
        /// the playing row, so when it is null or empty nothing new is marked playing.
        /// </summary>
        public void InsertFiles(string[] fileNames)
        {
            if (fileNames == null)
                return;

            int i = 0;
            int index1;
            int index2;
            CMediaFile mf;
            MediaEventArgs eventarg = new MediaEventArgs();

            for (i = 0; i < fileNames.Length; i++)
            {
                if (fileNames[i] == null)
                    continue;

                mf = new CMediaFile();
                mf.Number = listFile.Items.Count + 1;
                index1 = fileNames[i].Length;
                index1 = fileNames[i].LastIndexOf('.');
                index2 = fileNames[i].LastIndexOf('\\');
                // A name with no extension keeps the whole file name.
                if (index1 <= index2)
                    index1 = fileNames[i].Length;
                mf.Name = fileNames[i].Substring(index2 + 1, index1 - index2 - 1);
                mf.NamePath = fileNames[i];

                ListViewItem lvi = ListFileAddItem(mf);

                if (i == 0 && fileNames[i].CompareTo("") != 0)
                {
                    eventarg.MediaSource = new Uri(fileNames[i]);
                    eventarg.MediaName = mf.Name;
                    SetPlayListItem(lvi);
                }
            }

            if (SetMediaSource != null && fileNames.Length > 0 && eventarg.MediaName.CompareTo("") != 0)
            {
                listFile.SelectedItems.Clear();
                SetMediaSource(this, eventarg);
                if (LoadPlayMedia != null)
                    LoadPlayMedia(null, null);
            }

            SetShowImgFileHelp();
        }

        /// <summary>
        /// Plays the double-clicked row and marks it playing; the path is passed as a string
        /// instead of a Uri.
        /// </summary>
        private void lvi_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CMediaFile cmf = null;
            cmf = (sender as ListViewItem).Content as CMediaFile;
            SetPlayListItem(sender as ListViewItem);

            MediaEventArgs eventarg = new MediaEventArgs();
            eventarg.MediaSourceToString = cmf.NamePath;
            eventarg.MediaName = cmf.Name;

            if (SetMediaSource != null)
                SetMediaSource(this, eventarg);
        }

        /// <summary>
        /// Replays the playing row; when none is set or it has been removed, the first row becomes
        /// playing.
        /// </summary>
        public void SelectItemPlay()
        {
            if (listFile.Items.Count <= 0)
                return;

            CMediaFile cmf = null;
            
            // A deleted playing entry counts as none.
            if (FindItemIndex(playListItem) == -1)
            {
                playListItem = listFile.Items[0] as ListViewItem;
                SetPlayListItem(playListItem);
            }

            cmf = playListItem.Content as CMediaFile;

            MediaEventArgs eventarg = new MediaEventArgs();
            eventarg.MediaSourceToString = cmf.NamePath;
            eventarg.MediaName = cmf.Name;
            if (SetMediaSource != null)
                SetMediaSource(this, eventarg);
        }

        /// <summary>
        /// The old playing row goes back to the normal color before lvi takes the play color, so
        /// one row at most is marked. lvi must not be null.
        /// </summary>
        private void SetPlayListItem(ListViewItem lvi)
        {
            if (playListItem != null)
            {
                playListItem.Foreground = new SolidColorBrush(Color_NomalText);
            }

            playListItem = lvi;
            playListItem.Foreground = new SolidColorBrush(Color_PlayText);
        }

        /// <summary>
        /// Plays the previous row, wrapping from the first to the last; with 3 rows, index 0 gives
        /// 2 and index 2 gives 1. Does nothing when the playing row is not in the list.
        /// </summary>
        public void BeforeContentPlay()
        {
            int index = FindItemIndex(playListItem);

            if (index == -1)
                return;

            if (index <= 0)
            {
                index = listFile.Items.Count - 1;
            }
            else
            {
                if (listFile.Items.Count > 1)
                    index--;
            }


            CMediaFile cmf = null;

            cmf = (listFile.Items[index] as ListViewItem).Content as CMediaFile;
            SetPlayListItem(listFile.Items[index] as ListViewItem);

            MediaEventArgs eventarg = new MediaEventArgs();
            eventarg.MediaSourceToString = cmf.NamePath;
            eventarg.MediaName = cmf.Name;
            if (SetMediaSource != null)
                SetMediaSource(this, eventarg);
        }

        /// <summary>
        /// Plays the next row, wrapping from the last to the first; with 3 rows, index 2 gives 0,
        /// and a single row replays itself.
        /// </summary>
        public void NextContentPlay()
        {
            int index = FindItemIndex(playListItem);

            if (index == -1)
                return;

            if (index >= listFile.Items.Count - 1)
            {
                index = 0;
            }
            else
            {
                if (listFile.Items.Count > 1)
                    index++;
            }


            CMediaFile cmf = null;

            cmf = (listFile.Items[index] as ListViewItem).Content as CMediaFile;
            SetPlayListItem(listFile.Items[index] as ListViewItem);

            MediaEventArgs eventarg = new MediaEventArgs();
            eventarg.MediaSourceToString = cmf.NamePath;
            eventarg.MediaName = cmf.Name;
            if (SetMediaSource != null)
                SetMediaSource(this, eventarg);
        }

        /// <summary>
        /// Finds the row by reference, not by content, and returns -1 for null or for a row that
        /// was removed or replaced by SortItemIndex.
        /// </summary>
        private int FindItemIndex(ListViewItem lvi)
        {
            if (lvi == null)
                return -1;

            int i = 0;

            for (i = 0; i < listFile.Items.Count; i++)
            {
                if (listFile.Items[i] == lvi)
                    return i;
            }

            return -1;
        }

        private void SetShowImgFileHelp()
        {
            if (listFile.Items.Count == 0)
            {//도움말 보이기
                imgFileHelp.Visibility = Visibility.Visible;
            }
            else
            { //도움말 감추기
                imgFileHelp.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Set-only; the window given here becomes the owner of the URL dialog.
        /// </summary>
        public System.Windows.Window Owner
        {
            set
            {
                m_Owner = value;
            }
        }

        //미디어 시트 순위보기 처리.
        private void btnSelMoveFirst_Click(object sender, RoutedEventArgs e)
        {
            // Returns when nothing is selected or the first selected row is already at the top;
            // otherwise it renumbers.
            if (listFile.SelectedItems.Count == 0
                || listFile.SelectedIndex == 0)
                return;

            SortItemIndex();

            SetShowImgFileHelp();
        }

        /// <summary>
        /// Moves each selected row up one place by swapping contents with the row above. The index
        /// comes from Number - 1, so it relies on Number matching the row position, which
        /// SortItemIndex keeps. Stops at the first selected row already at the top.
        /// </summary>
        private void btnSelMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (listFile.SelectedItems.Count == 0)
                return;

            int index;
            foreach (ListViewItem lvi in listFile.SelectedItems)
            {
                index = (lvi.Content as CMediaFile).Number -1;
                if (index <= 0)
                    break;

                SwapListItem(index - 1, index);
            }

            SortItemIndex();

            SetShowImgFileHelp();
        }

        /// <summary>
        /// Walks the selection from its end and swaps each row with the one below; stops at the
        /// first row already at the bottom.
        /// </summary>
        private void btnSelMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (listFile.SelectedItems.Count == 0)
                return;

            int i = 0;
            int index;
            i = listFile.SelectedItems.Count - 1;
            for (; i > -1; i--)
            {
                index = ((listFile.SelectedItems[i] as ListViewItem).Content as CMediaFile).Number - 1;
                if (index >= listFile.Items.Count - 1)
                    break;

                SwapListItem(index, index + 1);
            }

            SortItemIndex();

            SetShowImgFileHelp();
        }

        private void btnSelMoveLast_Click(object sender, RoutedEventArgs e)
        {
            // With 5 rows, SelectedIndex 3 and 2 selected rows, 3 + 2 - 1 = 4, the last index, so
            // it returns.
            if (listFile.SelectedItems.Count == 0
                || (listFile.SelectedIndex + listFile.SelectedItems.Count - 1) == (listFile.Items.Count-1))
                return;
            
            SortItemIndex();
            
            SetShowImgFileHelp();
        }

        /// <summary>
        /// Swaps the content and tooltip of two rows while the row objects, their backgrounds and
        /// handlers stay in place. The playing mark follows the content: if the first row was
        /// playing, the second now holds that content, takes the play color and becomes
        /// playListItem.
        /// </summary>
        private void SwapListItem(int index1, int index2)
        {
            if (index1 == index2)
                return;

            ListViewItem one = (ListViewItem)listFile.Items[index1];
            ListViewItem two = (ListViewItem)listFile.Items[index2];
            object tempContentObject = one.Content;
            object tempToolTipObject = one.ToolTip;
            one.Content = two.Content;
            one.ToolTip = two.ToolTip;
            two.Content = tempContentObject;
            two.ToolTip = tempToolTipObject;

            if (listFile.Items[index1] == playListItem)
            {
                one.Foreground = new SolidColorBrush(Color_NomalText);
                two.Foreground = new SolidColorBrush(Color_PlayText);

                playListItem = (ListViewItem)listFile.Items[index2];
            }
            else if (listFile.Items[index2] == playListItem)
            {
                one.Foreground = new SolidColorBrush(Color_PlayText);
                two.Foreground = new SolidColorBrush(Color_NomalText);
                playListItem = (ListViewItem)listFile.Items[index1];
            }
        }
    }
}
