/*
 * Carries a checked item's fixed position, value and group, while handlers fill in the result and
 * message.
 */
using System;

namespace HandyProcess;

public class DataCheckedEventArgs<T>(int index, T value, int group = -1) : EventArgs {
    /// <summary>
    /// Defaults to -1 when no group is passed.
    /// </summary>
    public int Group { get; private set; } = group;
    public int Index { get; private set; } = index;
    public T Value { get; private set; } = value;
    /// <summary>
    /// 记录数据有效性检查结果
    /// </summary>
    public bool Result { get; set; } = false;
    public string Message { get; set; } = "";
}
