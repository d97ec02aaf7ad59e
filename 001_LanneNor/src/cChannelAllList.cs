/*
 * Flattens the channels of every group held by the CChannelMng singleton into one list, exposed
 * through the list property.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
namespace LanneNor
{	
	class CChannelAllList
	{
		List<CChannel> dicCh;
		public CChannelAllList()
		{
			dicCh = new List<CChannel>();
		}

		public void LoadDicCh()
		{
			// Clearing first makes each load replace the earlier contents instead of appending
			// duplicates.
			dicCh.Clear();
			CChannelMng ch_mng = CChannelMng.Instance;

			foreach (CChannels tag_Channels in ch_mng.listChMng)
			{
				foreach (CChannel ch in tag_Channels.listChannels)
				{
					dicCh.Add(ch);
				}
			}
		}
		public List<CChannel> list
		{
			get
			{
				return dicCh;
			}
		}

	}
}
