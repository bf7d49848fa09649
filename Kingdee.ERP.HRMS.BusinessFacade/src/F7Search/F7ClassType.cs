/*
 * Serves a lookup search over base items of a single item class, with the class id passed in
 * through conditionParams. The simple and advanced searches store that id in FItemClassID and
 * clear conditionParams. Each search joins HR_Base_Item (T1) to HR_Base_Itemclass (T2), filters on
 * the class, adds caller conditions and orders by item number. The follow-up search reloads chosen
 * rows by FItemID, and all three return a DataTable.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	public class F7ClassType:F7Base
	{
		private static readonly string TYPE = "classtype";
		/// <summary>
		/// Instance state set by each search from conditionParams, so a reused instance keeps the
		/// last class id searched.
		/// </summary>
		private string m_itemClassID = "";

		public F7ClassType()
		{
		}
		public override IF7Manager NewInstance { get { return new F7ClassType();} }

		public override string Type
		{
			get
			{
				return TYPE;
			}
		}

		public override string Name
		{
			get { return Common.HRResource.GetResource("课程性质查询", "009004027425"); }
		}

		public override string PrimaryKeyField
		{
			get {return "FItemID";}
		}

		public string FItemClassID
		{
			get{return  m_itemClassID;}
			set{m_itemClassID=value;}
		}

		public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			string sql = "";
			// conditionParams carries the item class id here, not extra conditions, so it is moved
			// into FItemClassID and MakeConditionSql receives an empty string.
			FItemClassID = conditionParams;
			conditionParams = "";
			StringBuilder sb = new StringBuilder();
			StringBuilder sbFrom = new StringBuilder();

			string strSelect = GetSelectIniString();
			sb.Append(strSelect);
			sb.Append("\n");

			string strFrom = GetFromIniString();
			sbFrom.Append(strFrom);
			sbFrom.Append("\n");

			string strfirsttablecond = "";
			strFrom = strfirsttablecond;
			sbFrom.Append(strFrom);
			sbFrom.Append("\n");

			StringBuilder sbCondition = new StringBuilder();
			// Quotes in the class id are doubled so the value stays inside its SQL literal; a null
			// id becomes an empty literal, which matches only items with an empty class id.
			sbCondition.Append(" where 1<>2 And T2.FItemclassID='" + (FItemClassID == null ? "" : FItemClassID.Replace("'","''")) + "'");

			sbCondition = MakeConditionSql(sbCondition,conditionField,conditionValue,"",conditionParams,strCompare);
			sql = sb.ToString() + sbFrom.ToString() + sbCondition.ToString();
			string orderString = GetOrderString();
			
			sql += orderString;
			DataTable dt;
			// Any query failure produces an empty DataTable with no columns, so callers see no
			// rows rather than an exception; the other two search methods let errors propagate.
			try
			{
				  DbUtils.RunSelectCommand(sql,Isolation.ReadUnCommitted,out dt);
				  }
			catch
			{
				dt = new DataTable();
			}
			return dt;
		}

		public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
		{
			string sql = "";
			StringBuilder sbFirstSql = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			sbFirstSql.Append(GetSelectIniString());
			sbFirstSql = MakeSelectSql(sbFirstSql,xmlNode,"");
			sbFirstSql.Append("\n");

			sb.Append(GetFromIniString());
			sb.Append("\n");

			string strfirsttablecond = "";
			sb.Append(strfirsttablecond);
			sb.Append("\n");

			StringBuilder sbCondition = new StringBuilder();
			sbCondition.Append(" where  ");
			// conditionSql is placed inside IN (...), so it must be a value list or subquery of
			// item ids; when it is empty, "1=2" returns no rows instead of writing an invalid "in
			// ()".
			if(conditionSql!="")
			{
				sbCondition.Append(" T1.FItemID in (" + conditionSql + ")");
			}
			else
			{
				sbCondition.Append(" 1=2");
			}
			sql = sbFirstSql.ToString() + sb.ToString() + sbCondition.ToString();
			sql += GetOrderString();
			DataTable dt;
			DbUtils.RunSelectCommand(sql,Isolation.ReadUnCommitted,out dt);
			return dt;
		}

		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string sql = "";
			FItemClassID = conditionParams;
			conditionParams = "";
			StringBuilder sb = new StringBuilder();
			StringBuilder sbFrom = new StringBuilder();

			string strSelect = GetSelectIniString();
			sb.Append(strSelect);
			// Unlike the simple search, the advanced search lets MakeSelectSql extend the column
			// list from the XML node and the chosen condition fields.
			sb = MakeSelectSql(sb,xmlNode,conditionFields);
			sb.Append("\n");

			string strFrom = GetFromIniString();
			sbFrom.Append(strFrom);
			sbFrom.Append("\n");

			string strfirsttablecond = "";
			sbFrom.Append(strfirsttablecond);
			sbFrom.Append("\n");

			StringBuilder sbCondition = new StringBuilder();
			sbCondition.Append(" where 1<>2 And T2.FItemclassID='" + (FItemClassID == null ? "" : FItemClassID.Replace("'","''")) + "'");

			sbCondition = MakeConditionSql(sbCondition,conditionString,conditionParams);
			sql = sb.ToString() + sbFrom.ToString() + sbCondition.ToString();
			string orderString = GetOrderString();
			
			sql += orderString;
			DataTable dt;
			DbUtils.RunSelectCommand(sql,Isolation.ReadUnCommitted,out dt);
			return dt;
		}

		private string GetSelectIniString()
		{
			string iString = "select T1.FItemID,T1.FItemclassID,T1.FName,T1.FName_CHT,T1.FName_EN,T1.FNumber  ";
			return iString;
		}

		private string GetFromIniString()
		{
			// The T1 and T2 aliases defined here are the ones the where clauses and the sort order
			// refer to, so renaming them requires changing those strings too.
			string fString =@"  from HR_Base_Item T1 
						  join HR_Base_Itemclass T2 on T1.FItemClassID=T2.FItemclassID ";
			return fString;
		}

		#region 获得排序条件

		private string GetOrderString()
		{
			string orderString = " order by T1.FNumber ";
			return orderString;
		}

		#endregion

	}
}
