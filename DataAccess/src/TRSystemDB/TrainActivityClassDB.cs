using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训活动的班级（HR_TR_TrainActivityClass）：活动 ActivityID 开设课程 ClassID，PlanID 为所执行的计划课程
	/// （HR_TR_TrainPlanClass）；班级的机构、讲师在 HR_TR_ClassChannel、HR_TR_ClassTeacher（Type 1），参训人在 HR_TR_ClassParticipator（SourceID 为班级）。
	/// </summary>
	public class TrainActivityClassDB : BaseDB
	{
		private static TrainActivityClassDB s_instance;

		private TrainActivityClassDB() : base("HR_TR_TrainActivityClass")
		{
		}

		public static TrainActivityClassDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainActivityClassDB();
				return s_instance;
			}
		}

		/// <summary>活动的班级，带课程名称、类别。</summary>
		public static DataTable GetItemList(string activityId, string conditions)
		{
			return Select(@"SELECT HR_TR_TrainActivityClass.*, HR_TR_TrainClass.Name AS TrainClassName, HR_TR_TrainClass.Code AS ClassCode,
					HR_TR_TrainClassType.Name AS ClassTypeName FROM HR_TR_TrainActivityClass
					LEFT OUTER JOIN HR_TR_TrainClass ON HR_TR_TrainClass.ID = HR_TR_TrainActivityClass.ClassID
					LEFT OUTER JOIN HR_TR_TrainClassType ON HR_TR_TrainClassType.ID = HR_TR_TrainClass.ClassTypeID
					WHERE HR_TR_TrainActivityClass.ActivityID = ?" + ConditionAndSort(conditions, null, "HR_TR_TrainActivityClass.PlanStartDate"),
				G("ActivityID", activityId));
		}

		/// <summary>班级的讲师（Name）。</summary>
		public static DataTable GetTeacher(Guid activityClassId)
		{
			return Select(@"SELECT T.Name FROM HR_TR_ClassTeacher CT INNER JOIN HR_TR_TrainTeacher T ON T.ID = CT.TeacherID
					WHERE CT.ClassID = ? AND CT.Type = 1 ORDER BY T.Code", P("ClassID", activityClassId));
		}

		/// <summary>班级的机构（Name）。</summary>
		public static DataTable GetChannel(Guid activityClassId)
		{
			return Select(@"SELECT C.Name FROM HR_TR_ClassChannel CC INNER JOIN HR_TR_TrainChannel C ON C.ID = CC.ChannelID
					WHERE CC.ClassID = ? AND CC.Type = 1 ORDER BY C.Name", P("ClassID", activityClassId));
		}

		/// <summary>活动的班级的 ID。</summary>
		public static DataTable GetClassIDs(Guid activityId)
		{
			return Select("SELECT ID FROM HR_TR_TrainActivityClass WHERE ActivityID = ? ORDER BY PlanStartDate", P("ActivityID", activityId));
		}
	}
}
