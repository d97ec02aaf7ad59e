/*
 * Shows a slideshow of image files from the Pic folder under CRegistry.ProgPath in one Image
 * element, imgBG1. ResetFiles fills list_Img with files whose paths contain an image extension,
 * then shows one picked at random. Becoming visible starts the show and becoming hidden stops it.
 * While the show runs, a DispatcherTimer ticks every CRegistry.secImgChange seconds and fades the
 * image out. When the fade-out completes, m_CurImgIndex advances, SetImg loads the next image and
 * it fades back in. With one image a tick only reloads it at full opacity, and with none nothing
 * is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace LanneNor
{
    public partial class ucMusicSlider : UserControl
    {

        DispatcherTimer dtImgChanged;
        Storyboard sbFadeIn;
        Storyboard sbFadeOut;

        /// <summary>
        /// Index of the shown image; SetImg wraps out-of-range values back to 0, so repeated
        /// increments cycle through list_Img.
        /// </summary>
        int m_CurImgIndex = 0;
        List<ImgFile> list_Img = null;

        public ucMusicSlider()
        {
            InitializeComponent();
            InitList();
            InitEvent();
            InitTimer();
        }

        private void InitList()
        {
            list_Img = new List<ImgFile>();
            ResetFiles();
        }

        public void ResetFiles()
        {
            // Only the top-level files of the Pic folder are listed, not those in subfolders.
            string strPath = CRegistry.ProgPath + @"\Pic";
            string[] files = System.IO.Directory.GetFiles(strPath);

            // Cleared before the empty checks, so an empty folder leaves the list empty while
            // imgBG1 keeps whatever it showed before.
            list_Img.Clear(); // 초기화

            if (files.Length <= 0) return;

            foreach (string file in files)
            {
                if (System.IO.File.Exists(file))
                {
                    if (IsImgFile(file) == true)
                    {
                        var ImgInfo = new ImgFile(file);
                        list_Img.Add(ImgInfo);
                    }
                }

            }

            if (list_Img.Count <= 0) return;

            //----------------------
            // 초기화, 랜덤 시작 Index를 설정,
            //----------------------
            {
                DateTime dt = DateTime.Now;
                // The seed mixes minute, second and millisecond; at 12:05:30.250 it is 5*1200 +
                // 30*60 + 250 = 8050.
                Random rnd = new Random(dt.Minute*1200+dt.Second*60+dt.Millisecond);
                // Next() is non-negative, so the modulo gives 0 to Count-1; with 7 images it picks
                // one of 0 to 6.
                m_CurImgIndex = rnd.Next() % list_Img.Count;
                SetImg(m_CurImgIndex);
            }
        }

        public bool IsImgFile(string str)
        {
            // A substring search on the lower-cased path, so case is ignored and an extension
            // counts wherever it appears in the path.
            string strBuf = str.ToLower();

            int pos = 0;
            pos = strBuf.IndexOf(".bmp");
            if (pos >= 0) return true;

            pos = strBuf.IndexOf(".gif");
            if (pos >= 0) return true;

            pos = strBuf.IndexOf(".jpg");
            if (pos >= 0) return true;

            pos = strBuf.IndexOf(".jpeg");
            if (pos >= 0) return true;

            pos = strBuf.IndexOf(".tiff");
            if (pos >= 0) return true;

            return false;
        }

        /// <summary>
        /// Load Image
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int SetImg(int index)
        {
            try
            {
                // An empty list clears the image and returns -1 instead of an index.
                if (list_Img.Count <= 0)
                {
                    imgBG1.Source = null;
                    return -1;
                }

                // Wrapping to 0 is how the show loops: with 5 images, index 5 after the last one
                // becomes 0.
                if (index >= list_Img.Count || index < 0)
                {
                    index = 0;
                }

                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                // OnLoad reads the whole image during EndInit, so the file is not kept open
                // afterwards.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.UriSource = new Uri(list_Img[index].PathName, UriKind.RelativeOrAbsolute);
                bi.EndInit();
                imgBG1.Source = bi;

                return index;
            }
            catch (Exception)
            {
                // A failed load still returns the requested index, so the next tick moves past
                // that file, while imgBG1 keeps the previous image because Source was never
                // assigned.
                return index;
            }
        }

        private void InitTimer()
        {
            dtImgChanged = new DispatcherTimer();
            dtImgChanged.Tick += new EventHandler(dtImgChanged_Tick);
            // The interval is read from CRegistry.secImgChange here and again in StartMusicSlider
            // and SetChangeTimer.
            dtImgChanged.Interval = TimeSpan.FromSeconds(CRegistry.secImgChange);

            // Both storyboards are fetched once and reused on every tick, so each Completed
            // handler is attached a single time.
            sbFadeIn = this.FindResource("sbFadeIn") as Storyboard;
            sbFadeIn.Completed += new EventHandler(sbFadeIn_Completed);

            sbFadeOut = this.FindResource("sbFadeOut") as Storyboard;
            sbFadeOut.Completed += new EventHandler(sbFadeOut_Completed);
        }

        /// <summary>
        /// 이미지 숨김 완료후
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sbFadeOut_Completed(object sender, EventArgs e)
        {
            //------------------
            // 이미지 변경, 다음 Index 이동
            //------------------
            m_CurImgIndex++;
            // SetImg returns the index it actually used, so wrapping past the end also resets the
            // stored counter here.
            m_CurImgIndex = SetImg(m_CurImgIndex);
            // The fade-in runs whether or not the load succeeded.
            this.BeginStoryboard(sbFadeIn);
        }

        /// <summary>
        /// Timer 시간값을 재설정한다.
        /// </summary>
        public void SetChangeTimer()
        {
            // Only a running timer is updated; restarting it also restarts the wait. A stopped
            // one takes the new interval when StartMusicSlider starts it.
            if (dtImgChanged.IsEnabled && dtImgChanged.Interval != TimeSpan.FromSeconds(CRegistry.secImgChange))
            {
                dtImgChanged.Stop();
                dtImgChanged.Interval = TimeSpan.FromSeconds(CRegistry.secImgChange);
                dtImgChanged.Start();
            }
        }

        /// <summary>
        /// 이미지 표시 완료후
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sbFadeIn_Completed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 이미지 변경
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtImgChanged_Tick(object sender, EventArgs e)
        {
            // The fade cycle runs only with two or more images; with exactly one, the tick
            // restores full opacity and reloads it.
            if (list_Img.Count > 1)
            {
                //------------------
                // 이미지 숨김
                //------------------
                this.BeginStoryboard(sbFadeOut);
            }
            else if (list_Img.Count == 1)
            {
                imgBG1.Opacity = 1;
                SetImg(0);
            }

        }

        private void InitEvent()
        {
            IsVisibleChanged += new DependencyPropertyChangedEventHandler(ucMusicSlider_IsVisibleChanged);
        }

        private void ucMusicSlider_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // False -> True로 변경되면.
            if (IsVisible)
            {
                // Each time the control becomes visible, the show restarts from the current index
                // with the interval read afresh.
                StartMusicSlider();
            }
            else
            {
                StopMusicSlider();
            }
        }
        /// <summary>
        /// MusicSlider를 시작한다.
        /// </summary>
        public void StartMusicSlider()
        {
            SetImg(m_CurImgIndex);
            imgBG1.Opacity = 1;
            dtImgChanged.Interval = TimeSpan.FromSeconds(CRegistry.secImgChange);
            dtImgChanged.Start();
        }

        /// <summary>
        /// MusicSlider를 정지한다.
        /// </summary>
        public void StopMusicSlider()
        {
            // A hidden control drops its image; StartMusicSlider loads it again from
            // m_CurImgIndex.
            imgBG1.Source = null;
            dtImgChanged.Stop(); 
        }

        /// <summary>
        /// Returns the live list, so callers see the changes made by later ResetFiles calls.
        /// </summary>
        public List<ImgFile> ImgList
        {
            get { return list_Img; }
        }
    }
}
