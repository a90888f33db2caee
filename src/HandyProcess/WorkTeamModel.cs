/*
 * Maps process records, keyed by Id, to a FreeSql table and adds process queries to WorkManager.
 * As with products, a ComboBox can be filled from a filter string, and editable boxes search on Id
 * or Name while the user types. Insert, update by Id, lookup and delete go through the shared
 * database manager. Each change method returns true only when at least one row was affected.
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
    /// Rows live in the table named WorkTeamModel, with Id as the primary key.
    /// </summary>
    [Table(Name = "WorkTeamModel")]
    public class WorkTeamModel
    {
        /// <summary>
        /// 工序ID
        /// </summary>
        [Column(IsPrimary = true)]
        public string Id { get; set; }
        /// <summary>
        /// 工序名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 工序成员
        /// </summary>
        public string Member { get; set; }
        /// <summary>
        /// 工作时段
        /// </summary>
        public string Duration { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }
    }
    public partial class WorkManager
    {
        /// <summary> 加载工序列表 </summary>
        /// <param name="comboBox"></param>
        /// <param name="strWhere"></param>
        /// <param name="display"></param>
        /// <returns></returns>
        public bool LoadWorkTeam(ComboBox comboBox, string strWhere = "", int display = 1)
        {
            // Clearing first keeps repeated loads from duplicating entries.
            comboBox.Items.Clear();
            var list = dbManager.Select<WorkTeamModel>(strWhere);
            foreach (var it in list)
            {
                // A display of 1 shows "Id Name"; other values show only the name.
                if (display == 1)
                {
                    comboBox.Items.Add($"{it.Id} {it.Name}");
                }
                else
                {
                    comboBox.Items.Add(it.Name);
                }
            }

            // Editable boxes get the taller drop-down and the search handler; drop-down-list boxes
            // keep the static list.
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350; //设置下拉列表显示选项数量
                comboBox.TextUpdate += WorkTeamComboBox_TextUpdate; //连接事件
            }

            return true;
        }

        /// <summary> 输入文字时按编号或名称筛选工序列表 </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkTeamComboBox_TextUpdate(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            // Typing nothing keeps the current entries.
            if (comboBox.Text != null && comboBox.Text != "")
            {
                comboBox.Items.Clear();
                string keyword = comboBox.Text;
                // The search matches the text anywhere in Id or Name.
                var list = dbManager.Select<WorkTeamModel>(a => a.Id.Contains(keyword) || a.Name.Contains(keyword));
                foreach (var it in list)
                {
                    comboBox.Items.Add($"{it.Id} {it.Name}");
                }
                // Restores the caret and opens the list, so typing carries on while the matches
                // stay visible.
                comboBox.SelectionStart = comboBox.Text.Length;
                comboBox.Cursor = Cursors.Default;
                comboBox.DroppedDown = true;
            }
        }

        /// <summary>
        /// 添加单个工序信息
        /// </summary>
        /// <param name="workTeam"></param>
        /// <returns></returns>
        public bool Insert(WorkTeamModel workTeam)
        {
            return dbManager.Insert<WorkTeamModel>(workTeam) > 0;
        }

        /// <summary>
        /// 添加多个工序信息
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool Insert(List<WorkTeamModel> list)
        {
            return dbManager.Insert<WorkTeamModel>(list) > 0;
        }

        /// <summary>
        /// 修改工序信息
        /// </summary>
        /// <param name="workTeam"></param>
        /// <returns></returns>
        public bool Update(WorkTeamModel workTeam)
        {
            // The update is matched on Id.
            return dbManager.Update(workTeam, new { workTeam.Id }) > 0;
        }

        /// <summary>
        /// 根据Id查找工序详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public WorkTeamModel SelectWorkTeam(string id)
        {
            // Gives the first process with this Id from a FreeSql query.
            return dbManager.Instance.Select<WorkTeamModel>().Where(a => a.Id == id).ToOne();
        }

        /// <summary>
        /// 删除工序信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteWorkTeam(string id = "")
        {
            // An empty id, the default, removes every process row.
            if (id == "")
            {
                return dbManager.DeleteAll<WorkTeamModel>() > 0;
            }
            else
            {
                return dbManager.Delete<WorkTeamModel>(a => a.Id == id) > 0;
            }
        }
    }
}
