/*
 * Keeps one lazily created DataManager over a local database file and wraps DBManager with insert,
 * update, select and delete calls for products, work teams, dealers and users. The constructor
 * opens the database and seeds an administrator account when the user table is empty. The Load
 * methods fill a WinForms ComboBox from a query and, for editable combos, attach a TextUpdate
 * handler that re-queries by Id or Name substring. LoginCheck stores the looked-up user in a
 * field, and UserStatus, Username and Authority read that field, so they reflect the latest
 * LoginCheck. Passwords are kept as salted MD5 hex strings built by GenEncodingPassword from a
 * Base64 salt made by GetPasswordSalt.
 */
using FreeSql.DataAnnotations;
using HandyProcess.Enums;
using HandyToolkit;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;

namespace HandyProcess
{
    public class DataManager
    {
        /// <summary>
        /// Stays null until the first Instance get, unless a caller assigns one through the setter.
        /// </summary>
        private static DataManager instance;
        /// <summary>
        /// On first read it builds a DataManager over WorkData.db, with the path resolved by
        /// FileHelpers.GetAbsolutePath; the setter lets callers substitute an instance built on
        /// another path.
        /// </summary>
        public static DataManager Instance { 
            get 
            {
                if (instance == null)
                    instance = new DataManager(FileHelpers.GetAbsolutePath("WorkData.db"));
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        private readonly DBManager dbManager;
        public DBManager DbManager => dbManager;

        /// <summary>
        /// The database must be opened before the user query, because the seeding check and Insert
        /// both go through dbManager.
        /// </summary>
        public DataManager(string path) 
        {
            dbManager = new DBManager(path);
            var users = dbManager.Select<WorkUserModel>();
            //若无用户则默认创建一个账户
            if (users == null || users.Count <= 0)
            {
                // Each account gets its own salt, stored next to the hash so LoginCheck can
                // recompute the same digest later.
                var salt = GetPasswordSalt();
                var user = new WorkUserModel
                {
                    Username = "admin",
                    Password = GenEncodingPassword("123456", salt),
                    Authority = (int)EMasterUserType.Administrator,
                    Status = true,
                    Salt = salt
                };
                // The Insert result is not checked, so a failed seed leaves the constructor
                // finishing without an account.
                Insert(user);
            }
        }


        #region 产品管理
        /// <summary>
        /// Clears the combo, fills it from the rows matching strWhere, and always returns true;
        /// display 1 shows "Id Name", and any other value shows the name only.
        /// </summary>
        public bool LoadProduct(System.Windows.Forms.ComboBox comboBox, string strWhere = "", int display = 1)
        {
            comboBox.Items.Clear();

            //根据搜索条件查询产品信息
            List<ProductModel> products = dbManager.Select<ProductModel>(strWhere);

            //通过显示方式（display）决定显示的产品代码或名称
            foreach (ProductModel item in products)
            {
                // For example, Id "P01" and Name "Bolt" give "P01 Bolt" when display is 1 and
                // "Bolt" otherwise.
                if (display == 1)
                    comboBox.Items.Add(item.Id + " " + item.Name);
                else
                    comboBox.Items.Add(item.Name);
            }

            //下拉列表风格为非单一化状态开启
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                // This is done only for editable styles, because a DropDownList combo has no typed
                // text to search by.
                comboBox.DropDownHeight = 350;
                comboBox.TextUpdate += (sender, e) =>
                {
                    var cmb = sender as System.Windows.Forms.ComboBox;
                    if (cmb.Text != null && cmb.Text != "")
                    {
                        // The typed text is matched as a substring of either Id or Name, and
                        // results are always listed as "Id Name" whatever display was.
                        var data = dbManager.Select<ProductModel>(g => g.Id.Contains($"{cmb.Text}") || g.Name.Contains($"{cmb.Text}"));
                        if (data != null && data.Count > 0)
                        {
                            // The item list is replaced only when something matches; with no match
                            // the previous items stay.
                            cmb.Items.Clear();
                            data.ForEach(g => cmb.Items.Add($"{g.Id} {g.Name}"));
                            // Clearing Items can move the caret, so it is put back at the end of
                            // the typed text for typing to continue.
                            cmb.SelectionStart = cmb.Text.Length;
                            cmb.Cursor = Cursors.Default;
                            // Opens the list so the matches show while the user is still typing.
                            cmb.DroppedDown = true;
                        }
                    }
                };
            }
            return true;
        }
        public bool Insert(ProductModel product) { return dbManager.Insert(product) > 0; }
        public bool Insert(List<ProductModel> list) { return dbManager.Insert(list) > 0; }
        /// <summary>
        /// Rows are matched on Id through the anonymous object; the result is true only if at least
        /// one row changed.
        /// </summary>
        public bool Update(ProductModel product) { return dbManager.Update(product, new { product.Id }) > 0; }

        /// <summary>
        /// FreeSql's ToOne gives the first matching row, or null when no product has that Id.
        /// </summary>
        public ProductModel SelectProduct(string id) { return dbManager.Instance.Select<ProductModel>().Where(a => a.Id == id).ToOne(); }
        /// <summary>
        /// The default empty id deletes every product; any other value deletes only the row with
        /// that Id. Both return true only if a row was removed.
        /// </summary>
        public bool DeleteProduct(string id = "")
        {
            if (id == "")
                return dbManager.DeleteAll<ProductModel>() > 0;
            else
                return dbManager.Delete<ProductModel>(a => a.Id == id) > 0;
        }
        #endregion

        #region 班组管理
        /// <summary>
        /// Same flow as LoadProduct, applied to work teams.
        /// </summary>
        public bool LoadWorkTeam(System.Windows.Forms.ComboBox comboBox, string strWhere = "", int display = 1)
        {
            comboBox.Items.Clear();

            List<WorkTeamModel> teams = dbManager.Select<WorkTeamModel>(strWhere);
            foreach (WorkTeamModel item in teams)
            {
                if (display == 1)
                    comboBox.Items.Add(item.Id + " " + item.Name);
                else
                    comboBox.Items.Add(item.Name);
            }
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350;
                comboBox.TextUpdate += (sender, e) =>
                {
                    var cmb = sender as System.Windows.Forms.ComboBox;
                    if (cmb.Text != null && cmb.Text != "")
                    {
                        var data = dbManager.Select<WorkTeamModel>(g => g.Id.Contains($"{cmb.Text}") || g.Name.Contains($"{cmb.Text}"));
                        if (data != null && data.Count > 0)
                        {
                            cmb.Items.Clear();
                            data.ForEach(g => cmb.Items.Add($"{g.Id} {g.Name}"));
                            cmb.SelectionStart = cmb.Text.Length;
                            cmb.Cursor = Cursors.Default;
                            cmb.DroppedDown = true;
                        }
                    }
                };
            }
            return true;
        }
        public bool Insert(WorkTeamModel workTeam) { return dbManager.Insert(workTeam) > 0; }
        public bool Insert(List<WorkTeamModel> list) { return dbManager.Insert(list) > 0; }
        /// <summary>
        /// Matched on Id, so Id itself cannot be changed through this call.
        /// </summary>
        public bool Update(WorkTeamModel workTeam) { return dbManager.Update(workTeam, new { workTeam.Id }) > 0; }

        public WorkTeamModel SelectWorkTeam(string id) { return dbManager.Instance.Select<WorkTeamModel>().Where(a => a.Id == id).ToOne(); }
        /// <summary>
        /// An empty id clears the whole work team table.
        /// </summary>
        public bool DeleteWorkTeam(string id = "")
        {
            if (id == "")
                return dbManager.DeleteAll<WorkTeamModel>() > 0;
            else
                return dbManager.Delete<WorkTeamModel>(a => a.Id == id) > 0;
        }
        #endregion

        #region 经销商管理
        /// <summary>
        /// Same flow as LoadProduct, applied to dealers.
        /// </summary>
        public bool LoadDealer(System.Windows.Forms.ComboBox comboBox, string strWhere = "", int display = 1)
        {
            comboBox.Items.Clear();

            List<DealerModel> dealers = dbManager.Select<DealerModel>(strWhere);
            foreach (DealerModel item in dealers)
            {
                if (display == 1)
                    comboBox.Items.Add(item.Id + " " + item.Name);
                else
                    comboBox.Items.Add(item.Name);
            }
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350;
                comboBox.TextUpdate += (sender, e) =>
                {
                    var cmb = sender as System.Windows.Forms.ComboBox;
                    if (cmb.Text != null && cmb.Text != "")
                    {
                        var data = dbManager.Select<DealerModel>(g => g.Id.Contains($"{cmb.Text}") || g.Name.Contains($"{cmb.Text}"));
                        if (data != null && data.Count > 0)
                        {
                            cmb.Items.Clear();
                            data.ForEach(g => cmb.Items.Add($"{g.Id} {g.Name}"));
                            cmb.SelectionStart = cmb.Text.Length;
                            cmb.Cursor = Cursors.Default;
                            cmb.DroppedDown = true;
                        }
                    }
                };
            }
            return true;
        }
        public bool Insert(DealerModel dealer) { return dbManager.Insert(dealer) > 0; }
        public bool Insert(List<DealerModel> list) { return dbManager.Insert(list) > 0; }
        public bool Update(DealerModel dealer) { return dbManager.Update(dealer, new { dealer.Id }) > 0; }

        public DealerModel SelectDealer(string id) { return dbManager.Instance.Select<DealerModel>().Where(a => a.Id == id).ToOne(); }
        /// <summary>
        /// An empty id clears the whole dealer table.
        /// </summary>
        public bool DeleteDealer(string id = "")
        {
            if (id == "")
                return dbManager.DeleteAll<DealerModel>() > 0;
            else
                return dbManager.Delete<DealerModel>(a => a.Id == id) > 0;
        }
        #endregion

        #region 用户管理
        /// <summary>
        /// Set by LoginCheck before the password is compared, so it holds the found user even when
        /// the password was wrong, and null when no user was found.
        /// </summary>
        private WorkUserModel user;
        public bool? UserStatus => user?.Status;
        public string Username => user?.Username;
        /// <summary>
        /// Unlike the two properties above there is no null check, so this needs a user found by an
        /// earlier LoginCheck.
        /// </summary>
        public EMasterUserType Authority => (EMasterUserType)user.Authority;

        /// <summary>
        /// Looks up the user by name, hashes the given password with that user's stored salt, and
        /// compares the result with the stored hash; message is set on each of the three outcomes.
        /// </summary>
        public bool LoginCheck(string username, string password, out string message)
        {
            user = SelectWorkUser(username);
            if (user != null && user.Username != null)
            {
                //验证用户
                string encodedPassword = GenEncodingPassword(password, user.Salt);
                // Both sides come from GenEncodingPassword, so a plain ordinal compare of the
                // lowercase hex strings is enough.
                if (encodedPassword == user.Password)
                {
                    message = "验证成功";
                    return true;
                }
                else
                {
                    message = "密码不正确!";
                    return false;
                }
            }
            else
            {
                message = "用户不存在!";
                return false;
            }
        }

        /// <summary>
        /// 16 random bytes encode to a 24-character Base64 string: 16 bytes make 6 groups of 4
        /// characters, the last ending in "==".
        /// </summary>
        public string GetPasswordSalt()
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            return Convert.ToBase64String(salt);
        }
        /// <summary>
        /// The salt string is appended to the password, not its decoded bytes, and the UTF-8 of the
        /// combined text is hashed; MD5's 16 bytes give a 32-character hex string.
        /// </summary>
        public string GenEncodingPassword(string password, string salt)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(password + salt);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert byte array to hexadecimal string  
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hashBytes)
                {
                    // The "x2" format gives two lowercase digits with a leading zero, so 0x0A
                    // becomes "0a" and every byte adds exactly two characters.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        public bool Insert(WorkUserModel workUser) { return dbManager.Insert(workUser) > 0; }
        public bool Insert(List<WorkUserModel> list) { return dbManager.Insert(list) > 0; }
        /// <summary>
        /// Users are matched on Username, unlike the other entities, which are matched on Id.
        /// </summary>
        public bool Update(WorkUserModel workUser) { return dbManager.Update(workUser, new { workUser.Username }) > 0; }
        public WorkUserModel SelectWorkUser(string username) { return dbManager.Instance.Select<WorkUserModel>().Where(a => a.Username == username).ToOne(); }
        /// <summary>
        /// An empty username deletes every account, including the one the constructor seeds.
        /// </summary>
        public bool DeleteWorkUser(string username = "")
        {
            if (username == "")
                return dbManager.DeleteAll<WorkUserModel>() > 0;
            else
                return dbManager.Delete<WorkUserModel>(a => a.Username == username) > 0;
        }

        #endregion

    }

}
