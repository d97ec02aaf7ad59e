/*
 * Image-based check box. A mouse press flips IsChecked, which swaps the image between two relative
 * PNG resources, and then OnChecked is raised.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
namespace LanneNor
{
	public partial class ucCheckBox : UserControl
	{
		public ucCheckBox()
		{
			InitializeComponent();
			InitEvent();
		}
		public EventHandler OnChecked;
		void InitEvent()
		{
			this.MouseDown += new MouseButtonEventHandler(ucCheckBox_MouseDown);
		}

		void ucCheckBox_MouseDown(object sender, MouseButtonEventArgs e)
		{
			IsChecked = !IsChecked;

			if (null != OnChecked)
			{
				// Subscribers receive null for both sender and arguments, so they must read
				// IsChecked from the control itself.
				OnChecked(null, null);
			}
		}

		bool m_IsChecked = false;
		private void SetChedcked()
		{
			// Any failure while loading the image is swallowed, so the previous image stays shown.
			try
			{
				if (m_IsChecked)
				{
					imgCheckBox.Source = new BitmapImage(new Uri("set_checkbox_on.png", UriKind.Relative));
				}
				else
				{
					imgCheckBox.Source = new BitmapImage(new Uri("set_checkbox.png", UriKind.Relative));
				}
			}
			catch (Exception ee)
			{
			}
		}

		public bool IsChecked
		{
			get { return m_IsChecked; }
			set
			{
				m_IsChecked = value;
				SetChedcked();
			}
		}
	}
}
