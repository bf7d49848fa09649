using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 职级调整业务（处理程序 8，推断同撤消页面的业务类型）的数据处理程序：调整单为 HR_Wf_biz_RankChangeInfo（职级 Org_JobClass），
    /// FIsValidStatus 0 未生效、1 已生效、2 已撤消（撤消见 RankChangeWithdrawDB）。生效时职员的职级为变动后职级
    /// （推断：通过即生效，如其他人事单据；RankChangeWithdrawDB 撤消时恢复）。
    /// </summary>
    public class RankChangeHandler : PersonnelBillHandler
    {
        public RankChangeHandler(Service service)
            : base(service)
        {
        }

        protected override string TableName { get { return "HR_Wf_biz_RankChangeInfo"; } }
        protected override string StatusColumn { get { return "FIsValidStatus"; } }
        protected override string EmployeeKey { get { return "职员"; } }
        protected override string[] Columns
        {
            get
            {
                return new string[] { "FUnitID=组织单元#ID", "FPositionID=职位#ID", "FJobID=职务#ID", "FOldJobLevelID=变动前职级#ID",
                    "FNewJobLevelID=变动后职级#ID", "FRankChangeTypeID=变动类型#ID", "FRankChangeTypeName=变动类型", "FApplicationDate=申请日期",
                    "FValidDate=生效日期", "FReason=原因" };
            }
        }

        protected override void TakeEffect(Guid id)
        {
            DbUtils.RunCommand(@"UPDATE HM_Em_WorkInfo SET GradeID = (SELECT FNewJobLevelID FROM HR_Wf_biz_RankChangeInfo WHERE ID = ?)
                    WHERE EM_ID = (SELECT EM_ID FROM HR_Wf_biz_RankChangeInfo WHERE ID = ?)", DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("ID2", id));
        }

        /// <summary>
        /// 职员（empIDs，非 Guid 的项略过）未撤消的职级调整（职级调整撤消页面）：ID, EM_ID, FISVALIDSTATUS_NUM,
        /// Fisvalidstatus（状态名称）, Code, Name, unitName, positionName, FOldJobLevelName, FNewJobLevelName,
        /// FApplicationDate, FValidDate, FRankChangeTypeName, UndoReason（撤消原因，待填）
        /// </summary>
        public static DataTable GetRankChangeInfo(string[] empIDs)
        {
            ArrayList prams = new ArrayList();
            string ids = "";
            if (empIDs != null)
            {
                foreach (string empID in empIDs)
                {
                    Guid id;
                    if (empID != null && Guid.TryParse(empID.Trim(), out id))
                    {
                        ids += (ids.Length == 0 ? "" : ", ") + "?";
                        prams.Add(DbUtils.MakeGuidInParam("EM_ID" + prams.Count, id));
                    }
                }
            }
            string sql = @"SELECT R.ID, R.EM_ID, R.FIsValidStatus AS FISVALIDSTATUS_NUM,
                    CASE R.FIsValidStatus WHEN 1 THEN '已生效' ELSE '未生效' END AS Fisvalidstatus,
                    E.Code, E.Name, U.Name AS unitName, P.Name AS positionName, O.Name AS FOldJobLevelName,
                    N.Name AS FNewJobLevelName, R.FApplicationDate, R.FValidDate, R.FRankChangeTypeName, '' AS UndoReason
                FROM HR_Wf_biz_RankChangeInfo R LEFT JOIN HM_Employees E ON E.EM_ID = R.EM_ID
                LEFT JOIN ORG_Unit U ON U.ID = R.FUnitID LEFT JOIN ORG_Position P ON P.ID = R.FPositionID
                LEFT JOIN Org_JobClass O ON O.ID = R.FOldJobLevelID LEFT JOIN Org_JobClass N ON N.ID = R.FNewJobLevelID
                WHERE R.FIsValidStatus <> 2 AND " + (ids.Length == 0 ? "1 = 2" : "R.EM_ID IN (" + ids + ")") + @"
                ORDER BY U.Name, P.Name, E.Code";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
            return dt;
        }
    }
}
