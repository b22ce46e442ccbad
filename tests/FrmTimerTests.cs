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
        private static ClassTimerFile.TFIL_ONLINESTATE BEGIN = ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BEGINPOSSIBLE;
        private static ClassTimerFile.TFIL_ONLINESTATE BEGUN = ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE;

        private string m_sConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private string m_sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private string m_sAppDir;
        private string m_sMonth;

        public FrmTimerTests()
        {
            m_sAppDir = Path.Combine(m_sDir, "Examplesoft", "Timer") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_sAppDir);
            File.WriteAllText(m_sAppDir + "Timer.ini", "OnlineMode=0\r\nRefreshInterval=100\r\n");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_sDir);
            m_sMonth = Path.Combine(m_sDir, "month.atf");
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            tFile.PopulateNew(DateTime.Now.Year, DateTime.Now.Month);
            tFile.SaveTimerFile(m_sMonth);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_sConfig);
            Directory.Delete(m_sDir, true);
        }

        // As Program.Main: the mutex, switched off unless OneInstance; the files after the program on the command line.
        private static FrmTimer Start(ClassMutex tMutex, params string[] saFiles)
        {
            FrmTimer tTimer = new FrmTimer(tMutex);
            tTimer.m_tOptions.m_saArgs = new[] { "Timer.exe" }.Concat(saFiles).ToArray();
            tTimer.Show();
            return tTimer;
        }

        private static ClassMutex NoMutex()
        {
            ClassMutex tMutex = new ClassMutex(true, "utf-8");
            tMutex.EnableMutex(false);
            return tMutex;
        }

        private static FrmChild Child(FrmTimer tTimer, string sFile)
        {
            return tTimer.MdiChildren.OfType<FrmChild>().Single(tChild => tChild.m_sFileName == sFile);
        }

        private static void Click(FrmTimer tTimer, string sItem)
        {
            ToolStripItem tItem = tTimer.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(tMenu => tMenu.DropDownItems.Find(sItem, false)).Single();
            Assert.True(tItem.Enabled, sItem);
            tItem.PerformClick();
        }

        [Fact]
        public void StartOpensCommandLineMonthWithTab()
        {
            FrmTimer tTimer = Start(NoMutex(), m_sMonth);
            FrmChild tChild = Child(tTimer, m_sMonth);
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
            Assert.Empty(tTimer.MdiChildren);
            Assert.False(tTimer.m_bSaveAll);
            ClassTimerFile tSaved = new ClassTimerFile("utf-8", false);
            tSaved.LoadTimerFile(m_sMonth);
            Assert.Equal(BEGUN, tSaved.GetOnlineState());
            Assert.Contains("RecentFiles0=" + m_sMonth, File.ReadAllText(m_sAppDir + "Timer.ini"));
        }

        [Fact]
        public async Task SecondLaunchHandsItsFileToRunningCopy()
        {
            ClassMutex tFirst = new ClassMutex(true, "utf-8");
            Assert.True(tFirst.CreateMutex("Timer.exe", m_sAppDir));
            FrmTimer tTimer = Start(tFirst);

            ClassMutex tSecond = new ClassMutex(true, "utf-8");
            Assert.False(tSecond.CreateMutex("Timer.exe", m_sAppDir));
            tSecond.SetWindowMustBeShown(true, false);
            tSecond.SetFilesToLoad(new List<string> { m_sMonth }, true);
            Task<bool> tAnswered = Task.Run(() => tSecond.WaitForResponse());
            while (!tAnswered.IsCompleted) {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(await tAnswered);
            Child(tTimer, m_sMonth);
            tTimer.Close();
            Assert.True(new ClassMutex(true, "utf-8").CreateMutex("Timer.exe", m_sAppDir));
        }
    }
}
