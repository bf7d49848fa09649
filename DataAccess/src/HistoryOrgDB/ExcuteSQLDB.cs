using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.BaseSystemDB
{
	/// <summary>
	/// 执行历史组织解析规则（HistorySystem.ParseRule）拼出的语句。ParseRule 与 ParseRuleInsertPositionProperty
	/// 都只经 BaseSystemDB 命名空间见到它。
	/// </summary>
	public class ExcuteSQLDB
	{
		private ExcuteSQLDB()
		{
		}

		public static void ExcuteSQL(string sql)
		{
			DbUtils.RunCommand(sql);
		}

		public static DataTable ExcuteSelectSQL(string sql)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(sql, out dataTable);
			return dataTable;
		}
	}
}
