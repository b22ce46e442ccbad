/*
 * Shows a table page by page in a picture box, scaled to A4 proportions, and prints the same
 * pages. The page count is computed once, in the constructor, from a ClassPrintPreview made
 * without a Graphics. Each paint and each printed page creates a fresh ClassPrintPreview and gives
 * it the check box options, the target's DPI and the page number. The navigation buttons go
 * through ShowPage, which clamps the page; the check boxes only trigger a repaint. Printing walks
 * its own page counter through the PrintPage events.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Timer
{
	/// <summary>
	/// Page by page preview of a table drawn by ClassPrintPreview; Print sends the same pages to a
	/// printer.
	/// </summary>
	public class FrmPrintPreview : System.Windows.Forms.Form
	{
		private ClassInit m_tLanguage   = null;
		private ClassOptions m_tOptions = null;
		/// <summary>
		/// Both tables are handed unchanged to every ClassPrintPreview the form creates.
		/// </summary>
		private ClassTable m_tDataTable;
		private ClassTable m_tSizesTable;
		private string m_sTitle;
		/// <summary>
		/// Fixed at construction; toggling the check boxes does not recompute it.
		/// </summary>
		private int m_iPageCount;
		private int m_iPage             = 1;
		/// <summary>
		/// Kept apart from m_iPage, so printing does not move the page shown in the preview.
		/// </summary>
		private int m_iPrintPage        = 1;
		private string m_sMPrintFailed;

		private System.Windows.Forms.PictureBox PctPage;
		private System.Windows.Forms.FlowLayoutPanel PnlTop;
		private System.Windows.Forms.Button BtnPrevious;
		private System.Windows.Forms.Label LblPage;
		private System.Windows.Forms.Button BtnNext;
		private System.Windows.Forms.CheckBox ChkPageNumbers;
		private System.Windows.Forms.CheckBox ChkLines;
		private System.Windows.Forms.CheckBox ChkBorder;
		private System.Windows.Forms.Button BtnPrint;
		private System.Windows.Forms.Button BtnClose;
		private System.Drawing.Printing.PrintDocument PdcPages;
		private System.Windows.Forms.PrintDialog PdlPrint;

		public FrmPrintPreview(Font tFont, ClassInit tLanguage, ClassOptions tOptions, ClassTable tDataTable, ClassTable tSizesTable, string sTitle)
		{
			InitializeComponent();

			this.Font       = tFont;
			m_tLanguage     = tLanguage;
			m_tOptions      = tOptions;
			m_tOptions.m_tFormColors.AssignColorsToForm(this);
			m_tDataTable    = tDataTable;
			m_tSizesTable   = tSizesTable;
			m_sTitle        = sTitle;
			// Built with no Graphics and zero size, and used here only to count pages.
			m_iPageCount    = new ClassPrintPreview(Font, null, 0, 0, tDataTable, tSizesTable).GetPageCount();

			ChkPageNumbers.Checked  = ClassPrintPreview.CPPRV_ADDPAGENUMBERS_DEF;
			ChkLines.Checked        = ClassPrintPreview.CPPRV_DRAWLINES_DEF;
			ChkBorder.Checked       = ClassPrintPreview.CPPRV_DRAWBORDER_DEF;
			SetLanguage();
			ShowPage(1);
		}

		private void ShowPage(int iPage)
		{
			// With 3 pages, ShowPage(5) shows page 3. With 0 pages the result is page 1, labelled
			// "1 / 0", with both buttons disabled.
			m_iPage             = Math.Max(1, Math.Min(iPage, m_iPageCount));
			LblPage.Text        = m_iPage + " / " + m_iPageCount;
			BtnPrevious.Enabled = (m_iPage > 1);
			BtnNext.Enabled     = (m_iPage < m_iPageCount);
			PctPage.Invalidate();
		}

		private void DrawPage(Graphics tGraphics, int iWidth, int iHeight, int iPage)
		{
			ClassPrintPreview tPreview = new ClassPrintPreview(Font, tGraphics, iWidth, iHeight, m_tDataTable, m_tSizesTable);
			tPreview.SetOptions(m_sTitle, ChkPageNumbers.Checked, ChkLines.Checked, ChkBorder.Checked);
			// The DPI comes from the target surface, so screen and printer each get their own
			// value.
			tPreview.SetDPIValue((int)tGraphics.DpiX);
			tPreview.SetCurrentPage(iPage);
			tPreview.DrawHeader();
			// Row 0, the heading, is repeated on every page; the rows of page n follow it.
			tPreview.DrawTable(1 + (iPage - 1) * ClassPrintPreview.CPPRV_LINECOUNT);
		}

		private void PctPage_Paint(object sender, PaintEventArgs e)
		{
			// The page keeps the proportions of an A4 sheet and fits into the surface.
			int iHeight = PctPage.ClientSize.Height - 20;
			// The height is taken first, leaving 10 pixels above and below. If the width derived
			// from it overflows the surface, the width is capped and the height is derived from it
			// instead.
			int iWidth  = (int)(iHeight * ClassPrintPreview.CPPRV_FACTOR_DEF);
			if (iWidth > PctPage.ClientSize.Width - 20)
			{
				iWidth  = PctPage.ClientSize.Width - 20;
				iHeight = (int)(iWidth / ClassPrintPreview.CPPRV_FACTOR_DEF);
			}
			// The surface is too small to hold a page, so nothing is drawn.
			if (iWidth < 1 || iHeight < 1)
			{
				return;
			}
			// Centres the page horizontally with a 10-pixel top margin, so DrawPage can draw from
			// the origin.
			e.Graphics.TranslateTransform((PctPage.ClientSize.Width - iWidth) / 2, 10);
			e.Graphics.FillRectangle(Brushes.White, 0, 0, iWidth, iHeight);
			DrawPage(e.Graphics, iWidth, iHeight, m_iPage);
		}

		private void PctPage_Resize(object sender, EventArgs e)
		{
			PctPage.Invalidate();
		}

		private void BtnPrevious_Click(object sender, EventArgs e)
		{
			ShowPage(m_iPage - 1);
		}

		private void BtnNext_Click(object sender, EventArgs e)
		{
			ShowPage(m_iPage + 1);
		}

		private void ChkOption_CheckedChanged(object sender, EventArgs e)
		{
			PctPage.Invalidate();
		}

		private void BtnPrint_Click(object sender, EventArgs e)
		{
			if (PdlPrint.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			// Reset so that every print run starts at the first page.
			m_iPrintPage = 1;
			try
			{
				// Print raises PrintPage repeatedly until HasMorePages is false.
				PdcPages.Print();
			}
			catch (Exception)
			{
				// Any failure while printing ends in the localized error message rather than an
				// exception.
				new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false).DoMessageBox(m_sMPrintFailed,
					FrmMessageBox.MessageBoxType.MBT_ERROR);
			}
		}

		private void PdcPages_PrintPage(object sender, PrintPageEventArgs e)
		{
			// PageBounds covers the whole sheet, in hundredths of an inch.
			DrawPage(e.Graphics, e.PageBounds.Width, e.PageBounds.Height, m_iPrintPage);
			m_iPrintPage++;
			// With 2 pages, the counter reaches 2 after page 1 (more pages follow) and 3 after
			// page 2 (printing stops).
			e.HasMorePages = (m_iPrintPage <= m_iPageCount);
		}

		private void SetLanguage()
		{
			this.Text           = m_tLanguage.EntryGetString("FrmPrintPreview.Caption", "Print preview") + " - " + m_sTitle;
			ChkPageNumbers.Text = m_tLanguage.EntryGetString("FrmPrintPreview.ChkPageNumbers", "Page numbers");
			ChkLines.Text       = m_tLanguage.EntryGetString("FrmPrintPreview.ChkLines", "Lines");
			ChkBorder.Text      = m_tLanguage.EntryGetString("FrmPrintPreview.ChkBorder", "Border");
			BtnPrint.Text       = m_tLanguage.EntryGetString("FrmPrintPreview.BtnPrint", "Print");
			BtnClose.Text       = m_tLanguage.EntryGetString("FrmPrintPreview.BtnClose", "Close");
			// Loaded here with the other texts so that BtnPrint_Click can show it.
			m_sMPrintFailed     = m_tLanguage.EntryGetString("FrmPrintPreview.m_sMPrintFailed", "Printing failed");
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			PctPage         = new System.Windows.Forms.PictureBox();
			PnlTop          = new System.Windows.Forms.FlowLayoutPanel();
			BtnPrevious     = new System.Windows.Forms.Button();
			LblPage         = new System.Windows.Forms.Label();
			BtnNext         = new System.Windows.Forms.Button();
			ChkPageNumbers  = new System.Windows.Forms.CheckBox();
			ChkLines        = new System.Windows.Forms.CheckBox();
			ChkBorder       = new System.Windows.Forms.CheckBox();
			BtnPrint        = new System.Windows.Forms.Button();
			BtnClose        = new System.Windows.Forms.Button();
			PdcPages        = new System.Drawing.Printing.PrintDocument();
			PdlPrint        = new System.Windows.Forms.PrintDialog();
			((System.ComponentModel.ISupportInitialize)(PctPage)).BeginInit();
			PnlTop.SuspendLayout();
			SuspendLayout();
			//
			// PctPage
			//
			PctPage.Dock = System.Windows.Forms.DockStyle.Fill;
			PctPage.Name = "PctPage";
			PctPage.TabStop = false;
			PctPage.Paint += new PaintEventHandler(PctPage_Paint);
			PctPage.Resize += new EventHandler(PctPage_Resize);
			//
			// PnlTop
			//
			PnlTop.AutoSize = true;
			PnlTop.Controls.Add(BtnPrevious);
			PnlTop.Controls.Add(LblPage);
			PnlTop.Controls.Add(BtnNext);
			PnlTop.Controls.Add(ChkPageNumbers);
			PnlTop.Controls.Add(ChkLines);
			PnlTop.Controls.Add(ChkBorder);
			PnlTop.Controls.Add(BtnPrint);
			PnlTop.Controls.Add(BtnClose);
			PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			PnlTop.Name = "PnlTop";
			PnlTop.Padding = new System.Windows.Forms.Padding(6);
			//
			// BtnPrevious, LblPage, BtnNext
			//
			BtnPrevious.Name = "BtnPrevious";
			BtnPrevious.Size = new System.Drawing.Size(40, 26);
			BtnPrevious.TabIndex = 0;
			BtnPrevious.Text = "<";
			BtnPrevious.UseVisualStyleBackColor = true;
			BtnPrevious.Click += new EventHandler(BtnPrevious_Click);
			LblPage.AutoSize = true;
			LblPage.Margin = new System.Windows.Forms.Padding(6, 9, 6, 3);
			LblPage.Name = "LblPage";
			BtnNext.Name = "BtnNext";
			BtnNext.Size = new System.Drawing.Size(40, 26);
			BtnNext.TabIndex = 1;
			BtnNext.Text = ">";
			BtnNext.UseVisualStyleBackColor = true;
			BtnNext.Click += new EventHandler(BtnNext_Click);
			//
			// ChkPageNumbers, ChkLines, ChkBorder
			//
			ChkPageNumbers.AutoSize = true;
			ChkPageNumbers.Margin = new System.Windows.Forms.Padding(20, 6, 3, 3);
			ChkPageNumbers.Name = "ChkPageNumbers";
			ChkPageNumbers.TabIndex = 2;
			ChkPageNumbers.CheckedChanged += new EventHandler(ChkOption_CheckedChanged);
			ChkLines.AutoSize = true;
			ChkLines.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			ChkLines.Name = "ChkLines";
			ChkLines.TabIndex = 3;
			ChkLines.CheckedChanged += new EventHandler(ChkOption_CheckedChanged);
			ChkBorder.AutoSize = true;
			ChkBorder.Margin = new System.Windows.Forms.Padding(3, 6, 20, 3);
			ChkBorder.Name = "ChkBorder";
			ChkBorder.TabIndex = 4;
			ChkBorder.CheckedChanged += new EventHandler(ChkOption_CheckedChanged);
			//
			// BtnPrint, BtnClose
			//
			BtnPrint.AutoSize = true;
			BtnPrint.Name = "BtnPrint";
			BtnPrint.Size = new System.Drawing.Size(100, 26);
			BtnPrint.TabIndex = 5;
			BtnPrint.UseVisualStyleBackColor = true;
			BtnPrint.Click += new EventHandler(BtnPrint_Click);
			BtnClose.AutoSize = true;
			BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			BtnClose.Name = "BtnClose";
			BtnClose.Size = new System.Drawing.Size(100, 26);
			BtnClose.TabIndex = 6;
			BtnClose.UseVisualStyleBackColor = true;
			//
			// PdcPages, PdlPrint
			//
			PdcPages.PrintPage += new PrintPageEventHandler(PdcPages_PrintPage);
			PdlPrint.Document = PdcPages;
			PdlPrint.UseEXDialog = true;
			//
			// FrmPrintPreview
			//
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			CancelButton = BtnClose;
			ClientSize = new System.Drawing.Size(680, 700);
			Controls.Add(PctPage);
			Controls.Add(PnlTop);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			MinimizeBox = false;
			Name = "FrmPrintPreview";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Print preview";
			((System.ComponentModel.ISupportInitialize)(PctPage)).EndInit();
			PnlTop.ResumeLayout(false);
			PnlTop.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
