/*
 * Lets the user build a list of files and merge them into the ClassTimerFile object supplied by
 * the caller. Add puts each chosen file into the list, showing its name and keeping its full path
 * in the second column. The path column is what duplicate checks and loading read. Remove, Clear
 * and the Delete key edit the list, and Ctrl+A and Ctrl+Shift+A change the selection. Combine
 * loads the first path, appends the rest in list order, and closes with DialogResult.OK only if
 * every step succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;


namespace Timer
    {/// <summary>
    /// dialog form for combining files
    /// </summary>
    public class FrmCombine : System.Windows.Forms.Form
	{
        private ClassInit	m_tLanguage;
        private ClassOptions	m_tOptions;
        /// <summary>
        /// The caller's object; Combine changes it in place, so the caller sees the merged data
        /// after OK.
        /// </summary>
        private ClassTimerFile  m_tTimerFile;

        private string m_sMError;
        private string m_sMCombineFailed;
		
        private System.ComponentModel.IContainer components;
        private Panel PnlBackground;
        private Button BtnClear;
        private Button BtnRemove;
        private Button BtnAdd;
        private ListView LisFiles;
        private ColumnHeader ColName;
        private ColumnHeader ColPath;
        private OpenFileDialog OpdFile;
        private Button BtnCancel;
        private Button BtnCombine;
		
		public FrmCombine(Font tFont, ClassInit tLanguage, ClassOptions tOptions, ref ClassTimerFile tTimerFile)
			{InitializeComponent();
			Font = tFont;
        	m_tLanguage = tLanguage;
			m_tOptions = tOptions;
			m_tOptions.m_tFormColors.AssignColorsToForm(this);
            m_tTimerFile = tTimerFile;
            SetLanguage();
			}
		
		private void BtnAdd_Click(object sender, EventArgs e)
			{if(DialogResult.OK == OpdFile.ShowDialog())
				{for(int i = 0; i < OpdFile.FileNames.Length; ++i)
					{String FileNameLong = OpdFile.FileNames[i];
					bool bFound = false;
					// Duplicates are found by exact string comparison of the full path, so
					// "C:\a.atf" and "c:\a.atf" both get added.
					for(int a = 0; a < LisFiles.Items.Count; ++a)
						{if(LisFiles.Items[a].SubItems[1].Text == FileNameLong)
							{bFound = true;
							break;  // file already in list
							}
						}
					if(!bFound)
						{LisFiles.Items.Add(System.IO.Path.GetFileName(FileNameLong));
						// The new item is always last, so Count - 1 is its index; its path goes
						// into SubItems[1].
						LisFiles.Items[LisFiles.Items.Count - 1].SubItems.Add(FileNameLong);
						}
					}
				}
			}
		
		private void BtnRemove_Click(object sender, EventArgs e)
			{if((0 < LisFiles.Items.Count) && (0 < LisFiles.SelectedItems.Count))
				{while(0 < LisFiles.SelectedItems.Count)
					LisFiles.Items.RemoveAt(LisFiles.SelectedItems[0].Index);
				}
			}
		
		private void BtnClear_Click(object sender, EventArgs e)
			{LisFiles.Items.Clear();
			}
		
		private void BtnCombine_Click(object sender, EventArgs e)
			{FrmMessageBox tMessageBox = new FrmMessageBox(Font, m_tLanguage, m_tOptions, this, false);
            bool bStop = false;
            // With an empty list nothing is loaded and the dialog stays open.
            if(LisFiles.Items.Count < 1)
				return;
            // The first file replaces whatever m_tTimerFile held and every later file is appended
            // to it, so list order decides the load order; only TFIL_LOADSTATE_DONE counts as
            // success.
            if(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE == m_tTimerFile.LoadTimerFile(LisFiles.Items[0].SubItems[1].Text))
				{for(int i = 1; i < LisFiles.Items.Count; ++i)
					{if(!m_tTimerFile.AppendTimerFile(LisFiles.Items[i].SubItems[1].Text))
						{bStop = true;
						break;
						}
					}
				}
            else
                bStop = true;
            if(bStop)
				{tMessageBox.DoMessageBox(m_sMCombineFailed, FrmMessageBox.MessageBoxType.MBT_ERROR);
				// Returning here without closing keeps the list for another try.
				return;
                }
            // The dialog closes only on full success; on failure the object may hold partially
            // loaded data.
            DialogResult = DialogResult.OK;
            Close();
			}
		
		private void LisFiles_ColumnClick(object sender, ColumnClickEventArgs e)
			{ClassItemCompare tComparer = m_tOptions.GetListViewSorter(LisFiles);
			// With no sorter, a header click does nothing.
			if(null != tComparer)
				{tComparer.Column.IncludeImageIndex = true;
				tComparer.SortListViewByColumnIndex(LisFiles, e.Column);
				}
			}
		/// <summary>
		/// KeyCode is masked with Keys.KeyCode so held modifier bits do not break the comparison
		/// with A or Delete.
		/// </summary>
		private void LisFiles_KeyUp(object sender, KeyEventArgs e)
			{if(e.Control && !e.Shift && (Keys.A == (e.KeyCode & Keys.KeyCode)))
				{for(int i = 0; i < LisFiles.Items.Count; ++i)
					{LisFiles.Items[i].Selected = true;
					}
				}
			else if(e.Control && e.Shift && (Keys.A == (e.KeyCode & Keys.KeyCode)))
				{for(int i = 0; i < LisFiles.Items.Count; ++i)
					{LisFiles.Items[i].Selected = !LisFiles.Items[i].Selected;
					}
				}
            else if(!e.Control && !e.Shift && (Keys.Delete == (e.KeyCode & Keys.KeyCode)))
				{BtnRemove_Click(sender, e);
				}
			}

        private void SetLanguage() 
			{Text = m_tLanguage.EntryGetString("FrmCombine.Caption", "Combine files");
			LisFiles.Columns[0].Text = m_tLanguage.EntryGetString("FrmCombine.LisFiles0", "Name");
			LisFiles.Columns[1].Text = m_tLanguage.EntryGetString("FrmCombine.LisFiles1", "Path");
			BtnAdd.Text = m_tLanguage.EntryGetString("FrmCombine.BtnAdd", "Add");
			BtnRemove.Text = m_tLanguage.EntryGetString("FrmCombine.BtnRemove", "Remove");
			BtnClear.Text = m_tLanguage.EntryGetString("FrmCombine.BtnClear", "Clear");
			BtnCombine.Text = m_tLanguage.EntryGetString("FrmCombine.BtnCombine", "Combine");
			BtnCancel.Text = m_tLanguage.EntryGetString("FrmCombine.BtnCancel", "Cancel");
			// This filter replaces the designer's *.acon filter, so the dialog lists *.atf files
			// by default.
			OpdFile.Filter = m_tLanguage.EntryGetString("FrmCombine.OpdFile", "Alternate Timer files(*.atf)| *.atf");
            m_sMError = m_tLanguage.EntryGetString("FrmCombine.m_sMError", "Error");
            m_sMCombineFailed = m_tLanguage.EntryGetString("FrmCombine.m_sMCombineFailed", "Combine files failed");
			}
		
		protected override void Dispose(bool disposing)
			{if(disposing)
				{if (components != null) 
					components.Dispose();
				}
			base.Dispose(disposing);
			}

        /// <summary>
        /// BtnCancel closes through its DialogResult alone; AcceptButton makes Enter run
        /// BtnCombine_Click.
        /// </summary>
        private void InitializeComponent()
            {this.PnlBackground = new System.Windows.Forms.Panel();
            this.BtnClear = new System.Windows.Forms.Button();
            this.BtnRemove = new System.Windows.Forms.Button();
            this.BtnAdd = new System.Windows.Forms.Button();
            this.LisFiles = new System.Windows.Forms.ListView();
            this.ColName = new System.Windows.Forms.ColumnHeader();
            this.ColPath = new System.Windows.Forms.ColumnHeader();
            this.OpdFile = new System.Windows.Forms.OpenFileDialog();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnCombine = new System.Windows.Forms.Button();
            this.PnlBackground.SuspendLayout();
            this.SuspendLayout();
            //
            // PnlBackground
            //
            this.PnlBackground.BackColor = System.Drawing.Color.White;
            this.PnlBackground.Controls.Add(this.BtnClear);
            this.PnlBackground.Controls.Add(this.BtnRemove);
            this.PnlBackground.Controls.Add(this.BtnAdd);
            this.PnlBackground.Controls.Add(this.LisFiles);
            this.PnlBackground.Location = new System.Drawing.Point(1, 0);
            this.PnlBackground.Name = "PnlBackground";
            this.PnlBackground.Size = new System.Drawing.Size(715, 318);
            this.PnlBackground.TabIndex = 0;
            //
            // BtnClear
            //
            this.BtnClear.BackColor = System.Drawing.SystemColors.Control;
            this.BtnClear.Location = new System.Drawing.Point(604, 117);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(97, 26);
            this.BtnClear.TabIndex = 3;
            this.BtnClear.Text = "Clear";
            this.BtnClear.UseVisualStyleBackColor = true;
            this.BtnClear.Click += new System.EventHandler(BtnClear_Click);
            //
            // BtnRemove
            //
            this.BtnRemove.BackColor = System.Drawing.SystemColors.Control;
            this.BtnRemove.Location = new System.Drawing.Point(604, 65);
            this.BtnRemove.Name = "BtnRemove";
            this.BtnRemove.Size = new System.Drawing.Size(97, 26);
            this.BtnRemove.TabIndex = 2;
            this.BtnRemove.Text = "Remove";
            this.BtnRemove.UseVisualStyleBackColor = true;
            this.BtnRemove.Click += new System.EventHandler(BtnRemove_Click);
            //
            // BtnAdd
            //
            this.BtnAdd.BackColor = System.Drawing.SystemColors.Control;
            this.BtnAdd.Location = new System.Drawing.Point(604, 14);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(97, 26);
            this.BtnAdd.TabIndex = 1;
            this.BtnAdd.Text = "Add";
            this.BtnAdd.UseVisualStyleBackColor = true;
            this.BtnAdd.Click += new System.EventHandler(BtnAdd_Click);
            //
            // LisFiles
            //
            this.LisFiles.Columns.AddRange(new ColumnHeader[] { this.ColName, this.ColPath });
            this.LisFiles.Location = new System.Drawing.Point(0, 0);
            this.LisFiles.Name = "LisFiles";
            this.LisFiles.ShowItemToolTips = true;
            this.LisFiles.Size = new System.Drawing.Size(587, 316);
            this.LisFiles.TabIndex = 0;
            this.LisFiles.UseCompatibleStateImageBehavior = false;
            this.LisFiles.View = System.Windows.Forms.View.Details;
            this.LisFiles.ColumnClick += new ColumnClickEventHandler(LisFiles_ColumnClick);
            this.LisFiles.KeyUp += new KeyEventHandler(LisFiles_KeyUp);
            //
            // ColName
            //
            this.ColName.Text = "Name";
            this.ColName.Width = 200;
            //
            // ColPath
            //
            this.ColPath.Text = "Path";
            this.ColPath.Width = 260;
            //
            // OpdFile
            //
            this.OpdFile.DefaultExt = "acon";
            this.OpdFile.Filter = "Alternate ConsumptionCalc Files (*.acon)|*.acon";
            this.OpdFile.Multiselect = true;
            //
            // BtnCancel
            //
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(360, 325);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(125, 26);
            this.BtnCancel.TabIndex = 4;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            //
            // BtnCombine
            //
            this.BtnCombine.Location = new System.Drawing.Point(229, 325);
            this.BtnCombine.Name = "BtnCombine";
            this.BtnCombine.Size = new System.Drawing.Size(125, 26);
            this.BtnCombine.TabIndex = 3;
            this.BtnCombine.Text = "Combine";
            this.BtnCombine.UseVisualStyleBackColor = true;
            this.BtnCombine.Click += new System.EventHandler(BtnCombine_Click);
            //
            // FrmCombine
            //
            this.AcceptButton = this.BtnCombine;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(714, 357);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnCombine);
            this.Controls.Add(this.PnlBackground);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCombine";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Combine files";
            this.PnlBackground.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		}
	}
