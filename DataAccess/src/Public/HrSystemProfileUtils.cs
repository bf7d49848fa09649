using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.Public
{
	/// <summary>
	/// 人事系统参数（t_SystemProfile 中 FCategory = 'HRMS' 的 FKey/FValue）。
	/// </summary>
	public static class HrSystemProfileUtils
	{
		/// <summary>
		/// 参数值，未设置时为 null
		/// </summary>
		public static string GetSystemParameter(string key)
		{
			return DbUtils.RunScalarCommand("SELECT FValue FROM t_SystemProfile WHERE FCategory = 'HRMS' AND FKey = ?",
				DbUtils.MakeNVarCharInParam("FKey", key, 30)) as string;
		}
	}
}
