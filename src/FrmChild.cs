/*
 * Shows one month of time records from a ClassTimerFile as a list view with day and month summary
 * panels, and edits that data through dialogs, the clipboard and online begin, break and end
 * actions. Rows of the timer file (row 0 skipped) are copied into list items by FillListView, and
 * selected items are mapped back to internal dates by GetSelectedDatesFromListView. DisplayDayData
 * and DisplayMonthData then fill the summary labels from those dates. Online actions and
 * PerformCheckToday drive an in-form message panel that covers the list, using
 * m_tOnlineDialogState and the acknowledge flags. Closing and saving share flags with the parent
 * FrmTimer, so prompts such as Yes to all span every child window. SetLanguage must run before
 * counting special days or building titles, since it supplies the strings these compare with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Timer
{
	/// <summary>
	/// MDI child window for one timer file. Most menu-like actions reach it through PerformAction,
	/// and context menu and keyboard commands are forwarded to the parent's menu handlers, which
	/// call back into this form.
	/// </summary>
	public class FrmChild : Form
	{
		#region "Definitions"

		/// <summary>
		/// Commands the parent can request through PerformAction. Each value has a case there, and
		/// the explicit numbers keep the values fixed.
		/// </summary>
		public enum ActionType : int
		{
			NewMonth = 0,
			EditMonth = 1,
			BeginToday = 2,
			BreakToday = 3,
			ContinueToday = 4,
			EndToday = 5,
			EditDay = 6,
			EditBegin = 7,
			EditBreak = 8,
			EditEnd = 9,
			ActivateBreaks = 10,
			RemoveIndividualSettings = 11,
			Cut = 12,
			Copy = 13,
			Paste = 14,
			Undo = 15,
			GotoToday = 16,
			ShowStatistics = 17,
			CheckToday = 18,
			DeleteDay = 19,
			ShowSalary = 20,
			SaveChanges = 21,
			Print = 22,
			SetPassword = 23,
			RemovePassword = 24,
			ResizeListView = 25,
			FillListView = 26,
			UpdateTitles = 27,
			UpdateColors = 28,
			Refresh = 29,
			RefreshStartDate = 30,
			SetLanguage = 31
		};
		/// <summary>
		/// Which message the message panel shows. None means the time panel is visible. BtnOK_Click
		/// reacts differently to each of the other states.
		/// </summary>
		public enum OnlineDialogState : int
		{
			None = 0,
			BreakStarted = 1,
			WorkOver = 2,
			BreakOver = 3

		};
		#endregion

		#region "Private members"

		/// <summary>
		/// Language table that SetLanguage reads every localized text from, keyed by form name and
		/// control name.
		/// </summary>
		private ClassInit		m_tLanguage;
		/// <summary>
		/// Program options shared with the parent. Formats, hint switches, colors and the charset
		/// are read from it at the time of use, so changes made later take effect on the next
		/// refresh or save.
		/// </summary>
		private ClassOptions	m_tOptions;
		/// <summary>
		/// Per-form color set. It starts as a copy of the global colors, and PerformUpdateColors
		/// copies the global colors into it again.
		/// </summary>
		private ClassFormColors m_tFormColors;

		/// <summary>
		/// Data model of this window. It is passed by ref to the month and day dialogs, which read
		/// and store their values directly in it.
		/// </summary>
		public ClassTimerFile   m_tTimerFile;
		/// <summary>
		/// Parent window. It owns the save menu handlers and the shared close flags, and it removes
		/// this form's tab when the form closes.
		/// </summary>
		private FrmTimer		m_tFormParent;
		/// <summary>
		/// Header labels in a fixed order (day labels 0 to 4, month labels 5 to 9). They are left
		/// out of the general color pass and colored with the Header colors.
		/// </summary>
		private List<Label>		m_tlHeaderLabels;

		/// <summary>
		/// Localized texts set by SetLanguage. Only the four special-day names below are padded to
		/// the break column length.
		/// </summary>
		private string m_sMUnnamed;
		private string m_sMOpenFailed;
		private string m_sMSaveFailed;
		private string m_sMDeleteDay;
		private string m_sMSaveChanges;
		/// <summary>
		/// Compared for equality with break column cells in DisplayDayCounters, so it must keep the
		/// padding that SetLanguage applies.
		/// </summary>
		private string m_sMHoliday;
		private string m_sMIllness;
		private string m_sMFlexitime;
		private string m_sMHolidayByLand;
		private string m_sMToday;

		/// <summary>
		/// Texts and button captions for the in-form message panel.
		/// </summary>
		private string m_sMPauseMessage;
		private string m_sMWorkOverMessage;
		private string m_sMBreakOverMessage;
		private string m_sMOK;
		private string m_sMContinue;

		// Public members

		public TabPage m_tTabPage;

		/// <summary>
		/// Full path of the loaded or saved file. It is empty for an unnamed month and is cleared
		/// when a password prompt is cancelled.
		/// </summary>
		public string m_sFileName;
		public string m_sCharset;
		public string m_sFileDate;
		/// <summary>
		/// Display name without the modified marker: the file name with extension, or the unnamed
		/// text. Used in save prompts and as the print title.
		/// </summary>
		public string m_sTitle;

		/// <summary>
		/// Today's date in the internal date format, captured when the start date is refreshed.
		/// DisplayDayData shows live values only for the day equal to it.
		/// </summary>
		public string m_sStartDate;
		/// <summary>
		/// These four are filled by reference in PerformCheckToday and hold today's work, break and
		/// their over values as texts.
		/// </summary>
		public string m_sTodayWork;
		public string m_sTodayWorkOver;
		public string m_sTodayBreak;
		public string m_sTodayBreakOver;

		/// <summary>
		/// Set by every editing action, and cleared by a successful load or save or by a new month.
		/// It drives the "*" in the title and the save prompts.
		/// </summary>
		public bool   m_bIsModified;
		/// <summary>
		/// Salary columns and labels are shown while this is set. It starts from the options and is
		/// toggled by the ShowSalary action.
		/// </summary>
		public bool	  m_bShowSalary;

		// Private members

		private bool m_bTerminate;
		/// <summary>
		/// While m_bTerminate is set and this is not, FormClosing cancels the close. Both start
		/// false in the constructor.
		/// </summary>
		private bool m_bTerminateResponse;
		/// <summary>
		/// Once set, PerformCheckToday no longer shows the work-over alert. ResetAcknowledges
		/// clears it after any change to the day.
		/// </summary>
		private bool m_bWorkOverAcknowledged;
		/// <summary>
		/// Same as the work-over flag, but for the break-over alert.
		/// </summary>
		private bool m_bBreakOverAcknowledged;
		/// <summary>
		/// Makes the parent bring its window forward only once per alert. BtnOK_Click and
		/// ResetAcknowledges clear it again.
		/// </summary>
		private bool m_bWindowShown;
		/// <summary>
		/// Re-entry guard for LoadContent, which shows a modal password dialog that could start
		/// another load.
		/// </summary>
		private bool m_bInLoadingState;

		/// <summary>
		/// Current message panel state. ShowOnlineDialog refuses to switch from one non-None state
		/// to another.
		/// </summary>
		private OnlineDialogState m_tOnlineDialogState;
		#endregion

		#region "Methods"

		// ----------------------------------------------------------------------

		public FrmChild(Font tFont, ClassInit tLanguage, ref ClassOptions tOptions, FrmTimer tParent)
		{
			// Must run first, because every statement below touches designer controls.
			InitializeComponent();

			this.Font			= tFont;
			m_tLanguage			= tLanguage;
			m_tOptions			= tOptions;

			// The index comments give each label's position. Code that uses this list by index
			// depends on this order.
			m_tlHeaderLabels	= new List<Label> { 
					LblDay,						// 0
					LblDayCurrent,				// 1
					LblDayShouldBe,				// 2
					LblDayOver,					// 3
					LblDaySalary,				// 4
					LblMonth,					// 5
					LblMonthCurent,				// 6
					LblMonthShouldBe,			// 7
					LblMonthOver,				// 8
					LblMonthSalary				// 9
				};

			// Setup form color data as a copy of global colors with user
			// defined colors from load/save event.

			m_tFormColors   = m_tOptions.m_tFormColors.CreateCopy();
			// The header labels are registered as excluded and colored separately in
			// PerformUpdateColors.
			m_tFormColors.AddButtonPanel(PnlMessage);

			for (int i = 0; i < m_tlHeaderLabels.Count; i++) {
				m_tFormColors.AddExcludedControl(m_tlHeaderLabels[i]);
			}
			m_tFormColors.SetStrictExclude(true);

			// Timer file with correct encoding for file load/save events

			m_tTimerFile	= new ClassTimerFile(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset),
				false);

			// The timer file is created with the charset encoding from the options. SaveContent
			// and the exports set the charset again before writing, so a later change to the
			// option also applies.
			m_tTimerFile.EnableOldFiles(m_tOptions.m_bEnableOldFiles);

			m_tFormParent	= tParent;
			m_tTabPage		= null;

			m_bShowSalary	= m_tOptions.m_bUseSalary;
			// Sets label visibility and forces a column layout for the chosen salary mode before
			// the first fill.
			PerformShowSalary(m_bShowSalary);
			PerformUpdateColors();

			// All flags to false

			m_bTerminate				= false;
			m_bTerminateResponse		= false;
			m_bInLoadingState			= false;

			// Captures today's date so DisplayDayData can tell the live day apart from stored
			// days.
			PerformRefreshStartDate();
			PopTime.Font				= this.Font;
			ResetAcknowledges();

			m_tOnlineDialogState		= OnlineDialogState.None;

			// The day header is made taller than the small header labels by a DPI-scaled 9 pixels,
			// and the month header copies that height.
			LblDay.Height              = LblDayCurrent.Height + m_tOptions.CalcDPIValue(9);
			LblMonth.Height            = LblDay.Height;

			// Runs last. It sets the weekday names in the timer file and all message texts, which
			// later displays and titles rely on.
			SetLanguage();
		}
		// ----------------------------------------------------------------------

		private void FrmChild_Resize(object sender, EventArgs e)
		{
			// Passes false, so columns are only resized when the autosize option is on.
			SizeListViewColumns(false);
		}
		// ----------------------------------------------------------------------

		private void FrmChild_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing logic. Online files are saved without asking. Modified offline files are
			// prompted for unless the parent's save-all or terminate-all flags already decide the
			// answer.
			FrmMessageBox tMsgBox   = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);
			FrmMessageBox.MessageBoxResult tResult = FrmMessageBox.MessageBoxResult.MBR_NONE;

			// When the whole program is closing, or the parent marks a close of all children, the
			// prompt also offers Yes to all and No to all.
			bool bMDIChildClosing   = (e.CloseReason == CloseReason.MdiFormClosing
				|| m_tFormParent.m_bTerminateAllTemp);

			// Allowed by default. Every path that cancels the close clears it again, so the parent
			// can tell whether this child agreed to close.
			m_tFormParent.m_bTerminateAllowed = true;

			// Cancels the close while a termination request is pending without a response.
			if (m_bTerminate && !m_bTerminateResponse) {
				m_bTerminate						= true;
				m_tFormParent.m_bTerminateAllowed	= false;
				e.Cancel							= true;
				return;
			}

			// Online files never prompt. If auto-end is on and today's state still allows ending,
			// work is ended first. The file is then saved to its existing path, and the window
			// closes whatever the save returned.
			if (m_tTimerFile.IsOnlineFile()) {
				if (   m_tOptions.m_bOnlineAutoEnd
					&& GetOnlineState() == ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE)
				{
					PerformOnlineEnd();
				}
				// An online file with no name or with a deleted file is closed without saving.
				if (m_sFileName != "" && File.Exists(m_sFileName)) {
					SaveContent(m_sFileName);
				}
				m_tFormParent.RemoveMDIChildTab(this);
				e.Cancel	= false;
				return;
			}

			// After No to all (m_bTerminateAll), modified children close without a prompt and
			// without saving.
			if (m_bIsModified && !m_tFormParent.m_bTerminateAll) {
				if (!m_tFormParent.m_bSaveAll) {
					string sCaption = m_sMSaveChanges + m_sTitle;
					string sTitle   = ClassOptions.TIMER_TITLE + " - " + m_sTitle;
					if (bMDIChildClosing) {
						tResult = tMsgBox.DoMessageBox(sCaption, sTitle, FrmMessageBox.MessageBoxType.MBT_CONFIRMATION,
							FrmMessageBox.MessageBoxButtons.MBB_YES_YESTOALL_NO_NOTOALL_CANCEL);
					} else {
						tResult = tMsgBox.DoMessageBox(sCaption, sTitle, FrmMessageBox.MessageBoxType.MBT_CONFIRMATION,
							FrmMessageBox.MessageBoxButtons.MBB_YES_NO_CANCEL);
					}
					switch (tResult) {
						case FrmMessageBox.MessageBoxResult.MBR_YES:
							// Saving goes through the parent's Save menu handler, which can show
							// Save As. The m_bIsModified check below shows whether the save
							// happened.
							m_tFormParent.MenSave_Click(sender, e);
							break;
						// This child closes unsaved, and the flag makes every later child in this
						// close skip its prompt.
						case FrmMessageBox.MessageBoxResult.MBR_NOTOALL:
							m_tFormParent.m_bTerminateAll			= true;
							break;
						// Saves now, and sets m_bSaveAll so later children are saved without a
						// prompt.
						case FrmMessageBox.MessageBoxResult.MBR_YESTOALL:
							m_tFormParent.MenSave_Click(sender, e);
							m_tFormParent.m_bSaveAll				= true;
							break;
						// No or no answer: the window closes below without saving.
						default:
							break;
					}
				} else {
					// An earlier Yes to all applies, so this child is saved without asking.
					m_tFormParent.MenSave_Click(sender, e);
				}
				// Cancel, or a save that did not happen (Save As cancelled, or the save failed),
				// keeps the window open and stops the close round. It also clears m_bSaveAll, so a
				// Yes to all given earlier in this close round no longer applies.
				if (m_bIsModified && (tResult == FrmMessageBox.MessageBoxResult.MBR_CANCEL
					|| tResult == FrmMessageBox.MessageBoxResult.MBR_YES || m_tFormParent.m_bSaveAll)) {
					e.Cancel								= true;
					m_tFormParent.m_bTerminateAllowed		= false;
					m_tFormParent.m_bSaveAll				= false;
					return;
				}
			}
			// Detaches the tab from the parent before the form closes.
			m_tFormParent.RemoveMDIChildTab(this);
			e.Cancel = false;
		}
		// ----------------------------------------------------------------------
		// Implementation of drag and drop for time list view

		private void FrmChild_DragEnter(object sender, DragEventArgs e)
		{
			// Any dragged data is accepted as a copy. The parent's drop handler decides what to do
			// with it.
			e.Effect	= DragDropEffects.Copy;
		}
		// ----------------------------------------------------------------------

		private void FrmChild_DragDrop(object sender, DragEventArgs e)
		{
			// Drops on a child are handled the same way as drops on the main window.
			m_tFormParent.FrmTimer_DragDrop(sender, e);
		}
		// ----------------------------------------------------------------------

		private void LisTime_DoubleClick(object sender, EventArgs e)
		{
			// Editing goes through the parent so that it runs on the active child with the
			// parent's menu state.
			m_tFormParent.MenEditDay_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void LisTime_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects every item. Selection changes fire SelectedIndexChanged, which
			// updates the day panel.
			if (e.Control && !e.Shift && e.KeyCode == Keys.A) {

				for (int i = 0; i < LisTime.Items.Count; i++)
				{
					LisTime.Items[i].Selected = true;
				}
				return;
			}
			// Ctrl+Shift+A inverts the selection of each item.
			if (e.Control && e.Shift && e.KeyCode == Keys.A) {

				for (int i = 0; i < LisTime.Items.Count; i++)
				{
					LisTime.Items[i].Selected = !LisTime.Items[i].Selected;
				}
				return;
			}
			// Delete, Ctrl+C, Ctrl+X and Ctrl+V reuse the context menu handlers, which forward to
			// the parent. They therefore behave exactly like the menu items.
			if (!e.Control && !e.Shift && e.KeyCode == Keys.Delete) {
				PopDeleteDay_Click(sender, e);
				return;
			}
			if (e.Control && !e.Shift && e.KeyCode == Keys.C) {
				PopCopy_Click(sender, e);
				return;
			}
			if (e.Control && !e.Shift && e.KeyCode == Keys.X) {
				PopCut_Click(sender, e);
				return;
			}
			if (e.Control && !e.Shift && e.KeyCode == Keys.V) {
				PopPaste_Click(sender, e);
				return;
			}
			// Shift+Enter opens the day editor, the same as a double click. Keys.Enter and
			// Keys.Return are the same key value.
			if (!e.Control && e.Shift) {
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return) {
					LisTime_DoubleClick(sender, e);
					return;
				}
			}
		}
		// ----------------------------------------------------------------------

		private void PopEditBegin_Click(object sender, EventArgs e)
		{
			m_tFormParent.MenEditBegin_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void PopEditBreaks_Click(object sender, EventArgs e)
		{
			m_tFormParent.MenEditBreaks_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void PopEditEnd_Click(object sender, EventArgs e)
		{
			m_tFormParent.MenEditEnd_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void PopDeleteDay_Click(object sender, EventArgs e)
		{
			m_tFormParent.MenDeleteDay_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void PopCut_Click(object sender, EventArgs e)
		{
			m_tFormParent.MenCut_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void PopCopy_Click(object sender, EventArgs e)
		{
			m_tFormParent.MenCopy_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void PopPaste_Click(object sender, EventArgs e)
		{
			m_tFormParent.MenPaste_Click(sender, e);
		}
		// ----------------------------------------------------------------------

		private void LisTime_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the first selected date is shown. With no selection, the day panel keeps its
			// previous content.
			string[] saDates = GetSelectedDatesFromListView();
			if (saDates.Length != 0) {
				DisplayDayData(saDates[0]);
			}
		}
		// ----------------------------------------------------------------------

		private void BtnOK_Click(object sender, EventArgs e)
		{
			// The panel button ends the break when the panel is the pause message. On success,
			// PerformOnlineBreakEnd already closes the panel itself.
			if (m_tOnlineDialogState == OnlineDialogState.BreakStarted) {
				PerformOnlineBreakEnd();
			}
			// Acknowledging stops PerformCheckToday from showing the same alert again until
			// ResetAcknowledges runs.
			if (m_tOnlineDialogState == OnlineDialogState.WorkOver) {
				m_bWorkOverAcknowledged = true;
			}
			if (m_tOnlineDialogState == OnlineDialogState.BreakOver) {
				m_bBreakOverAcknowledged = true;
			}
			// Cleared so the next alert brings the program window forward again.
			m_bWindowShown = false;
			// The panel closes even if ending the break failed.
			CloseOnlineDialog();
		}
		// ----------------------------------------------------------------------

		public void CreateContent(int iYear, int iMonth, bool bIsOnlineFile)
		{
			// Builds a new month without showing the month dialog. The dialog's default values for
			// the given month are stored straight into the freshly populated file.
			FrmMonth tMonthForm = new FrmMonth(Font, m_tLanguage, m_tOptions, ref m_tTimerFile);
			// PopulateNew must come before StoreValues, otherwise the stored month settings would
			// apply to rows that are then replaced.
			m_tTimerFile.PopulateNew(iYear, iMonth);
			tMonthForm.InitNewMonth(iMonth, iYear);
			tMonthForm.StoreValues();

			FillListView();
			// New content starts unmodified.
			m_bIsModified   = false;
			m_tTimerFile.SetIsOnlineFile(bIsOnlineFile);
		}
		// ----------------------------------------------------------------------

		public bool LoadContent(string sFileName)
		{
			// Loads a file, asking for the password in a loop while the file reports a wrong
			// password. It returns true only when loading finished, and it shows an error for any
			// failure other than a cancelled password prompt.
			FrmMessageBox tMsgBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);
			FrmPassword tPassword      = new FrmPassword(Font, m_tLanguage, m_tOptions);

			bool bResult          = false;

			// Avoid recursive entries

			if (m_bInLoadingState) {
				return false;
			}
			m_bInLoadingState       = true;

			ClassTimerFile.TFIL_LOADSTATE tLoadState;

			tPassword.SetAsChangeDialog(false);
			tPassword.SetTitle(sFileName);
			// The first attempt uses the password the timer file holds at this moment.
			tLoadState              = m_tTimerFile.LoadTimerFile(sFileName);

			// First try, may be an empty password

			m_tTimerFile.SetPassword("");

			// Last password wrong -> ask for a correct one

			while (tLoadState == ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS) {
				// Set during the prompt so the file name is known while the dialog is open.
				m_sFileName = sFileName;
				if (tPassword.ShowDialog(m_tFormParent) == DialogResult.OK) {
					m_tTimerFile.SetPassword(tPassword.GetPassword());
					// Each OK retries the load with the entered password. A wrong password keeps
					// the loop going.
					tLoadState = m_tTimerFile.LoadTimerFile(sFileName);
				} else {
					// No input -> stop loading
					tLoadState = ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS;
					m_tTimerFile.SetPassword("");
					m_sFileName = "";
					break;
				}
			}

			// Evaluate success

			if (tLoadState == ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE) {
				// Success order: rebuild the list, set titles from the new name, select today,
				// then recompute the summaries.
				m_bIsModified           = false;
				m_sFileName             = sFileName;

				FillListView();
				PerformUpdateTitles();
				PerformGotoToday();
				PerformRefresh();

				bResult = true;

			}

			// A cancelled password prompt is silent. Any other failure shows the open error, with
			// the file name inserted at {0}, and clears the password.
			switch (tLoadState)
			{
				case ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE:
					break;
				case ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS:
					break;
				default:
					string sMsg = string.Format(m_sMOpenFailed, sFileName);
					tMsgBox.DoMessageBox(sMsg, FrmMessageBox.MessageBoxType.MBT_ERROR);
					m_tTimerFile.SetPassword("");
					break;
			}
			// Always reset before returning, so the next load is not blocked.
			m_bInLoadingState       = false;
			return bResult;
		}
		// ----------------------------------------------------------------------
		// If a save action fails, shows the corresponding error message
		// otherwise the message is empty. "m_bIsModified" flag is cleared.

		public bool SaveContent(string sFileName)
		{
			FrmMessageBox tMsgBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);

			// The charset comes from the current options on every save, so changing the option
			// changes the encoding of the next save.
			m_tTimerFile.SetCharset(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

			if (m_tTimerFile.SaveTimerFile(sFileName)) {
				m_bIsModified = false;
				m_sFileName = sFileName;
				// A successful save removes the "*" and adopts the new name, so Save As to another
				// path renames the window.
				PerformUpdateTitles();
			} else {
				string sMsg = string.Format(m_sMSaveFailed, sFileName);
				tMsgBox.DoMessageBox(
					sMsg,
					FrmMessageBox.MessageBoxType.MBT_ERROR);
				// The failure message has the file name inserted at {0}. The modified flag stays
				// set, which FormClosing uses to detect a save that did not happen.
				return false;
			}
			return true;
		}
		// ----------------------------------------------------------------------
		// If a save action fails, shows the corresponding error message
		// otherwise the message is empty.

		public bool ExportContentToCSV(string sFileName)
		{
			FrmMessageBox tMsgBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);

			m_tTimerFile.SetCharset(
				m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

			// Both arrays have one slot per list column. FillHeaderAndFooter fills only footer
			// slots 0 to 4, and the rest stay null.
			string[] saHeaderRow = new string[ClassOptions.TIMER_COL_COUNT];
			string[] saFooterRow = new string[ClassOptions.TIMER_COL_COUNT];

			FillHeaderAndFooter(ref saHeaderRow, ref saFooterRow);

			// Whether the salary column is written follows the on-screen salary setting.
			if (!m_tTimerFile.SaveTimerFileCSV(sFileName, saHeaderRow, saFooterRow, m_bShowSalary)) {
				string sMsg = string.Format(m_sMSaveFailed, sFileName);
				tMsgBox.DoMessageBox(
					sMsg,
					FrmMessageBox.MessageBoxType.MBT_ERROR);
				return false;
			}
			return true;
		}
		// ----------------------------------------------------------------------
		// If a save action fails, shows the corresponding error message
		// otherwise the message is empty.

		public bool ExportContentToHTML(string sFileName)
		{
			FrmMessageBox tMsgBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);

			m_tTimerFile.SetCharset(
				m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

			string[] saHeaderRow = new string[ClassOptions.TIMER_COL_COUNT];
			string[] saFooterRow = new string[ClassOptions.TIMER_COL_COUNT];
			// Same header and footer as the CSV export. Only the writer differs.
			FillHeaderAndFooter(ref saHeaderRow, ref saFooterRow);

			if (!m_tTimerFile.SaveTimerFileHTML(sFileName, saHeaderRow, saFooterRow, m_bShowSalary)) {
				string sMsg = string.Format(m_sMSaveFailed, sFileName);
				tMsgBox.DoMessageBox(
					sMsg,
					FrmMessageBox.MessageBoxType.MBT_ERROR);
				return false;
			}
			return true;
		}
		// ----------------------------------------------------------------------

		private void FillHeaderAndFooter(ref string[] saHeaderRow, ref string[] saFooterRow)
		{
			// Any exception, for example fewer list columns than TIMER_COL_COUNT, is swallowed.
			// The arrays then stay partly filled and the export still runs.
			try {
				// Header row

				for (int i = 0; i < ClassOptions.TIMER_COL_COUNT; i++) {
					// The header takes the localized column titles currently shown in the list.
					saHeaderRow[i] = LisTime.Columns[i].Text;
				}

				// Footer row

				saFooterRow[0] = LblDays.Text + " " + LblDaysValue.Text;
				// Each footer cell joins a counter label and its value, such as "Vacation: 3
				// (25)".
				saFooterRow[1] = LblHolidays.Text + " " + LblHolidaysValue.Text;
				saFooterRow[2] = LblFlexitime.Text + " " + LblFlexitimeValue.Text;
				saFooterRow[3] = LblIllness.Text + " " + LblIllnessValue.Text;
				saFooterRow[4] = LblHolidaysByLand.Text + " " + LblHolidaysByLandValue.Text;
			}
			catch (Exception)
			{
			}
		}
		// ----------------------------------------------------------------------
		// Creates a backup file in the same folder, named after the file with
		// a timestamp appended before the extension.

		public bool BackupContent()
		{
			// Unnamed windows and files that no longer exist on disk produce no backup.
			if (m_sFileName == "" || !File.Exists(m_sFileName)) {
				return false;
			}
			try {
				string sPath;
				string sBase		= Path.GetFileNameWithoutExtension(m_sFileName);
				string sExt;
				string sDir		= Path.GetDirectoryName(m_sFileName);

				// Adds the separator so that the directory and base name join into a valid path.
				sDir				= m_tOptions.AddPathSeparator(sDir);
				sExt				= Path.GetExtension(m_sFileName);
				// The backup goes next to the file as base name, timestamp and extension. For
				// example, "month.atf" becomes "month", then the TIMER_DATETIME_BACKUP text, then
				// ".atf".
				sPath				= sDir
										+ sBase
										+ DateTime.Now.ToString(ClassOptions.TIMER_DATETIME_BACKUP)
										+ sExt;
				// Overwrites an existing file with the same name, so two backups with the same
				// timestamp text keep only the later one.
				File.Copy(m_sFileName, sPath, true);
			}
			catch (Exception){
				// Any copy or path error is reported only as false, without a message.
				return false;
			}
			return true;
		}
		// ----------------------------------------------------------------------

		public ClassTimerFile.TFIL_ONLINESTATE GetOnlineState()
		{
			// Thin pass-throughs that let the parent query and switch the online mode without
			// touching m_tTimerFile directly.
			return m_tTimerFile.GetOnlineState();
		}
		// ----------------------------------------------------------------------

		public bool IsOnlineFile()
		{
			return m_tTimerFile.IsOnlineFile();
		}
		// ----------------------------------------------------------------------

		public void SetIsOnlineFile(bool bIsOnlineFile)
		{
			m_tTimerFile.SetIsOnlineFile(bIsOnlineFile);
		}
		// ----------------------------------------------------------------------

		public void EnableSupervisorLock(bool bEnableLock)
		{
			// Acts only when the requested state differs from the current one: enabled menu with
			// lock true, or disabled menu with lock false. Repeated calls with the same value
			// change nothing.
			if (PopTime.Enabled == bEnableLock) {
				PopTime.Enabled		= !bEnableLock;	// Popup and accelerator keys

				// For online files, locking sets the file password to the supervisor constant and
				// the supervisor key to the password from the options. Unlocking clears both.
				if (IsOnlineFile()) {
					if (bEnableLock) {
						m_tTimerFile.SetPassword(ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY);
						m_tTimerFile.SetSupervisorKey(m_tOptions.m_sSupervisorPassword);
					} else {
						m_tTimerFile.SetPassword("");
						m_tTimerFile.SetSupervisorKey("");
					}
				}
			}
		}
		// ----------------------------------------------------------------------

		public bool PerformAction(ActionType tAction)
		{
			// Runs one command. Commands with a bool result return it. All others return true.
			switch (tAction)
			{
				case ActionType.NewMonth:
					return PerformNewMonth();
				case ActionType.EditMonth:
					return PerformEditMonth();
				case ActionType.BeginToday:
					return PerformOnlineBegin();
				case ActionType.BreakToday:
					return PerformOnlineBreakStart();
				case ActionType.ContinueToday:
					return PerformOnlineBreakEnd();
				case ActionType.EndToday:
					return PerformOnlineEnd();
				case ActionType.EditDay:
					return PerformEditDay(ActionType.EditDay);
				case ActionType.EditBegin:
					return PerformEditDay(ActionType.EditBegin);
				case ActionType.EditBreak:
					return PerformEditDay(ActionType.EditBreak);
				case ActionType.EditEnd:
					return PerformEditDay(ActionType.EditEnd);
				case ActionType.ActivateBreaks:
					// The undo buffer is filled before the bulk change so PerformUndo can restore
					// the previous state.
					m_tTimerFile.FillUndoBuffer();
					m_tTimerFile.ActivateAllBreaks(true);
					break;
				case ActionType.RemoveIndividualSettings:
					m_tTimerFile.FillUndoBuffer();
					m_tTimerFile.RemoveAllIndividualSettings();
					break;
				case ActionType.Cut:
					return PerformCut();
				case ActionType.Copy:
					return PerformCopy();
				case ActionType.Paste:
					return PerformPaste();
				case ActionType.Undo:
					return PerformUndo();
				case ActionType.GotoToday:
					return PerformGotoToday();
				case ActionType.ShowStatistics:
					PerformShowStatistics();
					break;
				case ActionType.CheckToday:
					return PerformCheckToday();
				case ActionType.DeleteDay:
					PerformDeleteDay();
					break;
				case ActionType.ShowSalary:
					// Toggles: each ShowSalary action flips the current setting.
					PerformShowSalary(!m_bShowSalary);
					break;
				case ActionType.SaveChanges:
					return PerformSaveChanges();
				case ActionType.Print:
					PerformPrint();
					break;
				case ActionType.SetPassword:
					PerformSetPassword();
					break;
				case ActionType.RemovePassword:
					PerformRemovePassword();
					break;
				case ActionType.FillListView:
					FillListView();
					break;
				case ActionType.ResizeListView:
					SizeListViewColumns(false);
					break;
				case ActionType.UpdateTitles:
					PerformUpdateTitles();
					break;
				case ActionType.UpdateColors:
					PerformUpdateColors();
					break;
				case ActionType.Refresh:
					PerformRefresh();
					break;
				case ActionType.RefreshStartDate:
					PerformRefreshStartDate();
					break;
				case ActionType.SetLanguage:
					SetLanguage();
					break;
			}
			return true;
		}
		// ----------------------------------------------------------------------

		private bool PerformNewMonth()
		{
			// The dialog starts at the current month and year. On OK the chosen month and year are
			// read back, because the user may change them.
			FrmMonth tMonthForm = new FrmMonth(Font, m_tLanguage, m_tOptions, ref m_tTimerFile);
			int iCurMonth   = DateTime.Now.Month;
			int iCurYear    = DateTime.Now.Year;
			tMonthForm.InitNewMonth(iCurMonth, iCurYear);

			if (!m_bShowSalary) {
				tMonthForm.HideSalaryFields();
			}

			if (tMonthForm.ShowDialog() == DialogResult.OK) {
				tMonthForm.GetDate(ref iCurMonth, ref iCurYear);
				// Populating before StoreValues makes the dialog's settings apply to the new rows.
				m_tTimerFile.PopulateNew(iCurYear, iCurMonth);
				tMonthForm.StoreValues();
				FillListView();
				m_bIsModified = false;
				// A new month is unnamed, so PerformUpdateTitles shows the unnamed text and the
				// first save needs a file name.
				m_sFileName   = "";
				m_sTitle      = "";
				PerformUpdateTitles();
				return true;
			}
			// Cancel leaves the file and the window untouched.
			return false;
		}
		// ----------------------------------------------------------------------

		private bool PerformEditMonth()
		{
			FrmMonth tMonthForm = new FrmMonth(Font, m_tLanguage, m_tOptions, ref m_tTimerFile);

			tMonthForm.InitExistingMonth();

			if (!m_bShowSalary) {
				tMonthForm.HideSalaryFields();
			}

			if (tMonthForm.ShowDialog() == DialogResult.OK) {
				// The undo buffer is filled only after OK, so a cancelled dialog leaves the
				// previous undo state in place.
				m_tTimerFile.FillUndoBuffer();
				tMonthForm.StoreValues();
				m_bIsModified = true;
				FillListView();
				PerformRefresh();
				return true;
			}
			return false;
		}
		// ----------------------------------------------------------------------

		private bool PerformEditDay(ActionType tAction)
		{
			FrmDay tFormDay = new FrmDay(Font, m_tLanguage, m_tOptions, ref m_tTimerFile);

			string[] saDates = GetSelectedDatesFromListView();
			// Without a selection there is nothing to edit, and no dialog is shown.
			if (saDates.Length == 0) {
				return false;
			}
			// If today is among the selected dates, the start date is refreshed so DisplayDayData
			// keeps treating it as the live day after midnight.
			for (int i = 0; i < saDates.Length; i++) {
				if (saDates[i] == DateTime.Now.ToString(ClassTimerFile.CTIM_DATEFORMAT_INTERNAL)) {
					PerformRefreshStartDate();
					break;
				}
			}
			// The dialog is filled from the first selected date only.
			tFormDay.GetDayValues(saDates[0]);

			// The begin, break and end variants limit the dialog to that part of the day.
			if (tAction == ActionType.EditBegin) {
				tFormDay.EditBeginOnly();
			}
			if (tAction == ActionType.EditBreak) {
				tFormDay.EditBreakOnly();
			}
			if (tAction == ActionType.EditEnd) {
				tFormDay.EditEndOnly();
			}
			if (tFormDay.ShowDialog(this) == DialogResult.OK) {
				m_tTimerFile.FillUndoBuffer();
				// On OK the same dialog values are written to every selected date. Selecting three
				// days copies the first day's edited values to all three.
				for (int i = 0; i < saDates.Length; i++) {
					tFormDay.SetDayValues(saDates[i]);
				}
				m_bIsModified = true;
				FillListView();
				PerformUpdateTitles();
				// Any edit can change over values, so alerts are re-armed.
				ResetAcknowledges();
				PerformRefresh();
				// FillListView may add or remove items, so the selection is restored by date
				// afterwards.
				SetSelectedDatesInListView(saDates);
			}
			return true;
		}
		// ----------------------------------------------------------------------

		public bool PerformOnlineBegin()
		{
			bool bResult;

			// The undo buffer is filled before the attempt, even if the timer file refuses to
			// begin.
			m_tTimerFile.FillUndoBuffer();
			bResult = m_tTimerFile.SetOnlineBegin();

			if (bResult) {
				// A begin replaces any message that is showing, and acknowledges are reset for the
				// new day.
				if (m_tOnlineDialogState != OnlineDialogState.None) {
					CloseOnlineDialog();
				}
				ResetAcknowledges();
				m_bIsModified = true;
				PerformRefreshStartDate();
			}
			return bResult;
		}
		// ----------------------------------------------------------------------

		public bool PerformOnlineBreakStart()
		{
			bool bResult;

			m_tTimerFile.FillUndoBuffer();
			bResult = m_tTimerFile.SetOnlineBreakStart();

			// If starting the break fails, both alerts end up acknowledged. On success,
			// ResetAcknowledges below clears both again.
			m_bWorkOverAcknowledged = true;
			m_bBreakOverAcknowledged = !bResult;

			if (bResult) {
				if (m_tOnlineDialogState != OnlineDialogState.None) {
					CloseOnlineDialog();
				}
				if (m_tOptions.m_bOnlineBreakDialog) {
					// Shows the pause panel with a Continue button. Pressing it in BtnOK_Click
					// ends the break.
					ShowOnlineDialog(m_sMPauseMessage, m_sMContinue, OnlineDialogState.BreakStarted);
				}
				ResetAcknowledges();
				m_bIsModified = true;
				PerformRefreshStartDate();
			}
			return bResult;
		}
		// ----------------------------------------------------------------------

		public bool PerformOnlineBreakEnd()
		{
			bool bResult;

			m_tTimerFile.FillUndoBuffer();
			bResult = m_tTimerFile.SetOnlineBreakEnd();

			// If ending the break fails, both alerts end up acknowledged. On success,
			// ResetAcknowledges below clears both again.
			m_bBreakOverAcknowledged = true;
			m_bWorkOverAcknowledged = !bResult;

			if (bResult) {
				if (m_tOnlineDialogState != OnlineDialogState.None) {
					CloseOnlineDialog();
				}
				// Ending a break changes the listed break columns, so the list is rebuilt and the
				// parent updates its settings for this child.
				FillListView();
				m_bIsModified = true;
				PerformUpdateTitles();
				ResetAcknowledges();
				m_tFormParent.UpdateMDIChildSettings(this);
			}
			return bResult;
		}
		// ----------------------------------------------------------------------

		public bool PerformOnlineEnd()
		{
			bool bResult;

			m_tTimerFile.FillUndoBuffer();
			// Returns the timer file's result. Only on success are the panel closed and the file
			// marked modified.
			bResult = m_tTimerFile.SetOnlineEnd();

			if (bResult) {
				if (m_tOnlineDialogState != OnlineDialogState.None) {
					CloseOnlineDialog();
				}
				ResetAcknowledges();
				m_bIsModified = true;
			}
			return bResult;
		}
		// ----------------------------------------------------------------------

		private bool PerformCut()
		{
			ClassTimerDay tDay = new ClassTimerDay(m_tTimerFile.GetCharset());
			string[] saDates   = GetSelectedDatesFromListView();

			// The undo buffer is filled before copying, so the deletions below can be undone.
			m_tTimerFile.FillUndoBuffer();

			// Days are deleted only after they were put on the clipboard. No selection means no
			// copy and no deletion.
			if (!PerformCopy()) {
				return false;
			}

			for (int i = 0; i < saDates.Length; i++) {
				m_tTimerFile.DeleteDay(saDates[i]);
			}
			ResetAcknowledges();
			m_bIsModified = true;
			return true;
		}
		// ----------------------------------------------------------------------

		private bool PerformCopy()
		{
			ClassTimerDay tDay  = new ClassTimerDay(m_tTimerFile.GetCharset());
			string[] saDates    = GetSelectedDatesFromListView();
			// Lines are joined with TIMER_LINEFEED and there is no separator after the last one.
			// Three dates give "day1", separator, "day2", separator, "day3".
			StringBuilder sbText= new StringBuilder("");

			if (saDates.Length == 0) {
				return false;
			}
			for (int i = 0; i < saDates.Length; i++) {
				m_tTimerFile.GetDay(saDates[i], ref tDay);
				sbText.Append(tDay.ToClipboardText());
				if (i < saDates.Length - 1) {
					sbText.Append(ClassOptions.TIMER_LINEFEED);
				}
			}
			// The clipboard text is replaced in full.
			Clipboard.SetText(sbText.ToString());
			return true;
		}
		// ----------------------------------------------------------------------

		private bool PerformPaste()
		{
			ClassTimerDay tDay	= new ClassTimerDay(m_tTimerFile.GetCharset());
			string[] saDates	= GetSelectedDatesFromListView();
			string[] saLines;

			string sText		= Clipboard.GetText();
			int iLine			= 0;
			bool bWasModified	= false;

			// An empty clipboard or no selected dates ends the paste before the undo buffer is
			// touched.
			if (   sText == null
				|| sText == ""
				|| saDates.Length == 0)
			{
				return false;
			}
			m_tTimerFile.FillUndoBuffer();
			// Lines are split on the first character of TIMER_LINEFEED.
			saLines				= sText.Split(new char[]{ClassOptions.TIMER_LINEFEED[0]});
			for (int i = 0; i < saDates.Length; i++) {
				if (tDay.FromClipboardText(saLines[iLine])) {
					// The old day is deleted before the parsed day is set into its place.
					m_tTimerFile.DeleteDay(saDates[i]);
					m_tTimerFile.SetDay(saDates[i], tDay, false);
					if (iLine + 1 < saLines.Length) {
						iLine++;
					}
					bWasModified = true;
				}
			}
			if (bWasModified) {
				ResetAcknowledges();
				m_bIsModified = true;
			}
			// True only if at least one date received pasted data.
			return bWasModified;
		}
		// ----------------------------------------------------------------------

		public bool PerformUndo()
		{
			// Only the file data is restored here. The view is not rebuilt in this method.
			return m_tTimerFile.RestoreUndoBuffer();
		}
		// ----------------------------------------------------------------------

		private void PerformShowStatistics()
		{
			FrmStatistics tFormStatistics   =
				new FrmStatistics(Font, m_tLanguage, ref m_tOptions, m_sFileName, m_tTimerFile);

			tFormStatistics.ShowDialog();
			// The dialog's final position and maximized state are written back to the options.
			m_tOptions.m_tStatisticsPos.GetFromForm(tFormStatistics, tFormStatistics.m_bWasMaximized);
		}
		// ----------------------------------------------------------------------

		private bool PerformGotoToday()
		{
			int iBegin  = -1;
			int iEnd    = -1;
			string sDate= "";

			// Selects the row of the date the timer file reports as today. It returns false when
			// the file has no today entry.
			if (m_tTimerFile.GetToday(ref iBegin, ref iEnd, ref sDate))	{
				SelectDateInListView(sDate);
				return true;
			}
			return false;
		}
		// ----------------------------------------------------------------------

		private bool PerformCheckToday()
		{
			string sDate		= "";
			string sSalary		= "";
			int iBegin			= -1;
			int iEnd			= -1;

			// Fills the public today fields. If the file has no values for today, both alerts are
			// marked acknowledged so none fires, and false is returned.
			if (!m_tTimerFile.GetTodayValues(ref sDate, ref m_sTodayWork, ref m_sTodayBreak,
				ref m_sTodayWorkOver, ref m_sTodayBreakOver, ref sSalary, ref iBegin, ref iEnd))
			{
				m_bBreakOverAcknowledged = true;
				m_bWorkOverAcknowledged = true;
				return false;
			}

			// Work or pause over

			if (m_tOnlineDialogState == OnlineDialogState.BreakStarted) {
				// While the pause panel is showing, its text is refreshed with the current break
				// length on every check.
				LblMessage.Text	= m_sMPauseMessage + " (" + m_sTodayBreak + ")";
			}
			// An alert fires only while its hint is switched on and it is unacknowledged and the
			// over value is neither the zero default nor starts with '-'. In other words, only a
			// positive overtime raises it.
			if (m_tOptions.m_bOnlineWorkHint && !m_bWorkOverAcknowledged
				&& m_sTodayWorkOver != ClassTimerFile.CTIM_ZERODEFAULT
				&& m_sTodayWorkOver[0] != '-')
			{
				// The return value is ignored. When another message is already showing,
				// ShowOnlineDialog refuses, so this alert waits until that panel closes.
				ShowOnlineDialog(m_sMWorkOverMessage + " (" + m_sTodayWorkOver + ")", m_sMOK, OnlineDialogState.WorkOver);
				// The program window is brought forward only once per alert round. m_bWindowShown
				// is cleared by BtnOK_Click and ResetAcknowledges.
				if (!m_bWindowShown) {
					m_tFormParent.ShowProgramWindow(true);
					m_bWindowShown = true;
				}
			}
			if (m_tOptions.m_bOnlineBreakHint && !m_bBreakOverAcknowledged
				&& m_sTodayBreakOver != ClassTimerFile.CTIM_ZERODEFAULT
				&& m_sTodayBreakOver[0] != '-')
			{
				// Same rule as the work-over alert. It cannot replace a work-over message that is
				// already showing.
				ShowOnlineDialog(m_sMBreakOverMessage + " (" + m_sTodayBreakOver + ")", m_sMOK, OnlineDialogState.BreakOver);
				if (!m_bWindowShown) {
					m_tFormParent.ShowProgramWindow(true);
					m_bWindowShown = true;
				}
			}
			return true;
		}
		// ----------------------------------------------------------------------

		private void PerformDeleteDay()
		{
			FrmMessageBox		tMsgBox	= new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);
			FrmMessageBox.MessageBoxResult tResult = FrmMessageBox.MessageBoxResult.MBR_NONE;
			string[]			saDates;
			string				sDate	= "";
			saDates						= GetSelectedDatesFromListView();

			if (saDates.Length == 0) {
				return;
			}
			// One undo fill covers all deletions of this call.
			m_tTimerFile.FillUndoBuffer();

			for (int i = 0; i < saDates.Length; i++) {
				sDate = saDates[i];
				// After Yes to all, the remaining dates are deleted without asking.
				if (tResult != FrmMessageBox.MessageBoxResult.MBR_YESTOALL) {
					string sMsg = m_sMDeleteDay + sDate;
					tResult		= tMsgBox.DoMessageBox(sMsg,
						FrmMessageBox.MessageBoxType.MBT_CONFIRMATION,
						FrmMessageBox.MessageBoxButtons.MBB_YES_YESTOALL_NO_CANCEL);
					// Cancel stops the loop. Days already deleted stay deleted, and the list is
					// still rebuilt below.
					if (tResult == FrmMessageBox.MessageBoxResult.MBR_CANCEL) {
						break;
					}
					// No skips only this date.
					if (tResult == FrmMessageBox.MessageBoxResult.MBR_NO) {
						continue;
					}
				}
				m_tTimerFile.DeleteDay(sDate);
				ResetAcknowledges();
				m_bIsModified = true;
			}
			FillListView();
			PerformUpdateTitles();
		}
		// ----------------------------------------------------------------------

		private void PerformShowSalary(bool bShowSalary)
		{
			m_bShowSalary			= bShowSalary;

			LblDaySalary.Visible	= m_bShowSalary;
			LblDaySalaryValue.Visible= m_bShowSalary;
			LblDaySalaryBase.Visible	= m_bShowSalary;
			LblMonthSalary.Visible	= m_bShowSalary;
			LblMonthSalaryValue.Visible= m_bShowSalary;

			// Forces a column layout whatever the autosize option, because the salary column
			// changes between a width share and 0.
			SizeListViewColumns(true);
		}
		// ----------------------------------------------------------------------

		private bool PerformSaveChanges()
		{
			FrmMessageBox tMsgBox	= new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);

			// Nothing to save, so the caller may continue.
			if (!m_bIsModified) {
				return true;
			}
			FrmMessageBox.MessageBoxResult tMsgRes;
			string sMsg				= m_sMSaveChanges + m_sTitle;

			// Yes opens the parent's Save As, and the result counts as success whether or not the
			// save happened. No continues without saving. Only Cancel returns false.
			tMsgRes = tMsgBox.DoMessageBox(sMsg,
				FrmMessageBox.MessageBoxType.MBT_INFORMATION,
				FrmMessageBox.MessageBoxButtons.MBB_YES_NO_CANCEL);

			if (tMsgRes == FrmMessageBox.MessageBoxResult.MBR_CANCEL) {
				return false;
			}
			if (tMsgRes == FrmMessageBox.MessageBoxResult.MBR_YES) {
				m_tFormParent.MenSaveAs_Click(null, null);
			}
			return true;
		}
		// ----------------------------------------------------------------------

		private void PerformPrint()
		{
			ClassTable tDataTable	= new ClassTable(m_tOptions.m_sCharset);
			ClassTable tSizesTable	= new ClassTable(m_tOptions.m_sCharset);

			// The print table is built from the list as displayed, so it uses the on-screen
			// formats and column widths.
			ListViewToClassTable(LisTime, ref tDataTable, ref tSizesTable);
			FrmPrintPreview tPrintPreview = new FrmPrintPreview(Font, m_tLanguage, m_tOptions,
				tDataTable, tSizesTable, m_sTitle);
			tPrintPreview.ShowDialog();
		}
		// ----------------------------------------------------------------------

		private void PerformSetPassword()
		{
			FrmPassword tFormPassword	= new FrmPassword(Font, m_tLanguage, m_tOptions);
			bool bCheck					= false;

			// The dialog is prefilled with the current password and shown as a change dialog.
			tFormPassword.SetPassword(m_tTimerFile.GetPassword());
			tFormPassword.SetAsChangeDialog(true);
			if (m_sFileName != "") {
				tFormPassword.SetTitle(m_sFileName);
			}
			// The dialog reopens until CheckPassword accepts the input. Cancel leaves the password
			// unchanged.
			while (!bCheck) {
				if (tFormPassword.ShowDialog(m_tFormParent) == DialogResult.OK) {
					bCheck = tFormPassword.CheckPassword();
				} else {
					return;
				}
			}
			m_tTimerFile.SetPassword(tFormPassword.GetPassword());
		}
		// ----------------------------------------------------------------------

		private void PerformRemovePassword()
		{
			// Clears both the file password and the supervisor key.
			m_tTimerFile.SetPassword("");
			m_tTimerFile.SetSupervisorKey("");
		}
		// ----------------------------------------------------------------------

		private void PerformUpdateTitles()
		{
			// A file that exists shows its name with extension. Otherwise the unnamed text is
			// shown. For "may.atf" with changes, the window and tab read "may.atf*" while m_sTitle
			// stays "may.atf".
			if (m_sFileName != "" && File.Exists(m_sFileName)) {
				this.Text   = Path.GetFileName(m_sFileName);
				m_sTitle    = this.Text;
				if (m_bIsModified) {
					this.Text	= this.Text + "*";
				}
				// The tab may not be assigned yet, right after construction.
				if (m_tTabPage != null) {
					m_tTabPage.Text = this.Text;
				}
			} else {
				this.Text   = m_sMUnnamed;
				m_sTitle    = this.Text;
				if (m_bIsModified) {
					this.Text	= this.Text + "*";
				}
				if (m_tTabPage != null) {
					m_tTabPage.Text = this.Text;
				}
			}
		}
		// ----------------------------------------------------------------------

		private void PerformUpdateColors()
		{
			// Copies the current global colors into this form's color set, then applies them to
			// the controls.
			m_tOptions.m_tFormColors.CopyColorsTo(ref m_tFormColors);
			m_tFormColors.AssignColorsToForm(this);
			// The top details panel and the header labels get their colors here, separately from
			// the general pass.
			PnlDetailsTop.BackColor	= m_tFormColors.GetColor(ClassFormColors.ColorType.Form);
			PnlDetailsTop.ForeColor	= m_tFormColors.GetColor(ClassFormColors.ColorType.ControlFont);
			for (int i = 0; i < m_tlHeaderLabels.Count; i++) {
				m_tlHeaderLabels[i].BackColor = m_tFormColors.GetCustomColor("Header");
				m_tlHeaderLabels[i].ForeColor = m_tFormColors.GetCustomColor("HeaderFont");
			}
			// Re-applies the overtime backgrounds after the color pass.
			CorrectOvertimes();
		}
		// ----------------------------------------------------------------------

		private void PerformRefresh()
		{
			// Recomputes the file's totals first, because every display step below reads the
			// computed values.
			m_tTimerFile.Refresh(true, true, true);
			// Called with null arguments to reuse the handler's "show first selected day" logic.
			LisTime_SelectedIndexChanged(null, null);
			DisplayMonthData();
			DisplayDayCounters();
			CorrectOvertimes();
		}
		// ----------------------------------------------------------------------

		private void PerformRefreshStartDate()
		{
			// Uses the internal date format, the same format as the file's date column, so the two
			// compare as plain strings.
			m_sStartDate = DateTime.Now.ToString(ClassTimerFile.CTIM_DATEFORMAT_INTERNAL);
		}
		// ----------------------------------------------------------------------

		private void DisplayDayData(string sDate)
		{
			ClassTimerDay tDay  = new ClassTimerDay(m_tTimerFile.GetCharset());

			string sTodayDate	= "";
			string sDayWork		= "";
			string sDayBreak    = "";
			string sDayWorkOver = "";
			string sDayBreakOver= "";
			string sSalary		= "";

			int iBegin			= -1;
			int iEnd			= -1;

			m_tTimerFile.GetDay(sDate, ref tDay);

			// Current day data

			if (sDate == m_sStartDate) {
				LblDay.Text		= m_sMToday;
				// If today's values cannot be computed, the start date is refreshed, so a date
				// change is noticed on the next display.
				m_tTimerFile.GetBeginEnd(ref iBegin, ref iEnd, m_sStartDate);
				if (!m_tTimerFile.GetTodayValues(ref sTodayDate, ref sDayWork, ref sDayBreak,
					ref sDayWorkOver, ref sDayBreakOver,
					ref sSalary, ref iBegin, ref iEnd))
				{
					PerformRefreshStartDate();
				}
			} else {
				LblDay.Text		= sDate + ":";
				sDayWork		= m_tTimerFile.GetWork(sDate);
				sDayBreak		= m_tTimerFile.GetBreak(sDate);
				sDayWorkOver	= m_tTimerFile.GetWorkOver(sDate);
				sDayBreakOver	= m_tTimerFile.GetBreakOver(sDate);
				// A day-specific salary rate wins over the file's general rate.
				if (tDay.GetDaySalary() != "") {
					sSalary = m_tTimerFile.GetSalaryForTime(sDayWork,
																tDay.GetDaySalary());
				} else {
					sSalary = m_tTimerFile.GetSalaryForTime(sDayWork,
																m_tTimerFile.GetSalary());
				}
			}
			LblDayWork.Text			= sDayWork;
			LblDayBreak.Text		= sDayBreak;
			LblDayWorkOver.Text		= sDayWorkOver;
			LblDayBreakOver.Text	= sDayBreakOver;
			LblDaySalaryValue.Text	= m_tTimerFile.FormatSalary(sSalary, m_tOptions.m_sSalaryFormat);

			// A day with a begin time shows its own planned work, break and rate, or the file
			// defaults where the day has none. A day without a begin time shows the zero defaults.
			if (tDay.GetBegin() != "") {
				if (tDay.GetDayWork() != "") {
					LblDayWorkShouldBe.Text		= tDay.GetDayWork();
				} else {
					LblDayWorkShouldBe.Text		= m_tTimerFile.GetWork();
				}
				if (tDay.GetDayBreak() != "") {
					LblDayBreakShouldBe.Text	= tDay.GetDayBreak();
				} else {
					LblDayBreakShouldBe.Text	= m_tTimerFile.GetBreak();
				}
				if (tDay.GetDaySalary() != "") {
					LblDaySalaryBase.Text	= m_tTimerFile.FormatSalary(tDay.GetDaySalary(), m_tOptions.m_sSalaryFormat);
				} else {
					LblDaySalaryBase.Text	= m_tTimerFile.FormatSalary(m_tTimerFile.GetSalary(), m_tOptions.m_sSalaryFormat);
				}
			} else {
				LblDayWorkShouldBe.Text		= ClassTimerFile.CTIM_ZERODEFAULT;
				LblDayBreakShouldBe.Text	= ClassTimerFile.CTIM_ZERODEFAULT;
				LblDaySalaryBase.Text		= m_tTimerFile.FormatSalary(ClassTimerFile.CTIM_SALARYDEFAULT, m_tOptions.m_sSalaryFormat);
			}
			// Applies the hide options and colors to the fresh over values.
			CorrectOvertimes();
		}
		// ----------------------------------------------------------------------

		private void DisplayMonthData()
		{
			// Totals come from the file's last Refresh. Callers refresh before calling this.
			LblMonthWork.Text		= m_tTimerFile.GetMonthWork();
			LblMonthBreak.Text		= m_tTimerFile.GetMonthBreak();
			LblMonthWorkOver.Text	= m_tTimerFile.GetMonthWorkOver();
			LblMonthBreakOver.Text	= m_tTimerFile.GetMonthBreakOver();
			LblMonthWorkShouldBe.Text = m_tTimerFile.GetShouldWork();
			LblMonthBreakShouldBe.Text= m_tTimerFile.GetShouldBreak();
			LblMonthSalaryValue.Text= m_tTimerFile.FormatSalary(m_tTimerFile.GetSalaryTotal(),
				m_tOptions.m_sSalaryFormat);
		}
		// ----------------------------------------------------------------------

		private void DisplayDayCounters()
		{
			int iDays			= 0;
			int iHolidays		= 0;
			int iIllness		= 0;
			int iFlexitime		= 0;
			int iHolidaysByLand	= 0;
			int iRemaining		= 0;

			string sCell;
			string sRemainingValue;
			// Row 0 is skipped, as in FillListView. A day counts as worked when its begin column
			// is not empty.
			for (int iRow = 1; iRow < m_tTimerFile.GetRows(); iRow++) {
				sCell = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_BEGIN, iRow);
				if (sCell != "") {
					iDays++;
				}
				// Special days are recognized by comparing the break column with the localized
				// labels padded in SetLanguage. Changing those language strings therefore changes
				// which days are counted.
				sCell = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_BREAK, iRow);
				if (m_tTimerFile.IsSpecialDay(sCell)) {
					if (sCell == m_sMHoliday) {
						iHolidays++;
					} else if (sCell == m_sMIllness) {
						iIllness++;
					} else if (sCell == m_sMFlexitime) {
						iFlexitime++;
					} else if (sCell == m_sMHolidayByLand) {
						iHolidaysByLand++;
					}
				}
			}
			LblDaysValue.Text	= iDays.ToString();
			sCell	= iHolidays.ToString();
			sRemainingValue = m_tTimerFile.GetRemainingHolidays();
			// A positive remaining-holidays value is reduced by the vacation days counted. With
			// "30" and 5 vacation days the label reads "5 (25)". A value of 0 or text that does
			// not parse shows only the count.
			if (sRemainingValue != "") {
				int.TryParse(sRemainingValue, out iRemaining);
				if (iRemaining > 0) {
					iRemaining -= iHolidays;
					sCell += " (" + iRemaining.ToString() + ")";
				}
			}
			LblHolidaysValue.Text = sCell;

			LblIllnessValue.Text = iIllness.ToString();
			LblFlexitimeValue.Text = iFlexitime.ToString();
			LblHolidaysByLandValue.Text = iHolidaysByLand.ToString();
		}
		// ----------------------------------------------------------------------

		private void CorrectOvertimes()
		{
			// Day and month labels share the same hide options for work, and also for break.
			SetControlOvertime(LblDayWorkOver,
				m_tOptions.m_bWorkOvertimeHidePositive,
				m_tOptions.m_bWorkOvertimeHideNegative);

			SetControlOvertime(LblDayBreakOver,
				m_tOptions.m_bBreakOvertimeHidePositive,
				m_tOptions.m_bBreakOvertimeHideNegative);

			SetControlOvertime(LblMonthWorkOver,
				m_tOptions.m_bWorkOvertimeHidePositive,
				m_tOptions.m_bWorkOvertimeHideNegative);

			SetControlOvertime(LblMonthBreakOver,
				m_tOptions.m_bBreakOvertimeHidePositive,
				m_tOptions.m_bBreakOvertimeHideNegative);
		}
		// ----------------------------------------------------------------------

		private void SetControlOvertime(Label tLabel, bool bHidePositive, bool bHideNegative)
		{
			// Only the first character decides the sign. With hide-negative set, "-00:30" is
			// replaced by the zero default.
			if (tLabel.Text != "") {
				if (tLabel.Text[0] == '-') {
					if (bHideNegative) {
						tLabel.Text		= ClassTimerFile.CTIM_ZERODEFAULT;
					}
				} else {
					if (bHidePositive) {
						tLabel.Text		= ClassTimerFile.CTIM_ZERODEFAULT;
					}
				}
			}
			// Zero or empty values get a transparent background. Other values get the Overtime
			// color, or the OvertimeNegative color when they start with '-'.
			if (   tLabel.Text != ClassTimerFile.CTIM_ZERODEFAULT
				&& tLabel.Text != "")
			{
				if (tLabel.Text[0] == '-') {
					tLabel.BackColor = m_tFormColors.GetCustomColor("OvertimeNegative");
				} else {
					tLabel.BackColor = m_tFormColors.GetCustomColor("Overtime");
				}
			} else {
					tLabel.BackColor = Color.Transparent;
			}

		}
		// ----------------------------------------------------------------------

		private bool ShowOnlineDialog(string sMessage, string sOKButton, OnlineDialogState tState)
		{
			// Both panels fill the form, and PnlTime is in front. Hiding it reveals the message
			// panel.
			if (m_tOnlineDialogState == OnlineDialogState.None) {
				PnlTime.Visible			= false;
			}
			// A different message that is already showing is never replaced, and false is
			// returned. The same state may update its text.
			if (   m_tOnlineDialogState != OnlineDialogState.None
				&& m_tOnlineDialogState != tState)
			{
				return false;
			}

			LblMessage.Text				= sMessage;
			BtnOK.Text					= sOKButton;
			m_tOnlineDialogState		= tState;
			return true;
		}
		// ----------------------------------------------------------------------

		private void CloseOnlineDialog()
		{
			// Bringing the time panel back hides the message panel again.
			if (!PnlTime.Visible) {
				PnlTime.Visible = true;
			}
			m_tOnlineDialogState = OnlineDialogState.None;
		}
		// ----------------------------------------------------------------------

		private void ResetAcknowledges()
		{
			// Re-arms both alerts and the window-forward step. It is called after every change
			// that can alter today's over values.
			m_bWorkOverAcknowledged		= false;
			m_bBreakOverAcknowledged	= false;
			m_bWindowShown				= false;
		}
		// ----------------------------------------------------------------------

		private void FillListView()
		{
			// Guard for calls that come before the options are set.
			if (m_tOptions == null) {
				return;
			}
			ListViewItem tItem;
			string sText;
			// List items map to timer rows shifted by one (item i is row i + 1), because row 0 is
			// not a day. For example, 31 items and GetRows() of 30 give a difference of 2, so two
			// items are removed from the end, and the selected items keep their rows.
			int iDifference				= LisTime.Items.Count - (m_tTimerFile.GetRows() - 1);

			// Totals are recomputed before the cells are read, so the listed totals are current.
			m_tTimerFile.Refresh(true, true, true);
			LisTime.BeginUpdate();

			if (iDifference != 0) {
				// A negative difference adds empty items that have one subitem per column. A
				// positive difference removes items from the end.
				for (int i = 0; i < Math.Abs(iDifference); i++) {
					if (iDifference < 0) {
						tItem		= LisTime.Items.Add("");
						for (int j = 1; j < ClassOptions.TIMER_COL_COUNT; j++) {
							tItem.SubItems.Add("");
						}
					} else if (LisTime.Items.Count > 0) {
					    LisTime.Items.RemoveAt(LisTime.Items.Count - 1);
					}
				}
			}
			// Every cell is rewritten on each fill. Date, time and salary columns are formatted
			// with the current option formats, and the other columns are shown as stored.
			for (int iRow = 1; iRow < m_tTimerFile.GetRows(); iRow++) {
				for (int iCol = 0; iCol < ClassOptions.TIMER_COL_COUNT; iCol++) {
					sText	= m_tTimerFile.GetCell(iCol, iRow);
					if (iCol == ClassOptions.TIMER_COL_DATE) {
						sText = m_tTimerFile.FormatDate(sText, m_tOptions.m_sDateFormat);
					}
					if (   iCol == ClassOptions.TIMER_COL_BEGIN
						|| iCol == ClassOptions.TIMER_COL_BREAK
						|| iCol == ClassOptions.TIMER_COL_END)
					{
						sText = m_tTimerFile.FormatTime(sText, m_tOptions.m_sTimeFormat);
					}
					if (iCol == ClassOptions.TIMER_COL_SALARY) {
						sText = m_tTimerFile.FormatSalary(sText, m_tOptions.m_sSalaryFormat);
					}

					// Item index iRow - 1 matches the row offset explained above.
					LisTime.Items[iRow - 1].SubItems[iCol].Text	= sText;
				}
			}
			LisTime.EndUpdate();
		}
		// ----------------------------------------------------------------------

		private void SizeListViewColumns(bool bForceSize)
		{
			if (m_tOptions == null) {
				return;
			}
			if (bForceSize || m_tOptions.m_bAutosizeColumns) {
				LisTime.BeginUpdate();
				// Leaves a DPI-scaled 40-pixel margin. With salary, the shares add up to 100
				// percent of iWidth. Without salary they add up to 98 percent, and the salary
				// column gets 0. If iWidth is 1000, the date column is 130 with salary and 120
				// without.
				int iWidth = this.Width - m_tOptions.CalcDPIValue(40);
				if (m_bShowSalary) {
					LisTime.Columns[ClassOptions.TIMER_COL_DATE].Width  = (int)(iWidth * 0.13);
					LisTime.Columns[ClassOptions.TIMER_COL_DAY].Width = (int)(iWidth * 0.05);
					LisTime.Columns[ClassOptions.TIMER_COL_BEGIN].Width = (int)(iWidth * 0.1);
					LisTime.Columns[ClassOptions.TIMER_COL_BREAK].Width = (int)(iWidth * 0.15);
					LisTime.Columns[ClassOptions.TIMER_COL_END].Width   = (int)(iWidth * 0.1);
					LisTime.Columns[ClassOptions.TIMER_COL_BREAKVALUE].Width = (int)(iWidth * 0.1);
					LisTime.Columns[ClassOptions.TIMER_COL_WORKTOTAL].Width = (int)(iWidth * 0.07);
					LisTime.Columns[ClassOptions.TIMER_COL_BREAKTOTAL].Width = (int)(iWidth * 0.07);
					LisTime.Columns[ClassOptions.TIMER_COL_COMMENT].Width = (int)(iWidth * 0.16);
					LisTime.Columns[ClassOptions.TIMER_COL_SALARY].Width    = (int)(iWidth * 0.07);
				} else {
					LisTime.Columns[ClassOptions.TIMER_COL_DATE].Width  = (int)(iWidth * 0.12);
					LisTime.Columns[ClassOptions.TIMER_COL_DAY].Width = (int)(iWidth * 0.06);
					LisTime.Columns[ClassOptions.TIMER_COL_BEGIN].Width = (int)(iWidth * 0.11);
					LisTime.Columns[ClassOptions.TIMER_COL_BREAK].Width = (int)(iWidth * 0.16);
					LisTime.Columns[ClassOptions.TIMER_COL_END].Width   = (int)(iWidth * 0.11);
					LisTime.Columns[ClassOptions.TIMER_COL_BREAKVALUE].Width = (int)(iWidth * 0.11);
					LisTime.Columns[ClassOptions.TIMER_COL_WORKTOTAL].Width = (int)(iWidth * 0.08);
					LisTime.Columns[ClassOptions.TIMER_COL_BREAKTOTAL].Width = (int)(iWidth * 0.08);
					LisTime.Columns[ClassOptions.TIMER_COL_COMMENT].Width = (int)(iWidth* 0.15);
					LisTime.Columns[ClassOptions.TIMER_COL_SALARY].Width = 0;
				}
				LisTime.EndUpdate();
			}
		}
		// ----------------------------------------------------------------------

		private void ListViewToClassTable(ListView tListView, ref ClassTable tDataTable, ref ClassTable tSizesTable)
		{
			string sText;
			int iWidth			= 0;
			int iRow			= 0;
			int iCols			= tListView.Columns.Count;
			double dPercent;
			double dPercentTot	= 0.0;

			// When salary is hidden the last column, salary, is left out of the printed data.
			if (!m_bShowSalary) {
				iCols--;
			}
			// One extra row holds the column titles in row 0.
			tDataTable.RedefineTable(iCols, tListView.Items.Count + 1);
			// The sizes table keeps one slot per list column. Only the printed columns receive a
			// value.
			tSizesTable.RedefineTable(tListView.Columns.Count, 1);

			// header
			for (int i = 0; i < iCols; i++) {
				// Percentages are relative to the printed columns only. Widths of 100 and 300 give
				// 25 and 75.
				iWidth	+= tListView.Columns[i].Width;
			}
			for (int i = 0; i < iCols; i++) {
				sText	= tListView.Columns[i].Text;
				tDataTable.SetValue(i, 0, sText);
				dPercent		= (double)tListView.Columns[i].Width / (double)iWidth;
				dPercent		*= 100.0;
				dPercentTot		+= dPercent;
				tSizesTable.SetValue(i, 0, dPercent);
			}
			// items
			for (int i = 0; i < tListView.Items.Count; i++) {
				for (int j = 0; j < iCols; j++) {
					sText	= tListView.Items[i].SubItems[j].Text;
					tDataTable.SetValue(j, i + 1, sText);
				}
			}
			// fill last 8 rows manually
			tDataTable.AddRows(8);
			iRow	= tDataTable.GetRows() - 8;
			tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iRow, LblMonth.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKVALUE, iRow, LblMonthCurent.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_WORKTOTAL, iRow, LblMonthWork.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKTOTAL, iRow, LblMonthBreak.Text);
			// The salary cell is written only when the salary column is part of the table.
			if (m_bShowSalary) {
				tDataTable.SetValue(ClassOptions.TIMER_COL_SALARY, iRow, LblMonthSalaryValue.Text);
			}

			iRow	= tDataTable.GetRows() - 7;
			tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKVALUE, iRow, LblMonthOver.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_WORKTOTAL, iRow, LblMonthWorkOver.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKTOTAL, iRow, LblMonthBreakOver.Text);

			iRow	= tDataTable.GetRows() - 6;
			tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKVALUE, iRow, LblMonthShouldBe.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_WORKTOTAL, iRow, LblMonthWorkShouldBe.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_BREAKTOTAL, iRow, LblMonthBreakShouldBe.Text);

			iRow	= tDataTable.GetRows() - 5;
			tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iRow, LblDays.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iRow, LblDaysValue.Text);

			iRow	= tDataTable.GetRows() - 4;
			tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iRow, LblHolidays.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iRow, LblHolidaysValue.Text);
			iRow	= tDataTable.GetRows() - 3;
			tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iRow, LblFlexitime.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iRow, LblFlexitimeValue.Text);
			iRow	= tDataTable.GetRows() - 2;
			tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iRow, LblIllness.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iRow, LblIllnessValue.Text);
			iRow	= tDataTable.GetRows() - 1;
			tDataTable.SetValue(ClassOptions.TIMER_COL_DATE, iRow, LblHolidaysByLand.Text);
			tDataTable.SetValue(ClassOptions.TIMER_COL_DAY, iRow, LblHolidaysByLandValue.Text);
		}
		// ----------------------------------------------------------------------

		private bool SelectDateInListView(string sDate)
		{
			// Takes the first item whose internal date matches. The old selection is cleared only
			// when a match exists.
			int iItem		= -1;
			for (int i = 0; i < LisTime.Items.Count; i++) {
				if (iItem == -1) {
					if (m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1) == sDate) {
						iItem		= i;
						LisTime.SelectedItems.Clear();
					}
				}
			}
			// On a match, the item is selected, focused and scrolled into view. Without a match,
			// the selection is unchanged and false is returned.
			if (iItem != -1) {
				LisTime.Items[iItem].Selected	= true;
				LisTime.FocusedItem		= LisTime.Items[iItem];
				LisTime.Items[iItem].EnsureVisible();
			}
			return (iItem != -1 ? true : false);
		}
		// ----------------------------------------------------------------------

		private string[] GetSelectedDatesFromListView()
		{
			List<string> slSelectedDates = new List<string>();
			string sTemp = "";

			for (int i = 0; i < LisTime.Items.Count; i++) {
				// An item is skipped when its date equals the last collected date, so consecutive
				// selected items with the same date give one entry.
				if (LisTime.Items[i].Selected
					&& (sTemp != m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1)))
				{
					// The dates returned are the internal values from the file's date column, in
					// list order, not the formatted list texts.
					sTemp = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1);
					slSelectedDates.Add(sTemp);
				}
			}
			return slSelectedDates.ToArray();
		}
		// ----------------------------------------------------------------------

		private void SetSelectedDatesInListView(string[] saDates)
		{
			string sDate;
			// Each item ends up selected exactly when its internal date is in saDates, and every
			// other item is deselected.
			for (int i = 0; i < LisTime.Items.Count; i++)
			{
				sDate = m_tTimerFile.GetCell(ClassTimerFile.CTIM_COLUMN_DATE, i + 1);
				LisTime.Items[i].Selected = false;
				for (int j = 0; j < saDates.Length; j++) {
					if (sDate == saDates[j]) {
						LisTime.Items[i].Selected = true;
					}
				}
			}
		}
		// ----------------------------------------------------------------------

		private void SetLanguage()
		{
			DateTimeFormatInfo tDateInfo = CultureInfo.CurrentCulture.DateTimeFormat;
			// .NET lists abbreviated day names starting with Sunday, while the file uses index 0
			// for Monday and 6 for Sunday. Sunday therefore goes to 6 and the others move down by
			// one.
			m_tTimerFile.SetWeekDay(6, tDateInfo.AbbreviatedDayNames[0]);
			for (int i = 1; i < 7; i++) {
				m_tTimerFile.SetWeekDay(i - 1, tDateInfo.AbbreviatedDayNames[i]);
			}

			// Keys combine the form name and the control or field name. The second argument is the
			// English fallback.
			LblWork.Text        = m_tLanguage.EntryGetString(this.Name + ".LblWork", "Work:");
			LblBreak.Text       = m_tLanguage.EntryGetString(this.Name + ".LblBreak", "Break:");
			LblDay.Text         = m_tLanguage.EntryGetString(this.Name + ".LblDay", "Today:");
			LblDayCurrent.Text  = m_tLanguage.EntryGetString(this.Name + ".LblDayCurrent", "Current:");
			LblDayOver.Text     = m_tLanguage.EntryGetString(this.Name + ".LblDayOver", "Over:");
			LblDayShouldBe.Text = m_tLanguage.EntryGetString(this.Name + ".LblDayShouldBe", "Should be:");
			LblDaySalary.Text   = m_tLanguage.EntryGetString(this.Name + ".LblDaySalary", "Salary:");
			LblMonth.Text       = m_tLanguage.EntryGetString(this.Name + ".LblMonth", "Month:");
			LblDays.Text        = m_tLanguage.EntryGetString(this.Name + ".LblDays", "Day(s):");
			LblHolidays.Text    = m_tLanguage.EntryGetString(this.Name + ".LblHolidays", "Vacation:");
			LblFlexitime.Text   = m_tLanguage.EntryGetString(this.Name + ".LblFlexitime", "Flexitime:");
			LblIllness.Text     = m_tLanguage.EntryGetString(this.Name + ".LblIllness", "Illness:");
			LblHolidaysByLand.Text = m_tLanguage.EntryGetString(this.Name + ".LblHolidaysByLand", "Holidays:");
			LisTime.Columns[0].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime0", "Date");
			LisTime.Columns[1].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime1", "Day");
			LisTime.Columns[2].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime2", "Begin");
			LisTime.Columns[3].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime3", "Pause");
			LisTime.Columns[4].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime4", "End");
			LisTime.Columns[5].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime5", "Total pause");
			LisTime.Columns[6].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime6", "Total");
			LisTime.Columns[7].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime7", "Pause");
			LisTime.Columns[8].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime8", "Comment");
			LisTime.Columns[9].Text = m_tLanguage.EntryGetString(this.Name + ".LisTime9", "Salary");

			PopEditDay.Text      = m_tLanguage.EntryGetString(this.Name + ".PopEditDay",    "Edit day(s)");
			PopEditBegin.Text    = m_tLanguage.EntryGetString(this.Name + ".PopEditBegin",  "Edit begin");
			PopEditBreaks.Text   = m_tLanguage.EntryGetString(this.Name + ".PopEditBreaks", "Edit breaks");
			PopEditEnd.Text      = m_tLanguage.EntryGetString(this.Name + ".PopEditEnd",    "Edit end");
			PopDeleteDay.Text    = m_tLanguage.EntryGetString(this.Name + ".PopDeleteDay",  "Delete day");
			PopCut.Text          = m_tLanguage.EntryGetString(this.Name + ".PopCut",        "Cut");
			PopCopy.Text         = m_tLanguage.EntryGetString(this.Name + ".PopCopy",       "Copy");
			PopPaste.Text        = m_tLanguage.EntryGetString(this.Name + ".PopPaste",      "Paste");

			m_sMUnnamed          = m_tLanguage.EntryGetString(this.Name + ".m_sMUnnamed", "Unnamed");
			m_sMOpenFailed       = m_tLanguage.EntryGetString(this.Name + ".m_sMOpenFailed", "The file {0} cannot be opened!");
			m_sMSaveFailed       = m_tLanguage.EntryGetString(this.Name + ".m_sMSaveFailed", "The file {0} cannot be saved!");
			m_sMDeleteDay        = m_tLanguage.EntryGetString(this.Name + ".m_sMDeleteDay", "Sure to delete day: ");
			m_sMSaveChanges      = m_tLanguage.EntryGetString(this.Name + ".m_sMSaveChanges", "Save changes of: ");
			// The special-day names are padded to the break column length so they equal the break
			// cells compared in DisplayDayCounters.
			m_sMHoliday          = m_tOptions.SetStringLength(
									m_tLanguage.EntryGetString(this.Name + ".m_sMHoliday", "Vacation"),
									ClassTimerFile.CTIM_BREAK_LENGTH);
			m_sMFlexitime        = m_tOptions.SetStringLength(
									m_tLanguage.EntryGetString(this.Name + ".m_sMFlexitime", "Flexitime"),
									ClassTimerFile.CTIM_BREAK_LENGTH);
			m_sMIllness          = m_tOptions.SetStringLength(
									m_tLanguage.EntryGetString(this.Name + ".m_sMIllness", "Illness"),
									ClassTimerFile.CTIM_BREAK_LENGTH);
			m_sMHolidayByLand    = m_tOptions.SetStringLength(
									m_tLanguage.EntryGetString(this.Name + ".m_sMHolidayByLand", "Holiday"),
									ClassTimerFile.CTIM_BREAK_LENGTH);
			m_sMPauseMessage	 = m_tLanguage.EntryGetString(this.Name + ".m_sMPauseMessage", "You are currently in break.");
			m_sMWorkOverMessage	 = m_tLanguage.EntryGetString(this.Name + ".m_sMWorkOverMessage", "Working time finished.");
			m_sMBreakOverMessage = m_tLanguage.EntryGetString(this.Name + ".m_sMBreakOverMessage", "Break time finished.");
			m_sMOK				 = m_tLanguage.EntryGetString(this.Name + ".m_sMOK", "OK");
			m_sMContinue		 = m_tLanguage.EntryGetString(this.Name + ".m_sMContinue", "Continue");

			// The today caption and the month header texts are copied from the day labels just
			// set, so both panels share one translation.
			m_sMToday            = LblDay.Text;
			LblMonthCurent.Text  = LblDayCurrent.Text;
			LblMonthOver.Text    = LblDayOver.Text;
			LblMonthShouldBe.Text= LblDayShouldBe.Text;
			LblMonthSalary.Text  = LblDaySalary.Text;
		}
		// ----------------------------------------------------------------------
		// Pass on protected Dispose
		protected override void Dispose(bool bDisposing)
		{
			// Disposes the designer component container, which owns the context menu, before the
			// base form is disposed.
			if (bDisposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(bDisposing);
		}
		// ----------------------------------------------------------------------
		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		// ----------------------------------------------------------------------
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.
		// Do not modify it using the code editor.

		private ContextMenuStrip PopTime;
		/// <summary>
		/// Context menu items. Their texts are replaced in SetLanguage, and EnableSupervisorLock
		/// disables the whole menu.
		/// </summary>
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
		/// Holds the list and both detail panels. It is hidden while a message shows.
		/// </summary>
		private Panel PnlTime;
		/// <summary>
		/// Fills the same area as PnlTime and holds the centered message panel.
		/// </summary>
		private Panel PnlDialog;
		/// <summary>
		/// Time list with one item per day and the columns in the order of the TIMER_COL indexes.
		/// Selection, double click and keys are handled above.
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
		private Panel PnlDetailsTop;
		private Label LblMonthSalaryValue;
		private Label LblMonthBreakShouldBe;
		private Label LblMonthWorkShouldBe;
		private Label LblMonthBreakOver;
		private Label LblMonthWorkOver;
		private Label LblMonthBreak;
		private Label LblMonthWork;
		private Label LblMonthSalary;
		private Label LblMonthShouldBe;
		private Label LblMonthOver;
		private Label LblMonthCurent;
		private Label LblDaySalaryBase;
		private Label LblDaySalaryValue;
		private Label LblDayBreakShouldBe;
		private Label LblDayWorkShouldBe;
		private Label LblDayBreakOver;
		private Label LblDayWorkOver;
		private Label LblDayBreak;
		private Label LblDayWork;
		private Label LblDaySalary;
		private Label LblDayShouldBe;
		private Label LblDayOver;
		private Label LblDayCurrent;
		private Label LblBreak;
		private Label LblWork;
		private Label LblMonth;
		private Label LblDay;
		/// <summary>
		/// Message panel with the icon, the text and the button that BtnOK_Click handles.
		/// </summary>
		private Panel PnlMessage;
		private PictureBox PctIcon;
		private Label LblMessage;
		private Button BtnOK;

		/// <summary>
		/// Creates and lays out the controls and wires the handlers. The Edit day(s) menu item
		/// reuses the double-click handler, and the form handles closing, resizing and drag and
		/// drop. PnlTime is added before PnlDialog and so lies in front of it. The window text set
		/// here is replaced by PerformUpdateTitles.
		/// </summary>
		private void InitializeComponent()
		{
			components		= new System.ComponentModel.Container();
			PopTime			= new ContextMenuStrip(components);
			PopEditDay		= new ToolStripMenuItem();
			PopEditBegin	= new ToolStripMenuItem();
			PopEditBreaks	= new ToolStripMenuItem();
			PopEditEnd		= new ToolStripMenuItem();
			PopLine01		= new ToolStripSeparator();
			PopDeleteDay	= new ToolStripMenuItem();
			PopLine02		= new ToolStripSeparator();
			PopCut			= new ToolStripMenuItem();
			PopCopy			= new ToolStripMenuItem();
			PopPaste		= new ToolStripMenuItem();
			PnlTime			= new Panel();
			LisTime			= new ListView();
			ColDate			= new ColumnHeader();
			ColDay			= new ColumnHeader();
			ColBegin		= new ColumnHeader();
			ColBreak		= new ColumnHeader();
			ColEnd			= new ColumnHeader();
			ColBreakTime	= new ColumnHeader();
			ColTotalWork	= new ColumnHeader();
			ColTotalBreak	= new ColumnHeader();
			ColComment		= new ColumnHeader();
			ColSalary		= new ColumnHeader();
			PnlDetailsDayCounters = new Panel();
			LblHolidaysByLandValue = new Label();
			LblHolidaysByLand = new Label();
			LblIllnessValue = new Label();
			LblIllness = new Label();
			LblFlexitimeValue = new Label();
			LblFlexitime = new Label();
			LblHolidaysValue = new Label();
			LblHolidays = new Label();
			LblDaysValue	= new Label();
			LblDays			= new Label();
			PnlDetailsTop	= new Panel();
			LblMonthSalaryValue = new Label();
			LblMonthBreakShouldBe = new Label();
			LblMonthWorkShouldBe = new Label();
			LblMonthBreakOver = new Label();
			LblMonthWorkOver = new Label();
			LblMonthBreak = new Label();
			LblMonthWork = new Label();
			LblMonthSalary = new Label();
			LblMonthShouldBe = new Label();
			LblMonthOver	= new Label();
			LblMonthCurent	= new Label();

			LblDaySalaryBase 	= new Label();
			LblDaySalaryValue	= new Label();
			LblDayBreakShouldBe	= new Label();
			LblDayWorkShouldBe	= new Label();
			LblDayBreakOver		= new Label();
			LblDayWorkOver		= new Label();
			LblDayBreak    		= new Label();
			LblDayWork			= new Label();
			LblDaySalary		= new Label();
			LblDayShouldBe		= new Label();
			LblDayOver			= new Label();
			LblDayCurrent		= new Label();

			LblBreak			= new Label();
			LblWork				= new Label();
			LblMonth			= new Label();
			LblDay				= new Label();
			PnlDialog			= new Panel();
			PnlMessage			= new Panel();
			BtnOK				= new Button();
			LblMessage	        = new Label();
			PctIcon             = new PictureBox();
			PopTime.SuspendLayout();
			PnlTime.SuspendLayout();
			PnlDetailsDayCounters.SuspendLayout();
			PnlDetailsTop.SuspendLayout();
			PnlDialog.SuspendLayout();
			PnlMessage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(PctIcon)).BeginInit();
			SuspendLayout();
			// 
			// PopTime
			// 
			PopTime.Items.AddRange(new ToolStripItem[] { PopEditDay, PopEditBegin, PopEditBreaks, PopEditEnd, PopLine01, PopDeleteDay, PopLine02, PopCut, PopCopy, PopPaste });
			PopTime.Name = "PopTime";
			PopTime.Size = new System.Drawing.Size(139, 192);
			// 
			// PopEditDay
			// 
			PopEditDay.Name = "PopEditDay";
			PopEditDay.Size = new System.Drawing.Size(138, 22);
			PopEditDay.Text = "Edit day(s)";
			PopEditDay.Click += new EventHandler(LisTime_DoubleClick);
			// 
			// PopEditBegin
			// 
			PopEditBegin.Name = "PopEditBegin";
			PopEditBegin.Size = new System.Drawing.Size(138, 22);
			PopEditBegin.Text = "Edit begin";
			PopEditBegin.Click += new EventHandler(PopEditBegin_Click);
			// 
			// PopEditBreaks
			// 
			PopEditBreaks.Name = "PopEditBreaks";
			PopEditBreaks.Size = new System.Drawing.Size(138, 22);
			PopEditBreaks.Text = "Edit break";
			PopEditBreaks.Click += new EventHandler(PopEditBreaks_Click);
			// 
			// PopEditEnd
			// 
			PopEditEnd.Name = "PopEditEnd";
			PopEditEnd.Size = new System.Drawing.Size(138, 22);
			PopEditEnd.Text = "Edit end";
			PopEditEnd.Click += new EventHandler(PopEditEnd_Click);
			// 
			// PopLine01
			// 
			PopLine01.Name = "PopLine01";
			PopLine01.Size = new System.Drawing.Size(135, 6);
			// 
			// PopDeleteDay
			// 
			PopDeleteDay.Name = "PopDeleteDay";
			PopDeleteDay.Size = new System.Drawing.Size(138, 22);
			PopDeleteDay.Text = "Delete day";
			PopDeleteDay.Click += new EventHandler(PopDeleteDay_Click);
			// 
			// PopLine02
			// 
			PopLine02.Name = "PopLine02";
			PopLine02.Size = new System.Drawing.Size(135, 6);
			// 
			// PopCut
			// 
			PopCut.Name = "PopCut";
			PopCut.Size = new System.Drawing.Size(138, 22);
			PopCut.Text = "Cut";
			PopCut.Click += new EventHandler(PopCut_Click);
			// 
			// PopCopy
			// 
			PopCopy.Name = "PopCopy";
			PopCopy.Size = new System.Drawing.Size(138, 22);
			PopCopy.Text = "Copy";
			PopCopy.Click += new EventHandler(PopCopy_Click);
			// 
			// PopPaste
			// 
			PopPaste.Name = "PopPaste";
			PopPaste.Size = new System.Drawing.Size(138, 22);
			PopPaste.Text = "Paste";
			PopPaste.Click += new EventHandler(PopPaste_Click);
			// 
			// PnlTime
			// 
			PnlTime.Controls.Add(LisTime);
			PnlTime.Controls.Add(PnlDetailsDayCounters);
			PnlTime.Controls.Add(PnlDetailsTop);
			PnlTime.Dock = DockStyle.Fill;
			PnlTime.Location = new System.Drawing.Point(0, 0);
			PnlTime.Name = "PnlTime";
			PnlTime.Size = new System.Drawing.Size(1000, 431);
			PnlTime.TabIndex = 3;
			// 
			// LisTime
			// 
			LisTime.Columns.AddRange(new ColumnHeader[] { ColDate, ColDay, ColBegin, ColBreak, ColEnd, ColBreakTime, ColTotalWork, ColTotalBreak, ColComment, ColSalary });
			LisTime.ContextMenuStrip = PopTime;
			LisTime.Dock = DockStyle.Fill;
			LisTime.FullRowSelect = true;
			LisTime.GridLines = true;
			LisTime.HideSelection = false;
			LisTime.Location = new System.Drawing.Point(0, 127);
			LisTime.Name = "LisTime";
			LisTime.Size = new System.Drawing.Size(1000, 304);
			LisTime.TabIndex = 5;
			LisTime.UseCompatibleStateImageBehavior = false;
			LisTime.View = View.Details;
			LisTime.SelectedIndexChanged += new EventHandler(LisTime_SelectedIndexChanged);
			LisTime.DoubleClick += new EventHandler(LisTime_DoubleClick);
			LisTime.KeyDown += new KeyEventHandler(LisTime_KeyDown);
			// 
			// ColDate
			// 
			ColDate.Text = "Date";
			ColDate.Width = 80;
			// 
			// ColDay
			// 
			ColDay.Text = "Day";
			// 
			// ColBegin
			// 
			ColBegin.Text = "Begin";
			ColBegin.Width = 100;
			// 
			// ColBreak
			// 
			ColBreak.Text = "Break";
			ColBreak.Width = 140;
			// 
			// ColEnd
			// 
			ColEnd.Text = "End";
			ColEnd.Width = 100;
			// 
			// ColBreakTime
			// 
			ColBreakTime.Text = "Break time";
			ColBreakTime.Width = 100;
			// 
			// ColTotalWork
			// 
			ColTotalWork.Text = "Total work";
			ColTotalWork.Width = 100;
			// 
			// ColTotalBreak
			// 
			ColTotalBreak.Text = "Total break";
			ColTotalBreak.Width = 100;
			// 
			// ColComment
			// 
			ColComment.Text = "Comment";
			ColComment.Width = 120;
			// 
			// ColSalary
			// 
			ColSalary.Text = "Salary";
			ColSalary.Width = 100;
			// 
			// PnlDetailsDayCounters
			// 
			PnlDetailsDayCounters.BackColor = System.Drawing.Color.White;
			PnlDetailsDayCounters.Controls.Add(LblHolidaysByLandValue);
			PnlDetailsDayCounters.Controls.Add(LblHolidaysByLand);
			PnlDetailsDayCounters.Controls.Add(LblIllnessValue);
			PnlDetailsDayCounters.Controls.Add(LblIllness);
			PnlDetailsDayCounters.Controls.Add(LblFlexitimeValue);
			PnlDetailsDayCounters.Controls.Add(LblFlexitime);
			PnlDetailsDayCounters.Controls.Add(LblHolidaysValue);
			PnlDetailsDayCounters.Controls.Add(LblHolidays);
			PnlDetailsDayCounters.Controls.Add(LblDaysValue);
			PnlDetailsDayCounters.Controls.Add(LblDays);
			PnlDetailsDayCounters.Dock = DockStyle.Top;
			PnlDetailsDayCounters.Location = new System.Drawing.Point(0, 102);
			PnlDetailsDayCounters.Name = "PnlDetailsDayCounters";
			PnlDetailsDayCounters.Size = new System.Drawing.Size(1000, 25);
			PnlDetailsDayCounters.TabIndex = 4;
			// 
			// LblHolidaysByLandValue
			// 
			LblHolidaysByLandValue.AutoSize = true;
			LblHolidaysByLandValue.Location = new System.Drawing.Point(820, 5);
			LblHolidaysByLandValue.Name = "LblHolidaysByLandValue";
			LblHolidaysByLandValue.Size = new System.Drawing.Size(14, 15);
			LblHolidaysByLandValue.TabIndex = 9;
			LblHolidaysByLandValue.Text = "0";
			// 
			// LblHolidaysByLand
			// 
			LblHolidaysByLand.AutoSize = true;
			LblHolidaysByLand.Location = new System.Drawing.Point(680, 5);
			LblHolidaysByLand.Name = "LblHolidaysByLand";
			LblHolidaysByLand.Size = new System.Drawing.Size(57, 15);
			LblHolidaysByLand.TabIndex = 8;
			LblHolidaysByLand.Text = "Holidays:";
			// 
			// LblIllnessValue
			// 
			LblIllnessValue.AutoSize = true;
			LblIllnessValue.Location = new System.Drawing.Point(645, 5);
			LblIllnessValue.Name = "LblIllnessValue";
			LblIllnessValue.Size = new System.Drawing.Size(14, 15);
			LblIllnessValue.TabIndex = 7;
			LblIllnessValue.Text = "0";
			// 
			// LblIllness
			// 
			LblIllness.AutoSize = true;
			LblIllness.Location = new System.Drawing.Point(505, 5);
			LblIllness.Name = "LblIllness";
			LblIllness.Size = new System.Drawing.Size(45, 15);
			LblIllness.TabIndex = 6;
			LblIllness.Text = "Illness:";
			// 
			// LblFlexitimeValue
			// 
			LblFlexitimeValue.AutoSize = true;
			LblFlexitimeValue.Location = new System.Drawing.Point(470, 5);
			LblFlexitimeValue.Name = "LblFlexitimeValue";
			LblFlexitimeValue.Size = new System.Drawing.Size(14, 15);
			LblFlexitimeValue.TabIndex = 5;
			LblFlexitimeValue.Text = "0";
			// 
			// LblFlexitime
			// 
			LblFlexitime.AutoSize = true;
			LblFlexitime.Location = new System.Drawing.Point(330, 6);
			LblFlexitime.Name = "LblFlexitime";
			LblFlexitime.Size = new System.Drawing.Size(60, 15);
			LblFlexitime.TabIndex = 4;
			LblFlexitime.Text = "Flexitime:";
			// 
			// LblHolidaysValue
			// 
			LblHolidaysValue.AutoSize = true;
			LblHolidaysValue.Location = new System.Drawing.Point(295, 5);
			LblHolidaysValue.Name = "LblHolidaysValue";
			LblHolidaysValue.Size = new System.Drawing.Size(14, 15);
			LblHolidaysValue.TabIndex = 3;
			LblHolidaysValue.Text = "0";
			// 
			// LblHolidays
			// 
			LblHolidays.AutoSize = true;
			LblHolidays.Location = new System.Drawing.Point(155, 5);
			LblHolidays.Name = "LblHolidays";
			LblHolidays.Size = new System.Drawing.Size(57, 15);
			LblHolidays.TabIndex = 2;
			LblHolidays.Text = "Vacation:";
			// 
			// LblDaysValue
			// 
			LblDaysValue.AutoSize = true;
			LblDaysValue.Location = new System.Drawing.Point(107, 5);
			LblDaysValue.Name = "LblDaysValue";
			LblDaysValue.Size = new System.Drawing.Size(14, 15);
			LblDaysValue.TabIndex = 1;
			LblDaysValue.Text = "0";
			// 
			// LblDays
			// 
			LblDays.AutoSize = true;
			LblDays.Location = new System.Drawing.Point(12, 6);
			LblDays.Name = "LblDays";
			LblDays.Size = new System.Drawing.Size(45, 15);
			LblDays.TabIndex = 0;
			LblDays.Text = "Day(s):";
			// 
			// PnlDetailsTop
			// 
			PnlDetailsTop.BackColor = System.Drawing.SystemColors.Control;
			PnlDetailsTop.Controls.Add(LblMonthSalaryValue);
			PnlDetailsTop.Controls.Add(LblMonthBreakShouldBe);
			PnlDetailsTop.Controls.Add(LblMonthWorkShouldBe);
			PnlDetailsTop.Controls.Add(LblMonthBreakOver);
			PnlDetailsTop.Controls.Add(LblMonthWorkOver);
			PnlDetailsTop.Controls.Add(LblMonthBreak);
			PnlDetailsTop.Controls.Add(LblMonthWork);
			PnlDetailsTop.Controls.Add(LblMonthSalary);
			PnlDetailsTop.Controls.Add(LblMonthShouldBe);
			PnlDetailsTop.Controls.Add(LblMonthOver);
			PnlDetailsTop.Controls.Add(LblMonthCurent);
			PnlDetailsTop.Controls.Add(LblDaySalaryBase);
			PnlDetailsTop.Controls.Add(LblDaySalaryValue);
			PnlDetailsTop.Controls.Add(LblDayBreakShouldBe);
			PnlDetailsTop.Controls.Add(LblDayWorkShouldBe);
			PnlDetailsTop.Controls.Add(LblDayBreakOver);
			PnlDetailsTop.Controls.Add(LblDayWorkOver);
			PnlDetailsTop.Controls.Add(LblDayBreak);
			PnlDetailsTop.Controls.Add(LblDayWork);
			PnlDetailsTop.Controls.Add(LblDaySalary);
			PnlDetailsTop.Controls.Add(LblDayShouldBe);
			PnlDetailsTop.Controls.Add(LblDayOver);
			PnlDetailsTop.Controls.Add(LblDayCurrent);
			PnlDetailsTop.Controls.Add(LblBreak);
			PnlDetailsTop.Controls.Add(LblWork);
			PnlDetailsTop.Controls.Add(LblMonth);
			PnlDetailsTop.Controls.Add(LblDay);
			PnlDetailsTop.Dock = DockStyle.Top;
			PnlDetailsTop.Location = new System.Drawing.Point(0, 0);
			PnlDetailsTop.Name = "PnlDetailsTop";
			PnlDetailsTop.Size = new System.Drawing.Size(1000, 102);
			PnlDetailsTop.TabIndex = 3;
			// 
			// LblMonthSalaryValue
			// 
			LblMonthSalaryValue.AutoSize = true;
			LblMonthSalaryValue.Location = new System.Drawing.Point(861, 44);
			LblMonthSalaryValue.Name = "LblMonthSalaryValue";
			LblMonthSalaryValue.Size = new System.Drawing.Size(24, 15);
			LblMonthSalaryValue.TabIndex = 26;
			LblMonthSalaryValue.Text = "0,0";
			// 
			// LblMonthBreakShouldBe
			// 
			LblMonthBreakShouldBe.AutoSize = true;
			LblMonthBreakShouldBe.Location = new System.Drawing.Point(758, 70);
			LblMonthBreakShouldBe.Name = "LblMonthBreakShouldBe";
			LblMonthBreakShouldBe.Size = new System.Drawing.Size(38, 15);
			LblMonthBreakShouldBe.TabIndex = 25;
			LblMonthBreakShouldBe.Text = "00:00";
			// 
			// LblMonthWorkShouldBe
			// 
			LblMonthWorkShouldBe.AutoSize = true;
			LblMonthWorkShouldBe.Location = new System.Drawing.Point(758, 44);
			LblMonthWorkShouldBe.Name = "LblMonthWorkShouldBe";
			LblMonthWorkShouldBe.Size = new System.Drawing.Size(38, 15);
			LblMonthWorkShouldBe.TabIndex = 24;
			LblMonthWorkShouldBe.Text = "00:00";
			// 
			// LblMonthBreakOver
			// 
			LblMonthBreakOver.AutoSize = true;
			LblMonthBreakOver.Location = new System.Drawing.Point(678, 70);
			LblMonthBreakOver.Name = "LblMonthBreakOver";
			LblMonthBreakOver.Size = new System.Drawing.Size(38, 15);
			LblMonthBreakOver.TabIndex = 23;
			LblMonthBreakOver.Text = "00:00";
			// 
			// LblMonthWorkOver
			// 
			LblMonthWorkOver.AutoSize = true;
			LblMonthWorkOver.Location = new System.Drawing.Point(678, 44);
			LblMonthWorkOver.Name = "LblMonthWorkOver";
			LblMonthWorkOver.Size = new System.Drawing.Size(38, 15);
			LblMonthWorkOver.TabIndex = 22;
			LblMonthWorkOver.Text = "00:00";
			// 
			// LblMonthBreak
			// 
			LblMonthBreak.AutoSize = true;
			LblMonthBreak.Location = new System.Drawing.Point(598, 70);
			LblMonthBreak.Name = "LblMonthBreak";
			LblMonthBreak.Size = new System.Drawing.Size(38, 15);
			LblMonthBreak.TabIndex = 21;
			LblMonthBreak.Text = "00:00";
			// 
			// LblMonthWork
			// 
			LblMonthWork.AutoSize = true;
			LblMonthWork.Location = new System.Drawing.Point(598, 44);
			LblMonthWork.Name = "LblMonthWork";
			LblMonthWork.Size = new System.Drawing.Size(38, 15);
			LblMonthWork.TabIndex = 20;
			LblMonthWork.Text = "00:00";
			// 
			// LblMonthSalary
			// 
			LblMonthSalary.AutoSize = true;
			LblMonthSalary.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblMonthSalary.ForeColor = System.Drawing.Color.White;
			LblMonthSalary.Location = new System.Drawing.Point(858, 11);
			LblMonthSalary.Name = "LblMonthSalary";
			LblMonthSalary.Size = new System.Drawing.Size(41, 15);
			LblMonthSalary.TabIndex = 19;
			LblMonthSalary.Text = "Salary";
			// 
			// LblMonthShouldBe
			// 
			LblMonthShouldBe.AutoSize = true;
			LblMonthShouldBe.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblMonthShouldBe.ForeColor = System.Drawing.Color.White;
			LblMonthShouldBe.Location = new System.Drawing.Point(758, 11);
			LblMonthShouldBe.Name = "LblMonthShouldBe";
			LblMonthShouldBe.Size = new System.Drawing.Size(63, 15);
			LblMonthShouldBe.TabIndex = 18;
			LblMonthShouldBe.Text = "Should be";
			// 
			// LblMonthOver
			// 
			LblMonthOver.AutoSize = true;
			LblMonthOver.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblMonthOver.ForeColor = System.Drawing.Color.White;
			LblMonthOver.Location = new System.Drawing.Point(678, 11);
			LblMonthOver.Name = "LblMonthOver";
			LblMonthOver.Size = new System.Drawing.Size(32, 15);
			LblMonthOver.TabIndex = 17;
			LblMonthOver.Text = "Over";
			// 
			// LblMonthCurent
			// 
			LblMonthCurent.AutoSize = true;
			LblMonthCurent.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblMonthCurent.ForeColor = System.Drawing.Color.White;
			LblMonthCurent.Location = new System.Drawing.Point(598, 11);
			LblMonthCurent.Name = "LblMonthCurent";
			LblMonthCurent.Size = new System.Drawing.Size(47, 15);
			LblMonthCurent.TabIndex = 16;
			LblMonthCurent.Text = "Current";
			// 
			// LblDaySalaryBase
			// 
			LblDaySalaryBase.AutoSize = true;
			LblDaySalaryBase.Location = new System.Drawing.Point(383, 70);
			LblDaySalaryBase.Name = "LblDaySalaryBase";
			LblDaySalaryBase.Size = new System.Drawing.Size(24, 15);
			LblDaySalaryBase.TabIndex = 14;
			LblDaySalaryBase.Text = "0,0";
			// 
			// LblDaySalaryValue
			// 
			LblDaySalaryValue.AutoSize = true;
			LblDaySalaryValue.Location = new System.Drawing.Point(383, 44);
			LblDaySalaryValue.Name = "LblDaySalaryValue";
			LblDaySalaryValue.Size = new System.Drawing.Size(24, 15);
			LblDaySalaryValue.TabIndex = 13;
			LblDaySalaryValue.Text = "0,0";
			// 
			// LblDayBreakShouldBe
			// 
			LblDayBreakShouldBe.AutoSize = true;
			LblDayBreakShouldBe.Location = new System.Drawing.Point(280, 70);
			LblDayBreakShouldBe.Name = "LblDayBreakShouldBe";
			LblDayBreakShouldBe.Size = new System.Drawing.Size(38, 15);
			LblDayBreakShouldBe.TabIndex = 12;
			LblDayBreakShouldBe.Text = "00:00";
			// 
			// LblDayWorkShouldBe
			// 
			LblDayWorkShouldBe.AutoSize = true;
			LblDayWorkShouldBe.Location = new System.Drawing.Point(280, 44);
			LblDayWorkShouldBe.Name = "LblDayWorkShouldBe";
			LblDayWorkShouldBe.Size = new System.Drawing.Size(38, 15);
			LblDayWorkShouldBe.TabIndex = 11;
			LblDayWorkShouldBe.Text = "00:00";
			// 
			// LblDayBreakOver
			// 
			LblDayBreakOver.AutoSize = true;
			LblDayBreakOver.Location = new System.Drawing.Point(200, 70);
			LblDayBreakOver.Name = "LblDayBreakOver";
			LblDayBreakOver.Size = new System.Drawing.Size(38, 15);
			LblDayBreakOver.TabIndex = 10;
			LblDayBreakOver.Text = "00:00";
			// 
			// LblDayWorkOver
			// 
			LblDayWorkOver.AutoSize = true;
			LblDayWorkOver.Location = new System.Drawing.Point(200, 44);
			LblDayWorkOver.Name = "LblDayWorkOver";
			LblDayWorkOver.Size = new System.Drawing.Size(38, 15);
			LblDayWorkOver.TabIndex = 9;
			LblDayWorkOver.Text = "00:00";
			// 
			// LblDayBreak
			// 
			LblDayBreak.AutoSize = true;
			LblDayBreak.Location = new System.Drawing.Point(120, 70);
			LblDayBreak.Name = "LblDayBreak";
			LblDayBreak.Size = new System.Drawing.Size(38, 15);
			LblDayBreak.TabIndex = 8;
			LblDayBreak.Text = "00:00";
			// 
			// LblDayWork
			// 
			LblDayWork.AutoSize = true;
			LblDayWork.Location = new System.Drawing.Point(120, 44);
			LblDayWork.Name = "LblDayWork";
			LblDayWork.Size = new System.Drawing.Size(38, 15);
			LblDayWork.TabIndex = 7;
			LblDayWork.Text = "00:00";
			// 
			// LblDaySalary
			// 
			LblDaySalary.AutoSize = true;
			LblDaySalary.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblDaySalary.ForeColor = System.Drawing.Color.White;
			LblDaySalary.Location = new System.Drawing.Point(380, 11);
			LblDaySalary.Name = "LblDaySalary";
			LblDaySalary.Size = new System.Drawing.Size(41, 15);
			LblDaySalary.TabIndex = 4;
			LblDaySalary.Text = "Salary";
			// 
			// LblDayShouldBe
			// 
			LblDayShouldBe.AutoSize = true;
			LblDayShouldBe.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblDayShouldBe.ForeColor = System.Drawing.Color.White;
			LblDayShouldBe.Location = new System.Drawing.Point(280, 11);
			LblDayShouldBe.Name = "LblDayShouldBe";
			LblDayShouldBe.Size = new System.Drawing.Size(63, 15);
			LblDayShouldBe.TabIndex = 3;
			LblDayShouldBe.Text = "Should be";
			// 
			// LblDayOver
			// 
			LblDayOver.AutoSize = true;
			LblDayOver.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblDayOver.ForeColor = System.Drawing.Color.White;
			LblDayOver.Location = new System.Drawing.Point(200, 11);
			LblDayOver.Name = "LblDayOver";
			LblDayOver.Size = new System.Drawing.Size(32, 15);
			LblDayOver.TabIndex = 2;
			LblDayOver.Text = "Over";
			// 
			// LblDayCurrent
			// 
			LblDayCurrent.AutoSize = true;
			LblDayCurrent.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblDayCurrent.ForeColor = System.Drawing.Color.White;
			LblDayCurrent.Location = new System.Drawing.Point(120, 11);
			LblDayCurrent.Name = "LblDayCurrent";
			LblDayCurrent.Size = new System.Drawing.Size(47, 15);
			LblDayCurrent.TabIndex = 1;
			LblDayCurrent.Text = "Current";
			// 
			// LblBreak
			// 
			LblBreak.AutoSize = true;
			LblBreak.Location = new System.Drawing.Point(12, 70);
			LblBreak.Name = "LblBreak";
			LblBreak.Size = new System.Drawing.Size(39, 15);
			LblBreak.TabIndex = 6;
			LblBreak.Text = "Break";
			// 
			// LblWork
			// 
			LblWork.AutoSize = true;
			LblWork.Location = new System.Drawing.Point(12, 44);
			LblWork.Name = "LblWork";
			LblWork.Size = new System.Drawing.Size(35, 15);
			LblWork.TabIndex = 5;
			LblWork.Text = "Work";
			// 
			// LblMonth
			// 
			LblMonth.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblMonth.ForeColor = System.Drawing.Color.White;
			LblMonth.Location = new System.Drawing.Point(503, 5);
			LblMonth.Name = "LblMonth";
			LblMonth.Size = new System.Drawing.Size(449, 26);
			LblMonth.TabIndex = 15;
			LblMonth.Text = "Month";
			LblMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblDay
			// 
			LblDay.BackColor = System.Drawing.Color.FromArgb(38, 125, 175);
			LblDay.ForeColor = System.Drawing.Color.White;
			LblDay.Location = new System.Drawing.Point(12, 5);
			LblDay.Name = "LblDay";
			LblDay.Size = new System.Drawing.Size(464, 26);
			LblDay.TabIndex = 0;
			LblDay.Text = "Today";
			LblDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PnlDialog
			// 
			PnlDialog.Controls.Add(PnlMessage);
			PnlDialog.Dock = DockStyle.Fill;
			PnlDialog.Location = new System.Drawing.Point(0, 0);
			PnlDialog.Name = "PnlDialog";
			PnlDialog.Size = new System.Drawing.Size(1000, 431);
			PnlDialog.TabIndex = 6;
			// 
			// PnlMessage
			// 
			PnlMessage.Anchor = AnchorStyles.None;
			PnlMessage.BackColor = System.Drawing.Color.White;
			PnlMessage.BorderStyle = BorderStyle.FixedSingle;
			PnlMessage.Controls.Add(BtnOK);
			PnlMessage.Controls.Add(PctIcon);
			PnlMessage.Controls.Add(LblMessage);
			PnlMessage.Location = new System.Drawing.Point(281, 108);
			PnlMessage.Name = "PnlMessage";
			PnlMessage.Size = new System.Drawing.Size(537, 177);
			PnlMessage.TabIndex = 0;
			// 
			// BtnOK
			// 
			BtnOK.Anchor = AnchorStyles.Bottom;
			BtnOK.Location = new System.Drawing.Point(212, 141);
			BtnOK.Name = "BtnOK";
			BtnOK.Size = new System.Drawing.Size(110, 25);
			BtnOK.TabIndex = 3;
			BtnOK.Text = "OK";
			BtnOK.UseVisualStyleBackColor = true;
			BtnOK.Click += new EventHandler(BtnOK_Click);
			// 
			// LblMessage
			// 
			LblMessage.AutoEllipsis = true;
			LblMessage.Location = new System.Drawing.Point(79, 21);
			LblMessage.Name = "LblMessage";
			LblMessage.Size = new System.Drawing.Size(441, 106);
			LblMessage.TabIndex = 0;
			LblMessage.Text = "...";
			LblMessage.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PctIcon
			// 
			PctIcon.Image = Properties.Resources.img_information_icon;
			PctIcon.InitialImage = Properties.Resources.img_information_icon;
			PctIcon.Location = new System.Drawing.Point(17, 21);
			PctIcon.Name = "PctIcon";
			PctIcon.Size = new System.Drawing.Size(56, 55);
			PctIcon.TabIndex = 1;
			PctIcon.TabStop = false;
			// 
			// FrmChild
			// 
			this.AllowDrop = true;
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new System.Drawing.Size(1000, 431);
			Controls.Add(PnlTime);
			Controls.Add(PnlDialog);
			DoubleBuffered = true;
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Name = "FrmChild";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "Unnaned";
			FormClosing += new FormClosingEventHandler(FrmChild_FormClosing);
			DragDrop += new DragEventHandler(FrmChild_DragDrop);
			DragEnter += new DragEventHandler(FrmChild_DragEnter);
			Resize += new EventHandler(FrmChild_Resize);
			PopTime.ResumeLayout(false);
			PnlTime.ResumeLayout(false);
			PnlDetailsDayCounters.ResumeLayout(false);
			PnlDetailsDayCounters.PerformLayout();
			PnlDetailsTop.ResumeLayout(false);
			PnlDetailsTop.PerformLayout();
			PnlDialog.ResumeLayout(false);
			PnlMessage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(PctIcon)).EndInit();
			ResumeLayout(false);
		}
		#endregion
	}
	// ----------------------------------------------------------------------
}
// ----------------------------------------------------------------------
