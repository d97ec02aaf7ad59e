/*
 * Holds the two row text colors: Color_PlayText marks the playing row and Color_NomalText the
 * others, applied by SetPlayListItem, ListFileAddItem and SwapListItem.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace LanneNor
{
	public partial class ucFileList : System.Windows.Controls.UserControl
	{
       
        private static readonly System.Windows.Media.Color Color_PlayText   = System.Windows.Media.Color.FromRgb(0x63,0xB1,0x12);
        private static readonly System.Windows.Media.Color Color_NomalText  = System.Windows.Media.Color.FromRgb(0xAA,0xAA,0xAA);
    }
}
