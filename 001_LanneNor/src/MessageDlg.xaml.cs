/*
 * Code-behind for a borderless message window: dragging its title bar moves it, focus goes to the
 * root element on load, and Enter or Escape closes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace LanneNor
{
	public partial class MessageDlg : Window
	{
        public MessageDlg()
        {
            this.InitializeComponent();
            this.gTitleBar.MouseLeftButtonDown += new MouseButtonEventHandler(gTitleBar_MouseLeftButtonDown);
            this.Loaded += new RoutedEventHandler(MessageDlg_Loaded);
            this.KeyDown += new KeyEventHandler(MessageDlg_KeyDown);
        }

        void MessageDlg_Loaded(object sender, RoutedEventArgs e)
        {
            // Putting keyboard focus inside the window on load lets the window-level KeyDown
            // handler see Enter and Escape.
            LayoutRoot.Focus();
        }

        void MessageDlg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                this.Close();            
            }
        }

        private void gTitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which this handler guarantees.
            this.DragMove();
        }
    }
}
