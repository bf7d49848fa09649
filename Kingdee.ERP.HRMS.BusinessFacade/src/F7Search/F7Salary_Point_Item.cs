/*
 * Searches HR_PL_SalaryPointItem for a picker-style search manager derived from F7Base, always
 * querying that one table without joins. Private helpers supply the fixed select list "FID,FName",
 * the FROM clause and an order clause, and the base MakeSelectSql and MakeConditionSql add
 * template columns and conditions. The plain and advanced searches open the WHERE clause with the
 * always-true predicate "1<>2", so the conditions that follow are the only filter. The last-search
 * query restricts rows to a caller-supplied FID list. The class keeps no state between calls, and
 * conditionParams is passed through unchanged.
 */
using System;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{	
    public class F7Salary_Point_Item:F7Base
    {	
        /// <summary>
        /// Fixed key returned by Type.
        /// </summary>
        private static readonly string TYPE = "salary_point_item";

        public F7Salary_Point_Item()
        {            
        }

        public override IF7Manager NewInstance 
        { 
            get
            {
                return new F7Salary_Point_Item();
            }
        }

        public override string Type
        {
            get 
            { 
                return TYPE;
            }
        }

        public override string Name
        {
            get
            {
                return  Common.HRResource.GetResource( "薪点项目F7查询", "009018052249" ); 
            }
        }

        #region 公共方法
        /// <summary>
        /// "FID" matches the first column in GetSelectIniString.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "FID"; }
        }
        #endregion

        #region 正常下的3个查询方法

        /// <summary>
        /// 提供主界面数据集
        /// </summary>
        /// <param name="conditionField">查询条件数据字段</param>
        /// <param name="conditionValue">查询条件值</param>
        /// <param name="xmlNode">模板</param>
        /// <param name="rangs">数据范围</param>
        public override System.Data.DataTable GetSearchResult(string conditionField, string conditionValue, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)        
        {     
            string execString = string.Empty;
            System.Text.StringBuilder selectString = new System.Text.StringBuilder();
            System.Text.StringBuilder fromString = new System.Text.StringBuilder();

            string strSelect = GetSelectIniString();//选择语句
            selectString.Append(strSelect);
            // MakeSelectSql appends template columns directly after "select FID,FName", which has
            // no trailing space, so its output must begin with its own separator.
            selectString = MakeSelectSql(selectString, xmlNode, conditionField);
            selectString.Append("\n");
            
            string strFrom = GetFromIniString();//From语句
            fromString.Append(strFrom);
            fromString.Append("\n");
            
            // strTableJoin stays empty because this table is never joined. MakeConditionSql
            // therefore receives no join information.
            string strTableJoin = "";
            fromString.Append("\n");

            System.Text.StringBuilder conditionString = new System.Text.StringBuilder();
            // "1<>2" is always true, so rows are filtered only by what MakeConditionSql appends.
            conditionString.Append(" where   1<>2 ");
            conditionString = MakeConditionSql(conditionString, conditionField, conditionValue, strTableJoin, conditionParams, strCompare);

            execString = selectString.ToString() + fromString.ToString() + conditionString.ToString();

            // GetOrderString returns only spaces, so rows come back in whatever order the database
            // chooses.
            string strOrder = GetOrderString();
            execString += strOrder;
            
            System.Data.DataTable dt=null;

            // A failed query returns an empty DataTable with no columns instead of throwing.
            try
            {
                HRMS.Data.DbUtils.RunSelectCommand(execString, Isolation.ReadUncommitted, out dt);
            }
            catch
            {
                dt=new System.Data.DataTable();
            }
            return dt;
        }

        /// <summary>
        /// 选择数据
        /// </summary>
        /// <param name="conditionSql">条件语句</param>
        /// <param name="xmlNode">模板</param>
        /// <param name="rangs">数据范围</param>
        public override System.Data.DataTable GetLastSearchResult(string conditionSql, System.Xml.XmlNode xmlNode, string[] rangs)
        {
            string execString = string.Empty;
            System.Text.StringBuilder selectString = new System.Text.StringBuilder();
            System.Text.StringBuilder fromString = new System.Text.StringBuilder();

            selectString.Append(this.GetSelectIniString());//选择语句
            selectString = this.MakeSelectSql(selectString, xmlNode, "");
            selectString.Append("\n");
            fromString.Append(this.GetFromIniString());//From语句
            fromString.Append("\n");
            fromString.Append("\n");
            
            System.Text.StringBuilder conditionString = new System.Text.StringBuilder();
            conditionString.Append(" where  ");
            // A non-empty conditionSql is placed verbatim in IN (...), so it must be a list of FID
            // values or a subquery returning them. An empty string gives "1=2", which returns no
            // rows.
            if(conditionSql != "")
            {
                conditionString.Append(" HR_PL_SalaryPointItem.FID in (" + conditionSql + ")");
            }
            else
            {
                conditionString.Append(" 1=2");
            }
            
            execString = selectString.ToString() + fromString.ToString() + conditionString.ToString();
            
            string strOrder = GetOrderString();
            execString += strOrder;
                
            System.Data.DataTable dt;

            // No try/catch here, so errors propagate, unlike in GetSearchResult.
            HRMS.Data.DbUtils.RunSelectCommand(execString, Isolation.ReadUncommitted, out dt);
            return dt; 
        }

        /// <summary>
        /// 高级查询提供数据集
        /// </summary>
        /// <param name="conditionFields">参与操作的字段集合</param>
        /// <param name="conditionString">查询条件</param>
        /// <param name="xmlNode">模板</param>
        /// <param name="rangs">数据范围</param>
        public override System.Data.DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string execString = string.Empty;
            System.Text.StringBuilder selectString = new System.Text.StringBuilder();
            System.Text.StringBuilder fromString = new System.Text.StringBuilder();
            string strSelect = this.GetSelectIniString();//选择语句
            selectString.Append(strSelect);
            selectString = this.MakeSelectSql(selectString, xmlNode, conditionFields);
            selectString.Append("\n");

            string strFrom = this.GetFromIniString();//From语句
            fromString.Append(strFrom);
            fromString.Append("\n");

            fromString.Append("\n");
                        
            System.Text.StringBuilder strCondition = new System.Text.StringBuilder();
            // Conditions are appended after this always-true predicate, and conditionParams is
            // forwarded to MakeConditionSql as received.
            strCondition.Append(" where   1<>2 ");
            strCondition = this.MakeConditionSql(strCondition, conditionString, conditionParams);
            execString = selectString.ToString() + fromString.ToString() + strCondition.ToString();

            string strOrder = this.GetOrderString();
            execString += strOrder;
            System.Data.DataTable dt;
            HRMS.Data.DbUtils.RunSelectCommand(execString, Isolation.ReadUncommitted, out dt);
            return dt;
        }
        #endregion

        #region GetXXString
        /// <summary>
        /// Column names are unqualified, which works because HR_PL_SalaryPointItem is the only
        /// table in the FROM clause.
        /// </summary>
        private string GetSelectIniString()
        {
            string selectInitalString ="select FID,FName";

            return selectInitalString;
        }

        private string GetFromIniString()
        {
            // The trailing space keeps the table name separate from whatever follows it.
            string formInitalString ="from HR_PL_SalaryPointItem ";
            
            return formInitalString;
        }

        private string GetOrderString()
        {
            // Whitespace only, so callers append no ORDER BY.
            string orderString = "  ";
            
            return orderString;
        }       
        #endregion
    }
}
