/*
 * Runs an intro window's animations. On load it plays the sbIntro01 storyboard and raises
 * AniComplate when that ends. The first close request is cancelled and sets IsClose, and a
 * one-second timer then plays sbHiden. When sbHiden completes, CloseAnicomplate is raised and
 * Close is called again, which now goes through because IsClose is true. Callers assign the two
 * EventHandler fields before the window loads to learn when each animation ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace LanneNor
{
    public partial class IntroDlg : Window
    {
        /// <summary>
        /// Invoked with null event data when the intro storyboard completes; as a public field, any
        /// caller may assign or replace it.
        /// </summary>
        public EventHandler AniComplate;
        public EventHandler CloseAnicomplate;

        public bool IsClose;

        /// <summary>
        /// One-shot delay between the cancelled close and the start of the hide animation.
        /// </summary>
        DispatcherTimer dtWaitClose;
 
        public IntroDlg()
        {
            InitializeComponent();
            InitEvent();

            dtWaitClose = new DispatcherTimer();
            dtWaitClose.Interval = TimeSpan.FromMilliseconds(1000);
            dtWaitClose.Tick += new EventHandler(dtWaitClose_Tick);
        }

        private void dtWaitClose_Tick(object sender, EventArgs e)
        {
             // Stopped at once so the hide storyboard starts only one time per close request.
             dtWaitClose.Stop();
            //-------------------------------
            // Animation

            Storyboard sb = null;
            sb = this.FindResource("sbHiden") as Storyboard;
            sb.Completed += new EventHandler(sb_Hiden);
            this.BeginStoryboard(sb);
            
            //--------------------------

        }        

        private void InitEvent()
        {
            MouseDown += new MouseButtonEventHandler(IntroDlg_MouseDown);
            KeyDown += new KeyEventHandler(IntroDlg_KeyDown);
            Closing += new System.ComponentModel.CancelEventHandler(IntroDlg_Closing);
            Loaded += new RoutedEventHandler(IntroDlg_Loaded);
        }

        private void IntroDlg_Loaded(object sender, RoutedEventArgs e)
        {
            Intro01(); // 처음 Storyboard 시작
        }

        /// <summary>
        /// 창을 닫을 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void IntroDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The second pass comes from sb_Hiden's Close call, and returning here lets the window
            // close normally.
            if (IsClose) return;
         
            // Cancelling keeps the window open while the delay and the hide animation run.
            e.Cancel = true;
            IsClose = true;
            dtWaitClose.Start();

        }
        //-----------------------------
        // Animation window Closing
        //-----------------------------
        private void sb_Hiden(object sender, EventArgs e)
        {
            if (CloseAnicomplate != null)
                CloseAnicomplate(this, null);
            // Re-enters IntroDlg_Closing with IsClose already true, so this close is not
            // cancelled.
            Close();
        }
        /// <summary>
        /// 키를 누를 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IntroDlg_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// 마우스를 누를 때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IntroDlg_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void Intro01()
        {
            Storyboard sb = null;
            sb = this.FindResource("sbIntro01") as Storyboard;
            sb.Completed += new EventHandler(sb_Completed);
            this.BeginStoryboard(sb);
        }

        private void sb_Completed(object sender, EventArgs e)
        {
            if (AniComplate != null)
                AniComplate(this, null);
        }
    }
}
