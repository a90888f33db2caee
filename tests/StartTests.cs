/*
 * Checks logging in against a new database and which management tabs each authority gets.
 * FreshDatabase resets DataManager.Instance and deletes WorkData.db before each test, and the
 * tests expect a seeded admin with password 123456. Login fills the private user and password
 * boxes, and the login handler is called through Ui.Click while Ui.Dialogs answers any message
 * box.
 */
using System.Linq;
using System.Windows.Forms;
using DSkin.Controls;
using HandyProcess.Enums;
using Xunit;

namespace HandyProcess.Tests
{
    public class StartTests : FreshDatabase
    {
        private static LoginForm Login(string user, string password)
        {
            var form = new LoginForm("HandyProcess", false, "");
            Ui.Field<DSkinTextBox>(form, "dSkTextBoxUserName").Text = user;
            Ui.Field<DSkinTextBox>(form, "dSkTextBoxPassword").Text = password;
            return form;
        }

        [Fact]
        public void SeededAdminLogsInThroughTheLoginButton()
        {
            var form = Login("admin", "123456");
            var dialogs = Ui.Dialogs(() => Ui.Click(form, "DButtonLogin_Click"));

            // A good login opens no message box at all. The form's result is OK, and DataManager
            // holds the admin's name, authority and status.
            Assert.Empty(dialogs);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("admin", DataManager.Instance.Username);
            Assert.Equal(EMasterUserType.Administrator, DataManager.Instance.Authority);
            Assert.True(DataManager.Instance.UserStatus);
        }

        [Theory]
        [InlineData("admin", "654321", "密码不正确!")]
        [InlineData("nobody", "123456", "用户不存在!")]
        [InlineData("", "", "用户不存在!")]
        public void BadLoginShowsWhyAndKeepsTheDialogOpen(string user, string password, string message)
        {
            var form = Login(user, password);
            var dialogs = Ui.Dialogs(() => Ui.Click(form, "DButtonLogin_Click"));

            // Exactly one message box holds the reason, and the result stays Cancel, so the login
            // window stays open.
            Assert.Contains(message, Assert.Single(dialogs));
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
        }

        [Theory]
        [InlineData(EMasterUserType.Administrator, true)]
        [InlineData(EMasterUserType.Manager, false)]
        [InlineData(EMasterUserType.Guest, false)]
        public void RightsFollowTheAuthority(EMasterUserType authority, bool top)
        {
            // Only Administrator gets the 用户管理 and 参数管理 tabs. The product and team tabs appear for
            // every authority tested.
            using (var form = Program.CreateManagerForm(authority))
            {
                var pages = Ui.Field<DSkinTabControl>(form, "dTabControl").TabPages.Cast<TabPage>().Select(p => p.Text).ToList();
                Assert.Contains("产品管理", pages);
                Assert.Contains("班组管理", pages);
                Assert.Equal(top, pages.Contains("用户管理"));
                Assert.Equal(top, pages.Contains("参数管理"));
            }
        }
    }
}
