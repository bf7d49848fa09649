using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 课程或活动班级的讲师（HR_TR_ClassTeacher：ID, ClassID, TeacherID, Type）。
	/// Type 0 为课程的，活动班级的按班级状态（ActivityClassState）区分。
	/// </summary>
	public class ClassTeacherDB : BaseDB
	{
		private static ClassTeacherDB s_instance;

		private const string ListSql = @"SELECT HR_TR_TrainTeacher.ID, HR_TR_TrainTeacher.Name, HR_TR_TrainTeacher.Code, HR_TR_ClassTeacher.ID AS ClassTeacherID
				FROM HR_TR_ClassTeacher INNER JOIN HR_TR_TrainTeacher ON HR_TR_TrainTeacher.ID = HR_TR_ClassTeacher.TeacherID
				WHERE HR_TR_ClassTeacher.ClassID = ?";

		private ClassTeacherDB() : base("HR_TR_ClassTeacher")
		{
		}

		public static ClassTeacherDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ClassTeacherDB();
				return s_instance;
			}
		}

		/// <summary>课程的讲师（ID 为讲师 ID, Name, Code）。</summary>
		public static DataTable GetTeacherListByClass(string classId)
		{
			return Select(ListSql + " AND HR_TR_ClassTeacher.Type = 0 ORDER BY HR_TR_TrainTeacher.Code", G("ClassID", classId));
		}

		public static DataTable GetTeacherListByActivityClass(string activityClassId, int type)
		{
			return Select(ListSql + " AND HR_TR_ClassTeacher.Type = ? ORDER BY HR_TR_TrainTeacher.Code", G("ClassID", activityClassId), P("Type", type));
		}

		public static void DeleteTeacherByClass(string classId)
		{
			Run("DELETE FROM HR_TR_ClassTeacher WHERE ClassID = ? AND Type = 0", G("ClassID", classId));
		}

		public static void DeleteTeacherByActivityClass(string activityClassId, int type)
		{
			Run("DELETE FROM HR_TR_ClassTeacher WHERE ClassID = ? AND Type = ?", G("ClassID", activityClassId), P("Type", type));
		}
	}
}
