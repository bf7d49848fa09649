/*
 * Lookup over HM_EM_WorkType that returns its id plus the columns MakeSelectSql adds from the
 * xmlNode, ordered by index_. Each search builds the select, from and where text in that order,
 * appends the ordering and runs the query with read-uncommitted isolation. Only GetSearchResult
 * turns a query failure into an empty table.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    public class F7EmployeeType : F7Base
    {
        private static readonly string TYPE = "emptype";

        public F7EmployeeType() { }

        public override IF7Manager NewInstance
        {
            get { return new F7EmployeeType(); }
        }

        public override string Type
        {
            get { return TYPE; }
        }
        
        public override string Name
        {
            get { return Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员F7查询", "009018052243"); }
        }

        public override string PrimaryKeyField
        {
            // The select always begins with HM_EM_WorkType.id, so the key column is present in
            // each result.
            get { return "ID"; }
        }

        /// <summary>
        /// MakeSelectSql and MakeTableJoinSql both receive conditionField, so the field being
        /// searched can add its own column and join. The table name reported through tblMainName is
        /// then handed to MakeConditionSql. If the query throws, an empty DataTable with no columns
        /// is returned.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			
			select.Append(" SELECT HM_EM_WorkType.id ");			
			select = MakeSelectSql(select,xmlNode,conditionField);
			select.Append("\n");
			
			
			from.Append(" \tFrom HM_EM_WorkType   ");
			from.Append("\n");
			string tblMainName = "";
			from = MakeTableJoinSql(from,xmlNode,conditionField,"HM_EM_WorkType",out tblMainName);
			from.Append("\n");
				
			// The where text starts with an always-true predicate, so the WHERE keyword is valid
			// even when MakeConditionSql adds nothing.
			StringBuilder where = new StringBuilder();				
			where.Append(" where 1<>2 ");			
			where = MakeConditionSql(where, conditionField, conditionValue, tblMainName, conditionParams, strCompare);
            strSql = select.ToString() + from.ToString()+ where.ToString() ;
            strSql += "order by index_";
            DataTable retDT;
			try
			{
				DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out retDT);	
			}
			catch
			{
				retDT = new DataTable();
			}
			return retDT;
        }

        /// <summary>
        /// Fetches rows by ID: conditionSql is placed inside IN (...) as it stands and must list
        /// IDs or be a subquery. An empty string gives 1=2, which returns the columns but no rows.
        /// Query errors are not caught here.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
		{
			string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			
			select.Append(" SELECT HM_EM_WorkType.id ");			
			select = MakeSelectSql(select,xmlNode,"");
			select.Append("\n");
			
			
			from.Append(" \tFrom HM_EM_WorkType   ");
			from.Append("\n");
			// The cast makes the call pick the string[] overload of MakeTableJoinSql.
			from = MakeTableJoinSql(from,xmlNode,(string[])null,"HM_EM_WorkType");
			from.Append("\n");
			
			StringBuilder where = new StringBuilder();				
			where.Append(" where  ");
			if(conditionSql != "")
			{
				where.Append(" HM_EM_WorkType.ID in (" + conditionSql + ")");
			}
			else
			{
				where.Append(" 1=2");
			}
			strSql = select.ToString() + from.ToString() + where.ToString();
			strSql += "order by index_";
			DataTable objDT;
			DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out objDT);	
			return objDT;
		}

		/// <summary>
		/// conditionFields drives both the extra select columns and the extra joins. The filter
		/// comes from conditionString and conditionParams, appended after the always-true seed.
		/// </summary>
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			
			select.Append(" SELECT HM_EM_WorkType.id ");			
			select = MakeSelectSql(select,xmlNode,conditionFields);
			select.Append("\n");
			
			
			from.Append(" \tFrom HM_EM_WorkType   ");
			from.Append("\n");
			from = MakeTableJoinSql(from,xmlNode,conditionFields,"HM_EM_WorkType");
			from.Append("\n");
				
			StringBuilder where = new StringBuilder();
            where.Append(" where 1<>2 ");
			where = MakeConditionSql(where, conditionString, conditionParams);
            strSql = select.ToString() + from.ToString()+ where.ToString() ;
            strSql += "order by index_";
            DataTable retDT;
			DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out retDT);	
			return retDT;
		}
    }
}
