/*
 * Manages three kinds of master data (products, work teams and users) in one tabbed form, and each
 * tab follows the same cycle. A query handler rebuilds the grid's columns, reads matching rows
 * through DataManager.Instance.DbManager and binds them. Insert dialogs, edit dialogs and delete
 * confirmations all end by calling that tab's query handler again, so the grid reflects what is
 * stored. Product and team queries take their filter from a combo box filled with EMasterDataType
 * descriptions, while the user query filters by text alone. The Load handler runs all three
 * queries once, and the constructor flags decide which tabs remain.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using HandyProcess.Enums;
using System.ComponentModel;
using HandyModule;
using DSkin.Controls;
using System.Collections.Generic;

namespace HandyProcess
{
    public partial class ManagerForm : BaseForm
    {
        public ManagerForm()
        {
            this.InitializeComponent();
            // The combo box lists enum descriptions in the order Enum.GetValues returns them,
            // ascending by underlying value; the query handlers turn the selected position back
            // into a value, so this order and that mapping depend on each other.
            this.dComboBoxQueryProduct.DataSource = Enum.GetValues(typeof(EMasterDataType))
                .OfType<Enum>()
                .Select(x => x.GetDescription())
                .ToArray();
            // Gives the combo box a selected entry before Load runs the queries, which return
            // early with a prompt when the combo text is empty.
            this.dComboBoxQueryProduct.SelectedIndex = 0;

            // The work-team filter uses the same EMasterDataType list and the same index-to-value
            // parsing as the product filter.
            this.dComboBoxQueryWorkTeam.DataSource = Enum.GetValues(typeof(EMasterDataType))
                .OfType<Enum>()
                .Select(x => x.GetDescription())
                .ToArray();
            this.dComboBoxQueryWorkTeam.SelectedIndex = 0;
        }

        /// <summary>
        /// 通过权限控制界面显示情况
        /// </summary>
        /// <param name="product">产品信息管理</param>
        /// <param name="user">用户信息管理</param>
        /// <param name="team">班组信息管理</param>
        public ManagerForm(bool product, bool user, bool team, object settings)
        {
            this.InitializeComponent();
            this.dComboBoxQueryProduct.DataSource = Enum.GetValues(typeof(EMasterDataType))
                .OfType<Enum>()
                .Select(x => x.GetDescription())
                .ToArray();
            this.dComboBoxQueryProduct.SelectedIndex = 0;

            this.dComboBoxQueryWorkTeam.DataSource = Enum.GetValues(typeof(EMasterDataType))
                .OfType<Enum>()
                .Select(x => x.GetDescription())
                .ToArray();
            this.dComboBoxQueryWorkTeam.SelectedIndex = 0;

            // InitializeComponent has already created every page, so each false flag removes its
            // page here; the parameterless constructor keeps all tabs, settings included.
            if (!product)
                this.dTabControl.TabPages.Remove(this.dTabPageProduct);

            if (!user)
                this.dTabControl.TabPages.Remove(this.dTabPageUser);

            if (!team)
                this.dTabControl.TabPages.Remove(this.dTabPageTeam);

            // A non-null settings object is shown for editing in the property grid; with null the
            // settings tab is removed instead, so this constructor never shows that page without
            // an object.
            if (settings != null)
                this.propertyGridSetting.SelectedObject = settings;
            else
                this.dTabControl.TabPages.Remove(this.dTabPageSettings);
        }

        /// <summary>
        /// 页面显示时颜色维护
        /// </summary>
        private void MasterForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // FromArgb(255, color) copies the owner's RGB with full opacity, so a translucent
                // owner color does not make this form's background translucent; the owner's image
                // is reused as well.
                this.BackColor = Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            }
            else
            {
                // Without an owner a fixed green is used and no background image is set.
                this.BackColor = Color.FromArgb(48, 166, 106);
            }

            // The queries are called directly with null EventArgs, which they never read, to fill
            // every grid when the form opens; grids on tabs removed by the constructor are still
            // queried.
            this.DButtonQueryProduct_Click(this, null);
            this.DButtonQueryWorkTeam_Click(this, null);
            this.DButtonQueryUser_Click(this, null);
        }

        #region 产品信息管理区域
        private void DButtonProduct_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so the refresh below runs only after the dialog closes,
            // whatever its result, and the using block disposes the dialog afterwards.
            using (ProductInsertForm dialog = new ProductInsertForm())
            {
                dialog.ShowDialog(this);
                this.DButtonQueryProduct_Click(sender, e);
            }
        }

        private void DButtonQueryProduct_Click(object sender, EventArgs e)
        {
            // With no combo text the user gets a prompt and the grid keeps its previous columns
            // and rows.
            if (this.dComboBoxQueryProduct.Text.Length == 0)
            {
                MessageBox.Show("请选择查询类型！");
                return;
            }

            string content = this.dTextBoxQueryProduct.Text;
            // The selected position is turned into a string and parsed as the enum's numeric
            // value, e.g. index 1 becomes the member whose value is 1; a number with no named
            // member still parses, matches no case below, and leaves datas null, so the old
            // DataSource stays bound to the rebuilt columns.
            EMasterDataType queryType = (EMasterDataType)Enum.Parse(typeof(EMasterDataType), this.dComboBoxQueryProduct.SelectedIndex.ToString());
            
            // Columns are cleared and rebuilt on every query, so repeated queries do not stack
            // duplicates; DataPropertyName ties each column to a ProductModel property and the
            // last column hosts GridListEditDelete cells.
            this.dGridListProduct.Columns.Clear();
            this.dGridListProduct.Columns.Add(new DSkinGridListColumn()
            {
                Name = "产品代码",
                DataPropertyName = "Id",
                Width = 150
            });
            this.dGridListProduct.Columns.Add(new DSkinGridListColumn()
            {
                Name = "产品名称",
                DataPropertyName = "Name",
                Width = 300
            });
            this.dGridListProduct.Columns.Add(new DSkinGridListColumn()
            {
                Name = "包装规格",
                DataPropertyName = "PackageSize",
                Width = 150
            });
            this.dGridListProduct.Columns.Add(new DSkinGridListColumn()
            {
                Name = "包装比例",
                DataPropertyName = "RelationPackages",
                Width = 100
            });
            this.dGridListProduct.Columns.Add(new DSkinGridListColumn()
            {
                Name = "备注",
                DataPropertyName = "Description",
                Width = 120
            });
            this.dGridListProduct.Columns.Add(new DSkinGridListColumn()
            {
                Name = "操作",
                DataPropertyName = "Operation",
                Width = 150,
                CellTemplate = typeof(GridListEditDelete)
            });

            // All loads every product; Id and Name keep rows whose field contains the text, e.g.
            // "A1" matches "A12" and "XA1", and an empty text matches every non-null field because
            // any string contains the empty string.
            List<ProductModel> datas=null;
            switch (queryType)
            {
                case EMasterDataType.All:
                    datas = DataManager.Instance.DbManager.Select<ProductModel>();
                    break;
                case EMasterDataType.Id:
                    datas = DataManager.Instance.DbManager.Select<ProductModel>(a=>a.Id.Contains(content));
                    break;
                case EMasterDataType.Name:
                    datas = DataManager.Instance.DbManager.Select<ProductModel>(a => a.Name.Contains(content));
                    break;
            }
            // Only a non-null result replaces the DataSource.
            if (datas != null)
                this.dGridListProduct.DataSource = datas;
        }

        private void DGridListProduct_AcceptTask(object sender, DSkin.DirectUI.AcceptTaskEventArgs e)
        {
            // e.Data is used as the product code for lookup and deletion; task names other than
            // Edit and Delete do nothing.
            switch (e.TaskName)
            {
                case "Edit":
                    ProductModel product = DataManager.Instance.SelectProduct(e.Data.ToString());
                    // A code with no stored product opens no dialog, but the grid is still
                    // refreshed.
                    if (product != null)
                    {
                        using (ProductModifyForm dialog = new ProductModifyForm(product))
                        {
                            dialog.ShowDialog(this);
                        }
                    }
                    this.DButtonQueryProduct_Click(sender, e);
                    break;
                case "Delete":
                    // Deletion happens only on Yes; the grid is re-queried either way, using the
                    // current combo choice and text.
                    if (MessageBox.Show("请确认是否删除产品代码为:" + e.Data?.ToString() + "的产品信息？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DataManager.Instance.DeleteProduct(e.Data.ToString());
                    }
                    this.DButtonQueryProduct_Click(sender, e);
                    break;
            }
        }
        #endregion

        #region 班组信息管理区域
        private void DSkinWorkTeam_Click(object sender, EventArgs e)
        {
            // Same cycle as the product insert: a modal dialog, then a refresh with the current
            // team filter.
            using (TeamInsertForm dialog = new TeamInsertForm())
            {
                dialog.ShowDialog(this);
                this.DButtonQueryWorkTeam_Click(sender, e);
            }
        }

        private void DButtonQueryWorkTeam_Click(object sender, EventArgs e)
        {
            if (this.dComboBoxQueryWorkTeam.Text.Length == 0)
            {
                MessageBox.Show("请选择查询类型！");
                return;
            }

            string content = this.dTextBoxQueryWorkTeam.Text;
            // Same index-to-value parsing as the product query, with the same result for a number
            // that has no named member.
            EMasterDataType queryType = (EMasterDataType)Enum.Parse(typeof(EMasterDataType), this.dComboBoxQueryWorkTeam.SelectedIndex.ToString());

            // Rebuilt on every query like the product columns, here bound to WorkTeamModel
            // properties.
            this.dGridListWorkTeam.Columns.Clear();
            this.dGridListWorkTeam.Columns.Add(new DSkinGridListColumn()
            {
                Name = "班组代码",
                DataPropertyName = "Id",
                Width = 150
            });
            this.dGridListWorkTeam.Columns.Add(new DSkinGridListColumn()
            {
                Name = "班组名称",
                DataPropertyName = "Name",
                Width = 150
            });
            this.dGridListWorkTeam.Columns.Add(new DSkinGridListColumn()
            {
                Name = "班组成员",
                DataPropertyName = "Member",
                Width = 150
            });
            this.dGridListWorkTeam.Columns.Add(new DSkinGridListColumn()
            {
                Name = "班组时长",
                DataPropertyName = "Duration",
                Width = 100
            });
            this.dGridListWorkTeam.Columns.Add(new DSkinGridListColumn()
            {
                Name = "备注",
                DataPropertyName = "Remarks",
                Width = 130
            });
            this.dGridListWorkTeam.Columns.Add(new DSkinGridListColumn()
            {
                Name = "操作",
                DataPropertyName = "Operation",
                Width = 150,
                CellTemplate = typeof(GridListEditDelete)
            });

            List<WorkTeamModel> datas = null;
            // All loads every team; Id and Name keep rows whose field contains the text box
            // content.
            switch (queryType)
            {
                case EMasterDataType.All:
                    datas = DataManager.Instance.DbManager.Select<WorkTeamModel>();
                    break;
                case EMasterDataType.Id:
                    datas = DataManager.Instance.DbManager.Select<WorkTeamModel>(a => a.Id.Contains(content));
                    break;
                case EMasterDataType.Name:
                    datas = DataManager.Instance.DbManager.Select<WorkTeamModel>(a => a.Name.Contains(content));
                    break;
            }
            if (datas != null)
                this.dGridListWorkTeam.DataSource = datas;
        }

        private void DGridListWorkTeam_AcceptTask(object sender, DSkin.DirectUI.AcceptTaskEventArgs e)
        {
            // Mirrors the product handler, with e.Data used as the team code.
            switch (e.TaskName)
            {
                case "Edit":
                    WorkTeamModel team = DataManager.Instance.SelectWorkTeam(e.Data.ToString());
                    if (team != null)
                    {
                        using (TeamModifyForm dialog = new TeamModifyForm(team))
                        {
                            dialog.ShowDialog(this);
                        }
                    }
                    this.DButtonQueryWorkTeam_Click(sender, e);
                    break;
                case "Delete":
                    if (MessageBox.Show("请确认是否删除代码为:" + e.Data?.ToString() + "的班组信息？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DataManager.Instance.DeleteWorkTeam(e.Data.ToString());
                    }
                    this.DButtonQueryWorkTeam_Click(sender, e);
                    break;
            }
        }
        #endregion

        #region 用户信息管理区域
        private void DButtonUser_Click(object sender, EventArgs e)
        {
            // A modal insert dialog, then a refresh with the current username filter.
            using (UserInsertForm dialog = new UserInsertForm())
            {
                dialog.ShowDialog(this);
                this.DButtonQueryUser_Click(sender, e);
            }
        }

        private void DButtonQueryUser_Click(object sender, EventArgs e)
        {
            // Users have no query-type combo, so this query never shows the prompt and only the
            // text decides the filter.
            string content = this.dTextBoxQueryUser.Text;

            this.dGridListUser.Columns.Clear();
            this.dGridListUser.Columns.Add(new DSkinGridListColumn()
            {
                Name = "用户名",
                DataPropertyName = "Username",
                Width = 150
            });
            this.dGridListUser.Columns.Add(new DSkinGridListColumn()
            {
                Name = "状态",
                DataPropertyName = "Status",
                Width = 150
            });
            this.dGridListUser.Columns.Add(new DSkinGridListColumn()
            {
                Name = "权限",
                DataPropertyName = "Authority",
                Width = 150
            });
            this.dGridListUser.Columns.Add(new DSkinGridListColumn()
            {
                Name = "操作",
                DataPropertyName = "Operation",
                Width = 150,
                CellTemplate = typeof(GridListEditDelete)
            });

            List<WorkUserModel> datas = null;
            // An empty text loads all users; any other text keeps users whose Username contains
            // it.
            if (content == "")
            {
                datas = DataManager.Instance.DbManager.Select<WorkUserModel>();
            }
            else
            {
                datas = DataManager.Instance.DbManager.Select<WorkUserModel>(a => a.Username.Contains(content));
            }
            if (datas != null)
            {
                // Rows are projected into anonymous objects so the grid shows display text: the
                // Status flag becomes an enabled or disabled label, and the numeric Authority is
                // cast to EMasterUserType and shown by its description; the grid columns bind to
                // these property names.
                List<object> objs = new List<object>();
                foreach (var item in datas)
                {
                    objs.Add(new
                    {
                        Username = item.Username,
                        Status = item.Status ? "启用" : "禁用",
                        Authority = ((EMasterUserType)item.Authority).GetDescription()
                    });
                }
                // The projected list replaces the DataSource only when the query returned a list;
                // a null result leaves the previous rows bound to the rebuilt columns.
                this.dGridListUser.DataSource = objs;
            }
        }

        private void DGridListUser_AcceptTask(object sender, DSkin.DirectUI.AcceptTaskEventArgs e)
        {
            // Here e.Data is used as the username for lookup and deletion, and every branch ends
            // with a refresh of the user grid.
            switch (e.TaskName)
            {
                case "Edit":
                    WorkUserModel user = DataManager.Instance.SelectWorkUser(e.Data.ToString());
                    if (user != null)
                    {
                        using (UserModifyForm dialog = new UserModifyForm(user))
                        {
                            dialog.ShowDialog(this);
                        }
                    }
                    this.DButtonQueryUser_Click(sender, e);
                    break;
                case "Delete":
                    if (MessageBox.Show("请确认是否删除用户名为:" + e.Data?.ToString() + "的用户信息？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DataManager.Instance.DeleteWorkUser(e.Data.ToString());
                    }
                    this.DButtonQueryUser_Click(sender, e);
                    break;
            }
        }
        #endregion
    }
}
