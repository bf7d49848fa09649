using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess
{
	/// <summary>
	/// 按主键读出一行、以属性提供各列的数据访问基类（组织单元、公司、部门、岗位、员工等以 new XxxDB(id) 构造的类）。
	/// 行不存在时各属性取空值。
	/// </summary>
	public abstract class RowDB
	{
		protected readonly Guid m_id;
		protected DataRow m_row;

		/// <summary>
		/// 只有静态成员的子类（不读行）。
		/// </summary>
		protected RowDB()
		{
		}

		protected RowDB(Guid id, string sql)
		{
			m_id = id;
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, DbUtils.MakeGuidInParam("ID", id));
			if (table != null && table.Rows.Count > 0)
				m_row = table.Rows[0];
		}

		public Guid ID
		{
			get { return m_id; }
		}

		public bool Exists
		{
			get { return m_row != null; }
		}

		protected object Value(string column)
		{
			if (m_row == null || !m_row.Table.Columns.Contains(column))
				return DBNull.Value;
			return m_row[column];
		}

		protected string GetString(string column)
		{
			return DbUtils.GetStringValue(Value(column));
		}

		protected Guid GetGuid(string column)
		{
			return DbUtils.GetGuidValue(Value(column));
		}

		protected int GetInt32(string column)
		{
			return DbUtils.GetInt32Value(Value(column), 0);
		}

		protected DateTime GetDateTime(string column)
		{
			return DbUtils.GetDateTimeValue(Value(column));
		}

		/// <summary>
		/// 以 id 为唯一参数的查询。
		/// </summary>
		protected static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		/// <summary>
		/// 把给定的列还原为 byte：T-SQL 中为 tinyint 的列在 PostgreSQL 中为 smallint，门面按 (byte) 取值。
		/// </summary>
		public static DataTable ByteColumns(DataTable table, params string[] names)
		{
			DataTable result = table.Clone();
			foreach (string name in names)
			{
				if (result.Columns.Contains(name) && result.Columns[name].DataType != typeof(byte))
					result.Columns[name].DataType = typeof(byte);
			}
			foreach (DataRow row in table.Rows)
			{
				DataRow copy = result.NewRow();
				for (int i = 0; i < table.Columns.Count; i++)
				{
					object value = row[i];
					copy[i] = value is DBNull || result.Columns[i].DataType != typeof(byte) ? value : Convert.ToByte(value);
				}
				result.Rows.Add(copy);
			}
			result.AcceptChanges();
			return result;
		}

		protected static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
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

		protected static IDbDataParameter P(string name, DateTime value)
		{
			return DbUtils.MakeDateTimeInParam(name, value);
		}
	}
}
