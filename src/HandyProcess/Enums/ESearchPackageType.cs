/*
 * Chooses how a reprint search filters code packages: all of them, by package number, or by file
 * name.
 */
using System.ComponentModel;

namespace HandyProcess.Enums
{

    /// <summary>
    /// 查询重打方式
    /// </summary>
    public enum ESearchPackageType
    {
        [Description("全部")]
        All,

        [Description("码包编号")]
        Package,

        [Description("文件名称")]
        FileName,
    }
}
