using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核目标：考核对象在考核周期内的一项目标，带权重（按权重考核时为百分比，按分值考核时为分值）。
    /// </summary>
    public partial class Objective
    {
        #region 字段

        private DataRow _row;

        #endregion

        #region 构造

        /// <summary>
        /// 以一行目标数据（AP_Objective 的列）构造，如 BatchAppraiseIFrame 由查询结果构造。
        /// </summary>
        public Objective(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 按目标 ID 取目标；不存在时为 null。
        /// </summary>
        public static Objective GetObjective(Guid objectiveId)
        {
            DataTable table = ObjectiveDB.Instance.GetEntityData(objectiveId.ToString());
            if (table.Rows.Count == 0)
            {
                return null;
            }
            return new Objective(table.Rows[0]);
        }

        /// <summary>
        /// 新建目标（ObjectiveCreate、ClientGetData）。
        /// </summary>
        public static Objective CreateObjective(string code, DateTime validFrom, DateTime validTo, Guid categoryId,
            decimal weight, string content, string comment, Guid creatorId, Guid performerId, bool sendDown,
            Guid periodId, Guid sendDownPerformerId, Guid dutyId, Guid kpiId, Guid competencyId,
            Guid ebbsObjectiveId, bool examed, int examType, Guid refObjectiveId, Guid parentId, int level,
            string appraiser, string remark)
        {
            return Create(Guid.NewGuid(), code, validFrom, validTo, categoryId, weight, content, comment, creatorId, performerId,
                sendDown, periodId, sendDownPerformerId, dutyId, kpiId, competencyId, ebbsObjectiveId, examed, examType,
                refObjectiveId, parentId, level, appraiser, remark, Guid.Empty);
        }

        /// <summary>
        /// 以给定 ID 新建目标；essentialityId 不为空时记下目标的必要程度。
        /// </summary>
        private static Objective Create(Guid id, string code, DateTime validFrom, DateTime validTo, Guid categoryId,
            decimal weight, string content, string comment, Guid creatorId, Guid performerId, bool sendDown,
            Guid periodId, Guid sendDownPerformerId, Guid dutyId, Guid kpiId, Guid competencyId,
            Guid ebbsObjectiveId, bool examed, int examType, Guid refObjectiveId, Guid parentId, int level,
            string appraiser, string remark, Guid essentialityId)
        {
            DataTable table = ObjectiveDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = id;
            row["Code"] = code;
            row["ValidFrom"] = validFrom == DateTime.MinValue ? (object)DBNull.Value : validFrom;
            row["ValidTo"] = validTo == DateTime.MinValue ? (object)DBNull.Value : validTo;
            row["ObjectiveCategoryID"] = categoryId;
            row["Weight"] = weight;
            row["Content"] = content;
            row["Comment"] = comment;
            row["CreatorID"] = creatorId;
            row["PerformerID"] = performerId;
            row["IsSendDown"] = sendDown;
            row["PeriodID"] = periodId;
            row["SendDownPerformerID"] = sendDownPerformerId;
            row["DutyID"] = dutyId;
            row["KPIID"] = kpiId;
            row["CompetencyID"] = competencyId;
            row["EBBSObjectiveID"] = ebbsObjectiveId;
            row["IsAppraisal"] = examed;
            row["ExamType"] = examType;
            row["RefObjID"] = refObjectiveId;
            row["FParentID"] = parentId;
            row["FLevel"] = level;
            row["Appraiser"] = appraiser;
            row["Remark"] = remark;
            row["FormulaID"] = Guid.Empty;
            row["CreateDataTime"] = DateTime.Now;
            if (essentialityId != Guid.Empty)
            {
                row["EssentialityId"] = essentialityId;
            }
            if (sendDown)
            {
                row["SenderID"] = sendDownPerformerId;
            }
            table.Rows.Add(row);
            ObjectiveDB.Instance.Save(table);
            return GetObjective(id);
        }

        /// <summary>
        /// 考核对象在周期内的目标（Objective 的 ArrayList，按编码排序）。
        /// </summary>
        public static ArrayList GetObjectiveList(Guid performerId, Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveDB.GetObjectives(performerId, periodId).Rows)
            {
                list.Add(new Objective(row));
            }
            return list;
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(_row["Code"]); }
            set { _row["Code"] = value; }
        }

        /// <summary>
        /// 目标内容（名称）。
        /// </summary>
        public string Content
        {
            get { return DbUtils.GetStringValue(_row["Content"]); }
            set { _row["Content"] = value; }
        }

        /// <summary>
        /// 衡量标准。
        /// </summary>
        public string Comment
        {
            get { return DbUtils.GetStringValue(_row["Comment"]); }
            set { _row["Comment"] = value; }
        }

        public string Remark
        {
            get { return DbUtils.GetStringValue(_row["Remark"]); }
            set { _row["Remark"] = value; }
        }

        /// <summary>
        /// 评估人（姓名，以页面输入为准）。
        /// </summary>
        public string Appraiser
        {
            get { return DbUtils.GetStringValue(_row["Appraiser"]); }
            set { _row["Appraiser"] = value; }
        }

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidFrom"], DateTime.MinValue); }
            set { _row["ValidFrom"] = value; }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidTo"], DateTime.MinValue); }
            set { _row["ValidTo"] = value; }
        }

        /// <summary>
        /// 权重：按权重考核时为百分比（20 即 20%），按分值考核时为该目标的满分。
        /// </summary>
        public decimal Weight
        {
            get { return DbUtils.GetDecimalValue(_row["Weight"], 0); }
            set { _row["Weight"] = value; }
        }

        public Guid ObjectiveCategoryID
        {
            get { return DbUtils.GetGuidValue(_row["ObjectiveCategoryID"]); }
            set { _row["ObjectiveCategoryID"] = value; }
        }

        public Guid PeriodID
        {
            get { return DbUtils.GetGuidValue(_row["PeriodID"]); }
        }

        /// <summary>
        /// 考核对象（员工、组织单元或职位）的 ID。
        /// </summary>
        public Guid performerID
        {
            get { return DbUtils.GetGuidValue(_row["PerformerID"]); }
        }

        public bool IsSendDown
        {
            get { return DbUtils.GetBooleanValue(_row["IsSendDown"], false); }
            set { _row["IsSendDown"] = value; }
        }

        public Guid ParentID
        {
            get { return DbUtils.GetGuidValue(_row["FParentID"]); }
        }

        /// <summary>
        /// 目标层级：1 为第一级目标，下级目标逐级加一。
        /// </summary>
        public int Level
        {
            get { return DbUtils.GetInt32Value(_row["FLevel"], 1); }
        }

        public ExamTypeEnum ExamType
        {
            get { return (ExamTypeEnum)DbUtils.GetInt32Value(_row["ExamType"], 0); }
        }

        public Guid DutyID
        {
            get { return DbUtils.GetGuidValue(_row["DutyID"]); }
        }

        public Guid KPIID
        {
            get { return DbUtils.GetGuidValue(_row["KPIID"]); }
        }

        public Guid CompetencyID
        {
            get { return DbUtils.GetGuidValue(_row["CompetencyID"]); }
        }

        public Guid RefObjID
        {
            get { return DbUtils.GetGuidValue(_row["RefObjID"]); }
        }

        /// <summary>
        /// 计算公式；非空时目标得分由公式算出（AppraisalReport.Compute）。
        /// </summary>
        public Guid FormulaID
        {
            get { return DbUtils.GetGuidValue(_row["FormulaID"]); }
            set { _row["FormulaID"] = value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 保存对属性的修改。
        /// </summary>
        public void Update()
        {
            ObjectiveDB.Instance.Save(_row.Table);
        }

        /// <summary>
        /// 修改目标（ObjectiveModify）；下达时 sendDownPerformerId 为下达人。
        /// </summary>
        public static void Update(Guid objectiveId, string code, DateTime validFrom, DateTime validTo, Guid categoryId,
            decimal weight, string content, string comment, bool sendDown, Guid periodId, Guid sendDownPerformerId,
            Guid dutyId, Guid kpiId, Guid competencyId, Guid refObjectiveId, string appraiser, string remark)
        {
            DataTable table = ObjectiveDB.Instance.GetEntityData(objectiveId.ToString());
            if (table.Rows.Count == 0)
            {
                throw new ArgumentException("Objective " + objectiveId + " does not exist", "objectiveId");
            }
            DataRow row = table.Rows[0];
            row["Code"] = code;
            row["ValidFrom"] = validFrom == DateTime.MinValue ? (object)DBNull.Value : validFrom;
            row["ValidTo"] = validTo == DateTime.MinValue ? (object)DBNull.Value : validTo;
            row["ObjectiveCategoryID"] = categoryId;
            row["Weight"] = weight;
            row["Content"] = content;
            row["Comment"] = comment;
            row["IsSendDown"] = sendDown;
            row["PeriodID"] = periodId;
            row["SendDownPerformerID"] = sendDownPerformerId;
            row["DutyID"] = dutyId;
            row["KPIID"] = kpiId;
            row["CompetencyID"] = competencyId;
            row["RefObjID"] = refObjectiveId;
            row["Appraiser"] = appraiser;
            row["Remark"] = remark;
            ObjectiveDB.Instance.Save(table);
        }

        public void Delete()
        {
            ObjectiveDB.Instance.Delete(Id.ToString());
        }

        /// <summary>
        /// 考核对象在周期内是否已有目标（有目标的考核对象不能再调整评价分组）。
        /// </summary>
        public static bool IsPerformerHasObjective(Guid performerId, Guid periodId)
        {
            return ObjectiveDB.GetObjectives(performerId, periodId).Rows.Count > 0;
        }

        /// <summary>
        /// 考核对象在周期内第一级目标的权重（分值）合计。
        /// </summary>
        public static decimal GetTotailWeight(Guid performerId, Guid periodId)
        {
            return ObjectiveDB.GetTopLevelWeight(performerId, periodId);
        }

        /// <summary>
        /// 考核对象在周期内某指标类别下目标的权重合计。
        /// </summary>
        public static decimal GetObjectiveWeight(Guid periodId, Guid categoryId, Guid performerId)
        {
            return ObjectiveDB.GetCategoryWeight(periodId, categoryId, performerId);
        }

        /// <summary>
        /// 目标权重合计是否符合方案：按权重考核时须为 100（方案允许超过时不少于 100），
        /// 按分值考核时须等于方案满分；不设权重或自由设定时不限。
        /// </summary>
        internal static bool IsTotalWeightValid(Solution solution, decimal total)
        {
            switch (solution.ObjectiveWeightType)
            {
                case ObjectiveWeightEnum.Weight:
                    return solution.WeightOver == 1 ? total >= 100 : total == 100;
                case ObjectiveWeightEnum.Score:
                    return total == solution.MaxScore;
                default:
                    return true;
            }
        }

        /// <summary>
        /// 执行目标报表、列表页面拼好的查询，返回结果表。
        /// </summary>
        public static DataTable GetObjectiveDataTable(string sql)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            return dataTable;
        }

        #endregion
    }
}
