/*
 * Writes small SAMI files to temp files and checks what CSAMIParser loads from them: the margin
 * and font size from the style block, and the list of text pieces in force at a given time. The
 * first test expects a three-cue file to give the first cue at 2000, two styled pieces at 4000 and
 * an empty list before the first cue. The second expects a file with no SAMI tag to load nothing
 * and to answer with null instead of a list.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using LanneNor;
using Xunit;

namespace LanneNor.Tests
{
    public class CSAMIParserTests
    {
        private static string WriteSmi(string text)
        {
            string path = Path.GetTempFileName();
            // The file is written with Encoding.Default, the system's default encoding.
            File.WriteAllText(path, text, Encoding.Default);
            return path;
        }

        [Fact]
        public void LoadSamiFile_GivesTheCueInForceAtATime()
        {
            string path = WriteSmi(
                "<SAMI>\n" +
                "<HEAD>\n" +
                "<STYLE TYPE=\"text/css\">\n" +
                "P { margin-left:8pt;\n" +
                "font-size:20pt; }\n" +
                "</STYLE>\n" +
                "</HEAD>\n" +
                "<BODY>\n" +
                "<SYNC Start=1000><P Class=KRCC>Hello<br>World\n" +
                "<SYNC Start=3000><P Class=KRCC>Plain <font color=\"#FFFF00\">Yellow</font>\n" +
                "<SYNC Start=5000><P Class=KRCC>&nbsp;\n" +
                "</BODY>\n" +
                "</SAMI>\n");
            try
            {
                CSAMIParser parser = new CSAMIParser();
                Assert.True(parser.LoadSamiFile(path));
                Assert.True(parser.IsActive);
                // 8 comes from margin-left:8pt and 20 from font-size:20pt in the P rule.
                Assert.Equal(8, parser.Header.MarginLeft);
                Assert.Equal(20, parser.Header.fontStyle.Size);

                // 2000 lies between Start=1000 and Start=3000, so the first cue is in force; its
                // br tag is expected to become "\r\n" inside a single piece.
                List<CSAMIText> cue = parser.FindText2Time(2000);
                Assert.Single(cue);
                Assert.Equal("Hello\r\nWorld", cue[0].Text);

                // 4000 lies between 3000 and 5000; the font tag splits the cue into two pieces,
                // and the colour is kept with its quotes as written.
                cue = parser.FindText2Time(4000);
                Assert.Equal("Plain ", cue[0].Text);
                Assert.Equal("Yellow", cue[1].Text);
                Assert.Equal("\"#FFFF00\"", cue[1].fontStyle.Color);

                // 500 is before the first SYNC, giving an empty list, unlike the null returned
                // when no file is loaded.
                Assert.Empty(parser.FindText2Time(500));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LoadSamiFile_WithoutSamiTag_LoadsNothing()
        {
            string path = WriteSmi("<HTML>\n<BODY>\n<SYNC Start=1000><P>Hello\n</BODY>\n</HTML>\n");
            try
            {
                CSAMIParser parser = new CSAMIParser();
                Assert.False(parser.LoadSamiFile(path));
                Assert.False(parser.IsActive);
                Assert.Empty(parser.Body);
                Assert.Null(parser.FindText2Time(2000));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
