using System;
using System.Windows;
using System.Windows.Controls;

namespace LanneNor
{
    public partial class UrlInsertDlg : Window
    {
        public UrlInsertDlg()
        {
            InitializeComponent();
            this.btnOK.Click += new RoutedEventHandler(btnOK_Click);
        }

        /// <summary>
        /// True only when the dialog was closed with OK. Cancel (IsCancel), Escape and the close
        /// box leave DialogResult false or null.
        /// </summary>
        public bool DlgResult
        {
            get
            {
                return this.DialogResult == true;
            }
        }

        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window.
            this.DialogResult = true;
        }
    }
}
