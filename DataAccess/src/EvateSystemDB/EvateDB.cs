using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.EvateSystemDB
{
	/// <summary>
	/// 绩效考核各表的读写基类：按 ID 读一列（Get…）、写一列（Set），参数以 ? 传入。
	/// 各 XxxDBInfo 读、XxxDBUpdate 写，以 new 构造（不缓存）。
	/// </summary>
	public abstract class EvateDB
	{
		protected readonly string m_tableName;

		protected EvateDB(string tableName)
		{
			m_tableName = tableName;
		}

		#region 读

		protected object Value(Guid id, string column)
		{
			object value = DbUtils.RunScalarCommand("SELECT " + column + " FROM " + m_tableName + " WHERE ID = ?", P("ID", id));
			return value == null ? DBNull.Value : value;
		}

		protected string GetString(Guid id, string column)
		{
			return DbUtils.GetStringValue(Value(id, column));
		}

		protected Guid GetGuid(Guid id, string column)
		{
			return DbUtils.GetGuidValue(Value(id, column));
		}

		protected int GetInt32(Guid id, string column)
		{
			return DbUtils.GetInt32Value(Value(id, column), 0);
		}

		protected short GetInt16(Guid id, string column)
		{
			return DbUtils.GetInt16Value(Value(id, column), 0);
		}

		protected decimal GetDecimal(Guid id, string column)
		{
			return DbUtils.GetDecimalValue(Value(id, column), 0m);
		}

		protected DateTime GetDateTime(Guid id, string column)
		{
			return DbUtils.GetDateTimeValue(Value(id, column));
		}

		public bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM " + m_tableName + " WHERE ID = ?", P("ID", id)) > 0;
		}

		#endregion

		#region 写

		protected void Set(Guid id, string column, IDbDataParameter value)
		{
			DbUtils.RunCommand("UPDATE " + m_tableName + " SET " + column + " = ? WHERE ID = ?", value, P("ID", id));
		}

		protected void DeleteRow(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM " + m_tableName + " WHERE ID = ?", P("ID", id));
		}

		#endregion

		#region 工具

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

		protected static Guid ScalarGuid(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sql, prams));
		}

		protected static IDbDataParameter P(string name, Guid value)
		{
			return DbUtils.MakeGuidInParam(name, value);
		}

		protected static IDbDataParameter P(string name, string value)
		{
			return DbUtils.MakeNVarCharInParam(name, value, value == null || value.Length < 1 ? 1 : value.Length);
		}

		protected static IDbDataParameter P(string name, int value)
		{
			return DbUtils.MakeInt32InParam(name, value);
		}

		protected static IDbDataParameter P(string name, short value)
		{
			return DbUtils.MakeInt16InParam(name, value);
		}

		protected static IDbDataParameter P(string name, decimal value)
		{
			return DbUtils.MakeDecimalInParam(name, value);
		}

		protected static IDbDataParameter P(string name, DateTime value)
		{
			return DbUtils.MakeDateTimeInParam(name, value);
		}

		#endregion
	}
}
