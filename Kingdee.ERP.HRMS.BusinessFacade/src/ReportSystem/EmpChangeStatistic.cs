/*
 * Gathers the inputs of the employee change-statistics report. It reads names and counts of
 * HR_Base_PublicCode entries filtered by fixed category IDs. It fetches base data from the
 * HR_P_Rpt_EmployeeRedploy procedure for a date range and organization scope. It also returns unit
 * ID, name and code rows for a list of organization codes. All methods are static, share no state
 * and can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.BusinessFacade.StaffingSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EmployeeSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SecuritySystem;
using Kingdee.ERP.HRMS.BusinessRules.AccessControl;
using Kingdee.ERP.HRMS.BusinessRules.JobSystem;


namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 变动统计。与业务相关，具有实际意义。
    /// </summary>
    public class EmpChangeStatistic
    {
        /// <summary>
        /// 获取需要统计的任职类型名称列表
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string GetHireTypeNames(string language)
        {
            DataTable dataTable;
            string strTypeNames = "";
            // Ordered by FIndex, so names come out in configured order. The category filter is the
            // same one GetHireTypeNum counts.
            string SQLCmd = "select FName,FName_CHT,FName_EN from HR_Base_PublicCode where FCategoryTypeID = 'C661C16F-019D-4C1E-A5C1-1FBF27FEC744' Order by FIndex";
            DbUtils.RunSelectCommand(SQLCmd, out dataTable);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // A comma goes before every name after the first, so rows A and B give "A,B". The
                // test is on the accumulated text, so an empty first name means no comma before
                // the second.
                if (strTypeNames != "")
                {
                    strTypeNames += ",";
                }
                // language is lower-cased first, so "ZH-CHT" and "zh-cht" both pick FName_CHT. Any
                // other value, including "zh-cn", falls through to FName, and a null language
                // throws NullReferenceException.
                switch (language.ToLower())
                {
                    case "zh-cht":
                        strTypeNames += dataTable.Rows[i]["FName_CHT"].ToString();
                        break;
                    case "en":
                        strTypeNames += dataTable.Rows[i]["FName_EN"].ToString();
                        break;
                    default:
                        strTypeNames += dataTable.Rows[i]["FName"].ToString();
                        break;
                }
            }
            return strTypeNames;
        }

        /// <summary>
        /// 获取需要统计的任职类型数量
        /// </summary>
        /// <returns></returns>
        public static int GetHireTypeNum()
        {
            DataTable result_datatable;
            string SQLCmd = "select Count(*) from HR_Base_PublicCode where FCategoryTypeID = 'C661C16F-019D-4C1E-A5C1-1FBF27FEC744'";
            DbUtils.RunSelectCommand(SQLCmd, out result_datatable);
            // Count(*) without GROUP BY always yields exactly one row, so Rows[0][0] exists even
            // when no codes match, giving 0.
            return DbUtils.GetInt32Value(result_datatable.Rows[0][0]);
        }

        /// <summary>
        /// 获取岗位类型数量
        /// </summary>
        public static int GetPositionTypeNum()
        {
            DataTable result_datatable;
            // Same single-row count as GetHireTypeNum, against a different category ID.
            string SQLCmd = "select Count(*) from HR_Base_PublicCode where FCategoryTypeID = '173191B1-9F19-4FCB-A38C-D262567E5E6F'";
            DbUtils.RunSelectCommand(SQLCmd, out result_datatable);
            return DbUtils.GetInt32Value(result_datatable.Rows[0][0]);
        }

        /// <summary>
        /// 返回人员变动统计基础数据
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="orgScope"></param>
        /// <param name="displayLevel"></param>
        /// <param name="posTypeProperty"></param>
        /// <param name="isStatPromotedEmp"></param>
        /// <returns></returns>
        public static DataTable GetEmpChangeStatisticData(
            DateTime startDate, DateTime endDate, string orgScope, int displayLevel, string posTypeProperty, int isStatPromotedEmp)
        {
            DataTable dt;

            string procedureName = "HR_P_Rpt_EmployeeRedploy";
            string paramReturnMessage = "";
            // Result rows come back unchanged in dt. The dates are passed as given, with no check
            // that startDate precedes endDate.
            DbUtils.RunStoredProcedure(procedureName ,out dt
                ,DbUtils.MakeDateTimeInParam("@StartDate",startDate)
                ,DbUtils.MakeDateTimeInParam("@EndDate", endDate)
                ,DbUtils.MakeNVarCharInParam("@OrgScope", orgScope, 2048)     
                ,DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel)
                ,DbUtils.MakeNVarCharInParam("@PosTypeProperty", posTypeProperty, 2048)
                ,DbUtils.MakeInt32InParam("", isStatPromotedEmp)
                ,DbUtils.MakeNVarCharInParam("@ReturnMessage",paramReturnMessage,60)
                );
            return dt;
        }

        /// <summary>
        /// 返回组织名称。
        /// </summary>
        /// <param name="orgCodes"></param>
        /// <returns></returns>
        public static DataTable GetUnitNamesByCodes(string orgCodes)
        {
            DataTable dt;
            // Split keeps every entry as written. "A,B" makes @Code0 and @Code1 and the SQL "Code
            // in (@Code0,@Code1)"; "A, B" searches for " B" with its space; and a null orgCodes
            // throws NullReferenceException.
            string[] codes = orgCodes.Split(',');
            string[] paramNames = new string[codes.Length];
            IDbDataParameter[] dbParamArr = new IDbDataParameter[codes.Length];
            for (int i = 0; i < codes.Length; i++)
            {
                paramNames[i] = "@Code" + i;
                // Each code becomes its own parameter instead of being pasted into the SQL. Its
                // declared size is 255, or the code's length if that is longer.
                dbParamArr[i] = DbUtils.MakeNVarCharInParam(paramNames[i], codes[i], Math.Max(255, codes[i].Length));
            }
            string sql = "select ID,Name,Code from ORG_Unit where Code in (" + string.Join(",", paramNames) + ")";
            DbUtils.RunSelectCommand(sql, out dt, dbParamArr);
            return dt;
        }
    }
}
