using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    // SKELETON: to be filled in
    public class FrmPrintPreview : Form
    {
        public FrmPrintPreview(Font tFont, ClassInit tLanguage, ClassOptions tOptions, ClassTable tDataTable, ClassTable tSizesTable, string sTitle) { }
    }
}
