using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训活动的信息（HR_TR_ActivityInfo：ID, ActivityID, Subject, Content, ValidDate, CreatDate）。
	/// </summary>
	public class ActivityInfoDB : BaseDB
	{
		private static ActivityInfoDB s_instance;

		private ActivityInfoDB() : base("HR_TR_ActivityInfo")
		{
		}

		public static ActivityInfoDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ActivityInfoDB();
				return s_instance;
			}
		}
	}
}
