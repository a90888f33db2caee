/*
 * Pairs a success flag with a message; the parameterless constructor leaves Result false and
 * Message null until they are set.
 */
namespace HandyProcess
{
    public class LoadingResult
    {
        public LoadingResult()
        {

        }
        public LoadingResult(bool result, string message) : this()
        {
            this.Result = result;
            this.Message = message;
        }
        /// <summary>
        /// 结果 true surcess，false fail
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 输出的消息
        /// </summary>
        public string Message { get; set; }

    }
}
