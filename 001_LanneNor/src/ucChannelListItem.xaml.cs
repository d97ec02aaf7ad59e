/*
 * One row of the channel list: SetNextItem fills it from a CChannel or signals that there is
 * nothing to show, and ShowControls shows or hides its buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LanneNor
{
    /// <summary>
    /// 채널 목록 한 줄. 버튼은 마우스 누름을 스스로 처리하므로 줄의 MouseDown(재생)은 버튼 클릭 때 오지 않는다.
    /// </summary>
    public partial class ucChannelListItem : UserControl
    {
        public event EventHandler ContentNone;

        public ucChannelListItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CChannel로 줄을 채운다. null이면 ContentNone을 보낸다.
        /// </summary>
        public void SetNextItem(object channel)
        {
            // Anything that is not a CChannel, including null, raises ContentNone and leaves the
            // row's previous content unchanged.
            CChannel info = channel as CChannel;
            if (null == info)
            {
                if (ContentNone != null)
                    ContentNone(this, EventArgs.Empty);
                return;
            }

            // The Play button carries the channel, while the Info button carries the row itself.
            this.Tag = info;
            btnPlay.Tag = info;
            btnInfo.Tag = this;
            tbTitle.Text = info.Title;
            this.ToolTip = info.Title;
            // d2 pads to two digits: 7 shows as "07", while 123 stays "123".
            tbChNum.Text = string.Format("{0:d2}", info.ChNum);

            // Cleared first so a channel without ImageS does not keep the previous channel's
            // picture.
            imgChItem.Source = null;
            if (null != info.ImageS)
            {
                try
                {
                    BitmapImage myBitmapImage = new BitmapImage();
                    myBitmapImage.BeginInit();
                    // OnLoad reads the whole image into memory.
                    myBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    myBitmapImage.UriSource = info.ImageS;
                    myBitmapImage.EndInit();
                    imgChItem.Source = myBitmapImage;
                }
                catch (Exception)
                {
                    imgChItem.Source = null;
                }
            }
        }

        /// <summary>
        /// Collapsed, not Hidden, so the buttons take no space when hidden.
        /// </summary>
        public void ShowControls(bool bShow)
        {
            Visibility v = bShow ? Visibility.Visible : Visibility.Collapsed;
            btnPlay.Visibility = v;
            btnInfo.Visibility = v;
        }
    }
}
