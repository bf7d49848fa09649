using System;
using System.Data;
using System.Globalization;

namespace Kingdee.ERP.HRMS.DataAccess
{
	/// <summary>
	/// 由字段类型写出 SQL 文本：值的字面量（GetValueSql）与列的类型（GetColumnType）。
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// 值的 SQL 字面量：字符串与日期、Guid 加引号（引号成对转义），数值原样，布尔为 1/0，空值为 NULL。
		/// </summary>
		public static string GetValueSql(SqlDbType type, object value)
		{
			if (value == null || value is DBNull)
				return "NULL";
			if (value is Guid)
				return "'" + value + "'";
			switch (type)
			{
				case SqlDbType.Bit:
					return Convert.ToBoolean(value) ? "1" : "0";
				case SqlDbType.Int:
				case SqlDbType.BigInt:
				case SqlDbType.SmallInt:
				case SqlDbType.TinyInt:
				case SqlDbType.Decimal:
				case SqlDbType.Float:
				case SqlDbType.Real:
				case SqlDbType.Money:
					return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				case SqlDbType.DateTime:
				case SqlDbType.SmallDateTime:
					return "'" + Convert.ToDateTime(value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
				default:
					return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
			}
		}

		/// <summary>
		/// 字段类型（SqlDbType 名）对应的列类型。
		/// </summary>
		public static string GetColumnType(string dataType, int length, int scale)
		{
			SqlDbType type = (SqlDbType)Enum.Parse(typeof(SqlDbType), dataType, true);
			switch (type)
			{
				case SqlDbType.UniqueIdentifier: return "uuid";
				case SqlDbType.DateTime:
				case SqlDbType.SmallDateTime: return "timestamp";
				case SqlDbType.Bit: return "boolean";
				case SqlDbType.Int: return "int";
				case SqlDbType.BigInt: return "bigint";
				case SqlDbType.SmallInt:
				case SqlDbType.TinyInt: return "smallint";
				case SqlDbType.Decimal:
				case SqlDbType.Money: return "numeric(" + (length > 0 ? length : 18) + ", " + scale + ")";
				case SqlDbType.Float: return "double precision";
				case SqlDbType.Image:
				case SqlDbType.VarBinary: return "bytea";
				case SqlDbType.NText:
				case SqlDbType.Text: return "text";
				default: return "varchar(" + (length > 0 ? length : 50) + ")";
			}
		}
	}
}
