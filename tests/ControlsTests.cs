/*
 * Drives the list box helpers, the grid list and its cell templates, the tab item and the
 * hover-aware button and picture, each on a fresh control placed by Input.Host, then reads back
 * what the controls hold. Each test acts through the public calls or through clicks and key
 * presses raised on a control, and asserts on the child elements' text, colour, visibility and
 * position. Elements turns a DirectUI collection into a list for LINQ. Surface finds the one
 * element surface of a list box or grid, and click points are computed on that surface from
 * element coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DSkin.Controls;
using DSkin.DirectUI;
using ICPSystem.Controls;
using Xunit;

namespace HandyProcess.Tests
{
    /// <summary> 列表、表格、选项与控件库: each used on the host a caller supplies. </summary>
    public class ControlsTests : OpenForms
    {
        /// <summary>
        /// Copies the collection by index into a new list so LINQ can be used on it; the list is a
        /// snapshot, so items added or removed later do not show in it, though the element objects
        /// in it are the live ones.
        /// </summary>
        private static List<DuiBaseControl> Elements(DuiControlCollection items) =>
            Enumerable.Range(0, items.Count).Select(i => items[i]).ToList();

        /// <summary> The element surface of a list box or grid: the real control its items live on. </summary>
        private static DuiBaseControl Surface(Control list) => list.Controls.OfType<DuiBaseControl>().Single();

        /// <summary>
        /// Defaults to 400×300 at (10, 10); the control is hosted before it is returned, so every
        /// helper under test receives an already placed list box.
        /// </summary>
        private static DSkinListBox ListBox(int width = 400, int height = 300)
        {
            var list = new DSkinListBox { Location = new Point(10, 10), Size = new Size(width, height) };
            Input.Host(list);
            return list;
        }

        /// <summary>
        /// Each row gives a counter kind, the caption labels it should show and the tag=value
        /// labels it should show, both joined by '|'; the numbers fed to the Set call are parsed
        /// from that same counts string, so they must come back unchanged.
        /// </summary>
        [Theory]
        [InlineData("case", "每箱产品数量：|当前箱中盒数：", "total=24|current=7")]
        [InlineData("scan", "总数量：|成功数量：|失败数量：", "total=100|success=98|failure=2")]
        [InlineData("bind", "盒码数量：|箱码数量：|当前盒码数量：", "sub=240|parent=10|current=4")]
        [InlineData("print", "码包总数量：|码包可用数量：|码包已用数量：", "total=5000|usable=4200|used=800")]
        public void CounterTilesShowTheirCountsAndTakeUpdates(string kind, string captions, string counts)
        {
            DSkinListBox list = ListBox(1000, 280);
            var counter = new ListBoxCounter(list);
            // Takes the part after '=' in each pair, e.g. "total=24|current=7" gives values [24,
            // 7].
            int[] values = counts.Split('|').Select(c => int.Parse(c.Split('=')[1])).ToArray();

            // The case counter takes two numbers and the other three take three; the key "k" must
            // match between each Add and Set call.
            switch (kind)
            {
                case "case": counter.AddCaseItems("k", "装箱"); counter.SetCaseItems("k", values[0], values[1]); break;
                case "scan": counter.AddScanItems("k", "扫码"); counter.SetScanItems("k", values[0], values[1], values[2]); break;
                case "bind": counter.AddBindItems("k", "关联"); counter.SetBindItems("k", values[0], values[1], values[2]); break;
                case "print": counter.AddPrintItems("k", "打印"); counter.SetPrintItems("k", values[0], values[1], values[2]); break;
            }

            // One Add call must produce exactly one tile, with its labels as the tile's children.
            DuiBaseControl tile = Assert.Single(Elements(list.Items));
            List<DuiBaseControl> labels = Elements(tile.Controls);
            Assert.Equal(Orientation.Horizontal, list.Orientation);
            // Captions are the labels whose text ends with the full-width colon, in child order.
            Assert.Equal(captions, string.Join("|", labels.Where(l => l.Text.EndsWith("：")).Select(l => l.Text)));
            // Value labels are picked by a non-empty Tag, which names the count while Text shows
            // it, so "total=24" checks both which label got the value and the number shown. A null
            // Tag also passes this filter, so the expected string holds only if caption labels
            // carry an empty-string Tag.
            Assert.Equal(counts, string.Join("|", labels.Where(l => (string)l.Tag != "").Select(l => l.Tag + "=" + l.Text)));
        }

        /// <summary>
        /// Each row gives a level and the RGB the message line must take; level 9 on the logger
        /// expects black, and the record is checked only at levels 3 and 4.
        /// </summary>
        [Theory]
        [InlineData("logger", 0, 34, 132, 255)]
        [InlineData("logger", 3, 255, 150, 0)]
        [InlineData("logger", 4, 253, 92, 63)]
        [InlineData("logger", 9, 0, 0, 0)]
        [InlineData("record", 3, 255, 150, 0)]
        [InlineData("record", 4, 253, 92, 63)]
        public void LogLinesAreColouredByLevel(string kind, int level, int r, int g, int b)
        {
            DSkinListBox list = ListBox();

            // The logger takes a time string before the text; the record takes only the text and
            // the level.
            if (kind == "logger")
                new ListBoxLogger(list).AddSubItems("08:00:00", "扫码成功", level);
            else
                new ListBoxRecord(list).AddSubItems("扫码成功", level);

            // The message is read from the DuiTextBox that Find returns among the single item's
            // children.
            DuiBaseControl line = Assert.Single(Elements(list.Items)).Controls.Find(c => c is DuiTextBox);
            Assert.Equal("扫码成功", line.Text);
            // Comparing ToArgb values rather than Color values avoids a mismatch between a named
            // colour and one built from ARGB, since Color equality also compares how the colour
            // was made.
            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), line.ForeColor.ToArgb());
        }

        [Theory]
        [InlineData("logger")]
        [InlineData("record")]
        public void LogKeepsTheLast1000LinesScrolledToTheEnd(string kind)
        {
            DSkinListBox list = ListBox();
            // Only one of logger and record is non-null, so the null-conditional calls in the loop
            // feed just the kind under test.
            ListBoxLogger logger = kind == "logger" ? new ListBoxLogger(list) : null;
            ListBoxRecord record = kind == "record" ? new ListBoxRecord(list) : null;

            for (int i = 0; i < 1003; i++)
            {
                // No level is passed here, so the logger's default level is the one used.
                logger?.AddSubItems("08:00:00", "line " + i);
                record?.AddSubItems("line " + i);
            }

            List<DuiBaseControl> lines = Elements(list.Items);
            Func<DuiBaseControl, string> text = item => item.Controls.Find(c => c is DuiTextBox).Text;
            Assert.Equal(1000, lines.Count);
            Assert.Equal("line 3", text(lines.First()));
            Assert.Equal("line 1002", text(lines.Last()));
            // Scrolled to the end means the newest line lies wholly inside the surface, with its
            // top between 0 and the surface height less its own height, while the oldest line sits
            // above the surface with a negative bottom.
            int height = Surface(list).Height;
            Assert.InRange(lines.Last().Top, 0, height - lines.Last().Height);
            Assert.True(lines.First().Bottom < 0, "the list is not scrolled to the end");
        }

        /// <summary>
        /// Items are kept in the order group A, A-1, A-2, group B, B-1; sub items go under the
        /// group added last. Groups start unfolded, and each click toggles only its own group's
        /// items, e.g. folding A gives "1|0|0|1|1", folding B then hides B-1, and unfolding A again
        /// leaves B-1 hidden.
        /// </summary>
        [Fact]
        public void TaskGroupsShowTheirCountsAndFoldAndUnfoldTheirItemsOnClick()
        {
            DSkinListBox list = ListBox();
            var tasks = new ListBoxTaskList(list);
            tasks.AddTaskGroup("任务A", "open", 2, 5);
            tasks.AddSubItems("A-1");
            tasks.AddSubItems("A-2");
            tasks.AddTaskGroup("任务B", "open", 1, 1);
            tasks.AddSubItems("B-1");
            List<DuiBaseControl> items = Elements(list.Items);
            // Visibility is read afresh on each call, one digit per item in list order.
            Func<string> shown = () => string.Join("|", items.Select(i => i.Visible ? "1" : "0"));
            // The click lands 5 px inside the group's top-left corner on the surface.
            Action<DuiBaseControl> click = group => Input.Click(Surface(list), new Point(group.Left + 5, group.Top + 5));

            // Group text is indented by four spaces and shows the two counts given to AddTaskGroup
            // as (2/5).
            Assert.Equal("    任务A(2/5)", items[0].Text);
            click(items[0]);
            Assert.Equal("1|0|0|1|1", shown());
            click(items[3]);
            Assert.Equal("1|0|0|1|0", shown());
            click(items[0]);
            Assert.Equal("1|1|1|1|0", shown());
        }

        /// <summary>
        /// The newest row goes to row 0, and only 1000 rows are kept: after 1003 calls, codes 0 to
        /// 2 are gone, so the last row, 999, holds "code 3". Rows added without a colour must be
        /// black.
        /// </summary>
        [Fact]
        public void InvokeDataPutsAColouredRowOnTopAndKeeps1000()
        {
            var grid = new DSkinGridList { Size = new Size(400, 300) };
            grid.Columns.Add(new DSkinGridListColumn { Name = "条码" });
            grid.Columns.Add(new DSkinGridListColumn { Name = "结果" });
            Input.Host(grid);

            for (int i = 0; i < 1002; i++)
                grid.InvokeData(new[] { "code " + i, "OK" });
            grid.InvokeData(new[] { "code 1002", "NG" }, Color.Red);

            Assert.Equal(1000, grid.Rows.Count);
            Assert.Equal(new[] { "code 1002", "NG" }, grid.Rows[0].Cells.Select(c => c.Text));
            Assert.All(grid.Rows[0].Cells, c => Assert.Equal(Color.Red, c.ForeColor));
            Assert.All(grid.Rows[1].Cells, c => Assert.Equal(Color.Black, c.ForeColor));
            Assert.Equal("code 3", grid.Rows[999].Cells[0].Text);
        }

        /// <summary> A grid on a shown form: an Id column and a column of the template, over rows with Ids 11 and 22. </summary>
        private static DSkinGridList Grid(Type template, List<string> tasks = null)
        {
            var grid = new DSkinGridList { Size = new Size(600, 300) };
            grid.Columns.Add(new DSkinGridListColumn { Name = "编号", DataPropertyName = "Id", Width = 60 });
            grid.Columns.Add(new DSkinGridListColumn { Name = "操作", DataPropertyName = "Count", Width = 240, CellTemplate = template });
            // Records "TaskName:data"; when the data is a row it is written as "row " plus the
            // row's first cell value. With tasks null the handler records nothing.
            grid.AcceptTask += (s, e) => tasks?.Add(e.TaskName + ":" + (e.Data is DSkinGridListRow row ? "row " + row.Cells[0].Value : e.Data));
            Input.Host(grid);
            // The two anonymous rows bind to the columns by DataPropertyName, so the Count column
            // shows the strings "5" and "7".
            grid.DataSource = new[] { new { Id = 11, Count = "5" }, new { Id = 22, Count = "7" } }.ToList();
            return grid;
        }

        /// <summary>
        /// Cast throws if any child of the surface is not a cell template, and Single throws unless
        /// exactly one template belongs to the given row.
        /// </summary>
        private static DuiBaseControl Template(DSkinGridList grid, int row) =>
            Elements(Surface(grid).Controls).Cast<DSkinGridListCellTemplate>().Single(t => t.DSkinGridListCell.DSkinGridListRow == grid.Rows[row]);

        /// <summary>
        /// Tasks are expected in the order of the template's child buttons, clicked on row 1 (Id
        /// 22); GridListPackage sends the row itself, hence "row 22", while the others send data
        /// that prints as 22.
        /// </summary>
        [Theory]
        [InlineData(typeof(GridListEditDelete), "Edit:22|Delete:22")]
        [InlineData(typeof(GridListDelete), "Delete:22")]
        [InlineData(typeof(GridListDeleteExport), "Delete:22|Export:22")]
        [InlineData(typeof(GridListExport), "Edit:22|Export:22|Delete:22")]
        [InlineData(typeof(GridListComplete), "Upload:22|Delete:22|Complete:22")]
        [InlineData(typeof(GridListPackage), "Import:row 22")]
        public void CellButtonsSendTheirTasksWithTheRowsData(Type template, string expected)
        {
            var tasks = new List<string>();
            DSkinGridList grid = Grid(template, tasks);
            DuiBaseControl cell = Template(grid, 1);

            // Button coordinates are relative to their cell, so the cell's position is added to
            // click 5 px inside each button's corner; each button is clicked once.
            foreach (DuiBaseControl button in Elements(cell.Controls))
                Input.Click(Surface(grid), new Point(cell.Left + button.Left + 5, cell.Top + button.Top + 5));

            Assert.Equal(expected, string.Join("|", tasks));
        }

        /// <summary>
        /// The cell starts as "5": a digit is appended ("58"), a backspace leaves "", and a letter,
        /// '.' or '-' is refused, leaving "5".
        /// </summary>
        [Theory]
        [InlineData('8', "58")]
        [InlineData('\b', "")]
        [InlineData('a', "5")]
        [InlineData('.', "5")]
        [InlineData('-', "5")]
        public void EditableCellTakesOnlyDigitsAndBackspace(char key, string text)
        {
            DSkinGridList grid = Grid(typeof(GridListEditable));
            DuiBaseControl cell = Template(grid, 0);

            // The click into row 0's template comes first; the key press is then raised on the
            // surface and must reach that cell.
            Input.Click(Surface(grid), new Point(cell.Left + 5, cell.Top + 5));
            Input.Raise(Surface(grid), "OnKeyPress", new KeyPressEventArgs(key));

            // The text is read from the grid's own second cell, so an edit counts only once it is
            // written back to the cell.
            Assert.Equal(text, grid.Rows[0].Cells[1].Text);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TabItemPaintsItsSelectedOrNormalLook(bool selected)
        {
            // Solid orange and gray fills let the drawn pixel show which of the two images was
            // painted.
            var selectedImage = new Bitmap(30, 30);
            var normalImage = new Bitmap(30, 30);
            using (Graphics g = Graphics.FromImage(selectedImage))
                g.Clear(Color.Orange);
            using (Graphics g = Graphics.FromImage(normalImage))
                g.Clear(Color.Gray);
            var item = new CustomTabItem { SelectedImage = selectedImage, NormaledImage = normalImage, Selected = selected };
            Input.Host(item);

            var bitmap = new Bitmap(item.Width, item.Height);
            // The pixel at x 15, half the item's height, must fall inside the painted 30×30 image
            // for the colour check below.
            item.DrawToBitmap(bitmap, item.ClientRectangle);

            Assert.Same(selected ? selectedImage : normalImage, item.Image);
            Assert.Equal(selected ? item.SelectedBackColor : item.NormaledBackColor, item.BackColor);
            Assert.Equal(selected ? item.SelectedForeColor : item.NormaledForeColor, item.ForeColor);
            Assert.Equal((selected ? Color.Orange : Color.Gray).ToArgb(), bitmap.GetPixel(15, item.Height / 2).ToArgb());
        }

        /// <summary>
        /// Hover gives the hover look and leaving restores the normal one; while selected, the
        /// button shows the pressed look and a hover does not change it; clearing the selection
        /// goes back to normal.
        /// </summary>
        [Fact]
        public void IcpButtonAndPictureChangeTheirLookOnHoverAndSelection()
        {
            Image normal = new Bitmap(8, 8), hover = new Bitmap(8, 8), pressed = new Bitmap(8, 8);
            var button = new DuiButtonEx
            {
                NormalImage = normal, HoverImage = hover, PressedImage = pressed,
                NormalBackColor = Color.White, HoverBackColor = Color.LightBlue, PressedBackColor = Color.Blue,
                NormalForeColor = Color.Black, HoverForeColor = Color.Navy, PressedForeColor = Color.White,
                NormalBorderColor = Color.Silver, HoverBorderColor = Color.SkyBlue, PressedBorderColor = Color.Navy,
            };
            var picture = new DuiPictureBoxEx { Location = new Point(100, 0), NormalImage = normal, HoverImage = hover };
            Input.Host(button, picture);
            // Images are told apart by reference, and colours by Color.Name, e.g. "LightBlue".
            Func<string> look = () => $"{(button.Image == normal ? "normal" : button.Image == hover ? "hover" : "pressed")} " +
                $"{button.BackColor.Name} {button.ForeColor.Name} {button.BackgroundRender.BorderColor.Name}";

            Input.Raise(button, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal("hover LightBlue Navy SkyBlue", look());
            Input.Raise(button, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal("normal White Black Silver", look());
            button.IsSelected = true;
            Assert.Equal("pressed Blue White Navy", look());
            Input.Raise(button, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal("pressed Blue White Navy", look());
            button.IsSelected = false;
            Assert.Equal("normal White Black Silver", look());

            // A button given no hover colors keeps its fill and its default border on hover and after.
            var plain = new DuiButtonEx { Location = new Point(0, 50), NormalBackColor = Color.White };
            Input.Host(plain);
            // Both entering and leaving must keep the white fill and a DodgerBlue border.
            foreach (string state in new[] { "OnMouseEnter", "OnMouseLeave" })
            {
                Input.Raise(plain, state, EventArgs.Empty);
                Assert.Equal("White DodgerBlue", $"{plain.BackColor.Name} {plain.BackgroundRender.BorderColor.Name}");
            }

            // The picture only swaps its image, by reference, on enter and leave.
            Input.Raise(picture, "OnMouseEnter", EventArgs.Empty);
            Assert.Same(hover, picture.Image);
            Input.Raise(picture, "OnMouseLeave", EventArgs.Empty);
            Assert.Same(normal, picture.Image);
        }
    }
}
