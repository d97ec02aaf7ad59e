/*
 * Draws a 24-hour programme timeline. AddItem places one ucScheduleSelecterItem per CProgram in
 * gChildren, with its width and offset in proportion to its start and end times across
 * bkSchduleBar's width, and resizing recomputes them. A 200 ms timer moves the time cursor
 * spTimeCursor to the clock, highlights the airing item and raises CurProg and NextProg with the
 * current and next programme. While the mouse is inside, the cursor follows the pointer and
 * CurProg reports the programme under it. On leaving, a 10 ms timer slides the cursor back to the
 * current time in 3.5-pixel steps, then restarts the clock timer. ImgFile, also here, splits a
 * file path into a display name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using NET2_Lib;


namespace LanneNor
{
    public partial class ucScheduleSelecter : UserControl
    {
        /// <summary>
        /// Runs once, 100 ms after construction, and only stops itself.
        /// </summary>
        DispatcherTimer dtInit;
        //****************************
        // Timer
        //****************************
        DispatcherTimer dtCur; // 현재시간 커서
        /// <summary>
        /// Animates the cursor back to the current time after the pointer leaves, then hands
        /// control back to dtCur.
        /// </summary>
        DispatcherTimer dtMoveCur; // 현재시간 커서
        //****************************
        // Event Handler
        //****************************
        public event CurProgHandler CurProg;
        /// <summary>
        /// Receives the programme after the airing one, or null event data when there is none.
        /// </summary>
        public event CurProgHandler NextProg;


        /// <summary>
        /// 생성자
        /// </summary>
        public ucScheduleSelecter()
        {
            InitializeComponent();           
            // Runs before layout, when the bar width is still 0, so the cursor sits at position 0
            // until the first dtCur tick moves it.
            InitTimeCursor();
            InitTimer();
            //-------------------------------
            // Init Event
            //-------------------------------
            InitEvent();
        }

        /// <summary>
        /// Event 설정
        /// </summary>
        private void InitEvent()
        {
            LayoutRoot.MouseMove += new MouseEventHandler(LayoutRoot_MouseMove);
            LayoutRoot.MouseEnter += new MouseEventHandler(LayoutRoot_MouseEnter);
            LayoutRoot.MouseLeave += new MouseEventHandler(LayoutRoot_MouseLeave);
            LayoutRoot.SizeChanged+=new SizeChangedEventHandler(LayoutRoot_SizeChanged);
        }

        /// <summary>
        /// 조사 크기 변경중
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //------------------------
            // UI 크기 조정, Resize Event called
            //------------------------
            {
                // Widths and margins are stored as pixels, so every item is recomputed from its
                // programme times whenever the bar's width changes.
                for (int i = 0; i < gChildren.Children.Count; i++)
                {
                    ucScheduleSelecterItem item = gChildren.Children[i] as ucScheduleSelecterItem;


                    var span = item.ProgInfo.EndTime - item.ProgInfo.StartTime;
                    item.Width = Time2Pos(span);
                    item.Margin = new Thickness(Time2Pos(item.ProgInfo.StartTime), 0, 0, 0);
                }
            }
        }
        
        /// <summary>
        /// 마우스가 Out 하면
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            // Starts the slide back to the current time; dtCur stays stopped until the slide
            // finishes.
            dtMoveCur.Start();
        }

        /// <summary>
        /// 마우스가 Enter 되면
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            // Both timers stop so that only the pointer moves the cursor while it is inside.
            dtMoveCur.Stop();
            dtCur.Stop();

            // X is measured from bkSchduleBar, the same origin that Time2Pos and Pos2Time use.
            SetTimeCursor(e.GetPosition(bkSchduleBar).X);
        }

        /// <summary>
        /// 마우스가 이동하면
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_MouseMove(object sender, MouseEventArgs e)
        {
            SetTimeCursor(e.GetPosition(bkSchduleBar).X);
        }

        /// <summary>
        /// Timer 초기화
        /// </summary>
        private void InitTimer()
        {
            dtCur = new DispatcherTimer();
            dtCur.Interval = TimeSpan.FromMilliseconds(200);
            dtCur.Tick += new EventHandler(dtCur_Tick);
            dtCur.Start();

            dtMoveCur = new DispatcherTimer();
            dtMoveCur.Interval = TimeSpan.FromMilliseconds(10);
            dtMoveCur.Tick += new EventHandler(dtMoveCur_Tick);

            dtInit = new DispatcherTimer();
            dtInit.Interval = TimeSpan.FromMilliseconds(100);
            dtInit.Tick += new EventHandler(dtInit_Tick);
            dtInit.Start();
        }

        /// <summary>
        /// Resize로 인한 초기화 Timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtInit_Tick(object sender, EventArgs e)
        {
            dtInit.Stop();
        }

        /// <summary>
        /// 열림장 커서 이동
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtMoveCur_Tick(object sender, EventArgs e)
        {
            //------------------------
            // 현재 시간
            //------------------------
            DateTime dt = DateTime.Now;
            // Only time of day is kept and the date is dropped, so the timeline always covers a
            // single day.
            TimeSpan tsTime = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
            // With bMove false this only computes the target position and switches the label side,
            // without moving the cursor.
            double pos = SetTimeCursor(tsTime, false);

            //------------------------
            // 커서가 가야하는 위치
            //------------------------
            double curpos = spTimeCursor.Margin.Left;
            // Each 10 ms tick moves 3.5 px toward the target; from margin 100 to target 300 the
            // 57th tick reaches 299.5 and stops the slide.
            if (pos - curpos < 0) curpos -= 3.5;
            else if (pos - curpos > 0) curpos += 3.5;

            // Being within 3.5 px counts as arrival: the cursor snaps to the exact time and the
            // clock timer takes over.
            if (pos - 3.5 <= curpos && pos + 3.5 >= curpos)
            {
                SetTimeCursor(tsTime, true);
                dtMoveCur.Stop();
                dtCur.Start();
            }
            else
            {
                spTimeCursor.Margin = new Thickness(curpos, 0, 0, 0);
                // The label shows the time under the moving cursor, so CurProg follows the sweep
                // as well.
                Pos2Time(curpos, ref tsTime);

                SettbTime(tsTime);
            }
        }

        /// <summary>
        /// 다음 방송 보내기
        /// </summary>
        /// <param name="nextindex"></param>
        /// <param name="tsTime"></param>
        private void SendNextProg(int nextindex, TimeSpan tsTime)
        {
            // Without subscribers nothing is looked up.
            if (NextProg == null) return;
            
            // Callers pass the airing index plus one, so it is at least 1; an index at or past
            // Count sends null event data.
            if (nextindex > 0 && nextindex < gChildren.Children.Count)
            {
                ucScheduleSelecterItem item = gChildren.Children[nextindex] as ucScheduleSelecterItem;
                
                CurProgArgs e = new CurProgArgs();
                e.SetInfo(item.ProgInfo);
                NextProg(this, e);
            }
            else
            {
                NextProg(this, null);
            }
        }

        /// <summary>
        /// Timer // Display 시간 적용
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtCur_Tick(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            TimeSpan tsTime = new TimeSpan(dt.Hour, dt.Minute, dt.Second);

            // With bMove true SetTimeCursor already calls SettbTime, so CurProg is raised twice on
            // each tick.
            SetTimeCursor(tsTime, true);

            ucScheduleSelecterItem select = null;
            int index = 0;

            // Finds the first item in insertion order whose half-open range holds the time; a
            // 09:00 to 10:00 item matches 09:00:00 but not 10:00:00.
            for (index = 0; index < gChildren.Children.Count; index++)
            {
                select = gChildren.Children[index] as ucScheduleSelecterItem;

                if (tsTime >= select.ProgInfo.StartTime && tsTime < select.ProgInfo.EndTime)
                {
                    break;
                }
                else
                {
                    select = null;
                }
            }

            int nIndex = index;

            // SettbTime raises CurProg. nIndex is the airing programme, or Count when nothing
            // airs, so nIndex+1 is past the end, which SendNextProg reports as null.
            SettbTime(tsTime);
            SendNextProg(nIndex+1, tsTime);

            // Highlights change only while something airs; in a gap between programmes the last
            // highlight stays.
            if (select != null)
            {
                for (index = 0; index < gChildren.Children.Count; index++)
                {
                    select = gChildren.Children[index] as ucScheduleSelecterItem;
                    select.gSelect.Visibility = Visibility.Collapsed;
                }

                // All highlights were hidden first, so exactly one item now shows gSelect.
                select = gChildren.Children[nIndex] as ucScheduleSelecterItem;
                select.gSelect.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Time Cursor 설정
        /// </summary>
        private void InitTimeCursor()
        {
            DateTime dt = DateTime.Now;
            TimeSpan tsTime = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
            SetTimeCursor(tsTime, true);
        }

        /// <summary>
        /// Time Cursur 설정
        /// </summary>
        /// <param name="tsTime"></param>
        private double SetTimeCursor(TimeSpan tsTime, bool bMove)
        {
            // With bMove true the labels are also updated and CurProg is raised for tsTime.
            if (bMove) 
                SettbTime(tsTime);

            double pos = Time2Pos(tsTime);

            // In the left half tbBackTime shows and the cursor's left edge sits 4 px left of pos;
            // in the right half tbProTime shows and its right edge sits 4 px right of pos. On an
            // 800 px bar, 06:00 (200 px) uses the left layout and 18:00 (600 px) the right.
            if (pos < bkSchduleBar.ActualWidth / 2) // 왼쪽
            {
                if (tbBackTime.Visibility != Visibility.Visible)
                {
                    tbProTime.Visibility = Visibility.Collapsed;
                    tbBackTime.Visibility = Visibility.Visible;
                }
                if (pos <= 0) pos = 0;
                if (bMove)
                    spTimeCursor.Margin = new Thickness(pos - 4, 0, 0, 0);
            }
            else
            {
                if (tbProTime.Visibility != Visibility.Visible)
                {
                    tbProTime.Visibility = Visibility.Visible;
                    tbBackTime.Visibility = Visibility.Collapsed;
                }
                if (pos >= bkSchduleBar.ActualWidth)
                    pos = bkSchduleBar.ActualWidth;
                if (bMove)
                    spTimeCursor.Margin = new Thickness(pos - spTimeCursor.ActualWidth + 4, 0, 0, 0);
            }

            // Returns the position clamped to the bar, which dtMoveCur uses as its target.
            return pos;
        }

        /// <summary>
        /// Display Time Cursor 설정 시간에서 
        /// </summary>
        /// <param name="pos"></param>
        private void SetTimeCursor(double pos)
        {
            // Pointer-driven variant: the X coordinate sets both the shown time and the cursor,
            // with the same half-bar layout as the TimeSpan overload.
            double curpos = pos;
            TimeSpan tsTime = default(TimeSpan);

            // Pos2Time clamps to 0 to 24 hours; a clamped 24-hour value prints as 00:00 because
            // TimeSpan.Hours excludes whole days.
            Pos2Time(curpos, ref tsTime);
            SettbTime(tsTime);

            if (pos < bkSchduleBar.ActualWidth / 2) // 왼쪽
            {
                if (tbBackTime.Visibility != Visibility.Visible)
                {
                    tbProTime.Visibility = Visibility.Collapsed;
                    tbBackTime.Visibility = Visibility.Visible;
                }
                curpos = pos;
                if (curpos <= 0) curpos = 0;
                spTimeCursor.Margin = new Thickness(curpos - 4, 0, 0, 0); 
            }
            else
            {
                if (tbProTime.Visibility != Visibility.Visible)
                {
                    tbProTime.Visibility = Visibility.Visible;
                    tbBackTime.Visibility = Visibility.Collapsed;
                }
                curpos = pos;
                if (curpos >= bkSchduleBar.ActualWidth)
                    curpos = bkSchduleBar.ActualWidth;
                spTimeCursor.Margin = new Thickness(curpos - spTimeCursor.ActualWidth + 4, 0, 0, 0);
            }
        }

        /// <summary>
        /// 시간 표시 변경
        /// </summary>
        /// <param name="tsTime"></param>
        private int SettbTime(TimeSpan tsTime)
        {
            // Returns the matched index, -1 when nothing matches, and 0 when CurProg has no
            // subscribers, because the search runs only when it does.
            int nIndex = 0;
            //-----------------------
            // Event Handling
            //-----------------------
            if (CurProg != null)
            {
                ucScheduleSelecterItem select = null;
                
                for (nIndex = 0; nIndex < gChildren.Children.Count; nIndex++)
                {
                    select = gChildren.Children[nIndex] as ucScheduleSelecterItem;

                    if (tsTime >= select.ProgInfo.StartTime && tsTime < select.ProgInfo.EndTime)
                    {
                        break;
                    }
                    else
                    {
                        select = null;
                    }
                }
                if (select == null)
                {
                    CurProg(this, null);
                    nIndex = -1;
                }
                else
                {
                    CurProgArgs e = new CurProgArgs();
                    e.SetInfo(select.ProgInfo);
                    CurProg(this, e);
                }
            }
            //-----------------------
            // Time 표시 Update하기
            //-----------------------
            tbProTime.Text = string.Format("{0:d2}:{1:d2}", tsTime.Hours, tsTime.Minutes);
            // Both labels carry the same text; only their visibility differs, and SetTimeCursor
            // sets it.
            tbBackTime.Text = tbProTime.Text;

            return nIndex;
        }

        /// <summary>
        /// Convert TimeSpan to Position
        /// </summary>
        /// <param name="tsTime"></param>
        /// <returns></returns>
        private double Time2Pos(TimeSpan tsTime)
        {
            double pos = 0.0;
            // Maps minutes of the day linearly onto the bar: on an 800 px bar, 06:00 gives
            // 800*360/1440 = 200 px. Before layout the width is 0 and every time maps to 0.
            if (bkSchduleBar.ActualWidth <= 0) pos = 0;
            else pos = bkSchduleBar.ActualWidth * tsTime.TotalMinutes / (24 * 60);

            return pos;
        
        }

        /// <summary>
        /// Convert Position to TimeSpan
        /// </summary>
        /// <param name="dPos"></param>
        /// <param name="tsTime"></param>
        private void Pos2Time(double dPos, ref TimeSpan tsTime)
        {
            // The inverse of Time2Pos, so x = 400 on an 800 px bar gives 720 minutes, 12:00. While
            // the width is unknown, tsTime keeps its incoming value, and both limits then clamp it
            // to 0 through 24 hours.
            if (bkSchduleBar.ActualWidth > 0)
                tsTime = TimeSpan.FromMinutes(24 * 60 * dPos / bkSchduleBar.ActualWidth);
            if (tsTime.TotalMinutes < 0) tsTime = TimeSpan.FromMinutes(0);
            if (tsTime.TotalMinutes > 24 * 60) tsTime = TimeSpan.FromMinutes(24 * 60);
 
        }

        /// <summary>
        /// Add Item
        /// </summary>
        public void AddItem(CProgram progInfo)
        {
            // Width and left margin are pixel values for the current bar width, both 0 before
            // layout; LayoutRoot_SizeChanged recomputes them.
            var span = progInfo.EndTime - progInfo.StartTime;
            ucScheduleSelecterItem item = new ucScheduleSelecterItem();
            item.ProgInfo = progInfo;
            item.Width = Time2Pos(span);
            item.HorizontalAlignment = HorizontalAlignment.Left;
            item.VerticalAlignment = VerticalAlignment.Center;
            item.Margin = new Thickness(Time2Pos(progInfo.StartTime), 0, 0, 0);
            // Row 0 with a span of 1 puts every item on the same row, so only the left margin
            // positions it.
            int idx = gChildren.Children.Add(item);
            Grid.SetRow(gChildren.Children[idx], 0);
            Grid.SetRowSpan(gChildren.Children[idx], 1);
        }

        public void Clear()
        {
            // Removes every item, so later highlight and CurProg lookups find nothing until items
            // are added again.
            gChildren.Children.Clear();
        }
    }

    /// <summary>
    /// Image File 기능
    /// </summary>
    public class ImgFile
    {
        /// <summary>
        /// Derived from PathName by its setter; it has no setter of its own and stays empty after
        /// the parameterless constructor.
        /// </summary>
        private string m_Name    = "";
        private string m_PathName = "";



        public ImgFile()
        {

        }

        public ImgFile(string PathName)
        {
            // Assigning through the property runs the name extraction.
            this.PathName = PathName;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public string PathName
        {
            get { return m_PathName; }
            set
            {
                m_PathName = value;
                //---------------------
                // 이름 가져오기
                //---------------------
                int nStart = 0;
                int nEnd = 0;

                nEnd = m_PathName.Length;
                nEnd = m_PathName.LastIndexOf('.');
                // With no backslash nStart is -1, so the name starts at the first character, and
                // "sky.jpg" gives "sky".
                nStart = m_PathName.LastIndexOf('\\');
                // Name is the text between the last '\' and the last '.', e.g. "C:\Pic\sky.jpg"
                // gives "sky". A path with no '.' after its last '\' gives the whole file name.
                if (nEnd <= nStart)
                    nEnd = m_PathName.Length;
                m_Name = m_PathName.Substring(nStart+1, nEnd - nStart - 1);
            }
        }
    }
}
