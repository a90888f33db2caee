/*
 * Holds the parameters of a registered work order: order, batch and product identity, planned and
 * produced quantities, dates, and up to four packaging relations linking five levels. Each
 * relation has an on/off flag, a count per parent unit and unit descriptions for both of its
 * levels, with defaults supplied for the descriptions. The Category and Description attributes
 * group and label the properties for designers such as a PropertyGrid. ToString renders a
 * multi-line summary of the identity fields and of each enabled packaging ratio.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace HandyProcess
{
    /// <summary>
    /// 工单注册参数.
    /// </summary>
    public class WorkOrderModel
    {
        #region 工单信息.
        /// <summary>
        /// 工单序列.
        /// </summary>
        [Category("OrderInfo")]
        [Description("工单序列。")]
        public String OrderSN { get; set; }

        /// <summary>
        /// 工单号.
        /// </summary>
        [Category("OrderInfo")]
        [Description("工单编号。")]
        public String OrderNo { get; set; }

        /// <summary>
        /// 批次.
        /// </summary>
        [Category("OrderInfo")]
        [Description("批次。")]
        public String BatchNo { get; set; }

        /// <summary>
        /// 班次.
        /// </summary>
        [Category("OrderInfo")]
        [Description("班次。")]
        public String SHIFT { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        [Category("OrderInfo")]
        [Description("参数。")]
        public String Parameter { get; set; }

        /// <summary>
        /// 产品ID.
        /// </summary>
        [Category("OrderInfo")]
        [Description("产品ID。")]
        public String PRODUCT_ID { get; set; }

        /// <summary>
        /// 产品名称.
        /// </summary>
        [Category("OrderInfo")]
        [Description("产品名称。")]
        public String PRODUCT_NAME { get; set; }

        /// <summary>
        /// 产品系列.
        /// </summary>
        [Category("OrderInfo")]
        [Description("产品系列。")]
        public String ProductSeries { get; set; }

        /// <summary>
        /// 产品模块.
        /// </summary>
        [Category("OrderInfo")]
        [Description("产品模块。")]
        public String ProductModule { get; set; }


        /// <summary>
        /// 包装比例.
        /// </summary>
        [Category("OrderInfo")]
        [Description("包装比例。")]
        public String RelationPackages { get; set; }

        /// <summary>
        /// 其他属性.
        /// </summary>
        [Category("OrderInfo")]
        [Description("其他属性。")]
        public String OtherAttribute { get; set; }

        /// <summary>
        /// 计划数量.
        /// </summary>
        [Category("OrderInfo")]
        [Description("计划数量。")]
        public Int32 PlannedQuantity { get; set; }

        /// <summary>
        /// 超出计划数量提示标志.
        /// </summary>
        [Category("OrderInfo")]
        [Description("超出计划数量提示标志。")]
        public Boolean ExceededPlanned { get; set; }

        /// <summary>
        /// 生产数量（完成的数量）.
        /// </summary>
        [Category("OrderInfo")]
        [Description("生产数量。")]
        public Int32 ProduceQuantity { get; set; }

        /// <summary>
        /// 生产日期.
        /// </summary>
        [Category("OrderInfo")]
        [Description("生产日期。")]
        public DateTime ProduceDate { get; set; }

        /// <summary>
        /// 有效日期.
        /// </summary>
        [Category("OrderInfo")]
        [Description("有效日期。")]
        public DateTime ExpiredDate { get; set; }

        

        #endregion



        #region 级联参数.

        /// <summary>
        /// 第一级关联.
        /// </summary>
        [Category("Regulate")]
        [Description("一级二级关联功能。")]
        public Boolean Lv1Lv2Relation { get; set; }

        /// <summary>
        /// 第二级关联.
        /// </summary>
        [Category("Regulate")]
        [Description("二级三级关联功能。")]
        public Boolean Lv2Lv3Relation { get; set; }


        /// <summary>
        /// 第三级关联.
        /// </summary>
        [Category("Regulate")]
        [Description("三级四级关联功能。")]
        public Boolean Lv3Lv4Relation { get; set; }

        /// <summary>
        /// 第四级关联.
        /// </summary>
        [Category("Regulate")]
        [Description("四级五级关联功能。")]
        public Boolean Lv4Lv5Relation { get; set; }

        /// <summary>
        /// 第一级关联包装数量.
        /// </summary>
        [Category("Regulate")]
        [Description("一级关联包装数量。")]
        public Int32 Lv1GradePackageNumbers { get; set; }

        /// <summary>
        /// 第二级关联包装数量.
        /// </summary>
        [Category("Regulate")]
        [Description("二级关联包装数量。")]
        public Int32 Lv2GradePackageNumbers { get; set; }

        /// <summary>
        /// 第三级关联包装数量.
        /// </summary>
        [Category("Regulate")]
        [Description("三级关联包装数量。")]
        public Int32 Lv3GradePackageNumbers { get; set; }

        /// <summary>
        /// 第四级关联包装数量.
        /// </summary>
        [Category("Regulate")]
        [Description("四级关联包装数量。")]
        public Int32 Lv4GradePackageNumbers { get; set; }


        /// <summary>
        /// 第一级关联包装描述.
        /// </summary>
        [Category("Regulate")]
        [Description("一级关联包装描述。")]
        public String Lv1GradePackageReadme { get; set; } = "盒";

        /// <summary>
        /// 第二级关联描述.
        /// </summary>
        [Category("Regulate")]
        [Description("二级关联包装描述。")]
        public String Lv2GradePackageReadme { get; set; } = "箱";

        /// <summary>
        /// 第三级关联描述.
        /// </summary>
        [Category("Regulate")]
        [Description("三级关联包装描述。")]
        public String Lv3GradePackageReadme { get; set; } = "垛";

        /// <summary>
        /// 第四级关联描述.
        /// </summary>
        [Category("Regulate")]
        [Description("四级关联包装描述。")]
        public String Lv4GradePackageReadme { get; set; } = "箱";

        /// <summary>
        /// 第五级关联描述.
        /// </summary>
        [Category("Regulate")]
        [Description("五级关联包装描述。")]
        public String Lv5GradePackageReadme { get; set; } = "垛";

        /// <summary>
        /// 附加字段1.
        /// </summary>
        public String AdditionalFields1 { get; set; }

        /// <summary>
        /// 附加字段2.
        /// </summary>
        public String AdditionalFields2 { get; set; }

        /// <summary>
        /// 附加字段3.
        /// </summary>
        public String AdditionalFields3 { get; set; }

        #endregion

        #region Public Method

        /// <summary>
        /// Builds one line for each of five identity fields, then one 包装比例 line for each enabled
        /// relation in level order, so the result has between 5 and 9 lines. Null properties print
        /// as empty text, because string concatenation treats null as an empty string.
        /// </summary>
        public override string ToString()
        {
            var readme = new StringBuilder();
            // The identity lines are unconditional and appear even when every field is null or
            // empty.
            readme.AppendLine("工单序列：" + OrderSN);
            readme.AppendLine("工单编号：" + OrderNo);
            readme.AppendLine("批次编号：" + BatchNo);
            readme.AppendLine("产品代码：" + PRODUCT_ID);
            readme.AppendLine("产品名称：" + PRODUCT_NAME);
            // Relation N gates the line for level N: the count comes from LvNGradePackageNumbers
            // and the units read level N over level N+1. With default descriptions and
            // Lv1GradePackageNumbers = 20 this prints 包装比例：20[盒/箱].
            if (Lv1Lv2Relation)
            {
                readme.AppendLine(
                    $"包装比例：{Lv1GradePackageNumbers}[{Lv1GradePackageReadme}/{Lv2GradePackageReadme}]");
            }

            // Level 2 to 3: with the defaults and Lv2GradePackageNumbers = 10 the line reads
            // 包装比例：10[箱/垛].
            if (Lv2Lv3Relation)
            {
                readme.AppendLine(
                    $"包装比例：{Lv2GradePackageNumbers}[{Lv2GradePackageReadme}/{Lv3GradePackageReadme}]");
            }
            // Level 3 to 4 uses the default units 垛 and 箱, the reverse of the level 2 to 3 pair,
            // so changing one description does not change the other.
            if (Lv3Lv4Relation)
            {
                readme.AppendLine(
                    $"包装比例：{Lv3GradePackageNumbers}[{Lv3GradePackageReadme}/{Lv4GradePackageReadme}]");
            }

            // Level 4 to 5 pairs Lv4GradePackageReadme with Lv5GradePackageReadme, which default
            // to 箱 and 垛; with Lv4GradePackageNumbers = 4 the line reads 包装比例：4[箱/垛].
            if (Lv4Lv5Relation)
            {
                readme.AppendLine(
                    $"包装比例：{Lv4GradePackageNumbers}[{Lv4GradePackageReadme}/{Lv5GradePackageReadme}]");
            }


            // Every AppendLine adds Environment.NewLine, so the returned text ends with a line
            // break, which a caller joining summaries should allow for.
            return readme.ToString();
        }

        #endregion


    }
}
