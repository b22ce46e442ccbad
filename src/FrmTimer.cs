/*
 * Main MDI window that holds one child window for each open month file and routes every menu
 * command to the active child. The constructor loads the options from the ini file beside the
 * program, builds the menus and loads the language. Load starts the refresh timer and opens the
 * online file and the files given on the command line. Each timer tick refreshes the children,
 * updates the menus and status line, and takes any files a second launch hands over through the
 * mutex. Most commands go through DoAction, which runs a child action, optionally refreshes the
 * child and then updates the menus. Closing first asks every child through CloseAllChildren, then
 * saves the window position and options and frees the mutex.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Timer
{
	/// <summary>
	/// Main window of the program: the MDI parent of one FrmChild per month file, with the menus,
	/// the tab strip, the status line and the refresh timer.
	/// </summary>
	public class FrmTimer : Form
	{
		#region "Members"

		/// <summary>
		/// Number of the Windows close message that WndProc intercepts.
		/// </summary>
		private static int WM_CLOSE = 0x0010;

		private ClassInit		m_tLanguage;
		private ClassMutex		m_tMutex;
		public ClassOptions		m_tOptions;

		/// <summary>
		/// UpdateMenus enables these items whenever a child is active.
		/// </summary>
		private ToolStripItem[]	m_taChildItems;
		/// <summary>
		/// These items are enabled only when GetActiveChild(true) returns a child, so they are
		/// disabled while the supervisor lock holds an online file.
		/// </summary>
		private ToolStripItem[]	m_taEditItems;

		/// <summary>
		/// The message and filter texts are refilled by SetLanguage on every language change.
		/// m_sMStatusToday is a format string with four placeholders.
		/// </summary>
		private string m_sMFilterTimer;
		private string m_sMFilterCSV;
		private string m_sMFilterHTML;
		private string m_sMBackupDone;
		private string m_sMBackupFailed;
		private string m_sMWrongPassword;
		private string m_sMStatusToday;

		// Read and written by the children while they close (see FrmChild_FormClosing).
		public bool m_bTerminateAll;
		/// <summary>
		/// True only during a round of CloseAllChildren. It is set before the children are closed
		/// and cleared afterwards.
		/// </summary>
		public bool m_bTerminateAllTemp;
		/// <summary>
		/// CloseAllChildren sets it to true before asking the children and stops as soon as it
		/// reads false after a Close call. That value becomes the round's result.
		/// </summary>
		public bool m_bTerminateAllowed;
		public bool m_bSaveAll;

		/// <summary>
		/// The last window state that was not minimized. ShowProgramWindow restores to it, and it
		/// is saved with the window position.
		/// </summary>
		private bool m_bWasMaximized;
		/// <summary>
		/// Starts as the supervisor mode setting. MenSupervisorUnlock_Click clears it after a
		/// correct password, and no shown code sets it back.
		/// </summary>
		private bool m_bSupervisorLocked;
		#endregion

		#region "Methods"

		// ----------------------------------------------------------------------

		public FrmTimer(ClassMutex tMutex)
		{
			InitializeComponent();

			m_tMutex				= tMutex;
			m_tOptions				= new ClassOptions();
			// The home folders must exist before the ini path is built from m_sAppDir, and the ini
			// file must be loaded before any of the settings below are read.
			m_tOptions.InitHomeFolders(true);
			m_tOptions.m_sIniFile	= m_tOptions.m_sAppDir + ClassOptions.TIMER_FILE;
			m_tOptions.LoadIniFile(m_tOptions.m_sIniFile);

			if (m_tOptions.m_bUseFontSettings) {
				this.Font = m_tOptions.CreateFont(m_tOptions.m_sFontName, m_tOptions.m_fFontSize, this.Font);
			}
			m_tOptions.m_tFormColors.AssignColorsToForm(this);

			// Both groups are switched as a whole by UpdateMenus.
			m_taChildItems	= new ToolStripItem[] { MenSave, MenSaveAs, MenExportCSV, MenExportHTML, MenBackup,
				MenProperties, MenPrint, MenClose, MenCopy, MenGotoToday, MenStatistics, MenShowSalary };
			m_taEditItems	= new ToolStripItem[] { MenUndo, MenCut, MenPaste, MenEditDay, MenEditBegin, MenEditBreaks,
				MenEditEnd, MenDeleteDay, MenEditMonth, MenActivateBreaks, MenRemoveIndividualSettings,
				MenSetPassword, MenRemovePassword };

			m_bSupervisorLocked			= m_tOptions.m_bSupervisorMode;
			MenSupervisorUnlock.Visible	= m_tOptions.m_bSupervisorMode;
			MenRecentFiles.Visible		= !m_tOptions.m_bDeactivateRecent;
			IcoTray.Icon				= this.Icon;
			IcoTray.Text				= ClassOptions.TIMER_TITLE;
			IcoTray.Visible				= m_tOptions.m_bShowTrayIcon;

			// The saved position is applied before the state is read, so m_bWasMaximized starts
			// from the saved state.
			m_tOptions.m_tWindowPos.SetToForm(this);
			m_bWasMaximized				= (WindowState == FormWindowState.Maximized);

			// One language object serves every window. Choosing a language refills it.
			m_tLanguage = new ClassInit(false, m_tOptions.m_sCharsetInternal);
			// LoadLanguages ends by selecting a language item. That fills m_tLanguage and runs
			// SetLanguage, so the menu texts exist before the window is shown.
			LoadLanguages();
			// The recent files come from the options loaded above.
			UpdateRecentFiles();
		}
		// ----------------------------------------------------------------------

		private void FrmTimer_Load(object sender, EventArgs e)
		{
			// The timer runs first, so a second launch is answered while a password is asked for.
			TmrRefresh.Interval = Math.Max(100, m_tOptions.m_iRefreshInterval);
			TmrRefresh.Start();
			// The online file is opened before the command-line files. OpenFile only activates a
			// file that is already open, so an argument naming the online file does not open it
			// twice.
			OpenOnlineFile();
			// Entry 0 is the program itself.
			for (int i = 1; i < m_tOptions.m_saArgs.Length; i++) {
				OpenFile(m_tOptions.m_saArgs[i]);
			}
			// One tick runs at once, so the menus and the status line do not wait a full interval.
			TmrRefresh_Tick(this, EventArgs.Empty);
		}
		// ----------------------------------------------------------------------
		// On WM_CLOSE the framework asks the children before the FormClosing of this window (Mono
		// even past a cancel), so the round that asks every child runs here first.

		protected override void WndProc(ref Message m)
		{
			// Returning without calling base drops the close message, so the main window stays
			// open after a child refused to close.
			if (m.Msg == WM_CLOSE && !CloseAllChildren()) {
				return;
			}
			base.WndProc(ref m);
		}
		// ----------------------------------------------------------------------

		private void FrmTimer_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The timer is stopped first, so no tick runs while the options are saved and the
			// mutex is freed.
			TmrRefresh.Stop();
			IcoTray.Visible = false;
			// m_bWasMaximized is passed because the window may be minimized at this point.
			m_tOptions.m_tWindowPos.GetFromForm(this, m_bWasMaximized);
			m_tOptions.SaveIniFile(m_tOptions.m_sIniFile);
			m_tMutex.FreeMutex();
		}
		// ----------------------------------------------------------------------

		private void FrmTimer_Resize(object sender, EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized) {
				m_bWasMaximized = (WindowState == FormWindowState.Maximized);
			}
		}
		// ----------------------------------------------------------------------
		// Each child is asked once; Yes to all and No to all are offered (m_bTerminateAllTemp).
		// The flags are cleared after every round, so each round starts with them clear.

		private bool CloseAllChildren()
		{
			m_bTerminateAllTemp	= true;
			m_bTerminateAllowed	= true;
			// MdiChildren returns an array taken before the loop, so children that close during it
			// do not disturb the enumeration.
			foreach (Form tChild in MdiChildren) {
				tChild.Close();
				if (!m_bTerminateAllowed) {
					break;
				}
			}
			// All three flags are cleared whether the round finished or stopped early.
			m_bTerminateAllTemp	= false;
			m_bTerminateAll		= false;
			m_bSaveAll			= false;
			return m_bTerminateAllowed;
		}
		// ----------------------------------------------------------------------

		private void TmrRefresh_Tick(object sender, EventArgs e)
		{
			foreach (Form tForm in MdiChildren) {
				// Children that are not FrmChild are skipped.
				FrmChild tChild = tForm as FrmChild;
				if (tChild != null) {
					// Every tick rechecks the start date and whether today belongs to the file,
					// for every child.
					tChild.PerformAction(FrmChild.ActionType.RefreshStartDate);
					tChild.PerformAction(FrmChild.ActionType.CheckToday);
					// While today runs, its work and break follow the clock.
					ClassTimerFile.TFIL_ONLINESTATE tState = tChild.GetOnlineState();
					if (   tState == ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE
						|| tState == ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_CONTINUEPOSSIBLE)
					{
						// Only the states in which today's time is running trigger a refresh. The
						// other states leave the child as it is.
						tChild.PerformAction(FrmChild.ActionType.Refresh);
					}
				}
			}
			// UpdateMenus also puts the current time into the status line, so the status clock
			// advances once per tick.
			UpdateMenus();

			// A second launch hands over its files.
			bool bShowWindow		= false;
			List<string> slFiles	= null;
			// TakeRequest returns true only when a request from a second launch is waiting. It
			// then fills the list of files and the flag for showing the window.
			if (m_tMutex.TakeRequest(ref bShowWindow, ref slFiles)) {
				foreach (string sFile in slFiles) {
					OpenFile(sFile);
				}
				ShowProgramWindow(bShowWindow);
			}
		}
		// ----------------------------------------------------------------------

		private FrmChild CreateChild()
		{
			// Every child shares the font, the language object and the options with this window.
			// This window is passed in as the owner whose menu handlers the child calls.
			FrmChild tChild		= new FrmChild(this.Font, m_tLanguage, ref m_tOptions, this);
			// An empty file name marks the month as unnamed, so MenSave_Click asks for a name
			// through SaveChildAs.
			tChild.m_sFileName	= "";
			return tChild;
		}
		// ----------------------------------------------------------------------

		private void AddChild(FrmChild tChild)
		{
			// MdiParent must be set before Show, so that the child opens inside this window.
			tChild.MdiParent		= this;
			tChild.m_tTabPage		= new TabPage();
			// The Tag links the tab back to its child. TabFiles_SelectedIndexChanged and
			// RemoveMDIChildTab find the child through it.
			tChild.m_tTabPage.Tag	= tChild;
			TabFiles.TabPages.Add(tChild.m_tTabPage);
			TabFiles.Visible		= m_tOptions.m_bShowTabfolders;
			// While the lock holds, every newly added online file is locked as well.
			if (m_bSupervisorLocked && tChild.IsOnlineFile()) {
				tChild.EnableSupervisorLock(true);
			}
			// FormClosed keeps the menus current when the last child closes.
			tChild.FormClosed		+= new FormClosedEventHandler(Child_FormClosed);
			tChild.WindowState		= FormWindowState.Maximized;
			tChild.Show();
			RefreshChild(tChild, false);
			// Activating the child raises MdiChildActivate, which selects its tab and updates the
			// menus.
			tChild.Activate();
		}
		// ----------------------------------------------------------------------

		private void RefreshChild(FrmChild tChild, bool bModified)
		{
			// bModified can only set the modified flag and never clears it.
			if (bModified) {
				tChild.m_bIsModified = true;
			}
			// The list is filled before Refresh and UpdateTitles, which work on it.
			tChild.PerformAction(FrmChild.ActionType.FillListView);
			tChild.PerformAction(FrmChild.ActionType.Refresh);
			tChild.PerformAction(FrmChild.ActionType.UpdateTitles);
		}
		// ----------------------------------------------------------------------

		private void OpenFile(string sFileName)
		{
			// The full path lets differently written paths to one file match open children and
			// recent entries. For example, "may.atf" and ".\may.atf" become the same string. The
			// comparison is exact, including case.
			sFileName = Path.GetFullPath(sFileName);
			foreach (Form tForm in MdiChildren) {
				if (tForm is FrmChild && ((FrmChild)tForm).m_sFileName == sFileName) {
					tForm.Activate();
					return;
				}
			}
			FrmChild tChild = CreateChild();
			// A child whose file fails to load is disposed before it is added anywhere, and the
			// file does not enter the recent list.
			if (!tChild.LoadContent(sFileName)) {
				tChild.Dispose();
				return;
			}
			AddChild(tChild);
			AddRecentFile(sFileName);
		}
		// ----------------------------------------------------------------------
		// This month's online file is opened, or created and saved in the autosave folder.

		private void OpenOnlineFile()
		{
			if (!m_tOptions.m_bOnlineMode) {
				return;
			}
			DateTime tNow	= DateTime.Now;
			// The name is the current time in m_sOnlineFileFormat plus the timer extension, inside
			// the autosave folder.
			string sFile	= m_tOptions.AddPathSeparator(m_tOptions.m_sOnlineAutosavePath)
				+ tNow.ToString(m_tOptions.m_sOnlineFileFormat) + ClassOptions.TIMER_FILEEXTENSION;
			FrmChild tChild	= CreateChild();
			bool bDone;
			if (File.Exists(sFile)) {
				bDone = tChild.LoadContent(sFile);
			} else {
				tChild.CreateContent(tNow.Year, tNow.Month, true);
				// A newly created month is moved to today before its first save.
				tChild.PerformAction(FrmChild.ActionType.GotoToday);
				bDone = tChild.SaveContent(sFile);
			}
			if (!bDone) {
				tChild.Dispose();
				return;
			}
			AddChild(tChild);
			if (m_tOptions.m_bOnlineAutoBegin) {
				// AddChild has just activated the online child, so DoAction begins today in that
				// file.
				DoAction(FrmChild.ActionType.BeginToday, false, false, true);
			}
		}
		// ----------------------------------------------------------------------
		// The active child, or null. bEdit: null also while the supervisor lock holds an online file.

		private FrmChild GetActiveChild(bool bEdit)
		{
			FrmChild tChild = ActiveMdiChild as FrmChild;
			if (bEdit && tChild != null && m_bSupervisorLocked && tChild.IsOnlineFile()) {
				return null;
			}
			return tChild;
		}
		// ----------------------------------------------------------------------
		// Runs an action on the active child and, where it succeeded, the refreshes the child
		// leaves to its caller.

		private bool DoAction(FrmChild.ActionType tAction, bool bEdit, bool bModified, bool bRefresh)
		{
			// PerformAction returning false skips the refresh and the menu update. Example: Undo
			// passes true, true, true, so it is refused under the supervisor lock and otherwise
			// marks the child as modified and refreshes it.
			FrmChild tChild = GetActiveChild(bEdit);
			if (tChild == null || !tChild.PerformAction(tAction)) {
				return false;
			}
			if (bRefresh) {
				RefreshChild(tChild, bModified);
			}
			UpdateMenus();
			return true;
		}
		// ----------------------------------------------------------------------
		// Menus and status line follow the active child.

		private void UpdateMenus()
		{
			FrmChild tChild		= GetActiveChild(false);
			// The second call applies the supervisor lock check, so the edit items may be disabled
			// while the child items stay enabled.
			bool bEdit			= (GetActiveChild(true) != null);
			foreach (ToolStripItem tItem in m_taChildItems) {
				tItem.Enabled	= (tChild != null);
			}
			foreach (ToolStripItem tItem in m_taEditItems) {
				tItem.Enabled	= bEdit;
			}
			MenShowSalary.Checked		= (tChild != null && tChild.m_bShowSalary);
			MenSupervisorUnlock.Enabled	= m_bSupervisorLocked;

			// With no child the state defaults to TODAYNOTCONTAINED. That disables all four online
			// items and skips today's text, so tChild is never read as null further down.
			ClassTimerFile.TFIL_ONLINESTATE tState = (tChild != null ? tChild.GetOnlineState()
				: ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_TODAYNOTCONTAINED);
			MenBeginToday.Enabled		= (tState == ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BEGINPOSSIBLE);
			MenBreakToday.Enabled		= (tState == ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_BREAKANDENDPOSSIBLE);
			// End is possible in the same state as Break.
			MenEndToday.Enabled			= MenBreakToday.Enabled;
			MenContinueToday.Enabled	= (tState == ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_CONTINUEPOSSIBLE);

			LblStatus.Text = DateTime.Now.ToString(m_tOptions.m_sStatusTimeFormat);
			if (   tState != ClassTimerFile.TFIL_ONLINESTATE.TFIL_ONLINESTATE_TODAYNOTCONTAINED
				&& tChild.m_sTodayWork != null)
			{
				// The four texts fill the placeholders {0} to {3} of m_sMStatusToday, in this
				// order.
				LblStatus.Text += string.Format(m_sMStatusToday, tChild.m_sTodayWork, tChild.m_sTodayWorkOver,
					tChild.m_sTodayBreak, tChild.m_sTodayBreakOver);
			}
		}
		// ----------------------------------------------------------------------

		private void FrmTimer_MdiChildActivate(object sender, EventArgs e)
		{
			if (ActiveMdiChild is FrmChild) {
				// Selecting the tab raises SelectedIndexChanged. Its handler finds the child
				// already active and does nothing, so the two events do not keep calling each
				// other.
				TabFiles.SelectedTab = ((FrmChild)ActiveMdiChild).m_tTabPage;
			}
			UpdateMenus();
		}
		// ----------------------------------------------------------------------
		// Closing the last child activates no other one, so the menus follow here as well.

		private void Child_FormClosed(object sender, FormClosedEventArgs e)
		{
			UpdateMenus();
		}
		// ----------------------------------------------------------------------

		private void TabFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			Form tChild = (TabFiles.SelectedTab != null ? (Form)TabFiles.SelectedTab.Tag : null);
			// The Visible check and the active check keep this handler from activating a child
			// that is hidden or already in front.
			if (tChild != null && tChild.Visible && tChild != ActiveMdiChild) {
				tChild.Activate();
			}
		}
		// ----------------------------------------------------------------------

		public void RemoveMDIChildTab(Form tChild)
		{
			foreach (TabPage tPage in TabFiles.TabPages) {
				if (tPage.Tag == tChild) {
					TabFiles.TabPages.Remove(tPage);
					break;
				}
			}
			// The tab strip is hidden once no tabs remain, even when tabs are switched on.
			TabFiles.Visible = (m_tOptions.m_bShowTabfolders && TabFiles.TabPages.Count > 0);
		}
		// ----------------------------------------------------------------------
		// A child ended a break by itself (its Continue button).

		public void UpdateMDIChildSettings(Form tChild)
		{
			if (tChild is FrmChild) {
				((FrmChild)tChild).PerformAction(FrmChild.ActionType.Refresh);
			}
			UpdateMenus();
		}
		// ----------------------------------------------------------------------

		public void ShowProgramWindow(bool bShow)
		{
			// With false the call does nothing. TmrRefresh_Tick passes on the second launch's
			// request this way.
			if (!bShow) {
				return;
			}
			if (WindowState == FormWindowState.Minimized) {
				// A minimized window returns to the state it had before it was minimized.
				WindowState = (m_bWasMaximized ? FormWindowState.Maximized : FormWindowState.Normal);
			}
			Show();
			Activate();
		}
		// ----------------------------------------------------------------------

		private void IcoTray_MouseClick(object sender, MouseEventArgs e)
		{
			ShowProgramWindow(true);
		}
		// ----------------------------------------------------------------------

		private void FrmTimer_DragEnter(object sender, DragEventArgs e)
		{
			// Copy is always accepted here. DragDrop filters the files afterwards.
			e.Effect = DragDropEffects.Copy;
		}
		// ----------------------------------------------------------------------

		public void FrmTimer_DragDrop(object sender, DragEventArgs e)
		{
			string[] saFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (saFiles == null) {
				return;
			}
			foreach (string sFile in saFiles) {
				// The extension compare ignores case, so "MAY.ATF" opens as well. Other files are
				// skipped without a message.
				if (string.Equals(Path.GetExtension(sFile), ClassOptions.TIMER_FILEEXTENSION,
					StringComparison.OrdinalIgnoreCase))
				{
					OpenFile(sFile);
				}
			}
		}
		// ----------------------------------------------------------------------
		// Recent files: the newest first, at most TIMER_MAX_RECENT.

		private void AddRecentFile(string sFileName)
		{
			List<string> slFiles = new List<string>(m_tOptions.m_saRecentFiles);
			// Removing an existing entry first moves it to the front instead of adding a
			// duplicate. For example, [A, B, C] with B opened becomes [B, A, C].
			slFiles.Remove(sFileName);
			slFiles.Insert(0, sFileName);
			// Only the first TIMER_MAX_RECENT entries are copied back, so the oldest entry drops
			// off when a new file is added.
			for (int i = 0; i < ClassOptions.TIMER_MAX_RECENT; i++) {
				m_tOptions.m_saRecentFiles[i] = slFiles[i];
			}
			UpdateRecentFiles();
		}
		// ----------------------------------------------------------------------

		private void UpdateRecentFiles()
		{
			MenRecentFiles.DropDownItems.Clear();
			foreach (string sFile in m_tOptions.m_saRecentFiles) {
				// Empty slots get no menu item. The menu is disabled when all slots are empty.
				if (!string.IsNullOrEmpty(sFile)) {
					MenRecentFiles.DropDownItems.Add(sFile, null, MenRecentFile_Click);
				}
			}
			MenRecentFiles.Enabled = (MenRecentFiles.DropDownItems.Count > 0);
		}
		// ----------------------------------------------------------------------

		private void MenRecentFile_Click(object sender, EventArgs e)
		{
			// The item text is the full path stored in the recent list.
			OpenFile(((ToolStripItem)sender).Text);
		}
		// ----------------------------------------------------------------------
		// The languages are English and those Timer_Languages.ini beside the program lists as
		// LanguageName<i> / LanguageFile<i>. Without a chosen one, LanguageDefault applies.

		private void LoadLanguages()
		{
			ClassInit tLanguages		= new ClassInit(false, m_tOptions.m_sCharsetInternal);
			m_tOptions.m_sLanguagesFile	= m_tOptions.m_sHomeBase + ClassOptions.LANGUAGE_FILE;
			tLanguages.LoadFromFile(m_tOptions.m_sLanguagesFile, true);

			// The empty Tag marks the internal language, for which MenLanguageItem_Click loads no
			// file.
			MenLanguage.DropDownItems.Add(ClassOptions.LANGUAGE_INTERNAL, null, MenLanguageItem_Click).Tag = "";
			// Counting starts at 0 and stops at the first empty name. For example, with names 0, 1
			// and 3 set, name 3 is never listed.
			for (int i = 0; tLanguages.EntryGetString(ClassOptions.LANGUAGE_NAME + i, "") != ""; i++) {
				MenLanguage.DropDownItems.Add(tLanguages.EntryGetString(ClassOptions.LANGUAGE_NAME + i, ""), null,
					MenLanguageItem_Click).Tag = tLanguages.EntryGetString(ClassOptions.LANGUAGE_FILENAME + i, "");
			}
			string sName = m_tOptions.m_sLanguageName;
			if (sName == "") {
				sName = tLanguages.EntryGetString(ClassOptions.LANGUAGE_DEFAULT, ClassOptions.LANGUAGE_INTERNAL);
			}
			// If no item matches, the first item, the internal language, is used. If several items
			// match, the last one wins.
			ToolStripItem tItem = MenLanguage.DropDownItems[0];
			foreach (ToolStripItem tLanguage in MenLanguage.DropDownItems) {
				if (tLanguage.Text == sName) {
					tItem = tLanguage;
				}
			}
			MenLanguageItem_Click(tItem, EventArgs.Empty);
		}
		// ----------------------------------------------------------------------

		private void MenLanguageItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tItem	= (ToolStripMenuItem)sender;
			string sFile			= (string)tItem.Tag;

			// Clearing first stops entries of the previous language from surviving. With no file
			// loaded, every EntryGetString call falls back to its default text.
			m_tLanguage.Clear();
			if (sFile != "") {
				// Language files are taken relative to the home base folder.
				m_tLanguage.LoadFromFile(Path.Combine(m_tOptions.m_sHomeBase, sFile), true);
			}
			m_tOptions.m_sLanguageName	= tItem.Text;
			m_tOptions.m_sLanguageFile	= sFile;
			// Exactly one item is checked: the chosen one.
			foreach (ToolStripMenuItem tLanguage in MenLanguage.DropDownItems) {
				tLanguage.Checked		= (tLanguage == tItem);
			}
			SetLanguage();
			// Each child takes the new texts and then refills its list and titles.
			foreach (Form tForm in MdiChildren) {
				FrmChild tChild = tForm as FrmChild;
				if (tChild != null) {
					tChild.PerformAction(FrmChild.ActionType.SetLanguage);
					tChild.PerformAction(FrmChild.ActionType.FillListView);
					tChild.PerformAction(FrmChild.ActionType.UpdateTitles);
				}
			}
			UpdateMenus();
		}
		// ----------------------------------------------------------------------
		// Asks for a file to write; the child's file name is offered with the extension.

		private string AskFileName(FrmChild tChild, string sFilter, string sExtension)
		{
			SvdFile.Filter		= sFilter;
			// DefaultExt is set without the dot. With AddExtension set in the designer, the
			// extension is appended when the user types none.
			SvdFile.DefaultExt	= sExtension.TrimStart('.');
			// Example: the file "C:\x\may.atf" with ".csv" offers "may.csv". An unnamed month
			// offers an empty name. A cancelled dialog returns "".
			SvdFile.FileName	= (tChild.m_sFileName != ""
				? Path.GetFileNameWithoutExtension(tChild.m_sFileName) + sExtension : "");
			return (SvdFile.ShowDialog(this) == DialogResult.OK ? SvdFile.FileName : "");
		}
		// ----------------------------------------------------------------------

		private void SaveChildAs(FrmChild tChild)
		{
			string sFile = AskFileName(tChild, m_sMFilterTimer, ClassOptions.TIMER_FILEEXTENSION);
			// The file enters the recent list only when the save succeeded.
			if (sFile != "" && tChild.SaveContent(sFile)) {
				AddRecentFile(sFile);
			}
		}
		// ----------------------------------------------------------------------
		// File menu

		private void MenNew_Click(object sender, EventArgs e)
		{
			FrmChild tChild = CreateChild();
			// NewMonth runs on a child that is not yet attached. A child whose action returns
			// false is disposed and never shown.
			if (tChild.PerformAction(FrmChild.ActionType.NewMonth)) {
				AddChild(tChild);
			} else {
				tChild.Dispose();
			}
		}
		// ----------------------------------------------------------------------

		private void MenOpen_Click(object sender, EventArgs e)
		{
			if (OpdFile.ShowDialog(this) == DialogResult.OK) {
				// The open dialog allows several files, and each goes through OpenFile.
				foreach (string sFile in OpdFile.FileNames) {
					OpenFile(sFile);
				}
			}
		}
		// ----------------------------------------------------------------------
		// Saves the child that is closing (sender), else the active one.

		public void MenSave_Click(object sender, EventArgs e)
		{
			// A child that is closing passes itself as sender, so the right child is saved even
			// when another one is active.
			FrmChild tChild = (sender as FrmChild) ?? GetActiveChild(false);
			if (tChild == null) {
				return;
			}
			if (tChild.m_sFileName == "") {
				SaveChildAs(tChild);
			} else {
				tChild.SaveContent(tChild.m_sFileName);
			}
		}
		// ----------------------------------------------------------------------

		public void MenSaveAs_Click(object sender, EventArgs e)
		{
			FrmChild tChild = GetActiveChild(false);
			if (tChild != null) {
				SaveChildAs(tChild);
			}
		}
		// ----------------------------------------------------------------------

		private void MenExportCSV_Click(object sender, EventArgs e)
		{
			FrmChild tChild = GetActiveChild(false);
			string sFile	= AskFileName(tChild, m_sMFilterCSV, ClassOptions.TIMER_FILEEXTENSION_CSV);
			if (sFile != "") {
				tChild.ExportContentToCSV(sFile);
			}
		}
		// ----------------------------------------------------------------------

		private void MenExportHTML_Click(object sender, EventArgs e)
		{
			FrmChild tChild = GetActiveChild(false);
			string sFile	= AskFileName(tChild, m_sMFilterHTML, ClassOptions.TIMER_FILEEXTENSION_HTML);
			if (sFile != "") {
				tChild.ExportContentToHTML(sFile);
			}
		}
		// ----------------------------------------------------------------------

		private void MenBackup_Click(object sender, EventArgs e)
		{
			FrmMessageBox tMsgBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);
			if (GetActiveChild(false).BackupContent()) {
				tMsgBox.DoMessageBox(m_sMBackupDone, FrmMessageBox.MessageBoxType.MBT_INFORMATION);
			} else {
				tMsgBox.DoMessageBox(m_sMBackupFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
			}
		}
		// ----------------------------------------------------------------------
		// The combined files become a new unnamed, modified month.

		private void MenCombine_Click(object sender, EventArgs e)
		{
			FrmChild tChild			= CreateChild();
			// FrmCombine loads into the object it is given, which stays the child's file.
			ClassTimerFile tFile	= tChild.m_tTimerFile;
			FrmCombine tCombine		= new FrmCombine(this.Font, m_tLanguage, m_tOptions, ref tFile);
			if (tCombine.ShowDialog(this) != DialogResult.OK) {
				tChild.Dispose();
				return;
			}
			// The combined month is marked as modified, so closing it will ask about saving.
			tChild.m_bIsModified	= true;
			AddChild(tChild);
		}
		// ----------------------------------------------------------------------

		private void MenProperties_Click(object sender, EventArgs e)
		{
			FrmChild tChild = GetActiveChild(false);
			new FrmProperties(this.Font, m_tLanguage, m_tOptions, tChild.m_sFileName, tChild.m_tTimerFile).ShowDialog(this);
		}
		// ----------------------------------------------------------------------

		private void MenPrint_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.Print, false, false, false);
		}
		// ----------------------------------------------------------------------

		private void MenClose_Click(object sender, EventArgs e)
		{
			// The menu item is enabled only while a child is active, because it belongs to
			// m_taChildItems.
			ActiveMdiChild.Close();
		}
		// ----------------------------------------------------------------------

		private void MenExit_Click(object sender, EventArgs e)
		{
			Close();
		}
		// ----------------------------------------------------------------------
		// Edit menu (the children's popup and keys come here as well)

		private void MenUndo_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.Undo, true, true, true);
		}
		// ----------------------------------------------------------------------

		public void MenCut_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.Cut, true, false, true);
		}
		// ----------------------------------------------------------------------

		public void MenCopy_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.Copy, false, false, false);
		}
		// ----------------------------------------------------------------------

		public void MenPaste_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.Paste, true, false, true);
		}
		// ----------------------------------------------------------------------

		public void MenEditDay_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.EditDay, true, false, false);
		}
		// ----------------------------------------------------------------------

		public void MenEditBegin_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.EditBegin, true, false, false);
		}
		// ----------------------------------------------------------------------

		public void MenEditBreaks_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.EditBreak, true, false, false);
		}
		// ----------------------------------------------------------------------

		public void MenEditEnd_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.EditEnd, true, false, false);
		}
		// ----------------------------------------------------------------------

		public void MenDeleteDay_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.DeleteDay, true, false, true);
		}
		// ----------------------------------------------------------------------

		private void MenGotoToday_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.GotoToday, false, false, false);
		}
		// ----------------------------------------------------------------------
		// Month menu

		private void MenEditMonth_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.EditMonth, true, false, true);
		}
		// ----------------------------------------------------------------------

		private void MenStatistics_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.ShowStatistics, false, false, false);
		}
		// ----------------------------------------------------------------------

		private void MenShowSalary_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.ShowSalary, false, false, false);
		}
		// ----------------------------------------------------------------------

		private void MenActivateBreaks_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.ActivateBreaks, true, true, true);
		}
		// ----------------------------------------------------------------------

		private void MenRemoveIndividualSettings_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.RemoveIndividualSettings, true, true, true);
		}
		// ----------------------------------------------------------------------
		// The child does not mark a password change as modified, so it is marked here.

		private void MenPassword_Click(object sender, EventArgs e)
		{
			FrmChild tChild = GetActiveChild(true);
			// The password and the supervisor key are taken before the action and compared
			// afterwards. A change in either marks the month as modified.
			string sKeys	= tChild.m_tTimerFile.GetPassword() + "\n" + tChild.m_tTimerFile.GetSupervisorKey();
			DoAction(sender == MenSetPassword ? FrmChild.ActionType.SetPassword : FrmChild.ActionType.RemovePassword,
				true, false, false);
			if (sKeys != tChild.m_tTimerFile.GetPassword() + "\n" + tChild.m_tTimerFile.GetSupervisorKey()) {
				tChild.m_bIsModified = true;
				tChild.PerformAction(FrmChild.ActionType.UpdateTitles);
			}
		}
		// ----------------------------------------------------------------------
		// Online menu

		private void MenBeginToday_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.BeginToday, false, false, true);
		}
		// ----------------------------------------------------------------------

		private void MenBreakToday_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.BreakToday, false, false, true);
		}
		// ----------------------------------------------------------------------

		private void MenContinueToday_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.ContinueToday, false, false, true);
		}
		// ----------------------------------------------------------------------

		private void MenEndToday_Click(object sender, EventArgs e)
		{
			DoAction(FrmChild.ActionType.EndToday, false, false, true);
		}
		// ----------------------------------------------------------------------
		// The supervisor password unlocks the online files.

		private void MenSupervisorUnlock_Click(object sender, EventArgs e)
		{
			FrmPassword tPassword = new FrmPassword(this.Font, m_tLanguage, m_tOptions);
			// The dialog is configured by SetAsChangeDialog(false) before it is shown.
			tPassword.SetAsChangeDialog(false);
			if (tPassword.ShowDialog(this) != DialogResult.OK) {
				return;
			}
			// The typed password is checked against the supervisor password stored in the options.
			if (!m_tOptions.ComparePassword(tPassword.GetPassword(), m_tOptions.m_sSupervisorPassword)) {
				new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false).DoMessageBox(m_sMWrongPassword,
					FrmMessageBox.MessageBoxType.MBT_ERROR);
				return;
			}
			// The unlock lasts until the program closes. Every open online file is unlocked, and
			// files added later are no longer locked by AddChild.
			m_bSupervisorLocked = false;
			foreach (Form tForm in MdiChildren) {
				if (tForm is FrmChild && ((FrmChild)tForm).IsOnlineFile()) {
					((FrmChild)tForm).EnableSupervisorLock(false);
				}
			}
			UpdateMenus();
		}
		// ----------------------------------------------------------------------

		private void SetLanguage()
		{
			// Each key is the form name, a dot and the item name. The second argument is the
			// English text used when the key is missing.
			MenFile.Text			= m_tLanguage.EntryGetString(this.Name + ".MenFile", "&File");
			MenNew.Text				= m_tLanguage.EntryGetString(this.Name + ".MenNew", "&New month...");
			MenOpen.Text			= m_tLanguage.EntryGetString(this.Name + ".MenOpen", "&Open...");
			MenRecentFiles.Text		= m_tLanguage.EntryGetString(this.Name + ".MenRecentFiles", "Recent files");
			MenSave.Text			= m_tLanguage.EntryGetString(this.Name + ".MenSave", "&Save");
			MenSaveAs.Text			= m_tLanguage.EntryGetString(this.Name + ".MenSaveAs", "Save &as...");
			MenExportCSV.Text		= m_tLanguage.EntryGetString(this.Name + ".MenExportCSV", "Export as CSV...");
			MenExportHTML.Text		= m_tLanguage.EntryGetString(this.Name + ".MenExportHTML", "Export as HTML...");
			MenBackup.Text			= m_tLanguage.EntryGetString(this.Name + ".MenBackup", "Backup");
			MenCombine.Text			= m_tLanguage.EntryGetString(this.Name + ".MenCombine", "Combine files...");
			MenProperties.Text		= m_tLanguage.EntryGetString(this.Name + ".MenProperties", "Properties...");
			MenPrint.Text			= m_tLanguage.EntryGetString(this.Name + ".MenPrint", "&Print...");
			MenClose.Text			= m_tLanguage.EntryGetString(this.Name + ".MenClose", "&Close");
			MenExit.Text			= m_tLanguage.EntryGetString(this.Name + ".MenExit", "E&xit");
			MenEdit.Text			= m_tLanguage.EntryGetString(this.Name + ".MenEdit", "&Edit");
			MenUndo.Text			= m_tLanguage.EntryGetString(this.Name + ".MenUndo", "&Undo");
			MenCut.Text				= m_tLanguage.EntryGetString(this.Name + ".MenCut", "Cu&t");
			MenCopy.Text			= m_tLanguage.EntryGetString(this.Name + ".MenCopy", "&Copy");
			MenPaste.Text			= m_tLanguage.EntryGetString(this.Name + ".MenPaste", "&Paste");
			MenEditDay.Text			= m_tLanguage.EntryGetString(this.Name + ".MenEditDay", "Edit day(s)...");
			MenEditBegin.Text		= m_tLanguage.EntryGetString(this.Name + ".MenEditBegin", "Edit begin...");
			MenEditBreaks.Text		= m_tLanguage.EntryGetString(this.Name + ".MenEditBreaks", "Edit breaks...");
			MenEditEnd.Text			= m_tLanguage.EntryGetString(this.Name + ".MenEditEnd", "Edit end...");
			MenDeleteDay.Text		= m_tLanguage.EntryGetString(this.Name + ".MenDeleteDay", "Delete day");
			MenGotoToday.Text		= m_tLanguage.EntryGetString(this.Name + ".MenGotoToday", "Go to today");
			MenMonth.Text			= m_tLanguage.EntryGetString(this.Name + ".MenMonth", "&Month");
			MenEditMonth.Text		= m_tLanguage.EntryGetString(this.Name + ".MenEditMonth", "Edit month...");
			MenStatistics.Text		= m_tLanguage.EntryGetString(this.Name + ".MenStatistics", "Statistics...");
			MenShowSalary.Text		= m_tLanguage.EntryGetString(this.Name + ".MenShowSalary", "Show salary");
			MenActivateBreaks.Text	= m_tLanguage.EntryGetString(this.Name + ".MenActivateBreaks", "Activate all breaks");
			MenRemoveIndividualSettings.Text = m_tLanguage.EntryGetString(this.Name + ".MenRemoveIndividualSettings",
				"Remove individual settings");
			MenSetPassword.Text		= m_tLanguage.EntryGetString(this.Name + ".MenSetPassword", "Set password...");
			MenRemovePassword.Text	= m_tLanguage.EntryGetString(this.Name + ".MenRemovePassword", "Remove password");
			MenOnline.Text			= m_tLanguage.EntryGetString(this.Name + ".MenOnline", "&Online");
			MenBeginToday.Text		= m_tLanguage.EntryGetString(this.Name + ".MenBeginToday", "Begin");
			MenBreakToday.Text		= m_tLanguage.EntryGetString(this.Name + ".MenBreakToday", "Break");
			MenContinueToday.Text	= m_tLanguage.EntryGetString(this.Name + ".MenContinueToday", "Continue");
			MenEndToday.Text		= m_tLanguage.EntryGetString(this.Name + ".MenEndToday", "End today");
			MenSupervisorUnlock.Text= m_tLanguage.EntryGetString(this.Name + ".MenSupervisorUnlock", "Supervisor unlock...");
			MenLanguage.Text		= m_tLanguage.EntryGetString(this.Name + ".MenLanguage", "&Language");

			m_sMFilterTimer		= m_tLanguage.EntryGetString(this.Name + ".m_sMFilterTimer", "Timer files (*.atf)|*.atf");
			m_sMFilterCSV		= m_tLanguage.EntryGetString(this.Name + ".m_sMFilterCSV", "CSV files (*.csv)|*.csv");
			m_sMFilterHTML		= m_tLanguage.EntryGetString(this.Name + ".m_sMFilterHTML", "HTML files (*.htm)|*.htm");
			m_sMBackupDone		= m_tLanguage.EntryGetString(this.Name + ".m_sMBackupDone", "The backup has been created.");
			m_sMBackupFailed	= m_tLanguage.EntryGetString(this.Name + ".m_sMBackupFailed", "The backup failed! The month must be saved first.");
			m_sMWrongPassword	= m_tLanguage.EntryGetString(this.Name + ".m_sMWrongPassword", "Wrong password!");
			m_sMStatusToday		= m_tLanguage.EntryGetString(this.Name + ".m_sMStatusToday",
				"   Today: work {0} (over {1}), break {2} (over {3})");
			// The open dialog's filter changes only with the language, so it is set here. The save
			// dialog's filter is set per call in AskFileName.
			OpdFile.Filter		= m_sMFilterTimer;
		}
		// ----------------------------------------------------------------------
		// Pass on protected Dispose
		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(bDisposing);
		}
		#endregion

		#region "Designer"

		/// <summary>
		/// Owns the refresh timer and the tray icon, which are disposed through Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private MenuStrip MenMain;
		private ToolStripMenuItem MenFile;
		private ToolStripMenuItem MenNew;
		private ToolStripMenuItem MenOpen;
		private ToolStripMenuItem MenRecentFiles;
		private ToolStripMenuItem MenSave;
		private ToolStripMenuItem MenSaveAs;
		private ToolStripMenuItem MenExportCSV;
		private ToolStripMenuItem MenExportHTML;
		private ToolStripMenuItem MenBackup;
		private ToolStripMenuItem MenCombine;
		private ToolStripMenuItem MenProperties;
		private ToolStripMenuItem MenPrint;
		private ToolStripMenuItem MenClose;
		private ToolStripMenuItem MenExit;
		private ToolStripMenuItem MenEdit;
		private ToolStripMenuItem MenUndo;
		private ToolStripMenuItem MenCut;
		private ToolStripMenuItem MenCopy;
		private ToolStripMenuItem MenPaste;
		private ToolStripMenuItem MenEditDay;
		private ToolStripMenuItem MenEditBegin;
		private ToolStripMenuItem MenEditBreaks;
		private ToolStripMenuItem MenEditEnd;
		private ToolStripMenuItem MenDeleteDay;
		private ToolStripMenuItem MenGotoToday;
		private ToolStripMenuItem MenMonth;
		private ToolStripMenuItem MenEditMonth;
		private ToolStripMenuItem MenStatistics;
		private ToolStripMenuItem MenShowSalary;
		private ToolStripMenuItem MenActivateBreaks;
		private ToolStripMenuItem MenRemoveIndividualSettings;
		private ToolStripMenuItem MenSetPassword;
		private ToolStripMenuItem MenRemovePassword;
		private ToolStripMenuItem MenOnline;
		private ToolStripMenuItem MenBeginToday;
		private ToolStripMenuItem MenBreakToday;
		private ToolStripMenuItem MenContinueToday;
		private ToolStripMenuItem MenEndToday;
		private ToolStripMenuItem MenSupervisorUnlock;
		private ToolStripMenuItem MenLanguage;
		private TabControl TabFiles;
		private StatusStrip StsStatus;
		private ToolStripStatusLabel LblStatus;
		private System.Windows.Forms.Timer TmrRefresh;
		private NotifyIcon IcoTray;
		private OpenFileDialog OpdFile;
		private SaveFileDialog SvdFile;

		// Creates a menu item with its name, handler and shortcut; its text comes from SetLanguage.
		private ToolStripMenuItem NewMenuItem(string sName, EventHandler tClick, Keys tKeys)
		{
			ToolStripMenuItem tItem = new ToolStripMenuItem();
			tItem.Name			= sName;
			tItem.ShortcutKeys	= tKeys;
			// Submenu headers pass null and get no click handler.
			if (tClick != null) {
				tItem.Click		+= tClick;
			}
			return tItem;
		}

		/// <summary>
		/// The item texts are left empty here and filled in by SetLanguage. The shortcuts set here
		/// are in effect from the start.
		/// </summary>
		private void InitializeComponent()
		{
			components		= new System.ComponentModel.Container();
			MenMain			= new MenuStrip();
			MenFile			= NewMenuItem("MenFile", null, Keys.None);
			MenNew			= NewMenuItem("MenNew", MenNew_Click, Keys.Control | Keys.N);
			MenOpen			= NewMenuItem("MenOpen", MenOpen_Click, Keys.Control | Keys.O);
			MenRecentFiles	= NewMenuItem("MenRecentFiles", null, Keys.None);
			MenSave			= NewMenuItem("MenSave", MenSave_Click, Keys.Control | Keys.S);
			MenSaveAs		= NewMenuItem("MenSaveAs", MenSaveAs_Click, Keys.None);
			MenExportCSV	= NewMenuItem("MenExportCSV", MenExportCSV_Click, Keys.None);
			MenExportHTML	= NewMenuItem("MenExportHTML", MenExportHTML_Click, Keys.None);
			MenBackup		= NewMenuItem("MenBackup", MenBackup_Click, Keys.None);
			MenCombine		= NewMenuItem("MenCombine", MenCombine_Click, Keys.None);
			MenProperties	= NewMenuItem("MenProperties", MenProperties_Click, Keys.None);
			MenPrint		= NewMenuItem("MenPrint", MenPrint_Click, Keys.Control | Keys.P);
			MenClose		= NewMenuItem("MenClose", MenClose_Click, Keys.Control | Keys.F4);
			MenExit			= NewMenuItem("MenExit", MenExit_Click, Keys.Alt | Keys.F4);
			MenEdit			= NewMenuItem("MenEdit", null, Keys.None);
			MenUndo			= NewMenuItem("MenUndo", MenUndo_Click, Keys.Control | Keys.Z);
			MenCut			= NewMenuItem("MenCut", MenCut_Click, Keys.Control | Keys.X);
			MenCopy			= NewMenuItem("MenCopy", MenCopy_Click, Keys.Control | Keys.C);
			MenPaste		= NewMenuItem("MenPaste", MenPaste_Click, Keys.Control | Keys.V);
			MenEditDay		= NewMenuItem("MenEditDay", MenEditDay_Click, Keys.None);
			MenEditBegin	= NewMenuItem("MenEditBegin", MenEditBegin_Click, Keys.None);
			MenEditBreaks	= NewMenuItem("MenEditBreaks", MenEditBreaks_Click, Keys.None);
			MenEditEnd		= NewMenuItem("MenEditEnd", MenEditEnd_Click, Keys.None);
			MenDeleteDay	= NewMenuItem("MenDeleteDay", MenDeleteDay_Click, Keys.None);
			MenGotoToday	= NewMenuItem("MenGotoToday", MenGotoToday_Click, Keys.Control | Keys.T);
			MenMonth		= NewMenuItem("MenMonth", null, Keys.None);
			MenEditMonth	= NewMenuItem("MenEditMonth", MenEditMonth_Click, Keys.None);
			MenStatistics	= NewMenuItem("MenStatistics", MenStatistics_Click, Keys.None);
			MenShowSalary	= NewMenuItem("MenShowSalary", MenShowSalary_Click, Keys.None);
			MenActivateBreaks = NewMenuItem("MenActivateBreaks", MenActivateBreaks_Click, Keys.None);
			MenRemoveIndividualSettings = NewMenuItem("MenRemoveIndividualSettings", MenRemoveIndividualSettings_Click,
				Keys.None);
			MenSetPassword	= NewMenuItem("MenSetPassword", MenPassword_Click, Keys.None);
			MenRemovePassword = NewMenuItem("MenRemovePassword", MenPassword_Click, Keys.None);
			MenOnline		= NewMenuItem("MenOnline", null, Keys.None);
			MenBeginToday	= NewMenuItem("MenBeginToday", MenBeginToday_Click, Keys.F5);
			MenBreakToday	= NewMenuItem("MenBreakToday", MenBreakToday_Click, Keys.F6);
			MenContinueToday= NewMenuItem("MenContinueToday", MenContinueToday_Click, Keys.F7);
			MenEndToday		= NewMenuItem("MenEndToday", MenEndToday_Click, Keys.F8);
			MenSupervisorUnlock = NewMenuItem("MenSupervisorUnlock", MenSupervisorUnlock_Click, Keys.None);
			MenLanguage		= NewMenuItem("MenLanguage", null, Keys.None);
			TabFiles		= new TabControl();
			StsStatus		= new StatusStrip();
			LblStatus		= new ToolStripStatusLabel();
			TmrRefresh		= new System.Windows.Forms.Timer(components);
			IcoTray			= new NotifyIcon(components);
			OpdFile			= new OpenFileDialog();
			SvdFile			= new SaveFileDialog();
			MenMain.SuspendLayout();
			StsStatus.SuspendLayout();
			SuspendLayout();
			// 
			// MenMain
			// 
			MenMain.Items.AddRange(new ToolStripItem[] { MenFile, MenEdit, MenMonth, MenOnline, MenLanguage });
			MenMain.Name = "MenMain";
			MenFile.DropDownItems.AddRange(new ToolStripItem[] { MenNew, MenOpen, MenRecentFiles, new ToolStripSeparator(),
				MenSave, MenSaveAs, MenExportCSV, MenExportHTML, MenBackup, new ToolStripSeparator(), MenCombine,
				MenProperties, MenPrint, new ToolStripSeparator(), MenClose, MenExit });
			MenEdit.DropDownItems.AddRange(new ToolStripItem[] { MenUndo, new ToolStripSeparator(), MenCut, MenCopy,
				MenPaste, new ToolStripSeparator(), MenEditDay, MenEditBegin, MenEditBreaks, MenEditEnd, MenDeleteDay,
				new ToolStripSeparator(), MenGotoToday });
			MenMonth.DropDownItems.AddRange(new ToolStripItem[] { MenEditMonth, MenStatistics, MenShowSalary,
				new ToolStripSeparator(), MenActivateBreaks, MenRemoveIndividualSettings, new ToolStripSeparator(),
				MenSetPassword, MenRemovePassword });
			MenOnline.DropDownItems.AddRange(new ToolStripItem[] { MenBeginToday, MenBreakToday, MenContinueToday,
				MenEndToday, MenSupervisorUnlock });
			// 
			// TabFiles
			// 
			TabFiles.Dock = DockStyle.Top;
			TabFiles.Height = 24;
			TabFiles.Name = "TabFiles";
			TabFiles.Visible = false;
			TabFiles.SelectedIndexChanged += new EventHandler(TabFiles_SelectedIndexChanged);
			// 
			// StsStatus
			// 
			StsStatus.Items.AddRange(new ToolStripItem[] { LblStatus });
			StsStatus.Name = "StsStatus";
			LblStatus.Name = "LblStatus";
			LblStatus.Spring = true;
			LblStatus.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// TmrRefresh, IcoTray, OpdFile, SvdFile
			// 
			TmrRefresh.Tick += new EventHandler(TmrRefresh_Tick);
			IcoTray.MouseClick += new MouseEventHandler(IcoTray_MouseClick);
			OpdFile.Multiselect = true;
			SvdFile.AddExtension = true;
			// 
			// FrmTimer
			// 
			AllowDrop = true;
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(1000, 600);
			Controls.Add(TabFiles);
			Controls.Add(StsStatus);
			Controls.Add(MenMain);
			Font = new Font("Microsoft Sans Serif", 9F);
			IsMdiContainer = true;
			MainMenuStrip = MenMain;
			this.Name = "FrmTimer";
			StartPosition = FormStartPosition.Manual;
			Text = ClassOptions.TIMER_TITLE;
			Load += new EventHandler(FrmTimer_Load);
			FormClosing += new FormClosingEventHandler(FrmTimer_FormClosing);
			Resize += new EventHandler(FrmTimer_Resize);
			MdiChildActivate += new EventHandler(FrmTimer_MdiChildActivate);
			DragEnter += new DragEventHandler(FrmTimer_DragEnter);
			DragDrop += new DragEventHandler(FrmTimer_DragDrop);
			MenMain.ResumeLayout(false);
			MenMain.PerformLayout();
			StsStatus.ResumeLayout(false);
			StsStatus.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
