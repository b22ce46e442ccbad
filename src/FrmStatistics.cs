/*
 * Shows a bar chart of one month's daily work and break hours, with the month's work and break
 * totals below it. The constructor reads everything it needs from the timer file once, into three
 * arrays indexed by day, and the label texts. PctChart_Paint draws only from those arrays and the
 * shared options, so the chart does not follow later changes to the file. Every resize repaints
 * the chart, because its scale depends on the size of the picture box. The constructor applies the
 * language after layout and places the window last, from the saved statistics position.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Timer
{
	/// <summary>
	/// Chart of the work and break time of every day of one month with the month's totals; it
	/// never writes the file.
	/// </summary>
	public class FrmStatistics : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by FrmStatistics_Resize to the last window state that was not minimized, so it still
		/// holds the right value when the window is closed while minimized.
		/// </summary>
		public bool m_bWasMaximized     = false;

		private ClassInit m_tLanguage   = null;
		private ClassOptions m_tOptions = null;
		private string m_sFileName      = "";
		/// <summary>
		/// m_saDays, m_daWork and m_daBreak are parallel arrays with one entry per day index of the
		/// timer file, all created with the same length in the constructor.
		/// </summary>
		private string[] m_saDays;
		private double[] m_daWork;
		private double[] m_daBreak;

		private System.Windows.Forms.PictureBox PctChart;
		private System.Windows.Forms.FlowLayoutPanel PnlTotals;
		private System.Windows.Forms.Label LblWork;
		private System.Windows.Forms.Label LblWorkValue;
		private System.Windows.Forms.Label LblBreak;
		private System.Windows.Forms.Label LblBreakValue;
		private System.Windows.Forms.Button BtnClose;

		public FrmStatistics(Font tFont, ClassInit tLanguage, ref ClassOptions tOptions, string sFileName, ClassTimerFile tTimerFile)
		{
			InitializeComponent();

			this.Font   = tFont;
			m_tLanguage = tLanguage;
			m_tOptions  = tOptions;
			// The shared options object supplies both the form colours and the two custom bar
			// colours. The value labels take the same colours as their bars.
			m_tOptions.m_tFormColors.AssignColorsToForm(this);
			LblWorkValue.ForeColor  = m_tOptions.m_tFormColors.GetCustomColor("StatsWork");
			LblBreakValue.ForeColor = m_tOptions.m_tFormColors.GetCustomColor("StatsBreak");
			m_sFileName = sFileName;

			// With zero days the arrays stay empty, and PctChart_Paint then returns before it
			// draws anything.
			int iDays   = tTimerFile.GetTotalDays();
			m_saDays    = new string[iDays];
			m_daWork    = new double[iDays];
			m_daBreak   = new double[iDays];
			for (int i = 0; i < iDays; i++)
			{
				string sDate  = tTimerFile.GetDayFromIndex(i);
				// The axis label is the last two characters of the date string that the file
				// returns for that index.
				m_saDays[i]   = sDate.Substring(sDate.Length - 2);
				m_daWork[i]   = tTimerFile.TimeToDouble(tTimerFile.GetWork(sDate));
				m_daBreak[i]  = tTimerFile.TimeToDouble(tTimerFile.GetBreak(sDate));
			}
			LblWorkValue.Text   = tTimerFile.GetMonthWork();
			LblBreakValue.Text  = tTimerFile.GetMonthBreak();

			SetLanguage();
			// The manual start position set in the designer lets the saved position take effect.
			m_tOptions.m_tStatisticsPos.SetToForm(this);
		}

		private void FrmStatistics_Resize(object sender, EventArgs e)
		{
			// Kept for a close while minimized, when the form itself no longer tells.
			if (WindowState != FormWindowState.Minimized)
			{
				m_bWasMaximized = (WindowState == FormWindowState.Maximized);
			}
			// The hour and day scales come from the picture's client size, so the whole chart is
			// drawn again after each resize.
			PctChart.Invalidate();
		}

		private void PctChart_Paint(object sender, PaintEventArgs e)
		{
			Graphics tGraphics = e.Graphics;
			// The top of the scale is m_iStatsMax hours, with at least 1 so that the division
			// below cannot be by zero. Values above it are drawn at full height.
			int iMax        = Math.Max(1, m_tOptions.m_iStatsMax);
			int iTextHeight = Font.Height;
			// The left margin is the width of the widest hour label plus 6 pixels. One text height
			// is kept free at the top and two at the bottom, the bottom space holding the day
			// labels.
			int iLeft       = (int)tGraphics.MeasureString(iMax.ToString(), Font).Width + 6;
			Rectangle tArea = new Rectangle(iLeft, iTextHeight, PctChart.ClientSize.Width - iLeft - 10,
				PctChart.ClientSize.Height - 3 * iTextHeight);
			if (tArea.Width < 1 || tArea.Height < 1 || m_daWork.Length == 0)
			{
				return;
			}
			float fHour     = (float)tArea.Height / iMax;
			float fDay      = (float)tArea.Width / m_daWork.Length;
			// Labels are thinned out so that they never overlap.
			int iHourStep   = (int)Math.Ceiling(iTextHeight / fHour);
			int iDayStep    = (int)Math.Ceiling(tGraphics.MeasureString("00", Font).Width / fDay);

			using (Pen tAxisPen = new Pen(ForeColor))
			using (Pen tGridPen = new Pen(Color.FromArgb(80, ForeColor)))
			using (Brush tTextBrush = new SolidBrush(ForeColor))
			using (Brush tWorkBrush = new SolidBrush(m_tOptions.m_tFormColors.GetCustomColor("StatsWork")))
			using (Brush tBreakBrush = new SolidBrush(m_tOptions.m_tFormColors.GetCustomColor("StatsBreak")))
			{
				for (int i = 0; i <= iMax; i++)
				{
					float fY = tArea.Bottom - i * fHour;
					tGraphics.DrawLine(tGridPen, tArea.Left, fY, tArea.Right, fY);
					if (i % iHourStep == 0)
					{
						tGraphics.DrawString(i.ToString(), Font, tTextBrush, 2, fY - iTextHeight / 2);
					}
				}
				for (int i = 0; i < m_daWork.Length; i++)
				{
					float fX = tArea.Left + i * fDay;
					// Each day gets a slot fDay wide. The work bar fills 0.1 to 0.5 of the slot
					// and the break bar fills 0.5 to 0.9, which leaves a gap between days. Heights
					// are clamped to the range 0 to iMax, so a 12 hour day under a top of 10 draws
					// at full height.
					float fWork  = (float)Math.Max(0, Math.Min(m_daWork[i], iMax)) * fHour;
					float fBreak = (float)Math.Max(0, Math.Min(m_daBreak[i], iMax)) * fHour;
					tGraphics.FillRectangle(tWorkBrush, fX + fDay * 0.1f, tArea.Bottom - fWork, fDay * 0.4f, fWork);
					tGraphics.FillRectangle(tBreakBrush, fX + fDay * 0.5f, tArea.Bottom - fBreak, fDay * 0.4f, fBreak);
					if (i % iDayStep == 0)
					{
						float fWidth = tGraphics.MeasureString(m_saDays[i], Font).Width;
						// Each label is centred in its day slot, just below the x axis.
						tGraphics.DrawString(m_saDays[i], Font, tTextBrush, fX + (fDay - fWidth) / 2, tArea.Bottom + 2);
					}
				}
				// The axes are drawn last, over the bottoms of the bars.
				tGraphics.DrawLine(tAxisPen, tArea.Left, tArea.Top, tArea.Left, tArea.Bottom);
				tGraphics.DrawLine(tAxisPen, tArea.Left, tArea.Bottom, tArea.Right, tArea.Bottom);
			}
		}

		private void SetLanguage()
		{
			this.Text       = m_tLanguage.EntryGetString("FrmStatistics.Caption", "Statistics");
			if (!string.IsNullOrEmpty(m_sFileName))
			{
				this.Text   += " - " + Path.GetFileName(m_sFileName);
			}
			LblWork.Text    = m_tLanguage.EntryGetString("FrmStatistics.LblWork", "Work:");
			LblBreak.Text   = m_tLanguage.EntryGetString("FrmStatistics.LblBreak", "Break:");
			BtnClose.Text   = m_tLanguage.EntryGetString("FrmStatistics.BtnClose", "Close");
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			PctChart        = new System.Windows.Forms.PictureBox();
			PnlTotals       = new System.Windows.Forms.FlowLayoutPanel();
			LblWork         = new System.Windows.Forms.Label();
			LblWorkValue    = new System.Windows.Forms.Label();
			LblBreak        = new System.Windows.Forms.Label();
			LblBreakValue   = new System.Windows.Forms.Label();
			BtnClose        = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(PctChart)).BeginInit();
			PnlTotals.SuspendLayout();
			SuspendLayout();
			//
			// PctChart
			//
			PctChart.Dock = System.Windows.Forms.DockStyle.Fill;
			PctChart.Name = "PctChart";
			PctChart.TabStop = false;
			PctChart.Paint += new PaintEventHandler(PctChart_Paint);
			//
			// PnlTotals
			//
			PnlTotals.AutoSize = true;
			PnlTotals.Controls.Add(LblWork);
			PnlTotals.Controls.Add(LblWorkValue);
			PnlTotals.Controls.Add(LblBreak);
			PnlTotals.Controls.Add(LblBreakValue);
			PnlTotals.Controls.Add(BtnClose);
			PnlTotals.Dock = System.Windows.Forms.DockStyle.Bottom;
			PnlTotals.Name = "PnlTotals";
			PnlTotals.Padding = new System.Windows.Forms.Padding(6);
			//
			// LblWork, LblWorkValue, LblBreak, LblBreakValue
			//
			LblWork.AutoSize = true;
			LblWork.Margin = new System.Windows.Forms.Padding(3, 9, 0, 3);
			LblWork.Name = "LblWork";
			LblWorkValue.AutoSize = true;
			LblWorkValue.Margin = new System.Windows.Forms.Padding(0, 9, 20, 3);
			LblWorkValue.Name = "LblWorkValue";
			LblBreak.AutoSize = true;
			LblBreak.Margin = new System.Windows.Forms.Padding(3, 9, 0, 3);
			LblBreak.Name = "LblBreak";
			LblBreakValue.AutoSize = true;
			LblBreakValue.Margin = new System.Windows.Forms.Padding(0, 9, 20, 3);
			LblBreakValue.Name = "LblBreakValue";
			//
			// BtnClose
			//
			BtnClose.AutoSize = true;
			BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			BtnClose.Name = "BtnClose";
			BtnClose.Size = new System.Drawing.Size(100, 26);
			BtnClose.TabIndex = 0;
			BtnClose.UseVisualStyleBackColor = true;
			//
			// FrmStatistics
			//
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			CancelButton = BtnClose;
			ClientSize = new System.Drawing.Size(600, 400);
			Controls.Add(PctChart);
			Controls.Add(PnlTotals);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			Name = "FrmStatistics";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = "Statistics";
			Resize += new System.EventHandler(FrmStatistics_Resize);
			((System.ComponentModel.ISupportInitialize)(PctChart)).EndInit();
			PnlTotals.ResumeLayout(false);
			PnlTotals.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
