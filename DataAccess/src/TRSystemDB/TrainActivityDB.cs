using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训活动（HR_TR_TrainActivity：ID, UnitID, Code, Name, RunStatus, Budget, StartDate, EndDate, Approver, ApproveDate, ApprivalDate,
	/// ApprivalCode, ExecuteCode, Principal, CustomSpan, Content, CreateDate）。活动的培训方式、考核方式在 HR_TR_ActivityTrainStyle
	/// （FActivityID, FTrainStyle）、HR_TR_ActivityExamStyle（FActivityID, FExamStyle），可选的方式在 HR_TR_Code_TrainStyle、
	/// HR_TR_Code_ExamStyle（FID, FName）。
	/// </summary>
	public class TrainActivityDB : BaseDB
	{
		private static TrainActivityDB s_instance;

		private TrainActivityDB() : base("HR_TR_TrainActivity")
		{
		}

		public static TrainActivityDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainActivityDB();
				return s_instance;
			}
		}

		private const string ListSql = @"SELECT HR_TR_TrainActivity.*, ORG_Unit.Name AS UnitName FROM HR_TR_TrainActivity
				LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainActivity.UnitID WHERE 1 = 1";

		/// <summary>删除活动及其班级（含班级的机构、讲师、参训人、总结）、信息、方式、小结与反审批记录。</summary>
		public static void DeleteAllAboutActivity(Guid activityId)
		{
			const string classes = "(SELECT ID FROM HR_TR_TrainActivityClass WHERE ActivityID = ?)";
			Run("DELETE FROM HR_TR_ClassChannel WHERE ClassID IN " + classes, P("ActivityID", activityId));
			Run("DELETE FROM HR_TR_ClassTeacher WHERE ClassID IN " + classes, P("ActivityID", activityId));
			Run("DELETE FROM HR_TR_ClassParticipator WHERE SourceID IN " + classes, P("ActivityID", activityId));
			Run("DELETE FROM HR_TR_ClassSummary WHERE ActivityClassID IN " + classes, P("ActivityID", activityId));
			Run("DELETE FROM HR_TR_ActivityInfoClass WHERE ActivityInfoID IN (SELECT ID FROM HR_TR_ActivityInfo WHERE ActivityID = ?)", P("ActivityID", activityId));
			foreach (string sql in new string[] {
				"DELETE FROM HR_TR_TrainActivityClass WHERE ActivityID = ?",
				"DELETE FROM HR_TR_ActivityInfo WHERE ActivityID = ?",
				"DELETE FROM HR_TR_ActivitySummary WHERE ActivityID = ?",
				"DELETE FROM HR_TR_TrainActivityAntiApprove WHERE TrainActivityID = ?",
				"DELETE FROM HR_TR_ActivityTrainStyle WHERE FActivityID = ?",
				"DELETE FROM HR_TR_ActivityExamStyle WHERE FActivityID = ?",
				"DELETE FROM HR_TR_TrainActivity WHERE ID = ?" })
				Run(sql, P("ID", activityId));
		}

		/// <summary>管理范围内（单位编码在范围内或其下级）的活动，再加页面的条件。</summary>
		public static DataTable GetItemList(string[] codes, string conditions)
		{
			ArrayList prams = new ArrayList();
			return Select(ListSql + RangeCondition("ORG_Unit.Code", codes, prams) + ConditionAndSort(conditions, null, "HR_TR_TrainActivity.Code"), prams);
		}

		/// <summary>另一活动（ID 不同）是否已用此名称或编码。</summary>
		public static bool IsExistTrainActivity(string id, string name, string code)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainActivity WHERE ID <> ? AND (Name = ? OR Code = ?)", G("ID", id), P("Name", name), P("Code", code)) > 0;
		}

		public static DataTable GetActivityListByStatus(string[] codes, int status)
		{
			ArrayList prams = new ArrayList();
			string range = RangeCondition("ORG_Unit.Code", codes, prams);
			prams.Add(P("RunStatus", status));
			return Select(ListSql + range + " AND HR_TR_TrainActivity.RunStatus = ? ORDER BY HR_TR_TrainActivity.Code", prams);
		}

		/// <summary>活动中某课程（课程 ID）的参训员工：ID, Name（员工），EmployeeCode, IsRequired——考试与问卷发送页面的人员列表。</summary>
		public static DataTable GetActivityEmpList(Guid activityid, Guid classid)
		{
			return Select(@"SELECT E.EM_ID AS ID, E.Name AS Name, E.Code AS EmployeeCode, P.IsRequired FROM HR_TR_ClassParticipator P
					INNER JOIN HR_TR_TrainActivityClass AC ON AC.ID = P.SourceID INNER JOIN HM_Employees E ON E.EM_ID = P.Participator
					WHERE AC.ActivityID = ? AND AC.ClassID = ? AND P.ParticipatorType = 0 ORDER BY E.Code", P("ActivityID", activityid), P("ClassID", classid));
		}

		/// <summary>活动的课程：ID, Name（课程），ActivityClassID, PlanStartDate, PlanEndDate, PlanHours——发送页面以课程 ID 选课程。</summary>
		public static DataTable GetActivityClassList(Guid activityid)
		{
			return Select(@"SELECT AC.ClassID AS ID, C.Name AS Name, AC.ID AS ActivityClassID, AC.PlanStartDate, AC.PlanEndDate, AC.PlanHours FROM HR_TR_TrainActivityClass AC
					LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = AC.ClassID WHERE AC.ActivityID = ? ORDER BY AC.PlanStartDate", P("ActivityID", activityid));
		}

		/// <summary>活动的班级所执行的计划课程（PlanId）。</summary>
		public static DataTable GetRefPlanClassIds(string activityId)
		{
			return Select("SELECT PlanID AS PlanId FROM HR_TR_TrainActivityClass WHERE ActivityID = ? AND PlanID IS NOT NULL", G("ActivityID", activityId));
		}

		/// <summary>已提交审批的活动。</summary>
		public static DataTable GetProcessInstanceList(string condition)
		{
			return Select(ListSql + " AND HR_TR_TrainActivity.RunStatus <> 0" + ConditionAndSort(condition, null, "HR_TR_TrainActivity.CreateDate DESC"));
		}

		public static DataTable GetTrainStyle()
		{
			return Select("SELECT FID, FName FROM HR_TR_Code_TrainStyle ORDER BY FIndex, FName");
		}

		public static DataTable GetExamStyle()
		{
			return Select("SELECT FID, FName FROM HR_TR_Code_ExamStyle ORDER BY FIndex, FName");
		}

		public static DataTable GetTrainStyle(Guid activityId)
		{
			return Select("SELECT * FROM HR_TR_ActivityTrainStyle WHERE FActivityID = ?", P("FActivityID", activityId));
		}

		public static DataTable GetExamStyle(Guid activityId)
		{
			return Select("SELECT * FROM HR_TR_ActivityExamStyle WHERE FActivityID = ?", P("FActivityID", activityId));
		}

		public static void DeleteTrainStyle(Guid activityId)
		{
			Run("DELETE FROM HR_TR_ActivityTrainStyle WHERE FActivityID = ?", P("FActivityID", activityId));
		}

		public static void DeleteExamStyle(Guid activityId)
		{
			Run("DELETE FROM HR_TR_ActivityExamStyle WHERE FActivityID = ?", P("FActivityID", activityId));
		}

		/// <summary>页面拼好的保存方式的语句。</summary>
		public static void SaveStyle(string sql)
		{
			DbUtils.RunCommand(sql);
		}
	}
}
