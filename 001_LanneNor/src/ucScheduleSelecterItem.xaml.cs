/*
 * Shows one program from the schedule bar: setting ProgInfo stores the program and copies its
 * Title into the title text block, which is all the item displays.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NET2_Lib;

namespace LanneNor
{
    /// <summary>
    /// 편성표 막대의 프로그램 한 칸. 폭과 위치는 ucScheduleSelecter가 정한다.
    /// </summary>
    public partial class ucScheduleSelecterItem : UserControl
    {
        CProgram m_ProgInfo = null;

        public ucScheduleSelecterItem()
        {
            InitializeComponent();
        }

        public CProgram ProgInfo
        {
            get { return m_ProgInfo; }
            set
            {
                // The value must not be null, because its Title is read on the next line.
                m_ProgInfo = value;
                tbTitle.Text = m_ProgInfo.Title;
            }
        }
    }
}
