using System.Windows;
using System.Windows.Controls;

namespace LanneNor
{
    public partial class ucFileAddMenu : UserControl
    {
        /// <summary>
        /// ucFileList wires the four buttons' Click events; they stay null until the XAML has
        /// loaded.
        /// </summary>
        public ucFileAddMenu()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
