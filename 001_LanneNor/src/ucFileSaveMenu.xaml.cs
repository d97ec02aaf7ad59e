/*
 * Declares a user control whose constructor only loads its markup, with no code of its own behind
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Microsoft.Win32;

namespace LanneNor
{
    public partial class ucFileSaveMenu : UserControl
    {
        public ucFileSaveMenu()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
