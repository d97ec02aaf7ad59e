/*
 * Dialog window that closes itself on any key press or mouse button press, so any input dismisses
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace LanneNor
{
	public partial class ProgInfoDlg : Window
	{
		public ProgInfoDlg()
		{
			InitializeComponent();

			this.KeyDown += new KeyEventHandler(ProgInfoDlg_KeyDown);
			this.MouseDown += new MouseButtonEventHandler(ProgInfoDlg_MouseDown);
		}

		void ProgInfoDlg_MouseDown(object sender, MouseButtonEventArgs e)
		{
			this.Close();
		}

		void ProgInfoDlg_KeyDown(object sender, KeyEventArgs e)
		{
			this.Close();
		}
	}
}
