/*
 * Holds one day's timer record as strings, plus a table of breaks where each row has a break text
 * and a used flag. Init resets the fields to defaults and empties the break table. AddBreak and
 * SetBreaks fill the table, padding break texts to a fixed width and remembering the first break
 * added. ToClipboardText flattens the day into one '|'-separated line, and FromClipboardText reads
 * that layout back but leaves m_sDate as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Timer
{
    public class ClassTimerDay
    {
        /// <summary>
        /// Break texts not of the "started" length are padded with spaces to this width. The
        /// shrinked variants apply when AddBreak gets bShrinked true.
        /// </summary>
        public static int CTDAY_BREAK_LENGTH = 17;
        public static int CTDAY_BREAK_LENGTH_SHRINKED = 11;
        /// <summary>
        /// A break text of exactly this length is stored without padding.
        /// </summary>
        public static int CTDAY_BREAK_STARTET_LENGTH = 8;
        public static int CTDAY_BREAK_STARTET_LENGTH_SHRINKED = 5;
        /// <summary>
        /// Column indexes into m_tBreaks.
        /// </summary>
        public static int CTDAY_COL_BREAK = 0;
        public static int CTDAY_COL_BREAK_USED = 1;

        public string m_sDate;
        public string m_sDateEnd;
        public string m_sWork;
        public string m_sBreak;
        public string m_sWorkOver;
        public string m_sBreakOver;
        public string m_sBegin;
        public string m_sEnd;
        public string m_sFirstBreak;
        public string m_sDay;
        public string m_sWeekNo;
        public string m_sSalary;
        public string m_sComment;
        public string m_sDayWork;
        public string m_sDayBreak;
        public string m_sDaySalary;
        public string m_sCharset;


        public ClassTable m_tBreaks; 					// List of breaks [x][0] with Break, [x][1] with use break [0|1]

        /// <summary>
        /// The table must exist before Init runs, because Init erases and re-initialises it.
        /// </summary>
        public ClassTimerDay(string sCharset) {
            m_sCharset = sCharset;
            m_tBreaks = new ClassTable(m_sCharset);
            Init();
        }
        /// <summary>
        /// Both clipboard methods depend on these characters. A separator character inside a field
        /// value would shift the fields when the line is read back.
        /// </summary>
        public static char CTDAY_CLIPBOARD_SEPARATOR = '|';
        public static char CTDAY_CLIPBOARD_BREAK = ',';
        public static char CTDAY_CLIPBOARD_BREAK_SEPARATOR = ';';

        /// <summary>
        /// Totals get the file defaults and text fields become empty. m_sDate and m_sDateEnd are
        /// left untouched. The break table ends with zero rows.
        /// </summary>
        public void Init() {
            m_sWork = ClassTimerFile.CTIM_ZERODEFAULT;
            m_sBreak = ClassTimerFile.CTIM_ZERODEFAULT;
            m_sWorkOver = ClassTimerFile.CTIM_ZERODEFAULT;
            m_sBreakOver = ClassTimerFile.CTIM_ZERODEFAULT;
            m_sSalary = ClassTimerFile.CTIM_SALARYDEFAULT;
            m_sBegin = "";
            m_sFirstBreak = "";
            m_sEnd = "";
            m_sDay = "";
            m_sWeekNo = "";
            m_sComment = "";
            m_sDayWork = "";
            m_sDayBreak = "";
            m_sDaySalary = "";

            m_tBreaks.EraseTable();
            m_tBreaks.InitTable((int)enTableTypes.Typ_Day, 0);
        }
        /// <summary>
        /// Field order is date, begin, breaks, end, comment, day work, day break, day salary. Two
        /// breaks ("X",U) and ("Y",N) give "D|B|X,U;Y,N|E|C|W|K|S". With no breaks the third field
        /// is empty, as in "D|B||E|...".
        /// </summary>
        public string ToClipboardText() {
            string sTemp = "";
            sTemp += m_sDate + CTDAY_CLIPBOARD_SEPARATOR;
            sTemp += m_sBegin + CTDAY_CLIPBOARD_SEPARATOR;
            for (int Temp = 0; Temp < m_tBreaks.GetRows(); Temp++) {
                sTemp += m_tBreaks.GetValue(CTDAY_COL_BREAK, Temp) + CTDAY_CLIPBOARD_BREAK;
                sTemp += m_tBreaks.GetValue(CTDAY_COL_BREAK_USED, Temp);
                // The ';' goes only between rows, never after the last one.
                if (Temp < (m_tBreaks.GetRows() - 1))
                    sTemp += CTDAY_CLIPBOARD_BREAK_SEPARATOR;
            }
            sTemp += CTDAY_CLIPBOARD_SEPARATOR;
            sTemp += m_sEnd + CTDAY_CLIPBOARD_SEPARATOR;
            sTemp += m_sComment + CTDAY_CLIPBOARD_SEPARATOR;
            sTemp += m_sDayWork + CTDAY_CLIPBOARD_SEPARATOR;
            sTemp += m_sDayBreak + CTDAY_CLIPBOARD_SEPARATOR;
            sTemp += m_sDaySalary;
            return sTemp;
        }
        /// <summary>
        /// Returns false only for empty text; a null sText throws on Equals. Field 0 (the date) is
        /// skipped. Each field missing at the end becomes empty.
        /// </summary>
        public bool FromClipboardText(string sText) {
            if (sText.Equals(""))
                return false;

            string[] sArray = sText.Split(CTDAY_CLIPBOARD_SEPARATOR);

            m_sBegin = "";
            if (sArray.Length > 1)
                m_sBegin = sArray[1];

            // Cleared first so the parsed breaks replace the existing ones instead of being
            // appended. They are added unshrinked, so they are padded to the full width.
            ClearBreaks();
            if (sArray.Length > 2) {
                string[] sArray2 = sArray[2].Split(CTDAY_CLIPBOARD_BREAK_SEPARATOR);
                foreach (string sArrayElement in sArray2) {
                    string[] sBreaks = sArrayElement.Split(CTDAY_CLIPBOARD_BREAK);
                    // A break without a flag counts as used, and so does any flag other than
                    // CTIM_NOTUSEBREAK. Entries with more than one ',' are dropped. Empty break
                    // texts add nothing, because AddBreak ignores them.
                    if (sBreaks.Length == 1)
                        AddBreak(sBreaks[0], true, false);
                    if (sBreaks.Length == 2)
                        AddBreak(sBreaks[0], sBreaks[1].Equals(ClassTimerFile.CTIM_NOTUSEBREAK) ? false : true, false);
                }
            }

            m_sEnd = "";
            if (sArray.Length > 3)
                m_sEnd = sArray[3];

            m_sComment = "";
            if (sArray.Length > 4)
                m_sComment = sArray[4];

            m_sDayWork = "";
            if (sArray.Length > 5)
                m_sDayWork = sArray[5];

            m_sDayBreak = "";
            if (sArray.Length > 6)
                m_sDayBreak = sArray[6];

            m_sDaySalary = "";
            if (sArray.Length > 7)
                m_sDaySalary = sArray[7];

            return true;
        }

        public string GetDate() {
            return m_sDate;
        }
        public void SetDate(string sDate) {
            m_sDate = sDate;
        }

        public string GetDateEnd() {
            return m_sDateEnd;
        }
        public void SetDateEnd(string sDateEnd) {
            m_sDateEnd = sDateEnd;
        }

        public string GetBegin() {
            return m_sBegin;
        }
        public void SetBegin(string sBegin) {
            m_sBegin = sBegin;
        }

        public string GetEnd() {
            return m_sEnd;
        }
        public void SetEnd(string sEnd) {
            m_sEnd = sEnd;
        }

        public string GetComment() {
            return m_sComment;
        }
        public void SetComment(string sComment) {
            m_sComment = sComment;
        }

        public string GetDayWork() {
            return m_sDayWork;
        }
        public void SetDayWork(string sDayWork) {
            m_sDayWork = sDayWork;
        }

        public string GetDayBreak() {
            return m_sDayBreak;
        }
        public void SetDayBreak(string sDayBreak) {
            m_sDayBreak = sDayBreak;
        }

        public string GetDaySalary() {
            return m_sDaySalary;
        }
        public void SetDaySalary(string sDaySalary) {
            m_sDaySalary = sDaySalary;
        }

        public void SetFirstBreak(string sFirstBreak) {
            m_sFirstBreak = sFirstBreak;
        }
        public string GetFirstBreak() {
            return m_sFirstBreak;
        }
        public ClassTable GetBreaks() {
            return m_tBreaks;
        }
        /// <summary>
        /// Replaces the current breaks with copies of the rows of tBreaks. Each one is re-padded
        /// according to bShrinked.
        /// </summary>
        public void SetBreaks(ClassTable tBreaks, bool bShrinked) {
            ClearBreaks();
            for (int Temp = 0; Temp < tBreaks.GetRows(); Temp++) {
                AddBreak(tBreaks.GetValue(CTDAY_COL_BREAK, Temp), tBreaks.GetValueAsBoolean(CTDAY_COL_BREAK_USED, Temp), bShrinked);
            }
        }
        /// <summary>
        /// Null or empty texts are ignored. The first row added also sets m_sFirstBreak. For
        /// example, an unshrinked "12:00" (length 5, not 8) is stored as "12:00" plus 12 spaces, 17
        /// characters in all. A text of exactly 8 characters is stored as given. Texts longer than
        /// the width are not cut.
        /// </summary>
        public void AddBreak(string sBreak, bool bUseBreak, bool bShrinked) {
            if (sBreak == null || sBreak.Length == 0)
                return;

            if (m_tBreaks.GetRows() == 0)
                m_sFirstBreak = sBreak;

            m_tBreaks.AddRows(1);
            if (!bShrinked) {
                if (sBreak.Length != CTDAY_BREAK_STARTET_LENGTH)
                    m_tBreaks.SetValue(CTDAY_COL_BREAK, m_tBreaks.GetRows() - 1, MakeLength(CTDAY_BREAK_LENGTH, sBreak, ' '));
                else
                    m_tBreaks.SetValue(CTDAY_COL_BREAK, m_tBreaks.GetRows() - 1, sBreak);
            }
            else {
                if (sBreak.Length != CTDAY_BREAK_STARTET_LENGTH_SHRINKED)
                    m_tBreaks.SetValue(CTDAY_COL_BREAK, m_tBreaks.GetRows() - 1, MakeLength(CTDAY_BREAK_LENGTH_SHRINKED, sBreak, ' '));
                else
                    m_tBreaks.SetValue(CTDAY_COL_BREAK, m_tBreaks.GetRows() - 1, sBreak);
            }

            // The flag column is stored as CTIM_USEBREAK or CTIM_NOTUSEBREAK text, not as a
            // boolean.
            if (bUseBreak)
                m_tBreaks.SetValue(CTDAY_COL_BREAK_USED, m_tBreaks.GetRows() - 1, ClassTimerFile.CTIM_USEBREAK);
            else
                m_tBreaks.SetValue(CTDAY_COL_BREAK_USED, m_tBreaks.GetRows() - 1, ClassTimerFile.CTIM_NOTUSEBREAK);
        }
        /// <summary>
        /// Resets the table to zero rows and clears m_sFirstBreak, so the next AddBreak sets it
        /// again.
        /// </summary>
        public void ClearBreaks() {
            m_tBreaks.RedefineTable((int)enTableTypes.Typ_Day, 0);
            m_sFirstBreak = "";
        }
        public string GetBreak(int iIndex) {
            return m_tBreaks.GetValue(CTDAY_COL_BREAK, iIndex);
        }
        /// <summary>
        /// Only an exact CTIM_NOTUSEBREAK is reported as unused. A null or any other value is
        /// reported as used.
        /// </summary>
        public string GetBreakUsage(int iIndex) {
            string sValue = m_tBreaks.GetValue(CTDAY_COL_BREAK_USED, iIndex);
            if (sValue != null && sValue.Equals(ClassTimerFile.CTIM_NOTUSEBREAK))
                return ClassTimerFile.CTIM_NOTUSEBREAK;
            else
                return ClassTimerFile.CTIM_USEBREAK;
        }
        public int GetNumBreaks() {
            return m_tBreaks.GetRows();
        }
        /// <summary>
        /// Appends cSign until the text reaches iLength and never truncates. For example, iLength
        /// 11 and "abc" give "abc" followed by 8 spaces. Longer input is returned unchanged.
        /// </summary>
        private string MakeLength(int iLength, string sText, char cSign) {
            string sTemp;
            string StringExtender = "";

            sTemp = sText;
            for (int Temp = sTemp.Length; Temp < iLength; Temp++)
                StringExtender += cSign;
            sTemp += StringExtender;
            return sTemp;
        }
    }
}
