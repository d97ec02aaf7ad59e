using System;

namespace NET2_Lib
{
    /// <summary>
    /// 편성표의 프로그램 하나 (CSchedule이 Media 항목마다 만든다)
    /// </summary>
    public class CProgram
    {
        public string Title = "";
        public string Explanation = "";
        public TimeSpan StartTime;
        public TimeSpan EndTime;
        public Uri UriImg;
    }
}
