// Stand-in for the DSkin skin library (a plain WinForms replacement): the element list box and the grid list.
// Both draw their items on one DirectUI surface, so a thousand rows cost no window handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DSkin.DirectUI;

namespace DSkin.Controls
{
    // Shows its Items one after another, top to bottom (left to right when Horizontal), with a scroll bar when they
    // overflow.
    public class DSkinListBox : Control, ISupportInitialize
    {
        private readonly ItemsView view;
        private readonly VScrollBar vbar = new VScrollBar { Dock = DockStyle.Right, Visible = false, Width = 14 };
        private readonly HScrollBar hbar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false, Height = 14 };
        private Orientation orientation = Orientation.Vertical;
        private double value;
        private bool seekValue;
        private bool layingOut;
        private int offset;

        public DSkinListBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            Padding = new Padding(1);
            view = new ItemsView(this) { Dock = DockStyle.Fill };
            Controls.AddRange(new Control[] { view, vbar, hbar });
            vbar.ValueChanged += (s, e) => ScrollTo(vbar.Value);
            hbar.ValueChanged += (s, e) => ScrollTo(hbar.Value);
            view.SizeChanged += (s, e) => LayoutItems();
            view.MouseWheel += (s, e) => ScrollTo(offset - e.Delta / 120 * 40);
        }

        public DuiControlCollection Items => view.Controls;

        public Borders Borders { get; } = new Borders();
        public ScrollBarLook InnerScrollBar { get; } = new ScrollBarLook();
        public int ScrollBarWidth { get; set; }
        public bool SmoothScroll { get; set; }
        public bool EnabledFloat { get; set; }
        public bool MultiSelect { get; set; }
        public SelectionModes SelectionMode { get; set; }
        public Color SelectedItemBackColor { get; set; }
        public Color SelectedItemForeColor { get; set; }

        public Orientation Orientation
        {
            get => orientation;
            set
            {
                orientation = value;
                offset = 0;
                LayoutItems();
            }
        }

        // The scroll position from 0 (start) to 1 (end).
        public double Value
        {
            get => value;
            set
            {
                this.value = value;
                seekValue = true;
                LayoutItems();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private void ScrollTo(int position)
        {
            if (!layingOut && position != offset)
            {
                offset = position;
                LayoutItems();
            }
        }

        private void LayoutItems()
        {
            if (layingOut || view == null)
            {
                return;
            }
            layingOut = true;
            bool vertical = orientation == Orientation.Vertical;
            int extent = 0;
            foreach (DuiBaseControl item in Items.List.FindAll(i => i.Visible))
            {
                extent += vertical ? item.Height + item.Margin.Vertical : item.Width + item.Margin.Horizontal;
            }
            ScrollBar bar = vertical ? (ScrollBar)vbar : hbar;
            (vertical ? (ScrollBar)hbar : vbar).Visible = false;
            int viewport = vertical ? view.Height : view.Width;
            bar.Visible = extent > viewport && view.Height > 0;
            int max = Math.Max(0, extent - viewport);
            offset = seekValue ? (int)Math.Round(max * Math.Max(0, Math.Min(1, value))) : Math.Max(0, Math.Min(max, offset));
            seekValue = false;
            ScrollBars.Set(bar, extent, viewport, offset, 20);
            int pos = -offset;
            foreach (DuiBaseControl item in Items.List.FindAll(i => i.Visible))
            {
                Padding m = item.Margin;
                item.Location = vertical ? new Point(m.Left, pos + m.Top) : new Point(pos + m.Left, m.Top);
                pos += vertical ? item.Height + m.Vertical : item.Width + m.Horizontal;
            }
            view.Invalidate();
            layingOut = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Borders.Draw(e.Graphics, ClientRectangle);
        }

        private sealed class ItemsView : DuiBaseControl
        {
            private readonly DSkinListBox owner;

            public ItemsView(DSkinListBox owner)
            {
                this.owner = owner;
            }

            internal override void ChildAdded(DuiBaseControl child)
            {
                base.ChildAdded(child);
                owner.LayoutItems();
            }

            internal override void ChildRemoved(DuiBaseControl child)
            {
                base.ChildRemoved(child);
                child.Dispose();
                owner.LayoutItems();
            }

            internal override void ChildResized()
            {
                owner.LayoutItems();
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                Focus();
                base.OnMouseDown(e);
            }
        }
    }

    internal static class ScrollBars
    {
        // Sets a bar for content of the given extent shown through the viewport, scrolled to offset.
        public static void Set(ScrollBar bar, int extent, int viewport, int offset, int smallChange)
        {
            bar.LargeChange = Math.Max(1, viewport);
            bar.SmallChange = smallChange;
            bar.Maximum = Math.Max(0, extent - 1);
            bar.Value = Math.Min(offset, bar.Maximum);
        }
    }

    public class DSkinGridListColumn
    {
        // The header text.
        public string Name { get; set; }

        public string DataPropertyName { get; set; }

        public int Width { get; set; } = 100;

        // A DSkinGridListCellTemplate type, made once per row and shown in this column's cell.
        public Type CellTemplate { get; set; }
    }

    public class DSkinGridListCell
    {
        private string text;

        public string Text { get => text ?? Value?.ToString() ?? ""; set => text = value; }

        public Color ForeColor { get; set; }

        public object Value { get; set; }

        public DSkinGridListRow DSkinGridListRow { get; internal set; }
    }

    public class DSkinGridListRow
    {
        internal readonly List<DSkinGridListCellTemplate> Templates = new List<DSkinGridListCellTemplate>();

        public DSkinGridListRow()
        {
            Cells = new GridListCollection<DSkinGridListCell>(c => c.DSkinGridListRow = this, c => { });
        }

        public GridListCollection<DSkinGridListCell> Cells { get; }
    }

    // A list that tells its owner about each item added or removed (grid columns, rows and cells).
    public class GridListCollection<T> : Collection<T>
    {
        private readonly Action<T> added;
        private readonly Action<T> removed;

        internal GridListCollection(Action<T> added, Action<T> removed)
        {
            this.added = added;
            this.removed = removed;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            removed(item);
        }

        protected override void ClearItems()
        {
            var items = new List<T>(this);
            base.ClearItems();
            items.ForEach(removed);
        }
    }

    // A table: a header of column names over rows of cells. A cell shows its text, or an instance of its column's
    // CellTemplate. Setting DataSource fills the rows from the list's items by property name.
    public class DSkinGridList : Control, ISupportInitialize
    {
        private readonly Header header;
        private readonly GridView view;
        private readonly VScrollBar vbar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private readonly HScrollBar hbar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
        private object dataSource;
        private int rowHeight = 40;
        private bool filling;
        private bool layingOut;
        private int vOffset;
        private int hOffset;

        public DSkinGridList()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Padding = new Padding(1);
            Columns = new GridListCollection<DSkinGridListColumn>(c => ColumnsChanged(), c => ColumnsChanged());
            Rows = new GridListCollection<DSkinGridListRow>(RowAdded, RowRemoved);
            view = new GridView(this) { Dock = DockStyle.Fill };
            header = new Header(this) { Dock = DockStyle.Top, Height = 30 };
            Controls.AddRange(new Control[] { view, header, vbar, hbar });
            vbar.ValueChanged += (s, e) => ScrollTo(hOffset, vbar.Value);
            hbar.ValueChanged += (s, e) => ScrollTo(hbar.Value, vOffset);
            view.SizeChanged += (s, e) => LayoutRows();
            view.MouseWheel += (s, e) => ScrollTo(hOffset, vOffset - e.Delta / 120 * rowHeight);
            foreach (DuiButton b in new[] { BackPageButton, FirstPageButton, GoPageButton, LastPageButton, NextPageButton })
            {
                b.Visible = false;
            }
        }

        public event EventHandler<AcceptTaskEventArgs> AcceptTask;

        public GridListCollection<DSkinGridListColumn> Columns { get; }

        public GridListCollection<DSkinGridListRow> Rows { get; }

        // A list of objects; each becomes a row whose cells read the columns' DataPropertyName (a property or field;
        // a missing one gives an empty cell).
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                filling = true;
                Rows.Clear();
                foreach (object item in value as IEnumerable ?? new object[0])
                {
                    var row = new DSkinGridListRow();
                    foreach (DSkinGridListColumn column in Columns)
                    {
                        Type type = item?.GetType();
                        string name = column.DataPropertyName ?? "";
                        object v = type?.GetProperty(name) != null ? type.GetProperty(name).GetValue(item,
                            null) : type?.GetField(name)?.GetValue(item);
                        row.Cells.Add(new DSkinGridListCell { Value = v });
                    }
                    Rows.Add(row);
                }
                filling = false;
                vOffset = 0;
                LayoutRows();
            }
        }

        public int RowHeight
        {
            get => rowHeight;
            set
            {
                rowHeight = Math.Max(1, value);
                LayoutRows();
            }
        }

        public int ColumnHeight { get => header.Height; set => header.Height = value; }

        public DSkinGridListRow SelectedItem { get; set; }
        public Font HeaderFont { get; set; }
        public Color GridLineColor { get; set; } = Color.Silver;
        public Color DoubleItemsBackColor { get; set; } = Color.FromArgb(245, 245, 245);
        public Borders Borders { get; } = new Borders();
        public bool EnabledOrder { get; set; }
        public bool EnablePage { get; set; }
        public ScrollBarLook HScrollBar { get; } = new ScrollBarLook();
        public ScrollBarLook VScrollBar { get; } = new ScrollBarLook();
        public DuiButton BackPageButton { get; } = new DuiButton();
        public DuiButton FirstPageButton { get; } = new DuiButton();
        public DuiButton GoPageButton { get; } = new DuiButton();
        public DuiButton LastPageButton { get; } = new DuiButton();
        public DuiButton NextPageButton { get; } = new DuiButton();

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // The editable cell last clicked: it takes the keys typed into the grid.
        internal EditableTemplate Editing;

        internal void RaiseAcceptTask(string task, object data)
        {
            AcceptTask?.Invoke(this, new AcceptTaskEventArgs(task, data));
        }

        private void ColumnsChanged()
        {
            bool wasFilling = filling;
            filling = true;
            foreach (DSkinGridListRow row in Rows)
            {
                RowRemoved(row);
                RowAdded(row);
            }
            filling = wasFilling;
            LayoutRows();
        }

        // Makes the row's templates, one per column that has a CellTemplate.
        private void RowAdded(DSkinGridListRow row)
        {
            for (int c = 0; c < Columns.Count; c++)
            {
                if (Columns[c].CellTemplate == null)
                {
                    continue;
                }
                while (row.Cells.Count <= c)
                {
                    row.Cells.Add(new DSkinGridListCell());
                }
                var template = (DSkinGridListCellTemplate)Activator.CreateInstance(Columns[c].CellTemplate);
                template.Grid = this;
                template.Column = c;
                template.DSkinGridListCell = row.Cells[c];
                row.Templates.Add(template);
                view.Controls.Add(template);
            }
            LayoutRows();
        }

        private void RowRemoved(DSkinGridListRow row)
        {
            foreach (DSkinGridListCellTemplate t in row.Templates)
            {
                view.Controls.RemoveAt(view.Controls.List.IndexOf(t));
                t.Dispose();
            }
            row.Templates.Clear();
            SelectedItem = SelectedItem == row ? null : SelectedItem;
            LayoutRows();
        }

        private int ColumnLeft(int index)
        {
            int x = 0;
            for (int i = 0; i < index && i < Columns.Count; i++)
            {
                x += Columns[i].Width;
            }
            return x;
        }

        private void ScrollTo(int h, int v)
        {
            if (!layingOut && (h != hOffset || v != vOffset))
            {
                hOffset = h;
                vOffset = v;
                LayoutRows();
            }
        }

        private void LayoutRows()
        {
            if (filling || layingOut || view == null)
            {
                return;
            }
            layingOut = true;
            int width = ColumnLeft(Columns.Count), height = Rows.Count * rowHeight;
            vbar.Visible = height > view.Height && view.Height > 0;
            hbar.Visible = width > view.Width && view.Width > 0;
            vbar.Visible = height > view.Height && view.Height > 0;
            vOffset = Math.Max(0, Math.Min(height - view.Height, vOffset));
            hOffset = Math.Max(0, Math.Min(width - view.Width, hOffset));
            ScrollBars.Set(vbar, height, view.Height, vOffset, rowHeight);
            ScrollBars.Set(hbar, width, view.Width, hOffset, rowHeight);
            for (int r = 0; r < Rows.Count; r++)
            {
                foreach (DSkinGridListCellTemplate t in Rows[r].Templates)
                {
                    t.Size = t is EditableTemplate ? new Size(Columns[t.Column].Width, rowHeight) : t.Size;
                    t.Location = new Point(ColumnLeft(t.Column) - hOffset, r * rowHeight + (rowHeight - t.Height) / 2 - vOffset);
                }
            }
            header.Invalidate();
            view.Invalidate();
            layingOut = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Borders.Draw(e.Graphics, ClientRectangle);
        }

        private void PaintRows(Graphics g, int viewHeight)
        {
            int right = ColumnLeft(Columns.Count) - hOffset;
            using (var line = new Pen(GridLineColor))
            {
                for (int r = vOffset / rowHeight; r < Rows.Count && r * rowHeight < vOffset + viewHeight; r++)
                {
                    DSkinGridListRow row = Rows[r];
                    int x = -hOffset, y = r * rowHeight - vOffset;
                    Color back = row == SelectedItem ? Color.FromArgb(204, 232,
                        255) : r % 2 == 1 ? DoubleItemsBackColor : Color.Transparent;
                    SkinPaint.Button(g, new Rectangle(x, y, right - x, rowHeight), 0, back, Color.Empty, 0);
                    for (int c = 0; c < Columns.Count; c++)
                    {
                        if (Columns[c].CellTemplate == null && c < row.Cells.Count)
                        {
                            DSkinGridListCell cell = row.Cells[c];
                            SkinPaint.Text(g, cell.Text, Font, cell.ForeColor.IsEmpty ? ForeColor : cell.ForeColor,
                                new RectangleF(x + 4, y, Columns[c].Width - 8,
                                    rowHeight), ContentAlignment.MiddleCenter, TextRenderingHint.AntiAliasGridFit, false);
                        }
                        x += Columns[c].Width;
                        g.DrawLine(line, x - 1, y, x - 1, y + rowHeight);
                    }
                    g.DrawLine(line, -hOffset, y + rowHeight - 1, right, y + rowHeight - 1);
                }
            }
        }

        private void PaintHeader(Graphics g, int width, int height)
        {
            using (var b = new SolidBrush(Color.FromArgb(235, 235, 235)))
            using (var line = new Pen(GridLineColor))
            {
                g.FillRectangle(b, 0, 0, width, height);
                int x = -hOffset;
                foreach (DSkinGridListColumn column in Columns)
                {
                    SkinPaint.Text(g, column.Name, HeaderFont ?? Font, ForeColor, new RectangleF(x + 4, 0, column.Width - 8, height),
                        ContentAlignment.MiddleCenter, TextRenderingHint.AntiAliasGridFit, false);
                    x += column.Width;
                    g.DrawLine(line, x - 1, 0, x - 1, height);
                }
                g.DrawLine(line, 0, height - 1, width, height - 1);
            }
        }

        private sealed class Header : Control
        {
            private readonly DSkinGridList grid;

            public Header(DSkinGridList grid)
            {
                this.grid = grid;
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                grid.PaintHeader(e.Graphics, Width, Height);
            }
        }

        private sealed class GridView : DuiBaseControl
        {
            private readonly DSkinGridList grid;

            public GridView(DSkinGridList grid)
            {
                this.grid = grid;
            }

            internal override void PaintContent(Graphics g)
            {
                grid.PaintRows(g, Height);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                Focus();
                int r = (e.Y + grid.vOffset) / grid.rowHeight;
                grid.SelectedItem = r < grid.Rows.Count ? grid.Rows[r] : null;
                grid.Editing = null;
                Invalidate();
                base.OnMouseDown(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                base.OnKeyPress(e);
                grid.Editing?.TypeKey(e);
            }
        }
    }

    // The base of a grid cell's content: it knows its cell and sends tasks to the grid's AcceptTask.
    public class DSkinGridListCellTemplate : DuiBaseControl
    {
        internal DSkinGridList Grid;
        internal int Column;

        public DSkinGridListCell DSkinGridListCell { get; set; }

        public void SendTask(string task, object data)
        {
            Grid?.RaiseAcceptTask(task, data);
        }
    }

    // A cell template that fills its cell and shows its text. Once clicked, the keys typed into the grid edit the
    // text (backspace deletes the last character); a key that OnKeyPress marks handled is left out.
    public class EditableTemplate : DSkinGridListCellTemplate
    {
        internal void TypeKey(KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        internal override void ElementClicked()
        {
            if (Grid != null)
            {
                Grid.Editing = this;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || DSkinGridListCell == null || (char.IsControl(e.KeyChar) && e.KeyChar != '\b'))
            {
                return;
            }
            string text = DSkinGridListCell.Text;
            text = e.KeyChar == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + e.KeyChar;
            DSkinGridListCell.Text = text;
            DSkinGridListCell.Value = text;
            Repaint();
        }

        internal override void PaintContent(Graphics g)
        {
            SkinPaint.Text(g, DSkinGridListCell?.Text, Font, ForeColor, new RectangleF(4, 0, Width - 8, Height),
                ContentAlignment.MiddleLeft, TextRenderingHint.AntiAliasGridFit, false);
        }
    }
}
