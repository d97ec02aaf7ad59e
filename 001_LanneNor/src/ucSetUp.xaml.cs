/*
 * Hides the settings popup when any of its three buttons is clicked, then raises the matching
 * public handler so the host opens that settings window. The click handlers are wired once in the
 * constructor, after InitializeComponent has created the buttons, and every click goes through
 * HideAndNotify.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanneNor
{
    /// <summary>
    /// 설정 팝업. 버튼을 누르면 팝업을 숨기고 해당 설정창을 열도록 알린다.
    /// </summary>
    public partial class ucSetUp : UserControl
    {
        #region Event 선언
        /// <summary>
        /// These are public delegate fields, not events, so a host may assign or add to them; a
        /// field left null means nobody is told.
        /// </summary>
        public EventHandler OnShowSetup;
        public EventHandler OnShowMusicSliderSetup;
        public EventHandler OnShowSamiSetup;
        #endregion

        public ucSetUp()
        {
            InitializeComponent();
            // Sets the label text inside the always-on-top checkbox control.
            cbAllwaysOnTop.tbTitle.Text = "항상 위";
            InitEvent();
        }

        private void InitEvent()
        {
            btnSetup.Click += new RoutedEventHandler(btnSetup_Click);
            btnMusicSliderSetup.Click += new RoutedEventHandler(btnMusicSliderSetup_Click);
            btnSamiSetup.Click += new RoutedEventHandler(btnSamiSetup_Click);
        }

        void btnSetup_Click(object sender, RoutedEventArgs e)
        {
            HideAndNotify(OnShowSetup);
        }

        void btnMusicSliderSetup_Click(object sender, RoutedEventArgs e)
        {
            HideAndNotify(OnShowMusicSliderSetup);
        }

        void btnSamiSetup_Click(object sender, RoutedEventArgs e)
        {
            HideAndNotify(OnShowSamiSetup);
        }

        /// <summary>
        /// 설정창은 모달이므로 팝업을 먼저 숨긴 뒤 알린다.
        /// </summary>
        private void HideAndNotify(EventHandler handler)
        {
            // Hidden keeps the popup's layout space, unlike Collapsed.
            this.Visibility = Visibility.Hidden;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
