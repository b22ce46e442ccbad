/*
 * Edits one password in a modal dialog: the user types it, loads it from a key file or a text
 * file, saves it, and in change mode can also generate it with FrmGenerator and check which
 * character classes it contains. The caller builds the form with a font, a language object and an
 * options object, and may call SetAsChangeDialog(true). It transfers the value with SetPassword
 * and GetPassword, and can add a file name to the caption with SetTitle. In change mode, closing
 * with OK runs CheckPassword, which compares the password and confirmation fields; a mismatch
 * shows an error and keeps the dialog open. Text files are read and written in the encoding named
 * by the options charset, the same name passed to every ClassPasswordGenerator created here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Timer
{
    //
    // Password
    //
    public partial class FrmPassword : Form
    {
        //
        // GLOBALE VARIABLEN
        //
        private ClassInit m_tLanguage; // Zeiger auf die Language-Klasse
        /// <summary>
        /// Supplies the form colors, the charset name used for file encoding, and the four
        /// generator character sets passed to the security check.
        /// </summary>
        private ClassOptions m_tOptions; // Zeiger auf die Options-Klasse
        /// <summary>
        /// The message texts below are all filled by SetLanguage during construction;
        /// m_sMFailedToSave is a format string whose {0} receives the file name.
        /// </summary>
        private string m_sMNoMatch;
        private string m_sMSecurityCheck;
        private string m_sMNoUppercase;
        private string m_sMNoLowercase;
        private string m_sMNoNumbers;
        private string m_sMNoSpecial;
        private string m_sMTooShort;
        private string m_sMSecure;
        private string m_sMFailedToSave;
        /// <summary>
        /// Caption saved before SetTitle changes this.Text, so each call builds on the plain
        /// caption: calling with "a.apwk" and then "b.apwk" gives "Password - b.apwk", not
        /// "Password - a.apwk - b.apwk".
        /// </summary>
        private string m_sMTitle;
        /// <summary>
        /// When true, FrmPassword_FormClosing requires the password and confirmation fields to
        /// match before an OK close; it is changed only through SetAsChangeDialog.
        /// </summary>
        private bool m_bIsChangeDialog;

        //
        // KONSTRUKTOR
        //
        public FrmPassword(Font tFont, ClassInit tLanguage, ClassOptions tOptions)
        {
            // UI vorbereiten
            InitializeComponent();

            // Schriftart
            this.Font = tFont;
            // The menu bar gets the system menu font rather than the dialog font passed in.
            MenMain.Font = SystemFonts.MenuFont;

            // Übernehmen
            m_tLanguage = tLanguage;
            // Both references are stored before the color and language steps below, because
            // AssignColorsToForm is reached through m_tOptions and SetLanguage reads m_tLanguage.
            m_tOptions = tOptions;

            // Farben zuweisen
            m_tOptions.m_tFormColors.AssignColorsToForm(this);

            // Als Änderungsdialog deaktivieren
            m_bIsChangeDialog = false;

            // Sprache setzen
            SetLanguage();
        }

        //
        // FrmPassword_FormClosing
        //
        private void FrmPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Prüfung
            if (!(m_bIsChangeDialog && DialogResult == DialogResult.OK && !CheckPassword()))
            {
                // The close goes ahead when the dialog is not in change mode, did not end with OK,
                // or the fields match. Because && short-circuits, CheckPassword and its error box
                // run only in change mode after OK. Otherwise the close is cancelled so the user
                // can correct the fields.
                return;
            }

            // Passwörter passen nicht
            e.Cancel = true;
        }

        //
        // MenOpen_Click
        //
        private void MenOpen_Click(object sender, EventArgs e)
        {
            // Password-Generator vorbereiten
            ClassPasswordGenerator tPasswordGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

            // Dialog aufrufen und auswerten
            if (OpdFile.ShowDialog() == DialogResult.OK)
            {
                // Wurde ein Passwortschlüssel gewählt?
                if (Path.GetExtension(OpdFile.FileName).ToLower() == ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY)
                {
                    // Datei auslesen
                    EdtPassword.Text = tPasswordGenerator.LoadPasswordFile(OpdFile.FileName);
                }
                else
                {
                    // Textdatei auslesen
                    try
                    {
                        // Datei auslesen, in the charset that MenSave_Click writes
                        EdtPassword.Text = File.ReadAllText(OpdFile.FileName, Encoding.GetEncoding(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset)));
                    }
                    catch (Exception)
                    {
                        // einfach ignorieren; both fields keep what they held
                        return;
                    }
                }

                // Bestätigung übernehmen
                EdtConfirmation.Text = EdtPassword.Text;
            }
        }

        //
        // MenSave_Click
        //
        private void MenSave_Click(object sender, EventArgs e)
        {
            // PasswortGenerator vorbereiten
            ClassPasswordGenerator tPasswordGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

            // MessageBox erstellen
            FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, true);

            // Dialog aufrufen und auswerten
            bool bIOError = false;
            string sMessage;
            // The save dialog opens only when the password field is not empty; with an empty field
            // nothing happens and no message appears. The extension is lower-cased before it is
            // compared with the generator's key-file extension.
            if ((EdtPassword.Text != "") && SvdFile.ShowDialog() == DialogResult.OK)
            {
                // Wurde ein Passwortschlüssel gewählt?
                if (Path.GetExtension(SvdFile.FileName).ToLower() == ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY)
                {
                    // Datei speichern
                    if (!tPasswordGenerator.SavePasswordFile(SvdFile.FileName, EdtPassword.Text))
                    {
                        // SavePasswordFile reports failure through its return value, while the
                        // text path below catches exceptions; both set the same flag, so one error
                        // message covers either case.
                        bIOError = true;
                    }
                }
                else
                {
                    // Textdatei speichern
                    try
                    {
                        // Uses the same charset encoding that MenOpen_Click reads with, so saved
                        // text loads back unchanged as long as the charset option stays the same.
                        File.WriteAllText(SvdFile.FileName, EdtPassword.Text, Encoding.GetEncoding(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset)));
                    }
                    catch (Exception)
                    {
                        // einfach ignorieren
                        bIOError = true;
                    }
                }

                // Datei speichern fehlgeschlagen
                if (bIOError)
                {
                    // Warten
                    sMessage = string.Format(m_sMFailedToSave, SvdFile.FileName);
                    // With the default text and "C:\a.txt" the message reads "Failed to save file
                    // C:\a.txt!".
                    tMessageBox.DoMessageBox(sMessage, FrmMessageBox.MessageBoxType.MBT_ERROR);
                }
            }
        }

        //
        // MenGenerate_Click
        //
        private void MenGenerate_Click(object sender, EventArgs e)
        {
            // Dialog vorbereiten
            FrmGenerator tGenerator = new FrmGenerator(this.Font, m_tLanguage, m_tOptions);

            // Dialog aufrufen
            if (tGenerator.ShowDialog() == DialogResult.OK)
            {
                // Dialog als änderungsfähig kennzeichnen
                SetAsChangeDialog(true);

                // Passwort übernehmen
                EdtPassword.Text = tGenerator.GetPassword();
                // Copying the generated password into the confirmation field lets the OK close
                // pass the match check without retyping.
                EdtConfirmation.Text = EdtPassword.Text;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // after its password has been read, whether or not OK was chosen.
            tGenerator.Dispose();
        }

        //
        // MenCheck_Click
        //
        private void MenCheck_Click(object sender, EventArgs e)
        {
            // Passwort-Generator vorbereiten
            ClassPasswordGenerator tPasswordGenerator = new ClassPasswordGenerator(m_tOptions.GetCharsetEncodingName(m_tOptions.m_sCharset));

            // MessageBox erstellen
            FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, true);

            // Liste für die Rückgabe erstellen, Nachrichtenfenster vorbereiten
            List<ClassPasswordGenerator.PasswordCheck> tPasswordCheckList;
            // The report starts with the heading and a line feed; each check result then adds its
            // text.
            string sMessage = m_sMSecurityCheck + ":" + ClassOptions.TIMER_LINEFEED;

            // Passwort prüfen
            tPasswordCheckList = tPasswordGenerator.CheckPassword(EdtPassword.Text, m_tOptions.m_sGeneratorUppercase, m_tOptions.m_sGeneratorLowercase, m_tOptions.m_sGeneratorNumbers, m_tOptions.m_sGeneratorSpecial, ClassPasswordGenerator.PASSGEN_PASSWORD_MINLENGTH);
            // Results are reported in the order the generator returns them, checked against the
            // option character sets and the generator's minimum length.
            for (int i=0; i<tPasswordCheckList.Count; i++)
            {
                // A result without a case below adds no text but still gets the separator.
                switch (tPasswordCheckList[i])
                {
                    case ClassPasswordGenerator.PasswordCheck.UppercaseMissing:
                        sMessage += m_sMNoUppercase;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.LowercaseMissing:
                        sMessage += m_sMNoLowercase;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.NumbersMissing:
                        sMessage += m_sMNoNumbers;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.SpecialMissing:
                        sMessage += m_sMNoSpecial;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.TooShort:
                        sMessage += m_sMTooShort;
                        break;
                    case ClassPasswordGenerator.PasswordCheck.Secure:
                        sMessage += m_sMSecure;
                        break;
                }

                // Abstand einfügen?
                if (i<=(tPasswordCheckList.Count-1))
                {
                    // The condition holds for every index in the loop, so a space follows each
                    // text, including the last: UppercaseMissing and TooShort give "No uppercase
                    // letters contained. Password is too short. " after the heading.
                    sMessage += " ";
                }
            }

            // MessageBox aufrufen
            tMessageBox.DoMessageBox(sMessage, FrmMessageBox.MessageBoxType.MBT_INFORMATION);
        }

        //
        // BtnPasswordView_Click
        //
        private void BtnPasswordView_Click(object sender, EventArgs e)
        {
            // Zeichen umschalten
            if (EdtPassword.PasswordChar == (char)0)
            {
                // Zeichen ausblenden
                EdtPassword.PasswordChar = '*';
                // Hiding sets both properties on both fields; only EdtPassword.PasswordChar is
                // tested to decide the direction, and the confirmation field simply follows it.
                EdtPassword.UseSystemPasswordChar = true;
                EdtConfirmation.PasswordChar = '*';
                EdtConfirmation.UseSystemPasswordChar = true;
            }
            else
            {
                // Zeichen anzeigen
                EdtPassword.UseSystemPasswordChar = false;
                // UseSystemPasswordChar takes precedence over PasswordChar, so it is cleared
                // first; (char)0 shows plain text and is the value the next click tests for.
                EdtPassword.PasswordChar = (char)0;
                EdtConfirmation.UseSystemPasswordChar = false;
                EdtConfirmation.PasswordChar = (char)0;
            }
        }

        //
        // SetAsChangeDialog
        //
        public void SetAsChangeDialog(bool bSetAsChangeDialog)
        {
            // Auf Zustand einstellen
            LblConfirmation.Visible = bSetAsChangeDialog;
            // With false, the confirmation field is hidden and the menu keeps only Open and Save;
            // with true, Generate and Check appear.
            EdtConfirmation.Visible = bSetAsChangeDialog;
            MenCheck.Visible = bSetAsChangeDialog;
            MenGenerate.Visible = bSetAsChangeDialog;
            // This flag turns on the OK-close validation in FrmPassword_FormClosing.
            m_bIsChangeDialog = bSetAsChangeDialog;
        }

        //
        // SetPassword
        //
        public void SetPassword(string sPassword)
        {
            // Passwort übernehmen
            EdtPassword.Text = sPassword;
        }

        //
        // GetPassword
        //
        public string GetPassword()
        {
            // Fertig
            return EdtPassword.Text;
        }

        //
        // CheckPassword
        //
        public bool CheckPassword()
        {
            // MessageBox erstellen
            FrmMessageBox tMessageBox = new FrmMessageBox(this.Font, m_tLanguage, m_tOptions, this, false);

            //Prüfung
            if (EdtPassword.Text != EdtConfirmation.Text)
            {
                // Warten
                tMessageBox.DoMessageBox(m_sMNoMatch, FrmMessageBox.MessageBoxType.MBT_ERROR);

                // Kein Erfolg
                return false;
            }
            else
            {
                // Erfolg
                return true;
            }
        }
       
        //
        // SetTitle
        //
        public void SetTitle(string sFileName)
        {
            // Prüfung
            if (sFileName == "")
            {
                // An empty name leaves the caption unchanged; otherwise only the file part is
                // shown, so "C:\keys\a.apwk" gives "Password - a.apwk".
                return;
            }

            // Überschrift ändern
            this.Text = m_sMTitle + " - " + Path.GetFileName(sFileName);       
        }

        //
        // SetLanguage
        //
        private void SetLanguage()
        {
            // Texte einsetzen
            this.Text = m_tLanguage.EntryGetString(this.Name + ".Caption", "Password");

            // Titel zwischenspeichern (die SetTitle-Automatik verändert ihn sonst über die Zeit)
            m_sMTitle = this.Text;

            // Keys are built from the form name plus the member name, for example
            // "FrmPassword.LblPassword"; each second argument repeats the designer's English text.
            LblPassword.Text = m_tLanguage.EntryGetString(this.Name + ".LblPassword", "Password");
            LblConfirmation.Text = m_tLanguage.EntryGetString(this.Name + ".LblConfirmation", "Confirmation");

            BtnOK.Text = m_tLanguage.EntryGetString(this.Name + ".BtnOK", "OK");
            BtnCancel.Text = m_tLanguage.EntryGetString(this.Name + ".BtnCancel", "Cancel");

            // Untermenüs
            MenOpen.Text = m_tLanguage.EntryGetString(this.Name + ".MenOpen", "Open");
            MenSave.Text = m_tLanguage.EntryGetString(this.Name + ".MenSave", "Save");
            MenGenerate.Text = m_tLanguage.EntryGetString(this.Name + ".MenGenerate", "Generate");
            MenCheck.Text = m_tLanguage.EntryGetString(this.Name + ".MenCheck", "Check");

            // Dialoge
            OpdFile.Filter = m_tLanguage.EntryGetString(this.Name + ".OpdFile", "Password key(*.apwk)|*.apwk|(*.TXT)|*.txt");
            // The filter is a list of description|pattern pairs, and both dialogs share the same
            // one.
            SvdFile.Filter = m_tLanguage.EntryGetString(this.Name + ".SvdFile", "Password key(*.apwk)|*.apwk|(*.TXT)|*.txt");

            // Meldungen
            m_sMNoMatch = m_tLanguage.EntryGetString(this.Name + ".m_sMNoMatch", "Password and confirmation do not match!");
            // Heading of the MenCheck_Click report.
            m_sMSecurityCheck = m_tLanguage.EntryGetString(this.Name + ".m_sMSecurityCheck", "Password security check");
            m_sMNoUppercase = m_tLanguage.EntryGetString(this.Name + ".m_sMNoUppercase", "No uppercase letters contained.");
            m_sMNoLowercase = m_tLanguage.EntryGetString(this.Name + ".m_sMNoLowercase", "No lowercase letters contained.");
            m_sMNoNumbers = m_tLanguage.EntryGetString(this.Name + ".m_sMNoNumbers", "No numbers contained.");
            m_sMNoSpecial = m_tLanguage.EntryGetString(this.Name + ".m_sMNoSpecial", "No special characters contained.");
            m_sMTooShort = m_tLanguage.EntryGetString(this.Name + ".m_sMTooShort", "Password is too short.");
            m_sMSecure = m_tLanguage.EntryGetString(this.Name + ".m_sMSecure", "Password seems secure.");
            // string.Format in MenSave_Click fills {0}; a translation without {0} drops the file
            // name, and one that uses {1} or higher makes string.Format throw a FormatException.
            m_sMFailedToSave = m_tLanguage.EntryGetString(this.Name + ".m_sMFailedToSave", "Failed to save file {0}!");

            //
            // MenüBoss-Workaround
            //
            MenPassword.Text = Text;
        }

        //
        // Dispose
        //
        protected override void Dispose(bool disposing)
        {
            // Objekte freigeben
            if (disposing && (components != null))
            {
                // The shown InitializeComponent never assigns components, so it stays null and
                // only the base class disposes the controls.
                components.Dispose();
            }

            // an Basisklasse übergeben
            base.Dispose(disposing);
        }
    }
}
