using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训教材（HR_TR_TrainMaterial：ID, Name, Brief, PublicDate）；附件在 HR_TR_AttachmentFile。
	/// </summary>
	public class TrainMaterialDB : BaseDB
	{
		private static TrainMaterialDB s_instance;

		private TrainMaterialDB() : base("HR_TR_TrainMaterial")
		{
		}

		public static TrainMaterialDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainMaterialDB();
				return s_instance;
			}
		}

		/// <summary>名称是否已被另一教材（ID 不同）使用。</summary>
		public static bool IsNameExist(string id, string name)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainMaterial WHERE Name = ? AND ID <> ?", P("Name", name), G("ID", id)) > 0;
		}

		public static DataTable GetList(string condition, string sort)
		{
			return Select("SELECT * FROM HR_TR_TrainMaterial WHERE 1 = 1" + ConditionAndSort(condition, sort, "Name"));
		}
	}
}
