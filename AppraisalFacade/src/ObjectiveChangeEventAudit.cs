using System;
using System.Collections;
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
        /// 记一条目标的变更，operatorId 为操作人。
        /// </summary>
        public static void WriteEntry(Guid objectiveId, string action, Guid operatorId)
        {
            Write(objectiveId, Guid.Empty, operatorId, action);
        }

        /// <summary>
        /// 记下复制出的目标（newObjectiveIds 以逗号分隔）：各记“复制目标”，下达的再记“下达目标”（下达人 sendDownId）。
        /// </summary>
        public static void CopyObjective(string newObjectiveIds, bool isSendDown, Guid sendDownId, Guid performerId, Guid operatorId)
        {
            foreach (string id in (newObjectiveIds ?? string.Empty).Split(','))
            {
                if (id.Trim().Length == 0)
                {
                    continue;
                }
                Guid objectiveId = new Guid(id.Trim().Trim('\''));
                Write(objectiveId, performerId, operatorId, "复制目标");
                if (isSendDown)
                {
                    Write(objectiveId, performerId, sendDownId, "下达目标");
                }
            }
        }

        /// <summary>
        /// 记下目标被 operatorId 下达。
        /// </summary>
        public static void SendDownObjective(Guid objectiveId, Guid operatorId)
        {
            Write(objectiveId, Guid.Empty, operatorId, "下达目标");
        }

        /// <summary>
        /// 记下考核方案对周期指标的下达（isSend）或撤销下达：周期内由方案下达的目标各记一条，操作人 operatorId。
        /// </summary>
        public static void PeriodSendObjective(Guid periodId, bool isSend, Guid operatorId)
        {
            foreach (DataRow row in ObjectiveListDB.GetByPeriod(periodId).Rows)
            {
                Objective objective = new Objective(row);
                if (objective.IsRefSolution)
                {
                    Write(objective.Id, objective.performerID, operatorId, isSend ? "周期指标下达" : "撤销周期指标下达");
                }
            }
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
        /// 一个目标的变更记录（DataRowView：ObjectiveID、PerformerID、OperatorID、Action、Content、LogTime），按时间。
        /// </summary>
        public static ArrayList List(Guid objectiveId)
        {
            return ToList(ObjectiveChangeLogDB.GetBy("ObjectiveID", objectiveId));
        }

        /// <summary>
        /// 一个考核对象全部目标的变更记录，按时间。
        /// </summary>
        public static ArrayList List(string performerId)
        {
            return ToList(ObjectiveChangeLogDB.GetBy("PerformerID", new Guid(performerId)));
        }

        /// <summary>
        /// 日志行（DataRowView，页面的表格按列名绑定）。
        /// </summary>
        private static ArrayList ToList(DataTable table)
        {
            ArrayList list = new ArrayList();
            foreach (DataRowView row in table.DefaultView)
            {
                list.Add(row);
            }
            return list;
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
