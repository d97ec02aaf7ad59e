/*
 * Channel list control that builds or reuses ucChannelListItem rows for CChannel data and raises
 * ChannelSelected when a row or its play button is pressed. The info button toggles a detail
 * panel, CHLISIShowInfoBox, which two DispatcherTimers slide open or closed. On each 50 ms tick
 * the panel height grows or shrinks by a step scaled to the control's height. The slide stops at
 * the list area's height or at the 32-pixel floor. While the panel is fully open, the channel list
 * is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
namespace LanneNor
{
	public partial class ucLiveList : UserControl
	{
		public event SelChHandler ChannelSelected;
		public event EventHandler  GotMouseFocus;
		public ucLiveList()
		{
			InitializeComponent();
			InitTimer();
			InitEvent();
		}

		void InitEvent()
		{
			// The panel's own list item reuses the same play, row and info handlers, so its info
			// button closes the panel.
			this.CHLISIShowInfoBox.chListItem.btnPlay.Click += new RoutedEventHandler(btnPlay_Click);
			this.CHLISIShowInfoBox.chListItem.MouseDown += new MouseButtonEventHandler(chListItem_MouseDown);
			this.CHLISIShowInfoBox.chListItem.btnInfo.Click += new RoutedEventHandler(btnInfo_Click);
			this.CHLISIShowInfoBox.btnClose.Click += new RoutedEventHandler(btnClose_Click);

			this.lbChannel.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(lbChannel_GotKeyboardFocus);
			this.SizeChanged += new SizeChangedEventHandler(ucLiveList_SizeChanged);
		}

		void ucLiveList_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (this.CHLISIShowInfoBox.IsVisible)
			{
				// The panel is resized only while visible, so a collapsed panel keeps its 32-pixel
				// resting height.
				this.CHLISIShowInfoBox.Height = e.NewSize.Height;
			}
		}

		void lbChannel_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (this.GotMouseFocus != null)
			{
				this.GotMouseFocus(null, null);
			}
		}

		void btnClose_Click(object sender, RoutedEventArgs e)
		{
			// Passing nulls works because the panel is visible when its close button is clicked,
			// so the info handler takes the hide branch and never reads e.Source.
			this.btnInfo_Click(null, null);
		}

		void chListItem_MouseDown(object sender, MouseButtonEventArgs e)
		{
			
			// A press on a row counts as a press on that row's play button.
			ucChannelListItem ch = sender as ucChannelListItem;
			btnPlay_Click(ch.btnPlay, null);
		}

		DispatcherTimer dtShowChInfoBox;
		DispatcherTimer dtHidenChInfoBox;
		ucChannelListItem selChItem = null;
		/// <summary>
		/// Step per tick is BaseMoveGap * ActualHeight / BaseWidthSize, so a control 720 pixels
		/// high moves 50 * 720 / 360 = 100 pixels per tick.
		/// </summary>
		static readonly double BaseWidthSize = 360;
		static readonly double BaseMoveGap = 50;

		private void InitTimer()
		{
			this.dtShowChInfoBox = new DispatcherTimer();
			this.dtShowChInfoBox.Interval = TimeSpan.FromSeconds(0.05);
			this.dtShowChInfoBox.Tick += new EventHandler(dtShowChInfoBox_Tick);

			this.dtHidenChInfoBox = new DispatcherTimer();
			this.dtHidenChInfoBox.Interval = TimeSpan.FromSeconds(0.05);
			this.dtHidenChInfoBox.Tick += new EventHandler(dtHidenChInfoBox_Tick);
		}

		void dtHidenChInfoBox_Tick(object sender, EventArgs e)
		{
			double dHeight = this.CHLISIShowInfoBox.ActualHeight;
			dHeight -= BaseMoveGap * this.ActualHeight / BaseWidthSize;

			// Below the floor the panel snaps to 32 and collapses, and the timer stops; 32 is also
			// the height a show starts from.
			if (32 > dHeight)
			{
				this.CHLISIShowInfoBox.Height = 32;
				this.CHLISIShowInfoBox.Visibility = Visibility.Collapsed;
				dtHidenChInfoBox.Stop();
			}
			else
			{
				this.CHLISIShowInfoBox.Height = dHeight;
			}
		}

		void dtShowChInfoBox_Tick(object sender, EventArgs e)
		{
			// A cleared selection halts a show that is still running, so the show timer does not
			// keep growing the panel while the hide timer shrinks it.
			if (null == selChItem)
			{
				this.dtShowChInfoBox.Stop();
				return;
			}

			double dHeight = this.CHLISIShowInfoBox.ActualHeight;

			dHeight += BaseMoveGap * this.ActualHeight / BaseWidthSize;

			// The height is clamped to the list area, and the list is hidden only once the panel
			// covers it fully.
			if (this.gChList.ActualHeight < dHeight)
			{
				this.CHLISIShowInfoBox.Height = this.gChList.ActualHeight;
				this.dtShowChInfoBox.Stop();
				this.lbChannel.Visibility = Visibility.Hidden;
			}
			else
			{
				this.CHLISIShowInfoBox.Height = dHeight;
			}
		}

		public void AddChItem(object o)
		{
			// o must be a CChannel.
			CChannel info=(CChannel)o;
			ucChannelListItem chi = new ucChannelListItem();
			chi.imgBG.Visibility = Visibility.Visible;
			// The play button carries the channel, while the info button carries the row, which
			// btnInfo_Click reads back through e.Source.
			chi.Tag = info;
			chi.btnPlay.Tag = info;
			chi.btnPlay.Click += new RoutedEventHandler(btnPlay_Click);
			chi.btnInfo.Tag  = chi;
			chi.btnInfo.Click += new RoutedEventHandler(btnInfo_Click);
			chi.ContentNone += new EventHandler(chTabHeader_ContentNone);
			chi.MouseDown += new MouseButtonEventHandler(chi_MouseDown);
			chi.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			chi.tbTitle.Text = info.Title;
			chi.ToolTip = info.Title;
			if (null != info)
			{
				// {0:d2} pads the number to two digits, so 7 becomes 07.
				chi.tbChNum.Text = string.Format("{0:d2}", info.ChNum);
				if (null != info.ImageS)
				{
					try
					{
						BitmapImage myBitmapImage = new BitmapImage();
						myBitmapImage.BeginInit();
						// OnLoad decodes the whole image during EndInit; any failure leaves the
						// row without an icon.
						myBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
						myBitmapImage.UriSource = info.ImageS;
						myBitmapImage.EndInit();
						chi.imgChItem.Source = myBitmapImage;
					}
					catch (Exception ex) 
					{
						chi.imgChItem.Source = null;
					}
				}
			}
			lbChannel.Items.Add(chi);
		}

		void chi_MouseDown(object sender, MouseButtonEventArgs e)
		{
			
			ucChannelListItem ch = sender as ucChannelListItem;
			btnPlay_Click(ch.btnPlay, null);
		}

		void chTabHeader_ContentNone(object sender, EventArgs e)
		{
			// A row reporting that it has no content removes itself from the list.
			lbChannel.Items.Remove(sender);
		}

		void btnPlay_Click(object sender, RoutedEventArgs e)
		{
			// Nothing happens without a listener, and channels without a ChannelURL are ignored.
			if (null == this.ChannelSelected)
				return;
			SelChEventArgs arg = new SelChEventArgs();
			Button btn = sender as Button;
			arg.ChInfo = btn.Tag;
			if (((CChannel)arg.ChInfo).ChannelURL == null)
			{
				return;
			}
			
			this.ChannelSelected(this, arg);
		}

		void btnInfo_Click(object sender, RoutedEventArgs e)
		{
			// When the panel is not visible it is filled and opened; otherwise the hide animation
			// starts.
			if (Visibility.Visible != this.CHLISIShowInfoBox.Visibility)
			{
				// A Tag that is not a row leaves the panel closed.
				selChItem = ((Button)e.Source).Tag  as ucChannelListItem;
				if (null == selChItem)
					return;

				CChannel info = selChItem.Tag as CChannel;

				//하단 프로그램 정보 표시
				this.CHLISIShowInfoBox.chListItem.btnPlay.Tag = selChItem.Tag;
				this.CHLISIShowInfoBox.chListItem.tbTitle.Text = info.Title;
				this.CHLISIShowInfoBox.chListItem.tbChNum.Text = string.Format("{0:d2}", info.ChNum);
				if (null != info.ImageS)
				{
					try
					{
						BitmapImage myBitmapImage = new BitmapImage();
						myBitmapImage.BeginInit();
						myBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
						myBitmapImage.UriSource = info.ImageS;
						myBitmapImage.EndInit();
						this.CHLISIShowInfoBox.chListItem.imgChItem.Source = myBitmapImage;
					}
					catch (Exception ex)
					{
						this.CHLISIShowInfoBox.chListItem.imgChItem.Source = null;
					}
				}
				else
				{
					this.CHLISIShowInfoBox.chListItem.imgChItem.Source = null;
				}
				CHLISIShowInfoBox.tbInfo.Text = info.Explanation;
				CHLISIShowInfoBox.SetSchedule(info.Schedule);
				CHLISIShowInfoBox.SetHomeURL(info.Link);

				//창 보여 주기
				this.CHLISIShowInfoBox.Height = 32;
				this.CHLISIShowInfoBox.Visibility = Visibility.Visible;

				this.CHLISIShowInfoBox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
				this.dtShowChInfoBox.Start();
			}
			else
			{
				BeginAni_HidenChInfobox();
			}
		}

		public void ClearItem()
		{
			lbChannel.Items.Clear();
		}
		public void BeginAni_HidenChInfobox()
		{
			// Clearing the selection stops any running show on its next tick, and the list
			// reappears before the panel shrinks toward the bottom.
			selChItem = null;
			this.lbChannel.Visibility = Visibility.Visible;
			this.CHLISIShowInfoBox.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			this.dtHidenChInfoBox.Start();
		}

		public void ChangeItems(object o)
		{
			// Open details are closed first, because the rows are about to change.
			if (Visibility.Visible == this.CHLISIShowInfoBox.Visibility)
			{
				BeginAni_HidenChInfobox();
			}
			List<CChannel> list_ch = o as List<CChannel>;
			CChannel info = null;
			ucChannelListItem chi = null;

			// Existing rows are reused in order, and extra rows are created as needed; leftover
			// rows receive null rather than being removed here.
			for (int i = 0; i < list_ch.Count; ++i)
			{
				info = list_ch[i];
				if (i < lbChannel.Items.Count)
				{
					chi = lbChannel.Items[i] as ucChannelListItem;
					chi.SetNextItem(info);
				}
				else
				{
					// Button Tags are not set here, so play and info depend on whatever
					// SetNextItem assigns.
					chi = new ucChannelListItem();
					chi.btnPlay.Click += new RoutedEventHandler(this.btnPlay_Click);
					chi.btnInfo.Click += new RoutedEventHandler(this.btnInfo_Click);
					chi.ContentNone += new EventHandler(chTabHeader_ContentNone);
					chi.SetNextItem(info);
					chi.Focusable = false;
					lbChannel.Items.Add(chi);
				}
			}

			for (int i = list_ch.Count; i < lbChannel.Items.Count; ++i)
			{
				chi = lbChannel.Items[i] as ucChannelListItem;
				chi.SetNextItem(null);
			}
		}
	}
}
