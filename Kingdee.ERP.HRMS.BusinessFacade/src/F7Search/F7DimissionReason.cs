/*
 * Serves the F7 lookup for dimission reasons by building SQL against HM_EM_Code_DimmissionReason
 * and running it read-uncommitted through DbUtils. Each search joins the reason rows to the base
 * item tables, lets the F7Base helpers add the columns, joins and conditions configured in the XML
 * node, and sorts by index_. Type, Name and PrimaryKeyField tell the F7 framework which key this
 * provider answers to and that rows are keyed by ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 离职原因基础资料。
	/// </summary>
	public class F7DimissionReason : F7Base
	{
		//标识
		private static readonly string TYPE = "dimissionreason";
		public F7DimissionReason()
		{
			
		}

		#region IF7Manager 成员

		public override IF7Manager NewInstance
		{
			get
			{
				// Each call returns a fresh provider, so no state is shared between searches.
				return new F7DimissionReason();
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
				return HRResource.GetResource("职员离职F7查询", "009004027427");
			}
		}

		public override string PrimaryKeyField
		{
			get
			{
				// Matches the id column that every search places first in its SELECT.
				return "ID";
			}
		}

		public override System.Data.DataTable GetSearchResult(string conditionField, string conditionValue, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams,string strCompare)
		{
			string sqlStr = "";
			StringBuilder sqlSelect = new StringBuilder();
			StringBuilder sqlFrom = new StringBuilder();
			//SELECT部分只取出需要的字段
			sqlSelect.Append(" SELECT HM_EM_Code_DimmissionReason.id ");
			// The id column is written before MakeSelectSql appends the fields configured in
			// xmlNode, so it is always the first column of the result.
			sqlSelect = MakeSelectSql(sqlSelect,xmlNode,conditionField);
			sqlSelect.Append("\n");
			//FROM部分及JOIN部分的拼出
			sqlFrom.Append(" 	From HM_EM_Code_DimmissionReason   " 
							+ " left join HR_Base_ItemRef    on convert (nvarchar(200),HM_EM_Code_DimmissionReason.ID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','') "
				            + " left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  "
							+ " left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid    ");
			// The join above converts the reason ID to nvarchar and compares it with FrefID after
			// stripping FrefID's curly braces, so a braced GUID string matches the bare GUID text.
			sqlFrom.Append("\n");
			string jointablename = "";
			// MakeTableJoinSql may add a join for conditionField and reports the joined table's
			// name through jointablename, which MakeConditionSql then receives to build the
			// condition.
			sqlFrom = MakeTableJoinSql(sqlFrom,xmlNode,conditionField,"HM_EM_Code_DimmissionReason", out jointablename);
			sqlFrom.Append("\n");
			//WHERE部分
			StringBuilder sqlWhere = new StringBuilder();
			// Because 1<>2 is always true, the where clause is complete on its own and the
			// condition text is appended after it.
			sqlWhere.Append(" where 1<>2 ");
			sqlWhere = MakeConditionSql(sqlWhere,conditionField,conditionValue,jointablename,conditionParams,strCompare);

			sqlStr = sqlSelect.ToString() + sqlFrom.ToString() + sqlWhere.ToString();
			//排序部分
			sqlStr+=" order by HM_EM_Code_DimmissionReason.index_  ";
			DataTable dt;
			try
			{
				// A failed query is swallowed here and gives an empty table, while the other two
				// searches let the exception reach the caller.
				DbUtils.RunSelectCommand(sqlStr,Isolation.ReadUncommitted,out dt);
			}
			catch
			{
				dt = new DataTable();
			}
			return dt;
		}

		public override System.Data.DataTable GetLastSearchResult(string conditionSql, System.Xml.XmlNode xmlNode, string[] rangs)
		{
			string sqlStr = "";
			StringBuilder sqlSelect = new StringBuilder();
			StringBuilder sqlFrom = new StringBuilder();
			sqlSelect.Append(" SELECT HM_EM_Code_DimmissionReason.id ");
			sqlSelect = MakeSelectSql(sqlSelect,xmlNode,"");
			sqlSelect.Append("\n");
			sqlFrom.Append(" 	From HM_EM_Code_DimmissionReason   " 
				+ " left join HR_Base_ItemRef    on convert (nvarchar(200),HM_EM_Code_DimmissionReason.ID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','')"
				+ " left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  "
				+ " left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid    ");
			sqlFrom.Append("\n");
			// The null field list is passed to MakeTableJoinSql in place of any condition fields.
			sqlFrom = MakeTableJoinSql(sqlFrom,xmlNode,(string[])null,"HM_EM_Code_DimmissionReason");
			sqlFrom.Append("\n");
			//WHERE部分
			StringBuilder sqlWhere = new StringBuilder();
			sqlWhere.Append(" where  ");
			// conditionSql is pasted as text into IN (...), so it must already be a list of IDs or
			// a subquery. An empty string gives 1=2 and therefore no rows.
			if(conditionSql!="")
			{
				sqlWhere.Append(" HM_EM_Code_DimmissionReason.ID in (" + conditionSql + ")");
			}
			else
			{
				sqlWhere.Append(" 1=2");
			}
			sqlStr = sqlSelect.ToString() + sqlFrom.ToString() + sqlWhere.ToString();
			//排序部分
			sqlStr+=" order by HM_EM_Code_DimmissionReason.index_  ";
			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,Isolation.ReadUncommitted,out dt);
			return dt;
		}

		public override System.Data.DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string sqlStr = "";
			StringBuilder sqlSelect = new StringBuilder();
			StringBuilder sqlFrom = new StringBuilder();
			//按用户构建和修改SELECT部分只取出需要的字段
			sqlSelect.Append(" SELECT HM_EM_Code_DimmissionReason.id ");
			sqlSelect = MakeSelectSql(sqlSelect,xmlNode,conditionFields);
			sqlSelect.Append("\n");
			//FROM部分及JOIN部分的拼出
			sqlFrom.Append(" 	From HM_EM_Code_DimmissionReason   " 
				+ " left join HR_Base_ItemRef    on convert (nvarchar(200),HM_EM_Code_DimmissionReason.ID)=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','') "
				+ " left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  "
				+ " left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid    ");
			sqlFrom.Append("\n");
			// The array overloads of the helpers build the columns and joins from every field the
			// advanced search names.
			sqlFrom = MakeTableJoinSql(sqlFrom,xmlNode,conditionFields,"HM_EM_Code_DimmissionReason");
			sqlFrom.Append("\n");
			//WHERE部分
			StringBuilder sqlWhere = new StringBuilder();
			sqlWhere.Append(" where 1<>2 ");
			// conditionString goes to MakeConditionSql whole, together with conditionParams.
			sqlWhere = MakeConditionSql(sqlWhere,conditionString,conditionParams);

			sqlStr = sqlSelect.ToString() + sqlFrom.ToString() + sqlWhere.ToString();
			//排序部分
			sqlStr+=" order by HM_EM_Code_DimmissionReason.index_  ";
			DataTable dt;
			DbUtils.RunSelectCommand(sqlStr,Isolation.ReadUncommitted,out dt);
			return dt;
		}
		#endregion
	}
}
