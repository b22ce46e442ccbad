using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    // SKELETON: to be filled in
    public class FrmTimer : Form
    {
        public bool m_bTerminateAll, m_bTerminateAllTemp, m_bTerminateAllowed, m_bSaveAll;
        public FrmTimer(ClassMutex tMutex) { }
        public void MenSave_Click(object sender, EventArgs e) { }
        public void MenSaveAs_Click(object sender, EventArgs e) { }
        public void MenEditDay_Click(object sender, EventArgs e) { }
        public void MenEditBegin_Click(object sender, EventArgs e) { }
        public void MenEditBreaks_Click(object sender, EventArgs e) { }
        public void MenEditEnd_Click(object sender, EventArgs e) { }
        public void MenDeleteDay_Click(object sender, EventArgs e) { }
        public void MenCut_Click(object sender, EventArgs e) { }
        public void MenCopy_Click(object sender, EventArgs e) { }
        public void MenPaste_Click(object sender, EventArgs e) { }
        public void FrmTimer_DragDrop(object sender, DragEventArgs e) { }
        public void RemoveMDIChildTab(Form tChild) { }
        public void UpdateMDIChildSettings(Form tChild) { }
        public void ShowProgramWindow(bool bShow) { }
    }
}
