using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Timer
{
    // SKELETON: to be filled in
    public class ClassMutex
    {
        public ClassMutex(bool bCreateOrFree, string sEncoding) { }
        public void EnableMutex(bool b) { }
        public bool CreateMutex(string sExePath, string sAppDir) { return true; }
        public void SetWindowMustBeShown(bool a, bool b) { }
        public void SetFilesToLoad(List<string> l, bool b) { }
        public bool WaitForResponse() { return false; }
        public void FreeMutex() { }
    }
}
