/*
 * Stores the application's settings as string values under the current user's registry hive and
 * exposes them as static properties. Each property reads through a typed getter for bool, double,
 * int or string, and writes through an overload of SetReg that first turns the value into text:
 * booleans become "true" or "false", and numbers use the current culture. Every helper catches its
 * own exceptions and shows the message in a centered MessageDlg. In that catch path a read returns
 * false, 0 or "", so a failed read looks the same as a stored default. Some setters also change
 * other values: auto-start writes the Windows Run entry, and unlocking the window size resets the
 * stored size. InitizeValue writes a full default set through these setters.
 */
using System;
using System.Globalization;
using System.Windows;
using Microsoft.Win32;

namespace LanneNor
{
    public static class CRegistry
    {
        /// <summary>
        /// Full key path including the hive name, which is the form Registry.GetValue and
        /// Registry.SetValue expect; the MusicSlider and Sami keys sit below it.
        /// </summary>
        public const string m_Path_Root = @"HKEY_CURRENT_USER\Software\LanneNor";
        private const string m_Path_MusicSlider = @"HKEY_CURRENT_USER\Software\LanneNor\MusicSlider";
        private const string m_Path_Sami = @"HKEY_CURRENT_USER\Software\LanneNor\Sami";
        private const string m_Path_AutoRun = @"HKEY_CURRENT_USER\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
        /// <summary>
        /// Size written back to WindowWidth and WindowHeight whenever IsLockWindowSize is set to
        /// false.
        /// </summary>
        public const Double WINDOW_WIDTH_DEFAULT = 658;
        public const Double WINDOW_HEIGHT_DEFAULT = 378;



        /// <summary>
        /// Reads a flag stored as text. The match ignores case, so "True" and "TRUE" read as true,
        /// while any other text, a missing value or a missing key reads as false. A stored value
        /// that is not a string makes the cast throw, which lands in the catch and also gives
        /// false.
        /// </summary>
        private static bool GetReg(string keyName, string valueName)
        {
            try
            {
                string value = "";
                // Registry.GetValue returns null when the key is missing; that reads as "".
                value = (string)Registry.GetValue(keyName, valueName, "") ?? "";
                value = value.ToLower();
                if (value.CompareTo("true") == 0)
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                // Every helper reports errors this way: the modal dialog blocks the caller until
                // it is dismissed, and a read then falls back to its default.
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Writes "true" or "false". A separator in valueName moves its leading part into the key
        /// path: with valueName "Sami/align", the value "align" is written under keyName\Sami. The
        /// last separator decides the split, and "/" is checked before "\". Registry.SetValue
        /// creates missing keys, so the first write of a setting also creates its key.
        /// </summary>
        private static void SetReg(string keyName, string valueName, Boolean IsValue)
        {
            try
            {
                string strKeyName = keyName;
                string strValueName = valueName;

                int n_Index = 0;
                if (valueName.IndexOf("/") >= 0)
                {
                    n_Index = valueName.LastIndexOf("/");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }
                else if (valueName.IndexOf(@"\") >= 0)
                {
                    n_Index = valueName.LastIndexOf(@"\");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }
                if (IsValue)
                    Registry.SetValue(strKeyName, strValueName, "true");
                else
                    Registry.SetValue(strKeyName, strValueName, "false");
            }
            catch (Exception e)
            {
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
            }
        }


        private static double GetRegDouble(string keyName, string valueName)
        {
            try
            {
                string value = (string)Registry.GetValue(keyName, valueName, "0");
                return Convert.ToDouble(value);
            }
            catch(Exception e)
            {
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
                return 0;
            }
        }

        /// <summary>
        /// Formats with the current culture: 5.0 is stored as "5", and 0.5 as "0.5" or "0,5"
        /// depending on the decimal separator.
        /// </summary>
        private static void SetReg(string keyName, string valueName, double dValue)
        {
            try
            {
                string strKeyName = keyName;
                string strValueName = valueName;

                int n_Index = 0;
                if (valueName.IndexOf("/") >= 0)
                {
                    n_Index = valueName.LastIndexOf("/");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }
                else if (valueName.IndexOf(@"\") >= 0)
                {
                    n_Index = valueName.LastIndexOf(@"\");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }

                Registry.SetValue(strKeyName, strValueName, string.Format("{0}",dValue));
            }
            catch (Exception e)
            {
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Parses with Convert.ToInt16, so only -32768 to 32767 fit. A larger stored number throws
        /// an overflow, shows the dialog and reads as 0. A missing key gives null, which converts
        /// to 0.
        /// </summary>
        private static int GetRegInt(string keyName, string valueName)
        {
            try
            {
                string value = (string)Registry.GetValue(keyName, valueName, "0");
                return Convert.ToInt16(value);
            }
            catch (Exception e)
            {
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
                return 0;
            }
        }

        private static void SetReg(string keyName, string valueName, int nValue)
        {
            try
            {
                string strKeyName = keyName;
                string strValueName = valueName;

                int n_Index = 0;
                if (valueName.IndexOf("/") >= 0)
                {
                    n_Index = valueName.LastIndexOf("/");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }
                else if (valueName.IndexOf(@"\") >= 0)
                {
                    n_Index = valueName.LastIndexOf(@"\");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }

                Registry.SetValue(strKeyName, strValueName, string.Format("{0}",nValue));
            }
            catch (Exception e)
            {
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null, not "", when the key itself is missing, because Registry.GetValue applies
        /// the default only for a missing value. Callers that lower-case or parse the result check
        /// for null first. A non-string value makes the cast throw.
        /// </summary>
        private static string GetRegStr(string keyName, string valueName)
        {
            try
            {
                return (string)Registry.GetValue(keyName, valueName, "");
            }
            catch (Exception e)
            {
                //엑세스거부
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
                return "";
            }
        }

        /// <summary>
        /// The only public writer; it accepts any full key path, as IsAutoStart does with the Run
        /// key. An empty szValue is still written, as an empty string value.
        /// </summary>
        public static void SetReg(string keyName, string valueName, string szValue)
        {
            try
            {
                string strKeyName = keyName;
                string strValueName = valueName;

                int n_Index = 0;
                if (valueName.IndexOf("/") >= 0)
                {
                    n_Index = valueName.LastIndexOf("/");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }
                else if (valueName.IndexOf(@"\") >= 0)
                {
                    n_Index = valueName.LastIndexOf(@"\");
                    strValueName = valueName.Substring(n_Index + 1);
                    strKeyName = keyName + "\\" + valueName.Substring(0, n_Index);
                }

                Registry.SetValue(strKeyName, strValueName, szValue);
            }
            catch (Exception e)
            {
                MessageDlg dlg = new MessageDlg();
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dlg.tbMessage.Text = e.Message;
                dlg.ShowDialog();
            }
        }

        public static bool IsAllwaysOnTop
        {
            get { return GetReg(m_Path_Root, "IsAllwaysOnTop"); }
            set { SetReg(m_Path_Root, "IsAllwaysOnTop", value); }
        }

        public static bool IsAutoLogin
        {
            get { return GetReg(m_Path_Root, "IsAutoLogin"); }
            set { SetReg(m_Path_Root, "IsAutoLogin", value); }
        }

        public static bool IsAutoStart
        {
            get { return GetReg(m_Path_Root, "IsAutoStart"); }
            set 
            { 
                SetReg(m_Path_Root, "IsAutoStart", value);
                // Points the Run entry named LanneNor at the program with the -s switch. With
                // ProgPath C:\App and ExeName LanneNor.exe, the stored data is
                // "C:\App\LanneNor.exe" -s, quoted so that spaces in the path survive. ProgPath
                // must already be stored. Turning auto-start off writes an empty string rather
                // than removing the entry.
                if (value)
                    SetReg(m_Path_AutoRun, "LanneNor", string.Format("\"{0}\\{1}\" -s", ProgPath, ExeName));
                else
                    SetReg(m_Path_AutoRun, "LanneNor", "");
            }
        }

        /// <summary>
        /// Reading has a side effect: when the value is missing or empty, the default name is
        /// written and returned, so later reads find it stored.
        /// </summary>
        public static string ExeName
        {
            get
            {
                string value = CRegistry.GetRegStr(m_Path_Root, "ExeName");
                if (string.IsNullOrEmpty(value))
                {
                    value = "LanneNor.exe";
                    CRegistry.SetReg(m_Path_Root, "ExeName", value);
                }
                return value;
            }
        }

        public static string UpdateXMLURL
        {
            get
            {
                return GetRegStr(m_Path_Root, "UpdateXMLURL");
            }
        }

        public static string UpdateExeName
        {
            get
            {
                return GetRegStr(m_Path_Root, "UpdateExeName");
            }
        }

        public static bool IsLockWindowSize
        {
            get { return GetReg(m_Path_Root, "IsLockWindowSize"); }
            set 
            { 
                SetReg(m_Path_Root, "IsLockWindowSize", value);
                // Unlocking restores the default size of 658 by 378; locking keeps whatever size
                // is already stored.
                if (value == false)
                {
                    WinWidth = WINDOW_WIDTH_DEFAULT;
                    WinHeight = WINDOW_HEIGHT_DEFAULT;
                }
            }
        }

        public static bool IsTray
        {
            get { return GetReg(m_Path_Root, "IsTray"); }
            set { SetReg(m_Path_Root, "IsTray", value); }
        }

        public static bool IsMute
        {
            get { return GetReg(m_Path_Root, "IsMute"); }
            set { SetReg(m_Path_Root, "IsMute", value); }
        }

        /// <summary>
        /// The property name and the registry value name differ: Volum reads and writes "Volume".
        /// </summary>
        public static double Volum
        {
            get { return GetRegDouble(m_Path_Root, "Volume"); }
            set { SetReg(m_Path_Root, "Volume", value); }
        }

        public static double WinWidth
        {
            get { return GetRegDouble(m_Path_Root, "WindowWidth"); }
            set { SetReg(m_Path_Root, "WindowWidth", value); }
        }

        public static double WinHeight
        {
            get { return GetRegDouble(m_Path_Root, "WindowHeight"); }
            set { SetReg(m_Path_Root, "WindowHeight", value); }
        }

        /// <summary>
        /// Stored under the value name "Path"; IsAutoStart builds its Run command from it.
        /// </summary>
        public static string ProgPath
        {
            get { return GetRegStr(m_Path_Root, "Path"); }
            set { SetReg(m_Path_Root, "Path", value); }
        }

        public static Boolean IsMusicSlider
        {
            get { return GetReg(m_Path_MusicSlider, "IsPlay"); }
            set { SetReg(m_Path_MusicSlider, "IsPlay", value); }
        }

        public static Double secImgChange
        {
            get { return GetRegDouble(m_Path_MusicSlider, "sec_ImgChange"); }
            set { SetReg(m_Path_MusicSlider, "sec_ImgChange", value); }
        }

        /// <summary>
        /// The long setter value has no int overload to bind to and converts implicitly only to
        /// double, so the double overload formats it. Whole numbers format without a decimal point,
        /// so GetRegInt can parse them back, though only within the Int16 range.
        /// </summary>
        public static long CurPlayChannel
        {
            get { return GetRegInt(m_Path_Root, "CurChannel"); }
            set { SetReg(m_Path_Root, "CurChannel", value); }
        }

        public static string ChannelXMLURL
        {
            get
            {
                return GetRegStr(m_Path_Root, "ChannelXMLURL");
            }
        }

        /// <summary>
        /// The getter compares case-sensitively, unlike SamiAlign, so a stored "All" reads as NONE.
        /// </summary>
        public static PLAY_REPEAT RepeatMode
        {
            get
            {
                string value = CRegistry.GetRegStr(m_Path_Root, "RepeatMode") ?? "";
                // Any value other than "all" or "one", including the "nomal" written by the
                // setter or a missing key, reads back as NONE.
                if (value.CompareTo("all") == 0)
                    return PLAY_REPEAT.ALL;
                else if (value.CompareTo("one") == 0)
                    return PLAY_REPEAT.ONE;
                else
                    return PLAY_REPEAT.NONE;
            }
            set
            {
                if (value == PLAY_REPEAT.ALL)
                    SetReg(m_Path_Root, "RepeatMode", "all");
                else if (value == PLAY_REPEAT.ONE)
                    SetReg(m_Path_Root, "RepeatMode", "one");
                else
                    SetReg(m_Path_Root, "RepeatMode", "nomal");
            }
        }

        public static ucRichTextBlock.TEXT_ALIGN SamiAlign
        {
            get
            { string value = GetRegStr(m_Path_Sami, "align");
              // A missing key reads as Center. The text is lower-cased first, so "Left" and "LEFT"
              // both read as Left.
              if (value == null)
                  return ucRichTextBlock.TEXT_ALIGN.Center;
               value = value.ToLower();
               if (value.CompareTo("left") == 0)
                   return ucRichTextBlock.TEXT_ALIGN.Left;
               else if (value.CompareTo("right") == 0)
                   return ucRichTextBlock.TEXT_ALIGN.Right;
               else
                   return ucRichTextBlock.TEXT_ALIGN.Center;
            }
            set
            {
                if (value == ucRichTextBlock.TEXT_ALIGN.Left)
                    SetReg(m_Path_Sami, "align", "left");
                else if (value == ucRichTextBlock.TEXT_ALIGN.Right)
                    SetReg(m_Path_Sami, "align", "right");
                else
                    SetReg(m_Path_Sami, "align", "center");
            }
        }

        public static string SamiColor
        {
            get { return GetRegStr(m_Path_Sami, "fontcolor"); }
            set { SetReg(m_Path_Sami, "fontcolor", value); }
        }

        public static string SamiFamily
        {
            get { return GetRegStr(m_Path_Sami, "fontfamily"); }
            set { SetReg(m_Path_Sami, "fontfamily", value); }
        }

        public static int SamiSize
        {
            get { return GetRegInt(m_Path_Sami, "fontsize"); }
            set { SetReg(m_Path_Sami, "fontsize", value); }
        }
        public static bool IsShowSami
        {
            get { return GetReg(m_Path_Sami, "isshowsami"); }
            set { SetReg(m_Path_Sami, "isshowsami", value); }
        }

        public static Thickness SamiMargin
        {
            get 
            {
                //"10,10,10,10"
                int start;
                int end;
                Thickness mtMargin = new Thickness(0);
                // Expects four comma-separated invariant numbers in the order
                // Left,Top,Right,Bottom: "10,5,10,20" gives Left 10, Top 5, Right 10 and Bottom
                // 20. With fewer than three commas, or with a part that is not a number, Substring
                // or Parse throws. This getter has no catch, so that exception reaches the caller.
                // A missing key gives a zero margin.
                string value = CRegistry.GetRegStr(m_Path_Sami, "margin");
                if (value == null)
                    return mtMargin;
                start = value.IndexOf(",");
                mtMargin.Left = double.Parse(value.Substring(0, start), CultureInfo.InvariantCulture);
                // Steps past the first comma; each later field also starts one character past the
                // previous comma.
                start ++;
                end = value.IndexOf(",", start);
                mtMargin.Top = double.Parse(value.Substring(start, end - start), CultureInfo.InvariantCulture);
                start = end + 1;
                end = value.IndexOf(",", start);
                mtMargin.Right = double.Parse(value.Substring(start, end - start), CultureInfo.InvariantCulture);
                start = end + 1;
                mtMargin.Bottom = double.Parse(value.Substring(start), CultureInfo.InvariantCulture);
                return mtMargin;
            }
            set
            {
                String szMargin;
                // Invariant numbers, so a comma decimal separator can't add commas to the list.
                szMargin = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", value.Left, value.Top, value.Right, value.Bottom);
                SetReg(m_Path_Sami, "margin", szMargin);
            }
        }
        /// <summary>
        /// Writes the default set through the public setters, so their side effects run too:
        /// IsAutoStart clears the Run entry and IsLockWindowSize resets the window size. Mute,
        /// volume, program path, current channel and the update and channel URLs are left as
        /// stored.
        /// </summary>
        public static void InitizeValue()
        {
            IsAllwaysOnTop = false;
            IsAutoLogin = false;
            IsAutoStart = false;
            IsLockWindowSize = false;
            IsTray = false;
            IsMusicSlider = true;
            secImgChange = 5.0;
            RepeatMode = PLAY_REPEAT.ALL;
            SamiAlign = ucRichTextBlock.TEXT_ALIGN.Center;
            SamiColor = "white"; 
            SamiFamily = "맑은 고딕"; 
            SamiSize = 25;
            IsShowSami = true;
            SamiMargin = new Thickness(10);
        }
    }
}
