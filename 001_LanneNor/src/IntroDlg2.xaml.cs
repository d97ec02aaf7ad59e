using System.Windows;
using System.Windows.Controls;

namespace LanneNor
{
    /// <summary>
    /// Interaction logic for IntroDlg2.xaml
    /// </summary>
    public partial class IntroDlg2 : Window
    {
        public IntroDlg2()
        {
            // Builds the panels and image declared in IntroDlg2.xaml; the window holds no other
            // logic.
            this.InitializeComponent();
        }
    }
}
