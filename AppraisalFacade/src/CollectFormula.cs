using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 汇总方案的汇总项目及其汇总公式（AP_CollectFormula；公式见 HR_PUB_Formula）。项目为公式编辑页的考核汇总左值项目：
    /// 目标得分、360 度考核得分、周期总分（ID 同该页）；方案的项目在首次列出时建立，尚无公式。
    /// </summary>
    public class CollectFormula
    {
        #region 字段

        internal static readonly Guid[] ItemIds =
        {
            new Guid("B9B20928-5B0C-4A95-8AA6-3C1EDFDE6D18"),
            new Guid("02E2BBA7-27A5-477C-A7F5-5BE5D2E4238D"),
            new Guid("06A9F0A0-D24B-41A8-B0C6-73340D3EE692")
        };

        private static readonly string[] ItemNames = { "目标得分", "360度考核得分", "周期总分" };

        private readonly EntityRow _entity;

        #endregion

        #region 构造

        private CollectFormula(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 供公式编辑页按类名建立（SL_BuildAppraisal）。
        /// </summary>
        public CollectFormula()
        {
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public static CollectFormula GetCollectFormula(Guid id)
        {
            return new CollectFormula(EntityRow.Load(CollectFormulaDB.Instance, id));
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_entity.Row["ID"]); }
        }

        public Guid CollectSolutionId
        {
            get { return DbUtils.GetGuidValue(_entity.Row["FCollectSolutionID"]); }
        }

        /// <summary>
        /// 汇总项目（左值项目）的 ID。
        /// </summary>
        public Guid ItemId
        {
            get { return DbUtils.GetGuidValue(_entity.Row["FItemID"]); }
        }

        public string ItemName
        {
            get { return DbUtils.GetStringValue(_entity.Row["FItemName"]); }
        }

        /// <summary>
        /// 汇总公式；未设置时为 Guid.Empty。
        /// </summary>
        public Guid FormulaId
        {
            get { return DbUtils.GetGuidValue(_entity.Row["FormulaID"]); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 为项目设置汇总公式。
        /// </summary>
        public void UpdateFormula(Guid formulaId)
        {
            _entity.Row["FormulaID"] = formulaId;
            _entity.Save();
        }

        /// <summary>
        /// 去掉项目的汇总公式（项目保留）。
        /// </summary>
        public void DropFormula()
        {
            _entity.Row["FormulaID"] = DBNull.Value;
            _entity.Save();
        }

        /// <summary>
        /// 方案的汇总项目（CollectFormula 的 ArrayList）。
        /// </summary>
        public static ArrayList List(Guid collectSolutionId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ListDataTable(collectSolutionId).Rows)
            {
                list.Add(GetCollectFormula(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        /// <summary>
        /// 方案的汇总项目：ID、FItemID、FItemName（统计项目）、FormulaID、FormulaName（公式名称）。
        /// </summary>
        public static DataTable ListDataTable(Guid collectSolutionId)
        {
            DataTable table = CollectFormulaDB.GetBySolution(collectSolutionId);
            if (table.Rows.Count > 0)
            {
                return table;
            }
            DataTable items = CollectFormulaDB.Instance.EmptyTable;
            for (int i = 0; i < ItemIds.Length; i++)
            {
                DataRow row = items.NewRow();
                row["ID"] = Guid.NewGuid();
                row["FCollectSolutionID"] = collectSolutionId;
                row["FItemID"] = ItemIds[i];
                row["FItemName"] = ItemNames[i];
                row["FSequence"] = i;
                items.Rows.Add(row);
            }
            CollectFormulaDB.Instance.Save(items);
            return CollectFormulaDB.GetBySolution(collectSolutionId);
        }

        /// <summary>
        /// 薪酬公式编辑页的引用对象"绩效评估"：考核汇总的项目（目标得分、360度考核得分、周期总分）作为叶节点，
        /// 节点 ID 为 Appraisal!项目 ID。返回这些项目（ID、Name）。
        /// </summary>
        public DataTable SL_BuildAppraisal(Kingdee.Web.UI.WebControls.KDTreeView refObjectTree)
        {
            DataTable items = new DataTable();
            items.Columns.Add("ID", typeof(Guid));
            items.Columns.Add("Name", typeof(string));
            Kingdee.Web.UI.WebControls.KDTreeNode root = new Kingdee.Web.UI.WebControls.KDTreeNode();
            root.ID = "Appraisal";
            root.Text = "绩效评估";
            refObjectTree.Nodes.Add(root);
            for (int i = 0; i < ItemIds.Length; i++)
            {
                items.Rows.Add(ItemIds[i], ItemNames[i]);
                Kingdee.Web.UI.WebControls.KDTreeNode leaf = new Kingdee.Web.UI.WebControls.KDTreeNode();
                leaf.ID = root.ID + "!" + ItemIds[i].ToString();
                leaf.Text = ItemNames[i];
                leaf.NodeData = "leaf";
                leaf.LeafImageUrl = "../images/litle_blue.gif";
                root.Nodes.Add(leaf);
            }
            return items;
        }

        #endregion
    }
}
