using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    partial class FrmMessageBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PnlBackground = new System.Windows.Forms.Panel();
            this.ImgInformation = new System.Windows.Forms.PictureBox();
            this.ImgConfirmation = new System.Windows.Forms.PictureBox();
            this.ImgWarning = new System.Windows.Forms.PictureBox();
            this.ImgError = new System.Windows.Forms.PictureBox();
            this.LblMessage = new System.Windows.Forms.Label();
            this.PopMessageBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnNoToAll = new System.Windows.Forms.Button();
            this.BtnNo = new System.Windows.Forms.Button();
            this.BtnYesToAll = new System.Windows.Forms.Button();
            this.BtnYes = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.PnlBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgInformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgConfirmation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgError)).BeginInit();
            this.PopMessageBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlBackground
            // 
            this.PnlBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlBackground.BackColor = System.Drawing.Color.White;
            this.PnlBackground.Controls.Add(this.ImgInformation);
            this.PnlBackground.Controls.Add(this.ImgConfirmation);
            this.PnlBackground.Controls.Add(this.ImgWarning);
            this.PnlBackground.Controls.Add(this.ImgError);
            this.PnlBackground.Controls.Add(this.LblMessage);
            this.PnlBackground.Location = new System.Drawing.Point(0, 0);
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new System.Drawing.Size(574, 134);
            this.PnlBackground.TabIndex = 0;
            // 
            // ImgInformation
            // 
            this.ImgInformation.Image = global::Timer.Properties.Resources.img_information_icon;
            this.ImgInformation.Location = new System.Drawing.Point(17, 37);
            this.ImgInformation.Name = "ImgInformation";
            this.ImgInformation.Size = new System.Drawing.Size(55, 55);
            this.ImgInformation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgInformation.TabIndex = 4;
            this.ImgInformation.TabStop = false;
            // 
            // ImgConfirmation
            // 
            this.ImgConfirmation.Image = global::Timer.Properties.Resources.img_confirmation_icon;
            this.ImgConfirmation.Location = new System.Drawing.Point(17, 37);
            this.ImgConfirmation.Name = "ImgConfirmation";
            this.ImgConfirmation.Size = new System.Drawing.Size(55, 55);
            this.ImgConfirmation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgConfirmation.TabIndex = 3;
            this.ImgConfirmation.TabStop = false;
            // 
            // ImgWarning
            // 
            this.ImgWarning.Image = global::Timer.Properties.Resources.img_warning_icon;
            this.ImgWarning.Location = new System.Drawing.Point(17, 37);
            this.ImgWarning.Name = "ImgWarning";
            this.ImgWarning.Size = new System.Drawing.Size(55, 55);
            this.ImgWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgWarning.TabIndex = 2;
            this.ImgWarning.TabStop = false;
            // 
            // ImgError
            // 
            this.ImgError.Image = global::Timer.Properties.Resources.img_error_icon;
            this.ImgError.Location = new System.Drawing.Point(17, 37);
            this.ImgError.Name = "ImgError";
            this.ImgError.Size = new System.Drawing.Size(55, 55);
            this.ImgError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgError.TabIndex = 1;
            this.ImgError.TabStop = false;
            // 
            // LblMessage
            // 
            this.LblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblMessage.ContextMenuStrip = this.PopMessageBox;
            this.LblMessage.Location = new System.Drawing.Point(97, 8);
            this.LblMessage.Name = "LblMessage";
            this.LblMessage.Size = new System.Drawing.Size(456, 118);
            this.LblMessage.TabIndex = 0;
            this.LblMessage.Text = "Message";
            this.LblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PopMessageBox
            // 
            this.PopMessageBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenCopy});
            this.PopMessageBox.Name = "PopMessageBox";
            this.PopMessageBox.Size = new System.Drawing.Size(152, 26);
            // 
            // MenCopy
            // 
            this.MenCopy.Name = "MenCopy";
            this.MenCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.MenCopy.Size = new System.Drawing.Size(151, 22);
            this.MenCopy.Text = "Copy";
            this.MenCopy.Click += new System.EventHandler(this.MenCopy_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.Location = new System.Drawing.Point(467, 140);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(95, 26);
            this.BtnCancel.TabIndex = 6;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnNoToAll
            // 
            this.BtnNoToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnNoToAll.Location = new System.Drawing.Point(391, 140);
            this.BtnNoToAll.Name = "BtnNoToAll";
            this.BtnNoToAll.Size = new System.Drawing.Size(95, 26);
            this.BtnNoToAll.TabIndex = 5;
            this.BtnNoToAll.Text = "No to all";
            this.BtnNoToAll.UseVisualStyleBackColor = true;
            this.BtnNoToAll.Click += new System.EventHandler(this.BtnNoToAll_Click);
            // 
            // BtnNo
            // 
            this.BtnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnNo.Location = new System.Drawing.Point(321, 140);
            this.BtnNo.Name = "BtnNo";
            this.BtnNo.Size = new System.Drawing.Size(95, 26);
            this.BtnNo.TabIndex = 4;
            this.BtnNo.Text = "No";
            this.BtnNo.UseVisualStyleBackColor = true;
            this.BtnNo.Click += new System.EventHandler(this.BtnNo_Click);
            // 
            // BtnYesToAll
            // 
            this.BtnYesToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnYesToAll.Location = new System.Drawing.Point(251, 140);
            this.BtnYesToAll.Name = "BtnYesToAll";
            this.BtnYesToAll.Size = new System.Drawing.Size(95, 26);
            this.BtnYesToAll.TabIndex = 3;
            this.BtnYesToAll.Text = "Yes to all";
            this.BtnYesToAll.UseVisualStyleBackColor = true;
            this.BtnYesToAll.Click += new System.EventHandler(this.BtnYesToAll_Click);
            // 
            // BtnYes
            // 
            this.BtnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnYes.Location = new System.Drawing.Point(192, 140);
            this.BtnYes.Name = "BtnYes";
            this.BtnYes.Size = new System.Drawing.Size(95, 26);
            this.BtnYes.TabIndex = 2;
            this.BtnYes.Text = "Yes";
            this.BtnYes.UseVisualStyleBackColor = true;
            this.BtnYes.Click += new System.EventHandler(this.BtnYes_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOK.Location = new System.Drawing.Point(119, 140);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(95, 26);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // FrmMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(574, 174);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnYes);
            this.Controls.Add(this.BtnYesToAll);
            this.Controls.Add(this.BtnNo);
            this.Controls.Add(this.BtnNoToAll);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.PnlBackground);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(540, 200);
            this.Name = "FrmMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Message Box";
            this.Shown += new System.EventHandler(this.FrmMessageBox_Shown);
            this.PnlBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgInformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgConfirmation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgError)).EndInit();
            this.PopMessageBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PnlBackground;
        private System.Windows.Forms.Label LblMessage;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnNoToAll;
        private System.Windows.Forms.Button BtnNo;
        private System.Windows.Forms.Button BtnYesToAll;
        private System.Windows.Forms.Button BtnYes;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.PictureBox ImgError;
        private System.Windows.Forms.PictureBox ImgWarning;
        private System.Windows.Forms.PictureBox ImgConfirmation;
        private System.Windows.Forms.PictureBox ImgInformation;
        private System.Windows.Forms.ContextMenuStrip PopMessageBox;
        private System.Windows.Forms.ToolStripMenuItem MenCopy;
        private Int32[] m_iaButtonLeftPos = new Int32[5];
    }
}
