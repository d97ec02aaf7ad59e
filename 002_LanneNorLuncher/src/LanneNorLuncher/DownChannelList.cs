using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LanneNorLuncher
{
    /// <summary>
    /// This Class Download Channel List File
    /// Content func's process can't change.  
    /// 채널 리스트 파일을 다운로드하는 클래스 입니다. 
    /// 내용상의 기능들은 변경될수 없습니다.
    /// </summary>
    public class DownChannelList: CNetwork 
    {
      

        /// <summary>
        /// Both paths are built once, when the type is initialized, from ProgPath as it was at that
        /// moment.
        /// </summary>
        static readonly string ChannelListPath
           = string.Format("{0}\\ChannelList.xml", CRegistry.ProgPath);

        static readonly string OldChannelListPath
           = string.Format("{0}\\ChannelListOld.xml", CRegistry.ProgPath);

        public void DoLoad()
        {
        }
    }
}
