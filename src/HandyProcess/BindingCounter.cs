namespace HandyProcess
{
    public class BindingCounter
    {
        /// <summary>
        /// 第一级解码次数
        /// </summary>
        public int Lv1AllCounter;

        /// <summary>
        /// 第一级解码成功次数
        /// </summary>
        public int Lv1_OKCounter;

        /// <summary>
        /// 第一级解码失败次数
        /// </summary>
        public int Lv1_NGCounter;

        /// <summary>
        /// 商品数
        /// </summary>
        public int GoodsCounter;

        /// <summary>
        /// 打印数
        /// </summary>
        public int PrinterCounter;

        /// <summary>
        /// 第一级数
        /// </summary>
        public int Lv1Counter;

        /// <summary>
        /// 第二级数
        /// </summary>
        public int Lv2Counter;

        /// <summary>
        /// 复位统计数
        /// </summary>
        public void Clear()
        {
            Lv1AllCounter = 0;
            Lv1_OKCounter = 0;
            Lv1_NGCounter = 0;
            GoodsCounter = 0;
            PrinterCounter = 0;
            Lv1Counter = 0;
            Lv2Counter = 0;
        }
    }
}
