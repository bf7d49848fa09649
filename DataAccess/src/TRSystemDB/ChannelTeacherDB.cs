using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 机构的讲师（HR_TR_ChannelTeacher：ID, ChannelID, TeacherID）。
	/// </summary>
	public class ChannelTeacherDB : BaseDB
	{
		private static ChannelTeacherDB s_instance;

		private ChannelTeacherDB() : base("HR_TR_ChannelTeacher")
		{
		}

		public static ChannelTeacherDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ChannelTeacherDB();
				return s_instance;
			}
		}

		/// <summary>机构的讲师：ID（关系）, TeacherID, 讲师的 Code, Name。</summary>
		public static DataTable GetTeacherListByChannel(string channelId)
		{
			return Select(@"SELECT CT.ID, CT.ChannelID, CT.TeacherID, T.Code, T.Name FROM HR_TR_ChannelTeacher CT
					LEFT OUTER JOIN HR_TR_TrainTeacher T ON T.ID = CT.TeacherID WHERE CT.ChannelID = ? ORDER BY T.Code", G("ChannelID", channelId));
		}
	}
}
