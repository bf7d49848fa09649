using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 转正业务的数据处理程序（即 InDutyHandler，定时任务与转正撤消按这个名称调用）：
    /// 转正记录为 Wf_biz_EmployeeIndueInfo（IsValidStatus 0 为仍在流程中），撤消见 IndueWithdrawDB。
    /// </summary>
    public class EmployInDueHandler : InDutyHandler
    {
        public EmployInDueHandler(Service service)
            : base(service)
        {
        }

        /// <summary>
        /// 职员（empIds 中的职员 ID，非 ID 的项略过）已走完流程的转正记录（转正撤消页面）：
        /// ID, EM_ID, Type_NUM, Type_（职员类型 HM_Em_WorkInfo.Type_）, Code, Name, unitName, positionName,
        /// JobLevelName（职级）, EnterGroupDate, ProbationTerm, IndueDate, UndoReason（空，由页面填写）
        /// </summary>
        public static DataTable GetIndueInfo(string[] empIds)
        {
            ArrayList prams = new ArrayList();
            string inList = "";
            foreach (string s in empIds)
            {
                Guid empId;
                if (s != null && Guid.TryParse(s.Trim(), out empId))
                {
                    inList += (inList.Length == 0 ? "" : ", ") + "?";
                    prams.Add(DbUtils.MakeGuidInParam("EM_ID" + prams.Count, empId));
                }
            }
            string sql = @"SELECT I.ID, I.EM_ID, W.Type_ AS Type_NUM, CAST(W.Type_ AS varchar(10)) AS Type_, E.Code, E.Name,
                    U.Name AS unitName, P.Name AS positionName, G.Name AS JobLevelName, W.EnterGroupDate, W.ProbationTerm,
                    W.InDueDate AS IndueDate, '' AS UndoReason
                FROM Wf_biz_EmployeeIndueInfo I INNER JOIN HM_Employees E ON E.EM_ID = I.EM_ID
                LEFT JOIN HM_Em_WorkInfo W ON W.EM_ID = I.EM_ID LEFT JOIN Org_JobGrade G ON G.ID = W.GradeID
                LEFT JOIN ORG_Position_Employee EP ON EP.EmID = I.EM_ID AND EP.IsPrimary = 1
                LEFT JOIN ORG_Position P ON P.ID = EP.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID
                WHERE COALESCE(I.IsValidStatus, 0) <> 0 AND " + (inList.Length == 0 ? "1 = 2" : "I.EM_ID IN (" + inList + ")") +
                " ORDER BY U.Name, P.Name, E.Code";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
            return dt;
        }
    }
}
