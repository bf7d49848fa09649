using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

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
        /// 全部类别（ID、Code、Name、FullName、ParentId、FLevel），按编码。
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
        /// 分组的指标类别：ID、GroupID、KPICategoryID、Weight 及类别的 Code、Name、FullName、ParentId。
        /// </summary>
        public static DataTable DataTableListInGroup(Guid groupId)
        {
            return PeriodKPICategoryDB.GetByGroup(groupId);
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
