using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.FlowChartDB
{
	/// <summary>
	/// 模块流程图（t_Base_ModuleChart）；FStatus = 1 为已发布。
	/// </summary>
	public class ModuleFlowChartDB
	{
		private const string SelectSql =
			"SELECT FID, FChartID, FMenuID, FName, FChartContent, FModuleCategory, FStatus, FChartType, FDescription, FCreatorID, FCreateTime, FUserID FROM t_Base_ModuleChart";

		public DataTable GetChartByID(Guid chartID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " WHERE FChartID = ?", out dataTable, DbUtils.MakeGuidInParam("FChartID", chartID));
			return dataTable;
		}

		public DataTable GetReleasedChartByModuleID(Guid moduleId)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " WHERE FStatus = 1 AND FMenuID = ?", out dataTable, DbUtils.MakeGuidInParam("FMenuID", moduleId));
			return dataTable;
		}

		public bool HasReleasedChartOfThisModule(Guid moduleId)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM t_Base_ModuleChart WHERE FStatus = 1 AND FMenuID = ?",
				DbUtils.MakeGuidInParam("FMenuID", moduleId));
			return DbUtils.GetInt32Value(o) > 0;
		}
	}
}
