/*
 * Keeps launcher settings as string values under a per-user registry key and exposes each one as a
 * static property. Private helpers convert between the stored text and bool, double or int. Every
 * getter reads through Registry.GetValue on each access, with no caching, and every setter writes
 * through Registry.SetValue. Exceptions from reads and writes are caught, shown in a message box
 * and replaced by a fallback value. Two setters have side effects: IsAutoStart also writes the
 * Windows Run entry, and unlocking the window size resets the stored width and height.
 */
using System;
using Microsoft.Win32;
using System.Windows;

namespace LanneNorLuncher
{
    public static class CRegistry
    {
        /// <summary>
        /// Full key paths include the hive name, as the static Registry.GetValue and SetValue
        /// methods require. Only the root path is public.
        /// </summary>
        public const string m_Path_Root = @"HKEY_CURRENT_USER\Software\LanneNor";
        const string m_Path_MusicSlider = @"HKEY_CURRENT_USER\Software\LanneNor\MusicSlider";
        /// <summary>
        /// This is the per-user Run key. IsAutoStart writes a value named LanneNor here.
        /// </summary>
        const string m_Path_AutoRun = @"HKEY_CURRENT_USER\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// This is the size restored when IsLockWindowSize is set to false.
        /// </summary>
        const double WINDOW_WIDTH_DEFAULT  =  658;
        const double WINDOW_HEIGHT_DEFAULT =  378;

        #region 내부 처리
        #region Bool
        /// <summary>
        /// Returns true only when the stored string is "true" in any letter case. A missing value
        /// reads as the "" default, and text such as "yes" or "1" reads as false. A value stored as
        /// a non-string type, such as a DWORD, makes the cast throw, and the catch then returns
        /// false.
        /// </summary>
        static bool GetReg(string keyName, string valueName)
        {
            try
            {
                
                // Registry.GetValue returns null when the key itself does not exist. The ?? keeps
                // ToLower from failing in that case.
                string sValue = (string)Registry.GetValue(keyName, valueName, "") ?? "";
                sValue = sValue.ToLower();
                if (sValue.CompareTo("true") == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch(Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Booleans are written as the strings "true" and "false", not as DWORD values, which is
        /// the form GetReg parses. SetValue creates the key if it is absent.
        /// </summary>
        static void SetReg(string keyName, string valueName, bool IsValue)
        {
            try
            {
                if (IsValue)
                {
                    Registry.SetValue(keyName, valueName, "true");
                }
                else
                {
                    Registry.SetValue(keyName, valueName, "false");
                }
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            } 
        }
        #endregion

        #region double
        static double GetRegDouble(string keyName, string valueName)
        {
            try
            {
                string sValue = (string)Registry.GetValue(keyName, valueName, "0");
                return Convert.ToDouble(sValue);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
                return 0;
            }
        }

        static void SetReg(string keyName, string valueName, double dValue)
        {
            try
            {
                Registry.SetValue(keyName, valueName, String.Format("{0}", dValue));
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            } 
        }
        #endregion

        #region int
        /// <summary>
        /// A missing value gives 0. Convert.ToInt16 limits results to -32768..32767, so a stored
        /// "40000" overflows, is reported and returns -1, the same result as any other failure.
        /// </summary>
        static int GetRegInt(string keyName, string valueName)
        { 
            try
            {
                string sValue = (string)Registry.GetValue(keyName, valueName, "0");
                return Convert.ToInt16(sValue);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
                return -1;
            }
        }

        static void SetReg(string keyName, string valueName, int nValue)
        {
            try
            {
                Registry.SetValue(keyName, valueName, String.Format("{0}", nValue));
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            } 
        }
        #endregion

        #region string
        /// <summary>
        /// When the key does not exist this returns null, not "", since no ?? is applied. ExeName
        /// uses IsNullOrEmpty to cover both cases.
        /// </summary>
        static string GetRegStr(string keyName, string valueName)
        {
            try
            {
                return (string)Registry.GetValue(keyName, valueName, "");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return "";
            }
        }

        public static void SetReg(string keyName, string valueName, string szValue)
        {
            try
            {
                Registry.SetValue(keyName, valueName, szValue);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }
        #endregion
        #endregion



        #region 정보
        /// <summary>
        /// 최상위 창에 위치할지 여부
        /// </summary>
        public static bool IsAllwaysOnTop
        {
            get
            {
                return GetReg(m_Path_Root, "IsAllwaysOnTop");
            }
            set
            {
                SetReg(m_Path_Root, "IsAllwaysOnTop", value);
            }
        }

		/// <summary>
		/// 자동로그인 
		/// </summary>
		public static bool IsAutoLogin
		{
			get
			{
				return GetReg(m_Path_Root, "IsAutoLogin");
			}
			set
			{
				SetReg(m_Path_Root, "IsAutoLogin", value);
			}
		}

        /// <summary>
        /// The getter reports the flag stored under the launcher key, not whether the Run entry
        /// actually exists.
        /// </summary>
        public static bool IsAutoStart
        {
            get
            { 
                return GetReg(m_Path_Root, "IsAutoStart");
            }
            set
            {
                SetReg(m_Path_Root, "IsAutoStart", value);
                if (value == true)
                {
                    // The command quotes the full executable path and appends -s, in the form
                    // "<ProgPath>\<ExeName>" -s. Path and ExeName are read when the setting is
                    // turned on, so later changes to them do not update this entry.
                    SetReg(m_Path_AutoRun, "LanneNor", String.Format(@"""{0}\{1}"" -s", ProgPath, ExeName));
                }
                else
                {
                    // Turning auto start off writes an empty string. The Run value is not deleted.
                    SetReg(m_Path_AutoRun, "LanneNor","");
                }
            }
        }

        /// <summary>
        /// 실행프로그램 이름
        /// </summary>
        public static string ExeName
        {
            get
            {
                // On a missing or empty value the getter writes the default back, so the first
                // read also creates the registry value.
                string sValue = GetRegStr(m_Path_Root, "ExeName");
                if (string.IsNullOrEmpty(sValue))
                {
                    sValue = "LanneNor.exe";
                    SetReg(m_Path_Root, "ExeName", sValue);
                }
                return sValue;
            }
        }		

		/// <summary>
        /// 업데이터 주소
		/// </summary>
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



        /// <summary>
        /// 창사이즈를 고정할지 (이동은 되고 사이즈가 변경안됌)
        /// </summary>
        public static bool IsLockWindowSize
        {
            get
            {
                return GetReg(m_Path_Root, "IsLockWindowSize");
            }
            set
            {
                SetReg(m_Path_Root, "IsLockWindowSize", value);
                // Unlocking resets the stored size to the 658 by 378 default. Locking leaves the
                // stored size as it is.
                if (false == value)
                {
                    CRegistry.WinWidth = WINDOW_WIDTH_DEFAULT;
                    CRegistry.WinHeight = WINDOW_HEIGHT_DEFAULT;
                }
            }
        }

        /// <summary>
        /// 트레이 실행여부
        /// </summary>
        public static bool IsTray
        {
            get
            {
                return GetReg(m_Path_Root, "IsTray");
            }
            set
            {
                SetReg(m_Path_Root, "IsTray", value);
            }
        }


        public static bool IsMute
        {
            get
            {
                return GetReg(m_Path_Root, "IsMute");
            }
            set
            {
                SetReg(m_Path_Root, "IsMute", value);
            }
        }

        public static double Volum
        {
            get
            {
                // The registry value name is "Volume", which differs from the property name.
                return GetRegDouble(m_Path_Root, "Volume");
            }
            set
            {
                SetReg(m_Path_Root, "Volume", value);
            }
        }

        public static double WinWidth
        {
            get
            {
                return GetRegDouble(m_Path_Root, "WindowWidth");
            }
            set
            {
                SetReg(m_Path_Root, "WindowWidth", value);
            }
        }
        public static double WinHeight
        {
            get
            {
                return GetRegDouble(m_Path_Root, "WindowHeight");
            }
            set
            {
                SetReg(m_Path_Root, "WindowHeight", value);
            }
        }

        /// <summary>
        /// Exe전체경로
        /// </summary>
        public static string ProgPath
        {
            get
            {
                // Window1 builds its static readonly list paths from this value during type
                // initialization. Path must therefore be set before those types are first used; a
                // later change does not move their files.
                return GetRegStr(m_Path_Root, "Path");
            }
            set
            {
                SetReg(m_Path_Root, "Path", value);
            }
        }

        #region MusicSlider 정보
        /// <summary>음악이 연속으로 나오는냐</summary>
        public static bool IsMusicSlider
        {
            get
            {
                // These slider settings live in the MusicSlider subkey, not the root key.
                return GetReg(m_Path_MusicSlider, "IsPlay");
            }
            set
            {
                SetReg(m_Path_MusicSlider, "IsPlay", value);
            }
        }

        /// <summary>
        /// 이미지 변경주기(second)
        /// </summary>
        public static double secImgChange
        {
            get
            {
                return GetRegDouble(m_Path_MusicSlider, "sec_ImgChange");
            }
            set
            {
                SetReg(m_Path_MusicSlider, "sec_ImgChange", value);
            }
        }
        #endregion

        /// <summary>
        /// 마지막으로 플레이했던 채널 정보
        /// </summary>
        public static int CurPlayChannel
        {
            get
            {
                // Returns 0 when the value is absent and -1 when it cannot be read as a 16-bit
                // integer.
                return GetRegInt(m_Path_Root, "CurChannel");
            }
            set
            {
                SetReg(m_Path_Root, "CurChannel", value);
            }
        }

        /// <summary>
        /// 채널리스트 다운로드 주소
        /// </summary>
        public static string ChannelXMLURL
		{
			get
			{
                return GetRegStr(m_Path_Root, "ChannelXMLURL");
			}
        }

        /// <summary>
        /// 업데이트용 홈주소: 각 업데이트 파일들은 이 주소 + 파일명으로 되어있음 
        /// </summary>
        public static string UpdateHomeURL
        {
            get
            {
                return GetRegStr(m_Path_Root, "UpdateHomeURL");
            }
        }
        #endregion
        /// <summary>
        /// Writes defaults for only some settings. Volume, IsMute, Path, CurChannel, the window
        /// size and the URL values are not written here. Because the IsAutoStart and
        /// IsLockWindowSize setters run their side effects, this also blanks the Run entry and
        /// resets the stored size to 658 by 378.
        /// </summary>
        public static void InitizeValue()
        {

            CRegistry.IsAllwaysOnTop = false;
			CRegistry.IsAutoLogin = false;
            CRegistry.IsAutoStart = false;
            CRegistry.IsLockWindowSize = false;
            CRegistry.IsTray = false;
            CRegistry.IsMusicSlider = true;

            CRegistry.secImgChange = 5;
        }
    }
}
