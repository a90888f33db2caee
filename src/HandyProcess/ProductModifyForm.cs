/*
 * Shows an existing product in an edit dialog and writes the edits back through DataManager. The
 * constructor copies the given model into the text boxes. Save checks the fields, fetches the
 * stored record again by its code, overwrites its fields and calls Update. DialogResult becomes OK
 * only after a successful update and Cancel from the cancel button, so a caller using ShowDialog
 * can tell whether anything changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HandyProcess
{
    public class ProductModifyForm : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private DSkin.Controls.DSkinPanel dPanel;
        private DSkin.Controls.DSkinLabel dLabelDescription;
        private DSkin.Controls.DSkinLabel dLabelRelationPackages;
        private DSkin.Controls.DSkinLabel dLabelPackageSize;
        private DSkin.Controls.DSkinLabel dLabelName;
        private DSkin.Controls.DSkinLabel dLabelId;
        private DSkin.Controls.DSkinTextBox dTextBoxDescription;
        private DSkin.Controls.DSkinTextBox dTextBoxRelationPackages;
        private DSkin.Controls.DSkinTextBox dTextBoxPackageSize;
        private DSkin.Controls.DSkinTextBox dTextBoxName;
        private DSkin.Controls.DSkinTextBox dTextBoxId;
        private DSkin.Controls.DSkinPanel dSkinPanel;
        private DSkin.Controls.DSkinButton dButtonCancel;
        private DSkin.Controls.DSkinButton dButtonSave;

        /// <summary>
        /// Every field of info is read without a null check, so info must not be null.
        /// </summary>
        public ProductModifyForm(ProductModel info)
        {
            InitializeComponent();
            this.dTextBoxId.Text = info.Id;
            this.dTextBoxName.Text = info.Name;
            this.dTextBoxPackageSize.Text = info.PackageSize;
            this.dTextBoxRelationPackages.Text = info.RelationPackages;
            this.dTextBoxDescription.Text = info.Description;
        }

        private void ProductModifyForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // The owner's RGB is kept but alpha is forced to 255, so a semi-transparent owner
                // color still gives this form an opaque background.
                this.BackColor = Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            }
            else
            {
                this.BackColor = Color.FromArgb(48, 166, 106);
            }
        }
        private void DButtonSave_Click(object sender, EventArgs e)
        {
            // Description is the only field allowed to stay empty.
            if (string.IsNullOrEmpty(this.dTextBoxId.Text) || string.IsNullOrEmpty(this.dTextBoxName.Text) || string.IsNullOrEmpty(this.dTextBoxPackageSize.Text) || string.IsNullOrEmpty(this.dTextBoxRelationPackages.Text))
            {
                MessageBoxTips.Show("请正确填写产品信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // At least one colon is required: "10:1" splits into 2 parts and passes, "10" gives 1
            // part and is rejected, and "10:" also passes because the empty second part still
            // counts.
            if (this.dTextBoxRelationPackages.Text.Split(':').Length < 2)
            {
                MessageBoxTips.Show("请正确填写包装关系！(如：10:1)", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The code box is disabled and read-only, so this looks up the id passed to the
            // constructor; a null result or a record with a null Id is treated as missing.
            var model = DataManager.Instance.SelectProduct(this.dTextBoxId.Text);
            if (model != null && model.Id != null)
            {
                model.Id = this.dTextBoxId.Text;
                model.Name = this.dTextBoxName.Text;
                model.PackageSize = this.dTextBoxPackageSize.Text;
                model.RelationPackages = this.dTextBoxRelationPackages.Text;
                model.Description = this.dTextBoxDescription.Text;
            }
            else
            {
                MessageBoxTips.Show("代码:" + this.dTextBoxId.Text + "的产品信息不存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (DataManager.Instance.Update(model))
            {
                MessageBoxTips.Show("修改成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBoxTips.Show("修改失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Setting DialogResult closes the modal form; after a failed update the method returns
            // first, so the dialog stays open for another try.
            this.DialogResult = DialogResult.OK;
        }
        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons keep DialogResult None, so the form closes only through the click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.dPanel = new DSkin.Controls.DSkinPanel();
            this.dLabelDescription = new DSkin.Controls.DSkinLabel();
            this.dLabelRelationPackages = new DSkin.Controls.DSkinLabel();
            this.dLabelPackageSize = new DSkin.Controls.DSkinLabel();
            this.dLabelName = new DSkin.Controls.DSkinLabel();
            this.dLabelId = new DSkin.Controls.DSkinLabel();
            this.dTextBoxDescription = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxRelationPackages = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxPackageSize = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxName = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxId = new DSkin.Controls.DSkinTextBox();
            this.dSkinPanel = new DSkin.Controls.DSkinPanel();
            this.dButtonCancel = new DSkin.Controls.DSkinButton();
            this.dButtonSave = new DSkin.Controls.DSkinButton();
            this.dPanel.SuspendLayout();
            this.dSkinPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dPanel
            // 
            this.dPanel.BackColor = Color.Transparent;
            this.dPanel.Controls.Add(this.dLabelDescription);
            this.dPanel.Controls.Add(this.dLabelRelationPackages);
            this.dPanel.Controls.Add(this.dLabelPackageSize);
            this.dPanel.Controls.Add(this.dLabelName);
            this.dPanel.Controls.Add(this.dLabelId);
            this.dPanel.Controls.Add(this.dTextBoxDescription);
            this.dPanel.Controls.Add(this.dTextBoxRelationPackages);
            this.dPanel.Controls.Add(this.dTextBoxPackageSize);
            this.dPanel.Controls.Add(this.dTextBoxName);
            this.dPanel.Controls.Add(this.dTextBoxId);
            this.dPanel.Dock = DockStyle.Top;
            this.dPanel.Location = new Point(0, 0);
            this.dPanel.Name = "dPanel";
            this.dPanel.RightBottom = null;
            this.dPanel.Size = new Size(425, 260);
            this.dPanel.TabIndex = 0;
            this.dPanel.Text = "dSkinPanel1";
            // 
            // dLabelDescription
            // 
            this.dLabelDescription.Font = new Font("微软雅黑", 12F);
            this.dLabelDescription.Location = new Point(38, 216);
            this.dLabelDescription.Name = "dLabelDescription";
            this.dLabelDescription.Size = new Size(55, 24);
            this.dLabelDescription.TabIndex = 19;
            this.dLabelDescription.Text = "备注：";
            // 
            // dLabelRelationPackages
            // 
            this.dLabelRelationPackages.Font = new Font("微软雅黑", 12F);
            this.dLabelRelationPackages.Location = new Point(5, 168);
            this.dLabelRelationPackages.Name = "dLabelRelationPackages";
            this.dLabelRelationPackages.Size = new Size(88, 24);
            this.dLabelRelationPackages.TabIndex = 19;
            this.dLabelRelationPackages.Text = "包装关系：";
            // 
            // dLabelPackageSize
            // 
            this.dLabelPackageSize.Font = new Font("微软雅黑", 12F);
            this.dLabelPackageSize.Location = new Point(5, 118);
            this.dLabelPackageSize.Name = "dLabelPackageSize";
            this.dLabelPackageSize.Size = new Size(88, 24);
            this.dLabelPackageSize.TabIndex = 19;
            this.dLabelPackageSize.Text = "产品规格：";
            // 
            // dLabelName
            // 
            this.dLabelName.Font = new Font("微软雅黑", 12F);
            this.dLabelName.Location = new Point(5, 68);
            this.dLabelName.Name = "dLabelName";
            this.dLabelName.Size = new Size(88, 24);
            this.dLabelName.TabIndex = 19;
            this.dLabelName.Text = "产品名称：";
            // 
            // dLabelId
            // 
            this.dLabelId.Font = new Font("微软雅黑", 12F);
            this.dLabelId.Location = new Point(5, 18);
            this.dLabelId.Name = "dLabelId";
            this.dLabelId.Size = new Size(88, 24);
            this.dLabelId.TabIndex = 19;
            this.dLabelId.Text = "产品代码：";
            // 
            // dTextBoxDescription
            // 
            this.dTextBoxDescription.BitmapCache = false;
            this.dTextBoxDescription.Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxDescription.Location = new Point(94, 213);
            this.dTextBoxDescription.Name = "dTextBoxDescription";
            this.dTextBoxDescription.Size = new Size(306, 33);
            this.dTextBoxDescription.TabIndex = 4;
            this.dTextBoxDescription.TransparencyKey = Color.Empty;
            this.dTextBoxDescription.WaterFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxDescription.WaterText = "";
            this.dTextBoxDescription.WaterTextOffset = new Point(0, 0);
            // 
            // dTextBoxRelationPackages
            // 
            this.dTextBoxRelationPackages.BitmapCache = false;
            this.dTextBoxRelationPackages.Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxRelationPackages.Location = new Point(94, 163);
            this.dTextBoxRelationPackages.Name = "dTextBoxRelationPackages";
            this.dTextBoxRelationPackages.Size = new Size(306, 33);
            this.dTextBoxRelationPackages.TabIndex = 3;
            this.dTextBoxRelationPackages.TransparencyKey = Color.Empty;
            this.dTextBoxRelationPackages.WaterFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxRelationPackages.WaterText = "";
            this.dTextBoxRelationPackages.WaterTextOffset = new Point(0, 0);
            // 
            // dTextBoxPackageSize
            // 
            this.dTextBoxPackageSize.BitmapCache = false;
            this.dTextBoxPackageSize.Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxPackageSize.Location = new Point(94, 113);
            this.dTextBoxPackageSize.Name = "dTextBoxPackageSize";
            this.dTextBoxPackageSize.Size = new Size(306, 33);
            this.dTextBoxPackageSize.TabIndex = 2;
            this.dTextBoxPackageSize.TransparencyKey = Color.Empty;
            this.dTextBoxPackageSize.WaterFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxPackageSize.WaterText = "";
            this.dTextBoxPackageSize.WaterTextOffset = new Point(0, 0);
            // 
            // dTextBoxName
            // 
            this.dTextBoxName.BitmapCache = false;
            this.dTextBoxName.Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxName.Location = new Point(94, 63);
            this.dTextBoxName.Name = "dTextBoxName";
            this.dTextBoxName.Size = new Size(306, 33);
            this.dTextBoxName.TabIndex = 1;
            this.dTextBoxName.TransparencyKey = Color.Empty;
            this.dTextBoxName.WaterFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxName.WaterText = "";
            this.dTextBoxName.WaterTextOffset = new Point(0, 0);
            // 
            // dTextBoxId
            // 
            this.dTextBoxId.BitmapCache = false;
            this.dTextBoxId.Enabled = false;
            this.dTextBoxId.Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxId.Location = new Point(94, 13);
            this.dTextBoxId.Name = "dTextBoxId";
            this.dTextBoxId.ReadOnly = true;
            this.dTextBoxId.Size = new Size(306, 33);
            this.dTextBoxId.TabIndex = 0;
            this.dTextBoxId.TransparencyKey = Color.Empty;
            this.dTextBoxId.WaterFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxId.WaterText = "";
            this.dTextBoxId.WaterTextOffset = new Point(0, 0);
            // 
            // dSkinPanel
            // 
            this.dSkinPanel.BackColor = Color.FromArgb(150, 255, 255, 255);
            this.dSkinPanel.Controls.Add(this.dButtonCancel);
            this.dSkinPanel.Controls.Add(this.dButtonSave);
            this.dSkinPanel.Controls.Add(this.dPanel);
            this.dSkinPanel.Dock = DockStyle.Fill;
            this.dSkinPanel.Location = new Point(0, 29);
            this.dSkinPanel.Name = "dSkinPanel";
            this.dSkinPanel.RightBottom = null;
            this.dSkinPanel.Size = new Size(425, 327);
            this.dSkinPanel.TabIndex = 21;
            this.dSkinPanel.Text = "dSkinPanel1";
            // 
            // dButtonCancel
            // 
            this.dButtonCancel.AdaptImage = true;
            this.dButtonCancel.BaseColor = Color.FromArgb(254, 86, 35);
            this.dButtonCancel.ButtonBorderColor = Color.FromArgb(254, 86, 35);
            this.dButtonCancel.ButtonBorderWidth = 1;
            this.dButtonCancel.DialogResult = DialogResult.None;
            this.dButtonCancel.Font = new Font("微软雅黑", 12F);
            this.dButtonCancel.ForeColor = Color.White;
            this.dButtonCancel.HoverColor = Color.Empty;
            this.dButtonCancel.HoverImage = null;
            this.dButtonCancel.Location = new Point(303, 270);
            this.dButtonCancel.Name = "dButtonCancel";
            this.dButtonCancel.NormalImage = null;
            this.dButtonCancel.PressColor = Color.Empty;
            this.dButtonCancel.PressedImage = null;
            this.dButtonCancel.Radius = 5;
            this.dButtonCancel.ShowButtonBorder = true;
            this.dButtonCancel.Size = new Size(100, 40);
            this.dButtonCancel.TabIndex = 21;
            this.dButtonCancel.Text = "取消";
            this.dButtonCancel.TextAlign = ContentAlignment.MiddleCenter;
            this.dButtonCancel.TextPadding = 0;
            this.dButtonCancel.Click += new EventHandler(this.DButtonCancel_Click);
            // 
            // dButtonSave
            // 
            this.dButtonSave.AdaptImage = true;
            this.dButtonSave.BaseColor = Color.FromArgb(35, 159, 253);
            this.dButtonSave.ButtonBorderColor = Color.FromArgb(35, 159, 253);
            this.dButtonSave.ButtonBorderWidth = 1;
            this.dButtonSave.DialogResult = DialogResult.None;
            this.dButtonSave.Font = new Font("微软雅黑", 12F);
            this.dButtonSave.ForeColor = Color.White;
            this.dButtonSave.HoverColor = Color.Empty;
            this.dButtonSave.HoverImage = null;
            this.dButtonSave.Location = new Point(185, 270);
            this.dButtonSave.Name = "dButtonSave";
            this.dButtonSave.NormalImage = null;
            this.dButtonSave.PressColor = Color.Empty;
            this.dButtonSave.PressedImage = null;
            this.dButtonSave.Radius = 5;
            this.dButtonSave.ShowButtonBorder = true;
            this.dButtonSave.Size = new Size(100, 40);
            this.dButtonSave.TabIndex = 22;
            this.dButtonSave.Text = "保存";
            this.dButtonSave.TextAlign = ContentAlignment.MiddleCenter;
            this.dButtonSave.TextPadding = 0;
            this.dButtonSave.Click += new EventHandler(this.DButtonSave_Click);
            // 
            // ProductModifyForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CaptionBackColors = new Color[0];
            this.CaptionCenter = true;
            this.ClientSize = new Size(425, 356);
            this.CloseBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = Color.White;
            this.CloseBox.Radius = 3;
            this.CloseBox.ToolTip = "关闭";
            this.Controls.Add(this.dSkinPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.IsLayeredWindowForm = false;
            this.MaxBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = Color.White;
            this.MaxBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.MaxBox.Radius = 3;
            this.MaxBox.ToolTip = "最大化";
            this.MinBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = Color.White;
            this.MinBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.MinBox.Radius = 3;
            this.MinBox.ToolTip = "最小化";
            this.MinimizeBox = false;
            this.Name = "ProductModifyForm";
            this.NormalBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = Color.White;
            this.NormalBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.NormalBox.Radius = 3;
            this.NormalBox.ToolTip = "还原";
            this.ShowInTaskbar = false;
            this.Text = "修改产品";
            this.Load += new EventHandler(this.ProductModifyForm_Load);
            this.dPanel.ResumeLayout(false);
            this.dPanel.PerformLayout();
            this.dSkinPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
