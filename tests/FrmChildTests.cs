/*
 * Tests FrmChild's list view selection, its start date refresh and its supervisor lock, and the
 * same lock on FrmUnit. It also holds Call and Get, the reflection helpers that the other test
 * classes use to reach non-public methods and fields. Windows are built for March 2024 without a
 * parent window and driven through PerformAction or direct calls.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Timer.Tests
{
    public class FrmChildTests
    {
        private readonly Font m_tFont = new Font(FontFamily.GenericSansSerif, 9f);
        private ClassOptions m_tOptions = new ClassOptions();

        /// <summary>
        /// A null last argument creates the window without a main window. Its content is March
        /// 2024.
        /// </summary>
        private FrmChild NewMonth()
        {
            FrmChild tChild = new FrmChild(m_tFont, new ClassInit(true, "utf-8"), ref m_tOptions, null);
            tChild.CreateContent(2024, 3, false);
            return tChild;
        }

        /// <summary>
        /// Looks up a non-public instance method by name on the runtime type. For a public or
        /// missing method GetMethod returns null and the call throws NullReferenceException, and
        /// overloads of the same name throw AmbiguousMatchException.
        /// </summary>
        internal static object Call(object tObject, string sMethod, params object[] oaArgs)
        {
            return tObject.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tObject, oaArgs);
        }

        /// <summary>
        /// Same lookup as Call, for a non-public instance field, returning its current value.
        /// </summary>
        internal static object Get(object tObject, string sField)
        {
            return tObject.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tObject);
        }

        [Fact]
        public void DayOfSeveralRowsIsSelectedOnceWithAnyDateFormat()
        {
            // A dotted display format unlike the yyyy-MM-dd dates that the selection methods take,
            // so rows must be matched regardless of how dates are shown.
            m_tOptions.m_sDateFormat = "dd.MM.yyyy";
            FrmChild tChild = NewMonth();
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            // A day with two breaks, which the list shows in two rows. Both rows are expected
            // selected, and the date reported once.
            tDay.FromClipboardText("|08:00:00|12:00:00-12:30:00,1;15:00:00-15:15:00,1|17:00:00||||");
            tChild.m_tTimerFile.SetDay("2024-03-04", tDay, false);
            tChild.PerformAction(FrmChild.ActionType.FillListView);

            // The array is cast to object so it goes in as one argument instead of being spread
            // into params.
            Call(tChild, "SetSelectedDatesInListView", (object)new[] { "2024-03-04" });
            ListView tList = (ListView)Get(tChild, "LisTime");
            int iSelected = 0;
            foreach (ListViewItem tItem in tList.Items)
                iSelected += tItem.Selected ? 1 : 0;
            Assert.Equal(2, iSelected);
            Assert.Equal(new[] { "2024-03-04" }, (string[])Call(tChild, "GetSelectedDatesFromListView"));
        }

        [Fact]
        public void RefreshStartDateTakesToday()
        {
            FrmChild tChild = NewMonth();
            tChild.m_sStartDate = "2000-01-01";
            tChild.PerformAction(FrmChild.ActionType.RefreshStartDate);
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), tChild.m_sStartDate);
        }

        [Fact]
        public void SupervisorLockLocksAndUnlocks()
        {
            FrmChild tChild = NewMonth();
            // The window is made an online file before the lock is switched on.
            tChild.SetIsOnlineFile(true);
            m_tOptions.m_sSupervisorPassword = "secret";
            tChild.EnableSupervisorLock(true);
            // With the lock on, the password becomes CTIM_SUPERVISOR_SECRET_KEY and the supervisor
            // key takes the options' password. Unlocking empties both.
            Assert.Equal(ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY, tChild.m_tTimerFile.GetPassword());
            Assert.Equal("secret", tChild.m_tTimerFile.GetSupervisorKey());
            tChild.EnableSupervisorLock(false);
            Assert.Equal("", tChild.m_tTimerFile.GetPassword());
            Assert.Equal("", tChild.m_tTimerFile.GetSupervisorKey());
        }

        [Fact]
        public void OlderMonthWindowUnlocksToo()
        {
            // Built like NewMonth, but CreateContent gets true as its third argument.
            FrmUnit tUnit = new FrmUnit(m_tFont, new ClassInit(true, "utf-8"), ref m_tOptions, null);
            tUnit.CreateContent(2024, 3, true);
            m_tOptions.m_sSupervisorPassword = "secret";
            tUnit.EnableSupervisorLock(true);
            Assert.Equal("secret", tUnit.m_tTimerFile.GetSupervisorKey());
            tUnit.EnableSupervisorLock(false);
            Assert.Equal("", tUnit.m_tTimerFile.GetPassword());
            Assert.Equal("", tUnit.m_tTimerFile.GetSupervisorKey());
        }
    }
}
