/*
 * A grid-list cell with three buttons that send "Edit", "Export" and "Delete" to SendTask, each
 * together with the value of the first cell in the containing row.
 */
using DSkin.DirectUI;
using System.Drawing;

namespace HandyProcess
{
    public class GridListExport : DSkin.Controls.DSkinGridListCellTemplate
    {
        private DuiButton dButtonEdit;
        private DuiButton dButtonExport;
        private DuiButton dButtonDelete;

        public GridListExport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each 60-wide button starts 66 pixels after the previous one (12, 78, 144), so the last
        /// ends at 204 in the 210-wide cell, with 7 pixels above and below.
        /// </summary>
        private void InitializeComponent()
        {
            dButtonEdit = new DuiButton();
            dButtonExport = new DuiButton();
            dButtonDelete = new DuiButton();
            dButtonEdit.BaseColor = Color.FromArgb(35, 159, 253);
            dButtonEdit.ButtonStyle = ButtonStyles.Radius;
            dButtonEdit.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonEdit.HoverColor = Color.Empty;
            dButtonEdit.Location = new Point(12, 7);
            dButtonEdit.Name = "dButtonEdit";
            dButtonEdit.PressColor = Color.Empty;
            dButtonEdit.Size = new Size(60, 26);
            dButtonEdit.Text = "上传";
            dButtonEdit.TextAlign = ContentAlignment.MiddleCenter;
            dButtonEdit.MouseClick += DButtonEdit_MouseClick;
            dButtonExport.BaseColor = Color.FromArgb(0, 159, 105);
            dButtonExport.ButtonStyle = ButtonStyles.Radius;
            dButtonExport.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonExport.HoverColor = Color.Empty;
            dButtonExport.Location = new Point(78, 7);
            dButtonExport.Name = "dButtonExport";
            dButtonExport.PressColor = Color.Empty;
            dButtonExport.Size = new Size(60, 26);
            dButtonExport.Text = "导出";
            dButtonExport.TextAlign = ContentAlignment.MiddleCenter;
            dButtonExport.MouseClick += DButtonExport_MouseClick;
            dButtonDelete.BaseColor = Color.FromArgb(254, 86, 35);
            dButtonDelete.ButtonStyle = ButtonStyles.Radius;
            dButtonDelete.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonDelete.HoverColor = Color.Empty;
            dButtonDelete.Location = new Point(144, 7);
            dButtonDelete.Name = "dButtonDelete";
            dButtonDelete.PressColor = Color.Empty;
            dButtonDelete.Size = new Size(60, 26);
            dButtonDelete.Text = "删除";
            dButtonDelete.TextAlign = ContentAlignment.MiddleCenter;
            dButtonDelete.MouseClick += DButtonDelete_MouseClick;
            Controls.Add(dButtonEdit);
            Controls.Add(dButtonExport);
            Controls.Add(dButtonDelete);
            Size = new Size(210, 40);
        }

        private void DButtonEdit_MouseClick(object sender, DuiMouseEventArgs e)
        {
            SendTask("Edit",DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }

        private void DButtonExport_MouseClick(object sender, DuiMouseEventArgs e)
        {
            SendTask("Export", DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }

        private void DButtonDelete_MouseClick(object sender, DuiMouseEventArgs e)
        {
            SendTask("Delete", DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }
    }
}
