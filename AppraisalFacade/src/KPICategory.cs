using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 指标类别（指标库中的树：ParentId 为上级类别）。
    /// </summary>
    public class KPICategory
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的类别（设好属性后 Insert）。
        /// </summary>
        public KPICategory()
        {
            _entity = EntityRow.New(KPICategoryDB.Instance);
            Row["ID"] = Guid.NewGuid();
        }

        private KPICategory(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按类别 ID 取；不存在时为 null。
        /// </summary>
        public static KPICategory GetKPICategory(Guid id)
        {
            EntityRow entity = EntityRow.Find(KPICategoryDB.Instance, id);
            return entity == null ? null : new KPICategory(entity);
        }

        /// <summary>
        /// 下级类别（KPICategory 的 ArrayList，按编码）。
        /// </summary>
        public static ArrayList GetChildKPICategory(Guid parentId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in KPICategoryDB.GetChildren(parentId).Rows)
            {
                list.Add(GetKPICategory(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        /// <summary>
        /// 含上级类别的全名。
        /// </summary>
        public string FullName
        {
            get { return DbUtils.GetStringValue(Row["FullName"]); }
            set { Row["FullName"] = value; }
        }

        public Guid ParentId
        {
            get { return DbUtils.GetGuidValue(Row["ParentId"]); }
            set { Row["ParentId"] = value; }
        }

        public int Level
        {
            get { return DbUtils.GetInt32Value(Row["FLevel"], 1); }
            set { Row["FLevel"] = value; }
        }

        #endregion

        #region 方法

        public void Insert()
        {
            _entity.Save();
        }

        /// <summary>
        /// 新增类别（KPICategoryCreate、指标导入）：全名为上级类别的全名加“.”再加本名，返回其 ID。
        /// </summary>
        public Guid Insert(string name, string code, string description, decimal weight, int level, Guid parentId)
        {
            KPICategory parent = parentId == Guid.Empty ? null : GetKPICategory(parentId);
            Name = name;
            Code = code;
            Row["Description"] = description;
            Row["Weight"] = weight;
            Level = level;
            Row["ParentId"] = parent == null ? (object)DBNull.Value : parentId;
            FullName = parent == null ? name : parent.FullName + "." + name;
            _entity.Save();
            return ID;
        }

        /// <summary>
        /// 全部类别（ID、Code、Name、FullName、ParentId、FLevel，leafFlag 1 为没有下级的类别），按编码。
        /// </summary>
        public static DataTable DataTableList()
        {
            return KPICategoryDB.GetAll();
        }

        /// <summary>
        /// 类别下的第一级指标（见 KPI.List）。
        /// </summary>
        public static DataTable GetKPIList(Guid categoryId)
        {
            return KPI.List(categoryId);
        }

        public static bool IsExistKPICategory(string code)
        {
            return KPICategoryDB.Instance.Exist("Code", code);
        }

        /// <summary>
        /// 编码对应的类别 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetKPICategoryId(string code)
        {
            return KPICategoryDB.GetIdByCode(code);
        }

        /// <summary>
        /// 类别下是否已有指标。
        /// </summary>
        public static bool IsExistKPIMember(Guid categoryId)
        {
            return KPIDB.Instance.Exist("CategoryID", categoryId);
        }

        /// <summary>
        /// 是否有考核周期的评价分组引用了该类别。
        /// </summary>
        public static bool IsExistPeriodRef(Guid id)
        {
            return PeriodKPICategoryDB.Instance.Exist("KPICategoryID", id);
        }

        /// <summary>
        /// 是否有目标归在该类别。
        /// </summary>
        public static bool IsExistObjectiveRef(Guid id)
        {
            return ObjectiveDB.Instance.Exist("ObjectiveCategoryID", id);
        }

        public static void Delete(Guid id)
        {
            KPICategoryDB.Instance.Delete(id.ToString());
        }

        public static bool IsExistChildCategory(Guid id)
        {
            return KPICategoryDB.Instance.Exist("ParentId", id);
        }

        #endregion
    }

    /// <summary>
    /// 考核周期评价分组中的指标类别及其权重（Weight 为 -1 时未设权重，与同级未设权重的类别共用上级类别的权重）。
    /// </summary>
    public class PeriodKPICategory
    {
        /// <summary>
        /// 未设权重。
        /// </summary>
        private const decimal NoWeight = -1;

        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的周期指标类别（设好属性后 Insert）；也用来计算剩余权重。
        /// </summary>
        public PeriodKPICategory()
        {
            _entity = EntityRow.New(PeriodKPICategoryDB.Instance);
            Row["ID"] = Guid.NewGuid();
            Row["Weight"] = NoWeight;
        }

        private PeriodKPICategory(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取；不存在时为 null。
        /// </summary>
        public static PeriodKPICategory GetPeriodKPICategory(Guid id)
        {
            EntityRow entity = EntityRow.Find(PeriodKPICategoryDB.Instance, id);
            return entity == null ? null : new PeriodKPICategory(entity);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public Guid GroupID
        {
            get { return DbUtils.GetGuidValue(Row["GroupID"]); }
            set { Row["GroupID"] = value; }
        }

        public Guid KPICategoryID
        {
            get { return DbUtils.GetGuidValue(Row["KPICategoryID"]); }
            set { Row["KPICategoryID"] = value; }
        }

        /// <summary>
        /// 权重（百分比）；-1 为未设。
        /// </summary>
        public decimal Weight
        {
            get { return DbUtils.GetDecimalValue(Row["Weight"], NoWeight); }
            set { Row["Weight"] = value; }
        }

        public KPICategory KPICategory
        {
            get { return KPICategory.GetKPICategory(KPICategoryID); }
        }

        /// <summary>
        /// 指标类别的上级类别（AP_KPICategory.ParentId）；没有上级时为 Guid.Empty。
        /// </summary>
        public Guid ParentKPICategoryID
        {
            get
            {
                KPICategory category = KPICategory;
                return category == null ? Guid.Empty : category.ParentId;
            }
        }

        #endregion

        #region 方法

        public void Insert()
        {
            _entity.Save();
        }

        public void Update()
        {
            _entity.Save();
        }

        /// <summary>
        /// 分组中某指标类别的周期指标类别 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetId(Guid groupId, Guid kpiCategoryId)
        {
            DataTable table = PeriodKPICategoryDB.GetByGroupAndCategory(groupId, kpiCategoryId);
            return table.Rows.Count == 0 ? Guid.Empty : DbUtils.GetGuidValue(table.Rows[0]["ID"]);
        }

        public static bool IsExistGroupCategory(Guid groupId, Guid kpiCategoryId)
        {
            return GetId(groupId, kpiCategoryId) != Guid.Empty;
        }

        /// <summary>
        /// 周期内各分组的指标类别（PeriodKPICategory 的 ArrayList）。
        /// </summary>
        public static ArrayList List(Guid periodId)
        {
            return ToList(PeriodKPICategoryDB.GetByPeriod(periodId));
        }

        /// <summary>
        /// 分组的指标类别（PeriodKPICategory 的 ArrayList）。
        /// </summary>
        public static ArrayList ListInGroup(Guid groupId)
        {
            return ToList(PeriodKPICategoryDB.GetByGroup(groupId));
        }

        /// <summary>
        /// 分组中的末级指标类别（分组内没有下级类别的，PeriodKPICategory 的 ArrayList），按类别编码。
        /// </summary>
        public static ArrayList LeafCagegoryListInGroup(Guid groupId)
        {
            DataTable table = PeriodKPICategoryDB.GetByGroup(groupId);
            ArrayList list = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                bool isLeaf = true;
                foreach (DataRow child in table.Rows)
                {
                    isLeaf &= DbUtils.GetGuidValue(child["ParentId"]) != DbUtils.GetGuidValue(row["KPICategoryID"]);
                }
                if (isLeaf)
                {
                    list.Add(GetPeriodKPICategory(DbUtils.GetGuidValue(row["ID"])));
                }
            }
            return list;
        }

        /// <summary>
        /// 分组的指标类别：ID、GroupID、KPICategoryID、Weight 及类别的 Code、Name、FullName、ParentId；
        /// 小写的 id 为类别的 ID（KPICategoryID），指标类别树以它连 PeriodKPICreate 的 categoryId、找下级（推断：与 ID 只差大小写）。
        /// </summary>
        public static DataTable DataTableListInGroup(Guid groupId)
        {
            DataTable table = PeriodKPICategoryDB.GetByGroup(groupId);
            table.Columns.Add("id", typeof(Guid), "KPICategoryID");
            return table;
        }

        /// <summary>
        /// 考核对象在周期指标类别下还可分给目标的权重：
        /// 类别设了权重时，为该权重减去对象在该类别下目标的权重（不计 objectiveId 这个目标）；
        /// 未设权重时，为上级类别的权重减去同级已设权重的类别的权重，再减去对象在同级未设权重类别下目标的权重。
        /// </summary>
        public decimal GetCategoryRemainWeight(Guid periodId, Guid periodKPICategoryId, Guid performerId, Guid objectiveId)
        {
            PeriodKPICategory current = GetPeriodKPICategory(periodKPICategoryId);
            if (current.Weight != NoWeight)
            {
                return current.Weight - ObjectiveWeightInCategory(periodId, current.KPICategoryID, performerId, objectiveId);
            }
            PeriodKPICategory parent = GetPeriodKPICategory(GetId(current.GroupID, current.KPICategory.ParentId));
            if (parent == null)
            {
                return 0;
            }
            decimal setWeight = 0;
            decimal usedWeight = 0;
            foreach (PeriodKPICategory sibling in ListInGroup(current.GroupID))
            {
                KPICategory category = sibling.KPICategory;
                if (category == null || category.ParentId != parent.KPICategoryID)
                {
                    continue;
                }
                if (sibling.Weight != NoWeight)
                {
                    setWeight += sibling.Weight;
                }
                else
                {
                    usedWeight += ObjectiveWeightInCategory(periodId, sibling.KPICategoryID, performerId, objectiveId);
                }
            }
            return parent.Weight - setWeight - usedWeight;
        }

        /// <summary>
        /// 分组的指标类别及考核对象在各类别下还可分给目标的权重 RemainWeight（APDObjectiveReferenceCategory），
        /// 列同 DataTableListInGroup，另有 IsRefSolution（类别下已有周期指标时为 1）。
        /// </summary>
        public static DataView ObjectiveWeightList(Guid groupId, Guid performerId, Guid objectiveId)
        {
            DataTable table = DataTableListInGroup(groupId);
            table.Columns.Add("RemainWeight", typeof(decimal));
            table.Columns.Add("IsRefSolution", typeof(int));
            Guid periodId = PeriodKPICategoryGroupDB.GetPeriodId(groupId);
            PeriodKPICategory calculator = new PeriodKPICategory();
            foreach (DataRow row in table.Rows)
            {
                row["RemainWeight"] = calculator.GetCategoryRemainWeight(periodId, DbUtils.GetGuidValue(row["ID"]), performerId, objectiveId);
                row["IsRefSolution"] = IsExistRef(DbUtils.GetGuidValue(row["ID"])) ? 1 : 0; // 推断：1 为类别下已有方案的周期指标
            }
            return table.DefaultView;
        }

        /// <summary>
        /// 分组的指标类别（列同 DataTableListInGroup；ClientGetData 以此判断默认分组有无指标类别）。
        /// </summary>
        public static DataTable GetPeriodKPICategoryById(Guid groupId)
        {
            return DataTableListInGroup(groupId);
        }

        /// <summary>
        /// 设周期各分组的指标类别的状态（下达目标时为已下达，撤销下达时为未使用）。
        /// </summary>
        public static void UpdateStatusByPeriod(Guid periodId, PeriodKPICategoryStatus status)
        {
            PeriodKPICategoryDB.UpdateStatusByPeriod(periodId, (int)status);
        }

        /// <summary>
        /// 方案未启动的周期（未激活、已就绪）中是否已建了周期指标类别（SolutionModify：有则不能改权重填写方式）。
        /// </summary>
        public static bool IsKPICategoryBySolution(Solution solution)
        {
            return PeriodKPICategoryDB.CountInSolution(solution.Id, (int)PeriodStatus.Inactive, (int)PeriodStatus.Ready) > 0;
        }

        /// <summary>
        /// 设周期指标类别的权重（-1 为未设）。
        /// </summary>
        public static void Update(Guid id, decimal weight)
        {
            PeriodKPICategoryDB.UpdateWeight(id, weight);
        }

        /// <summary>
        /// 删除周期指标类别。
        /// </summary>
        public static void Delete(Guid id)
        {
            PeriodKPICategoryDB.Instance.Delete(id.ToString());
        }

        /// <summary>
        /// 周期指标类别是否已被周期指标引用（引用后不能删除）。
        /// </summary>
        public static bool IsExistRef(Guid id)
        {
            return PeriodKPICategoryDB.CountKPI(id) > 0;
        }

        /// <summary>
        /// 在分组的指标类别表（DataTableListInGroup）中，周期指标类别 id 是否有下级类别；childRows 为下级类别的行。
        /// </summary>
        public static bool IsHasChildCategory(Guid id, DataTable periodKPICategoryList, ref DataRow[] childRows)
        {
            DataRow[] rows = periodKPICategoryList.Select("ID = '" + id + "'");
            childRows = rows.Length == 0 ? new DataRow[0]
                : periodKPICategoryList.Select("ParentId = '" + DbUtils.GetGuidValue(rows[0]["KPICategoryID"]) + "'");
            return childRows.Length > 0;
        }

        /// <summary>
        /// 删除分组的指标类别（及引用它们的周期指标），复制指标前用（CopyKPI）。
        /// </summary>
        public void DeleteByGroup(Guid groupId)
        {
            PeriodKPICategoryDB.DeleteByGroup(groupId);
        }

        /// <summary>
        /// 把一个分组的指标类别及其权重复制到另一个分组（CopyKPI）。
        /// </summary>
        public void CopyByGroup(Guid fromGroupId, Guid toGroupId)
        {
            foreach (PeriodKPICategory from in ListInGroup(fromGroupId))
            {
                PeriodKPICategory copy = new PeriodKPICategory();
                copy.GroupID = toGroupId;
                copy.KPICategoryID = from.KPICategoryID;
                copy.Weight = from.Weight;
                copy.Insert();
            }
        }

        /// <summary>
        /// 周期指标类别下已有目标的权重：performerId 为 Guid.Empty 时取分组中各考核对象在该类别下
        /// 目标权重合计的最大值（类别权重不能小于它，PeriodKPICategoryUpdate），否则为该对象的合计。
        /// </summary>
        public decimal GetWeightOfObjectiveInCategory(Guid periodKPICategoryId, Guid performerId)
        {
            PeriodKPICategory category = GetPeriodKPICategory(periodKPICategoryId);
            if (performerId != Guid.Empty)
            {
                return Objective.GetObjectiveWeight(PeriodKPICategoryGroupDB.GetPeriodId(category.GroupID), category.KPICategoryID, performerId);
            }
            return PeriodKPICategoryDB.GetMaxObjectiveWeight(category.GroupID, category.KPICategoryID); // 推断：未指定考核对象时取各对象中最大的合计
        }

        #region 周期指标权重的校验（PeriodKPIUpdate）

        /// <summary>
        /// 已计入权重的周期指标类别（GetWeightOfOneCategory 不重复计算），ClearHashtable 清空。
        /// </summary>
        private readonly Hashtable _countedCategories = new Hashtable();

        public void ClearHashtable()
        {
            _countedCategories.Clear();
        }

        /// <summary>
        /// 分组的指标类别表（DataTableListInGroup）中周期指标类别 id 的行；没有时为 null。
        /// </summary>
        public DataRow GetCategoryDataRow(Guid groupId, Guid id)
        {
            DataRow[] rows = DataTableListInGroup(groupId).Select("ID = '" + id + "'");
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// 最近的设了权重的上级类别的权重，ancestorId 为它的周期指标类别 ID；没有时为 -1。
        /// </summary>
        public decimal GetParentWeightSet(Guid id, ref Guid ancestorId)
        {
            PeriodKPICategory current = GetPeriodKPICategory(id);
            while (current != null)
            {
                PeriodKPICategory parent = GetPeriodKPICategory(GetId(current.GroupID, current.ParentKPICategoryID));
                if (parent != null && parent.Weight != NoWeight)
                {
                    ancestorId = parent.ID;
                    return parent.Weight;
                }
                current = parent;
            }
            return NoWeight;
        }

        /// <summary>
        /// 一个类别占用的权重：设了权重时为该权重；未设时为它的第一级周期指标的权重之和，
        /// includeChild 时再加上它的下级类别占用的权重。已计入的类别不再计算。
        /// </summary>
        public decimal GetWeightOfOneCategory(DataRow categoryRow, Guid performerId, bool includeChild, Guid exceptKpiId)
        {
            Guid id = DbUtils.GetGuidValue(categoryRow["ID"]);
            if (_countedCategories.ContainsKey(id))
            {
                return 0;
            }
            _countedCategories[id] = true;
            decimal weight = DbUtils.GetDecimalValue(categoryRow["Weight"], NoWeight);
            if (weight != NoWeight)
            {
                return weight;
            }
            Guid groupId = DbUtils.GetGuidValue(categoryRow["GroupID"]);
            decimal used = 0;
            foreach (DataRow kpi in PeriodKPIDB.GetByGroup(groupId).Rows)
            {
                decimal kpiWeight = DbUtils.GetDecimalValue(kpi["Weight"], NoWeight);
                if (DbUtils.GetGuidValue(kpi["PeriodKPICategoryID"]) == id && DbUtils.GetGuidValue(kpi["FParentID"]) == Guid.Empty
                    && DbUtils.GetGuidValue(kpi["ID"]) != exceptKpiId && kpiWeight != NoWeight)
                {
                    used += kpiWeight;
                }
            }
            if (includeChild)
            {
                DataTable categories = DataTableListInGroup(groupId);
                foreach (DataRow child in categories.Select("ParentId = '" + DbUtils.GetGuidValue(categoryRow["KPICategoryID"]) + "'"))
                {
                    used += GetWeightOfOneCategory(child, performerId, true, exceptKpiId);
                }
            }
            return used;
        }

        /// <summary>
        /// 上级类别 parentId（周期指标类别 ID）的权重减去其下级类别占用的权重。
        /// </summary>
        public decimal GetRemailWeightInParentCategory(Guid groupId, Guid performerId, Guid parentId, Guid exceptKpiId)
        {
            PeriodKPICategory parent = GetPeriodKPICategory(parentId);
            if (parent == null)
            {
                return 0;
            }
            decimal remain = parent.Weight;
            foreach (DataRow child in DataTableListInGroup(groupId).Select("ParentId = '" + parent.KPICategoryID + "'"))
            {
                remain -= GetWeightOfOneCategory(child, performerId, true, exceptKpiId);
            }
            return remain;
        }

        /// <summary>
        /// 分组中上级为 parentKPICategoryId（Guid.Empty 为第一级）的类别已设的权重之和；
        /// includeUnset 时未设权重的类别按其占用的权重计入。
        /// </summary>
        public decimal GetHasSetWeightNumInGroup(Guid groupId, Guid parentKPICategoryId, bool includeUnset, Guid exceptKpiId)
        {
            decimal total = 0;
            foreach (DataRow row in DataTableListInGroup(groupId).Rows)
            {
                if (DbUtils.GetGuidValue(row["ParentId"]) != parentKPICategoryId)
                {
                    continue;
                }
                decimal weight = DbUtils.GetDecimalValue(row["Weight"], NoWeight);
                if (weight != NoWeight)
                {
                    total += weight;
                }
                else if (includeUnset)
                {
                    total += GetWeightOfOneCategory(row, Guid.Empty, true, exceptKpiId);
                }
            }
            return total;
        }

        #endregion

        private static decimal ObjectiveWeightInCategory(Guid periodId, Guid kpiCategoryId, Guid performerId, Guid objectiveId)
        {
            decimal total = Objective.GetObjectiveWeight(periodId, kpiCategoryId, performerId);
            if (objectiveId != Guid.Empty)
            {
                Objective objective = Objective.GetObjective(objectiveId);
                if (objective != null && objective.ObjectiveCategoryID == kpiCategoryId && objective.performerID == performerId)
                {
                    total -= objective.Weight;
                }
            }
            return total;
        }

        private static ArrayList ToList(DataTable table)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                list.Add(GetPeriodKPICategory(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        #endregion
    }
}
