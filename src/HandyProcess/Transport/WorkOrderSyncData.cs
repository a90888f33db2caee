using Newtonsoft.Json;
using System;

namespace HandyProcess.Transport
{
    /// <summary>
    /// 工单信息传输对象
    /// </summary>
    public class WorkOrderSyncData
    {
        /// <summary>
        /// 工单流水号
        /// </summary>
        public string OrderSN { get; set; }

        /// <summary>
        /// 工单编号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
        public string BatchNo { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 产品系列
        /// </summary>
        public string ProductSeries { get; set; }

        /// <summary>
        /// 产品型号
        /// </summary>
        public string ProductModule { get; set; }

        /// <summary>
        /// 其他属性
        /// </summary>
        public string OtherAttribute { get; set; }

        /// <summary>
        /// 计划产量
        /// </summary>
        public int PlannedQuantity { get; set; }

        /// <summary>
        /// 生产数有否超出计划数
        /// </summary>
        public bool ExceededPlanned { get; set; }

        /// <summary>
        /// 当前生产数量
        /// </summary>
        public int ProduceQuantity { get; set; }

        /// <summary>
        /// 生产时间
        /// </summary>
        public DateTime ProduceDate { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime ExpiredDate { get; set; }

        /// <summary>
        /// 一二级关系
        /// </summary>
        public bool Lv1Lv2Relation { get; set; }

        /// <summary>
        /// 二三级关系
        /// </summary>
        public bool Lv2Lv3Relation { get; set; }

        /// <summary>
        /// 三四级关系
        /// </summary>
        public bool Lv3Lv4Relation { get; set; }

        /// <summary>
        /// 四五级关系
        /// </summary>
        public bool Lv4Lv5Relation { get; set; }

        /// <summary>
        /// 一级码包装数量
        /// </summary>
        public int Lv1GradePackageNumbers { get; set; }

        /// <summary>
        /// 二级码包装数量
        /// </summary>
        public int Lv2GradePackageNumbers { get; set; }

        /// <summary>
        /// 三级码包装数量
        /// </summary>
        public int Lv3GradePackageNumbers { get; set; }

        /// <summary>
        /// 四级码包装数量
        /// </summary>
        public int Lv4GradePackageNumbers { get; set; }

        /// <summary>
        /// 一级码包装规格
        /// </summary>
        public string Lv1GradePackageReadme { get; set; }

        /// <summary>
        /// 二级码包装规格
        /// </summary>
        public string Lv2GradePackageReadme { get; set; }

        /// <summary>
        /// 三级码包装规格
        /// </summary>
        public string Lv3GradePackageReadme { get; set; }

        /// <summary>
        /// 四级码包装规格
        /// </summary>
        public string Lv4GradePackageReadme { get; set; }

        /// <summary>
        /// 五级码包装规格
        /// </summary>
        public string Lv5GradePackageReadme { get; set; }

        /// <summary>
        /// 备用字段
        /// </summary>
        public string AdditionalFields1 { get; set; }

        /// <summary>
        /// 备用字段
        /// </summary>
        public string AdditionalFields2 { get; set; }

        /// <summary>
        /// 备用字段
        /// </summary>
        public string AdditionalFields3 { get; set; }
    }
}
