/*
 * Loads a weekly broadcast schedule from XML into seven per-day lists of CProgram and returns the
 * list for the current local weekday. LoadingScheduleXML walks the document with a single
 * XmlTextReader and passes that same reader to ParserSchedule at each day element, which passes it
 * to ParserMedia at each Media element. Each helper advances the shared reader, so its caller
 * resumes right after the closing tag where the helper stopped. ParserMedia fills one program from
 * its child elements and uses StrToTime to turn "HH:MM" text into a TimeSpan. Until
 * LoadingScheduleXML runs, GetTodaySchedule returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NET2_Lib;

namespace LanneNor
{
    class CSchedule
    {
        //월, 화, 수, 목, 금, 토, 일의 스케줄을 관리하는 변수

        public List<CProgram> lMondaySch;       //월
        public List<CProgram> lTuesdaySch;      //화
        public List<CProgram> lWednesdaySch;    //수
        public List<CProgram> lThursdaySch;     //목
        public List<CProgram> lFridaySch;       //금
        public List<CProgram> lSaturdaySch;     //토
        public List<CProgram> lSundaySch;       //일

        //생성자에서 초기화
        public CSchedule()
        {
            // Every list starts empty, so a day missing from the XML yields an empty schedule
            // rather than null.
            lMondaySch = new List<CProgram>();
            lTuesdaySch = new List<CProgram>();
            lWednesdaySch = new List<CProgram>();
            lThursdaySch = new List<CProgram>();
            lFridaySch = new List<CProgram>();
            lSaturdaySch = new List<CProgram>();
            lSundaySch = new List<CProgram>();
        }

        public bool LoadingScheduleXML(string scheduleXMLpath)
        {
            XmlTextReader tr = null;

            try
            {
                tr = new XmlTextReader(scheduleXMLpath);
                // With no resolver, the reader does not fetch external resources such as DTDs
                // referenced by the file.
                tr.XmlResolver = null;

                // Elements other than the seven day names are read past without effect. Parsed
                // programs are appended, so loading a second file adds to the lists instead of
                // replacing them.
                while(tr.Read())
                {
                    //</Schedule>이면 exit;
                    if (tr.NodeType == XmlNodeType.EndElement && tr.Name == "Schedule")
                    {
                        break;
                    }

                    //<Monday>일때는 월 처리
                    if (tr.NodeType == XmlNodeType.Element)
                    {
                        if (tr.Name == "Monday")
                        {
                            // The reader is passed by reference and comes back positioned on the
                            // day's closing tag. A false result only means the day was cut short
                            // by an exception; programs added before the failure stay in the list.
                            if (!ParserSchedule(ref tr, ref lMondaySch))
                            {
                                continue;
                            }
                        }
                        else if (tr.Name == "Tuesday")
                        {
                            if (!ParserSchedule(ref tr, ref lTuesdaySch))
                            {
                                continue;
                            }
                        }
                        else if (tr.Name == "Wednesday")
                        {
                            if (!ParserSchedule(ref tr, ref lWednesdaySch))
                            {
                                continue;
                            }
                        }
                        else if (tr.Name == "Thursday")
                        {
                            if (!ParserSchedule(ref tr, ref lThursdaySch))
                            {
                                continue;
                            }
                        }
                        else if (tr.Name == "Friday")
                        {
                            if (!ParserSchedule(ref tr, ref lFridaySch))
                            {
                                continue;
                            }
                        }
                        else if (tr.Name == "Saturday")
                        {
                            if (!ParserSchedule(ref tr, ref lSaturdaySch))
                            {
                                continue;
                            }
                        }
                        else if (tr.Name == "Sunday")
                        {
                            if (!ParserSchedule(ref tr, ref lSundaySch))
                            {
                                continue;
                            }
                        }
                    }
                }

            }
            finally
            {
                // Reader exceptions such as a missing file or malformed XML are not caught here
                // and propagate to the caller after the reader is closed. The method returns true
                // whenever no exception escapes.
                if (tr != null)
                    tr.Close();
            }
            return true;
        }

        //오늘 방송 스케줄을 반환하는 메서드
        public List<CProgram> GetTodaySchedule()
        {
            // Uses local time, so the chosen day follows the machine's time zone. The stored list
            // itself is returned, so changes made by a caller alter the schedule.
            DateTime now = DateTime.Now;

            if (now.DayOfWeek == DayOfWeek.Monday)
                return this.lMondaySch;
            else if (now.DayOfWeek == DayOfWeek.Tuesday)
                return this.lTuesdaySch;
            else if (now.DayOfWeek == DayOfWeek.Wednesday)
                return this.lWednesdaySch;
            else if (now.DayOfWeek == DayOfWeek.Thursday)
                return this.lThursdaySch;
            else if (now.DayOfWeek == DayOfWeek.Friday)
                return this.lFridaySch;
            else if (now.DayOfWeek == DayOfWeek.Saturday)
                return this.lSaturdaySch;

            return this.lSundaySch;	// Sunday
        }

        //SchedulerXML파서 -> List<프로그램> 리스트
        protected bool ParserSchedule(ref XmlTextReader tr, ref List<CProgram> lp)
        {
            if (tr == null)
            {
                return false;
            }

            //임시 객체를 생성해서 읽은데 넣은후 add
            CProgram cm = null;

            try
            {
                // Any day's closing tag ends the loop, not just the one that was opened. A day
                // element with no Media children adds nothing.
                while (tr.Read())
                {
                    //끝나는 태그 </Monday~~>
                    if (tr.NodeType == XmlNodeType.EndElement &&
                        (tr.Name == "Monday" || tr.Name == "Tuesday" ||
                        tr.Name == "Wednesday" || tr.Name == "Thursday" ||
                        tr.Name == "Friday" || tr.Name == "Saturday" ||
                        tr.Name == "Sunday"))
                    {
                        break;
                    }
                    else if (tr.NodeType == XmlNodeType.Element)
                    {
                        //미디아 정보를 얻어옴
                        if (tr.Name == "Media")
                        {
                            // The program is added only after ParserMedia returns normally. If
                            // parsing throws, this program is dropped and the catch below reports
                            // failure.
                            cm = new CProgram();
                            ParserMedia(ref tr, ref cm);
                            lp.Add(cm);
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected void ParserMedia(ref XmlTextReader tr, ref CProgram prog)
        {
            if (tr == null)
                return;

            string ielename = ""; //Element 이름
            TimeSpan timetemp = new TimeSpan(0);

            // Text nodes are matched to the most recent start element. Child elements with other
            // names are ignored, and a field missing from the XML keeps CProgram's default value.
            while (tr.Read())
            {
                if (tr.NodeType == XmlNodeType.EndElement && tr.Name == "Media")
                    break;

                if (tr.NodeType == XmlNodeType.Element)
                {
                    ielename = tr.Name;
                }
                else if (tr.NodeType == XmlNodeType.Text)
                {
                    if (ielename == "Title")
                    {
                        prog.Title = tr.Value;
                    }
                    else if (ielename == "sTime")
                    {
                        // A malformed time throws out of this method, and ParserSchedule's catch
                        // ends the whole day.
                        StrToTime(tr.Value, ref timetemp);
                        prog.StartTime = timetemp;
                    }
                    else if (ielename == "eTime")
                    {
                        StrToTime(tr.Value, ref timetemp);
                        prog.EndTime = timetemp;
                    }
                    else if (ielename == "Image")
                    {
                        // An empty Image value is skipped. A string that Uri cannot parse is
                        // ignored, leaving UriImg unchanged, so a bad image does not drop the
                        // program.
                        try
                        {
                            if (tr.Value.CompareTo("") != 0)
                                prog.UriImg = new Uri(tr.Value);
                        }
                        catch
                        {
                        }
                    }
                    else if (ielename == "explanation")
                    {
                        prog.Explanation = tr.Value;
                    }
                }
            }
        }

        protected void StrToTime(string szTime, ref TimeSpan dt)
        {
            string hour = "";
            string min = "";

            // Hours come from characters 0–1 and minutes from characters 3–4, while the separator
            // at index 2 is never checked. For example, "09:30" gives 9 h 30 m. A string shorter
            // than five characters throws ArgumentOutOfRangeException, and non-numeric digits
            // throw FormatException.
            hour = szTime.Substring(0, 2);
            min = szTime.Substring(3, 2);

            dt = new TimeSpan(Int32.Parse(hour), Int32.Parse(min), 0);
        }
    }
}
