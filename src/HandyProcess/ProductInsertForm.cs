/*
 * Gathers product fields from the text boxes, rejects incomplete input or a malformed package
 * relation, and refuses an Id that DataManager already returns a product for. Then it inserts the
 * product and reports each outcome through MessageBoxTips. DialogResult becomes OK only after a
 * successful insert, so a caller can tell whether anything was added.
 */
using System;
using System.Windows.Forms;

namespace HandyProcess
{
    public partial class ProductInsertForm : BaseForm
    {
        public ProductInsertForm()
        {
            InitializeComponent();
        }

        private void ProductInsertForm_Load(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // FromArgb(255, color) keeps the owner's RGB but forces full opacity, so a
                // translucent owner colour is not inherited.
                BackColor = System.Drawing.Color.FromArgb(255, Owner.BackColor);
                BackgroundImage = Owner.BackgroundImage;
            }
            else
            {
                BackColor = System.Drawing.Color.FromArgb(48, 166, 106);
            }
        }

        private void DButtonSave_Click(object sender, EventArgs e)
        {
            // Description is optional. Whitespace-only text passes this check because only null or
            // empty is tested.
            if (String.IsNullOrEmpty(dTextBoxId.Text)
                || String.IsNullOrEmpty(dTextBoxName.Text)
                || String.IsNullOrEmpty(dTextBoxPackageSize.Text)
                || String.IsNullOrEmpty(dTextBoxRelationPackages.Text))
            {
                MessageBoxTips.Show("请正确填写产品信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // At least one colon is required: "10:1" splits into 2 parts and passes, while "10"
            // gives 1 part and is rejected. "10:" and "1:2:3" also pass.
            if (dTextBoxRelationPackages.Text.Split(':').Length < 2)
            {
                MessageBoxTips.Show("请正确填写包装关系！(如：10:1)", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            ProductModel productModel = new ProductModel()
            {
                Id = dTextBoxId.Text,
                Name = dTextBoxName.Text,
                PackageSize = dTextBoxPackageSize.Text,
                RelationPackages = dTextBoxRelationPackages.Text,
                Description = dTextBoxDescription.Text
            };

            ProductModel existingProduct = DataManager.Instance.SelectProduct(productModel.Id);

            // A returned product whose Id is null counts as not found.
            if (existingProduct != null && existingProduct.Id != null)
            {
                MessageBoxTips.Show("代码:" + existingProduct.Id + "的产品信息已经存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (DataManager.Instance.Insert(productModel))
            {
                MessageBoxTips.Show("添加成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBoxTips.Show("添加失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Returning leaves DialogResult unchanged, so a modal form stays open for another
                // try.
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
