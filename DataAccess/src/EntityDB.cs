using System;
using System.Data;
using System.Text;
using System.Collections;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess
{
	/// <summary>
	/// 实体数据访问基类：按主键读一行（GetEntityData），取空表结构（EmptyTable），
	/// 按行状态保存（Save），按主键删除（Delete），按字段判断是否存在（Exist）。
	/// 各 XxxDB 以表名和主键名构造，并以 Instance 提供单例。
	/// </summary>
	public abstract class EntityDB
	{
		protected readonly string m_tableName;
		protected readonly string m_primaryKey;

		protected EntityDB(string tableName, string primaryKey)
		{
			m_tableName = tableName;
			m_primaryKey = primaryKey;
		}

		public string TableName
		{
			get { return m_tableName; }
		}

		public string PrimaryKey
		{
			get { return m_primaryKey; }
		}

		#region GetEntityData / EmptyTable

		/// <summary>
		/// 按主键取一行；id 为 Guid 字符串时按 Guid 比较，否则按字符串比较。
		/// </summary>
		public DataTable GetEntityData(string id)
		{
			DataTable dataTable;
			string sql = "SELECT * FROM " + m_tableName + " WHERE " + m_primaryKey + " = ?";
			DbUtils.RunSelectCommand(sql, out dataTable, MakeKeyParam(id));
			dataTable.TableName = m_tableName;
			return dataTable;
		}

		/// <summary>
		/// 与表同结构的空表，用于新增一行后交给 Save。
		/// </summary>
		public DataTable EmptyTable
		{
			get
			{
				DataTable dataTable;
				DbUtils.RunSelectCommand("SELECT * FROM " + m_tableName + " WHERE 1 = 0", out dataTable);
				dataTable.TableName = m_tableName;
				return dataTable;
			}
		}

		#endregion

		#region Save / Delete / Exist

		/// <summary>
		/// 按行状态写回：新增行 INSERT，修改行 UPDATE（以主键定位），删除行 DELETE；然后 AcceptChanges。
		/// </summary>
		public void Save(DataTable dataTable)
		{
			if (dataTable == null)
				throw new ArgumentNullException("dataTable");

			foreach (DataRow row in dataTable.Rows)
			{
				switch (row.RowState)
				{
					case DataRowState.Added:
						Insert(row);
						break;
					case DataRowState.Modified:
						Update(row);
						break;
					case DataRowState.Deleted:
						DbUtils.RunCommand("DELETE FROM " + m_tableName + " WHERE " + m_primaryKey + " = ?",
							MakeParam(m_primaryKey, row[m_primaryKey, DataRowVersion.Original], dataTable.Columns[m_primaryKey].DataType));
						break;
				}
			}
			dataTable.AcceptChanges();
		}

		public void Delete(string id)
		{
			DbUtils.RunCommand("DELETE FROM " + m_tableName + " WHERE " + m_primaryKey + " = ?", MakeKeyParam(id));
		}

		public bool Exist(string fieldName, object fieldValue)
		{
			return Exist(new string[] { fieldName }, new object[] { fieldValue });
		}

		/// <summary>
		/// 所有字段都等于对应值的行是否存在。
		/// </summary>
		public bool Exist(string[] fieldNames, object[] fieldValues)
		{
			if (fieldNames == null || fieldValues == null || fieldNames.Length != fieldValues.Length)
				throw new ArgumentException("fieldNames");

			StringBuilder sql = new StringBuilder("SELECT COUNT(*) FROM " + m_tableName);
			IDbDataParameter[] prams = new IDbDataParameter[fieldNames.Length];
			for (int i = 0; i < fieldNames.Length; i++)
			{
				sql.Append(i == 0 ? " WHERE " : " AND ");
				sql.Append(fieldNames[i]).Append(" = ?");
				object value = fieldValues[i];
				prams[i] = MakeParam(fieldNames[i], value, value == null ? typeof(string) : value.GetType());
			}
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql.ToString(), prams)) > 0;
		}

		#endregion

		#region private

		private void Insert(DataRow row)
		{
			DataColumnCollection columns = row.Table.Columns;
			StringBuilder names = new StringBuilder();
			StringBuilder marks = new StringBuilder();
			ArrayList prams = new ArrayList();
			foreach (DataColumn column in columns)
			{
				if (column.AutoIncrement)
					continue;
				if (prams.Count > 0)
				{
					names.Append(", ");
					marks.Append(", ");
				}
				names.Append(column.ColumnName);
				marks.Append("?");
				prams.Add(MakeParam(column.ColumnName, row[column], column.DataType));
			}
			DbUtils.RunCommand("INSERT INTO " + m_tableName + " (" + names + ") VALUES (" + marks + ")",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		private void Update(DataRow row)
		{
			DataColumnCollection columns = row.Table.Columns;
			StringBuilder sets = new StringBuilder();
			ArrayList prams = new ArrayList();
			foreach (DataColumn column in columns)
			{
				if (column.AutoIncrement || string.Compare(column.ColumnName, m_primaryKey, true) == 0)
					continue;
				if (prams.Count > 0)
					sets.Append(", ");
				sets.Append(column.ColumnName).Append(" = ?");
				prams.Add(MakeParam(column.ColumnName, row[column], column.DataType));
			}
			if (prams.Count == 0)
				return;
			prams.Add(MakeParam(m_primaryKey, row[m_primaryKey, DataRowVersion.Original], columns[m_primaryKey].DataType));
			DbUtils.RunCommand("UPDATE " + m_tableName + " SET " + sets + " WHERE " + m_primaryKey + " = ?",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		private IDbDataParameter MakeKeyParam(string id)
		{
			Guid parsedId;
			if (id != null && Guid.TryParse(id, out parsedId))
				return DbUtils.MakeGuidInParam(m_primaryKey, parsedId);
			return DbUtils.MakeNVarCharInParam(m_primaryKey, id, 255);
		}

		/// <summary>
		/// 按值（为空时按列类型）生成参数。
		/// </summary>
		public static IDbDataParameter MakeParam(string name, object value, Type type)
		{
			bool isNull = value == null || value is DBNull;
			if (!isNull)
				type = value.GetType();

			if (type == typeof(Guid))
				return isNull ? DbUtils.MakeGuidInParam(name) : DbUtils.MakeGuidInParam(name, (Guid)value);
			if (type == typeof(DateTime))
				return DbUtils.MakeDateTimeInParam(name, isNull ? DateTime.MinValue : (DateTime)value);
			if (type == typeof(bool))
				return DbUtils.MakeBitInParam(name, isNull ? null : value);
			if (type == typeof(int))
				return isNull ? DbUtils.MakeInt32InParam(name) : DbUtils.MakeInt32InParam(name, (int)value);
			if (type == typeof(short))
				return isNull ? DbUtils.MakeInt16InParam(name) : DbUtils.MakeInt16InParam(name, (short)value);
			if (type == typeof(byte))
				return isNull ? DbUtils.MakeInt16InParam(name) : DbUtils.MakeInt16InParam(name, (short)(byte)value);
			if (type == typeof(long))
				return isNull ? DbUtils.MakeInt64InParam(name) : DbUtils.MakeInt64InParam(name, (long)value);
			if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
				return isNull ? DbUtils.MakeDecimalInParam(name) : DbUtils.MakeDecimalInParam(name, Convert.ToDecimal(value));
			if (type == typeof(byte[]))
				return DbUtils.MakeLongVarBinaryInParam(name, isNull ? null : (byte[])value);
			string stringValue = isNull ? null : Convert.ToString(value);
			return DbUtils.MakeNVarCharInParam(name, stringValue, stringValue == null || stringValue.Length < 1 ? 1 : stringValue.Length);
		}

		#endregion
	}
}
