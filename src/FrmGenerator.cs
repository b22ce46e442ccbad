using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    // SKELETON: to be filled in
    public class FrmGenerator : Form
    {
        public FrmGenerator(Font tFont, ClassInit tLanguage, ClassOptions tOptions) { }
        public string GetPassword() { return ""; }
        public void SetAsChangeDialog(bool b) { }
    }
}
