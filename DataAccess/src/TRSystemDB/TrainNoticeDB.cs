using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训需求征集通知（HR_TR_TrainNotice：ID, Content, FromOrgUnit, Sender, Status, Startdate, EndDate, DeadLine, FParticularize；
	/// Status 0 未发送、1 已发送、2 已完成）；各需求（Type 1，HR_TR_TrainRequirement）与个人申请（Type 0，HR_TR_TrainApplication）
	/// 所要的课程在 HR_TR_RequirementClass，其 Status 逐级审核：0 未审核、1 部门已审核、2 公司已审核、4 已确认。
	/// </summary>
	public class TrainNoticeDB : BaseDB
	{
		private static TrainNoticeDB s_instance;

		private TrainNoticeDB() : base("HR_TR_TrainNotice")
		{
		}

		public static TrainNoticeDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainNoticeDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 管理范围内（发出单位编码在范围内或其下级）的通知；列依次为 ID, Content, Startdate, EndDate, DeadLine, Status,
		/// SenderName, Sender, StatusShowed, TrainPeriod（页面按此顺序重填各行）。
		/// </summary>
		public static DataTable GetList(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(@"SELECT HR_TR_TrainNotice.ID, HR_TR_TrainNotice.Content, HR_TR_TrainNotice.Startdate, HR_TR_TrainNotice.EndDate,
					HR_TR_TrainNotice.DeadLine, HR_TR_TrainNotice.Status, HM_Employees.Name AS SenderName, HR_TR_TrainNotice.Sender,
					CASE HR_TR_TrainNotice.Status WHEN 0 THEN '未发送' WHEN 1 THEN '已发送' ELSE '已完成' END AS StatusShowed,
					CAST('' AS VARCHAR(100)) AS TrainPeriod FROM HR_TR_TrainNotice
					LEFT OUTER JOIN HM_Employees ON HM_Employees.EM_ID = HR_TR_TrainNotice.Sender
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainNotice.FromOrgUnit WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", codes, prams) + ConditionAndSort(condition, sort, "HR_TR_TrainNotice.Startdate DESC"), prams);
		}

		private const string RequirementSql = @"SELECT * FROM (SELECT RC.ID, RC.ApplicantID AS ApplicationID, COALESCE(R.Name, A.Name) AS Name,
				RC.ClassID AS ClassId, C.Name AS ClassName, U.Name AS FullName, POS.Name AS PositionName, M.Name AS PName,
				E.Name AS EmployeeName, E.Code AS EName, COALESCE(R.ApplyDate, A.ApplyDate) AS ApplyDate, RC.Type,
				CASE RC.Type WHEN 1 THEN '部门申请' ELSE '个人申请' END AS AppType,
				CASE RC.Status WHEN 0 THEN '未审核' WHEN 1 THEN '部门已审核' WHEN 2 THEN '公司已审核' WHEN 4 THEN '已确认' ELSE '' END AS StatusShowed,
				RC.Status, COALESCE(R.Status, A.Status) AS ApproveStatus, T.Name AS ClassType, COALESCE(R.IsClassBuilded, A.IsClassBuilded) AS ClassBuildType,
				E.EM_ID, U.Code AS UnitCode, RC.PartNum
				FROM HR_TR_RequirementClass RC
				LEFT OUTER JOIN HR_TR_TrainRequirement R ON R.ID = RC.ApplicantID AND RC.Type = 1
				LEFT OUTER JOIN HR_TR_TrainApplication A ON A.ID = RC.ApplicantID AND RC.Type = 0
				LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = RC.ClassID LEFT OUTER JOIN HR_TR_TrainClassType T ON T.ID = C.ClassTypeID
				LEFT OUTER JOIN HM_Employees E ON E.EM_ID = COALESCE(R.OperaterID, A.OperaterID)
				LEFT OUTER JOIN HM_Employees M ON M.EM_ID = R.ApplyUnitManagerID
				LEFT OUTER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
				LEFT OUTER JOIN ORG_Position POS ON POS.ID = PE.PositionID
				LEFT OUTER JOIN ORG_Unit U ON U.ID = COALESCE(R.ApplyOrgUnit, POS.UnitID)
				WHERE R.ID IS NOT NULL OR A.ID IS NOT NULL) AllRequirement WHERE 1 = 1";

		/// <summary>
		/// 管理范围内（需求单位或申请人主岗位单位的编码在范围内或其下级）的需求与申请所要的课程；前 19 列依次为
		/// ID, ApplicationID, Name, ClassId, ClassName, FullName, PositionName, PName, EmployeeName, EName, ApplyDate, Type, AppType,
		/// StatusShowed, Status, ApproveStatus, ClassType, ClassBuildType, EM_ID（页面按此顺序重填各行）。
		/// </summary>
		public static DataTable GetAllRequirement(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(RequirementSql + RangeCondition("UnitCode", codes, prams) + ConditionAndSort(condition, sort, "ApplyDate DESC"), prams);
		}

		/// <summary>审核（bConfirm）或退回所要的课程：写入新的审核状态。</summary>
		public static void UpdateStatus(string id, int status, bool bConfirm)
		{
			Run("UPDATE HR_TR_RequirementClass SET Status = ? WHERE ID = ?", P("Status", status), G("ID", id));
		}

		public static void UpdateNoticeStatus(string id, int status)
		{
			Run("UPDATE HR_TR_TrainNotice SET Status = ? WHERE ID = ?", P("Status", status), G("ID", id));
		}

		/// <summary>已确认（Status 4）要该课程的需求与申请（列同 GetAllRequirement，另有 UnitCode, PartNum）。</summary>
		public static DataTable GetAppByVerifiedClass(string classId)
		{
			return Select(RequirementSql + " AND ClassId = ? AND Status = 4 ORDER BY ApplyDate", G("ClassID", classId));
		}
	}
}
