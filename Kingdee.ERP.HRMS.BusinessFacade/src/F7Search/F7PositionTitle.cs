/*
 * Returns speciality records for a lookup. It builds T-SQL from a fixed three-table join plus the
 * field lists and conditions that the inherited F7Base helpers produce, then runs it through
 * DbUtils under read-uncommitted isolation. All three query methods follow the same order: they
 * start the SELECT with the speciality ID, append the requested fields, append FROM and any extra
 * joins, append a WHERE, and sort by index_. Only the simple search turns database errors into an
 * empty table. The previous-selection and advanced searches let errors reach the caller.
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
    /// F7查询_专业技术职业
    /// </summary>
    public class F7PositionTitle : F7Base 
    {
        /// <summary>
        /// 构造函数「F7查询_专业技术职业」
        /// </summary>
        public F7PositionTitle()
        {
        }
        /// <summary>
        /// Returned by Type. The value is fixed for the class, so every instance reports the same
        /// lookup type.
        /// </summary>
        private static readonly string TYPE = "speciality";
        #region 属性
        /// <summary>
        /// 创新新实例
        /// </summary>
        public override IF7Manager NewInstance
        {
            // Each call builds a fresh instance. The class keeps no per-query fields, so any two
            // instances behave the same.
            get { return new F7PositionTitle(); }
        }

        /// <summary>
        /// F7查询类型
        /// </summary>
        public override string Type
        {
            get { return TYPE; }
        }

        /// <summary>
        /// F7查询名称
        /// </summary>
        public override string Name
        {
            get { return HRResource.GetResource("职员F7查询","009018052243"); }     //职员F7查询
        }

        /// <summary>
        /// 关联子表值用的键值字段
        /// </summary>
        public override string PrimaryKeyField
        {
            // Names the ID column that every query here selects first. GetLastSearchResult also
            // filters on this column with IN.
            get { return "ID"; }
        }

        #endregion

        /// <summary>
        /// 得到查询结果
        /// </summary>
        /// <param name="conditionField">查询字段</param>
        /// <param name="conditionValue">输入要查询的值</param>
        /// <param name="xmlNode">查询的字段和显示的字段</param>
        /// <param name="rangs">权限范围，此处不需要传入参数</param>
        /// <param name="conditionParams">关联子表值用的键值字段</param>        
        /// <param name="strCompare">比较参数 为空时采用左比右like查询</param>
        /// <returns>查询结果集</returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams,string strCompare)
        {
            string sql = "";

            //拼装查询语句
            StringBuilder sbSelect = new StringBuilder();
            // The FROM clause built below uses inner joins to the category and level tables, so a
            // speciality with no matching category or level row never appears in any result here.
            StringBuilder sbFrom = new StringBuilder();

            //构造select语句
            sbSelect.Append(" SELECT HM_EM_Speciality.ID ");
       
            // MakeSelectSql hands back the builder to use from here on, so its result is
            // reassigned. It receives xmlNode and the single conditionField, and its text follows
            // the ID column.
            sbSelect = MakeSelectSql(sbSelect, xmlNode, conditionField);

            // These line breaks keep the clauses apart when the select, from and where builders
            // are concatenated as plain strings.
            sbSelect.Append("\n");

            //构造from和join语句
            sbFrom.Append(" FROM HM_EM_Speciality " +
                "\r\n\t\t\t\t\t\t\tINNER JOIN HM_EM_Speciality_Category on HM_EM_Speciality_Category.id  = HM_EM_Speciality.categoryid" +
                "\r\n\t\t\t\t\t\t\tINNER JOIN HM_EM_Speciality_Level  on HM_EM_Speciality_Level.id = HM_EM_Speciality.levelid  ");
            sbFrom.Append("\n");

			// MakeTableJoinSql fills this through its out parameter, and it is then passed to
			// MakeConditionSql. That way the condition builder sees the join text produced for the
			// same conditionField.
			string strTableJoinSql = "";

			sbFrom = MakeTableJoinSql(sbFrom, xmlNode, conditionField, "HM_EM_Speciality", out strTableJoinSql);

            sbFrom.Append("\n");

            //构造条件语句

            StringBuilder sbWhere = new StringBuilder();
            // 1<>2 is always true. It gives MakeConditionSql a WHERE clause to append to, and if
            // nothing is appended, every joined row is returned.
            sbWhere.Append(" where 1<>2 ");
            sbWhere = MakeConditionSql(sbWhere, conditionField, conditionValue, strTableJoinSql, conditionParams,strCompare);

            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            // Sorts by the speciality table's index_ column. The ORDER BY must stay last, after
            // the WHERE text.
            sql += " order by HM_EM_Speciality.index_  ";

            DataTable _table;
            // Any failure while running the query is caught and replaced by an empty DataTable
            // with no columns, so callers get no rows rather than an exception.
            try
            {
                DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out _table);
            }
            catch
            {
                _table = new DataTable();
            }
            
            return _table;
        }

        /// <summary>
        /// 得到前一次查询结果
        /// </summary>
        /// <param name="conditionSql">前一次选中数据的条件语句</param>
        /// <param name="xmlNode">查询所要选择的字段和显示字段</param>
        /// <param name="rangs">权限范围，此处不需要传入参数</param>
        /// <returns>查询结果集</returns>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string sql = "";

            //拼装查询语句
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            sbSelect.Append(" SELECT HM_EM_Speciality.ID ");

            // An empty condition field is passed because this query reloads earlier picks by ID
            // and needs only the display fields from xmlNode.
            sbSelect = MakeSelectSql(sbSelect, xmlNode, "");
            sbSelect.Append("\n");

            sbFrom.Append(" FROM HM_EM_Speciality " +
                "\r\n\t\t\t\t\t\t\tINNER JOIN HM_EM_Speciality_Category on HM_EM_Speciality_Category.id  = HM_EM_Speciality.categoryid" +
                "\r\n\t\t\t\t\t\t\tINNER JOIN HM_EM_Speciality_Level  on HM_EM_Speciality_Level.id = HM_EM_Speciality.levelid  ");
            sbFrom.Append("\n");

			// Passes no condition fields. The cast to string[] fixes which MakeTableJoinSql
			// overload receives the null: the four-argument one, which has no out join text.
			sbFrom = MakeTableJoinSql(sbFrom, xmlNode, (string[])null, "HM_EM_Speciality");

            sbFrom.Append("\n");

            //构造条件语句
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where  ");
            // conditionSql goes into IN (...) exactly as given. For example, "3,7" produces
            // HM_EM_Speciality.ID in (3,7). An empty string produces 1=2 instead, so the query
            // still runs and returns its columns with no rows.
            if (conditionSql != "")
            {
                sbWhere.Append(" HM_EM_Speciality.ID in (" + conditionSql + ")");
            }
            else
            {
                sbWhere.Append(" 1=2");
            }

            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            sql += " order by HM_EM_Speciality.index_  ";

            DataTable _table;
            // Unlike GetSearchResult, a database error here is not caught and reaches the caller.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out _table);

            return _table;
        }

        /// <summary>
        /// 得到高级查询的结果集
        /// </summary>
        /// <param name="conditionFields">查询字段</param>
        /// <param name="conditionString">查询条件</param>
        /// <param name="xmlNode">查询的字段和显示的字段</param>
        /// <param name="rangs">权限范围，此处不需要传入参数</param>
        /// <param name="conditionParams">关联子表值用的键值字段</param>
        /// <returns>查询结果集</returns>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string sql = "";

            //拼装查询语句
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();

            //构造select语句
            sbSelect.Append(" SELECT HM_EM_Speciality.ID ");

            // Uses the array overload of MakeSelectSql, which takes every advanced-search field at
            // once.
            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, conditionFields);
            sbSelect.Append("\n");


            //构造from和join语句
            sbFrom.Append(" FROM HM_EM_Speciality " +
                "\r\n\t\t\t\t\t\t\tINNER JOIN HM_EM_Speciality_Category on HM_EM_Speciality_Category.id  = HM_EM_Speciality.categoryid" +
                "\r\n\t\t\t\t\t\t\tINNER JOIN HM_EM_Speciality_Level  on HM_EM_Speciality_Level.id = HM_EM_Speciality.levelid  ");
            sbFrom.Append("\n");

			// The same condition field array also goes to the join builder, so the joins match the
			// selected fields.
			sbFrom = this.MakeTableJoinSql(sbFrom, xmlNode, conditionFields, "HM_EM_Speciality");

            sbFrom.Append("\n");

            //构造condition语句
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where 1<>2 ");
            // The two-argument overload receives the ready-made conditionString and
            // conditionParams. No join text is passed, unlike the simple search.
            sbWhere = this.MakeConditionSql(sbWhere, conditionString, conditionParams);

            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            sql += " order by HM_EM_Speciality.index_  ";

            DataTable _table;
            // As in GetLastSearchResult, exceptions from the query propagate to the caller.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out _table);

            return _table;
        }
    }
}
