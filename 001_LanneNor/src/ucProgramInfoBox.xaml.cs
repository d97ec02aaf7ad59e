/*
 * Program information panel that shows the title, time span, description and image of the program
 * its ScheduleSelecter child reports through CurProg. Images are cached in a Channel folder under
 * CRegistry.ProgPath and downloaded through CNetwork when missing. On any failure a bundled
 * placeholder is shown. A DispatcherTimer animates the image column's width in steps of 10 toward
 * 50 or 0. A size handler hides the details grid below a width of 140.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Threading;

namespace LanneNor
{
    public partial class ucProgramInfoBox : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Target width of the image column when it grows.
        /// </summary>
        private const double MAX_GCD_PROGIMG_WIDTH = 50;
        public const double HIDEN_PROGIMG_SIZE = 140;
        private bool IsSmallCtrl = true;
        private DispatcherTimer dtShowHidenProgImg = null;
        

        public ucProgramInfoBox()
        {
            InitializeComponent();
            InitEvent();
            InitTimer();

        }
        private void InitTimer()
        {
            this.dtShowHidenProgImg = new DispatcherTimer();
            // At 10 ms per tick, growing or shrinking across 50 units takes about five or six
            // ticks.
            this.dtShowHidenProgImg.Interval = TimeSpan.FromMilliseconds(10);
            this.dtShowHidenProgImg.Tick += new EventHandler(this.dtShowHidenProgImg_Tick);
        }
        private void dtShowHidenProgImg_Tick(object sender, EventArgs e)
        {
            double dscale = this.gcdProgImg.Width.Value;
            double dGap = 10;
            // IsSmallCtrl picks the direction: true grows toward MAX_GCD_PROGIMG_WIDTH and false
            // shrinks toward 0. From 40 one tick sets 50, and the next tick computes 60, clamps it
            // to 50 and stops the timer.
            if (IsSmallCtrl)
            {
                dscale +=dGap;
                if (dscale > MAX_GCD_PROGIMG_WIDTH)
                {
                    dscale = MAX_GCD_PROGIMG_WIDTH;
                    this.dtShowHidenProgImg.Stop();
                }

                this.gcdProgImg.Width = new GridLength(dscale);
            }
            else
            {
                dscale -= dGap;
                if (dscale < 0)
                {
                    dscale = 0;
                    this.dtShowHidenProgImg.Stop();
                }
                this.gcdProgImg.Width = new GridLength(dscale);
            }
        }
        private void InitEvent()
        {
            this.ScheduleSelecter.CurProg += new CurProgHandler(ScheduleSelecter_CurProg);
            this.SizeChanged += new SizeChangedEventHandler(ucProgramInfoBox_SizeChanged);
        }

        void ucProgramInfoBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A width of exactly 140 matches neither test, so the details keep their current
            // visibility.
            if (this.ActualWidth < HIDEN_PROGIMG_SIZE)
            {
                this.gProgInfo.Visibility = System.Windows.Visibility.Collapsed;
            }
            
            if (this.ActualWidth > HIDEN_PROGIMG_SIZE)
            {
                this.gProgInfo.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void ScheduleSelecter_CurProg(object sender, CurProgArgs args)
        {
            // A null argument means no program: the texts are cleared, a fixed notice is shown,
            // and the placeholder image is used, or no image if even the placeholder fails to
            // load.
            if (args == null)
            {
                this.tbTitle.Text = "";
                this.tbDuration.Text = "";
                this.tbExplanation.Text = "편성표가 없는 채널이거나 준비된 편성이 없습니다";
                try
                {
                    this.imgProg.Source = new BitmapImage(new Uri("program_image_etc.png", UriKind.Relative));
                }
                catch (Exception)
                {
                    this.imgProg.Source = null;
                }
                return;
            }
            this.tbTitle.Text = args.proginfo.Title;
            // Only hours and minutes are shown, each padded to two digits; 9:05 to 10:30 becomes
            // "09:05 ~ 10:30".
            this.tbDuration.Text = string.Format("{0:d2}:{1:d2} ~ {2:d2}:{3:d2}", args.proginfo.StartTime.Hours, args.proginfo.StartTime.Minutes, args.proginfo.EndTime.Hours, args.proginfo.EndTime.Minutes);
            this.tbExplanation.Text = args.proginfo.Explanation;
            // A null image URI leaves the previous image in place.
            if (args.proginfo.UriImg != null)
            {
                try
                {
                    // The cached file keeps only the file name of the image URI, so images with
                    // the same name from different addresses share one file.
                    string sFilepath = string.Format("{0}\\Channel\\{1}", CRegistry.ProgPath, System.IO.Path.GetFileName(args.proginfo.UriImg.OriginalString));
                    if (!File.Exists(sFilepath))
                    {
                        if (!CNetwork.RequstHttpFile(args.proginfo.UriImg.OriginalString, string.Format("{0}\\Channel", CRegistry.ProgPath)))
                        {
                            this.imgProg.Source = new BitmapImage(new Uri("program_image_etc.png", UriKind.Relative));
                            return;
                        }
                    }

                    BitmapImage img = new BitmapImage();

                    img.BeginInit();
                    // OnLoad reads the whole file during EndInit, so the file is not kept open
                    // after loading.
                    img.CacheOption = BitmapCacheOption.OnLoad;
                    img.UriSource = new Uri(sFilepath, UriKind.RelativeOrAbsolute);
                    img.EndInit();
                    this.imgProg.Source = img;
                }
                catch (Exception)
                {
                    this.imgProg.Source = new BitmapImage(new Uri("program_image_etc.png", UriKind.Relative));
                }
            }
        }
	}
}
