using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 周期指标（AP_PeriodKPI）：评价分组的某指标类别（PeriodKPICategory）引用的指标库指标（TargetId），
    /// 可带下级指标（ParentID、Level 2）、权重（-1 为未设）、必要程度和计算公式。
    /// </summary>
    public class PeriodKPI
    {
        private const decimal NoWeight = -1;

        #region 字段

        private Guid _id = Guid.Empty;
        private Guid _periodKPICategoryId = Guid.Empty;
        private Guid _targetId = Guid.Empty;
        private Guid _parentId = Guid.Empty;
        private Guid _essentialityId = Guid.Empty;
        private Guid _formulaId = Guid.Empty;
        private int _flag;
        private int _level = 1;
        private string _code = string.Empty;
        private decimal _weight = NoWeight;
        private string _content = string.Empty;
        private string _standard = string.Empty;
        private string _categoryFullName = string.Empty;

        #endregion

        #region 构造

        /// <summary>
        /// 新的周期指标（设好属性后 Insert）。
        /// </summary>
        public PeriodKPI()
        {
        }

        private PeriodKPI(DataRow row)
        {
            _id = DbUtils.GetGuidValue(row["ID"]);
            _periodKPICategoryId = DbUtils.GetGuidValue(row["PeriodKPICategoryID"]);
            _targetId = DbUtils.GetGuidValue(row["TargetID"]);
            _parentId = DbUtils.GetGuidValue(row["FParentID"]);
            _essentialityId = DbUtils.GetGuidValue(row["EssentialityID"]);
            _formulaId = DbUtils.GetGuidValue(row["FormulaID"]);
            _flag = DbUtils.GetInt32Value(row["Flag"], 0);
            _level = DbUtils.GetInt32Value(row["FLevel"], 1);
            _code = DbUtils.GetStringValue(row["Code"]);
            _weight = DbUtils.GetDecimalValue(row["Weight"], NoWeight);
            _content = DbUtils.GetStringValue(row["Content"]);
            _standard = DbUtils.GetStringValue(row["Standard"]);
            _categoryFullName = DbUtils.GetStringValue(row["CategoryFullName"]);
        }

        /// <summary>
        /// 按 ID 取；不存在时为 null。
        /// </summary>
        public static PeriodKPI GetPeriodKPI(Guid id)
        {
            DataTable table = PeriodKPIDB.GetById(id);
            return table.Rows.Count == 0 ? null : new PeriodKPI(table.Rows[0]);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public Guid PeriodKPICategoryId
        {
            get { return _periodKPICategoryId; }
            set { _periodKPICategoryId = value; }
        }

        /// <summary>
        /// 所引用的指标库指标（KPI.ID）。
        /// </summary>
        public Guid TargetId
        {
            get { return _targetId; }
            set { _targetId = value; }
        }

        public Guid ParentID
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public int Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// 权重（百分数，25 即 25%）；-1 为未设。
        /// </summary>
        public decimal Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        /// <summary>
        /// 权重的显示文字：未设时为空，否则如“25%”。
        /// </summary>
        public string WeightString
        {
            get { return _weight == NoWeight ? string.Empty : _weight.ToString("0.##") + "%"; }
        }

        public Guid FormulaId
        {
            get { return _formulaId; }
        }

        /// <summary>
        /// 评分公式的 ID 串；没有公式时为空串（表格的 formulaId 属性）。
        /// </summary>
        public string FormulaIdString
        {
            get { return _formulaId == Guid.Empty ? string.Empty : _formulaId.ToString(); }
        }

        /// <summary>
        /// 评分公式的名称；没有公式时为空串。
        /// </summary>
        public string FormulaName
        {
            get
            {
                Kingdee.ERP.HRMS.BusinessFacade.Library.Formula formula = _formulaId == Guid.Empty ? null
                    : Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.GetFormula(_formulaId);
                return formula == null ? string.Empty : formula.Name;
            }
        }

        /// <summary>
        /// 指标的必要程度；未设时为 null。
        /// </summary>
        public Essentiality Essentiality
        {
            get { return _essentialityId == Guid.Empty ? null : new Essentiality(_essentialityId); }
        }

        public string Content
        {
            get { return _content; }
        }

        public string Standard
        {
            get { return _standard; }
        }

        /// <summary>
        /// 指标类别的全名。
        /// </summary>
        public string CategoryFullName
        {
            get { return _categoryFullName; }
        }

        #endregion

        #region 保存

        /// <summary>
        /// 新增周期指标，权重为 weight。
        /// </summary>
        public void Insert(decimal weight)
        {
            _id = Guid.NewGuid();
            _weight = weight;
            DataTable table = PeriodKPIDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = _id;
            row["PeriodKPICategoryID"] = _periodKPICategoryId;
            row["TargetID"] = _targetId;
            row["FParentID"] = _parentId == Guid.Empty ? (object)DBNull.Value : _parentId;
            row["Flag"] = _flag;
            row["FLevel"] = _level;
            row["Code"] = _code;
            row["Weight"] = _weight;
            table.Rows.Add(row);
            PeriodKPIDB.Instance.Save(table);
        }

        /// <summary>
        /// 设置指标的计算公式（Guid.Empty 为取消）。
        /// </summary>
        public static void Update(Guid id, Guid formulaId)
        {
            PeriodKPIDB.UpdateField(id, "FormulaID", formulaId == Guid.Empty ? (object)DBNull.Value : formulaId);
        }

        /// <summary>
        /// 按显示文字（如“25%”，空为未设）设置权重。
        /// </summary>
        public static void Update(Guid id, string weight)
        {
            string weightText = (weight ?? string.Empty).Trim().TrimEnd('%').Trim();
            PeriodKPIDB.UpdateField(id, "Weight", weightText.Length == 0 ? NoWeight : decimal.Parse(weightText));
        }

        /// <summary>
        /// 设置指标的权重和重要性（PeriodKPIUpdateEssentiality）。
        /// </summary>
        public static void Update(Guid id, decimal weight, Guid essentialityId)
        {
            PeriodKPIDB.UpdateField(id, "Weight", weight);
            PeriodKPIDB.UpdateField(id, "EssentialityID", essentialityId == Guid.Empty ? (object)DBNull.Value : essentialityId);
        }

        /// <summary>
        /// 设置指标的权重，code 不空时也改指标编码（PeriodKPIUpdate 传表格中的编码，或空串只改权重）。
        /// </summary>
        public static void Update(Guid id, decimal weight, string code)
        {
            PeriodKPIDB.UpdateField(id, "Weight", weight);
            if (code != null && code.Length > 0) // 推断：空串为不改编码
            {
                PeriodKPIDB.UpdateField(id, "Code", code);
            }
        }

        /// <summary>
        /// 分组的周期指标（列同 GetListInGroup 的数据，另有指标类别 CategoryID），下达目标时逐条建为考核对象的目标。
        /// </summary>
        public static DataTable GetDataTableListInGroup(Guid groupId)
        {
            DataTable table = PeriodKPIDB.GetByGroup(groupId);
            table.Columns.Add("CategoryID", typeof(Guid));
            Hashtable categories = new Hashtable();
            foreach (DataRow category in PeriodKPICategoryDB.GetByGroup(groupId).Rows)
            {
                categories[DbUtils.GetGuidValue(category["ID"])] = DbUtils.GetGuidValue(category["KPICategoryID"]);
            }
            foreach (DataRow row in table.Rows)
            {
                object categoryId = categories[DbUtils.GetGuidValue(row["PeriodKPICategoryID"])];
                row["CategoryID"] = categoryId == null ? (object)DBNull.Value : categoryId;
            }
            return table;
        }

        /// <summary>
        /// 周期各评价分组中没有设权重（Weight -1）的指标，“分组名：指标内容”以“,”连接；都设了时为空串。
        /// </summary>
        public static string GetNoWeightGuideline(Guid periodId)
        {
            return PeriodGroupCopyDB.GetNoWeightGuidelines(periodId);
        }

        public static void Delete(Guid id)
        {
            PeriodKPIDB.Instance.Delete(id.ToString());
        }

        /// <summary>
        /// 删除周期指标的下级指标。
        /// </summary>
        public static void DeleteChildKpi(Guid id)
        {
            PeriodKPIDB.DeleteChildren(id);
        }

        /// <summary>
        /// 把一个评价分组的周期指标复制到另一个分组：按指标类别对应，目标分组缺少的类别随之建立；
        /// 下级指标挂到复制出的上级指标下。
        /// </summary>
        public void CopyByGroupID(Guid fromGroupId, Guid toGroupId)
        {
            Hashtable newIds = new Hashtable();
            DataTable source = PeriodKPIDB.GetByGroup(fromGroupId);
            foreach (DataRow row in source.Select("", "FLevel"))
            {
                PeriodKPICategory fromCategory = PeriodKPICategory.GetPeriodKPICategory(DbUtils.GetGuidValue(row["PeriodKPICategoryID"]));
                Guid toCategoryId = PeriodKPICategory.GetId(toGroupId, fromCategory.KPICategoryID);
                if (toCategoryId == Guid.Empty)
                {
                    PeriodKPICategory category = new PeriodKPICategory();
                    category.GroupID = toGroupId;
                    category.KPICategoryID = fromCategory.KPICategoryID;
                    category.Weight = fromCategory.Weight;
                    category.Insert();
                    toCategoryId = category.ID;
                }
                PeriodKPI copy = new PeriodKPI(row);
                copy._periodKPICategoryId = toCategoryId;
                if (copy._parentId != Guid.Empty)
                {
                    copy._parentId = newIds.ContainsKey(copy._parentId) ? (Guid)newIds[copy._parentId] : Guid.Empty;
                }
                Guid oldId = copy._id;
                copy.Insert(copy._weight);
                newIds[oldId] = copy._id;
                if (copy._essentialityId != Guid.Empty)
                {
                    PeriodKPIDB.UpdateField(copy._id, "EssentialityID", copy._essentialityId);
                }
                if (copy._formulaId != Guid.Empty)
                {
                    PeriodKPIDB.UpdateField(copy._id, "FormulaID", copy._formulaId);
                }
            }
        }

        #endregion

        #region 权重（必要程度）

        /// <summary>
        /// 按必要程度设置权重：dt 每行为一个周期指标（ID、PeriodKPICategoryID、EssentialityId，空为不设）；
        /// 同一类别中，设了必要程度的指标按其分值所占比例分得 100%，未设的为 -1。
        /// performerId 不为空时只处理该考核对象（周期指标与考核对象无关，此处不用）。
        /// </summary>
        public static void SetKpiWeight(DataTable dt, Guid performerId)
        {
            Hashtable categories = new Hashtable();
            foreach (DataRow row in dt.Rows)
            {
                string essentialityId = Convert.ToString(row["EssentialityId"]);
                Guid id = new Guid(Convert.ToString(row["ID"]));
                if (essentialityId.Length == 0)
                {
                    PeriodKPIDB.UpdateField(id, "EssentialityID", DBNull.Value);
                    PeriodKPIDB.UpdateField(id, "Weight", NoWeight);
                    continue;
                }
                PeriodKPIDB.UpdateField(id, "EssentialityID", new Guid(essentialityId));
                string category = Convert.ToString(row["PeriodKPICategoryID"]);
                if (!categories.ContainsKey(category))
                {
                    categories[category] = new ArrayList();
                }
                ((ArrayList)categories[category]).Add(new object[] { id, new Essentiality(new Guid(essentialityId)).Value });
            }
            foreach (ArrayList items in categories.Values)
            {
                int[] values = new int[items.Count];
                for (int i = 0; i < items.Count; i++)
                {
                    values[i] = (int)((object[])items[i])[1];
                }
                decimal[] weights = EssentialityWeights(values);
                for (int i = 0; i < items.Count; i++)
                {
                    PeriodKPIDB.UpdateField((Guid)((object[])items[i])[0], "Weight", weights[i]);
                }
            }
        }

        /// <summary>
        /// 重新按必要程度计算权重：performerId 为空时为分组的周期指标，否则为该考核对象在分组所属周期的目标
        /// （同一指标类别中设了必要程度的目标按分值比例分得 100%）。
        /// </summary>
        public static void ReSetKpiWeight(Guid groupId, Guid performerId)
        {
            if (performerId == Guid.Empty)
            {
                DataTable table = PeriodKPIDB.GetByGroup(groupId);
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("PeriodKPICategoryID");
                dt.Columns.Add("EssentialityId");
                foreach (DataRow row in table.Rows)
                {
                    Guid essentialityId = DbUtils.GetGuidValue(row["EssentialityID"]);
                    dt.Rows.Add(row["ID"].ToString(), row["PeriodKPICategoryID"].ToString(),
                        essentialityId == Guid.Empty ? string.Empty : essentialityId.ToString());
                }
                SetKpiWeight(dt, Guid.Empty);
                return;
            }
            Guid periodId = PeriodKPICategoryGroupDB.GetPeriodId(groupId);
            ReSetObjectiveWeight(performerId, periodId);
        }

        /// <summary>
        /// 目标增改后，重新计算其考核对象在该周期按必要程度设的目标权重。
        /// </summary>
        public static void ReSetKpiWeightByObjectiveId(Guid objectiveId)
        {
            Objective objective = Objective.GetObjective(objectiveId);
            if (objective != null)
            {
                ReSetObjectiveWeight(objective.performerID, objective.PeriodID);
            }
        }

        private static void ReSetObjectiveWeight(Guid performerId, Guid periodId)
        {
            DataTable table = PeriodKPIDB.GetEssentialityObjectives(performerId, periodId);
            Hashtable categories = new Hashtable();
            foreach (DataRow row in table.Rows)
            {
                string category = row["ObjectiveCategoryID"].ToString();
                if (!categories.ContainsKey(category))
                {
                    categories[category] = new ArrayList();
                }
                ((ArrayList)categories[category]).Add(row);
            }
            foreach (ArrayList rows in categories.Values)
            {
                int[] values = new int[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    values[i] = DbUtils.GetInt32Value(((DataRow)rows[i])["Value"], 0);
                }
                decimal[] weights = EssentialityWeights(values);
                for (int i = 0; i < rows.Count; i++)
                {
                    PeriodKPIDB.UpdateObjectiveWeight(DbUtils.GetGuidValue(((DataRow)rows[i])["ID"]), weights[i]);
                }
            }
        }

        /// <summary>
        /// 必要程度分值在同一类别中所占的百分比（两位小数）；舍入的差额计入最后一项，合计为 100。
        /// 分值合计为 0 时各项为 0。
        /// </summary>
        public static decimal[] EssentialityWeights(int[] values)
        {
            decimal[] weights = new decimal[values.Length];
            decimal total = 0;
            foreach (int value in values)
            {
                total += value;
            }
            if (total == 0 || values.Length == 0)
            {
                return weights;
            }
            decimal assigned = 0;
            for (int i = 0; i < values.Length - 1; i++)
            {
                weights[i] = Math.Round(values[i] * 100m / total, 2);
                assigned += weights[i];
            }
            weights[values.Length - 1] = 100m - assigned;
            return weights;
        }

        #endregion

        #region 查询

        /// <summary>
        /// 周期的全部周期指标（PeriodKPI 的 ArrayList），按编码。
        /// </summary>
        public static ArrayList List(Guid periodId)
        {
            return ToList(PeriodKPIDB.GetByPeriod(periodId));
        }

        /// <summary>
        /// 周期中某评价分组的周期指标。
        /// </summary>
        public static ArrayList List(Guid periodId, Guid groupId)
        {
            return ToList(PeriodKPIDB.GetByGroup(groupId));
        }

        public static ArrayList GetListInGroup(Guid groupId)
        {
            return ToList(PeriodKPIDB.GetByGroup(groupId));
        }

        /// <summary>
        /// 分组中引用某指标的周期指标（ID、PeriodKPICategoryID、…）。
        /// </summary>
        public static DataTable GetPeriodKPIByID(Guid groupId, Guid kpiId)
        {
            return PeriodKPIDB.GetByGroupAndTarget(groupId, kpiId);
        }

        /// <summary>
        /// 分组是否已引用该指标。
        /// </summary>
        public static bool IsExistGuideline(Guid groupId, Guid kpiId)
        {
            return PeriodKPIDB.GetByGroupAndTarget(groupId, kpiId).Rows.Count > 0;
        }

        public bool IsPeriodGroupExistKPI(Guid groupId)
        {
            return PeriodKPIDB.GetByGroup(groupId).Rows.Count > 0;
        }

        /// <summary>
        /// 周期中是否有下级周期指标。
        /// </summary>
        public bool IsPeriodExistKPIChild(Guid periodId)
        {
            return PeriodKPIDB.GetByPeriod(periodId).Select("FLevel > 1").Length > 0;
        }

        /// <summary>
        /// 方案的周期中是否有设了必要程度的周期指标。
        /// </summary>
        public static bool IsExistRefEssentiality(Guid solutionId)
        {
            return PeriodKPIDB.CountBySolution(solutionId, "K.EssentialityID IS NOT NULL") > 0;
        }

        /// <summary>
        /// 方案的周期中是否有设了权重的周期指标。
        /// </summary>
        public static bool IsExistRefPercent(Guid solutionId)
        {
            return PeriodKPIDB.CountBySolution(solutionId, "K.Weight <> -1") > 0;
        }

        /// <summary>
        /// 周期中是否有未设计算公式的周期指标。
        /// </summary>
        public static bool IsExisNotFormula(Guid periodId)
        {
            return PeriodKPIDB.GetByPeriod(periodId).Select("FormulaID IS NULL").Length > 0;
        }

        private static ArrayList ToList(DataTable table)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                list.Add(new PeriodKPI(row));
            }
            return list;
        }

        #endregion
    }
}
