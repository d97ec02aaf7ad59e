/*
 * Edits the program's settings in a window whose constructor fills the check box captions, loads
 * the subtitle values from CRegistry and then wires the events. The OK button only closes the
 * window. Saving happens in the Closing handler, so every way of closing writes the subtitle tab
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LanneNor
{
    /// <summary>
    /// 환경설정 창. 일반, 뮤직 슬라이더 탭의 값은 LanneNorMain 이 채우고 닫힌 뒤 읽어 간다.
    /// 자막 탭은 열 때 CRegistry 에서 읽고 닫을 때 CRegistry 에 저장한다.
    /// </summary>
    public partial class SetUpDlg : Window
    {
        public enum TABITEM
        {
            Nomal,
            MusicSlider,
            Sami
        }

        private List<ImgFile> m_ListImgFiles = null;

        public SetUpDlg()
        {
            InitializeComponent();
            InitCheckBox();
            // Runs after InitializeComponent because it writes into the named controls.
            LoadSami();
            InitEvent();
        }

        private void InitCheckBox()
        {
            cbAllwaysOnTop.tbTitle.Text = "항상 위";
            cbAutoStart.tbTitle.Text = "윈도우 시작시 자동 실행";
            cbTryicon.tbTitle.Text = "트레이 아이콘";
            cbAutoLogin.tbTitle.Text = "자동 로그인";
            cbFreezeWinSizeOnClose.tbTitle.Text = "종료시 창 크기 고정";
            cbShowMusicSlider.tbTitle.Text = "뮤직 슬라이더 보기";
            cbShowSami.tbTitle.Text = "자막 보기";
        }

        private void InitEvent()
        {
            btnOK.Click += new RoutedEventHandler(btnOK_Click);
            this.Closing += new CancelEventHandler(SetUpDlg_Closing);
        }

        /// <summary>
        /// 글꼴과 색은 목록에 없는 값(예: "맑은 고딕")도 그대로 보이고 그대로 저장된다.
        /// </summary>
        private void LoadSami()
        {
            cbShowSami.IsChecked = CRegistry.IsShowSami;
            // The drop-down lists font names sorted by Source, so fonts appear in alphabetical
            // order.
            cbSamiFamily.ItemsSource = Fonts.SystemFontFamilies.Select(f => f.Source).OrderBy(s => s);
            cbSamiFamily.Text = CRegistry.SamiFamily;
            neSamiSize.Number = CRegistry.SamiSize;
            cbSamiColor.Text = CRegistry.SamiColor;
            // The align list must keep the TEXT_ALIGN order (Left 0, Center 1, Right 2), because
            // the index is cast both ways.
            cbSamiAlign.SelectedIndex = (int)CRegistry.SamiAlign;
            // 여백은 네 방향 같은 값으로 다룬다.
            neSamiMargin.Number = (int)CRegistry.SamiMargin.Bottom;
        }

        void SetUpDlg_Closing(object sender, CancelEventArgs e)
        {
            CRegistry.IsShowSami = cbShowSami.IsChecked;
            CRegistry.SamiFamily = cbSamiFamily.Text;
            CRegistry.SamiSize = neSamiSize.Number;
            CRegistry.SamiColor = cbSamiColor.Text;
            CRegistry.SamiAlign = (ucRichTextBlock.TEXT_ALIGN)cbSamiAlign.SelectedIndex;
            // One number sets all four sides, so 10 becomes Thickness(10,10,10,10), and LoadSami
            // reads only Bottom back.
            CRegistry.SamiMargin = new Thickness(neSamiMargin.Number);
        }

        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public TABITEM SelTabItem
        {
            // The tab order must match TABITEM: Nomal is 0, MusicSlider is 1 and Sami is 2.
            get { return (TABITEM)tcSetup.SelectedIndex; }
            set { tcSetup.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// 뮤직 슬라이더가 보여주는 그림 파일 목록.
        /// </summary>
        public List<ImgFile> ListImgFiles
        {
            get { return m_ListImgFiles; }
            set
            {
                m_ListImgFiles = value;
                // A plain List sends no change notices, so later edits to it show only after this
                // property is set again.
                listImg.ItemsSource = m_ListImgFiles;
            }
        }
    }
}
