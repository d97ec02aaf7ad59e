/*
 * Shows a tabbed media list. Its tabs are the channel groups of CChannelMng.Instance plus a file
 * tab at index -1. A tab button moves indexCurTabHeader, puts the next list in ucSubList02 and
 * starts the header animation. chTabHeader_AniCompleted then moves the current list into
 * ucSubList01 and starts a slide storyboard, and sb_Completed puts the chosen list into
 * ucSubListCur and ends the change. Channel selection and mouse focus from the inner lists are
 * passed on through this control's own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;

using Microsoft.Win32;

using System.IO;
using System.Timers;


namespace LanneNor
{
    /// <summary>
    /// Signature shared by this control's ChannelSelected and the same event on each ucLiveList it
    /// forwards from.
    /// </summary>
    public delegate void SelChHandler(object sender, SelChEventArgs args);

    public class SelChEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the selected item as object; SetChNum_Play stores a CChannel here.
        /// </summary>
        private object chInfo;

        public object ChInfo
        {
            get { return chInfo; }
            set { chInfo = value; }
        }

        /// <summary>
        /// Every new instance starts with true, and the code here never assigns it.
        /// </summary>
        public bool IsPlay = true;
    }
    public partial class ucMediaList : UserControl
    {
        /// <summary>
        /// This is the backing delegate for ChannelSelected. The explicit accessors let the
        /// forwarding handlers invoke it directly.
        /// </summary>
        SelChHandler channelSelectedHandler;
        EventHandler gotMouseFocusHandler;
        
        CChannelMng channelMng = CChannelMng.Instance;

        /// <summary>
        /// InitListViewState and the tab buttons keep this in step with the shown tab, and
        /// ListViewState reports it.
        /// </summary>
        LISTVIEW_STATE m_listviewState = LISTVIEW_STATE.LS_LIVE;
        /// <summary>
        /// Holds the direction of the last tab click, which chTabHeader_AniCompleted reads to pick
        /// the slide storyboard.
        /// </summary>
        CLICK_BTN m_ClickBtnName = new CLICK_BTN();
        // 별도로 LIST VIEW 차원 관리
        int indexCurTabHeader = 0;
        bool m_IsChangeTabEvent = false;

        public ucFileList ctrlfileList;
        /// <summary>
        /// ctrlLiveList[i] is built from listChMng[i], so indexCurTabHeader indexes both lists, and
        /// -1 selects ctrlfileList instead.
        /// </summary>
        public List<ucLiveList> ctrlLiveList;
        Storyboard sbListToLeft = null;
        Storyboard sbListToRight = null;

        public event SelChHandler ChannelSelected
        {
            add
            {
                channelSelectedHandler += value;
            }
            remove
            {
                channelSelectedHandler -= value;
            }
        }

        public event EventHandler GotMouseFocus
        {
            add
            {
                gotMouseFocusHandler += value;
            }
            remove
            {
                gotMouseFocusHandler -= value;
            }
        }

        public ucMediaList()
        {
            InitializeComponent();
            // One file list is made here and reused for every visit to the file tab, and InitEvent
            // needs it to exist already.
            ctrlfileList = new ucFileList();
            ctrlLiveList = new List<ucLiveList>();
            InitEvent();
            // This loads the two slide storyboards and hooks their completion; no timer is made.
            InitTimer();
        }

        private void SettingcrlLiveList()
        {
            // Clearing first keeps repeated calls from piling up lists. Group order is kept, so
            // list index equals group index.
            ctrlLiveList.Clear();
            foreach( CChannels Channels in channelMng.listChMng)
            {
                ucLiveList liveList = new ucLiveList();
                // Each list's selection and focus events are passed on through this control's
                // events.
                liveList.ChannelSelected += new SelChHandler(llist_ChannelSelected);
                liveList.Focusable = false;
                liveList.GotMouseFocus += new EventHandler(llist_GotMouseFocus);

                foreach( CChannel ch in Channels.listChannels )
                {
                    liveList.AddChItem(ch);
                }
               
                ctrlLiveList.Add(liveList);

            }
        }

        /// <summary>
        /// Searches every group for the first channel with the given ChNum. If none matches, it
        /// returns the first channel of the first group.
        /// </summary>
        private CChannel FindChannel( int chnum)
        {
            foreach( CChannels Channels in channelMng.listChMng)
            {
                foreach( CChannel ch in Channels.listChannels)
                {
                    if (ch.ChNum == chnum)
                    {
                        return ch;
                    }
                }
            }

            return channelMng.listChMng[0].listChannels[0];
        }

         void llist_GotMouseFocus(object sender, EventArgs e)
        {
            if (gotMouseFocusHandler != null)
                gotMouseFocusHandler(sender, e);
        }

        void llist_ChannelSelected(object sender, SelChEventArgs args)
        {
            channelSelectedHandler(sender, args);
        }

        private void InitTimer()
        {
            // Both storyboards share sb_Completed, so a tab change ends the same way whichever
            // direction ran.
            sbListToLeft = (Storyboard)this.FindResource("sbListToLeft");
            sbListToLeft.Completed += new EventHandler(sb_Completed);

            sbListToRight = (Storyboard)this.FindResource("sbListToRight");
            sbListToRight.Completed += new EventHandler(sb_Completed);
        }

        

        /// <summary>
        /// For LS_LIVE with at least one group, this shows group 0 with its header image; otherwise
        /// it shows the file tab. Both paths rebuild the live lists first.
        /// </summary>
        public void InitListViewState(LISTVIEW_STATE ls)
        {
            m_listviewState = ls;

            if (ls == LISTVIEW_STATE.LS_LIVE && channelMng.listChMng.Count > 0)
            {
                indexCurTabHeader = 0;
                if (channelMng.listChMng[indexCurTabHeader].uriImg != null)
                {
                    // For a group image URI ending in /logo.png, this reads
                    // {ProgPath}\Channel\logo.png, a local copy found by file name only.
                    string strFileName = string.Format("{0}\\Channel\\{1}", CRegistry.ProgPath, System.IO.Path.GetFileName(channelMng.listChMng[indexCurTabHeader].uriImg.AbsoluteUri));
                    if (File.Exists(strFileName) == true)
                    {
                        try
                        {
                            BitmapImage image = new BitmapImage();
                            image.BeginInit();
                            // OnLoad decodes the whole file during EndInit, so a bad image fails
                            // inside this try and both header images are cleared.
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.UriSource = new Uri(strFileName, UriKind.RelativeOrAbsolute);
                            image.EndInit();

                            chTabHeader.ImgBack.Source = image;
                            chTabHeader.ImgCur.Source = image;
                        }
                        catch (Exception)
                        {
                            chTabHeader.ImgBack.Source = null;
                            chTabHeader.ImgCur.Source = null;
                        }
                    }
                }
                // The lists are rebuilt here so that ctrlLiveList[0] exists and matches the
                // current groups.
                SettingcrlLiveList();
                ucSubListCur.Content = ctrlLiveList[indexCurTabHeader];
            }
            else
            {
                // No channel groups: the file list is shown, so the state is files too.
                m_listviewState = LISTVIEW_STATE.LS_FILE;
                // Live lists are still built so the tab buttons can move to any group later.
                SettingcrlLiveList();
                SetCtrlFileList();
            }
        }

        private void InitEvent()
        {
            btnTabPre.MouseDown += new MouseButtonEventHandler(btnTabPre_MouseDown);
            btnTabNext.MouseDown += new MouseButtonEventHandler(btnTabNext_MouseDown);
            // When the header slide ends, the list slide starts from chTabHeader_AniCompleted.
            chTabHeader.AniCompleted += new EventHandler(chTabHeader_AniCompleted);

            // When the file list loads media, the view switches to the file tab.
            ctrlfileList.LoadPlayMedia += new EventHandler(ctrlfileList_LoadPlayMedia);

            ctrlfileList.GotMouseFocus += new EventHandler(ctrlfileList_GotMouseFocus);

        }

        void ctrlfileList_GotMouseFocus(object sender, EventArgs e)
        {
            if (gotMouseFocusHandler != null)
                gotMouseFocusHandler(sender, e);
        }

        void ctrlfileList_LoadPlayMedia(object sender, EventArgs e)
        {
            SetCtrlFileList();
        }

        /// <summary>
        /// The outgoing list moves from ucSubListCur into ucSubList01 and ucSubListCur is hidden.
        /// The storyboard for the recorded direction then runs: left for next and right for
        /// previous.
        /// </summary>
        void chTabHeader_AniCompleted(object sender, EventArgs e)
        {
            object objRef = ucSubListCur.Content;

            ucSubListCur.Content = null;
            ucSubList01.Content = objRef;

            ucSubListCur.Visibility = Visibility.Collapsed;

            if(m_ClickBtnName == CLICK_BTN.TABHEADER_NEXT )
            {
                BeginStoryboard(sbListToLeft, HandoffBehavior.Compose, true);
            }
            else if( m_ClickBtnName == CLICK_BTN.TABHEADER_PRE )
            {
                BeginStoryboard(sbListToRight, HandoffBehavior.Compose, true);
            }   
        }

        public void SetCtrlFileList()
        {
            // -1 marks the file tab for sb_Completed and the tab buttons.
            indexCurTabHeader = -1;
            try
            {
                // If the fixed header image cannot be created, the header is left without a back
                // image.
                chTabHeader.ImgBack.Source = new BitmapImage(new Uri("disk_title.png", UriKind.Relative));
            }
            catch (Exception)
            {
                chTabHeader.ImgBack.Source = null;
            }

            ucSubListCur.Content = ctrlfileList;
        }

        /// <summary>
        /// Empties both slide slots and shows the list chosen by indexCurTabHeader in ucSubListCur,
        /// with -1 meaning the file list. It then clears m_IsChangeTabEvent so the next tab click
        /// is accepted.
        /// </summary>
        void sb_Completed(object sender, EventArgs e)
        {
            ucSubList01.Content = null;
            ucSubList02.Content = null;

            if (indexCurTabHeader > -1)
            {
                ucSubListCur.Content = ctrlLiveList[indexCurTabHeader];
            }
            else
            {
                ucSubListCur.Content = ctrlfileList;
            }
           
            ucSubList01.Visibility = Visibility.Collapsed;
            ucSubList02.Visibility = Visibility.Collapsed;
      
            ucSubListCur.Visibility = Visibility.Visible;

            m_IsChangeTabEvent = false;
        }

        /// <summary>
        /// The index cycles forward and passes through the file tab. With 3 groups the order is 0,
        /// 1, 2, -1, then 0 again.
        /// </summary>
        public void btnTabNext_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (channelMng.listChMng.Count <= 0) return;

            // This flag blocks a second tab change while a slide is running. sb_Completed clears
            // it, or the else below when no slide starts.
            if (m_IsChangeTabEvent == true) return;

            m_IsChangeTabEvent = true;
            m_ClickBtnName = CLICK_BTN.TABHEADER_NEXT;

            if (channelMng.listChMng.Count > 0)
            {
                indexCurTabHeader++;
                if (indexCurTabHeader >= channelMng.listChMng.Count)
                    indexCurTabHeader = -1;
            }

            if (indexCurTabHeader == -1)
            {
                m_listviewState = LISTVIEW_STATE.LS_FILE;
                // The file tab always uses the fixed disk_title.png header, so it never needs a
                // group image.
                chTabHeader.ChangeItmeToRight("disk_title.png");
                ucSubList02.Content = ctrlfileList;
                return;
            }

            // A group with no image starts no animation. The index keeps its new value and the
            // shown list stays as it was.
            if (channelMng.listChMng[indexCurTabHeader].uriImg != null)
            {
                chTabHeader.ChangeItmeToRight(channelMng.listChMng[indexCurTabHeader].uriImg);
                m_listviewState = LISTVIEW_STATE.LS_LIVE;
                ucSubList02.Content = ctrlLiveList[indexCurTabHeader];
            }
            else
                m_IsChangeTabEvent = false; // no slide runs, so nothing would clear the flag
        }

        /// <summary>
        /// The index cycles backward. With 3 groups the order is 0, -1, then 2 (since -2 wraps to
        /// Count - 1), then 1.
        /// </summary>
        public void btnTabPre_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (channelMng.listChMng.Count <= 0) return;

            if (m_IsChangeTabEvent == true) return;

            m_IsChangeTabEvent = true;
            m_ClickBtnName = CLICK_BTN.TABHEADER_PRE;

            if (channelMng.listChMng.Count > 0)
            {
                indexCurTabHeader--;
                if (indexCurTabHeader < -1)
                    indexCurTabHeader = channelMng.listChMng.Count - 1;
            }

            if (indexCurTabHeader == -1)
            {
                m_listviewState = LISTVIEW_STATE.LS_FILE;
                chTabHeader.ChangeItemToLeft("disk_title.png");
                ucSubList02.Content = ctrlfileList;
                return;
            }

            if (channelMng.listChMng[indexCurTabHeader].uriImg != null)
            {
                chTabHeader.ChangeItemToLeft(channelMng.listChMng[indexCurTabHeader].uriImg);
                m_listviewState = LISTVIEW_STATE.LS_LIVE;
                ucSubList02.Content = ctrlLiveList[indexCurTabHeader];
            }
            else
                m_IsChangeTabEvent = false; // no slide runs, so nothing would clear the flag
        }

        public LISTVIEW_STATE ListViewState
        {
            get
            {
                return m_listviewState;
            }   
        }

        /// <summary>
        /// Raises ChannelSelected with this control as sender for the first channel in any group
        /// whose ChNum matches. If no channel matches, nothing is raised.
        /// </summary>
        public void SetChNum_Play(int ChNum )
        {
            CChannelMng channelMng = CChannelMng.Instance;

            foreach (CChannels Channels in channelMng.listChMng)
            {
                foreach (CChannel ch in Channels.listChannels)
                {
                    if (ch.ChNum == ChNum)
                    {
                        SelChEventArgs selChEventArgs = new SelChEventArgs();
                        selChEventArgs.ChInfo = ch;
                        
                        channelSelectedHandler(this, selChEventArgs);

                        return;
                    }
                }
            }
        }
    }
}
