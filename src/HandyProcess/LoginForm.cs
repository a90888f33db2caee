/*
 * Shows a modal login dialog whose controls and handlers are set up in InitializeComponent. The
 * constructor with arguments sets the title and the remember flag, and fills in the user name when
 * remembering. Load colours the header band, and Activated chooses which box gets focus. The login
 * click copies the checkbox into Storage and returns OK only when DataManager accepts the
 * credentials.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DSkin.Controls;
using DSkin.DirectUI;

namespace HandyProcess
{
    /// <summary>
    /// 用户登录窗体
    /// </summary>
    public class LoginForm : BaseForm
    {
        private IContainer components;
        private DuiBaseControl dBaseControlTop1;
        private DuiBaseControl dBaseControlTop2;
        private DSkinLabel dSkLabelTitle;
        private DSkinLabel dSkLabelUserName;
        private DSkinLabel dSkLabelPassword;
        private DSkinBaseControl dSkBaseControlUserName;
        private DSkinBaseControl dSkBaseControlPassword;
        private DSkinCheckBox dSkCheckBoxRemember;
        private DSkinPictureBox dSkPictureBoxUserName;
        private DSkinPictureBox dSkPictureBoxPassword;
        private DSkinTextBox dSkTextBoxUserName;
        private DSkinTextBox dSkTextBoxPassword;
        private DSkinButton dButtonLogin;

        /// <summary>
        /// 保持密码
        /// </summary>
        public bool Storage { get; set; }

        public LoginForm()
        {
            InitializeComponent();

            // Starting as Cancel means any close other than a successful login reports Cancel to
            // the caller.
            DialogResult = DialogResult.Cancel;
        }

        public LoginForm(string title, bool storage, string user) : this()
        {
            Storage = storage;
            dSkLabelTitle.Text = title;
            // The user name is filled in only when remembering; otherwise the box stays empty.
            if (Storage)
            {
                dSkTextBoxUserName.Text = user;
            }
            dSkCheckBoxRemember.Checked = Storage;
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // With no owner, or with an owner that shows a background image, the band uses the
            // default green; otherwise it takes the owner's back colour.
            if (Owner != null)
            {
                if (Owner.BackgroundImage != null)
                {
                    dBaseControlTop2.BackColor = Color.FromArgb(48, 166, 106);
                }
                else
                {
                    dBaseControlTop2.BackColor = Owner.BackColor;
                }
            }
            else
            {
                dBaseControlTop2.BackColor = Color.FromArgb(48, 166, 106);
            }
        }

        private void LoginForm_Activated(object sender, EventArgs e)
        {
            // When the checkbox is ticked the user name is usually already filled in, so focus
            // goes straight to the password.
            if (dSkCheckBoxRemember.Checked)
            {
                dSkTextBoxPassword.Focus();
            }
            else
            {
                dSkTextBoxUserName.Focus();
            }
        }

        private void DButtonLogin_Click(object sender, EventArgs e)
        {
            // Storage is read from the checkbox before the check, so it follows the checkbox even
            // when login fails.
            Storage = dSkCheckBoxRemember.Checked;
            if (!DataManager.Instance.LoginCheck(dSkTextBoxUserName.Text, dSkTextBoxPassword.Text, out string msg))
            {
                MessageBoxTips.Show(msg, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                dSkTextBoxUserName.Focus();
            }
            else
            {
                // Closes the modal dialog with OK; the button's own DialogResult is None, so a
                // failed check leaves the dialog open.
                DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            dBaseControlTop1 = new DuiBaseControl();
            dBaseControlTop2 = new DuiBaseControl();
            dSkLabelTitle = new DSkinLabel();
            dSkLabelUserName = new DSkinLabel();
            dSkLabelPassword = new DSkinLabel();
            dSkBaseControlUserName = new DSkinBaseControl();
            dSkBaseControlPassword = new DSkinBaseControl();
            dSkCheckBoxRemember = new DSkinCheckBox();
            dSkPictureBoxUserName = new DSkinPictureBox();
            dSkPictureBoxPassword = new DSkinPictureBox();
            dSkTextBoxUserName = new DSkinTextBox();
            dSkTextBoxPassword = new DSkinTextBox();
            dButtonLogin = new DSkinButton();
            SuspendLayout();
            // 
            // dBaseControlTop1
            // 
            dBaseControlTop1.AutoSize = false;
            dBaseControlTop1.BackColor = Color.LightSkyBlue;
            dBaseControlTop1.DesignModeCanMove = false;
            dBaseControlTop1.DesignModeCanResize = false;
            dBaseControlTop1.Dock = DockStyle.Top;
            dBaseControlTop1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            dBaseControlTop1.Location = new Point(0, 0);
            dBaseControlTop1.Name = "dBaseControlTop1";
            dBaseControlTop1.Size = new Size(480, 5);
            dBaseControlTop1.Virtualization = true;
            // 
            // dBaseControlTop2
            // 
            dBaseControlTop2.AutoSize = false;
            dBaseControlTop2.BackColor = Color.FromArgb(48, 166, 106);
            dBaseControlTop2.DesignModeCanMove = false;
            dBaseControlTop2.DesignModeCanResize = false;
            dBaseControlTop2.Dock = DockStyle.Top;
            dBaseControlTop2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            dBaseControlTop2.Location = new Point(0, 5);
            dBaseControlTop2.Name = "dBaseControlTop2";
            dBaseControlTop2.Size = new Size(480, 75);
            dBaseControlTop2.Virtualization = true;
            // 
            // dSkLabelTitle
            // 
            dSkLabelTitle.Font = new Font("微软雅黑", 20F);
            dSkLabelTitle.ForeColor = Color.White;
            dSkLabelTitle.Location = new Point(11, 25);
            dSkLabelTitle.Name = "dSkLabelTitle";
            dSkLabelTitle.Size = new Size(148, 39);
            dSkLabelTitle.TabIndex = 0;
            dSkLabelTitle.Text = "HandyProcess";
            // 
            // dSkLabelUserName
            // 
            dSkLabelUserName.Font = new Font("微软雅黑", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            dSkLabelUserName.ForeColor = Color.FromArgb(64, 64, 64);
            dSkLabelUserName.Location = new Point(22, 97);
            dSkLabelUserName.Name = "dSkLabelUserName";
            dSkLabelUserName.Size = new Size(77, 19);
            dSkLabelUserName.TabIndex = 1;
            dSkLabelUserName.Text = "User name";
            // 
            // dSkLabelPassword
            // 
            dSkLabelPassword.Font = new Font("微软雅黑", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            dSkLabelPassword.ForeColor = Color.FromArgb(64, 64, 64);
            dSkLabelPassword.Location = new Point(23, 170);
            dSkLabelPassword.Name = "dSkLabelPassword";
            dSkLabelPassword.Size = new Size(69, 19);
            dSkLabelPassword.TabIndex = 2;
            dSkLabelPassword.Text = "Password";
            // 
            // dSkBaseControlUserName
            // 
            dSkBaseControlUserName.Borders.AllColor = Color.Silver;
            dSkBaseControlUserName.Borders.BottomColor = Color.Silver;
            dSkBaseControlUserName.Borders.LeftColor = Color.Silver;
            dSkBaseControlUserName.Borders.RightColor = Color.Silver;
            dSkBaseControlUserName.Borders.TopColor = Color.Silver;
            dSkBaseControlUserName.Location = new Point(24, 120);
            dSkBaseControlUserName.Name = "dSkBaseControlUserName";
            dSkBaseControlUserName.Size = new Size(435, 40);
            dSkBaseControlUserName.TabIndex = 3;
            dSkBaseControlUserName.Text = "dSkinBaseControl1";
            // 
            // dSkBaseControlPassword
            // 
            dSkBaseControlPassword.Borders.AllColor = Color.Silver;
            dSkBaseControlPassword.Borders.BottomColor = Color.Silver;
            dSkBaseControlPassword.Borders.LeftColor = Color.Silver;
            dSkBaseControlPassword.Borders.RightColor = Color.Silver;
            dSkBaseControlPassword.Borders.TopColor = Color.Silver;
            dSkBaseControlPassword.Location = new Point(24, 193);
            dSkBaseControlPassword.Name = "dSkBaseControlPassword";
            dSkBaseControlPassword.Size = new Size(435, 40);
            dSkBaseControlPassword.TabIndex = 4;
            dSkBaseControlPassword.Text = "dSkinBaseControl2";
            // 
            // dSkCheckBoxRemember
            // 
            dSkCheckBoxRemember.CheckAlign = ContentAlignment.MiddleLeft;
            dSkCheckBoxRemember.Checked = false;
            dSkCheckBoxRemember.CheckFlagColor = Color.FromArgb(93, 151, 2);
            dSkCheckBoxRemember.CheckFlagColorDisabled = Color.Gray;
            dSkCheckBoxRemember.CheckRectBackColorDisabled = Color.Silver;
            dSkCheckBoxRemember.CheckRectBackColorHighLight = Color.Transparent;
            dSkCheckBoxRemember.CheckRectBackColorNormal = Color.Transparent;
            dSkCheckBoxRemember.CheckRectBackColorPressed = Color.Transparent;
            dSkCheckBoxRemember.CheckRectColor = Color.Silver;
            dSkCheckBoxRemember.CheckRectColorDisabled = Color.Gray;
            dSkCheckBoxRemember.CheckRectWidth = 20;
            dSkCheckBoxRemember.CheckState = CheckState.Unchecked;
            dSkCheckBoxRemember.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            dSkCheckBoxRemember.InnerPaddingWidth = 2;
            dSkCheckBoxRemember.InnerRectInflate = 3;
            dSkCheckBoxRemember.Location = new Point(24, 264);
            dSkCheckBoxRemember.Name = "dSkCheckBoxRemember";
            dSkCheckBoxRemember.Size = new Size(93, 24);
            dSkCheckBoxRemember.SpaceBetweenCheckMarkAndText = 3;
            dSkCheckBoxRemember.TabIndex = 2;
            dSkCheckBoxRemember.Text = "记住用户名";
            dSkCheckBoxRemember.TextColorDisabled = Color.Gray;
            dSkCheckBoxRemember.TextRenderingHint = TextRenderingHint.AntiAlias;
            // 
            // dSkPictureBoxUserName
            // 
            dSkPictureBoxUserName.Image = Properties.Resources.LoginForm_Username;
            dSkPictureBoxUserName.Images = new Image[] { Properties.Resources.LoginForm_Username };
            dSkPictureBoxUserName.Location = new Point(34, 128);
            dSkPictureBoxUserName.Name = "dSkPictureBoxUserName";
            dSkPictureBoxUserName.Size = new Size(24, 24);
            dSkPictureBoxUserName.SizeMode = PictureBoxSizeMode.AutoSize;
            dSkPictureBoxUserName.TabIndex = 7;
            dSkPictureBoxUserName.Text = "dSkinPictureBox1";
            // 
            // dSkPictureBoxPassword
            // 
            dSkPictureBoxPassword.Image = Properties.Resources.LoginForm_Password;
            dSkPictureBoxPassword.Images = new Image[] { Properties.Resources.LoginForm_Password };
            dSkPictureBoxPassword.Location = new Point(34, 202);
            dSkPictureBoxPassword.Name = "dSkPictureBoxPassword";
            dSkPictureBoxPassword.Size = new Size(24, 24);
            dSkPictureBoxPassword.SizeMode = PictureBoxSizeMode.AutoSize;
            dSkPictureBoxPassword.TabIndex = 8;
            dSkPictureBoxPassword.Text = "dSkinPictureBox2";
            // 
            // dSkTextBoxUserName
            // 
            dSkTextBoxUserName.BitmapCache = false;
            dSkTextBoxUserName.BorderColor = Color.Transparent;
            dSkTextBoxUserName.BorderStyle = BorderStyle.None;
            dSkTextBoxUserName.FocusedBorderColor = Color.Transparent;
            dSkTextBoxUserName.Font = new Font("微软雅黑", 15F);
            dSkTextBoxUserName.HoverBorderColor = Color.Transparent;
            dSkTextBoxUserName.Location = new Point(70, 127);
            dSkTextBoxUserName.Name = "dSkTextBoxUserName";
            dSkTextBoxUserName.Size = new Size(380, 27);
            dSkTextBoxUserName.TabIndex = 0;
            dSkTextBoxUserName.TransparencyKey = Color.Empty;
            dSkTextBoxUserName.WaterFont = new Font("微软雅黑", 12F);
            dSkTextBoxUserName.WaterText = "输入用户名";
            dSkTextBoxUserName.WaterTextOffset = new Point(0, 3);
            // 
            // dSkTextBoxPassword
            // 
            dSkTextBoxPassword.BitmapCache = false;
            dSkTextBoxPassword.BorderColor = Color.Transparent;
            dSkTextBoxPassword.BorderStyle = BorderStyle.None;
            dSkTextBoxPassword.FocusedBorderColor = Color.Transparent;
            dSkTextBoxPassword.Font = new Font("微软雅黑", 15F);
            dSkTextBoxPassword.HoverBorderColor = Color.Transparent;
            dSkTextBoxPassword.Location = new Point(70, 200);
            dSkTextBoxPassword.Name = "dSkTextBoxPassword";
            dSkTextBoxPassword.PasswordChar = '*';
            dSkTextBoxPassword.Size = new Size(380, 27);
            dSkTextBoxPassword.TabIndex = 1;
            dSkTextBoxPassword.TransparencyKey = Color.Empty;
            dSkTextBoxPassword.WaterFont = new Font("微软雅黑", 12F);
            dSkTextBoxPassword.WaterText = "输入密码";
            dSkTextBoxPassword.WaterTextOffset = new Point(0, 3);
            // 
            // dButtonLogin
            // 
            dButtonLogin.AdaptImage = true;
            dButtonLogin.BaseColor = Color.FromArgb(35, 159, 253);
            dButtonLogin.ButtonBorderColor = Color.FromArgb(35, 159, 253);
            dButtonLogin.ButtonBorderWidth = 1;
            dButtonLogin.DialogResult = DialogResult.None;
            dButtonLogin.Font = new Font("微软雅黑", 12F, FontStyle.Bold);
            dButtonLogin.ForeColor = Color.White;
            dButtonLogin.HoverColor = Color.Empty;
            dButtonLogin.HoverImage = null;
            dButtonLogin.Location = new Point(299, 255);
            dButtonLogin.Name = "dButtonLogin";
            dButtonLogin.NormalImage = null;
            dButtonLogin.PressColor = Color.Empty;
            dButtonLogin.PressedImage = null;
            dButtonLogin.Radius = 5;
            dButtonLogin.ShowButtonBorder = true;
            dButtonLogin.Size = new Size(160, 40);
            dButtonLogin.TabIndex = 21;
            dButtonLogin.Text = "登录";
            dButtonLogin.TextAlign = ContentAlignment.MiddleCenter;
            dButtonLogin.TextPadding = 0;
            dButtonLogin.Click += new EventHandler(DButtonLogin_Click);
            // 
            // LoginForm
            // 
            AcceptButton = dButtonLogin;
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            BorderColor = Color.FromArgb(224, 224, 224);
            ClientSize = new Size(480, 319);
            CloseBox.HoverBackColor = Color.FromArgb(40, 200, 200, 200);
            CloseBox.NormalColor = Color.White;
            CloseBox.PressBackColor = Color.FromArgb(0, 122, 204);
            Controls.Add(dButtonLogin);
            Controls.Add(dSkTextBoxPassword);
            Controls.Add(dSkTextBoxUserName);
            Controls.Add(dSkPictureBoxPassword);
            Controls.Add(dSkPictureBoxUserName);
            Controls.Add(dSkCheckBoxRemember);
            Controls.Add(dSkBaseControlPassword);
            Controls.Add(dSkBaseControlUserName);
            Controls.Add(dSkLabelPassword);
            Controls.Add(dSkLabelUserName);
            Controls.Add(dSkLabelTitle);
            DUIControls.Add(dBaseControlTop1);
            DUIControls.Add(dBaseControlTop2);
            IsLayeredWindowForm = false;
            MaxBox.HoverBackColor = Color.FromArgb(40, 200, 200, 200);
            MaxBox.NormalColor = Color.White;
            MaxBox.PressBackColor = Color.FromArgb(0, 122, 204);
            MinBox.HoverBackColor = Color.FromArgb(40, 200, 200, 200);
            MinBox.NormalColor = Color.White;
            MinBox.PressBackColor = Color.FromArgb(0, 122, 204);
            MinimizeBox = false;
            Name = "LoginForm";
            NormalBox.HoverBackColor = Color.FromArgb(40, 200, 200, 200);
            NormalBox.NormalColor = Color.White;
            NormalBox.PressBackColor = Color.FromArgb(0, 122, 204);
            ShadowColor = Color.FromArgb(64, 64, 64);
            SystemButtonsOffset = new Point(10, 28);
            Activated += new EventHandler(LoginForm_Activated);
            Load += new EventHandler(LoginForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
