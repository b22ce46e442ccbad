/*
 * Runs the whole main window FrmTimer against a temporary config folder. The constructor writes a
 * Timer.ini, points XDG_CONFIG_HOME at the folder and saves an empty month file for the current
 * month. Dispose restores the variable and deletes the folder. Tests start the window with the
 * month on the command line, act through main menu items found by name or through non-public
 * handlers, and check the month window, its tab, the saved file or the ini. Several set
 * m_bTerminateAll or m_bSaveAll before Close. The last test runs a second ClassMutex against the
 * running window and pumps messages until it answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Timer.Tests
{
    // The program's app folder lies under XDG_CONFIG_HOME (ApplicationData under Mono), here a temp folder.
    public class FrmTimerTests : IDisposable
    {
        /// <summary>
        /// Expected online states: before today has begun, and once it has begun.
        /// </summary>
        private static ClassTimerFile.TFIL_ONLINESTATE BEGIN = ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BEGINPOSSIBLE;
        private static ClassTimerFile.TFIL_ONLINESTATE BEGUN = ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE;

        /// <summary>
        /// The variable's value before the test, put back in Dispose. It may be null.
        /// </summary>
        private string m_sConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private string m_sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private string m_sAppDir;
        private string m_sMonth;

        public FrmTimerTests()
        {
            // Ends in a separator, so file names are appended by plain concatenation.
            m_sAppDir = Path.Combine(m_sDir, "Examplesoft", "Timer") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_sAppDir);
            // Written before the window starts. Some tests append more keys to it before calling
            // Start.
            File.WriteAllText(m_sAppDir + "Timer.ini", "OnlineMode=0\r\nRefreshInterval=100\r\n");
            // A process-wide variable. xunit runs the tests of one class one after another, so
            // each test sees only its own folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_sDir);
            m_sMonth = Path.Combine(m_sDir, "month.atf");
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            // A month for the current date, so that today lies in the month the menu actions work
            // on.
            tFile.PopulateNew(DateTime.Now.Year, DateTime.Now.Month);
            tFile.SaveTimerFile(m_sMonth);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_sConfig);
            // Recursive, so the ini, the month file and anything the program wrote there all go.
            Directory.Delete(m_sDir, true);
        }

        // As Program.Main: the mutex, switched off unless OneInstance; the files after the program on the command line.
        private static FrmTimer Start(ClassMutex tMutex, params string[] saFiles)
        {
            FrmTimer tTimer = new FrmTimer(tMutex);
            // Tests look for the month window right after Show returns, so the arguments must be
            // in place before Show.
            tTimer.m_tOptions.m_saArgs = new[] { "Timer.exe" }.Concat(saFiles).ToArray();
            tTimer.Show();
            return tTimer;
        }

        private static ClassMutex NoMutex()
        {
            // The mutex is switched off, so this start takes no part in single-instance checks.
            ClassMutex tMutex = new ClassMutex(true, "utf-8");
            tMutex.EnableMutex(false);
            return tMutex;
        }

        private static FrmChild Child(FrmTimer tTimer, string sFile)
        {
            // Matches on the full path given to Start. Single throws if no window, or more than
            // one, holds that file.
            return tTimer.MdiChildren.OfType<FrmChild>().Single(tChild => tChild.m_sFileName == sFile);
        }

        private static void Click(FrmTimer tTimer, string sItem)
        {
            // Searches only the direct drop-down items of each top-level menu. Single throws
            // unless exactly one item has that name.
            ToolStripItem tItem = tTimer.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(tMenu => tMenu.DropDownItems.Find(sItem, false)).Single();
            // PerformClick on a disabled item raises no Click, so without this assert a disabled
            // item would pass silently.
            Assert.True(tItem.Enabled, sItem);
            tItem.PerformClick();
        }

        // Days of this month other than today, written into the month file as clipboard texts without date.
        private string[] SaveDays(params string[] saDays)
        {
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            tFile.LoadTimerFile(m_sMonth);
            // Starts on day 1, or on day 2 when today is the 1st, so no saved day is today.
            DateTime tDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day == 1 ? 2 : 1);
            List<string> slDates = new List<string>();
            foreach (string sDay in saDays) {
                ClassTimerDay tTimerDay = new ClassTimerDay("utf-8");
                tTimerDay.FromClipboardText(sDay);
                slDates.Add(tDay.ToString("yyyy-MM-dd"));
                tFile.SetDay(slDates[slDates.Count - 1], tTimerDay, false);
                // Steps one day, or two when the next day would be today. With today the 3rd,
                // three days land on the 1st, 2nd and 4th.
                tDay = tDay.AddDays(tDay.AddDays(1) == DateTime.Today ? 2 : 1);
            }
            tFile.SaveTimerFile(m_sMonth);
            return slDates.ToArray();
        }

        // Today begun at midnight, so that its work and its work over run with the clock.
        private static FrmChild BeginAtMidnight(FrmTimer tTimer, string sFile)
        {
            FrmChild tChild = Child(tTimer, sFile);
            // Begins today through the menu, then rewinds the begin to midnight in the file.
            Click(tTimer, "MenBeginToday");
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            tChild.m_tTimerFile.GetDay(tChild.m_sStartDate, ref tDay);
            tDay.SetBegin("00:00:00");
            tChild.m_tTimerFile.SetDay(tChild.m_sStartDate, tDay, false);
            // The refresh handler is called directly instead of waiting for the timer, so the
            // labels are recomputed at once.
            FrmChildTests.Call(tTimer, "TmrRefresh_Tick", tTimer, EventArgs.Empty);
            return tChild;
        }

        [Fact]
        public void StartOpensCommandLineMonthWithTab()
        {
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = Child(tTimer, m_sMonth);
            // The tab shows only the file name, without its folder.
            Assert.Equal("month.atf", tChild.m_tTabPage.Text);
            Assert.NotNull(tChild.m_tTabPage.Parent);
            tTimer.Close();
        }

        [Fact]
        public void MenuBeginAndUndoChangeMonthAndMarkTitle()
        {
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = Child(tTimer, m_sMonth);
            Click(tTimer, "MenBeginToday");
            Assert.Equal(BEGUN, tChild.GetOnlineState());
            Assert.Equal("month.atf*", tChild.m_tTabPage.Text);
            Click(tTimer, "MenUndo");
            Assert.Equal(BEGIN, tChild.GetOnlineState());
            // Undo restores the online state, but the title still carries the change mark.
            Assert.Equal("month.atf*", tChild.Text);
            tTimer.m_bTerminateAll = true;  // as No to all: the round closes without asking
            tTimer.Close();
        }

        [Fact]
        public void ContinueOfChildMarksTitle()
        {
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = Child(tTimer, m_sMonth);
            Click(tTimer, "MenBeginToday");
            Click(tTimer, "MenBreakToday");
            // Saving clears the mark; continuing after the break must set it again.
            tChild.SaveContent(m_sMonth);
            Assert.Equal("month.atf", tChild.m_tTabPage.Text);
            Assert.True(tChild.PerformOnlineBreakEnd());  // as the child's own Continue button
            Assert.Equal("month.atf*", tChild.m_tTabPage.Text);
            tTimer.m_bTerminateAll = true;
            tTimer.Close();
        }

        [Fact]
        public void CloseRoundSavesModifiedMonthOnYesToAll()
        {
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            Click(tTimer, "MenBeginToday");
            tTimer.m_bSaveAll = true;  // as Yes to all
            tTimer.Close();
            // Closing with save-all leaves no month window and resets the flag. The file must hold
            // the begun state, and the ini must list the month as the first recent file.
            Assert.Empty(tTimer.MdiChildren);
            Assert.False(tTimer.m_bSaveAll);
            ClassTimerFile tSaved = new ClassTimerFile("utf-8", false);
            tSaved.LoadTimerFile(m_sMonth);
            Assert.Equal(BEGUN, tSaved.GetOnlineState());
            Assert.Contains("RecentFiles0=" + m_sMonth, File.ReadAllText(m_sAppDir + "Timer.ini"));
        }

        [Fact]
        public void LabelsAndStatusLineFollowTheClockWithHintsOff()
        {
            File.AppendAllText(m_sAppDir + "Timer.ini", "OnlineWorkHint=0\r\nOnlineBreakHint=0\r\n");
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = BeginAtMidnight(tTimer, m_sMonth);
            // The month has no other days, so the month's work equals today's, and the status line
            // must contain the same value.
            Assert.Equal(tChild.m_sTodayWork, ((Label)FrmChildTests.Get(tChild, "LblDayWork")).Text);
            Assert.Equal(tChild.m_sTodayWork, ((Label)FrmChildTests.Get(tChild, "LblMonthWork")).Text);
            Assert.Contains(tChild.m_sTodayWork, ((ToolStripStatusLabel)FrmChildTests.Get(tTimer, "LblStatus")).Text);
            tTimer.m_bTerminateAll = true;
            tTimer.Close();
        }

        [Fact]
        public void WorkHintOffRaisesNoWorkAlert()
        {
            File.AppendAllText(m_sAppDir + "Timer.ini", "OnlineWorkHint=0\r\n");
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = BeginAtMidnight(tTimer, m_sMonth);
            // With the work hint off, the window's alert state stays None after the refresh, even
            // though work has run since midnight.
            Assert.Equal("None", FrmChildTests.Get(tChild, "m_tOnlineDialogState").ToString());
            tTimer.m_bTerminateAll = true;
            tTimer.Close();
        }

        [Fact]
        public void NewOnlineFileStandsOnToday()
        {
            // OnlineMode=1 comes after the OnlineMode=0 written earlier and is expected to win. No
            // file is given on the command line, so the window opens a new online file that must
            // stand on today's date.
            File.AppendAllText(m_sAppDir + "Timer.ini", "OnlineMode=1\r\nOnlineAutosavePath=" + m_sDir + "\r\n");
            FrmTimer tTimer = Start(NoMutex());
            FrmChild tChild = (FrmChild)tTimer.ActiveMdiChild;
            Assert.True(tChild.IsOnlineFile());
            Assert.Equal(new[] { DateTime.Now.ToString("yyyy-MM-dd") }, FrmChildTests.Call(tChild, "GetSelectedDatesFromListView"));
            tTimer.Close();
        }

        [Fact]
        public void EditBeginOfSeveralDaysKeepsTheirOtherValues()
        {
            // Two days with different breaks, notes and values. Only their begin is edited, to 07,
            // and every other value must stay.
            string[] saDates = SaveDays("|08:00:00|12:00:00-12:30:00,1|17:00:00|One|||", "|09:00:00|13:00:00-13:15:00,0|18:00:00|Two|06:00||");
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = Child(tTimer, m_sMonth);
            FrmChildTests.Call(tChild, "SetSelectedDatesInListView", (object)saDates);
            DialogTests.Answer<FrmDay>(tDay => {
                // With several days selected, the comment box's parent is expected disabled.
                Assert.False(tDay.Controls.Find("EdtComment", true)[0].Parent.Enabled);
                tDay.Controls.Find("CbbBeginHours", true)[0].Text = "07";
                DialogTests.ClickOK(tDay);
            }, () => Click(tTimer, "MenEditBegin"));
            Assert.Equal(saDates[0] + "|07:00:00|12:00:00-12:30:00,1|17:00:00|One|||", DataTests.DayText(tChild.m_tTimerFile, saDates[0]));
            Assert.Equal(saDates[1] + "|07:00:00|13:00:00-13:15:00,0|18:00:00|Two|06:00||", DataTests.DayText(tChild.m_tTimerFile, saDates[1]));
            tTimer.m_bTerminateAll = true;
            tTimer.Close();
        }

        [Fact]
        public void CutOfDayOfSeveralRowsKeepsItSelected()
        {
            string sDay = "|08:00:00|12:00:00-12:30:00,1|17:00:00||||";
            // The third day has three breaks and so spans more list rows than the first two.
            string[] saDates = SaveDays(sDay, sDay, "|08:00:00|10:00:00-10:15:00,1;12:00:00-12:30:00,1;15:00:00-15:15:00,1|17:00:00||||");
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = Child(tTimer, m_sMonth);
            ListView tList = (ListView)FrmChildTests.Get(tChild, "LisTime");
            // An empty array clears the selection before the single row is picked.
            FrmChildTests.Call(tChild, "SetSelectedDatesInListView", (object)new string[0]);
            // As a click: the first row of the day
            tList.Items[Enumerable.Range(0, tList.Items.Count).First(i => tChild.m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1) == saDates[2])].Selected = true;
            Click(tTimer, "MenCut");
            Assert.Equal(new[] { saDates[2] }, FrmChildTests.Call(tChild, "GetSelectedDatesFromListView"));
            tTimer.m_bTerminateAll = true;
            tTimer.Close();
        }

        [Fact]
        public void UndoAfterActivateBreaksTakesBackOnlyThat()
        {
            // The saved day has an inactive break (flag 0). Activate breaks sets it to 1, and undo
            // must restore 0 while today's begin stays.
            string[] saDates = SaveDays("|08:00:00|12:00:00-12:30:00,0|17:00:00||||");
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = Child(tTimer, m_sMonth);
            Click(tTimer, "MenBeginToday");
            Click(tTimer, "MenActivateBreaks");
            Assert.Contains("12:30:00,1", DataTests.DayText(tChild.m_tTimerFile, saDates[0]));
            Click(tTimer, "MenUndo");
            Assert.Contains("12:30:00,0", DataTests.DayText(tChild.m_tTimerFile, saDates[0]));
            Assert.Equal(BEGUN, tChild.GetOnlineState());
            tTimer.m_bTerminateAll = true;
            tTimer.Close();
        }

        [Fact]
        public async Task SecondLaunchHandsItsFileToRunningCopy()
        {
            // The first mutex is created and handed to the running window.
            ClassMutex tFirst = new ClassMutex(true, "utf-8");
            Assert.True(tFirst.CreateMutex("Timer.exe", m_sAppDir));
            FrmTimer tTimer = Start(tFirst);

            ClassMutex tSecond = new ClassMutex(true, "utf-8");
            // The second creation fails because the first is held. This launch then asks the
            // running window to show itself and load the month.
            Assert.False(tSecond.CreateMutex("Timer.exe", m_sAppDir));
            tSecond.SetWindowMustBeShown(true, false);
            tSecond.SetFilesToLoad(new List<string> { m_sMonth }, true);
            // WaitForResponse runs on a pool thread while this thread pumps messages with
            // DoEvents, so the running window can handle the request meanwhile.
            Task<bool> tAnswered = Task.Run(() => tSecond.WaitForResponse());
            while (!tAnswered.IsCompleted) {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(await tAnswered);
            // Child throws if the month wasn't opened, so this call is itself the check.
            Child(tTimer, m_sMonth);
            tTimer.Close();
            // A fresh mutex can be created after Close, which shows that the window gave up the
            // first one.
            Assert.True(new ClassMutex(true, "utf-8").CreateMutex("Timer.exe", m_sAppDir));
        }
    }
}
