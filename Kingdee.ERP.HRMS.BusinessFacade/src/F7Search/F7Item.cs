/*
 * Builds and runs SELECT statements for an F7 lookup over a table whose name is set at run time
 * through TableName, and returns the rows as a DataTable. Each search method builds three pieces:
 * a select list, a FROM clause that left-joins the HR_Base_ItemRef, HR_Base_Item and
 * HR_Base_Itemclass chain, and a WHERE clause, passing each through the F7Base builders. It then
 * appends an ORDER BY read from HRMS_TableRecordSequence. The primary key column is looked up in
 * HRMS_Tables/HRMS_Fields metadata on every read, with "ID" as the fallback. TableName must be set
 * before any search, since the key lookup, the joins and the ordering all depend on it.
 */
using System;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessRules.Setup;


namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 提供F7控件为职员离职类型的F7查询封装方法
	/// </summary>
	[ComVisible(false)]
	public class F7Item : F7Base
	{
		#region 私有成员变量
		
		//类型标志
		static readonly string TYPE = "fitem";
		/// <summary>
		/// Empty until a caller sets TableName; while it is empty, GetPrimaryKeyField and
		/// GetSequenceField skip their queries and return empty strings.
		/// </summary>
		private string m_tableName = "";
		/// <summary>
		/// Fallback key column used when metadata has no key for the table. PrimaryKeyField
		/// overwrites it whenever a key is found, so a later read keeps the last found value if the
		/// metadata lookup comes back empty.
		/// </summary>
		private string m_primaryKeyField = "ID"; 
		/// <summary>
		/// Second column in the select list. Setting it to null or empty makes every search select
		/// only the key column.
		/// </summary>
		private string m_displayFieldName = "Name"; 
		#endregion 私有成员变量

		#region 接口属性实现

		/// <summary>
		/// 用于实例化一个新的F7查询管理器的实现类
		/// </summary>
		public override IF7Manager NewInstance
		{
			get
			{
				// The new instance starts with the default field names and an empty TableName, so
				// the caller must set TableName on it again.
				return new F7Item();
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
				return HRResource.GetResource("职员离职F7查询", "009004027427");
			}
		}


		/// <summary>
		/// 主键字段
		/// </summary>
		public override string PrimaryKeyField
		{
			get 
			{ 
				// This hits the database on every read, and each search reads the property several
				// times, so one search issues several identical metadata lookups.
				string strPrimaryKeyField = this.GetPrimaryKeyField(m_tableName);
				if (strPrimaryKeyField != null && strPrimaryKeyField != string.Empty)
				{
					m_primaryKeyField = strPrimaryKeyField;
				}
				return m_primaryKeyField; 
			}
		}

		public string TableName
		{
			get { return m_tableName; }
			set { m_tableName = value; }
		}

		public string DisplayFieldName
		{
			get { return m_displayFieldName; }
			set { m_displayFieldName = value; }
		}
		#endregion 接口属性实现

		#region 查询结果集

		/// <summary>
		/// 查询离职类型结果集
		/// </summary>
		/// <param name="conditionField">查询条件字段名</param>
		/// <param name="conditionValue">查询条件字段值</param>
		/// <param name="xmlNode">xml中需要列出的项</param>
		/// <param name="rangs">需要列出的F7范围</param>
		/// <param name="conditionParams">查询条件配置信息</param>
		/// <param name="strCompare">比较类型</param>
		/// <returns>返回一个离职类型结果集</returns>
		public override DataTable GetSearchResult(string conditionField, string conditionValue, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			string sql = "";

			StringBuilder vSbSelectSql = new StringBuilder();
			StringBuilder vSbFromJoinSql = new StringBuilder();

			if ((DisplayFieldName != null) && (DisplayFieldName != string.Empty))
			{//==null在F7绑定数据时，没有绑定值
				// For example, TableName "T", key "ID" and display "Name" give " SELECT
				// T.ID,T.Name".
				vSbSelectSql.Append(" SELECT " + TableName + "." + PrimaryKeyField + "," + TableName + "." + DisplayFieldName);
			}
			else
			{
				vSbSelectSql.Append(" SELECT " + TableName + "." + PrimaryKeyField);
			}
			vSbSelectSql = MakeSelectSql(vSbSelectSql, xmlNode, conditionField);
			vSbSelectSql.Append("\n");

			// The key is cast to nvarchar(200) and compared with FrefID after its curly braces are
			// stripped, so a key X matches an FrefID stored as {X}. Left joins keep rows that have
			// no item reference. The item-class join is limited to classes mapped to this table.
			vSbFromJoinSql.Append(" \tFrom " + TableName + "   \r\n                            left join HR_Base_ItemRef    on convert (nvarchar(200)," + TableName + "." + PrimaryKeyField + ")=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','')\r\n                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  \r\n                            left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid  and HR_Base_Itemclass.FSQLTableName = '" + TableName + "'");
			vSbFromJoinSql.Append("\n");
			String vsMainTableName = "";
			// vsMainTableName is returned by the join builder and then used by MakeConditionSql to
			// qualify the condition column, so the join must be built before the where clause.
			vSbFromJoinSql = MakeTableJoinSql(vSbFromJoinSql, xmlNode, conditionField, m_tableName, out vsMainTableName);
			vSbFromJoinSql.Append("\n");

			StringBuilder vSbWhereSql = new StringBuilder();
			// "1<>2" is always true, which lets every later condition start with " and ".
			vSbWhereSql.Append(" where 1<>2 ");
			// The comparison ignores case. Only this table has the two fixed ids excluded.
			if (TableName.ToLower() == "wf_biz_redeploytype")
            {
                //不让显示在职转岗，离职返聘
                vSbWhereSql.Append(" and wf_biz_redeploytype.id <> 'A4CBE662-16B9-4137-9FB5-55A24D63BCC0' and wf_biz_redeploytype.id <> 'F0C37EF2-52E8-43F8-91D9-6628F3BD05EC' ");
            }
			vSbWhereSql = this.MakeConditionSql(vSbWhereSql, conditionField, conditionValue, vsMainTableName, conditionParams, strCompare);
			

			// The pieces are joined in select, from, where order; the ORDER BY below has to follow
			// the where clause, so it is appended last.
			sql = vSbSelectSql.ToString() + vSbFromJoinSql.ToString() + vSbWhereSql.ToString();

			// An empty string means no ordering is configured, and the query then has no ORDER BY.
			string strSequenceField = this.GetSequenceField(TableName);
			if (strSequenceField != string.Empty)
			{
				sql += strSequenceField;
			}

			DataTable result;

			try
			{
				// Any database error is swallowed and an empty, column-less DataTable is returned,
				// so callers see a failed query the same way as no matches.
				Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.RepeatableRead, out result);

			}
			catch
			{
				result = new DataTable();
			}

			return result;
		}
	
		/// <summary>
		/// 按给定的ID列表查询各条记录
		/// </summary>
		/// <param name="conditionSql">记录ID列表</param>
		/// <param name="xmlNode">xml中需要列出的项</param>
		/// <param name="rangs">需要列出的F7范围</param>
		/// <returns>返回对应的记录集</returns>
		public override DataTable GetLastSearchResult(string conditionSql, System.Xml.XmlNode xmlNode, string[] rangs)
		{
			// Reloads previously chosen records by id. There is no condition field, so an empty
			// string goes to MakeSelectSql and null goes to MakeTableJoinSql.
			string sql = "";

			StringBuilder vSbSelectSql = new StringBuilder();
			StringBuilder vSbFromJoinSql = new StringBuilder();
	
			if ((DisplayFieldName != null) && (DisplayFieldName != string.Empty))
			{//==null在F7绑定数据时，没有绑定值
				vSbSelectSql.Append(" SELECT " + TableName + "." + PrimaryKeyField + "," + TableName + "." + DisplayFieldName);
			}
			else
			{
				vSbSelectSql.Append(" SELECT " + TableName + "." + PrimaryKeyField);
			}
			
			vSbSelectSql = MakeSelectSql(vSbSelectSql, xmlNode, "");
			vSbSelectSql.Append("\n");
			
			vSbFromJoinSql.Append(" \tFrom " + TableName + "  \r\n                            left join HR_Base_ItemRef    on convert (nvarchar(200)," + TableName + "." + PrimaryKeyField + ")=replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','') \r\n                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  \r\n                            left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid  and HR_Base_Itemclass.FSQLTableName = '" + TableName + "'");
			vSbFromJoinSql.Append("\n");
			vSbFromJoinSql = MakeTableJoinSql(vSbFromJoinSql, xmlNode, null, m_tableName);
			vSbFromJoinSql.Append("\n");

			StringBuilder vSbWhereSql = new StringBuilder();
			vSbWhereSql.Append(" where  ");
			// conditionSql is inserted as-is into IN (...), so it must already be a
			// comma-separated list of SQL literals such as "'a','b'". An empty string yields "
			// 1=2", which returns no rows. The filter is on the column named ID.
			if (conditionSql != "")
			{
				vSbWhereSql.Append(TableName + ".ID in (" + conditionSql + ")");
			}
			else
			{
				vSbWhereSql.Append(" 1=2");
			}
			sql = vSbSelectSql.ToString() + vSbFromJoinSql.ToString() + vSbWhereSql.ToString();

			string strSequenceField = this.GetSequenceField(TableName);
			if (strSequenceField != string.Empty)
			{
				sql += strSequenceField;
			}

			DataTable result;

			// Unlike GetSearchResult, this call has no try/catch, so database errors reach the
			// caller.
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.RepeatableRead, out result);
			return result;
		}

		/// <summary>
		/// 查询离职类型结果集
		/// </summary>
		/// <param name="conditionFields">高级查询的字段数组</param>
		/// <param name="conditionString">查询条件生成字符串</param>
		/// <param name="rangs">需要列出的F7范围</param>
		/// <param name="xmlNode">xml中需要列出的项</param>
		/// <param name="conditionParams">查询条件配置信息</param>
		/// <returns>返回一个离职类型结果集</returns>
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			// Advanced search: conditionString is a ready-made condition handed to the
			// two-argument MakeConditionSql overload, and conditionFields decide the extra columns
			// and joins.
			string sql = "";

			StringBuilder selectSql = new StringBuilder();
			StringBuilder fromSql = new StringBuilder();

			if ((DisplayFieldName != null) && (DisplayFieldName != string.Empty))
			{//==null在F7绑定数据时，没有绑定值
				selectSql.Append(" SELECT " + TableName + "." + PrimaryKeyField + "," + TableName + "." + DisplayFieldName);
			}
			else
			{
				selectSql.Append(" SELECT " + TableName + "." + PrimaryKeyField);
			}

			selectSql = MakeSelectSql(selectSql, xmlNode, conditionFields);
			selectSql.Append("\n");

			fromSql.Append(" \tFrom " + TableName + "  \r\n                            left join HR_Base_ItemRef    on convert (nvarchar(200)," + TableName + "." + PrimaryKeyField + ")= replace(replace(HR_Base_ItemRef.FrefID,'{',''),'}','')\r\n                            left join HR_Base_Item       on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid  \r\n                            left join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid  and HR_Base_Itemclass.FSQLTableName = '" + TableName + "'");
			fromSql.Append("\n");
			fromSql = MakeTableJoinSql(fromSql, xmlNode, conditionFields, m_tableName);
			fromSql.Append("\n");

			StringBuilder whereSql = new StringBuilder();
			whereSql.Append(" where 1<>2 ");
            if (TableName.ToLower() == "wf_biz_redeploytype")
            {
                //不让显示在职转岗，离职返聘
                whereSql.Append(" and wf_biz_redeploytype.id <> 'A4CBE662-16B9-4137-9FB5-55A24D63BCC0' and wf_biz_redeploytype.id <> 'F0C37EF2-52E8-43F8-91D9-6628F3BD05EC' ");
            }
			whereSql = this.MakeConditionSql(whereSql, conditionString, conditionParams);

			sql = selectSql.ToString() + fromSql.ToString() + whereSql.ToString();

			string strSequenceField = this.GetSequenceField(TableName);
			if (strSequenceField != string.Empty)
			{
				sql += strSequenceField;
			}

			DataTable result;
			// Database errors reach the caller here as well.
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.RepeatableRead, out result);
			return result;
		}
		#endregion 查询结果集		

		#region (公共方法)GetF7TableShowName
		/// <summary>
		/// Looks up a display text for one record. It first checks, with a parameterized query,
		/// that tableName is registered in hrms_tables, and only then runs a Top 1 query. It
		/// returns the first column of the first row as a string, or "" if the table is not
		/// registered, no row matches or the query throws. showFields and findIdName are inserted
		/// verbatim.
		/// </summary>
		public static string GetF7TableShowName(string tableName, string showFields, string findIdName, string fid)
		{
			string titleName = "";

			DataTable ret = null;
			string sql = @"Select * from hrms_tables Where sys_table_name = ?";
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out ret, Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("", tableName, 255));

			if (ret.Rows.Count > 0)
			{
				// Single quotes are doubled, so a'b becomes 'a''b'. A null fid stays null, and
				// concatenating null yields '' in the WHERE clause.
				string safeFid = (fid == null) ? fid : fid.Replace("'", "''");
				sql = @"Select Top 1 " + showFields + " From " + tableName + " Where " + findIdName + " = '" + safeFid + "'";

				try
				{
					Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out ret);

					if (ret.Rows.Count > 0)
					{
						// Only the first column is used, even when showFields lists several.
						titleName = ret.Rows[0][0].ToString(); 
					}
				}
				catch
				{

				}
				
			}

			return titleName;
		}
		#endregion

		#region (公共方法)GetXmlDoc
		/// <summary>
		/// 根据表名获取相关数据字典信息
		/// </summary>
		/// <returns></returns>
		public XmlDocument GetXmlDoc()
		{
			XmlDocument xmlDoc = null;
			F7XMLDocForItem xmlDocF7 = new F7XMLDocForItem();
			// The dictionary is built for the current TableName, so TableName should be set before
			// this is called.
			xmlDoc = xmlDocF7.GetXmlDoc(TableName, "F7国家人事代码表数据字典XML");

			return xmlDoc;
		}
		#endregion

		#region (公共方法)GetItemListByTableName
		/// <summary>
		/// 根据表名 获取F7所需要的全部数据
		/// </summary>
		/// <returns></returns>
		public DataTable GetItemListByTableName(string tableName)
		{
			// The table name goes in as a parameter. Only items whose class maps to tableName and
			// whose FDeleted is 0 are returned, with the columns of both joined tables.
			string sql = @"select * from HR_Base_Item
                            join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassID 
                            where HR_Base_Itemclass.FSQLTableName = ? and FDeleted=0";

			DbInfo db = new DbInfo();
			DataTable data;
			db.RunSelectCommand(sql, out data, DbUtils.MakeNVarCharInParam("FSQLTableName", tableName, 80));

			return data;
		}
		#endregion

		#region 管理方法

		/// <summary>
		/// 根据表的系统名获取表的主键
		/// </summary>
		/// <param name="tableSysName">表的系统名称</param>
		/// <returns></returns>
		private string GetPrimaryKeyField(string tableSysName)
		{
			// Only the empty string short-circuits; the name is later used with Replace, so it
			// must be non-null.
			if (tableSysName == string.Empty)
			{
				return string.Empty;
			}

			string vsSql = @"SELECT sys_field_name_ FROM HRMS_Fields 
                        JOIN HRMS_Tables ON HRMS_Fields.ID = HRMS_Tables.PrimaryKeyID
                        WHERE HRMS_Tables.sys_table_name = '" + tableSysName.Replace("'", "''") + "'";

			DbInfo db = new DbInfo();
			object ret = db.RunScalarCommand(vsSql);

			// A null result becomes an empty string, which makes PrimaryKeyField keep its current
			// value.
			return ret == null ? string.Empty : ret.ToString();
		}

		/// <summary>
		/// 根据表的系统名获取表的排序字段
		/// </summary>
		/// <param name="tableSysName"></param>
		/// <returns></returns>
		private string GetSequenceField(string tableSysName)
		{
			if (tableSysName == string.Empty)
			{
				return string.Empty;
			}

			// Rows are ordered by Index_, so the ORDER BY columns follow the configured priority.
			string vsSql = "SELECT hr.sys_field_name_,htrs.Order_ FROM HRMS_TableRecordSequence htrs\r\n\t\t\t\t\t\tLEFT JOIN HRMS_Fields hr ON htrs.FieldID=hr.ID \t\t\t\t\t\t\r\n                        JOIN HRMS_Tables ON htrs.tableID = HRMS_Tables.ID\r\n                        WHERE HRMS_Tables.sys_table_name = '" + tableSysName.Replace("'", "''") + "' order by htrs.Index_";

			DbInfo db = new DbInfo();
			DataTable data;
			db.RunSelectCommand(vsSql, out data);
			string filter = string.Empty;

			if (data != null && data.Rows.Count > 0)
			{
				// For example, rows (Code, "1") and (Name, "0") produce " Order By Code ASC,Name
				// DESC". An Order_ of "1", after trimming, means ASC; any other value, including
				// empty or null, means DESC.
				filter = " Order By ";
				for (int i = 0; i < data.Rows.Count; i++)
				{
					if (i == 0)
					{
						// Column names are not qualified with the table name, so they must be
						// unambiguous across the joined tables.
						filter += data.Rows[i]["sys_field_name_"].ToString();
						if (data.Rows[i]["order_"].ToString().ToLower().Trim() == "1")
						{
							filter += " ASC";
						}
						else
						{
							filter += " DESC";
						}
					}
					else
					{
						filter = filter + "," + data.Rows[i]["sys_field_name_"].ToString();
						if (data.Rows[i]["order_"].ToString().ToLower().Trim() == "1")
						{
							filter += " ASC";
						}
						else
						{
							filter += " DESC";
						}
					}
				}
			}

			return filter;
		}
		#endregion
	}
}
