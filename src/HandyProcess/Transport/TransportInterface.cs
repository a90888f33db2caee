using System;

namespace HandyProcess.Transport
{
    /// <summary>
    /// 新增工单.
    /// </summary>
    public class InsertOrderEntity
    {
        /// <summary>
        /// 工单序列
        /// </summary>
        public String OrderSN { get; set; }

        /// <summary>
        /// 工单编号
        /// </summary>
        public String OrderNo { get; set; }

        /// <summary>
        /// 批次编号
        /// </summary>
        public String BatchNo { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public String ProductCode { get; set; }

        /// <summary>
        /// 包装比例
        /// </summary>
        public String PackingRatio { get; set; }

        /// <summary>
        /// 创建时间 
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// 生产时间  
        /// </summary>
        public DateTime ProduceDate { get; set; }

        /// <summary>
        /// 有效时间 
        /// </summary>
        public DateTime ExpiredDate { get; set; }

        /// <summary>
        /// 首次制码类型
        /// </summary>
        public Int32 ProduceType { get; set; }

        /// <summary>
        /// 计划数量
        /// </summary>
        public int PlanNumber { get; set; }

      

        /// <summary>
        /// 工单状态 
        /// </summary>
        public Int32 OrderState { get; set; }

        /// <summary>
        /// 已执行的次数 
        /// </summary>
        public int HandleCount { get; set; }

        /// <summary>
        /// 公司代码
        /// </summary>
        public String CompanyCode { get; set; }

        /// <summary>
        /// 工厂代码
        /// </summary>
        public String FactoryCode { get; set; }

        /// <summary>
        /// 车间代码
        /// </summary>
        public String ShopCode { get; set; }

        /// <summary>
        /// 产线代码
        /// </summary>
        public String LineCode { get; set; }

        /// <summary>
        /// 班组代码
        /// </summary>
        public String TeamCode { get; set; }

        /// <summary>
        /// 其他属性。
        /// </summary>
        public String OtherAttribute { get; set; }

        /// <summary>
        /// 新增工单
        /// </summary>
        public InsertOrderEntity()
        {
        }
    }

    /// <summary>
    /// 新增层级关系.
    /// </summary>
    public class InsertRelationEntity
    {
        /// <summary>
        /// 下级层级编码
        /// </summary>
        public string[] SubCode { get; set; }

        /// <summary>
        /// 上级层级编码
        /// </summary>
        public string ParentCode { get; set; }

        /// <summary>
        /// 工单序列
        /// </summary>
        public string OrderSN { get; set; }

        /// <summary>
        /// 工单编号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 批次编号
        /// </summary>
        public string BatchNo { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// 创建时间 
        /// </summary>
        public DateTime CodeDate { get; set; }

        /// <summary>
        /// 生产时间  
        /// </summary>
        public DateTime ProduceDate { get; set; }

        /// <summary>
        /// 有效时间 yyMMdd
        /// </summary>
        public DateTime ExpiredDate { get; set; }

        /// <summary>
        /// 关联状态:True建立绑定 False解除绑定
        /// </summary>
        public Boolean HandleState { get; set; }

        /// <summary>
        /// 上传状态:True上传完成 False未上传
        /// </summary>
        public Boolean UpLoadState { get; set; }

        /// <summary>
        /// 其他属性。
        /// </summary>
        public string OtherAttribute { get; set; }

        /// <summary>
        /// 新增层级关系.
        /// </summary>
        public InsertRelationEntity()
        {
        }
    }

    /// <summary>
    /// 删除层级关系.
    /// </summary>
    public class DeleteRelationEntity
    {
        /// <summary>
        /// 下级层级编码
        /// </summary>
        public string SubCode { get; set; }

        /// <summary>
        /// 上级层级编码
        /// </summary>
        public string ParentCode { get; set; }

        /// <summary>
        /// 删除层级关系.
        /// </summary>
        public DeleteRelationEntity()
        {
        }
    }
}
