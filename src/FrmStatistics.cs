using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    // SKELETON: to be filled in
    public class FrmStatistics : Form
    {
        public bool m_bWasMaximized;
        public FrmStatistics(Font tFont, ClassInit tLanguage, ref ClassOptions tOptions, string sFileName, ClassTimerFile tTimerFile) { }
    }
}
