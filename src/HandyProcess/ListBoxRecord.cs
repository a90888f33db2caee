/*
 * Shows plain message rows in a skinned list box, keeps at most 1000 of them, and lets one row at
 * a time be marked by a click. AddSubItems builds each row on the control's thread through Invoke.
 * Each row holds a colored, read-only text box, and the row's tag is a fresh GUID. The mouse
 * handlers share SelectTag: a click clears the color of the row holding the old tag, then stores
 * and paints the clicked row, while hover tinting skips that row.
 */
using DSkin.Controls;
using DSkin.DirectUI;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace HandyProcess
{
    public class ListBoxRecord
    {
        private readonly DSkinListBox dListBox = new DSkinListBox();
        public ListBoxRecord(DSkinListBox dSkListBox)
        {
            dListBox = dSkListBox;
            dListBox.InnerScrollBar.ArrowNormalColor = Color.FromArgb(50, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowHoverColor = Color.FromArgb(100, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowPressColor = Color.FromArgb(80, 0, 0, 0);
            dListBox.InnerScrollBar.Fillet = true;
        }
        /// <summary>
        /// GUID of the clicked row, empty until the first click. Every row tag is a GUID string, so
        /// the empty value matches no row.
        /// </summary>
        string SelectTag = "";
        /// <summary>
        /// level maps to colors as follows: 3 gives orange, 4 gives red, and 0 to 2, 5 and 6 give
        /// blue. Any other value leaves the text black.
        /// </summary>
        public void AddSubItems(string description, int level=0)
        {
            dListBox.Invoke(new Action(() =>
            {
                Color newColor = Color.Black;
                switch (level)
                {
                    case 0:
                        newColor = Color.FromArgb(34, 132, 255);
                        break;
                    case 1:
                        newColor = Color.FromArgb(34, 132, 255);
                        break;
                    case 2:
                        newColor = Color.FromArgb(34, 132, 255);
                        break;
                    case 3:
                        newColor = Color.FromArgb(255, 150, 0);
                        break;
                    case 4:    
                        newColor = Color.FromArgb(253, 92, 63);
                        break;
                    case 5:
                        newColor = Color.FromArgb(34, 132, 255);
                        break;
                    case 6:
                        newColor = Color.FromArgb(34, 132, 255);
                        break;
                }
                DuiBaseControl dSkinBaseControl = new DuiBaseControl
                {
                    BackColor = Color.Transparent,
                };
                dSkinBaseControl.MouseUp += new EventHandler<DuiMouseEventArgs>(ItemsMouseUp);
                dSkinBaseControl.MouseEnter += new EventHandler<MouseEventArgs>(DSkinBaseControlMouseEnter);
                dSkinBaseControl.MouseLeave += new EventHandler(DSkinBaseControlMouseLeave);

                // There is no time label above this box, so it starts at y = 3.
                DuiTextBox dSkinTextBox = new DuiTextBox()
                {
                    Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextRenderMode = TextRenderingHint.AntiAliasGridFit,
                    ForeColor = newColor,
                    BackColor = Color.Transparent,
                    Text = description,
                    Location = new Point(3, 3),
                    Size = new Size(dListBox.Width - 3, 30),
                    Multiline = true,
                    AutoHeight = true,
                    Tag = "",
                    ReadOnly = true,
                    Enabled = false,
                };
                dSkinBaseControl.Controls.Add(dSkinTextBox);

                // Row height is the auto-sized text box height plus 6; for example, a 30-pixel box
                // gives 36.
                dSkinBaseControl.Size = new Size(dListBox.Width-10, 6+dSkinTextBox.Size.Height);
                dSkinBaseControl.Name = "";
                // A new GUID per row makes every tag unique, so a lookup by tag can match at most
                // one row.
                dSkinBaseControl.Tag = Guid.NewGuid().ToString();
                dListBox.Items.Add(dSkinBaseControl);

                // Adding row 1001 drops the oldest row at index 0. If that row was the selected
                // one, the later Find no longer locates it.
                if (dListBox.Items.Count > 1000)
                {
                    dListBox.Items.RemoveAt(0);//控制台窗口超过1000条记录时,删除最顶上的记录
                }
                dListBox.Value = 1;
            }));
        }
        
        private void ItemsMouseUp(object sender, MouseEventArgs e)
        {
            // Searches the rows for the previous selection's GUID. The null check covers the first
            // click and a selected row that has already been trimmed away.
            var selectedItem = dListBox.Items.Find(x => x.Tag.ToString() == SelectTag);
            if (selectedItem != null)
            {
                selectedItem.BackColor = Color.Transparent;
            }
            SelectTag = ((DuiBaseControl)sender).Tag.ToString();
            ((DuiBaseControl)sender).BackColor = Color.FromArgb(150, 255, 87, 51);
        }
        private void DSkinBaseControlMouseEnter(object sender, EventArgs e)
        {
            // The hover tint applies only to rows other than the selected one, so the selection
            // color is not overwritten.
            if (SelectTag != ((DuiBaseControl)sender).Tag.ToString())
            {
                ((DuiBaseControl)sender).BackColor = Color.FromArgb(50, 255, 87, 51);
            }
        }
        private void DSkinBaseControlMouseLeave(object sender, EventArgs e)
        {
            if ( SelectTag != ((DuiBaseControl)sender).Tag.ToString())
            {
                ((DuiBaseControl)sender).BackColor = Color.Transparent;
            }
        }
    }
}
