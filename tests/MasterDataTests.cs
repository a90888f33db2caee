/*
 * Runs the maintenance jobs of ManagerForm and its insert and modify dialogs as a user does them,
 * naming text boxes, combos and click handlers by their field and handler names, then reads the
 * grids back as '|'-joined cell text. Fill and User build answers for the dialogs that open, and
 * Start answers the login path through Program.Main. The returned lists of strings are searched
 * for the messages each step must show. Later tests drive each dialog on its own to check every
 * refusal message and that the stored rows stay as they were, and IgnoreWrites adds an SQLite
 * trigger so a write changes no row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DSkin.Controls;
using HandyToolkit;
using Mono.Data.Sqlite;
using HandyProcess.Enums;
using HandyProcess.Properties;
using Xunit;

namespace HandyProcess.Tests
{
    /// <summary> 基础数据维护: each job as a user does it in ManagerForm and its dialogs, then the checks they rest on. </summary>
    public class MasterDataTests : FreshDatabase
    {
        /// <summary>
        /// Every test's ManagerForm is built for the Administrator type.
        /// </summary>
        private static ManagerForm Manager() => Program.CreateManagerForm(EMasterUserType.Administrator);

        /// <summary> The grid's rows as their cells show them, joined by '|'. </summary>
        private static List<string> Rows(ManagerForm form, string grid) =>
            Ui.Field<DSkinGridList>(form, grid).Rows
                .Select(r => string.Join("|", r.Cells.Select(c => c.Text)).TrimEnd('|'))
                .ToList();

        /// <summary> Clicks 编辑 (DButtonEdit_MouseClick) or 删除 (DButtonDelete_MouseClick) in a row's 操作 cell. </summary>
        private static List<string> RowButton(ManagerForm form, string grid, int row, string handler, DialogResult result = DialogResult.OK, Action<Form> answer = null)
        {
            // The row's "Templates" list must hold exactly one GridListEditDelete, whose handler
            // is then called directly.
            var template = Ui.Field<List<DSkinGridListCellTemplate>>(Ui.Field<DSkinGridList>(form, grid).Rows[row], "Templates")
                .OfType<GridListEditDelete>().Single();
            return Ui.Dialogs(() => Ui.Call(template, handler, template, null), result, answer);
        }

        /// <summary> An answer that fills a dialog's text boxes (name, text, name, text...) and clicks its 保存. </summary>
        private static Action<Form> Fill(params string[] fieldValues) => form =>
        {
            // Message boxes get no answer, so one answer can serve a dialog and the success box
            // that follows it.
            if (form is MessageBoxSimple)
                return;
            // Arguments pair up: an even index names the field and the next one is its text, so an
            // odd count would index past the end.
            for (int i = 0; i < fieldValues.Length; i += 2)
                Ui.Field<Control>(form, fieldValues[i]).Text = fieldValues[i + 1];
            Ui.Click(form, "DButtonSave_Click");
        };

        /// <summary>
        /// A negative type leaves the query combo as it is; the page name builds the field names,
        /// e.g. "Product" gives dComboBoxQueryProduct, dTextBoxQueryProduct and
        /// DButtonQueryProduct_Click.
        /// </summary>
        private static void Search(ManagerForm form, string page, int type, string text)
        {
            if (type >= 0)
                Ui.Field<DSkinComboBox>(form, "dComboBoxQuery" + page).SelectedIndex = type;
            Ui.Field<Control>(form, "dTextBoxQuery" + page).Text = text;
            Ui.Click(form, "DButtonQuery" + page + "_Click");
        }

        /// <summary>
        /// With oldPassword given, the answer fills the modify dialog's old and new password boxes
        /// instead of the single password box.
        /// </summary>
        private static Action<Form> User(string name, string password, int authority, bool enabled, string oldPassword = null) => form =>
        {
            if (form is MessageBoxSimple)
                return;
            Ui.Field<Control>(form, "dTextBoxUsername").Text = name;
            Ui.Field<Control>(form, oldPassword == null ? "dTextBoxPassword" : "dTextBoxNewPassword").Text = password;
            if (oldPassword != null)
                Ui.Field<Control>(form, "dTextBoxOldPassword").Text = oldPassword;
            Ui.Field<DSkinComboBox>(form, "dComboBoxAuthority").SelectedIndex = authority;
            Ui.Field<DSkinCheckBox>(form, "dCheckBoxStatus").Checked = enabled;
            Ui.Click(form, "DButtonSave_Click");
        };

        /// <summary> Starts the program as HandyProcess.exe does, logging in as the user; the ManagerForm goes to answer, then closes. </summary>
        private static List<string> Start(string user, string password, Action<Form> answer = null) =>
            Ui.Dialogs(() => typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null), answer: form =>
            {
                // The login form is filled and submitted, the ManagerForm goes to the caller's
                // answer, and any other form is left alone.
                if (form is LoginForm)
                {
                    Ui.Field<Control>(form, "dSkTextBoxUserName").Text = user;
                    Ui.Field<Control>(form, "dSkTextBoxPassword").Text = password;
                    Ui.Click(form, "DButtonLogin_Click");
                }
                else if (form is ManagerForm)
                    answer?.Invoke(form);
            });

        [Fact]
        public void ProductsAreAddedSearchedEditedAndDeleted()
        {
            using (var form = Manager())
            {
                // The second product has an empty description, which Rows drops by trimming
                // trailing '|', so it reads "Q002|白糖|1kg|5:1".
                foreach (var p in new[] { new[] { "P001", "精盐", "500g", "10:1", "细" }, new[] { "Q002", "白糖", "1kg", "5:1", "" } })
                {
                    var seen = Ui.Dialogs(() => Ui.Click(form, "DButtonProduct_Click"), answer: Fill(
                        "dTextBoxId", p[0], "dTextBoxName", p[1], "dTextBoxPackageSize", p[2], "dTextBoxRelationPackages", p[3], "dTextBoxDescription", p[4]));
                    Assert.Contains(seen, s => s.Contains("添加成功！"));
                }
                Assert.Equal(new[] { "P001|精盐|500g|10:1|细", "Q002|白糖|1kg|5:1" }, Rows(form, "dGridListProduct"));

                // Type 1 searches by code, and the lower-case "q0" must still find Q002; type 2
                // searches by name.
                Search(form, "Product", 1, "q0");
                Assert.Equal(new[] { "Q002|白糖|1kg|5:1" }, Rows(form, "dGridListProduct"));
                Search(form, "Product", 2, "精");
                Assert.Equal(new[] { "P001|精盐|500g|10:1|细" }, Rows(form, "dGridListProduct"));

                // Only name and package size are refilled; the code, relation and description must
                // keep their values.
                var edited = RowButton(form, "dGridListProduct", 0, "DButtonEdit_MouseClick", answer: Fill("dTextBoxName", "粗盐", "dTextBoxPackageSize", "250g"));
                Assert.Contains(edited, s => s.Contains("修改成功！"));
                // Type 0 with empty text brings both rows back.
                Search(form, "Product", 0, "");
                Assert.Equal(new[] { "P001|粗盐|250g|10:1|细", "Q002|白糖|1kg|5:1" }, Rows(form, "dGridListProduct"));

                // Answering No to the confirmation must leave both rows in place.
                RowButton(form, "dGridListProduct", 0, "DButtonDelete_MouseClick", DialogResult.No);
                Assert.Equal(2, Rows(form, "dGridListProduct").Count);
                var asked = RowButton(form, "dGridListProduct", 0, "DButtonDelete_MouseClick", DialogResult.Yes);
                // The confirmation naming P001 must be the only string recorded for the delete.
                Assert.Contains("请确认是否删除产品代码为:P001的产品信息？", Assert.Single(asked));
                Assert.Equal(new[] { "Q002|白糖|1kg|5:1" }, Rows(form, "dGridListProduct"));
            }
        }

        [Fact]
        public void WorkTeamsAreAddedSearchedEditedAndDeleted()
        {
            using (var form = Manager())
            {
                foreach (var t in new[] { new[] { "T01", "早班", "李,王", "8h", "白天" }, new[] { "T02", "夜班", "赵", "4h", "" } })
                {
                    var seen = Ui.Dialogs(() => Ui.Click(form, "DSkinWorkTeam_Click"), answer: Fill(
                        "dTextBoxId", t[0], "dTextBoxName", t[1], "dTextBoxMember", t[2], "dTextBoxDuration", t[3], "dTextBoxRemarks", t[4]));
                    Assert.Contains(seen, s => s.Contains("添加成功！"));
                }
                Assert.Equal(new[] { "T01|早班|李,王|8h|白天", "T02|夜班|赵|4h" }, Rows(form, "dGridListWorkTeam"));

                // After the search, row 0 is T02, so the edit and the delete act on T02.
                Search(form, "WorkTeam", 1, "T02");
                Assert.Equal(new[] { "T02|夜班|赵|4h" }, Rows(form, "dGridListWorkTeam"));
                var edited = RowButton(form, "dGridListWorkTeam", 0, "DButtonEdit_MouseClick", answer: Fill("dTextBoxRemarks", "半班"));
                Assert.Contains(edited, s => s.Contains("修改成功！"));
                Search(form, "WorkTeam", 2, "夜");
                Assert.Equal(new[] { "T02|夜班|赵|4h|半班" }, Rows(form, "dGridListWorkTeam"));

                var asked = RowButton(form, "dGridListWorkTeam", 0, "DButtonDelete_MouseClick", DialogResult.Yes);
                Assert.Contains("请确认是否删除代码为:T02的班组信息？", Assert.Single(asked));
                // An empty search brings back the rows left, here only T01.
                Search(form, "WorkTeam", 0, "");
                Assert.Equal(new[] { "T01|早班|李,王|8h|白天" }, Rows(form, "dGridListWorkTeam"));
            }
        }

        [Fact]
        public void UsersAreAddedSearchedEditedAndDeleted()
        {
            using (var form = Manager())
            {
                // Authority index 2 shows as 班组长 and index 1 as 操作员; the checkbox shows as 启用 or
                // 禁用, and the seeded admin is listed first.
                Assert.Contains(Ui.Dialogs(() => Ui.Click(form, "DButtonUser_Click"), answer: User("op1", "pw1", 2, true)), s => s.Contains("添加成功！"));
                Assert.Contains(Ui.Dialogs(() => Ui.Click(form, "DButtonUser_Click"), answer: User("op2", "pw2", 1, false)), s => s.Contains("添加成功！"));
                Assert.Equal(new[] { "admin|启用|超级管理员", "op1|启用|班组长", "op2|禁用|操作员" }, Rows(form, "dGridListUser"));
                var stored = DataManager.Instance.SelectWorkUser("op1");
                // Passwords are stored salted: the stored value must equal GenEncodingPassword of
                // the plain password with the row's own salt.
                Assert.False(string.IsNullOrEmpty(stored.Salt));
                Assert.Equal(DataManager.Instance.GenEncodingPassword("pw1", stored.Salt), stored.Password);

                Search(form, "User", -1, "op1");
                // The old password pw1 must be given to set pw9, and index 3 shows as 管理员; after
                // this, only pw9 logs in.
                var edited = RowButton(form, "dGridListUser", 0, "DButtonEdit_MouseClick", answer: User("op1", "pw9", 3, true, "pw1"));
                Assert.Contains(edited, s => s.Contains("修改成功！"));
                Assert.Equal(new[] { "op1|启用|管理员" }, Rows(form, "dGridListUser"));
                Assert.False(DataManager.Instance.LoginCheck("op1", "pw1", out _));
                Assert.True(DataManager.Instance.LoginCheck("op1", "pw9", out _));

                Search(form, "User", -1, "");
                // After the empty search, op2 is row 2, behind admin and op1.
                var asked = RowButton(form, "dGridListUser", 2, "DButtonDelete_MouseClick", DialogResult.Yes);
                Assert.Contains("请确认是否删除用户名为:op2的用户信息？", Assert.Single(asked));
                Assert.Equal(new[] { "admin|启用|超级管理员", "op1|启用|管理员" }, Rows(form, "dGridListUser"));
            }
        }

        [Fact]
        public void ASettingChangedInThePropertyGridHoldsAtTheNextStart()
        {
            // The current values are kept and written back with Save in finally, so the stored
            // settings are restored even when an assertion fails.
            bool storage = Settings.Default.Storage;
            string username = Settings.Default.Username;
            try
            {
                var seen = Start("admin", "123456", form =>
                {
                    var grid = Ui.Field<PropertyGrid>(form, "propertyGridSetting");
                    // Values are set through TypeDescriptor on the grid's selected object, as the
                    // PropertyGrid sets them.
                    TypeDescriptor.GetProperties(grid.SelectedObject)["Username"].SetValue(grid.SelectedObject, "keepme");
                    TypeDescriptor.GetProperties(grid.SelectedObject)["Storage"].SetValue(grid.SelectedObject, true);
                });
                // Two strings must be recorded over the whole start, login and ManagerForm
                // included.
                Assert.Equal(2, seen.Count);

                // The next start reads the settings afresh from the file.
                var fresh = (Settings)Activator.CreateInstance(typeof(Settings), true);
                Assert.Equal("keepme", fresh.Username);
                Assert.True(fresh.Storage);
            }
            finally
            {
                Settings.Default.Storage = storage;
                Settings.Default.Username = username;
                Settings.Default.Save();
            }
        }

        [Fact]
        public void ADisabledUserCannotEnterTheProgram()
        {
            // The user is inserted directly, salted with "s" and with Status false, so the login
            // form is the only thing in the way.
            DataManager.Instance.Insert(new WorkUserModel { Username = "op2", Salt = "s", Password = DataManager.Instance.GenEncodingPassword("pw2", "s"), Authority = 1, Status = false });

            var seen = Start("op2", "pw2");
            Assert.Equal(2, seen.Count);
            // The second recorded string must carry the disabled-user message.
            Assert.Contains("该用户已被禁用!", seen[1]);
        }

        [Theory]
        [InlineData("Product")]
        [InlineData("WorkTeam")]
        public void SearchingWithNoQueryTypeAsksForOne(string page)
        {
            using (var form = Manager())
            {
                // Index -1 clears the query type, and Search is then called with -1 so it leaves
                // the type unselected.
                Ui.Field<DSkinComboBox>(form, "dComboBoxQuery" + page).SelectedIndex = -1;
                var seen = Ui.Dialogs(() => Search(form, page, -1, "x"));
                Assert.Contains("请选择查询类型！", Assert.Single(seen));
            }
        }
        /// <summary>
        /// Fills the field pairs, clicks 保存, and returns the single string that must be recorded.
        /// </summary>
        private static string Save(Form form, params string[] fieldValues)
        {
            for (int i = 0; i < fieldValues.Length; i += 2)
                Ui.Field<Control>(form, fieldValues[i]).Text = fieldValues[i + 1];
            return Assert.Single(Ui.Dialogs(() => Ui.Click(form, "DButtonSave_Click")));
        }

        /// <summary>
        /// Refusals: an empty code or name, a relation without ':' such as "10", a code that
        /// already exists, or a code that does not exist on modify. Afterwards the table must still
        /// hold only the seeded P001 with its old name and size.
        /// </summary>
        [Theory]
        [InlineData("insert", "", "粗盐", "10:1", "请正确填写产品信息！")]
        [InlineData("insert", "P009", "粗盐", "10", "请正确填写包装关系！(如：10:1)")]
        [InlineData("insert", "P001", "粗盐", "10:1", "代码:P001的产品信息已经存在！")]
        [InlineData("modify", "P001", "", "10:1", "请正确填写产品信息！")]
        [InlineData("modify", "P001", "粗盐", "10", "请正确填写包装关系！(如：10:1)")]
        [InlineData("modify", "P404", "粗盐", "10:1", "代码:P404的产品信息不存在！")]
        public void ProductDialogsSayWhyTheyDoNotSave(string dialog, string id, string name, string relation, string message)
        {
            DataManager.Instance.Insert(new ProductModel { Id = "P001", Name = "精盐", PackageSize = "500g", RelationPackages = "10:1" });
            // The modify dialog is given a model holding only the code.
            using (Form form = dialog == "insert" ? new ProductInsertForm() : (Form)new ProductModifyForm(new ProductModel { Id = id }))
            {
                Assert.Contains(message, Save(form, "dTextBoxId", id, "dTextBoxName", name, "dTextBoxPackageSize", "1kg", "dTextBoxRelationPackages", relation));
            }
            var stored = Assert.Single(DataManager.Instance.DbManager.Select<ProductModel>());
            Assert.Equal("P001 精盐 500g", stored.Id + " " + stored.Name + " " + stored.PackageSize);
        }

        /// <summary>
        /// An empty duration or name is refused, as are a duplicate code on insert and an unknown
        /// code on modify; the seeded T01 must stay as it was.
        /// </summary>
        [Theory]
        [InlineData("insert", "T09", "早班", "", "请正确填写班组信息！")]
        [InlineData("insert", "T01", "夜班", "4h", "代码:T01的班组信息已经存在！")]
        [InlineData("modify", "T01", "", "4h", "请正确填写班组信息！")]
        [InlineData("modify", "T404", "夜班", "4h", "代码:T404的班组信息不存在！")]
        public void WorkTeamDialogsSayWhyTheyDoNotSave(string dialog, string id, string name, string duration, string message)
        {
            DataManager.Instance.Insert(new WorkTeamModel { Id = "T01", Name = "早班", Member = "李", Duration = "8h" });
            using (Form form = dialog == "insert" ? new TeamInsertForm() : (Form)new TeamModifyForm(new WorkTeamModel { Id = id }))
            {
                Assert.Contains(message, Save(form, "dTextBoxId", id, "dTextBoxName", name, "dTextBoxMember", "赵", "dTextBoxDuration", duration));
            }
            var stored = Assert.Single(DataManager.Instance.DbManager.Select<WorkTeamModel>());
            Assert.Equal("T01 早班 8h", stored.Id + " " + stored.Name + " " + stored.Duration);
        }

        /// <summary>
        /// Refusals: an empty password, an existing user name, a wrong old password, or an unknown
        /// user on modify. Afterwards admin must be the only user and still log in with 123456.
        /// </summary>
        [Theory]
        [InlineData("insert", "op9", null, "", "请正确填写用户信息！")]
        [InlineData("insert", "admin", null, "pw", "用户名:admin的用户信息已经存在！")]
        [InlineData("modify", "admin", "123456", "", "请正确填写用户信息！")]
        [InlineData("modify", "admin", "654321", "pw", "用户旧密码不正确！")]
        [InlineData("modify", "ghost", "123456", "pw", "代码:ghost的用户信息不存在！")]
        public void UserDialogsSayWhyTheyDoNotSave(string dialog, string name, string oldPassword, string password, string message)
        {
            using (Form form = dialog == "insert" ? new UserInsertForm() : (Form)new UserModifyForm(new WorkUserModel { Username = name, Authority = 1 }))
            {
                Assert.Contains(message, dialog == "insert"
                    ? Save(form, "dTextBoxUsername", name, "dTextBoxPassword", password)
                    : Save(form, "dTextBoxUsername", name, "dTextBoxOldPassword", oldPassword, "dTextBoxNewPassword", password));
            }
            Assert.Equal("admin", Assert.Single(DataManager.Instance.DbManager.Select<WorkUserModel>()).Username);
            Assert.True(DataManager.Instance.LoginCheck("admin", "123456", out _));
        }

        /// <summary> Makes WorkData.db skip each insert or update of a table without an error, as a write that changes no row. </summary>
        private static void IgnoreWrites(string table, string write)
        {
            // Opens WorkData.db by its absolute path with its own connection, alongside the one
            // DataManager uses.
            using (var conn = new SqliteConnection("Data Source=" + FileHelpers.GetAbsolutePath("WorkData.db")))
            using (var cmd = conn.CreateCommand())
            {
                conn.Open();
                // In SQLite, RAISE(IGNORE) in a BEFORE trigger skips the row's write and lets the
                // statement finish without an error, so the write changes no row. The trigger name
                // is fixed, so only one such trigger can be added per database.
                cmd.CommandText = $"CREATE TRIGGER ignored BEFORE {write} ON {table} BEGIN SELECT RAISE(IGNORE); END";
                cmd.ExecuteNonQuery();
            }
        }

        [Theory]
        [InlineData("ProductModel", "INSERT", "添加失败！")]
        [InlineData("ProductModel", "UPDATE", "修改失败！")]
        [InlineData("WorkTeamModel", "INSERT", "添加失败！")]
        [InlineData("WorkTeamModel", "UPDATE", "修改失败！")]
        [InlineData("WorkUserModel", "INSERT", "添加失败！")]
        [InlineData("WorkUserModel", "UPDATE", "修改失败！")]
        public void DialogsWhoseWriteChangesNoRowSaySoAndStayOpen(string table, string write, string message)
        {
            // P001 and T01 are seeded so the modify dialogs target existing rows; the admin user
            // is used as the existing user.
            DataManager.Instance.Insert(new ProductModel { Id = "P001", Name = "精盐", PackageSize = "500g", RelationPackages = "10:1" });
            DataManager.Instance.Insert(new WorkTeamModel { Id = "T01", Name = "早班", Member = "李", Duration = "8h" });
            // Writes are blocked only after the seeding, so the seeded rows are in place.
            IgnoreWrites(table, write);
            bool insert = write == "INSERT";
            Form form;
            string[] fields;
            if (table == "ProductModel")
            {
                form = insert ? new ProductInsertForm() : (Form)new ProductModifyForm(new ProductModel { Id = "P001" });
                fields = new[] { "dTextBoxId", insert ? "P002" : "P001", "dTextBoxName", "粗盐", "dTextBoxPackageSize", "1kg", "dTextBoxRelationPackages", "10:1" };
            }
            else if (table == "WorkTeamModel")
            {
                form = insert ? new TeamInsertForm() : (Form)new TeamModifyForm(new WorkTeamModel { Id = "T01" });
                fields = new[] { "dTextBoxId", insert ? "T02" : "T01", "dTextBoxName", "夜班", "dTextBoxMember", "赵", "dTextBoxDuration", "4h" };
            }
            else
            {
                form = insert ? new UserInsertForm() : (Form)new UserModifyForm(new WorkUserModel { Username = "admin", Authority = 1 });
                // Inserts use a new key and modifies the existing one, so only the blocked write
                // can fail.
                fields = insert ? new[] { "dTextBoxUsername", "op1", "dTextBoxPassword", "pw" } : new[] { "dTextBoxUsername", "admin", "dTextBoxOldPassword", "123456", "dTextBoxNewPassword", "pw" };
            }
            using (form)
            {
                Assert.Contains(message, Save(form, fields));
                // A DialogResult of None means saving did not close the dialog.
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
        }
    }
}
