using System;

namespace HandyProcess
{
    /// <summary>
    /// 
    /// </summary>
    public class DataPrintEventArgs : EventArgs
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public DataPrintEventArgs(int index, int count)
        {
            this.Index = index;
            this.Count = count;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="group"></param>
        /// <param name="type"></param>
        public DataPrintEventArgs(int index, int count, int group = -1, int type = -1)
        {
            this.Index = index;
            this.Count = count;
            this.Group = group;
            this.Type = type;
        }

        /// <summary>
        /// 
        /// </summary>
        public int Group { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// 打印的数量
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public int Type { get; private set; }

        /// <summary>
        /// 指定打印打印结果返回该值表示绑定成功
        /// </summary>
        public string Value { get; set; }
    }
}
