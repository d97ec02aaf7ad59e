/*
 * Channel control strip for live playback. It holds a list of channels loaded from CChannelAllList
 * and tracks the current position in it. It fills the zapping control with the current channel and
 * the two before and after it, wrapping around at both ends. Play, stop and mute clicks are
 * forwarded to public delegate fields that the host assigns, and each change of position through
 * CurIndex raises ChangeChannel with the new channel. InitDicChannel must run before SetChannel,
 * the channel up/down handlers or CurChannelInfo, since those read the list it creates.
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
using System.Windows.Media.Imaging;

namespace LanneNor
{
	public partial class ucLiveCtrlGroup : System.Windows.Controls.UserControl
    {
        #region Event 선언

        /// <summary>
        /// These are public delegate fields rather than events; the click handlers check them for
        /// null before calling, so an unassigned one does nothing.
        /// </summary>
        public System.EventHandler btnPlayClicked;
        public SelChHandler    ChangeChannel;
        public System.EventHandler btnStopClicked;
        public System.EventHandler btnMuteClicked;
        #endregion
        
        #region 상태 변수 선언

        private bool m_bMute = false;
        private List<CChannel> m_dicCh = null;
        private int m_CurIndex = 0;
        private MEDIA_STATE_LIVE m_MediaState = MEDIA_STATE_LIVE.STOP;
        /// <summary>
        /// Setting this swaps the buttons: STOP shows Play and hides Stop, and any other state
        /// shows Stop instead.
        /// </summary>
        public MEDIA_STATE_LIVE mediaState
        {
            get
            {
                return m_MediaState;
            }
            set
            {
                m_MediaState = value;
                if (m_MediaState == MEDIA_STATE_LIVE.STOP)
                {
                    btnPlay.Visibility = System.Windows.Visibility.Visible;
                    btnStop.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    btnPlay.Visibility = System.Windows.Visibility.Collapsed;
                    btnStop.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        public bool IsMute
        {
            get
            {
                return m_bMute;
            }
            set
            {
                m_bMute = value;
                // Image load failures are ignored, which leaves the previous icon; the flag is
                // updated even then.
                try
                {
                    if (m_bMute)
                    {
                        btnMute.Source = new BitmapImage(new Uri("file_sound_off.png", UriKind.Relative));
                    }
                    else
                    {
                        btnMute.Source = new BitmapImage(new Uri("file_sound_on.png", UriKind.Relative));
                    }
                }
                catch (System.Exception)
                {

                }
            }
        }
        /// <summary>
        /// Setting this raises ChangeChannel with the entry at the new index, so the list must be
        /// loaded and the index in range before assigning.
        /// </summary>
        private int CurIndex
        {
            get
            {
                return m_CurIndex;
            }
            set
            {
                m_CurIndex = value;
                if (ChangeChannel != null)
                {
                    SelChEventArgs args = new SelChEventArgs();
                    args.ChInfo = m_dicCh[m_CurIndex];
                    this.ChangeChannel(this, args);
                }
            }
        }
        #endregion

        #region Consturctor
        public ucLiveCtrlGroup()
        {
            InitializeComponent();
            InitEvent();
        }
        public void InitDicChannel()
        {
            CChannelAllList listCh = new CChannelAllList();
            listCh.LoadDicCh();
            m_dicCh = listCh.list;
            
            if (m_dicCh.Count <= 0 )
            {
                return;
            }

            int index = 0;
            // The backing field is set directly so that loading the list raises no ChangeChannel;
            // the reads below go through the getter, which has no side effects.
            m_CurIndex = 0;
            
            // With five channels and the current one at 0, the next slots get indexes 1 and 2 and
            // the previous slots wrap to 4 and 3.
            this.ctrlZapping.ChNum_Cur = m_dicCh[this.CurIndex].ChNum;
            index = NextIndex(this.CurIndex);
            this.ctrlZapping.ChNum_Next = m_dicCh[index].ChNum;
            index = NextIndex(index);
            this.ctrlZapping.ChNum_2Next = m_dicCh[index].ChNum;

            index = BeforeIndex(this.CurIndex);
            this.ctrlZapping.ChNum_Pre = m_dicCh[index].ChNum;
            index = BeforeIndex(index);
            this.ctrlZapping.ChNum_2Pre= m_dicCh[index].ChNum;
            this.ctrlZapping.tb2_Cur.Text = this.ctrlZapping.tb2.Text;
            this.ctrlZapping.tb3_Cur.Text = this.ctrlZapping.tb3.Text;
            this.ctrlZapping.tb4_Cur.Text = this.ctrlZapping.tb4.Text;
        }

        public void SetChannel(long CurChNum)
        {
            int index = FindIndex(CurChNum);
            // A channel that is not in the list changes nothing.
            if (index < 0)
                return;
            // Assigning through the property raises ChangeChannel before the zapping numbers are
            // updated.
            this.CurIndex = index;
            this.ctrlZapping.ChNum_Cur = m_dicCh[this.CurIndex].ChNum;
            index = NextIndex(this.CurIndex);
            this.ctrlZapping.ChNum_Next = m_dicCh[index].ChNum;
            index = NextIndex(index);
            this.ctrlZapping.ChNum_2Next = m_dicCh[index].ChNum;

            index = BeforeIndex(this.CurIndex);
            this.ctrlZapping.ChNum_Pre = m_dicCh[index].ChNum;
            index = BeforeIndex(index);
            this.ctrlZapping.ChNum_2Pre = m_dicCh[index].ChNum;

            this.ctrlZapping.tb2_Cur.Text = this.ctrlZapping.tb2.Text;
            this.ctrlZapping.tb3_Cur.Text = this.ctrlZapping.tb3.Text;
            this.ctrlZapping.tb4_Cur.Text = this.ctrlZapping.tb4.Text;
        }
        /// <summary>
        /// Linear search that returns the first match, so with duplicate numbers the earliest entry
        /// wins, and -1 when none matches or the list is empty.
        /// </summary>
        private int FindIndex(long CurChNum)
        {
            int i = 0;
            for (i = 0; i < m_dicCh.Count;i++ )
            {
                if (m_dicCh[i].ChNum == CurChNum)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Wraps past the end to 0; with three channels, 2 gives 0. With a single channel every
        /// neighbour is index 0.
        /// </summary>
        private int NextIndex(int curindex)
        {
            int index = curindex + 1;
            if (index >= m_dicCh.Count)
            {
                index = 0;
            }
            return index;
        }
        /// <summary>
        /// Wraps below 0 to the last index; with three channels, 0 gives 2. On an empty list it
        /// returns -1, and the callers return early on an empty list before reaching it.
        /// </summary>
        private int BeforeIndex(int curindex)
        {
            int index = curindex - 1;
            if (index < 0)
            {
                index = m_dicCh.Count-1;
            }
            return index;
        }
        #endregion
        
        #region Event Handler

        private void InitEvent()
        {
            this.btnPlay.Click += new RoutedEventHandler(btnPlay_Click);
            this.btnStop.Click += new RoutedEventHandler(btnStop_Click);
            

            this.btnMute.MouseDown += new MouseButtonEventHandler(btnMute_MouseDown);
            this.sliderVolum.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sliderVolum_ValueChanged);

            this.ctrlZapping.OnChUp += new EventHandler(OnChUp);
            this.ctrlZapping.OnChDown += new EventHandler(OnChDown);
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(ucLiveCtrlGroup_SizeChanged);

		}

        void ucLiveCtrlGroup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (btnStopClicked == null)
            {
                return;
            }
            this.btnStopClicked(sender, null);
        }
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            if (btnPlayClicked == null)
            {
                return;
            }
            this.btnPlayClicked(sender, null);
        }
        private void OnChDown(object sender, EventArgs e)
        {
            int index = 0;
            if (m_dicCh.Count <= 0)
                return;
            // Moving down raises ChangeChannel through CurIndex, and only the two-before slot is
            // assigned here. With five channels, moving from 0 to 4 puts index 2 into ChNum_2Pre.
            CurIndex = BeforeIndex(CurIndex);
            
            index = BeforeIndex(CurIndex);
            index = BeforeIndex(index);
            this.ctrlZapping.ChNum_2Pre = m_dicCh[index].ChNum;
            
        }
        private void OnChUp(object sender, EventArgs e)
        {
            int index = 0;
            if (m_dicCh.Count <= 0)
                return;
            // With five channels, moving up from 4 to 0 puts index 2 into ChNum_2Next, through 0
            // to 1 to 2.
            CurIndex = NextIndex(CurIndex);
            
            index = NextIndex(CurIndex);
            index = NextIndex(index);
            this.ctrlZapping.ChNum_2Next = m_dicCh[index].ChNum;
            
        }

        private void sliderVolum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Reports a mute click, with null sender and arguments, whenever the slider moves
            // while muted.
            if (m_bMute)
            {
                this.btnMuteClicked(null, null);
            }
        }
        private void btnMute_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (btnMuteClicked == null)
            {
                return;
            }
            this.btnMuteClicked(sender, null);
        }
        #endregion

        public void SetChannelNext()
        {
            // Goes through the zapping control's up-button handler instead of changing CurIndex
            // here.
            this.ctrlZapping.btnChUp_Click(null, null);
        }
        
        public void SetChannelBefore()
        {
            this.ctrlZapping.btnChDown_Click(null, null);
        }
        
        /// <summary>
        /// Returns null on an empty list; otherwise it returns the current CChannel typed as
        /// object.
        /// </summary>
        public object CurChannelInfo()
        {
            if(m_dicCh.Count <= 0)
            {
                return null;
            }
            return m_dicCh[this.m_CurIndex];
        }
    }
}
