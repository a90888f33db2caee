/*
 * Grid list cell template holding a Delete button and an Export button. Each click passes its task
 * name and the value of the row's first cell to SendTask.
 */
using DSkin.DirectUI;
using System;

namespace HandyProcess
{
    
    public class GridListDeleteExport : DSkin.Controls.DSkinGridListCellTemplate
    {
        private DuiButton dButtonExport;
        private DuiButton dButtonDelete;
        public GridListDeleteExport()
        {
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            this.dButtonExport = new DSkin.DirectUI.DuiButton();
            this.dButtonDelete = new DSkin.DirectUI.DuiButton();

            this.dButtonDelete.BaseColor = System.Drawing.Color.FromArgb(254, 86, 35);
            this.dButtonDelete.ButtonStyle = DSkin.DirectUI.ButtonStyles.Flat;
            this.dButtonDelete.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dButtonDelete.HoverColor = System.Drawing.Color.Empty;
            this.dButtonDelete.Location = new System.Drawing.Point(12, 7);
            this.dButtonDelete.Name = "dButtonDelete";
            this.dButtonDelete.PressColor = System.Drawing.Color.Empty;
            this.dButtonDelete.Size = new System.Drawing.Size(60, 26);
            this.dButtonDelete.Text = "删除";
            this.dButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.dButtonDelete.MouseClick += new EventHandler<DSkin.DirectUI.DuiMouseEventArgs>(dButtonDelete_MouseClick);

            this.dButtonExport.BaseColor = System.Drawing.Color.FromArgb(0, 159, 105);
            this.dButtonExport.ButtonStyle = DSkin.DirectUI.ButtonStyles.Flat;
            this.dButtonExport.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dButtonExport.HoverColor = System.Drawing.Color.Empty;

            this.dButtonExport.Location = new System.Drawing.Point(78, 7);
            this.dButtonExport.Name = "dButtonExport";
            this.dButtonExport.PressColor = System.Drawing.Color.Empty;
            this.dButtonExport.Size = new System.Drawing.Size(60, 26);
            this.dButtonExport.Text = "导出";
            this.dButtonExport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.dButtonExport.MouseClick += new EventHandler<DSkin.DirectUI.DuiMouseEventArgs>(dButtonExport_MouseClick);
            this.Controls.Add(this.dButtonDelete);
            this.Controls.Add(this.dButtonExport);
            this.Size = new System.Drawing.Size(150, 40);
        }

        private void dButtonDelete_MouseClick(object sender, DSkin.DirectUI.DuiMouseEventArgs e)
        {
            SendTask("Delete", DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }

        private void dButtonExport_MouseClick(object sender, DSkin.DirectUI.DuiMouseEventArgs e)
        {
            SendTask("Export", DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }
    }
}
