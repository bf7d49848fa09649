using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 课程类别（HR_TR_TrainClassType：ID, ParentID, Code, Name, Description, CreateDate），以 ParentID 成树。
	/// </summary>
	public class TrainClassTypeDB : BaseDB
	{
		private static TrainClassTypeDB s_instance;

		private TrainClassTypeDB() : base("HR_TR_TrainClassType")
		{
		}

		public static TrainClassTypeDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainClassTypeDB();
				return s_instance;
			}
		}

		/// <summary>编码是否已被另一类别（ID 不同）使用。</summary>
		public static bool IsCodeExist(string id, string code)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainClassType WHERE Code = ? AND ID <> ?", P("Code", code), G("ID", id)) > 0;
		}

		/// <summary>没有下级类别、也没有课程引用时才可删除。</summary>
		public static bool CanBeDelete(string id)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainClassType WHERE ParentID = ?", G("ParentID", id)) == 0
				&& Count("SELECT COUNT(*) FROM HR_TR_TrainClass WHERE ClassTypeID = ?", G("ClassTypeID", id)) == 0;
		}

		public static DataTable GetList()
		{
			return Select("SELECT * FROM HR_TR_TrainClassType ORDER BY Code");
		}

		public static string GetMaxCode()
		{
			return Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(
				Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand("SELECT MAX(Code) FROM HR_TR_TrainClassType"));
		}
	}
}
