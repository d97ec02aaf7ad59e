/*
 * Loads the schedule list item's XAML; nothing else is set up here.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanneNor
{
    public partial class ucChBoxScheduleListItem : UserControl
    {
        public ucChBoxScheduleListItem()
        {
            InitializeComponent();
        }
    }
}
