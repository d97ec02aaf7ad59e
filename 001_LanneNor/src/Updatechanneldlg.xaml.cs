/*
 * Code-behind for an update progress window that resets its progress bar to zero each time the
 * window becomes visible, so a reused window starts from an empty bar.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace LanneNor
{
    public partial class UpdateChannelDlg : Window
    {
        public UpdateChannelDlg()
        {
            this.InitializeComponent();
            this.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(UpdateChannelDlg_IsVisibleChanged);
        }

        void UpdateChannelDlg_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                this.pbUpdate.Value = 0;
            }
        }
    }
}
