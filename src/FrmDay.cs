using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    // SKELETON: to be filled in
    public class FrmDay : Form
    {
        public FrmDay(Font tFont, ClassInit tLanguage, ClassOptions tOptions, ref ClassTimerFile tTimerFile) { }
        public void GetDayValues(string sDate) { }
        public void SetDayValues(string sDate) { }
        public void EditBeginOnly() { }
        public void EditBreakOnly() { }
        public void EditEndOnly() { }
    }
}
