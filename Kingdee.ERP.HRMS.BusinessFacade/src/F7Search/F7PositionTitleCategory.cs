/*
 * Builds and runs the SELECT statements behind an F7 lookup over HM_EM_Speciality_Category rows
 * for the F7Base framework. Each of the three search methods assembles the same three pieces: a
 * SELECT list that starts with the id column, a FROM clause with joins, and a WHERE clause. The
 * base class helpers MakeSelectSql, MakeTableJoinSql and MakeConditionSql fill these from the
 * caller's XmlNode. The rows are then ordered by index_ and read with read-uncommitted isolation.
 * The simple search narrows by one field and value, the advanced search by a prepared condition
 * string, and the last-result search reloads rows from an ID list.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Web;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Facade;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// 职员F7
    /// </summary>
    public class F7PositionTitleCategory : F7Base
    {
        public F7PositionTitleCategory() { }
        /// <summary>
        /// Hands the F7 framework a fresh instance on every call, so no search state is shared
        /// between uses.
        /// </summary>
        public override IF7Manager NewInstance
        {
            get { return new F7PositionTitleCategory(); }
        }
        /// <summary>
        /// Key that identifies this lookup; Type returns it unchanged.
        /// </summary>
        private static readonly string TYPE = "specialitycategory";
        public override string Type
        {
            get { return TYPE; }
        }

        public override string Name
        {
            get { return Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员F7查询", "009018052243"); }
        }

        /// <summary>
        /// Names the column callers treat as each row's key; every query selects it as
        /// HM_EM_Speciality_Category.id.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "ID"; }
        }

        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder szFromTable = new StringBuilder();
            // The id column always comes first, ahead of whatever columns MakeSelectSql appends
            // from the XmlNode.
            sbSelect.Append(" SELECT HM_EM_Speciality_Category.id ");
            sbSelect = MakeSelectSql(sbSelect, xmlNode, conditionField);
            sbSelect.Append("\n");
            szFromTable.Append(" FROM HM_EM_Speciality_Category  ");
            szFromTable.Append("\n");
            string sTableACName;
            // This overload also hands back, through sTableACName, a table name that is passed on
            // to MakeConditionSql so the condition refers to the same table as the joins.
            szFromTable = MakeTableJoinSql(szFromTable, xmlNode, conditionField, "HM_EM_Speciality_Category", out sTableACName);
            szFromTable.Append("\n");
            StringBuilder szWhere = new StringBuilder();

            // Always-true starting predicate, so the WHERE clause stays well formed even when no
            // condition is appended.
            szWhere.Append(" where 1<>2 ");
            //添加条件
            szWhere = MakeConditionSql(szWhere, conditionField, conditionValue, sTableACName, conditionParams, strCompare);
            strSql = sbSelect.ToString() + szFromTable.ToString() + szWhere.ToString();

            // index_ fixes the order in which the rows are returned.
            strSql += " order by HM_EM_Speciality_Category.index_  ";

            DataTable dt;
            try
            {
                // Read-uncommitted isolation reads without waiting on locks held by open
                // transactions, at the cost of possibly seeing uncommitted rows.
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            }
            catch
            {
                // Any failure is swallowed and an empty table is returned, so the caller sees no
                // matches instead of an error; the other two search methods let exceptions
                // propagate.
                dt = new DataTable();
            }
            return dt;
        }
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder szFromTable = new StringBuilder();
            sbSelect.Append(" SELECT HM_EM_Speciality_Category.id ");
            sbSelect = MakeSelectSql(sbSelect, xmlNode, "");
            sbSelect.Append("\n");
            szFromTable.Append(" FROM HM_EM_Speciality_Category  ");
            szFromTable.Append("\n");
            // With null condition fields, the joins are built without reference to any search
            // field.
            szFromTable = MakeTableJoinSql(szFromTable, xmlNode, (string[])null, "HM_EM_Speciality_Category");
            szFromTable.Append("\n");
            StringBuilder szWhere = new StringBuilder();

            szWhere.Append(" where  ");
            // conditionSql is placed verbatim inside IN (...), so it has to be a comma-separated
            // id list or a subquery; an empty string yields 1=2, which returns no rows.
            if (conditionSql != "")
            {
                szWhere.Append(" HM_EM_Speciality_Category.ID in (" + conditionSql + ")");
            }
            else
            {
                szWhere.Append(" 1=2");
            }
            strSql = sbSelect.ToString() + szFromTable.ToString() + szWhere.ToString();
            strSql += " order by HM_EM_Speciality_Category.index_  ";

            DataTable dt;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string strSql = "";
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder szFromTable = new StringBuilder();
            sbSelect.Append(" SELECT HM_EM_Speciality_Category.id ");
            sbSelect = MakeSelectSql(sbSelect, xmlNode, conditionFields);
            sbSelect.Append("\n");
            szFromTable.Append(" FROM HM_EM_Speciality_Category  ");
            szFromTable.Append("\n");
            szFromTable = MakeTableJoinSql(szFromTable, xmlNode, conditionFields, "HM_EM_Speciality_Category");
            szFromTable.Append("\n");
            StringBuilder szWhere = new StringBuilder();
            szWhere.Append(" where 1<>2 ");
            // The prepared conditionString and its conditionParams take the place of the single
            // field/value pair used by the simple search.
            szWhere = MakeConditionSql(szWhere, conditionString, conditionParams);

            strSql = sbSelect.ToString() + szFromTable.ToString() + szWhere.ToString();
            strSql += " order by HM_EM_Speciality_Category.index_  ";

            DataTable dt;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }
    }
}
