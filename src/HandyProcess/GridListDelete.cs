/*
 * A grid-list cell holding one Delete button, whose click passes "Delete" and the row's first cell
 * value to SendTask.
 */
using DSkin.DirectUI;
using System.Drawing;

namespace HandyProcess
{
    public class GridListDelete : DSkin.Controls.DSkinGridListCellTemplate
    {
        private DuiButton dButtonDelete;

        public GridListDelete()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The 60-pixel button at x 12 ends at 72, which fits inside the 75-wide cell.
        /// </summary>
        private void InitializeComponent()
        {
            dButtonDelete = new DuiButton();
            dButtonDelete.BaseColor = Color.FromArgb(254, 86, 35);
            dButtonDelete.ButtonStyle = ButtonStyles.Radius;
            dButtonDelete.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonDelete.HoverColor = Color.Empty;
            dButtonDelete.Location = new Point(12, 7);
            dButtonDelete.Name = "dButtonDelete";
            dButtonDelete.PressColor = Color.Empty;
            dButtonDelete.Size = new Size(60, 26);
            dButtonDelete.Text = "删除";
            dButtonDelete.TextAlign = ContentAlignment.MiddleCenter;
            dButtonDelete.MouseClick += DButtonDelete_MouseClick;
            Controls.Add(dButtonDelete);
            Size = new Size(75, 40);
        }

        private void DButtonDelete_MouseClick(object sender, DuiMouseEventArgs e)
        {
            SendTask("Delete", DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }
    }
}
