/*
 * Holds the data a check subscriber must judge, plus the verdict it writes back. BindingProcess
 * builds one per completed camera group and reads Result after raising the event. Result starts
 * false, so a check that no handler approves counts as a rejection. Group defaults to -1 when not
 * given.
 */
using System;

namespace HandyProcess
{
    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataCheckEventArgs<T> : EventArgs
    {
        //构造函数
        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <param name="group"></param>
        public DataCheckEventArgs(int index, T value, int group = -1)
        {
            this.Group = group;
            this.Index = index;
            this.Value = value;
            // The false default decides the outcome whenever no subscriber sets Result.
            this.Result = false;
            this.Message = "";
        }

        /// <summary>分组值</summary>
        public int Group { get; private set; }

        /// <summary>第几个</summary>
        public int Index { get; private set; }

        /// <summary>上载值</summary>
        public T Value { get; private set; }

        /// <summary>通过标记</summary>
        public bool Result { get; set; }

        /// <summary>检查信息</summary>
        public string Message { get; set; }
    }
}
