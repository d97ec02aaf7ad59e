/*
 * A link-styled user control that underlines its text while the mouse is over it and, on a click,
 * starts Internet Explorer with the stored address. SetHomeURL stores the address and enables the
 * control, or disables it when given an empty string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using System.Diagnostics;

namespace LanneNor
{
    public partial class TextBoxWebLink : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Stays empty until SetHomeURL receives a non-empty address.
        /// </summary>
        private string HompageURL = "";

		public TextBoxWebLink()
		{
			this.InitializeComponent();
			this.SetBrush();
			this.InitEvent();
		}
		private void SetBrush()
		{
		}
		private void InitEvent()
		{
			this.MouseEnter += new MouseEventHandler(TextBoxWebLink_MouseEnter);
			this.MouseLeave += new MouseEventHandler(TextBoxWebLink_MouseLeave);
			this.MouseDown += new MouseButtonEventHandler(TextBoxWebLink_MouseDown);
			this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(TextBoxWebLink_IsEnabledChanged);
		}
        private void TextBoxWebLink_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
		private void TextBoxWebLink_MouseDown(object sender, MouseButtonEventArgs e)
		{
            if (!this.IsEnabled)
            {
                return;
            }
			try
			{
                // The address is wrapped in double quotes so it passes as one argument, and any
                // quotes inside it are first percent-encoded as %22. A failure to start the
                // process is swallowed.
                System.Diagnostics.Process.Start("iexplore", "\"" + this.HompageURL.Replace("\"", "%22") + "\"");
			}
			catch
			{
			}
		}
		private void TextBoxWebLink_MouseLeave(object sender, MouseEventArgs e)
		{
			this.tbText.TextDecorations.Clear();
		}
		private void TextBoxWebLink_MouseEnter(object sender, MouseEventArgs e)
		{
			this.tbText.TextDecorations.Add(TextDecorations.Underline);
		}

        public void SetHomeURL(string szURL)
        {
            // An empty string disables the control and keeps the previous address.
            if (szURL.CompareTo("") == 0)
            {
                this.IsEnabled = false;
                return;
            }
            this.HompageURL= szURL; 
            this.IsEnabled = true;

        }
	}
}
