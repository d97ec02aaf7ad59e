/*
 * The file playback control bar. Button clicks are passed on to public handler fields set by the
 * owner, and the owner's state is shown on the buttons and seek bar. Clicks never change state
 * here: the owner sets MediaState, IsMute and PlayRepeat, whose setters update the buttons, the
 * mute icon and the registry. A two-second timer shows short info messages in place of the title.
 * The constructor wires buttons and the timer after InitializeComponent, because the named
 * elements do not exist before it runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace LanneNor
{
    public partial class ucFileCtrlGroup : System.Windows.Controls.UserControl
    {
        #region Event 선언

        /// <summary>
        /// Public delegate fields, not events: assigning one replaces any earlier handler. Each is
        /// invoked with the clicked element as sender and null args, and a click with no handler
        /// does nothing.
        /// </summary>
        public System.EventHandler btnPlayClicked;
        public System.EventHandler btnPauseClicked;
        public System.EventHandler btnStopClicked;
        public System.EventHandler btnBeforeClicked;
        public System.EventHandler btnNextClicked;
        public System.EventHandler btnMuteClicked;
        #endregion

        #region 상태 변수 선언

        /// <summary>
        /// Changed only through IsMute; clicking the mute control does not toggle it.
        /// </summary>
        private bool m_bMute = false;
        /// <summary>
        /// See IsSeekAutoChanging; the owner sets and clears it around its own slider updates.
        /// </summary>
        private bool m_bSeekAutoChanging = false;
        private MEDIA_STATE_FILE m_MediaState = MEDIA_STATE_FILE.STOP;
        private PLAY_REPEAT m_PlayRepeat = PLAY_REPEAT.NONE;
        /// <summary>
        /// Created in InitTimer, so it is non-null once the constructor has finished.
        /// </summary>
        private DispatcherTimer dtInfoMessage = null;

        /// <summary>
        /// Play and Pause share one grid column. PLAY shows Pause; STOP and PAUSE show Play.
        /// </summary>
        public MEDIA_STATE_FILE MediaState
        {
            get
            {
                return m_MediaState;
            }
            set
            {
                m_MediaState = value;
                // Any state other than PLAY shows the Play button, so the shared column never
                // shows both or neither.
                if (m_MediaState == MEDIA_STATE_FILE.PLAY)
                {
                    btnPlay.Visibility = System.Windows.Visibility.Collapsed;
                    btnPause.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    btnPlay.Visibility = System.Windows.Visibility.Visible;
                    btnPause.Visibility = System.Windows.Visibility.Collapsed;
                }
                // A stream's MediaOpened turns the seek bar off; each new source passes through STOP.
                if (m_MediaState == MEDIA_STATE_FILE.STOP)
                    sliderSeek.IsEnabled = true;
            }
        }
        /// <summary>
        /// The repeat mode is saved to the registry on every change.
        /// </summary>
        public PLAY_REPEAT PlayRepeat
        {
            get
            {
                return m_PlayRepeat;
            }
            set
            {
                m_PlayRepeat = value;
                // Written to CRegistry on every set, even when the value does not change.
                CRegistry.RepeatMode = m_PlayRepeat;
            }
        }
        /// <summary>
        /// Set by the seek timer just before it moves sliderSeek, so the value-changed handler
        /// knows the change came from playback and not from the user.
        /// </summary>
        public bool IsSeekAutoChanging
        {
            get
            {
                return m_bSeekAutoChanging;
            }
            set
            {
                m_bSeekAutoChanging = value;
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
                // The flag is set before the icon swap, so it holds even if loading the icon
                // fails.
                m_bMute = value;
                // A failed icon load is swallowed, so the mute flag still changes.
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
        #endregion

        #region Consturctor
        public ucFileCtrlGroup()
        {
            // InitializeComponent must come first: InitEvent and InitTimer use elements created
            // from the XAML.
            InitializeComponent();
            InitEvent();
            InitTimer();
        }
        private void InitTimer()
        {
            // 안내 메시지 표시 시간
            this.dtInfoMessage = new DispatcherTimer();
            // The message shows for one interval, because the tick stops the timer.
            this.dtInfoMessage.Interval = TimeSpan.FromSeconds(2);
            this.dtInfoMessage.Tick += new EventHandler(dtInfoMessage_Tick);
        }
        #endregion

        /// <summary>
        /// The message covers the title for about two seconds. A new message restarts the time.
        /// </summary>
        public void SetInfoMessage(string message)
        {
            this.tbInfoMessage.Text = message;
            this.tbInfoMessage.Visibility = System.Windows.Visibility.Visible;
            this.tbTitle.Visibility = System.Windows.Visibility.Collapsed;
            this.dtInfoMessage.Stop();
            this.dtInfoMessage.Start();
        }
        /// <summary>
        /// Resets title, times and seek position only; MediaState, mute, repeat and any info
        /// message on screen are left as they are.
        /// </summary>
        public void InitCtrlInfomation()
        {
            this.tbTitle.Text = "";
            this.tbCurPos.Text = "00:00:00";
            this.tbDuration.Text = "00:00:00";
            this.sliderSeek.Value = 0;
        }

        #region Event Handler

        private void InitEvent()
        {
            this.btnPlay.Click += new RoutedEventHandler(btnPlay_Click);
            this.btnPause.Click += new RoutedEventHandler(btnPause_Click);
            this.btnStop.Click += new RoutedEventHandler(btnStop_Click);
            this.btnBefore.Click += new RoutedEventHandler(btnBefore_Click);
            this.btnNext.Click += new RoutedEventHandler(btnNext_Click);
            // Mute is hooked on MouseDown rather than Click, so any mouse button triggers it.
            this.btnMute.MouseDown += new MouseButtonEventHandler(btnMute_MouseDown);
        }

        void dtInfoMessage_Tick(object sender, EventArgs e)
        {
            // Stopping here makes the timer one-shot for each message.
            this.dtInfoMessage.Stop();
            this.tbInfoMessage.Visibility = System.Windows.Visibility.Collapsed;
            this.tbTitle.Visibility = System.Windows.Visibility.Visible;
        }
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            if (btnPlayClicked == null)
            {
                return;
            }
            // The handler gets the button as sender and no event args.
            this.btnPlayClicked(sender, null);
        }
        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            if (btnPauseClicked == null)
            {
                return;
            }
            this.btnPauseClicked(sender, null);
        }
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (btnStopClicked == null)
            {
                return;
            }
            this.btnStopClicked(sender, null);
        }
        private void btnBefore_Click(object sender, RoutedEventArgs e)
        {
            if (btnBeforeClicked == null)
            {
                return;
            }
            this.btnBeforeClicked(sender, null);
        }
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (btnNextClicked == null)
            {
                return;
            }
            this.btnNextClicked(sender, null);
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
    }
}
