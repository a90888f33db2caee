/*
 * Builds a custom message box whose constructor turns a standard button set and icon into visible
 * buttons, captions, results and positions on the bottom panel. The constructor does all setup in
 * one pass. It runs designer initialisation first, then the zoom animation, labels, button layout,
 * picture and sound, so every later step can rely on the controls already existing. Layout reads
 * the panel and button sizes as they stand at construction time. The designer partial wires the
 * bottom panel's mouse-down to MoveForm, the only event handler here.
 */
using System;
using System.ComponentModel;
using System.Media;
using System.Windows.Forms;

namespace HandyProcess
{
    public partial class MessageBoxEffect : BaseForm
    {
        [Description("是否是Dialog对话框窗体")]
        public bool IsShowDialog { get; set; } = true;

        /// <summary>
        /// Holds the button set given to the full constructor. The parameterless constructor leaves
        /// it at the enum default, OK.
        /// </summary>
        public MessageBoxButtons Buttons;

        /// <summary>
        /// Runs only the designer setup, so no animation, sound, layout or picture is applied. The
        /// labels and buttons keep their designer text and results.
        /// </summary>
        public MessageBoxEffect()
        {
            InitializeComponent();
        }

        public MessageBoxEffect(string content, string title, MessageBoxButtons buttons, MessageBoxIcon icon, double coefficient = 1.1)
        {
            InitializeComponent();
            // The coefficient goes straight to the zoom effect, and callers who omit it get 1.1.
            Animation.Effect = new EmphasisOnZoomEffect(coefficient);

            Buttons = buttons;
            dLabelTitle.Text = title;
            dLabelContent.Text = content;

            // A button set not listed below matches no case, so all three buttons keep their
            // designer visibility, captions, results and positions.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    dButton1.Visible = true;
                    dButton2.Visible = false;
                    dButton3.Visible = false;

                    dButton1.DialogResult = DialogResult.OK;
                    dButton1.Text = Properties.Resources.MessageBoxButtons_OK;

                    // Centres one button on the panel. Taking the panel at its designer size of
                    // 526 by 72 and a 105 by 37 button gives x = 263 - 52 = 211 and y = 36 - 18 =
                    // 18.
                    this.dButton1.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton1.Width / 2, this.dPanelBottom.Height / 2 - this.dButton1.Height / 2);
                    break;
                case MessageBoxButtons.OKCancel:
                    dButton1.Visible = true;
                    dButton2.Visible = false;
                    dButton3.Visible = true;

                    dButton1.DialogResult = DialogResult.OK;
                    dButton1.Text = Properties.Resources.MessageBoxButtons_OK;
                    dButton3.DialogResult = DialogResult.Cancel;
                    dButton3.Text = Properties.Resources.MessageBoxButtons_Cancel;

                    // Two buttons sit either side of the panel's centre with a 20-pixel gap. With
                    // width 526 and 105-wide buttons, the left one starts at 263 - 105 - 10 = 148
                    // and the right one at 263 + 10 = 273. dButton2 stays hidden, so dButton3
                    // takes the second slot.
                    this.dButton1.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton1.Width - 10, this.dPanelBottom.Height / 2 - this.dButton1.Height / 2);
                    this.dButton3.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 + 10, this.dPanelBottom.Height / 2 - this.dButton3.Height / 2);

                    break;
                case MessageBoxButtons.RetryCancel:
                    dButton1.Visible = true;
                    dButton2.Visible = false;
                    dButton3.Visible = true;

                    dButton1.DialogResult = DialogResult.Retry;
                    dButton1.Text = Properties.Resources.MessageBoxButtons_Retry;
                    dButton3.DialogResult = DialogResult.Cancel;
                    dButton3.Text = Properties.Resources.MessageBoxButtons_Cancel;

                    this.dButton1.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton1.Width - 10, this.dPanelBottom.Height / 2 - this.dButton1.Height / 2);
                    this.dButton3.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 + 10, this.dPanelBottom.Height / 2 - this.dButton3.Height / 2);
                    break;
                case MessageBoxButtons.YesNo:
                    dButton1.Visible = true;
                    dButton2.Visible = false;
                    dButton3.Visible = true;

                    dButton1.DialogResult = DialogResult.Yes;
                    dButton1.Text = Properties.Resources.MessageBoxButtons_Yes;
                    dButton3.DialogResult = DialogResult.No;
                    dButton3.Text = Properties.Resources.MessageBoxButtons_No;

                    this.dButton1.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton1.Width - 10, this.dPanelBottom.Height / 2 - this.dButton1.Height / 2);
                    this.dButton3.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 + 10, this.dPanelBottom.Height / 2 - this.dButton3.Height / 2);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    dButton1.Visible = true;
                    dButton2.Visible = true;
                    dButton3.Visible = true;

                    dButton1.DialogResult = DialogResult.Abort;
                    dButton1.Text = Properties.Resources.MessageBoxButtons_Abort;
                    dButton2.DialogResult = DialogResult.Retry;
                    dButton2.Text = Properties.Resources.MessageBoxButtons_Retry;
                    dButton3.DialogResult = DialogResult.Ignore;
                    dButton3.Text = Properties.Resources.MessageBoxButtons_Ignore;

                    // Three buttons are placed with dButton2 centred and the other two 10 pixels
                    // beyond its edges. With width 526 and 105-wide buttons, dButton2 x = 211,
                    // dButton1 x = 263 - 52 - 10 - 105 = 96, and dButton3 x = 263 + 52 + 10 = 325.
                    this.dButton1.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton2.Width / 2 - 10 - this.dButton1.Width, this.dPanelBottom.Height / 2 - this.dButton1.Height / 2);
                    this.dButton2.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton2.Width / 2, this.dPanelBottom.Height / 2 - this.dButton2.Height / 2);
                    this.dButton3.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 + this.dButton2.Width / 2 + 10, this.dPanelBottom.Height / 2 - this.dButton3.Height / 2);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    dButton1.Visible = true;
                    dButton2.Visible = true;
                    dButton3.Visible = true;

                    dButton1.DialogResult = DialogResult.Yes;
                    dButton1.Text = Properties.Resources.MessageBoxButtons_Yes;
                    dButton2.DialogResult = DialogResult.No;
                    dButton2.Text = Properties.Resources.MessageBoxButtons_No;
                    dButton3.DialogResult = DialogResult.Cancel;
                    dButton3.Text = Properties.Resources.MessageBoxButtons_Cancel;

                    this.dButton1.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton2.Width / 2 - 10 - this.dButton1.Width, this.dPanelBottom.Height / 2 - this.dButton1.Height / 2);
                    this.dButton2.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 - this.dButton2.Width / 2, this.dPanelBottom.Height / 2 - this.dButton2.Height / 2);
                    this.dButton3.Location = new System.Drawing.Point(this.dPanelBottom.Width / 2 + this.dButton2.Width / 2 + 10, this.dPanelBottom.Height / 2 - this.dButton3.Height / 2);
                    break;
            }


            // The picture box is shown even when no image is chosen, so its top-docked strip
            // always takes space above the title.
            this.dPictureBox.Visible = true;
            // Names that share a value, such as Error, Hand and Stop at 16, all pick the same
            // picture.
            switch (icon)
            {
                case MessageBoxIcon.None:
                    dPictureBox.BackgroundImage = null;
                    break;
                //16:错误
                case MessageBoxIcon.Error:
                    dPictureBox.BackgroundImage = Properties.Resources.Tips_ErrorZoom;
                    break;
                //32:疑问
                case MessageBoxIcon.Question:
                    dPictureBox.BackgroundImage = Properties.Resources.Tips_QuestionZoom;
                    break;
                //48:警告
                case MessageBoxIcon.Warning:
                    dPictureBox.BackgroundImage = Properties.Resources.Tips_WarningZoom;
                    break;
                //64:提示
                case MessageBoxIcon.Information:
                    dPictureBox.BackgroundImage = Properties.Resources.Tips_InformationZoom;
                    break;
                // Any value other than the four listed leaves the picture empty.
                default:
                    dPictureBox.BackgroundImage = null;
                    break;
            }

            // The same exclamation sound plays for every icon, including none.
            SystemSounds.Exclamation.Play();
        }

        /// <summary>
        /// The call is given the form's Handle rather than the panel's, so a mouse-down on the
        /// bottom panel drags the whole window. The designer wires this handler to
        /// dPanelBottom.MouseDown.
        /// </summary>
        private void MoveForm(object sender, MouseEventArgs e)
        {
            DSkin.NativeMethods.MouseToMoveControl(Handle);
        }
    }
}
