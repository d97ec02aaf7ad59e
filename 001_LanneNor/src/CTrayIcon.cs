/*
 * Wraps a Windows Forms tray icon and its right-click menu for a WPF window, turning each menu
 * click into a call on a public delegate field. The constructor builds the menu first, then the
 * tray icon that uses it, then a hidden zero-size control that ShowContextMenu needs as the anchor
 * for showing the same menu at a given point. Every menu handler checks its delegate, invokes it
 * with null sender and arguments, and then moves focus back to the WPF window given through Owner.
 * The getters expose the live menu items, so outside code can change their state, and
 * ContextMenuOpening is raised before the menu appears.
 */
#region " using "

using System;

#endregion

namespace LanneNor
{
    /// <summary>
    /// Each instance creates its own tray icon, menu and hidden control, and the icon stays hidden
    /// until Visible is set to true.
    /// </summary>
    internal class CTrayIcon
    {
        /// <summary>
        ///     윈도우의 오너를 설정합니다.
        /// </summary>
        public System.Windows.Window Owner
        {
            // Owner is write-only. The stored window is read only by OwnerForcus, and null (the
            // default) means menu clicks leave focus alone.
            set { m_Owner = value; }
        }
        private System.Windows.Window m_Owner = null;

        /// <summary>
        /// Created once in InitNotifyIcon and never replaced. Visible, SetContextMenu and the
        /// double-click forwarding all act on this object.
        /// </summary>
        private System.Windows.Forms.NotifyIcon m_NotifyIcon = null;
        /// <summary>
        /// The menu built by InitContextMenu. It is the tray icon's menu at start, and it is also
        /// the menu ShowContextMenu displays, even after SetContextMenu gives the icon a different
        /// one.
        /// </summary>
        private System.Windows.Forms.ContextMenu m_ContextMenu = null;

        /// <summary>
        ///     트레이 아이콘 더블클릭 신호에 대한 핸들러.
        /// </summary>
        public System.Windows.Forms.MouseEventHandler MouseDoubleClick;

        /// <summary>
        /// Returns the menu built here, not whatever SetContextMenu may have attached to the tray
        /// icon since.
        /// </summary>
        public System.Windows.Forms.ContextMenu ContextMenu
        {
            get { return m_ContextMenu; }
        }

        /// <summary>
        ///     컨텍스트 메뉴 신호에 대한 핸들러.
        /// </summary>
        public System.Windows.RoutedEventHandler ContextMenuOpening;

        #region " context menu "
        /// <summary>
        ///     메뉴 항목에 대한 신호 핸들러.
        /// </summary>
        public System.Windows.RoutedEventHandler cmWinState_Nomal;

        /// <summary>
        /// The open-file delegate fires from the menu only, since the open-file item has no public
        /// getter.
        /// </summary>
        public System.Windows.RoutedEventHandler cmOpenFile;
        public System.Windows.RoutedEventHandler cmOpenSAMI;
        public System.Windows.RoutedEventHandler cmOpenURL;
        public System.Windows.RoutedEventHandler cmOpenChannel;
        public System.Windows.RoutedEventHandler cmPlay;
        public System.Windows.RoutedEventHandler cmStop;
        public System.Windows.RoutedEventHandler cmPause;
        public System.Windows.RoutedEventHandler cmBefore;
        public System.Windows.RoutedEventHandler cmNext;

        /// <summary>
        /// The repeat group has a delegate for the parent item and one per mode, so a subscriber
        /// needs three separate handlers to learn which mode was picked.
        /// </summary>
        public System.Windows.RoutedEventHandler cmRepeat;
        public System.Windows.RoutedEventHandler cmNoRepeat;
        public System.Windows.RoutedEventHandler cmOneRepeat;
        public System.Windows.RoutedEventHandler cmAllRepeat;

        /// <summary>
        /// The screen group likewise splits into one delegate per mode and one per scale factor
        /// instead of a single delegate carrying a value.
        /// </summary>
        public System.Windows.RoutedEventHandler cmScreen;
        public System.Windows.RoutedEventHandler cmScreenBase;
        public System.Windows.RoutedEventHandler cmScreenFull;
        public System.Windows.RoutedEventHandler cmScreenSmall;
        public System.Windows.RoutedEventHandler cmScreenMedia;
        public System.Windows.RoutedEventHandler cmScreenSize;
        public System.Windows.RoutedEventHandler cmScreen_5x;
        public System.Windows.RoutedEventHandler cmScreen1_5x;
        public System.Windows.RoutedEventHandler cmScreen2x;

        public System.Windows.RoutedEventHandler cmSamiSeek;
        /// <summary>
        /// Hooked to the earlier, later and reset items of the subtitle sync submenu. This class
        /// stores no offset, so the subscriber must keep the current value.
        /// </summary>
        public System.Windows.RoutedEventHandler cmSamiSeek05Ins;
        public System.Windows.RoutedEventHandler cmSamiSeek05Des;
        public System.Windows.RoutedEventHandler cmSamiSeekBase;

        /// <summary>
        /// Mute, always-on-top, tray icon, auto start and auto login are toggle-like items. Each
        /// click fires the same delegate, and the subscriber decides between on and off.
        /// </summary>
        public System.Windows.RoutedEventHandler cmMute;

        public System.Windows.RoutedEventHandler cmOpenList;
        public System.Windows.RoutedEventHandler cmAllwaysOnTop;
        public System.Windows.RoutedEventHandler cmTryicon;
        public System.Windows.RoutedEventHandler cmAutoStart;
        public System.Windows.RoutedEventHandler cmAutoLogin;
        public System.Windows.RoutedEventHandler cmSetup;
        public System.Windows.RoutedEventHandler cmInfoDlg;
        public System.Windows.RoutedEventHandler cmLinkHome;
        public System.Windows.RoutedEventHandler cmClose;
        #endregion

        #region " ContextMenu "
        /// <summary>
        /// Each item is created in InitContextMenu. These fields stay null until then, but the
        /// constructor calls InitContextMenu first, so they are set before any getter can be
        /// reached.
        /// </summary>
        private System.Windows.Forms.MenuItem miWinState_Nomal = null;
        private System.Windows.Forms.MenuItem miOpenFile = null;
        private System.Windows.Forms.MenuItem miOpenURL = null;
        private System.Windows.Forms.MenuItem miOpenSami = null;
        private System.Windows.Forms.MenuItem miOpenChannel = null;
        private System.Windows.Forms.MenuItem miPlay = null;
        private System.Windows.Forms.MenuItem miStop = null;
        private System.Windows.Forms.MenuItem miPause = null;
        private System.Windows.Forms.MenuItem miBefore = null;
        private System.Windows.Forms.MenuItem miNext = null;
        private System.Windows.Forms.MenuItem miRepeat = null;
        private System.Windows.Forms.MenuItem miNoRepeat = null;
        private System.Windows.Forms.MenuItem miOneRepeat = null;
        private System.Windows.Forms.MenuItem miAllRepeat = null;
        private System.Windows.Forms.MenuItem miScreen = null;
        private System.Windows.Forms.MenuItem miScreenBase = null;
        private System.Windows.Forms.MenuItem miScreenFull = null;
        private System.Windows.Forms.MenuItem miScreenSmall = null;
        private System.Windows.Forms.MenuItem miScreenMedia = null;
        private System.Windows.Forms.MenuItem miScreenSize = null;
        private System.Windows.Forms.MenuItem miScreen_5x = null;
        private System.Windows.Forms.MenuItem miScreen1_5x = null;
        private System.Windows.Forms.MenuItem miScreen2x = null;

        /// <summary>
        /// The sync parent is created with a label only and no click handler, so it serves just to
        /// open its submenu.
        /// </summary>
        private System.Windows.Forms.MenuItem miSamiSeek = null;
        private System.Windows.Forms.MenuItem miSamiSeek05Ins = null;
        private System.Windows.Forms.MenuItem miSamiSeek05Des = null;
        private System.Windows.Forms.MenuItem miSamiSeekBase = null;

        private System.Windows.Forms.MenuItem miMute = null;
        private System.Windows.Forms.MenuItem miOpenList = null;
        private System.Windows.Forms.MenuItem miAllwaysOnTop = null;
        private System.Windows.Forms.MenuItem miTryicon = null;
        private System.Windows.Forms.MenuItem miAutoStart = null;
        private System.Windows.Forms.MenuItem miAutoLogin = null;
        private System.Windows.Forms.MenuItem miSetup = null;
        private System.Windows.Forms.MenuItem miInfoDlg = null;
        private System.Windows.Forms.MenuItem miLinkHome = null;
        private System.Windows.Forms.MenuItem miClose = null;

        /// <summary>
        /// A zero-size Windows Forms control whose handle is created in the constructor.
        /// ContextMenu.Show requires a control, and the point passed to ShowContextMenu is taken
        /// relative to this control.
        /// </summary>
        private System.Windows.Forms.Control ctrl = null;
        #endregion

        #region " public - menu items "
        /// <summary>
        /// The getters return the live MenuItem objects, so setting Checked, Enabled or Text on
        /// them changes the tray menu directly. Some items have no getter: open file, URL, the
        /// repeat and screen parents, the scale factors, the sync steps, setup, info, home page and
        /// exit.
        /// </summary>
        public System.Windows.Forms.MenuItem WinState_Nomal
        {
            get { return miWinState_Nomal; }
        }

        public System.Windows.Forms.MenuItem OpenSami
        {
            get { return miOpenSami; }
        }

        public System.Windows.Forms.MenuItem OpenChannel
        {
            get { return miOpenChannel; }
        }

        public System.Windows.Forms.MenuItem Play
        {
            get { return miPlay; }
        }

        public System.Windows.Forms.MenuItem Stop
        {
            get { return miStop; }
        }

        public System.Windows.Forms.MenuItem Pause
        {
            get { return miPause; }
        }

        public System.Windows.Forms.MenuItem Before
        {
            get { return miBefore; }
        }

        public System.Windows.Forms.MenuItem Next
        {
            get { return miNext; }
        }

        public System.Windows.Forms.MenuItem NoRepeat
        {
            get { return miNoRepeat; }
        }

        public System.Windows.Forms.MenuItem OneRepeat
        {
            get { return miOneRepeat; }
        }

        public System.Windows.Forms.MenuItem AllRepeat
        {
            get { return miAllRepeat; }
        }

        public System.Windows.Forms.MenuItem ScreenBase
        {
            get { return miScreenBase; }
        }

        public System.Windows.Forms.MenuItem ScreenFull
        {
            get { return miScreenFull; }
        }

        public System.Windows.Forms.MenuItem ScreenSmall
        {
            get { return miScreenSmall; }
        }

        public System.Windows.Forms.MenuItem ScreenMedia
        {
            get { return miScreenMedia; }
        }

        public System.Windows.Forms.MenuItem ScreenSize
        {
            get { return miScreenSize; }
        }

        public System.Windows.Forms.MenuItem SamiSeek
        {
            get { return miSamiSeek; }
        }

        public System.Windows.Forms.MenuItem Mute
        {
            get { return miMute; }
        }

        public System.Windows.Forms.MenuItem OpenList
        {
            get { return miOpenList; }
        }

        public System.Windows.Forms.MenuItem AllwaysOnTop
        {
            get { return miAllwaysOnTop; }
        }

        public System.Windows.Forms.MenuItem Tryicon
        {
            get { return miTryicon; }
        }

        public System.Windows.Forms.MenuItem AutoStart
        {
            get { return miAutoStart; }
        }

        public System.Windows.Forms.MenuItem AutoLogin
        {
            get { return miAutoLogin; }
        }
        #endregion

        #region " public - constructor "
        /// <summary>
        ///     컨텍스트 메뉴와 트레이 아이콘으로 클래스를 초기화한다.
        /// </summary>
        public CTrayIcon()
        {
            // InitContextMenu must run before InitNotifyIcon, because the latter assigns
            // m_ContextMenu to the tray icon. With the order swapped, that field would still be
            // null and the icon would get no right-click menu.
            InitContextMenu();
            InitNotifyIcon();

            // CreateControl forces the window handle to exist now, so ShowContextMenu can use ctrl
            // right away. Width and height are then set to zero so the control has no area on
            // screen.
            ctrl = new System.Windows.Forms.Control();
            ctrl.CreateControl();
            ctrl.Width = 0;
            ctrl.Height = 0;
        }
        #endregion

        #region " private - context menu "
        /// <summary>
        ///     사용자가 컨텍스트 메뉴 항목을 클릭할 때의 핸들러를 초기화한다.
        /// </summary>
        private void InitContextMenu()
        {
            #region " m_contextmenu - UI "
            // Popup fires each time the menu is about to show, whether it is opened from the tray
            // icon or through ShowContextMenu, and it is forwarded as ContextMenuOpening.
            m_ContextMenu = new System.Windows.Forms.ContextMenu();
            m_ContextMenu.Popup += new EventHandler(m_ContextMenu_Popup);
            // The & in each label marks the next letter as the keyboard access key. Text in
            // parentheses is display only, and no Shortcut is set, so keys such as Space or F12
            // are not bound by this class.
            miWinState_Nomal = new System.Windows.Forms.MenuItem("윈도우 복원(&E)", new EventHandler(OnWinState_Nomal));
            miOpenFile = new System.Windows.Forms.MenuItem("재생파일 불러오기(&O, Alt+O)", new EventHandler(OnOpenFile));
            miOpenSami = new System.Windows.Forms.MenuItem("자막 열기(&E, Alt+E)", new EventHandler(OnOpenSami));
            miOpenURL = new System.Windows.Forms.MenuItem("주소 열기(&U, Alt+U)", new EventHandler(OnOpenURL));
            miOpenChannel = new System.Windows.Forms.MenuItem("방송 보기(&C, Alt+C)", new EventHandler(OnOpenChannel));
            miPlay = new System.Windows.Forms.MenuItem("재생(&P, Space)", new EventHandler(OnPlay));
            miStop = new System.Windows.Forms.MenuItem("정지(&S, S)", new EventHandler(OnStop));
            miPause = new System.Windows.Forms.MenuItem("일시정지(&A, Space)", new EventHandler(OnPause));
            miBefore = new System.Windows.Forms.MenuItem("이전항목재생(&B, PageUp)", new EventHandler(OnBefore));
            miNext = new System.Windows.Forms.MenuItem("다음항목재생(&N, PageDown)", new EventHandler(OnNext));

            miRepeat = new System.Windows.Forms.MenuItem("반복재생 설정(&R)", new EventHandler(OnRepeat));
            miNoRepeat = new System.Windows.Forms.MenuItem("반복없음", new EventHandler(OnNoRepeat));
            miOneRepeat = new System.Windows.Forms.MenuItem("항목반복", new EventHandler(OnOneRepeat));
            miAllRepeat = new System.Windows.Forms.MenuItem("전체반복", new EventHandler(OnAllRepeat));

            miScreen = new System.Windows.Forms.MenuItem("화면크기 설정(&W)", new EventHandler(OnScreen));
            miScreenBase = new System.Windows.Forms.MenuItem("기본화면 (Alt+1)", new EventHandler(OnScreenBase));
            miScreenFull = new System.Windows.Forms.MenuItem("전체화면 (Enter)", new EventHandler(OnScreenFull));
            miScreenSmall = new System.Windows.Forms.MenuItem("최소화면 (Alt+3)", new EventHandler(OnScreenSmall));
            miScreenMedia = new System.Windows.Forms.MenuItem("원본화면 (Alt+2)", new EventHandler(OnScreenMedia));
            miScreenSize = new System.Windows.Forms.MenuItem("배율조절", new EventHandler(OnScreenSize));
            miScreen_5x = new System.Windows.Forms.MenuItem("0.5x", new EventHandler(OnScreen_5x));
            miScreen1_5x = new System.Windows.Forms.MenuItem("1.5x", new EventHandler(OnScreen1_5x));
            miScreen2x = new System.Windows.Forms.MenuItem("2x", new EventHandler(OnScreen2x));

            // Built without an EventHandler, unlike every other item here.
            miSamiSeek = new System.Windows.Forms.MenuItem("자막싱크설정");
            miSamiSeek05Ins = new System.Windows.Forms.MenuItem("0.5초빠르게 (>)", new EventHandler(OnSamiSeek05Ins));
            miSamiSeek05Des = new System.Windows.Forms.MenuItem("0.5초느리게 (<)", new EventHandler(OnSamiSeek05Des));
            miSamiSeekBase = new System.Windows.Forms.MenuItem("기본싱크 (/)", new EventHandler(OnSamiSeekBase));

            miMute = new System.Windows.Forms.MenuItem("음소거(&M, M)", new EventHandler(OnMute));

            miOpenList = new System.Windows.Forms.MenuItem("리스트열기(&L, Q)", new EventHandler(OnOpenList));
            miAllwaysOnTop = new System.Windows.Forms.MenuItem("항상 위에 보이기(&T, Alt+T)", new EventHandler(OnAllwaysOnTop));
            miTryicon = new System.Windows.Forms.MenuItem("트레이아이콘(&I)", new EventHandler(OnTryicon));
            miAutoStart = new System.Windows.Forms.MenuItem("자동실행(&K)", new EventHandler(OnAutoStart));
            miAutoLogin = new System.Windows.Forms.MenuItem("자동로그인(&G)", new EventHandler(OnAutoLogin));
            miSetup = new System.Windows.Forms.MenuItem("환경설정(&Q, F12)", new EventHandler(OnSetup));
            miInfoDlg = new System.Windows.Forms.MenuItem("몬스터TV 정보(&I, F1)", new EventHandler(OnInfoDlg));
            miLinkHome = new System.Windows.Forms.MenuItem("몬스터TV 홈페이지(&H)", new EventHandler(OnLinkHome));
            miClose = new System.Windows.Forms.MenuItem("종료(&X, Alt+F4)", new EventHandler(OnExit));

            // Items appear in the order added, not the order created; for example, URL comes
            // before subtitles. Each "-" adds a separator, giving these groups: restore; open
            // actions; playback; submenus with mute and list; window options; setup, info and home
            // page; exit.
            m_ContextMenu.MenuItems.Add(miWinState_Nomal);
            m_ContextMenu.MenuItems.Add("-");
            m_ContextMenu.MenuItems.Add(miOpenFile);
            m_ContextMenu.MenuItems.Add(miOpenURL);
            m_ContextMenu.MenuItems.Add(miOpenSami);
            m_ContextMenu.MenuItems.Add(miOpenChannel);
            m_ContextMenu.MenuItems.Add("-");
            m_ContextMenu.MenuItems.Add(miPlay);
            m_ContextMenu.MenuItems.Add(miStop);
            m_ContextMenu.MenuItems.Add(miPause);
            m_ContextMenu.MenuItems.Add(miBefore);
            m_ContextMenu.MenuItems.Add(miNext);
            m_ContextMenu.MenuItems.Add("-");

            // Adding items to another MenuItem's MenuItems turns that parent into a submenu entry.
            // The three repeat choices are no repeat, repeat one item and repeat all.
            m_ContextMenu.MenuItems.Add(miRepeat);
            miRepeat.MenuItems.Add(miNoRepeat);
            miRepeat.MenuItems.Add(miOneRepeat);
            miRepeat.MenuItems.Add(miAllRepeat);

            // The screen submenu holds the base, full and small modes, then a separator, the
            // media-size mode and a nested scale submenu.
            m_ContextMenu.MenuItems.Add(miScreen);
            miScreen.MenuItems.Add(miScreenBase);
            miScreen.MenuItems.Add(miScreenFull);
            miScreen.MenuItems.Add(miScreenSmall);
            miScreen.MenuItems.Add("-");
            miScreen.MenuItems.Add(miScreenMedia);

            // miScreenSize sits inside miScreen, which puts the 0.5x, 1.5x and 2x items on a third
            // menu level.
            miScreen.MenuItems.Add(miScreenSize);
            miScreenSize.MenuItems.Add(miScreen_5x);
            miScreenSize.MenuItems.Add(miScreen1_5x);
            miScreenSize.MenuItems.Add(miScreen2x);

            m_ContextMenu.MenuItems.Add(miSamiSeek);
            miSamiSeek.MenuItems.Add(miSamiSeek05Ins);
            miSamiSeek.MenuItems.Add(miSamiSeek05Des);
            miSamiSeek.MenuItems.Add(miSamiSeekBase);

            m_ContextMenu.MenuItems.Add(miMute);

            m_ContextMenu.MenuItems.Add(miOpenList);
            m_ContextMenu.MenuItems.Add("-");

            m_ContextMenu.MenuItems.Add(miAllwaysOnTop);
            
            m_ContextMenu.MenuItems.Add(miTryicon);
            m_ContextMenu.MenuItems.Add(miAutoStart);
            m_ContextMenu.MenuItems.Add(miAutoLogin);
            m_ContextMenu.MenuItems.Add("-");
            m_ContextMenu.MenuItems.Add(miSetup);
            m_ContextMenu.MenuItems.Add(miInfoDlg);
            m_ContextMenu.MenuItems.Add(miLinkHome);
            m_ContextMenu.MenuItems.Add("-");
            m_ContextMenu.MenuItems.Add(miClose);
            #endregion
        }

        /// <summary>
        ///     Popup
        /// </summary>
        private void m_ContextMenu_Popup(object sender, EventArgs e)
        {
            // Returns early when nobody has subscribed. Otherwise the subscriber runs
            // synchronously before the menu shows, so item changes it makes appear in this same
            // opening.
            if (ContextMenuOpening == null) return;
            ContextMenuOpening(null, null);
        }

        /// <summary>
        ///     창 복원 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnWinState_Nomal(object sender, EventArgs e)
        {
            // Every handler below follows this pattern. With no subscriber it returns before
            // OwnerForcus, so focus moves only when a delegate actually ran. The Windows Forms
            // sender and EventArgs are dropped and null is passed on.
            if (cmWinState_Nomal == null) return;
            cmWinState_Nomal(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     파일 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnOpenFile(object sender, EventArgs e)
        {
            if (cmOpenFile == null) return;
            cmOpenFile(null, null);
            // OwnerForcus runs only after the delegate returns, so if a delegate opens a modal
            // dialog, refocusing waits until that dialog closes.
            OwnerForcus();
        }

        /// <summary>
        ///     자막 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnOpenSami(object sender, EventArgs e)
        {
            // The subtitle item fires cmOpenSAMI, so subscribers must assign that field. Its
            // capitalisation differs from this handler and from miOpenSami.
            if (cmOpenSAMI == null) return;
            cmOpenSAMI(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     URL 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnOpenURL(object sender, EventArgs e)
        {
            if (cmOpenURL == null) return;
            cmOpenURL(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     자막 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnOpenSAMI(object sender, EventArgs e)
        {
            if (cmOpenSAMI == null) return;
            cmOpenSAMI(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     방송 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnOpenChannel(object sender, EventArgs e)
        {
            // A null cmOpenChannel makes the broadcast item a silent no-op.
            if (cmOpenChannel == null) return;
            cmOpenChannel(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     재생 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnPlay(object sender, EventArgs e)
        {
            if (cmPlay == null) return;
            cmPlay(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     정지 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnStop(object sender, EventArgs e)
        {
            if (cmStop == null) return;
            cmStop(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     일시정지 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnPause(object sender, EventArgs e)
        {
            if (cmPause == null) return;
            cmPause(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     이전 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnBefore(object sender, EventArgs e)
        {
            if (cmBefore == null) return;
            cmBefore(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     이후 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnNext(object sender, EventArgs e)
        {
            if (cmNext == null) return;
            cmNext(null, null);
            OwnerForcus();
        }

        private void OnRepeat(object sender, EventArgs e)
        {
            // Wired to the repeat parent item itself. The actual mode choices come from the three
            // child handlers that follow.
            if (cmRepeat == null) return;
            cmRepeat(null, null);
            OwnerForcus();
        }

        private void OnNoRepeat(object sender, EventArgs e)
        {
            // None of the repeat handlers tick or untick menu items. Any check mark has to be set
            // by the subscriber through the NoRepeat, OneRepeat or AllRepeat getters.
            if (cmNoRepeat == null) return;
            cmNoRepeat(null, null);
            OwnerForcus();
        }

        private void OnOneRepeat(object sender, EventArgs e)
        {
            if (cmOneRepeat == null) return;
            cmOneRepeat(null, null);
            OwnerForcus();
        }

        private void OnAllRepeat(object sender, EventArgs e)
        {
            if (cmAllRepeat == null) return;
            cmAllRepeat(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     화면크기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnScreen(object sender, EventArgs e)
        {
            if (cmScreen == null) return;
            cmScreen(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     기본화면 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnScreenBase(object sender, EventArgs e)
        {
            // The screen mode handlers only forward the click. The check state of ScreenBase,
            // ScreenFull, ScreenSmall or ScreenMedia is left to the subscriber.
            if (cmScreenBase == null) return;
            cmScreenBase(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     전체화면 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnScreenFull(object sender, EventArgs e)
        {
            if (cmScreenFull == null) return;
            cmScreenFull(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     최소화면 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnScreenSmall(object sender, EventArgs e)
        {
            if (cmScreenSmall == null) return;
            cmScreenSmall(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     원래화면(미디어크기) 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnScreenMedia(object sender, EventArgs e)
        {
            if (cmScreenMedia == null) return;
            cmScreenMedia(null, null);
            OwnerForcus();
        }

        private void OnScreenSize(object sender, EventArgs e)
        {
            if (cmScreenSize == null) return;
            cmScreenSize(null, null);
            OwnerForcus();
        }

        private void OnScreen_5x(object sender, EventArgs e)
        {
            // The scale items have no getters, so the only way to tell whether 0.5x, 1.5x or 2x
            // was chosen is which of the three delegates fired.
            if (cmScreen_5x == null) return;
            cmScreen_5x(null, null);
            OwnerForcus();
        }

        private void OnScreen1_5x(object sender, EventArgs e)
        {
            if (cmScreen1_5x == null) return;
            cmScreen1_5x(null, null);
            OwnerForcus();
        }

        private void OnScreen2x(object sender, EventArgs e)
        {
            if (cmScreen2x == null) return;
            cmScreen2x(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     0.5초 빠르게 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnSamiSeek05Ins(object sender, EventArgs e)
        {
            // The sync handlers report only which item was clicked. Any offset arithmetic happens
            // in the subscriber.
            if (cmSamiSeek05Ins == null) return;
            cmSamiSeek05Ins(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     0.5초 느리게 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnSamiSeek05Des(object sender, EventArgs e)
        {
            if (cmSamiSeek05Des == null) return;
            cmSamiSeek05Des(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     기본 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnSamiSeekBase(object sender, EventArgs e)
        {
            if (cmSamiSeekBase == null) return;
            cmSamiSeekBase(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     음소거 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnMute(object sender, EventArgs e)
        {
            // Mute has a getter, so the subscriber can show the mute state as a check mark.
            // Nothing in this handler toggles it.
            if (cmMute == null) return;
            cmMute(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     리스트 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnOpenList(object sender, EventArgs e)
        {
            if (cmOpenList == null) return;
            cmOpenList(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     항상 위에 보이기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnAllwaysOnTop(object sender, EventArgs e)
        {
            if (cmAllwaysOnTop == null) return;
            cmAllwaysOnTop(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     트레이아이콘 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnTryicon(object sender, EventArgs e)
        {
            // This item only reports the click. Showing or hiding the tray icon itself goes
            // through the Visible property, not through this handler.
            if (cmTryicon == null) return;
            cmTryicon(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     자동실행 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnAutoStart(object sender, EventArgs e)
        {
            if (cmAutoStart == null) return;
            cmAutoStart(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     자동로그인 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnAutoLogin(object sender, EventArgs e)
        {
            if (cmAutoLogin == null) return;
            cmAutoLogin(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     환경설정 열기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnSetup(object sender, EventArgs e)
        {
            if (cmSetup == null) return;
            cmSetup(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     몬스터TV 정보보기 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnInfoDlg(object sender, EventArgs e)
        {
            if (cmInfoDlg == null) return;
            cmInfoDlg(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     몬스터TV 홈페이지 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnLinkHome(object sender, EventArgs e)
        {
            if (cmLinkHome == null) return;
            cmLinkHome(null, null);
            OwnerForcus();
        }

        /// <summary>
        ///     종료 메뉴 항목이 클릭되면 신호를 발생한다.
        /// </summary>
        private void OnExit(object sender, EventArgs e)
        {
            // The exit item only invokes cmClose. This class neither hides the tray icon nor ends
            // the application on its own.
            if (cmClose == null) return;
            cmClose(null, null);
            OwnerForcus();
        }
        #endregion

        /// <summary>
        ///     트레이 아이콘을 초기화하고 컨텍스트 메뉴를 연결
        /// </summary>
        private void InitNotifyIcon()
        {
            m_NotifyIcon = new System.Windows.Forms.NotifyIcon();
            // The icon file is read from disk once, in the folder given by CRegistry.ProgPath. The
            // System.Drawing.Icon constructor throws if the file is missing or unreadable, and
            // that exception leaves the CTrayIcon constructor.
            m_NotifyIcon.Icon = new System.Drawing.Icon(CRegistry.ProgPath + @"\Application.ico");
            // Right-clicking the tray icon opens this menu with no extra code.
            m_NotifyIcon.ContextMenu = m_ContextMenu;
            m_NotifyIcon.Text = "LanneNor";
            // The icon starts hidden; nothing appears in the notification area until Visible is
            // set to true.
            m_NotifyIcon.Visible = false;

            // Only double clicks are forwarded. A single left click does nothing, and right clicks
            // open the menu through the ContextMenu property.
            m_NotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(m_NotifyIcon_MouseDoubleClick);
        }

        /// <summary>
        ///     컨텍스트 메뉴를 연결
        /// </summary>
        public void SetContextMenu(System.Windows.Forms.ContextMenu contextmenu)
        {
            // Replaces only the tray icon's menu. m_ContextMenu, the ContextMenu getter, the item
            // getters and ShowContextMenu keep working on the menu built here. Passing null leaves
            // the icon with no right-click menu.
            m_NotifyIcon.ContextMenu = contextmenu;
        }

        /// <summary>
        ///     팝업 메뉴를 보여줌.
        /// </summary>
        public void ShowContextMenu(int x, int y)
        {
            // x and y are relative to ctrl, not the screen. The menu shown is always
            // m_ContextMenu, and its Popup still raises ContextMenuOpening first.
            m_ContextMenu.Show(ctrl, new System.Drawing.Point(x,y));
        }

        /// <summary>
        ///     더블클릭이면 신호발생.
        /// </summary>
        private void m_NotifyIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Passes on the original sender, which is the NotifyIcon, and the mouse data, unlike
            // the menu handlers, which pass null.
            if (MouseDoubleClick == null) return;
            MouseDoubleClick(sender, e);
        }

        /// <summary>
        ///     트레이아이콘 보이기.
        /// </summary>
        public bool Visible
        {
            // No copy of the flag is kept, so the value always matches the NotifyIcon.
            get { return m_NotifyIcon.Visible; }
            set { m_NotifyIcon.Visible = value; }
        }

        /// <summary>
        ///     오너 윈도우가 있으면 포커스를 설정.
        /// </summary>
        private void OwnerForcus()
        {
            // Focus is the WPF Window method and tries to give the owner keyboard focus. When no
            // Owner was set, nothing happens.
            if (m_Owner != null) m_Owner.Focus();
        }
    }
}
