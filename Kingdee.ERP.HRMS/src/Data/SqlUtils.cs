/*
 * Converts SQL for the target server: SQL Server text is returned unchanged, and Oracle or any
 * other server type throws an Exception.
 */
using System;
using Kingdee.ERP.HRMS.Common ;

namespace Kingdee.ERP.HRMS.Data
{
	public class SqlUtils
	{
		public SqlUtils()
		{
		}
		public static string Convert(string strSql, DbServerType serverType)
		{
			DbServerType t = serverType;
			switch (t)
			{
				case DbServerType.SqlServer:
					return strSql;
				case DbServerType.Oracle:
					throw new Exception("TODO");
				default:
					throw new Exception("TODO");
			}
		}
	}
}
