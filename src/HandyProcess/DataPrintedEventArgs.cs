/*
 * Carries a printed item's position, count, group and kind, with the printed text set afterwards.
 */
using System;

namespace HandyProcess;

public class DataPrintedEventArgs(int index, int count) : EventArgs {
    /// <summary>
    /// Only this overload gives Group and Type their -1 defaults; a plain two-argument call binds
    /// to the primary constructor and leaves both at 0.
    /// </summary>
    public DataPrintedEventArgs(int index, int count, int group = -1, int type = -1)
        : this(index, count) {
        Group = group;
        Type = type;
    }
    public int Group { get; private set; }
    public int Index { get; private set; } = index;
    public int Count { get; private set; } = count;
    public int Type { get; private set; }
    public string Value { get; set; }
}
