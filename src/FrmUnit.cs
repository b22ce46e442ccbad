/*
 * Shows one month of a time-recording file inside the main window as a child form, and keeps the
 * on-screen list and summary labels in step with the ClassTimerFile it owns. The parent window
 * sends commands through PerformAction, and the popup menu forwards to the parent's menu handlers,
 * so both paths end in the same Perform methods. Each editing method fills the undo buffer before
 * it changes the file, marks the document modified, and then refreshes the view with FillListView,
 * PerformUpdateTitles and PerformRefresh. For online files a periodic PerformCheckToday compares
 * today's totals with the targets and can replace the list with an in-form message panel. The
 * acknowledgement flags keep that panel from reappearing until edits or actions reset them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace Timer
{
  public class FrmUnit : Form
  {
    /// <summary>
    /// Designer container; Dispose releases it together with the components registered in it, such
    /// as the popup menu.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Popup menu of the time list. EnableSupervisorLock switches it off while the supervisor lock
    /// is active.
    /// </summary>
    private ContextMenuStrip PopTime;
    private ToolStripMenuItem PopEditDay;
    private ToolStripMenuItem PopEditBegin;
    private ToolStripMenuItem PopEditBreaks;
    private ToolStripMenuItem PopEditEnd;
    private ToolStripSeparator PopLine01;
    private ToolStripMenuItem PopDeleteDay;
    private ToolStripSeparator PopLine02;
    private ToolStripMenuItem PopCut;
    private ToolStripMenuItem PopCopy;
    private ToolStripMenuItem PopPaste;
    /// <summary>
    /// Holds the list and both detail panels. ShowOnlineDialog hides it so that PnlDialog, which
    /// fills the same area, becomes visible.
    /// </summary>
    private Panel PnlTime;
    private Panel PnlDialog;
    /// <summary>
    /// One item per day row of the timer file. Item i shows file row i + 1, because file row 0 is
    /// the header row.
    /// </summary>
    private ListView LisTime;
    private ColumnHeader ColDate;
    private ColumnHeader ColDay;
    private ColumnHeader ColBegin;
    private ColumnHeader ColBreak;
    private ColumnHeader ColEnd;
    private ColumnHeader ColBreakTime;
    private ColumnHeader ColTotalWork;
    private ColumnHeader ColTotalBreak;
    private ColumnHeader ColComment;
    private ColumnHeader ColSalary;
    private Panel PnlDetailsDayCounters;
    private Label LblHolidaysByLandValue;
    private Label LblHolidaysByLand;
    private Label LblIllnessValue;
    private Label LblIllness;
    private Label LblFlexitimeValue;
    private Label LblFlexitime;
    private Label LblHolidaysValue;
    private Label LblHolidays;
    private Label LblDaysValue;
    private Label LblDays;

    /// <summary> Created Panel.PnlDetailsTop. </summary>
    private Panel PnlDetailsTop;
    /// <summary> Created Label.LblMonthSalaryValue. </summary>
    private Label LblMonthSalaryValue;
    /// <summary> Created Label.LblMonthBreakShouldBe. </summary>
    private Label LblMonthBreakShouldBe;
    /// <summary> Created Label.LblMonthWorkShouldBe. </summary>
    private Label LblMonthWorkShouldBe;
    /// <summary> Created Label.LblMonthBreakOver. </summary>
    private Label LblMonthBreakOver;
    /// <summary> Created Label.LblMonthWorkOver. </summary>
    private Label LblMonthWorkOver;
    /// <summary> Created Label.LblMonthBreak. </summary>
    private Label LblMonthBreak;
    /// <summary> Created Label.LblMonthWork. </summary>
    private Label LblMonthWork;
    /// <summary> Created Label.LblMonthSalary. </summary>
    private Label LblMonthSalary;
    /// <summary> Created Label.LblMonthShouldBe. </summary>
    private Label LblMonthShouldBe;
    /// <summary> Created Label.LblMonthOver. </summary>
    private Label LblMonthOver;
    /// <summary> Created Label.LblMonthCurent. </summary>
    private Label LblMonthCurent;
    /// <summary> Created Label.LblDaySalaryBase. </summary>
    private Label LblDaySalaryBase;
    /// <summary> Created Label.LblDaySalaryValue. </summary>
    private Label LblDaySalaryValue;
    /// <summary> Created Label.LblDayBreakShouldBe. </summary>
    private Label LblDayBreakShouldBe;
    /// <summary> Created Label.LblDayWorkShouldBe. </summary>
    private Label LblDayWorkShouldBe;
    /// <summary> Created Label.LblDayBreakOver. </summary>
    private Label LblDayBreakOver;
    /// <summary> Created Label.LblDayWorkOver. </summary>
    private Label LblDayWorkOver;
    /// <summary> Created Label.LblDayBreak. </summary>
    private Label LblDayBreak;
    /// <summary> Created Label.LblDayWork. </summary>
    private Label LblDayWork;
    /// <summary> Created Label.LblDaySalary. </summary>
    private Label LblDaySalary;
    /// <summary> Created Label.LblDayShouldBe. </summary>
    private Label LblDayShouldBe;
    /// <summary> Created Label.LblDayOver. </summary>
    private Label LblDayOver;
    /// <summary> Created Label.LblDayCurrent. </summary>
    private Label LblDayCurrent;
    /// <summary> Created Label.LblBreak. </summary>
    private Label LblBreak;
    /// <summary> Created Label.LblWork. </summary>
    private Label LblWork;
    /// <summary> Created Label.LblMonth. </summary>
    private Label LblMonth;
    /// <summary> Created Label.LblDay. </summary>
    private Label LblDay;

    /// <summary>
    /// Message box of the in-form online dialog. It is visible only while PnlTime is hidden,
    /// because both parent panels fill the form and PnlTime, added first, lies on top.
    /// </summary>
    private Panel PnlMessage;
    private Button BtnOK;
    private PictureBox PctIcon;
    private Label LblMessage;

    /// <summary>
    /// The month data shown by this form. Dialogs such as FrmMonth and FrmDay receive it by
    /// reference and write their results directly into it.
    /// </summary>
    public ClassTimerFile m_tTimerFile;
    private ClassInit m_tLanguage;
    private ClassOptions m_tOptions;
    /// <summary>
    /// Main window. It receives forwarded menu clicks, the close-time save decisions and tab
    /// updates.
    /// </summary>
    private FrmTimer m_tFormParent;
    /// <summary>
    /// Localized message texts. SetLanguage fills them, so they hold null until the constructor's
    /// final call to it.
    /// </summary>
    private string m_sMUnnamed;
    private string m_sMOpenFailed;
    private string m_sMSaveFailed;
    private string m_sMDeleteDay;
    private string m_sMSaveChanges;
    private string m_sMHoliday;
    private string m_sMIllness;
    private string m_sMFlexitime;
    private string m_sMHolidayByLand;
    private string m_sMToday;
    private string m_sMPauseMessage;
    private string m_sMWorkOverMessage;
    private string m_sMBreakOverMessage;
    private string m_sMOK;
    private string m_sMContinue;
    /// <summary>
    /// Tab that represents this form in the parent. It may stay null, and PerformUpdateTitles
    /// checks for that before renaming the tab.
    /// </summary>
    public TabPage m_tTabPage;
    /// <summary>
    /// Path of the loaded or saved file. An empty string means the month has never been saved, and
    /// titles then show the unnamed text.
    /// </summary>
    public string m_sFileName;
    public string m_sCharset;
    public string m_sFileDate;
    /// <summary>
    /// Display title without the modified asterisk, used in the save-changes prompt.
    /// </summary>
    public string m_sTitle;
    /// <summary>
    /// Internal date string captured once in the constructor. DisplayDayData uses live today values
    /// only for the row with this date.
    /// </summary>
    public string m_sStartDate;
    /// <summary>
    /// Today's totals as last read by PerformCheckToday. They are public so other forms can read
    /// them.
    /// </summary>
    public string m_sTodayWork, m_sTodayWorkOver;
    public string m_sTodayBreak, m_sTodayBreakOver;
    public bool m_bIsModified;
    public bool m_bShowSalary;
    /// <summary>
    /// Together with m_bTerminateResponse, decides in FrmUnit_FormClosing whether closing is
    /// refused. Both start false in the constructor.
    /// </summary>
    private bool m_bTerminate;
    private bool m_bTerminateResponse;
    /// <summary>
    /// Set once the user has dismissed the matching alert, so PerformCheckToday does not show it
    /// again until ResetAcknowledges clears it.
    /// </summary>
    private bool m_bWorkOverAcknowledged;
    private bool m_bBreakOverAcknowledged;
    /// <summary>
    /// True after PerformCheckToday has brought the program window forward once, so repeated checks
    /// do not keep raising it.
    /// </summary>
    private bool m_bWindowShown;
    /// <summary>
    /// Guard against a nested LoadContent call while the password dialog of a running load is open.
    /// </summary>
    private bool m_bInLoadingState;
    /// <summary>
    /// Which message the online dialog shows at the moment. It is None while the list is visible.
    /// </summary>
    private OnlineDialogState m_tOnlineDialogState;

    /// <summary>
    /// InitializeComponent must run first because every later step touches its controls. m_tOptions
    /// must be set before PerformShowSalary, whose column sizing returns early without options.
    /// SetLanguage runs last because it fills the message strings and weekday names that the
    /// display code relies on.
    /// </summary>
    public FrmUnit(Font tFont, ClassInit tLanguage, ref ClassOptions tOptions, FrmTimer tParent)
    { // Constructor
      InitializeComponent();
      this.Font = tFont;

      m_tLanguage = tLanguage;
      m_tOptions = tOptions;

      // The timer file is created with the charset chosen in the options. SaveContent sets the
      // charset again before every save, so a later change of the option is still honoured.
      m_tTimerFile = new ClassTimerFile(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset), false);

      m_tFormParent = tParent;
      m_tTabPage = null;
      m_bShowSalary = m_tOptions.m_bUseSalary;

      PerformShowSalary(m_bShowSalary);
      PerformUpdateColors();
      m_bTerminate = false;
      m_bTerminateResponse = false;
      m_bInLoadingState = false;
      m_sStartDate = DateTime.Now.ToString(ClassTimerFile.CTIM_DATEFORMAT_INTERNAL);
      PopTime.Font = this.Font;
      ResetAcknowledges();
      m_tOnlineDialogState = OnlineDialogState.None;
      // The day header is sized from the height of a normal label plus a DPI-scaled margin, so it
      // grows with larger fonts. The month header copies the same height to keep both headers
      // level.
      LblDay.Height = LblDayCurrent.Height + m_tOptions.CalcDPIValue(9);
      LblMonth.Height = LblDay.Height;

      SetLanguage();
    }

    /// <summary>
    /// Columns follow the form width only when autosizing is enabled in the options, because the
    /// call does not force a resize.
    /// </summary>
    private void FrmUnit_Resize(object sender, EventArgs e)
    { // Control position on resize
      SizeListViewColumns(false);
    }

    /// <summary>
    /// Decides whether this child may close and saves where needed. Online files close without a
    /// prompt: they first end the running job if the option asks for it and the state allows it,
    /// and they save only when the file already exists on disk. Modified offline files ask the user
    /// unless an earlier form already chose yes-to-all or no-to-all.
    /// </summary>
    private void FrmUnit_FormClosing(object sender, FormClosingEventArgs e)
    { // Terminating Timer
      FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);

      // Closing is allowed by default; each branch that cancels closing clears the parent flag
      // again.
      m_tFormParent.m_bTerminateAllowed = true;
      if (m_bTerminate && !m_bTerminateResponse)
      {
        m_bTerminate = true;
        m_tFormParent.m_bTerminateAllowed = false;
        e.Cancel = true;
      }
      else
      {
        if (m_tTimerFile.IsOnlineFile())
        {
          // The job is ended automatically only while the online state still allows break and end.
          // Otherwise the file is saved as it stands.
          if (m_tOptions.m_bOnlineAutoEnd && (GetOnlineState() == ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE)) { PerformOnlineEnd(); }
          if (m_sFileName != "" && File.Exists(m_sFileName)) { SaveContent(m_sFileName); }
          m_tFormParent.RemoveMDIChildTab(this);
          e.Cancel = false;
          return;
        }
        else
        {
          // m_bTerminateAll is set by a no-to-all answer from an earlier form, so the remaining
          // forms close without saving or asking.
          if (m_bIsModified && !m_tFormParent.m_bTerminateAll)
          {
            if (!m_tFormParent.m_bSaveAll)
            {
              FrmMessageBox.MessageBoxResult tResult;
              string sMessage = m_sMSaveChanges + m_sTitle;
              // A close of the whole main window offers the to-all choices, because several
              // children may be asked in a row. Closing this form alone offers only yes, no and
              // cancel.
              if (e.CloseReason == CloseReason.MdiFormClosing)
              { tResult = tMessageBox.DoMessageBox(sMessage, FrmMessageBox.MessageBoxType.MBT_INFORMATION, FrmMessageBox.MessageBoxButtons.MBB_YES_YESTOALL_NO_NOTOALL_CANCEL); }
              else
              { tResult = tMessageBox.DoMessageBox(sMessage, FrmMessageBox.MessageBoxType.MBT_INFORMATION, FrmMessageBox.MessageBoxButtons.MBB_YES_NO_CANCEL); }

              switch (tResult)
              {
                // Cancel keeps the form open and also resets save-all, so a later close asks
                // again.
                case FrmMessageBox.MessageBoxResult.MBR_CANCEL:
                  e.Cancel = true;
                  m_tFormParent.m_bTerminateAllowed = false;
                  m_tFormParent.m_bSaveAll = false;
                  return;
                case FrmMessageBox.MessageBoxResult.MBR_YES:
                  m_tFormParent.MenSave_Click(sender, e);
                  break;
                case FrmMessageBox.MessageBoxResult.MBR_NOTOALL:
                  m_tFormParent.m_bTerminateAll = true;
                  break;
                // After yes-to-all, the following forms take the save branch further down and save
                // without a prompt.
                case FrmMessageBox.MessageBoxResult.MBR_YESTOALL:
                  m_tFormParent.MenSave_Click(sender, e);
                  m_tFormParent.m_bSaveAll = true;
                  break;
              }
            }
            else
            { m_tFormParent.MenSave_Click(sender, e); }
          }
        }
        m_tFormParent.RemoveMDIChildTab(this);
        e.Cancel = false;
      }
      m_tFormParent.RemoveMDIChildTab(this);
      e.Cancel = false;
    }

    private void FrmUnit_DragEnter(object sender, DragEventArgs e)
    { // DragEnter
      // Any dragged data is accepted as a copy; the parent decides in its drop handler what to do
      // with it.
      e.Effect = DragDropEffects.Copy;
    }

    private void FrmUnit_DragDrop(object sender, DragEventArgs e)
    { // DragDrop
      // Drops are handled by the parent in the same way as drops on the main window.
      m_tFormParent.FrmTimer_DragDrop(sender, e);
    }

    /// <summary>
    /// Double click and the "Edit day(s)" popup entry both run the parent's edit-day command, which
    /// reaches PerformEditDay through the same path as the main menu.
    /// </summary>
    private void LisTime_DoubleClick(object sender, EventArgs e)
    { m_tFormParent.MenEditDay_Click(sender, e); }

    /// <summary>
    /// The popup entries only forward to the parent's menu handlers, so selection checks and
    /// enabling stay in one place.
    /// </summary>
    private void PopEditBegin_Click(object sender, EventArgs e)
    { m_tFormParent.MenEditBegin_Click(sender, e); }

    private void PopEditBreaks_Click(object sender, EventArgs e)
    { m_tFormParent.MenEditBreaks_Click(sender, e); }

    private void PopEditEnd_Click(object sender, EventArgs e)
    { m_tFormParent.MenEditEnd_Click(sender, e); }

    private void PopDeleteDay_Click(object sender, EventArgs e)
    { m_tFormParent.MenDeleteDay_Click(sender, e); }

    private void PopCut_Click(object sender, EventArgs e)
    { m_tFormParent.MenCut_Click(sender, e); }

    private void PopCopy_Click(object sender, EventArgs e)
    { m_tFormParent.MenCopy_Click(sender, e); }

    private void PopPaste_Click(object sender, EventArgs e)
    { m_tFormParent.MenPaste_Click(sender, e); }

    /// <summary>
    /// Only the first selected date is shown in the detail labels. With no selection the labels
    /// keep their old values.
    /// </summary>
    private void LisTime_SelectedIndexChanged(object sender, EventArgs e)
    { // Show data of first selected day
      string[] saSelectedDates = GetSelectedDatesFromListView();

      if (saSelectedDates.Length > 0) { DisplayDayData(saSelectedDates[0]); }
    }

    /// <summary>
    /// The button's meaning depends on the dialog state. During a break it ends the break, which
    /// also closes the dialog. For the two overtime alerts it marks the alert as acknowledged so
    /// PerformCheckToday does not show it again.
    /// </summary>
    private void BtnOK_Click(object sender, EventArgs e)
    { // OK Online dialog
      if (m_tOnlineDialogState == OnlineDialogState.BreakStarted) { PerformOnlineBreakEnd(); }
      if (m_tOnlineDialogState == OnlineDialogState.WorkOver) { m_bWorkOverAcknowledged = true; }
      if (m_tOnlineDialogState == OnlineDialogState.BreakOver) { m_bBreakOverAcknowledged = true; }

      // Cleared so that a later alert may bring the program window forward again.
      m_bWindowShown = false;
      CloseOnlineDialog();
    }

    /// <summary>
    /// Builds a new month without showing a dialog. PopulateNew must run before StoreValues so that
    /// the defaults from FrmMonth are written into the fresh rows. The new month counts as
    /// unmodified, and the online flag is set last.
    /// </summary>
    public void CreateContent(int iYear, int iMonth, bool bIsOnlineFile)
    { // Create new document
      FrmMonth tFormMonth;

      tFormMonth = new FrmMonth(this.Font, m_tLanguage, m_tOptions, ref m_tTimerFile);
      m_tTimerFile.PopulateNew(iYear, iMonth);
      tFormMonth.InitNewMonth(iMonth, iYear);
      tFormMonth.StoreValues();
      FillListView();
      m_bIsModified = false;
      m_tTimerFile.SetIsOnlineFile(bIsOnlineFile);
    }

    /// <summary>
    /// Loads the file and asks for a password as long as the file reports a wrong password. Returns
    /// true only when loading finished, and then fills the list, selects today and refreshes all
    /// labels. A cancelled password dialog ends silently with an empty file name. Any other failed
    /// state shows the open-failed message.
    /// </summary>
    public bool LoadContent(string sFileName)
    { // Load and display a time file.
      FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);
      FrmPassword tFormPassword = new FrmPassword(this.Font, m_tLanguage, m_tOptions);
      ClassTimerFile.TFIL_LOADSTATE eLoadState;
      string sError;
      bool bReturn = false;

      // A second call while a load is still running returns false without touching the file.
      if (m_bInLoadingState) { return false; }
      m_bInLoadingState = true;

      tFormPassword.SetAsChangeDialog(false);
      eLoadState = m_tTimerFile.LoadTimerFile(sFileName);
      // The password is cleared after the first attempt whatever its result. Only a password
      // entered in the loop below stays set.
      m_tTimerFile.SetPassword("");

      while (eLoadState == ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS)
      { // Wrong password, requesting password, and repeating load process if password is given, otherwise canceling it.
        // The name is kept during the prompt so the password dialog sequence can refer to this
        // file.
        m_sFileName = sFileName;
        if (tFormPassword.ShowDialog(this) == DialogResult.OK)
        {
          m_tTimerFile.SetPassword(tFormPassword.GetPassword());
          eLoadState = m_tTimerFile.LoadTimerFile(sFileName);
        }
        else
        {
          // Leaving with the wrong-password state makes the switch below skip the error message,
          // so cancelling is not reported as a failure.
          eLoadState = ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS;
          m_tTimerFile.SetPassword("");
          m_sFileName = "";
          break;
        }
      }

      if (eLoadState == ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE)
      {
        m_bIsModified = false;
        m_sFileName = sFileName;

        FillListView();
        PerformUpdateTitles();
        PerformGotoToday();
        PerformRefresh();
        bReturn = true;
      }

      switch (eLoadState)
      {
        case ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE: // Nothing to do
          break;
        case ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS: // Nothing to do
          break;
        default:
          sError = string.Format(m_sMOpenFailed, sFileName);
          tMessageBox.DoMessageBox(sError, FrmMessageBox.MessageBoxType.MBT_ERROR);
          m_tTimerFile.SetPassword("");
          break;
      }

      m_bInLoadingState = false;
      return bReturn;
    }

    /// <summary>
    /// Saves under the given name. On success it clears the modified flag and updates the title,
    /// which drops the asterisk. On failure it shows the save-failed message and leaves the file
    /// name and flag unchanged.
    /// </summary>
    public bool SaveContent(string sFileName)
    { // Saving a timer file.
      FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);
      string sError;

      m_tTimerFile.SetCharset(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));
      if (m_tTimerFile.SaveTimerFile(sFileName))
      {
        m_bIsModified = false;
        m_sFileName = sFileName;
        PerformUpdateTitles();
      }
      else
      {
        sError = string.Format(m_sMSaveFailed, sFileName);
        tMessageBox.DoMessageBox(sError, FrmMessageBox.MessageBoxType.MBT_ERROR);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Writes the computed table as CSV. It passes no extra header or footer lines and includes the
    /// salary column only while salary is shown. Neither the modified flag nor the file name
    /// changes.
    /// </summary>
    public bool ExportContentToCSV(string sFileName)
    { // Storing calculated data to a Comma Separated Values file.
      FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);
      string sError;

      m_tTimerFile.SetCharset(m_tOptions.CheckCharset(m_tOptions.m_sCharset));
      if (!m_tTimerFile.SaveTimerFileCSV(sFileName, new string[0], new string[0], m_bShowSalary))
      {
        sError = string.Format(m_sMSaveFailed, sFileName);
        tMessageBox.DoMessageBox(sError, FrmMessageBox.MessageBoxType.MBT_ERROR);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Copies the file beside itself, with a timestamp inserted before the extension. Example:
    /// "Work.atf" becomes "Work" + stamp + ".atf". An existing copy with the same name is
    /// overwritten, and any I/O error returns false.
    /// </summary>
    public bool BackupContent()
    { // Make a backup copy of current month file.
      // Unsaved months and files deleted from disk give false without trying a copy.
      if (m_sFileName == "" || File.Exists(m_sFileName) == false) { return false; }

      try
      {
        string sDestination, sFilename, sPath, sExtension;

        sFilename = Path.GetFileNameWithoutExtension(m_sFileName);
        sPath = Path.GetDirectoryName(m_sFileName);
        sPath = m_tOptions.AddPathSeparator(sPath);
        sExtension = Path.GetExtension(m_sFileName);
        // The timestamp format comes from ClassOptions, so copies made at different moments get
        // different names and do not overwrite each other.
        sDestination = sPath + sFilename + DateTime.Now.ToString(ClassOptions.TIMER_DATETIME_BACKUP) + sExtension;
        File.Copy(m_sFileName, sDestination, true);
      }
      catch (Exception)
      { return false; }
      return true;
    }

    /// <summary>
    /// These three methods only pass through to the timer file, so the parent can query and set the
    /// online mode without reaching into m_tTimerFile.
    /// </summary>
    public ClassTimerFile.TFIL_ONLINESTATE GetOnlineState()
    { return m_tTimerFile.GetOnlineState(); }

    public bool IsOnlineFile()
    { return m_tTimerFile.IsOnlineFile(); }

    public void SetIsOnlineFile(bool bIsOnlineFile)
    { m_tTimerFile.SetIsOnlineFile(bIsOnlineFile); }

    /// <summary>
    /// Locking disables the list's context menu and its keys. For online files it also sets the
    /// supervisor password and key, and unlocking clears both.
    /// </summary>
    public void EnableSupervisorLock(bool bEnableLock)
    { // Enables or Disables Supervisor lockout
      // Enabled equals bEnableLock exactly when the menu is not yet in the requested state, for
      // example when locking while it is still enabled. Repeating a call with the same value
      // therefore does nothing.
      if (PopTime.Enabled == bEnableLock)
      {
        PopTime.Enabled = !bEnableLock;
        if (IsOnlineFile())
        {
          if (bEnableLock)
          {
            m_tTimerFile.SetPassword(ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY);
            m_tTimerFile.SetSupervisorKey(m_tOptions.m_sSupervisorPassword);
          }
          else
          {
            m_tTimerFile.SetPassword("");
            m_tTimerFile.SetSupervisorKey("");
          }
        }
      }
    }

    /// <summary>
    /// Commands the parent can send through PerformAction. Values count up from 0 in declaration
    /// order, so inserting a member changes the numbers of all later ones.
    /// </summary>
    public enum ActionType : int
    {
      NewMonth = 0,         //PerformNewMonth()                     Creates a new month.
      EditMonth,            //PerformEditMonth()                    Edit month values form.
      BeginToday,           //PerformOnlineBegin()                  Begin any job, end current.
      BreakToday,           //PerformOnlineBreakStart()             Pause/Break current job.
      ContinueToday,        //PerformOnlineBreakEnd()               Stop pause/break, continue current job.
      EndToday,             //PerformOnlineEnd()                    End current job.
      EditDay,              //PerformEditDay(FrmUnit.ActionType)    Edit day values form.
      EditBegin,            //PerformEditDay(FrmUnit.ActionType)    Edit day form with focus on begin.
      EditBreak,            //PerformEditDay(FrmUnit.ActionType)    Edit day form with focus on break.
      EditEnd,              //PerformEditDay(FrmUnit.ActionType)    Edit day form with focus on end.
      ActivateBreaks,       //Activate all breaks in a day (targeted for salary).
      RemoveIndividualSettings, //Remove individual settings for targeted calculations.
      Cut,                  //PerformCut()                          Copy and Delete selected.
      Copy,                 //PerformCopy()                         Copy selected.
      Paste,                //PerformPaste()                        Paste to selected lines.
      Undo,                 //PerformUndo()                         Restore last undo buffer.
      GotoToday,            //PerformGotoToday()                    Select dialog item for todays date.
      ShowStatistics,       //PerformShowStatistics()               Set active month statistic form.
      CheckToday,           //PerformCheckToday()                   Check todays working hours for upper or lower limit.
      DeleteDay,            //PerformDeleteDay()                    Delete selected day.
      ShowSalary,           //PerformShowSalary()                   Show salary activation flipflop.
      SaveChanges,          //PerformSaveChanges()                  Save changes dialog.
      Print,                //PerformPrint()                        Prepare and open print preview form.
      SetPassword,          //PerformSetPassword                    Set or change the password to lock month assessment.
      RemovePassword,       //PerformRemovePassword                 Removes the password to lock month assessment.
      ResizeListView,       //SizeListViewColumns(false)            Sets listview column width if enabled.
      FillListView,         //FillListView()                        Refreshes listview.
      UpdateTitles,         //PerformUpdateTitles()                 Updates title, mdichildtab and filename.
      UpdateColors,         //PerformUpdateColors                   Sets colors for listview.
      Refresh,              //PerformRefresh()                      Refreshes complete form.
      SetLanguage,          //SetLanguage()                         Sets new language.
    }

    /// <summary>
    /// Content of the online dialog. ShowOnlineDialog and BtnOK_Click both branch on it, and None
    /// means the list is shown.
    /// </summary>
    public enum OnlineDialogState : int
    {
      None = 0,             // No online dialog shown.
      BreakStarted,         // Break is running.
      WorkOver,             // Working time finished.
      BreakOver,            // Break time finished.
    }

    /// <summary>
    /// Central dispatcher for the parent. Commands backed by a bool method return that method's
    /// result; all others return true. ShowSalary flips the current setting instead of taking a
    /// value.
    /// </summary>
    public bool PerformAction(ActionType tAction)
    { // External action control
      switch (tAction)
      {
        case ActionType.NewMonth: return PerformNewMonth();
        case ActionType.EditMonth: return PerformEditMonth();
        case ActionType.BeginToday: return PerformOnlineBegin();
        case ActionType.BreakToday: return PerformOnlineBreakStart();
        case ActionType.ContinueToday: return PerformOnlineBreakEnd();
        case ActionType.EndToday: return PerformOnlineEnd();
        case ActionType.EditDay: return PerformEditDay(ActionType.EditDay);
        case ActionType.EditBegin: return PerformEditDay(ActionType.EditBegin);
        case ActionType.EditBreak: return PerformEditDay(ActionType.EditBreak);
        case ActionType.EditEnd: return PerformEditDay(ActionType.EditEnd);
        case ActionType.ActivateBreaks: m_tTimerFile.ActivateAllBreaks(true); break;
        case ActionType.RemoveIndividualSettings: m_tTimerFile.RemoveAllIndividualSettings(); break;
        case ActionType.Cut: return PerformCut();
        case ActionType.Copy: return PerformCopy();
        case ActionType.Paste: return PerformPaste();
        case ActionType.Undo: return PerformUndo();
        case ActionType.GotoToday: return PerformGotoToday();
        case ActionType.ShowStatistics: PerformShowStatistics(); break;
        case ActionType.CheckToday: return PerformCheckToday();
        case ActionType.DeleteDay: PerformDeleteDay(); break;
        case ActionType.ShowSalary: PerformShowSalary(!m_bShowSalary); break;
        case ActionType.SaveChanges: return PerformSaveChanges();
        case ActionType.Print: PerformPrint(); break;
        case ActionType.SetPassword: PerformSetPassword(); break;
        case ActionType.RemovePassword: PerformRemovePassword(); break;
        case ActionType.FillListView: FillListView(); break;
        case ActionType.ResizeListView: SizeListViewColumns(false); break;
        case ActionType.UpdateTitles: PerformUpdateTitles(); break;
        case ActionType.UpdateColors: PerformUpdateColors(); break;
        case ActionType.Refresh: PerformRefresh(); break;
        case ActionType.SetLanguage: SetLanguage(); break;
      }
      return true;
    }

    /// <summary>
    /// Opens the month dialog set to the current month and year. Only on OK are the chosen month
    /// and year read back, the file repopulated and the dialog values stored. The file name and
    /// title are then cleared, so the new month shows as unnamed and unmodified. Cancel returns
    /// false.
    /// </summary>
    private bool PerformNewMonth()
    { // Creates a new month / create validates
      FrmMonth tFormMonth;
      int iMonth = DateTime.Now.Month;
      int iYear = DateTime.Now.Year;

      tFormMonth = new FrmMonth(this.Font, m_tLanguage, m_tOptions, ref m_tTimerFile);
      tFormMonth.InitNewMonth(iMonth, iYear);
      // Salary fields are hidden in the dialog whenever salary is hidden in this form, so both
      // views stay consistent.
      if (!m_bShowSalary) { tFormMonth.HideSalaryFields(); }

      if (tFormMonth.ShowDialog() == DialogResult.OK)
      {
        tFormMonth.GetDate(ref iMonth, ref iYear);
        m_tTimerFile.PopulateNew(iYear, iMonth);
        tFormMonth.StoreValues();
        FillListView();
        m_bIsModified = false;
        m_sFileName = "";
        m_sTitle = "";
        PerformUpdateTitles();
        return true;
      }

      return false;
    }

    /// <summary>
    /// The undo buffer is filled only after OK and before StoreValues, so undo returns to the
    /// values from before the dialog. A cancelled dialog leaves the buffer as it was.
    /// </summary>
    private bool PerformEditMonth()
    { // Edits current month / create or modifies values.
      FrmMonth tFormMonth;

      tFormMonth = new FrmMonth(this.Font, m_tLanguage, m_tOptions, ref m_tTimerFile);
      tFormMonth.InitExistingMonth();
      if (!m_bShowSalary) { tFormMonth.HideSalaryFields(); }

      if (tFormMonth.ShowDialog() == DialogResult.OK)
      {
        m_tTimerFile.FillUndoBuffer();
        tFormMonth.StoreValues();

        m_bIsModified = true;
        FillListView();
        PerformRefresh();
        return true;
      }
      return false;
    }

    /// <summary>
    /// The dialog is loaded from the first selected date, and on OK the same values are written to
    /// every selected date. With three days selected, for example, the first day's values are shown
    /// and all three are overwritten. The Edit* actions open the same dialog limited to one field.
    /// </summary>
    private bool PerformEditDay(ActionType tAction)
    { // Day creation and editing.
      FrmDay tFormDay;
      string[] saSelectedDates;

      tFormDay = new FrmDay(this.Font, m_tLanguage, m_tOptions, ref m_tTimerFile);

      saSelectedDates = GetSelectedDatesFromListView();
      // Without a selection there is nothing to edit, and no dialog opens.
      if (saSelectedDates.Length == 0) { return false; }
      tFormDay.GetDayValues(saSelectedDates[0]);

      if (tAction == ActionType.EditBegin) { tFormDay.EditBeginOnly(); }
      if (tAction == ActionType.EditBreak) { tFormDay.EditBreakOnly(); }
      if (tAction == ActionType.EditEnd) { tFormDay.EditEndOnly(); }

      if (tFormDay.ShowDialog(this) == DialogResult.OK)
      { // Parsing transferring values
        m_tTimerFile.FillUndoBuffer();
        for (int i = 0; i < saSelectedDates.Length; i++)
        { tFormDay.SetDayValues(saSelectedDates[i]); }

        m_bIsModified = true;
        FillListView();
        PerformUpdateTitles();
        // Edited times may change overtime, so the alerts are re-armed before PerformRefresh
        // recomputes the labels.
        ResetAcknowledges();
        PerformRefresh();
        // The edited dates are selected again after the list has been refilled.
        SetSelectedDatesInListView(saSelectedDates);
      }
      return true;
    }

    /// <summary>
    /// The undo buffer is filled before the attempt even when the begin fails. On success any open
    /// online dialog is closed and the alerts are re-armed for the new job.
    /// </summary>
    public bool PerformOnlineBegin()
    { // Perform online action: Begin
      bool bSuccess;

      m_tTimerFile.FillUndoBuffer();
      bSuccess = m_tTimerFile.SetOnlineBegin();
      if (bSuccess)
      {
        if (m_tOnlineDialogState != OnlineDialogState.None) { CloseOnlineDialog(); }
        ResetAcknowledges();
        m_bIsModified = true;
      }

      return bSuccess;
    }

    /// <summary>
    /// Starts a break through the timer file. On failure both acknowledgement flags end up true; on
    /// success ResetAcknowledges below clears them. If the options ask for it, the break dialog
    /// appears, and its button then ends the break.
    /// </summary>
    public bool PerformOnlineBreakStart()
    { // Perform online action: Pause job
      bool bSuccess;

      m_tTimerFile.FillUndoBuffer();
      bSuccess = m_tTimerFile.SetOnlineBreakStart();
      m_bWorkOverAcknowledged = true;
      m_bBreakOverAcknowledged = !bSuccess;
      if (bSuccess)
      {
        if (m_tOnlineDialogState != OnlineDialogState.None) { CloseOnlineDialog(); }
        if (m_tOptions.m_bOnlineBreakDialog) { ShowOnlineDialog(m_sMPauseMessage, m_sMContinue, OnlineDialogState.BreakStarted); }
        ResetAcknowledges();
        m_bIsModified = true;
      }

      return bSuccess;
    }

    /// <summary>
    /// Ends a running break. Besides closing the dialog, a successful end refreshes the list and
    /// titles and lets the parent update its settings for this child.
    /// </summary>
    public bool PerformOnlineBreakEnd()
    { // Perform online action: Continue job
      bool bSuccess;

      m_tTimerFile.FillUndoBuffer();
      bSuccess = m_tTimerFile.SetOnlineBreakEnd();
      m_bBreakOverAcknowledged = true;
      m_bWorkOverAcknowledged = !bSuccess;
      if (bSuccess)
      {
        if (m_tOnlineDialogState != OnlineDialogState.None) { CloseOnlineDialog(); }
        FillListView();
        PerformUpdateTitles();
        ResetAcknowledges();
        m_tFormParent.UpdateMDIChildSettings(this);
        m_bIsModified = true;
      }

      return bSuccess;
    }

    /// <summary>
    /// Ends the current job. Like the other online actions it marks the document modified only when
    /// the timer file reports success.
    /// </summary>
    public bool PerformOnlineEnd()
    { // Perform online action: End job
      bool bSuccess;

      m_tTimerFile.FillUndoBuffer();
      bSuccess = m_tTimerFile.SetOnlineEnd();
      if (bSuccess)
      {
        if (m_tOnlineDialogState != OnlineDialogState.None) { CloseOnlineDialog(); }
        ResetAcknowledges();
        m_bIsModified = true;
      }

      return bSuccess;
    }

    /// <summary>
    /// Copies first and deletes only when the copy succeeded, so with nothing selected nothing is
    /// removed. The undo buffer is filled before the deletions, so one undo restores every cut day.
    /// </summary>
    private bool PerformCut()
    { // Day cut
      ClassTimerDay tDay = new ClassTimerDay(m_tTimerFile.GetCharset());
      string[] saSelectedDates = GetSelectedDatesFromListView();

      m_tTimerFile.FillUndoBuffer();
      if (!PerformCopy()) { return false; }
      for (int i = 0; i < saSelectedDates.Length; i++)
      { m_tTimerFile.DeleteDay(saSelectedDates[i]); }
      ResetAcknowledges();
      m_bIsModified = true;

      return true;
    }

    /// <summary>
    /// Each selected day becomes one clipboard line, in list order, joined by the line feed
    /// constant without a trailing one. Two dates A and B give "A", line feed, "B". Returns false
    /// with the clipboard untouched when nothing is selected.
    /// </summary>
    private bool PerformCopy()
    { // Copy selected time lines
      ClassTimerDay tDay = new ClassTimerDay(m_tTimerFile.GetCharset());
      string[] saSelectedDates = GetSelectedDatesFromListView();
      string sClipboardText = "";

      if (saSelectedDates.Length == 0) { return false; }
      for (int i = 0; i < saSelectedDates.Length; i++)
      { // Combine in order of appearance
        m_tTimerFile.GetDay(saSelectedDates[i], ref tDay);
        sClipboardText += tDay.ToClipboardText();
        if (i < saSelectedDates.Length - 1) { sClipboardText += ClassOptions.TIMER_LINEFEED; }
      }
      Clipboard.SetText(sClipboardText);
      return true;
    }

    private bool PerformPaste()
    { // Paste clipboard text
      ClassTimerDay tDay = new ClassTimerDay(m_tTimerFile.GetCharset());
      string[] saSelectedDates = GetSelectedDatesFromListView();
      string[] saClipboardDates;
      string sClipboardText = Clipboard.GetText();
      int iCnt = 0;
      bool bChanged = false;

      // Check if there is valid content
      if (sClipboardText == null || sClipboardText == "" || saSelectedDates.Length == 0) { return false; }

      m_tTimerFile.FillUndoBuffer();
      // Only the first character of the line feed constant is used as the separator.
      saClipboardDates = sClipboardText.Split(ClassOptions.TIMER_LINEFEED[0]);
      for (int i = 0; i < saSelectedDates.Length; i++)
      {
        if (tDay.FromClipboardText(saClipboardDates[iCnt]))
        {
          // The target day is deleted before SetDay, so values that the pasted day lacks do not
          // survive from the old day.
          m_tTimerFile.DeleteDay(saSelectedDates[i]); // Day need to be deleted, because there can be also deleted values
          m_tTimerFile.SetDay(saSelectedDates[i], tDay, false);
          if (iCnt + 1 < saClipboardDates.Length) { iCnt++; } // After the last clipboard line stay on it
          bChanged = true;
        }
      }
      if (bChanged)
      {
        ResetAcknowledges();
        m_bIsModified = true;
      }

      return bChanged;
    }

    /// <summary>
    /// Returns whether the timer file could restore its buffer. The list and labels are not
    /// refreshed here.
    /// </summary>
    public bool PerformUndo()
    { // Restore undo buffer
      return m_tTimerFile.RestoreUndoBuffer();
    }

    private void PerformShowStatistics()
    {
      FrmStatistics tFormStatistics;

      // The statistics form gets the file name and the timer file, so it works on the data as it
      // is now in memory.
      tFormStatistics = new FrmStatistics(this.Font, m_tLanguage, ref m_tOptions, m_sFileName, m_tTimerFile);
      tFormStatistics.ShowDialog();
    }

    /// <summary>
    /// Selects and scrolls to today's row when the month contains today, and returns false
    /// otherwise.
    /// </summary>
    private bool PerformGotoToday()
    { // Go to todays date.
      int iBegin = -1;
      int iEnd = -1;
      string sFileDate = "";

      if (m_tTimerFile.GetToday(ref iBegin, ref iEnd, ref sFileDate))
      {
        SelectDateInListView(sFileDate);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Periodic check of today's totals for online alerts. It stores the totals in the public today
    /// fields. While a break dialog is shown it refreshes its text with the running break time. A
    /// work-over or break-over alert appears only for a positive, non-zero overtime that has not
    /// been acknowledged. Returns false, and counts both alerts as acknowledged, when the file has
    /// no values for today.
    /// </summary>
    private bool PerformCheckToday()
    { // Show hint for exceeded daily work time
      string sFileDate = "", sSalary = "";
      int iBegin = -1, iEnd = -1;

      if (!m_tTimerFile.GetTodayValues(ref sFileDate, ref m_sTodayWork, ref m_sTodayBreak,
         ref m_sTodayWorkOver, ref m_sTodayBreakOver, ref sSalary, ref iBegin, ref iEnd))
      {
        m_bBreakOverAcknowledged = true;
        m_bWorkOverAcknowledged = true;
        return false;
      }

      if (m_tOnlineDialogState == OnlineDialogState.BreakStarted)
      { LblMessage.Text = m_sMPauseMessage + " (" + m_sTodayBreak + ")"; }

      // A value counts as positive when it is not the zero default and does not start with '-'.
      // ShowOnlineDialog refuses a different state while one is shown, so a break-over alert waits
      // until a shown work-over alert is dismissed.
      if (!m_bWorkOverAcknowledged && m_sTodayWorkOver != ClassTimerFile.CTIM_ZERODEFAULT && m_sTodayWorkOver[0] != '-')
      {
        ShowOnlineDialog(m_sMWorkOverMessage + " (" + m_sTodayWorkOver + ")", m_sMOK, OnlineDialogState.WorkOver);
        // The program window is brought forward only once until the acknowledgements are reset.
        if (!m_bWindowShown) { m_tFormParent.ShowProgramWindow(true); m_bWindowShown = true; }
      }

      if (!m_bBreakOverAcknowledged && m_sTodayBreakOver != ClassTimerFile.CTIM_ZERODEFAULT && m_sTodayBreakOver[0] != '-')
      {
        ShowOnlineDialog(m_sMBreakOverMessage + " (" + m_sTodayBreakOver + ")", m_sMOK, OnlineDialogState.BreakOver);
        if (!m_bWindowShown) { m_tFormParent.ShowProgramWindow(true); m_bWindowShown = true; }
      }
      return true;
    }

    /// <summary>
    /// Asks once per selected date. Yes-to-all stops the asking for the remaining dates, No skips
    /// the date, and Cancel stops the loop while keeping the days already deleted. The undo buffer
    /// is filled once before the loop, so a single undo brings back all of them.
    /// </summary>
    private void PerformDeleteDay()
    { // Clears a whole day
      FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);
      FrmMessageBox.MessageBoxResult tResult = FrmMessageBox.MessageBoxResult.MBR_NONE;
      string[] saSelectedDates;
      string sDate = "", sConfirmation;

      saSelectedDates = GetSelectedDatesFromListView();
      if (saSelectedDates.Length == 0) { return; }

      m_tTimerFile.FillUndoBuffer();
      for (int i = 0; i < saSelectedDates.Length; i++)
      {
        sDate = saSelectedDates[i];
        if (tResult != FrmMessageBox.MessageBoxResult.MBR_YESTOALL)
        {
          sConfirmation = m_sMDeleteDay + sDate;
          tResult = tMessageBox.DoMessageBox(sConfirmation, FrmMessageBox.MessageBoxType.MBT_CONFIRMATION, FrmMessageBox.MessageBoxButtons.MBB_YES_YESTOALL_NO_CANCEL);
          if (tResult == FrmMessageBox.MessageBoxResult.MBR_CANCEL) { break; }
          if (tResult == FrmMessageBox.MessageBoxResult.MBR_NO) { continue; }
        }
        m_tTimerFile.DeleteDay(sDate);
        ResetAcknowledges();
        m_bIsModified = true;
      }
      FillListView();
      PerformUpdateTitles();
    }

    /// <summary>
    /// Sets the flag and the visibility of the five salary labels. The column sizing is forced even
    /// without autosize, so the salary column gets its width, or width 0, at once.
    /// </summary>
    private void PerformShowSalary(bool bShowSalary)
    { // Show or hide salary info
      m_bShowSalary = bShowSalary;

      LblDaySalary.Visible = m_bShowSalary;
      LblDaySalaryValue.Visible = m_bShowSalary;
      LblDaySalaryBase.Visible = m_bShowSalary;
      LblMonthSalary.Visible = m_bShowSalary;
      LblMonthSalaryValue.Visible = m_bShowSalary;

      SizeListViewColumns(true);
    }

    /// <summary>
    /// Asks before closing. Returns false only for Cancel. Yes opens the parent's Save As, and No
    /// or an unmodified document return true without saving.
    /// </summary>
    private bool PerformSaveChanges()
    { // Ask to save changed before closing
      FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);
      string sMessage;
      FrmMessageBox.MessageBoxResult tResult;

      if (!m_bIsModified) { return true; }

      sMessage = m_sMSaveChanges + m_sTitle;
      tResult = tMessageBox.DoMessageBox(sMessage, FrmMessageBox.MessageBoxType.MBT_INFORMATION, FrmMessageBox.MessageBoxButtons.MBB_YES_NO_CANCEL);

      if (tResult == FrmMessageBox.MessageBoxResult.MBR_CANCEL) { return false; }
      if (tResult == FrmMessageBox.MessageBoxResult.MBR_YES) { m_tFormParent.MenSaveAs_Click(null, null); }

      return true;
    }

    /// <summary>
    /// Prints what the list currently shows, already formatted, together with the summary labels
    /// that ListViewToClassTable appends.
    /// </summary>
    private void PerformPrint()
    { // Prepare print preview
      FrmPrintPreview tFormPrintPreview;
      ClassTable tReportTable = new ClassTable(m_tOptions.m_sCharset);
      ClassTable tReportSizes = new ClassTable(m_tOptions.m_sCharset);

      ListViewToClassTable(LisTime, ref tReportTable, ref tReportSizes);
      tFormPrintPreview = new FrmPrintPreview(this.Font, m_tLanguage, m_tOptions, tReportTable, tReportSizes, m_sTitle);
      tFormPrintPreview.ShowDialog();
    }

    /// <summary>
    /// Pre-fills the current password and shows the dialog again until CheckPassword accepts the
    /// input. Cancelling at any point returns and leaves the old password in place.
    /// </summary>
    private void PerformSetPassword()
    { // Provide password form
      FrmPassword tFormPassword = new FrmPassword(this.Font, m_tLanguage, m_tOptions);
      bool bPasswordOK = false;

      tFormPassword.SetPassword(m_tTimerFile.GetPassword());
      tFormPassword.SetAsChangeDialog(true);

      while (!bPasswordOK)
      { // Check if password has the correct format
        if (tFormPassword.ShowDialog(this) == DialogResult.OK) { bPasswordOK = tFormPassword.CheckPassword(); }
        else { return; } // Cancelled, keep current password
      }
      m_tTimerFile.SetPassword(tFormPassword.GetPassword());
    }

    /// <summary>
    /// Clears the supervisor key as well as the password, so no protection remains on the file in
    /// memory.
    /// </summary>
    private void PerformRemovePassword()
    { // Removes password protection
      m_tTimerFile.SetPassword("");
      m_tTimerFile.SetSupervisorKey("");
    }

    /// <summary>
    /// Uses the file name only when the file exists on disk; otherwise it uses the unnamed text.
    /// m_sTitle keeps the name without the asterisk that marks changes, so a modified "Work.atf"
    /// shows as "Work.atf*" while m_sTitle stays "Work.atf". The tab text follows the form text.
    /// </summary>
    private void PerformUpdateTitles()
    { // Update Title
      if (m_sFileName != "" && File.Exists(m_sFileName))
      {
        this.Text = Path.GetFileName(m_sFileName);
        m_sTitle = this.Text;

        if (m_bIsModified) { this.Text += "*"; }
        if (m_tTabPage != null) { m_tTabPage.Text = this.Text; }
      }
      else
      {
        this.Text = m_sMUnnamed;
        m_sTitle = this.Text;
        if (m_bIsModified) { this.Text += "*"; }
        if (m_tTabPage != null) { m_tTabPage.Text = this.Text; }
      }
    }

    /// <summary>
    /// The list takes its colors from the input colors of the options, so it looks like the
    /// program's other input fields.
    /// </summary>
    private void PerformUpdateColors()
    { // Update ListView colors.
      LisTime.ForeColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.InputFont);
      LisTime.BackColor = m_tOptions.m_tFormColors.GetColor(ClassFormColors.ColorType.Input);
    }

    /// <summary>
    /// Calling the selection handler directly redisplays the selected day. Overtime correction runs
    /// last so that it sees the final label texts.
    /// </summary>
    private void PerformRefresh()
    { // Refreshes current form with listview & day and month data
      LisTime_SelectedIndexChanged(null, null);
      DisplayMonthData();
      DisplayDayCounters();
      CorrectOvertimes();
    }

    /// <summary>
    /// Fills the day labels for one date. The date of the form's creation uses the live today
    /// values from the timer file; other dates are computed from their rows. Day salary uses the
    /// day's own rate when one is set and the month rate otherwise. Target values show only for
    /// days with a begin time; empty days show zero defaults.
    /// </summary>
    private void DisplayDayData(string sDate)
    { // Show values for a specific day (if any).
      ClassTimerDay tDay = new ClassTimerDay(m_tTimerFile.GetCharset());
      string sTodayDate = "", sTodayBreak = "", sTodayWork = "", sTodayWorkOver = "", sTodayBreakOver = "";
      string sDaySalary = "";
      int iBegin = -1, iEnd = -1;

      m_tTimerFile.GetDay(sDate, ref tDay);
      // m_sStartDate is set once in the constructor, so this comparison is with the date the form
      // was created on.
      if (sDate == m_sStartDate)
      {
        LblDay.Text = m_sMToday;
        m_tTimerFile.GetTodayValues(ref sTodayDate, ref sTodayWork, ref sTodayBreak, ref sTodayWorkOver, ref sTodayBreakOver, ref sDaySalary, ref iBegin, ref iEnd);
      }
      else
      {
        LblDay.Text = sDate + ":";
        sTodayWork = m_tTimerFile.GetWork(sDate);
        sTodayBreak = m_tTimerFile.GetBreak(sDate);
        sTodayWorkOver = m_tTimerFile.GetWorkOver(sDate);
        sTodayBreakOver = m_tTimerFile.GetBreakOver(sDate);
        if (tDay.GetDaySalary() != "") { sDaySalary = m_tTimerFile.GetSalaryForTime(sTodayWork, tDay.GetDaySalary()); }
        else { sDaySalary = m_tTimerFile.GetSalaryForTime(sTodayWork, m_tTimerFile.GetSalary()); }
      }

      LblDayWork.Text = sTodayWork;
      LblDayBreak.Text = sTodayBreak;
      LblDayWorkOver.Text = sTodayWorkOver;
      LblDayBreakOver.Text = sTodayBreakOver;
      // The same salary format option is used for the list, the day labels and the month labels.
      LblDaySalaryValue.Text = m_tTimerFile.FormatSalary(sDaySalary, m_tOptions.m_sSalaryFormat);

      if (tDay.GetBegin() != "")
      {
        if (tDay.GetDayWork() != "") { LblDayWorkShouldBe.Text = tDay.GetDayWork(); }
        else { LblDayWorkShouldBe.Text = m_tTimerFile.GetWork(); }
        if (tDay.GetDayBreak() != "") { LblDayBreakShouldBe.Text = tDay.GetDayBreak(); }
        else { LblDayBreakShouldBe.Text = m_tTimerFile.GetBreak(); }
        if (tDay.GetDaySalary() != "") { LblDaySalaryBase.Text = m_tTimerFile.FormatSalary(tDay.GetDaySalary(), m_tOptions.m_sSalaryFormat); }
        else { LblDaySalaryBase.Text = m_tTimerFile.FormatSalary(m_tTimerFile.GetSalary(), m_tOptions.m_sSalaryFormat); }
      }
      else
      {
        LblDayWorkShouldBe.Text = ClassTimerFile.CTIM_ZERODEFAULT;
        LblDayBreakShouldBe.Text = ClassTimerFile.CTIM_ZERODEFAULT;
        LblDaySalaryBase.Text = m_tTimerFile.FormatSalary(ClassTimerFile.CTIM_SALARYDEFAULT, m_tOptions.m_sSalaryFormat);
      }
      // Overtime hiding and coloring are applied again because the overtime labels were just
      // overwritten.
      CorrectOvertimes();
    }

    /// <summary>
    /// Month totals come from the calculations refreshed by FillListView, so these labels should be
    /// set after the list has been filled.
    /// </summary>
    private void DisplayMonthData()
    { // Show month values
      LblMonthWork.Text = m_tTimerFile.GetMonthWork();
      LblMonthBreak.Text = m_tTimerFile.GetMonthBreak();
      LblMonthWorkOver.Text = m_tTimerFile.GetMonthWorkOver();
      LblMonthBreakOver.Text = m_tTimerFile.GetMonthBreakOver();
      LblMonthWorkShouldBe.Text = m_tTimerFile.GetShouldWork();
      LblMonthBreakShouldBe.Text = m_tTimerFile.GetShouldBreak();
      LblMonthSalaryValue.Text = m_tTimerFile.FormatSalary(m_tTimerFile.GetSalaryTotal(), m_tOptions.m_sSalaryFormat);
    }

    /// <summary>
    /// Counts the day types over the data rows, starting at row 1 because row 0 is the header. A
    /// non-empty begin column counts as a day; the break column is matched against the special-day
    /// texts.
    /// </summary>
    private void DisplayDayCounters()
    { // Count numbers of month special days
      // sHolidays holds the remaining holidays read from the file; iHolidays is its parsed value.
      string sCell = "", sHolidays = "";
      int iDaysCnt = 0, iHolidaysCnt = 0, iIllnessCnt = 0, iFlexitimeCnt = 0, iHolidaysByLandCnt = 0, iHolidays = 0;

      for (int i = 1; i < m_tTimerFile.GetRows(); i++)
      {
        sCell = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_BEGIN, i);
        if (sCell != "") { iDaysCnt++; }
        sCell = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_BREAK, i);
        // Special-day texts are compared exactly with the localized strings, padding included, so
        // a translation must match the text stored in the file.
        if (m_tTimerFile.IsSpecialDay(sCell))
        {
          if (sCell == m_sMHoliday) { iHolidaysCnt++; }
          else if (sCell == m_sMIllness) { iIllnessCnt++; }
          else if (sCell == m_sMFlexitime) { iFlexitimeCnt++; }
          else if (sCell == m_sMHolidayByLand) { iHolidaysByLandCnt++; }
        }
      }
      LblDaysValue.Text = iDaysCnt.ToString();
      LblHolidaysValue.Text = iHolidaysCnt.ToString();

      // The remaining balance is appended only when it parses as an integer greater than zero. A
      // balance of 20 with 3 vacation days gives "3 (17)"; text that does not parse leaves 0, and
      // nothing is appended.
      sHolidays = m_tTimerFile.GetRemainingHolidays();
      if (sHolidays != "")
      {
        int.TryParse(sHolidays, out iHolidays);
        if (iHolidays > 0)
        {
          iHolidays -= iHolidaysCnt;
          LblHolidaysValue.Text += " (" + iHolidays.ToString() + ")";
        }
      }

      LblIllnessValue.Text = iIllnessCnt.ToString();
      LblFlexitimeValue.Text = iFlexitimeCnt.ToString();
      LblHolidaysByLandValue.Text = iHolidaysByLandCnt.ToString();
    }

    /// <summary>
    /// Applies the options for hiding positive or negative overtime to the two day labels and the
    /// two month labels.
    /// </summary>
    private void CorrectOvertimes()
    { // Sets color for overtime controls
      SetControlOvertime(LblDayWorkOver, m_tOptions.m_bWorkOvertimeHidePositive, m_tOptions.m_bWorkOvertimeHideNegative);
      SetControlOvertime(LblDayBreakOver, m_tOptions.m_bBreakOvertimeHidePositive, m_tOptions.m_bBreakOvertimeHideNegative);
      SetControlOvertime(LblMonthWorkOver, m_tOptions.m_bWorkOvertimeHidePositive, m_tOptions.m_bWorkOvertimeHideNegative);
      SetControlOvertime(LblMonthBreakOver, m_tOptions.m_bBreakOvertimeHidePositive, m_tOptions.m_bBreakOvertimeHideNegative);
    }

    /// <summary>
    /// First replaces a hidden sign with the zero default, then colors what is left: the negative
    /// color for text starting with '-', the overtime color for other non-zero text, and
    /// transparent for zero or empty text. A negative value with bHideNegative set ends up as the
    /// zero default on a transparent background.
    /// </summary>
    private void SetControlOvertime(Label tLabel, bool bHidePositive, bool bHideNegative)
    {
      if (tLabel.Text != "")
      {
        if (tLabel.Text[0] == '-')
        {
          if (bHideNegative) { tLabel.Text = ClassTimerFile.CTIM_ZERODEFAULT; }
        }
        else
        {
          if (bHidePositive) { tLabel.Text = ClassTimerFile.CTIM_ZERODEFAULT; }
        }
      }
      if (tLabel.Text != ClassTimerFile.CTIM_ZERODEFAULT && tLabel.Text != "")
      {
        if (tLabel.Text[0] == '-') { tLabel.BackColor = ClassOptions.TIMER_COLOROVERTIME_NEGATIVE; }
        else { tLabel.BackColor = ClassOptions.TIMER_COLOROVERTIME; }
      }
      else { tLabel.BackColor = Color.Transparent; }
    }

    /// <summary>
    /// Hides the list when the first dialog opens. While one state is shown, a request for another
    /// state is refused and returns false. A request for the shown state only updates the message
    /// and button text.
    /// </summary>
    private bool ShowOnlineDialog(string sMessage, string sOKButton, OnlineDialogState tState)
    { // Show dynamic online dialog control
      if (m_tOnlineDialogState == OnlineDialogState.None) { PnlTime.Visible = false; }
      if (m_tOnlineDialogState != OnlineDialogState.None && m_tOnlineDialogState != tState) { return false; }
      LblMessage.Text = sMessage;
      BtnOK.Text = sOKButton;
      m_tOnlineDialogState = tState;
      return true;
    }

    private void CloseOnlineDialog()
    { // Close dynamic online dialog control
      // Shows the list again and sets the state to None, which lets the next ShowOnlineDialog
      // replace the panel.
      if (!PnlTime.Visible) { PnlTime.Visible = true; }
      m_tOnlineDialogState = OnlineDialogState.None;
    }

    /// <summary>
    /// Re-arms both overtime alerts and allows the window to be raised again. It is called after
    /// every change of times, so new totals are checked anew.
    /// </summary>
    private void ResetAcknowledges()
    { // Resets all acknowledges for Workover, Breakover etc.
      m_bWorkOverAcknowledged = false;
      m_bBreakOverAcknowledged = false;
      m_bWindowShown = false;
    }

    /// <summary>
    /// Makes the item count equal to the file's day rows, row 0 being the header, and then rewrites
    /// every cell. A difference above zero removes items from the top, and a negative one adds
    /// empty items with one cell per column. For example, 31 items and a file of 29 rows (28 days
    /// plus header) give a difference of 3, so three items are removed. Date, time and salary cells
    /// are formatted with the display options.
    /// </summary>
    private void FillListView()
    { // Fill ListView with content
      ListViewItem tListItem;
      string sValue;
      int iDifference;

      // Without options the formats are unknown, so nothing is filled.
      if (m_tOptions == null) { return; }
      iDifference = LisTime.Items.Count - (m_tTimerFile.GetRows() - 1);
      // Computed columns are recalculated before they are read, so the totals shown match the
      // current rows.
      m_tTimerFile.Refresh(true, true, true); // Reset calculations
      LisTime.BeginUpdate();
      if (iDifference != 0)
      {
        for (int i = 0; i < Math.Abs(iDifference); i++)
        {
          if (iDifference < 0)
          {
            tListItem = LisTime.Items.Add("");
            for (int j = 1; j < ClassOptions.TIMER_COL_COUNT; j++) { tListItem.SubItems.Add(""); }
          }
          else if (LisTime.Items.Count > 0)
          { LisTime.Items.RemoveAt(0); }
        }
      }

      for (int iRow = 1; iRow < m_tTimerFile.GetRows(); iRow++)
      {
        for (int iColumn = 0; iColumn < ClassOptions.TIMER_COL_COUNT; iColumn++)
        { // Format cell information for presentation
          sValue = m_tTimerFile.GetCell(iColumn, iRow);
          if (iColumn == ClassOptions.TIMER_COL_DATE) { sValue = m_tTimerFile.FormatDate(sValue, m_tOptions.m_sDateFormat); }
          if (iColumn == ClassOptions.TIMER_COL_BEGIN || iColumn == ClassOptions.TIMER_COL_BREAK || iColumn == ClassOptions.TIMER_COL_END) { sValue = m_tTimerFile.FormatTime(sValue, m_tOptions.m_sTimeFormat); }
          if (iColumn == ClassOptions.TIMER_COL_SALARY) { sValue = m_tTimerFile.FormatSalary(sValue, m_tOptions.m_sSalaryFormat); }
          LisTime.Items[iRow - 1].SubItems[iColumn].Text = sValue;
        }
      }
      LisTime.EndUpdate();
    }

    /// <summary>
    /// Runs when forced or when autosizing is enabled. It splits the width, less a DPI-scaled
    /// margin, by fixed shares: with salary they add up to 100 percent, and without salary they add
    /// up to 98 percent while the salary column gets width 0. If the margin comes to 40, a form
    /// 1000 wide leaves 960, and the date column gets 124 with salary shown.
    /// </summary>
    private void SizeListViewColumns(bool bForceSize)
    { // Adapt column size to form size
      if (m_tOptions == null) { return; }
      if (bForceSize || m_tOptions.m_bAutosizeColumns)
      {
        LisTime.BeginUpdate();
        int iWidth = this.Width - m_tOptions.CalcDPIValue(40);
        if (m_bShowSalary)
        {
          LisTime.Columns[ClassOptions.TIMER_COL_DATE].Width = (int)(iWidth * 0.13);
          LisTime.Columns[ClassOptions.TIMER_COL_DAY].Width = (int)(iWidth * 0.05);
          LisTime.Columns[ClassOptions.TIMER_COL_BEGIN].Width = (int)(iWidth * 0.10);
          LisTime.Columns[ClassOptions.TIMER_COL_BREAK].Width = (int)(iWidth * 0.15);
          LisTime.Columns[ClassOptions.TIMER_COL_END].Width = (int)(iWidth * 0.10);
          LisTime.Columns[ClassOptions.TIMER_COL_BREAKVALUE].Width = (int)(iWidth * 0.10);
          LisTime.Columns[ClassOptions.TIMER_COL_WORKTOTAL].Width = (int)(iWidth * 0.07);
          LisTime.Columns[ClassOptions.TIMER_COL_BREAKTOTAL].Width = (int)(iWidth * 0.07);
          LisTime.Columns[ClassOptions.TIMER_COL_COMMENT].Width = (int)(iWidth * 0.16);
          LisTime.Columns[ClassOptions.TIMER_COL_SALARY].Width = (int)(iWidth * 0.07);
        }
        else
        {
          LisTime.Columns[ClassOptions.TIMER_COL_DATE].Width = (int)(iWidth * 0.12);
          LisTime.Columns[ClassOptions.TIMER_COL_DAY].Width = (int)(iWidth * 0.06);
          LisTime.Columns[ClassOptions.TIMER_COL_BEGIN].Width = (int)(iWidth * 0.11);
          LisTime.Columns[ClassOptions.TIMER_COL_BREAK].Width = (int)(iWidth * 0.16);
          LisTime.Columns[ClassOptions.TIMER_COL_END].Width = (int)(iWidth * 0.11);
          LisTime.Columns[ClassOptions.TIMER_COL_BREAKVALUE].Width = (int)(iWidth * 0.11);
          LisTime.Columns[ClassOptions.TIMER_COL_WORKTOTAL].Width = (int)(iWidth * 0.08);
          LisTime.Columns[ClassOptions.TIMER_COL_BREAKTOTAL].Width = (int)(iWidth * 0.08);
          LisTime.Columns[ClassOptions.TIMER_COL_COMMENT].Width = (int)(iWidth * 0.15);
          LisTime.Columns[ClassOptions.TIMER_COL_SALARY].Width = 0;
        }
        LisTime.EndUpdate();
      }
    }

    /// <summary>
    /// Builds the print table: row 0 holds the column titles, the next rows hold the list texts,
    /// and eight summary rows follow. The size table gets each printed column's width as a
    /// percentage of their total, so widths of 100 and 300 give 25 and 75. Salary is the last list
    /// column, so lowering the count by one leaves it out.
    /// </summary>
    private void ListViewToClassTable(ListView tListView, ref ClassTable tDataTable, ref ClassTable tSizesTable)
    { // Conversion for print preview purpose with ClassTable
      string sValue;
      int iTotalWidth = 0, iLastRow = 0;
      int iColCnt = tListView.Columns.Count;
      double dWidth, dTotalRelWidth = 0;

      if (!m_bShowSalary) { iColCnt--; }
      tDataTable.RedefineTable(iColCnt, tListView.Items.Count + 1);
      tSizesTable.RedefineTable(tListView.Columns.Count, 1);
      for (int i = 0; i < iColCnt; i++) { iTotalWidth += tListView.Columns[i].Width; }

      for (int i = 0; i < iColCnt; i++)
      {
        sValue = tListView.Columns[i].Text;
        tDataTable.SetValue(i, 0, sValue);
        dWidth = (double)tListView.Columns[i].Width / iTotalWidth * 100;
        dTotalRelWidth += dWidth;
        tSizesTable.SetValue(i, 0, dWidth);
      }

      for (int iRow = 0; iRow < tListView.Items.Count; iRow++)
      {
        for (int iColumn = 0; iColumn < iColCnt; iColumn++)
        { // Format cell information for presentation
          sValue = tListView.Items[iRow].SubItems[iColumn].Text;
          tDataTable.SetValue(iColumn, iRow + 1, sValue);
        }
      }

      // The eight extra rows are counted from the end: totals, overtime, targets, and then one row
      // each for days, vacation, flexitime, illness and holidays. The order must match the layout
      // the print preview expects.
      tDataTable.AddRows(8);
      iLastRow = tDataTable.GetRows() - 8;

      tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iLastRow, LblMonth.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKVALUE, iLastRow, LblMonthCurent.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_WORKTOTAL, iLastRow, LblMonthWork.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKTOTAL, iLastRow, LblMonthBreak.Text);
      if (m_bShowSalary) { tDataTable.SetValue(ClassOptions.TIMER_COL_SALARY, iLastRow, LblMonthSalaryValue.Text); }

      iLastRow = tDataTable.GetRows() - 7;
      tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKVALUE, iLastRow, LblMonthOver.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_WORKTOTAL, iLastRow, LblMonthWorkOver.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKTOTAL, iLastRow, LblMonthBreakOver.Text);

      iLastRow = tDataTable.GetRows() - 6;
      tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKVALUE, iLastRow, LblMonthShouldBe.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_WORKTOTAL, iLastRow, LblMonthWorkShouldBe.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKTOTAL, iLastRow, LblMonthBreakShouldBe.Text);

      iLastRow = tDataTable.GetRows() - 5;
      tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iLastRow, LblDays.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iLastRow, LblDaysValue.Text);

      iLastRow = tDataTable.GetRows() - 4;
      tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iLastRow, LblHolidays.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iLastRow, LblHolidaysValue.Text);

      iLastRow = tDataTable.GetRows() - 3;
      tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iLastRow, LblFlexitime.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iLastRow, LblFlexitimeValue.Text);

      iLastRow = tDataTable.GetRows() - 2;
      tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iLastRow, LblIllness.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iLastRow, LblIllnessValue.Text);

      iLastRow = tDataTable.GetRows() - 1;
      tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iLastRow, LblHolidaysByLand.Text);
      tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iLastRow, LblHolidaysByLandValue.Text);
    }

    /// <summary>
    /// Matches the file's internal date in its date column, at row i + 1 because of the header row. The
    /// old selection is cleared only when a match is found.
    /// </summary>
    private bool SelectDateInListView(string sDate)
    { // Selects Listview item containing given date.
      // The compared value is the file's internal date from the row with index i + 1, not the
      // formatted list text.
      int iItem = -1;

      for (int i = 0; i < LisTime.Items.Count; i++)
      {
        if (iItem == -1 && m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1) == sDate)
        {
          iItem = i;
          LisTime.SelectedItems.Clear();
          break;
        }
      }
      if (iItem != -1)
      {
        LisTime.Items[iItem].Selected = true;
        LisTime.FocusedItem = LisTime.Items[iItem];
        LisTime.Items[iItem].EnsureVisible();
      }
      return (iItem != -1);
    }

    /// <summary>
    /// Dates come from the file rows behind the selected items, in list order. A date equal to the
    /// one just added is skipped, so rows that follow each other with the same date give a single
    /// entry.
    /// </summary>
    private string[] GetSelectedDatesFromListView()
    { // Get the marked date(s) from ListView
      List<string> tsList = new List<string>();
      string sLastDate = "";

      for (int i = 0; i < LisTime.Items.Count; i++)
      {
        if (LisTime.Items[i].Selected && sLastDate != m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1))
        {
          sLastDate = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1);
          tsList.Add(sLastDate);
        }
      }

      return tsList.ToArray(); // Dates of the selected rows
    }
    
    /// <summary>
    /// Compares the file's date of each row, so the given dates are in the internal form that
    /// GetSelectedDatesFromListView returns.
    /// </summary>
    private void SetSelectedDatesInListView(string[] saDates)
    { // mark selected date(s) from ListView
      string sDate;

      for (int i = 0; i < LisTime.Items.Count; i++)
      {
        sDate = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1);
        // Each row is cleared before matching, so only rows whose date is in the array stay
        // selected.
        LisTime.Items[i].Selected = false;
        for (int j = 0; j < saDates.Length; j++)
        {
          if (sDate == saDates[j]) { LisTime.Items[i].Selected = true; }
        }
      }
    }

    /// <summary>
    /// Fills all texts from the language file, with English defaults. It also fills the weekday
    /// names: .NET's abbreviated day names start with Sunday, and the timer file's index 6 receives
    /// Sunday while indexes 0 to 5 receive Monday to Saturday. Month labels copy the day labels
    /// afterwards so both blocks use the same words.
    /// </summary>
    private void SetLanguage()
    { // Set the language of all controls
      DateTimeFormatInfo tLocale = CultureInfo.CurrentCulture.DateTimeFormat;

      m_tTimerFile.SetWeekDay(6, tLocale.AbbreviatedDayNames[0]);
      for (int i = 1; i < 7; i++) { m_tTimerFile.SetWeekDay(i - 1, tLocale.AbbreviatedDayNames[i]); }

      #region process {language resource assignment} (.cs)
      #region assign (.cs)
      LblWork.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblWork","Work:");
      LblBreak.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblBreak","Break:");
      LblDay.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblDay","Today:");
      LblDayCurrent.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblDayCurrent","Current:");
      LblDayOver.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblDayOver","Over:");
      LblDayShouldBe.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblDayShouldBe","Should be:");
      LblDaySalary.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblDaySalary","Salary:");
      LblMonth.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblMonth","Month:");
      LblDays.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblDays","Day(s):");
      LblHolidays.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblHolidays","Vacation:");
      LblFlexitime.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblFlexitime","Flexitime:");
      LblIllness.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblIllness","Illness:");
      LblHolidaysByLand.Text = m_tLanguage.EntryGetString(@"FrmUnit.LblHolidaysByLand","Holidays:");
      LisTime.Columns[0].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime0","Date");
      LisTime.Columns[1].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime1","Day");
      LisTime.Columns[2].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime2","Begin");
      LisTime.Columns[3].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime3","Pause");
      LisTime.Columns[4].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime4","End");
      LisTime.Columns[5].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime5","Total pause");
      LisTime.Columns[6].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime6","Total");
      LisTime.Columns[7].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime7","Pause");
      LisTime.Columns[8].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime8","Comment");
      LisTime.Columns[9].Text = m_tLanguage.EntryGetString(@"FrmUnit.LisTime9","Salary");
      PopEditDay.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopEditDay","Edit day(s)");
      PopEditBegin.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopEditBegin","Edit begin");
      PopEditBreaks.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopEditBreaks","Edit breaks");
      PopEditEnd.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopEditEnd","Edit end");
      PopDeleteDay.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopDeleteDay","Delete day");
      PopCut.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopCut","Cut");
      PopCopy.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopCopy","Copy");
      PopPaste.Text = m_tLanguage.EntryGetString(@"FrmUnit.PopPaste","Paste");
      m_sMUnnamed = m_tLanguage.EntryGetString(@"FrmUnit.m_sMUnnamed","Unnamed");
      m_sMOpenFailed = m_tLanguage.EntryGetString(@"FrmUnit.m_sMOpenFailed","The file {0} cannot be opened!");
      m_sMSaveFailed = m_tLanguage.EntryGetString(@"FrmUnit.m_sMSaveFailed","The file {0} cannot be saved!");
      m_sMDeleteDay = m_tLanguage.EntryGetString(@"FrmUnit.m_sMDeleteDay","Sure to delete day: ");
      m_sMSaveChanges = m_tLanguage.EntryGetString(@"FrmUnit.m_sMSaveChanges","Save changes of: ");
      m_sMHoliday = m_tLanguage.EntryGetString(@"FrmUnit.m_sMHoliday","Vacation         ");
      m_sMFlexitime = m_tLanguage.EntryGetString(@"FrmUnit.m_sMFlexitime","Flexitime         ");
      m_sMIllness = m_tLanguage.EntryGetString(@"FrmUnit.m_sMIllness","Illness          ");
      m_sMHolidayByLand = m_tLanguage.EntryGetString(@"FrmUnit.m_sMHolidayByLand","Holiday          ");
      m_sMPauseMessage = m_tLanguage.EntryGetString(@"FrmUnit.m_sMPauseMessage","You are currently in break.");
      m_sMWorkOverMessage = m_tLanguage.EntryGetString(@"FrmUnit.m_sMWorkOverMessage","Working time finished.");
      m_sMBreakOverMessage = m_tLanguage.EntryGetString(@"FrmUnit.m_sMBreakOverMessage","Break time finished.");
      m_sMOK = m_tLanguage.EntryGetString(@"FrmUnit.m_sMOK","OK");
      m_sMContinue = m_tLanguage.EntryGetString(@"FrmUnit.m_sMContinue","Continue");
      #endregion

      #region assign from another control (.cs)
      // The "today" text is read from LblDay before DisplayDayData replaces that label with a
      // date.
      m_sMToday = LblDay.Text;
      LblMonthCurent.Text = LblDayCurrent.Text;
      LblMonthOver.Text = LblDayOver.Text;
      LblMonthShouldBe.Text = LblDayShouldBe.Text;
      LblMonthSalary.Text = LblDaySalary.Text;
      #endregion
      #endregion
    }

    /// <summary>
    /// Releases the designer components before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    { // Form disposal
      if (disposing && (components != null)) { components.Dispose(); }
      base.Dispose(disposing);
    }

    #region InitializeComponent (.cs)
    /// <summary>Initializes the components defined with form designer.</summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.PopTime = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.PopEditDay = new System.Windows.Forms.ToolStripMenuItem();
      this.PopEditBegin = new System.Windows.Forms.ToolStripMenuItem();
      this.PopEditBreaks = new System.Windows.Forms.ToolStripMenuItem();
      this.PopEditEnd = new System.Windows.Forms.ToolStripMenuItem();
      this.PopLine01 = new System.Windows.Forms.ToolStripSeparator();
      this.PopDeleteDay = new System.Windows.Forms.ToolStripMenuItem();
      this.PopLine02 = new System.Windows.Forms.ToolStripSeparator();
      this.PopCut = new System.Windows.Forms.ToolStripMenuItem();
      this.PopCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.PopPaste = new System.Windows.Forms.ToolStripMenuItem();
      this.PnlTime = new System.Windows.Forms.Panel();
      this.LisTime = new System.Windows.Forms.ListView();
      this.ColDate = new System.Windows.Forms.ColumnHeader();
      this.ColDay = new System.Windows.Forms.ColumnHeader();
      this.ColBegin = new System.Windows.Forms.ColumnHeader();
      this.ColBreak = new System.Windows.Forms.ColumnHeader();
      this.ColEnd = new System.Windows.Forms.ColumnHeader();
      this.ColBreakTime = new System.Windows.Forms.ColumnHeader();
      this.ColTotalWork = new System.Windows.Forms.ColumnHeader();
      this.ColTotalBreak = new System.Windows.Forms.ColumnHeader();
      this.ColComment = new System.Windows.Forms.ColumnHeader();
      this.ColSalary = new System.Windows.Forms.ColumnHeader();
      this.PnlDetailsDayCounters = new System.Windows.Forms.Panel();
      this.LblHolidaysByLandValue = new System.Windows.Forms.Label();
      this.LblHolidaysByLand = new System.Windows.Forms.Label();
      this.LblIllnessValue = new System.Windows.Forms.Label();
      this.LblIllness = new System.Windows.Forms.Label();
      this.LblFlexitimeValue = new System.Windows.Forms.Label();
      this.LblFlexitime = new System.Windows.Forms.Label();
      this.LblHolidaysValue = new System.Windows.Forms.Label();
      this.LblHolidays = new System.Windows.Forms.Label();
      this.LblDaysValue = new System.Windows.Forms.Label();
      this.LblDays = new System.Windows.Forms.Label();
      this.PnlDetailsTop = new System.Windows.Forms.Panel();
      this.LblMonthSalaryValue = new System.Windows.Forms.Label();
      this.LblMonthBreakShouldBe = new System.Windows.Forms.Label();
      this.LblMonthWorkShouldBe = new System.Windows.Forms.Label();
      this.LblMonthBreakOver = new System.Windows.Forms.Label();
      this.LblMonthWorkOver = new System.Windows.Forms.Label();
      this.LblMonthBreak = new System.Windows.Forms.Label();
      this.LblMonthWork = new System.Windows.Forms.Label();
      this.LblMonthSalary = new System.Windows.Forms.Label();
      this.LblMonthShouldBe = new System.Windows.Forms.Label();
      this.LblMonthOver = new System.Windows.Forms.Label();
      this.LblMonthCurent = new System.Windows.Forms.Label();
      this.LblDaySalaryBase = new System.Windows.Forms.Label();
      this.LblDaySalaryValue = new System.Windows.Forms.Label();
      this.LblDayBreakShouldBe = new System.Windows.Forms.Label();
      this.LblDayWorkShouldBe = new System.Windows.Forms.Label();
      this.LblDayBreakOver = new System.Windows.Forms.Label();
      this.LblDayWorkOver = new System.Windows.Forms.Label();
      this.LblDayBreak = new System.Windows.Forms.Label();
      this.LblDayWork = new System.Windows.Forms.Label();
      this.LblDaySalary = new System.Windows.Forms.Label();
      this.LblDayShouldBe = new System.Windows.Forms.Label();
      this.LblDayOver = new System.Windows.Forms.Label();
      this.LblDayCurrent = new System.Windows.Forms.Label();
      this.LblBreak = new System.Windows.Forms.Label();
      this.LblWork = new System.Windows.Forms.Label();
      this.LblMonth = new System.Windows.Forms.Label();
      this.LblDay = new System.Windows.Forms.Label();
      this.PnlDialog = new System.Windows.Forms.Panel();
      this.PnlMessage = new System.Windows.Forms.Panel();
      this.BtnOK = new System.Windows.Forms.Button();
      this.PctIcon = new System.Windows.Forms.PictureBox();
      this.LblMessage = new System.Windows.Forms.Label();
      this.PopTime.SuspendLayout();
      this.PnlTime.SuspendLayout();
      this.PnlDetailsDayCounters.SuspendLayout();
      this.PnlDetailsTop.SuspendLayout();
      this.PnlDialog.SuspendLayout();
      this.PnlMessage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PctIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // PopTime
      // 
      this.PopTime.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PopEditDay,
            this.PopEditBegin,
            this.PopEditBreaks,
            this.PopEditEnd,
            this.PopLine01,
            this.PopDeleteDay,
            this.PopLine02,
            this.PopCut,
            this.PopCopy,
            this.PopPaste});
      this.PopTime.Name = "PopTime";
      this.PopTime.Size = new System.Drawing.Size(139, 192);
      // 
      // PopEditDay
      // 
      this.PopEditDay.Name = "PopEditDay";
      this.PopEditDay.Size = new System.Drawing.Size(138, 22);
      this.PopEditDay.Text = "Edit day(s)";
      this.PopEditDay.Click += new System.EventHandler(this.LisTime_DoubleClick);
      // 
      // PopEditBegin
      // 
      this.PopEditBegin.Name = "PopEditBegin";
      this.PopEditBegin.Size = new System.Drawing.Size(138, 22);
      this.PopEditBegin.Text = "Edit begin";
      this.PopEditBegin.Click += new System.EventHandler(this.PopEditBegin_Click);
      // 
      // PopEditBreaks
      // 
      this.PopEditBreaks.Name = "PopEditBreaks";
      this.PopEditBreaks.Size = new System.Drawing.Size(138, 22);
      this.PopEditBreaks.Text = "Edit break";
      this.PopEditBreaks.Click += new System.EventHandler(this.PopEditBreaks_Click);
      // 
      // PopEditEnd
      // 
      this.PopEditEnd.Name = "PopEditEnd";
      this.PopEditEnd.Size = new System.Drawing.Size(138, 22);
      this.PopEditEnd.Text = "Edit end";
      this.PopEditEnd.Click += new System.EventHandler(this.PopEditEnd_Click);
      // 
      // PopLine01
      // 
      this.PopLine01.Name = "PopLine01";
      this.PopLine01.Size = new System.Drawing.Size(135, 6);
      // 
      // PopDeleteDay
      // 
      this.PopDeleteDay.Name = "PopDeleteDay";
      this.PopDeleteDay.Size = new System.Drawing.Size(138, 22);
      this.PopDeleteDay.Text = "Delete day";
      this.PopDeleteDay.Click += new System.EventHandler(this.PopDeleteDay_Click);
      // 
      // PopLine02
      // 
      this.PopLine02.Name = "PopLine02";
      this.PopLine02.Size = new System.Drawing.Size(135, 6);
      // 
      // PopCut
      // 
      this.PopCut.Name = "PopCut";
      this.PopCut.Size = new System.Drawing.Size(138, 22);
      this.PopCut.Text = "Cut";
      this.PopCut.Click += new System.EventHandler(this.PopCut_Click);
      // 
      // PopCopy
      // 
      this.PopCopy.Name = "PopCopy";
      this.PopCopy.Size = new System.Drawing.Size(138, 22);
      this.PopCopy.Text = "Copy";
      this.PopCopy.Click += new System.EventHandler(this.PopCopy_Click);
      // 
      // PopPaste
      // 
      this.PopPaste.Name = "PopPaste";
      this.PopPaste.Size = new System.Drawing.Size(138, 22);
      this.PopPaste.Text = "Paste";
      this.PopPaste.Click += new System.EventHandler(this.PopPaste_Click);
      // 
      // PnlTime
      // 
      this.PnlTime.Controls.Add(this.LisTime);
      this.PnlTime.Controls.Add(this.PnlDetailsDayCounters);
      this.PnlTime.Controls.Add(this.PnlDetailsTop);
      this.PnlTime.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PnlTime.Location = new System.Drawing.Point(0, 0);
      this.PnlTime.Name = "PnlTime";
      this.PnlTime.Size = new System.Drawing.Size(1000, 431);
      this.PnlTime.TabIndex = 3;
      // 
      // LisTime
      // 
      this.LisTime.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDate,
            this.ColDay,
            this.ColBegin,
            this.ColBreak,
            this.ColEnd,
            this.ColBreakTime,
            this.ColTotalWork,
            this.ColTotalBreak,
            this.ColComment,
            this.ColSalary});
      this.LisTime.ContextMenuStrip = this.PopTime;
      this.LisTime.Dock = System.Windows.Forms.DockStyle.Fill;
      this.LisTime.FullRowSelect = true;
      this.LisTime.GridLines = true;
      this.LisTime.HideSelection = false;
      this.LisTime.Location = new System.Drawing.Point(0, 127);
      this.LisTime.Name = "LisTime";
      this.LisTime.Size = new System.Drawing.Size(1000, 304);
      this.LisTime.TabIndex = 5;
      this.LisTime.UseCompatibleStateImageBehavior = false;
      this.LisTime.View = System.Windows.Forms.View.Details;
      this.LisTime.SelectedIndexChanged += new System.EventHandler(this.LisTime_SelectedIndexChanged);
      this.LisTime.DoubleClick += new System.EventHandler(this.LisTime_DoubleClick);
      // 
      // ColDate
      // 
      this.ColDate.Text = "Date";
      this.ColDate.Width = 80;
      // 
      // ColDay
      // 
      this.ColDay.Text = "Day";
      // 
      // ColBegin
      // 
      this.ColBegin.Text = "Begin";
      this.ColBegin.Width = 100;
      // 
      // ColBreak
      // 
      this.ColBreak.Text = "Break";
      this.ColBreak.Width = 140;
      // 
      // ColEnd
      // 
      this.ColEnd.Text = "End";
      this.ColEnd.Width = 100;
      // 
      // ColBreakTime
      // 
      this.ColBreakTime.Text = "Break time";
      this.ColBreakTime.Width = 100;
      // 
      // ColTotalWork
      // 
      this.ColTotalWork.Text = "Total work";
      this.ColTotalWork.Width = 100;
      // 
      // ColTotalBreak
      // 
      this.ColTotalBreak.Text = "Total break";
      this.ColTotalBreak.Width = 100;
      // 
      // ColComment
      // 
      this.ColComment.Text = "Comment";
      this.ColComment.Width = 120;
      // 
      // ColSalary
      // 
      this.ColSalary.Text = "Salary";
      this.ColSalary.Width = 100;
      // 
      // PnlDetailsDayCounters
      // 
      this.PnlDetailsDayCounters.BackColor = System.Drawing.Color.White;
      this.PnlDetailsDayCounters.Controls.Add(this.LblHolidaysByLandValue);
      this.PnlDetailsDayCounters.Controls.Add(this.LblHolidaysByLand);
      this.PnlDetailsDayCounters.Controls.Add(this.LblIllnessValue);
      this.PnlDetailsDayCounters.Controls.Add(this.LblIllness);
      this.PnlDetailsDayCounters.Controls.Add(this.LblFlexitimeValue);
      this.PnlDetailsDayCounters.Controls.Add(this.LblFlexitime);
      this.PnlDetailsDayCounters.Controls.Add(this.LblHolidaysValue);
      this.PnlDetailsDayCounters.Controls.Add(this.LblHolidays);
      this.PnlDetailsDayCounters.Controls.Add(this.LblDaysValue);
      this.PnlDetailsDayCounters.Controls.Add(this.LblDays);
      this.PnlDetailsDayCounters.Dock = System.Windows.Forms.DockStyle.Top;
      this.PnlDetailsDayCounters.Location = new System.Drawing.Point(0, 102);
      this.PnlDetailsDayCounters.Name = "PnlDetailsDayCounters";
      this.PnlDetailsDayCounters.Size = new System.Drawing.Size(1000, 25);
      this.PnlDetailsDayCounters.TabIndex = 4;
      // 
      // LblHolidaysByLandValue
      // 
      this.LblHolidaysByLandValue.AutoSize = true;
      this.LblHolidaysByLandValue.Location = new System.Drawing.Point(820, 5);
      this.LblHolidaysByLandValue.Name = "LblHolidaysByLandValue";
      this.LblHolidaysByLandValue.Size = new System.Drawing.Size(14, 15);
      this.LblHolidaysByLandValue.TabIndex = 9;
      this.LblHolidaysByLandValue.Text = "0";
      // 
      // LblHolidaysByLand
      // 
      this.LblHolidaysByLand.AutoSize = true;
      this.LblHolidaysByLand.Location = new System.Drawing.Point(680, 5);
      this.LblHolidaysByLand.Name = "LblHolidaysByLand";
      this.LblHolidaysByLand.Size = new System.Drawing.Size(57, 15);
      this.LblHolidaysByLand.TabIndex = 8;
      this.LblHolidaysByLand.Text = "Holidays:";
      // 
      // LblIllnessValue
      // 
      this.LblIllnessValue.AutoSize = true;
      this.LblIllnessValue.Location = new System.Drawing.Point(645, 5);
      this.LblIllnessValue.Name = "LblIllnessValue";
      this.LblIllnessValue.Size = new System.Drawing.Size(14, 15);
      this.LblIllnessValue.TabIndex = 7;
      this.LblIllnessValue.Text = "0";
      // 
      // LblIllness
      // 
      this.LblIllness.AutoSize = true;
      this.LblIllness.Location = new System.Drawing.Point(505, 5);
      this.LblIllness.Name = "LblIllness";
      this.LblIllness.Size = new System.Drawing.Size(45, 15);
      this.LblIllness.TabIndex = 6;
      this.LblIllness.Text = "Illness:";
      // 
      // LblFlexitimeValue
      // 
      this.LblFlexitimeValue.AutoSize = true;
      this.LblFlexitimeValue.Location = new System.Drawing.Point(470, 5);
      this.LblFlexitimeValue.Name = "LblFlexitimeValue";
      this.LblFlexitimeValue.Size = new System.Drawing.Size(14, 15);
      this.LblFlexitimeValue.TabIndex = 5;
      this.LblFlexitimeValue.Text = "0";
      // 
      // LblFlexitime
      // 
      this.LblFlexitime.AutoSize = true;
      this.LblFlexitime.Location = new System.Drawing.Point(330, 6);
      this.LblFlexitime.Name = "LblFlexitime";
      this.LblFlexitime.Size = new System.Drawing.Size(60, 15);
      this.LblFlexitime.TabIndex = 4;
      this.LblFlexitime.Text = "Flexitime:";
      // 
      // LblHolidaysValue
      // 
      this.LblHolidaysValue.AutoSize = true;
      this.LblHolidaysValue.Location = new System.Drawing.Point(295, 5);
      this.LblHolidaysValue.Name = "LblHolidaysValue";
      this.LblHolidaysValue.Size = new System.Drawing.Size(14, 15);
      this.LblHolidaysValue.TabIndex = 3;
      this.LblHolidaysValue.Text = "0";
      // 
      // LblHolidays
      // 
      this.LblHolidays.AutoSize = true;
      this.LblHolidays.Location = new System.Drawing.Point(155, 5);
      this.LblHolidays.Name = "LblHolidays";
      this.LblHolidays.Size = new System.Drawing.Size(57, 15);
      this.LblHolidays.TabIndex = 2;
      this.LblHolidays.Text = "Vacation:";
      // 
      // LblDaysValue
      // 
      this.LblDaysValue.AutoSize = true;
      this.LblDaysValue.Location = new System.Drawing.Point(107, 5);
      this.LblDaysValue.Name = "LblDaysValue";
      this.LblDaysValue.Size = new System.Drawing.Size(14, 15);
      this.LblDaysValue.TabIndex = 1;
      this.LblDaysValue.Text = "0";
      // 
      // LblDays
      // 
      this.LblDays.AutoSize = true;
      this.LblDays.Location = new System.Drawing.Point(12, 6);
      this.LblDays.Name = "LblDays";
      this.LblDays.Size = new System.Drawing.Size(45, 15);
      this.LblDays.TabIndex = 0;
      this.LblDays.Text = "Day(s):";
      // 
      // PnlDetailsTop
      // 
      this.PnlDetailsTop.BackColor = System.Drawing.Color.WhiteSmoke;
      this.PnlDetailsTop.Controls.Add(this.LblMonthSalaryValue);
      this.PnlDetailsTop.Controls.Add(this.LblMonthBreakShouldBe);
      this.PnlDetailsTop.Controls.Add(this.LblMonthWorkShouldBe);
      this.PnlDetailsTop.Controls.Add(this.LblMonthBreakOver);
      this.PnlDetailsTop.Controls.Add(this.LblMonthWorkOver);
      this.PnlDetailsTop.Controls.Add(this.LblMonthBreak);
      this.PnlDetailsTop.Controls.Add(this.LblMonthWork);
      this.PnlDetailsTop.Controls.Add(this.LblMonthSalary);
      this.PnlDetailsTop.Controls.Add(this.LblMonthShouldBe);
      this.PnlDetailsTop.Controls.Add(this.LblMonthOver);
      this.PnlDetailsTop.Controls.Add(this.LblMonthCurent);
      this.PnlDetailsTop.Controls.Add(this.LblDaySalaryBase);
      this.PnlDetailsTop.Controls.Add(this.LblDaySalaryValue);
      this.PnlDetailsTop.Controls.Add(this.LblDayBreakShouldBe);
      this.PnlDetailsTop.Controls.Add(this.LblDayWorkShouldBe);
      this.PnlDetailsTop.Controls.Add(this.LblDayBreakOver);
      this.PnlDetailsTop.Controls.Add(this.LblDayWorkOver);
      this.PnlDetailsTop.Controls.Add(this.LblDayBreak);
      this.PnlDetailsTop.Controls.Add(this.LblDayWork);
      this.PnlDetailsTop.Controls.Add(this.LblDaySalary);
      this.PnlDetailsTop.Controls.Add(this.LblDayShouldBe);
      this.PnlDetailsTop.Controls.Add(this.LblDayOver);
      this.PnlDetailsTop.Controls.Add(this.LblDayCurrent);
      this.PnlDetailsTop.Controls.Add(this.LblBreak);
      this.PnlDetailsTop.Controls.Add(this.LblWork);
      this.PnlDetailsTop.Controls.Add(this.LblMonth);
      this.PnlDetailsTop.Controls.Add(this.LblDay);
      this.PnlDetailsTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.PnlDetailsTop.Location = new System.Drawing.Point(0, 0);
      this.PnlDetailsTop.Name = "PnlDetailsTop";
      this.PnlDetailsTop.Size = new System.Drawing.Size(1000, 102);
      this.PnlDetailsTop.TabIndex = 3;
      // 
      // LblMonthSalaryValue
      // 
      this.LblMonthSalaryValue.AutoSize = true;
      this.LblMonthSalaryValue.Location = new System.Drawing.Point(861, 44);
      this.LblMonthSalaryValue.Name = "LblMonthSalaryValue";
      this.LblMonthSalaryValue.Size = new System.Drawing.Size(24, 15);
      this.LblMonthSalaryValue.TabIndex = 26;
      this.LblMonthSalaryValue.Text = "0,0";
      // 
      // LblMonthBreakShouldBe
      // 
      this.LblMonthBreakShouldBe.AutoSize = true;
      this.LblMonthBreakShouldBe.Location = new System.Drawing.Point(758, 70);
      this.LblMonthBreakShouldBe.Name = "LblMonthBreakShouldBe";
      this.LblMonthBreakShouldBe.Size = new System.Drawing.Size(38, 15);
      this.LblMonthBreakShouldBe.TabIndex = 25;
      this.LblMonthBreakShouldBe.Text = "00:00";
      // 
      // LblMonthWorkShouldBe
      // 
      this.LblMonthWorkShouldBe.AutoSize = true;
      this.LblMonthWorkShouldBe.Location = new System.Drawing.Point(758, 44);
      this.LblMonthWorkShouldBe.Name = "LblMonthWorkShouldBe";
      this.LblMonthWorkShouldBe.Size = new System.Drawing.Size(38, 15);
      this.LblMonthWorkShouldBe.TabIndex = 24;
      this.LblMonthWorkShouldBe.Text = "00:00";
      // 
      // LblMonthBreakOver
      // 
      this.LblMonthBreakOver.AutoSize = true;
      this.LblMonthBreakOver.Location = new System.Drawing.Point(678, 70);
      this.LblMonthBreakOver.Name = "LblMonthBreakOver";
      this.LblMonthBreakOver.Size = new System.Drawing.Size(38, 15);
      this.LblMonthBreakOver.TabIndex = 23;
      this.LblMonthBreakOver.Text = "00:00";
      // 
      // LblMonthWorkOver
      // 
      this.LblMonthWorkOver.AutoSize = true;
      this.LblMonthWorkOver.Location = new System.Drawing.Point(678, 44);
      this.LblMonthWorkOver.Name = "LblMonthWorkOver";
      this.LblMonthWorkOver.Size = new System.Drawing.Size(38, 15);
      this.LblMonthWorkOver.TabIndex = 22;
      this.LblMonthWorkOver.Text = "00:00";
      // 
      // LblMonthBreak
      // 
      this.LblMonthBreak.AutoSize = true;
      this.LblMonthBreak.Location = new System.Drawing.Point(598, 70);
      this.LblMonthBreak.Name = "LblMonthBreak";
      this.LblMonthBreak.Size = new System.Drawing.Size(38, 15);
      this.LblMonthBreak.TabIndex = 21;
      this.LblMonthBreak.Text = "00:00";
      // 
      // LblMonthWork
      // 
      this.LblMonthWork.AutoSize = true;
      this.LblMonthWork.Location = new System.Drawing.Point(598, 44);
      this.LblMonthWork.Name = "LblMonthWork";
      this.LblMonthWork.Size = new System.Drawing.Size(38, 15);
      this.LblMonthWork.TabIndex = 20;
      this.LblMonthWork.Text = "00:00";
      // 
      // LblMonthSalary
      // 
      this.LblMonthSalary.AutoSize = true;
      this.LblMonthSalary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblMonthSalary.ForeColor = System.Drawing.Color.White;
      this.LblMonthSalary.Location = new System.Drawing.Point(858, 11);
      this.LblMonthSalary.Name = "LblMonthSalary";
      this.LblMonthSalary.Size = new System.Drawing.Size(41, 15);
      this.LblMonthSalary.TabIndex = 19;
      this.LblMonthSalary.Text = "Salary";
      // 
      // LblMonthShouldBe
      // 
      this.LblMonthShouldBe.AutoSize = true;
      this.LblMonthShouldBe.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblMonthShouldBe.ForeColor = System.Drawing.Color.White;
      this.LblMonthShouldBe.Location = new System.Drawing.Point(758, 11);
      this.LblMonthShouldBe.Name = "LblMonthShouldBe";
      this.LblMonthShouldBe.Size = new System.Drawing.Size(63, 15);
      this.LblMonthShouldBe.TabIndex = 18;
      this.LblMonthShouldBe.Text = "Should be";
      // 
      // LblMonthOver
      // 
      this.LblMonthOver.AutoSize = true;
      this.LblMonthOver.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblMonthOver.ForeColor = System.Drawing.Color.White;
      this.LblMonthOver.Location = new System.Drawing.Point(678, 11);
      this.LblMonthOver.Name = "LblMonthOver";
      this.LblMonthOver.Size = new System.Drawing.Size(32, 15);
      this.LblMonthOver.TabIndex = 17;
      this.LblMonthOver.Text = "Over";
      // 
      // LblMonthCurent
      // 
      this.LblMonthCurent.AutoSize = true;
      this.LblMonthCurent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblMonthCurent.ForeColor = System.Drawing.Color.White;
      this.LblMonthCurent.Location = new System.Drawing.Point(598, 11);
      this.LblMonthCurent.Name = "LblMonthCurent";
      this.LblMonthCurent.Size = new System.Drawing.Size(47, 15);
      this.LblMonthCurent.TabIndex = 16;
      this.LblMonthCurent.Text = "Current";
      // 
      // LblDaySalaryBase
      // 
      this.LblDaySalaryBase.AutoSize = true;
      this.LblDaySalaryBase.Location = new System.Drawing.Point(383, 70);
      this.LblDaySalaryBase.Name = "LblDaySalaryBase";
      this.LblDaySalaryBase.Size = new System.Drawing.Size(24, 15);
      this.LblDaySalaryBase.TabIndex = 14;
      this.LblDaySalaryBase.Text = "0,0";
      // 
      // LblDaySalaryValue
      // 
      this.LblDaySalaryValue.AutoSize = true;
      this.LblDaySalaryValue.Location = new System.Drawing.Point(383, 44);
      this.LblDaySalaryValue.Name = "LblDaySalaryValue";
      this.LblDaySalaryValue.Size = new System.Drawing.Size(24, 15);
      this.LblDaySalaryValue.TabIndex = 13;
      this.LblDaySalaryValue.Text = "0,0";
      // 
      // LblDayBreakShouldBe
      // 
      this.LblDayBreakShouldBe.AutoSize = true;
      this.LblDayBreakShouldBe.Location = new System.Drawing.Point(280, 70);
      this.LblDayBreakShouldBe.Name = "LblDayBreakShouldBe";
      this.LblDayBreakShouldBe.Size = new System.Drawing.Size(38, 15);
      this.LblDayBreakShouldBe.TabIndex = 12;
      this.LblDayBreakShouldBe.Text = "00:00";
      // 
      // LblDayWorkShouldBe
      // 
      this.LblDayWorkShouldBe.AutoSize = true;
      this.LblDayWorkShouldBe.Location = new System.Drawing.Point(280, 44);
      this.LblDayWorkShouldBe.Name = "LblDayWorkShouldBe";
      this.LblDayWorkShouldBe.Size = new System.Drawing.Size(38, 15);
      this.LblDayWorkShouldBe.TabIndex = 11;
      this.LblDayWorkShouldBe.Text = "00:00";
      // 
      // LblDayBreakOver
      // 
      this.LblDayBreakOver.AutoSize = true;
      this.LblDayBreakOver.Location = new System.Drawing.Point(200, 70);
      this.LblDayBreakOver.Name = "LblDayBreakOver";
      this.LblDayBreakOver.Size = new System.Drawing.Size(38, 15);
      this.LblDayBreakOver.TabIndex = 10;
      this.LblDayBreakOver.Text = "00:00";
      // 
      // LblDayWorkOver
      // 
      this.LblDayWorkOver.AutoSize = true;
      this.LblDayWorkOver.Location = new System.Drawing.Point(200, 44);
      this.LblDayWorkOver.Name = "LblDayWorkOver";
      this.LblDayWorkOver.Size = new System.Drawing.Size(38, 15);
      this.LblDayWorkOver.TabIndex = 9;
      this.LblDayWorkOver.Text = "00:00";
      // 
      // LblDayBreak
      // 
      this.LblDayBreak.AutoSize = true;
      this.LblDayBreak.Location = new System.Drawing.Point(120, 70);
      this.LblDayBreak.Name = "LblDayBreak";
      this.LblDayBreak.Size = new System.Drawing.Size(38, 15);
      this.LblDayBreak.TabIndex = 8;
      this.LblDayBreak.Text = "00:00";
      // 
      // LblDayWork
      // 
      this.LblDayWork.AutoSize = true;
      this.LblDayWork.Location = new System.Drawing.Point(120, 44);
      this.LblDayWork.Name = "LblDayWork";
      this.LblDayWork.Size = new System.Drawing.Size(38, 15);
      this.LblDayWork.TabIndex = 7;
      this.LblDayWork.Text = "00:00";
      // 
      // LblDaySalary
      // 
      this.LblDaySalary.AutoSize = true;
      this.LblDaySalary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblDaySalary.ForeColor = System.Drawing.Color.White;
      this.LblDaySalary.Location = new System.Drawing.Point(380, 11);
      this.LblDaySalary.Name = "LblDaySalary";
      this.LblDaySalary.Size = new System.Drawing.Size(41, 15);
      this.LblDaySalary.TabIndex = 4;
      this.LblDaySalary.Text = "Salary";
      // 
      // LblDayShouldBe
      // 
      this.LblDayShouldBe.AutoSize = true;
      this.LblDayShouldBe.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblDayShouldBe.ForeColor = System.Drawing.Color.White;
      this.LblDayShouldBe.Location = new System.Drawing.Point(280, 11);
      this.LblDayShouldBe.Name = "LblDayShouldBe";
      this.LblDayShouldBe.Size = new System.Drawing.Size(63, 15);
      this.LblDayShouldBe.TabIndex = 3;
      this.LblDayShouldBe.Text = "Should be";
      // 
      // LblDayOver
      // 
      this.LblDayOver.AutoSize = true;
      this.LblDayOver.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblDayOver.ForeColor = System.Drawing.Color.White;
      this.LblDayOver.Location = new System.Drawing.Point(200, 11);
      this.LblDayOver.Name = "LblDayOver";
      this.LblDayOver.Size = new System.Drawing.Size(32, 15);
      this.LblDayOver.TabIndex = 2;
      this.LblDayOver.Text = "Over";
      // 
      // LblDayCurrent
      // 
      this.LblDayCurrent.AutoSize = true;
      this.LblDayCurrent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblDayCurrent.ForeColor = System.Drawing.Color.White;
      this.LblDayCurrent.Location = new System.Drawing.Point(120, 11);
      this.LblDayCurrent.Name = "LblDayCurrent";
      this.LblDayCurrent.Size = new System.Drawing.Size(47, 15);
      this.LblDayCurrent.TabIndex = 1;
      this.LblDayCurrent.Text = "Current";
      // 
      // LblBreak
      // 
      this.LblBreak.AutoSize = true;
      this.LblBreak.Location = new System.Drawing.Point(12, 70);
      this.LblBreak.Name = "LblBreak";
      this.LblBreak.Size = new System.Drawing.Size(39, 15);
      this.LblBreak.TabIndex = 6;
      this.LblBreak.Text = "Break";
      // 
      // LblWork
      // 
      this.LblWork.AutoSize = true;
      this.LblWork.Location = new System.Drawing.Point(12, 44);
      this.LblWork.Name = "LblWork";
      this.LblWork.Size = new System.Drawing.Size(35, 15);
      this.LblWork.TabIndex = 5;
      this.LblWork.Text = "Work";
      // 
      // LblMonth
      // 
      this.LblMonth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblMonth.ForeColor = System.Drawing.Color.White;
      this.LblMonth.Location = new System.Drawing.Point(503, 5);
      this.LblMonth.Name = "LblMonth";
      this.LblMonth.Size = new System.Drawing.Size(449, 26);
      this.LblMonth.TabIndex = 15;
      this.LblMonth.Text = "Month";
      this.LblMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LblDay
      // 
      this.LblDay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(125)))), ((int)(((byte)(175)))));
      this.LblDay.ForeColor = System.Drawing.Color.White;
      this.LblDay.Location = new System.Drawing.Point(12, 5);
      this.LblDay.Name = "LblDay";
      this.LblDay.Size = new System.Drawing.Size(464, 26);
      this.LblDay.TabIndex = 0;
      this.LblDay.Text = "Today";
      this.LblDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PnlDialog
      // 
      this.PnlDialog.Controls.Add(this.PnlMessage);
      this.PnlDialog.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PnlDialog.Location = new System.Drawing.Point(0, 0);
      this.PnlDialog.Name = "PnlDialog";
      this.PnlDialog.Size = new System.Drawing.Size(1000, 431);
      this.PnlDialog.TabIndex = 6;
      // 
      // PnlMessage
      // 
      this.PnlMessage.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.PnlMessage.BackColor = System.Drawing.Color.White;
      this.PnlMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PnlMessage.Controls.Add(this.BtnOK);
      this.PnlMessage.Controls.Add(this.PctIcon);
      this.PnlMessage.Controls.Add(this.LblMessage);
      this.PnlMessage.Location = new System.Drawing.Point(281, 108);
      this.PnlMessage.Name = "PnlMessage";
      this.PnlMessage.Size = new System.Drawing.Size(537, 177);
      this.PnlMessage.TabIndex = 0;
      // 
      // BtnOK
      // 
      this.BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.BtnOK.Location = new System.Drawing.Point(212, 141);
      this.BtnOK.Name = "BtnOK";
      this.BtnOK.Size = new System.Drawing.Size(110, 25);
      this.BtnOK.TabIndex = 3;
      this.BtnOK.Text = "OK";
      this.BtnOK.UseVisualStyleBackColor = true;
      this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
      // 
      // PctIcon
      // 
      this.PctIcon.Image = global::Timer.Properties.Resources.img_information_icon;
      this.PctIcon.InitialImage = global::Timer.Properties.Resources.img_information_icon;
      this.PctIcon.Location = new System.Drawing.Point(17, 21);
      this.PctIcon.Name = "PctIcon";
      this.PctIcon.Size = new System.Drawing.Size(56, 55);
      this.PctIcon.TabIndex = 1;
      this.PctIcon.TabStop = false;
      // 
      // LblMessage
      // 
      this.LblMessage.AutoEllipsis = true;
      this.LblMessage.Location = new System.Drawing.Point(79, 21);
      this.LblMessage.Name = "LblMessage";
      this.LblMessage.Size = new System.Drawing.Size(441, 106);
      this.LblMessage.TabIndex = 0;
      this.LblMessage.Text = "...";
      this.LblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // FrmUnit
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(1000, 431);
      this.Controls.Add(this.PnlTime);
      this.Controls.Add(this.PnlDialog);
      this.DoubleBuffered = true;
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.Name = "FrmUnit";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Unnaned";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmUnit_FormClosing);
      this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrmUnit_DragDrop);
      this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FrmUnit_DragEnter);
      this.Resize += new System.EventHandler(this.FrmUnit_Resize);
      this.PopTime.ResumeLayout(false);
      this.PnlTime.ResumeLayout(false);
      this.PnlDetailsDayCounters.ResumeLayout(false);
      this.PnlDetailsDayCounters.PerformLayout();
      this.PnlDetailsTop.ResumeLayout(false);
      this.PnlDetailsTop.PerformLayout();
      this.PnlDialog.ResumeLayout(false);
      this.PnlMessage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.PctIcon)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
