using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核周期内的评价分组：考核对象按分组设指标类别与权重；周期建立时建一个默认分组
    /// （SolutionCreate_Step4：DefaultFlag = 1），不在任何分组的考核对象属于默认分组。
    /// </summary>
    public class PeriodKPICategoryGroup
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
        /// 新的分组（设好属性后 Insert）。
        /// </summary>
        public PeriodKPICategoryGroup()
        {
            _entity = EntityRow.New(PeriodKPICategoryGroupDB.Instance);
            Row["ID"] = Guid.NewGuid();
            Row["DefaultFlag"] = 0;
        }

        private PeriodKPICategoryGroup(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按分组 ID 取；不存在时为 null。
        /// </summary>
        public static PeriodKPICategoryGroup GetPeriodKPICategoryGroup(Guid id)
        {
            EntityRow entity = EntityRow.Find(PeriodKPICategoryGroupDB.Instance, id);
            return entity == null ? null : new PeriodKPICategoryGroup(entity);
        }

        /// <summary>
        /// 按分组 ID 取分组本身（不带其指标类别，PeriodKPICategoryDrop 只用它的设置）；不存在时为 null。
        /// </summary>
        public static PeriodKPICategoryGroup GetPeriodKPICategoryGroupWithoutKPICategory(Guid id)
        {
            return GetPeriodKPICategoryGroup(id);
        }

        /// <summary>
        /// 周期的默认分组；没有时为 null。
        /// </summary>
        public static PeriodKPICategoryGroup GetDefaultPeriodKPICategoryGroup(Guid periodId)
        {
            Guid id = GetDefaultGroupId(periodId);
            return id == Guid.Empty ? null : GetPeriodKPICategoryGroup(id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public Guid PeriodId
        {
            get { return DbUtils.GetGuidValue(Row["PeriodId"]); }
            set { Row["PeriodId"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        public string Remark
        {
            get { return DbUtils.GetStringValue(Row["Remark"]); }
            set { Row["Remark"] = value; }
        }

        /// <summary>
        /// 分组的指标类别是否已设权重（列 SetWeightFlag 1 已设）；设定时即保存（页面设后不再调用 Update）。
        /// </summary>
        public bool SetWeightFlag
        {
            get { return DbUtils.GetInt32Value(Row["SetWeightFlag"], 0) == 1; }
            set
            {
                Row["SetWeightFlag"] = value ? 1 : 0;
                _entity.Save();
            }
        }

        /// <summary>
        /// 1 为周期的默认分组。
        /// </summary>
        public int DefaultFlag
        {
            get { return DbUtils.GetInt32Value(Row["DefaultFlag"], 0); }
            set { Row["DefaultFlag"] = value; }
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
        /// 删除分组及其成员。
        /// </summary>
        public static void Delete(Guid id)
        {
            PeriodKPICategoryGroupDB.Drop(id);
        }

        /// <summary>
        /// 周期内的分组（ID、PeriodId、Name、DefaultFlag、Remark），默认分组在前。
        /// </summary>
        public static DataTable GetGroupListInPeriod(Guid periodId)
        {
            return PeriodKPICategoryGroupDB.GetByPeriod(periodId);
        }

        /// <summary>
        /// 以逗号分隔的 ID 所列的评价分组（列同 GetGroupListInPeriod）；空串时没有行。
        /// </summary>
        public static DataTable GetGroupListInArray(string ids)
        {
            DataTable table = PeriodKPICategoryGroupDB.Instance.EmptyTable;
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length > 0)
                {
                    table.Merge(PeriodKPICategoryGroupDB.Instance.GetEntityData(id.Trim()));
                }
            }
            return table;
        }

        /// <summary>
        /// 分组引用的周期指标（PeriodKPI 的 ArrayList）。
        /// </summary>
        public static ArrayList GetObjectListInGroup(Guid groupId)
        {
            return PeriodKPI.GetListInGroup(groupId);
        }

        /// <summary>
        /// 分组已建的目标权重（分值）之和：分组中第一级周期指标已设的权重之和。
        /// </summary>
        public static decimal GetObjectiveWeightCount(Guid groupId)
        {
            return PeriodKPICategoryDB.SumKPIWeight(groupId);
        }

        /// <summary>
        /// 分组中是否有考核级别为 examType（0 员工，1 组织单元，2 职位）的成员（有则不能删除分组）。
        /// </summary>
        public static bool IsHasPerformer(Guid groupId, int examType)
        {
            int objectType = examType == 1 ? 2 : examType == 2 ? 1 : 0; // 推断：考核级别对应成员的对象类别
            return PeriodKPICategoryDB.CountPerformers(groupId, objectType) > 0;
        }

        /// <summary>
        /// 周期默认分组的 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetDefaultGroupId(Guid periodId)
        {
            foreach (DataRow row in PeriodKPICategoryGroupDB.GetByPeriod(periodId).Rows)
            {
                if (DbUtils.GetInt32Value(row["DefaultFlag"], 0) == 1)
                {
                    return DbUtils.GetGuidValue(row["ID"]);
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// 考核对象在周期内所属分组的 ID：所在的分组，不在任何分组时为默认分组。
        /// </summary>
        public static Guid GetGroupId(Guid periodId, Guid performerId)
        {
            Guid groupId = PeriodKPICategoryGroupDB.GetGroupOfPerformer(periodId, performerId);
            return groupId != Guid.Empty ? groupId : GetDefaultGroupId(periodId);
        }

        /// <summary>
        /// 周期内除分组 groupId 外是否已有同名分组。
        /// </summary>
        public static bool IsHasGroupName(Guid periodId, Guid groupId, string name)
        {
            return PeriodKPICategoryGroupDB.ExistName(periodId, groupId, name);
        }

        #endregion
    }

    /// <summary>
    /// 评价分组的成员：一个考核对象（员工，或 FObjectType 2 的组织单元）。
    /// </summary>
    public partial class GroupPerformer
    {
        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        /// <summary>
        /// 新的成员（设好 FId 等属性后 Save）。
        /// </summary>
        public GroupPerformer()
        {
            _entity = EntityRow.New(GroupPerformerDB.Instance);
        }

        /// <summary>
        /// 取已有的成员行；不存在时抛出异常。
        /// </summary>
        public GroupPerformer(Guid id)
        {
            _entity = EntityRow.Load(GroupPerformerDB.Instance, id);
        }

        public Guid FId
        {
            get { return DbUtils.GetGuidValue(Row["FId"]); }
            set { Row["FId"] = value; }
        }

        public Guid FGroupID
        {
            get { return DbUtils.GetGuidValue(Row["FGroupID"]); }
            set { Row["FGroupID"] = value; }
        }

        public Guid FPerformerID
        {
            get { return DbUtils.GetGuidValue(Row["FPerformerID"]); }
            set { Row["FPerformerID"] = value; }
        }

        public int FObjectType
        {
            get { return DbUtils.GetInt32Value(Row["FObjectType"], 0); }
            set { Row["FObjectType"] = value; }
        }

        public void Save()
        {
            _entity.Save();
        }

        public void Delete()
        {
            GroupPerformerDB.Instance.Delete(FId.ToString());
        }
    }
}
