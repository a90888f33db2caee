
/*
 * Two queue priorities; Realtime has the higher underlying value.
 */
namespace HandyProcess.Transport
{
    /// <summary>
    /// 队列处理优先级
    /// </summary>
    public enum ProcessingPriority
    {
        Normal = 0,
        Realtime = 1
    }
}
