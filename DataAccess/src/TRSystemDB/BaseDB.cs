using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训管理各实体数据访问的基类：即 EntityDB（按主键读行、空表、按行状态保存、删除、存在判断），
	/// 加上各 XxxDB 的查询共用的参数与条件拼接。表名为 HR_TR_ 加实体名，主键为 ID。
	/// </summary>
	public abstract class BaseDB : EntityDB
	{
		protected BaseDB(string tableName) : base(tableName, "ID")
		{
		}

		#region 查询辅助

		protected static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		protected static DataTable Select(string sql, ArrayList prams)
		{
			return Select(sql, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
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

		/// <summary>字符串形式的 ID（页面与实体以 ID.ToString() 传入）。</summary>
		protected static IDbDataParameter G(string name, string id)
		{
			return DbUtils.MakeGuidInParam(name, ToGuid(id));
		}

		protected static IDbDataParameter P(string name, string value)
		{
			return DbUtils.MakeNVarCharInParam(name, value, value == null || value.Length < 1 ? 1 : value.Length);
		}

		protected static IDbDataParameter P(string name, int value)
		{
			return DbUtils.MakeInt32InParam(name, value);
		}

		protected static IDbDataParameter P(string name, decimal value)
		{
			return DbUtils.MakeDecimalInParam(name, value);
		}

		protected static IDbDataParameter P(string name, DateTime value)
		{
			return DbUtils.MakeDateTimeInParam(name, value);
		}

		protected static Guid ToGuid(string id)
		{
			Guid parsed;
			return id != null && Guid.TryParse(id, out parsed) ? parsed : Guid.Empty;
		}

		/// <summary>
		/// 以逗号分隔（可带单引号）的 ID 列表：每个 ID 加一个参数，返回对应的"?, ?"；列表为空时返回空串。
		/// </summary>
		protected static string InList(string ids, ArrayList prams)
		{
			StringBuilder marks = new StringBuilder();
			foreach (string id in (ids ?? "").Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(G("ID" + prams.Count, trimmed));
			}
			return marks.ToString();
		}

		/// <summary>
		/// 页面查询给出的条件与排序（SQL 片段）接在语句后："AND (条件)"，"ORDER BY 排序"。
		/// </summary>
		protected static string ConditionAndSort(string condition, string sort, string defaultSort)
		{
			StringBuilder sb = new StringBuilder();
			if (condition != null && condition.Trim().Length > 0)
				sb.Append(" AND (").Append(condition).Append(")");
			if (sort != null && sort.Trim().Length > 0)
				sb.Append(" ORDER BY ").Append(sort);
			else if (defaultSort != null)
				sb.Append(" ORDER BY ").Append(defaultSort);
			return sb.ToString();
		}

		/// <summary>
		/// 单位编码范围（含下级）的条件；范围为空时不加限制。
		/// </summary>
		protected static string RangeCondition(string column, string[] rangs, ArrayList prams)
		{
			if (rangs == null || rangs.Length == 0)
				return "";
			StringBuilder sb = new StringBuilder(" AND (");
			for (int i = 0; i < rangs.Length; i++)
			{
				sb.Append(i == 0 ? "" : " OR ").Append(column).Append(" = ? OR ").Append(column).Append(" LIKE ?");
				prams.Add(P("R" + i, rangs[i]));
				prams.Add(P("L" + i, rangs[i] + ".%"));
			}
			return sb.Append(")").ToString();
		}

		#endregion
	}
}
