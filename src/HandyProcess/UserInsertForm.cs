/*
 * Dialog for adding a work user. The constructor fills the authority drop-down with the
 * descriptions of EMasterUserType and preselects Operator, and the load handler copies the owner's
 * look. The save handler checks the input, salts and encodes the password, refuses a username that
 * already exists, and inserts the record. Only a successful insert sets DialogResult to OK; Cancel
 * sets it to Cancel.
 */
using DSkin.Forms;
using HandyModule;
using HandyProcess.Enums;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DSkin.Controls;

namespace HandyProcess
{
    public class UserInsertForm : BaseForm
    {
        #region 设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private DSkinPanel dPanelForm;
        private DSkinLabel dLabelAuthority;
        private DSkinLabel dLabelPassword;
        private DSkinLabel dLabelUsername;
        private DSkinTextBox dTextBoxPassword;
        private DSkinTextBox dTextBoxUsername;
        private DSkinPanel dPanel;
        private DSkinButton dButtonCancel;
        private DSkinButton dButtonSave;
        private DSkinComboBox dComboBoxAuthority;
        private DSkinCheckBox dCheckBoxStatus;

        public UserInsertForm()
        {
            InitializeComponent();

            // Enum.GetValues returns the members sorted by numeric value, so each list position
            // follows that order; the descriptions are only display text.
            dComboBoxAuthority.DataSource = Enum.GetValues(typeof(EMasterUserType)).OfType<Enum>()
                .Select(x => x.GetDescription())
                .ToArray();
            // This preselects the right item only if the enum members are numbered 0, 1, 2… in
            // declaration order, because the numeric value is used as a list index.
            dComboBoxAuthority.SelectedIndex = (int)EMasterUserType.Operator;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dPanelForm = new DSkin.Controls.DSkinPanel();
            this.dCheckBoxStatus = new DSkin.Controls.DSkinCheckBox();
            this.dComboBoxAuthority = new DSkin.Controls.DSkinComboBox();
            this.dLabelAuthority = new DSkin.Controls.DSkinLabel();
            this.dLabelPassword = new DSkin.Controls.DSkinLabel();
            this.dLabelUsername = new DSkin.Controls.DSkinLabel();
            this.dTextBoxPassword = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxUsername = new DSkin.Controls.DSkinTextBox();
            this.dPanel = new DSkin.Controls.DSkinPanel();
            this.dButtonCancel = new DSkin.Controls.DSkinButton();
            this.dButtonSave = new DSkin.Controls.DSkinButton();
            this.dPanelForm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxAuthority.InnerListBox)).BeginInit();
            this.dPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dPanelForm
            // 
            this.dPanelForm.BackColor = System.Drawing.Color.Transparent;
            this.dPanelForm.Controls.Add(this.dCheckBoxStatus);
            this.dPanelForm.Controls.Add(this.dComboBoxAuthority);
            this.dPanelForm.Controls.Add(this.dLabelAuthority);
            this.dPanelForm.Controls.Add(this.dLabelPassword);
            this.dPanelForm.Controls.Add(this.dLabelUsername);
            this.dPanelForm.Controls.Add(this.dTextBoxPassword);
            this.dPanelForm.Controls.Add(this.dTextBoxUsername);
            this.dPanelForm.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelForm.Location = new System.Drawing.Point(0, 0);
            this.dPanelForm.Name = "dPanelForm";
            this.dPanelForm.RightBottom = null;
            this.dPanelForm.Size = new System.Drawing.Size(425, 204);
            this.dPanelForm.TabIndex = 0;
            this.dPanelForm.Text = "dSkinPanel1";
            // 
            // dCheckBoxStatus
            // 
            this.dCheckBoxStatus.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dCheckBoxStatus.Checked = false;
            this.dCheckBoxStatus.CheckFlagColor = System.Drawing.Color.FromArgb(93, 151, 2);
            this.dCheckBoxStatus.CheckFlagColorDisabled = System.Drawing.Color.Gray;
            this.dCheckBoxStatus.CheckRectBackColorDisabled = System.Drawing.Color.Silver;
            this.dCheckBoxStatus.CheckRectBackColorHighLight = System.Drawing.Color.FromArgb(246, 239, 219);
            this.dCheckBoxStatus.CheckRectBackColorNormal = System.Drawing.Color.FromArgb(246, 239, 219);
            this.dCheckBoxStatus.CheckRectBackColorPressed = System.Drawing.Color.FromArgb(239, 226, 188);
            this.dCheckBoxStatus.CheckRectColor = System.Drawing.Color.DodgerBlue;
            this.dCheckBoxStatus.CheckRectColorDisabled = System.Drawing.Color.Gray;
            this.dCheckBoxStatus.CheckRectWidth = 14;
            this.dCheckBoxStatus.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.dCheckBoxStatus.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dCheckBoxStatus.InnerPaddingWidth = 2;
            this.dCheckBoxStatus.InnerRectInflate = 3;
            this.dCheckBoxStatus.Location = new System.Drawing.Point(94, 163);
            this.dCheckBoxStatus.Name = "dCheckBoxStatus";
            this.dCheckBoxStatus.Size = new System.Drawing.Size(109, 27);
            this.dCheckBoxStatus.SpaceBetweenCheckMarkAndText = 3;
            this.dCheckBoxStatus.TabIndex = 32;
            this.dCheckBoxStatus.Text = "启用该用户";
            this.dCheckBoxStatus.TextColorDisabled = System.Drawing.Color.Gray;
            this.dCheckBoxStatus.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // 
            // dComboBoxAuthority
            // 
            this.dComboBoxAuthority.AutoDrawSelecedItem = true;
            this.dComboBoxAuthority.ButtonBorderWidth = 1;
            this.dComboBoxAuthority.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxAuthority.DisplayMember = null;
            this.dComboBoxAuthority.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dComboBoxAuthority.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxAuthority.HoverImage = null;
            this.dComboBoxAuthority.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxAuthority.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxAuthority.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxAuthority.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxAuthority.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxAuthority.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxAuthority.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxAuthority.InnerListBox.Name = "";
            this.dComboBoxAuthority.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxAuthority.InnerListBox.TabIndex = 0;
            this.dComboBoxAuthority.InnerListBox.Value = 0D;
            this.dComboBoxAuthority.IsDrawText = false;
            this.dComboBoxAuthority.ItemHoverBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.dComboBoxAuthority.Location = new System.Drawing.Point(94, 113);
            this.dComboBoxAuthority.Name = "dComboBoxAuthority";
            this.dComboBoxAuthority.NormalImage = null;
            this.dComboBoxAuthority.PaddingLeft = 2;
            this.dComboBoxAuthority.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxAuthority.PressedImage = null;
            this.dComboBoxAuthority.Radius = 0;
            this.dComboBoxAuthority.SelectedIndex = -1;
            this.dComboBoxAuthority.ShowArrow = true;
            this.dComboBoxAuthority.ShowButtonBorder = true;
            this.dComboBoxAuthority.Size = new System.Drawing.Size(306, 33);
            this.dComboBoxAuthority.TabIndex = 31;
            this.dComboBoxAuthority.Text = "dSkinComboBox1";
            this.dComboBoxAuthority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxAuthority.TextPadding = 3;
            this.dComboBoxAuthority.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxAuthority.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxAuthority.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxAuthority.ToolStripDropDown.Name = "";
            this.dComboBoxAuthority.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxAuthority.ToolStripDropDown.Resizable = false;
            this.dComboBoxAuthority.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(125, 125, 125);
            this.dComboBoxAuthority.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxAuthority.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxAuthority.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxAuthority.ValueMember = null;
            // 
            // dLabelAuthority
            // 
            this.dLabelAuthority.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelAuthority.Location = new System.Drawing.Point(5, 118);
            this.dLabelAuthority.Name = "dLabelAuthority";
            this.dLabelAuthority.Size = new System.Drawing.Size(88, 24);
            this.dLabelAuthority.TabIndex = 19;
            this.dLabelAuthority.Text = "用户权限：";
            // 
            // dLabelPassword
            // 
            this.dLabelPassword.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelPassword.Location = new System.Drawing.Point(5, 68);
            this.dLabelPassword.Name = "dLabelPassword";
            this.dLabelPassword.Size = new System.Drawing.Size(88, 24);
            this.dLabelPassword.TabIndex = 19;
            this.dLabelPassword.Text = "用户密码：";
            // 
            // dLabelUsername
            // 
            this.dLabelUsername.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelUsername.Location = new System.Drawing.Point(21, 18);
            this.dLabelUsername.Name = "dLabelUsername";
            this.dLabelUsername.Size = new System.Drawing.Size(72, 24);
            this.dLabelUsername.TabIndex = 19;
            this.dLabelUsername.Text = "用户名：";
            // 
            // dTextBoxPassword
            // 
            this.dTextBoxPassword.BitmapCache = false;
            this.dTextBoxPassword.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxPassword.Location = new System.Drawing.Point(94, 63);
            this.dTextBoxPassword.Name = "dTextBoxPassword";
            this.dTextBoxPassword.PasswordChar = '*';
            this.dTextBoxPassword.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxPassword.TabIndex = 1;
            this.dTextBoxPassword.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxPassword.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxPassword.WaterText = "";
            this.dTextBoxPassword.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dTextBoxUsername
            // 
            this.dTextBoxUsername.BitmapCache = false;
            this.dTextBoxUsername.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxUsername.Location = new System.Drawing.Point(94, 13);
            this.dTextBoxUsername.Name = "dTextBoxUsername";
            this.dTextBoxUsername.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxUsername.TabIndex = 0;
            this.dTextBoxUsername.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxUsername.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxUsername.WaterText = "";
            this.dTextBoxUsername.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dPanel
            // 
            this.dPanel.BackColor = System.Drawing.Color.FromArgb(180, 255, 255, 255);
            this.dPanel.Controls.Add(this.dButtonCancel);
            this.dPanel.Controls.Add(this.dButtonSave);
            this.dPanel.Controls.Add(this.dPanelForm);
            this.dPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanel.Location = new System.Drawing.Point(0, 29);
            this.dPanel.Name = "dPanel";
            this.dPanel.RightBottom = null;
            this.dPanel.Size = new System.Drawing.Size(425, 282);
            this.dPanel.TabIndex = 21;
            this.dPanel.Text = "dSkinPanel1";
            // 
            // dButtonCancel
            // 
            this.dButtonCancel.AdaptImage = true;
            this.dButtonCancel.BaseColor = System.Drawing.Color.FromArgb(254, 86, 35);
            this.dButtonCancel.ButtonBorderColor = System.Drawing.Color.FromArgb(254, 86, 35);
            this.dButtonCancel.ButtonBorderWidth = 1;
            this.dButtonCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonCancel.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dButtonCancel.ForeColor = System.Drawing.Color.White;
            this.dButtonCancel.HoverColor = System.Drawing.Color.Empty;
            this.dButtonCancel.HoverImage = null;
            this.dButtonCancel.Location = new System.Drawing.Point(300, 222);
            this.dButtonCancel.Name = "dButtonCancel";
            this.dButtonCancel.NormalImage = null;
            this.dButtonCancel.PressColor = System.Drawing.Color.Empty;
            this.dButtonCancel.PressedImage = null;
            this.dButtonCancel.Radius = 5;
            this.dButtonCancel.ShowButtonBorder = true;
            this.dButtonCancel.Size = new System.Drawing.Size(100, 40);
            this.dButtonCancel.TabIndex = 21;
            this.dButtonCancel.Text = "取消";
            this.dButtonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonCancel.TextPadding = 0;
            this.dButtonCancel.Click += new System.EventHandler(this.DButtonCancel_Click);
            // 
            // dButtonSave
            // 
            this.dButtonSave.AdaptImage = true;
            this.dButtonSave.BaseColor = System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonSave.ButtonBorderColor = System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonSave.ButtonBorderWidth = 1;
            this.dButtonSave.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonSave.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dButtonSave.ForeColor = System.Drawing.Color.White;
            this.dButtonSave.HoverColor = System.Drawing.Color.Empty;
            this.dButtonSave.HoverImage = null;
            this.dButtonSave.Location = new System.Drawing.Point(182, 222);
            this.dButtonSave.Name = "dButtonSave";
            this.dButtonSave.NormalImage = null;
            this.dButtonSave.PressColor = System.Drawing.Color.Empty;
            this.dButtonSave.PressedImage = null;
            this.dButtonSave.Radius = 5;
            this.dButtonSave.ShowButtonBorder = true;
            this.dButtonSave.Size = new System.Drawing.Size(100, 40);
            this.dButtonSave.TabIndex = 22;
            this.dButtonSave.Text = "保存";
            this.dButtonSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonSave.TextPadding = 0;
            this.dButtonSave.Click += new System.EventHandler(this.DButtonSave_Click);
            // 
            // UserInsertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionBackColors = new System.Drawing.Color[0];
            this.CaptionCenter = true;
            this.ClientSize = new System.Drawing.Size(425, 311);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = System.Drawing.Color.White;
            this.CloseBox.Radius = 3;
            this.CloseBox.ToolTip = "关闭";
            this.Controls.Add(this.dPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IsLayeredWindowForm = false;
            this.MaxBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = System.Drawing.Color.White;
            this.MaxBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.MaxBox.Radius = 3;
            this.MaxBox.ToolTip = "最大化";
            this.MinBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = System.Drawing.Color.White;
            this.MinBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.MinBox.Radius = 3;
            this.MinBox.ToolTip = "最小化";
            this.MinimizeBox = false;
            this.Name = "UserInsertForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = System.Drawing.Color.White;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.NormalBox.Radius = 3;
            this.NormalBox.ToolTip = "还原";
            this.ShowInTaskbar = false;
            this.Text = "增加用户";
            this.Load += new System.EventHandler(this.UserInsertForm_Load);
            this.dPanelForm.ResumeLayout(false);
            this.dPanelForm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxAuthority.InnerListBox)).EndInit();
            this.dPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion 窗体代码

        private void UserInsertForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // FromArgb with alpha 255 makes an opaque copy of the owner's colour, so a
                // translucent owner colour does not carry over.
                this.BackColor = Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            }
            else
            {
                this.BackColor = Color.FromArgb(48, 166, 106);
            }
        }

        private void DButtonSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dTextBoxUsername.Text) ||
                string.IsNullOrEmpty(dTextBoxPassword.Text) ||
                string.IsNullOrEmpty(dComboBoxAuthority.Text))
            {
                MessageBoxTips.Show("请正确填写用户信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The new salt is passed to the encoder and also saved on the record, so the stored
            // hash can be recomputed at login.
            var salt = DataManager.Instance.GetPasswordSalt();
            WorkUserModel workUser = new WorkUserModel()
            {
                Username = dTextBoxUsername.Text,
                Password = DataManager.Instance.GenEncodingPassword(dTextBoxPassword.Text, salt),
                Authority = dComboBoxAuthority.SelectedIndex,
                Status = dCheckBoxStatus.Checked,
                Salt = salt
            };
            var existingUser = DataManager.Instance.SelectWorkUser(workUser.Username);
            // A returned object with a null Username counts as no match, so only a populated
            // result blocks the insert.
            if (existingUser != null && existingUser.Username != null)
            {
                MessageBoxTips.Show("用户名:" + existingUser.Username + "的用户信息已经存在！", "消 息", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }

            if (DataManager.Instance.Insert(workUser))
            {
                MessageBoxTips.Show("添加成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBoxTips.Show("添加失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // On failure the dialog stays open with its input, so the user can retry.
                return;
            }

            // Setting DialogResult closes a modally shown form and reports success to the caller.
            DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
