/*
 * Writes a weekly schedule XML to a temp file and checks how CSchedule.LoadingScheduleXML fills
 * its per-day lists. Each Media element is expected to become one program with its title, start
 * and end times as TimeSpan, image as a Uri and explanation. The test also pins down how a bad
 * time is handled: Tuesday keeps only the entry before the bad one, later days still load, and
 * days absent from the file stay as empty lists.
 */
using System;
using System.IO;
using LanneNor;
using Xunit;

namespace LanneNor.Tests
{
    public class CScheduleTests
    {
        [Fact]
        public void LoadingScheduleXML_FillsEachDay_AndABadTimeEndsOnlyThatDay()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path,
                "<Schedule>" +
                "<Monday>" +
                "<Media><Title>아침뉴스</Title><sTime>06:00</sTime><eTime>07:30</eTime>" +
                "<Image>http://localhost/news.png</Image><explanation>오늘의 소식</explanation></Media>" +
                "<Media><Title>음악</Title><sTime>07:30</sTime><eTime>09:00</eTime></Media>" +
                "</Monday>" +
                "<Tuesday>" +
                "<Media><Title>첫곡</Title><sTime>08:00</sTime><eTime>09:00</eTime></Media>" +
                "<Media><Title>깨진시간</Title><sTime>8</sTime><eTime>09:00</eTime></Media>" +
                "<Media><Title>못읽음</Title><sTime>10:00</sTime><eTime>11:00</eTime></Media>" +
                "</Tuesday>" +
                "<Sunday>" +
                "<Media><Title>일요극장</Title><sTime>20:00</sTime><eTime>22:00</eTime></Media>" +
                "</Sunday>" +
                "</Schedule>");
            try
            {
                CSchedule schedule = new CSchedule();
                // A bad time inside one day still lets the whole load return true.
                Assert.True(schedule.LoadingScheduleXML(path));

                Assert.Equal(2, schedule.lMondaySch.Count);
                Assert.Equal("아침뉴스", schedule.lMondaySch[0].Title);
                Assert.Equal(new TimeSpan(6, 0, 0), schedule.lMondaySch[0].StartTime);
                Assert.Equal(new TimeSpan(7, 30, 0), schedule.lMondaySch[0].EndTime);
                // The Image text is expected as an absolute Uri built from that string.
                Assert.Equal(new Uri("http://localhost/news.png"), schedule.lMondaySch[0].UriImg);
                Assert.Equal("오늘의 소식", schedule.lMondaySch[0].Explanation);
                // The second Monday entry has no Image or explanation yet is still loaded.
                Assert.Equal("음악", schedule.lMondaySch[1].Title);

                // "8" can't be read as a time: Tuesday keeps what came before it and stops there.
                Assert.Single(schedule.lTuesdaySch);
                Assert.Equal("첫곡", schedule.lTuesdaySch[0].Title);

                // The days after it are still read.
                Assert.Single(schedule.lSundaySch);
                Assert.Equal(new TimeSpan(20, 0, 0), schedule.lSundaySch[0].StartTime);
                // Wednesday is not in the file, and its list must exist and be empty, since
                // Assert.Empty fails on null.
                Assert.Empty(schedule.lWednesdaySch);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
