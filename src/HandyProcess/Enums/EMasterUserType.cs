using System.ComponentModel;

namespace HandyProcess.Enums
{
    /// <summary>
    /// 用户权限级别
    /// </summary>
    public enum EMasterUserType
    {
        [Description("访客")]
        Guest,

        [Description("操作员")]
        Operator,

        [Description("班组长")]
        Monitor,

        [Description("管理员")]
        Manager,

        [Description("超级管理员")]
        Administrator,
    }
}
