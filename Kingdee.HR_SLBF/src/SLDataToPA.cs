using System;
using System.Data;
using System.Text;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬数据转人事事务（工资）：每个职员哪些薪酬项目转入工资的设置（HR_PL_SLDataToPA，1 转入）、转入的数据、工资类别和组织单元。
    /// </summary>
    public class SLDataToPA : SLBFBase
    {
        protected override string TableName
        {
            get { return "HR_PL_SLDataToPA"; }
        }

        public SLDataToPA()
        {
        }

        /// <summary>
        /// 有效的薪酬项目：FItemID, FItemName, FEmpField（按 FEmpField）
        /// </summary>
        public DataTable getSLItem()
        {
            return SelectTable("select P.FItemID, P.FItemName, P.FEmpField from HR_PL_SLItem I inner join t_PAItem P on P.FItemID = I.FItemID"
                + " where I.FisValidation = 1 and P.FEmpField is not null and P.FEmpField <> '' order by P.FEmpField");
        }

        /// <summary>
        /// 薪酬核算项目：有效的薪酬项目在记录表中都有其列
        /// </summary>
        public void CheckSLItem()
        {
            SLReport.GetSlItemTitleData();
        }

        /// <summary>
        /// 职员的转入设置（至多 1000 人）：EM_ID, Code, Name, PositionName, JobName, UnitName 和各薪酬项目（FEmpField，1 转入 0 不转）。
        /// 职员为方案条件（HR_V_SLDefGradeCalc_EmployeeInfo）下的，sqlCode 为页面的权限条件（EM.EmUnitCode）。
        /// </summary>
        public DataTable GetSLPABaseSettingData(string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance, string sqlCode)
        {
            StringBuilder sql = new StringBuilder("select top 1000 EM.EM_ID, EM.Code, EM.Name, EM.PositionName, J.Name as JobName, EM.UnitName");
            foreach (DataRow item in getSLItem().Rows)
            {
                sql.Append(", coalesce((select S.FValue from HR_PL_SLDataToPA S where S.EM_ID = EM.EM_ID and S.FItemID = " + Convert.ToInt32(item["FItemID"])
                    + "), 0) as " + Col(item["FEmpField"].ToString()));
            }
            sql.Append(" from HR_V_SLDefGradeCalc_EmployeeInfo inner join (select V.*, V.K3UnitCode as EmUnitCode from HR_V_SLDefGradeCalc_EmployeeInfo V) EM"
                + " on EM.EM_ID = HR_V_SLDefGradeCalc_EmployeeInfo.EM_ID left join ORG_Job J on J.ID = EM.JobID where 1=1 " + (sqlCode ?? ""));
            if (sqlWhere != null && sqlWhere.Trim() != "")
            {
                sql.Append(" and (" + sqlWhere + ")");
            }
            sql.Append(" order by " + (sqlOrder != null && sqlOrder.Trim() != "" ? sqlOrder : "EM.Code"));
            return SelectTable(sql.ToString());
        }

        /// <summary>
        /// 保存转入设置：lst[0] 为页面改动的行（EM_ID 和各薪酬项目的 FEmpField 列，值 1/true 为转入）
        /// </summary>
        public void SavePASetting(params object[] lst)
        {
            DataTable dt = (DataTable)lst[0];
            DataTable items = getSLItem();
            foreach (DataRow row in dt.Rows)
            {
                Guid emID = new Guid(row["EM_ID"].ToString());
                foreach (DataRow item in items.Rows)
                {
                    string f = item["FEmpField"].ToString();
                    if (!dt.Columns.Contains(f))
                    {
                        continue;
                    }
                    string v = row[f].ToString().Trim().ToLower();
                    int on = v == "1" || v == "true" ? 1 : 0;
                    Execute("delete from HR_PL_SLDataToPA where EM_ID = ? and FItemID = ?", GuidParam("EM_ID", emID), IntParam("FItemID", Convert.ToInt32(item["FItemID"])));
                    Execute("insert into HR_PL_SLDataToPA (EM_ID, FItemID, FValue) values (?, ?, ?)",
                        GuidParam("EM_ID", emID), IntParam("FItemID", Convert.ToInt32(item["FItemID"])), IntParam("FValue", on));
                }
            }
        }

        /// <summary>
        /// 转入工资的数据：职员（HM_Employees.FItemID，逗号分隔）在定级定薪版本中的金额，只有设为转入的项目有值。
        /// 列：FItemID（职员）, FName, 各薪酬项目（FEmpField）
        /// </summary>
        public DataTable getSalaryDataToPA(Guid gradeVerID, string empItemIDs)
        {
            StringBuilder sql = new StringBuilder("select E.FItemID, E.Name as FName");
            foreach (DataRow item in getSLItem().Rows)
            {
                string f = Col(item["FEmpField"].ToString());
                SalaryItem.AddItemColumns(item["FEmpField"].ToString());
                sql.Append(", case when exists (select 1 from HR_PL_SLDataToPA S where S.EM_ID = A.EM_ID and S.FItemID = " + Convert.ToInt32(item["FItemID"])
                    + " and S.FValue = 1) then B." + f + " end as " + f);
            }
            sql.Append(" from HR_PL_SalaryLayout_DefProp A inner join HR_PL_SalaryLayout_DefAmount B on B.FID = A.FID inner join HM_Employees E on E.EM_ID = A.EM_ID"
                + " where A.FVersionID = ? and A.FBillID is null and E.FItemID in (" + SLGradeModify.IntList(empItemIDs) + ") order by E.FItemID");
            return SelectTable(sql.ToString(), GuidParam("FVersionID", gradeVerID));
        }

        /// <summary>
        /// 工资类别：FClassID, FName
        /// </summary>
        public static DataTable GetPaCls()
        {
            return SelectTable("select FClassID, FName from t_PAClass order by FClassID");
        }

        /// <summary>
        /// 组织单元：ID, Code, Name（按代码）
        /// </summary>
        public static DataTable GetOrgUnit()
        {
            return SelectTable("select ID, Code, Name from ORG_Unit order by Code");
        }
    }
}
