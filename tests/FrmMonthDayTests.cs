/*
 * Tests the month dialog FrmMonth and the day dialog FrmDay against the timer file of a March 2024
 * FrmChild. Day tests fill FrmDay's controls by name as a user would, then call SetDayValues to
 * write the day into the window's file. After that they refresh the file and read back the day,
 * its work and break, or the window's counters. Month tests check that a new month takes its
 * defaults from the options. They also check that InitExistingMonth followed by StoreValues hands
 * back the values the file held.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Timer.Tests
{
    public class FrmMonthDayTests
    {
        private const string DATE = "2024-03-04";
        private readonly Font m_tFont = new Font(FontFamily.GenericSansSerif, 9f);
        private readonly ClassInit m_tLanguage = new ClassInit(true, "utf-8");
        /// <summary>
        /// Passed by ref to FrmChild; tests set its fields before calling NewMonth.
        /// </summary>
        private ClassOptions m_tOptions = new ClassOptions();

        // The month window without a main window: its constructor only keeps the parent.
        private FrmChild NewMonth()
        {
            FrmChild tChild = new FrmChild(m_tFont, m_tLanguage, ref m_tOptions, null);
            tChild.CreateContent(2024, 3, false);
            return tChild;
        }

        // Fills the shown day dialog as a user does; the caller hides it before SetDayValues.
        private FrmDay OpenDay(FrmChild tChild, string sDate, params string[] saNameValue)
        {
            // FrmDay takes the file by ref. The local refers to the window's file object, so the
            // day written lands in the window's file.
            ClassTimerFile tFile = tChild.m_tTimerFile;
            FrmDay tDay = new FrmDay(m_tFont, m_tLanguage, m_tOptions, ref tFile);
            // Loads the date's values into the controls before the dialog is shown and edited.
            tDay.GetDayValues(sDate);
            tDay.Show();
            // saNameValue holds pairs of control name and value. Buttons are clicked and their
            // value is ignored. CbbSpecialDay is set by the index of the exactly matching entry,
            // and FindStringExact's -1 clears the selection when nothing matches. Every other
            // control gets the value as its text.
            for (int i = 0; i < saNameValue.Length; i += 2)
            {
                // Searches nested controls too; a name that isn't there makes [0] throw.
                Control tControl = tDay.Controls.Find(saNameValue[i], true)[0];
                if (tControl is Button)
                    ((Button)tControl).PerformClick();
                else if (tControl.Name == "CbbSpecialDay")
                    ((ComboBox)tControl).SelectedIndex = ((ComboBox)tControl).FindStringExact(saNameValue[i + 1]);
                else
                    tControl.Text = saNameValue[i + 1];
            }
            tDay.Hide();
            return tDay;
        }

        [Fact]
        public void NewMonthTakesOptionDefaults()
        {
            // Work of 7 h 30 and break of 0 h 45 come out as 07:30 and 00:45, and salary 12,5 as
            // 12,50. The last month values start at zero and the remaining holidays at 0.
            m_tOptions.m_sWorkHours = "7"; m_tOptions.m_sWorkMinutes = "30";
            m_tOptions.m_sBreakHours = "0"; m_tOptions.m_sBreakMinutes = "45";
            m_tOptions.m_sSalary = "12,5"; m_tOptions.m_sCurrency = "USD";
            ClassTimerFile tFile = NewMonth().m_tTimerFile;
            Assert.Equal(new[] { "07:30", "00:45", "12,50", "USD", "00:00", "00:00", "0,00", "0" },
                new[] { tFile.GetWork(), tFile.GetBreak(), tFile.GetSalary(), tFile.GetCurrency(), tFile.GetLastMonthWork(),
                    tFile.GetLastMonthBreak(), tFile.GetLastMonthSalary(), tFile.GetRemainingHolidays() });
        }

        [Fact]
        public void EditedMonthKeepsItsValues()
        {
            ClassTimerFile tFile = NewMonth().m_tTimerFile;
            tFile.SetRanges("06:15", "00:30");
            // Last month's work is negative, so the round trip must keep the sign.
            tFile.SetLastMonth("-12:30", "103:15", "100,50");
            tFile.SetSalary("20,25", "CHF");
            tFile.SetRemainingHolidays("25");
            FrmMonth tMonth = new FrmMonth(m_tFont, m_tLanguage, m_tOptions, ref tFile);
            // InitExistingMonth fills the dialog from the file and StoreValues writes the dialog
            // back. Each value must survive unchanged, and GetDate must give month 3 and year
            // 2024.
            tMonth.InitExistingMonth();
            tMonth.StoreValues();
            int iMonth = 0, iYear = 0;
            tMonth.GetDate(ref iMonth, ref iYear);
            Assert.Equal(new[] { "06:15", "00:30", "-12:30", "103:15", "100,50", "20,25", "CHF", "25", "3", "2024" },
                new[] { tFile.GetWork(), tFile.GetBreak(), tFile.GetLastMonthWork(), tFile.GetLastMonthBreak(),
                    tFile.GetLastMonthSalary(), tFile.GetSalary(), tFile.GetCurrency(), tFile.GetRemainingHolidays(),
                    iMonth.ToString(), iYear.ToString() });
        }

        [Fact]
        public void EditedDayGivesWorkAndBreak()
        {
            FrmChild tChild = NewMonth();
            // Begin 08:05, a break from 12 (minutes left as they are, expected 00) to 12:45 added
            // with BtnAdd, and end 17:20. 08:05 to 17:20 is 9:15, and taking off the 0:45 break
            // gives the expected 08:30 of work.
            OpenDay(tChild, DATE, "CbbBeginHours", "8", "CbbBeginMinutes", "05",
                "CbbBreakBeginHours", "12", "CbbBreakEndHours", "12", "CbbBreakEndMinutes", "45", "BtnAdd", "",
                "CbbEndHours", "17", "CbbEndMinutes", "20").SetDayValues(DATE);
            ClassTimerFile tFile = tChild.m_tTimerFile;
            // The file is refreshed before work and break of the day are read.
            tFile.Refresh(true, true, true);
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            tFile.GetDay(DATE, ref tDay);
            Assert.Equal("08:05:00|12:00:00-12:45:00|17:20:00", tDay.GetBegin() + "|" + tDay.GetBreak(0) + "|" + tDay.GetEnd());
            Assert.Equal("08:30", tFile.GetWork(DATE));
            Assert.Equal("00:45", tFile.GetBreak(DATE));
        }

        [Fact]
        public void SpecialDaysAreCountedByTheMonthWindow()
        {
            m_tLanguage.EntryAddString("FrmChild.m_sMHoliday", "Urlaub");
            m_tLanguage.EntryAddString("FrmChild.m_sMIllness", "Arbeitsunfaehigkeit wegen Krankheit");
            FrmChild tChild = NewMonth();
            // The first two names match the texts set just above. The second is a shortened form
            // of the illness text, and the test expects the combo box to list it in exactly that
            // form.
            string[] saDays = { "Urlaub", "Arbeitsunfaehigke", "Flexitime", "Holiday" };
            for (int i = 0; i < saDays.Length; i++)
            {
                // Days 2024-03-10 to 2024-03-13, one special day each.
                OpenDay(tChild, "2024-03-1" + i, "CbbSpecialDay", saDays[i], "BtnAdd", "").SetDayValues("2024-03-1" + i);
            }
            tChild.PerformAction(FrmChild.ActionType.Refresh);
            // Each of the four counters is expected to show 1.
            foreach (string sLabel in new[] { "LblHolidaysValue", "LblIllnessValue", "LblFlexitimeValue", "LblHolidaysByLandValue" })
            {
                Label tLabel = (Label)typeof(FrmChild).GetField(sLabel, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tChild);
                Assert.Equal("1", tLabel.Text);
            }
        }

        [Fact]
        public void DayWithoutBeginCountsNoWork()
        {
            FrmChild tChild = NewMonth();
            // Begin minutes are set but begin hours are not. The day is expected to keep no begin
            // and to count 00:00 of work for the day and for the month, despite its break and end.
            OpenDay(tChild, DATE, "CbbBeginMinutes", "30", "CbbBreakBeginHours", "12", "CbbBreakEndHours", "13", "BtnAdd", "",
                "CbbEndHours", "17").SetDayValues(DATE);
            ClassTimerFile tFile = tChild.m_tTimerFile;
            tFile.Refresh(true, true, true);
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            tFile.GetDay(DATE, ref tDay);
            Assert.Equal("", tDay.GetBegin());
            Assert.Equal("00:00", tFile.GetWork(DATE));
            Assert.Equal("00:00", tFile.GetMonthWork());
        }

        [Fact]
        public void DayValuesAreCopiedUnchanged()
        {
            FrmChild tChild = NewMonth();
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            // A day with seconds in its begin, three breaks (the last has no end), a note, and
            // work, break and salary values.
            tDay.FromClipboardText("|07:00:10|12:00:00-12:30:00,1;15:00:00-15:10:00,0;16:00:00,1|18:00:00|Note|07:30|00:40|18,00");
            tChild.m_tTimerFile.SetDay(DATE, tDay, false);
            // Opened in FrmDay without edits and stored under the next date.
            OpenDay(tChild, DATE).SetDayValues("2024-03-05");
            ClassTimerDay tCopy = new ClassTimerDay("utf-8");
            tChild.m_tTimerFile.GetDay("2024-03-05", ref tCopy);
            tChild.m_tTimerFile.GetDay(DATE, ref tDay);
            // Both dates are ten characters long. Cutting that length off the front leaves only
            // the day's values to compare.
            Assert.Equal(tDay.ToClipboardText().Substring(DATE.Length), tCopy.ToClipboardText().Substring(DATE.Length));
        }
    }
}
