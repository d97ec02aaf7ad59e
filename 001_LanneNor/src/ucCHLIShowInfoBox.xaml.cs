/*
 * Fills a channel info box with a home link, which is hidden when the URL is empty, and one row
 * for each of today's programs in a CSchedule, each row giving start time and title.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NET2_Lib;

namespace LanneNor
{
    public partial class ucCHLIShowInfoBox : UserControl
    {
        public ucCHLIShowInfoBox()
        {
            InitializeComponent();
            chListItem.ShowControls(true);
            // The link starts disabled, and SetHomeURL changes only its visibility.
            HomeLinker.IsEnabled = false;
        }

        public void SetHomeURL(string szURL)
        {
            if (szURL.CompareTo("") == 0)
            {
                HomeLinker.Visibility = Visibility.Collapsed;
                return;
            }

            HomeLinker.SetHomeURL(szURL);
            HomeLinker.Visibility = Visibility.Visible;
        }

        public void SetSchedule(object o)
        {
            CSchedule schedule = (CSchedule)o;

            chListItem.imgBG.Visibility = Visibility.Visible;

            // Rows are cleared before the null checks, so a null schedule or a null program list
            // leaves the box empty instead of keeping old rows.
            listSchedule.Items.Clear();

            if (schedule == null) { return; }

            List<CProgram> listProgram = schedule.GetTodaySchedule();

            if (listProgram == null) { return; }

            int i = 0;

            for (i = 0; i < listProgram.Count; i++)
            {
                CProgram program = listProgram[i];
                ucChBoxScheduleListItem item = new ucChBoxScheduleListItem();

                // Rows 0, 2, 4 and so on get a dark gray background and odd rows keep the default,
                // which gives stripes.
                if (i % 2 == 0)
                    item.Background = new SolidColorBrush(Color.FromRgb(43, 43, 43));

                // With Hours 9, Minutes 5 and title News, the text is "09:05 News", and the full
                // title also becomes the tooltip.
                item.tbProgInfo.Text = string.Format("{0:d2}:{1:d2} {2}", program.StartTime.Hours, program.StartTime.Minutes, program.Title);
                item.ToolTip = program.Title;

                listSchedule.Items.Add(item);
            }
        }
    }
}
