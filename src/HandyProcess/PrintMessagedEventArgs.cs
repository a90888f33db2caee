using System;

namespace HandyProcess
{
    /// <summary>
    /// 打印事件
    /// </summary>
    public class PrintMessagedEventArgs : EventArgs
    {
        /// <summary>
        /// 打印消息构造函数
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="count">总数</param>
        public PrintMessagedEventArgs(int index,int count)
        {
            // Progress details for one print step: position Index out of Count, an optional Group
            // and Type, and a Value message; the numbers are fixed once built and only Value can
            // be set afterwards.
            Index = index;
            Count = count;
        }

        /// <summary>
        /// 打印消息构造函数
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="count">总数</param>
        /// <param name="group">分组</param>
        /// <param name="type">类型</param>
        public PrintMessagedEventArgs(int index, int count,int group = -1, int type = -1)
        {
            Index = index;
            Count = count;
            // This overload runs only when a third or fourth argument is passed, so -1 appears
            // only as the default for an omitted type, or for a group passed as a named argument.
            Group = group;
            Type = type;
        }

        /// <summary>
        /// 分组
        /// </summary>
        public int Group { get; private set; }
        /// <summary>
        /// 索引
        /// </summary>
        public int Index { get; private set; }
        /// <summary>
        /// 总数
        /// </summary>
        public int Count { get; private set; }
        /// <summary>
        /// 类型
        /// </summary>
        public int Type { get; private set; }
        /// <summary>
        /// 信息
        /// </summary>
        public string Value { get; set; }
    }
}
