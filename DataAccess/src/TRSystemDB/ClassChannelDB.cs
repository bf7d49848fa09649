using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 课程或活动班级的培训机构（HR_TR_ClassChannel：ID, ClassID, ChannelID, Type）。
	/// Type 0 为课程的，活动班级的按班级状态（ActivityClassState）区分。
	/// </summary>
	public class ClassChannelDB : BaseDB
	{
		private static ClassChannelDB s_instance;

		private const string ListSql = @"SELECT HR_TR_TrainChannel.ID, HR_TR_TrainChannel.Name, HR_TR_ClassChannel.ID AS ClassChannelID
				FROM HR_TR_ClassChannel INNER JOIN HR_TR_TrainChannel ON HR_TR_TrainChannel.ID = HR_TR_ClassChannel.ChannelID
				WHERE HR_TR_ClassChannel.ClassID = ?";

		private ClassChannelDB() : base("HR_TR_ClassChannel")
		{
		}

		public static ClassChannelDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ClassChannelDB();
				return s_instance;
			}
		}

		/// <summary>课程的机构（ID 为机构 ID, Name）。</summary>
		public static DataTable GetChannelListByClass(string classId)
		{
			return Select(ListSql + " AND HR_TR_ClassChannel.Type = 0 ORDER BY HR_TR_TrainChannel.Name", G("ClassID", classId));
		}

		public static DataTable GetChannelListByActivityClass(string activityClassId, int type)
		{
			return Select(ListSql + " AND HR_TR_ClassChannel.Type = ? ORDER BY HR_TR_TrainChannel.Name", G("ClassID", activityClassId), P("Type", type));
		}

		public static void DeleteChannelByClass(string classId)
		{
			Run("DELETE FROM HR_TR_ClassChannel WHERE ClassID = ? AND Type = 0", G("ClassID", classId));
		}

		public static void DeleteChannelByActivityClass(string activityClassId, int type)
		{
			Run("DELETE FROM HR_TR_ClassChannel WHERE ClassID = ? AND Type = ?", G("ClassID", activityClassId), P("Type", type));
		}
	}
}
