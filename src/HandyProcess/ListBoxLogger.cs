/*
 * Shows timestamped log entries in a skinned list box, one row per call. AddSubItems does its work
 * through the list box's Invoke, so each row is built on the control's thread. Each row is a small
 * time label above a colored, read-only text box, and the list keeps at most 1000 rows. The three
 * mouse handlers share SelectTag: a click stores the row's tag and paints the row strongly, and
 * hover tinting is skipped for any row whose tag equals the stored one.
 */
using DSkin.Common;
using DSkin.Controls;
using DSkin.DirectUI;
using HandyModule;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace HandyProcess
{
    public class ListBoxLogger
    {
        /// <summary>
        /// The constructor overwrites this with the caller's list box, so every later call works on
        /// the passed control.
        /// </summary>
        private readonly DSkinListBox dListBox = new DSkinListBox();
        public ListBoxLogger(DSkinListBox dSkListBox)
        {
            dListBox = dSkListBox;
            dListBox.InnerScrollBar.ArrowNormalColor = Color.FromArgb(50, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowHoverColor = Color.FromArgb(100, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowPressColor = Color.FromArgb(80, 0, 0, 0);
            dListBox.InnerScrollBar.Fillet = true;
        }
        /// <summary>
        /// Tag of the last clicked row, empty until the first click. Rows are tagged with their
        /// timestamp, so every row whose timestamp equals this value is treated as selected.
        /// </summary>
        string SelectTag = "";
        /// <summary>
        /// level picks the text color: 3 gives orange, 4 gives red, and 0 to 2, 5 and 6 give blue.
        /// Any other value leaves the text black. Control.Invoke blocks the caller until the row
        /// has been added.
        /// </summary>
        public void AddSubItems(string dateTime, string description, int level=0)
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

                // The time label fills the top 15 pixels, and the message box starts at y = 18,
                // just under it.
                DuiLabel duiLabelTime = new DuiLabel
                {
                    ForeColor = Color.FromArgb(64, 64, 64), 
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134), 
                    TextRenderMode = TextRenderingHint.AntiAliasGridFit,
                    Text = dateTime,
                    Location = new Point(3, 3),
                    Size = new Size(dListBox.Width-3, 15),
                    Tag = "",
                };
                dSkinBaseControl.Controls.Add(duiLabelTime);

                DuiTextBox dSkinTextBox = new DuiTextBox()
                {
                    Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextRenderMode = TextRenderingHint.AntiAliasGridFit,
                    ForeColor = newColor,
                    BackColor = Color.Transparent,
                    Text = description,
                    Location = new Point(3, 18),
                    Size = new Size(dListBox.Width - 3, 30),
                    Multiline = true,
                    AutoHeight = true,
                    Tag = dateTime,
                    ReadOnly = true,
                    Enabled = false,
                };
                dSkinBaseControl.Controls.Add(dSkinTextBox);

                // Height is 25 plus the text box height after AutoHeight has sized it; for
                // example, a 30-pixel text box gives a 55-pixel row.
                dSkinBaseControl.Size = new Size(dListBox.Width-10, 25+dSkinTextBox.Size.Height);
                dSkinBaseControl.Name = dateTime;
                dSkinBaseControl.Tag = dateTime;
                dListBox.Items.Add(dSkinBaseControl);

                // Adding row 1001 drops the oldest row at index 0, which brings the count back to
                // 1000.
                if (dListBox.Items.Count > 1000)
                {
                    dListBox.Items.RemoveAt(0);//控制台窗口超过1000条记录时,删除最顶上的记录
                }
                dListBox.Value= 1;
            }));
        }
        private void ItemsMouseUp(object sender, MouseEventArgs e)
        {
            // Only the clicked row is repainted. Because SelectTag is replaced, the hover handlers
            // tint the earlier row again once the mouse passes over it.
            SelectTag = ((DuiBaseControl)sender).Tag.ToString();
            ((DuiBaseControl)sender).BackColor = Color.FromArgb(150, 255, 87, 51);
        }
        private void DSkinBaseControlMouseEnter(object sender, EventArgs e)
        {
            // The hover tint is lighter than the selection color and is not applied to the
            // selected row, so that row keeps its strong color.
            if (SelectTag != ((DuiBaseControl)sender).Tag.ToString())
            {
                ((DuiBaseControl)sender).BackColor = Color.FromArgb(50, 255, 87, 51);
            }
        }
        private void DSkinBaseControlMouseLeave(object sender, EventArgs e)
        {
            // Leaving restores transparency on every row except the selected one.
            if ( SelectTag != ((DuiBaseControl)sender).Tag.ToString())
            {
                ((DuiBaseControl)sender).BackColor = Color.Transparent;
            }
        }
    }
}
