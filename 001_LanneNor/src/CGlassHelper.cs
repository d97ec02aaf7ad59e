/*
 * Extends the desktop window manager's glass frame into a WPF window's client area. It makes the
 * window background and its render target transparent so the glass shows through, and changes
 * nothing when composition is off.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace LanneNor
{
    public struct MARGINS
    {
        public int Left, Right, Top, Bottom;
        /// <summary>
        /// Each side is cast to int, so a fractional thickness such as 5.7 becomes 5.
        /// </summary>
        public MARGINS(Thickness t)
        {
            Left = (int)t.Left;
            Right = (int)t.Right;
            Top = (int)t.Top;
            Bottom = (int)t.Bottom;
        }
    }

    class CGlassHelper
    {
        /// <summary>
        /// With PreserveSig false, a failing HRESULT from these calls is raised as an exception
        /// instead of being returned.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        static extern void DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);

        [DllImport("dwmapi.dll", PreserveSig = false)]
        static extern bool DwmIsCompositionEnabled();
        
        public static bool ExtendGlassFrame(Window window, Thickness margin)
        {
            if (!DwmIsCompositionEnabled())
                return false;

            // The handle exists only once the window has been shown.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            if (hwnd == IntPtr.Zero)
            {
                throw new InvalidOperationException("The Window must be shown before extending glass.");
            }

            window.Background = Brushes.Transparent;
            HwndSource.FromHwnd(hwnd).CompositionTarget.BackgroundColor = Colors.Transparent;

            var mar = new MARGINS(margin);
            DwmExtendFrameIntoClientArea(hwnd, ref mar);
            return true;
        }
        
    }
}
