/*
 * Dialog that collects a work team's code, name, members, duration and remarks and adds the team
 * through DataManager. On save it checks the required fields, looks the code up to refuse
 * duplicates, then inserts. A successful insert sets DialogResult.OK, while any rejection or
 * failed insert returns early and leaves the dialog open.
 */
using DSkin.Forms;
using HandyModule;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// 班组管理窗口
    /// </summary>
    public partial class TeamInsertForm : BaseForm
    {
        /// <summary>
        /// 班组管理窗口
        /// </summary>
        public TeamInsertForm()
        {
            InitializeComponent();
        }

        private void TeamInsertForm_Load(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // Alpha is forced to 255 so the dialog stays opaque even if the owner's color is
                // translucent.
                BackColor = Color.FromArgb(255, Owner.BackColor);
                BackgroundImage = Owner.BackgroundImage;
            }
            else
            {
                // Fallback color for when the form is shown without an owner.
                BackColor = Color.FromArgb(48, 166, 106);
            }
        }

        /// <summary>
        /// 插入班组
        /// </summary>
        private void DButtonSave_Click(object sender, EventArgs e)
        {
            // Remarks is optional, and whitespace-only text passes this check because only null or
            // empty strings are rejected.
            if (string.IsNullOrEmpty(this.dTextBoxId.Text) ||
                string.IsNullOrEmpty(this.dTextBoxName.Text) ||
                string.IsNullOrEmpty(this.dTextBoxMember.Text) ||
                string.IsNullOrEmpty(this.dTextBoxDuration.Text))
            {
                MessageBoxTips.Show("请正确填写班组信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            WorkTeamModel model = new WorkTeamModel()
            {
                Id = this.dTextBoxId.Text,
                Name = this.dTextBoxName.Text,
                Member = this.dTextBoxMember.Text,
                Duration = this.dTextBoxDuration.Text,
                Remarks = this.dTextBoxRemarks.Text
            };

            WorkTeamModel existingTeam = DataManager.Instance.SelectWorkTeam(model.Id);
            // A returned model whose Id is null counts as not found, so the insert goes ahead.
            if (existingTeam != null && existingTeam.Id != null)
            {
                MessageBoxTips.Show("代码:" + existingTeam.Id + "的班组信息已经存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // 只有数据中没有该班组，才能添加
            if (DataManager.Instance.Insert(model))
            {
                MessageBoxTips.Show("添加成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBoxTips.Show("添加失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Reached only after a successful insert, and assigning DialogResult closes a modally
            // shown form.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            // Closes a modally shown dialog without saving anything.
            DialogResult = DialogResult.Cancel;
        }
    }
}
