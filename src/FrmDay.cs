/*
 * A dialog, built in code, that shows one day of the timer file and writes it back to one or more
 * dates. Each row is a label and a flow panel in a two-column table. Times are entered through
 * separate hour, minute and second combo boxes, whose choices come from the option intervals.
 * GetDayValues fills the controls from a date. SetDayValues writes either the whole day or only
 * the part chosen by EditBeginOnly, EditBreakOnly or EditEndOnly, which also disable every other
 * row. Breaks live in a checkable list, filled from the break time fields or the special-day
 * choice. Selecting a list item loads it back into those fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Timer
{
	/// <summary>
	/// Edits one day, or writes the same values into several days: begin, breaks (or a special
	/// day), end, comment and the day's own targets.
	/// </summary>
	public class FrmDay : System.Windows.Forms.Form
	{
		private ClassInit		m_tLanguage;
		private ClassOptions	m_tOptions;
		private ClassTimerFile	m_tTimerFile;

		/// <summary>
		/// FrmChild's special-day texts, padded as FrmChild pads them, in the order of
		/// CbbSpecialDay's items after the empty first one.
		/// </summary>
		private string[]		m_saSpecialDays;

		/// <summary>
		/// The part of the day that EditBeginOnly, EditBreakOnly or EditEndOnly left editable
		/// (EditBegin, EditBreak, EditEnd), or EditDay for the whole day.
		/// </summary>
		private FrmChild.ActionType m_tEditOnly = FrmChild.ActionType.EditDay;

		// Hours, minutes and (not for the day targets) seconds
		private ComboBox[] m_taBegin, m_taEnd, m_taBreakBegin, m_taBreakEnd, m_taDayWork, m_taDayBreak;

		/// <summary>
		/// Each row's flow panel is a direct child of this table, and EditOnly enables or disables
		/// the rows through it.
		/// </summary>
		private TableLayoutPanel PnlLayout;
		private Label LblBegin;
		private Label LblEnd;
		private Label LblBreaks;
		private ListView LisBreaks;
		private ColumnHeader ColBreak;
		private Label LblBreak;
		private Label LblSpecialDay;
		private ComboBox CbbSpecialDay;
		private Button BtnAdd;
		private Button BtnChange;
		private Button BtnRemove;
		private Label LblComment;
		private TextBox EdtComment;
		private Label LblDayWork;
		private Label LblDayBreak;
		private Label LblDaySalary;
		private TextBox EdtDaySalary;
		private Button BtnOK;
		private Button BtnCancel;

		public FrmDay(Font tFont, ClassInit tLanguage, ClassOptions tOptions, ref ClassTimerFile tTimerFile)
		{
			InitializeComponent();
			Font			= tFont;
			m_tLanguage		= tLanguage;
			m_tOptions		= tOptions;
			// Colors are assigned after InitializeComponent, because AssignColorsToForm walks the
			// control tree that it builds.
			m_tOptions.m_tFormColors.AssignColorsToForm(this);
			m_tTimerFile	= tTimerFile;

			List<string> slHours	= new List<string>();
			List<string> slMinutes	= new List<string>();
			// The step is the option's interval, so a minute interval of 15 gives 00, 15, 30, 45.
			// Math.Max makes the step at least 1, since a step of 0 would never end the loop.
			for (int i = 0; i < 24; i += Math.Max(1, m_tOptions.m_iHourInterval)) {
				slHours.Add(i.ToString("D2"));
			}
			for (int i = 0; i < 60; i += Math.Max(1, m_tOptions.m_iMinuteInterval)) {
				slMinutes.Add(i.ToString("D2"));
			}
			foreach (ComboBox[] taTime in new ComboBox[][] { m_taBegin, m_taEnd, m_taBreakBegin, m_taBreakEnd, m_taDayWork, m_taDayBreak }) {
				for (int i = 0; i < taTime.Length; i++) {
					// Box 0 takes the hours, and boxes 1 and 2 (minutes, seconds) both take the
					// minute list.
					m_tOptions.FillComboBoxPreValues(ref taTime[i], i == 0 ? slHours : slMinutes);
					// The seconds and the colon before them
					if (i == 2 && m_tOptions.m_bNoSeconds) {
						taTime[i].Visible	= false;
						// AddRow put a ":" label directly before each box after the first, so the
						// child just before the seconds box is its colon.
						taTime[i].Parent.Controls[taTime[i].Parent.Controls.GetChildIndex(taTime[i]) - 1].Visible = false;
					}
				}
			}
			if (!m_tOptions.m_bIndividualDaySettings) {
				LblDayWork.Visible					= false;
				// Parent is the row's flow panel, so hiding it hides the whole row of inputs.
				m_taDayWork[0].Parent.Visible		= false;
				LblDayBreak.Visible					= false;
				m_taDayBreak[0].Parent.Visible		= false;
				LblDaySalary.Visible				= false;
				EdtDaySalary.Parent.Visible			= false;
			}
			SetLanguage();
		}

		public void GetDayValues(string sDate)
		{
			ClassTimerDay tDay	= new ClassTimerDay(m_tTimerFile.GetCharset());
			m_tTimerFile.GetDay(sDate, ref tDay);
			SetTime(m_taBegin, tDay.GetBegin());
			SetTime(m_taEnd, tDay.GetEnd());
			LisBreaks.Items.Clear();
			for (int i = 0; i < tDay.GetNumBreaks(); i++) {
				// A break is checked when its usage is CTIM_USEBREAK, and SetDayValues hands that
				// check state back to AddBreak.
				LisBreaks.Items.Add(tDay.GetBreak(i)).Checked = (tDay.GetBreakUsage(i) == ClassTimerFile.CTIM_USEBREAK);
			}
			EdtComment.Text		= tDay.GetComment();
			SetTime(m_taDayWork, tDay.GetDayWork());
			SetTime(m_taDayBreak, tDay.GetDayBreak());
			EdtDaySalary.Text	= tDay.GetDaySalary();
		}

		/// <summary>
		/// Writes the dialog's values into sDate; FrmChild calls it for every selected date.
		/// While only one part is edited, only that part is written and sDate keeps the rest.
		/// </summary>
		public void SetDayValues(string sDate)
		{
			ClassTimerDay tDay	= new ClassTimerDay(m_tTimerFile.GetCharset());
			bool bAll			= (m_tEditOnly == FrmChild.ActionType.EditDay);
			decimal dSalary;
			// For a whole-day edit, tDay starts empty and replaces everything stored for sDate.
			// For a partial edit, the stored day is loaded first, so the parts left untouched keep
			// their values.
			if (!bAll) {
				m_tTimerFile.GetDay(sDate, ref tDay);
			}
			if (bAll || m_tEditOnly == FrmChild.ActionType.EditBegin) {
				tDay.SetBegin(GetTime(m_taBegin));
			}
			if (bAll || m_tEditOnly == FrmChild.ActionType.EditEnd) {
				tDay.SetEnd(GetTime(m_taEnd));
			}
			if (bAll || m_tEditOnly == FrmChild.ActionType.EditBreak) {
				// The breaks are rebuilt from scratch in the list's order.
				tDay.ClearBreaks();
				foreach (ListViewItem tItem in LisBreaks.Items) {
					tDay.AddBreak(tItem.Text, tItem.Checked, false);
				}
			}
			if (bAll) {
				tDay.SetComment(EdtComment.Text);
				// The day's targets are "HH:MM"; empty fields fall back to the month's values.
				tDay.SetDayWork(GetTime(m_taDayWork));
				tDay.SetDayBreak(GetTime(m_taDayBreak));
				// A comma is taken as the decimal point: "12,5" becomes "12.5", parses as 12.5 and
				// is stored as "12,50". Text that does not parse, such as an empty field, sets no
				// salary on the new day.
				if (decimal.TryParse(EdtDaySalary.Text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out dSalary)) {
					tDay.SetDaySalary(dSalary.ToString("0.00", CultureInfo.InvariantCulture).Replace('.', ','));
				}
			}
			m_tTimerFile.SetDay(sDate, tDay, false);
		}

		public void EditBeginOnly()
		{
			EditOnly(FrmChild.ActionType.EditBegin, m_taBegin[0], m_taBegin[0].Parent);
		}

		public void EditBreakOnly()
		{
			// Break editing keeps four rows enabled: the list, the break times, the special day
			// and the Add, Change and Remove buttons.
			EditOnly(FrmChild.ActionType.EditBreak, m_taBreakBegin[0], LisBreaks.Parent, m_taBreakBegin[0].Parent,
				CbbSpecialDay.Parent, BtnAdd.Parent);
		}

		public void EditEndOnly()
		{
			EditOnly(FrmChild.ActionType.EditEnd, m_taEnd[0], m_taEnd[0].Parent);
		}

		// Only the rows of one part stay editable; OK and Cancel always do.
		private void EditOnly(FrmChild.ActionType tPart, Control tFocus, params Control[] taRows)
		{
			m_tEditOnly = tPart;
			foreach (Control tRow in PnlLayout.Controls) {
				// BtnOK.Parent is the OK and Cancel panel, skipped here so that it stays enabled.
				// Labels are not flow panels, so they are left as they are.
				if (tRow is FlowLayoutPanel && tRow != BtnOK.Parent) {
					tRow.Enabled = (Array.IndexOf(taRows, tRow) >= 0);
				}
			}
			ActiveControl = tFocus;
		}

		private void SetTime(ComboBox[] taTime, string sTime)
		{
			int[] iaTime = new int[3];
			// Empty text leaves the boxes empty instead of showing "00". With two boxes, the
			// seconds that SplitTime returns are ignored.
			m_tTimerFile.SplitTime(sTime, ref iaTime[0], ref iaTime[1], ref iaTime[2]);
			for (int i = 0; i < taTime.Length; i++) {
				taTime[i].Text = (sTime == "") ? "" : iaTime[i].ToString("D2");
			}
		}

		// Empty hours give an empty time. Two combo boxes give "HH:MM", three "HH:mm:ss".
		private string GetTime(ComboBox[] taTime)
		{
			string sTime = m_tTimerFile.CombineTime(taTime[0].Text.Trim(), taTime[1].Text.Trim(),
				(taTime.Length > 2) ? taTime[2].Text.Trim() : "", true);
			// For two boxes, the result of CombineTime is cut to CTIM_TIME_LENGTH_SHRINKED
			// characters, which leaves the hours and minutes.
			return (taTime.Length > 2 || sTime == "") ? sTime : sTime.Substring(0, ClassTimerFile.CTIM_TIME_LENGTH_SHRINKED);
		}

		// A special day, a finished break "HH:mm:ss-HH:mm:ss", a running break "HH:mm:ss" or "".
		private string GetBreakText()
		{
			if (CbbSpecialDay.SelectedIndex > 0) {
				// Item 0 is the empty entry, so the selected index minus 1 points into
				// m_saSpecialDays, which returns the padded text.
				return m_saSpecialDays[CbbSpecialDay.SelectedIndex - 1];
			}
			string sBegin	= GetTime(m_taBreakBegin);
			string sEnd		= GetTime(m_taBreakEnd);
			// A missing end returns just the begin, so 12:00:00 with no end gives "12:00:00". A
			// missing begin gives "".
			return (sBegin == "" || sEnd == "") ? sBegin : sBegin + "-" + sEnd;
		}

		private void BtnAdd_Click(object sender, EventArgs e)
		{
			if (GetBreakText() != "") {
				// A new break is checked, so it counts by default.
				LisBreaks.Items.Add(GetBreakText()).Checked = true;
			}
		}

		private void BtnChange_Click(object sender, EventArgs e)
		{
			if (GetBreakText() != "" && LisBreaks.SelectedItems.Count > 0) {
				// Only the text changes, and the item keeps its check state.
				LisBreaks.SelectedItems[0].Text = GetBreakText();
			}
		}

		private void BtnRemove_Click(object sender, EventArgs e)
		{
			// Each removal changes the selection, so the first selected item is taken again until
			// none is left.
			while (LisBreaks.SelectedItems.Count > 0) {
				LisBreaks.Items.Remove(LisBreaks.SelectedItems[0]);
			}
		}

		private void LisBreaks_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (LisBreaks.SelectedItems.Count == 0) {
				return;
			}
			string sBreak	= LisBreaks.SelectedItems[0].Text;
			string sBegin	= "";
			string sEnd		= "";
			// IndexOf gives -1 for an ordinary break, which selects the empty item 0. The match
			// works because the list and m_saSpecialDays hold the same padded texts.
			CbbSpecialDay.SelectedIndex = Array.IndexOf(m_saSpecialDays, sBreak) + 1;
			// A break that cannot be split is a running one.
			if (!m_tTimerFile.IsSpecialDay(sBreak) && !m_tTimerFile.SplitBreak(sBreak, ref sBegin, ref sEnd)) {
				sBegin = sBreak;
			}
			SetTime(m_taBreakBegin, sBegin);
			SetTime(m_taBreakEnd, sEnd);
		}

		private void SetLanguage()
		{
			Text				= m_tLanguage.EntryGetString("FrmDay.Caption", "Edit day");
			LblBegin.Text		= m_tLanguage.EntryGetString("FrmDay.LblBegin", "Begin:");
			LblEnd.Text			= m_tLanguage.EntryGetString("FrmDay.LblEnd", "End:");
			LblBreaks.Text		= m_tLanguage.EntryGetString("FrmDay.LblBreaks", "Breaks:");
			ColBreak.Text		= m_tLanguage.EntryGetString("FrmDay.LisBreaks0", "Counted break");
			LblBreak.Text		= m_tLanguage.EntryGetString("FrmDay.LblBreak", "Break:");
			LblSpecialDay.Text	= m_tLanguage.EntryGetString("FrmDay.LblSpecialDay", "or special day:");
			BtnAdd.Text			= m_tLanguage.EntryGetString("FrmDay.BtnAdd", "Add");
			BtnChange.Text		= m_tLanguage.EntryGetString("FrmDay.BtnChange", "Change");
			BtnRemove.Text		= m_tLanguage.EntryGetString("FrmDay.BtnRemove", "Remove");
			LblComment.Text		= m_tLanguage.EntryGetString("FrmDay.LblComment", "Comment:");
			LblDayWork.Text		= m_tLanguage.EntryGetString("FrmDay.LblDayWork", "Work target of the day:");
			LblDayBreak.Text	= m_tLanguage.EntryGetString("FrmDay.LblDayBreak", "Break target of the day:");
			LblDaySalary.Text	= m_tLanguage.EntryGetString("FrmDay.LblDaySalary", "Hourly salary of the day:");
			BtnOK.Text			= m_tLanguage.EntryGetString("FrmDay.BtnOK", "OK");
			BtnCancel.Text		= m_tLanguage.EntryGetString("FrmDay.BtnCancel", "Cancel");
			// FrmChild counts a special day only if its break text equals these.
			m_saSpecialDays = new string[] {
				m_tLanguage.EntryGetString("FrmChild.m_sMHoliday", "Vacation"),
				m_tLanguage.EntryGetString("FrmChild.m_sMIllness", "Illness"),
				m_tLanguage.EntryGetString("FrmChild.m_sMFlexitime", "Flexitime"),
				m_tLanguage.EntryGetString("FrmChild.m_sMHolidayByLand", "Holiday") };
			// The empty first item stands for "no special day", which GetBreakText tests for as
			// SelectedIndex 0.
			CbbSpecialDay.Items.Add("");
			for (int i = 0; i < m_saSpecialDays.Length; i++) {
				// The stored text is padded to the break length so that it matches FrmChild's
				// break texts, while the combo box shows it trimmed.
				m_saSpecialDays[i] = m_tOptions.SetStringLength(m_saSpecialDays[i], ClassTimerFile.CTIM_BREAK_LENGTH);
				CbbSpecialDay.Items.Add(m_saSpecialDays[i].Trim());
			}
		}

		private static ComboBox[] CreateTime(string sName, bool bSeconds)
		{
			string[] saParts	= { "Hours", "Minutes", "Seconds" };
			// The day targets pass false and get only hour and minute boxes.
			ComboBox[] taTime	= new ComboBox[bSeconds ? 3 : 2];
			for (int i = 0; i < taTime.Length; i++) {
				taTime[i]		= new ComboBox();
				taTime[i].Name	= "Cbb" + sName + saParts[i];
				taTime[i].Width	= 48;
				taTime[i].MaxLength	= 2;
			}
			return taTime;
		}

		private static Label CreateSeparator(string sText)
		{
			Label tLabel	= new Label();
			tLabel.AutoSize	= true;
			tLabel.Anchor	= AnchorStyles.Left;
			tLabel.Margin	= Padding.Empty;
			tLabel.Text		= sText;
			return tLabel;
		}

		// One row of the layout: a label and its inputs on a panel of their own, so that hiding
		// the panel hides the row. Time inputs are joined with colons.
		private void AddRow(Label tLabel, string sName, params object[] taItems)
		{
			FlowLayoutPanel tPanel	= new FlowLayoutPanel();
			tPanel.AutoSize			= true;
			tPanel.WrapContents		= false;
			tPanel.Margin			= Padding.Empty;
			foreach (object tItem in taItems) {
				ComboBox[] taTime = tItem as ComboBox[];
				if (taTime == null) {
					// Anything that is not a ComboBox array is taken to be a single control and
					// added as it is.
					tPanel.Controls.Add((Control)tItem);
					continue;
				}
				for (int i = 0; i < taTime.Length; i++) {
					if (i > 0) {
						// This colon sits directly before each minute and second box, and the
						// constructor relies on that position when it hides the seconds.
						tPanel.Controls.Add(CreateSeparator(":"));
					}
					tPanel.Controls.Add(taTime[i]);
				}
			}
			tLabel.Name				= "Lbl" + sName;
			tLabel.AutoSize			= true;
			tLabel.Anchor			= AnchorStyles.Left;
			// The table has two columns, so each label and its panel fill one row of the table.
			PnlLayout.Controls.Add(tLabel);
			PnlLayout.Controls.Add(tPanel);
		}

		private static Button CreateButton(string sName, EventHandler tClick)
		{
			Button tButton	= new Button();
			tButton.Name	= sName;
			tButton.Size	= new Size(100, 26);
			tButton.UseVisualStyleBackColor = true;
			// OK and Cancel pass null, since they close the dialog through their DialogResult and
			// need no handler.
			if (tClick != null) {
				tButton.Click += tClick;
			}
			return tButton;
		}

		/// <summary>
		/// The order of the AddRow calls sets the order of the rows. The OK and Cancel panel, added
		/// last, spans both columns. AcceptButton and CancelButton let Enter and Escape close the
		/// dialog with the matching DialogResult.
		/// </summary>
		private void InitializeComponent()
		{
			PnlLayout		= new TableLayoutPanel();
			LblBegin		= new Label();
			m_taBegin		= CreateTime("Begin", true);
			LblEnd			= new Label();
			m_taEnd			= CreateTime("End", true);
			LblBreaks		= new Label();
			LisBreaks		= new ListView();
			ColBreak		= new ColumnHeader();
			LblBreak		= new Label();
			m_taBreakBegin	= CreateTime("BreakBegin", true);
			m_taBreakEnd	= CreateTime("BreakEnd", true);
			LblSpecialDay	= new Label();
			CbbSpecialDay	= new ComboBox();
			BtnAdd			= CreateButton("BtnAdd", new EventHandler(BtnAdd_Click));
			BtnChange		= CreateButton("BtnChange", new EventHandler(BtnChange_Click));
			BtnRemove		= CreateButton("BtnRemove", new EventHandler(BtnRemove_Click));
			LblComment		= new Label();
			EdtComment		= new TextBox();
			LblDayWork		= new Label();
			m_taDayWork		= CreateTime("DayWork", false);
			LblDayBreak		= new Label();
			m_taDayBreak	= CreateTime("DayBreak", false);
			LblDaySalary	= new Label();
			EdtDaySalary	= new TextBox();
			BtnOK			= CreateButton("BtnOK", null);
			BtnCancel		= CreateButton("BtnCancel", null);
			PnlLayout.SuspendLayout();
			SuspendLayout();
			//
			// PnlLayout
			//
			PnlLayout.AutoSize		= true;
			PnlLayout.ColumnCount	= 2;
			PnlLayout.Location		= new Point(10, 10);
			PnlLayout.Name			= "PnlLayout";
			AddRow(LblBegin, "Begin", (object)m_taBegin);
			AddRow(LblEnd, "End", (object)m_taEnd);
			AddRow(LblBreaks, "Breaks", LisBreaks);
			AddRow(LblBreak, "Break", m_taBreakBegin, CreateSeparator("-"), m_taBreakEnd);
			AddRow(LblSpecialDay, "SpecialDay", CbbSpecialDay);
			AddRow(new Label(), "BreakButtons", BtnAdd, BtnChange, BtnRemove);
			AddRow(LblComment, "Comment", EdtComment);
			AddRow(LblDayWork, "DayWork", (object)m_taDayWork);
			AddRow(LblDayBreak, "DayBreak", (object)m_taDayBreak);
			AddRow(LblDaySalary, "DaySalary", EdtDaySalary);
			LblBreaks.Anchor		= AnchorStyles.Left | AnchorStyles.Top;
			//
			// LisBreaks
			//
			LisBreaks.CheckBoxes	= true;
			LisBreaks.Columns.Add(ColBreak);
			LisBreaks.FullRowSelect	= true;
			LisBreaks.HideSelection	= false;
			LisBreaks.Name			= "LisBreaks";
			LisBreaks.Size			= new Size(354, 110);
			LisBreaks.View			= View.Details;
			LisBreaks.SelectedIndexChanged += new EventHandler(LisBreaks_SelectedIndexChanged);
			ColBreak.Width			= 330;
			//
			// CbbSpecialDay
			//
			CbbSpecialDay.DropDownStyle	= ComboBoxStyle.DropDownList;
			CbbSpecialDay.Name		= "CbbSpecialDay";
			CbbSpecialDay.Width		= 150;
			//
			// EdtComment
			//
			EdtComment.Name			= "EdtComment";
			EdtComment.Width		= 354;
			//
			// EdtDaySalary
			//
			EdtDaySalary.Name		= "EdtDaySalary";
			EdtDaySalary.Width		= 80;
			//
			// BtnOK, BtnCancel
			//
			BtnOK.DialogResult		= DialogResult.OK;
			BtnCancel.DialogResult	= DialogResult.Cancel;
			FlowLayoutPanel tButtons = new FlowLayoutPanel();
			tButtons.AutoSize		= true;
			tButtons.Anchor			= AnchorStyles.Right;
			tButtons.Margin			= new Padding(0, 10, 0, 0);
			tButtons.Controls.AddRange(new Control[] { BtnOK, BtnCancel });
			PnlLayout.Controls.Add(tButtons);
			PnlLayout.SetColumnSpan(tButtons, 2);
			//
			// FrmDay
			//
			AcceptButton		= BtnOK;
			AutoScaleDimensions	= new SizeF(96F, 96F);
			AutoScaleMode		= AutoScaleMode.Dpi;
			AutoSize			= true;
			AutoSizeMode		= AutoSizeMode.GrowAndShrink;
			CancelButton		= BtnCancel;
			Controls.Add(PnlLayout);
			Font				= new Font("Microsoft Sans Serif", 9F);
			FormBorderStyle		= FormBorderStyle.FixedSingle;
			MaximizeBox			= false;
			MinimizeBox			= false;
			Name				= "FrmDay";
			Padding				= new Padding(10);
			ShowIcon			= false;
			ShowInTaskbar		= false;
			StartPosition		= FormStartPosition.CenterParent;
			PnlLayout.ResumeLayout(false);
			PnlLayout.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
