/*
 * Runs F7 searches over ORG_UNIT and returns ID, Code as UnitCode, and whatever extra columns the
 * XML node selects. All three search methods follow the same steps: a select list, FROM ORG_UNIT
 * with the configured joins, and a where clause. They then add a range filter built from rangs,
 * which keeps units whose code equals a listed code or lies beneath it by dotted prefix, and order
 * the result by ordercode. An empty rangs array returns no rows. Normal and advanced searches also
 * keep only StatusID=1 units; the id-list reload does not.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.BusinessRules.Setup;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 提供F7级联设置为组织单元的F7查询封装方法
	/// </summary>
	[ComVisible(false)]
	public class F7OrgUnit : F7Base
	{
		#region 私有成员变量

		//类型标志
		static readonly string TYPE = "orgunit";

		#endregion 私有成员变量

		#region 接口属性实现

		/// <summary>
		/// 用于实例化一个新的F7查询管理器的实现类
		/// </summary>
		public override IF7Manager NewInstance
		{
			get
			{
				// Returns a fresh instance; the class holds no per-instance state.
				return new F7OrgUnit();
			}
		}

		/// <summary>
		/// 是F7搜索器的类型标志
		/// </summary>
		public override string Type
		{
			get
			{
				return TYPE;
			}
		}

		/// <summary>
		/// F7名称
		/// </summary>
		public override string Name
		{
			get
			{
				return HRResource.GetResource("职员F7查询", "009018052243");
			}
		}

		/// <summary>
		/// 组织单元ID字段
		/// </summary>
		public override string PrimaryKeyField
		{
			get
			{
				// The key is fixed at ID, with no metadata lookup.
				return "ID";
			}
		}


		#endregion 接口属性实现

		#region 查询结果集

		/// <summary>
		/// 查询组织结果集
		/// </summary>
		/// <param name="conditionField">查询条件字段名</param>
		/// <param name="conditionValue">查询条件字段值</param>
		/// <param name="xmlNode">xml中需要列出的项</param>
		/// <param name="rangs">需要列出的F7范围</param>
		/// <param name="conditionParams">查询条件配置信息</param>
		/// <param name="strCompare">比较类型</param>
		/// <returns>返回一个组织结果集</returns>
		public override DataTable GetSearchResult(string conditionField, string conditionValue, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			string vlsUnitSql = "";
			StringBuilder vSbSelectSql = new StringBuilder();
			StringBuilder vSbFromJoinSql = new StringBuilder();

			vSbSelectSql.Append(" SELECT ORG_UNIT.ID, \r\n                                    ORG_UNIT.Code as UnitCode ");
			vSbSelectSql = MakeSelectSql(vSbSelectSql, xmlNode, conditionField);

			vSbSelectSql.Append("\n");
			vSbFromJoinSql.Append("FROM ORG_UNIT ");
			vSbFromJoinSql.Append("\n");
			String vsMainTableName = "";
			vSbFromJoinSql = MakeTableJoinSql(vSbFromJoinSql, xmlNode, conditionField, "ORG_UNIT", out vsMainTableName);
			vSbFromJoinSql.Append("\n");

			StringBuilder vSbWhereSql = new StringBuilder();
			// Only units with StatusID 1 are searched.
			vSbWhereSql.Append(" where ORG_UNIT.StatusID=1 ");
			vSbWhereSql = MakeConditionSql(vSbWhereSql, conditionField, conditionValue, vsMainTableName, conditionParams, strCompare);
			
			// Replaces the exact text ", org_unit.k3unitcode " in the built select list with a
			// CASE expression that puts a space after the 25th character of longer codes. For
			// example, a 30-character code becomes its first 25 characters, a space, then the last
			// 5. If the text differs in case or spacing, the replacement does nothing.
			vlsUnitSql = vSbSelectSql.ToString().Replace(", org_unit.k3unitcode ", ", case when  len(k3unitcode) > 25    then left (k3unitcode,25) + ' ' + right (k3unitcode,len(k3unitcode)-25) else  k3unitcode end ") + vSbFromJoinSql.ToString() + vSbWhereSql.ToString();

			// rangs must be non-null, since its Length is read directly.
			int rangsLength = rangs.Length;
			if (rangsLength > 0)
			{
				// For example, rangs {"01","02"} give " and ( (ORG_UNIT.code ='01' or
				// ORG_UNIT.code like '01.%') or (ORG_UNIT.code ='02' or ORG_UNIT.code like
				// '02.%'))". The last element closes the parenthesis. Empty elements in the middle
				// are skipped. An empty last element appends " 1=0)", which completes the trailing
				// "or" and closes the group.
				vlsUnitSql += " and (";
				string vsRang;
				for (int i = 0; i < rangsLength; i++)
				{
					vsRang = rangs[i];
					if ((vsRang != "") && (vsRang != string.Empty) && (vsRang != null))
					{
						vsRang = vsRang.Replace("'", "''");
						if (i == rangsLength - 1)
						{
							vlsUnitSql += "(ORG_UNIT.code ='" + vsRang + "' or ORG_UNIT.code like '" + vsRang + ".%'))";
							continue;
						}

						vlsUnitSql += " (ORG_UNIT.code ='" + vsRang + "' or ORG_UNIT.code like '" + vsRang + ".%') or ";
					}
					else if (i == rangsLength - 1)
					{
						vlsUnitSql += " 1=0)";
					}
				}
			}
			else
			{
				// With no ranges, a false condition is appended, so no unit is returned.
				vlsUnitSql += "and 1=0";
			}

			// Ordering is appended after the range filter so it comes last in the statement.
			vlsUnitSql += " order by ORG_UNIT.ordercode asc";

			DataTable vDtResult;
			try
			{
				// Database errors are swallowed and an empty DataTable is returned.
				Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(vlsUnitSql, Kingdee.ERP.HRMS.Data.Isolation.RepeatableRead, out vDtResult);

			}
			catch
			{
				vDtResult = new DataTable();
			}

			return vDtResult;
		}

		/// <summary>
		/// 按给定的ID列表查询各条组织单元记录
		/// </summary>
		/// <param name="conditionSql">组织单元ID列表</param>
		/// <param name="xmlNode">xml中需要列出的项</param>
		/// <param name="rangs">需要列出的F7范围</param>
		/// <returns>返回对应的组织单元记录集</returns>
		public override DataTable GetLastSearchResult(string conditionSql, System.Xml.XmlNode xmlNode, string[] rangs)
		{
			// Reloads units by id. There is no StatusID filter, so units with another status can
			// still be reloaded, but the range filter still applies.
			string vlsUnitSql = "";
			StringBuilder vSbSelectSql = new StringBuilder();
			StringBuilder vSbFromJoinSql = new StringBuilder();

			vSbSelectSql.Append(" SELECT ORG_UNIT.ID, \r\n                                    ORG_UNIT.Code as UnitCode ");
			vSbSelectSql = MakeSelectSql(vSbSelectSql, xmlNode, "");
			vSbSelectSql.Append("\n");
			vSbFromJoinSql.Append("FROM ORG_UNIT ");
			vSbFromJoinSql.Append("\n");
			vSbFromJoinSql = MakeTableJoinSql(vSbFromJoinSql, xmlNode, null, "ORG_UNIT");
			vSbFromJoinSql.Append("\n");

			StringBuilder vSbWhereSql = new StringBuilder();
			vSbWhereSql.Append(" where  ");
			if (conditionSql != "")
			{
				// conditionSql must already be a comma-separated list of SQL literals. An empty
				// string yields 1=2, so no rows come back.
				vSbWhereSql.Append(" ORG_UNIT.ID in (" + conditionSql + ")");
			}
			else
			{
				vSbWhereSql.Append(" 1=2");
			}
			vlsUnitSql = vSbSelectSql.ToString() + vSbFromJoinSql.ToString() + vSbWhereSql.ToString();

			int rangsLength = rangs.Length;
			if (rangsLength > 0)
			{
				vlsUnitSql += " and (";
				string vsRang;
				for (int i = 0; i < rangsLength; i++)
				{
					vsRang = rangs[i];
					if ((vsRang != "") && (vsRang != string.Empty) && (vsRang != null))
					{
						vsRang = vsRang.Replace("'", "''");
						if (i == rangsLength - 1)
						{
							vlsUnitSql += "(ORG_UNIT.code ='" + vsRang + "' or ORG_UNIT.code like '" + vsRang + ".%'))";
							continue;
						}

						vlsUnitSql += " (ORG_UNIT.code ='" + vsRang + "' or ORG_UNIT.code like '" + vsRang + ".%') or ";
					}
					else if (i == rangsLength - 1)
					{
						vlsUnitSql += " 1=0)";
					}
				}
			}
			else
			{
				vlsUnitSql += "and 1=0";
			}

			vlsUnitSql += " order by ORG_UNIT.ordercode asc";

			DataTable vDtResult;
			// There is no try/catch here, so database errors reach the caller.
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(vlsUnitSql, Kingdee.ERP.HRMS.Data.Isolation.RepeatableRead, out vDtResult);
			return vDtResult;
		}

		/// <summary>
		/// 查询组织结果集
		/// </summary>
		/// <param name="conditionFields">高级查询的字段数组</param>
		/// <param name="conditionString">查询条件生成字符串</param>
		/// <param name="rangs">需要列出的F7范围</param>
		/// <param name="xmlNode">xml中需要列出的项</param>
		/// <param name="conditionParams">查询条件配置信息</param>
		/// <returns>返回一个组织结果集</returns>
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string vlsUnitSql = "";
			StringBuilder vSbSelectSql = new StringBuilder();
			StringBuilder vSbFromJoinSql = new StringBuilder();

			vSbSelectSql.Append(" SELECT ORG_UNIT.ID, \r\n                                    ORG_UNIT.Code as UnitCode ");
			vSbSelectSql = MakeSelectSql(vSbSelectSql, xmlNode, conditionFields);

			vSbSelectSql.Append("\n");
			vSbFromJoinSql.Append("FROM ORG_UNIT ");
			vSbFromJoinSql.Append("\n");
			vSbFromJoinSql = MakeTableJoinSql(vSbFromJoinSql, xmlNode, conditionFields, "ORG_UNIT");
			vSbFromJoinSql.Append("\n");

			StringBuilder vSbWhereSql = new StringBuilder();
			vSbWhereSql.Append(" where ORG_UNIT.StatusID=1 ");
			// conditionString is a ready-made condition passed to the two-argument overload, not a
			// field/value pair.
			vSbWhereSql = MakeConditionSql(vSbWhereSql, conditionString, conditionParams);

			vlsUnitSql = vSbSelectSql.ToString() + vSbFromJoinSql.ToString() + vSbWhereSql.ToString();

			int rangsLength = rangs.Length;
			if (rangsLength > 0)
			{
				vlsUnitSql += " and (";
				string vsRang;
				for (int i = 0; i < rangsLength; i++)
				{
					vsRang = rangs[i];
					if ((vsRang != "") && (vsRang != string.Empty) && (vsRang != null))
					{
						vsRang = vsRang.Replace("'", "''");
						if (i == rangsLength - 1)
						{
							vlsUnitSql += "(ORG_UNIT.code ='" + vsRang + "' or ORG_UNIT.code like '" + vsRang + ".%'))";
							continue;
						}

						vlsUnitSql += " (ORG_UNIT.code ='" + vsRang + "' or ORG_UNIT.code like '" + vsRang + ".%') or ";
					}
					else if (i == rangsLength - 1)
					{
						vlsUnitSql += " 1=0)";
					}
				}
			}
			else
			{
				vlsUnitSql += "and 1=0";
			}

			vlsUnitSql += " order by ORG_UNIT.ordercode asc";

			DataTable vDtResult;
			// Database errors reach the caller, unlike in GetSearchResult.
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(vlsUnitSql, Kingdee.ERP.HRMS.Data.Isolation.RepeatableRead, out vDtResult);
			return vDtResult;
		}
		#endregion 查询结果集

		#region (公共方法)GetXmlDoc
		/// <summary>
		/// 获取F7数据字典XML数据
		/// </summary>
		/// <returns></returns>
		public XmlDocument GetXmlDoc()
		{
			XmlDocument xmlDoc = null;
			F7XMLDoc xmlDocF7 = new F7XMLDoc();
			// Uses a fixed dictionary key rather than a table name.
			xmlDoc = xmlDocF7.GetXmlDoc("F7OrgUnitDictionaryXML", "F7组织单元数据字典XML");

			return xmlDoc;
		}
		#endregion
	}
}
