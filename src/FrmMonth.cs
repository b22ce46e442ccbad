/*
 * Edits one month of a timer file: daily work and break targets, hourly salary and currency, last
 * month's work, break and salary carry-over, and remaining vacation days. The caller fills the
 * inputs with InitNewMonth or InitExistingMonth and may call HideSalaryFields. After the dialog it
 * reads the date with GetDate and writes everything back with StoreValues. Values enter through
 * SetNum, which clamps them to each input's range. Salaries cross as strings with a comma decimal
 * separator. The layout is built in code as a two-column table in which each row is a label plus a
 * flow panel.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Timer
{
	/// <summary>
	/// Month settings: targets per day, salary, last month's carry-over and remaining vacation.
	/// StoreValues may run without the dialog ever being shown (FrmChild.CreateContent).
	/// </summary>
	public class FrmMonth : System.Windows.Forms.Form
	{
		private ClassInit		m_tLanguage;
		private ClassOptions	m_tOptions;
		/// <summary>
		/// Only the reference is kept; assigning the caller's ref variable later does not change
		/// this field.
		/// </summary>
		private ClassTimerFile	m_tTimerFile;

		private TableLayoutPanel PnlLayout;
		private Label LblMonth;
		private ComboBox CbbMonth;
		private NumericUpDown NumYear;
		private Label LblWork;
		private NumericUpDown NumWorkHours;
		private NumericUpDown NumWorkMinutes;
		private Label LblBreak;
		private NumericUpDown NumBreakHours;
		private NumericUpDown NumBreakMinutes;
		private Label LblSalary;
		private NumericUpDown NumSalary;
		private TextBox EdtCurrency;
		private Label LblLastWork;
		private NumericUpDown NumLastWorkHours;
		private NumericUpDown NumLastWorkMinutes;
		private Label LblLastBreak;
		private NumericUpDown NumLastBreakHours;
		private NumericUpDown NumLastBreakMinutes;
		private Label LblLastSalary;
		private NumericUpDown NumLastSalary;
		private Label LblHolidays;
		private NumericUpDown NumHolidays;
		private Button BtnOK;
		private Button BtnCancel;

		public FrmMonth(Font tFont, ClassInit tLanguage, ClassOptions tOptions, ref ClassTimerFile tTimerFile)
		{
			InitializeComponent();
			Font			= tFont;
			m_tLanguage		= tLanguage;
			m_tOptions		= tOptions;
			m_tOptions.m_tFormColors.AssignColorsToForm(this);
			m_tTimerFile	= tTimerFile;
			// Index 0 is January, so a combo index is always the month minus one.
			CbbMonth.Items.AddRange(CultureInfo.CurrentCulture.DateTimeFormat.MonthNames);
			// MonthNames has a 13th, empty entry.
			CbbMonth.Items.RemoveAt(12);
			SetLanguage();
		}

		/// <summary>
		/// A new month takes its defaults from the options, as PopulateNew has reset the file.
		/// </summary>
		public void InitNewMonth(int iMonth, int iYear)
		{
			// iMonth 1 to 12 selects January to December.
			CbbMonth.SelectedIndex	= iMonth - 1;
			SetNum(NumYear, iYear);
			// Option strings go through ToDecimal, so unparsable text shows as 0. The last-month
			// fields and vacation days are not touched here and keep their initial 0.
			SetNum(NumWorkHours, ToDecimal(m_tOptions.m_sWorkHours));
			SetNum(NumWorkMinutes, ToDecimal(m_tOptions.m_sWorkMinutes));
			SetNum(NumBreakHours, ToDecimal(m_tOptions.m_sBreakHours));
			SetNum(NumBreakMinutes, ToDecimal(m_tOptions.m_sBreakMinutes));
			SetNum(NumSalary, ToDecimal(m_tOptions.m_sSalary));
			EdtCurrency.Text		= m_tOptions.m_sCurrency;
		}

		/// <summary>
		/// The month of an existing file is shown but cannot be changed, as it is not repopulated.
		/// </summary>
		public void InitExistingMonth()
		{
			// Disabling the date inputs keeps GetDate returning the file's own month and year.
			CbbMonth.SelectedIndex	= m_tTimerFile.GetCurrentMonth() - 1;
			SetNum(NumYear, m_tTimerFile.GetCurrentYear());
			CbbMonth.Enabled		= false;
			NumYear.Enabled			= false;
			SetNum(NumWorkHours, m_tTimerFile.GetWorkHours());
			SetNum(NumWorkMinutes, m_tTimerFile.GetWorkMinutes());
			SetNum(NumBreakHours, m_tTimerFile.GetBreakHours());
			SetNum(NumBreakMinutes, m_tTimerFile.GetBreakMinutes());
			SetNum(NumLastWorkHours, m_tTimerFile.GetLastMonthWorkHours());
			SetNum(NumLastWorkMinutes, m_tTimerFile.GetLastMonthWorkMinutes());
			SetNum(NumLastBreakHours, m_tTimerFile.GetLastMonthBreakHours());
			SetNum(NumLastBreakMinutes, m_tTimerFile.GetLastMonthBreakMinutes());
			SetNum(NumLastSalary, ToDecimal(m_tTimerFile.GetLastMonthSalary()));
			SetNum(NumSalary, ToDecimal(m_tTimerFile.GetSalary()));
			EdtCurrency.Text		= m_tTimerFile.GetCurrency();
			SetNum(NumHolidays, ToDecimal(m_tTimerFile.GetRemainingHolidays()));
		}

		public void HideSalaryFields()
		{
			LblSalary.Visible				= false;
			// Parent is the row's flow panel from AddRow, so the currency box disappears along
			// with the amount.
			NumSalary.Parent.Visible		= false;
			LblLastSalary.Visible			= false;
			NumLastSalary.Parent.Visible	= false;
		}

		public void GetDate(ref int iMonth, ref int iYear)
		{
			// With nothing selected, SelectedIndex is -1, which gives month 0.
			iMonth	= CbbMonth.SelectedIndex + 1;
			iYear	= (int)NumYear.Value;
		}

		public void StoreValues()
		{
			// Each time is a pair of inputs turned into the file's time text by GetTime; salaries
			// go through ToSalary.
			m_tTimerFile.SetRanges(GetTime(NumWorkHours, NumWorkMinutes), GetTime(NumBreakHours, NumBreakMinutes));
			m_tTimerFile.SetLastMonth(GetTime(NumLastWorkHours, NumLastWorkMinutes),
				GetTime(NumLastBreakHours, NumLastBreakMinutes), ToSalary(NumLastSalary.Value));
			m_tTimerFile.SetSalary(ToSalary(NumSalary.Value), EdtCurrency.Text.Trim());
			// Vacation days are written as a whole-number string.
			m_tTimerFile.SetRemainingHolidays(NumHolidays.Value.ToString("0"));
		}

		// A negative last-month carry-over gives "-01:30", the form the file's time sums read.
		private string GetTime(NumericUpDown tHours, NumericUpDown tMinutes)
		{
			// Minute inputs never go below 0, so the sign comes from the hours. For -1 hours and
			// 30 minutes, IntToTime receives -1 and -30.
			int iHours = (int)tHours.Value;
			return m_tTimerFile.IntToTime(iHours, iHours < 0 ? -(int)tMinutes.Value : (int)tMinutes.Value);
		}

		private static decimal ToDecimal(string sValue)
		{
			decimal dValue;
			// Replacing the comma lets both "12,50" and "12.50" parse as 12.50 under the invariant
			// culture. When parsing fails, dValue is left at 0.
			decimal.TryParse(sValue.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out dValue);
			return dValue;
		}

		private static string ToSalary(decimal dValue)
		{
			// 12.5 becomes "12.50" and then "12,50", which ToDecimal reads back as 12.5.
			return dValue.ToString("0.00", CultureInfo.InvariantCulture).Replace('.', ',');
		}

		private static void SetNum(NumericUpDown tNum, decimal dValue)
		{
			// Setting Value outside Minimum..Maximum throws ArgumentOutOfRangeException. Here 30
			// sent to an hours input (0 to 23) becomes 23, and -5 becomes 0.
			tNum.Value = Math.Max(tNum.Minimum, Math.Min(tNum.Maximum, dValue));
		}

		private void SetLanguage()
		{
			Text				= m_tLanguage.EntryGetString("FrmMonth.Caption", "Month settings");
			LblMonth.Text		= m_tLanguage.EntryGetString("FrmMonth.LblMonth", "Month:");
			LblWork.Text		= m_tLanguage.EntryGetString("FrmMonth.LblWork", "Work per day:");
			LblBreak.Text		= m_tLanguage.EntryGetString("FrmMonth.LblBreak", "Break per day:");
			LblSalary.Text		= m_tLanguage.EntryGetString("FrmMonth.LblSalary", "Hourly salary:");
			LblLastWork.Text	= m_tLanguage.EntryGetString("FrmMonth.LblLastWork", "Work of last month:");
			LblLastBreak.Text	= m_tLanguage.EntryGetString("FrmMonth.LblLastBreak", "Break of last month:");
			LblLastSalary.Text	= m_tLanguage.EntryGetString("FrmMonth.LblLastSalary", "Salary of last month:");
			LblHolidays.Text	= m_tLanguage.EntryGetString("FrmMonth.LblHolidays", "Remaining vacation days:");
			BtnOK.Text			= m_tLanguage.EntryGetString("FrmMonth.BtnOK", "OK");
			BtnCancel.Text		= m_tLanguage.EntryGetString("FrmMonth.BtnCancel", "Cancel");
		}

		/// <summary>
		/// Minimum is set before Maximum; a minimum above the current value of 0, as for NumYear,
		/// raises the value to that minimum.
		/// </summary>
		private static NumericUpDown CreateNum(string sName, int iMinimum, int iMaximum, int iDecimals, int iWidth)
		{
			NumericUpDown tNum	= new NumericUpDown();
			tNum.Name			= sName;
			tNum.Minimum		= iMinimum;
			tNum.Maximum		= iMaximum;
			tNum.DecimalPlaces	= iDecimals;
			tNum.Width			= iWidth;
			return tNum;
		}

		// One row of the layout: a label and its inputs, which share a panel so that hiding the
		// panel hides the row.
		private void AddRow(Label tLabel, string sName, params Control[] taControls)
		{
			// AutoSize without wrapping keeps a row's inputs on one line and sizes the row to fit
			// them.
			FlowLayoutPanel tPanel	= new FlowLayoutPanel();
			tPanel.AutoSize			= true;
			tPanel.WrapContents		= false;
			tPanel.Margin			= Padding.Empty;
			tPanel.Controls.AddRange(taControls);
			tLabel.Name				= "Lbl" + sName;
			tLabel.AutoSize			= true;
			tLabel.Anchor			= AnchorStyles.Left;
			// The two-column table fills left to right, so the label lands in column 0 and the
			// panel in column 1. The order of AddRow calls is therefore the row order.
			PnlLayout.Controls.Add(tLabel);
			PnlLayout.Controls.Add(tPanel);
		}

		private static Label CreateColon()
		{
			// Sits between the hours and minutes inputs of a time row.
			Label tLabel	= new Label();
			tLabel.AutoSize	= true;
			tLabel.Anchor	= AnchorStyles.Left;
			tLabel.Margin	= Padding.Empty;
			tLabel.Text		= ":";
			return tLabel;
		}

		/// <summary>
		/// Builds the controls in code. The OK/Cancel panel is added last and spans both columns,
		/// so it forms the bottom row, aligned right.
		/// </summary>
		private void InitializeComponent()
		{
			PnlLayout			= new TableLayoutPanel();
			LblMonth			= new Label();
			CbbMonth			= new ComboBox();
			NumYear				= CreateNum("NumYear", 1, 9999, 0, 70);
			LblWork				= new Label();
			NumWorkHours		= CreateNum("NumWorkHours", 0, 23, 0, 50);
			NumWorkMinutes		= CreateNum("NumWorkMinutes", 0, 59, 0, 50);
			LblBreak			= new Label();
			NumBreakHours		= CreateNum("NumBreakHours", 0, 23, 0, 50);
			NumBreakMinutes		= CreateNum("NumBreakMinutes", 0, 59, 0, 50);
			LblSalary			= new Label();
			NumSalary			= CreateNum("NumSalary", 0, 100000, 2, 90);
			EdtCurrency			= new TextBox();
			LblLastWork			= new Label();
			NumLastWorkHours	= CreateNum("NumLastWorkHours", -9999, 9999, 0, 70);
			NumLastWorkMinutes	= CreateNum("NumLastWorkMinutes", 0, 59, 0, 50);
			LblLastBreak		= new Label();
			NumLastBreakHours	= CreateNum("NumLastBreakHours", -9999, 9999, 0, 70);
			NumLastBreakMinutes	= CreateNum("NumLastBreakMinutes", 0, 59, 0, 50);
			LblLastSalary		= new Label();
			NumLastSalary		= CreateNum("NumLastSalary", -10000000, 10000000, 2, 90);
			LblHolidays			= new Label();
			NumHolidays			= CreateNum("NumHolidays", 0, 999, 0, 50);
			BtnOK				= new Button();
			BtnCancel			= new Button();
			PnlLayout.SuspendLayout();
			SuspendLayout();
			//
			// PnlLayout
			//
			PnlLayout.AutoSize		= true;
			PnlLayout.ColumnCount	= 2;
			PnlLayout.Location		= new Point(10, 10);
			PnlLayout.Name			= "PnlLayout";
			AddRow(LblMonth, "Month", CbbMonth, NumYear);
			AddRow(LblWork, "Work", NumWorkHours, CreateColon(), NumWorkMinutes);
			AddRow(LblBreak, "Break", NumBreakHours, CreateColon(), NumBreakMinutes);
			AddRow(LblSalary, "Salary", NumSalary, EdtCurrency);
			AddRow(LblLastWork, "LastWork", NumLastWorkHours, CreateColon(), NumLastWorkMinutes);
			AddRow(LblLastBreak, "LastBreak", NumLastBreakHours, CreateColon(), NumLastBreakMinutes);
			AddRow(LblLastSalary, "LastSalary", NumLastSalary);
			AddRow(LblHolidays, "Holidays", NumHolidays);
			//
			// CbbMonth
			//
			CbbMonth.DropDownStyle	= ComboBoxStyle.DropDownList;
			CbbMonth.Name			= "CbbMonth";
			CbbMonth.Width			= 120;
			//
			// EdtCurrency
			//
			EdtCurrency.Name		= "EdtCurrency";
			EdtCurrency.Width		= 50;
			//
			// BtnOK
			//
			BtnOK.DialogResult		= DialogResult.OK;
			BtnOK.Name				= "BtnOK";
			BtnOK.Size				= new Size(100, 26);
			BtnOK.UseVisualStyleBackColor = true;
			//
			// BtnCancel
			//
			BtnCancel.DialogResult	= DialogResult.Cancel;
			BtnCancel.Name			= "BtnCancel";
			BtnCancel.Size			= new Size(100, 26);
			BtnCancel.UseVisualStyleBackColor = true;
			FlowLayoutPanel tButtons = new FlowLayoutPanel();
			tButtons.AutoSize		= true;
			tButtons.Anchor			= AnchorStyles.Right;
			tButtons.Margin			= new Padding(0, 10, 0, 0);
			tButtons.Controls.AddRange(new Control[] { BtnOK, BtnCancel });
			PnlLayout.Controls.Add(tButtons);
			PnlLayout.SetColumnSpan(tButtons, 2);
			//
			// FrmMonth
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
			Name				= "FrmMonth";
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
