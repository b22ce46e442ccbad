using System;
using System.Globalization;
using System.IO;
using System.Text;

using System.Windows.Forms;

namespace Timer
{
	/// <summary>
	/// Class to support a Timer-File.
	/// 
	/// </summary>
	public class ClassTimerFile : ClassTable
	{
		/// <summary>
		/// Enum for load state of TimerFile.
		/// </summary>
		public enum TFIL_LOADSTATE
		{
			/// <summary>
			/// Loading done.
			/// </summary>
			TFIL_LOADSTATE_DONE = 0,
			/// <summary>
			/// Loading failed.
			/// </summary>
			TFIL_LOADSTATE_FAILED = 1,
			/// <summary>
			/// Old version (before 2010) updated.
			/// </summary>
			TFIL_LOADSTATE_UPDATED = 2,
			/// <summary>
			/// Old version of file corrupted (before 2010); possibly dates missing.
			/// </summary>
			TFIL_LOADSTATE_CORRUPTED = 3,
			/// <summary>
			/// Wrong password.
			/// </summary>
			TFIL_LOADSTATE_WRONGPASS = 4,
			/// <summary>
			/// Loaded as supervisor; changes will be ignored.
			/// </summary>
			TFIL_LOADSTATE_SUPERUSERFILE = 5
		}

		/// <summary>
		/// Enum for online state at this moment.
		/// </summary>
		public enum TFIL_ONLINESTATE
		{
			/// <summary>
			/// Today is not contained in the file.
			/// </summary>
			TFIL_ONLINESTATE_TODAYNOTCONTAINED = 0,
			/// <summary>
			/// Begin of day allowed.
			/// </summary>
			TFIL_ONLINESTATE_BEGINPOSSIBLE = 1,
			/// <summary>
			/// Begin of break or End of day allowed.
			/// </summary>
			TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE = 2,
			/// <summary>
			/// Continuation of day allowed.
			/// </summary>
			TFIL_ONLINESTATE_CONTINUEPOSSIBLE = 3,
			/// <summary>
			/// End of day has occured.
			/// </summary>
			TFIL_ONLINESTATE_FINISHED = 4
		}

		/// <summary>
		/// The parameter here must be the same as in ClassTimer.
		/// </summary>
		public static int CHECK_MIN = 40;

		/// <summary>
		/// Position of first data row.
		/// </summary>
		public static int CTIM_FIRST_ROW = 1;
		/// <summary>
		/// Column count in file.
		/// </summary>
		public static int CTIM_COLCOUNT = 9;
		/// <summary>
		/// Column count in memory.
		/// </summary>
		public static int CTIM_ALLCOLCOUNT = 15;
		/// <summary>
		/// Length of date in file.
		/// </summary>
		public static int CTIM_DATE_LENGTH = 10;
		/// <summary>
		/// Length of shrinked date in file.
		/// </summary>
		public static int CTIM_DATE_LENGTH_SHRINKED = 5;
		/// <summary>
		/// Length of time in file.
		/// </summary>
		public static int CTIM_TIME_LENGTH = 8;
		/// <summary>
		/// Length of shrinked time in file.
		/// </summary>
		public static int CTIM_TIME_LENGTH_SHRINKED = 5;
		/// <summary>
		/// Length of combined begin/end time in file.
		/// </summary>
		public static int CTIM_BREAK_LENGTH = 17;
		/// <summary>
		/// Length of shrinked combined begin/end time in file.
		/// </summary>
		public static int CTIM_BREAK_LENGTH_SHRINKED = 11;

		/// <summary>
		/// Separator of decimal places of salary on windows.
		/// </summary>
		public static char WIN_SEPARATOR = ',';
		/// <summary>
		/// Separator of decimal places of salary on android.
		/// </summary>
		public static char ANDROID_SEPARATOR = '.';

		/// <summary>
		/// Euro symbol.
		/// </summary>
		public static string CTIM_EURO = "Eur";
		/// <summary>
		/// The standard password needed to read a Timer-File.
		/// </summary>
		public static string CTIM_DEFAULT_PASS = "TiMeR";
		/// <summary>
		/// The standard secret key for supervisor-decrypting.
		/// MUST NOT BE PUBLISHED.
		/// </summary>
		public static string CTIM_SUPERVISOR_SECRET_KEY = "SUPERVISOR_SECRET_KEY_PLACEHOLDER";
		/// <summary>
		/// Standard time value '00:00'.
		/// </summary>
		public static string CTIM_ZERODEFAULT = "00:00";
		/// <summary>
		/// Standard date value '0000-00-00'.
		/// </summary>
		public static string CTIM_ZERODATE = "0000-00-00";
		/// <summary>
		/// Standard currency value.
		/// </summary>
		public static string CTIM_CURRENCYDEFAULT = CTIM_EURO;
		/// <summary>
		/// Standard salary value.
		/// </summary>
		public static string CTIM_SALARYDEFAULT = "0,00";
		/// <summary>
		/// Standard date format.
		/// </summary>
		public static string CTIM_DATEFORMAT_INTERNAL = "yyyy-MM-dd";
		/// <summary>
		/// Standard time format.
		/// </summary>
		public static string CTIM_TIMEFORMAT_INTERNAL = "HH:mm:ss";
		/// <summary>
		/// Standard time format string of shrinked time.
		/// </summary>
		public static string CTIM_TIMEFORMAT_INTERNAL_SHRINKED = "HH:mm";
		/// <summary>
		/// Substring to use in salary format.
		/// </summary>		
		public static string CTIM_SALARY_VALUE_PREDECIMAL = "<xx>";
		/// <summary>
		/// Substring to use in salary format.
		/// </summary>		
		public static string CTIM_SALARY_VALUE_DECIMALPLACES = "<yy>";
		/// <summary>
		/// Substring to use in salary format.
		/// </summary>		
		public static string CTIM_SALARY_CURRENCY = "<$>";
		/// <summary>
		/// Space char to separate salary and currency.
		/// </summary>		
		public static string CTIM_SALARY_SPACE = " ";
		/// <summary>
		/// Salary format used internally.
		/// </summary>		
		public static string CTIM_SALARYFORMAT_INTERNAL = "<xx>,<yy> <$>";
		/// <summary>
		/// String to identifiy 'usebreak'.
		/// </summary>
		public static string CTIM_USEBREAK = "1";
		/// <summary>
		/// String to identifiy 'no usebreak'.
		/// </summary>
		public static string CTIM_NOTUSEBREAK = "0";

		/// <summary>
		/// Column to save date in.
		/// </summary>
		public const int CTIM_COLUMN_DATE = 0;
		/// <summary>
		/// Column to save day in (not in file).
		/// </summary>
		public const int CTIM_COLUMN_DAY = 1;
		/// <summary>
		/// Column to save begin in.
		/// </summary>
		public const int CTIM_COLUMN_BEGIN = 2;
		/// <summary>
		/// Column to save break in.
		/// </summary>
		public const int CTIM_COLUMN_BREAK = 3;
		/// <summary>
		/// Column to save end in.
		/// </summary>
		public const int CTIM_COLUMN_END = 4;
		/// <summary>
		/// Column to save total break in (not in file).
		/// </summary>
		public const int CTIM_COLUMN_BREAKTIME = 5;
		/// <summary>
		/// Column to save total work in (not in file).
		/// </summary>
		public const int CTIM_COLUMN_WORKTIME = 6;
		/// <summary>
		/// Column to save pause in (not in file).
		/// </summary>
		public const int CTIM_COLUMN_PAUSE = 7;
		/// <summary>
		/// Column to save comment in.
		/// </summary>
		public const int CTIM_COLUMN_COMMENT = 8;
		/// <summary>
		/// Column to save salary in(not in file).
		/// </summary>
		public const int CTIM_COLUMN_SALARY = 9;
		/// <summary>
		/// Column to save individual day work in.
		/// </summary>
		public const int CTIM_COLUMN_DAYWORK = 10;
		/// <summary>
		/// Column to save individual day break in.
		/// </summary>
		public const int CTIM_COLUMN_DAYBREAK = 11;
		/// <summary>
		/// Column to save individual day salary in.
		/// </summary>
		public const int CTIM_COLUMN_DAYSALARY = 12;
		/// <summary>
		/// Column to save if break is used or not.
		/// </summary>
		public const int CTIM_COLUMN_USEBREAK = 13;
		/// <summary>
		/// Additional year column (not in file).
		/// </summary>
		public const int CTIM_COLUMN_YEAR = 14;

		/// <summary>
		/// Total of working hours.
		/// </summary>
		private string m_sMonthWorkHours;
		/// <summary>
		/// Total of breaks.
		/// </summary>
		private string m_sMonthBreakHours;
		/// <summary>
		/// Total of should working hours.
		/// </summary>
		private string m_sMonthShouldWork;
		/// <summary>
		/// Total of should breaks.
		/// </summary>
		private string m_sMonthShouldBreak;
		/// <summary>
		/// Day of working hours.
		/// </summary>
		private string m_sWorkHours;
		/// <summary>
		/// Day of break.
		/// </summary>
		private string m_sBreakHours;
		/// <summary>
		/// Password for loading/saving.
		/// </summary>
		private string m_sPassword;
		/// <summary>
		/// Last month working hours.
		/// </summary>
		private string m_sLastMonthWorkHours;
		/// <summary>
		/// Last month break hours.
		/// </summary>
		private string m_sLastMonthBreakHours;
		/// <summary>
		/// Last month total salary
		/// </summary>
		private string m_sLastMonthSalary;
		/// <summary>
		/// Internal holidays allowed this year.
		/// </summary>
		private string m_sRemainingHolidays;
		/// <summary>
		/// Salary.
		/// </summary>
		private string m_sSalary;
		/// <summary>
		/// Total salary.
		/// </summary>
		private string m_sTotalSalary;
		/// <summary>
		/// Currency.
		/// </summary>
		private string m_sCurrency;
		/// <summary>
		/// Charset loaded from opened file.
		/// </summary>
		private string m_sCharsetLoaded;

		/// <summary>
		/// Supervisor key to modify supervised file.
		/// </summary>
		private string m_sSuperVisorKey;

		/// <summary>
		/// Values are present (Columns are shorten).
		/// </summary>
		private bool m_bIsShrinked;
		/// <summary>
		/// File maintained onlinemode.
		/// </summary>
		private bool m_bIsOnlineFile;
		/// <summary>
		/// Flag if undo-buffer is filled.
		/// </summary>
		private bool m_bUndoBufferFilled;
		/// <summary>
		/// Load older versions (before 2010) also.
		/// </summary>
		private bool m_bEnableOldFiles;
		/// <summary>
		/// Table to save last scenario.
		/// </summary>
		private ClassTable m_tUndoBuffer;		
		/// <summary>
		/// Table to save last scenario's values.
		/// </summary>
		private ClassTable m_tUndoBufferValues;

		/// <summary>
		/// Number of first weekday.
		/// </summary>
		private int m_iFirstWeekDay;
		/// <summary>
		/// Names of weekdays.
		/// </summary>
		private string[] m_ssWeekDays = new string[7];

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="sCharset">Charset name to use.</param>
		/// <param name="bIsShrinked">Flag if shrinked mode is used or not.</param>
		public ClassTimerFile(string sCharset, bool bIsShrinked):base(sCharset)
		{
			m_bIsShrinked = bIsShrinked;
			InitTimerFile();
			InitTable(CTIM_ALLCOLCOUNT, 0);
		}

		/// <summary>
		/// Initializes the timer file members.
		/// </summary>
		private void InitTimerFile()
		{
			// An empty password means plain saving and, when loading, the default password.
			m_sPassword = "";
			m_sWorkHours = CTIM_ZERODEFAULT;
			m_sBreakHours = CTIM_ZERODEFAULT;
			m_sLastMonthWorkHours = CTIM_ZERODEFAULT;
			m_sLastMonthBreakHours = CTIM_ZERODEFAULT;
			m_sLastMonthSalary = CTIM_SALARYDEFAULT;
			m_sSalary = CTIM_SALARYDEFAULT;
			m_sTotalSalary = CTIM_SALARYDEFAULT;
			m_sCurrency = CTIM_CURRENCYDEFAULT;
			m_iFirstWeekDay = 1;
			m_sSuperVisorKey = "";
			m_sRemainingHolidays = "";
			m_sCharsetLoaded = "";
			m_bIsOnlineFile = false;

			m_bUndoBufferFilled = false;
			// The value table gets one row so FillUndoBuffer can write the eight member values
			// into row 0. The grid snapshot starts empty and is resized when filled.
			m_tUndoBuffer = new ClassTable(GetCharset());
			m_tUndoBuffer.InitTable(CTIM_ALLCOLCOUNT, 0);
			m_tUndoBufferValues = new ClassTable(GetCharset());
			m_tUndoBufferValues.InitTable(CTIM_ALLCOLCOUNT, 1);

			m_bEnableOldFiles = false;
		}

		/// <summary>
		/// Enables the load of old files (before 2010).
		/// </summary>
		/// <param name="bEnable"></param>
		public void EnableOldFiles(bool bEnable)
		{
			m_bEnableOldFiles = bEnable;
		}

		/// <summary>
		/// Sets the flag is file is online or not.
		/// </summary>
		/// <param name="bIsOnlineFile">Flag if file is online or not.</param>
		public void SetIsOnlineFile(bool bIsOnlineFile)
		{
			m_bIsOnlineFile = bIsOnlineFile;
		}

		/// <summary>
		/// Sets the flag is file is online or not.
		/// </summary>
		/// <returns>Flag if file is online or not.</returns>
		public bool IsOnlineFile()
		{
			return m_bIsOnlineFile;
		}

		/// <summary>
		/// Sets the supervisor key.
		/// </summary>
		/// <param name="sSupervisorKey">Supervisor key to use or empty string.</param>
		public void SetSupervisorKey(string sSupervisorKey)
		{
			m_sSuperVisorKey = sSupervisorKey;
		}

		/// <summary>
		/// Gets the supervisor key.
		/// </summary>
		/// <returns>Supervisor key or empty string.</returns>
		public string GetSupervisorKey()
		{
			return m_sSuperVisorKey;
		}

		/// <summary>
		/// Sets the work and break hours (time span).
		/// </summary>
		/// <param name="sWorkHours">String with work hours and minutes in the format HH:MM.</param>
		/// <param name="sBreakHours">String with break hours and minutes in the format HH:MM.</param>
		public void SetRanges(string sWorkHours, string sBreakHours)
		{
			m_sWorkHours = sWorkHours;
			m_sBreakHours = sBreakHours;
		}

		/// <summary>
		/// Sets the work and breaks of last month.
		/// </summary>
		/// <param name="sLastMonthWorkHours">String with last month's work hours and minutes in the format HH:MM.</param>
		/// <param name="sLastMonthBreakHours">String with last month's break hours and minutes in the format HH:MM.</param>
		/// <param name="sLastMonthSalary"></param>
		public void SetLastMonth(string sLastMonthWorkHours, string sLastMonthBreakHours, string sLastMonthSalary)
		{
			m_sLastMonthWorkHours = sLastMonthWorkHours;
			m_sLastMonthBreakHours = sLastMonthBreakHours;
			m_sLastMonthSalary = sLastMonthSalary;
		}

		/// <summary>
		/// Sets the salary.
		/// </summary>
		/// <param name="sSalary">String with salary for one hour.</param>
		/// <param name="sCurrency">String with currency.</param>
		public void SetSalary(string sSalary, string sCurrency)
		{
			m_sSalary = sSalary;
			m_sCurrency = sCurrency;
		}

		/// <summary>
		/// Gets the salary.
		/// </summary>
		/// <returns>String with salary for one hour.</returns>
		public string GetSalary()
		{
			return m_sSalary;
		}

		/// <summary>
		/// Gets the currency.
		/// </summary>
		/// <returns>String with currency.</returns>
		public string GetCurrency()
		{
			return m_sCurrency;
		}

		/// <summary>
		/// Sets the remaining holidays.
		/// </summary>
		/// <param name="sRemainingHolidays">String with remaining holidays.</param>
		public void SetRemainingHolidays(string sRemainingHolidays)
		{
			m_sRemainingHolidays = sRemainingHolidays;
		}

		/// <summary>
		/// Gets the remaining holidays.
		/// </summary>
		/// <returns>String with remaining holidays.</returns>
		public string GetRemainingHolidays()
		{
			return m_sRemainingHolidays;
		}

		/// <summary>
		/// Gets the total salary.
		/// </summary>
		/// <returns>String with total salary with currency.</returns>
		public string GetSalaryTotal()
		{
			return m_sTotalSalary;
		}

		/// <summary>
		/// Sets the password needed to save the file.
		/// </summary>
		/// <param name="sPassword">String with password.</param>
		public void SetPassword(string sPassword)
		{
			m_sPassword = sPassword;
		}

		/// <summary>
		/// Gets the password.
		/// </summary>
		/// <returns>Password currently set.</returns>
		public string GetPassword()
		{
			return m_sPassword;
		}
		
		/// <summary>
		/// Gets the day hours of workingtime.
		/// </summary>
		/// <returns>Hours of workingtime.</returns>
		public int GetWorkHours()
		{

			// Expects exactly "HH:MM" with two hour digits: "08:30" gives 8 and 30. A shorter
			// value throws.
			return int.Parse(m_sWorkHours.Substring(0,2));
		}

		/// <summary>
		/// Gets the day minutes of workingtime.
		/// </summary>
		/// <returns>Minutes of workingtime.</returns>
		public int GetWorkMinutes()
		{
			return int.Parse(m_sWorkHours.Substring(3,2));
		}

		/// <summary>
		/// Gets the day workingtime as complete string.
		/// </summary>
		/// <returns>String with total workingtime (format HH:MM).</returns>
		public string GetWork()
		{
			return m_sWorkHours;
		}

		/// <summary>
		/// Gets the day hours of breaktime.
		/// </summary>
		/// <returns>Hours of breaktime.</returns>
		public int GetBreakHours()
		{
			return int.Parse(m_sBreakHours.Substring(0,2));
		}

		/// <summary>
		/// Gets the day minutes of breaktime.
		/// </summary>
		/// <returns>Minutes of breaktime.</returns>
		public int GetBreakMinutes()
		{
			return int.Parse(m_sBreakHours.Substring(3,2));
		}

		/// <summary>
		/// Gets the day breaktime as complete string.
		/// </summary>
		/// <returns>String with total breaktime (format HH:MM).</returns>
		public string GetBreak()
		{
			return m_sBreakHours;
		}

		/// <summary>
		/// Gets the last month hours of workingtime.
		/// </summary>
		/// <returns>Hours of workingtime.</returns>
		public int GetLastMonthWorkHours()
		{
			// Month totals may have more than two hour digits, so the hours are read up to the
			// colon: "123:45" gives 123. An empty value, or one starting with a colon, makes
			// int.Parse throw.
			string sHours = "";
			for (int i = 0; i < m_sLastMonthWorkHours.Length; i++)
			{
				if (m_sLastMonthWorkHours.ToCharArray()[i] == ':')
				{
					break;
				}
				sHours = sHours + m_sLastMonthWorkHours.ToCharArray()[i].ToString();
			}
			return int.Parse(sHours);
		}

		/// <summary>
		/// Gets the last month minutes of workingtime.
		/// </summary>
		/// <returns>Minutes of workingtime.</returns>
		public int GetLastMonthWorkMinutes()
		{
			// Takes exactly the two characters after the first colon. Without a colon, int.Parse
			// gets an empty string and throws.
			string sMinutes = "";
			for (int i = 0; i < m_sLastMonthWorkHours.Length; i++)
			{
				if (m_sLastMonthWorkHours.ToCharArray()[i] == ':')
				{
					sMinutes = sMinutes + m_sLastMonthWorkHours.ToCharArray()[i+1].ToString();
					sMinutes = sMinutes + m_sLastMonthWorkHours.ToCharArray()[i+2].ToString();
					break;
				}
			}
			return int.Parse(sMinutes);
		}

		/// <summary>
		/// Gets the last month workingtime as complete string.
		/// </summary>
		/// <returns>String with total workingtime (format HH:MM).</returns>
		public string GetLastMonthWork()
		{
			return m_sLastMonthWorkHours;
		}

		/// <summary>
		/// Gets the last month hours of breaktime.
		/// </summary>
		/// <returns>Hours of breaktime.</returns>
		public int GetLastMonthBreakHours()
		{
			// Same rule as for last month's work hours: digits up to the colon.
			string sHours = "";
			for (int i = 0; i < m_sLastMonthBreakHours.Length; i++)
			{
				if (m_sLastMonthBreakHours.ToCharArray()[i] == ':')
				{
					break;
				}
				sHours = sHours + m_sLastMonthBreakHours.ToCharArray()[i].ToString();
			}
			return int.Parse(sHours);
		}

		/// <summary>
		/// Gets the last month minutes of breaktime.
		/// </summary>
		/// <returns>Minutes of breaktime.</returns>
		public int GetLastMonthBreakMinutes()
		{
			// Same rule as for last month's work minutes: two characters after the colon.
			string sMinutes = "";
			for (int i = 0; i < m_sLastMonthBreakHours.Length; i++)
			{
				if (m_sLastMonthBreakHours.ToCharArray()[i] == ':')
				{
					sMinutes = sMinutes + m_sLastMonthBreakHours.ToCharArray()[i+1].ToString();
					sMinutes = sMinutes + m_sLastMonthBreakHours.ToCharArray()[i+2].ToString();
					break;
				}
			}
			return int.Parse(sMinutes);
		}

		/// <summary>
		/// Gets the last month breaktime as complete string.
		/// </summary>
		/// <returns>String with total breaktime (format HH:MM).</returns>
		public string GetLastMonthBreak()
		{
			return m_sLastMonthBreakHours;
		}

		/// <summary>
		/// Gets the last month salary.
		/// </summary>
		/// <returns>String with total breaktime (format 00,00).</returns>
		public string GetLastMonthSalary()
		{
			return m_sLastMonthSalary;
		}

		/// <summary>
		/// Gets the current month of loaded file.
		/// </summary>
		/// <returns>Month number of loaded file.</returns>
		public int GetCurrentMonth()
		{
			// Row 1 holds the first day; row 0 is the header row. A date in its five-character
			// short form leaves the result at -1.
			string sDate = GetCell(0, 1);
			int iYear = 0;
			int iMonth = 0;
			int iDay = 0;
			SplitDate(sDate, ref iYear, ref iMonth, ref iDay);
			return iMonth;
		}

		/// <summary>
		/// Gets the current year of loaded file.
		/// </summary>
		/// <returns>Year number of loaded file.</returns>
		public int GetCurrentYear()
		{
			string sDate = GetCell(0, 1);
			int iYear = 0;
			int iMonth = 0;
			int iDay = 0;
			SplitDate(sDate, ref iYear, ref iMonth, ref iDay);
			return iYear;
		}
		
		/// <summary>
		/// Gets the first day of month number.
		/// </summary>
		/// <returns>Number of first day of function GetWeekDay().</returns>
		public int GetFirstDay()
		{
			// Recomputed on every call so it follows the current row 1.
			CalcFirstDay();
			return m_iFirstWeekDay;
		}

		/// <summary>
		/// Checks if month is within range 1 to 12.
		/// </summary>
		/// <param name="iMonth">Month number of function GetWeekDay().</param>
		/// <returns>true if month is valid, false otherwise.</returns>
		public bool IsValidMonth(int iMonth)
		{
			return (iMonth > 0 && iMonth < 13);
		}

		/// <summary>
		/// Sets the weekday name.
		/// </summary>
		/// <param name="iIndex">Index of weekday name to set with.</param>
		/// <param name="sText">String with weekday name.</param>
		public void SetWeekDay(int iIndex, string sText)
		{
			m_ssWeekDays[iIndex] = sText;
		}

		/// <summary>
		/// Sets all weekdays at once.
		/// </summary>
		/// <param name="saText">Array of strings with weekday names.</param>
		public void SetWeekDays(string[] saText)
		{
			// Keeps the caller's array itself, so later changes to it show here. GetDayName needs
			// seven entries.
			m_ssWeekDays = saText;
		}

		/// <summary>
		/// Gets the total of all month workingtimes.
		/// </summary>
		/// <returns>String with total workingtime (format HH:MM).</returns>
		public string GetMonthWork()
		{
			return m_sMonthWorkHours;
		}

		/// <summary>
		/// Gets the workingtime overhead amount of the month.
		/// </summary>
		/// <returns>String with workingtime overhead (format HH:MM).</returns>
		public string GetMonthWorkOver()
		{
			// bAllowAdd is false, so being under the target gives a negative value such as
			// "-05:30".
			return SubStrTime(GetMonthWork(), GetShouldWork(), false);
		}

		/// <summary>
		/// Gets the total of all month breaktimes.
		/// </summary>
		/// <returns>String with total breaktime (format HH:MM)</returns>
		public string GetMonthBreak()
		{
			return m_sMonthBreakHours;
		}

		/// <summary>
		/// Gets the breaktime overhead amount of the month.
		/// </summary>
		/// <returns>String with breaktime overhead (format HH:MM).</returns>
		public string GetMonthBreakOver()
		{
			return SubStrTime(GetMonthBreak(), GetShouldBreak(), false);
		}

		/// <summary>
		/// Gets the amount of working time for the whole working month.
		/// </summary>
		/// <returns>String with amount of working time (format HH:MM).</returns>
		public string GetShouldWork()
		{
			return m_sMonthShouldWork;
		}

		/// <summary>
		/// Gets the amount of breaktime for the whole working month.
		/// </summary>
		/// <returns>String with amount of breaktime (format HH:MM).</returns>
		public string GetShouldBreak()
		{
			return m_sMonthShouldBreak;
		}

		/// <summary>
		/// Gets the loaded charset.
		/// </summary>
		/// <returns>String with loaded charset name.</returns>
		public string GetCharsetLoaded()
		{
			return m_sCharsetLoaded;
		}

		/// <summary>
		/// Saves current object in a file.
		/// </summary>
		/// <param name="sFileName">Filename to save file.</param>
		/// <returns>true if file is saved, false otherwise.</returns>
		public bool SaveTimerFile(string sFileName)
		{
			ClassTable tTable = new ClassTable(GetCharset());
			string sTest;
			string sWriteData;
			ClassBlowfish tBlowfish = new ClassBlowfish();
			byte[] baBytes = null;

            bool ret = false;
			try
			{
				// File layout: row 0 holds the row count, the default values and the last-month
				// values. Rows 1 to GetRows() - 1 hold the days in nine columns. One extra row at
				// index GetRows() holds salary, currency, supervisor key, last-month salary and
				// remaining holidays.
				tTable.InitTable(CTIM_COLCOUNT, GetRows() + 1);
				tTable.SetValue(0, 0, GetRows()); // first value contains row number
				tTable.SetValue(1, 0, m_sWorkHours);
				tTable.SetValue(2, 0, m_sBreakHours);
				tTable.SetValue(3, 0, m_sLastMonthWorkHours);
				tTable.SetValue(4, 0, m_sLastMonthBreakHours);
				tTable.SetValue(5, 0, m_bIsOnlineFile);

				if (m_bIsShrinked)
				{
					// Times are written in their full HH:mm:ss form whatever the display mode, so
					// the grid is expanded for the copy and shrunk again after writing. Dates stay
					// as they are because bModifyDate is false.
					ExpandGrid(false);
				}
				// File column to grid column: 0 date, 1 begin, 2 break, 3 end, 4 comment, 5 day
				// work, 6 day break, 7 day salary, 8 break usage. Day name, break time, work time,
				// pause, salary and year are not stored; they come back from Refresh.
				for (int i = 1; i < GetRows(); i++)
				{
					for (int j = 0; j < CTIM_COLCOUNT; j++)
					{
						switch(j)
						{
							case 0:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_DATE, i));
								break;
							case 1:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_BEGIN, i));
								break;
							case 2:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_BREAK, i));
								break;
							case 3:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_END, i));
								break;
							case 4:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_COMMENT, i));
								break;
							case 5:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_DAYWORK, i));
								break;
							case 6:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_DAYBREAK, i));
								break;
							case 7:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_DAYSALARY, i));
								break;
							case 8:
								tTable.SetValue(j, i, GetCell(CTIM_COLUMN_USEBREAK, i));
								break;
						}
					}
				}
				tTable.SetValue(0, GetRows(), m_sSalary);
				tTable.SetValue(1, GetRows(), m_sCurrency);
				tTable.SetValue(2, GetRows(), m_sSuperVisorKey);
				tTable.SetValue(3, GetRows(), m_sLastMonthSalary);
				tTable.SetValue(4, GetRows(), m_sRemainingHolidays);

				// A null or empty password writes the table as plain text. Otherwise the table
				// text is turned into bytes with the current charset and encoded with the
				// password. An empty table text leaves ret false and writes nothing, and a file that
				// is not written stays modified.
				sTest = m_sPassword;
				if (sTest == null || sTest.Length == 0)
				{
					ret = tTable.SaveToFile(sFileName, false);
				}
				else
				{
					sWriteData = tTable.SaveToString();
					if (sWriteData != null && sWriteData.Length > 0)
					{
						baBytes = Encoding.GetEncoding(GetCharset()).GetBytes(sWriteData);
						ret = tBlowfish.EncodeStreamToFile(baBytes, sFileName, sTest);
					}
				}

				if (ret)
				{
					UnsetModified();
				}
			}
			catch(System.Exception)
			{
				return false;
			}
			finally
			{
				if (m_bIsShrinked)
				{
					ShrinkGrid(false);
				}
			}
			return ret;
		}

		/// <summary>
		/// Saves current object in a CSV-file.
		/// </summary>
		/// <param name="sFileName">Filename to save file.</param>
		/// <param name="saHeaderRow">Header row.</param>
		/// <param name="saFooterRow">Footer row.</param>
		/// <param name="bSalary">Salary column used if true, otherwise not.</param>
		/// <returns>true if file is saved, false otherwise.</returns>
		public bool SaveTimerFileCSV(string sFileName, string[] saHeaderRow, string[] saFooterRow, bool bSalary)
		{
			ClassTable tTable = new ClassTable(GetCharset());
			// A tenth column adds the grid's salary column. Grid columns are copied directly, not
			// in file order, so the day name and the computed columns appear.
			int iCols = CTIM_COLCOUNT;

			if (bSalary)
			{
				iCols++;
			}
			// add extra rows for final output
			tTable.InitTable(iCols, GetRows() + 3);

			// Header in row 0 and days in rows 1 to GetRows() - 1. The month totals go into the
			// first extra row, one empty row follows, and the footer takes the last row.
			for (int i = 0; i < saHeaderRow.Length; i++)
			{
				tTable.SetValue(i, 0, saHeaderRow[i]);
			}
			for (int i = 1; i < GetRows(); i++)
			{
				for (int j = 0; j < iCols; j++)
				{
					tTable.SetValue(j, i, GetCell(j, i));
				}
			}
			tTable.SetValue(6, tTable.GetRows() - 3, m_sMonthWorkHours);
			tTable.SetValue(7, tTable.GetRows() - 3, m_sMonthBreakHours);
			tTable.SetValue(9, tTable.GetRows() - 3, m_sTotalSalary);
			for (int i = 0; i < saFooterRow.Length; i++)
			{
				tTable.SetValue(i, tTable.GetRows() - 1, saFooterRow[i]);
			}
			return tTable.SaveToCSVFile(sFileName, false);
		}

		/// <summary>
		/// Saves current object in a HTML-file.
		/// </summary>
		/// <param name="sFileName">Filename to save file.</param>
		/// <param name="saHeaderRow">Header row.</param>
		/// <param name="saFooterRow">Footer row.</param>
		/// <param name="bSalary">Salary column used if true, otherwise not.</param>
		/// <returns>true if file is saved, false otherwise.</returns>
		public bool SaveTimerFileHTML(string sFileName, string[] saHeaderRow, string[] saFooterRow, bool bSalary)
		{
			StringBuilder sbAll = new StringBuilder();
 			ClassTable tTable = new ClassTable(GetCharset());
			int iCols = CTIM_COLCOUNT;

			if (bSalary)
			{
				iCols++;
			}

			// add extra rows for final output
			tTable.InitTable(iCols, GetRows() + 2);

			// Same layout as the CSV without the empty row: totals directly after the days, then
			// the footer.
			for (int i = 0; i < saHeaderRow.Length; i++)
			{
				tTable.SetValue(i, 0, saHeaderRow[i]);
			}
			for (int i = 1; i < GetRows(); i++)
			{
				for (int j = 0; j < iCols; j++)
				{
					tTable.SetValue(j, i, GetCell(j, i));
				}
			}
			tTable.SetValue(6, tTable.GetRows() - 2, m_sMonthWorkHours);
			tTable.SetValue(7, tTable.GetRows() - 2, m_sMonthBreakHours);
			tTable.SetValue(9, tTable.GetRows() - 2, m_sTotalSalary);
			for (int i = 0; i < saFooterRow.Length; i++)
			{
				tTable.SetValue(i, tTable.GetRows() - 1, saFooterRow[i]);
			}

			sbAll.Append(@"<!DOCTYPE HTML>" + TAB_LINEFEED);
			// The file name without its folder is used as title and heading.
			sbAll.Append(@"<html>" + TAB_LINEFEED + @"<head>" + TAB_LINEFEED +
				@"<title>" + Path.GetFileName(sFileName) + @"</title>" + TAB_LINEFEED);
			sbAll.Append(@"<meta name=""generator"" content=""Alternate Timer"">" + TAB_LINEFEED);
			sbAll.Append(@"<style>table, td { border: 1px solid; border-collapse: collapse } </style>" + TAB_LINEFEED);
			sbAll.Append(@"</head>" + TAB_LINEFEED + @"<body>");
			sbAll.Append(@"<b>" + Path.GetFileName(sFileName) + "</b><hr>" + TAB_LINEFEED);
			sbAll.Append(@"<table> " + TAB_LINEFEED);

			for (int i = 0; i < tTable.GetRows(); i++)
			{
				sbAll.Append(@"  <tr>" + TAB_LINEFEED);
				for (int j = 0; j < tTable.GetColumns(); j++)
				{
					sbAll.Append(@"    <td>" + tTable.GetValue(j, i) + @"</td>" + TAB_LINEFEED);
				}
				sbAll.Append(@"  </tr>" + TAB_LINEFEED);
			}
			sbAll.Append(@"</table>" + TAB_LINEFEED + @"</body>" + TAB_LINEFEED + @"</html>");
			
			try
			{
				File.WriteAllText(sFileName, sbAll.ToString(), Encoding.GetEncoding(GetCharset()));
			}
			catch (System.Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads current object from a file.
		/// </summary>
		/// <param name="sFileName">Filename to load file.</param>
		/// <returns>Enum with state; if load succeeded TFIL_LOADSTATE_DONE.</returns>
		public TFIL_LOADSTATE LoadTimerFile(string sFileName)
		{
			ClassTable tTable = new ClassTable(GetCharset());

			try
			{
				// load with standard password first.
				// otherwise password must have been set before, none otherwise
				string sTest;
				sTest = m_sPassword;
				if (sTest == null || sTest.Length == 0)
				{
					sTest = ClassTimerFile.CTIM_DEFAULT_PASS;
				}

				if (!File.Exists(sFileName))
				{
					return TFIL_LOADSTATE.TFIL_LOADSTATE_FAILED;
				}

				// Only tried when enabled. Any result but FAILED, including UPDATED and CORRUPTED,
				// is reported as DONE, and the new-format path is skipped.
				if (m_bEnableOldFiles && LoadTimerFile_old(sFileName) != TFIL_LOADSTATE.TFIL_LOADSTATE_FAILED)
				{
					return TFIL_LOADSTATE.TFIL_LOADSTATE_DONE;
				}
				// Order: plain table first, then decoding with the supervisor key, then with the
				// set password. When no password was set, sTest holds the default password, and
				// the method reports WRONGPASS once the supervisor attempt fails, without decoding
				// with sTest.
				if (!tTable.LoadFromFile(sFileName, false))
				{
					// backward compatibility (supervisor decryption)
					bool bHelp = LoadTimerDataWithPassword(sFileName, ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY, ref tTable);

					// user supplied password
					if (!bHelp)
					{
						// backward compatibility (default encryption)
						if (sTest.Equals(ClassTimerFile.CTIM_DEFAULT_PASS))
						{
							return TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS;
						}

						bHelp = LoadTimerDataWithPassword(sFileName, sTest, ref tTable);
					}

					if (!bHelp)
					{
						return TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS;
					}
				}

				RedefineTable(CTIM_ALLCOLCOUNT, 0);
				m_sCharsetLoaded = tTable.GetCharsetLoaded();
				// The stored count already includes row 0, so iCount + 1 rows are added and
				// GetRows() ends equal to the stored value. For example, a stored 32 gives row 0
				// plus 31 day rows.
				int iCount = tTable.GetValueAsInt(0, 0) - 1;
				for (int i = 0; i <= iCount; i++) // get row number of file
				{
					AddRows(1);
				}

				m_sWorkHours = tTable.GetValue(1, 0);
				m_sBreakHours = tTable.GetValue(2, 0);
				m_sLastMonthWorkHours = tTable.GetValue(3, 0);
				m_sLastMonthBreakHours = tTable.GetValue(4, 0);
				m_bIsOnlineFile = tTable.GetValueAsBoolean(5, 0);

				string sValue;
				// The loop runs up to and including GetRows(), so its last pass reads the trailer
				// row of the file table. SetCell drops that write because the row index equals
				// GetRows(), and the trailer is read separately below.
				for (int i = 1; i <= GetRows(); i++)
				{
					for (int j = 0; j < CTIM_ALLCOLCOUNT; j++)
					{
						sValue = tTable.GetValue(j, i);
						switch(j)
						{
							case 0:
								SetCell(CTIM_COLUMN_DATE, i, sValue);
								break;
							case 1:
								SetCell(CTIM_COLUMN_BEGIN, i, sValue);
								break;
							case 2:
								SetCell(CTIM_COLUMN_BREAK, i, sValue);
								break;
							case 3:
								SetCell(CTIM_COLUMN_END, i, sValue);
								break;
							case 4:
								SetCell(CTIM_COLUMN_COMMENT, i, sValue);
								break;
							case 5:
								SetCell(CTIM_COLUMN_DAYWORK, i, sValue);
								break;
							case 6:
								SetCell(CTIM_COLUMN_DAYBREAK, i, sValue);
								break;
							case 7:
								SetCell(CTIM_COLUMN_DAYSALARY, i, sValue);
								break;
							case 8:
								SetCell(CTIM_COLUMN_USEBREAK, i, sValue);
								break;
						} 
					}
				}
				// The file holds full times, so shrinking happens only after all cells are filled.
				if (m_bIsShrinked)
				{
					ShrinkGrid(false);
				}

				// The trailer is always the last row of the file table. Empty salary, currency and
				// last-month salary fall back to defaults, while supervisor key and remaining
				// holidays are taken as they are.
				m_sSalary = tTable.GetValue(0, tTable.GetRows() - 1);
				if (m_sSalary == null || m_sSalary.Length == 0)
				{
					m_sSalary = CTIM_SALARYDEFAULT;
				}
				m_sCurrency = tTable.GetValue(1, tTable.GetRows() - 1);
				if (m_sCurrency == null || m_sCurrency.Length == 0)
				{
					m_sCurrency = CTIM_CURRENCYDEFAULT;
				}
				m_sSuperVisorKey = tTable.GetValue(2, tTable.GetRows() - 1);
				m_sLastMonthSalary = tTable.GetValue(3, tTable.GetRows() - 1);
				if (m_sLastMonthSalary == null || m_sLastMonthSalary.Length == 0)
				{
					m_sLastMonthSalary = CTIM_SALARYDEFAULT;
				}
				m_sRemainingHolidays = tTable.GetValue(4, tTable.GetRows() - 1);
				CalcFirstDay();
			}
			catch(System.Exception)
			{
				return TFIL_LOADSTATE.TFIL_LOADSTATE_FAILED;
			}
			// Reached only when every step above succeeded; failures return before the modified
			// flag is cleared.
			UnsetModified();
			return TFIL_LOADSTATE.TFIL_LOADSTATE_DONE;
		}

		/// <summary>
		/// Loads a saved file using password set before.
		/// </summary>
		/// <param name="sFileName">Filename to load.</param>
		/// <param name="sPassword">Password to use.</param>
		/// <param name="tTable">Table taking loaded values.</param>
		/// <returns>true if file could be loaded successfully, false otherwise</returns>
		private bool LoadTimerDataWithPassword(string sFileName, string sPassword, ref ClassTable tTable)
		{
			ClassBlowfish tBlowfish = new ClassBlowfish();
			string sReadData;
			byte[] baBytes = null;

			// read file with password and decrypt
			long lFileSize = new System.IO.FileInfo(sFileName).Length;
			// The buffer size comes from tBlowfish for the file length, and the decoded bytes are
			// read with the current charset. A false result from LoadFromString is what the caller
			// treats as a wrong password.
			baBytes = new byte[tBlowfish.GetOutputLength((int)lFileSize)];
			tBlowfish.DecodeFileToStream(sFileName, ref baBytes, sPassword);
			sReadData = Encoding.GetEncoding(GetCharset()).GetString(baBytes);
			
			// parse values to members
			return tTable.LoadFromString(sReadData);
		}

		/// <summary>
		/// Loads current object from a file in old format (before 2010).
		/// </summary>
		/// <param name="sFileName">Filename to load file.</param>
		/// <returns>Enum with state; if load succeeded TFIL_LOADSTATE_UPDATED.
		/// If old file is loaded TFIL_LOADSTATE_UPDATED indicates update performed (conversion).</returns>
		public TFIL_LOADSTATE LoadTimerFile_old(string sFileName)
		{
			TFIL_LOADSTATE eOldFile = TFIL_LOADSTATE.TFIL_LOADSTATE_UPDATED;

			string sAllData;
			string sTest;
			string sCheck = "";
			string sTemp = "";
			string sContent;
			string sValue;
			int i;
			int j = 1;
			int iColumn = 0;
			int iCheckRow;
			int iValue;
			int iPrevDay;
			int iNextDay;
			int iDay = 0;
			int iMonth = 0;
			int iYear = 0;
			bool bRunToEnd = false;
			bool bIsCorrupted = false;

			try
			{
				sContent = LoadStringFromFile(sFileName, true);
				if (sContent == "")
				{
					return TFIL_LOADSTATE.TFIL_LOADSTATE_FAILED;
				}

				sAllData = sContent;
				// The file text must contain "Alternate" as a marker.
				if (sAllData.IndexOf("Alternate") == -1)
				{
					return TFIL_LOADSTATE.TFIL_LOADSTATE_FAILED;
				}

				// read row count; assume that two rows are needed otherwise
				sTest = "";
				// Three characters at offset 12, the value of CTIM_COLUMN_DAYSALARY, hold the row
				// count. Zero or an unparsable value gives two rows.
				sTest = sAllData.Substring(ClassTimerFile.CTIM_COLUMN_DAYSALARY, 3);
				iValue = 0;
				Int32.TryParse(sTest, out iValue);
				if (iValue == 0)
				{
					iValue = 2;
				}

				RedefineTable(CTIM_ALLCOLCOUNT, iValue);
				// A grid of fewer than CHECK_MIN rows is treated as possibly missing dates, which
				// turns on the gap filling below.
				if (GetRows() < ClassTimerFile.CHECK_MIN)
				{
					bIsCorrupted = true;
				}
				sTest = "";

				// The first line is read from offset 16 up to the carriage return. The first date
				// starts three characters later, after CR, LF and one more character.
				for (i = 16; i < sAllData.Length; i++)
				{
					if (sAllData.ToCharArray()[i] == '\r')
					{
						break;
					}
					sTest = sTest + sAllData.ToCharArray()[i].ToString();
				}

				iCheckRow = i + 3;	
				SetCell(iColumn, j, "");

				// check for missing dates 
				sCheck = sAllData.Substring(iCheckRow, ClassTimerFile.CTIM_DATE_LENGTH);
				
				// Characters 8 and 9 give the day, and the first eight give the "yyyy-MM-" prefix
				// used to build missing dates.
				iNextDay = int.Parse(sCheck.Substring(8, 2));
				sCheck = sCheck.Substring(0, 8);

				if (iNextDay != 1)
				{
					if (bIsCorrupted)
					{
						// day 1 missing!
						for (int iMissing = 1; iMissing < iNextDay; iMissing++)
						{
							AddRows(1);
							for (int k = 0; k < GetColumns(); k++)
							{
								SetCell(k, j, "");
							}
							SetCell(0, j, sCheck + iMissing.ToString("D2")); // write date

							j++;
						}
						// fill remaining positions with empty strings
						for (int m = 0; m < GetColumns(); m++)
						{
							SetCell(m, j, "");
						}
					}
				}

				sValue = "";
				// The loop stops two characters early because the checks look ahead at i + 1 and i
				// + 2.
				for (i = iCheckRow; i < sAllData.Length - 2; i++)
				{
					// clear calculated columns
					for (int k = CTIM_COLUMN_BREAKTIME; k < 8; k++)
					{
						SetCell(k, j, "");
					}

					// standard values follow the dates
					if (sAllData.ToCharArray()[i] == 'J')
					{
						// 'J' starts the trailer with the default work and break, five characters
						// each at offsets 2 and 8.
						m_sWorkHours = sAllData.Substring(i + 2, 5);
						m_sBreakHours = sAllData.Substring(i + 8, 5);

						AddRows(1);
						break;
					}

					// start with new date
					if (sAllData.ToCharArray()[i] == '\r' && sAllData.ToCharArray()[i + 1] == '\n' && 
						sAllData.ToCharArray()[i + 2] == 'R' && sAllData.ToCharArray()[i] != 'J')
					{
						// CR, LF and 'R' start a new day row; its date begins one character after
						// the 'R'.
						j++; // start output in next row
						iColumn = 0;
						i = i + 2; // skip line break
						sValue = "";
						SetCell(iColumn, j, ""); // empty output row

						if (bIsCorrupted)
						{
							// check if day is missing
							bRunToEnd = false;
							iNextDay = 0;
							iPrevDay = 0;

							if (i + ClassTimerFile.CTIM_COLUMN_DAYBREAK >= sAllData.Length)
							{
								continue;
							}

							sTemp = sAllData.Substring(i + 1, ClassTimerFile.CTIM_DATE_LENGTH);
							int.TryParse(sTemp.Substring(8, 2), out iNextDay);
							sTemp = sTemp.Substring(0, 8);
							sCheck = GetCell(iColumn, j - 1);
							int.TryParse(sCheck.Substring(8, 2), out iPrevDay);
							sCheck = sCheck.Substring(0, 8);
							// With the same year-month prefix, rows are created for every day
							// between the previous date and this one.
							if (sTemp == sCheck)
							{
								// day is missing; generate empty days
								if (iNextDay != iPrevDay + 1)
								{
									for (int k = iPrevDay + 1; k < iNextDay; k++)
									{
										AddRows(1);
										for (int m = 0; m < GetColumns(); m++)
										{
											SetCell(m, j, "");
										}
										SetCell(0, j, sTemp + k.ToString("D2")); // write date

										j++;
									}
								}
							}
							else
							{
								// date and day missing...
								bRunToEnd = true;
								// A different prefix stops field parsing for the rest of the file
								// and reports the file as corrupted.
								j--;
								eOldFile = TFIL_LOADSTATE.TFIL_LOADSTATE_CORRUPTED;
								continue;
							}
						}
						SetCell(iColumn, j, "");
					}

					if (!bRunToEnd)
					{
						if (sAllData.ToCharArray()[i] == ' ' && sAllData.ToCharArray()[i + 1] != ' ')
						{
							// A single space before a non-space ends a field. Column 1, the day
							// name, is skipped because it is computed.
							SetCell(iColumn, j, sValue);
							iColumn++;
							if (iColumn == 1)
							{
								iColumn = 2;
							}
							SetCell(iColumn, j, "");
							sValue = "";
						}
						if (sAllData.ToCharArray()[i] == 'E')
						{
							SetCell(iColumn, j, "");
							i++; // skip second character
							iColumn++;
							if (iColumn == 1)
							{
								iColumn = 2;
							}
							SetCell(iColumn, j, "");
						}
						else if (sAllData.ToCharArray()[i] != 'R')
						{
							if (sAllData.ToCharArray()[i] != ' ' || sAllData.ToCharArray()[i + 1] == ' ')
							{
								if (sAllData.ToCharArray()[i] != 'E' && sAllData.ToCharArray()[i] != '\n' &&
									sAllData.ToCharArray()[i] != '\r')
								{
									sValue += sAllData.ToCharArray()[i];
								}
							}
						}
					}
				}
			}
			catch(System.Exception)
			{
				return TFIL_LOADSTATE.TFIL_LOADSTATE_FAILED;
			}

			// if dates is corrupted first check newest date before and supplement corrupted days
			if (bIsCorrupted)
			{
				try
				{
					sCheck = GetCell(0, j);
					if (sCheck == "")
					{
						for (int i2 = j; i2 > 0; i2++)
						{
							j--;
							sCheck = GetCell(0, j);
							if (sCheck != "")
							{
								break;
							}
						}
					}
					SplitDate(sCheck, ref iYear, ref iMonth, ref iDay);
					iNextDay = iDay + 1;
					sCheck = sCheck.Substring(0, 8);
					// The remaining days of the month are added after the last date. The loop ends
					// at 31, or when the DateTime constructor throws for a day past the month's
					// end, which the empty catch absorbs.
					for (int i2 = iNextDay; i2 < 32; i2++)
					{	
						iDay = i2;
						DateTime dtHelp = new DateTime(iYear, iMonth, iDay); // may throw exception!
 
						j++;
						for (int k = 0; k < GetColumns(); k++)
						{
							SetCell(k, j, "");
						}
						SetCell(0, j, sCheck + i2.ToString("D2")); // write date
						AddRows(1);
					}
				}
				catch(System.Exception)
				{
				}
			}

			// The read text is written next to the file with ".bak" appended. This runs only when
			// parsing did not fail.
			SaveStringToFile(sContent, sFileName + ".bak", true);

			// delete remaining null rows
			while (GetCell(0, (GetRows() - 1)) == "")
			{
				DeleteRow(GetRows() - 1);
			}

			CalcFirstDay();

			return eOldFile;
		}

		/// <summary>
		/// Appends a timer file to the end of the grid.
		/// </summary>
		/// <param name="sFileName">Filename to append.</param>
		/// <returns>true if file is successfully appended. 
		/// false if file is not loadable.</returns>
		public bool AppendTimerFile(string sFileName)
		{
			bool bOk = true;
			int iRows = 0;
			string sValue;
			
			// The helper uses the same charset and display mode, so its cells have the same
			// format. It has no password set, so only plain files or files readable with the
			// supervisor key load.
			ClassTimerFile tTimerHelp = new ClassTimerFile(GetCharset(), m_bIsShrinked);

			try
			{
				if (tTimerHelp.LoadTimerFile(sFileName) == TFIL_LOADSTATE.TFIL_LOADSTATE_DONE)
				{
					// append input file without first row!!!
					iRows = tTimerHelp.GetRows();
					// Row 0 of the appended file is skipped. Every column, including computed
					// ones, is copied into the new last row.
					for (int i = 1; i < iRows; i++)
					{
						AddRows(1);
						for (int j = 0; j < CTIM_ALLCOLCOUNT; j++)
						{
							sValue = tTimerHelp.GetCell(j, i);
							SetCell(j, GetRows() - 1, sValue);
						}
					}
				}
				else
				{
					bOk = false;
				}
			}
			catch(System.Exception)
			{
				return false;
			}
			return bOk;
		}

		/// <summary>
		/// Calculates the first day used by object.
		/// </summary>
		public void CalcFirstDay()
		{
			string sDate = GetCompleteDate(ClassTimerFile.CTIM_FIRST_ROW);
			m_iFirstWeekDay = GetWeekDay(sDate);
		}

		/// <summary>
		/// Gets the total count of days in file.
		/// </summary>
		/// <returns>Total number of days.</returns>		
		public int GetTotalDays()
		{
			int iTotalDays = 0;
			string sCheckDate = ClassTimerFile.CTIM_ZERODATE;
			// Counts changes of the stored date between adjacent rows, so a day spread over
			// several break rows counts once. The start value makes the first row count.
			for (int i = 1; i < GetRows(); i++)
			{
				string sDate = GetCell(0, i);
				if (!sDate.Equals(sCheckDate))
				{
					iTotalDays++;
					sCheckDate = sDate;
				}
			}
			return iTotalDays;
		}

		/// <summary>
		/// Gets the day of given index from current file.
		/// </summary>
		/// <param name="iIndex">Index of day starting with zero.</param>
		/// <returns>String with date if found, empty string otherwise.</returns>
		public string GetDayFromIndex(int iIndex)
		{
			// Index 0 is the first day. The date is returned as stored, which may be the short
			// form.
			int iTotalDays = -1;
			string sCheckDate = ClassTimerFile.CTIM_ZERODATE;
			for (int i = 1; i < GetRows(); i++)
			{
				string sDate = GetCell(0, i);
				if (!sDate.Equals(sCheckDate))
				{
					iTotalDays++;
					sCheckDate = sDate;
				}

				if (iTotalDays == iIndex)
				{
					return sDate;
				}
			}
			return "";
		}

		/// <summary>
		/// Gets a weekday name from a date.
		/// </summary>
		/// <param name="sDate">String with date to check (format YYYY-mm-dd).</param>
		/// <returns>String with weekday name.</returns>
		public string GetDayName(string sDate)
		{
			int iDay = GetWeekDay(sDate);
			// GetWeekDay gives 1 for Monday to 7 for Sunday, so m_ssWeekDays[0] holds Monday's
			// name. An invalid date gives "---".
			if (iDay > 0 && iDay < 8)
			{
				return m_ssWeekDays[iDay - 1];
			}
			return "---"; 
		}

		/// <summary>
		/// Gets the week number of a date.
		/// </summary>
		/// <param name="sDate">String with date to check (format YYYY-mm-dd).</param>
		/// <returns>Number of week according to the current culture.</returns>
		public int GetWeekNumber(string sDate)
		{
			DateTime dtTest;
			DateTimeFormatInfo dtfTest = DateTimeFormatInfo.CurrentInfo;
			
			Calendar calendar = dtfTest.Calendar;
			int iYear = 0;
			int iMonth = 0;
			int iDay = 0;
			// Uses the current culture's calendar, week rule and first weekday. A short date
			// leaves -1 parts, and the DateTime constructor throws.
			SplitDate(sDate, ref iYear, ref iMonth, ref iDay);
			dtTest = new DateTime(iYear, iMonth, iDay);
			return calendar.GetWeekOfYear(dtTest, dtfTest.CalendarWeekRule, dtfTest.FirstDayOfWeek);
		}


		/// <summary>
		/// Populates file to contain new file based on month and year.
		/// </summary>
		/// <param name="iYear">Year to use.</param>
		/// <param name="iMonth">Month to use.</param>
		/// <remarks>Presupposes SaveTimerFile with a help variable after calling
		/// the function to store the month.</remarks>
		public bool PopulateNew(int iYear, int iMonth)
		{
			if (!IsValidMonth(iMonth))
			{
				return false;
			}

			// The DateTime constructor throws for a year outside 1 to 9999.
			DateTime tmHelp = new DateTime(iYear, iMonth, 1);
						
			RedefineTable(ClassTimerFile.CTIM_ALLCOLCOUNT, 0);

			// Rows 0 and 1 exist first. A row is added only when the next date is still in the
			// month, so the grid ends with one row per day plus row 0, for example 31 rows for a
			// 30-day month.
			AddRows(2);
			for (int i = 1; i < 32; i++)
			{
				string sDate = tmHelp.ToString(ClassTimerFile.CTIM_DATEFORMAT_INTERNAL);
				SetCell(0, i, sDate);
				SetCell(ClassTimerFile.CTIM_COLUMN_WORKTIME, i, ClassTimerFile.CTIM_ZERODEFAULT);
				SetCell(ClassTimerFile.CTIM_COLUMN_PAUSE, i, ClassTimerFile.CTIM_ZERODEFAULT);

				tmHelp = tmHelp.AddDays(1);
				if (tmHelp.Month != iMonth)
				{
					break;
				}
				AddRows(1);
			}

			SetPassword("");

			if (m_bIsShrinked)
			{
				ShrinkGrid(false);
			}

			// fill with calc values and init members
			Refresh(true, true, false);
			// Runs after Refresh: it resets defaults, password, last-month values and the undo
			// buffer, while the month totals computed by Refresh remain.
			InitTimerFile();
			UnsetModified();

			return true;
		}

		/// <summary>
		/// Gets the complete date of a given row.
		/// </summary>
		/// <param name="iRow">Row to get date from.</param>
		/// <returns>String with complete date (format YYYY-MM-DD).</returns>
		public string GetCompleteDate(int iRow)
		{
			string sDate = GetCell(ClassTimerFile.CTIM_COLUMN_DATE, iRow);

			// A short date "MM-dd" is joined with the year column into the 10-character
			// "yyyy-MM-dd" form used for comparisons.
			if (sDate.Length == ClassTimerFile.CTIM_DATE_LENGTH)
			{
				return sDate;
			}
			else
			{
				return GetCell(ClassTimerFile.CTIM_COLUMN_YEAR, iRow) + "-" + sDate;
			}
		}

		/// <summary>
		/// Expands appended columns to all rows.
		/// </summary>
		/// <param name="bModifyDate">Expands date column too if true, otherwise false.</param>
		public void ExpandGrid(bool bModifyDate)
		{
			string sDate, sValue;
			for (int i = 0; i < GetRows(); i++)
			{
				for (int j = 0; j < CTIM_ALLCOLCOUNT; j++)
				{
					sDate = GetCell(j, i);
					switch(j)
					{
						case CTIM_COLUMN_DATE:
							// Dates get their year prefix only with bModifyDate; the year comes
							// from column 14.
							if (sDate.Length == CTIM_DATE_LENGTH_SHRINKED)
							{
								if (bModifyDate)
								{
									sDate = GetCell(CTIM_COLUMN_YEAR, i) + "-" + sDate;
									SetCell(j, i, sDate);
								}
							}
							break;
						case CTIM_COLUMN_BEGIN:
						case CTIM_COLUMN_END:
							// "HH:mm" becomes "HH:mm:00".
							if (sDate.Length == CTIM_TIME_LENGTH_SHRINKED)
							{
								sDate = sDate + ":00";
								SetCell(j, i, sDate);
							}
							break;
						case CTIM_COLUMN_BREAK:
							if (sDate.Length == CTIM_BREAK_LENGTH_SHRINKED)
							{
								// An 11-character value without a dash at index 5 is not a time
								// pair, for example special-day text. Six spaces pad it to 17 so
								// it still counts as a complete break. A pair "HH:mm-HH:mm"
								// becomes "HH:mm:00-HH:mm:00".
								if (sDate.ToCharArray()[5] != '-')
								{
									sDate = sDate + "      ";
								}
								else
								{
									sValue = sDate.Substring(0, 5) + ":00" + sDate.Substring(5, 6) + ":00";
									sDate = sValue;
								}
								SetCell(j, i, sDate);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Shrinks appended columns except last column on all rows.
		/// </summary>
		/// <param name="bModifyDate">Shrinks date column too if true, otherwise false.</param>
		public void ShrinkGrid(bool bModifyDate)
		{
			string sDate, sValue;
			for (int i = 0; i < GetRows(); i++)
			{
				for (int j = 0; j < CTIM_ALLCOLCOUNT; j++)
				{
					sDate = GetCell(j, i);
					switch(j)
					{
						case CTIM_COLUMN_DATE:
							if (sDate.Length == CTIM_DATE_LENGTH)
							{
								if (bModifyDate)
								{
									// With bModifyDate, the year moves to column 14 and column 0
									// keeps "MM-dd".
									sValue = sDate.Substring(0, 4);
									SetCell(CTIM_COLUMN_YEAR, i, sValue);
									sValue = sDate.Substring(5, 5);
									SetCell(j, i, sValue);
								}
							}
							break;
						case CTIM_COLUMN_BEGIN:
						case CTIM_COLUMN_END:
							if (sDate.Length == CTIM_TIME_LENGTH)
							{
								// Seconds are dropped for good, so shrinking after expanding
								// restores a value only when its seconds were ":00".
								sValue = sDate.Substring(0, 5);
								SetCell(j, i, sValue);
							}
							break;
						case CTIM_COLUMN_BREAK:
							if (sDate.Length == CTIM_BREAK_LENGTH)
							{
								// Non-time entries lose the padding added by ExpandGrid. A pair
								// keeps "HH:mm" and "-HH:mm", 5 + 6 = 11 characters.
								if (sDate.ToCharArray()[8] != '-')
								{
									sValue = sDate.Substring(0, 11);
								}
								else
								{
									sValue = sDate.Substring(0, 5) + sDate.Substring(8, 6);
								}
								SetCell(j, i, sValue);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Fast set of cell value.
		/// </summary>
		/// <param name="iColumn">Column value starting with zero.</param>
		/// <param name="iRow">Row value starting with zero.</param>
		/// <param name="sValue">Value to write.</param>
		public void SetCell(int iColumn, int iRow, string sValue)
		{
			// Writes to a row at or beyond GetRows() are dropped without error. LoadTimerFile
			// relies on this when its copy loop reaches the trailer row.
			if (iRow < GetRows())
			{
				SetValue(iColumn, iRow, sValue);
			}
		}

		/// <summary>
		/// Fast set of cell value.
		/// </summary>
		/// <param name="iColumn">Column value starting with zero.</param>
		/// <param name="iRow">Row value starting with zero.</param>
		/// <returns>String with cell content.</returns>
		public string GetCell(int iColumn, int iRow)
		{
			return GetValue(iColumn, iRow);
		}

		/// <summary>
		/// Gets every single value of a day.
		/// </summary>
		/// <param name="sDate">Date to get values from (format YYYY-MM-DD + break).</param>
		/// <param name="tDay">TimerDay-object with return values.</param>
		/// <returns>true if date was found in file, false otherwise.</returns>
		public bool GetDay(string sDate, ref ClassTimerDay tDay)
		{
			bool bStatus = false;
			int iBegin = -1;
			int iEnd = -1;

			// get begin and end range of searched date
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin != -1 && iEnd != -1)
			{
				bStatus = true;
				tDay.SetDate(sDate);
				// Begin comes from the first row of the day and end from the last, with one break
				// per row.
				tDay.SetBegin(GetCell(CTIM_COLUMN_BEGIN, iBegin));
				tDay.SetEnd(GetCell(CTIM_COLUMN_END, iEnd));
				tDay.SetComment(GetCell(CTIM_COLUMN_COMMENT, iBegin));
				tDay.SetDayWork(GetCell(CTIM_COLUMN_DAYWORK, iBegin));
				tDay.SetDayBreak(GetCell(CTIM_COLUMN_DAYBREAK, iBegin));
				tDay.SetDaySalary(GetCell(CTIM_COLUMN_DAYSALARY, iBegin));
				tDay.ClearBreaks(); // SetDay() called before may have filled it
				for (int i = iBegin; i <= iEnd; i++)
				{
					// Only "0" marks an unused break; empty or null usage counts as used.
					if (GetCell(CTIM_COLUMN_USEBREAK, i) != null && GetCell(CTIM_COLUMN_USEBREAK, i).Equals(CTIM_NOTUSEBREAK))
					{
						tDay.AddBreak(GetCell(CTIM_COLUMN_BREAK, i), false, m_bIsShrinked);
					}
					else
					{
						tDay.AddBreak(GetCell(CTIM_COLUMN_BREAK, i), true, m_bIsShrinked);
					}
				}
			}
			return bStatus;
		}

		/// <summary>
		/// Sets every single value of a day.
		/// </summary>
		/// <param name="sDate">Date to set values to (format YYYY-MM-DD + break).</param>
		/// <param name="tDay">TimerDay-object with values to set.</param>
		/// <param name="bModifyDate">Writes the date of added rows in shrinked form if true.</param>
		/// <returns>true if date was found and could be modified, false otherwise.</returns>
		public bool SetDay(string sDate, ClassTimerDay tDay, bool bModifyDate)
		{
			int iBegin = -1;
			int iEnd = -1;

			// get begin and end range of searched date
			GetBeginEnd(ref iBegin, ref iEnd, sDate);

			if (iBegin == -1 || iEnd == -1)
			{
				return false;
			}

			// get current difference of file
			SetCell(CTIM_COLUMN_BEGIN, iBegin, tDay.GetBegin());
			// The day's row count is made to equal the number of breaks, with at least one row.
			// For example, a day on three rows (iDiff 2) with one break gives iAdd 2, and two rows
			// are removed; with four breaks iAdd is -1, and one row is inserted.
			int iDiff = iEnd - iBegin;
			if (iDiff == 0 && tDay.GetNumBreaks() <= 1)
			{
				SetCell(CTIM_COLUMN_BREAK, iBegin, tDay.GetBreak(0));
				SetCell(CTIM_COLUMN_USEBREAK, iBegin, tDay.GetBreakUsage(0));

			}
			else
			{
				if (iDiff == tDay.GetNumBreaks() - 1)
				{
					// no deletion/modification of row count necessary
					for (int i = iBegin; i <= iEnd; i++)
					{
						SetCell(CTIM_COLUMN_BREAK, i, tDay.GetBreak(i - iBegin));
						SetCell(CTIM_COLUMN_USEBREAK, i, tDay.GetBreakUsage(i - iBegin));
					}
				}
				else
				{
					// modify day size by adding/removing rows
					int iAdd = iDiff - (tDay.GetNumBreaks() - 1);
					if (iAdd > 0)
					{
						// remove i rows
						for (int i = 0; i < iAdd; i++)
						{
							// The first row of the day is never deleted. Rows are always removed
							// at iBegin + 1 because later rows move up.
							if (iEnd <= iBegin)
							{
								break;
							}
							iEnd--;
							DeleteRow(iBegin + 1);
						}
					}
					else
					{
						// add i rows
						for (int i = 0; i < iAdd * (-1); i++)
						{
							if (iBegin + 1 >= GetRows())
							{
								AddRows(1);
							}
							else
							{
								InsertRow(iBegin + 1);
							}
							// New rows carry the day's date, so GetBeginEnd keeps them in the day.
							// With bModifyDate the date is in short form and the year goes to
							// column 14.
							if (bModifyDate)
							{
								SetCell(CTIM_COLUMN_DATE, iBegin + 1, sDate.Substring(5, 5)); // shrink date
								SetCell(CTIM_COLUMN_YEAR, iBegin + 1, sDate.Substring(0, 4));
							}
							else
							{
								SetCell(CTIM_COLUMN_DATE, iBegin + 1, sDate);
								SetCell(CTIM_COLUMN_YEAR, iBegin + 1, sDate.Substring(0, 4));
							}
							iEnd++;
						}
					}

					// space out new row and populate it
					for (int i = iBegin; i <= iEnd; i++)
					{
						SetCell(CTIM_COLUMN_BREAK, i, tDay.GetBreak(i - iBegin));
						SetCell(CTIM_COLUMN_USEBREAK, i, tDay.GetBreakUsage(i - iBegin));
						SetCell(CTIM_COLUMN_END, i, "");
						SetCell(CTIM_COLUMN_COMMENT, i, "");
						SetCell(CTIM_COLUMN_DAYWORK, i, "");
						SetCell(CTIM_COLUMN_DAYBREAK, i, "");
						SetCell(CTIM_COLUMN_DAYSALARY, i, "");
						SetCell(CTIM_COLUMN_WORKTIME, i, "");
						SetCell(CTIM_COLUMN_BREAKTIME, i, "");
					}
				}
			}

			SetCell(CTIM_COLUMN_COMMENT, iBegin, tDay.GetComment());
			SetCell(CTIM_COLUMN_DAYWORK, iBegin, tDay.GetDayWork());
			SetCell(CTIM_COLUMN_DAYBREAK, iBegin, tDay.GetDayBreak());
			SetCell(CTIM_COLUMN_DAYSALARY, iBegin, tDay.GetDaySalary());
			SetCell(CTIM_COLUMN_END, iEnd, tDay.GetEnd());

			return true;
		}

		/// <summary>
		/// Deletes every single value of a day.
		/// </summary>
		/// <param name="sDate">Date to delete values of (format YYYY-MM-DD + break).</param>
		/// <returns>true if date was found in file, false otherwise.</returns>
		public bool DeleteDay(string sDate)
		{
			int iBegin = -1;
			int iEnd = -1;

			// get begin and end range of searched date
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin == -1 || iEnd == -1)
			{
				return false;
			}
			
			// remove rows
			if (iBegin != iEnd)
			{
				// Rows are always deleted at iBegin + 1 because later rows move up after each
				// deletion.
				for (int i = iBegin + 1; i <= iEnd; i++)
				{
					DeleteRow(iBegin + 1);
				}
			}
			
			// blank out first row of day
			for (int i = 1; i < CTIM_ALLCOLCOUNT - 1; i++)
			{
				SetCell(i, iBegin, "");
			}
			return true;
		}

		/// <summary>
		/// Adds two times as string.
		/// </summary>
		/// <param name="sBegin">Time to add from (format HH:MM).</param>
		/// <param name="sEnd">Time to add with (format HH:MM).</param>
		/// <returns>String with topped time (format HH:MM).</returns>
		public string AddStrTime(string sBegin, string sEnd)
		{
			int iMinute1 = 0;
			int iMinute2 = 0;
			int iHour1 = 0;
			int iHour2 = 0;

			if (sBegin == null || sBegin.Length == 0)
			{
				sBegin = ClassTimerFile.CTIM_ZERODEFAULT;
			}
			if (sEnd == null || sEnd.Length == 0)
			{
				sEnd = ClassTimerFile.CTIM_ZERODEFAULT;
			}

			// A negative hour part makes the minutes negative too, so "-01:30" counts as -90
			// minutes. Example: "07:45" plus "01:30" is 465 + 90 = 555 minutes, printed "09:15".
			// Null or empty inputs count as "00:00".
			TimeToInt(sBegin, ref iHour1, ref iMinute1);
			if (iHour1 < 0)
			{
				iMinute1 *= -1;
			}
			TimeToInt(sEnd, ref iHour2, ref iMinute2);
			if (iHour2 < 0)
			{
				iMinute2 *= -1;
			}
			iMinute1 = iMinute1 + (60 * iHour1);
			iMinute2 = iMinute2 + (60 * iHour2);
			iMinute1 += iMinute2;

			iHour2 = iMinute1 / 60;
			iMinute2 = iMinute1 - (60 * iHour2);

			return IntToTime(iHour2, iMinute2);
		}

		/// <summary>
		/// Subs two times as string.
		/// </summary>
		/// <param name="sBegin">Time to substract from (format HH:MM).</param>
		/// <param name="sEnd">Time to substract with (format HH:MM).</param>
		/// <param name="bAllowAdd">Allows to add 24 hours to remainder (day change).</param>
		/// <returns>String with substracted time (format HH:MM).</returns>
		public string SubStrTime(string sBegin, string sEnd, bool bAllowAdd)
		{
			int iMinute1 = 0;
			int iMinute2 = 0;
			int iHour1 = 0;
			int iHour2 = 0;

			if (sBegin == null || sBegin.Length == 0)
			{
				sBegin = ClassTimerFile.CTIM_ZERODEFAULT;
			}
			if (sEnd == null || sEnd.Length == 0)
			{
				sEnd = ClassTimerFile.CTIM_ZERODEFAULT;
			}

			TimeToInt(sBegin, ref iHour1, ref iMinute1);
			if (iHour1 < 0)
			{
				iMinute1 *= -1;
			}
			TimeToInt(sEnd, ref iHour2, ref iMinute2);
			if (iHour2 < 0)
			{
				iMinute2 *= -1;
			}
			// The 24-hour wrap compares only the hours. With bAllowAdd, "01:00" minus "23:00"
			// gives 25:00 - 23:00 = "02:00", while "08:10" minus "08:40" gives "-00:30" even with
			// bAllowAdd.
			if (iHour1 < iHour2)
			{
				if (bAllowAdd)
				{
					iHour1 += 24;
				}
			}
			iMinute1 = iMinute1 + (60 * iHour1);
			if (iMinute2 < 0)
			{
				iMinute2 = iMinute2 * (-1);
			}
			iMinute2 = iMinute2 + (60 * iHour2);
			iMinute1 -=  iMinute2;

			// Integer division truncates toward zero, so hours and minutes share the sign: -90
			// minutes gives -1 and -30, printed "-01:30".
			iHour2 = iMinute1 / 60;
			iMinute2 = iMinute1 - (60 * iHour2);
			return IntToTime(iHour2, iMinute2);
		}

		/// <summary>
		/// Creates a string with seperated hour and minute.
		/// Hour is one to three digit aligned. Minute is always two digit aligned.
		/// </summary>
		/// <param name="iHour">Hour to be printed.</param>
		/// <param name="iMinute">Minute to be printed.</param>
		/// <returns>Printable hour:minute string.</returns>
		public string IntToTime(int iHour, int iMinute)
		{
			string sString;
			string sString1;
			bool bFlag = false;

			// A negative hour or minute sets one leading minus. Hours get at least two digits,
			// three from 100 and four from 1000, so month totals such as "123:45" keep all digits.
			if (iHour < 0)
			{
				bFlag = true;
				iHour = iHour * (-1);
			}
			if (iMinute < 0)
			{
				bFlag = true;
				iMinute = iMinute * (-1);
			}

			if (iHour > 999)
			{
				sString1 = iHour.ToString("D4");
			}
			else if (iHour > 99)
			{
				sString1 = iHour.ToString("D3");
			}
			else
			{
				sString1 = iHour.ToString("D2");
			}
		
			sString = sString1 + ":";
			sString1 = iMinute.ToString("D2");

			sString += sString1;

			if (bFlag)
			{
				sString = "-" + sString;
			}
			return sString;
		}

		/// <summary>
		/// Seperates time into hour and minute fields.
		/// </summary>
		/// <param name="sTime">String with time (format HH:MM).</param>
		/// <param name="iHours">Integer variable to save hour value.</param>
		/// <param name="iMinutes">Integer variable to save minute value.</param>
		public void TimeToInt(string sTime, ref int iHours, ref int iMinutes)
		{
			int iHourPos = 0;
			int iMinutePos = 0;

			// Hours are the text before the first colon, and minutes the text up to the next colon
			// or the end, so seconds are ignored: "08:30:15" gives 8 and 30. No colon, a leading
			// colon or a parse failure give 0 and 0. The sign stays on the hour part only.
			iMinutes = 0;

			try
			{
				if (sTime != null && sTime.Length != 0)
				{
					for (int i = 0; i < sTime.Length; i++)
					{
						if (sTime.ToCharArray()[i] == ':')
						{
							iHourPos = i;
							break;
						}
					}
				}
				if (iHourPos == 0)
				{
					iHours = 0;
				}
				else
				{
					iHours = int.Parse(sTime.Substring(0, iHourPos));
					for (int i = iHourPos + 1; i < sTime.Length; i++)
					{
						if (sTime.ToCharArray()[i] == ':')
						{
							iMinutePos = i - 1;
							break;
						}
					}
					if (iMinutePos == 0)
					{
						iMinutePos = sTime.Length - 1;
					}
					iMinutes = int.Parse(sTime.Substring(iHourPos + 1, iMinutePos - iHourPos));
				}
			}
			catch(System.Exception)
			{
				iHours = 0;
				iMinutes = 0;
			}
		}

		/// <summary>
		/// Converts time string into double value with fraction.
		/// </summary>
		/// <param name="sTime">String with time (format HH:MM).</param>
		/// <returns>Converted double value of time.</returns>
		public double TimeToDouble(string sTime)
		{
			int iHour = 0;
			int iMinute = 0;
			double dReturn = 0;
			TimeToInt(sTime, ref iHour, ref iMinute);
			// Example: "07:45" gives 7 + 45 / 60 = 7.75.
			dReturn = (double)iHour;
			if (iMinute > 0)
			{
				dReturn += ((double)iMinute / 60);
			}
			return dReturn;
		}

		/// <summary>
		/// Refreshes calculated values of all days.
		/// </summary>
		/// <param name="bDay">Modify day if true.</param>
		/// <param name="bTime">Modify time if true.</param>
		/// <param name="bSalary">Modify salary if true.</param>
		public void Refresh(bool bDay, bool bTime, bool bSalary)
		{
			// recalculate everything after input arrived
			RecalcAll(bDay, bTime, bSalary);
		}

		/// <summary>
		/// Gets the current used break time of given day.
		/// </summary>
		/// <param name="sDate">String with date (format YYYY-mm-dd).</param>
		/// <returns>String with summarizing of used breaks (format HH:MM).</returns>
		public string GetBreak(string sDate)
		{
			string sBreak = ClassTimerFile.CTIM_ZERODEFAULT;
			int iBegin = -1;
			int iEnd = -1;

			// get begin and end range of searched date
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin != -1 && iEnd != -1)
			{
				// The used break total of a day is kept on its last row in the pause column.
				sBreak = GetValue(CTIM_COLUMN_PAUSE, iEnd);
			}

			return sBreak;
		}

		/// <summary>
		/// Gets the complete break duration of a day taken from preferences.
		/// </summary>
		/// <returns>String with complete break duration of a day (format HH:MM).</returns>
		public string GetBreakDef()
		{
			return IntToTime(GetBreakHours(), GetBreakMinutes());
		}

		/// <summary>
		/// Gets the current break overhead of a given day.
		/// </summary>
		/// <param name="sDate">String with date to calculate overhead from (format YYYY-mm-dd).</param>
		/// <returns>String with break overhead of a day (format HH:MM).</returns>
		public string GetBreakOver(string sDate)
		{
			int iBegin = -1;
			int iEnd = -1;
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin == -1 || iEnd == -1)
			{
				return ClassTimerFile.CTIM_ZERODEFAULT;
			}

			// A day without a begin has no overhead. The day's own break target overrides the
			// default.
			string sBegin = GetCell(CTIM_COLUMN_BEGIN, iBegin);
			if (sBegin == null || sBegin.Length == 0)
			{
				return ClassTimerFile.CTIM_ZERODEFAULT;
			}

			string sDayBreak = GetCell(CTIM_COLUMN_DAYBREAK, iBegin);
			if (sDayBreak == null || sDayBreak.Length == 0)
			{
				return SubStrTime(GetBreak(sDate), GetBreakDef(), false);
			}
			return SubStrTime(GetBreak(sDate), sDayBreak, false);
		}

		/// <summary>
		/// Gets the current state of online mode.
		/// </summary>
		/// <returns>TFIL_ONLINESTATE-enum with state of online workings.</returns>
		public TFIL_ONLINESTATE GetOnlineState()
		{
			int iBegin = -1;
			int iEnd = -1;
			string sDate = "";

			// get actual date values
			GetToday(ref iBegin, ref iEnd, ref sDate);
			if (iBegin != -1 && iEnd != -1)
			{
				// get actual values from database
				string sBegin = GetCell(CTIM_COLUMN_BEGIN, iBegin);
				string sValue;
				string sEnd = GetCell(CTIM_COLUMN_END, iEnd);
				sValue = GetCell(CTIM_COLUMN_BREAK, iEnd);
				// The state comes from today's rows: begin on the first row, break and end on the
				// last. An empty or complete break allows a new break or the end. A single time of
				// five or eight characters means a break is running. An end with a complete break
				// means finished.
				if (sBegin == "") // no workingtime yet
				{
					return TFIL_ONLINESTATE.TFIL_ONLINESTATE_BEGINPOSSIBLE;
				}
				if (sEnd == "") // no end of workingtime yet
				{
					// break started or not, break or end possible
					if (sValue == "" || sValue.Length == CTIM_BREAK_LENGTH || sValue.Length == CTIM_BREAK_LENGTH_SHRINKED)
					{
						return TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE;
					}
				}
				// break started; still in online break
				if (sValue.Length == CTIM_TIME_LENGTH || sValue.Length == CTIM_TIME_LENGTH_SHRINKED)
				{
					return TFIL_ONLINESTATE.TFIL_ONLINESTATE_CONTINUEPOSSIBLE;
				}
				
				// end of day
				return TFIL_ONLINESTATE.TFIL_ONLINESTATE_FINISHED;
			}
			return TFIL_ONLINESTATE.TFIL_ONLINESTATE_TODAYNOTCONTAINED;
		}

		/// <summary>
		/// Gets the online break!
		/// </summary>
		/// <param name="sDate">String with date (format YYYY-mm-dd).</param>
		/// <param name="sBreakUsed">String with summarizing of used breaks of a day (format HH:MM).</param>
		/// <param name="sBreakTotal">String with summarizing of used breaks including unused breaks (format HH:MM).</param>
		/// <param name="iBegin">Multibreak-begin to use beginning at.</param>
		/// <param name="iEnd">Multibreak-end to use ending at.</param>
		/// <returns>True if day was used for online break, false otherwise.</returns>
		public bool GetOnlineBreak(string sDate, ref string sBreakUsed, ref string sBreakTotal, int iBegin, int iEnd)
		{

			string sBreakBegin = "";
			string sBreakEnd = "";
			string sValue;
			string sBreak;
			int iBreakBegin = iBegin;
			int iBreakEnd = iEnd;

			// reset values (return on error)
			sBreakUsed = ClassTimerFile.CTIM_ZERODEFAULT;
			sBreakTotal = ClassTimerFile.CTIM_ZERODEFAULT;
			
			// A -1 in either index makes the method look up the day by sDate.
			if (iBreakBegin == -1 || iBreakEnd == -1)
			{
				GetBeginEnd(ref iBreakBegin, ref iBreakEnd, sDate);
			}
			if (iBreakBegin == -1 || iBreakEnd == -1)
			{
				return false;
			}

			bool bUsed;
			for (int i = iBreakBegin; i <= iBreakEnd; i++)
			{
				sValue = GetValue(CTIM_COLUMN_BREAK, i);
				bUsed = (GetCell(CTIM_COLUMN_USEBREAK, i) != null && 
					!GetCell(CTIM_COLUMN_USEBREAK, i).Equals(CTIM_NOTUSEBREAK));
				// Unused breaks enter sBreakTotal only. Special-day entries count as the day's
				// full break target.
				if (sValue == null || sValue.Length == 0 || !IsBreakFilled(sValue))
				{
					sBreak = "";
				}
				else if (IsSpecialDay(sValue))
				{
					if (GetCell(CTIM_COLUMN_DAYBREAK, iBreakBegin) != null && GetCell(CTIM_COLUMN_DAYBREAK, iBreakBegin).Length != 0)
					{
						sBreak = GetCell(CTIM_COLUMN_DAYBREAK, iBreakBegin);
					}
					else
					{
						sBreak = IntToTime(GetBreakHours(), GetBreakMinutes());
					}
				}
				else
				{
					SplitBreak(sValue, ref sBreakBegin, ref sBreakEnd);
					sBreak = SubStrTime(sBreakEnd, sBreakBegin, true);
				}
				if (IsTimeValueFilled(sBreak))
				{
					if (bUsed)
					{
						sBreakUsed = AddStrTime(sBreakUsed, sBreak);
					}
					sBreakTotal = AddStrTime(sBreakTotal, sBreak);
				}
			}

			return true;
		}

		/// <summary>
		/// Sets online begin of workingtime to current time.
		/// </summary>
		/// <returns>true if could be set, false otherwise.</returns>
		public bool SetOnlineBegin()
		{
			int iBegin = -1;
			int iEnd = -1;
			string sDate = "";
			string sTime = GetCurrentTime();

			// get actual date values from database
			GetToday(ref iBegin, ref iEnd, ref sDate);

			if (GetOnlineState() == TFIL_ONLINESTATE.TFIL_ONLINESTATE_BEGINPOSSIBLE)
			{
				SetCell(CTIM_COLUMN_BEGIN, iBegin, sTime); // online begin; no end required, no break required
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets whole break to current time.
		/// </summary>
		/// <returns>true if could be set, false otherwise.</returns>
		public bool SetOnlineBreakStart()
		{
			int iBegin = -1;
			int iEnd = -1;
			string sDate = "";
			string sValue;
			string sTime = GetCurrentTime();

			// get actual date values from database
			GetToday(ref iBegin, ref iEnd, ref sDate);

			if (GetOnlineState() == TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE)
			{
				// A complete break on the last row needs a new row for the next break. It gets
				// today's date in full form and sits directly after the day.
				sValue = GetCell(CTIM_COLUMN_BREAK, iEnd);
				if (IsBreakFilled(sValue))
				{
					// add row needed with filled here
					if (iEnd + 1 >= GetRows())
					{
						AddRows(1);
					}
					else
					{
						InsertRow(iEnd + 1);
					}
					iEnd++;
					SetCell(CTIM_COLUMN_DATE, iEnd, sDate);
				}
				// Writing only the start time makes GetOnlineState report CONTINUEPOSSIBLE until
				// SetOnlineBreakEnd appends "-" and the end time.
				SetCell(CTIM_COLUMN_BREAK, iEnd, sTime); // first break set to current time
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets second part of break to current time.
		/// </summary>
		/// <returns>true if break could be set successfully; false otherwise.</returns>
		public bool SetOnlineBreakEnd()
		{
			int iBegin = -1;
			int iEnd = -1;
			string sDate = "";
			string sTime = GetCurrentTime();

			// get actual date values from database
			GetToday(ref iBegin, ref iEnd, ref sDate);

			if (GetOnlineState() == TFIL_ONLINESTATE.TFIL_ONLINESTATE_CONTINUEPOSSIBLE)
			{
				// The result has the 11 or 17 characters of a complete break, matching what
				// SplitBreak expects.
				sTime = GetCell(CTIM_COLUMN_BREAK, iEnd) + "-" + sTime;
				SetCell(CTIM_COLUMN_BREAK, iEnd, sTime);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets online end of workingtime to current time.
		/// </summary>
		/// <returns>true if could be set, false otherwise.</returns>
		public bool SetOnlineEnd()
		{
			int iBegin = -1;
			int iEnd = -1;
			string sDate = "";
			string sTime = GetCurrentTime();

			// get actual date values from database
			GetToday(ref iBegin, ref iEnd, ref sDate);

			// An end is refused while a break is running.
			if (GetOnlineState() == TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE)
			{
				SetCell(CTIM_COLUMN_END, iEnd, sTime);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the current work of given day.
		/// </summary>
		/// <param name="sDate">String with date (format YYYY-mm-dd).</param>
		/// <returns>String with summarizing of work (format HH:MM).</returns>
		public string GetWork(string sDate)
		{
			string sBegin = "";
			string sEnd = "";
			int iBegin = -1;
			int iEnd = -1;
			string sWork = ClassTimerFile.CTIM_ZERODEFAULT;
			if (GetWorkBeginEnd(sDate, ref sBegin, ref sEnd, ref iBegin, ref iEnd))
			{
				// Work time is taken from the last row only when begin and end are both set;
				// otherwise it is "00:00".
				if (sBegin != null && sBegin.Length > 0 && sEnd != null && sEnd.Length > 0)
				{
					sWork = GetValue(CTIM_COLUMN_WORKTIME, iEnd);
				}
			}
			return sWork;
		}

		/// <summary>
		/// Gets the complete work duration of a day taken from preferences.
		/// </summary>
		/// <returns>String with complete work duration of a day (format HH:MM).</returns>
		public string GetWorkDef()
		{
			return IntToTime(GetWorkHours(), GetWorkMinutes());
		}

		/// <summary>
		/// Gets the current work overhead of given day.
		/// </summary>
		/// <param name="sDate">String with date to calculate overhead from (format YYYY-mm-dd).</param>
		/// <returns>String with work overhead of a day (format HH:MM).</returns>
		public string GetWorkOver(string sDate)
		{
			int iBegin = -1;
			int iEnd = -1;
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin == -1 || iEnd == -1)
			{
				return ClassTimerFile.CTIM_ZERODEFAULT;
			}

			// A day without a begin has no overhead. The day's own work target overrides the
			// default.
			string sBegin = GetCell(CTIM_COLUMN_BEGIN, iBegin);
			if (sBegin == null || sBegin.Length == 0)
			{
				return ClassTimerFile.CTIM_ZERODEFAULT;
			}

			string sDayWork = GetCell(CTIM_COLUMN_DAYWORK, iBegin);
			if (sDayWork == null || sDayWork.Length == 0)
			{
				return SubStrTime(GetWork(sDate), GetWorkDef(), false);
			}
			return SubStrTime(GetWork(sDate), sDayWork, false);
		}
		
		/// <summary>
		/// Gets the current day's salary of given day.
		/// </summary>
		/// <param name="sDate">String with date (format YYYY-mm-dd).</param>
		/// <returns>String with day's salary (format HH:MM).</returns>
		public string GetDaySalary(string sDate)
		{
			int iBegin = -1;
			int iEnd = -1;
			string sSalary = "";

			// get begin and end range of searched date
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin != -1 && iEnd != -1)
			{
				sSalary = GetValue(ClassTimerFile.CTIM_COLUMN_DAYSALARY, iBegin);
			}

			return sSalary;
		}

		/// <summary>
		/// Gets the current day of loaded file.
		/// </summary>
		/// <param name="iBegin">Day indices - index with beginning of day.</param>
		/// <param name="iEnd">Day indices - index with ending of day.</param>
		/// <param name="sDate">String with todays date (Format YYYY-mm-dd).</param>
		/// <returns>True if today is contained in current file, false otherwise.</returns>
		public bool GetToday(ref int iBegin, ref int iEnd, ref string sDate)
		{
			bool bStatus = false;
			iBegin = -1;
			iEnd = -1;
			
			// check if object is made for actual month first
			string sMonth = GetValue(0, 1);
			// Short dates fail the length check here. Only the month digits are compared with the
			// current month.
			if (sMonth == null || sMonth.Length != CTIM_DATE_LENGTH)
			{
				return false;
			}
			sMonth = sMonth.Substring(5, 2);
			DateTime dtNow = DateTime.Now;
			if (int.Parse(sMonth) != dtNow.Month)
			{
				return false;
			}


			sDate = MakeDate(dtNow.Year, dtNow.Month, dtNow.Day);

			// get begin and end range of searched date
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin != -1 && iEnd != -1)
			{
				bStatus = true;
			}

			return bStatus;
		}

		/// <summary>
		/// Gets the work, break and salary values of today. 
		/// If todays begin and end are not set, all values are zero.
		/// If todays end is not set, total calculated values are zero.
		/// Linked days are calculated correctly.
		/// </summary>
		/// <param name="sDate">String with date (format YYYY-mm-dd).</param>
		/// <param name="sWorkVal">String with todays work value (format HH:MM).</param>
		/// <param name="sBreakVal">String with todays break value (format HH:MM).</param>
		/// <param name="sWorkOverVal">String with todays work over value (format HH:MM).</param>
		/// <param name="sBreakOverVal">String with todays break over value (format HH:MM).</param>
		/// <param name="sSalaryVal">String with todays salary value (currency format).</param>
		/// <param name="iBegin">Resulting index of beginning day index.</param>
		/// <param name="iEnd">Resulting index of ending day index.</param>
		/// <returns>true if statistics can be displayed because of valid data.
		/// false if no calculations could be performed.</returns>
		public bool GetTodayValues(ref string sDate, ref string sWorkVal,
			ref string sBreakVal, ref string sWorkOverVal, ref string sBreakOverVal, ref string sSalaryVal, 
			ref int iBegin, ref int iEnd)
		{
			string sBegin;
			string sBreak;
			string sEnd;
			string sValue;
			string sHelp;
			string sHelp2;
			string sHelpUsed = ClassTimerFile.CTIM_ZERODEFAULT;
			string sHelpTotal = ClassTimerFile.CTIM_ZERODEFAULT;
			DateTime dtNow = DateTime.Now;
			bool bShowValues = true;

			sWorkVal = ClassTimerFile.CTIM_ZERODEFAULT;
			sBreakVal = ClassTimerFile.CTIM_ZERODEFAULT;
			sHelp2 = ClassTimerFile.CTIM_ZERODEFAULT;
			sWorkOverVal = ClassTimerFile.CTIM_ZERODEFAULT;
			sBreakOverVal = ClassTimerFile.CTIM_ZERODEFAULT;
			sSalaryVal = GetSalaryForTime(ClassTimerFile.CTIM_ZERODEFAULT, ""); // this should show "0,00 Eur"

			// Callers that already know today's rows pass them in. A -1 in either index makes the
			// method look them up and set sDate.
			if (iBegin == -1 || iEnd == -1) // one index already gotten by caller (performance issue)
			{
				if (!GetToday(ref iBegin, ref iEnd, ref sDate))
				{
					return false;
				}
			}

			// read break from today (possible break start value)
			sBegin = GetValue(CTIM_COLUMN_BEGIN, iBegin);
			sBreak = GetValue(CTIM_COLUMN_BREAK, iEnd);
			sEnd = GetValue(CTIM_COLUMN_END, iEnd); // possible end value
			
			// Returns true with all values zero when today has no begin yet.
			if (sBegin == null || sBegin.Length == 0)
			{
				return true; // no statistics for current day available...
			}
			// With begin and end set, the day is final and its values come from the computed
			// columns. The return value false tells callers there is no live value to show.
			if (sBegin != null && sBegin.Length > 0 && sEnd != null && sEnd.Length > 0) // beginning and end is set!
			{
				// total of work and break
				sWorkVal = GetValue(CTIM_COLUMN_WORKTIME, iEnd);
				sBreakVal = GetValue(CTIM_COLUMN_PAUSE, iEnd);
				bShowValues = false;
			}
			else if (sBreak == null || sBreak.Length == 0)
			{
				// only begin of workingtime is set; default result of break
				sBreakVal = ClassTimerFile.CTIM_ZERODEFAULT;
				// Only a begin is set: work runs from begin to now with no break. Seconds of the
				// begin are ignored by TimeToInt.
				sHelp = IntToTime(dtNow.Hour, dtNow.Minute);
				sWorkVal = SubStrTime(sHelp, sBegin, true);
			}
			else if (IsTimeValueFilled(sBreak))
			{
				// break started; default result of workingtime; break as total previous break time
				sHelp = IntToTime(dtNow.Hour, dtNow.Minute);
				// Running break example: begin 08:00, earlier breaks 00:30, break started 12:00,
				// now 12:20. This gives break 00:50 and work 04:20 - 00:50 = 03:30. Work subtracts
				// all breaks, while the break value shows used breaks only.
				GetOnlineBreak(sDate, ref sHelpUsed, ref sHelpTotal, iBegin, iEnd);
				sBreakVal = sHelpUsed;
				sBreakVal = AddStrTime(sBreakVal, SubStrTime(sHelp, sBreak, true));
				sHelp2 = sHelpTotal;
				sHelp2 = AddStrTime(sHelp2, SubStrTime(sHelp, sBreak, true)); // break over time
				sWorkVal = SubStrTime(sHelp, sBegin, true);
				sWorkVal = SubStrTime(sWorkVal, sHelp2, true); // only substract of total break time (unused possible in breaks)
			}
			else if (IsBreakFilled(sBreak))
			{
				// break ended, end not set; both working and break must be calculated
				GetOnlineBreak(sDate, ref sHelpUsed, ref sHelpTotal, iBegin, iEnd);
				sBreakVal = sHelpUsed;
				sHelp2 = sHelpTotal;
				sHelp = IntToTime(dtNow.Hour, dtNow.Minute);
				sWorkVal = SubStrTime(sHelp, sBegin, true);
				sWorkVal = SubStrTime(sWorkVal, sHelp2, true); // only substract of total break time (unused possible in breaks)
			}
			else
			{
				// A break cell that is neither a single time nor a complete break gives false with
				// zero values.
				return false;
			}

			// check for individual work and break settings first, then use default settings
			if (sWorkVal != null && sWorkVal.Length != 0)
			{
				// The day's own work target overrides the default, and the salary uses the day's
				// own rate when one is set.
				if (GetCell(CTIM_COLUMN_DAYWORK, iBegin) != null && GetCell(CTIM_COLUMN_DAYWORK, iBegin).Length != 0)
				{
					sValue = GetCell(CTIM_COLUMN_DAYWORK, iBegin);
				}
				else
				{
					sValue = IntToTime(GetWorkHours(), GetWorkMinutes());
				}
				sWorkOverVal = SubStrTime(sWorkVal, sValue, false);
				sSalaryVal = GetSalaryForTime(sWorkVal, GetCell(CTIM_COLUMN_DAYSALARY, iBegin));
			}
			if (sBreakVal != null && sBreakVal.Length != 0)
			{
				if (GetCell(CTIM_COLUMN_DAYBREAK, iBegin) != null && GetCell(CTIM_COLUMN_DAYBREAK, iBegin).Length != 0)
				{
					sHelp = GetCell(CTIM_COLUMN_DAYBREAK, iBegin);
				}
				else
				{
					sHelp = IntToTime(GetBreakHours(), GetBreakMinutes());
				}
				sBreakOverVal = SubStrTime(sBreakVal, sHelp, false);
			}
			return bShowValues;
		}

		/// <summary>
		/// Gets the current salary value.
		/// </summary>
		/// <param name="sTime">Worktime (format HH:MM).</param>
		/// <param name="sIndSalary">Individual salary setting (format 00,00) or empty string.</param>
		/// <returns>String with salary string with shown currency appended.</returns>
		public string GetSalaryForTime(string sTime, string sIndSalary)
		{
			// ToString uses the current culture, and a dot is turned into a comma so the text
			// always uses the comma form. For example, 7.5 hours at 12.00 gives "90,00" followed
			// by a space and the currency.
			return GetSalaryForTimeAsDouble(sTime, sIndSalary).ToString("0.00").Replace(ANDROID_SEPARATOR, WIN_SEPARATOR) + 
				CTIM_SALARY_SPACE + m_sCurrency;
		}

		/// <summary>
		/// Gets the current salary value.
		/// </summary>
		/// <param name="sTime">Worktime (format HH:MM).</param>
		/// <param name="sIndSalary">Individual salary setting (format 00,00) or empty string.</param>
		/// <returns>Double value with current salary value (without currency).</returns>
		private double GetSalaryForTimeAsDouble(string sTime, string sIndSalary)
		{
			double dHourSalary;
			string sTest;

			// check if worktime is set
			if (sTime == null || sTime.Length == 0)
			{
				return 0;
			}

			try
			{
				// The day's own rate overrides the default. A comma becomes a dot for the
				// invariant parse, and an unparsable rate pays zero. Example: "07:30" at "12,00"
				// gives 7.5 × 12 = 90.
				if (sIndSalary != null && sIndSalary.Length != 0)
				{
					sTest = sIndSalary.Replace(ClassTimerFile.WIN_SEPARATOR, ClassTimerFile.ANDROID_SEPARATOR);
				}
				else
				{
					sTest = m_sSalary.Replace(ClassTimerFile.WIN_SEPARATOR, ClassTimerFile.ANDROID_SEPARATOR);
				}
				dHourSalary = Double.Parse(sTest, CultureInfo.InvariantCulture);
			}
			catch(System.Exception)
			{
				dHourSalary = 0;
			}

			int iHours = 0;
			int iMinutes = 0;
			TimeToInt(sTime, ref iHours, ref iMinutes); // get concise integer value of time first
			return ((double) iHours + ((double) iMinutes / 60.0)) * dHourSalary;
		}

		/// <summary>
		/// Formats a salary string into other format based on format string.
		/// </summary>
		/// <param name="sSalary">String with salary.</param>
		/// <param name="sFormat">String with format.</param>
		/// <returns>String with formatted string.</returns>
		public string FormatSalary(string sSalary, string sFormat)
		{
			string sPreResult;
			string sCurrency;
			string sPredecimal;
			string sDecimal;

			string sOut = sSalary;

			// Input must be an amount with a comma, a space and the currency; without the space or
			// the comma, the input comes back unchanged. The currency is everything after the
			// first space.
			int iPos = sSalary.IndexOf(ClassTimerFile.CTIM_SALARY_SPACE);
			if (iPos == -1) // has to be present!
			{
				return sSalary;
			}
			sPreResult = sSalary.Substring(0, iPos);
			sCurrency = sSalary.Substring(iPos + 1);

			iPos = sPreResult.IndexOf(ClassTimerFile.WIN_SEPARATOR);
			if (iPos == -1) // has to be present!
			{
				return sSalary;
			}

			sPredecimal = sPreResult.Substring(0, iPos);
			sDecimal = sPreResult.Substring(iPos + 1);
			try
			{
				// Example: "1234,50 Eur" with a format of the currency placeholder, a space, the
				// predecimal placeholder, a dot and the decimal placeholder gives "Eur 1234.50".
				sOut = sFormat;
				sOut = sOut.Replace(ClassTimerFile.CTIM_SALARY_VALUE_PREDECIMAL, sPredecimal);
				sOut = sOut.Replace(ClassTimerFile.CTIM_SALARY_VALUE_DECIMALPLACES, sDecimal);
				sOut = sOut.Replace(ClassTimerFile.CTIM_SALARY_CURRENCY, sCurrency);
			}
			catch (System.Exception)
			{
				return sSalary;
			}

			return sOut;
		}

		/// <summary>
		/// Formats a date string into other format based on format string.
		/// </summary>
		/// <param name="sDate">String with date.</param>
		/// <param name="sFormat">String with format.</param>
		/// <returns>String with formatted string.</returns>
		public string FormatDate(string sDate, string sFormat)
		{
			string sReturn = sDate;
			
			try
			{
				if (sDate != null && sDate.Length > 0)
				{
					// get date back to system format
					DateTime dtDate = DateTime.ParseExact(sDate, ClassTimerFile.CTIM_DATEFORMAT_INTERNAL, CultureInfo.InvariantCulture);
					// Every lower-case "m" becomes "M", so a pattern such as "dd.mm.yyyy" shows
					// the month and minutes cannot be expressed. The output uses the current
					// culture. Input must be "yyyy-MM-dd"; anything else comes back unchanged.
					sFormat = sFormat.Replace("m", "M");
					sReturn = dtDate.ToString(sFormat);
				}
			}
			catch (System.Exception)
			{
				sReturn = sDate;
			}
			return sReturn;
		}

		/// <summary>
		/// Formats a time string into other format based on format string.
		/// </summary>
		/// <param name="sTime">String with time.</param>
		/// <param name="sFormat">String with format.</param>
		/// <returns>String with formatted string.</returns>
		public string FormatTime(string sTime, string sFormat)
		{
			string sReturn = sTime;
			string sB = "";
			string sE = "";
			string sTimeFormat = CTIM_TIMEFORMAT_INTERNAL;
			// Input is parsed as "HH:mm" in shrinked mode and as "HH:mm:ss" otherwise. Each half
			// of a break is formatted and joined with "-". Text that does not parse, such as a
			// special-day entry, comes back unchanged.
			if (m_bIsShrinked)
			{
				sTimeFormat = CTIM_TIMEFORMAT_INTERNAL_SHRINKED;
			}

			try
			{
				if (sTime != null && sTime.Length > 0)
				{
					if (IsBreakFilled(sTime))
					{
						SplitBreak(sTime, ref sB, ref sE);
						sReturn = 
							DateTime.ParseExact(sB, sTimeFormat, CultureInfo.InvariantCulture).ToString(sFormat, CultureInfo.InvariantCulture);
						DateTime tTimeHelp = DateTime.ParseExact(sE, sTimeFormat, CultureInfo.InvariantCulture);
						sReturn += "-" + tTimeHelp.ToString(sFormat, CultureInfo.InvariantCulture);
					}
					else
					{					
						sReturn = 
							DateTime.ParseExact(sTime, sTimeFormat, CultureInfo.InvariantCulture).ToString(sFormat, CultureInfo.InvariantCulture);
					}
				}
			}
			catch (System.Exception)
			{
				sReturn = sTime;
			}
			return sReturn;
		}

		/// <summary>
		/// Splits a time string into seperate time values.
		/// </summary>
		/// <param name="sTime">String with time (format HH:MM:SS).</param>
		/// <param name="iHours">Integer variable to save hours in.</param>
		/// <param name="iMinutes">Integer variable to save minutes in.</param>
		/// <param name="iSeconds">Integer variable to save seconds in.</param>
		public void SplitTime(string sTime, ref int iHours, ref int iMinutes, ref int iSeconds)
		{
			string[] ssTime;
			iHours = 0;
			iMinutes = 0;
			iSeconds = 0;

			// Missing or unparsable parts stay 0; a null sTime throws.
			ssTime = sTime.Split(':');
			if (ssTime.Length > 0)
			{
				Int32.TryParse(ssTime[0], out iHours);
			}
			if (ssTime.Length > 1)
			{
				Int32.TryParse(ssTime[1], out iMinutes);
			}
			if (ssTime.Length > 2)
			{
				Int32.TryParse(ssTime[2], out iSeconds);
			}
		}

		/// <summary>
		/// Checks if hours an minutes combined by a string are within valid range,
		/// otherwise set values to zero.
		/// </summary>
		/// <param name="sHours">String with hours (format HH).</param>
		/// <param name="sMinutes">String with minutes (format MM).</param>
		/// <param name="sSeconds">String with seconds (format SS).</param>
		/// <param name="bAllowEmpty">Use allowed emty first hour value (default).</param>
		/// <returns>String with checked concise time (format HH:MM).</returns>
		public string CombineTime(string sHours, string sMinutes, string sSeconds, bool bAllowEmpty)
		{
			string sReturn = "";
			int iHours, iMinutes;
			int iSeconds = -1;

			// With bAllowEmpty, empty hours mean no time and give "". Values out of range become 0
			// rather than being clamped; for example, hours "25" give "00".
			if (bAllowEmpty && sHours == "")
			{
				return "";
			}
			Int32.TryParse(sHours, out iHours);
			if (iHours < 0 || iHours > 23)
			{
				iHours = 0;
			}
			Int32.TryParse(sMinutes, out iMinutes);
			if (iMinutes < 0 || iMinutes > 59)
			{
				iMinutes = 0;
			}
			// allow empty seconds if shrinked!
			if (sSeconds != "" || !m_bIsShrinked)
			{
				// Seconds are left out only in shrinked mode with empty seconds. In full mode,
				// empty seconds become "00".
				Int32.TryParse(sSeconds, out iSeconds);
				if (iSeconds < 0 || iSeconds > 59)
				{
					iSeconds = 0;
				}
			}

			sReturn = iHours.ToString("D2");
			sReturn = sReturn + ":" + iMinutes.ToString("D2");
			if (iSeconds != -1)
			{
				sReturn = sReturn + ":" + iSeconds.ToString("D2");
			}
			return sReturn;
		}

		/// <summary>
		/// Activates/Deactivates all breaks.
		/// </summary>
		/// <param name="bActivate">true to active. false to deactivate.</param>
		public void ActivateAllBreaks(bool bActivate)
		{
			for (int i = 1; i < GetRows(); i++)
			{
				// Rows without a break lose their usage flag, so only rows with a break carry one.
				if (GetCell(CTIM_COLUMN_BREAK, i) != "")
				{
					if (bActivate)
					{
						SetCell(CTIM_COLUMN_USEBREAK, i, CTIM_USEBREAK);
					}
					else
					{
						SetCell(CTIM_COLUMN_USEBREAK, i, CTIM_NOTUSEBREAK);
					}
				}
				else
				{
					SetCell(CTIM_COLUMN_USEBREAK, i, "");
				}
			}
		}

		/// <summary>
		/// Clears all individual day setting and liks to preferences.
		/// </summary>
		public void RemoveAllIndividualSettings()
		{
			for (int i = 1; i < GetRows(); i++)
			{
				// Empty individual values make all calculations fall back to the defaults.
				SetCell(CTIM_COLUMN_DAYWORK, i, "");
				SetCell(CTIM_COLUMN_DAYBREAK, i, "");
				SetCell(CTIM_COLUMN_DAYSALARY, i, "");
			}
		}

		/// <summary>
		/// Recalculates everything.
		/// </summary>
		/// <param name="bDay">Recalculates day if true.</param>
		/// <param name="bTime">Recalculates time if true.</param>
		/// <param name="bSalary">Recalculates salary if true.</param>
		private void RecalcAll(bool bDay, bool bTime, bool bSalary)
		{
			string sDateCompare;
			string sWeekDay;
			string sValue1 = "";
			string sValue2 = "";
			string sBreak = "";
			string sTime = "";
			string sDayBreakUsed;
			string sDayBreakTotal;
			string sSalaryTime1;
			string sSalaryTime2;
			double dSalaryTotal = 0;
			double dSalaryLast = 0;
			bool bToday;
			int iBegin = -1;
			int iEnd = -1;
			int iTodayBegin = -1;
			int iTodayEnd = -1;

			string sTodayDate = "";
			string sTodayWork = "";
			string sTodayBreak = "";
			string sTodayWorkOver = "";
			string sTodayBreakOver = "";
			string sTodaySalary = "";

			// Month totals are reset only when times are recalculated; with bTime false the
			// previous totals stay.
			if (bTime)
			{
				m_sMonthWorkHours = ClassTimerFile.CTIM_ZERODEFAULT;
				m_sMonthBreakHours = ClassTimerFile.CTIM_ZERODEFAULT;

				m_sMonthShouldWork = ClassTimerFile.CTIM_ZERODEFAULT;
				m_sMonthShouldBreak = ClassTimerFile.CTIM_ZERODEFAULT;
			}
							
			// get current calculations needed to this day
			bToday = GetTodayValues(ref sTodayDate, ref sTodayWork, ref sTodayBreak, ref sTodayWorkOver, ref sTodayBreakOver, ref sTodaySalary, 
				ref iTodayBegin, ref iTodayEnd);

			// bToday is true when today is in the file and not finished, including a day with no
			// begin yet. In that case today's used breaks are left out of the loop's month sum,
			// and the running values from GetTodayValues are added after the loop.
			for(int iRow = 1; iRow < GetRows(); iRow++)
			{
				sDateCompare = GetCompleteDate(iRow);	
				GetBeginEnd(ref iBegin, ref iEnd, sDateCompare);
				if (iBegin != -1 && iEnd != -1)
				{
					sDayBreakUsed = ClassTimerFile.CTIM_ZERODEFAULT;
					sDayBreakTotal = ClassTimerFile.CTIM_ZERODEFAULT;
					bool bIsToday = (sTodayDate != null && sTodayDate.Equals(sDateCompare) &&
						iTodayBegin != -1 && iTodayEnd != -1);
					for (int iDay = iBegin; iDay <= iEnd; iDay++)
					{
						if (bDay)
						{
							sWeekDay = GetDayName(sDateCompare);
							SetCell(CTIM_COLUMN_DAY, iDay, sWeekDay);
						}
						if (bTime)
						{
							// calculate rest of day work/break time
							sValue2 = GetValue(CTIM_COLUMN_BREAK, iDay);
							// Break duration per row: an empty or incomplete break counts as
							// nothing, and a special-day entry counts as the day's full break
							// target (individual or default). A normal entry is end minus start,
							// wrapping past midnight.
							if (sValue2 == null || sValue2.Length == 0 || !IsBreakFilled(sValue2))
							{
								sBreak = "";
							}
							else if (IsSpecialDay(sValue2))
							{
								if (GetCell(CTIM_COLUMN_DAYBREAK, iBegin) != null && GetCell(CTIM_COLUMN_DAYBREAK, iBegin).Length != 0)
								{
									sBreak = GetCell(CTIM_COLUMN_DAYBREAK, iBegin);
								}
								else
								{
									sBreak = IntToTime(GetBreakHours(), GetBreakMinutes());
								}
							}
							else
							{
								SplitBreak(sValue2, ref sValue1, ref sValue2);
								sBreak = SubStrTime(sValue2, sValue1, true);
							}
							SetCell(CTIM_COLUMN_BREAKTIME, iDay, sBreak);
							// A negative duration, with end before start within the same hour,
							// prints as six characters such as "-00:30". It is not counted,
							// because IsTimeValueFilled accepts only five or eight characters.
							if (IsTimeValueFilled(sBreak))
							{
								sDayBreakTotal = AddStrTime(sDayBreakTotal, sBreak); // total of all breaks of the day
								// Empty usage counts as used; only "0" marks an unused break.
								// Unused breaks still enter the day total, which is subtracted
								// from the work time below.
								if (GetCell(CTIM_COLUMN_USEBREAK, iDay) == null || GetCell(CTIM_COLUMN_USEBREAK, iDay).Length == 0 || 
									!GetCell(CTIM_COLUMN_USEBREAK, iDay).Equals(CTIM_NOTUSEBREAK))
								{
									sDayBreakUsed = AddStrTime(sDayBreakUsed, sBreak); // total of used breaks of the day
									// Today's used breaks are skipped here while the day is
									// running; the break value from GetTodayValues is added after
									// the loop.
									if (!bToday || !bIsToday)
									{
										// today calculated below...
										m_sMonthBreakHours = AddStrTime(m_sMonthBreakHours, sBreak);
									}
								}
							}
							SetCell(CTIM_COLUMN_WORKTIME, iDay, "");
							SetCell(CTIM_COLUMN_PAUSE, iDay, "");

							if (bSalary)
							{
								SetCell(CTIM_COLUMN_SALARY, iDay, "");
							}

							// now write final work and break into end date
							if (iDay == iEnd)
							{
								SetCell(CTIM_COLUMN_PAUSE, iDay, sDayBreakUsed);
							}
							if (iDay == iEnd)
							{
								sValue1 = GetValue(CTIM_COLUMN_BEGIN, iBegin);
								sValue2 = GetValue(CTIM_COLUMN_END, iEnd);
								// The target sums grow only for days with a begin time, so days
								// without any entry do not raise the month's should-values.
								if (sValue1 != null && sValue1.Length > 0)
								{
									if (GetCell(CTIM_COLUMN_DAYWORK, iBegin) != null && GetCell(CTIM_COLUMN_DAYWORK, iBegin).Length != 0)
									{
										m_sMonthShouldWork = AddStrTime(m_sMonthShouldWork, GetCell(CTIM_COLUMN_DAYWORK, iBegin));
									}
									else
									{
										m_sMonthShouldWork = AddStrTime(m_sMonthShouldWork, IntToTime(GetWorkHours(), GetWorkMinutes()));
									}
									if (GetCell(CTIM_COLUMN_DAYBREAK, iBegin) != null && GetCell(CTIM_COLUMN_DAYBREAK, iBegin).Length != 0)
									{
										m_sMonthShouldBreak = AddStrTime(m_sMonthShouldBreak, GetCell(CTIM_COLUMN_DAYBREAK, iBegin));
									}
									else
									{
										m_sMonthShouldBreak = AddStrTime(m_sMonthShouldBreak, IntToTime(GetBreakHours(), GetBreakMinutes()));
									}
								}
								if (sValue1 == null || sValue1.Length == 0 || sValue2 == null || sValue2.Length == 0)
								{
									sTime = ClassTimerFile.CTIM_ZERODEFAULT;
								}
								else
								{
									// Example: begin 08:00, end 17:00, a used break of 00:45 and
									// an unused one of 00:15. These give pause 00:45 and work
									// 09:00 - 01:00 = 08:00.
									sTime = SubStrTime(sValue2, sValue1, true);
									sTime = SubStrTime(sTime, sDayBreakTotal, true);
								}
								SetCell(CTIM_COLUMN_WORKTIME, iEnd, sTime);
								m_sMonthWorkHours = AddStrTime(m_sMonthWorkHours, sTime);
							}
						}
						if (bSalary && iDay == iEnd)
						{
							sSalaryTime1 = GetValue(CTIM_COLUMN_WORKTIME, iEnd);
							if (sSalaryTime1 != null && sSalaryTime1.Length > 0)
							{
								string sSpecialSalary = GetCell(CTIM_COLUMN_DAYSALARY, iBegin);
								sSalaryTime2 = GetSalaryForTime(sSalaryTime1, sSpecialSalary);
								SetCell(CTIM_COLUMN_SALARY, iEnd, sSalaryTime2);
								// Each day's amount is rounded to two places before summing, so
								// the total equals the sum of the shown day amounts. The culture
								// separator is turned into a dot for the invariant parse.
								sSalaryTime2 = GetSalaryForTimeAsDouble(sSalaryTime1, sSpecialSalary).ToString("0.00");
								dSalaryTotal += Double.Parse(sSalaryTime2.Replace(ClassTimerFile.WIN_SEPARATOR, ClassTimerFile.ANDROID_SEPARATOR), CultureInfo.InvariantCulture);
							}
							else
							{
								SetCell(CTIM_COLUMN_SALARY, iEnd, "");
							}
						}
					}
					// The loop increment then moves to the first row of the next day, so each day
					// is processed once. iBegin also stays as the start hint for the next
					// GetBeginEnd.
					iRow = iEnd; // update iterator to optimize speed
				}
			}

			if (bTime)
			{
				// add last month values
				m_sMonthWorkHours = AddStrTime(m_sMonthWorkHours, m_sLastMonthWorkHours);
				if (bToday)
				{
					// correct today's value additionally (has not been added here yet!)!
					m_sMonthWorkHours = AddStrTime(m_sMonthWorkHours, sTodayWork);
				}
				m_sMonthBreakHours = AddStrTime(m_sMonthBreakHours, m_sLastMonthBreakHours);
				if (bToday)
				{
					// correct today's value additionally (has not been added here yet!)!
					m_sMonthBreakHours = AddStrTime(m_sMonthBreakHours, sTodayBreak);
				}
			}
			if (bSalary)
			{
				// iBegin and iEnd hold the last day found by the loop, so today's running salary
				// is added only when the grid had at least one day.
				if (iBegin != -1 && iEnd != -1)
				{
					if (bToday) // correct today's value additionally (has not been added here yet!)!
					{
						string sSpecialSalary = GetCell(CTIM_COLUMN_DAYSALARY, iTodayBegin);
						sSalaryTime2 = GetSalaryForTimeAsDouble(sTodayWork, sSpecialSalary).ToString("0.00");
						dSalaryTotal += Double.Parse(sSalaryTime2.Replace(ClassTimerFile.WIN_SEPARATOR, ClassTimerFile.ANDROID_SEPARATOR), CultureInfo.InvariantCulture);
					}
				}
				// add last month salary		
				if (m_sLastMonthSalary != null && m_sLastMonthSalary.Length != 0)
				{
					try
					{
						// An unparsable last-month salary counts as zero and is reset to the
						// default text.
						dSalaryLast += Double.Parse(m_sLastMonthSalary.Replace(ClassTimerFile.WIN_SEPARATOR, ClassTimerFile.ANDROID_SEPARATOR), CultureInfo.InvariantCulture);
					}
					catch (System.Exception)
					{
						dSalaryLast = 0;
						m_sLastMonthSalary = ClassTimerFile.CTIM_SALARYDEFAULT;
					}
					dSalaryTotal += dSalaryLast;
				}
				// Formatted with the current culture, then any dot becomes a comma and the
				// currency is appended. For example, 105.4 becomes "105,40 Eur" with the default
				// currency.
				m_sTotalSalary = dSalaryTotal.ToString("0.00");
				m_sTotalSalary = m_sTotalSalary.Replace(ClassTimerFile.ANDROID_SEPARATOR, ClassTimerFile.WIN_SEPARATOR) + 
					ClassTimerFile.CTIM_SALARY_SPACE + m_sCurrency;
			}
		}

		/// <summary>
		/// Gets the begin and end index of a given day.
		/// </summary>
		/// <param name="sDate">String with day to check (format YYYY-mm-dd).</param>
		/// <param name="sBegin">Time value of begin of given day.</param>
		/// <param name="sEnd">Time value of ending of given day.</param>
		/// <param name="iBegin">Index value of begin entry of given day.</param>
		/// <param name="iEnd">Index value of ending entry of given day.</param>
		/// <returns>true if day was found in current file, false otherwise.</returns>
		private bool GetWorkBeginEnd(string sDate, ref string sBegin, ref string sEnd, ref int iBegin, ref int iEnd)
		{
			sBegin = "";
			sEnd = "";

			// get begin and end range of searched date
			GetBeginEnd(ref iBegin, ref iEnd, sDate);
			if (iBegin != -1 && iEnd != -1)
			{
				sBegin = GetValue(CTIM_COLUMN_BEGIN, iBegin);
				sEnd = GetValue(CTIM_COLUMN_END, iEnd);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the begin and end index of a given day.
		/// </summary>
		/// <param name="iBegin">Index value of begin entry of given day.</param>
		/// <param name="iEnd">Index value of ending entry of given day.</param>
		/// <param name="sDate">String with day to check (format YYYY-mm-dd).</param>
		public void GetBeginEnd(ref int iBegin, ref int iEnd, string sDate)
		{
			// A positive iBegin on entry is a start hint: the search begins there, so callers that
			// need the whole grid must pass -1 or 0. A day's rows must be adjacent. Only the first
			// block of matching rows is returned, and iEnd is the row before the first
			// non-matching one, or the last row.
			int iStart = 0;
			if (iBegin > 0)
			{
				iStart = iBegin;
			}
			iBegin = -1;
			iEnd = -1;
			for (int i = iStart; i < GetRows(); i++)
			{
				if (GetCompleteDate(i).Equals(sDate))
				{
					if (iBegin == -1)
					{
						iBegin = i;
					}
				}
				else if (iBegin != -1 && iEnd == -1)
				{
					iEnd = i - 1;
				}
				if (i == GetRows() - 1 && iBegin != -1 && iEnd == -1)
				{
					iEnd = i;
				}
			}
		}
	
		/// <summary>
		/// Gets a string with given date.
		/// </summary>
		/// <param name="iYear">Integer with year.</param>
		/// <param name="iMonth">Integer with month.</param>
		/// <param name="iDay">Integer with day.</param>
		/// <returns>String with given date (format YYYY-mm-dd).</returns>
		private string MakeDate(int iYear, int iMonth, int iDay)
		{
			DateTime dtHelp = new DateTime(iYear, iMonth, iDay);
			return dtHelp.ToString(ClassTimerFile.CTIM_DATEFORMAT_INTERNAL);
		}

		/// <summary>
		/// Splits a date string into seperate date values.
		/// </summary>
		/// <param name="sDate">String with date (format YYYY-MM-DD).</param>
		/// <param name="iYear">Integer variable to save year in.</param>
		/// <param name="iMonth">Integer variable to save month in.</param>
		/// <param name="iDay">Integer variable to save day in.</param>
		/// <returns></returns>
		private bool SplitDate(string sDate, ref int iYear, ref int iMonth, ref int iDay)
		{
			iYear = -1;
			iMonth = -1;
			iDay = -1;
			// Only the 10-character form is split. Other lengths leave -1 and return false;
			// non-digits throw.
			if (sDate.Length == ClassTimerFile.CTIM_DATE_LENGTH)
			{
				iYear = int.Parse(sDate.Substring(0, 4));
				iMonth = int.Parse(sDate.Substring(5, 2));
				iDay = int.Parse(sDate.Substring(8, 2));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Splits a break string into seperate time values.
		/// </summary>
		/// <param name="sBreak">String with break (format H:MM H:MM).</param>
		/// <param name="sBegin">Time value of begin of given break.</param>
		/// <param name="sEnd">Time value of ending of given break.</param>
		/// <returns>true if break could be split, false otherwise.</returns>
		public bool SplitBreak(string sBreak, ref string sBegin, ref string sEnd)
		{
			sBegin = "";
			sEnd = "";
			// The separator at index 5 or 8 is skipped.
			if (sBreak != null && sBreak.Length == CTIM_BREAK_LENGTH_SHRINKED)
			{
				sBegin = sBreak.Substring(0, 5);
				sEnd = sBreak.Substring(6, 5);
				return true;
			}
			if (sBreak != null && sBreak.Length == CTIM_BREAK_LENGTH)
			{
				sBegin = sBreak.Substring(0, 8);
				sEnd = sBreak.Substring(9, 8);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if break value is filled correctly.
		/// </summary>
		/// <param name="sBreak">String with break (format HH:MM-HH:MM).</param>
		/// <returns>true if break is filled correctly, false otherwise.</returns>
		public bool IsBreakFilled(string sBreak)
		{
			if (sBreak != null)
			{
				// Only the length is checked, so padded special-day text also passes.
				if (sBreak.Length == CTIM_BREAK_LENGTH_SHRINKED || sBreak.Length == CTIM_BREAK_LENGTH)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if time value is filled correctly.
		/// </summary>
		/// <param name="sTimeValue">String with time (format HH:MM).</param>
		/// <returns>true if time is filled correctly, false otherwise.</returns>
		private bool IsTimeValueFilled(string sTimeValue)
		{
			if (sTimeValue != null)
			{
				// Negative values and values with three-digit hours have six characters and fail,
				// for example "-00:30".
				if (sTimeValue.Length == CTIM_TIME_LENGTH_SHRINKED || sTimeValue.Length == CTIM_TIME_LENGTH)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the weekday of a given date.
		/// </summary>
		/// <param name="sDate">String with date to check (format YYYY-mm-dd).</param>
		/// <returns>Integer with index of weekday.</returns>
		private int GetWeekDay(string sDate)
		{
			DateTime dtHelp;
			Calendar calendar = DateTimeFormatInfo.CurrentInfo.Calendar;
			int iYear = 0;
			int iMonth = 0;
			int iDay = 0;
			int iWeek = 1;
			if (!SplitDate(sDate, ref iYear, ref iMonth, ref iDay))
			{
				return -1;
			}
			dtHelp = new DateTime(iYear, iMonth, iDay);
			// DayOfWeek counts Sunday as 0; it is moved to 7 so weeks run from Monday 1 to Sunday
			// 7. Dates not in full form give -1.
			iWeek = (int) calendar.GetDayOfWeek(dtHelp);
			if (iWeek == 0)
			{
				iWeek = 7;
			}
			return iWeek;
		}

        /// <summary>
        /// Gets current time as concise string without seconds
        /// if file is simple otherwise with seconds.
        /// </summary>
        /// <returns>Current time string (format HH:MM).</returns>
        public string GetCurrentTime()
        {
            DateTime dtNow = DateTime.Now;
            string sHour = dtNow.ToString("HH");
            string sMinute = dtNow.ToString("mm");
            string sSecond = "";
            // Shrinked files store "HH:mm" and full files "HH:mm:ss".
            if (!m_bIsShrinked)
            {
                sSecond = dtNow.ToString("ss");
            }

            return this.CombineTime(sHour, sMinute, sSecond, false);
        }

		
		/// <summary>
		/// Checks if break is a special day.
		/// </summary>
		/// <param name="sBreak">String to check.</param>
		/// <returns>true if string is special day; false otherwise.</returns>
		public bool IsSpecialDay(string sBreak)
		{
			if (sBreak == null || sBreak.Length == 0)
			{
				return false;
			}
			// Any entry not starting with a digit counts as a special day. RecalcAll and
			// GetOnlineBreak count it as the full break target.
			if (sBreak[0] < '0' || sBreak[0] > '9')
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills the undo-buffer with previous values for undo-functionality.
		/// </summary>
		/// <returns>true if undo buffer filled; false otherwise.</returns>
		public bool FillUndoBuffer()
		{
			// One level only: a new snapshot replaces the old one, and an empty grid discards it.
			// Password, supervisor key, online flag and month totals are not saved.
			m_tUndoBuffer.RedefineTable(GetColumns(), GetRows());
			if (GetRows() == 0)
			{
				m_bUndoBufferFilled = false;
				return false;
			}
			string sTemp;
			for (int i = 0; i < GetRows(); i++)
			{
				for (int j = 0; j < GetColumns(); j++)
				{
					sTemp = GetValue(j, i);
					m_tUndoBuffer.SetValue(j, i, sTemp);
				}
			}
			m_tUndoBufferValues.SetValue(0, 0, m_sWorkHours);
			m_tUndoBufferValues.SetValue(1, 0, m_sBreakHours);
			m_tUndoBufferValues.SetValue(2, 0, m_sLastMonthWorkHours);
			m_tUndoBufferValues.SetValue(3, 0, m_sLastMonthBreakHours);
			m_tUndoBufferValues.SetValue(4, 0, m_sLastMonthSalary);
			m_tUndoBufferValues.SetValue(5, 0, m_sRemainingHolidays);
			m_tUndoBufferValues.SetValue(6, 0, m_sSalary);
			m_tUndoBufferValues.SetValue(7, 0, m_sCurrency);

			m_bUndoBufferFilled = true;
			return true;
		}

		/// <summary>
		/// Restores the undo buffer from values written before.
		/// </summary>
		/// <returns>true if buffer restored; otherwise false.</returns>
		public bool RestoreUndoBuffer()
		{
			if (!m_bUndoBufferFilled)
			{
				return false;
			}

			RedefineTable(m_tUndoBuffer.GetColumns(), m_tUndoBuffer.GetRows());

			// get values
			string sTemp;
			for (int i = 0; i < m_tUndoBuffer.GetRows(); i++)
			{
				for (int j = 0; j < m_tUndoBuffer.GetColumns(); j++)
				{
					sTemp = m_tUndoBuffer.GetValue(j, i);
					SetValue(j, i, sTemp);
				}
			}

			m_sWorkHours = m_tUndoBufferValues.GetValue(0, 0);
			m_sBreakHours = m_tUndoBufferValues.GetValue(1, 0);
			m_sLastMonthWorkHours = m_tUndoBufferValues.GetValue(2, 0);
			m_sLastMonthBreakHours = m_tUndoBufferValues.GetValue(3, 0);
			m_sLastMonthSalary = m_tUndoBufferValues.GetValue(4, 0);
			m_sRemainingHolidays = m_tUndoBufferValues.GetValue(5, 0);
			m_sSalary = m_tUndoBufferValues.GetValue(6, 0);
			m_sCurrency = m_tUndoBufferValues.GetValue(7, 0);
			// The snapshot can be restored once; month totals need a Refresh afterwards.
			m_bUndoBufferFilled = false;
			return true;
		}
	}
}
