/*
 * Shows grouped task rows in a skinned list box: each group has a clickable header label followed
 * by that group's rows, and clicking a header hides or shows the rows after it. The public methods
 * do their work inside the list box's Invoke, so controls are built on the control's thread. Each
 * header carries a GroupEntity in its Tag. A click reads that entity's ItemsCount and open/close
 * state, toggles the next ItemsCount rows, and flips both the state and the arrow image. Grouping
 * is found only by position, so callers must add a header and then exactly its rows, in order.
 */
using DSkin.Controls;
using DSkin.DirectUI;
using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Text;
using System.Windows.Forms;

namespace HandyProcess
{
    public class ListBoxTaskList
    {
        #region 构造函数
        /// <summary>
        /// The constructor overwrites this with the caller's list box, so every method works on the
        /// passed control.
        /// </summary>
        private readonly DSkinListBox dListBox = new DSkinListBox();
        public ListBoxTaskList(DSkinListBox dSkListBox)
        {
            dListBox = dSkListBox;
            dListBox.InnerScrollBar.ArrowNormalColor = Color.FromArgb(50, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowHoverColor = Color.FromArgb(100, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowPressColor = Color.FromArgb(80, 0, 0, 0);
            dListBox.InnerScrollBar.Fillet = true;
        }
        #endregion
        /// <summary>
        /// Removes headers and rows alike, so positions restart from index 0 for the next
        /// AddTaskGroup.
        /// </summary>
        public void ClearListBox()
        {
            dListBox.Invoke(new Action(() =>
            {
                dListBox.Items.Clear();
            }));
        }
        /// <summary>
        /// itemsCount is stored for collapsing and is shown together with planCount; for example,
        /// "Build", 3 and 5 give "    Build(3/5)". openOrclose is only stored: the header starts
        /// with the right-arrow image either way.
        /// </summary>
        public void AddTaskGroup(string groupName, string openOrclose,int itemsCount,int planCount)
        {
            dListBox.Invoke(new Action(() =>
            {
                string text = "    "+ groupName+ string.Format("({0}/{1})", itemsCount, planCount);
                // isEven is false, so the border hover handlers are not attached to headers. The
                // size passed here is replaced by the width and height set below.
                DuiLabel duiLabel = AddDuiLabel(text, new Font("微软雅黑",9.5f), new Size(dListBox.Width, 25), new Point(0,0), false);
                duiLabel.TextRenderMode= TextRenderingHint.AntiAliasGridFit;
                duiLabel.TextAlign = ContentAlignment.TopLeft;
                duiLabel.Font = new Font("微软雅黑", 9.5f);
                duiLabel.TextPadding = 3;
                duiLabel.BackgroundImageLayout = ImageLayout.None;
                duiLabel.BackColor = Color.WhiteSmoke;
                duiLabel.BackgroundImage = Properties.Resources.ListBox_Right;
                duiLabel.Width = 900;
                duiLabel.Height = 25;
                GroupEntity groupEntity = new GroupEntity()
                {
                    OpenCloseStyle = openOrclose,
                    ItemsCount = itemsCount
                };
                // Name records the header's index at the moment it is added. The click handler
                // does not read it and instead finds the index again by reference.
                duiLabel.Name = dListBox.Items.Count.ToString();
                duiLabel.Tag = groupEntity;
                duiLabel.MouseUp += new EventHandler<DuiMouseEventArgs>(GroupMouseUp);
                duiLabel.MouseEnter += new EventHandler<MouseEventArgs>(GroupMouseEnter);
                duiLabel.MouseLeave += new EventHandler(GroupMouseLeave);
                dListBox.Items.Add(duiLabel);
            }));
        }
        /// <summary>
        /// A default Color argument is replaced with blue. Rows get no mouse handlers and an empty
        /// tag, so they play no part in selection.
        /// </summary>
        public void AddSubItems(string description, Color color = default)
        {
            dListBox.Invoke(new Action(() =>
            {
                if (color == default)
                {
                    color = Color.FromArgb(34, 132, 255);
                }
                DuiBaseControl dSkinBaseControl = new DuiBaseControl
                {
                    BackColor = Color.Transparent,
                };

                DuiTextBox dSkinTextBox = new DuiTextBox()
                {
                    Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextRenderMode = TextRenderingHint.AntiAliasGridFit,
                    ForeColor = color,
                    BackColor = Color.Transparent,
                    Text = description,
                    Location = new Point(3, 3),
                    Size = new Size(dListBox.Width - 3, 30),
                    Multiline = true,
                    AutoHeight = true,
                    Tag = "",
                    ReadOnly = true,
                    Enabled = true,
                };
                dSkinBaseControl.Controls.Add(dSkinTextBox);
                dSkinBaseControl.Borders.AllColor = Color.Gray;
                // Height is the text box height after AutoHeight, plus 6.
                dSkinBaseControl.Size = new Size(dListBox.Width - 10, dSkinTextBox.Size.Height + 6);
                dSkinBaseControl.Margin = new Padding(1);

                dSkinBaseControl.Name = "";
                dSkinBaseControl.Tag = "";
                dListBox.Items.Add(dSkinBaseControl);

                // Trimming at index 0 shifts every later row down by one position, and headers
                // find their rows by position at click time.
                if (dListBox.Items.Count > 1000)
                {
                    dListBox.Items.RemoveAt(0);//控制台窗口超过1000条记录时,删除最顶上的记录
                }
            }));
        }
        #region 平台控制项
        
        private DuiLabel AddDuiLabel(string text,Font font, Size size, Point location, bool isEven)
        {
            DuiLabel duiLabel = new DuiLabel
            {
                Size = size,
                Text = text,
                Font = font,
                TextRenderMode = TextRenderingHint.AntiAliasGridFit,
                TextAlign = ContentAlignment.MiddleLeft,
                Location = location,
            };
            if (isEven)
            {
                duiLabel.MouseEnter += HighlightMouseEnter;
                duiLabel.MouseLeave += HighlightMouseLeave;
            }
            return duiLabel;
        }
        #endregion
        #region 分组函数
        private void GroupMouseUp(object sender, MouseEventArgs e)
        {
            GroupEntity groupEntity = (GroupEntity)((DuiLabel)sender).Tag;
            // Locates the header by reference. First throws InvalidOperationException if the label
            // is no longer among the items.
            int index = Enumerable.Range(0, dListBox.Items.Count).First(i => dListBox.Items[i] == sender);
            // Only the exact string "open" counts as expanded. "close", an empty string or any
            // other value counts as collapsed, so a click on such a header expands it.
            if (groupEntity.OpenCloseStyle == "open")
            {
                groupEntity.OpenCloseStyle = "close";
                ((DuiLabel)sender).Tag = groupEntity;
                // Covers the ItemsCount rows after the header; for example, a header at index 4
                // with ItemsCount 3 hides rows 5, 6 and 7.
                for (int i = index + 1; i <= groupEntity.ItemsCount + index; i++)
                {
                    // An index past the end throws, and the empty catch ignores it, so a group
                    // that counts more rows than remain still toggles the rows that exist.
                    try
                    {
                        dListBox.Items[i].Visible = false;
                    }
                    catch
                    {
                    }
                }
                ((DuiLabel)sender).BackgroundImage = Properties.Resources.ListBox_Right;

            }
            else
            {
                groupEntity.OpenCloseStyle = "open";
                ((DuiLabel)sender).Tag = groupEntity;
                // Uses the same range as the collapse branch, here making the rows visible again.
                for (int i = index + 1; i <= groupEntity.ItemsCount + index; i++)
                {
                    try
                    {
                        dListBox.Items[i].Visible = true;
                    }
                    catch
                    {
                    }
                }
                ((DuiLabel)sender).BackgroundImage = Properties.Resources.ListBox_Down;
            }
        }
        /// <summary>
        /// Leaving sets Transparent rather than the WhiteSmoke given at creation.
        /// </summary>
        private void GroupMouseLeave(object sender, EventArgs e)
        {
            ((DuiLabel)sender).BackColor = Color.Transparent;
        }
        /// <summary>
        /// Hovering overlays a semi-transparent white.
        /// </summary>
        private void GroupMouseEnter(object sender, EventArgs e)
        {
            ((DuiLabel)sender).BackColor = Color.FromArgb(100, 255, 255, 255);
        }
        #endregion
        #region DSkinBaseControl
        /// <summary>
        /// This handler and the next are attached only by AddDuiLabel, and only when isEven is
        /// true.
        /// </summary>
        private void HighlightMouseLeave(object sender, EventArgs e)
        {
            ((DuiLabel)sender).Borders.AllColor = Color.Transparent;
        }
        private void HighlightMouseEnter(object sender, EventArgs e)
        {
            ((DuiLabel)sender).Borders.AllColor = Color.FromArgb(40, Color.Black);
        }
        string SelectTag = "";
        private void ItemsMouseUp(object sender, MouseEventArgs e)
        {
            SelectTag = ((DuiBaseControl)sender).Tag.ToString();
            ((DuiBaseControl)sender).BackColor = Color.FromArgb(150, 255, 87, 51);
        }
        private void DSkinBaseControlMouseEnter(object sender, EventArgs e)
        {
            if (SelectTag != ((DuiBaseControl)sender).Tag.ToString())
            {
                ((DuiBaseControl)sender).BackColor = Color.FromArgb(50, 255, 87, 51);
            }
        }
        private void DSkinBaseControlMouseLeave(object sender, EventArgs e)
        {
            if (SelectTag != ((DuiBaseControl)sender).Tag.ToString())
            {
                ((DuiBaseControl)sender).BackColor = Color.Transparent;
            }
        }
        #endregion
    }
    /// <summary>
    /// Per-header state, stored in the header's Tag and changed in place by GroupMouseUp.
    /// </summary>
    public class GroupEntity
    {
        /// <summary>
        /// GroupMouseUp compares this with "open"; any other value means the group is collapsed.
        /// </summary>
        public string OpenCloseStyle = "";//open/close
        /// <summary>
        /// Number of rows directly after the header that a click on the header hides or shows.
        /// </summary>
        public int ItemsCount = 0;//组项目数量 行数

        /// <summary>
        /// Formats both fields; for example, "OpenCloseStyle:open;ItemsCount:3;".
        /// </summary>
        public override string ToString()
        {
            return string.Format("OpenCloseStyle:{0};ItemsCount:{1};", OpenCloseStyle, ItemsCount);
        }
    }
}
