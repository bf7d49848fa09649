namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Collections;
	using System.Data;
	using Kingdee.ERP.HRMS.Data;

	/// <summary>
	/// 数据库中的物理表（从数据库目录读出）：登记台帐表、找出未登记的表与列时使用。
	/// </summary>
	public class SqlDatabase
	{
		private SqlDatabase()
		{
		}

		/// <summary>
		/// 程序所连接的数据库
		/// </summary>
		public static SqlDatabase Default
		{
			get { return new SqlDatabase(); }
		}

		/// <summary>
		/// 数据库中的表（按名称，不区分大小写）
		/// </summary>
		public SqlTableCollection Tables
		{
			get
			{
				DataTable dt;
				DbUtils.RunSelectCommand(@"SELECT table_name FROM information_schema.tables
						WHERE table_schema = current_schema() AND table_type = 'BASE TABLE' ORDER BY table_name", out dt);
				SqlTableCollection tables = new SqlTableCollection();
				foreach (DataRow row in dt.Rows)
				{
					tables.Add(new SqlTable(row[0].ToString()));
				}
				return tables;
			}
		}
	}

	public class SqlTableCollection : CollectionBase
	{
		public void Add(SqlTable table)
		{
			List.Add(table);
		}

		public SqlTable this[string name]
		{
			get
			{
				foreach (SqlTable table in List)
				{
					if (string.Compare(table.Name, name, true) == 0)
					{
						return table;
					}
				}
				return null;
			}
		}
	}

	/// <summary>
	/// 物理表
	/// </summary>
	public class SqlTable
	{
		private string m_name;

		public SqlTable(string name)
		{
			m_name = name;
		}

		public string Name
		{
			get { return m_name; }
		}

		public SqlColumnCollection Columns
		{
			get
			{
				DataTable dt;
				DbUtils.RunSelectCommand(@"SELECT column_name, data_type, COALESCE(character_maximum_length, numeric_precision, 0), is_nullable
						FROM information_schema.columns WHERE table_schema = current_schema() AND lower(table_name) = lower(?) ORDER BY ordinal_position",
					out dt, DbUtils.MakeNVarCharInParam("Name", m_name, 255));
				SqlColumnCollection columns = new SqlColumnCollection();
				foreach (DataRow row in dt.Rows)
				{
					columns.Add(new SqlColumn(new SqlColumnInformation(row[0].ToString(), row[1].ToString(),
						Convert.ToInt32(row[2]), row[3].ToString() == "YES")));
				}
				return columns;
			}
		}
	}

	public class SqlColumnCollection : CollectionBase
	{
		public void Add(SqlColumn column)
		{
			List.Add(column);
		}

		public SqlColumn this[string name]
		{
			get
			{
				foreach (SqlColumn column in List)
				{
					if (string.Compare(column.ColumnInformation.Name, name, true) == 0)
					{
						return column;
					}
				}
				return null;
			}
		}
	}

	/// <summary>
	/// 物理表的列
	/// </summary>
	public class SqlColumn
	{
		private SqlColumnInformation m_info;

		public SqlColumn(SqlColumnInformation info)
		{
			m_info = info;
		}

		public SqlColumnInformation ColumnInformation
		{
			get { return m_info; }
		}
	}

	/// <summary>
	/// 列的名称、类型（登记为字段时的 SqlDbType 名）、长度与是否可空
	/// </summary>
	public class SqlColumnInformation
	{
		public readonly string Name;
		public readonly string DataType;
		public readonly int Size;
		public readonly bool Nulls;

		public SqlColumnInformation(string name, string databaseType, int size, bool nulls)
		{
			Name = name;
			DataType = ToSqlDbType(databaseType).ToString();
			Size = size;
			Nulls = nulls;
		}

		private static SqlDbType ToSqlDbType(string databaseType)
		{
			switch (databaseType)
			{
				case "uuid": return SqlDbType.UniqueIdentifier;
				case "integer": return SqlDbType.Int;
				case "smallint": return SqlDbType.SmallInt;
				case "bigint": return SqlDbType.BigInt;
				case "boolean": return SqlDbType.Bit;
				case "numeric": return SqlDbType.Decimal;
				case "double precision":
				case "real": return SqlDbType.Float;
				case "bytea": return SqlDbType.Image;
				case "text": return SqlDbType.NText;
				case "date":
				case "timestamp without time zone":
				case "timestamp with time zone": return SqlDbType.DateTime;
				default: return SqlDbType.NVarChar;
			}
		}
	}

	/// <summary>
	/// 一组成批修改：各字段的新值与条件
	/// </summary>
	public class UpdateCommandCollection : CollectionBase
	{
		public void Add(FieldValueCollection values, FieldValueCollection conditions)
		{
			List.Add(new object[] { values, conditions });
		}

		internal FieldValueCollection Values(int index)
		{
			return (FieldValueCollection)((object[])List[index])[0];
		}

		internal FieldValueCollection Conditions(int index)
		{
			return (FieldValueCollection)((object[])List[index])[1];
		}
	}

	/// <summary>
	/// 台帐表的 SQL 文本
	/// </summary>
	public class SqlBuilder
	{
		public static string BuildDropTableSql(Table table)
		{
			return "DROP TABLE [" + table.SysName + "]\n";
		}

		/// <summary>
		/// 各条修改的 UPDATE 语句，值写为字面量（DataAccess.Utils.GetValueSql）
		/// </summary>
		public static string BuidUpdateCommandSql(Table table, UpdateCommandCollection updatecmds)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			for (int i = 0; i < updatecmds.Count; i++)
			{
				sql.Append("UPDATE [").Append(table.SysName).Append("] SET ");
				FieldValueCollection values = updatecmds.Values(i);
				for (int j = 0; j < values.Count; j++)
				{
					sql.Append(j == 0 ? "" : ", ").Append("[").Append(values[j].Field.SysName).Append("] = ")
						.Append(DataAccess.Utils.GetValueSql(values[j].Field.DataType, values[j].Value));
				}
				FieldValueCollection conditions = updatecmds.Conditions(i);
				for (int j = 0; j < conditions.Count; j++)
				{
					sql.Append(j == 0 ? " WHERE " : " AND ").Append("[").Append(conditions[j].Field.SysName).Append("] = ")
						.Append(DataAccess.Utils.GetValueSql(conditions[j].Field.DataType, conditions[j].Value));
				}
				sql.Append("\n");
			}
			return sql.ToString();
		}
	}
}
