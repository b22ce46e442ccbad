/*
 * Drives the program's modal dialogs from xunit tests. Answer hooks Application.Idle, so a dialog
 * opened inside a blocking call can be found among the open forms and answered, for example with
 * ClickOK. Each test shows a form and starts a handler through the reflection helpers of
 * FrmChildTests. It then checks what the form holds once the dialog is gone. The cases are a
 * Latin-1 text file opened as a password, a generated password, a failed combine and the online
 * picture of the properties form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Timer.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Options shared by the forms under test. Tests change fields such as m_sCharset on it
        /// before building a form.
        /// </summary>
        private ClassOptions m_tOptions = new ClassOptions();
        /// <summary>
        /// Language object passed to every form. xunit builds a new class instance per test, so
        /// each test gets its own.
        /// </summary>
        private ClassInit m_tLanguage = new ClassInit(false, "utf-8");

        public DialogTests()
        {
            // A random name in the temp folder, so no ini of an earlier run is picked up.
            m_tOptions.LoadIniFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini"));
        }

        // A modal dialog of type T, shown while tAction runs, is answered from Application.Idle.
        internal static void Answer<T>(Action<T> tAnswer, Action tAction) where T : Form
        {
            // Declared null first so that the lambda can refer to itself and unhook itself.
            EventHandler tIdle = null;
            tIdle = (s, e) => {
                // Idle can fire before the dialog is up or while only its owner is open. The
                // Visible and Modal filter skips those, and the handler returns to try again at
                // the next idle event.
                T tDialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (tDialog == null)
                    return;
                // Unhooked before answering, so further idle events while the dialog closes cannot
                // answer it a second time.
                Application.Idle -= tIdle;
                tAnswer(tDialog);
            };
            Application.Idle += tIdle;
            // tAction blocks in the dialog's modal message loop, which raises Idle; that is how
            // the handler runs while the call waits.
            tAction();
            // Also removes the handler when no dialog ever appeared, so it stays off the
            // application-wide Idle event for later tests.
            Application.Idle -= tIdle;
        }

        /// <summary>
        /// Finds BtnOK anywhere in the dialog's control tree. Find returns an empty array when
        /// there is none, and [0] then throws IndexOutOfRangeException.
        /// </summary>
        internal static void ClickOK(Form tDialog)
        {
            ((Button)tDialog.Controls.Find("BtnOK", true)[0]).PerformClick();
        }

        [Fact]
        public void TextFileOpensInTheCharsetItIsSavedWith()
        {
            string sFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            // In ISO-8859-1 the umlaut is a single byte that is not valid UTF-8, so the text only
            // comes back intact if it is read with the charset set in the options.
            File.WriteAllText(sFile, "Pässwort", Encoding.GetEncoding("iso-8859-1"));
            m_tOptions.m_sCharset = "iso-8859-1";
            using (FrmPassword tPassword = new FrmPassword(SystemFonts.DefaultFont, m_tLanguage, m_tOptions))
            {
                tPassword.SetAsChangeDialog(true);
                tPassword.Show();
                // a folder that exists, so no message box of Mono's about a stale last folder comes first
                ((OpenFileDialog)FrmChildTests.Get(tPassword, "OpdFile")).InitialDirectory = Path.GetDirectoryName(sFile);
                // the file dialog: its file name box gets the file, its Open button a click
                Answer<Form>(tDialog => {
                    // Only the dialog's top-level controls are searched. The first DropDown combo
                    // box is taken as the file name box, and the first button whose text contains
                    // Open is taken as the Open button.
                    Control[] taControls = tDialog.Controls.Cast<Control>().ToArray();
                    taControls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = sFile;
                    taControls.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
                }, () => FrmChildTests.Call(tPassword, "MenOpen_Click", tPassword, EventArgs.Empty));
                // The password read from the file must equal the written text, umlaut included.
                Assert.Equal("Pässwort", tPassword.GetPassword());
            }
            File.Delete(sFile);
        }

        [Fact]
        public void GeneratedPasswordIsConfirmed()
        {
            using (FrmPassword tPassword = new FrmPassword(SystemFonts.DefaultFont, m_tLanguage, m_tOptions))
            {
                tPassword.SetAsChangeDialog(true);
                tPassword.Show();
                // ClickOK confirms the generator. Its password is then expected in both the
                // password box and the confirmation box.
                Answer<FrmGenerator>(ClickOK, () => FrmChildTests.Call(tPassword, "MenGenerate_Click", tPassword, EventArgs.Empty));
                // Checked for non-empty first, because two empty boxes would also compare equal.
                Assert.NotEqual("", tPassword.GetPassword());
                Assert.Equal(tPassword.GetPassword(), ((TextBox)FrmChildTests.Get(tPassword, "EdtConfirmation")).Text);
            }
        }

        [Fact]
        public void FailedCombineKeepsDialogAndList()
        {
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            using (FrmCombine tCombine = new FrmCombine(SystemFonts.DefaultFont, m_tLanguage, m_tOptions, ref tFile))
            {
                tCombine.Show();
                ListView tList = (ListView)FrmChildTests.Get(tCombine, "LisFiles");
                // The second column gets a random path that was never written, so combining meets
                // a missing file. The test expects a FrmMessageBox for it and closes it with OK.
                tList.Items.Add("missing.atf").SubItems.Add(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".atf"));
                Answer<FrmMessageBox>(ClickOK, () => ((Button)FrmChildTests.Get(tCombine, "BtnCombine")).PerformClick());
                // After the error the form keeps DialogResult None, stays visible and still lists
                // its one item.
                Assert.Equal(DialogResult.None, tCombine.DialogResult);
                Assert.True(tCombine.Visible);
                Assert.Equal(1, tList.Items.Count);
            }
        }

        [Fact]
        public void PropertiesShowTheOnlinePictureOnlyForAnOnlineFile()
        {
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            tFile.PopulateNew(2024, 3);
            // The same March 2024 file is shown twice, first not online and then online. Each
            // round builds a new FrmProperties, so the picture's visibility is read fresh.
            foreach (bool bOnline in new[] { false, true }) {
                tFile.SetIsOnlineFile(bOnline);
                using (FrmProperties tProperties = new FrmProperties(SystemFonts.DefaultFont, m_tLanguage, m_tOptions, "month.atf", tFile))
                {
                    tProperties.Show();
                    Assert.Equal(bOnline, ((PictureBox)FrmChildTests.Get(tProperties, "PctOnlineFile")).Visible);
                }
            }
        }
    }
}
