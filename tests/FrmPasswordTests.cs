using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Timer.Tests
{
    public class FrmPasswordTests
    {
        // The file dialog is modal: from Application.Idle, its file name box gets the file and its Open button a click.
        private static void OpenFile(FrmPassword tPassword, string sFile)
        {
            EventHandler tAnswer = null;
            tAnswer = (s, e) => {
                Form tDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != tPassword && f.Visible && f.Modal);
                if (tDialog == null)
                    return;
                Application.Idle -= tAnswer;
                Control[] taControls = tDialog.Controls.Cast<Control>().ToArray();
                taControls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = sFile;
                taControls.OfType<Button>().First(b => b.DialogResult != DialogResult.Cancel && b.Text.Contains("Open")).PerformClick();
            };
            Application.Idle += tAnswer;
            FrmChildTests.Call(tPassword, "MenOpen_Click", tPassword, EventArgs.Empty);
            Application.Idle -= tAnswer;
        }

        [Fact]
        public void TextFileOpensInTheCharsetItIsSavedWith()
        {
            string sFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            File.WriteAllText(sFile, "Pässwort", Encoding.GetEncoding("iso-8859-1"));
            ClassOptions tOptions = new ClassOptions();
            tOptions.m_sCharset = "iso-8859-1";
            using (FrmPassword tPassword = new FrmPassword(SystemFonts.DefaultFont, new ClassInit(false, "utf-8"), tOptions))
            {
                tPassword.SetAsChangeDialog(true);
                tPassword.Show();
                OpenFile(tPassword, sFile);
                Assert.Equal("Pässwort", tPassword.GetPassword());
                Assert.True(tPassword.CheckPassword());
            }
            File.Delete(sFile);
        }
    }
}
