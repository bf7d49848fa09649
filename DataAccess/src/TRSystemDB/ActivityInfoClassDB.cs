using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 活动信息涉及的班级（HR_TR_ActivityInfoClass：ID, ActivityInfoID, ClassID）。
	/// </summary>
	public class ActivityInfoClassDB : BaseDB
	{
		private static ActivityInfoClassDB s_instance;

		private ActivityInfoClassDB() : base("HR_TR_ActivityInfoClass")
		{
		}

		public static ActivityInfoClassDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ActivityInfoClassDB();
				return s_instance;
			}
		}
	}
}
