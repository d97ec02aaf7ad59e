using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace LanneNor
{
    /// <summary>
    /// 채널 탭 머리. 평소에는 ImgBack(위)과 ImgCur(아래)가 같은 그림을 가진다.
    /// 바꿀 때는 새 그림을 ImgBack에 넣어 ImgCur(이전 그림) 위로 밀어 넣고, 끝나면 ImgCur에 옮긴 뒤 AniCompleted를 보낸다.
    /// </summary>
    public partial class ucChTabHeader : UserControl
    {
        public event EventHandler AniCompleted;

        public ucChTabHeader()
        {
            InitializeComponent();
        }

        // 오른쪽 탭으로: 새 그림이 오른쪽에서 들어온다.
        public void ChangeItmeToRight(string strFileName)
        {
            ChangeItmeToRight(new Uri(strFileName, UriKind.Relative));
        }

        public void ChangeItmeToRight(Uri uriImg)
        {
            BeginChange(uriImg, this.LayoutRoot.ActualWidth);
        }

        // 왼쪽 탭으로: 새 그림이 왼쪽에서 들어온다.
        public void ChangeItemToLeft(string strFileName)
        {
            ChangeItemToLeft(new Uri(strFileName, UriKind.Relative));
        }

        public void ChangeItemToLeft(Uri uriImg)
        {
            BeginChange(uriImg, -this.LayoutRoot.ActualWidth);
        }

        private void BeginChange(Uri uriImg, double dFrom)
        {
            // 지금 보이는 그림을 아래에 두고 새 그림을 위에서 밀어 넣는다.
            ImgCur.Source = ImgBack.Source;
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = uriImg;
                image.EndInit();
                ImgBack.Source = image;
            }
            catch (Exception)
            {
                ImgBack.Source = null;
            }

            DoubleAnimation ani = new DoubleAnimation(dFrom, 0, TimeSpan.FromMilliseconds(300));
            ani.Completed += new EventHandler(ani_Completed);
            ttBack.BeginAnimation(TranslateTransform.XProperty, ani);
        }

        void ani_Completed(object sender, EventArgs e)
        {
            ImgCur.Source = ImgBack.Source;

            if (AniCompleted != null)
                AniCompleted(this, EventArgs.Empty);
        }
    }
}
