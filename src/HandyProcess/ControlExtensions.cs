using DSkin.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
    public static class ControlExtensions
    {
        public static void InvokeData(this DSkinGridList control, string[] values, object color = null)
        {
            color = color ?? Color.Black;
            control.Invoke(new Action(() =>
            {
                var r = new DSkinGridListRow();
                var c = new DSkinGridListCell[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    c[i] = new DSkinGridListCell() { Text = values[i], ForeColor = (Color)color };
                }
                r.Cells.AddRange(c);
                control.Rows.Insert(0, r);
                if (control.Rows.Count > 1000)
                {
                    control.Rows.RemoveAt(control.Rows.Count - 1);
                }
            }));
        }

    }
}
