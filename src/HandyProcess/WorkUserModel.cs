using FreeSql.DataAnnotations;
using HandyModule.Databases;
using System.Collections.Generic;

namespace HandyProcess
{
    /// <summary>
    /// 定义软件用户权限模型
    /// </summary>
    [Table(Name = "WorkUserModel")]
    public class WorkUserModel
    {
        /// <summary> 实体类程序员名称 </summary>
        [Column(IsPrimary = true)]
        public string Username { get; set; }

        /// <summary> 实体类程序员密码 </summary>
        public string Password { get; set; }

        /// <summary> 实体类程序员状态 </summary>
        public bool Status { get; set; }

        /// <summary> 实体类程序员权限 </summary>
        public int Authority { get; set; }

        /// <summary> 实体类程序员密码盐值 </summary>
        public string Salt { get; set; }
    }

    /// <summary> 用户数据库操作类 </summary>
    public partial class WorkManager
    {
        /// <summary> 添加用户 </summary>
        /// <param name="workUser"></param>
        /// <returns></returns>
        public bool Insert(WorkUserModel workUser)
        {
            return dbManager.Insert<WorkUserModel>(workUser) > 0;
        }

        /// <summary> 添加多个用户 </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool Insert(List<WorkUserModel> list)
        {
            return dbManager.Insert<WorkUserModel>(list) > 0;
        }

        /// <summary> 修改用户信息 </summary>
        /// <param name="workUser"></param>
        /// <returns></returns>
        public bool Update(WorkUserModel workUser)
        {
            return dbManager.Update(workUser, new { workUser.Username }) > 0;
        }

        /// <summary> 查找用户详细信息 </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public WorkUserModel SelectWorkUser(string username)
        {
            return dbManager.Instance.Select<WorkUserModel>().Where(a => a.Username == username).ToOne();
        }

        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public bool DeleteWorkUser(string username = "")
        {
            if (username == "")
            {
                return dbManager.DeleteAll<WorkUserModel>() > 0;
            }
            else
            {
                return dbManager.Delete<WorkUserModel>(a => a.Username == username) > 0;
            }
        }
    }
}
