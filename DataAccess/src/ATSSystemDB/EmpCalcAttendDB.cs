using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 员工计算考勤（HR_ATS_EmpCalcAttend）：按业务层拼好的查看方案 SQL 取数。
	/// </summary>
	public class EmpCalcAttendDB
	{
		public DataTable GetEmpCalcByFilterSql(string filterSql)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(filterSql, out dataTable);
			return dataTable;
		}
	}
}
