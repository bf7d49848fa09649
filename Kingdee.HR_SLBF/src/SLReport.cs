using System;
using System.Collections;
using System.Data;
using System.Text;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬报表：薪酬变更历史（SLHistoryRpt，列由 SLHistoryTitleAndSql 按项目和属性生成）和定薪统计（SLDefValueStatisticRpt）。
    /// </summary>
    public class SLReport : SLBFBase
    {
        public SLReport()
        {
        }

        /// <summary>
        /// 有效的薪酬项目：FID, FItemID, FEmpField, FITEMNAME, FITEMNAME_CHT, FITEMNAME_EN（按 FEmpField）；其列在记录表中都已建好
        /// </summary>
        public static DataTable GetSlItemTitleData()
        {
            DataTable dt = SelectTable("select I.FID, P.FItemID, P.FEmpField, P.FItemName as FITEMNAME, P.FItemName_CHT as FITEMNAME_CHT, P.FItemName_EN as FITEMNAME_EN"
                + " from HR_PL_SLItem I inner join t_PAItem P on P.FItemID = I.FItemID where I.FisValidation = 1 and P.FEmpField is not null and P.FEmpField <> '' order by P.FEmpField");
            foreach (DataRow dr in dt.Rows)
            {
                SalaryItem.AddItemColumns(dr["FEmpField"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// 显示的职员属性：FID, FFieldName, FFieldName_CHT, FFieldName_EN, SqlFieldName（记录表中的列 "表!字段"，都已建好）, FDataType, FLength, FPrecision
        /// </summary>
        public static DataTable GetEmpAttributeTitleData()
        {
            return EntityProp.AddPropColumns(SelectTable("select P.FID, P.FFieldName, P.FFieldName_CHT, P.FFieldName_EN, P.FSqlTableName || '!' || P.FSqlFieldName as SqlFieldName,"
                + " P.FDataType, E.FLength, E.FPrecision from HR_PL_EntityProp E inner join HR_V_PL_EntityPropPool P on P.FID = E.FID where E.FisVisibled = 1 order by P.FIndex"));
        }

        /// <summary>
        /// 记录（A 薪酬记录, B 金额, C 职员, F 职员的组织单元, G 版本）的联接，同 SLHistoryTitleAndSql 的别名
        /// </summary>
        internal const string RecordFrom = " from HR_PL_SalaryLayout_DefProp A inner join HR_PL_SalaryLayout_DefAmount B on B.FID = A.FID"
            + " inner join HM_Employees C on C.EM_ID = A.EM_ID left join HR_V_SLDefGradeCalc_EmployeeInfo V on V.EM_ID = A.EM_ID"
            + " left join ORG_Unit F on F.ID = V.UnitID left join HR_PL_Version G on G.FID = A.FVersionID";

        /// <summary>
        /// 职员（EM_ID，逗号分隔）的薪酬变更历史：已生效（未启用、启用、禁用）的记录，按生效日期；isShow 为附加条件（如只看显示的版本）
        /// </summary>
        public static DataTable GetSlHistoryData(string sqlSelect, string empIds, string isShow)
        {
            return SelectTable("select " + sqlSelect + RecordFrom + " where A.EM_ID in (" + SLGradeModify.GuidList(empIds) + ") and B.FStatus in (4, 5, 6) "
                + (isShow ?? "") + " order by C.Code, B.FValidDate, B.FEnabledDate");
        }

        /// <summary>
        /// 定薪统计：按方案的第一个非金额列分组，各组的人数和各金额列的合计。
        /// 列：FtempIndex（组序号）, 分组, 人数, 各金额列；cols 返回台头。
        /// </summary>
        public DataTable GetSLValueStatisticDt(string type, string sqlSelect, string sqlWhere, string sqlOrder, string sqlWhereAdvance, string sqlStatistic, ref string cols, string[] ranges)
        {
            DataTable data = SLGradeModify.LayoutData(sqlSelect, sqlWhere, "", sqlWhereAdvance, ranges, true);
            ArrayList columns = SLGradeModify.SelectColumns(sqlSelect);
            string group = null, groupHead = "";
            ArrayList amounts = new ArrayList();
            StringBuilder heads = new StringBuilder();
            foreach (string[] col in columns)
            {
                if (col[0].ToLower().StartsWith("hr_pl_salarylayout_defamount."))
                {
                    amounts.Add(col);
                }
                else if (group == null)
                {
                    group = SLGradeModify.FieldName(col[0]);
                    groupHead = col[1];
                }
            }
            DataTable result = new DataTable();
            result.Columns.Add("FtempIndex", typeof(int));
            result.Columns.Add("FGroup", typeof(string));
            result.Columns.Add("FCount", typeof(int));
            heads.Append("FtempIndex|" + groupHead + "|人数");
            foreach (string[] col in amounts)
            {
                result.Columns.Add(SLGradeModify.FieldName(col[0]), typeof(decimal));
                heads.Append("|" + col[1]);
            }
            Hashtable rows = new Hashtable();
            foreach (DataRow dr in data.Rows)
            {
                string key = group == null ? "" : Convert.ToString(dr[group]);
                DataRow row = (DataRow)rows[key];
                if (row == null)
                {
                    row = result.NewRow();
                    row["FtempIndex"] = rows.Count + 1;
                    row["FGroup"] = key;
                    row["FCount"] = 0;
                    foreach (string[] col in amounts)
                    {
                        row[SLGradeModify.FieldName(col[0])] = 0m;
                    }
                    result.Rows.Add(row);
                    rows[key] = row;
                }
                row["FCount"] = (int)row["FCount"] + 1;
                foreach (string[] col in amounts)
                {
                    string f = SLGradeModify.FieldName(col[0]);
                    if (dr[f] != DBNull.Value)
                    {
                        row[f] = (decimal)row[f] + Convert.ToDecimal(dr[f]);
                    }
                }
            }
            cols = heads.Append("|").ToString();
            return result;
        }
    }
}
