/*
 * Main window of a media player that drives one MediaElement, ctrlMediaPlayer, in two modes. File
 * mode is fed by the file list and has a seek bar, repeat modes and SAMI subtitles. Live mode is
 * fed by channels picked in the list, by LiveCtrlGroup or by a UDP channel-number request.
 * ListViewState selects the mode, swaps the visible control group and sets the other group's state
 * to STOP, and most commands from keys, the tray menu and the context menu branch on it.
 * DispatcherTimers do the timed work: seek and subtitle refresh, list-column animation, cursor
 * hiding and short command delays. Settings are read from and saved back to CRegistry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;


namespace LanneNor
{
    public partial class LanneNorMain : Window
    {
        #region private Variables
        private const Double BASE_MEDIA_WIDTH = 640.0;
        private const Double BASE_MEDIA_HEIGHT = 360.0;
        
        /// <summary>
        /// Margin kept around gMediaPlayer on all four sides in normal window state.
        /// OnWinState_Nomal sets it and btnMax_Click drops it to 0 when maximizing.
        /// </summary>
        private const double GRIP_SIZE = 9;
        /// <summary>
        /// Width the media-list column grows to in dtShowMediaList_Tick. It is also part of the
        /// width thresholds that hide the list in SetCtrlShowHiden_ctrlMediaList and compact the
        /// title bar in SetCtrlShowHiden_TitleBarBtn.
        /// </summary>
        public const double MAX_MEDIALIST_WIDTH = 190;
        /// <summary>
        /// Width the list column shrinks to when the user closes it. The column stops at this value
        /// rather than 0, and both menus test ActualWidth against this exact value to choose
        /// between the open and close text.
        /// </summary>
        public const double MIN_MEDIALIST_WIDTH = 3;
        private const int WM_DWMCOMPOSITIONCHANTGED = 798;
        /// <summary>
        /// Raised at the end of InitNetwork with a null argument, whether a channel download was
        /// started or the stored list was loaded.
        /// </summary>
        public EventHandler InitComplate;

        /// <summary>
        /// m_LeftGap through m_HeightGap are fixed steps that dtWindowResize_Tick adds on every
        /// tick. SetWindowResizeGap sets each one to a third of the distance from the current value
        /// to m_winPos or m_winSize.
        /// </summary>
        private double m_LeftGap;
        private double m_TopGap;
        private double m_WidthGap;
        private double m_HeightGap;
        /// <summary>
        /// Moves the list column width in steps of 60 every 30 ms. The tick stops the timer itself
        /// once the target width is reached.
        /// </summary>
        private DispatcherTimer dtShowMediaList;
        /// <summary>
        /// Every 100 ms, OnSeekTimer copies the playback position to the seek slider and time text
        /// and redraws subtitles. It is started only for file sources, and seeks stop it and start
        /// it again.
        /// </summary>
        private DispatcherTimer dtSeekCtrl;
        /// <summary>
        /// Drives dtWindowResize_Tick every 10 ms, moving the window toward m_winPos and m_winSize.
        /// </summary>
        private DispatcherTimer dtWindowResize;
        /// <summary>
        /// Fires 3 s after it is started by mouse or key input in maximized state. The tick stops
        /// it, hides the cursor and hides the control bar.
        /// </summary>
        private DispatcherTimer dtCursorShow;
        /// <summary>
        /// Fires once, 300 ms after a seek made while paused, to pause again after the brief Play
        /// in SetMediaPlayerPosition.
        /// </summary>
        private DispatcherTimer dtPauseSelSeek;
        /// <summary>
        /// Delays the file/live switch requested by OnOpenChannel by 500 ms. Its tick stops the
        /// timer first, so the switch runs once.
        /// </summary>
        private DispatcherTimer dtOpenChannel;
        /// <summary>
        /// dtBeforePlay and dtNextPlay delay PageUp and PageDown by 200 ms. Each tick stops its own
        /// timer and then runs OnBeforePlay or OnNextPlay once.
        /// </summary>
        private DispatcherTimer dtBeforePlay;
        private DispatcherTimer dtNextPlay;
        /// <summary>
        /// Created and started in LanneNorMain_Loaded and ended in LanneNorMain_Closed. Its
        /// ChannelPlay event plays the received channel number through the media list.
        /// </summary>
        private CUDPChNumResponse udpChNumResp;
        /// <summary>
        /// File source chosen in the file list. When it is null, btnPlay_Click_File returns without
        /// playing, and ctrlfileList_SetDelMediaSource sets it back to null when the playing item
        /// is removed.
        /// </summary>
        private MediaEventArgs m_CurMediaSourceInfo;
        /// <summary>
        /// Channel that btnPlayClicked plays. When it is null or has no ChannelURL, the channel
        /// currently shown in LiveCtrlGroup is taken instead.
        /// </summary>
        private CChannel m_CurPlayChinfo;
        /// <summary>
        /// Its CurrentTimeInvalidated handler copies the player position into the seek slider and
        /// the time text.
        /// </summary>
        private Storyboard m_sbFilePlay;
        /// <summary>
        /// Loading animation taken from the resources. InitStoryboard starts it and pauses it at
        /// once; BeginLoading resumes it and EndLoading pauses it again.
        /// </summary>
        private Storyboard m_sbLoading;
        /// <summary>
        /// Last title-bar storyboard begun by SetCtrlShowHiden_TitleBarBtn.
        /// </summary>
        private Storyboard m_sbTitleBarBtn;
        /// <summary>
        /// Resizes the window through the eight edge and corner grip elements registered in
        /// InitResizeGrip.
        /// </summary>
        private WindowResizer m_winResizer;
        /// <summary>
        /// m_winPos and m_winSize are the target position and size read by dtWindowResize_Tick and
        /// SetWindowResizeGap. SettingCenterChangeSize stores its target size in m_winSize.
        /// </summary>
        private Point m_winPos;
        private Size m_winSize;
        /// <summary>
        /// Subtitle parser shared by the load, display and sync code. Its IsActive flag decides
        /// whether subtitles are drawn, whether the sync offset can change and whether the menus
        /// offer subtitle sync.
        /// </summary>
        private CSAMIParser m_SamiPs;
        /// <summary>
        /// Subtitle sync offset in milliseconds, added to the playback position before each caption
        /// lookup. It changes in steps of 500 and is reset to 0 by InitSamiTime and SamiInit.
        /// </summary>
        private double m_InsSamiTime;
        /// <summary>
        /// Backing field of ListViewState. ctrlMediaPlayer_MediaOpened and ShowSetUpDlg read it
        /// directly.
        /// </summary>
        private LISTVIEW_STATE m_ListViewState;
        /// <summary>
        /// Tray icon created in InitTrayIcon, visible according to CRegistry.IsTray and hidden in
        /// LanneNorMain_Closing.
        /// </summary>
        private CTrayIcon m_TrayIcon;
        /// <summary>
        /// Shared network-state instance. InitNetwork subscribes NetworkChanged to it.
        /// </summary>
        private CNetwork m_Network;
        /// <summary>
        /// Channel-update progress dialog. It is shown from LanneNorMain_IsVisibleChanged while a
        /// download runs, hidden in FinishUpdateChannel and closed in LanneNorMain_Closed.
        /// </summary>
        private UpdateChannelDlg m_uchDlg;
        /// <summary>
        /// True from the start of the channel download in InitNetwork until FinishUpdateChannel.
        /// While it is true, a visibility change disables the window and shows m_uchDlg.
        /// </summary>
        private bool IsUpdateChannel;
        /// <summary>
        /// The user's open or closed choice for the media list, changed through SetShowMediaList.
        /// It starts as true, so the constructor's SetShowMediaList(true) returns without doing
        /// anything.
        /// </summary>
        private bool m_bShowMediaList = true;
        #endregion private Variables

        /// <summary>
        /// The call order matters. InitTimer runs before SetShowMediaList and before anything that
        /// starts a timer. InitBinding runs before InitValue, so the stored volume written to the
        /// player reaches both volume sliders through the two-way bindings. InitTrayIcon runs at
        /// the end of InitValue. InitNetwork is public and is not called here.
        /// </summary>
        public LanneNorMain()
        {
            
            InitializeComponent();
            
            InitWindowPosSize();
            InitResizeGrip();
            ctrlMediaList.ctrlfileList.Owner = this;
            m_SamiPs = new CSAMIParser();
            InitSubDlg();
            InitBinding();
            InitEvent();
            InitTimer();
            SetShowMediaList(true);
            InitStoryboard();
            InitValue();
        }

        #region 서브다이얼로그
        /// <summary>
        /// Creates the progress dialog up front. It is shown only when
        /// LanneNorMain_IsVisibleChanged finds a channel download running.
        /// </summary>
        private void InitSubDlg()
        {
            m_uchDlg = new UpdateChannelDlg();

            m_uchDlg.IsVisibleChanged += new DependencyPropertyChangedEventHandler(m_uchDlg_IsVisibleChanged);
        }

        /// <summary>
        /// Puts keyboard focus back on LayoutRoot each time the dialog is shown or hidden, so the
        /// window's KeyDown shortcuts keep arriving.
        /// </summary>
        void m_uchDlg_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LayoutRoot.Focus();
        }

        #endregion 서브다이얼로그
        #region 채널 다운로드 및 초기화
        /// <summary>
        /// Applies the stored settings: topmost, mute on the player and both control groups,
        /// volume, repeat mode, and subtitle margin, size, font, alignment and colour. A null font
        /// family falls back to a built-in font and a null colour to white. Any other colour string
        /// goes through ColorConverter, which throws on text it cannot parse.
        /// </summary>
        private void InitValue()
        {
            this.Topmost = CRegistry.IsAllwaysOnTop;
            this.ctrlMediaPlayer.IsMuted = CRegistry.IsMute;
            LiveCtrlGroup.IsMute = ctrlMediaPlayer.IsMuted;
            FileCtrlGroup.IsMute = ctrlMediaPlayer.IsMuted;
            this.ctrlMediaPlayer.Volume = CRegistry.Volum;
            this.FileCtrlGroup.PlayRepeat = CRegistry.RepeatMode;
            this.ctrlSamiBlock.Margin_CAP = CRegistry.SamiMargin;
            ctrlSamiBlock.FontSize_CAP = CRegistry.SamiSize;
            if (CRegistry.SamiFamily == null)
                ctrlSamiBlock.rtbText.FontFamily = new FontFamily("맑은 고딕");
            else
                ctrlSamiBlock.rtbText.FontFamily = new FontFamily(CRegistry.SamiFamily);
            ctrlSamiBlock.TextAlign = CRegistry.SamiAlign;
            if (CRegistry.SamiColor == null)
                ctrlSamiBlock.FontColor_CAP = Colors.White;
            else
                ctrlSamiBlock.FontColor_CAP = (Color)ColorConverter.ConvertFromString(CRegistry.SamiColor);
            InitTrayIcon();
        }

        /// <summary>
        /// Progress callback of CUpdateChannel; copies the reported value into the dialog's
        /// progress bar.
        /// </summary>
        private void UpdatingChPersent(object sender, UpdateChEventArgs e)
        {
            m_uchDlg.pbUpdate.Value = e.persent;
        }

        /// <summary>
        /// Subscribes to network changes, then picks where the channel list comes from. With a
        /// usable network (state Available, or state None while GetIsNetworkAvailable is true) it
        /// starts CUpdateChannel, whose FinishUpdate loads the list later. Otherwise it loads the
        /// stored channel XML now and switches to file mode. InitComplate is raised in both cases,
        /// so after a download starts it fires before the channel list is ready.
        /// </summary>
        public void InitNetwork()
        {
            #region 네트워크 초기화
            m_Network = CNetwork.Instance;
            m_Network.NetworkChanged+= new EventHandler(NetworkChanged);
            if (m_Network.NetState == CNetwork.NetworkState.Available || (m_Network.NetState == CNetwork.NetworkState.None && CNetwork.GetIsNetworkAvailable()))
            {
                CUpdateChannel cuch = new CUpdateChannel();
                cuch.FinishUpdate += new EventHandler(FinishUpdateChannel);
                cuch.UpdatingPersent += new UpdateChHandler(UpdatingChPersent);
                cuch.BeginUpdate();
                IsUpdateChannel = true;
            }
            else
            {//채널목록 XML 읽기
                // Offline path: the channel list comes from the stored XML, and both the list view
                // and the player mode are set to file playback.
                CChannelMng.Instance.LoadChannelXML();
                LiveCtrlGroup.InitDicChannel();
                ctrlMediaList.InitListViewState(LISTVIEW_STATE.LS_FILE);
                ListViewState = LISTVIEW_STATE.LS_FILE;
            }
            if (InitComplate != null)
                InitComplate(this, null);
            #endregion 네트워크 초기화
        }
        /// <summary>
        /// Shows a modal message on every network change, using the same usability test as
        /// InitNetwork. Playback and the channel list are left unchanged.
        /// </summary>
        void NetworkChanged(object sender, EventArgs e)
        {
            if (m_Network.NetState == CNetwork.NetworkState.Available ||
                (m_Network.NetState == CNetwork.NetworkState.None && CNetwork.GetIsNetworkAvailable()))
            {//네트워크가 연결되었습니다.   
                MessageDlg md = new MessageDlg();
                md.Owner = this;
                md.tbMessage.Text = "네트워크가 연결되었습니다";
                md.ShowDialog();
            }
            else
            {//네트워크의 연결이 해지되었습니다.
                MessageDlg md = new MessageDlg();
                md.Owner = this;
                md.tbMessage.Text = "네트워크의 연결이 해지되었습니다";
                md.ShowDialog();
            }
        }


        /// <summary>
        /// Runs when CUpdateChannel finishes. It clears the download flag, re-enables the window
        /// disabled in LanneNorMain_IsVisibleChanged and hides the progress dialog. It then loads
        /// the channel XML and puts the list in live view; ListViewState itself is not changed
        /// here.
        /// </summary>
        private void FinishUpdateChannel(object sender, EventArgs e)
        {
            IsUpdateChannel = false;
            this.IsEnabled = true;
            m_uchDlg.Visibility = Visibility.Hidden;

            CChannelMng.Instance.LoadChannelXML();
            LiveCtrlGroup.InitDicChannel();
            ctrlMediaList.InitListViewState(LISTVIEW_STATE.LS_LIVE);
        }

        #endregion 채널 다운로드 및 초기화
        #region 트레이아이콘 초기화
        /// <summary>
        /// Creates the tray icon, shows it only when CRegistry.IsTray is set, and wires
        /// double-click to restore the window and menu opening to refresh the menu items.
        /// </summary>
        private void InitTrayIcon()
        {
            m_TrayIcon = new CTrayIcon();
            m_TrayIcon.Owner = this;
            m_TrayIcon.Visible = CRegistry.IsTray;
            m_TrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(MouseDoubleClick_TryIcon);
            m_TrayIcon.ContextMenuOpening += new System.Windows.RoutedEventHandler(ContextMenuOpening_TryIcon);

            InitEventContextmenuInTryIcon();
        }

        /// <summary>
        /// Connects each tray menu item to the same handler the keyboard and the window context
        /// menu use, so the three entry points behave alike.
        /// </summary>
        private void InitEventContextmenuInTryIcon()
        {
            m_TrayIcon.cmWinState_Nomal += new RoutedEventHandler(OnWinState_Nomal);
            m_TrayIcon.cmOpenFile += new RoutedEventHandler(OnOpenMediaFile);
            m_TrayIcon.cmOpenURL += new RoutedEventHandler(OnOpenURL);
            m_TrayIcon.cmOpenSAMI += new RoutedEventHandler(OnOpenSAMI);
            m_TrayIcon.cmOpenChannel += new System.Windows.RoutedEventHandler(OnOpenChannel);
            m_TrayIcon.cmPlay += new RoutedEventHandler(OnMediaPlay);
            m_TrayIcon.cmStop += new RoutedEventHandler(OnMediaStop);
            m_TrayIcon.cmPause += new RoutedEventHandler(OnMediaPause);
            m_TrayIcon.cmBefore += new System.Windows.RoutedEventHandler(OnBeforePlay);
            m_TrayIcon.cmNext += new System.Windows.RoutedEventHandler(OnNextPlay);
            m_TrayIcon.cmNoRepeat += new RoutedEventHandler(OnSelRepeat_OnlyOne);
            m_TrayIcon.cmOneRepeat += new RoutedEventHandler(OnSelRepeat_One);
            m_TrayIcon.cmAllRepeat += new RoutedEventHandler(OnSelRepeat_All);
            m_TrayIcon.cmScreenBase += new RoutedEventHandler(OnBaseScreenSize);
            m_TrayIcon.cmScreenFull += new RoutedEventHandler(OnMaxScreenSize);
            m_TrayIcon.cmScreenSmall += new RoutedEventHandler(OnMiniScreenSize);
            m_TrayIcon.cmScreenMedia += new RoutedEventHandler(OnMediaScreenSize);
            m_TrayIcon.cmScreen_5x += new RoutedEventHandler(On_5xScreenSize);
            m_TrayIcon.cmScreen1_5x += new RoutedEventHandler(On1_5xScreenSize);
            m_TrayIcon.cmScreen2x += new RoutedEventHandler(On2xScreenSize);
            m_TrayIcon.cmMute += new System.Windows.RoutedEventHandler(btnMuteClicked);
            m_TrayIcon.cmOpenList += new System.Windows.RoutedEventHandler(OnShowListCtrl);
            m_TrayIcon.cmSamiSeek05Ins += new System.Windows.RoutedEventHandler(OnSAMI05InsSeek);
            m_TrayIcon.cmSamiSeek05Des += new System.Windows.RoutedEventHandler(OnSAMI05DesSeek);
            m_TrayIcon.cmSamiSeekBase += new System.Windows.RoutedEventHandler(OnSAMIBaseSeek);
            m_TrayIcon.cmAllwaysOnTop += new System.Windows.RoutedEventHandler(OnAllwaysOnTop);
            m_TrayIcon.cmTryicon += new System.Windows.RoutedEventHandler(OnTryIcon);
            m_TrayIcon.cmAutoStart += new System.Windows.RoutedEventHandler(OnAutoStart);
            m_TrayIcon.cmAutoLogin += new System.Windows.RoutedEventHandler(OnAutoLogin);            
            m_TrayIcon.cmSetup += new System.Windows.RoutedEventHandler(OnShowSetupDlg);
            m_TrayIcon.cmInfoDlg += new System.Windows.RoutedEventHandler(OnShowProgInfoDlg);
            m_TrayIcon.cmLinkHome += new System.Windows.RoutedEventHandler(OnGoHomePage);
            m_TrayIcon.cmClose += new System.Windows.RoutedEventHandler(OnRequsetTryIcon_WindowClose);

        }
        /// <summary>
        /// Restores the window from the tray, from minimized or from full screen. It makes the
        /// window visible and normal, shows the background rectangle and puts back the margins that
        /// btnMax_Click removed. It also stops the cursor-hide timer.
        /// </summary>
        void OnWinState_Nomal(object sender, System.Windows.RoutedEventArgs e)
        {
            Visibility = System.Windows.Visibility.Visible;
            WindowState = System.Windows.WindowState.Normal;
            gBackGroundRect.Visibility = Visibility.Visible;
            gMediaPlayer.Margin = new Thickness(GRIP_SIZE, GRIP_SIZE, GRIP_SIZE, GRIP_SIZE);
            gCtrlMeidaMain.Margin = new Thickness(2, 2, 2, 2);
            gMediaCtroller.Margin = new Thickness(7, 0, 7, 7);
            dtCursorShow.Stop();
        }
        

        /// <summary>
        /// Tray Close item. Closing runs LanneNorMain_Closing and then LanneNorMain_Closed.
        /// </summary>
        void OnRequsetTryIcon_WindowClose(object sender, EventArgs e)
        {
            Close();
        }
        //트레이 아이콘의 우측버튼을 눌렀을때 메뉴컨텍스트 상태를 바꾸어 준다.
        void ContextMenuOpening_TryIcon(object sender, EventArgs e)
        {
            #region 도구모음 현자체상태 조정
            // The restore item and MenuItems[1] appear only while the window is minimized or
            // hidden. MenuItems[1] is addressed by position, so reordering the tray menu changes
            // which item this line shows or hides.
            if (this.WindowState == System.Windows.WindowState.Minimized || this.Visibility != System.Windows.Visibility.Visible)
            {                
                m_TrayIcon.WinState_Nomal.Visible = true;
                m_TrayIcon.ContextMenu.MenuItems[1].Visible = true;
            }
            else
            {
                m_TrayIcon.WinState_Nomal.Visible = false;   //main창이 보이는 상태에서는 실행할 필요가 없는 메뉴이므로 제거해 준다            
                m_TrayIcon.ContextMenu.MenuItems[1].Visible = false;   //시스템메뉴를 인행시키는 메뉴입니다.                
            }
            #endregion 도구모음 현자체상태 조정

            #region 재생관련 상태 조정
            // Labels and enabled states follow the mode. File mode offers pause, item navigation
            // and subtitle items; Play is enabled except while playing, and Stop is disabled only
            // when stopped. Live mode hides pause and the subtitle items and labels previous/next
            // as channel switching.
            if (ListViewState == LISTVIEW_STATE.LS_FILE)
            {//파일재생
                m_TrayIcon.OpenChannel.Text = "방송보기(_C, Alt+C)";
                m_TrayIcon.Pause.Visible = true;
                m_TrayIcon.Before.Text = "이전항목재생(&B, PageUp)";
                m_TrayIcon.Next.Text = "다음항목재생(&N, Pagedown)";
                m_TrayIcon.OpenSami.Visible = ctrlMediaPlayer.HasVideo;
                if (m_SamiPs.IsActive)
                    m_TrayIcon.SamiSeek.Visible = true;
                else
                    m_TrayIcon.SamiSeek.Visible = false;
                if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PLAY)
                {//재생중
                    m_TrayIcon.Play.Enabled = false;
                    m_TrayIcon.Pause.Enabled = true;
                    m_TrayIcon.Stop.Enabled = true;
                }
                else if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PAUSE)
                {//PAUSE 상태
                    m_TrayIcon.Play.Enabled = true;
                    m_TrayIcon.Pause.Enabled = false;
                    m_TrayIcon.Stop.Enabled = true;
                }
                else
                {//STOP 상태
                    m_TrayIcon.Play.Enabled = true;
                    m_TrayIcon.Pause.Enabled = false;
                    m_TrayIcon.Stop.Enabled = false;
                }
            }
            else
            {
                m_TrayIcon.OpenChannel.Text = "파일재생(_C, Alt+C)";
                m_TrayIcon.Pause.Visible = false;  //라디오 재생모드에서는 PAUSE 가 지원되지 않음
                m_TrayIcon.Before.Text = "이전채널재생(&B, PageUp)";
                m_TrayIcon.Next.Text = "다음채널재생(&N, Pagedown)";
                m_TrayIcon.OpenSami.Visible = false;
                m_TrayIcon.SamiSeek.Visible = false;
                // Anything other than STOP counts as playing, so Play is disabled even while a
                // stream is still buffering.
                if (LiveCtrlGroup.mediaState == MEDIA_STATE_LIVE.STOP)
                {//STOP 상태, PLAY 중일때
                    m_TrayIcon.Play.Enabled = true;
                    m_TrayIcon.Stop.Enabled = false;
                }
                else
                {//PLAY 상태
                    m_TrayIcon.Play.Enabled = false;
                    m_TrayIcon.Stop.Enabled = true;
                }
            }
            #endregion 재생관련 상태 조정

            #region 음소거 상태 표시 조정
            m_TrayIcon.Mute.Checked = ctrlMediaPlayer.IsMuted;
            #endregion 음소거 상태 표시 조정

            #region 반복방식 상태 조정
            // All three repeat items are cleared and enabled first. The current mode is then
            // checked and disabled, so it cannot be chosen again.
            m_TrayIcon.OneRepeat.Checked = false;
            m_TrayIcon.AllRepeat.Checked = false;
            m_TrayIcon.NoRepeat.Checked = false;
            m_TrayIcon.OneRepeat.Enabled = true;
            m_TrayIcon.AllRepeat.Enabled = true;
            m_TrayIcon.NoRepeat.Enabled = true;
            if (FileCtrlGroup.PlayRepeat == PLAY_REPEAT.ONE)
            {//한곡반복중
                m_TrayIcon.OneRepeat.Checked = true;
                m_TrayIcon.OneRepeat.Enabled = false;
            }
            else if (FileCtrlGroup.PlayRepeat == PLAY_REPEAT.ALL)
            {//전체반복상태
                m_TrayIcon.AllRepeat.Checked = true;
                m_TrayIcon.AllRepeat.Enabled = false;
            }
            else
            {//1회 재생상태
                m_TrayIcon.NoRepeat.Checked = true;
                m_TrayIcon.NoRepeat.Enabled = false;
            }
            #endregion 반복방식 상태 조정

            #region 트레이 메뉴 체크상태 조정            
            m_TrayIcon.AllwaysOnTop.Checked = this.Topmost;
            m_TrayIcon.Tryicon.Checked = CRegistry.IsTray;
            m_TrayIcon.AutoStart.Checked = CRegistry.IsAutoStart;
            m_TrayIcon.AutoLogin.Checked = CRegistry.IsAutoLogin;
            #endregion 트레이 메뉴 체크상태 조정

            #region 화면사이즈 순서 조정
            // When the window is maximized, Full is checked and the fixed-size items are disabled.
            // Their handlers would only restore the window in that state.
            m_TrayIcon.ScreenMedia.Enabled = ctrlMediaPlayer.HasVideo;
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                m_TrayIcon.ScreenFull.Checked = true;
                m_TrayIcon.ScreenBase.Enabled = false;
                m_TrayIcon.ScreenSmall.Enabled = false;
                m_TrayIcon.ScreenMedia.Enabled = false;
                m_TrayIcon.ScreenSize.Enabled = false;
            }
            else
            {
                m_TrayIcon.ScreenFull.Checked = false;
                m_TrayIcon.ScreenBase.Enabled = true;
                m_TrayIcon.ScreenSmall.Enabled = true;
                m_TrayIcon.ScreenMedia.Enabled = true;
                m_TrayIcon.ScreenSize.Enabled = true;
            }
            #endregion 화면사이즈 순서 조정

            #region 채널재생 목록 조정
            // The list item is enabled only while the window is wide enough for the list;
            // SetCtrlShowHiden_ctrlMediaList sets IsShowctrlMediaList from the window width.
            m_TrayIcon.OpenList.Enabled = IsShowctrlMediaList;
            // A column width of exactly MIN_MEDIALIST_WIDTH means the list is collapsed, so the
            // menu offers to open it.
            if (gcdMediaList.ActualWidth == MIN_MEDIALIST_WIDTH)
                m_TrayIcon.OpenList.Text = "리스트 열기(&L, Q)";
            else
                m_TrayIcon.OpenList.Text = "리스트 닫기(&L, Q)";
            #endregion 채널재생 목록 조정
        }

        /// <summary>
        /// Double-clicking the tray icon restores the window as the menu's restore item does.
        /// </summary>
        void MouseDoubleClick_TryIcon(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.OnWinState_Nomal(null, null);
        }
        #endregion 트레이아이콘 초기화
        #region 리사이즈 초기화
        /// <summary>
        /// Starts at the default size, centred in the work area. Example: a work area at 0,0 of
        /// 1920×1040 and a default of 640×400 give Left 960−320 = 640 and Top 520−200 = 320.
        /// </summary>
        private void InitWindowPosSize()
        {
            this.Width = CRegistry.WINDOW_WIDTH_DEFAULT;
            this.Height = CRegistry.WINDOW_HEIGHT_DEFAULT;
            this.Left = SystemParameters.WorkArea.Left + SystemParameters.WorkArea.Width / 2 - this.Width/2;
            this.Top = SystemParameters.WorkArea.Top + SystemParameters.WorkArea.Height / 2 - this.Height / 2;
        }
        /// <summary>
        /// The resizer enforces the window's MinWidth and MinHeight, copied here once. The grip
        /// elements come from the XAML, one per edge and one per corner.
        /// </summary>
        private void InitResizeGrip()
        {
            m_winResizer = new WindowResizer(this);
            m_winResizer.MinSize.Width = MinWidth;
            m_winResizer.MinSize.Height = MinHeight;
            m_winResizer.addResizerRight(Right_Size_Grip);
            m_winResizer.addResizerLeft(Left_Size_Grip);
            m_winResizer.addResizerUp(Top_Size_Grip);
            m_winResizer.addResizerDown(Bottom_Size_Grip);
            m_winResizer.addResizerLeftUp(Left_Top_Size_Grip);
            m_winResizer.addResizerRightUp(Right_Top_Size_Grip);
            m_winResizer.addResizerLeftDown(Left_Bottom_Size_Grip);
            m_winResizer.addResizerRightDown(Right_Bottom_Size_Grip);
        }
        #endregion 리사이즈 초기화
        #region 스토리보드
        /// <summary>
        /// Begins the loading storyboard as controllable (third argument true) and pauses it at
        /// once. BeginLoading and EndLoading can then Resume and Pause it on this window without
        /// restarting it.
        /// </summary>
        void InitStoryboard()
        {
            m_sbLoading = (Storyboard)this.FindResource("sbLoading");
            this.BeginStoryboard(m_sbLoading, HandoffBehavior.SnapshotAndReplace, true);
            m_sbLoading.Pause(this);    
        }
        #endregion 스토리보드
        #region 바인딩
        /// <summary>
        /// Links three values two-way: LiveCtrlGroup's volume slider to FileCtrlGroup's slider, and
        /// the player's Volume to LiveCtrlGroup's slider. A change from either slider, the mouse
        /// wheel, the Up/Down keys or the stored value therefore reaches the other two.
        /// FileCtrlGroup's ValueChanged then saves it in sliderVolum_ValueChanged.
        /// </summary>
        private void InitBinding()
        {
            #region 라이브볼륨값
            Binding blvolum = new Binding();
            blvolum.Source = FileCtrlGroup.sliderVolum;
            blvolum.Mode = BindingMode.TwoWay;
            blvolum.Path = new PropertyPath(RangeBase.ValueProperty);
            LiveCtrlGroup.sliderVolum.SetBinding(RangeBase.ValueProperty, blvolum);
            #endregion 라이브볼륨값
            #region 파일볼륨값
            Binding bfvolum = new Binding();
            bfvolum.Source = LiveCtrlGroup.sliderVolum;
            bfvolum.Mode = BindingMode.TwoWay;
            bfvolum.Path = new PropertyPath(RangeBase.ValueProperty);
            ctrlMediaPlayer.SetBinding(MediaElement.VolumeProperty, bfvolum);
            #endregion 파일볼륨값 
        }
        #endregion 바인딩

        #region 타이머
        /// <summary>
        /// Only creates the timers and the file storyboard; each timer is started by the code that
        /// needs it. DispatcherTimer ticks run on the UI thread, so the handlers can change
        /// controls directly.
        /// </summary>
        private void InitTimer()
        {
            #region 딜레이 리스트 보이기 타이머
            dtShowMediaList = new DispatcherTimer();
            dtShowMediaList.Interval = TimeSpan.FromMilliseconds(30);
            dtShowMediaList.Tick += new EventHandler(dtShowMediaList_Tick);
            #endregion 딜레이 리스트 보이기 타이머
            //------------------------------------------------
            #region ListFile Seek 컨트롤 타이머
            dtSeekCtrl = new DispatcherTimer();
            dtSeekCtrl.Interval = TimeSpan.FromMilliseconds(100);
            dtSeekCtrl.Tick += new EventHandler(OnSeekTimer);
            #endregion ListFile Seek 컨트롤 타이머
            //------------------------------------------------

            #region WindowResize 타이머
            dtWindowResize = new DispatcherTimer();
            dtWindowResize.Interval = TimeSpan.FromMilliseconds(10);
            dtWindowResize.Tick += new EventHandler(dtWindowResize_Tick);
            #endregion WindowResize 타이머
            //------------------------------------------------
            #region 화면 모드시 마우스 Cursor Hide
            dtCursorShow = new DispatcherTimer();
            dtCursorShow.Interval = TimeSpan.FromSeconds(3);
            dtCursorShow.Tick += new EventHandler(dtCursorShow_Tick);
            #endregion 화면 모드 마우스 Cursor Hide
            //------------------------------------------------
            #region 마우스로 seek 컨트롤시 재생 타이머
            dtPauseSelSeek = new DispatcherTimer();
            dtPauseSelSeek.Interval = TimeSpan.FromMilliseconds(300);
            dtPauseSelSeek.Tick += new EventHandler(dtPauseSelSeek_Tick);
            #endregion 마우스로 seek 컨트롤시 재생 타이머
            //------------------------------------------------
            #region 방송보기 딜레이 타이머
            dtOpenChannel = new DispatcherTimer();
            dtOpenChannel.Interval = TimeSpan.FromMilliseconds(500);
            dtOpenChannel.Tick += new EventHandler(dtOpenChannel_Tick);
            #endregion 방송보기 딜레이 타이머
            //------------------------------------------------
            #region 이전 재생 딜레이 타이머
            dtBeforePlay = new DispatcherTimer();
            dtBeforePlay.Interval = TimeSpan.FromMilliseconds(200);
            dtBeforePlay.Tick += new EventHandler(dtBeforePlay_Tick);
            #endregion 이전 재생 딜레이 타이머
            //------------------------------------------------
            #region 다음 재생 딜레이 타이머
            dtNextPlay = new DispatcherTimer();
            dtNextPlay.Interval = TimeSpan.FromMilliseconds(200);
            dtNextPlay.Tick += new EventHandler(dtNextPlay_Tick);
            #endregion 다음 재생 딜레이 타이머
            //------------------------------------------------
            #region 파일재생 스토리보드
            m_sbFilePlay = new Storyboard();
            m_sbFilePlay.CurrentTimeInvalidated += new EventHandler(m_sbFilePlay_CurrentTimeInvalidated);
            #endregion 파일재생 스토리보드
        }

        /// <summary>
        /// Stops first, so one key press moves once. OnNextPlay then picks a file item or a channel
        /// according to the mode.
        /// </summary>
        void dtNextPlay_Tick(object sender, EventArgs e)
        {
            dtNextPlay.Stop();
            OnNextPlay(null, null);
        }

        void dtBeforePlay_Tick(object sender, EventArgs e)
        {
            dtBeforePlay.Stop();
            OnBeforePlay(null, null);
        }

        /// <summary>
        /// Switches between modes. From file mode it plays the last live channel, or
        /// LiveCtrlGroup's current channel when there is none with a URL, through
        /// ctrlLiveList_ChannelSelected, which checks the network first. From live mode it plays
        /// the selected file-list item and shows the file list.
        /// </summary>
        void dtOpenChannel_Tick(object sender, EventArgs e)
        {
            dtOpenChannel.Stop();
            if (ListViewState == LISTVIEW_STATE.LS_FILE)
            {//파일재생일때
                SelChEventArgs arg = new SelChEventArgs();
                if (m_CurPlayChinfo == null || m_CurPlayChinfo.ChannelURL == null)
                    arg.ChInfo = LiveCtrlGroup.CurChannelInfo();
                else
                    arg.ChInfo = m_CurPlayChinfo;
                ctrlLiveList_ChannelSelected(null, arg);                
            }
            else
            {//라이브일때
                ctrlMediaList.ctrlfileList.SelectItemPlay();
                ctrlMediaList.SetCtrlFileList();
            }
        }

        /// <summary>
        /// Ends the short Play that SetMediaPlayerPosition uses to draw the new frame while paused,
        /// and returns the player to pause.
        /// </summary>
        void dtPauseSelSeek_Tick(object sender, EventArgs e)
        {
            dtPauseSelSeek.Stop();
            ctrlMediaPlayer.Pause();
        }

        /// <summary>
        /// After 3 s with no mouse movement or key press in full screen, hides the cursor and
        /// starts hiding the control bar.
        /// </summary>
        void dtCursorShow_Tick(object sender, EventArgs e)
        {
            dtCursorShow.Stop();
            Cursor = Cursors.None;
            LanneNorMain_MouseLeave(null, null);
        }

        /// <summary>
        /// Without a known duration, as for a stream or a source not yet opened, the slider is set
        /// to 0. A position past the duration is handled as end of media. Otherwise the tick writes
        /// the time text and sets IsSeekAutoChanging before moving the slider, so
        /// sliderSeek_ValueChanged does not seek in return; subtitles are then redrawn. The outer
        /// catch discards any exception, and the next tick tries again.
        /// </summary>
        void OnSeekTimer(object sender, EventArgs args)
        {
            try
            {
                if (ctrlMediaPlayer.NaturalDuration.HasTimeSpan == false)
                {
                    FileCtrlGroup.sliderSeek.Value = 0;
                }
                else
                {
                    if (ctrlMediaPlayer.Position.TotalMilliseconds > ctrlMediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds)
                    {
                        ctrlMediaPlayer_MediaEnded(null, null);
                        return;
                    }
                    // Example: a position of 1:02:05.7 shows as 01:02:05. Fractions are dropped,
                    // and TimeSpan.Hours counts only hours within a day.
                    FileCtrlGroup.tbCurPos.Text = String.Format(@"{0:d2}:{1:d2}:{2:d2}", ctrlMediaPlayer.Position.Hours, ctrlMediaPlayer.Position.Minutes, ctrlMediaPlayer.Position.Seconds);
                    FileCtrlGroup.IsSeekAutoChanging = true;
                    FileCtrlGroup.sliderSeek.Value = ctrlMediaPlayer.Position.TotalMilliseconds;
                    
                    // Subtitles are redrawn only while the block is visible and a subtitle file is
                    // active. The block is cleared, then every caption found for position plus
                    // offset is added. Example: position 10,000 ms with an offset of +500 looks up
                    // 10,500 ms.
                    if (ctrlSamiBlock.IsVisible && m_SamiPs.IsActive)
                    {
                        try
                        {
                            ctrlSamiBlock.Clear();
                            
                            List<CSAMIText> st = m_SamiPs.FindText2Time(ctrlMediaPlayer.Position.TotalMilliseconds + m_InsSamiTime);
                            foreach (CSAMIText i in st)
                            {
                                // A block containing "&nbsp;" is treated as an empty caption. One
                                // empty line is added and the remaining blocks at this time are
                                // skipped.
                                if (i.Text.IndexOf("&nbsp;") >= 0)
                                {
                                    RTBAddText(i, "");
                                    break;
                                }
                                // Only the first CRLF splits a caption: A CRLF B CRLF C adds A, a
                                // line break, then B CRLF C as one piece. A caption that starts
                                // with CRLF adds no text before the break.
                                String val = "\r\n";
                                int pos = i.Text.IndexOf(val);
                                if (pos >= 0)
                                {
                                    if (pos > 0)
                                    {                                        
                                        RTBAddText( i, i.Text.Substring(0, pos) );
                                    }
                                    RTBAddText(i, "\r");
                                    RTBAddText(i, i.Text.Substring(pos + val.Length) );
                                }
                                else
                                {
                                    RTBAddText(i, i.Text );
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message);
                        }
                    }
                }
            }
            catch
            {}            
        }
        /// <summary>
        /// Adds the text in the caption's own font colour when it has a non-empty one, otherwise in
        /// the block's default colour.
        /// </summary>
        void RTBAddText(CSAMIText st, string AddText)
        {
            if (st.fontStyle != null && st.fontStyle.Color.CompareTo("") != 0)
            {
                ctrlSamiBlock.Add_Text(AddText, st.fontStyle.Color);
            }
            else
            {
                ctrlSamiBlock.Add_Text(AddText);
            }
        }

        void m_sbFilePlay_CurrentTimeInvalidated(object sender, EventArgs e)
        {
            FileCtrlGroup.sliderSeek.Value = ctrlMediaPlayer.Position.TotalMilliseconds;
            FileCtrlGroup.tbCurPos.Text = String.Format(@"{0:d2}:{1:d2}:{2:d2}", ctrlMediaPlayer.Position.Hours, ctrlMediaPlayer.Position.Minutes, ctrlMediaPlayer.Position.Seconds);
        }

        /// <summary>
        /// Moves the column width by 60 per 30 ms tick toward a target and stops the timer there.
        /// When the window is too narrow (IsShowctrlMediaList false) the target is 0; otherwise it
        /// is MAX_MEDIALIST_WIDTH when the user opened the list and MIN_MEDIALIST_WIDTH when
        /// closed. Example opening from 3: 63, 123, 183, then 243 is clamped to 190 and the timer
        /// stops on the fourth tick. Closing from 190: 130, 70, 10, then −50 is raised to 3.
        /// </summary>
        void dtShowMediaList_Tick(object sender, EventArgs e)
        {
            const double valueGap = 60;
            double leftWidth = 0;
            
            leftWidth = gcdMediaList.ActualWidth;
            if ( IsShowctrlMediaList == false )
            {
                leftWidth -= valueGap;
                if (leftWidth < 0)
                {
                    leftWidth = 0;
                    dtShowMediaList.Stop();
                }
            }
            else
            {
                if (m_bShowMediaList)
                {
                    leftWidth += valueGap;
                    if (leftWidth > MAX_MEDIALIST_WIDTH)
                    {
                        leftWidth = MAX_MEDIALIST_WIDTH;
                        dtShowMediaList.Stop();
                    }
                }
                else
                {
                    leftWidth -= valueGap;
                    if (leftWidth < MIN_MEDIALIST_WIDTH)
                    {
                        leftWidth = MIN_MEDIALIST_WIDTH;
                        dtShowMediaList.Stop();
                    }
                }
            }
            gcdMediaList.Width = new GridLength(leftWidth);            
        }
        #endregion 타이머
        #region 이벤트
        /// <summary>
        /// Connects the events of the window, title bar, player, both control groups, the media
        /// list, drag and drop, the setup popup and the context menus to their handlers.
        /// </summary>
        void InitEvent()
        {
            this.MouseDoubleClick += new MouseButtonEventHandler(LanneNorMain_MouseDoubleClick);
            this.MouseDown += new MouseButtonEventHandler(LanneNorMain_MouseDown);
            this.MouseLeave += new MouseEventHandler(LanneNorMain_MouseLeave);
            this.MouseEnter += new MouseEventHandler(LanneNorMain_MouseEnter);
            this.MouseUp += new MouseButtonEventHandler(LanneNorMain_MouseUp);
            gMediaPlayerMain.MouseMove += new MouseEventHandler(LanneNorMain_MouseMove);
            gMediaPlayerMain.MouseLeftButtonDown += new MouseButtonEventHandler(gMediaPlayerMain_MouseLeftButtonDown);
            this.SizeChanged += new SizeChangedEventHandler(LanneNorMain_SizeChanged);                        
            this.Loaded += new RoutedEventHandler(LanneNorMain_Loaded);
            Closing += new CancelEventHandler(LanneNorMain_Closing);
            Closed += new EventHandler(LanneNorMain_Closed);
            IsVisibleChanged += new DependencyPropertyChangedEventHandler(LanneNorMain_IsVisibleChanged);
            KeyDown += new KeyEventHandler(LanneNorMain_KeyDown);
            

            #region 포커스
            LayoutRoot.FocusableChanged += new DependencyPropertyChangedEventHandler(LayoutRoot_FocusableChanged);                                  
            #endregion 포커스
            
            
            this.MouseWheel += new MouseWheelEventHandler(LanneNorMain_MouseWheel);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnMax.Click += new RoutedEventHandler(btnMax_Click);
            btnMin.Click += new RoutedEventHandler(btnMin_Click);
            btnNomal.Click += new RoutedEventHandler(btnNomal_Click);
            btnSetup.Click += new RoutedEventHandler(btnSetup_Click);
            btnBaseWinSize.Click += new RoutedEventHandler(btnBaseWinSize_Click);
            btnMediaListOpen.MouseDown += new MouseButtonEventHandler(btnMediaListOpen_MouseDown);

            //------------------------------
            //미디어 관련
            //------------------------------
            ctrlMediaPlayer.MediaOpened += new RoutedEventHandler(ctrlMediaPlayer_MediaOpened);
            // MediaFailed retries playback. BufferingStarted and BufferingEnded show and hide the
            // loading animation.
            ctrlMediaPlayer.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(ctrlMediaPlayer_MediaFailed);
            ctrlMediaPlayer.MediaEnded += new RoutedEventHandler(ctrlMediaPlayer_MediaEnded);
            ctrlMediaPlayer.BufferingStarted += new RoutedEventHandler(ctrlMediaPlayer_BufferingStarted);
            ctrlMediaPlayer.BufferingEnded += new RoutedEventHandler(ctrlMediaPlayer_BufferingEnded);

            //------------------------------
            //LiveCtrlGroup 관련 이벤트            
            LiveCtrlGroup.btnStopClicked += new EventHandler(btnStopClicked);
            // Both groups send mute clicks to btnMuteClicked, which keeps the player and both
            // groups in step.
            LiveCtrlGroup.btnPlayClicked += new EventHandler(btnPlayClicked);
            LiveCtrlGroup.btnMuteClicked += new EventHandler(btnMuteClicked);            
            LiveCtrlGroup.ChangeChannel += new SelChHandler(LiveCtrlGroup_ChangeChannel);
            //------------------------------
            //FileCtrlGroup 관련 이벤트
            FileCtrlGroup.btnMuteClicked += new EventHandler(btnMuteClicked);
            FileCtrlGroup.btnPlayClicked += new EventHandler(btnPlay_Click_File);
            FileCtrlGroup.btnPauseClicked += new EventHandler(btnPause_Click_File);
            FileCtrlGroup.btnStopClicked += new EventHandler(btnStop_Click_File);
            FileCtrlGroup.btnNextClicked += new EventHandler(btnNext_Click_File);
            FileCtrlGroup.btnBeforeClicked += new EventHandler(btnBefore_Click_File);
            // Seek slider changes go to sliderSeek_ValueChanged, which uses IsSeekAutoChanging to
            // tell the timer's own updates apart from the user's.
            FileCtrlGroup.sliderSeek.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sliderSeek_ValueChanged);
            FileCtrlGroup.sliderVolum.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sliderVolum_ValueChanged);
            //------------------------------
            //라이브URL
            ctrlMediaList.ChannelSelected += new SelChHandler(ctrlLiveList_ChannelSelected);
            // Selecting a file sets the source and plays it; deleting an item stops playback when
            // that item is the one playing.
            ctrlMediaList.ctrlfileList.SetMediaSource += new MediaHandler(ctrlfileList_SetMediaSource);
            ctrlMediaList.ctrlfileList.SetDelMediaSource += new MediaHandler(ctrlfileList_SetDelMediaSource);
            ctrlMediaList.GotMouseFocus += new EventHandler(ctrlMediaList_GotMouseFocus);
            //------------------------------
            //드래그앤드 드롭
            gMediaPlayer.DragOver += new DragEventHandler(LayoutRoot_DragOver);
            // The player grid and the root share the same DragOver and Drop handlers.
            gMediaPlayer.Drop += new DragEventHandler(LayoutRoot_Drop);
            LayoutRoot.DragOver += new DragEventHandler(LayoutRoot_DragOver);
            LayoutRoot.Drop += new DragEventHandler(LayoutRoot_Drop);
            //------------------------------
            //환경설정
            PopupSetup.OnShowMusicSliderSetup += new EventHandler(OnShowMusicSliderSetupDlg);
            PopupSetup.OnShowSetup += new EventHandler(OnShowSetupDlg);
            PopupSetup.OnShowSamiSetup += new EventHandler(PopupSetup_OnShowSamiSetup);
            // The popup checkbox sets Topmost directly. Unlike OnAllwaysOnTop, it does not write
            // the value to CRegistry.
            PopupSetup.cbAllwaysOnTop.OnChecked += new EventHandler(cbAllwaysOnTop_OnChecked);
            //------------------------------
            //컨트롤 메뉴
            ContextMenu_Ctrl.IsVisibleChanged += new DependencyPropertyChangedEventHandler(ContextMenu_IsVisibleChanged);
            // Both context menus share one handler, which hides the control bar after the last of
            // them closes while the mouse is outside.
            ctrlMediaList.ctrlfileList.ContextMenu_File.IsVisibleChanged += new DependencyPropertyChangedEventHandler(ContextMenu_IsVisibleChanged);
            
            // In full screen, mouse moves over the player area show the bar and start the
            // cursor-hide timer; entering the bar itself stops that timer.
            gMediaPlayerMain.MouseMove += new MouseEventHandler(gMediaPlayerMain_MouseMove);
            gCtrlMeidaMain.MouseEnter += new MouseEventHandler(gCtrlMeidaMain_MouseEnter);
        }

        /// <summary>
        /// Plays the channel number received by the UDP listener through the media list, the same
        /// call used for a channel number given on the command line.
        /// </summary>
        void UDPChNumResp_ChannelPlay(object sender, UDPChNumResponsEventArgs e)
        {
            this.ctrlMediaList.SetChNum_Play(e.ChannelNum);
        }


        void PopupSetup_OnShowSamiSetup(object sender, EventArgs e)
        {
            ShowSetUpDlg(SetUpDlg.TABITEM.Sami);
        }

        /// <summary>
        /// Persists the shared volume. Through the InitBinding links, this runs for any volume
        /// change that reaches FileCtrlGroup's slider.
        /// </summary>
        void sliderVolum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            CRegistry.Volum = e.NewValue;
        }


        /// <summary>
        /// Focus returns to LayoutRoot when the list takes the mouse, so the key shortcuts stay
        /// active.
        /// </summary>
        void ctrlMediaList_GotMouseFocus(object sender, EventArgs e)
        {
            LayoutRoot.Focus();
        }

        /// <summary>
        /// Each wheel event changes volume by 0.1 whatever the size of Delta, with no clamping
        /// here. The Up and Down keys use OnVolumIncrease and OnVolumDecrease, which clamp to 0..1.
        /// </summary>
        void LanneNorMain_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
                ctrlMediaPlayer.Volume += 0.1;
            else if (e.Delta < 0 )
                ctrlMediaPlayer.Volume -= 0.1;

        }

        
        void LayoutRoot_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == false)
                LayoutRoot.Focus();
        }

        /// <summary>
        /// In full screen, entering the control bar keeps it showing: the hide timer stops and the
        /// arrow cursor returns.
        /// </summary>
        void gCtrlMeidaMain_MouseEnter(object sender, MouseEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                dtCursorShow.Stop();
                this.LanneNorMain_MouseEnter(null,null);
                Cursor = Cursors.Arrow;            
            }
        }

        /// <summary>
        /// In full screen, any mouse move over the player shows the bar and the cursor and starts
        /// the 3 s hide timer.
        /// </summary>
        void gMediaPlayerMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                this.LanneNorMain_MouseEnter(null, null);
                Cursor = Cursors.Arrow;
                dtCursorShow.Start();
            }
        }

        /// <summary>
        /// While the setup popup is open, every key is swallowed and only Enter or Escape closes
        /// it. Otherwise any key shows the control bar and, in full screen, starts the cursor-hide
        /// timer. Only Left Alt is tested as a modifier; with it, letters and digits open dialogs
        /// or resize. Without it, keys control playback, volume, seeking and subtitle sync. The
        /// chain tests keyboard state with IsKeyDown, so when several keys are held the first match
        /// wins.
        /// </summary>
        void LanneNorMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (PopupSetup.IsVisible == true)
            {
                if (e.KeyboardDevice.IsKeyDown(Key.Enter) || e.KeyboardDevice.IsKeyDown(Key.Escape))
                {
                    this.PopupSetup.Visibility = System.Windows.Visibility.Hidden;
                    this.LayoutRoot.Focus();                    
                }
                return;
            }
            this.LanneNorMain_MouseEnter(null, null);
            if (WindowState == System.Windows.WindowState.Maximized)
                dtCursorShow.Start();
            if (e.KeyboardDevice.IsKeyDown(Key.LeftAlt) == true)
            {
                if (e.KeyboardDevice.IsKeyDown(Key.T) == true)
                    OnAllwaysOnTop(null, null);                
                else if (e.KeyboardDevice.IsKeyDown(Key.O) == true)
                    OnOpenMediaFile(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.U) == true)
                    OnOpenURL(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.C) == true)
                    OnOpenChannel(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.D1) == true)
                    OnBaseScreenSize(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.D2) == true)
                    OnMediaScreenSize(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.D3) == true)
                    OnMiniScreenSize(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.E) == true)
                {
                    OnOpenSAMI(null, null);
                }
            }
            else
            {
                // Enter toggles full screen. Space toggles pause in file mode and toggles stop in
                // live mode, which has no pause.
                if (e.KeyboardDevice.IsKeyDown(Key.Enter) == true)                
                    OnMaxScreenSize(null, null);                
                else if (e.KeyboardDevice.IsKeyDown(Key.Space) == true)
                {
                    if (ListViewState == LISTVIEW_STATE.LS_FILE)
                    {//파일재생중 이라면
                        if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PLAY)
                            OnMediaPause(null, null);
                        else
                            OnMediaPlay(null, null);
                    }
                    else
                    {
                        if (LiveCtrlGroup.mediaState == MEDIA_STATE_LIVE.STOP)
                            OnMediaPlay(null, null);
                        else
                            OnMediaStop(null, null);
                    }
                }
                else if (e.KeyboardDevice.IsKeyDown(Key.F1) == true)
                    OnShowProgInfoDlg(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.F12) == true)
                    OnShowSetupDlg(null,null);
                else if (e.KeyboardDevice.IsKeyDown(Key.Q) == true)
                    OnShowListCtrl(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.W) == true)
                    ctrlMediaList.btnTabPre_MouseDown(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.E) == true)
                    ctrlMediaList.btnTabNext_MouseDown(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.M) == true)
                    this.btnMuteClicked(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.Up) == true)
                    OnVolumIncrease();
                else if (e.KeyboardDevice.IsKeyDown(Key.Down) == true)
                    OnVolumDecrease();
                else if (e.KeyboardDevice.IsKeyDown(Key.Escape))
                {
                    // Escape leaves full screen first; from a normal window it minimizes.
                    if (WindowState == System.Windows.WindowState.Maximized)
                        this.btnNomal_Click(null, null);
                    else
                        this.btnMin_Click(null, null);
                }
                else if (e.KeyboardDevice.IsKeyDown(Key.S) == true)
                    OnMediaStop(null, null);
                else if (e.KeyboardDevice.IsKeyDown(Key.Prior) == true)
                    dtBeforePlay.Start();                
                else if (e.KeyboardDevice.IsKeyDown(Key.Next) == true)
                    dtNextPlay.Start();                
                else if (e.KeyboardDevice.IsKeyDown(Key.Left) == true)
                    MediaPlayerSeekChange(-10 * 1000);
                else if (e.KeyboardDevice.IsKeyDown(Key.Right) == true)
                    MediaPlayerSeekChange(10 * 1000);
                else if (e.KeyboardDevice.IsKeyDown(Key.OemComma) == true)
                    IncreaseSamiTime(-500);
                else if (e.KeyboardDevice.IsKeyDown(Key.OemPeriod) == true)
                    IncreaseSamiTime(500);
                else if (e.KeyboardDevice.IsKeyDown(Key.Oem2) == true)
                    InitSamiTime();
                
            }
               
        }

        /// <summary>
        /// Resets the subtitle offset to 0 and shows it. Nothing happens when no subtitle file is
        /// active.
        /// </summary>
        private void InitSamiTime()
        {
            if (m_SamiPs.IsActive == false)
                return;
            m_InsSamiTime = 0;
            String ss = String.Format("[자막싱크조절] {0:f01}", m_InsSamiTime / 1000);
            FileCtrlGroup.SetInfoMessage(ss);
        }
        /// <summary>
        /// Adds InsTime milliseconds to the offset and shows it in seconds with one decimal.
        /// Example: two presses of the period key from 0 give 1000, shown as 1.0; one comma press
        /// then gives 500, shown as 0.5. Ignored when no subtitle file is active.
        /// </summary>
        private void IncreaseSamiTime(double InsTime)
        {
            if (m_SamiPs.IsActive == false)
                return;
            m_InsSamiTime += InsTime;
            String ss = String.Format("[자막싱크조절] {0:f01}", m_InsSamiTime / 1000);
            FileCtrlGroup.SetInfoMessage(ss);
        }

        /// <summary>
        /// Seeks by a signed number of milliseconds, in file playback only. It returns in live
        /// mode, when stopped, before the player is loaded or when the duration is unknown. The
        /// target is clamped to 0..duration; example: at 00:00:05 a Left press asks for −5,000 ms
        /// and lands at 0. Setting the slider afterwards runs sliderSeek_ValueChanged with the flag
        /// cleared, which sets the same position again for file sources.
        /// </summary>
        void MediaPlayerSeekChange(double increateMilliseconds)
        {
            this.LayoutRoot.Focus();

            if (ListViewState != LISTVIEW_STATE.LS_FILE)//패일 재생중이 아니라면 나간다.
                return;
            if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.STOP)
                return;
            if( ctrlMediaPlayer.IsLoaded == false )
                return;
            if (ctrlMediaPlayer.NaturalDuration.HasTimeSpan == false)
                return;
            dtSeekCtrl.Stop();
            FileCtrlGroup.IsSeekAutoChanging = false;
            TimeSpan curMedipos = ctrlMediaPlayer.Position;
            TimeSpan mepos = TimeSpan.FromMilliseconds((curMedipos.TotalMilliseconds + increateMilliseconds));
            if (mepos.TotalMilliseconds < 0)
                mepos = TimeSpan.FromMilliseconds(0);
            if (mepos.TotalMilliseconds > ctrlMediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds)
                mepos = ctrlMediaPlayer.NaturalDuration.TimeSpan;
            ctrlMediaPlayer.Position = mepos;
            FileCtrlGroup.tbCurPos.Text = String.Format(@"{0:d2}:{1:d2}:{2:d2}", ctrlMediaPlayer.Position.Hours, ctrlMediaPlayer.Position.Minutes, ctrlMediaPlayer.Position.Seconds);
            FileCtrlGroup.sliderSeek.Value = mepos.TotalMilliseconds;
            dtSeekCtrl.Start();

        }

        /// <summary>
        /// While a channel download runs, every visibility change disables the window and shows the
        /// centred progress dialog; FinishUpdateChannel undoes both.
        /// </summary>
        void LanneNorMain_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsUpdateChannel == true)
            {
                this.IsEnabled = false;
                m_uchDlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                m_uchDlg.Show();
            }
            
        }
        /// <summary>
        /// A double-click with the left button on the player area toggles full screen.
        /// </summary>
        void gMediaPlayerMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                if (e.ClickCount > 1)
                    OnMaxScreenSize(null, null);
            }
        }

        void LanneNorMain_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Hides the control bar only after both the control menu and the file menu are closed and
        /// the mouse is outside the window.
        /// </summary>
        void ContextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ContextMenu_Ctrl.IsVisible == true || ctrlMediaList.ctrlfileList.ContextMenu_File.IsVisible == true)
                return;
            if (this.IsMouseOver == false)
                LanneNorMain_MouseLeave(null, null);
        }

        /// <summary>
        /// Ends the UDP listener and closes the progress dialog. The final window size is stored
        /// only when the lock-size option is on.
        /// </summary>
        void LanneNorMain_Closed(object sender, EventArgs e)
        {
            this.udpChNumResp.EndUDPServer();
            m_uchDlg.Close();            
            if (CRegistry.IsLockWindowSize == true)
            {
                CRegistry.WinWidth = this.ActualWidth;
                CRegistry.WinHeight = this.ActualHeight;
            }
        }

        /// <summary>
        /// Clears the music slider's first image source and hides the tray icon before the window
        /// closes.
        /// </summary>
        void LanneNorMain_Closing(object sender, CancelEventArgs e)
        {
            MusicSlider.imgBG1.Source = null;
            m_TrayIcon.Visible = false;
        }
        void sb_Completed_Close(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// After loading, focuses LayoutRoot for the shortcuts, starts the UDP channel-number
        /// listener, then plays a channel given on the command line. GetCommandLineArgs lists the
        /// program path first; it fails Int32.Parse and is skipped, and the loop stops at the first
        /// argument that parses. Example: program.exe 7 plays channel 7; a first numeric argument
        /// of −2 stops the loop but is below 0, so nothing plays.
        /// </summary>
        void LanneNorMain_Loaded(object sender, RoutedEventArgs e)
        {
            this.LayoutRoot.Focus();
            this.udpChNumResp = new CUDPChNumResponse();
            this.udpChNumResp.ChannelPlay += new UDPChNumResponsEvent(UDPChNumResp_ChannelPlay);
            this.udpChNumResp.startUDPServer();

            string[] cmdline = System.Environment.GetCommandLineArgs();
            if (cmdline == null)
                return;
            
            int chNum = -1;
            foreach (String aa in cmdline)
            {
                try
                {
                    // Parse throws for non-numeric text and for numbers outside the Int32 range;
                    // the catch moves on to the next argument.
                    chNum = Int32.Parse(aa);
                }
                catch 
                {
                    chNum = -1;
                    continue;
                }    
                break;
            }
            if(chNum >= 0 )
                this.ctrlMediaList.SetChNum_Play(chNum);
        }

        void sb_Completed_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Channel change from LiveCtrlGroup. It needs a network, switches to live mode and stores
        /// the channel. When IsPlay is set, it refreshes the channel display and starts playback.
        /// </summary>
        void LiveCtrlGroup_ChangeChannel(object sender, SelChEventArgs e)
        {
            if (CNetwork.GetIsNetworkAvailable() == false)
            {//네트워크가 연결되어 있지 않을때
                MessageDlg md = new MessageDlg();
                md.tbMessage.Text = "네트워크가 연결되지 않아 서비스를 이용할 수 없습니다";
                md.Owner = this;
                md.ShowDialog();
                return;
            }
            ListViewState = LISTVIEW_STATE.LS_LIVE;
            LiveSourceSetting(e);
            if (e.IsPlay == true)
            {
                Media_PlayerResetChInfo(null, e);
                btnPlayClicked(null, null);
            }            
        }

        void cbAllwaysOnTop_OnChecked(object sender, EventArgs e)
        {
            Topmost = PopupSetup.cbAllwaysOnTop.IsChecked;
        }

        void LanneNorMain_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// On every size change, the title-bar items, the list visibility and the subtitle layout
        /// follow the new width.
        /// </summary>
        void LanneNorMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetCtrlShowHiden_TitleBarBtn();
            SetCtrlShowHiden_ctrlMediaList();
            ctrlSamiBlock.ParentSizeChanged(ActualWidth);
        }
        /// <summary>
        /// Hides the list when ActualWidth is below MAX_MEDIALIST_WIDTH + MinWidth and shows it
        /// again at or above that width. Example with a MinWidth of 320: any width under 510 hides
        /// it. The flag test starts the animation only when the width crosses the threshold.
        /// </summary>
        void SetCtrlShowHiden_ctrlMediaList()
        {
            LayoutRoot.Focus();
            if (this.ActualWidth < MAX_MEDIALIST_WIDTH + MinWidth)
            {//크기가 이하일때 컨트롤을 숨긴다
                if (IsShowctrlMediaList == true)
                {
                    IsShowctrlMediaList = false;
                    dtShowMediaList.Start();                    
                }
            }
            else
            {
                if (IsShowctrlMediaList == false)
                {
                    IsShowctrlMediaList = true;
                    dtShowMediaList.Start();
                }
            }
        }

        /// <summary>
        /// IsShowBtnSetup and IsShowctrlMediaList remember the last threshold state, so storyboards
        /// and the list animation start once per crossing rather than on every SizeChanged.
        /// </summary>
        bool IsShowBtnSetup = true;
        bool IsShowctrlMediaList = true;
        /// <summary>
        /// Switches to the compact title bar (base-size button shown, logo hidden) when the control
        /// area is narrower than the setup popup plus the list width, or lower than the popup. It
        /// switches back when both limits are met again.
        /// </summary>
        void SetCtrlShowHiden_TitleBarBtn()
        {
            if (gMediaCtroller.ActualWidth < PopupSetup.Width + MAX_MEDIALIST_WIDTH ||
                gMediaCtroller.ActualHeight < PopupSetup.Height)
            {//크기가 이하일때 컨트롤을 숨긴다
                if (IsShowBtnSetup == true)
                {
                    IsShowBtnSetup = false;
                    m_sbTitleBarBtn = (Storyboard)this.FindResource("sbShowBtnBaseWinSize");
                    this.BeginStoryboard(m_sbTitleBarBtn, HandoffBehavior.Compose);

                    Storyboard sb = (Storyboard)this.FindResource("sbTitleLogoHiden");
                    this.BeginStoryboard(sb);

                }
            }
            else
            {
                if (IsShowBtnSetup == false)
                {
                    IsShowBtnSetup = true;
                    m_sbTitleBarBtn = (Storyboard)this.FindResource("sbShowBtnSetUp");
                    this.BeginStoryboard(m_sbTitleBarBtn, HandoffBehavior.Compose);
                    Storyboard sb = (Storyboard)this.FindResource("sbTitleLogoShow");
                    this.BeginStoryboard(sb);
                    
                }
            }
        }
        void btnBaseWinSize_Click(object sender, RoutedEventArgs e)
        {
            OnBaseScreenSize(null, null);
        }

        void ctrlMediaPlayer_BufferingEnded(object sender, RoutedEventArgs e)
        {
            EndLoading();
        }

        void ctrlMediaPlayer_BufferingStarted(object sender, RoutedEventArgs e)
        {
            BeginLoading();
            
        }

        /// <summary>
        /// Adds the dropped media files, with subtitle files removed, to the file list. In file
        /// mode with video loaded, the first dropped subtitle file is also loaded and shown if
        /// CRegistry.IsShowSami allows.
        /// </summary>
        void LayoutRoot_Drop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            String[] fileNames = this.GetDropItemMediaFiles(e);
            this.ctrlMediaList.ctrlfileList.InsertFiles(FindSamiFileNDel(fileNames));
            if (this.ListViewState == LISTVIEW_STATE.LS_FILE)
            {
                if (ctrlMediaPlayer.HasVideo == true)
                {
                    String SamiFile = FindSamiFile(fileNames);
                    if (SamiFile != null && SamiFile.CompareTo("") != 0)
                    {
                        m_SamiPs.LoadSamiFile(SamiFile);
                        if (m_SamiPs.IsActive == true && CRegistry.IsShowSami == true)
                            ctrlSamiBlock.Visibility = System.Windows.Visibility.Visible;
                        else
                            ctrlSamiBlock.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an array of the same length with subtitle names removed and the rest packed at
        /// the front; the unused slots at the end stay null. A name counts as a subtitle when .smi
        /// or .sami appears anywhere in it, in any case. Example: a.avi, a.smi, b.mp3 gives a.avi,
        /// b.mp3, null.
        /// </summary>
        String[] FindSamiFileNDel( String[] fileNames )
        {
            String[] retList = new String[fileNames.Length];
            String ff = "";
            int nCount = 0;
            foreach (String u in fileNames)
            {
                if (u == null)
                    continue;
                ff = u.ToLower();
                if (ff.LastIndexOf(".sami") < 0 && ff.LastIndexOf(".smi") < 0)
                {
                    retList[nCount] = u;
                    nCount++;
                }
            }
            return retList;
        }
        /// <summary>
        /// Returns the first name that contains .smi or .sami by the same test, or null when there
        /// is none.
        /// </summary>
        String FindSamiFile(String[] fileNames)
        {            
            String ff = "";
            foreach (String u in fileNames)
            {
                if (u == null)
                    continue;
                ff = u.ToLower();
                if (ff.LastIndexOf(".sami") >= 0 || ff.LastIndexOf(".smi") >= 0)
                {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// Allows Copy only when at least one dropped entry is an existing media or subtitle file.
        /// </summary>
        void LayoutRoot_DragOver(object sender, DragEventArgs e)
        {
            if (this.IsMediaFiles(e))
                e.Effects = DragDropEffects.Copy;
            else
                e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// File.Exists skips directories and missing paths. IndexOf finds the subtitle extension
        /// text anywhere in the lowercased path.
        /// </summary>
        bool IsMediaFiles(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                String[] DropItems = (e.Data.GetData(DataFormats.FileDrop, true) as String[]);
                foreach (String s in DropItems)
                {
                    if (System.IO.File.Exists(s) == false)// 파일이 아니면 제외
                        continue;
                    if (this.ctrlMediaList.ctrlfileList.IsMediaFile(s) || s.ToLower().IndexOf(".sami") >= 0 || s.ToLower().IndexOf(".smi") >= 0)
                        return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Uses the same filter as IsMediaFiles and returns the matches packed at the front of an
        /// array sized to the drop, with null slots at the end. Returns null when the data holds no
        /// file list.
        /// </summary>
        String[]  GetDropItemMediaFiles(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
             {
                 String[] DropItems = (e.Data.GetData(DataFormats.FileDrop, true) as String[]);
                 String[] retItems = new String[DropItems.Length];
                 int nLength = 0;
                 foreach (String s in DropItems)
                 {
                     if (System.IO.File.Exists(s) == false)// 파일이 아니면 제외
                         continue;
                     if (this.ctrlMediaList.ctrlfileList.IsMediaFile(s) || s.ToLower().IndexOf(".sami") >= 0 || s.ToLower().IndexOf(".smi") >= 0)
                     {
                         retItems[nLength]  = s;
                         nLength++;
                     }
                 }
                 return retItems;
             }
            else
                 return null;
        }


        /// <summary>
        /// Leaves full screen: restores the window, swaps the maximize and normal buttons back and
        /// shows the resize grips again.
        /// </summary>
        void btnNomal_Click(object sender, RoutedEventArgs e)
        {
            OnWinState_Nomal(null, null);
            btnMax.Visibility = System.Windows.Visibility.Visible;
            btnNomal.Visibility = System.Windows.Visibility.Hidden;
            gResizeGrip.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Opens the setup popup with its topmost checkbox matching the current Topmost value.
        /// </summary>
        void btnSetup_Click(object sender, RoutedEventArgs e)
        {
            PopupSetup.cbAllwaysOnTop.IsChecked = this.Topmost;
            PopupSetup.Visibility = System.Windows.Visibility.Visible;
        }

        void btnMin_Click(object sender, RoutedEventArgs e)
        {            
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Enters full screen: maximizes the window, removes the grips, background and margins, and
        /// starts the cursor-hide timer.
        /// </summary>
        void btnMax_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
            btnMax.Visibility = System.Windows.Visibility.Hidden;
            btnNomal.Visibility = System.Windows.Visibility.Visible;
            gResizeGrip.Visibility = System.Windows.Visibility.Hidden;
            gBackGroundRect.Visibility = System.Windows.Visibility.Hidden;
            gMediaPlayer.Margin = new Thickness(0, 0, 0, 0);
            gCtrlMeidaMain.Margin = new Thickness(0, 0, 0, 0);
            gMediaCtroller.Margin = new Thickness(0, 0, 0, 0);
            dtCursorShow.Start();
        }

        /// <summary>
        /// Reacts only when the source is a local file. While playing, a change made by OnSeekTimer
        /// is recognized by IsSeekAutoChanging and consumed by clearing the flag. Any other change
        /// seeks to the slider value in milliseconds. dtSeekCtrl starts again only while playing.
        /// </summary>
        void sliderSeek_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (ctrlMediaPlayer.Source == null || ctrlMediaPlayer.Source.IsFile == false)            
                return;
            
            if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PLAY && FileCtrlGroup.IsSeekAutoChanging == true)
            {
                FileCtrlGroup.IsSeekAutoChanging = false;
                return;
            }

            if (ctrlMediaPlayer.NaturalDuration.HasTimeSpan == false)
                return;

            dtSeekCtrl.Stop();
            FileCtrlGroup.IsSeekAutoChanging = false;
            SetMediaPlayerPosition(TimeSpan.FromMilliseconds(e.NewValue));
            FileCtrlGroup.tbCurPos.Text = String.Format(@"{0:d2}:{1:d2}:{2:d2}", ctrlMediaPlayer.Position.Hours, ctrlMediaPlayer.Position.Minutes, ctrlMediaPlayer.Position.Seconds);
            
            if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PLAY)
                dtSeekCtrl.Start();
        }

        // SeekBar로 Media를 Position을 이동 시킨다
        void SetMediaPlayerPosition(TimeSpan tsPos)
        {            
            // While paused, video is played for 300 ms until dtPauseSelSeek pauses it, so the new
            // frame is drawn; audio only gets the new position.
            ctrlMediaPlayer.Position = tsPos;
            if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PAUSE)
            {
                if (ctrlMediaPlayer.HasVideo == true)
                {//오디오파일은 콘트롤의 변경시 재생이 이루어지지않는다.
                    ctrlMediaPlayer.Play();
                    dtPauseSelSeek.Start();
                }
            }
        }


        /// <summary>
        /// Stops playback and clears the file group when e is null or its source is the one
        /// playing. Removing any other item leaves playback alone.
        /// </summary>
        void ctrlfileList_SetDelMediaSource(object sender, MediaEventArgs e)
        {            
            if (e == null || ctrlMediaPlayer.Source == e.MediaSource)
            {
                btnStop_Click_File(null, null);
                FileCtrlGroup.InitCtrlInfomation();
                m_CurMediaSourceInfo = null;
            }
        }
        /// <summary>
        /// New file selection: switches to file mode, stores the source and sets STOP before
        /// playing. btnPlay_Click_File then loads the source, title and subtitles fresh instead of
        /// resuming.
        /// </summary>
        void ctrlfileList_SetMediaSource(object sender, MediaEventArgs e)
        {
            ListViewState = LISTVIEW_STATE.LS_FILE;
            #region 새로운 소스의 정보 저장
            m_CurMediaSourceInfo = e;            
            #endregion
            #region 플레이어 설정
            FileCtrlGroup.MediaState = MEDIA_STATE_FILE.STOP;
            btnPlay_Click_File(null, null);
            #endregion 플레이어 설정            
        }

        void btnBefore_Click_File(object sender, EventArgs e)
        {
            this.ctrlMediaList.ctrlfileList.BeforeContentPlay();
        }

        void btnNext_Click_File(object sender, EventArgs e)
        {
            this.ctrlMediaList.ctrlfileList.NextContentPlay();
        }


        /// <summary>
        /// Full file stop: hides the music slider and subtitles, resets the sync offset, clears the
        /// background image and loading state, releases the source and shows the idle image.
        /// </summary>
        void btnStop_Click_File(object sender, EventArgs e)
        {
            this.MusicSlider.Visibility = System.Windows.Visibility.Hidden;
            SamiInit();
            this.imgBG.Source = null;
            EndLoading();
            ctrlMediaPlayer.Stop();
            ctrlMediaPlayer.Source = null;
            FileCtrlGroup.MediaState = MEDIA_STATE_FILE.STOP;
            ImgBackBaseShow();
        }

        /// <summary>
        /// Hides the subtitle block, resets the parser and sets the sync offset to 0.
        /// </summary>
        private void SamiInit()
        {
            this.ctrlSamiBlock.Visibility = System.Windows.Visibility.Hidden;
            m_SamiPs.Initialize();
            m_InsSamiTime = 0;
        }

        /// <summary>
        /// Pauses without releasing the source, so a later Play resumes from the same place. The
        /// seek timer stops because the position no longer moves.
        /// </summary>
        void btnPause_Click_File(object sender, EventArgs e)
        {
            ctrlMediaPlayer.Pause();
            FileCtrlGroup.MediaState = MEDIA_STATE_FILE.PAUSE;
            dtSeekCtrl.Stop();
            imgBackBaseHiden();
        }

        /// <summary>
        /// Plays m_CurMediaSourceInfo. From STOP it sets the title and source; from PAUSE it only
        /// resumes. An exception while opening or playing sets the source to null.
        /// </summary>
        void btnPlay_Click_File(object sender, EventArgs e)
        {
            if (m_CurMediaSourceInfo == null)//선택된 컨텐츠가 없다면 나간다.
                return;

            imgBackBaseHiden();
            // Tries the subtitle file next to the media for a new source; a resume keeps the
            // subtitle in use.
            if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.STOP)
                m_SamiPs.LoadSamiFile(this.FindSamiFileName());
            if (m_SamiPs.IsActive == true && CRegistry.IsShowSami == true)
                ctrlSamiBlock.Visibility = System.Windows.Visibility.Visible;
            else
                ctrlSamiBlock.Visibility = System.Windows.Visibility.Hidden;

            try
            {
                //파일이 열리지 않았을때 열수있게 초기화 해준다.  
                if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.STOP)
                {
                    FileCtrlGroup.tbTitle.Text = m_CurMediaSourceInfo.MediaName;
                    ctrlMediaPlayer.Source = m_CurMediaSourceInfo.MediaSource;
                }
                // URL streams get no seek timer; MediaOpened also disables the slider for them.
                if (ctrlMediaPlayer.Source.IsFile == true )
                    dtSeekCtrl.Start();
                ctrlMediaPlayer.Play();
                FileCtrlGroup.MediaState = MEDIA_STATE_FILE.PLAY;
            }
            catch
            {
                ctrlMediaPlayer.Source = null;                
            }
            
        }

        /// <summary>
        /// Also called by OnSeekTimer when the position passes the duration. Repeat ONE sets the
        /// position back to 0, ALL moves to the next list item, and any other mode stops playback.
        /// </summary>
        void ctrlMediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            EndLoading();
            if (FileCtrlGroup.PlayRepeat == PLAY_REPEAT.ONE)
            {//한곡반복일때 처음부터 재생하기
                ctrlMediaPlayer.Position = new TimeSpan(0);
                return;
            }
            if (FileCtrlGroup.PlayRepeat == PLAY_REPEAT.ALL)
                btnNext_Click_File(null, null);    
            else
                btnStop_Click_File(null, null);
        }
        /// <summary>
        /// Counts failures in a row; ctrlMediaPlayer_MediaOpened resets it to 0.
        /// </summary>
        private int MediaFailedCount = 0;
        /// <summary>
        /// The first ten failures each retry Play; the eleventh stops both live and file playback
        /// and shows an error message. The counter is not reset on that path, so each later failure
        /// before a source opens goes straight to the error.
        /// </summary>
        void ctrlMediaPlayer_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (MediaFailedCount < 10)
            {
                MediaFailedCount++;
                ctrlMediaPlayer.Play();   
            }
            else
            {
                
                
                this.EndLoading();
                btnStopClicked(null, null);
                btnStop_Click_File(null,null);
                this.RadioOnAirBG.Visibility = System.Windows.Visibility.Hidden;
                MessageDlg md = new MessageDlg();
                md.tbMessage.Text = "컨텐츠를 재생할 수 없습니다";
                md.Owner = this;
                md.ShowDialog();
            }
        }

        /// <summary>
        /// Runs when a source opens in either mode. Live: subtitles are cleared, the state becomes
        /// PLAY and the seek timer stops. File: local files get the slider range and duration text
        /// from NaturalDuration, while URL streams get a fixed, disabled slider. Audio-only media
        /// shows the music slider when that option is on; otherwise subtitles are shown when active
        /// and allowed. The media list is then closed.
        /// </summary>
        void ctrlMediaPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            MediaFailedCount = 0;
            LayoutRoot.Focus();
            EndLoading();
            this.imgBackBaseHiden();
            if (m_ListViewState == LISTVIEW_STATE.LS_LIVE)
            {
                SamiInit();
                LiveCtrlGroup.mediaState = MEDIA_STATE_LIVE.PLAY;
                dtSeekCtrl.Stop();
            }
            else
            {
                this.RadioOnAirBG.Visibility = System.Windows.Visibility.Hidden;
                if (ctrlMediaPlayer.Source.IsFile == true)
                {                    
                    dtSeekCtrl.Start();
                    // Slider units are milliseconds, matching what OnSeekTimer writes and
                    // sliderSeek_ValueChanged reads.
                    FileCtrlGroup.sliderSeek.Maximum = ctrlMediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;
                    FileCtrlGroup.tbDuration.Text = String.Format(@"{0:d2}:{1:d2}:{2:d2}", ctrlMediaPlayer.NaturalDuration.TimeSpan.Hours, ctrlMediaPlayer.NaturalDuration.TimeSpan.Minutes, ctrlMediaPlayer.NaturalDuration.TimeSpan.Seconds);
                }
                else
                {
                    dtSeekCtrl.Stop();                    
                    FileCtrlGroup.sliderSeek.Maximum = 1000;
                    FileCtrlGroup.sliderSeek.Value = 0;
                    FileCtrlGroup.sliderSeek.IsEnabled = false;
                    FileCtrlGroup.tbDuration.Text = String.Format(@"00:00:00");
                    FileCtrlGroup.tbCurPos.Text = String.Format(@"00:00:00");
                }
                if (ctrlMediaPlayer.HasVideo == false && CRegistry.IsMusicSlider == true )
                {
                    this.MusicSlider.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {                    
                    this.MusicSlider.Visibility = System.Windows.Visibility.Hidden;
                    try
                    {
                        if (m_SamiPs.IsActive == true && CRegistry.IsShowSami == true)
                            ctrlSamiBlock.Visibility = System.Windows.Visibility.Visible;
                        else
                            ctrlSamiBlock.Visibility = System.Windows.Visibility.Hidden;
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show( exp.Message );
                    }
                }
                SetShowMediaList(false);
            }
        }
        /// <summary>
        /// Builds the subtitle path by replacing the last extension with .smi; for example,
        /// C:\v\movie.avi becomes C:\v\movie.smi. Returns an empty string when there is no dot
        /// after the first character or when reading the source info throws.
        /// </summary>
        String FindSamiFileName()
        {
            String retVal = "";
            try
            {
                retVal = m_CurMediaSourceInfo.MediaSourceToString;
                int nCount = retVal.LastIndexOf( ".");
                if (nCount <= 0)
                    return "";
                retVal = retVal.Substring(0, nCount);
                retVal += ".smi";
            }
            catch
            {
                return "";
            }
            return retVal;
        }
        /// <summary>
        /// Plays a channel picked in the list or passed by dtOpenChannel_Tick. It needs a network,
        /// updates LiveCtrlGroup and the stored last channel, switches to live mode and, when
        /// IsPlay is set, refreshes the display and plays. ChInfo must be a CChannel; the casts
        /// throw otherwise.
        /// </summary>
        void ctrlLiveList_ChannelSelected(object sender, SelChEventArgs args)
        {
            if (CNetwork.GetIsNetworkAvailable() == false)
            {//네트워크가 연결되어 있지 않을때
                MessageDlg md = new MessageDlg();
                md.tbMessage.Text = "네트워크가 연결되지 않아서 서비스를 이용할 수 없습니다";
                md.Owner = this;
                md.ShowDialog();
                return;
            }
            LiveCtrlGroup.SetChannel(((CChannel)args.ChInfo).ChNum);   //리스트 선택 창의 없데이트 뽑아
            CRegistry.CurPlayChannel = ((CChannel)args.ChInfo).ChNum;            
            ListViewState = LISTVIEW_STATE.LS_LIVE;         
            LiveSourceSetting(args);
            if (args.IsPlay == true)
            {
                Media_PlayerResetChInfo(null, args);
                btnPlayClicked(null, null);
            }
        }

        /// <summary>
        /// Only stores the channel. A ChInfo that is not a CChannel leaves m_CurPlayChinfo null,
        /// which btnPlayClicked treats as no channel.
        /// </summary>
        void LiveSourceSetting(SelChEventArgs args)
        {            
            m_CurPlayChinfo = args.ChInfo as CChannel;            
        }

        /// <summary>
        /// Refreshes the channel header. It shows the logo from ImageL when set; a failed load
        /// leaves an empty image that is still shown instead of the title. Without ImageL it shows
        /// the title text. Today's programs are then listed; the list is cleared first, so a
        /// channel without a schedule shows none.
        /// </summary>
        void Media_PlayerResetChInfo(object sender, SelChEventArgs args)
        {
            LiveCtrlGroup.ProgInfoBox.ScheduleSelecter.Clear();
            CChannel chInfo = args.ChInfo as CChannel;
            
            if (chInfo == null)
                return;

            if (chInfo.ImageL != null)
            {
                try
                {
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    // OnLoad makes the bitmap read the whole image at EndInit rather than on
                    // demand.
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.UriSource = chInfo.ImageL;
                    bi.EndInit();
                    LiveCtrlGroup.imgCh.Source = bi;
                }
                catch (Exception)
                {
                    LiveCtrlGroup.imgCh.Source = null;
                }
                LiveCtrlGroup.imgCh.Visibility = Visibility.Visible;
                LiveCtrlGroup.tbChTitle.Visibility = Visibility.Hidden;
            }
            else
            {
                LiveCtrlGroup.tbChTitle.Text = chInfo.Title;
                LiveCtrlGroup.tbChTitle.Visibility = Visibility.Visible;
                LiveCtrlGroup.imgCh.Visibility = Visibility.Hidden;
            }
            if (chInfo.Schedule == null)
                return;
            List<NET2_Lib.CProgram> p = chInfo.Schedule.GetTodaySchedule();
            if (p == null)
                return;
            foreach (NET2_Lib.CProgram pp in p)
            {
                LiveCtrlGroup.ProgInfoBox.ScheduleSelecter.AddItem(pp);
            }
        }


        /// <summary>
        /// Toggles mute and copies the state to CRegistry and both control groups, so their mute
        /// buttons agree.
        /// </summary>
        void btnMuteClicked(object sender, EventArgs e)
        {
            this.ctrlMediaPlayer.IsMuted = !this.ctrlMediaPlayer.IsMuted;
            CRegistry.IsMute = ctrlMediaPlayer.IsMuted;
            LiveCtrlGroup.IsMute = ctrlMediaPlayer.IsMuted;
            FileCtrlGroup.IsMute = ctrlMediaPlayer.IsMuted;
        }

        /// <summary>
        /// Starts the live stream. Without a usable current channel it needs a network and takes
        /// LiveCtrlGroup's current channel. With one, it returns when that URL is already the
        /// source and otherwise shows the loading animation. The state stays BUFFERING until
        /// MediaOpened sets PLAY.
        /// </summary>
        void btnPlayClicked(object sender, EventArgs e)
        {
            if (m_CurPlayChinfo == null || m_CurPlayChinfo.ChannelURL == null)
            {
                if (CNetwork.GetIsNetworkAvailable() == false)
                {//네트워크가 연결되어 있지 않을때
                    MessageDlg md = new MessageDlg();
                    md.tbMessage.Text = "네트워크연결이 되지 않아 서비스를 이용할 수 없습니다";
                    md.Owner = this;
                    md.ShowDialog();
                    return;
                }
                SelChEventArgs arg = new SelChEventArgs();
                arg.ChInfo = this.LiveCtrlGroup.CurChannelInfo();
                LiveSourceSetting(arg);
                Media_PlayerResetChInfo(null, arg);
            }
            else
            {
                // Uri equality compares the addresses, so selecting the channel that is already
                // playing does not restart it.
                if (ctrlMediaPlayer.Source == m_CurPlayChinfo.ChannelURL)//자신을 재생중이라면 나간다.
                    return;
                BeginLoading();
            }
            MusicSlider.Visibility = System.Windows.Visibility.Hidden;
            try
            {
                ctrlMediaPlayer.Source = m_CurPlayChinfo.ChannelURL;                
                ctrlMediaPlayer.Play();
                LiveCtrlGroup.mediaState = MEDIA_STATE_LIVE.BUFFERING; //재생시도 표시
            }
            catch
            {                
                ctrlMediaPlayer.Source = null;
            }       
        }

        /// <summary>
        /// Stops live playback by releasing the source, then shows the idle image.
        /// </summary>
        void btnStopClicked(object sender, EventArgs e)
        {
            EndLoading();
            this.RadioOnAirBG.Visibility = System.Windows.Visibility.Hidden;
            SamiInit();
            ctrlMediaPlayer.Source = null;
            LiveCtrlGroup.mediaState = MEDIA_STATE_LIVE.STOP;
            MusicSlider.Visibility = System.Windows.Visibility.Hidden;
            ImgBackBaseShow();
        }
        /// <summary>
        /// Hides the idle image by shrinking it to zero size rather than changing its Visibility.
        /// </summary>
        void imgBackBaseHiden()
        {
            imgBackBase.Width = 0;
            imgBackBase.Height = 0;
        }
        /// <summary>
        /// Shows the idle image again at its fixed size, with opacity set to 0.
        /// </summary>
        void ImgBackBaseShow()
        {
            imgBackBase.Opacity = 0;
            imgBackBase.Width = 362;
            imgBackBase.Height = 352;
        }
        void btnMediaListOpen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) 
                return;
            SetShowMediaList();
        }
        void SetShowMediaList()
        {
            SetShowMediaList(!m_bShowMediaList);
        }
        /// <summary>
        /// Sets the user's open or closed choice; nothing happens when it is unchanged. The button
        /// image is swapped, ignoring load errors, and the animation timer starts.
        /// dtShowMediaList_Tick then moves the column to 190 or 3, or to 0 while the window is too
        /// narrow.
        /// </summary>
        void SetShowMediaList(bool bShow)
        {
            if (m_bShowMediaList == bShow)
                return;
            m_bShowMediaList = bShow;
            LayoutRoot.Focus();            
            try
            {
                if (bShow == true)
                {//보이기                    
                    btnMediaListOpen.Source = new BitmapImage(new Uri("ch_close.png", UriKind.Relative));
                }
                else
                {//숨기기
                    btnMediaListOpen.Source = new BitmapImage(new Uri("ch_open.png", UriKind.Relative));
                }
            }
            catch (Exception)
            {                
            }
            dtShowMediaList.Start();
        }
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        void LanneNorMain_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// A left drag moves the window unless it is maximized or the press lands on a resize grip;
        /// a middle click toggles mute.
        /// </summary>
        void LanneNorMain_MouseDown(object sender, MouseButtonEventArgs e)
        {
            LayoutRoot.Focus();
            if (e.LeftButton == MouseButtonState.Pressed && WindowState != System.Windows.WindowState.Maximized)
            {
                Point mainPos = e.GetPosition(this);
                if (mainPos.X <= this.Left_Size_Grip.ActualWidth || 
                    mainPos.X >= this.ActualWidth - this.Right_Size_Grip.ActualWidth ||
                    mainPos.Y <= this.Top_Size_Grip.ActualHeight ||
                    mainPos.Y >= this.ActualHeight - this.Bottom_Size_Grip.ActualHeight )
                    return;
                Cursor = Cursors.SizeAll;                
                // DragMove returns only when the button is released; LanneNorMain_MouseUp then
                // restores the arrow cursor.
                this.DragMove();                
            }
            else if (e.MiddleButton == MouseButtonState.Pressed)
            {
                this.btnMuteClicked(null, null);
            }
        }
        #endregion 이벤트        
        #region 종속 메소드 및 이벤트들
        /// <summary>
        /// Switching mode shows that mode's control group and sets the other group's state to STOP.
        /// The player source is not changed here.
        /// </summary>
        public LISTVIEW_STATE ListViewState
        {
            get
            {
                return m_ListViewState;
            }
            set
            {
                m_ListViewState = value;
                if (m_ListViewState == LISTVIEW_STATE.LS_LIVE)
                {
                    gMediaElementCtrl_Live.Visibility = System.Windows.Visibility.Visible;
                    gMediaElementCtrl_File.Visibility = System.Windows.Visibility.Hidden;
                    FileCtrlGroup.MediaState = MEDIA_STATE_FILE.STOP;
                }
                else
                {//LS_FILE
                    gMediaElementCtrl_Live.Visibility = System.Windows.Visibility.Hidden;
                    gMediaElementCtrl_File.Visibility = System.Windows.Visibility.Visible;
                    LiveCtrlGroup.mediaState = MEDIA_STATE_LIVE.STOP;
                }
            }
        }

        /// <summary>
        /// Shows the spinner and hides the idle and on-air images while media buffers.
        /// </summary>
        private void BeginLoading()
        {
            m_sbLoading.Resume(this);            
            gLoading.Visibility = System.Windows.Visibility.Visible;
            imgBackBaseHiden();
            this.RadioOnAirBG.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Hides the spinner. The on-air image appears only when a live stream is playing or
        /// buffering and has no video.
        /// </summary>
        private void EndLoading()
        {
            m_sbLoading.Pause(this);
            gLoading.Visibility = System.Windows.Visibility.Hidden;
            if ((LiveCtrlGroup.mediaState == MEDIA_STATE_LIVE.PLAY || LiveCtrlGroup.mediaState == MEDIA_STATE_LIVE.BUFFERING) && ctrlMediaPlayer.HasVideo == false)
            {
                this.RadioOnAirBG.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.RadioOnAirBG.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        #endregion 종속 메소드 및 이벤트들
        #region 컨텍스트메뉴 조정
        /// <summary>
        /// Sets the window context menu's check and enabled states from the current player and
        /// window state, following the same rules as the tray menu.
        /// </summary>
        private void OnLoadContextMenu(object sender, RoutedEventArgs e)
        {
            #region 플레이 메뉴 컨트롤
            SetMenu_MediaPlayer();
            #endregion 플레이 메뉴 컨트롤

            #region 음소거 상태 표시 조정
            miMute.IsChecked = ctrlMediaPlayer.IsMuted;
            #endregion 음소거 상태 표시 조정

            #region 반복방식 상태 표시 조정
            SetMenu_Repeat();
            #endregion 반복방식 상태 표시 조정

            #region 갑타 메뉴 표시 조정
            miAllwaysOnTop.IsChecked = this.Topmost;
            miTryIcon.IsChecked = CRegistry.IsTray;
            miAutoStart.IsChecked = CRegistry.IsAutoStart;
            miAutoLogin.IsChecked = CRegistry.IsAutoLogin;
            #endregion 갑타 메뉴 표시 조정

            #region 화면사이즈 순서 조정
            miMediaScreenSize.IsEnabled = ctrlMediaPlayer.HasVideo;
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                miFullScreenSize.IsChecked = true;
                miBaseScreenSize.IsEnabled = false;
                miMiniScreenSize.IsEnabled = false;
                miMediaScreenSize.IsEnabled = false;
                mi_xScreenSize.IsEnabled = false;
            }
            else
            {
                miFullScreenSize.IsChecked = false;
                miBaseScreenSize.IsEnabled = true;
                miMiniScreenSize.IsEnabled = true;
                miMediaScreenSize.IsEnabled = true;
                mi_xScreenSize.IsEnabled = true;
            }
            #endregion 화면사이즈 순서 조정

            #region 채널재생 목록 조정
            miShowListCtrl.IsEnabled = IsShowctrlMediaList;
            // Same collapsed-width test as the tray menu.
            if (gcdMediaList.ActualWidth == MIN_MEDIALIST_WIDTH)
                miShowListCtrl.Header = "리스트 열기(_L, Q)";
            else
                miShowListCtrl.Header = "리스트 닫기(_L, Q)";
            #endregion 채널재생 목록 조정
        }

        /// <summary>
        /// Mode-dependent labels and enabled states, with the same rules as the tray menu in
        /// ContextMenuOpening_TryIcon.
        /// </summary>
        private void SetMenu_MediaPlayer()
        {
            if (this.ListViewState == LISTVIEW_STATE.LS_FILE)
            {//파일재생
                miOpenCh.Header = "방송보기(_C, Alt+C)";
                miPause.Visibility = Visibility.Visible;
                miBefore.Header = "이전항목재생(_B, PageUp)";
                miNext.Header = "다음항목재생(_N, PageDown)";
                if (ctrlMediaPlayer.HasVideo == true)
                    miOpenSAMI.Visibility = Visibility.Visible;
                else
                    miOpenSAMI.Visibility = Visibility.Hidden;
                if (m_SamiPs.IsActive == true)
                    miSamiSeek.Visibility = Visibility.Visible;
                else
                    miSamiSeek.Visibility = Visibility.Hidden;
                
                if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PLAY)
                {//재생중
                    miPlay.IsEnabled = false;
                    miPause.IsEnabled = true;
                    miStop.IsEnabled = true;
                }
                else if (FileCtrlGroup.MediaState == MEDIA_STATE_FILE.PAUSE)
                {//PAUSE 상태
                    miPlay.IsEnabled = true;
                    miPause.IsEnabled = false;
                    miStop.IsEnabled = true;
                }
                else
                {//STOP 상태
                    miPlay.IsEnabled = true;
                    miPause.IsEnabled = false;
                    miStop.IsEnabled = false;
                }
            }
            else
            {//라이브 재생
                miOpenCh.Header = "파일재생(_C, Alt+C)";
                miPause.Visibility = System.Windows.Visibility.Hidden; ;  //라디오 재생모드에서는 PAUSE 가 지원되지 않음
                miBefore.Header = "이전채널재생(_B, PageUp)";
                miNext.Header = "다음채널재생(_N, PageDown)";
                miOpenSAMI.Visibility = Visibility.Hidden;
                miSamiSeek.Visibility = Visibility.Hidden;
                if (LiveCtrlGroup.mediaState == MEDIA_STATE_LIVE.STOP)
                {//STOP 상태, PLAY 중일떄
                    miPlay.IsEnabled = true;
                    miStop.IsEnabled = false;
                }
                else
                {//PLAY 상태
                    miPlay.IsEnabled = false;
                    miStop.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// Checks the active repeat mode and disables it; the other two modes stay selectable.
        /// </summary>
        private void SetMenu_Repeat()
        {
            miOneRepeat.IsChecked = false;
            miAllRepeat.IsChecked = false;
            miOnlyOne.IsChecked = false;
            miOneRepeat.IsEnabled = true;
            miAllRepeat.IsEnabled = true;
            miOnlyOne.IsEnabled = true;
            if (FileCtrlGroup.PlayRepeat == PLAY_REPEAT.ONE)
            {//한곡반복중
                miOneRepeat.IsChecked = true;
                miOneRepeat.IsEnabled = false;
            }
            else if (FileCtrlGroup.PlayRepeat == PLAY_REPEAT.ALL)
            {//전체반복상태
                miAllRepeat.IsChecked = true;
                miAllRepeat.IsEnabled = false;
            }
            else
            {//1회 재생상태
                miOnlyOne.IsChecked = true;
                miOnlyOne.IsEnabled = false;
            }
        }
        #endregion 컨텍스트메뉴 조정

        #region 컨텍스트메뉴 컨트롤
        /// <summary>
        /// Each fixed-size command restores the window when it is maximized instead of resizing it.
        /// This one shrinks the window to MinWidth × MinHeight.
        /// </summary>
        private void OnMiniScreenSize(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                btnNomal_Click(null, null);
            }
            else
            {
                SettingCenterChangeSize(MinWidth, MinHeight);
            }
        }

        /// <summary>
        /// 320×180 is half of 640×360; the next two sizes, 960×540 and 1280×720, are 1.5 and 2
        /// times that.
        /// </summary>
        private void On_5xScreenSize(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                btnNomal_Click(null, null);
            }
            else
            {
                SettingCenterChangeSize(320, 180);
            }
        }

        private void On1_5xScreenSize(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                btnNomal_Click(null, null);
            }
            else
            {
                SettingCenterChangeSize(960, 540);
            }
        }

        private void On2xScreenSize(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                btnNomal_Click(null, null);
            }
            else
            {
                SettingCenterChangeSize(1280, 720);
            }
        }

        private void OnMaxScreenSize(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
                btnNomal_Click(null, null);
            else
                btnMax_Click(null, null);
        }

        /// <summary>
        /// Sizes the window to the video's natural size plus 18 in each direction.
        /// SettingCenterChangeSize raises any result below MinWidth or MinHeight up to those
        /// minimums.
        /// </summary>
        private void OnMediaScreenSize(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                btnNomal_Click(null, null);
            }
            else
            {
                SettingCenterChangeSize(ctrlMediaPlayer.NaturalVideoWidth + 18, ctrlMediaPlayer.NaturalVideoHeight + 18);
            }
        }
        private void OnBaseScreenSize(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                btnNomal_Click(null, null);
            }
            else
            {
                SettingCenterChangeSize(CRegistry.WINDOW_WIDTH_DEFAULT, CRegistry.WINDOW_HEIGHT_DEFAULT);
            }
        }

        /// <summary>
        /// Resizes around the current centre and keeps the window inside the work area, axis by
        /// axis. Below the minimum it keeps the current edge and uses the minimum; above the work
        /// area it starts at 0 and fills it; otherwise it centres and then shifts back inside.
        /// Example: Left 100, Width 640, target 960: the centre is 420, the new Left is −60, moved
        /// to 0.
        /// </summary>
        private void SettingCenterChangeSize(double changedWidth, double changedHeight)
        {
            Double Pos_X_Center = Left + this.Width / 2;
            Double Pos_Y_Center = Top + this.Height / 2;
            Point toPos = new Point();
            Size toSize = new Size();

            if (changedWidth < MinWidth)
            {
                toPos.X = Left;
                toSize.Width = MinWidth;
            }
            else if (changedWidth > SystemParameters.WorkArea.Width)
            {
                toPos.X = 0;
                toSize.Width = SystemParameters.WorkArea.Width;
            }
            else
            {
                toPos.X = Pos_X_Center - changedWidth / 2;
                if (toPos.X < 0)
                    toPos.X = 0;
                else if (toPos.X + changedWidth > SystemParameters.WorkArea.Width)
                    toPos.X = SystemParameters.WorkArea.Width - changedWidth;
                toSize.Width = changedWidth;
            }

            if (changedHeight < MinHeight)
            {
                toPos.Y = Top;
                toSize.Height = MinHeight;
            }
            else if (changedHeight > SystemParameters.WorkArea.Height)
            {
                toPos.Y = 0;
                toSize.Height = SystemParameters.WorkArea.Height;
            }
            else
            {
                toPos.Y = Pos_Y_Center - changedHeight / 2;
                if (toPos.Y < 0)
                    toPos.Y = 0;
                else if(toPos.Y + changedHeight > SystemParameters.WorkArea.Height)
                    toPos.Y = SystemParameters.WorkArea.Height - changedHeight;
                toSize.Height = changedHeight;
            }
            
            // The target size is kept in m_winSize for the stepped resize timer. The position and
            // size are also applied directly below.
            m_winSize = toSize;
            
            this.Left = toPos.X;
            this.Top = toPos.Y;
            this.Width = toSize.Width;
            this.Height = toSize.Height;
        }

        /// <summary>
        /// Splits the remaining distance to m_winPos and m_winSize into thirds for
        /// dtWindowResize_Tick.
        /// </summary>
        void SetWindowResizeGap()
        {
            m_LeftGap = (m_winPos.X - Left) / 3;
            m_TopGap = (m_winPos.Y - Top) / 3;
            m_WidthGap = (m_winSize.Width - Width) / 3;
            m_HeightGap = (m_winSize.Height - Height) / 3;
        }

        /// <summary>
        /// Steps Left, Width, Top and Height by their fixed gaps. A value counts as done when its
        /// gap is zero or when a step would pass the target, in which case it is set to the target;
        /// the timer stops when all four are done. Example: Width 640 to 940 with a gap of 100
        /// gives 740, 840, 940. Since 940 does not pass the target, the fourth tick's 1040 is
        /// clamped back and only then counted.
        /// </summary>
        void dtWindowResize_Tick(object sender, EventArgs e)
        {
            int complatedCount = 0;
            double retVal = 0;
            #region Left 위치값
            if (m_LeftGap < 0 )
            {
                retVal = Left + m_LeftGap;
                if ( retVal < m_winPos.X)
                {
                    retVal = m_winPos.X;
                    complatedCount++;
                }
                Left = retVal;
            }
            else if ( m_LeftGap > 0 )
            {
                retVal = Left + m_LeftGap;
                if ( retVal > m_winPos.X)
                {
                    retVal = m_winPos.X;
                    complatedCount++;
                }
                Left = retVal;
            }
            else
                complatedCount++;
            #endregion Left 위치값
            #region Width 사이즈
            if (m_WidthGap < 0)
            {
                retVal = Width + m_WidthGap;
                if (retVal < m_winSize.Width)
                {
                    retVal = m_winSize.Width;
                    complatedCount++;
                }
                Width = retVal;
            }
            else if (m_WidthGap > 0)
            {
                retVal = Width + m_WidthGap;
                if (retVal > m_winSize.Width)
                {
                    retVal = m_winSize.Width;
                    complatedCount++;
                }
                Width = retVal;
            }
            else
                complatedCount++;
            #endregion Width 사이즈
            #region Top 위치값
            if (m_TopGap < 0)
            {
                retVal = Top + m_TopGap;
                if (retVal < m_winPos.Y)
                {
                    retVal = m_winPos.Y;
                    complatedCount++;
                }
                Top = retVal;
            }
            else if (m_TopGap > 0)
            {
                retVal = Top + m_TopGap;
                if (retVal > m_winPos.Y)
                {
                    retVal = m_winPos.Y;
                    complatedCount++;
                }
                Top = retVal;
            }
            else
                complatedCount++;
            #endregion Top 위치값
            #region Hight 사이즈
            if (m_HeightGap < 0)
            {
                retVal = Height + m_HeightGap;
                if (retVal < m_winSize.Height)
                {
                    retVal = m_winSize.Height;
                    complatedCount++;
                }
                Height = retVal;
            }
            else if (m_HeightGap > 0)
            {
                retVal = Height + m_HeightGap;
                if (retVal > m_winSize.Height)
                {
                    retVal = m_winSize.Height;
                    complatedCount++;
                }
                Height = retVal;
            }
            else
                complatedCount++;
            #endregion Hight 사이즈

            if (complatedCount >= 4)
            {
                dtWindowResize.Stop();
            }
        }

        private void OnOpenMediaFile(object sender, RoutedEventArgs e)
        {
            imgBackBaseHiden();
            this.ctrlMediaList.ctrlfileList.btnLoadFile_Click(null, null);
        }
        /// <summary>
        /// Opens a subtitle file for the current video; ignored in live mode or for audio. A
        /// cancelled dialog changes nothing.
        /// </summary>
        private void OnOpenSAMI(object sender, RoutedEventArgs e)
        {
            if (ListViewState != LISTVIEW_STATE.LS_FILE)            
                return;
            if (ctrlMediaPlayer.HasVideo == false)
                return;
            Microsoft.Win32.OpenFileDialog DlgOpenFile = new Microsoft.Win32.OpenFileDialog();
            DlgOpenFile.Title = "미디어 파일 열기";
            String fileFilter = "자막 파일|*.smi;*.sami||";
            DlgOpenFile.Filter = fileFilter;
            DlgOpenFile.Multiselect = false;
            if (DlgOpenFile.ShowDialog().Value == false)
                return;
            m_SamiPs.LoadSamiFile(DlgOpenFile.FileName);
            if (m_SamiPs.IsActive == true && CRegistry.IsShowSami == true)            
                ctrlSamiBlock.Visibility = System.Windows.Visibility.Visible;
            else
                ctrlSamiBlock.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Shows the file list and asks it for a URL; any exception is shown in a message box.
        /// </summary>
        private void OnOpenURL(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ctrlMediaList.SetCtrlFileList();
                imgBackBaseHiden();
                this.ctrlMediaList.ctrlfileList.btnAddUrl_Click(null, null);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Toggles Topmost and stores the new value.
        /// </summary>
        void OnAllwaysOnTop(object sender, RoutedEventArgs e)
        {
            this.Topmost = !this.Topmost;
            CRegistry.IsAllwaysOnTop = Topmost;
        }

        void OnShowListCtrl(object sender, RoutedEventArgs e)
        {
            SetShowMediaList();
            LayoutRoot.Focus();
        }

        /// <summary>
        /// OnMediaPlay and OnMediaStop route to the file or live command according to the mode.
        /// </summary>
        void OnMediaPlay(object sender, RoutedEventArgs e)
        {
            if (ListViewState == LISTVIEW_STATE.LS_FILE)
                this.btnPlay_Click_File(null, null);
            else
                this.btnPlayClicked(null, null);
        }
        void OnMediaStop(object sender, RoutedEventArgs e)
        {
            if (ListViewState == LISTVIEW_STATE.LS_FILE)
                this.btnStop_Click_File(null, null);
            else
                this.btnStopClicked(null, null);
        }
        /// <summary>
        /// Always calls the file pause. In live mode the menus hide their pause items, and Space
        /// plays or stops instead.
        /// </summary>
        void OnMediaPause(object sender, RoutedEventArgs e)
        {
            this.btnPause_Click_File(null, null);
        }
        /// <summary>
        /// In live mode, the previous command calls btnChUpClicked, which calls SetChannelNext;
        /// OnNextPlay in turn uses btnChDownClicked, which calls SetChannelBefore. Channel order is
        /// decided inside LiveCtrlGroup.
        /// </summary>
        void OnBeforePlay(object sender, RoutedEventArgs e)
        {
            if (ListViewState == LISTVIEW_STATE.LS_FILE)
                this.btnBefore_Click_File(null, null);
            else
            {
                this.btnChUpClicked();
            }
        }
        void OnNextPlay(object sender, RoutedEventArgs e)
        {
            if (ListViewState == LISTVIEW_STATE.LS_FILE)
                this.btnNext_Click_File(null, null);
            else
            {
                this.btnChDownClicked();
            }
        }


        void btnChDownClicked()
        {                   
            LiveCtrlGroup.SetChannelBefore();
        }


        void btnChUpClicked()
        {            
            LiveCtrlGroup.SetChannelNext();
        }
        void OnSelRepeat_OnlyOne(object sender, RoutedEventArgs e)
        {
            FileCtrlGroup.PlayRepeat = PLAY_REPEAT.NONE;
        }
        void OnSelRepeat_One(object sender, RoutedEventArgs e)
        {
            FileCtrlGroup.PlayRepeat = PLAY_REPEAT.ONE;
        }

        void OnSelRepeat_All(object sender, RoutedEventArgs e)
        {
            FileCtrlGroup.PlayRepeat = PLAY_REPEAT.ALL;
        }

        /// <summary>
        /// Toggles the tray option and shows or hides the icon at once.
        /// </summary>
        void OnTryIcon(object sender, RoutedEventArgs e)
        {
            CRegistry.IsTray = !CRegistry.IsTray;
            m_TrayIcon.Visible = CRegistry.IsTray;
        }

        void OnAutoStart(object sender, RoutedEventArgs e)
        {
            CRegistry.IsAutoStart = !CRegistry.IsAutoStart;
        }

        void OnAutoLogin(object sender, RoutedEventArgs e)
        {
            
        }

        void OnShowMusicSliderSetupDlg(object sender, EventArgs e)
        {
            this.ShowSetUpDlg(SetUpDlg.TABITEM.MusicSlider);
            
        }
        void OnShowSetupDlg(object sender, EventArgs e)
        {
            this.ShowSetUpDlg(SetUpDlg.TABITEM.Nomal);
        }

        /// <summary>
        /// Opens the setup dialog modally on the given tab. After it closes, every option is copied
        /// back to CRegistry and applied: music slider (for audio in file mode only), image change
        /// interval, lock size, topmost, tray, auto start, and subtitle display and style. The
        /// dialog result is not checked, so the options are applied after any close.
        /// </summary>
        private void ShowSetUpDlg(SetUpDlg.TABITEM tab)
        {
            SetUpDlg setupDlg = new SetUpDlg();
            this.SetSetUpDlg(setupDlg);
            setupDlg.SelTabItem = tab;
            setupDlg.ShowDialog();

            CRegistry.IsMusicSlider = setupDlg.cbShowMusicSlider.IsChecked;
            if (this.ctrlMediaPlayer.HasVideo == false && m_ListViewState == LISTVIEW_STATE.LS_FILE)
            {
                if (CRegistry.IsMusicSlider == true)
                    this.MusicSlider.Visibility = System.Windows.Visibility.Visible;
                else
                    MusicSlider.Visibility = System.Windows.Visibility.Hidden;
            }
            CRegistry.secImgChange = setupDlg.NumEdit.Number;
            MusicSlider.SetChangeTimer();

            CRegistry.IsLockWindowSize = setupDlg.cbFreezeWinSizeOnClose.IsChecked;
            CRegistry.IsAllwaysOnTop = setupDlg.cbAllwaysOnTop.IsChecked;
            this.Topmost = CRegistry.IsAllwaysOnTop;
            CRegistry.IsTray = setupDlg.cbTryicon.IsChecked;
            m_TrayIcon.Visible = CRegistry.IsTray;
            CRegistry.IsAutoStart = setupDlg.cbAutoStart.IsChecked;
            if (CRegistry.IsShowSami && m_SamiPs.IsActive )
                this.ctrlSamiBlock.Visibility = Visibility.Visible;
            else
                this.ctrlSamiBlock.Visibility = Visibility.Hidden;

            ctrlSamiBlock.rtbText.FontFamily = new FontFamily(CRegistry.SamiFamily);
            ctrlSamiBlock.FontSize_CAP = CRegistry.SamiSize;
            ctrlSamiBlock.FontColor_CAP = (Color)ColorConverter.ConvertFromString(CRegistry.SamiColor);
            this.ctrlSamiBlock.Margin_CAP = CRegistry.SamiMargin;
            ctrlSamiBlock.TextAlign = CRegistry.SamiAlign;
        }
        /// <summary>
        /// Fills the dialog's controls from the current settings before it is shown; the image list
        /// comes from the music slider.
        /// </summary>
        void SetSetUpDlg(SetUpDlg setupDlg)
        {

            setupDlg.Owner = this;
            setupDlg.cbAllwaysOnTop.IsChecked = this.Topmost;
            setupDlg.cbAutoStart.IsChecked = CRegistry.IsAutoStart;
            setupDlg.cbTryicon.IsChecked = CRegistry.IsTray;
            setupDlg.cbAutoLogin.IsChecked = CRegistry.IsAutoLogin;
            setupDlg.cbFreezeWinSizeOnClose.IsChecked = CRegistry.IsLockWindowSize;
            setupDlg.cbShowMusicSlider.IsChecked = CRegistry.IsMusicSlider;
            setupDlg.NumEdit.Number = (int)CRegistry.secImgChange;
            setupDlg.listImg.DisplayMemberPath = "Name";
            setupDlg.ListImgFiles = this.MusicSlider.ImgList;
            
        }
        void OnShowProgInfoDlg(object sender, RoutedEventArgs e)
        {
            ProgInfoDlg pid = new ProgInfoDlg();
            pid.Owner = this;
            pid.ShowDialog();
        }

        /// <summary>
        /// Starts an external process for the home page; any failure is ignored.
        /// </summary>
        void OnGoHomePage(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("iexplore", "www.player-home.example");
            }
            catch
            {}
        }

        /// <summary>
        /// Starts the 500 ms delay; dtOpenChannel_Tick performs the switch.
        /// </summary>
        void OnOpenChannel(object sender, RoutedEventArgs e)
        {
            dtOpenChannel.Start();
        }
        #endregion 컨텍스트메뉴 컨트롤
        #region 컨트롤 바 숨기기         
        /// <summary>
        /// Hides the control bar with a storyboard unless a context menu is open. The cursor timer,
        /// menu closing and the end of the show animation also call it.
        /// </summary>
        void LanneNorMain_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ContextMenu_Ctrl.IsVisible == true || ctrlMediaList.ctrlfileList.ContextMenu_File.IsVisible == true  )
                return;
            Storyboard sb = (Storyboard)this.FindResource("sbMediaCtrlGroup_Hiden");
            this.BeginStoryboard(sb);

        }

        /// <summary>
        /// The Completed handler is attached once. When the show finishes and the mouse has
        /// already left, the bar is hidden again.
        /// </summary>
        void LanneNorMain_MouseEnter(object sender, MouseEventArgs e)
        {
            Storyboard sb = (Storyboard)this.FindResource("sbMediaCtrlGroup_Show");
            sb.Completed -= new EventHandler(sb_Completed);
            sb.Completed += new EventHandler(sb_Completed);
            this.BeginStoryboard(sb);

        }

        /// <summary>
        /// After the show animation ends, hides the bar again if the mouse is no longer over the
        /// window.
        /// </summary>
        void sb_Completed(object sender, EventArgs e)
        {
            if (this.IsMouseOver == false)            
                LanneNorMain_MouseLeave(null, null);            
        }
        #endregion 컨트롤 바 숨기기

        #region 볼륨값 조정
        /// <summary>
        /// OnVolumDecrease and OnVolumIncrease step the volume by 0.1, clamped to 0..1. Through the
        /// bindings, the sliders and CRegistry follow.
        /// </summary>
        private void OnVolumDecrease()
        {
            double volum = ctrlMediaPlayer.Volume;
            volum -= 0.1;
            if (volum < 0)
                volum = 0;
            ctrlMediaPlayer.Volume = volum;
        }

        private void OnVolumIncrease()
        {
            double volum = ctrlMediaPlayer.Volume;
            volum += 0.1;
            if (volum > 1)
                volum = 1;
            ctrlMediaPlayer.Volume = volum;
        }
        #endregion 볼륨값 조정
        #region SAMI 자막 조절
        /// <summary>
        /// The tray subtitle sync items reuse the comma, period and slash key logic: +500 ms, −500
        /// ms or reset.
        /// </summary>
        void OnSAMI05InsSeek(object sender, EventArgs e)
        {
            IncreaseSamiTime(500);
        }

        void OnSAMI05DesSeek(object sender, EventArgs e)
        {
            IncreaseSamiTime(-500);
        }
        void OnSAMIBaseSeek(object sender, EventArgs e)
        {
            InitSamiTime();
        }
        #endregion SAMI 자막 조절
    }
}
