/*
 * Edits an existing work user in a modal dialog. The constructor fills the authority list from the
 * enum's descriptions and preselects the current authority and status from the passed model. On
 * save, the user is re-read by username and the typed old password is hashed with that user's salt
 * and checked against the stored hash. Only then are the new password hash, authority and status
 * written back through DataManager.
 */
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

            // Items follow enum value order, and the save handler stores SelectedIndex as
            // Authority, so list position must line up with the stored authority numbers.
            dComboBoxAuthority.DataSource = Enum.GetValues(typeof(EMasterUserType)).OfType<Enum>().Select(x => x.GetDescription()).ToArray();

            dTextBoxUsername.Text = info.Username;
            dComboBoxAuthority.SelectedIndex = info.Authority;
            dCheckBoxStatus.Checked = info.Status;
        }

        private void UserModifyForm_Load(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // FromArgb with alpha 255 keeps the owner's RGB but forces it fully opaque.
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

            WorkUserModel user = DataManager.Instance.SelectWorkUser(dTextBoxUsername.Text);
            // A null result or a record with a null Username both count as "user not found".
            if (user != null && user.Username != null)
            {
                if (user.Password != DataManager.Instance.GenEncodingPassword(dTextBoxOldPassword.Text, user.Salt))
                {
                    MessageBoxTips.Show("用户旧密码不正确！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                user.Username = dTextBoxUsername.Text;
                // The new password reuses the existing salt, so only the hash changes.
                user.Password = DataManager.Instance.GenEncodingPassword(dTextBoxNewPassword.Text, user.Salt);
                user.Authority = dComboBoxAuthority.SelectedIndex;
                user.Status = dCheckBoxStatus.Checked;
            }
            else
            {
                MessageBoxTips.Show($"代码:{dTextBoxUsername.Text}的用户信息不存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DataManager.Instance.SelectWorkUser(user.Username);

            if (DataManager.Instance.Update(user))
            {
                MessageBoxTips.Show("修改成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBoxTips.Show("修改失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Setting DialogResult closes the modal dialog; on validation or update failure it
            // stays open.
            DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
