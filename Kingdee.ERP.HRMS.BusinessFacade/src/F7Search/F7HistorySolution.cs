/*
 * Lists solutions taken from APD_SolutionPeriod and AP_CollectSolution for an F7 picker, limited
 * to the org unit codes the caller passes in. GetSearchResult, GetLastSearchResult and
 * GetAdvSearchResult all start from the derived table that GetSelectIniString builds. Each adds
 * its own WHERE clause and appends GetOrderString, then runs the text through
 * DbUtils.RunSelectCommand at read-uncommitted isolation. The plain and advanced searches filter
 * ExamType by conditionParams, and the last-search form filters only by SolutionID. No state is
 * kept between calls, so each method builds its whole statement afresh.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;


namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// 绩效结果历史方案查询
    /// </summary>
    public class F7HistorySolution : F7Base
    {
        /// <summary>
        /// Returned unchanged by Type.
        /// </summary>
        static readonly string TYPE = "appraisalhistorysolution";

        #region IF7Search 成员

        /// <summary>
        /// 构造出的F7Manager对象
        /// </summary>
        public override IF7Manager NewInstance
        {
            get
            {
                // Returns a new object on each call; the class holds no instance state.
                return new F7HistorySolution();
            }
        }

        /// <summary>
        /// F7查询的类型
        /// </summary>
        public override string Type
        {
            get
            {
                return TYPE;
            }
        }

        /// <summary>
        /// F7查询的关键字
        /// </summary>
        public override string Name
        {
            get
            {
                return HRResource.GetResource("绩效结果方案查询", "009004027435");
            }
        }

        /// <summary>
        /// F7查询的主键字段
        /// </summary>
        public override string PrimaryKeyField
        {
            get
            {
                // Matches the SolutionID column of the HistorySolution derived table, which is
                // also the column GetLastSearchResult filters on.
                return "SolutionID";
            }
        }

        /// <summary>
        /// 获取F7的一般查询结果集
        /// </summary>
        /// <param name="conditionField"></param>
        /// <param name="conditionValue"></param>
        /// <param name="xmlNode"></param>
        /// <param name="rangs"></param>
        /// <param name="conditionParams"></param>
        /// <returns></returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue,
            XmlNode xmlNode, string[] rangs, string conditionParams,string strCompare)
        {
            string strSql = "";

            string strParams = "";
            string strIni = "";
            StringBuilder sbSelectSql=new StringBuilder();

            // Single quotes are doubled so the value stays inside its SQL literal: conditionParams
            // "A'B" becomes " ExamType='A''B'". A null conditionParams throws here, before the try
            // block.
            strParams = " ExamType='" + conditionParams.Replace("'", "''") + "'";

            strIni = this.GetSelectIniString(rangs);
            sbSelectSql.Append(strIni);
            string sqlExit = "";
            
            StringBuilder sbWhereSql = new StringBuilder();
            sbWhereSql.Append(" where 1=1 ");
            // sqlExit is passed as an empty string, and the builder that MakeConditionSql returns
            // replaces sbWhereSql.
            sbWhereSql = MakeConditionSql(sbWhereSql, conditionField, conditionValue, sqlExit, strParams, strCompare);
            strSql = sbSelectSql.ToString() + sbWhereSql.ToString();
            strSql = strSql + this.GetOrderString();
            DataTable rs;
            // Only the query run is guarded. Any database error yields an empty DataTable with no
            // columns instead of an exception, while errors in GetSelectIniString above still
            // reach the caller.
            try
            {
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out rs);
            }
            catch
            {
                rs = new DataTable();
            }
            return rs;
        }

        /// <summary>
        /// 获取F7的组件查询结果集
        /// </summary>
        /// <param name="conditionSql"></param>
        /// <param name="xmlNode"></param>
        /// <param name="rangs"></param>
        /// <returns></returns>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";

            StringBuilder sbSelectSql = new StringBuilder();
            StringBuilder sbWhereSql = new StringBuilder();

            sbSelectSql.Append(this.GetSelectIniString(rangs));

            sbWhereSql.Append(" where ");
            // An empty conditionSql gives " where 1=2", so the query returns the column layout
            // with zero rows. Otherwise conditionSql is placed as given in an IN list over
            // SolutionID, e.g. "3,7" gives SolutionID in (3,7).
            if (conditionSql != "")
                sbWhereSql.Append(" SolutionID in (" + conditionSql + ")");
            else
                sbWhereSql.Append(" 1=2");

            strSql = sbSelectSql.ToString() + sbWhereSql.ToString();
            strSql = strSql + this.GetOrderString();
            DataTable rs;
            // Unlike GetSearchResult, database errors here reach the caller.
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out rs);

            return rs;
        }

        /// <summary>
        /// 获取F7的高级查询结果集
        /// </summary>
        /// <param name="conditionFields"></param>
        /// <param name="conditionString"></param>
        /// <param name="xmlNode"></param>
        /// <param name="rangs"></param>
        /// <param name="conditionParams"></param>
        /// <returns></returns>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString,
            XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string strSql = "";

            string strParams = "";
            string strIni = "";
            StringBuilder sbSelectSql = new StringBuilder();
            strIni = this.GetSelectIniString(rangs);
            sbSelectSql.Append(strIni);

            StringBuilder sbWhereSql = new StringBuilder();
            // Uses the same quote-doubled ExamType filter as GetSearchResult, and conditionString
            // goes to MakeConditionSql as given.
            strParams = " ExamType='" + conditionParams.Replace("'", "''") + "'";
            sbWhereSql.Append(" where 1=1 ");
            sbWhereSql = MakeConditionSql(sbWhereSql, conditionString, strParams);
            strSql = sbSelectSql.ToString() + sbWhereSql.ToString();
            strSql = strSql + this.GetOrderString();

            DataTable rs;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out rs);

            return rs;
        }
        #endregion

        #region "基础方法"
        /// <summary>
        /// 获取查询开窗字段sql。
        /// </summary>
        /// <returns></returns>
        private string GetSelectIniString(string[] companyCodes)
        {
            // tempString starts as the always-false "1!=1" so each code can be appended with OR.
            // With no codes it matches no unit, and the first branch keeps only rows whose
            // company_id is null.
            string tempString="1!=1";
            string[] strings;
            string strCodes = "";
            string strOrgView = "";
            //取得当前权限可以着到的方案
            for (int i = 0; i < companyCodes.Length; i++)
            {
                // Each code becomes a prefix match, so code "01.02" also admits descendants such
                // as "01.02.05". The result later replaces @Codes in the first branch.
                tempString = tempString + " OR Code Like '" + companyCodes[i].Replace("'", "''") + "%' ";


                // Collects every proper ancestor prefix of the code, never the code itself:
                // "01.02.03" adds "01" and "01.02", and a code without dots adds nothing. Prefixes
                // shared by several codes are added again each time, and the IN list accepts the
                // duplicates.
                strings = companyCodes[i].Split('.');
                for (int j = 0; j < strings.Length - 1; j++)
                {
                    if (strCodes.Length != 0)
                    {
                        string strs = "";
                        for (int k = 0; k <= j; k++)
                        {
                            if (strs.Length != 0)
                            {
                                strs += ".";
                            }
                            strs += strings[k];
                        }
                        strCodes = strCodes + "," + strs;
                    }
                    else
                    {
                        strCodes = strings[j];
                    }
                }

            }
            // The ancestors become a quoted IN list, e.g. " Code IN('01','01.02')", and the second
            // union branch is then also limited by SubordinateView=1.
            if (strCodes.Length != 0)
            {
                strings = strCodes.Split(',');
                strCodes = "";
                for (int i = 0; i < strings.Length; i++)
                {
                    if (strCodes.Length != 0)
                    {
                        strCodes += ",";
                    }

                    strCodes = strCodes + "'" + strings[i].Replace("'", "''") + "'";
                }
                strCodes = " Code IN(" + strCodes + ")";
                strOrgView = " AND SubordinateView=1";
            }
            // When no code contains a dot, the second branch gets the always-false " 1!=1" and no
            // SubordinateView filter.
            if (strCodes == "")
            {
                strCodes = " 1!=1";
            }

            // Two branches are unioned. The first merges APD_SolutionPeriod with
            // AP_CollectSolution, renaming ID, Name, ValidFrom and UnitID to match. It keeps rows
            // with no company or whose unit matches a code prefix. The second takes
            // APD_SolutionPeriod rows whose unit is an ancestor of a code. CONVERT style 20 cut to
            // 10 characters yields 'yyyy-mm-dd'. Wrapping the result as HistorySolution lets
            // callers append WHERE and ORDER BY on the output column names.
            string strSelect = "SELECT * FROM (SELECT A.SolutionID,A.SolutionName,A.SolutionCreateDate,A.ExamType,B.Name AS OrgName\r\n" +
"\t\t\t\t\tFROM \r\n" +
"\t\t\t\t\t(SELECT Distinct SolutionID,SolutionName,CONVERT(VARCHAR(10),SolutionCreateDate,20) AS SolutionCreateDate,\r\n" +
"\t\t\t\t\tExamType,Company_id\r\n" +
"\t\t\t\t\tFROM APD_SolutionPeriod\r\n" +
"\t\t\t\t\tUNION \r\n" +
"\t\t\t\t\tSELECT ID AS SolutionID,Name AS SolutionName,CONVERT(VARCHAR(10),ValidFrom,20) AS SolutionCreateDate,\r\n" +
"\t\t\t\t\tExamType,UnitID AS Company_id\r\n" +
"\t\t\t\t\tFROM AP_CollectSolution) A \r\n" +
"\t\t\t\t\tLEFT JOIN ORG_UNIT B ON A.Company_id=B.ID\r\n" +
"\t\t\t\t\tWHERE (A.company_id IS NULL)\r\n" +
"\t\t\t\t\tOR (A.company_id in\r\n" +
"\t\t\t\t\t(\r\n" +
"\t\t\t\t\tSELECT ID\r\n" +
"\t\t\t\t\tFROM ORG_Unit\r\n" +
"\t\t\t\t\tWHERE (@Codes) AND FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}' \r\n" +
"\t\t\t\t\t)\r\n" +
"\t\t\t\t\t)\r\n" +
"\t\t\t\t    Union \r\n" +
"\t\t\t\t\tSELECT SolutionID,SolutionName,CONVERT(VARCHAR(10),SolutionCreateDate,20) AS SolutionCreateDate,\r\n" +
"\t\t\t\t\tExamType,B.Name AS OrgName\r\n" +
"\t\t\t\t\tFROM APD_SolutionPeriod A \r\n" +
"\t\t\t\t\tINNER JOIN ORG_UNIT B ON A.Company_id=B.ID\r\n" +
"\t\t\t\t\tWHERE (company_id IS NULL) OR (company_id in\r\n" +
"\t\t\t\t\t\t(\r\n" +
"\t\t\t\t\t\tSELECT ID\r\n" +
"\t\t\t\t\t\tFROM ORG_Unit\r\n" +
"\t\t\t\t\t\tWHERE " + strCodes + " AND FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}' \r\n" +
"\t\t\t\t\t\t)\r\n" +
"\t\t\t\t\t) " + strOrgView + ") HistorySolution";

            // Runs after strCodes has been inserted, replacing the @Codes marker in the first
            // branch with the prefix conditions.
            strSelect = strSelect.Replace("@Codes", tempString);

            return strSelect; ;
        }

        /// <summary>
        /// 获取查询开窗Join语句。
        /// </summary>
        /// <returns></returns>
        private string GetFromIniString()
        {
            string strFrom = "";

            return strFrom;
        }

        private string GetOrderString()
        {
            // SolutionCreateDate is a 'yyyy-mm-dd' string, so its text order matches date order
            // and descending order puts the newest first.
            string strSelect = " ORDER BY SolutionCreateDate DESC";
            return strSelect;
        }
        #endregion
    }

}
