/*
 * Carries one binding record to OnDataBindingEvent subscribers: the group flag, the running index,
 * the child codes and the parent code. BindingJob fills these from a queued record. Message
 * defaults to "OK" when the caller gives none. The values are read-only once built.
 */
using System;

namespace HandyProcess
{
    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataBindingEventArgs<T> : EventArgs
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="group"></param>
        /// <param name="index"></param>
        /// <param name="values"></param>
        /// <param name="parent"></param>
        /// <param name="message"></param>
        public DataBindingEventArgs(int group, int index, T values, string parent, string message = "OK")
        {
            // All properties have private setters, so these assignments are the only place the
            // record is filled.
            this.Group = group;
            this.Index = index;
            this.Subcode = values;
            this.Parentcode = parent;
            this.Message = message;
        }

        /// <summary>分组值</summary>
        public int Group { get; private set; }

        /// <summary>第几个</summary>
        public int Index { get; private set; }

        /// <summary>上载值</summary>
        public T Subcode { get; private set; }

        /// <summary>父码内容</summary>
        public string Parentcode { get; private set; }

        /// <summary>数据绑定状态</summary>
        public string Message { get; private set; }
    }
}
