/*
 * Implements a reusable modal message dialog: the caller picks an icon type and a button set,
 * shows it over an owner form and reads back which button was pressed. The constructor applies
 * colors, measures the screen DPI and loads localized captions and button texts. Each DoMessageBox
 * overload stores the type and buttons in fields and then calls ProcessMessageBox, which sizes the
 * label, lays out the buttons, sets the caption and icon, and blocks in ShowDialog. Button
 * handlers store the choice in m_tResult and close with DialogResult.OK. Any other way of closing,
 * such as the title bar close box, is reported as MBR_CANCEL.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Timer.Properties;

namespace Timer
{
    public partial class FrmMessageBox: Form
    {
        private ClassInit m_tLanguage;
        private ClassOptions m_tOptions;
        /// <summary>
        /// Passed to ShowDialog as the owner, so the dialog stays above that form and CenterParent
        /// centers on it.
        /// </summary>
        private Form m_tOwner;
        /// <summary>
        /// These four type captions are filled by SetLanguage and read by SetDialogCaption when no
        /// explicit caption is given.
        /// </summary>
        private String m_sMError;
        private String m_sMWarning;
        private String m_sMInformation;
        private String m_sMConfirmation;
        /// <summary>
        /// Prefix for every caption; the empty string set in the constructor means no prefix is
        /// added.
        /// </summary>
        private String m_sApplicationName;
        private MessageBoxType m_tType;
        /// <summary>
        /// Reset to MBR_NONE at the start of each ProcessMessageBox run and only overwritten by
        /// FinishMessageBox.
        /// </summary>
        private MessageBoxResult m_tResult;
        private MessageBoxButtons m_tButtons;
        /// <summary>
        /// Read once in the constructor; every later layout offset is scaled through CalcDPIValue
        /// using this value.
        /// </summary>
        private Int32 m_iDPIValue;
        /// <summary>
        /// Baseline DPI, the same as the designer's AutoScaleDimensions; it is also the fallback
        /// when the DPI cannot be read.
        /// </summary>
        private static Int32 MSGBOX_DPI_DEF = 96;

        /// <summary>
        /// Selects both the icon and the default caption; SetDialogCaption treats any value it does
        /// not match as information.
        /// </summary>
        public enum MessageBoxType
        {
            MBT_ERROR = 0,
            MBT_CONFIRMATION = 1,
            MBT_WARNING = 2,
            MBT_INFORMATION = 3
        }

        /// <summary>
        /// Buttons show left to right in the order of each name; the last one named takes the
        /// rightmost slot 0.
        /// </summary>
        public enum MessageBoxButtons
        {
            MBB_OK = 0,
            MBB_OK_CANCEL = 1,
            MBB_YES_NO = 2,
            MBB_YES_NO_CANCEL = 3,
            MBB_YES_YESTOALL_NO = 4,
            MBB_YES_YESTOALL_NO_CANCEL = 5,
            MBB_YES_NO_NOTOALL = 6,
            MBB_YES_YESTOALL_NO_NOTOALL = 7,
            MBB_YES_YESTOALL_NO_NOTOALL_CANCEL = 8
        }

        public enum MessageBoxResult
        {
            MBR_NONE = 0,
            MBR_OK = 1,
            MBR_YES = 2,
            MBR_YESTOALL = 3,
            MBR_NO = 4,
            MBR_NOTOALL = 5,
            MBR_CANCEL = 6
        }

        /// <summary>
        /// InitializeComponent must run first so the controls exist, and m_iDPIValue must be set
        /// before CalculateDialogButtons because CalcDPIValue reads it. The fields are then given
        /// an information/OK default state with a placeholder text.
        /// </summary>
        public FrmMessageBox(Font tFont, ClassInit tLanguage, ClassOptions tOptions, Form tOwner, Boolean bCenterOnScreen)
        {
            InitializeComponent();
            this.m_tLanguage = tLanguage;
            this.m_tOptions = tOptions;
            this.m_tOptions.m_tFormColors.AssignColorsToForm(this);
            this.m_tOwner = tOwner;

            // Replaces the designer's CenterParent, for callers whose owner is absent or off
            // screen.
            if (bCenterOnScreen)
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }

            this.Font = tFont;
            this.m_sApplicationName = "";
            this.m_iDPIValue = GetDPIValue();
            CalculateDialogButtons();
            SetLanguage();
            this.m_tType = MessageBoxType.MBT_INFORMATION;
            this.m_tResult = MessageBoxResult.MBR_OK;
            this.m_tButtons = MessageBoxButtons.MBB_OK;
            this.LblMessage.Text = "Warning: Message not set!!";
            this.ImgInformation.Visible = true;
        }

        /// <summary>
        /// Only affects captions built by later DoMessageBox calls, because SetDialogCaption reads
        /// it each time.
        /// </summary>
        public void SetApplicationName(String sApplicationName)
        {
            this.m_sApplicationName = sApplicationName;
        }

        /// <summary>
        /// Each overload sets both the type and the button set, so settings from an earlier call on
        /// the same instance never carry over.
        /// </summary>
        public MessageBoxResult DoMessageBox(String sMessage)
        {
            this.m_tType = MessageBoxType.MBT_INFORMATION;
            this.m_tButtons = MessageBoxButtons.MBB_OK;

            return ProcessMessageBox(sMessage,
                                     "");
        }

        public MessageBoxResult DoMessageBox(String sMessage, String sCaption)
        {
            this.m_tType = MessageBoxType.MBT_INFORMATION;
            this.m_tButtons = MessageBoxButtons.MBB_OK;

            return ProcessMessageBox(sMessage,
                                     sCaption);
        }

        public MessageBoxResult DoMessageBox(String sMessage, MessageBoxType tType)
        {
            this.m_tType = tType;
            this.m_tButtons = MessageBoxButtons.MBB_OK;

            return ProcessMessageBox(sMessage,
                                     "");
        }

        public MessageBoxResult DoMessageBox(String sMessage, MessageBoxType tType, MessageBoxButtons tButtons)
        {
            this.m_tType = tType;
            this.m_tButtons = tButtons;

            return ProcessMessageBox(sMessage,
                                     "");
        }

        public MessageBoxResult DoMessageBox(String sMessage, String sCaption, MessageBoxType tType, MessageBoxButtons tButtons)
        {
            this.m_tType = tType;
            this.m_tButtons = tButtons;

            return ProcessMessageBox(sMessage,
                                     sCaption);
        }

        /// <summary>
        /// The layout is recalculated on every call because the form is resizable, and this.Width
        /// may differ from the previous showing. CalculateDialogButtons must run before
        /// SetDialogButtons, which builds on slot 0.
        /// </summary>
        private MessageBoxResult ProcessMessageBox(String sMessage, String sCaption)
        {
            this.m_tResult = MessageBoxResult.MBR_NONE;
            this.LblMessage.Text = sMessage;

            CalculateDialogButtons();
            SetDialogCaption(sCaption);
            SetDialogButtons();

            // Closing from the title bar leaves DialogResult as Cancel, so it is reported the same
            // way as the Cancel button.
            if (ShowDialog(this.m_tOwner) != DialogResult.OK)
            {
                return MessageBoxResult.MBR_CANCEL;
            }
            else
            {
                return this.m_tResult;
            }
        }

        /// <summary>
        /// Only the single-button case gets explicit focus; with other sets the focus follows the
        /// form's default tab order.
        /// </summary>
        private void FrmMessageBox_Shown(Object sender,
                                         EventArgs e)
        {
            if (this.m_tButtons == MessageBoxButtons.MBB_OK)
            {
                this.BtnOK.Focus();
            }
        }

        private void BtnOK_Click(Object sender, EventArgs e)
        {
            FinishMessageBox(MessageBoxResult.MBR_OK);
        }

        private void BtnYes_Click(Object sender, EventArgs e)
        {
             FinishMessageBox(MessageBoxResult.MBR_YES);
        }

        private void BtnYesToAll_Click(Object sender, EventArgs e)
        {
            FinishMessageBox(MessageBoxResult.MBR_YESTOALL);
        }

        private void BtnNo_Click(Object sender, EventArgs e)
        {
            FinishMessageBox(MessageBoxResult.MBR_NO);
        }

        private void BtnNoToAll_Click(Object sender, EventArgs e)
        {
            FinishMessageBox(MessageBoxResult.MBR_NOTOALL);
        }

        private void BtnCancel_Click(Object sender, EventArgs e)
        {
            FinishMessageBox(MessageBoxResult.MBR_CANCEL);
        }

        private void MenCopy_Click(Object sender, EventArgs e)
        {
            Clipboard.SetText(this.LblMessage.Text);
        }

        /// <summary>
        /// DialogResult.OK is the only signal ProcessMessageBox uses to trust m_tResult, so the
        /// result must be stored before the dialog closes.
        /// </summary>
        private void FinishMessageBox(MessageBoxResult tResult)
        {
            this.m_tResult = tResult;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// All four icons sit at the same position, so every icon is hidden first and then exactly
        /// one is shown. For a warning with an empty sCaption and an application name "App", the
        /// caption becomes "App - Warning" when the default text is used.
        /// </summary>
        private void SetDialogCaption(String sCaption)
        {
            this.ImgError.Visible = false;
            this.ImgInformation.Visible = false;
            this.ImgConfirmation.Visible = false;
            this.ImgWarning.Visible = false;

            if (this.m_tType == MessageBoxType.MBT_ERROR)
            {
                this.Text = this.m_sMError;
                this.ImgError.Visible = true;
            }
            else if (this.m_tType == MessageBoxType.MBT_CONFIRMATION)
            {
                this.Text = this.m_sMConfirmation;
                this.ImgConfirmation.Visible = true;
            }
            else if (this.m_tType == MessageBoxType.MBT_WARNING)
            {
                this.Text = this.m_sMWarning;
                this.ImgWarning.Visible = true;
            }
            else
            {
                this.Text = this.m_sMInformation;
                this.ImgInformation.Visible = true;
            }

            if (sCaption != "")
            {
                this.Text = sCaption;
            }

            if (this.m_sApplicationName != "")
            {
                this.Text = this.m_sApplicationName + " - " + this.Text;
            }
        }

        /// <summary>
        /// Slot 0 is the rightmost button, at Width minus 123 scaled pixels, and each further slot
        /// sits 100 scaled pixels to its left. For a form 590 pixels wide at 96 DPI the slots are
        /// 467, 367, 267, 167 and 67. The label is stretched to fill the panel, leaving a 10-pixel
        /// margin on the right and at the bottom.
        /// </summary>
        private void CalculateDialogButtons()
        {
            this.m_iaButtonLeftPos[0] = this.Width - CalcDPIValue(123);

            for (Int32 a = 1; a < this.m_iaButtonLeftPos.Length; a++)
            {
                this.m_iaButtonLeftPos[a] = this.m_iaButtonLeftPos[a - 1] - CalcDPIValue(100);
            }

            this.LblMessage.Width = this.PnlBackground.Width - (this.LblMessage.Left + CalcDPIValue(10));
            this.LblMessage.Height = this.PnlBackground.Height - (this.LblMessage.Top + CalcDPIValue(10));
        }

        /// <summary>
        /// Slots 1 to 4 are derived again from slot 0, so CalculateDialogButtons must already have
        /// set slot 0 for the current width.
        /// </summary>
        private void SetDialogButtons()
        {
            for (Int32 a = 1; a < this.m_iaButtonLeftPos.Length; a++)
            {
                this.m_iaButtonLeftPos[a] = this.m_iaButtonLeftPos[a - 1] - CalcDPIValue(100);
            }

            // Hiding every button first keeps buttons from the previous button set off the screen
            // when the instance is reused.
            this.BtnOK.Visible = false;
            this.BtnCancel.Visible = false;
            this.BtnYes.Visible = false;
            this.BtnYesToAll.Visible = false;
            this.BtnNo.Visible = false;
            this.BtnNoToAll.Visible = false;

            // The nine branches cover every named value; an integer cast outside this range leaves
            // every button hidden.
            if (this.m_tButtons == MessageBoxButtons.MBB_OK)
            {
                SetVisibleButtonPos(this.BtnOK, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_OK_CANCEL)
            {
                SetVisibleButtonPos(this.BtnOK, 1);
                SetVisibleButtonPos(this.BtnCancel, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_YES_NO)
            {
                SetVisibleButtonPos(this.BtnYes, 1);
                SetVisibleButtonPos(this.BtnNo, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_YES_NO_CANCEL)
            {
                SetVisibleButtonPos(this.BtnYes, 2);
                SetVisibleButtonPos(this.BtnNo, 1);
                SetVisibleButtonPos(this.BtnCancel, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_YES_NO_NOTOALL)
            {
                SetVisibleButtonPos(this.BtnYes, 2);
                SetVisibleButtonPos(this.BtnNo, 1);
                SetVisibleButtonPos(this.BtnNoToAll, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_YES_YESTOALL_NO)
            {
                SetVisibleButtonPos(this.BtnYes, 2);
                SetVisibleButtonPos(this.BtnYesToAll, 1);
                SetVisibleButtonPos(this.BtnNo, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_YES_YESTOALL_NO_CANCEL)
            {
                SetVisibleButtonPos(this.BtnYes, 3);
                SetVisibleButtonPos(this.BtnYesToAll, 2);
                SetVisibleButtonPos(this.BtnNo, 1);
                SetVisibleButtonPos(this.BtnCancel, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_YES_YESTOALL_NO_NOTOALL)
            {
                SetVisibleButtonPos(this.BtnYes, 3);
                SetVisibleButtonPos(this.BtnYesToAll, 2);
                SetVisibleButtonPos(this.BtnNo, 1);
                SetVisibleButtonPos(this.BtnNoToAll, 0);
            }
            else if (this.m_tButtons == MessageBoxButtons.MBB_YES_YESTOALL_NO_NOTOALL_CANCEL)
            {
                SetVisibleButtonPos(this.BtnYes, 4);
                SetVisibleButtonPos(this.BtnYesToAll, 3);
                SetVisibleButtonPos(this.BtnNo, 2);
                SetVisibleButtonPos(this.BtnNoToAll, 1);
                SetVisibleButtonPos(this.BtnCancel, 0);
            }
        }

        /// <summary>
        /// The index must be between 0 and 4, because m_iaButtonLeftPos holds five slots.
        /// </summary>
        private void SetVisibleButtonPos(Button tButton, Int32 iButtonIndex)
        {
            tButton.Visible = true;
            tButton.Left = this.m_iaButtonLeftPos[iButtonIndex];
        }

        /// <summary>
        /// A Graphics object for the null window handle gives the screen's horizontal DPI,
        /// truncated to an integer. If the call throws, the value falls back to 96.
        /// </summary>
        public Int32 GetDPIValue()
        {
            Int32 iDPIValue = MSGBOX_DPI_DEF;

            try
            {
                using (Graphics tGraphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    iDPIValue = (Int32)tGraphics.DpiX;
                }
            }
            catch (Exception)
            {
                iDPIValue = MSGBOX_DPI_DEF;
            }

            return iDPIValue;
        }

        /// <summary>
        /// Values are only scaled up, never down: at or below 96 DPI the input is returned
        /// unchanged. At 144 DPI, 123 becomes 17712 / 96 = 184 after integer division, and 100
        /// becomes 150.
        /// </summary>
        public Int32 CalcDPIValue(Int32 iOriginValue)
        {
            Int32 iReturnValue;
            
            if (this.m_iDPIValue > MSGBOX_DPI_DEF)
            {
                iReturnValue = (iOriginValue * this.m_iDPIValue) / MSGBOX_DPI_DEF;
            }
            else
            {
                iReturnValue = iOriginValue;
            }

            return iReturnValue;
        }
        
        /// <summary>
        /// Each caption, button label and the Copy menu text is looked up by a key made of the form
        /// name and member name, with the English text passed as the second argument.
        /// </summary>
        private void SetLanguage()
        {
            this.m_sMError = this.m_tLanguage.EntryGetString("FrmMessageBox.m_sMError", "Error");
            this.m_sMWarning = this.m_tLanguage.EntryGetString("FrmMessageBox.m_sMWarning", "Warning");
            this.m_sMInformation = this.m_tLanguage.EntryGetString("FrmMessageBox.m_sMInformation", "Information");
            this.m_sMConfirmation = this.m_tLanguage.EntryGetString("FrmMessageBox.m_sMConfirmation", "Confirmation");

            this.BtnOK.Text = this.m_tLanguage.EntryGetString("FrmMessageBox.BtnOK", "OK");
            this.BtnCancel.Text = this.m_tLanguage.EntryGetString("FrmMessageBox.BtnCancel", "Cancel");
            this.BtnYes.Text = this.m_tLanguage.EntryGetString("FrmMessageBox.BtnYes", "Yes");
            this.BtnNo.Text = this.m_tLanguage.EntryGetString("FrmMessageBox.BtnNo", "No");
            this.BtnYesToAll.Text = this.m_tLanguage.EntryGetString("FrmMessageBox.BtnYesToAll", "Yes to all");
            this.BtnNoToAll.Text = this.m_tLanguage.EntryGetString("FrmMessageBox.BtnNoToAll", "No to all");

            this.MenCopy.Text = this.m_tLanguage.EntryGetString("FrmMessageBox.MenCopy", "Copy");
        }
    }
}
