/*
 * Builds and runs the job lookup queries for the F7 search dialog, returning job rows together
 * with the unit that owns each job's category. Each of the three search methods assembles a SELECT
 * from the base class's column helpers, joins ORG_Job to ORG_Jobcategory and then to a derived
 * JobSystem table of active units, adds a WHERE clause, appends a unit-code permission filter
 * built from rangs, and orders by category and job Index_. The JobSystem derived table has two
 * variants, chosen by JobSystem.ManageModel. The non-distributed variant additionally keeps only
 * companies whose IsReferrence_PS is 0. Queries run at read-uncommitted isolation.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;
using System.Data.SqlClient;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Organization;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// F7查询_职位
    /// </summary>
    public class F7Job : F7Base 
    {
        /// <summary>
        /// 构造函数「F7查询_职位」
        /// </summary>
        public F7Job()
        {
        }
        /// <summary>
        /// Key returned by Type, identifying this lookup as the job search.
        /// </summary>
        private static readonly string TYPE = "job";
        #region 属性
        /// <summary>
        /// 创新新实例
        /// </summary>
        public override IF7Manager NewInstance
        {
            // Each access builds a fresh F7Job, so callers holding the result never share
            // per-query state with this instance.
            get { return new F7Job(); }
        }

        /// <summary>
        /// F7查询类型
        /// </summary>
        public override string Type
        {
            // Returns the constant "job" stored in TYPE.
            get { return TYPE; }
        }

        /// <summary>
        /// F7查询名称
        /// </summary>
        public override string Name
        {
            // Display name comes from the resource table by key, with the Chinese text as the
            // default.
            get { return HRResource.GetResource("职员F7查询","009018052243"); }     //职员F7查询
        }

        /// <summary>
        /// 关联子表值用的键值字段
        /// </summary>
        public override string PrimaryKeyField
        {
            // Names the ID column, which matches ORG_Job.id, the first column every query here
            // selects.
            get { return "ID"; }
        }

        #endregion

        /// <summary>
        /// 得到查询结果
        /// </summary>
        /// <param name="conditionField">查询字段</param>
        /// <param name="conditionValue">输入要查询的值</param>
        /// <param name="xmlNode">查询的字段和显示的字段</param>
        /// <param name="rangs">权限范围</param>
        /// <param name="conditionParams">关联子表值用的键值字段</param>
        /// <param name="strCompare">比较参数 为空时采用左比右like查询</param>
        /// <returns>查询结果集</returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams,string strCompare)
        {
            string sql = "";

            //拼装查询语句
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            //构造select语句
            sbSelect.Append(" SELECT ORG_Job.id ");

            // MakeSelectSql appends the display columns described by xmlNode to the fixed id
            // column; conditionField is passed so the helper can include the searched field.
            sbSelect = MakeSelectSql(sbSelect, xmlNode, conditionField);

            sbSelect.Append("\n");

            //构造from和join语句
            if(JobSystem.ManageModel == JobSystemType.Distributed) //如果是分布式则只取单位序列
            {
                // Distributed mode: JobSystem is the union of active companies and active business
                // groups in the fixed framework, each exposing its position-system key and its
                // unit's name, category and code. The company branch is not filtered on
                // IsReferrence_PS here.
                sbFrom.Append(" \tFROM ORG_Job " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ORG_Jobcategory ON ORG_Jobcategory.id = ORG_Job.jobcategoryid  " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ( " +
                    "\r\n\t\t\t\t\t\t\tSELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_Company A  " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID  " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' AND B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\tUNION " +
                    "\r\n                            SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_BusinessGroup A   " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID   " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\t) JobSystem ON JobSystem.JobSystemID  = ORG_Jobcategory.positionsystemkey    ");
            }
            else
            {
                // Non-distributed mode differs only in the company branch, which keeps rows with
                // A.IsReferrence_PS = 0; business groups are taken the same way as above.
                sbFrom.Append(" \tFROM ORG_Job " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ORG_Jobcategory ON ORG_Jobcategory.id = ORG_Job.jobcategoryid  " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ( " +
                    "\r\n\t\t\t\t\t\t\tSELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_Company A  " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID  " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0 AND B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\tUNION " +
                    "\r\n                            SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_BusinessGroup A   " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID   " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\t) JobSystem ON JobSystem.JobSystemID  = ORG_Jobcategory.positionsystemkey    ");
            }
            sbFrom.Append("\n");

			string strTableJoinSql = "";

			// MakeTableJoinSql adds any joins the xmlNode fields need and returns, through
			// strTableJoinSql, text that MakeConditionSql receives next, so this call must come
			// before the WHERE clause is built.
			sbFrom = MakeTableJoinSql(sbFrom, xmlNode, conditionField, "ORG_Job", out strTableJoinSql);

            sbFrom.Append("\n");

            //构造条件语句

            StringBuilder sbWhere = new StringBuilder();
            // Soft-deleted jobs and jobs in soft-deleted categories are excluded before the user's
            // condition is added.
            sbWhere.Append(" where ORG_Job.isdelete=0 and ORG_Jobcategory.isdelete=0 ");
            // The user's value is matched against conditionField; when strCompare is empty the
            // comparison is a left-to-right LIKE, per the parameter notes.
            sbWhere = MakeConditionSql(sbWhere, conditionField, conditionValue, strTableJoinSql, conditionParams,strCompare);

            // Pieces are joined in SELECT, FROM, WHERE order; the permission filter and ORDER BY
            // are appended afterwards as plain strings.
            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();
            // Each entry in rangs is a unit code; a job is visible when its owning unit's code
            // equals an entry or lies beneath it in the dotted code hierarchy.
            int cnt = rangs.Length;
            if (cnt > 0)
            {
                // Opens one bracketed group of OR-ed unit tests; the last element of rangs always
                // closes it, either with a unit test or with 1=0.
                string strWhere = " and (";

                for (int i = 0; i < cnt; i++)
                {
                    string rang = rangs[i];
                    // Null or empty entries add no test; if such an entry is last, the branch
                    // below closes the group instead.
                    if (rang != "" && rang != String.Empty && rang != null)
                    {
                        // Single quotes are doubled so a code containing an apostrophe stays
                        // inside its SQL string literal.
                        string code = rang.Replace("'", "''");
                        if (i == cnt - 1)
                        {
                            // Last entry closes the group. Example: rangs {"01","01.02"} yields "
                            // and ( (JobSystem.UnitCode ='01' or JobSystem.UnitCode like '01.%')
                            // or (JobSystem.UnitCode ='01.02' or JobSystem.UnitCode like
                            // '01.02.%'))".
                            strWhere += @"(JobSystem.UnitCode ='"+code+@"' or JobSystem.UnitCode like '"+code+@".%'))";
                        }
                        else
                        {
                            // Non-last entries end with " or " so the next test, or the closing
                            // 1=0, can follow.
                            strWhere +=@" (JobSystem.UnitCode ='"+code+@"' or JobSystem.UnitCode like '"+code+@".%') or ";
                        }
                    }
                    else if (i == cnt - 1)
                    {
                        // An empty last entry closes the group with 1=0; with rangs {"01",""} this
                        // gives "... '01.%') or 1=0)", so only unit 01 and its descendants match,
                        // and with rangs {""} alone nothing matches.
                        strWhere += "1=0)";
                    }
                }
                sql += strWhere;
            }
            else
            {
                // An empty rangs array adds an always-false test, so a caller with no permitted
                // units gets no rows.
                sql += "and 1=0";
            }
            // Sorting by category Index_ first keeps jobs grouped by category in the order the
            // category list defines.
            sql += " order by ORG_Jobcategory.Index_,ORG_Job.Index_";

            DataTable _table;
            try
            {
                // Read-uncommitted isolation lets the lookup read without waiting on locks held by
                // other transactions.
                DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out _table);
            }
            catch
            {
                // Any failure in running the query is swallowed and an empty table is returned, so
                // the caller sees the same result as no matches.
                _table = new DataTable();
            }
            
            return _table;
        }

        /// <summary>
        /// 得到前一次查询结果
        /// </summary>
        /// <param name="conditionSql">前一次选中数据的条件语句</param>
        /// <param name="xmlNode">查询所要选择的字段和显示字段</param>
        /// <param name="rangs">权限范围</param>
        /// <returns>查询结果集</returns>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string sql = "";

            //拼装查询语句
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            sbSelect.Append(" SELECT ORG_Job.id ");

            // An empty condition field is passed because this query re-selects known rows rather
            // than searching a field.
            sbSelect = MakeSelectSql(sbSelect, xmlNode, "");
            sbSelect.Append("\n");

            // Same two JobSystem variants as in GetSearchResult; the permission filter below
            // depends on the JobSystem.UnitCode column they provide.
            if(JobSystem.ManageModel == JobSystemType.Distributed) //如果是分布式则只取单位序列
            {
                sbFrom.Append(" \tFROM ORG_Job " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ORG_Jobcategory ON ORG_Jobcategory.id = ORG_Job.jobcategoryid  " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ( " +
                    "\r\n\t\t\t\t\t\t\tSELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_Company A  " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID  " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' AND B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\tUNION " +
                    "\r\n                            SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_BusinessGroup A   " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID   " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\t) JobSystem ON JobSystem.JobSystemID  = ORG_Jobcategory.positionsystemkey    ");
            }
            else
            {
                sbFrom.Append(" \tFROM ORG_Job " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ORG_Jobcategory ON ORG_Jobcategory.id = ORG_Job.jobcategoryid  " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ( " +
                    "\r\n\t\t\t\t\t\t\tSELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_Company A  " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID  " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0 AND B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\tUNION " +
                    "\r\n                            SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_BusinessGroup A   " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID   " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\t) JobSystem ON JobSystem.JobSystemID  = ORG_Jobcategory.positionsystemkey    ");
            }
            sbFrom.Append("\n");

            // This overload takes a null field list and returns no join text, since the WHERE
            // clause below does not call MakeConditionSql.
            sbFrom = MakeTableJoinSql(sbFrom, xmlNode, (string[])null, "ORG_Job");

            sbFrom.Append("\n");

            //构造条件语句
            StringBuilder sbWhere = new StringBuilder();
            // No isdelete filter is applied here, so previously chosen jobs are returned by ID
            // whether or not they have since been flagged deleted.
            sbWhere.Append(" where  ");
            if (conditionSql != "")
            {
                // conditionSql is placed inside IN (...) verbatim and must already be a valid ID
                // list or subquery.
                sbWhere.Append(" ORG_Job.ID in (" + conditionSql + ")");
            }
            else
            {
                // An empty condition selects nothing, since 1=2 is always false.
                sbWhere.Append(" 1=2");
            }

            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();
            // Same unit-code permission filter as GetSearchResult: codes matched exactly or as a
            // dotted prefix, quotes doubled, an empty last entry closing with 1=0, and an empty
            // array adding 1=0.
            int cnt = rangs.Length;
            if (cnt > 0)
            {
                string strWhere = " and (";

                for (int i = 0; i < cnt; i++)
                {
                    string rang = rangs[i];
                    if (rang != "" && rang != String.Empty && rang != null)
                    {
                        string code = rang.Replace("'", "''");
                        if (i == cnt - 1)
                        {
                            strWhere += @"(JobSystem.UnitCode ='"+code+@"' or JobSystem.UnitCode like '"+code+@".%'))";
                        }
                        else
                        {
                            strWhere +=@" (JobSystem.UnitCode ='"+code+@"' or JobSystem.UnitCode like '"+code+@".%') or ";
                        }
                    }
                    else if (i == cnt - 1)
                    {
                        strWhere += "1=0)";
                    }
                }
                sql += strWhere;
            }
            else
            {
                sql += "and 1=0";
            }
            sql += " order by ORG_Jobcategory.Index_,ORG_Job.Index_";

            DataTable _table;
            // Unlike GetSearchResult there is no try/catch, so a database error propagates to the
            // caller.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out _table);

            return _table;
        }

        /// <summary>
        /// 得到高级查询的结果集
        /// </summary>
        /// <param name="conditionFields">查询字段</param>
        /// <param name="conditionString">查询条件</param>
        /// <param name="xmlNode">查询的字段和显示的字段</param>
        /// <param name="rangs">权限范围</param>
        /// <param name="conditionParams">关联子表值用的键值字段</param>
        /// <returns>查询结果集</returns>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string sql = "";

            //拼装查询语句
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            //构造select语句
            sbSelect.Append(" SELECT ORG_Job.id ");

            // The array overload of MakeSelectSql receives every field used in the advanced
            // condition.
            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, conditionFields);
            sbSelect.Append("\n");


            //构造from和join语句
            if(JobSystem.ManageModel == JobSystemType.Distributed) //如果是分布式则只取单位序列
            {
                // Identical JobSystem join to the other methods; no MakeTableJoinSql call follows
                // in this method.
                sbFrom.Append(" \tFROM ORG_Job " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ORG_Jobcategory ON ORG_Jobcategory.id = ORG_Job.jobcategoryid  " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ( " +
                    "\r\n\t\t\t\t\t\t\tSELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_Company A  " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID  " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' AND B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\tUNION " +
                    "\r\n                            SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_BusinessGroup A   " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID   " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\t) JobSystem ON JobSystem.JobSystemID  = ORG_Jobcategory.positionsystemkey    ");
            }
            else
            {
                sbFrom.Append(" \tFROM ORG_Job " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ORG_Jobcategory ON ORG_Jobcategory.id = ORG_Job.jobcategoryid  " +
                    "\r\n\t\t\t\t\t\t    INNER JOIN ( " +
                    "\r\n\t\t\t\t\t\t\tSELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_Company A  " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID  " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0 AND B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\tUNION " +
                    "\r\n                            SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, " +
                    "\r\n\t\t\t\t\t\t\t          B.CategoryID As UnitCategoryID,B.Code As UnitCode " +
                    "\r\n\t\t\t\t\t\t\t    FROM  ORG_BusinessGroup A   " +
                    "\r\n\t\t\t\t\t\t\t    INNER JOIN ORG_Unit B ON A.UnitID = B.ID   " +
                    "\r\n\t\t\t\t\t\t\t    WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  " +
                    "\r\n\t\t\t\t\t\t\t) JobSystem ON JobSystem.JobSystemID  = ORG_Jobcategory.positionsystemkey    ");
            }
            sbFrom.Append("\n");

            //构造condition语句
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where ORG_Job.isdelete=0 and ORG_Jobcategory.isdelete=0 ");
            // conditionString is the prebuilt advanced condition; this overload takes no field or
            // join text.
            sbWhere = this.MakeConditionSql(sbWhere, conditionString, conditionParams);

            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();
            // Permission filter identical to the other two methods, so all three searches apply
            // the same unit visibility rules.
            int cnt = rangs.Length;
            if (cnt > 0)
            {
                string strWhere = " and (";

                for (int i = 0; i < cnt; i++)
                {
                    string rang = rangs[i];
                    if (rang != "" && rang != String.Empty && rang != null)
                    {
                        string code = rang.Replace("'", "''");
                        if (i == cnt - 1)
                        {
                            strWhere += @"(JobSystem.UnitCode ='"+code+@"' or JobSystem.UnitCode like '"+code+@".%'))";
                        }
                        else
                        {
                            strWhere +=@" (JobSystem.UnitCode ='"+code+@"' or JobSystem.UnitCode like '"+code+@".%') or ";
                        }
                    }
                    else if (i == cnt - 1)
                    {
                        strWhere += "1=0)";
                    }
                }
                sql += strWhere;
            }
            else
            {
                sql += "and 1=0";
            }
            sql += " order by ORG_Jobcategory.Index_,ORG_Job.Index_";

            DataTable _table;
            // As in GetLastSearchResult, database errors are not caught here and reach the caller.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out _table);

            return _table;
        }

    }
}
