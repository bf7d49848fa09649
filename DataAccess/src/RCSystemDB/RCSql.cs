using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	/// <summary>
	/// 招聘各数据访问类共用的查询辅助：参数、按单元编码（含下级）的范围、调用方给出的条件与排序。
	/// </summary>
	internal static class RCSql
	{
		public static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		public static DataTable Select(string sql, ArrayList prams)
		{
			return Select(sql, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		public static object Scalar(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.RunScalarCommand(sql, prams);
		}

		public static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		public static void Run(string sql, params IDbDataParameter[] prams)
		{
			DbUtils.RunCommand(sql, prams);
		}

		public static IDbDataParameter G(string name, Guid value)
		{
			return DbUtils.MakeGuidInParam(name, value);
		}

		/// <summary>Guid 字符串参数；不是 Guid 时按空值。</summary>
		public static IDbDataParameter G(string name, string value)
		{
			Guid id;
			if (value != null && Guid.TryParse(value, out id))
				return DbUtils.MakeGuidInParam(name, id);
			return DbUtils.MakeGuidInParam(name);
		}

		public static IDbDataParameter S(string name, string value)
		{
			return DbUtils.MakeNVarCharInParam(name, value, value == null || value.Length < 1 ? 1 : value.Length);
		}

		public static IDbDataParameter I(string name, int value)
		{
			return DbUtils.MakeInt32InParam(name, value);
		}

		public static IDbDataParameter D(string name, DateTime value)
		{
			return DbUtils.MakeDateTimeInParam(name, value);
		}

		/// <summary>调用方给出的附加条件（SQL 片段），前加 AND。</summary>
		public static string And(string condition)
		{
			return condition == null || condition.Trim().Length == 0 ? "" : " AND (" + condition + ")";
		}

		/// <summary>调用方给出的排序（SQL 片段），为空时用缺省排序。</summary>
		public static string OrderBy(string sort, string defaultSort)
		{
			string s = sort == null || sort.Trim().Length == 0 ? defaultSort : sort;
			return s == null || s.Length == 0 ? "" : " ORDER BY " + s;
		}

		/// <summary>
		/// 单元列属于编码为 codes 之一（含下级单元）的条件，前加 AND；codes 为空时不见任何行。
		/// </summary>
		public static string InUnits(string unitColumn, string[] codes, ArrayList prams)
		{
			if (codes == null || codes.Length == 0)
				return " AND 1 = 0";
			StringBuilder sb = new StringBuilder(" AND " + unitColumn + " IN (SELECT ID FROM ORG_Unit WHERE ");
			for (int i = 0; i < codes.Length; i++)
			{
				if (i > 0)
					sb.Append(" OR ");
				sb.Append("Code = ? OR Code LIKE ?");
				prams.Add(S("Code" + i, codes[i]));
				prams.Add(S("CodeLike" + i, codes[i] + ".%"));
			}
			return sb.Append(")").ToString();
		}

		/// <summary>以逗号分隔的 Guid 串拆成参数列表（"?, ?, …"）。</summary>
		public static string InIds(string ids, ArrayList prams)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string part in (ids ?? "").Split(','))
			{
				string id = part.Trim().Trim('\'');
				if (id.Length == 0)
					continue;
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append("?");
				prams.Add(G("ID" + prams.Count, id));
			}
			return sb.Length == 0 ? "NULL" : sb.ToString();
		}
	}
}
