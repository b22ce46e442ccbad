/*
 * Holds the application's settings with their defaults, finds the folders it works in, and reads
 * and writes the settings to an INI-style file through ClassInit. The nested ClassFormPosition
 * stores a window's bounds and maximized flag, takes them from a Form, checks them against the
 * screen before putting them back, and saves them under a key prefix. The expected order is:
 * construct, which sets defaults and the DPI-scaled default window; then InitHomeFolders, which
 * fixes m_sAppDir and the default autosave path; then LoadIniFile, which overwrites fields with
 * stored values or falls back to those defaults. SaveIniFile writes the same keys back. The rest
 * are small helpers for charsets, DPI scaling, supervisor password hashing and comparison, string
 * and number parsing, and list-view sorting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Timer
{
    /* *********************************************************************************************
     * **** CLASS: ClassOptions *******************************************************************
     * *********************************************************************************************/
    public class ClassOptions
    {
        /* *****************************************************************************************
         * **** Fields ****************************************************************************
         * ****************************************************************************************/
        public class ClassFormPosition
		{
			/// <summary>
			/// Stored sizes below these minimums (50 x 50) count as unusable, so
			/// IsInVisibleScreenArea rejects them and SetToForm keeps the form's current bounds.
			/// </summary>
			private static int FORMPOS_MINWIDTH = 50;
			private static int FORMPOS_MINHEIGHT = 50;
			/// <summary>
			/// These are the default size for a position built without arguments; unlike the outer
			/// class's defaults they are not scaled for DPI.
			/// </summary>
			private static int FORMPOS_DEFWIDTH = 600;
			private static int FORMPOS_DEFHEIGHT = 400;

			/***
			 * Properties
			 */
			public int Left { get; set; }
			public int Top { get; set; }
			public int Width { get; set; }
			public int Height { get; set; }
			/// <summary>
			/// True when the window was maximized; SetToForm applies it after the bounds, so the
			/// plain bounds are kept as the size the window returns to.
			/// </summary>
			public bool Maximized { get; set; }


			/***
			 * Contructors
			 */
			public ClassFormPosition()
			{
				// The parameterless form starts at the origin (0,0) with the unscaled default
				// size, not maximized.
				InitFormPosition(0, 0, FORMPOS_DEFWIDTH, FORMPOS_DEFHEIGHT, false);
			}


			/**
			 * 
			 * @param Left
			 * @param Top
			 * @param Width
			 * @param Height
			 * @param Maximized
			 */
			public ClassFormPosition(int Left, int Top, int Width, int Height, bool Maximized)
			{
				InitFormPosition(Left, Top, Width, Height, Maximized);
			}
			
			
			/***
			 * Methods
			 */
			public void InitFormPosition(int Left, int Top, int Width, int Height, bool Maximized)
			{
				// The parameters share the property names, so this. is needed to reach the
				// properties rather than the arguments.
				this.Left = Left;
				this.Top = Top;
				this.Width = Width;
				this.Height = Height;
				this.Maximized = Maximized;
			}
			
			/**
			 * 
			 * @return
			 */
			public bool IsInVisibleScreenArea()
			{
			    try
			    {
			        // The working area is the primary screen minus taskbars; tWorkingArea keeps
			        // that value even after tVisibleArea may be widened to the virtual screen
			        // below.
			        Rectangle tVisibleArea = SystemInformation.WorkingArea;
			        Rectangle tWorkingArea = tVisibleArea;
			        Rectangle tVirtualScreen = SystemInformation.VirtualScreen;
			
			        // Checked first so that a collapsed or corrupted stored size never reaches the
			        // placement logic; the caller then keeps its own bounds.
			        if (Width < FORMPOS_MINWIDTH || Height < FORMPOS_MINHEIGHT)
			        {
			            return false;
			        }
			
			        // Use the whole virtual screen in case of several monitors
			        if (tVirtualScreen.Width > tVisibleArea.Width)
			        {
			            tVisibleArea = tVirtualScreen;
			        }
			
			        // Fully inside and strictly smaller than the area: the stored bounds are used
			        // unchanged. A window exactly as wide as the area fails this test because of
			        // the strict < comparison.
			        if (Left >= tVisibleArea.Left && Left + Width <= tVisibleArea.Right &&
			            Top >= tVisibleArea.Top && Top + Height <= tVisibleArea.Bottom &&
			            Width < tVisibleArea.Width && Height < tVisibleArea.Height)
			        {
			            return true;
			        }
			
			        // At least one edge is outside the area: the position is repaired in place,
			        // which changes this object's own properties, and the method reports success
			        // so the repaired bounds get applied.
			        if (Left < tVisibleArea.Left || Left + Width > tVisibleArea.Right ||
			            Top < tVisibleArea.Top || Top + Height > tVisibleArea.Bottom)
			        {
			            // An oversized dimension is clamped to the primary working area, not the
			            // virtual screen; for example a 5000-wide window becomes 1920 wide on a
			            // 1920 working area.
			            if (Width > tVisibleArea.Width)
			            {
			                Width = tWorkingArea.Width;
			            }
			            if (Height > tVisibleArea.Height)
			            {
			                Height = tWorkingArea.Height;
			            }
			            // Centres using only the working area's size, so the result is measured
			            // from coordinate zero. Example: working area 1920x1040 and size 600x400
			            // give Left = (1920-600)/2 = 660 and Top = (1040-400)/2 = 320.
			            Left = (tWorkingArea.Width - Width) / 2;
			            Top = (tWorkingArea.Height - Height) / 2;
			            return true;
			        }
			
			        // Reached when the window is inside the area on every side but is as large as
			        // the area or larger in some dimension; the caller then leaves the form's
			        // bounds alone.
			        return false;
			    }
			    catch (Exception)
			    {
			        // Any failure while reading screen information is treated as "not placeable",
			        // which keeps the form's current bounds.
			        return false;
			    }
			}
			
			/**
			 * 
			 * @param FrmSource
			 */
			public void GetFromForm(Form FrmSource, bool WasMaximized)
			{
				// The live bounds are right for a normal window; for other states they are
				// replaced below.
				Left = FrmSource.Left;
				Top = FrmSource.Top;
				Width = FrmSource.Width;
				Height = FrmSource.Height;
				
				// Get original value in case of minimized or maximized state
				if (FrmSource.WindowState != FormWindowState.Normal)
				{
					// RestoreBounds holds the normal-state size and position, so saving a
					// maximized or minimized window keeps the size it will return to instead of
					// the full-screen or iconic bounds.
					Left = FrmSource.RestoreBounds.Left;
					Top = FrmSource.RestoreBounds.Top;
					Width = FrmSource.RestoreBounds.Width;
					Height = FrmSource.RestoreBounds.Height;
				}
				
				// A minimized form cannot tell whether it was maximized before, so the caller
				// passes that in as WasMaximized.
				if (FrmSource.WindowState == FormWindowState.Minimized)
				{
					Maximized = WasMaximized;
					return;
				}

				Maximized = (FrmSource.WindowState == FormWindowState.Maximized);
			}
			
			/**
			 * 
			 * @param FrmDest
			 */
			public void SetToForm(Form FrmDest)
			{
				// Bounds are applied only when the check succeeds; the check may first adjust
				// Left, Top, Width and Height so that the window lands on screen.
				if (IsInVisibleScreenArea() == true)
				{
					FrmDest.Left = Left;
					FrmDest.Top = Top;
					FrmDest.Width = Width;
					FrmDest.Height = Height;
				}
				
				// Maximizing is applied even when the bounds were rejected, so a maximized window
				// opens maximized over whatever bounds the form already had.
				if (Maximized == true)
				{
					FrmDest.WindowState = FormWindowState.Maximized;
				}
			}
			
			/***
			 * Load
			 */
			public void LoadFromClassInit(string sPhrase, ClassInit tInit, ClassFormPosition tDefaultPos)
			{
				// Keys are the prefix plus the property name, for example "WinPosTop"; each
				// missing key falls back to the matching value of tDefaultPos.
				Top = tInit.EntryGetInt(sPhrase + "Top", tDefaultPos.Top);
				Left = tInit.EntryGetInt(sPhrase + "Left", tDefaultPos.Left);
				Width = tInit.EntryGetInt(sPhrase + "Width", tDefaultPos.Width);
				Height = tInit.EntryGetInt(sPhrase + "Height", tDefaultPos.Height);
				Maximized = tInit.EntryGetBool(sPhrase + "Maximized", tDefaultPos.Maximized);
			}
			
			/**
			 * 
			 * @param sPhrase
			 * @param tInit
			 */
			public void SaveToClassInit(string sPhrase, ref ClassInit tInit)
			{
				// Writes the same five prefixed keys that LoadFromClassInit reads, so the prefix
				// given here must match the one used when loading.
				tInit.EntryAddInt(sPhrase + "Top", Top);
				tInit.EntryAddInt(sPhrase + "Left", Left);
				tInit.EntryAddInt(sPhrase + "Width", Width);
				tInit.EntryAddInt(sPhrase + "Height", Height);
				tInit.EntryAddBool(sPhrase + "Maximized", Maximized);
			}
		}
		

        /***
         * Static
         */
        public static string LANGUAGE_FILE = @"Timer_Languages.ini";
        /// <summary>
        /// Key names used for entries in the language file named by LANGUAGE_FILE.
        /// </summary>
        public static string LANGUAGE_DEFAULT = @"LanguageDefault";
        public static string LANGUAGE_NAME = "LanguageName";
        public static string LANGUAGE_FILENAME = "LanguageFile";
        public static string LANGUAGE_INTERNAL = "English";
        /// <summary>
        /// Folder name placed below the per-user and all-users application data folders by
        /// InitHomeFolders and CreateInfoFile; TIMER_PATH is the subfolder below it.
        /// </summary>
        public static string ALTERNATE_PATH = @"Examplesoft";
        public static string TIMER_PATH = @"Timer";
        public static string TIMER_FILE = @"Timer.ini";
        /// <summary>
        /// Name of the installation info file that CreateInfoFile writes in the all-users data
        /// folder.
        /// </summary>
        public static string TIMER_INFO = @"Installation.ini";

        public static string TIMER_TITLE = "Timer";
        public static string TIMER_VERSION = "Version 4.730 (2024-02-09)";
        /// <summary>
        /// TIMER_VERSION is the exact text CreateInfoFile compares with the stored Version entry;
        /// any change to it causes the info file to be rewritten.
        /// </summary>
        public static string TIMER_VERSION_CHECK = "4.730";
        public static string TIMER_VERSION_CHECK_WEBLINK = @"http://www.examplesoft.example/pages/c_timer.php?lang=ENG&progvers=";
        public static string TIMER_LICENSE_FILE = @"Timer_License.txt";
        public static string TIMER_README_FILE = @"Timer_Readme.txt";
                        
        /// <summary>
        /// Optional file next to the executable that InitHomeFolders reads to redirect where
        /// settings are stored.
        /// </summary>
        public static string TIMER_STORAGE = @"SavePath.ini";
        public static string TIMER_STORAGE_VAL = @"ApplicationStorage";
        /// <summary>
        /// When this entry equals "1", the executable's own folder becomes the storage folder.
        /// </summary>
        public static string TIMER_STORAGE_EXEPATH = "UseExeFilePath";
        /// <summary>
        /// Entry names written into the installation info file by CreateInfoFile.
        /// </summary>
        public static string TIMER_INFO_INSTALLDIR = @"InstallationDirectory";
        public static string TIMER_INFO_LANGUAGEFILE = @"LanguageFile";
        public static string TIMER_INFO_VERSION = @"Version";
        public static string TIMER_INFO_INSTALLDATE = @"InstallDate";
        public static string TIMER_INFO_INIFILE = @"IniFile";
        public static string TIMER_INFO_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// .NET custom date/time format strings; TIMER_DATETIME_FORMAT is also the default for
        /// m_sStatusTimeFormat.
        /// </summary>
        public static string TIMER_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        public static string TIMER_ONLINEFILE_FORMAT = "yyyy-MM MMMM";
        public static string TIMER_DATETIME_BACKUP = "_yyyyMMdd-HHmmss";

        public static string TIMER_LINEFEED = "\r\n";
        public static string TIMER_CHARSET_DEF = @"utf-8";
        public static string TIMER_WORKHOURS_DEF = @"8";
        public static string TIMER_WORKMINUTES_DEF = @"0";
        public static string TIMER_BREAKHOURS_DEF = @"1";
        public static string TIMER_BREAKMINUTES_DEF = @"0";
        /// <summary>
        /// The default salary uses a comma as decimal separator, the same form GetSalaryFromString
        /// produces.
        /// </summary>
        public static string TIMER_SALARY_DEF = @"15,00";
        public static string TIMER_CURRENCY_DEF = @"Eur";
        /// <summary>
        /// Relative subfolder; when it exists inside a redirected storage folder, it becomes the
        /// default autosave folder.
        /// </summary>
        public static string TIMER_DEFPORTABLE_SAVEPATH = @"Timer_files" + Path.DirectorySeparatorChar;

        public static string TIMER_FILEEXTENSION = @".atf";
        public static string TIMER_FILEEXTENSION_CSV = @".csv";
        public static string TIMER_FILEEXTENSION_HTML = @".htm";
        public static string TIMER_FILEEXTENSION_JPG = @".jpg";

        /// <summary>
        /// Display label for "no explicit charset"; internally that choice is stored as an empty
        /// string (see CheckCharset and GetCharsetDisplayName).
        /// </summary>
        public static string TIMER_CHARSET_SYSTEMDEF = @"System default";

        /// <summary>
        /// Base window size at 96 DPI; the constructor scales it with CalcDPIValue.
        /// </summary>
        public static int TIMER_WINDOW_DEFWIDTH = 600;
        public static int TIMER_WINDOW_DEFHEIGHT = 400;
        /// <summary>
        /// Reference DPI for scaling and the fallback when the screen DPI cannot be read.
        /// </summary>
        public static int TIMER_DEF_DPI = 96;

        /// <summary>
        /// Number of recent-file slots; it sizes m_saRecentFiles and the
        /// RecentFiles0..RecentFiles19 keys.
        /// </summary>
        public static int TIMER_MAX_RECENT = 20;
        public static int TIMER_REFRESH_DEF = 10000;
        public static int TIMER_KB_SIZE = 1024;

        /// <summary>
        /// Zero-based column indexes; TIMER_COL_COUNT is derived from the last index, so 9 + 1 = 10
        /// columns, and it must follow if a column is added after TIMER_COL_SALARY.
        /// </summary>
        public static int TIMER_COL_DATE = 0;
        public static int TIMER_COL_DAY = 1;
        public static int TIMER_COL_BEGIN = 2;
        public static int TIMER_COL_BREAK = 3;
        public static int TIMER_COL_END = 4;
        public static int TIMER_COL_BREAKVALUE = 5;
        public static int TIMER_COL_WORKTOTAL = 6;
        public static int TIMER_COL_BREAKTOTAL = 7;
        public static int TIMER_COL_COMMENT = 8;
        public static int TIMER_COL_SALARY = 9;
        public static int TIMER_COL_COUNT = TIMER_COL_SALARY + 1;

        public static int TIMER_STATS_MAXDEF = 14;
        public static int TIMER_HOURINTERVAL_DEF = 1;
        public static int TIMER_MINUTEINTERVAL_DEF = 5;
        public static int TIMER_GENERATORLENGTH_DEF = 8;

        /// <summary>
        /// Default highlight and chart colors; the constructor copies the normal variants into
        /// m_tFormColors under named keys.
        /// </summary>
        public static Color TIMER_COLOROVERTIME = Color.Yellow;
        public static Color TIMER_COLOROVERTIME_DARK = Color.FromArgb(0x74, 0x74, 0x00);
        public static Color TIMER_COLOROVERTIME_NEGATIVE = Color.GreenYellow;
        public static Color TIMER_COLOROVERTIME_NEGATIVE_DARK = Color.FromArgb(0x56, 0x74, 0x00);

        public static Color TIMER_COLORSTATSWORK = Color.Blue;
        public static Color TIMER_COLORSTATSWORK_DARK = Color.FromArgb(0x6a, 0x6a, 0xff);
        public static Color TIMER_COLORSTATSBREAK = Color.Red;
        public static Color TIMER_COLORSTATSBREAK_DARK = Color.FromArgb(0xff, 0x71, 0x71);
        public static Color TIMER_COLORHEADER = Color.FromArgb(0x26, 0x7d, 0xaf);
        public static Color TIMER_COLORHEADER_DARK = Color.FromArgb(0x1a, 0x52, 0x73);
        public static Color TIMER_COLORHEADERFONT = Color.White;
        public static Color TIMER_COLORHEADERFONT_DARK = Color.LightGray;


        /* Class objects */
        public ClassFormColors m_tFormColors;
        /// <summary>
        /// Snapshot of the constructor's colors, used by LoadIniFile as the fallback for each color
        /// missing from the file.
        /// </summary>
        public ClassFormColors m_tFormColorsDef;

        /* Internal values */
        public string[] m_saArgs;
        /// <summary>
        /// Fixed-size array of TIMER_MAX_RECENT entries; LoadIniFile fills every slot, using "" for
        /// empty ones.
        /// </summary>
        public string[] m_saRecentFiles;
        /// <summary>
        /// Directory separator as a string, used for all path building here and by
        /// IsNonWindowsSystem.
        /// </summary>
        public string m_sPathSeparator;

        /// <summary>
        /// Charset for user files; "" means system default. m_sCharsetInternal is the charset used
        /// to read and write the settings and info files.
        /// </summary>
        public string m_sCharset;
        public string m_sCharsetInternal;
        public string m_sFileName;
        /// <summary>
        /// Folder of the executable with a trailing separator, set by InitHomeFolders.
        /// </summary>
        public string m_sHomeBase;

        /// <summary>
        /// Folder where the settings live, with a trailing separator; m_sAppDirRoot is its parent
        /// vendor folder in the default layout, or the same folder when storage is redirected.
        /// </summary>
        public string m_sAppDir;
        public string m_sAppDirRoot;
        public string m_sLanguageName;
        public string m_sLanguageFile;
        public string m_sLanguagesFile;
        public string m_sLicenseFile;
        public string m_sReadMeFile;
        public string m_sIniFile;
        public string m_sFontName;

		/* Time settings */
        public string m_sWorkHours;
        public string m_sWorkMinutes;
        public string m_sBreakHours;
        public string m_sBreakMinutes;
        
        /* Salary settings */
        public string m_sDateFormat;
        public string m_sTimeFormat;
        public string m_sSalary;
        public string m_sCurrency;
        public string m_sSalaryFormat;
        public string m_sStatusTimeFormat;
        
        public string m_sOnlineAutosavePath;
        /// <summary>
        /// Default used when the settings file has no OnlineAutosavePath; it is set only by
        /// InitHomeFolders.
        /// </summary>
        public string m_sOnlineAutosavePathDef;
        public string m_sOnlineFileFormat;
        /// <summary>
        /// Holds the stored password form written by EncryptPassword, not the plain password.
        /// </summary>
        public string m_sSupervisorPassword;

        public string m_sGeneratorUppercase;
        public string m_sGeneratorLowercase;
        public string m_sGeneratorNumbers;
        public string m_sGeneratorSpecial;

        public bool m_bUserDefStorage;
        /// <summary>
        /// Screen DPI captured once in the constructor; CalcDPIValue reads it.
        /// </summary>
        public int m_iDPIValue;
        public int m_iEndAction;
        public int m_iRefreshInterval;

        /* Statistics settings */
        public int m_iStatsMax;
        public int m_iHourInterval;
        public int m_iMinuteInterval;
        public int m_iGeneratorLength;
        
        public bool m_bNoIniLanguageName;
        public bool m_bDeactivateRecent;
        public bool m_bMultipleWindows;
        public bool m_bOneInstance;
        public bool m_bUseFontSettings;
        public bool m_bUseBuildInFont;
        
        /* Time settings */
        public bool m_bWorkOvertimeHideNegative;
        public bool m_bWorkOvertimeHidePositive;
        public bool m_bBreakOvertimeHideNegative;
        public bool m_bBreakOvertimeHidePositive;
        
        /* Salary settings */
        public bool m_bNoSeconds;
        public bool m_bIndividualDaySettings;
        public bool m_bUseSalary;
        
        /* User interface settings */
        public bool m_bAutosizeColumns;
        public bool m_bShowTabfolders;
        public bool m_bShowTrayIcon;
        public bool m_bEnableOldFiles;
        
        /* Online settings */
        public bool m_bOnlineMode;
        public bool m_bOnlineAutoBegin;
        public bool m_bOnlineAutoEnd;
        public bool m_bSupervisorMode;
        
        public bool m_bOnlineWorkHint;
        public bool m_bOnlineBreakHint;
        public bool m_bOnlineBreakDialog;

        /* Pass generator settings */
        public bool m_bGeneratorUppercase;
        public bool m_bGeneratorLowercase;
        public bool m_bGeneratorNumbers;
        public bool m_bGeneratorSpecial;

        public float m_fFontSize;
        public Font m_tFont;

        public ClassFormPosition m_tWindowPosDef;
        public ClassFormPosition m_tWindowPos;

        public ClassFormPosition m_tStatisticsPos;


        /***
         * Contructors
         */
        public ClassOptions()
		{
            // Every slot starts null; SaveIniFile writes them as they are, and LoadIniFile
            // replaces them with "" when a key is missing.
            m_saRecentFiles = new string[TIMER_MAX_RECENT];
            m_sPathSeparator = Path.DirectorySeparatorChar.ToString();
            m_sCharset = TIMER_CHARSET_DEF;
            m_sCharsetInternal = TIMER_CHARSET_DEF;
            m_sFileName = "";
            m_sHomeBase = "";
            m_sAppDir = "";
            m_sAppDirRoot = "";

            m_sLanguageName = "";
            m_sLanguageFile = "";
            m_sLanguagesFile = "";
            m_sLicenseFile = "";
            m_sReadMeFile = "";
            m_sIniFile = "";
            // Font defaults follow the system menu font so that a missing setting matches the
            // platform.
            m_sFontName = SystemFonts.MenuFont.Name;

            m_sWorkHours = TIMER_WORKHOURS_DEF;
            m_sWorkMinutes = TIMER_WORKMINUTES_DEF;
            m_sBreakHours = TIMER_BREAKHOURS_DEF;
            m_sBreakMinutes = TIMER_BREAKMINUTES_DEF;

            // Date, time and salary formats default to ClassTimerFile's internal formats, the same
            // fallbacks LoadIniFile uses.
            m_sDateFormat = ClassTimerFile.CTIM_DATEFORMAT_INTERNAL;
            m_sTimeFormat = ClassTimerFile.CTIM_TIMEFORMAT_INTERNAL;
            m_sSalary = TIMER_SALARY_DEF;
            m_sCurrency = TIMER_CURRENCY_DEF;
            m_sSalaryFormat = ClassTimerFile.CTIM_SALARYFORMAT_INTERNAL;
            m_sStatusTimeFormat = TIMER_DATETIME_FORMAT;

            m_sOnlineAutosavePath = "";
            m_sOnlineAutosavePathDef = "";
            m_sOnlineFileFormat = TIMER_ONLINEFILE_FORMAT;
            m_sSupervisorPassword = "";

            m_bUserDefStorage = false;

            // Must run before the CalcDPIValue calls below, because scaling reads m_iDPIValue.
            m_iDPIValue = GetDPIValue();
            m_iRefreshInterval = TIMER_REFRESH_DEF;
            m_iEndAction = 0;

            m_iStatsMax = TIMER_STATS_MAXDEF;
            m_iHourInterval = TIMER_HOURINTERVAL_DEF;
            m_iMinuteInterval = TIMER_MINUTEINTERVAL_DEF;
            m_fFontSize = SystemFonts.MenuFont.Size;

            m_bNoIniLanguageName = false;
            m_bUseBuildInFont = false;
            m_bUseFontSettings = false;
            m_bDeactivateRecent = false;
            m_bMultipleWindows = true;
            m_bOneInstance = false;
            m_bWorkOvertimeHideNegative = true;
            m_bWorkOvertimeHidePositive = false;
            m_bBreakOvertimeHideNegative = true;
            m_bBreakOvertimeHidePositive = false;
            
            m_bNoSeconds = false;
            // The constructor default is true, while LoadIniFile uses false when the key is
            // missing, so a new settings file and a fresh object can differ here.
            m_bIndividualDaySettings = true;
            m_bUseSalary = false;
            m_bAutosizeColumns = true;
            m_bShowTabfolders = true;
            m_bShowTrayIcon = false;
            m_bEnableOldFiles = true;
            
            m_bOnlineMode = true;
            m_bOnlineAutoBegin = false;
            m_bOnlineAutoEnd = false;
            m_bSupervisorMode = false;
            
            m_bOnlineWorkHint = true;
            m_bOnlineBreakHint = true;
            m_bOnlineBreakDialog = false;
            
            m_bGeneratorUppercase = true;
            m_bGeneratorLowercase = true;
            m_bGeneratorNumbers = true;
            m_bGeneratorSpecial = true;

            // Centres the DPI-scaled default window on the primary screen. Example at 144 DPI:
            // 600x400 becomes 900x600, and on a 1920x1080 screen Left = (1920-900)/2 = 510 and Top
            // = (1080-600)/2 = 240.
            m_tWindowPosDef = new ClassFormPosition((Screen.PrimaryScreen.Bounds.Width - CalcDPIValue(TIMER_WINDOW_DEFWIDTH)) / 2,
                                                    (Screen.PrimaryScreen.Bounds.Height - CalcDPIValue(TIMER_WINDOW_DEFHEIGHT)) / 2,
                                                    CalcDPIValue(TIMER_WINDOW_DEFWIDTH),
                                                    CalcDPIValue(TIMER_WINDOW_DEFHEIGHT),
                                                    false);
            // Separate objects with copied values, so moving the main or statistics window never
            // changes the default position used as the load fallback.
            m_tWindowPos = new ClassFormPosition(m_tWindowPosDef.Left, m_tWindowPosDef.Top, m_tWindowPosDef.Width, m_tWindowPosDef.Height, false);
            m_tStatisticsPos = new ClassFormPosition(m_tWindowPosDef.Left, m_tWindowPosDef.Top, m_tWindowPosDef.Width, m_tWindowPosDef.Height, false);

            m_tFormColors = new ClassFormColors();
            // Colors are stored by name; these names are the keys that ClassFormColors saves and
            // loads.
            m_tFormColors.SetCustomColor("Header", TIMER_COLORHEADER);
            m_tFormColors.SetCustomColor("HeaderFont", TIMER_COLORHEADERFONT);
            m_tFormColors.SetCustomColor("Overtime", TIMER_COLOROVERTIME);
            m_tFormColors.SetCustomColor("OvertimeNegative", TIMER_COLOROVERTIME_NEGATIVE);
            m_tFormColors.SetCustomColor("StatsWork", TIMER_COLORSTATSWORK);
            m_tFormColors.SetCustomColor("StatsBreak", TIMER_COLORSTATSBREAK);

            m_tFormColorsDef = new ClassFormColors();
            // Copies the just-set colors into the defaults object, so later edits to m_tFormColors
            // do not change the fallback values.
            m_tFormColors.CopyTo(ref m_tFormColorsDef);
        }

        /***
         * Methods
         */
        public bool SaveIniFile(string sFileName)
        {
            // Built with the internal charset, so the file is written in the same encoding
            // LoadIniFile reads it with.
            ClassInit tInit = new ClassInit(true, m_sCharsetInternal);
            try
            {
                // User interface settings
                tInit.EntryAddBool("AutosizeColumns", m_bAutosizeColumns);
                tInit.EntryAddBool("ShowTabfolders", m_bShowTabfolders);
                tInit.EntryAddBool("ShowTrayIcon", m_bShowTrayIcon);
                tInit.EntryAddBool("MultipleWindows", m_bMultipleWindows);
                tInit.EntryAddBool("OneInstance", m_bOneInstance);
                tInit.EntryAddBool("EnableOldFiles", m_bEnableOldFiles);
                
                // Time settings
                tInit.EntryAddString("WorkHours", m_sWorkHours);
                tInit.EntryAddString("WorkMinutes", m_sWorkMinutes);
                tInit.EntryAddBool("WorkOvertimeHideNegative", m_bWorkOvertimeHideNegative);
                tInit.EntryAddBool("WorkOvertimeHidePositive", m_bWorkOvertimeHidePositive);
                tInit.EntryAddString("BreakHours", m_sBreakHours);
                tInit.EntryAddString("BreakMinutes", m_sBreakMinutes);
                tInit.EntryAddBool("BreakOvertimeHideNegative", m_bBreakOvertimeHideNegative);
                tInit.EntryAddBool("BreakOvertimeHidePositive", m_bBreakOvertimeHidePositive);

                // Salary settings
                tInit.EntryAddString("DateFormat", m_sDateFormat);
                tInit.EntryAddString("TimeFormat", m_sTimeFormat);
                tInit.EntryAddBool("UseSalary", m_bUseSalary);
                tInit.EntryAddString("Salary", m_sSalary);
                tInit.EntryAddString("Currency", m_sCurrency);
                tInit.EntryAddString("SalaryFormat", m_sSalaryFormat);

                // Day settings
                tInit.EntryAddBool("NoSeconds", m_bNoSeconds);
                tInit.EntryAddBool("IndividualDaySettings", m_bIndividualDaySettings);
                
                // Online settings
                tInit.EntryAddBool("OnlineMode", m_bOnlineMode);
                tInit.EntryAddBool("OnlineAutoBegin", m_bOnlineAutoBegin);
                tInit.EntryAddBool("OnlineAutoEnd", m_bOnlineAutoEnd);
                tInit.EntryAddString("OnlineAutosavePath", m_sOnlineAutosavePath);
                tInit.EntryAddString("OnlineFileFormat", m_sOnlineFileFormat);
                tInit.EntryAddBool("SupervisorMode", m_bSupervisorMode);
                // Stores the hashed or older encoded form held in the field, never a plain
                // password.
                tInit.EntryAddString("SupervisorPassword", m_sSupervisorPassword);

                tInit.EntryAddBool("OnlineWorkHint", m_bOnlineWorkHint);
                tInit.EntryAddBool("OnlineBreakHint", m_bOnlineBreakHint);
                tInit.EntryAddBool("OnlineBreakDialog", m_bOnlineBreakDialog);

                // Values
                tInit.EntryAddInt("RefreshInterval", m_iRefreshInterval);
                tInit.EntryAddString("StatusTimeFormat", m_sStatusTimeFormat);

                // Colors
                m_tFormColors.SaveToClassInit(ref tInit);

                // Statistics settings
                tInit.EntryAddInt("HourInterval", m_iHourInterval);
                tInit.EntryAddInt("MinuteInterval", m_iMinuteInterval);

                // Settings
                tInit.EntryAddString("FontName", m_sFontName);
                tInit.EntryAddFloat("FontSize", m_fFontSize);
                tInit.EntryAddBool("UseFontSettings", m_bUseFontSettings);
                tInit.EntryAddBool("UseBuildInFont", m_bUseBuildInFont);
                tInit.EntryAddBool("NoIniLanguageName", m_bNoIniLanguageName);
                // When language names are not to be kept in the file, an empty entry is written so
                // that a stale name is overwritten.
                if (m_bNoIniLanguageName == true)
                {
                    tInit.EntryAddString("LanguageName", "");
                }
                else
                {
                    tInit.EntryAddString("LanguageName", m_sLanguageName);
                }

                // Window
                m_tWindowPos.SaveToClassInit("WinPos", ref tInit);
                m_tStatisticsPos.SaveToClassInit("StatisticsPos", ref tInit);

                tInit.EntryAddBool("DeactivateRecent", m_bDeactivateRecent);
                // Writes a fixed key for each of the 20 slots, including empty or null ones, so a
                // later load clears slots as well.
                for (int i = 0; i < TIMER_MAX_RECENT; i++)
                {
                    tInit.EntryAddString("RecentFiles" + i.ToString(), m_saRecentFiles[i]);
                }
                // The key is "StatsWorkMax", while the field is m_iStatsMax; LoadIniFile uses the
                // same key.
                tInit.EntryAddInt("StatsWorkMax", m_iStatsMax);
                tInit.EntryAddInt("GeneratorLength", m_iGeneratorLength);

                tInit.EntryAddBool("GeneratorUppercase", m_bGeneratorUppercase);
                tInit.EntryAddString("GeneratorUppercaseValues", m_sGeneratorUppercase);
                tInit.EntryAddBool("GeneratorLowercase", m_bGeneratorLowercase);
                tInit.EntryAddString("GeneratorLowercaseValues", m_sGeneratorLowercase);
                tInit.EntryAddBool("GeneratorNumbers", m_bGeneratorNumbers);
                tInit.EntryAddString("GeneratorNumbersValues", m_sGeneratorNumbers);
                tInit.EntryAddBool("GeneratorSpecial", m_bGeneratorSpecial);
                tInit.EntryAddString("GeneratorSpecialValues", m_sGeneratorSpecial);

                // Folders
                tInit.EntryAddString("Charset", m_sCharset);
                tInit.EntryAddString("CharsetInternal", m_sCharsetInternal);
                tInit.EntryAddString("FolderHomeBase", m_sHomeBase);
                tInit.EntryAddString("FolderAppDir", m_sAppDir);
            }
            catch (Exception)
            {
                return false;
            }
            // Saving happens outside the try block, so the result reflects whether the file was
            // written; a failure while collecting entries returns false before any file is
            // touched.
            return tInit.SaveToFile(sFileName, false);
        }
        
        public bool LoadIniFile(string sFileName)
        {
            // The settings file is decoded with the charset held before loading; CharsetInternal
            // read from the file only takes effect for later reads and writes.
            ClassInit tInit = new ClassInit(true, m_sCharsetInternal);
            // The load result is kept, but all fields are still assigned, so a missing or
            // unreadable file resets every setting to its default and the method then returns that
            // failure.
            bool Result = tInit.LoadFromFile(sFileName, true);
            try
            {
                // User interface settings
                m_bAutosizeColumns = tInit.EntryGetBool("AutosizeColumns", true);
                m_bShowTabfolders = tInit.EntryGetBool("ShowTabfolders", true);
                m_bShowTrayIcon = tInit.EntryGetBool("ShowTrayIcon", false);
                m_bMultipleWindows = tInit.EntryGetBool("MultipleWindows", true);
                m_bOneInstance = tInit.EntryGetBool("OneInstance", false);
                m_bEnableOldFiles = tInit.EntryGetBool("EnableOldFiles", true);
                
                // Time settings
                m_sWorkHours = tInit.EntryGetString("WorkHours", TIMER_WORKHOURS_DEF);
                m_sWorkMinutes = tInit.EntryGetString("WorkMinutes", TIMER_WORKMINUTES_DEF);
                m_bWorkOvertimeHideNegative = tInit.EntryGetBool("WorkOvertimeHideNegative", true);
                m_bWorkOvertimeHidePositive = tInit.EntryGetBool("WorkOvertimeHidePositive", false);
                m_sBreakHours = tInit.EntryGetString("BreakHours", TIMER_BREAKHOURS_DEF);
                m_sBreakMinutes = tInit.EntryGetString("BreakMinutes", TIMER_BREAKMINUTES_DEF);
                m_bBreakOvertimeHideNegative = tInit.EntryGetBool("BreakOvertimeHideNegative", true);
                m_bBreakOvertimeHidePositive = tInit.EntryGetBool("BreakOvertimeHidePositive", false);
                
                // Salary settings
                m_sDateFormat = tInit.EntryGetString("DateFormat", ClassTimerFile.CTIM_DATEFORMAT_INTERNAL);
                m_sTimeFormat = tInit.EntryGetString("TimeFormat", ClassTimerFile.CTIM_TIMEFORMAT_INTERNAL);
                m_bUseSalary = tInit.EntryGetBool("UseSalary", false);
                m_sSalary = tInit.EntryGetString("Salary", TIMER_SALARY_DEF);
                m_sCurrency = tInit.EntryGetString("Currency", TIMER_CURRENCY_DEF);
                m_sSalaryFormat = tInit.EntryGetString("SalaryFormat", ClassTimerFile.CTIM_SALARYFORMAT_INTERNAL);

                // Day settings
                m_bNoSeconds = tInit.EntryGetBool("NoSeconds", false);
                m_bIndividualDaySettings = tInit.EntryGetBool("IndividualDaySettings", false);
                
                // Online settings
                m_bOnlineMode = tInit.EntryGetBool("OnlineMode", true);
                m_bOnlineAutoBegin = tInit.EntryGetBool("OnlineAutoBegin", false);
                m_bOnlineAutoEnd = tInit.EntryGetBool("OnlineAutoEnd", false);
                // Falls back to the default path that InitHomeFolders computes; if that has not
                // run yet, the fallback is "".
                m_sOnlineAutosavePath = tInit.EntryGetString("OnlineAutosavePath", m_sOnlineAutosavePathDef);
                m_sOnlineFileFormat = tInit.EntryGetString("OnlineFileFormat", TIMER_ONLINEFILE_FORMAT);
                m_bSupervisorMode = tInit.EntryGetBool("SupervisorMode", false);
                m_sSupervisorPassword = tInit.EntryGetString("SupervisorPassword", "");

                m_bOnlineBreakDialog = tInit.EntryGetBool("OnlineBreakDialog", false);
                m_bOnlineWorkHint = tInit.EntryGetBool("OnlineWorkHint", true);
                m_bOnlineBreakHint = tInit.EntryGetBool("OnlineBreakHint", true);

                // Values
                m_iRefreshInterval = tInit.EntryGetInt("RefreshInterval", TIMER_REFRESH_DEF);
                m_sStatusTimeFormat = tInit.EntryGetString("StatusTimeFormat", TIMER_DATETIME_FORMAT);

                // Colors
                m_tFormColors.LoadFromClassInit(tInit, m_tFormColorsDef);

                // Statistics settings
                m_iHourInterval = tInit.EntryGetInt("HourInterval", TIMER_HOURINTERVAL_DEF);
                m_iMinuteInterval = tInit.EntryGetInt("MinuteInterval", TIMER_MINUTEINTERVAL_DEF);
                
                // Settings
                m_sFontName = tInit.EntryGetString("FontName", SystemFonts.MenuFont.Name);
                m_fFontSize = tInit.EntryGetFloat("FontSize", SystemFonts.MenuFont.Size);
                m_bUseFontSettings = tInit.EntryGetBool("UseFontSettings", false);
                m_bUseBuildInFont = tInit.EntryGetBool("UseBuildInFont", false);
                // Missing key means true here, while the constructor starts with false.
                m_bNoIniLanguageName = tInit.EntryGetBool("NoIniLanguageName", true);
                m_sLanguageName = tInit.EntryGetString("LanguageName", "");
                
                // Window
                m_tWindowPos.LoadFromClassInit("WinPos", tInit, m_tWindowPosDef);
                // Both windows fall back to the main window's default position, which is centred
                // on the primary screen.
                m_tStatisticsPos.LoadFromClassInit("StatisticsPos", tInit, m_tWindowPosDef);

                m_bDeactivateRecent = tInit.EntryGetBool("DeactivateRecent", false);
                // Reads exactly TIMER_MAX_RECENT slots; entries beyond that count in the file are
                // ignored.
                for (int i = 0; i < TIMER_MAX_RECENT; i++)
                {
                    m_saRecentFiles[i] = tInit.EntryGetString("RecentFiles" + i.ToString(), "");
                }
                m_iStatsMax = tInit.EntryGetInt("StatsWorkMax", TIMER_STATS_MAXDEF);
                m_iGeneratorLength = tInit.EntryGetInt("GeneratorLength", TIMER_GENERATORLENGTH_DEF);

                m_bGeneratorUppercase = tInit.EntryGetBool("GeneratorUppercase", true);
                // The generator character sets default to ClassPasswordGenerator's constants when
                // the file has none.
                m_sGeneratorUppercase = tInit.EntryGetString("GeneratorUppercaseValues", ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_UPPERCASE);
                m_bGeneratorLowercase = tInit.EntryGetBool("GeneratorLowercase", true);
                m_sGeneratorLowercase = tInit.EntryGetString("GeneratorLowercaseValues", ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_LOWERCASE);
                m_bGeneratorNumbers = tInit.EntryGetBool("GeneratorNumbers", true);
                m_sGeneratorNumbers = tInit.EntryGetString("GeneratorNumbersValues", ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_NUMBERS);
                m_bGeneratorSpecial = tInit.EntryGetBool("GeneratorSpecial", true);
                m_sGeneratorSpecial = tInit.EntryGetString("GeneratorSpecialValues", ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_SPECIAL);

                // Folders
                m_sCharset = CheckCharset(tInit.EntryGetString("Charset", ""));
                m_sCharsetInternal = CheckCharset(tInit.EntryGetString("CharsetInternal", TIMER_CHARSET_DEF));
            }
            catch (Exception)
            {
                // A failure part way leaves earlier fields loaded and later ones at their previous
                // values.
                return false;
            }

            return Result;
        }
        
        public void InitHomeFolders(bool bCreateInstallationStats)
        {
            // Uses the internal charset at construction time, since LoadIniFile may not have run
            // yet.
            ClassInit tInit = new ClassInit(false, m_sCharsetInternal);
            
            m_bUserDefStorage = false;
            // Keeps the raw command line for later use; element 0 is the program path.
            m_saArgs = Environment.GetCommandLineArgs();
            m_sHomeBase = (Path.GetDirectoryName(Application.ExecutablePath) + m_sPathSeparator);

            // A SavePath.ini beside the executable redirects storage; without it the per-user
            // application data folder is used below.
            string sTmpFile = m_sHomeBase + TIMER_STORAGE;
            if (tInit.LoadFromFile(sTmpFile, true) == true)
            {
                // Try to get other location for application files from ini file
                string sExePath = tInit.EntryGetString(TIMER_STORAGE_EXEPATH, "");
                    
                // "1" selects the executable folder itself, which allows running from a removable
                // or copied folder.
                if (sExePath == "1")
                {
                    m_sAppDir = m_sHomeBase;
                    m_bUserDefStorage = true;
                }
                else
                {
                    string sTmp = tInit.EntryGetString(TIMER_STORAGE_VAL, "");
                    // A redirect to a folder that does not exist is ignored, leaving
                    // m_bUserDefStorage false so that the default folder is used.
                    if (Directory.Exists(sTmp) == true)
                    {
                        // Made absolute so that a relative entry resolves against the current
                        // directory once, and given a trailing separator to match the rest of the
                        // path handling.
                        m_sAppDir = Path.GetFullPath(sTmp);
                        m_sAppDir += m_sPathSeparator;
                        m_bUserDefStorage = true;
                    }
                }
                    
                // In a redirected folder, autosave defaults to the TIMER_DEFPORTABLE_SAVEPATH
                // subfolder when it exists, and to the storage folder otherwise.
                m_sOnlineAutosavePathDef = m_sAppDir;
                if (Directory.Exists(m_sOnlineAutosavePathDef + TIMER_DEFPORTABLE_SAVEPATH) == true)
                {
                    m_sOnlineAutosavePathDef = m_sAppDir + TIMER_DEFPORTABLE_SAVEPATH;
                }
                m_sAppDirRoot = m_sAppDir;
            }
            tInit = null;
            
            // Runs when there is no SavePath.ini or when neither redirect option applied,
            // overwriting any value set above.
            if (m_bUserDefStorage == false)
            {
                // Set application folder by default
                m_sAppDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + m_sPathSeparator;
                // Creates the vendor folder and then the program folder one step at a time, so
                // both levels exist before files are written there.
                m_sAppDir = m_sAppDir + ALTERNATE_PATH + m_sPathSeparator;  // All programs of the vendor
                m_sAppDirRoot = m_sAppDir;
                try
                {
                    if (Directory.Exists(m_sAppDir) == false)
                    {
                        Directory.CreateDirectory(m_sAppDir);
                    }
                    m_sAppDir = m_sAppDir + TIMER_PATH + m_sPathSeparator;  // Only Timer files
                    if (Directory.Exists(m_sAppDir) == false)
                    {
                        Directory.CreateDirectory(m_sAppDir);
                    }
                    // Only reached when both folders exist; if creation fails, the default
                    // autosave path keeps its earlier value.
                    m_sOnlineAutosavePathDef = m_sAppDir;
                }
                catch (Exception)
                {
                    // Use home directory as application folder, in case the application directory
                    // can not be used
                    m_sAppDir = m_sHomeBase;
                    // On failure both the storage folder and its root fall back to the executable
                    // folder, which may itself be read-only.
                    m_sAppDirRoot = m_sAppDir;
                }
            }
            
            // The all-users info file is written only for the default layout, not when storage has
            // been redirected.
            if (bCreateInstallationStats == true && m_bUserDefStorage == false)
            {
                CreateInfoFile();
            }
        }
        
        public void CreateInfoFile()
        {
            ClassInit tInit = new ClassInit(false, m_sCharsetInternal);
            try
            {
                // Taken before any file work, so the install date records when this method ran.
                string sTimestamp = DateTime.Now.ToString(TIMER_INFO_DATETIME_FORMAT);
                // All-users data folder, so the info is shared between accounts on the machine.
                string sFilename = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                sFilename = sFilename + m_sPathSeparator + ALTERNATE_PATH + m_sPathSeparator;
                if (Directory.Exists(sFilename) == false)
                {
                    Directory.CreateDirectory(sFilename);
                }
                sFilename = sFilename + TIMER_PATH + m_sPathSeparator;
                if (Directory.Exists(sFilename) == false)
                {
                    Directory.CreateDirectory(sFilename);
                }
                sFilename = sFilename + TIMER_INFO;

                if (File.Exists(sFilename) == true)
                {
                    // An existing file whose Version equals the current version string is left
                    // untouched, so the install date is kept across runs.
                    tInit.LoadFromFile(sFilename, true);
                    string sVal = tInit.EntryGetString(TIMER_INFO_VERSION, "");
                    if (sVal == TIMER_VERSION)
                    {
                        // File for all users already exists
                        return;
                    }
                }
                
                // Clears entries loaded from an older info file so that only the five current
                // entries are written.
                tInit.Clear();
                tInit.EntryAddString(TIMER_INFO_INSTALLDIR, m_sHomeBase);
                tInit.EntryAddString(TIMER_INFO_LANGUAGEFILE, LANGUAGE_FILE);
                tInit.EntryAddString(TIMER_INFO_INIFILE, TIMER_FILE);
                tInit.EntryAddString(TIMER_INFO_VERSION, TIMER_VERSION);
                tInit.EntryAddString(TIMER_INFO_INSTALLDATE, sTimestamp);
                // Every error, including missing rights on the all-users folder, is ignored,
                // because the info file is optional.
                tInit.SaveToFile(sFilename, false);
            }
            catch (Exception)
            {
            }
        }
                
        public string CheckCharset(string sCharset)
        {
            string sCharsetOut = "";
            // "" and the display label both mean system default and map to "", which callers treat
            // as "no explicit encoding".
            if (sCharset == "" || sCharset == TIMER_CHARSET_SYSTEMDEF)
            {
                return sCharsetOut;
            }
            
            try
            {
                // Used only as a validity probe: a name that Encoding.GetEncoding rejects throws,
                // for example "foo" becomes "utf-8", while a known name is returned exactly as
                // given.
                Encoding encDest = Encoding.GetEncoding(sCharset);
                sCharsetOut = sCharset;
            }
            catch (Exception)
            {
                sCharsetOut = TIMER_CHARSET_DEF;
            }
            return sCharsetOut;
        }

        public void SetAllCharsetsToComboBox(ref ComboBox tComboBoxCtrl)
        {
            EncodingInfo[] aEncoding = Encoding.GetEncodings();
            tComboBoxCtrl.Items.Clear();
            // The system-default label always comes first and is selected, so index 0 corresponds
            // to the stored value "".
            tComboBoxCtrl.Items.Add(TIMER_CHARSET_SYSTEMDEF);
            
            foreach (EncodingInfo einfo in aEncoding)
            {
                // Encoding.GetEncodings lists code pages known to the runtime; their Name values
                // are what CheckCharset later accepts.
                tComboBoxCtrl.Items.Add(einfo.Name);
            }
            tComboBoxCtrl.SelectedIndex = 0;
        }
        
        public void FillComboBoxPreValues(ref ComboBox tComboBox, List<string> slItems)
        {
            try
            {
                // BeginUpdate and EndUpdate suspend redrawing while the list is refilled; an
                // exception skips EndUpdate and is silently ignored.
                tComboBox.BeginUpdate();
                tComboBox.Items.Clear();
                for (int i = 0; i < slItems.Count; i++)
                {
                    tComboBox.Items.Add(slItems[i]);
                }
                tComboBox.EndUpdate();
            }
            catch (Exception)
            {}
        }
        
        /// <summary>
        /// Reverse of CheckCharset for display: "" shows as the system-default label, and any other
        /// name is shown unchanged.
        /// </summary>
        public string GetCharsetDisplayName(string sCharset)
        {
            string sCharsetOut = sCharset;
            if (sCharset == "")
            {
                sCharsetOut = TIMER_CHARSET_SYSTEMDEF;
            }
            return sCharsetOut;
        }
        
        public string GetCharsetEncodingName(string sCharset)
        {
            string sCharsetOut;
            if (sCharset == "" || sCharset == TIMER_CHARSET_SYSTEMDEF)
            {
                // Resolves system default to the platform encoding's body name, so callers always
                // get a concrete name.
                sCharsetOut = Encoding.Default.BodyName;
            }
            else
            {
                // Other names are validated, so an unknown name returns "utf-8".
                sCharsetOut = CheckCharset(sCharset);
            }
            return sCharsetOut;
        }

        public int GetDPIValue()
        {
            int iDPI = TIMER_DEF_DPI;
            try
            {
                // A Graphics for a null window handle measures the desktop, and using disposes it
                // right away; only the horizontal DPI is used.
                using (Graphics tGraphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    iDPI = (int)tGraphics.DpiX;
                }
            }
            catch (Exception)
            {
                // Falls back to 96 DPI, which makes CalcDPIValue a no-op.
                iDPI = TIMER_DEF_DPI;
            }
            return iDPI;
        }

        public int CalcDPIValue(int iOriginValue)
        {
            int iCalc;
            // Only scales up, so below 96 DPI sizes stay as given. Multiplying before dividing
            // keeps precision: at 120 DPI, 600 * 120 / 96 = 750, while 120 / 96 in integers would
            // be 1.
            if (m_iDPIValue > TIMER_DEF_DPI)
            {
                iCalc = iOriginValue * m_iDPIValue / TIMER_DEF_DPI;
            }
            else
            {
                iCalc = iOriginValue;
            }
            return iCalc;
        }
        
        public Font CreateFont(string sName, float fSize, Font tDefaultFont)
        {
            try
            {
                // A font that cannot be created, such as one with a non-positive size, makes the
                // constructor throw, and the given default is returned instead.
                return new Font(sName, fSize);
            }
            catch (Exception)
            {}
            return tDefaultFont;
        }
        
        // The stored form is one-way: a PBKDF2 hash of the password with a random salt, kept as
        // "salt:hash" in hex. ComparePassword hashes again with the stored salt.
        public string EncryptPassword(string sPassword, string sSalt = null)
        {
            string EncryptedPassword;
            try
            {
                // A new hash gets 16 random bytes turned into 32 uppercase hex characters;
                // ComparePassword passes the stored salt instead so that the same input reproduces
                // the same hash.
                if (sSalt == null)
                {
                    byte[] baSalt = new byte[16];
                    using (RandomNumberGenerator tRandom = RandomNumberGenerator.Create())
                    {
                        tRandom.GetBytes(baSalt);
                    }
                    sSalt = BitConverter.ToString(baSalt).Replace("-", "");
                }
                // The salt's hex text, not the raw bytes, is fed as UTF-8 to PBKDF2 with 100000
                // SHA-256 iterations, so the stored string alone is enough to recompute the hash.
                using (Rfc2898DeriveBytes tHash = new Rfc2898DeriveBytes(sPassword, Encoding.UTF8.GetBytes(sSalt), 100000, HashAlgorithmName.SHA256))
                {
                    // Result is 32 salt characters, a colon and 64 hex characters for 32 bytes: 97
                    // characters in all, uppercase because BitConverter emits uppercase.
                    EncryptedPassword = sSalt + ":" + BitConverter.ToString(tHash.GetBytes(32)).Replace("-", "");
                }
            }
            catch (Exception)
            {
                // On failure the result is "" rather than an exception, so callers must treat ""
                // as "no hash".
                return "";
            }
            return EncryptedPassword;
        }
        
        public bool ComparePassword(string sPassword, string sCompare)
        {
            // A colon after position 0 marks the salted hash form; a string without a colon, or
            // starting with one, goes to the Blowfish branch.
            int iSalt = sCompare.IndexOf(':');
            string EncryptedPassword = "";
            if (iSalt > 0)
            {
                // Re-hashing with the stored salt gives a string in the same salt:hash layout, so
                // a plain string comparison decides the match.
                EncryptedPassword = EncryptPassword(sPassword, sCompare.Substring(0, iSalt));
            }
            else
            {
                // Settings written before hold the Blowfish form, which still compares.
                ClassBlowfish tBlowfish = new ClassBlowfish();
                tBlowfish.SetEncodingCharSet(m_sCharsetInternal);
                try
                {
                    // The key constant is put in front of the password and also used as the key,
                    // reproducing the older stored form exactly.
                    sPassword = ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY + sPassword;
                    EncryptedPassword = tBlowfish.EncodeString(ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY, sPassword);
                }
                catch (Exception)
                {}
            }
            // Ordinal, case-sensitive comparison, so stored hashes must keep their uppercase hex.
            return (sCompare == EncryptedPassword);
        }
        
        public bool IsNonWindowsSystem()
        {
            // Decided by the separator alone: anything other than a backslash counts as
            // non-Windows.
            return (m_sPathSeparator != "\\");
        }
        
        public string AddPathSeparator(string sFileName)
        {
            string Result = sFileName;
            // An empty path stays empty instead of becoming a bare separator, which would point at
            // a root folder.
            if (sFileName == "")
            {
                return "";
            }
            // Checks only the last character, so "C:\Data" becomes "C:\Data\" and "C:\Data\" is
            // returned unchanged.
            if (Result[Result.Length - 1] != m_sPathSeparator[0])
            {
                Result = Result + m_sPathSeparator;
            }
            return Result;
        }
        
        public string SetStringLength(string sString, int iLength)
        {
            if (sString.Length == iLength)
            {
                // Correct size
                return sString;
            }
            // Cuts to exact width or pads with spaces on the right: ("abcdef", 4) gives "abcd" and
            // ("abc", 5) gives "abc  ".
            if (sString.Length > iLength)
            {
                return sString.Substring(0, iLength);
            }
            return sString.PadRight(iLength, ' ');
        }

        public bool StartProcess(string sFileName)
        {
            try
            {
                // Disposing the Process object only releases this side's handle; the started
                // program keeps running.
                using (System.Diagnostics.Process tProcess = new System.Diagnostics.Process())
                {
                    // Built from just the file name, so any arguments have to be part of the name
                    // or set elsewhere.
                    System.Diagnostics.ProcessStartInfo tStartInfo = new System.Diagnostics.ProcessStartInfo(sFileName);

                    tProcess.StartInfo = tStartInfo;
                    tProcess.Start();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Int32.MinValue and Int32.MaxValue are sentinels meaning "no bound", so each limit
        /// applies only when the caller passes one.
        /// </summary>
        public int GetIntFromString(string sValue, int iDefault, int iMin = Int32.MinValue, int iMax = Int32.MaxValue)
        {
            int iResult = iDefault;
            if (sValue == null || sValue.Length == 0)
            {
                return iDefault;
            }
            
            try
            {
                // Non-numeric or overflowing text throws and yields the default, for example "abc"
                // or "99999999999".
                iResult = Int32.Parse(sValue);
            
                // Out-of-range values give the default rather than being clamped: ("75", 10, 1,
                // 60) returns 10.
                if (iMin != Int32.MinValue && iResult < iMin)
                {
                    return iDefault;
                }
                if (iMax != Int32.MaxValue && iResult > iMax)
                {
                    return iDefault;
                }
            }
            catch (Exception)
            {
                return iDefault;
            }
            
            return iResult;
        }
        
        public string GetSalaryFromString(string sValue, string sDefault)
        {
            string sResult = sDefault;
            string sConvert;

            if (sValue == null || sValue.Length == 0)
            {
                return sDefault;
            }
            
            try
            {
                bool bHasCommaChar = false;
                // Both '.' and ',' count as the decimal mark and are unified to ',' before
                // filtering.
                sResult = sValue.Replace('.', ',');
                
                sConvert = "";
                // Keeps digits and only the first comma and drops everything else: "15.5 Eur"
                // gives "15,5" and "12,5,0" gives "12,50".
                for (int i = 0; i < sResult.Length; i++)
                {
                    if (sResult[i] >= '0' && sResult[i] <= '9')
                    {
                        sConvert = sConvert + sResult[i];
                    }
                    if (sResult[i] == ',' && bHasCommaChar == false)
                    {
                        bHasCommaChar = true;
                        sConvert = sConvert + sResult[i];
                    }
                }
            }
            catch (Exception)
            {
                return sDefault;
            }
            
            // Text with no digits or comma left, such as "abc", falls back to the default.
            if (sConvert == "")
            {
                // Value can not be used
                return sDefault;
            }
            
            return sConvert;
        }
                
        public ClassItemCompare GetListViewSorter(ListView tListView)
        {
            if (tListView == null)
            {
                return null;
            }
            
            ClassItemCompare tComparer;
            // Reuses the list's comparer when it is already a ClassItemCompare; otherwise a new
            // one is installed, so repeated calls share one sorter and its state.
            tComparer = tListView.ListViewItemSorter as ClassItemCompare;
                        
            if (tComparer == null)
            {
                tComparer = new ClassItemCompare();
                tListView.ListViewItemSorter = tComparer;
            }
            
            return tComparer;
        }
    }
}
