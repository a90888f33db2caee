/*
 * Lists the production queries; each Description names the lookup key (a level code or a work
 * order number) and which level relations come back (1–2, 2–3, or 1–2–3).
 */
using System.ComponentModel;

namespace HandyProcess.Enums
{

    /// <summary>
    /// 生产查询项
    /// </summary>
    public enum ESearchProduceType
    {
        [Description("依据一级码查询一二级数据")]
        Lv1Lv2DataByLv1Code,

        [Description("依据二级码查询一二级数据")]
        Lv1Lv2DataByLv2Code,

        [Description("依据工单编号查询一二级数据")]
        Lv1Lv2DataByOrderNo,

        [Description("依据二级码查询二三级数据")]
        Lv2Lv3DataByLv2Code,

        [Description("依据三级码查询二三级数据")]
        Lv2Lv3DataByLv3Code,

        [Description("依据工单编号查询二三级数据")]
        Lv2Lv3DataByOrderNo,

        [Description("依据工单编号查询一二三级数据")]
        Lv1Lv2Lv3DataByOrderNo,
    }
}
