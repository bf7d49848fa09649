using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核流程各节点（活动定义）的设置（AP_ActivityAttribute）：PriorActivity、Weight、AllowPoint、
    /// AllowRemark、InterviewMan、SetLevelMan 等，以键值保存；布尔值存为 "true" / "false"。
    /// </summary>
    public class ActivityAttributes
    {
        /// <summary>
        /// 保存流程的节点设置：表的每行一个节点（列 activityId），其余各列为键。先去掉该流程原有的设置。
        /// </summary>
        public static void SetActivityAttribute(DataTable activities, Guid processId)
        {
            ActivityAttributeDB.DeleteByProcess(processId);
            foreach (DataRow row in activities.Rows)
            {
                string activityId = row["activityId"].ToString().ToLower();
                foreach (DataColumn column in activities.Columns)
                {
                    if (column.ColumnName == "activityId")
                    {
                        continue;
                    }
                    object value = row[column];
                    string valueText = value == DBNull.Value ? "" : value is bool ? ((bool)value ? "true" : "false") : value.ToString();
                    ActivityAttributeDB.Insert(processId, activityId, column.ColumnName, valueText);
                }
            }
        }

        /// <summary>
        /// 节点的一项设置；没有时为空串。
        /// </summary>
        public static string GetActivityAttributeValue(Guid activityDefinitionId, string key)
        {
            return DbUtils.GetStringValue(ActivityAttributeDB.GetValue(activityDefinitionId.ToString().ToLower(), key));
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;

    /// <summary>
    /// 考核流程节点的设置（AP_ActivityAttribute）。
    /// </summary>
    public static class ActivityAttributeDB
    {
        public static void DeleteByProcess(Guid processId)
        {
            DbUtils.RunCommand("DELETE FROM AP_ActivityAttribute WHERE FProcessID = ?", DbUtils.MakeGuidInParam("FProcessID", processId));
        }

        public static void Insert(Guid processId, string activityId, string key, string value)
        {
            DbUtils.RunCommand("INSERT INTO AP_ActivityAttribute (FProcessID, FActivityID, FKey, FValue) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FProcessID", processId),
                DbUtils.MakeVarCharInParam("FActivityID", activityId, 36),
                DbUtils.MakeVarCharInParam("FKey", key, 50),
                DbUtils.MakeVarCharInParam("FValue", value, 255));
        }

        public static object GetValue(string activityId, string key)
        {
            return DbUtils.RunScalarCommand("SELECT FValue FROM AP_ActivityAttribute WHERE FActivityID = ? AND FKey = ?",
                DbUtils.MakeVarCharInParam("FActivityID", activityId, 36),
                DbUtils.MakeVarCharInParam("FKey", key, 50));
        }
    }
}
