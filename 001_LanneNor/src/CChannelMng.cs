/*
 * Parses ChannelList.xml from the program folder into channel groups, which are kept by one shared
 * instance. A single forward pass with XmlTextReader tracks the current group, the current channel
 * and the name of the last opened element, and routes each text node to the right field. Schedule
 * files are not fetched from their URLs; they are read from the local Channel folder, which
 * CUpdateChannel fills. A reload replaces the previous list; a missing file leaves it empty, and a
 * parse error keeps whatever was read before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace LanneNor
{
    /// <summary>
    /// 채널 하나의 정보 (ChannelList.xml의 Channel 항목)
    /// </summary>
    internal class CChannel
    {
        /// <summary>
        /// Stays 0 when the ChNum text is not an integer, because TryParse writes 0 on failure.
        /// </summary>
        public int ChNum;
        public string Title = "";
        public string Explanation = "";
        public string Link = "";
        /// <summary>
        /// These Uri fields stay null unless the element text is an absolute URI (see ToUri).
        /// </summary>
        public Uri ChannelURL;
        public Uri ImageS;
        public Uri ImageL;
        /// <summary>
        /// Null unless the local schedule file exists and loads without throwing.
        /// </summary>
        public CSchedule Schedule;
    }

    /// <summary>
    /// 채널 그룹 하나 (ucMediaList의 탭 하나)
    /// </summary>
    internal class CChannels
    {
        /// <summary>
        /// Taken from an Image element inside Channels but outside any Channel.
        /// </summary>
        public Uri uriImg;
        public List<CChannel> listChannels = new List<CChannel>();
    }

    /// <summary>
    /// ChannelList.xml을 읽어 채널 그룹들을 관리한다.
    /// </summary>
    internal class CChannelMng
    {
        /// <summary>
        /// Created eagerly; the private constructor keeps it the only instance.
        /// </summary>
        public static readonly CChannelMng Instance = new CChannelMng();

        public List<CChannels> listChMng = new List<CChannels>();

        private CChannelMng()
        {
        }

        public void LoadChannelXML()
        {
            // Cleared first so a reload does not append to the old groups, and so a missing file
            // yields an empty list.
            listChMng.Clear();

            string strPath = string.Format("{0}\\ChannelList.xml", CRegistry.ProgPath);
            if (!File.Exists(strPath))
                return;

            XmlTextReader tr = null;
            CChannels channels = null;
            CChannel ch = null;
            // Name of the innermost element opened since the last end tag; each end tag resets it,
            // so text is only attributed to an element still open.
            string ielename = "";

            try
            {
                tr = new XmlTextReader(strPath);
                // With no resolver the reader does not fetch external DTDs or entities.
                tr.XmlResolver = null;

                while (tr.Read())
                {
                    if (tr.NodeType == XmlNodeType.Element)
                    {
                        ielename = tr.Name;
                        // A Channel outside any Channels is not created, since channels is null,
                        // and its child text is then dropped because ch is null.
                        if (tr.Name == "Channels")
                        {
                            channels = new CChannels();
                            listChMng.Add(channels);
                        }
                        else if (tr.Name == "Channel" && channels != null)
                        {
                            ch = new CChannel();
                            channels.listChannels.Add(ch);
                        }
                    }
                    else if (tr.NodeType == XmlNodeType.EndElement)
                    {
                        // Resetting the current object on its end tag stops text that follows from
                        // being written into a finished channel or group.
                        if (tr.Name == "Channel")
                            ch = null;
                        else if (tr.Name == "Channels")
                            channels = null;
                        ielename = "";
                    }
                    else if (tr.NodeType == XmlNodeType.Text)
                    {
                        // For example, in Channels > Image, then Channel > ChNum = 5, the image
                        // URI goes to the group and 5 goes to the channel.
                        if (ch != null)
                            ParserChannel(ch, ielename, tr.Value);
                        else if (channels != null && ielename == "Image")
                            channels.uriImg = ToUri(tr.Value);
                    }
                }
            }
            catch
            {
                // 읽다가 깨진 파일은 읽은 곳까지만 쓴다.
            }
            finally
            {
                // Closed in finally so the file handle is released after a parse error as well.
                if (tr != null)
                    tr.Close();
            }
        }

        /// <summary>
        /// Element names that are not listed below are ignored.
        /// </summary>
        private void ParserChannel(CChannel ch, string ielename, string value)
        {
            if (ielename == "ChNum")
            {
                int.TryParse(value, out ch.ChNum);
            }
            else if (ielename == "Title")
            {
                ch.Title = value;
            }
            else if (ielename == "URL")
            {
                ch.ChannelURL = ToUri(value);
            }
            else if (ielename == "ImageS")
            {
                ch.ImageS = ToUri(value);
            }
            else if (ielename == "ImageL")
            {
                ch.ImageL = ToUri(value);
            }
            else if (ielename == "Explanation")
            {
                ch.Explanation = value;
            }
            else if (ielename == "Link")
            {
                ch.Link = value;
            }
            else if (ielename == "Schedule")
            {
                Uri uri = ToUri(value);
                if (uri == null)
                    return;
                // Only the last path segment of the schedule URL is used: a URL ending in
                // /ch05.xml maps to ProgPath\Channel\ch05.xml.
                string strFile = string.Format("{0}\\Channel\\{1}", CRegistry.ProgPath, Path.GetFileName(uri.OriginalString));
                if (!File.Exists(strFile))
                    return;
                CSchedule sch = new CSchedule();
                // Schedule is assigned only after a successful load, so a broken file leaves it
                // null rather than half filled.
                try
                {
                    sch.LoadingScheduleXML(strFile);
                    ch.Schedule = sch;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Trim drops the spaces and line breaks around element text; relative or malformed values
        /// give null.
        /// </summary>
        private static Uri ToUri(string value)
        {
            Uri uri;
            if (Uri.TryCreate(value.Trim(), UriKind.Absolute, out uri))
                return uri;
            return null;
        }
    }
}
