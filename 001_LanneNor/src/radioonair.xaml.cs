/*
 * Runs the sbOnAir animation only while the control is visible. It is started once and paused at
 * once, then resumed or paused on each visibility change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace LanneNor
{
    public partial class RadioOnAir : UserControl
    {
        Storyboard sbOnAir = null;

        public RadioOnAir()
        {
            InitializeComponent();
            InitStoryBoard();
            InitEvent();
        }


        private void InitStoryBoard()
        {
            sbOnAir = (Storyboard)FindResource("sbOnAir");

            // Starting it as controllable, with this as owner, is what lets the later Pause and
            // Resume calls act on it.
            sbOnAir.Begin(this, true);
            sbOnAir.Pause(this);
        }

        private void InitEvent()
        {
            IsVisibleChanged += new DependencyPropertyChangedEventHandler(RadioOnAir_IsVisibleChanged);
        }

        void RadioOnAir_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
                sbOnAir.Resume(this);
            else
                sbOnAir.Pause(this);
        }
    }
}
