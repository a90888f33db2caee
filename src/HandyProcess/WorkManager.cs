/*
 * Gives one shared entry point to the SQLite-backed work database and handles user login. The
 * Instance property lazily creates a manager on WorkData.db, and the constructor seeds a default
 * administrator when no users exist. LoginCheck looks up the account, recomputes a salted MD5 hex
 * hash of the given password and compares it with the stored one. The looked-up user is kept in a
 * field that the UserStatus, Username and Authority properties read, so LoginCheck must run before
 * those properties are used.
 */
using HandyModule;
using HandyModule.Databases;
using HandyProcess.Enums;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// 管理数据库类和业务逻辑方法
    /// </summary>
    public partial class WorkManager
    {
        /// <summary> 定义数据库操作实例 </summary>
        private static WorkManager instance;

        /// <summary> 定义数据库操作实例 </summary>
        public static WorkManager Instance
        {
            get
            {
                // The manager is created on first access; the public setter allows another
                // instance to replace it.
                if (instance == null)
                {
                    instance = new WorkManager(Helpers.GetAbsolutePath("WorkData.db"));
                }
                return instance;
            }
            set { instance = value; }
        }

        /// <summary> 定义数据库操作实例 </summary>
        private readonly FreeSqlManager dbManager;

        /// <summary> 定义数据库操作实例 </summary>
        public FreeSqlManager DbManager
        {
            get { return dbManager; }
        }

        /// <summary> 数据库操作管理类构建函数 </summary>
        public WorkManager(string path)
        {
            this.dbManager = new FreeSqlManager(path);

            //如果没有用户数据则建立一个默认超级管理员账号
            var items = dbManager.Select<WorkUserModel>();
            // A null or empty user list triggers seeding, so a new database always has one
            // administrator account.
            if (items == null || items.Count <= 0)
            {
                string salt = GetPasswordSalt();
                // The seeded password is stored only as a salted hash, with the random salt kept
                // beside it.
                var user = new WorkUserModel() { Username = "admin", Password = GenEncodingPassword("123456", salt), Authority = (int)EMasterUserType.Administrator, Status = true, Salt = salt };
                Insert(user);
            }
        }

        #region 处理用户登录逻辑的成员和方法
        WorkUserModel user;

        /// <summary> 判断已经登录的用户状态 </summary>
        public bool UserStatus { get { return user.Status; } }

        /// <summary> 获取已经登录的用户名 </summary>
        public string Username { get { return user.Username; } }

        /// <summary> 获取已经登录的用户权限 </summary>
        public EMasterUserType Authority { get { return (EMasterUserType)user.Authority; } }

        public bool LoginCheck(string username, string password, out string message)
        {
            // The field is set before the password is compared, so after a wrong password the
            // properties describe the looked-up account.
            user = SelectWorkUser(username);
            if (user != null && user.Username != null)
            {
                // The stored salt is reused, so the same password always gives the same hex string
                // and the two can be compared directly.
                if (GenEncodingPassword(password, user.Salt) == user.Password)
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
        /// 盐值生成
        /// </summary>
        /// <returns></returns>
        public string GetPasswordSalt()
        {
            // 16 random bytes encode to a 24-character Base64 string, including padding.
            byte[] saltBytes = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(saltBytes);
            }
            return Convert.ToBase64String(saltBytes);
        }

        /// <summary>
        /// MD5编码密码
        /// </summary>
        /// <param name="password">输入的密码</param>
        /// <param name="salt">密码盐</param>
        /// <returns></returns>
        public string GenEncodingPassword(string password, string salt)
        {
            using MD5 md5 = MD5.Create();//实例化一个md5对像
            // 加了盐的明文进行Hash加密
            byte[] saltedBytes = Encoding.UTF8.GetBytes(password + salt);
            // The hash input is the UTF-8 bytes of the password with the salt appended.
            byte[] hashedBytes = md5.ComputeHash(saltedBytes);
            // 转化成16进制的密码字符串
            var sb = new StringBuilder();
            foreach (var hashItem in hashedBytes)
            {
                // Each byte becomes two lowercase hex digits, so the 16-byte MD5 result gives a
                // 32-character string.
                sb.Append(hashItem.ToString("x2"));
            }
            return sb.ToString();
        }
        #endregion
    }
}
