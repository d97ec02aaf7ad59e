using System.Windows;
using System.Windows.Controls;

namespace LanneNor
{
    public partial class ucFileDelMenu : UserControl
    {
        /// <summary>
        /// ucFileList wires btnSelDel and btnAllDel; they stay null until the XAML has loaded.
        /// </summary>
        public ucFileDelMenu()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
