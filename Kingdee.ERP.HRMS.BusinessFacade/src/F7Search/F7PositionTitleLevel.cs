/*
 * Serves F7 picker lookups over HM_EM_Speciality_Level, always ordered by its index_ column. Each
 * search method seeds the SELECT with the id column and lets MakeSelectSql and MakeTableJoinSql
 * extend the column list and FROM clause from xmlNode. It then adds its own WHERE clause and runs
 * the text at read-uncommitted isolation. The plain search hands its condition to
 * MakeConditionSql, the advanced search appends condition strings directly, and the last-search
 * form filters by a list of IDs.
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
	/// F7专业等级查询
	/// </summary>
	public class F7PositionTitleLevel : F7Base
	{
		static readonly string TYPE = "specialitylevel";

		#region IF7Search 成员

		/// <summary>
		/// 构造出的F7Manager对象
		/// </summary>
		public override IF7Manager NewInstance
		{
			get
			{
				return new F7PositionTitleLevel();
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
				return HRResource.GetResource("职员F7查询", "009018052243");
			}
		}

		/// <summary>
		/// F7查询的主键字段
		/// </summary>
		public override string PrimaryKeyField
		{
			get
			{
				// The key is the id column that every SELECT here starts with, and the one
				// GetLastSearchResult filters on.
				return "ID";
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
		/// <param name="strCompare"></param>
		/// <returns></returns>
		public override DataTable GetSearchResult(string conditionField, string conditionValue,
			XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			string strSql = "";

			StringBuilder sbSelectSql = new StringBuilder();
			StringBuilder sbFromSql = new StringBuilder();
			StringBuilder sbWhereSql = new StringBuilder();

			sbSelectSql.Append(" SELECT     HM_EM_Speciality_Level.id ");
			// The builder returned by MakeSelectSql replaces sbSelectSql, and the newline keeps
			// the FROM clause on its own line of the statement text.
			sbSelectSql = MakeSelectSql(sbSelectSql, xmlNode, conditionField);
			sbSelectSql.Append("\n");
			sbFromSql.Append(" FROM HM_EM_Speciality_Level  ");
			sbFromSql.Append("\n");
			string sqlExit = "";
			// MakeTableJoinSql fills sqlExit, which is then handed to MakeConditionSql, so the
			// join step must run before the WHERE step.
			sbFromSql = MakeTableJoinSql(sbFromSql, xmlNode, conditionField, "HM_EM_Speciality_Level", out sqlExit);
			sbFromSql.Append("\n");
			// The always-true 1<>2 lets every later condition begin with AND.
			sbWhereSql.Append(" WHERE 1<>2 ");
			sbWhereSql = MakeConditionSql(sbWhereSql, conditionField, conditionValue, sqlExit, conditionParams, strCompare);
			strSql = sbSelectSql.ToString() + sbFromSql.ToString() + sbWhereSql.ToString();
			strSql = strSql + " order by HM_EM_Speciality_Level.index_  ";
			DataTable rs;
			// Database errors give an empty DataTable with no columns, whereas the other two
			// methods let them reach the caller.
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
			StringBuilder sbFromSql = new StringBuilder();

			sbSelectSql.Append(" SELECT  HM_EM_Speciality_Level.id ");
			sbSelectSql = MakeSelectSql(sbSelectSql, xmlNode, "");
			sbSelectSql.Append("\n");
			sbFromSql.Append(" FROM HM_EM_Speciality_Level  ");
			sbFromSql.Append("\n");
			// The cast picks the string[] overload of MakeTableJoinSql, passing no condition
			// fields.
			sbFromSql = MakeTableJoinSql(sbFromSql, xmlNode, (string[])null, "HM_EM_Speciality_Level");
			sbFromSql.Append("\n");

			StringBuilder sbWhereSql = new StringBuilder();
			sbWhereSql.Append(" where  ");
			// An empty conditionSql yields " where 1=2" and no rows. Otherwise it is used as the
			// ID list, e.g. "4,9" gives ID in (4,9).
			if (conditionSql != "")
				sbWhereSql.Append(" HM_EM_Speciality_Level.ID in (" + conditionSql + ")");
			else
				sbWhereSql.Append(" 1=2");
			strSql = sbSelectSql.ToString() + sbFromSql.ToString() + sbWhereSql.ToString();
			strSql = strSql + " order by HM_EM_Speciality_Level.index_  ";
			DataTable rs;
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

			StringBuilder sbSelectSql = new StringBuilder();
			StringBuilder sbFromSql = new StringBuilder();
			StringBuilder sbWhereSql = new StringBuilder();

			sbSelectSql.Append(" SELECT     HM_EM_Speciality_Level.id ");
			sbSelectSql = MakeSelectSql(sbSelectSql, xmlNode, conditionFields);
			sbSelectSql.Append("\n");
			sbFromSql.Append(" FROM HM_EM_Speciality_Level  ");
			sbFromSql.Append("\n");
			sbFromSql = MakeTableJoinSql(sbFromSql, xmlNode, conditionFields, "HM_EM_Speciality_Level");
			sbFromSql.Append("\n");

			sbWhereSql.Append(" WHERE 1<>2 ");
			// Each string is appended after AND only when non-empty. Unlike the history search,
			// conditionParams here is added as a whole condition rather than as an ExamType value.
			if (conditionString != "")
				sbWhereSql.Append(" And  " + conditionString);
			if (conditionParams != "")
				sbWhereSql.Append(" And " + conditionParams);

			strSql = sbSelectSql.ToString() + sbFromSql.ToString() + sbWhereSql.ToString();
			strSql = strSql + " order by HM_EM_Speciality_Level.index_  ";
			DataTable rs;
			DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out rs);

			return rs;
		}
		#endregion
	}
}
