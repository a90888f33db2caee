using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HandyModule;
using HandyProcess.Enums;

namespace HandyProcess
{
    public partial class UserModifyForm : BaseForm
    {
        public UserModifyForm(WorkUserModel info)
        {
            InitializeComponent();

            dComboBoxAuthority.DataSource = Enum.GetValues(typeof(EMasterUserType)).OfType<Enum>().Select(x => x.GetDescription()).ToArray();

            dTextBoxUsername.Text = info.Username;
            dComboBoxAuthority.SelectedIndex = info.Authority;
            dCheckBoxStatus.Checked = info.Status;
        }

        private void TeamInsertForm_Load(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                BackColor = Color.FromArgb(255, Owner.BackColor);
                BackgroundImage = Owner.BackgroundImage;
            }
            else
            {
                BackColor = Color.FromArgb(48, 166, 106);
            }
        }

        private void DButtonSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dTextBoxUsername.Text) || string.IsNullOrEmpty(dTextBoxOldPassword.Text) || string.IsNullOrEmpty(dTextBoxNewPassword.Text)
                || string.IsNullOrEmpty(dComboBoxAuthority.Text))
            {
                MessageBoxTips.Show("请正确填写用户信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            WorkUserModel todo = DataManager.Instance.SelectWorkUser(dTextBoxUsername.Text);
            if (todo != null && todo.Username != null)
            {
                if (todo.Password != DataManager.Instance.GenEncodingPassword(dTextBoxOldPassword.Text, todo.Salt))
                {
                    MessageBoxTips.Show("用户旧密码不正确！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                todo.Username = dTextBoxUsername.Text;
                todo.Password = DataManager.Instance.GenEncodingPassword(dTextBoxNewPassword.Text, todo.Salt);
                todo.Authority = dComboBoxAuthority.SelectedIndex;
                todo.Status = dCheckBoxStatus.Checked;
            }
            else
            {
                MessageBoxTips.Show($"代码:{dTextBoxUsername.Text}的用户信息不存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DataManager.Instance.SelectWorkUser(todo.Username);

            if (DataManager.Instance.Update(todo))
            {
                MessageBoxTips.Show("修改成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBoxTips.Show("修改失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
