/*
 * Lets a borderless window be resized by dragging grip elements. Each add method hooks mouse down,
 * move and up on one grip. A press records the start point and the offset, then captures the mouse
 * so moves keep arriving outside the grip. While captured, each move recomputes the size, clamped
 * to MinSize, and the release ends the drag.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace LanneNor
{
    /// <summary>
    /// 테두리 없는 창을 가장자리/모서리 그립으로 크기 조절한다.
    /// </summary>
    public class WindowResizer
    {
        /// <summary>
        /// Flags so that a corner combines one horizontal and one vertical edge.
        /// </summary>
        [Flags]
        private enum EDGE
        {
            Left = 1,
            Right = 2,
            Up = 4,
            Down = 8
        }

        /// <summary>
        /// 최소 크기 (호출자가 MinSize.Width를 직접 쓰므로 필드)
        /// </summary>
        public Size MinSize;

        private Window m_Window;
        /// <summary>
        /// The start point and offset are shared by all grips and overwritten by each press, so one
        /// drag runs at a time.
        /// </summary>
        private Point m_StartPos;
        private Size m_Offset;

        public WindowResizer(Window window)
        {
            m_Window = window;
        }

        public void addResizerLeft(FrameworkElement grip) { AddResizer(grip, EDGE.Left); }
        public void addResizerRight(FrameworkElement grip) { AddResizer(grip, EDGE.Right); }
        public void addResizerUp(FrameworkElement grip) { AddResizer(grip, EDGE.Up); }
        public void addResizerDown(FrameworkElement grip) { AddResizer(grip, EDGE.Down); }
        public void addResizerLeftUp(FrameworkElement grip) { AddResizer(grip, EDGE.Left | EDGE.Up); }
        public void addResizerRightUp(FrameworkElement grip) { AddResizer(grip, EDGE.Right | EDGE.Up); }
        public void addResizerLeftDown(FrameworkElement grip) { AddResizer(grip, EDGE.Left | EDGE.Down); }
        public void addResizerRightDown(FrameworkElement grip) { AddResizer(grip, EDGE.Right | EDGE.Down); }

        private void AddResizer(FrameworkElement grip, EDGE edge)
        {
            grip.MouseLeftButtonDown += delegate(object sender, MouseButtonEventArgs e)
            {
                m_StartPos = e.GetPosition(m_Window);
                // Distance from the pointer to the right and bottom edges: for Width 400 and a
                // press at x = 395, the offset is 5, so moving to x = 450 gives width 455.
                m_Offset = new Size(m_Window.Width - m_StartPos.X, m_Window.Height - m_StartPos.Y);
                grip.CaptureMouse();
                // Handled keeps the press from reaching the grip's parents.
                e.Handled = true;
            };
            grip.MouseLeftButtonUp += delegate(object sender, MouseButtonEventArgs e)
            {
                grip.ReleaseMouseCapture();
            };
            grip.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                if (grip.IsMouseCaptured)
                    Resize(edge, e.GetPosition(m_Window));
            };
        }

        private void Resize(EDGE edge, Point pos)
        {
            // Right is checked before Left, and Down before Up, so only one edge per axis is
            // applied.
            if ((edge & EDGE.Right) != 0)
            {
                m_Window.Width = Math.Max(MinSize.Width, pos.X + m_Offset.Width);
            }
            else if ((edge & EDGE.Left) != 0)
            {
                // Positions are relative to the window, which moves with Left, so pos.X − start.X
                // is the movement since the last event: a press at x = 3 dragged to x = −7 grows
                // the width by 10.
                double width = Math.Max(MinSize.Width, m_Window.Width - (pos.X - m_StartPos.X));
                // Left shifts by the width actually gained, so when clamped at MinSize the right
                // edge stays put.
                m_Window.Left += m_Window.Width - width;
                m_Window.Width = width;
            }

            if ((edge & EDGE.Down) != 0)
            {
                m_Window.Height = Math.Max(MinSize.Height, pos.Y + m_Offset.Height);
            }
            else if ((edge & EDGE.Up) != 0)
            {
                double height = Math.Max(MinSize.Height, m_Window.Height - (pos.Y - m_StartPos.Y));
                m_Window.Top += m_Window.Height - height;
                m_Window.Height = height;
            }
        }
    }
}
