using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训活动的反审批记录（HR_TR_TrainActivityAntiApprove：ID, TrainActivityID, AntiApproverID, AntiApproveDate, Reason）。
	/// </summary>
	public class TrainActivityAntiApproveDB : BaseDB
	{
		private static TrainActivityAntiApproveDB s_instance;

		private TrainActivityAntiApproveDB() : base("HR_TR_TrainActivityAntiApprove")
		{
		}

		public static TrainActivityAntiApproveDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainActivityAntiApproveDB();
				return s_instance;
			}
		}

		public static void DeleteByActivityID(Guid activityID)
		{
			Run("DELETE FROM HR_TR_TrainActivityAntiApprove WHERE TrainActivityID = ?", P("TrainActivityID", activityID));
		}
	}
}
