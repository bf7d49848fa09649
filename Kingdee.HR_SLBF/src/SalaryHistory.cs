using System;
using System.Data;
using System.Text;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬记录的状态（HR_PL_SalaryLayout_DefAmount.FStatus，取值同 SLHistoryTitleAndSql 的状态文字；名称为推断）
    /// </summary>
    public enum OperateStatus
    {
        /// <summary>计划</summary>
        Plan = 1,
        /// <summary>审批中</summary>
        Approving = 2,
        /// <summary>终止</summary>
        End = 3,
        /// <summary>未启用</summary>
        NotEnabled = 4,
        /// <summary>启用</summary>
        Enabled = 5,
        /// <summary>禁用</summary>
        Disabled = 6
    }

    /// <summary>
    /// 职员的薪酬记录（HR_PL_SalaryLayout_DefProp 与其金额 HR_PL_SalaryLayout_DefAmount）：历史、人事事务取数、重算、删除和状态。
    /// </summary>
    public class SalaryHistory : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_SalaryLayout_DefProp"; }
        }

        public SalaryHistory()
        {
        }

        /// <summary>
        /// 工资项目（t_PAItem.FItemID）在职员（HM_Employees.FItemID，逗号分隔）已启用的薪酬记录中的金额，新的在前：FItemID, FValue, FName
        /// </summary>
        public static DataTable GetSalaryHisToPA(string paItemID, string empItemIDs)
        {
            string field = Convert.ToString(Scalar("select FEmpField from t_PAItem where FItemID = ?", IntParam("FItemID", int.Parse(paItemID.Trim()))));
            SalaryItem.AddItemColumns(field);
            return SelectTable("select E.FItemID, B." + Col(field) + " as FValue, E.Name as FName from HR_PL_SalaryLayout_DefProp A"
                + " inner join HR_PL_SalaryLayout_DefAmount B on B.FID = A.FID inner join HM_Employees E on E.EM_ID = A.EM_ID"
                + " where B.FStatus = ? and E.FItemID in (" + SLGradeModify.IntList(empItemIDs) + ") order by E.FItemID, B.FEnabledDate desc",
                IntParam("FStatus", (int)OperateStatus.Enabled));
        }

        /// <summary>
        /// 职员（EM_ID，逗号分隔）在定级定薪版本中算得的金额：fields 为 "EM_ID,项目字段,..."
        /// </summary>
        public static DataTable getCalcSalaryData(string fields, Guid gradeVerID, string emIDs)
        {
            StringBuilder sql = new StringBuilder("select A.EM_ID");
            foreach (string f in fields.Split(','))
            {
                if (f.Trim() != "" && f.Trim().ToUpper() != "EM_ID")
                {
                    SalaryItem.AddItemColumns(f.Trim());
                    sql.Append(", B." + Col(f.Trim()) + " as " + Col(f.Trim()));
                }
            }
            return SelectTable(sql.ToString() + " from HR_PL_SalaryLayout_DefProp A inner join HR_PL_SalaryLayout_DefAmount B on B.FID = A.FID"
                + " where A.FVersionID = ? and A.FBillID is null and A.EM_ID in (" + SLGradeModify.GuidList(emIDs) + ")", GuidParam("FVersionID", gradeVerID));
        }

        /// <summary>
        /// 重算记录（Prop 为 HR_PL_SalaryLayout_DefProp，where 为页面拼好的条件）的金额：按其定级取薪点标准金额。有记录重算时返回 "1"，否则 "0"。
        /// </summary>
        public static string SalaryValueReCalc(string where)
        {
            DataTable dt = SelectTable("select Prop.FID from HR_PL_SalaryLayout_DefProp Prop where Prop.FBillID is null and (" + where + ")");
            foreach (DataRow dr in dt.Rows)
            {
                DefSLPaItemValue.CalcRecord((Guid)dr["FID"]);
            }
            return dt.Rows.Count > 0 ? "1" : "0";
        }

        /// <summary>
        /// 删除记录（ID 以逗号分隔）及其定级和金额
        /// </summary>
        public void DeleteSLHisByIDs(string ids)
        {
            foreach (string table in new string[] { "HR_PL_DefGrade", "HR_PL_SalaryLayout_DefAmount", "HR_PL_SalaryLayout_DefProp" })
            {
                Execute("delete from " + table + " where FID in (" + SLGradeModify.GuidList(ids) + ")");
            }
        }

        /// <summary>
        /// 改变记录（ID 以逗号分隔）的状态；启用时记下启用日期
        /// </summary>
        public void ChangeStatus(string ids, OperateStatus status)
        {
            Execute("update HR_PL_SalaryLayout_DefAmount set FStatus = ?, FEnabledDate = case when ? = 5 then ? else FEnabledDate end where FID in (" + SLGradeModify.GuidList(ids) + ")",
                IntParam("FStatus", (int)status), IntParam("Check", (int)status), Kingdee.ERP.HRMS.Data.DbUtils.MakeDateTimeInParam("FEnabledDate", DateTime.Now));
        }
    }
}
