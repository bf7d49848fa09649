using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 讲师类别（HR_TR_TrainTeacherType：ID, ParentID, Code, Name, Description, CreateDate）。
	/// 以基础资料维护的讲师类别在 HR_Base_Item 中，按其类（HR_Base_ItemClass.FSQLTableName）取。
	/// </summary>
	public class TrainTeacherTypeDB : BaseDB
	{
		private static TrainTeacherTypeDB s_instance;

		private TrainTeacherTypeDB() : base("HR_TR_TrainTeacherType")
		{
		}

		public static TrainTeacherTypeDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainTeacherTypeDB();
				return s_instance;
			}
		}

		/// <summary>编码是否已被另一类别（ID 不同）使用。</summary>
		public static bool IsCodeExist(string id, string code)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainTeacherType WHERE Code = ? AND ID <> ?", P("Code", code), G("ID", id)) > 0;
		}

		/// <summary>没有下级类别、也没有讲师属于该类别时才可删除。</summary>
		public static bool CanBeDelete(string id)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainTeacherType WHERE ParentID = ?", G("ParentID", id)) == 0
				&& Count("SELECT COUNT(*) FROM HR_TR_TrainTeacher WHERE CtgyID = ?", G("CtgyID", id)) == 0;
		}

		public static DataTable GetList()
		{
			return Select("SELECT * FROM HR_TR_TrainTeacherType ORDER BY Code");
		}

		/// <summary>基础资料中属于给定表的类的项目（FItemID, FParentID, FNumber, FName ...）。</summary>
		public static DataTable GetList(string fSQLTableName)
		{
			return Select(@"SELECT I.* FROM HR_Base_Item I INNER JOIN HR_Base_ItemClass C ON C.FItemClassID = I.FItemClassID
					WHERE C.FSQLTableName = ? AND I.FDeleted = 0 ORDER BY I.FNumber", P("FSQLTableName", fSQLTableName));
		}

		/// <summary>给定表的基础资料类的 ID；没有时为空 Guid。</summary>
		public static Guid GetClassId(string fSQLTableName)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FItemClassID FROM HR_Base_ItemClass WHERE FSQLTableName = ?",
				P("FSQLTableName", fSQLTableName)));
		}
	}
}
