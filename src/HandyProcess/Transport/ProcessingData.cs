namespace HandyProcess.Transport
{
    /// <summary>
    /// 过程数据
    /// </summary>
    public class ProcessingData
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 数据值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 旧码
        /// </summary>
        public string OldData { get; set; }
        /// <summary>
        /// 新码
        /// </summary>
        public string NewData { get; set; }
        /// <summary>
        /// 集合
        /// </summary>
        public string[] Codes { get; set; }
    }
}
