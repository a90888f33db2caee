namespace HandyProcess.Transport
{
    /// <summary>
    /// 过程结果
    /// </summary>
    public class ProcessingResult
    {
        /// <summary>
        /// 成功标志
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 结果消息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 返回数据
        /// </summary>
        public ProcessingData Data { get; set; }
    }
}
