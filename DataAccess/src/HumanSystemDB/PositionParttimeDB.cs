using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 兼职信息（HM_EM_PartTime：ID、EM_ID、UnitID、PositionID、JobID、JobGradeID、BeginDate、EndDate、
	/// IsIncludedInPositionSetting 计入编制、IsIncludedInUnitCount 计入单元人数、IsDefaultSingletonValue 当前记录）。
	/// </summary>
	public class PositionParttimeDB : EntityDB
	{
		private static PositionParttimeDB s_instance;

		private PositionParttimeDB() : base("HM_EM_PartTime", "ID")
		{
		}

		public static PositionParttimeDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PositionParttimeDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 交接兼职：员工当前的兼职记录在 endDate 结束，不再为当前记录，员工离开所兼的岗位（兼职的任职行）。
		/// </summary>
		public static void EndPartTimeInfo(Guid employeeId, DateTime endDate)
		{
			DbUtils.RunCommand(@"UPDATE HM_EM_PartTime SET EndDate = ?, IsDefaultSingletonValue = FALSE
					WHERE EM_ID = ? AND IsDefaultSingletonValue = TRUE",
				DbUtils.MakeDateTimeInParam("EndDate", endDate), DbUtils.MakeGuidInParam("EM_ID", employeeId));
			DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 0 AND TempTransferType IS NULL",
				DbUtils.MakeGuidInParam("EmID", employeeId));
		}
	}
}
