using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标变更日志（AP_ObjectiveChangeLog）：新建、下达、撤销下达、删除目标时各记一条，
    /// 供目标变更记录页（objectivechanginglist）按目标或按考核对象查看。
    /// </summary>
    public class ObjectiveChangeEventAudit
    {
        /// <summary>
        /// 记一条目标的变更（action 为变更说明，如“新建目标”）。
        /// </summary>
        public static void WriteEntry(Guid objectiveId, string action)
        {
            Write(objectiveId, Guid.Empty, Guid.Empty, action);
        }

        /// <summary>
        /// 记下目标被 operatorId 下达。
        /// </summary>
        public static void SendDownObjective(Guid objectiveId, Guid operatorId)
        {
            Write(objectiveId, Guid.Empty, operatorId, "下达目标");
        }

        /// <summary>
        /// 记下目标被 operatorId 撤销下达。
        /// </summary>
        public static void UnSendDownObjective(Guid objectiveId, Guid operatorId)
        {
            Write(objectiveId, Guid.Empty, operatorId, "撤销下达");
        }

        /// <summary>
        /// 记下考核对象 performerId 的目标被 operatorId 删除。
        /// </summary>
        public static void DeleteObjective(Guid objectiveId, Guid performerId, Guid operatorId)
        {
            Write(objectiveId, performerId, operatorId, "删除目标");
        }

        /// <summary>
        /// 一个目标的变更记录（ObjectiveID、PerformerID、OperatorID、Action、Content、LogTime），按时间。
        /// </summary>
        public static DataTable List(Guid objectiveId)
        {
            return ObjectiveChangeLogDB.GetBy("ObjectiveID", objectiveId);
        }

        /// <summary>
        /// 一个考核对象全部目标的变更记录，按时间。
        /// </summary>
        public static DataTable List(string performerId)
        {
            return ObjectiveChangeLogDB.GetBy("PerformerID", new Guid(performerId));
        }

        /// <summary>
        /// 考核对象未给出时取自目标；日志记下目标当时的内容。
        /// </summary>
        private static void Write(Guid objectiveId, Guid performerId, Guid operatorId, string action)
        {
            Objective objective = Objective.GetObjective(objectiveId);
            DataTable table = ObjectiveChangeLogDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = Guid.NewGuid();
            row["ObjectiveID"] = objectiveId;
            row["PerformerID"] = performerId == Guid.Empty && objective != null ? objective.performerID : performerId;
            row["OperatorID"] = operatorId;
            row["Action"] = action;
            row["Content"] = objective == null ? (object)DBNull.Value : objective.Content;
            row["LogTime"] = DateTime.Now;
            table.Rows.Add(row);
            ObjectiveChangeLogDB.Instance.Save(table);
        }
    }
}
