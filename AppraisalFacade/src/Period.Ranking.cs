using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class Period
    {
        /// <summary>
        /// 评估人在节点（活动定义）上由批量消息 msgId 处理的考核对象及其在该节点的评分，供总分排序（TotalScoreList）：
        /// EmpID、UnitName、PositionName、Name（组织考核 examType 1 时为组织负责人）、Score；sort 为 ASC 或 DESC（推断）。
        /// </summary>
        public static DataTable GetSelectedData(Guid nodeDefineId, Guid actorId, Guid periodId, Guid msgId, string sort, int examType)
        {
            DataTable table = AppraiseNotFinishDB.GetNodeScores(nodeDefineId, actorId, periodId, msgId, string.Equals(sort, "ASC", StringComparison.OrdinalIgnoreCase));
            if (examType == 1)
            {
                foreach (DataRow row in table.Rows)
                {
                    row["Name"] = row["PrincipalName"];
                }
            }
            return table;
        }

        /// <summary>
        /// 周期内目标考核未完成的考核对象与其当前流程处理者（未提交的考核环节的评估人）：PerformerUserId、ActorUserId
        /// （用户 ID，小写）、Name、PositionName、UnitName、StatusName、ActorName、ActorPositionName、ActorUnitName 等。
        /// </summary>
        public static DataTable GetPerformerDataList(Guid periodId, Guid solutionId)
        {
            DataTable table = AppraiseNotFinishDB.GetPerformers(periodId, (int)ObjectiveProcInstsType.Completed, (int)ObjectiveActivityType.Submitted);
            table.Columns.Add("StatusName", typeof(string));
            foreach (DataRow row in table.Rows)
            {
                row["StatusName"] = DbUtils.GetInt32Value(row["Status"], 0) == (int)ObjectiveProcInstsType.Doing ? "进行中" : "未完成";
            }
            return table;
        }

        /// <summary>
        /// 把另一周期的评价分组（groupIds，“,”分隔）复制到周期 periodId：分组的指标类别、指标与成员一并复制（成员已在本周期
        /// 某分组的不再复制）；replaceDefaultGroupData 时默认分组的内容复制到本周期的默认分组。返回 "true"。
        /// </summary>
        public static string CopyPeriodGroups(Guid solutionId, Guid periodId, string examType, string groupIds, bool replaceDefaultGroupData)
        {
            foreach (Guid groupId in PerformerSql.ParseIds(groupIds))
            {
                PeriodGroupCopyDB.CopyGroup(groupId, periodId, replaceDefaultGroupData);
            }
            return "true";
        }
    }
}
