/*
 * A grid-list cell with a single Import button.
 */
using DSkin.DirectUI;
using System.Drawing;

namespace HandyProcess
{
    public class GridListPackage : DSkin.Controls.DSkinGridListCellTemplate
    {
        private DuiButton dButtonImport;

        public GridListPackage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            dButtonImport = new DuiButton();
            dButtonImport.ButtonStyle = ButtonStyles.Radius;
            dButtonImport.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            dButtonImport.HoverColor = Color.Empty;
            dButtonImport.Location = new Point(15, 7);
            dButtonImport.Name = "dButtonImport";
            dButtonImport.PressColor = Color.Empty;
            dButtonImport.Size = new Size(60, 26);
            dButtonImport.Text = "导入";
            dButtonImport.TextAlign = ContentAlignment.MiddleCenter;
            dButtonImport.MouseClick += DButtonImport_MouseClick;
            Controls.Add(dButtonImport);
            Size = new Size(90, 40);
        }

        private void DButtonImport_MouseClick(object sender, DuiMouseEventArgs e)
        {
            // Unlike the other templates, this passes the whole row rather than its first cell's
            // value, so whatever handles "Import" receives a row object.
            SendTask("Import",DSkinGridListCell.DSkinGridListRow);
        }
    }
}
