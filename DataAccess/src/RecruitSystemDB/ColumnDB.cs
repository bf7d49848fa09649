using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB
{
	/// <summary>
	/// 招聘各 XxxDBInfo / XxxDBUpdate 的基类：按 ID 读写一行中的单个字段，新建、删除一行，
	/// 以及共用的查询辅助。每次调用都直接访问数据库，不缓存。
	/// </summary>
	public abstract class ColumnDB
	{
		protected readonly string m_tableName;
		protected readonly string m_keyName;

		protected ColumnDB(string tableName, string keyName)
		{
			m_tableName = tableName;
			m_keyName = keyName;
		}

		#region 读字段

		protected object GetValue(Guid id, string column)
		{
			return DbUtils.RunScalarCommand("SELECT " + column + " FROM " + m_tableName + " WHERE " + m_keyName + " = ?", DbUtils.MakeGuidInParam(m_keyName, id));
		}

		protected string GetString(Guid id, string column)
		{
			return DbUtils.GetStringValue(GetValue(id, column));
		}

		protected int GetInt32(Guid id, string column)
		{
			return DbUtils.GetInt32Value(GetValue(id, column), 0);
		}

		protected decimal GetDecimal(Guid id, string column)
		{
			return DbUtils.GetDecimalValue(GetValue(id, column), 0);
		}

		protected DateTime GetDateTime(Guid id, string column)
		{
			return DbUtils.GetDateTimeValue(GetValue(id, column));
		}

		protected Guid GetGuid(Guid id, string column)
		{
			return DbUtils.GetGuidValue(GetValue(id, column));
		}

		protected bool GetBoolean(Guid id, string column)
		{
			object value = GetValue(id, column);
			if (value == null || value is DBNull)
				return false;
			if (value is bool)
				return (bool)value;
			return Convert.ToInt32(value) != 0;
		}

		#endregion

		#region 写字段、新建、删除

		protected void SetValue(Guid id, string column, object value)
		{
			DbUtils.RunCommand("UPDATE " + m_tableName + " SET " + column + " = ? WHERE " + m_keyName + " = ?",
				EntityDB.MakeParam(column, value, typeof(string)), DbUtils.MakeGuidInParam(m_keyName, id));
		}

		/// <summary>
		/// 新建一行：主键取新 Guid，CreateDate 取当前时间，其余按 列名, 值, 列名, 值… 给出。返回新 ID。
		/// </summary>
		protected Guid InsertRow(params object[] columnsAndValues)
		{
			Guid id = Guid.NewGuid();
			StringBuilder names = new StringBuilder(m_keyName + ", CreateDate");
			StringBuilder marks = new StringBuilder("?, ?");
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeGuidInParam(m_keyName, id));
			prams.Add(DbUtils.MakeDateTimeInParam("CreateDate", DateTime.Now));
			for (int i = 0; i + 1 < columnsAndValues.Length; i += 2)
			{
				string column = (string)columnsAndValues[i];
				names.Append(", ").Append(column);
				marks.Append(", ?");
				prams.Add(EntityDB.MakeParam(column, columnsAndValues[i + 1], typeof(string)));
			}
			DbUtils.RunCommand("INSERT INTO " + m_tableName + " (" + names + ") VALUES (" + marks + ")",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return id;
		}

		protected void DeleteRow(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM " + m_tableName + " WHERE " + m_keyName + " = ?", DbUtils.MakeGuidInParam(m_keyName, id));
		}

		protected bool HasRow(string column, Guid value)
		{
			return Count("SELECT COUNT(*) FROM " + m_tableName + " WHERE " + column + " = ?", DbUtils.MakeGuidInParam(column, value)) > 0;
		}

		#endregion

		#region 查询辅助

		protected static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		protected static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		protected static void Run(string sql, params IDbDataParameter[] prams)
		{
			DbUtils.RunCommand(sql, prams);
		}

		protected static IDbDataParameter P(string name, Guid value)
		{
			return DbUtils.MakeGuidInParam(name, value);
		}

		protected static IDbDataParameter P(string name, object value)
		{
			return EntityDB.MakeParam(name, value, typeof(string));
		}

		#endregion
	}
}
