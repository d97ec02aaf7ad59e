/*
 * Event data holding a media source as a Uri and as its local path string, kept in step by the two
 * setters, plus a media name.
 */
using System;

namespace LanneNor
{
	public class MediaEventArgs : EventArgs
	{
		private Uri uriMediaSource = null;
		public Uri MediaSource
		{
			get { return uriMediaSource; }
			set
			{
				// Setting the Uri also refreshes the path string from its LocalPath.
				uriMediaSource = value;
				this.szMediasource = uriMediaSource.LocalPath;
			}
		}

		string szMediasource = "";
		public string MediaSourceToString
		{
			get { return szMediasource; }
			set
			{
				szMediasource = value;
				uriMediaSource=new Uri(value);
			}
		}

		private string szMediaName = "";
		public string MediaName
		{
			get { return szMediaName; }
			set { szMediaName = value; }
		}
	}
}
