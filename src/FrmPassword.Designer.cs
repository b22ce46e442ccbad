namespace Timer
{
    partial class FrmPassword
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.PnlBackground = new System.Windows.Forms.Panel();
            this.BtnPasswordView = new System.Windows.Forms.Button();
            this.EdtConfirmation = new System.Windows.Forms.TextBox();
            this.LblConfirmation = new System.Windows.Forms.Label();
            this.EdtPassword = new System.Windows.Forms.TextBox();
            this.LblPassword = new System.Windows.Forms.Label();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.MenMain = new System.Windows.Forms.MenuStrip();
            this.MenPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.MenOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.MenSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MenGenerate = new System.Windows.Forms.ToolStripMenuItem();
            this.MenCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.OpdFile = new System.Windows.Forms.OpenFileDialog();
            this.SvdFile = new System.Windows.Forms.SaveFileDialog();
            this.PnlBackground.SuspendLayout();
            this.MenMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlBackground
            // 
            this.PnlBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlBackground.BackColor = System.Drawing.Color.White;
            this.PnlBackground.Controls.Add(this.BtnPasswordView);
            this.PnlBackground.Controls.Add(this.EdtConfirmation);
            this.PnlBackground.Controls.Add(this.LblConfirmation);
            this.PnlBackground.Controls.Add(this.EdtPassword);
            this.PnlBackground.Controls.Add(this.LblPassword);
            this.PnlBackground.Location = new System.Drawing.Point(0, 24);
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new System.Drawing.Size(440, 103);
            this.PnlBackground.TabIndex = 0;
            // 
            // BtnPasswordView
            // 
            this.BtnPasswordView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnPasswordView.Location = new System.Drawing.Point(393, 18);
            this.BtnPasswordView.Name = "BtnPasswordView";
            this.BtnPasswordView.Size = new System.Drawing.Size(29, 26);
            this.BtnPasswordView.TabIndex = 3;
            this.BtnPasswordView.Text = "!";
            this.BtnPasswordView.UseVisualStyleBackColor = true;
            this.BtnPasswordView.Click += new System.EventHandler(this.BtnPasswordView_Click);
            // 
            // EdtConfirmation
            // 
            this.EdtConfirmation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EdtConfirmation.Location = new System.Drawing.Point(146, 58);
            this.EdtConfirmation.MaxLength = 2000;
            this.EdtConfirmation.Name = "EdtConfirmation";
            this.EdtConfirmation.PasswordChar = '*';
            this.EdtConfirmation.Size = new System.Drawing.Size(241, 21);
            this.EdtConfirmation.TabIndex = 2;
            this.EdtConfirmation.UseSystemPasswordChar = true;
            this.EdtConfirmation.Visible = false;
            // 
            // LblConfirmation
            // 
            this.LblConfirmation.AutoSize = true;
            this.LblConfirmation.Location = new System.Drawing.Point(11, 61);
            this.LblConfirmation.Name = "LblConfirmation";
            this.LblConfirmation.Size = new System.Drawing.Size(77, 15);
            this.LblConfirmation.TabIndex = 1;
            this.LblConfirmation.Text = "Confirmation";
            this.LblConfirmation.Visible = false;
            // 
            // EdtPassword
            // 
            this.EdtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EdtPassword.Location = new System.Drawing.Point(146, 18);
            this.EdtPassword.MaxLength = 2000;
            this.EdtPassword.Name = "EdtPassword";
            this.EdtPassword.PasswordChar = '*';
            this.EdtPassword.Size = new System.Drawing.Size(241, 21);
            this.EdtPassword.TabIndex = 1;
            this.EdtPassword.UseSystemPasswordChar = true;
            // 
            // LblPassword
            // 
            this.LblPassword.AutoSize = true;
            this.LblPassword.Location = new System.Drawing.Point(11, 21);
            this.LblPassword.Name = "LblPassword";
            this.LblPassword.Size = new System.Drawing.Size(61, 15);
            this.LblPassword.TabIndex = 0;
            this.LblPassword.Text = "Password";
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(223, 133);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(110, 26);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(107, 133);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(110, 26);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            // 
            // MenMain
            // 
            this.MenMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenPassword});
            this.MenMain.Location = new System.Drawing.Point(0, 0);
            this.MenMain.Name = "MenMain";
            this.MenMain.Size = new System.Drawing.Size(440, 25);
            this.MenMain.TabIndex = 0;
            this.MenMain.Text = "menuStrip1";
            // 
            // MenPassword
            // 
            this.MenPassword.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenOpen,
            this.MenSave,
            this.MenGenerate,
            this.MenCheck});
            this.MenPassword.Name = "MenPassword";
            this.MenPassword.Size = new System.Drawing.Size(76, 21);
            this.MenPassword.Text = "Password";
            // 
            // MenOpen
            // 
            this.MenOpen.Name = "MenOpen";
            this.MenOpen.Size = new System.Drawing.Size(129, 22);
            this.MenOpen.Text = "Open";
            this.MenOpen.Click += new System.EventHandler(this.MenOpen_Click);
            // 
            // MenSave
            // 
            this.MenSave.Name = "MenSave";
            this.MenSave.Size = new System.Drawing.Size(129, 22);
            this.MenSave.Text = "Save";
            this.MenSave.Click += new System.EventHandler(this.MenSave_Click);
            // 
            // MenGenerate
            // 
            this.MenGenerate.Name = "MenGenerate";
            this.MenGenerate.Size = new System.Drawing.Size(129, 22);
            this.MenGenerate.Text = "Generate";
            this.MenGenerate.Click += new System.EventHandler(this.MenGenerate_Click);
            // 
            // MenCheck
            // 
            this.MenCheck.Name = "MenCheck";
            this.MenCheck.Size = new System.Drawing.Size(129, 22);
            this.MenCheck.Text = "Check";
            this.MenCheck.Click += new System.EventHandler(this.MenCheck_Click);
            // 
            // OpdFile
            // 
            this.OpdFile.Filter = "Password key(*.apwk)|*.apwk|(*.TXT)|*.txt";
            // 
            // SvdFile
            // 
            this.SvdFile.Filter = "Password key(*.apwk)|*.apwk|(*.TXT)|*.txt";
            // 
            // FrmPassword
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(440, 164);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.PnlBackground);
            this.Controls.Add(this.MenMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPassword";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Password";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPassword_FormClosing);
            this.PnlBackground.ResumeLayout(false);
            this.PnlBackground.PerformLayout();
            this.MenMain.ResumeLayout(false);
            this.MenMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel PnlBackground;
        private System.Windows.Forms.TextBox EdtPassword;
        private System.Windows.Forms.Label LblPassword;
        private System.Windows.Forms.TextBox EdtConfirmation;
        private System.Windows.Forms.Label LblConfirmation;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.MenuStrip MenMain;
        private System.Windows.Forms.ToolStripMenuItem MenPassword;
        private System.Windows.Forms.ToolStripMenuItem MenOpen;
        private System.Windows.Forms.ToolStripMenuItem MenSave;
        private System.Windows.Forms.ToolStripMenuItem MenGenerate;
        private System.Windows.Forms.ToolStripMenuItem MenCheck;
        private System.Windows.Forms.OpenFileDialog OpdFile;
        private System.Windows.Forms.SaveFileDialog SvdFile;
        private System.Windows.Forms.Button BtnPasswordView;
    }
}
