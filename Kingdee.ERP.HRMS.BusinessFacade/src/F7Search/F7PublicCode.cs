/*
 * Builds and runs SQL lookups over HR_Base_PublicCode rows for a picker-style search manager
 * derived from F7Base, left-joining HR_Base_ItemRef and HR_Base_Item to each code. Each query
 * method builds the SELECT, FROM and WHERE parts in separate StringBuilders. It lets the base
 * helpers MakeSelectSql, MakeTableJoinSql and MakeConditionSql add template-driven columns, joins
 * and conditions, then joins the parts, orders by FIndex and reads under read-uncommitted
 * isolation. The plain and advanced searches take conditionParams as a category type ID and keep
 * it in CategoryTypeID, so the instance remembers the last category searched. The last-search
 * query filters by an FID list instead. A separate parameterized query lists the items whose item
 * class belongs to a given business type.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{	
    public class F7PublicCode:F7Base
    {
        /// <summary>
        /// Fixed key returned by Type, shared by every instance.
        /// </summary>
        private static readonly string TYPE = "pubcode";

        public F7PublicCode()
        {
        }

        /// <summary>
        /// Each call returns a new object with an empty CategoryTypeID, so a caller that uses it
        /// does not inherit this instance's last searched category.
        /// </summary>
        public override IF7Manager NewInstance 
        { 
            get
            {
                return new F7PublicCode();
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
                // The display name comes from the resource lookup, which is given a resource key
                // and a default text.
                return  Common.HRResource.GetResource( "职员离职F7查询", "009004027427" ); 
            }
        }

        #region 公共方法
        /// <summary>
        /// "FID" matches the first column that every query here selects, HR_Base_PublicCode.FID.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "FID"; }
        }

        /// <summary>
        /// Starts empty and is overwritten by every GetSearchResult and GetAdvSearchResult call. It
        /// therefore holds the category of the most recent search until the next one.
        /// </summary>
        private string m_categoryTypeId="";
        public string CategoryTypeID
        {
            get
            {
                return this.m_categoryTypeId;
            }
            set
            {
                m_categoryTypeId=value;
            }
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
        public override System.Data.DataTable GetSearchResult(string conditionField, string conditionValue, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams,string strCompare)        
        {
            string execString = string.Empty;
            System.Text.StringBuilder selectString = new System.Text.StringBuilder();
            System.Text.StringBuilder fromString = new System.Text.StringBuilder();
            // The category ID moves from conditionParams into the property, and conditionParams is
            // then cleared. MakeConditionSql therefore receives an empty string, and the category
            // is applied only by the explicit where clause below.
            this.CategoryTypeID=conditionParams;
            conditionParams = "";
            // FID is selected first so the key column named by PrimaryKeyField is always present,
            // whatever columns the template adds.
            selectString.Append(" SELECT HR_Base_PublicCode.FID ");
            selectString = this.MakeSelectSql(selectString, xmlNode, conditionField);
            selectString.Append("\n");
            fromString.Append(" \tFrom HR_Base_PublicCode   \r\n");
            // FrefID holds the ID wrapped in braces, so both braces are stripped before comparing
            // with FID converted to text. For example, "{1234}" becomes "1234". Because both joins
            // are left joins, codes with no item reference are still returned, with null item
            // columns.
            fromString.Append("                            left join HR_Base_ItemRef    on convert (nvarchar(200),HR_Base_PublicCode.FID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','') \r\n                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid ");
            fromString.Append("\n");
            string strTableJoin = "";
            // The out value strTableJoin is passed on to MakeConditionSql, so the condition
            // builder knows which extra table join the template added for conditionField.
            fromString = this.MakeTableJoinSql(fromString, xmlNode, conditionField, "HR_Base_PublicCode", out strTableJoin);
            fromString.Append("\n");

            System.Text.StringBuilder conditionString = new System.Text.StringBuilder();
            // A null category is treated as an empty string, and apostrophes are doubled so the
            // value stays one string literal. For example, a'b becomes 'a''b'. Rows are limited to
            // this category before any user condition is appended.
            conditionString.Append(" where HR_Base_PublicCode.FCategoryTypeID = '" + (this.CategoryTypeID ?? "").Replace("'", "''") + "' ");
            conditionString = MakeConditionSql(conditionString, conditionField, conditionValue, strTableJoin, conditionParams, strCompare);
            execString = selectString.ToString() + fromString.ToString() + conditionString.ToString();

            // Results are sorted by FIndex after the where clause.
            execString += " order By FIndex ";
            
            System.Data.DataTable dt=null;

            // Any failure while running the query yields a new, columnless DataTable instead of an
            // exception. A caller cannot tell an error apart from an empty result by the table
            // alone.
            try
            {
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(execString, Kingdee.ERP.HRMS.Data.Isolation.ReadUncommitted, out dt);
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

            selectString.Append(" SELECT HR_Base_PublicCode.FID ");
            selectString = this.MakeSelectSql(selectString, xmlNode, "");
            selectString.Append("\n");
            fromString.Append(" \tFrom HR_Base_PublicCode   \r\n");
            fromString.Append("                            left join HR_Base_ItemRef    on convert (nvarchar(200),HR_Base_PublicCode.FID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','')  \r\n                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid ");
            fromString.Append("\n");
            // This overload takes no field list and gives back no join text, because the rows here
            // are chosen by key rather than by a search field.
            fromString = this.MakeTableJoinSql(fromString, xmlNode, (string[])null, "HR_Base_PublicCode");
            fromString.Append("\n");

            System.Text.StringBuilder conditionString = new System.Text.StringBuilder();
            conditionString.Append(" where  ");
            // A non-empty conditionSql is placed verbatim inside IN (...), so it must be a list of
            // FID values or a subquery returning them. An empty string produces "1=2", which
            // returns the column layout with no rows.
            if(conditionSql != "")
            {
                conditionString.Append("HR_Base_PublicCode.FID in (" + conditionSql + ")");
            }
            else
            {
                conditionString.Append(" 1=2");
            }
            execString = selectString.ToString() + fromString.ToString() + conditionString.ToString();
            
            execString += " order By FIndex ";
            
            System.Data.DataTable dt;

            // Unlike GetSearchResult, nothing is caught here, so database errors reach the caller.
            HRMS.Data.DbUtils.RunSelectCommand(execString, HRMS.Data.Isolation.ReadUncommitted, out dt);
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
            // The category handling is the same as in GetSearchResult: the ID is stored in the
            // property and conditionParams is emptied before it reaches MakeConditionSql.
            this.CategoryTypeID=conditionParams;
            conditionParams = "";
            selectString.Append(" SELECT HR_Base_PublicCode.FID ");
            selectString = this.MakeSelectSql(selectString, xmlNode, conditionFields);
            selectString.Append("\n");
            fromString.Append(" \tFrom HR_Base_PublicCode   \r\n");
            fromString.Append("                            left join HR_Base_ItemRef    on convert (nvarchar(200),HR_Base_PublicCode.FID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','')  \r\n                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid ");
            fromString.Append("\n");
            fromString = this.MakeTableJoinSql(fromString, xmlNode, conditionFields, "HR_Base_PublicCode");
            fromString.Append("\n");
                        
            System.Text.StringBuilder strCondition = new System.Text.StringBuilder();
            strCondition.Append("  where HR_Base_PublicCode.FCategoryTypeID = '" + (this.CategoryTypeID ?? "").Replace("'", "''") + "' ");
            // The advanced overload appends the caller's complete condition text after the
            // category filter, instead of building one from a field and a value.
            strCondition = this.MakeConditionSql(strCondition, conditionString, conditionParams);
            execString = selectString.ToString() + fromString.ToString() + strCondition.ToString();

            execString += " order By FIndex ";

            System.Data.DataTable dt;
            // Exceptions from the query propagate to the caller.
            HRMS.Data.DbUtils.RunSelectCommand(execString, HRMS.Data.Isolation.ReadUncommitted, out dt);
            return dt;
        }

        /// <summary>
        /// GetItemListByBusinessTypeID 根据业务类型取项目列表
        /// </summary>
        public System.Data.DataTable GetItemListByBusinessTypeID(Guid id)
        {
            
            // This query does not depend on CategoryTypeID or any template. "select *" returns the
            // columns of both HR_Base_Item and HR_Base_Itemclass.
            string strSelect = "";
            strSelect  = "select * from HR_Base_Item";
            strSelect += "\r\n                            join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassID ";
            strSelect += "\r\n                            where HR_Base_Itemclass.FBusinessTypeID = ? ";
            
            System.Data.DataTable dt;
            
            // The business type ID is bound to the positional "?" placeholder through a GUID input
            // parameter, rather than being concatenated into the text.
            HRMS.Data.DbUtils.RunSelectCommand(strSelect, HRMS.Data.Isolation.ReadUncommitted, out dt, new System.Data.IDbDataParameter[]{Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("FBusinessTypeID", id)});
                       
            return dt;
        }
        #endregion
    }
}
