/*
 * Returns HR_MothballManpower rows for a lookup, each joined to its employee, relay position,
 * unit, relay job, current primary position and type code. The fixed SELECT, FROM and ORDER BY
 * text comes from the three private helpers. Field lists and WHERE conditions come from the
 * inherited F7Base helpers. The SQL runs under read-uncommitted isolation. Every query method
 * calls the select helper, MakeSelectSql, the from helper, a WHERE builder and the order helper in
 * that order, so any conditions must refer to the Mo, Po, Unit, Job, em, pe, cp and pc aliases
 * defined in the fixed text. Only the simple search turns errors into an empty table.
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
    /// F7查询_后备人才
    /// </summary>
    public class F7Reserved :F7Base 
    {
        /// <summary>
        /// 构造函数「F7查询_后备人才」
        /// </summary>
        public F7Reserved()
        {
        }
        /// <summary>
        /// Returned by Type. The value is fixed for the class and shared by all instances.
        /// </summary>
        private static readonly string TYPE = "reserved";
        #region 属性
        /// <summary>
        /// 创新新实例
        /// </summary>
        public override IF7Manager NewInstance
        {
            // Each call returns a new instance. No per-query state is kept between calls.
            get { return new F7Reserved(); }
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
            get { return HRResource.GetResource("后备人才F7查询","009004027440"); }    //后备人才F7查询
        }

        /// <summary>
        /// 关联子表值用的键值字段
        /// </summary>
        public override string PrimaryKeyField
        {
            // Reported as the key field. The ID it names is Mo.ID, the column GetLastSearchResult
            // filters on.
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
            StringBuilder sbFrom = new StringBuilder();

            //构造select语句
            string strSelectIni = this.GetSelectIniString();
            
            // The fixed column list comes first. MakeSelectSql then appends the xmlNode fields and
            // conditionField after it.
            sbSelect.Append(strSelectIni);

            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, conditionField);

            sbSelect.Append("\n");

            //构造from和join语句
            string strFromIni = this.GetFromIniString();

            // No MakeTableJoinSql call is made anywhere in this class, so the FROM clause is
            // exactly the fixed join text from GetFromIniString.
            sbFrom.Append(strFromIni);
			sbFrom.Append("\n");

            // This is never reassigned, so MakeConditionSql always receives an empty join string
            // from this method.
            string strTableJoinSql = "";

            sbFrom.Append("\n");

            //构造条件语句
            StringBuilder sbWhere = new StringBuilder();
            // 1<>2 is always true. It seeds the WHERE so MakeConditionSql can append to it, and
            // with nothing appended, every row is returned.
            sbWhere.Append(" where 1<>2 ");
            sbWhere = this.MakeConditionSql(sbWhere, conditionField, conditionValue, strTableJoinSql, conditionParams,strCompare);


            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            // Appended after the WHERE text because the ORDER BY must end the statement.
            string strOrder = this.GetOrderString();

            sql += strOrder;
            DataTable _table;
            // Any failure in the query is caught and becomes an empty DataTable with no columns,
            // so the caller sees no rows instead of an exception.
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

            sbSelect.Append(this.GetSelectIniString());

            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, "");
            sbSelect.Append("\n");

            sbFrom.Append(this.GetFromIniString());
			sbFrom.Append("\n");
            sbFrom.Append("\n");

            //构造条件语句
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where  ");
            if (conditionSql != "")
            {
                // Filters on the Mo alias defined in GetFromIniString. For example, "12,15" gives
                // Mo.ID in (12,15), while an empty string gives 1=2, which returns the columns
                // with no rows.
                sbWhere.Append(" Mo.ID in (" + conditionSql + ")");
            }
            else
            {
                sbWhere.Append(" 1=2");
            }

            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();
            sql += this.GetOrderString();

            DataTable _table;
            // Unlike GetSearchResult, errors here are not caught and reach the caller.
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
            string strSelectIni = this.GetSelectIniString();
            
            sbSelect.Append(strSelectIni);

            // Uses the array overload so that every advanced-search field is appended in one call.
            sbSelect = this.MakeSelectSql(sbSelect, xmlNode, conditionFields);

            sbSelect.Append("\n");

            //构造from和join语句
            string strFromIni = this.GetFromIniString();

            sbFrom.Append(strFromIni);
            sbFrom.Append("\n");
            sbFrom.Append("\n");

            //构造condition语句
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(" where 1<>2 ");
            // The prebuilt conditionString goes through the two-argument overload with no join
            // text.
            sbWhere = this.MakeConditionSql(sbWhere, conditionString, conditionParams);

            sql = sbSelect.ToString() + sbFrom.ToString() + sbWhere.ToString();

            string strOrder = this.GetOrderString();

            sql += strOrder;
            DataTable _table;
            // Errors from this query also propagate to the caller.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out _table);

            return _table;
        }

        #region 私有方法
        /// <summary>
        /// 获取ini文件中的select语句
        /// </summary>
        /// <returns>ini文件中的select语句</returns>
        private string GetSelectIniString()
        {
            // The starting value matches the default branch, so the switch only changes it for the
            // two cultures it lists.
            string strTypeName = "pc.FName as TypeName";

            // The match is on the exact culture name. zh-CHT reads FName_CHT, en reads FName_EN,
            // and any other name, such as en-US, falls to FName. Every branch is aliased as
            // TypeName, so callers always see one column name.
            switch (HRResource.GetCultureInfo().Name)
            {
                case "zh-CHT":
                    strTypeName = "pc.FName_CHT as TypeName";
                    break;
                case "en":
                    strTypeName = "pc.FName_EN as TypeName";  
                    break;
                default:
                    strTypeName = "pc.FName as TypeName";
                    break;
            }
           

            // Each Name column from a joined table gets its own alias (EmployeeName,
            // RelayPositionName, UnitName, RelayJobName, CurrPositionName), so they do not collide
            // in the result. The string ends with a line break before MakeSelectSql's text is
            // appended.
            string strSelectIni = "\r\nselect Mo.ID,Mo.Em_ID,EmployeeName=Em.Name,Mo.FTypeID,"
+strTypeName+ ",\r\n  Mo.FRelayPositionID,RelayPositionName = Po.Name,UnitName=Unit.Name,Unit.FullName," +
"\r\n  Mo.FRelayJobID,RelayJobName = Job.Name,CurrPositionName=cp.Name," +
"\r\n  Mo.FPositionOrder,Mo.FJobOrder,Mo.FCredenceDate,Mo.FRemark,Mo.IsDefaultSingletonValue\r\n";
            return strSelectIni;
        }

        /// <summary>
        /// 获取ini文件中的from 和 join语句
        /// </summary>
        /// <returns>ini文件中的from 和 join语句</returns>
        private string GetFromIniString()
        {
            // Every join is a LEFT join, so each Mo row is kept even when its position, unit, job,
            // employee or type code has no match, and those name columns come back null. The
            // current position comes through ORG_Position_Employee rows with IsPrimary=1. An
            // employee with several such rows produces one result row per match.
            string strFromIni = " \r\nfrom HR_MothballManpower Mo" +
"\r\nleft join Org_Position Po on Po.ID = Mo.FRelayPositionID" +
"\r\nLeft join Org_Unit Unit on Unit.ID = Po.UnitID" +
"\r\nleft join Org_Job Job on Job.ID = Mo.FRelayJobID" +
"\r\nleft join Hm_employees em on em.em_id = Mo.Em_ID" +
"\r\nleft JOIN ORG_Position_Employee pe ON pe.EmID = em.EM_ID and pe.IsPrimary=1" +
"\r\nleft JOIN ORG_Position cp ON pe.PositionID = cp.ID " +
"\r\nleft join HR_Base_PublicCode pc on pc.FID = Mo.FTypeID\r\n";
            return strFromIni;
        }

        /// <summary>
        /// 构造 Order 语句
        /// </summary>
        /// <returns>Order 语句</returns>
        private string GetOrderString()
        {
            // Sorts ascending on FPositionOrder, which is not qualified by a table alias. Rows
            // with equal values come back in no fixed order.
            string strOrder = " Order by FPositionOrder Asc ";
            return strOrder;
        }
        #endregion
    }
}
