/*
 * Shows a generated password in a read-only box and hands it back to the caller. The constructor
 * builds the controls, applies colours and localized texts, then generates a first password at
 * once. The Generate button repeats the generation. The options supply the character sets, their
 * on/off flags, the length and the charset encoding. After an OK result the caller reads the text
 * through GetPassword.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    //
    // Password generator
    //
    public class FrmGenerator : Form
    {
        /// <summary>
        /// Source of the localized captions; read only in SetLanguage.
        /// </summary>
        private ClassInit m_tLanguage;
        /// <summary>
        /// Read again on every generation, so option changes made while the dialog exists take
        /// effect at the next click.
        /// </summary>
        private ClassOptions m_tOptions;

        private System.ComponentModel.IContainer components = null;
        private Panel PnlBackground;
        private Label LblPassword;
        private TextBox EdtPassword;
        private Button BtnGenerate;
        private Button BtnOK;
        private Button BtnCancel;

        public FrmGenerator(Font tFont, ClassInit tLanguage, ClassOptions tOptions)
        {
            // Must run first, because every following line works on controls it creates.
            InitializeComponent();
            Font = tFont;
            m_tLanguage = tLanguage;
            m_tOptions = tOptions;
            // Runs after InitializeComponent so that the option colours override the designer's
            // white panel.
            m_tOptions.m_tFormColors.AssignColorsToForm(this);
            SetLanguage();
            // Generating here means the dialog opens with a password already shown and with BtnOK
            // already enabled or disabled to match.
            GeneratePassword();
        }

        //
        // GeneratePassword
        //
        private void GeneratePassword()
        {
            // A new generator is built on each call, from the encoding name that belongs to the
            // configured charset.
            ClassPasswordGenerator tPasswordGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

            // Each character set travels with its on/off flag; a set whose flag is false is passed
            // but paired with false.
            EdtPassword.Text = tPasswordGenerator.GeneratePassword(m_tOptions.m_sGeneratorUppercase, m_tOptions.m_bGeneratorUppercase,
                                                                   m_tOptions.m_sGeneratorLowercase, m_tOptions.m_bGeneratorLowercase,
                                                                   m_tOptions.m_sGeneratorNumbers, m_tOptions.m_bGeneratorNumbers,
                                                                   m_tOptions.m_sGeneratorSpecial, m_tOptions.m_bGeneratorSpecial,
                                                                   m_tOptions.m_iGeneratorLength);
            // No password (no character set chosen, or more sets than characters): nothing to hand back
            BtnOK.Enabled = (EdtPassword.Text != "");
        }

        private void BtnGenerate_Click(object sender, EventArgs e)
        {
            GeneratePassword();
        }

        //
        // GetPassword
        //
        public string GetPassword()
        {
            // May be empty, in which case OK is disabled, so an OK result always comes with text.
            return EdtPassword.Text;
        }

        //
        // SetLanguage
        //
        private void SetLanguage()
        {
            Text = m_tLanguage.EntryGetString("FrmGenerator.Caption", "Password generator");
            LblPassword.Text = m_tLanguage.EntryGetString("FrmGenerator.LblPassword", "Password");
            BtnGenerate.Text = m_tLanguage.EntryGetString("FrmGenerator.BtnGenerate", "Generate");
            BtnOK.Text = m_tLanguage.EntryGetString("FrmGenerator.BtnOK", "OK");
            BtnCancel.Text = m_tLanguage.EntryGetString("FrmGenerator.BtnCancel", "Cancel");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PnlBackground = new System.Windows.Forms.Panel();
            this.LblPassword = new System.Windows.Forms.Label();
            this.EdtPassword = new System.Windows.Forms.TextBox();
            this.BtnGenerate = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.PnlBackground.SuspendLayout();
            this.SuspendLayout();
            //
            // PnlBackground
            //
            this.PnlBackground.BackColor = System.Drawing.Color.White;
            this.PnlBackground.Controls.Add(this.LblPassword);
            this.PnlBackground.Controls.Add(this.EdtPassword);
            this.PnlBackground.Controls.Add(this.BtnGenerate);
            this.PnlBackground.Location = new System.Drawing.Point(0, 0);
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new System.Drawing.Size(440, 64);
            this.PnlBackground.TabIndex = 0;
            //
            // LblPassword
            //
            this.LblPassword.AutoSize = true;
            this.LblPassword.Location = new System.Drawing.Point(11, 23);
            this.LblPassword.Name = "LblPassword";
            this.LblPassword.TabIndex = 0;
            this.LblPassword.Text = "Password";
            //
            // EdtPassword
            //
            this.EdtPassword.Location = new System.Drawing.Point(100, 20);
            this.EdtPassword.MaxLength = 2000;
            this.EdtPassword.Name = "EdtPassword";
            this.EdtPassword.ReadOnly = true;
            this.EdtPassword.Size = new System.Drawing.Size(210, 21);
            this.EdtPassword.TabIndex = 1;
            //
            // BtnGenerate
            //
            this.BtnGenerate.Location = new System.Drawing.Point(318, 18);
            this.BtnGenerate.Name = "BtnGenerate";
            this.BtnGenerate.Size = new System.Drawing.Size(110, 26);
            this.BtnGenerate.TabIndex = 2;
            this.BtnGenerate.Text = "Generate";
            this.BtnGenerate.UseVisualStyleBackColor = true;
            this.BtnGenerate.Click += new System.EventHandler(this.BtnGenerate_Click);
            //
            // BtnOK
            //
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(107, 72);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(110, 26);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            //
            // BtnCancel
            //
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(223, 72);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(110, 26);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            //
            // FrmGenerator
            //
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(440, 106);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.PnlBackground);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGenerator";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Password generator";
            this.PnlBackground.ResumeLayout(false);
            this.PnlBackground.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
