using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训机构（HR_TR_TrainChannel：ID, Name, ChannelType, ContactWay, Province, City, Cost, Describe, CreateDate）；
	/// 机构类型在 HR_TR_Code_ChannelType（ID, Code, Name）。
	/// </summary>
	public class TrainChannelDB : BaseDB
	{
		private static TrainChannelDB s_instance;

		private TrainChannelDB() : base("HR_TR_TrainChannel")
		{
		}

		public static TrainChannelDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainChannelDB();
				return s_instance;
			}
		}

		/// <summary>名称是否已被另一机构（ID 不同）使用。</summary>
		public static bool IsNameExist(string id, string name)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainChannel WHERE Name = ? AND ID <> ?", P("Name", name), G("ID", id)) > 0;
		}

		public static DataTable GetList(string condition, string sort)
		{
			return Select(@"SELECT HR_TR_TrainChannel.*, HR_TR_Code_ChannelType.Name AS ChannelTypeName FROM HR_TR_TrainChannel
					LEFT OUTER JOIN HR_TR_Code_ChannelType ON HR_TR_Code_ChannelType.ID = HR_TR_TrainChannel.ChannelType WHERE 1 = 1"
				+ ConditionAndSort(condition, sort, "HR_TR_TrainChannel.Name"));
		}

		public static DataTable GetChannelTypeList()
		{
			return Select("SELECT ID, Name FROM HR_TR_Code_ChannelType ORDER BY Code");
		}
	}
}
