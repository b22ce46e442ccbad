using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    // SKELETON: to be filled in
    public class FrmMonth : Form
    {
        public FrmMonth(Font tFont, ClassInit tLanguage, ClassOptions tOptions, ref ClassTimerFile tTimerFile) { }
        public void InitNewMonth(int iMonth, int iYear) { }
        public void InitExistingMonth() { }
        public void HideSalaryFields() { }
        public void GetDate(ref int iMonth, ref int iYear) { }
        public void StoreValues() { }
    }
}
