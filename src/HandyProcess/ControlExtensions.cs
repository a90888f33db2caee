/*
 * Adds a row of text cells to the top of a DSkinGridList by running the work on the control's
 * thread through Invoke, and keeps the grid at no more than 1000 rows.
 */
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
            // A null color becomes black; a value that is not a Color throws InvalidCastException
            // when the cells are built.
            color = color ?? Color.Black;
            control.Invoke(new Action(() =>
            {
                var row = new DSkinGridListRow();
                var cells = new DSkinGridListCell[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    cells[i] = new DSkinGridListCell() { Text = values[i], ForeColor = (Color)color };
                }
                row.Cells.AddRange(cells);
                control.Rows.Insert(0, row);
                // New rows go on top, so the bottom row is the oldest one removed.
                if (control.Rows.Count > 1000)
                {
                    control.Rows.RemoveAt(control.Rows.Count - 1);
                }
            }));
        }

    }
}
