/*
 * Maps product records to a FreeSql table and adds product queries to WorkManager. A ComboBox can
 * be filled from a filter string, and editable boxes get search-as-you-type on Id or Name. The
 * other methods insert, update by Id, look up and delete products through the shared database
 * manager. Each insert, update or delete returns true only when at least one row was affected.
 */
using FreeSql.DataAnnotations;
using HandyModule.Databases;
using HandyProcess.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// Rows live in the table named ProductModel.
    /// </summary>
    [Table(Name = "ProductModel")]
    public class ProductModel
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        [Column(IsPrimary = false)]
        public string Id { get; set; }

        /// <summary>
        /// 品名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 每箱个数
        /// </summary>
        public string PackageSize { get; set; }

        /// <summary>
        /// 板卡相关性
        /// </summary>
        public string RelationPackages { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Five spare text columns with no use in this code.
        /// </summary>
        public string OtherField1 { get; set; }
        public string OtherField2 { get; set; }
        public string OtherField3 { get; set; }
        public string OtherField4 { get; set; }
        public string OtherField5 { get; set; }
    }

    public partial class WorkManager
    {
        /// <summary> 加载商品信息列表 </summary>
        /// <param name="comboBox"></param>
        /// <param name="strWhere"></param>
        /// <param name="display"></param>
        /// <returns></returns>
        public bool LoadProduct(ComboBox comboBox, string strWhere = "", int display = 1)
        {
            // The box is cleared first so repeated loads do not duplicate entries.
            comboBox.Items.Clear();
            // strWhere is passed straight to the manager's Select; the default empty string is
            // passed as is.
            var list = dbManager.Select<ProductModel>(strWhere);
            foreach (var it in list)
            {
                // A display of 1 shows "Id Name"; any other value shows the name alone.
                if (display == 1)
                {
                    comboBox.Items.Add($"{it.Id} {it.Name}");
                }
                else
                {
                    comboBox.Items.Add(it.Name);
                }
            }

            // Only editable boxes get a larger drop-down and the filtering handler.
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350; //设置下拉列表显示选项数量
                comboBox.TextUpdate += ProductComboBox_TextUpdate; //连接事件
            }

            return true;
        }

        /// <summary> 输入文字时按编号或品名筛选商品列表 </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProductComboBox_TextUpdate(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            // Empty text leaves the current list as it is.
            if (comboBox.Text != null && comboBox.Text != "")
            {
                comboBox.Items.Clear();
                string keyword = comboBox.Text;
                // A product matches when the typed text appears in either its Id or its Name.
                var list = dbManager.Select<ProductModel>(a => a.Id.Contains(keyword) || a.Name.Contains(keyword));
                foreach (var it in list)
                {
                    comboBox.Items.Add($"{it.Id} {it.Name}");
                }
                // The caret goes back to the end of the typed text and the list opens, so the user
                // keeps typing while seeing the matches.
                comboBox.SelectionStart = comboBox.Text.Length;
                comboBox.Cursor = Cursors.Default;
                comboBox.DroppedDown = true;
            }
        }

        /// <summary>
        /// 添加单个商品信息
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public bool Insert(ProductModel product)
        {
            return dbManager.Insert<ProductModel>(product) > 0;
        }

        /// <summary>
        /// 添加多个商品信息
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool Insert(List<ProductModel> list)
        {
            return dbManager.Insert<ProductModel>(list) > 0;
        }

        /// <summary>
        /// 修改商品信息
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public bool Update(ProductModel product)
        {
            // Rows are matched by Id, so changing the Id of a product object will not update its
            // old row.
            return dbManager.Update(product, new { product.Id }) > 0;
        }

        /// <summary>
        /// 根据ID查找商品详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ProductModel SelectProduct(string id)
        {
            // Gives the first product with this Id from a FreeSql query.
            return dbManager.Instance.Select<ProductModel>().Where(a => a.Id == id).ToOne();
        }

        /// <summary>
        /// 删除商品信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteProduct(string id = "")
        {
            // An empty id, which is also the default, deletes every product row.
            if (id == "")
            {
                return dbManager.DeleteAll<ProductModel>() > 0;
            }
            else
            {
                return dbManager.Delete<ProductModel>(a => a.Id == id) > 0;
            }
        }
    }
}
