/*
 * Shows a dialog of facts about one file: its name, full path, extension, size, last-write time,
 * the charset reported by the timer file object, and icons for password, online and supervisor-key
 * state. The constructor builds the controls, applies the font and colors, stores the path and
 * timer file, then fills labels with SetLanguage and values with DisplayData, which reads the
 * fields stored just before it. A hash is computed only when a hash type is picked, and Copy joins
 * the shown labels and values into clipboard text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;

namespace Timer
{
	public class FrmProperties : System.Windows.Forms.Form
	{
		private ClassInit m_tLanguage   = null;
		private ClassOptions m_tOptions = null;
		private ClassTimerFile m_tTimerFile = null;
		/// <summary>
		/// Full path of the file; when null or empty, DisplayData leaves every field blank and
		/// every icon hidden.
		/// </summary>
		string m_sFileName              = "";

		private System.Windows.Forms.Panel PnlBackground;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Label LblFileName;
		private System.Windows.Forms.TextBox EdtFileName;
		private System.Windows.Forms.TextBox EdtSize;
		private System.Windows.Forms.Label LblSize;
		private System.Windows.Forms.TextBox EdtType;
		private System.Windows.Forms.Label LblType;
		private System.Windows.Forms.TextBox EdtPath;
		private System.Windows.Forms.Label LblPath;
		private System.Windows.Forms.TextBox EdtDate;
		private System.Windows.Forms.Label LblDate;
		private System.Windows.Forms.Button BtnCopy;
		private System.Windows.Forms.TextBox EdtHash;
		private System.Windows.Forms.ComboBox CbbHash;
		private System.Windows.Forms.Button BtnPath;
		private System.Windows.Forms.TextBox EdtCharset;
		private System.Windows.Forms.Label LblCharset;
		private System.Windows.Forms.PictureBox PctOnlineFile;
		private System.Windows.Forms.PictureBox PctLocked;
		private System.Windows.Forms.PictureBox PctSupervisorLocked;
		private System.ComponentModel.IContainer components;

		public FrmProperties(Font tFont, ClassInit tLanguage, ClassOptions tOptions, string sFileName, ClassTimerFile tTimerFile)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Replaces the designer's font after InitializeComponent has built the controls.
            this.Font = tFont;
            m_tLanguage = tLanguage;
            m_tOptions = tOptions;
			tOptions.m_tFormColors.AssignColorsToForm(this);

            m_sFileName = sFileName;
			m_tTimerFile = tTimerFile;

			// Index 0 is "-", which matches no hash name in CbbHash_SelectedIndexChanged, so
			// opening the dialog reads no file for hashing and EdtHash stays empty.
			CbbHash.SelectedIndex = 0;

			SetLanguage();
			DisplayData();
		}

		private void BtnPath_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Uses the current text of EdtPath, not m_sFileName, and any failure, such as an
				// empty or missing folder, is swallowed silently.
				Process.Start(System.IO.Path.GetDirectoryName(EdtPath.Text));
			}
			catch(Exception)
			{ }
		}

		private void BtnCopy_Click(object sender, System.EventArgs e)
		{
			string sTest = "";

			sTest  = LblFileName.Text + ": " + EdtFileName.Text + "\r\n";
			sTest += LblPath.Text + ": " + EdtPath.Text + "\r\n";
			sTest += LblType.Text + ": " + EdtType.Text + "\r\n";
			sTest += LblSize.Text + ": " + EdtSize.Text + "\r\n";
			sTest += LblDate.Text + ": " + EdtDate.Text;

			// Hash and charset lines are added only when filled, so the copied text has five to
			// seven lines joined by CRLF.
			if (EdtHash.Text != "")
			{
				sTest += "\r\n" + CbbHash.Text + ": " + EdtHash.Text;
			}
			if (EdtCharset.Text != "")
			{
				sTest += "\r\n" + LblCharset.Text + ": " + EdtCharset.Text;
			}

			Clipboard.SetText(sTest);
		}

		private void CbbHash_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sSelection;
			ClassHash tHash;

			// Matches on the display text, so these strings must equal the designer's combo items
			// exactly; the items are never localized, which keeps these matches working.
			sSelection = CbbHash.Text;

			tHash = new ClassHash();
			// Cleared first so that "-" or any unmatched entry leaves the box blank.
			EdtHash.Text = "";
			
			if (sSelection == "MD5")
			{
				// Each hash is computed from m_sFileName, not from the editable path box.
				EdtHash.Text = tHash.GetHashStringFromFile(m_sFileName, ClassHash.HASH_TYPE.HTP_MD5);
			}
			else if (sSelection == "SHA-1")
			{
				EdtHash.Text = tHash.GetHashStringFromFile(m_sFileName, ClassHash.HASH_TYPE.HTP_SHA1);
			}
			else if (sSelection == "SHA-2 (256)")
			{
				EdtHash.Text = tHash.GetHashStringFromFile(m_sFileName, ClassHash.HASH_TYPE.HTP_SHA2_256);
			}
			else if (sSelection == "SHA-2 (384)")
			{
				EdtHash.Text = tHash.GetHashStringFromFile(m_sFileName, ClassHash.HASH_TYPE.HTP_SHA2_384);
			}
			else if (sSelection == "SHA-2 (512)")
			{
				EdtHash.Text = tHash.GetHashStringFromFile(m_sFileName, ClassHash.HASH_TYPE.HTP_SHA2_512);
			}
		}
		#region Methods
		private void DisplayData()
		{
			long lSize  = 0;
			long lSizeKB = 0;

			if((m_sFileName == null) || (m_sFileName.Equals("")))
			{
				return;
			}

			EdtFileName.Text = System.IO.Path.GetFileName(this.m_sFileName);
			EdtPath.Text = m_sFileName;
			EdtType.Text = System.IO.Path.GetExtension(this.m_sFileName);

			// When the file does not exist, size and date stay blank while name, path and type are
			// still shown.
			if (System.IO.File.Exists(m_sFileName))
            {
                FileInfo tInfo = new FileInfo(m_sFileName);
                lSize = tInfo.Length;
                // Integer division truncates, so a file smaller than ClassOptions.TIMER_KB_SIZE
                // bytes shows as 0 KB.
                lSizeKB = lSize/ClassOptions.TIMER_KB_SIZE;
                EdtSize.Text  = lSizeKB.ToString() + " KB (" + lSize.ToString() + " bytes)";
                // Local last-write time in a fixed, culture-independent pattern.
                EdtDate.Text = System.IO.File.GetLastWriteTime(m_sFileName).ToString("yyyy-MM-dd HH:mm:ss");
			}

			EdtCharset.Text = m_tTimerFile.GetCharsetLoaded();

			// Icons are only ever switched on here; they start hidden in the designer.
			if(m_tTimerFile.GetPassword() != "")
			{
				PctLocked.Visible = true;
			}
			if(m_tTimerFile.IsOnlineFile())
			{
				PctOnlineFile.Visible = true;
			}
			if(m_tTimerFile.GetSupervisorKey() != "")
			{
				PctSupervisorLocked.Visible = true;
			}
		}

		/// <summary>
		/// Overrides the designer's Text values with entries looked up under
		/// "FrmProperties."-prefixed keys.
		/// </summary>
		private void SetLanguage()
		{
			this.Text         = m_tLanguage.EntryGetString("FrmProperties.Caption",   "Properties");
			LblFileName.Text  = m_tLanguage.EntryGetString("FrmProperties.LblFileName", "Filename");
			LblPath.Text      = m_tLanguage.EntryGetString("FrmProperties.LblPath",     "Path");
			LblType.Text      = m_tLanguage.EntryGetString("FrmProperties.LblType",     "Type");
			LblSize.Text      = m_tLanguage.EntryGetString("FrmProperties.LblSize",     "Size");
			LblDate.Text      = m_tLanguage.EntryGetString("FrmProperties.LblDate",     "Date");
			LblCharset.Text   = m_tLanguage.EntryGetString("FrmProperties.LblCharset",  "Charset");
			BtnCopy.Text      = m_tLanguage.EntryGetString("FrmProperties.BtnCopy",     "Copy");
			BtnOK.Text        = m_tLanguage.EntryGetString("FrmProperties.BtnOK",       "OK");
		}
		#endregion


		#region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
	        // components is never assigned in InitializeComponent, so the null check is what keeps
	        // this from throwing.
	        if (disposing && components != null)
	        {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		/// <summary>
		/// BtnOK carries DialogResult.OK and is the AcceptButton, so a click or Enter closes the
		/// dialog with OK.
		/// </summary>
		private void InitializeComponent()
		{
            PnlBackground = new System.Windows.Forms.Panel();
            PctSupervisorLocked = new System.Windows.Forms.PictureBox();
            PctLocked = new System.Windows.Forms.PictureBox();
            PctOnlineFile = new System.Windows.Forms.PictureBox();
            EdtCharset = new System.Windows.Forms.TextBox();
            LblCharset = new System.Windows.Forms.Label();
            BtnPath = new System.Windows.Forms.Button();
            EdtHash = new System.Windows.Forms.TextBox();
            CbbHash = new System.Windows.Forms.ComboBox();
            BtnCopy = new System.Windows.Forms.Button();
            EdtDate = new System.Windows.Forms.TextBox();
            LblDate = new System.Windows.Forms.Label();
            EdtSize = new System.Windows.Forms.TextBox();
            LblSize = new System.Windows.Forms.Label();
            EdtType = new System.Windows.Forms.TextBox();
            LblType = new System.Windows.Forms.Label();
            EdtPath = new System.Windows.Forms.TextBox();
            LblPath = new System.Windows.Forms.Label();
            EdtFileName = new System.Windows.Forms.TextBox();
            LblFileName = new System.Windows.Forms.Label();
            BtnOK = new System.Windows.Forms.Button();
            PnlBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PctSupervisorLocked)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PctLocked)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PctOnlineFile)).BeginInit();
            SuspendLayout();
            // 
            // PnlBackground
            // 
            PnlBackground.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            PnlBackground.BackColor = System.Drawing.Color.White;
            PnlBackground.Controls.Add(PctSupervisorLocked);
            PnlBackground.Controls.Add(PctLocked);
            PnlBackground.Controls.Add(PctOnlineFile);
            PnlBackground.Controls.Add(EdtCharset);
            PnlBackground.Controls.Add(LblCharset);
            PnlBackground.Controls.Add(BtnPath);
            PnlBackground.Controls.Add(EdtHash);
            PnlBackground.Controls.Add(CbbHash);
            PnlBackground.Controls.Add(BtnCopy);
            PnlBackground.Controls.Add(EdtDate);
            PnlBackground.Controls.Add(LblDate);
            PnlBackground.Controls.Add(EdtSize);
            PnlBackground.Controls.Add(LblSize);
            PnlBackground.Controls.Add(EdtType);
            PnlBackground.Controls.Add(LblType);
            PnlBackground.Controls.Add(EdtPath);
            PnlBackground.Controls.Add(LblPath);
            PnlBackground.Controls.Add(EdtFileName);
            PnlBackground.Controls.Add(LblFileName);
            PnlBackground.Location = new System.Drawing.Point(1, 1);
            PnlBackground.Name = "PnlBackground";
            PnlBackground.Size = new System.Drawing.Size(686, 257);
            PnlBackground.TabIndex = 1;
            // 
            // PctSupervisorLocked
            // 
            PctSupervisorLocked.Image = global::Timer.Properties.Resources.img_supervisorlocked;
            PctSupervisorLocked.Location = new System.Drawing.Point(595, 15);
            PctSupervisorLocked.Name = "PctSupervisorLocked";
            PctSupervisorLocked.Size = new System.Drawing.Size(26, 26);
            PctSupervisorLocked.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PctSupervisorLocked.TabIndex = 17;
            PctSupervisorLocked.TabStop = false;
            PctSupervisorLocked.Visible = false;
            // 
            // PctLocked
            // 
            PctLocked.Image = global::Timer.Properties.Resources.img_locked;
            PctLocked.Location = new System.Drawing.Point(531, 15);
            PctLocked.Name = "PctLocked";
            PctLocked.Size = new System.Drawing.Size(26, 26);
            PctLocked.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PctLocked.TabIndex = 16;
            PctLocked.TabStop = false;
            PctLocked.Visible = false;
            // 
            // PctOnlineFile
            // 
            PctOnlineFile.Image = global::Timer.Properties.Resources.img_connected;
            PctOnlineFile.Location = new System.Drawing.Point(563, 15);
            PctOnlineFile.Name = "PctOnlineFile";
            PctOnlineFile.Size = new System.Drawing.Size(26, 26);
            PctOnlineFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PctOnlineFile.TabIndex = 15;
            PctOnlineFile.TabStop = false;
            PctOnlineFile.Visible = false;
            // 
            // EdtCharset
            // 
            EdtCharset.Location = new System.Drawing.Point(192, 186);
            EdtCharset.Name = "EdtCharset";
            EdtCharset.Size = new System.Drawing.Size(212, 21);
            EdtCharset.TabIndex = 12;
            // 
            // LblCharset
            // 
            LblCharset.AutoSize = true;
            LblCharset.Location = new System.Drawing.Point(14, 189);
            LblCharset.Name = "LblCharset";
            LblCharset.Size = new System.Drawing.Size(49, 15);
            LblCharset.TabIndex = 11;
            LblCharset.Text = "Charset";
            // 
            // BtnPath
            // 
            BtnPath.BackColor = System.Drawing.SystemColors.Control;
            BtnPath.Location = new System.Drawing.Point(646, 45);
            BtnPath.Name = "BtnPath";
            BtnPath.Size = new System.Drawing.Size(29, 26);
            BtnPath.TabIndex = 4;
            BtnPath.Text = "...";
            BtnPath.UseVisualStyleBackColor = true;
            BtnPath.Click += BtnPath_Click;
            // 
            // EdtHash
            // 
            EdtHash.Location = new System.Drawing.Point(192, 221);
            EdtHash.Name = "EdtHash";
            EdtHash.Size = new System.Drawing.Size(481, 21);
            EdtHash.TabIndex = 14;
            // 
            // CbbHash
            // 
            CbbHash.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbbHash.FormattingEnabled = true;
            CbbHash.Items.AddRange(new object[] {
            "-",
            "MD5",
            "SHA-1",
            "SHA-2 (256)",
            "SHA-2 (384)",
            "SHA-2 (512)"});
            CbbHash.Location = new System.Drawing.Point(17, 221);
            CbbHash.Name = "CbbHash";
            CbbHash.Size = new System.Drawing.Size(109, 23);
            CbbHash.TabIndex = 13;
            CbbHash.SelectedIndexChanged += CbbHash_SelectedIndexChanged;
            // 
            // BtnCopy
            // 
            BtnCopy.BackColor = System.Drawing.SystemColors.Control;
            BtnCopy.Location = new System.Drawing.Point(563, 150);
            BtnCopy.Name = "BtnCopy";
            BtnCopy.Size = new System.Drawing.Size(110, 26);
            BtnCopy.TabIndex = 10;
            BtnCopy.Text = "Copy";
            BtnCopy.UseVisualStyleBackColor = true;
            BtnCopy.Click += BtnCopy_Click;
            // 
            // EdtDate
            // 
            EdtDate.Location = new System.Drawing.Point(192, 152);
            EdtDate.Name = "EdtDate";
            EdtDate.Size = new System.Drawing.Size(212, 21);
            EdtDate.TabIndex = 10;
            // 
            // LblDate
            // 
            LblDate.AutoSize = true;
            LblDate.Location = new System.Drawing.Point(14, 155);
            LblDate.Name = "LblDate";
            LblDate.Size = new System.Drawing.Size(33, 15);
            LblDate.TabIndex = 9;
            LblDate.Text = "Date";
            // 
            // EdtSize
            // 
            EdtSize.Location = new System.Drawing.Point(192, 116);
            EdtSize.Name = "EdtSize";
            EdtSize.Size = new System.Drawing.Size(212, 21);
            EdtSize.TabIndex = 8;
            // 
            // LblSize
            // 
            LblSize.AutoSize = true;
            LblSize.Location = new System.Drawing.Point(14, 119);
            LblSize.Name = "LblSize";
            LblSize.Size = new System.Drawing.Size(31, 15);
            LblSize.TabIndex = 7;
            LblSize.Text = "Size";
            // 
            // EdtType
            // 
            EdtType.Location = new System.Drawing.Point(192, 81);
            EdtType.Name = "EdtType";
            EdtType.Size = new System.Drawing.Size(111, 21);
            EdtType.TabIndex = 6;
            // 
            // LblType
            // 
            LblType.AutoSize = true;
            LblType.Location = new System.Drawing.Point(14, 84);
            LblType.Name = "LblType";
            LblType.Size = new System.Drawing.Size(33, 15);
            LblType.TabIndex = 5;
            LblType.Text = "Type";
            // 
            // EdtPath
            // 
            EdtPath.Location = new System.Drawing.Point(192, 47);
            EdtPath.Name = "EdtPath";
            EdtPath.Size = new System.Drawing.Size(448, 21);
            EdtPath.TabIndex = 3;
            // 
            // LblPath
            // 
            LblPath.AutoSize = true;
            LblPath.Location = new System.Drawing.Point(14, 50);
            LblPath.Name = "LblPath";
            LblPath.Size = new System.Drawing.Size(32, 15);
            LblPath.TabIndex = 2;
            LblPath.Text = "Path";
            // 
            // EdtFileName
            // 
            EdtFileName.Location = new System.Drawing.Point(192, 14);
            EdtFileName.Name = "EdtFileName";
            EdtFileName.Size = new System.Drawing.Size(315, 21);
            EdtFileName.TabIndex = 1;
            // 
            // LblFileName
            // 
            LblFileName.AutoSize = true;
            LblFileName.Location = new System.Drawing.Point(14, 17);
            LblFileName.Name = "LblFileName";
            LblFileName.Size = new System.Drawing.Size(59, 15);
            LblFileName.TabIndex = 0;
            LblFileName.Text = "Filename";
            // 
            // BtnOK
            // 
            BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            BtnOK.Location = new System.Drawing.Point(288, 266);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new System.Drawing.Size(110, 26);
            BtnOK.TabIndex = 0;
            BtnOK.Text = "OK";
            BtnOK.UseVisualStyleBackColor = true;
            // 
            // FrmProperties
            // 
            AcceptButton = BtnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(686, 300);
            Controls.Add(BtnOK);
            Controls.Add(PnlBackground);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmProperties";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Properties";
            PnlBackground.ResumeLayout(false);
            PnlBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(PctSupervisorLocked)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PctLocked)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PctOnlineFile)).EndInit();
            ResumeLayout(false);
        }
		#endregion
	}
}
