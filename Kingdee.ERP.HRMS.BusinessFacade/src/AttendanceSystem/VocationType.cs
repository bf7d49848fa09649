/*
 * Tells whether a leave type name is limited, by checking HRMS_VocationTypes for a row with that
 * name and IsLimited = 1.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
	/// <summary>
	/// VocationType 的摘要说明。
	/// </summary>
	public class VocationType
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public VocationType()
		{}

		/// <summary>
		/// 根据请假类型的中文名称判断请假类型是否带时间限额控制:入参请假类型的中文名称
		/// </summary>
		/// <returns>bool</returns>
		public static bool IsLimitedVocationType(string vocationType)
		{
			// Single quotes are doubled so the name fits in the SQL literal; the result is true
			// when at least one row matches.
			string safeName = vocationType == null ? null : vocationType.Replace("'", "''");
			string sql = "Select * From HRMS_VocationTypes where name ='" + safeName + "' and IsLimited = 1";
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt);
			if(dt != null && dt.Rows.Count > 0)
					return true;
			return false;
		}
	}
}
