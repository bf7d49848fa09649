using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 员工考勤编辑数据：按业务层拼好的查看方案 SQL 取数。
	/// </summary>
	public class EmpEditAttendDB
	{
		public DataTable GetEmpEditAttendByFilterSql(string filterSql)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(filterSql, out dataTable);
			return dataTable;
		}
	}
}
