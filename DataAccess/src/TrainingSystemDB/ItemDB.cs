using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 培训体系各 XxxDBInfo / XxxDBUpdate 的基类：业务对象只持有主键，每个属性按主键读写表中的一列
	/// （表为 TR_ 加实体名，主键为 ID），列表查询返回只含 ID 列（及排序列）的表。
	/// </summary>
	public abstract class ItemDB
	{
		#region 按主键读写一列

		protected static object GetValue(string table, Guid id, string column)
		{
			return DbUtils.RunScalarCommand("SELECT " + column + " FROM " + table + " WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		protected static string GetString(string table, Guid id, string column)
		{
			return DbUtils.GetStringValue(GetValue(table, id, column));
		}

		protected static Guid GetGuid(string table, Guid id, string column)
		{
			return DbUtils.GetGuidValue(GetValue(table, id, column));
		}

		protected static DateTime GetDateTime(string table, Guid id, string column)
		{
			return DbUtils.GetDateTimeValue(GetValue(table, id, column));
		}

		protected static short GetShort(string table, Guid id, string column)
		{
			return DbUtils.GetInt16Value(GetValue(table, id, column), 0);
		}

		protected static int GetInt(string table, Guid id, string column)
		{
			return DbUtils.GetInt32Value(GetValue(table, id, column), 0);
		}

		protected static decimal GetDecimal(string table, Guid id, string column)
		{
			return DbUtils.GetDecimalValue(GetValue(table, id, column), 0);
		}

		protected static bool GetBool(string table, Guid id, string column)
		{
			return DbUtils.GetInt32Value(GetValue(table, id, column), 0) != 0;
		}

		protected static void SetValue(string table, Guid id, string column, object value)
		{
			DbUtils.RunCommand("UPDATE " + table + " SET " + column + " = ? WHERE ID = ?",
				EntityDB.MakeParam(column, value, value == null ? typeof(string) : value.GetType()), DbUtils.MakeGuidInParam("ID", id));
		}

		#endregion

		#region 增删与查询

		/// <summary>插入一行：新主键加上给出的列与值（列名、值交替），返回新主键。</summary>
		protected static Guid Insert(string table, params object[] columnsAndValues)
		{
			Guid id = Guid.NewGuid();
			InsertWithID(table, id, columnsAndValues);
			return id;
		}

		protected static void InsertWithID(string table, Guid id, params object[] columnsAndValues)
		{
			StringBuilder columns = new StringBuilder("ID");
			StringBuilder marks = new StringBuilder("?");
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ID", id));
			for (int i = 0; i + 1 < columnsAndValues.Length; i += 2)
			{
				string column = (string)columnsAndValues[i];
				object value = columnsAndValues[i + 1];
				columns.Append(", ").Append(column);
				marks.Append(", ?");
				prams.Add(EntityDB.MakeParam(column, value, value == null ? typeof(string) : value.GetType()));
			}
			DbUtils.RunCommand("INSERT INTO " + table + " (" + columns + ") VALUES (" + marks + ")",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		protected static void Delete(string table, Guid id)
		{
			DbUtils.RunCommand("DELETE FROM " + table + " WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>语句中的 ? 依次取 values 的值。</summary>
		protected static DataTable Select(string sql, params object[] values)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, Params(values));
			return table;
		}

		protected static IDataReader Reader(string sql, params object[] values)
		{
			return Select(sql, values).CreateDataReader();
		}

		protected static object Scalar(string sql, params object[] values)
		{
			return DbUtils.RunScalarCommand(sql, Params(values));
		}

		protected static bool Exists(string sql, params object[] values)
		{
			return DbUtils.GetInt32Value(Scalar(sql, values), 0) > 0;
		}

		/// <summary>首行首列的 ID；没有时为 Guid.Empty。</summary>
		protected static Guid FirstID(string sql, params object[] values)
		{
			return DbUtils.GetGuidValue(Scalar(sql, values));
		}

		protected static void Run(string sql, params object[] values)
		{
			DbUtils.RunCommand(sql, Params(values));
		}

		private static IDbDataParameter[] Params(object[] values)
		{
			IDbDataParameter[] prams = new IDbDataParameter[values == null ? 0 : values.Length];
			for (int i = 0; i < prams.Length; i++)
				prams[i] = EntityDB.MakeParam("P" + i, values[i], values[i] == null ? typeof(string) : values[i].GetType());
			return prams;
		}

		#endregion
	}
}
