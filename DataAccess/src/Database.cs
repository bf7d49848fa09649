using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess
{
	/// <summary>
	/// 数据访问层的参数工具（与 DbUtils 相同）。
	/// </summary>
	public static class Database
	{
		public static IDbDataParameter MakeGuidInParam(string name, Guid value)
		{
			return DbUtils.MakeGuidInParam(name, value);
		}
	}

	/// <summary>
	/// 执行修改语句。
	/// </summary>
	public class DatabaseUpdate
	{
		public void RunCommand(string sql, params IDbDataParameter[] prams)
		{
			DbUtils.RunCommand(sql, prams);
		}
	}
}
