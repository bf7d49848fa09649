using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 人事查询（HumanSystem.Query）：保存的查询 HM_Query（ID、Name、UserID、SelectedTableIDs 所选表、ShowTableIDs 显示字段、
	/// Conditions 条件、CreateTime），以及执行门面拼出的查询语句。
	/// </summary>
	public class QueryDB
	{
		private QueryDB()
		{
		}

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		/// <summary>
		/// 执行门面拼出的查询。
		/// </summary>
		public static DataTable ResultDB(string sql)
		{
			return Select(sql);
		}

		public static bool Exists(Guid id)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_Query WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id)), 0) > 0;
		}

		public static Guid Create(string name, Guid userid, string selectedtableids, string showtableids, string conditions)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO HM_Query (ID, Name, UserID, SelectedTableIDs, ShowTableIDs, Conditions, CreateTime)
					VALUES (?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("Name", name, 100), DbUtils.MakeGuidInParam("UserID", userid),
				DbUtils.MakeTextInParam("SelectedTableIDs", selectedtableids), DbUtils.MakeTextInParam("ShowTableIDs", showtableids),
				DbUtils.MakeTextInParam("Conditions", conditions), DbUtils.MakeDateTimeInParam("CreateTime", DateTime.Now));
			return id;
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HM_Query WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 用户保存的查询，按建立先后。
		/// </summary>
		public static DataTable GetUserQueries(Guid userid)
		{
			return Select("SELECT * FROM HM_Query WHERE UserID = ? ORDER BY CreateTime", DbUtils.MakeGuidInParam("UserID", userid));
		}

		public static DataTable GetQueryInfo(Guid id)
		{
			return Select("SELECT * FROM HM_Query WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}
	}

	/// <summary>
	/// 保存的查询与树形查询方案（HM_TreeQueryScheme：ID、UserID、Name、SchemeType、IsDefault、Tables、Fields 以逗号分隔的表与字段ID、
	/// CreateTime）的修改。
	/// </summary>
	public class QueryDBUpdate
	{
		public QueryDBUpdate()
		{
		}

		public void Update(Guid id, string selectedtableids, string showtableids, string conditions)
		{
			DbUtils.RunCommand("UPDATE HM_Query SET SelectedTableIDs = ?, ShowTableIDs = ?, Conditions = ? WHERE ID = ?",
				DbUtils.MakeTextInParam("SelectedTableIDs", selectedtableids), DbUtils.MakeTextInParam("ShowTableIDs", showtableids),
				DbUtils.MakeTextInParam("Conditions", conditions), DbUtils.MakeGuidInParam("ID", id));
		}

		public Guid CreateQueryScheme(Guid userId, string schemeName)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HM_TreeQueryScheme (ID, UserID, Name, IsDefault, CreateTime) VALUES (?, ?, ?, '0', ?)",
				DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("UserID", userId), DbUtils.MakeNVarCharInParam("Name", schemeName, 100),
				DbUtils.MakeDateTimeInParam("CreateTime", DateTime.Now));
			return id;
		}

		public void UpdateQueryScheme(Guid schemeId, string tables, string fields)
		{
			DbUtils.RunCommand("UPDATE HM_TreeQueryScheme SET Tables = ?, Fields = ? WHERE ID = ?",
				DbUtils.MakeTextInParam("Tables", tables), DbUtils.MakeTextInParam("Fields", fields), DbUtils.MakeGuidInParam("ID", schemeId));
		}

		/// <summary>
		/// 方案的表与字段改为给定的，所选字段（selectedIds）从中去掉。
		/// </summary>
		public void RemoveQuerySchemeFields(Guid schemeId, string tableIds, string fieldIds, string selectedIds)
		{
			ArrayList removed = new ArrayList((selectedIds ?? string.Empty).ToLower().Split(','));
			ArrayList kept = new ArrayList();
			foreach (string field in (fieldIds ?? string.Empty).Split(','))
			{
				if (field.Trim().Length > 0 && !removed.Contains(field.Trim().ToLower()))
					kept.Add(field.Trim());
			}
			UpdateQueryScheme(schemeId, tableIds, string.Join(",", (string[])kept.ToArray(typeof(string))));
		}

		public void SetQuerySchemeName(Guid schemeId, string schemeName)
		{
			DbUtils.RunCommand("UPDATE HM_TreeQueryScheme SET Name = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("Name", schemeName, 100), DbUtils.MakeGuidInParam("ID", schemeId));
		}

		public void DeleteQueryScheme(Guid schemeId)
		{
			DbUtils.RunCommand("DELETE FROM HM_TreeQueryScheme WHERE ID = ?", DbUtils.MakeGuidInParam("ID", schemeId));
		}
	}
}
