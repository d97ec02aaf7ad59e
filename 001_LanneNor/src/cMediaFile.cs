/*
 * Record for a media file holding a number, the same number as a string, a name and a path.
 */
using System.Net.Sockets;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
namespace LanneNor
{
	class CMediaFile
	{
		public CMediaFile()
		{
			number = 0;
			namePath = "";
			no = "";
			name = "";
		}

		public int Number
		{
			get { return number; }
			// Number and No mirror each other, so setting one rewrites the other.
			set { number = value; no = number.ToString(); }
		}

		public string No
		{
			get { return no; }
			// int.Parse throws on a non-numeric or null string; no is already assigned by then
			// while number keeps its old value.
			set { no = value; number = int.Parse(no); }
		}
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string NamePath
		{
			get { return namePath; }
			set { namePath = value; }
		}

		private int number;
		private string namePath = "";
		private string no = "";
		private string name = "";
	}
}
