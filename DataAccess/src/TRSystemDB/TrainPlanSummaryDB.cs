using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训计划的总结（HR_TR_TrainPlanSummary：ID, TrainPlanID, RealCost, ApproveStatus, ApproveDate, CreateDate）。
	/// </summary>
	public class TrainPlanSummaryDB : BaseDB
	{
		private static TrainPlanSummaryDB s_instance;

		private TrainPlanSummaryDB() : base("HR_TR_TrainPlanSummary")
		{
		}

		public static TrainPlanSummaryDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainPlanSummaryDB();
				return s_instance;
			}
		}
	}
}
