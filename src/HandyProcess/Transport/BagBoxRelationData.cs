
namespace HandyProcess.Transport
{
    public class BagBoxRelationData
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
        /// 盒码编号
        /// </summary>
        public string BoxCode { get; set; }

        /// <summary>
        /// 袋码列表
        /// </summary>
        public string[] BagCodes { get; set; }

        public int BagCount { get; set; }


        /// <summary>
        /// 绑定索引
        /// 主要用于区分当前剩余绑定袋码是否与原有对象数据生产同一批对象
        /// </summary>
        public string BindingIndex { get; set; }

        /// <summary>
        /// 绑定时间
        /// </summary>
        public long BoundAtUtcMs { get; set; }
    }
}
