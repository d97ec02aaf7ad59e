/*
 * Reads a SAMI subtitle file into a header style and an ordered list of caption entries, then
 * looks up the captions to show at a given time. LoadSamiFile checks the opening tag and hands the
 * reader to HeadPaser for the HEAD section and to BodyPaser for the BODY section. Both keep
 * reading from the same StreamReader, so each consumes lines through its closing tag before
 * control returns. BodyPaser starts a CSAMIText at each SYNC line, and SYNCPaser and LineParser
 * strip tags from its text. Font tags can split one cue into several entries, and the extra
 * entries keep Time -1. FindText2Time relies on that order to return the last timed entry together
 * with its untimed followers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace LanneNor
{
    /// <summary>
    /// Plain style holder; Initialize restores the same values the field initializers set.
    /// </summary>
    class CFontStyle
    {
        private int size = 0;
        private string family = "";
        private string weight = "";
        private string color = "";
        private string background_color = "";
        private bool isBold = false;
        private bool isUnderLine = false;
        private bool isItalic = false;

        public void Initialize()
        {
            size = 0;
            family = "";
            weight = "";
            color = "";
            background_color = "";
            isBold = false;
            isUnderLine = false;
            isItalic = false;
        }

        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public string Family
        {
            get { return family; }
            set { family = value; }
        }

        public string Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public string BackgroundColor
        {
            get { return background_color; }
            set { background_color = value; }
        }

        public bool IsBold
        {
            get { return isBold; }
            set { isBold = value; }
        }

        public bool IsUnderLine
        {
            get { return isUnderLine; }
            set { isUnderLine = value; }
        }

        public bool IsItalic
        {
            get { return isItalic; }
            set { isItalic = value; }
        }
    }

    /// <summary>
    /// Style read from the HEAD section; the margins and font size hold whole numbers parsed from
    /// pt values.
    /// </summary>
    class CSAMIHeader
    {
        private string title = "";
        private int margin_left = 0;
        private int margin_right = 0;
        private int margin_top = 0;
        private int margin_bottom = 0;
        private string Text_Align = "center";
        /// <summary>
        /// Created in the constructor so that Initialize can reset it in place.
        /// </summary>
        public CFontStyle fontStyle;

        public CSAMIHeader()
        {
            fontStyle = new CFontStyle();
        }

        public void Initialize()
        {
            title = "";
            margin_left = 0;
            margin_right = 0;
            margin_top = 0;
            margin_bottom = 0;
            Text_Align = "center";
            fontStyle.Initialize();
        }
        
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public int MarginLeft
        {
            get { return margin_left; }
            set { margin_left = value; }
        }

        public int MarginRight
        {
            get { return margin_right; }
            set { margin_right = value; }
        }

        public int MarginTop
        {
            get { return margin_top; }
            set { margin_top = value; }
        }

        public int MarginBottom
        {
            get { return margin_bottom; }
            set { margin_bottom = value; }
        }

        public string TextAlign
        {
            get { return Text_Align; }
            set { Text_Align = value; }
        }
    }

    class CSAMIText
    {
        public string Text = "";
        /// <summary>
        /// -1 marks an entry opened by splitting a cue at a font tag or &amp;nbsp; rather than by a
        /// SYNC line.
        /// </summary>
        public double Time = -1;
        /// <summary>
        /// Stays null unless a &lt;font&gt; tag set a color for this entry, so readers must check
        /// it before use.
        /// </summary>
        public CFontStyle fontStyle;
    }

    /// <summary>
    /// Line-based SAMI reader that fills Header and the list Body in file order; it matches only
    /// the exact upper- or lower-case forms of each tag.
    /// </summary>
    class CSAMIParser
    {
        /// <summary>
        /// Set only at the end of a load that reached the end of the file or &lt;/SAMI&gt; without
        /// failing. Initialize clears it, and failure paths leave it false.
        /// </summary>
        private bool bActive;

        public CSAMIHeader Header;
        public List<CSAMIText> Body;

        public CSAMIParser()
        {
            Header = new CSAMIHeader();
            Body = new List<CSAMIText>();
            

        }

        public void Initialize()
        {
            Header.Initialize();
            Body.Clear();
            bActive = false;
        }

        public bool IsActive
        {
            get
            {
                return bActive;
            }
        }

        /// <summary>
        /// Clears any previous result first, so a failed load leaves an empty, inactive parser
        /// rather than the old file's captions. Returns false for a null name, a missing file, a
        /// missing opening tag or a failing section parser. Other exceptions show a message box and
        /// also return false.
        /// </summary>
        public bool LoadSamiFile(string filename)
        {
            Initialize();

            if (filename == null)
            {
                return false;
            }

            FileStream fs = null;
            StreamReader sr = null;

            try
            {
                if (false == File.Exists(filename))
                {
                    return false;
                }

                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                if (fs == null)
                {
                    return false;
                }
                //파일 오픈 
                sr = new StreamReader(fs, Encoding.Default);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                //싱크 파일 파싱 
                string readLine = "";               
                // The first line passes if it contains <SAMI>. Otherwise a second line is read and
                // must contain <sami>, and that line is consumed either way. For an empty file,
                // ReadLine returns null, and the IndexOf call on it throws into the catch below.
                if (sr.ReadLine().IndexOf("<SAMI>") < 0 && sr.ReadLine().IndexOf("<sami>") < 0)//처음 sami 폼 맞는지 체크 대소분자 상관없이 
                {
                    sr.Close();
                    fs.Close();
                    return false;
                }

                // Lines outside HEAD and BODY are read and ignored. The section parsers read on
                // from the same reader, so this loop resumes after each section's closing tag.
                while (sr.Peek() > -1)
                {
                    readLine = sr.ReadLine();
                    if(readLine.IndexOf("</sami>") >=0 || readLine.IndexOf("</SAMI>") >=0)
                        break;

                    if (readLine.IndexOf("<HEAD>") >= 0 || readLine.IndexOf("<head>") >= 0)
                    {
                        if (false == HeadPaser(sr))
                        {
                            sr.Close();
                            fs.Close();
                            return false;
                        }
                    }
                    else if (readLine.IndexOf("<BODY>") >= 0 || readLine.IndexOf("<body>") >= 0)
                    {
                        if (false == BodyPaser(sr))
                        {
                            sr.Close();
                            fs.Close();
                            return false;
                        }
                    }
                }
                sr.Close();
                fs.Close();

                bActive = true;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                bActive = false;

                if (sr != null)
                {
                    sr.Close();
                }

                if (fs != null)
                {
                    fs.Close();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Feeds each line up to &lt;/HEAD&gt; to ParserHeadLine and consumes the closing line.
        /// Only reading errors end in false, because ParserHeadLine catches its own exceptions.
        /// </summary>
        private bool HeadPaser(StreamReader sr)
        {
            string sLine="";
            try
            {
                while (sr.Peek() > -1)
                {
                    sLine = sr.ReadLine();
                    if (sLine.IndexOf("</HEAD>") >= 0 || sLine.IndexOf("</head>") >= 0)
                    {
                        break;
                    }
                    ParserHeadLine(sLine);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                return false;
            }

            return true;
        }
        /*
        <P Class=ENUSCC style="font-size: 20pt; 
        font-family: OpenSans; 
        font-weight: 900; 
        color: white; 
        background-color: black;">
        </P>
        <P Class=ENUSCC style="font-size: 20pt; font-family: OpenSans; font-weight: 900; color: white; background-color: black;">
        [fanfare]</P>
        */

        private void ParserHeadLine(string readline)
        {
            int start = 0;
            int end = 0;
            string findStr = "";
            string findStr2 = "";

            // Removes one recognized property per pass until the line is empty. Numeric properties
            // take the text between the name and the first "pt;" in the line, string properties
            // take the text up to the first ";", and the name through its terminator is then cut
            // out so the next pass finds the next property. For "font-size: 20pt; color: white;",
            // the first pass sets Size 20 (int.Parse accepts the leading space) and leaves "
            // color: white;". The second pass sets Color to " white", space included, and the
            // leftover " " matches nothing and clears the line.
            while (readline.Length > 0 )
            {
               #region my code
                try
                {
                    #region new version
                    if (readline.IndexOf("margin-left:") >= 0)
                    {
                        findStr = "margin-left:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf("pt;");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.MarginLeft = int.Parse(findStr2);
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 3);
                    }
                    else if (readline.IndexOf("margin-right:") >= 0)
                    {
                        findStr = "margin-right:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf("pt;");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.MarginRight = int.Parse(findStr2);
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 3);
                    }
                    else if (readline.IndexOf("margin-top:") >= 0)
                    {
                        findStr = "margin-top:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf("pt;");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.MarginTop = int.Parse(findStr2);
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 3);
                    }
                    else if (readline.IndexOf("margin-bottom:") >= 0)
                    {
                        findStr = "margin-bottom:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf("pt;");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.MarginBottom = int.Parse(findStr2);
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 3);
                    }
                    else if (readline.IndexOf("font-size:") >= 0)
                    {
                        findStr = "font-size:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf("pt;");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.fontStyle.Size = int.Parse(findStr2);
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 3);
                    }
                    else if (readline.IndexOf("text-align:") >= 0)
                    {
                        findStr = "text-align:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf(";");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.TextAlign = findStr2;
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end+1);
                    }
                    else if (readline.IndexOf("font-family:") >= 0)
                    {
                        findStr = "font-family:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf(";");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.fontStyle.Family = findStr2;
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 1);
                    }
                    else if (readline.IndexOf("font-weight:") >= 0)
                    {
                        findStr = "font-weight:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf(";");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.fontStyle.Weight = findStr2;
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 1);
                    }
                    else if (readline.IndexOf("font-color:") >= 0)
                    {
                        findStr = "font-color:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf(";");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.fontStyle.Color = findStr2;
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 1);
                    }
                    else if (readline.IndexOf("background-color:") >= 0)
                    {
                        findStr = "background-color:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf(";");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.fontStyle.BackgroundColor = findStr2;
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 1);
                    }
                    else if (readline.IndexOf("color:") >= 0)
                    {
                        // This branch comes after font-color: and background-color: because
                        // "color:" occurs inside both; placed earlier, it would take their values.
                        findStr = "color:";
                        start = readline.IndexOf(findStr);
                        end = readline.IndexOf(";");
                        findStr2 = readline.Substring(start + findStr.Length, end - (start + findStr.Length));
                        Header.fontStyle.Color = findStr2;
                        findStr = readline;
                        readline = findStr.Substring(0, start);
                        readline += findStr.Substring(end + 1);
                    }
                    #endregion
                    else if(readline.IndexOf("#STDPrn")>=0 || readline.IndexOf("#LargePrn")>=0 || readline.IndexOf("#SmallPrn")>=0)
                    {
                        // Lines with these class names, and lines with no recognized property,
                        // carry no header values and are dropped whole.
                        readline = "";
                    }
                    else
                        readline = "";
                }
                catch 
                {
                    // Any parse failure, such as text that is not a number before "pt;", drops the
                    // rest of the line, including properties not yet read.
                    readline = "";
                }

                #endregion
            }
        }

        /// <summary>
        /// Consumes lines up to &lt;/BODY&gt;. A new entry begins at each &lt;SYNC and is added to
        /// Body only when the next &lt;SYNC or &lt;/BODY&gt; comes, so the last cue is lost if
        /// &lt;/BODY&gt; is missing.
        /// </summary>
        private bool BodyPaser(StreamReader sr)
        {
            string sLine = "";
            // The cue being built; it stays null until the first SYNC line.
            CSAMIText samiText = null;

            while (sr.Peek() > -1)
            {
                try
                {
                    sLine = sr.ReadLine();

                    if (sLine.IndexOf("</BODY>") >= 0 || sLine.IndexOf("</body>") >= 0)
                    {
                        if (samiText != null)
                        {
                            Body.Add(samiText);
                        }
                        break;
                    }
                    // A comment is skipped whole: lines are read until one contains "-->", and
                    // reaching the end of the stream first fails the load. A comment that opens
                    // and closes on one line is skipped as a single line.
                    if (sLine.IndexOf("<!--") >= 0)
                    {
                        while (sLine.IndexOf("-->") < 0)
                        {
                            sLine = sr.ReadLine();
                            if (sr.Peek() < 0)
                            {
                                return false;
                            }
                        }
                    }
                    else if (sLine.IndexOf("<SYNC") >= 0)
                    {
                        if (samiText != null)
                        {
                            Body.Add(samiText);
                        }
                        // The new entry is assigned before parsing. If its start number fails to
                        // parse, the exception is swallowed below, the entry keeps Time -1, and
                        // later text lines still land in it.
                        samiText = new CSAMIText();
                        if (false == SYNCPaser(ref samiText, sLine, sr))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Text lines before the first SYNC reach LineParser with a null entry.
                        // Plain text there throws, and the empty catch below skips that line.
                        if (false == LineParser(ref samiText, sLine, sr))
                        {
                            return false;
                        }
                    }
                }
                catch
                { }
            }

            return true;
        }

        /// <summary>
        /// Expects the line to begin with exactly "&lt;SYNC Start=" and cuts that many characters,
        /// then takes the number up to the first "&gt;". "&lt;SYNC Start=276&gt;&lt;P
        /// Class=ENUSCC&gt;" sets Time 276 and hands "&lt;P Class=ENUSCC&gt;" to LineParser.
        /// Leading spaces or different spacing shift the cut, so the number fails to parse and the
        /// exception goes to BodyPaser.
        /// </summary>
        private bool SYNCPaser(ref CSAMIText samitext, string readLine, StreamReader sr)
        {
            string strTemp = "";
            string strNumber = "";
            string basestr = "<SYNC Start=";
            
            /*
            <SYNC Start=276>
            <P Class=ENUSCC>
            December 17th, 1863. I've just completed decoding the rest of
            ______ ALIEN DiG files from the Rosetta Project.
            </P>
            </SYNC>
            */
            strTemp = readLine.Substring(basestr.Length);//<SYNC Start 이부분은 빼줌 
            strNumber = strTemp.Substring(0, strTemp.IndexOf(">"));//숫자 참조 
            samitext.Time = double.Parse(strNumber);
            strTemp = strTemp.Substring(strTemp.IndexOf(">") + 1);

            if (false == LineParser(ref samitext, strTemp, sr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Consumes readLine piece by piece, stripping tags and appending text to samitext.
        /// Branches are tried in order, so a "&lt;P" anywhere in the line is removed before a font
        /// tag is looked at. The method recurses on the text before a &lt;font&gt;, &lt;/font&gt;
        /// or &lt;br&gt; tag so that text reaches the current entry first. samitext is passed by
        /// ref because font handling replaces it with a new entry, and BodyPaser must keep
        /// appending to that new entry. Always returns true; failures surface only as exceptions.
        /// </summary>
        private bool LineParser(ref CSAMIText samitext, string readLine, StreamReader sr)
        {
            string strFind = "";
            string strFind2 = "";
            int start = 0;
            int end = 0;

            while (readLine.Length > 0)
            {
                #region Parsing part                
                // The tag runs from "<P" to the first ">" anywhere in the line, and the text on
                // both sides is joined and parsed again.
                if (readLine.IndexOf("<P") >= 0)
                {
                    //하나의 라인 에서 여러 폰트가 쓰인경우를 대비하여 for문으로 처리 되도록 수정 
                    start = readLine.IndexOf("<P");
                    end = readLine.IndexOf(">");
                    strFind = readLine;
                    readLine = strFind.Substring(0, start);
                    readLine += strFind.Substring(end + 1);                    
                }
                else if (readLine.IndexOf("<font") >= 0)
                {
                    //하나의 라인 에서 여러 폰트가 쓰인경우를 대비하여 for문으로 처리 되도록 수정 
                    //list에 저장하는 형태이므로 이전까지 데이터는 저장. 
                    start = readLine.IndexOf("<font");
                    // Text before the tag belongs to the current entry, which is then closed and
                    // replaced by an untimed one. A tag at the very start of the line styles the
                    // current entry, so that entry keeps its SYNC time.
                    if (start > 0)
                    {
                        LineParser(ref samitext, readLine.Substring(0, start), sr);
                        readLine = readLine.Substring(start);
                        if (samitext != null)
                        {
                            Body.Add(samitext);
                        }
                        samitext = new CSAMIText();
                    }
                    samitext.fontStyle = new CFontStyle();
                    // The color is everything from "color=" up to the first ">". For <font
                    // color=red>Hi</font>, the entry gets Color "red" and Text "Hi", and the
                    // </font> branch then adds it to Body and opens an untimed entry. Quotes
                    // around the value stay in Color.
                    strFind = "color=";
                    start = readLine.IndexOf(strFind) + strFind.Length;
                    end = readLine.IndexOf('>');
                    strFind2 = readLine.Substring(start, end - start);
                    samitext.fontStyle.Color = strFind2;
                    strFind = readLine;
                    end = readLine.IndexOf(">");
                    readLine = strFind.Substring(end + 1);
                }
                else if (readLine.IndexOf("</font>") >= 0)
                {
                    //하나의 라인 에서 여러 폰트가 쓰인경우를 대비하여 for문으로 처리 되도록 수정 
                    //list에 저장하는 형태이므로 이전까지 데이터는 저장. 
                    strFind = "</font>";
                    start = readLine.IndexOf(strFind);
                    LineParser(ref samitext, readLine.Substring(0, start), sr);
                    readLine = readLine.Substring(start+ strFind.Length);
                    // Added even when its text is empty, so a </font> right after its <font> still
                    // adds an entry.
                    Body.Add(samitext);
                    samitext = new CSAMIText();
                }
                else if (readLine.IndexOf("<br>") >= 0)//오페라자막에서 문제가 되는부분 알테생성시에는 이루분 처리 필요 
                {
                    strFind = "<br>";
                    start = readLine.IndexOf(strFind);
                    LineParser(ref samitext, readLine.Substring(0, start), sr);
                    // A line break inside a cue becomes \r\n in Text, after the recursive call has
                    // appended the text before it.
                    samitext.Text += "\r\n";
                    readLine = readLine.Substring(start + strFind.Length);
                }
                else if (readLine.IndexOf("&nbsp;") >= 0)//오페라자막에서 문제가 되는부분 알테생성시에는 이루분 처리 필요                
                {
                    // "&nbsp;" replaces the entry's text and closes it only when something comes
                    // before it on the line; in both cases the rest of the line is thrown away.
                    if (samitext != null && readLine.IndexOf("&nbsp;") > 0)
                    {
                        samitext.Text = "&nbsp;";
                        Body.Add(samitext);
                        samitext = new CSAMIText();
                    }
                    readLine = "";
	            }
	            else if (readLine.IndexOf('<') >= 0)
	            {
                    // Any other tag, such as </P>, is cut from its "<" to the first ">", and the
                    // remainder is parsed again.
                    start = readLine.IndexOf('<');
                    end = readLine.IndexOf('>');
                    strFind = readLine;
                    readLine = strFind.Substring(0, start);
                    readLine += strFind.Substring(end + 1);                
                }
                else
                {
                    // Text is appended with no separator, so a cue spread over several lines joins
                    // them without a space unless the file has one.
                    samitext.Text += readLine;
                    readLine = "";
                }
                #endregion
            }

            return true;
              
        }
        
        /// <summary>
        /// Body must be sorted by time. Returns the last entry timed at or before the given time
        /// together with the untimed continuation entries that follow it. For entries timed 0, -1,
        /// 500 and a query of 600, that is the 500 entry plus any -1 entries after it. Returns null
        /// before a successful load.
        /// </summary>
        public List<CSAMIText> FindText2Time(double time)
        {
            if (!bActive)
            {
                return null;
            }

            List<CSAMIText> v_samitext = new List<CSAMIText>();

            foreach (CSAMIText samiText in Body)
            {
                // Stops at the first entry timed after the query; entries at -1 never stop the
                // scan.
                if (samiText.Time > time)
                {
                    break;
                }

                if (samiText.Time < 0)
                {
                    v_samitext.Add(samiText);
                }
                else
                {
                    // A timed entry drops the group collected so far and starts a new one.
                    v_samitext.Clear();
                    v_samitext.Add(samiText);
                }
            }
            return v_samitext;
        }
    }
}
