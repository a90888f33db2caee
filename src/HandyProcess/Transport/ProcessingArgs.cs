namespace HandyProcess.Transport
{
    /// <summary>
    /// 过程参数
    /// </summary>
    public class ProcessingArgs
    {
        /// <summary>
        /// 请求类型
        /// </summary>
        public ProcessingType Type { get; set; }
        /// <summary>
        /// 请求数据
        /// </summary>
        public ProcessingData Data { get; set; }
    }
}
