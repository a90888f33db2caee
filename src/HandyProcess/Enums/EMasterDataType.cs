/*
 * Lists the ways to query products, each with a display label in its Description attribute.
 */
using System.ComponentModel;

namespace HandyProcess.Enums
{
    /// <summary>
    /// 查询产品方式
    /// </summary>
    public enum EMasterDataType
    {
        [Description("全部")]
        All,

        [Description("代码")]
        Id, 

        [Description("名称")]
        Name,
    }
}
