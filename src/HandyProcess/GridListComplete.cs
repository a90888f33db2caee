/*
 * A grid-list cell with Upload, Delete and Complete buttons laid out in a row. Each click passes a
 * task name and the value of the first cell in the containing row to SendTask.
 */
using DSkin.DirectUI;
using System.Drawing;

namespace HandyProcess
{
    public class GridListComplete : DSkin.Controls.DSkinGridListCellTemplate
    {
        private DuiButton dButtonUpload;
        private DuiButton dButtonDelete;
        private DuiButton dButtonComplete;

        public GridListComplete()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            dButtonUpload = new DuiButton();
            dButtonDelete = new DuiButton();
            dButtonComplete = new DuiButton();
            dButtonUpload.BaseColor = Color.FromArgb(35, 159, 253);
            dButtonUpload.ButtonStyle = ButtonStyles.Radius;
            dButtonUpload.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonUpload.HoverColor = Color.Empty;
            dButtonUpload.Location = new Point(12, 7);
            dButtonUpload.Name = "dButtonEdit";
            dButtonUpload.PressColor = Color.Empty;
            dButtonUpload.Size = new Size(60, 26);
            dButtonUpload.Text = "上传";
            dButtonUpload.TextAlign = ContentAlignment.MiddleCenter;
            dButtonUpload.MouseClick += DButtonUpload_MouseClick;
            dButtonDelete.BaseColor = Color.FromArgb(254, 86, 35);
            dButtonDelete.ButtonStyle = ButtonStyles.Radius;
            dButtonDelete.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonDelete.HoverColor = Color.Empty;
            dButtonDelete.Location = new Point(78, 7);
            dButtonDelete.Name = "dButtonDelete";
            dButtonDelete.PressColor = Color.Empty;
            dButtonDelete.Size = new Size(60, 26);
            dButtonDelete.Text = "删除";
            dButtonDelete.TextAlign = ContentAlignment.MiddleCenter;
            dButtonDelete.MouseClick += DButtonDelete_MouseClick;
            dButtonComplete.BaseColor = Color.FromArgb(0, 159, 105);
            dButtonComplete.ButtonStyle = ButtonStyles.Radius;
            dButtonComplete.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonComplete.HoverColor = Color.Empty;
            dButtonComplete.Location = new Point(144, 7);
            dButtonComplete.Name = "dButtonDelete";
            dButtonComplete.PressColor = Color.Empty;
            dButtonComplete.Size = new Size(60, 26);
            dButtonComplete.Text = "完成";
            dButtonComplete.TextAlign = ContentAlignment.MiddleCenter;
            dButtonComplete.MouseClick += DButtonComplete_MouseClick;
            Controls.Add(dButtonUpload);
            Controls.Add(dButtonDelete);
            Controls.Add(dButtonComplete);
            Size = new Size(210, 40);
        }

        private void DButtonUpload_MouseClick(object sender, DuiMouseEventArgs e)
        {
            // Cells[0] is read when the click happens, so it reflects the row this template is
            // attached to at that moment.
            SendTask("Upload",DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }

        private void DButtonDelete_MouseClick(object sender, DuiMouseEventArgs e)
        {
            SendTask("Delete",DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }

        private void DButtonComplete_MouseClick(object sender, DuiMouseEventArgs e)
        {
            SendTask("Complete",DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }
    }
}
