using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	// REC_InterView.Status 取 InterViewStatus 的值：0 初始化，1 筛选，2 笔试面试确认，3 淘汰，4 不需面试，
	// 5 已确认无计划，6 过程中，7 未通过，8 通过不录用，9 已入职，10 当即建员工。

	public partial class InterViewDB
	{
		/// <summary>状态改为“不需面试”时：标记这条记录可供查看。</summary>
		public static void CanBeViewed(string id)
		{
			RCSql.Run("UPDATE REC_InterView SET CanBeViewed = 1 WHERE ID = ?", RCSql.G("ID", id));
		}

		/// <summary>有可供查看而未处理（状态 4）的面试记录。</summary>
		public static bool HaveNeedViewPersons()
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_InterView WHERE CanBeViewed = 1 AND Status = 4 AND (FIsDelete IS NULL OR FIsDelete = false)") > 0;
		}

		/// <summary>应聘者已有离开初始化阶段的面试记录。</summary>
		public static bool IsApplicantViewed(string applicantId)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_InterView WHERE ApplicantID = ? AND Status <> 0", RCSql.G("ApplicantID", applicantId)) > 0;
		}

		/// <summary>应聘者已被推荐到这个单元的这个职位。</summary>
		public static bool CheckRecommand(Guid applicantId, Guid orgUnitId, Guid positionId)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_InterView WHERE ApplicantID = ? AND OrgUnitID = ? AND PositionID = ?",
				RCSql.G("ApplicantID", applicantId), RCSql.G("OrgUnitID", orgUnitId), RCSql.G("PositionID", positionId)) > 0;
		}

		public static int IsApplicantedPosition(string applicantId, string positionId)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_InterView WHERE ApplicantID = ? AND PositionID = ?",
				RCSql.G("ApplicantID", applicantId), RCSql.G("PositionID", positionId));
		}

		public static Guid GetInterViewId(Guid applicantId, Guid positionId)
		{
			return DbUtils.GetGuidValue(RCSql.Scalar("SELECT ID FROM REC_InterView WHERE ApplicantID = ? AND PositionID = ? ORDER BY StartDate DESC",
				RCSql.G("ApplicantID", applicantId), RCSql.G("PositionID", positionId)));
		}

		public static string GetInterviewHRID(string viewID)
		{
			return DbUtils.GetStringValue(RCSql.Scalar("SELECT HRID FROM REC_InterView WHERE ID = ?", RCSql.G("ID", viewID)));
		}

		public static void UpdateHRID(string id, string hrid)
		{
			RCSql.Run("UPDATE REC_InterView SET HRID = ? WHERE ID = ?", RCSql.G("HRID", hrid), RCSql.G("ID", id));
		}

		public static void UpdateStatus(string id, int status)
		{
			RCSql.Run("UPDATE REC_InterView SET Status = ? WHERE ID = ?", RCSql.I("Status", status), RCSql.G("ID", id));
		}

		public static void UpdateStatus(string id, int status, DateTime interviewTime)
		{
			RCSql.Run("UPDATE REC_InterView SET Status = ?, ViewTime = ? WHERE ID = ?", RCSql.I("Status", status), RCSql.D("ViewTime", interviewTime), RCSql.G("ID", id));
		}

		/// <summary>只在当前状态为 oldStatus 时改为 status。</summary>
		public static void UpdateStatus(string id, int status, int oldStatus)
		{
			RCSql.Run("UPDATE REC_InterView SET Status = ? WHERE ID = ? AND Status = ?", RCSql.I("Status", status), RCSql.G("ID", id), RCSql.I("OldStatus", oldStatus));
		}

		private const string Visible = " AND (FIsDelete IS NULL OR FIsDelete = false)";

		/// <summary>单元编码范围内、状态为 status 的面试记录。</summary>
		public static DataTable GetList(string[] codes, int status, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			prams.Add(RCSql.I("Status", status));
			string sql = "SELECT * FROM REC_InterView WHERE Status = ?" + Visible + RCSql.InUnits("UnitID", codes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "ApplicantDate DESC");
			return RCSql.Select(sql, prams);
		}

		public static DataTable GetList(string[] codes)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_InterView WHERE 1 = 1" + Visible + RCSql.InUnits("UnitID", codes, prams) + " ORDER BY ApplicantDate DESC", prams);
		}

		/// <summary>应聘者（id）的面试记录。</summary>
		public static DataTable GetList(string id)
		{
			return RCSql.Select("SELECT * FROM REC_InterView WHERE ApplicantID = ?" + Visible + " ORDER BY ApplicantDate", RCSql.G("ApplicantID", id));
		}

		/// <summary>笔试通过、进入面试确认阶段（状态 2）的记录。</summary>
		public static DataTable GetPassedList()
		{
			return RCSql.Select("SELECT * FROM REC_InterView WHERE Status = 2" + Visible + " ORDER BY ApplicantDate");
		}

		/// <summary>
		/// 已录用（状态 10，录用管理的“已录用人员”，HireNotice 录用确定所设）待入职的记录（推断），带待入职列表所读的职务 jobName、单位 OrgName、证件号 PassportID；rangs 为以逗号分隔的单元编码范围，为空时不限。
		/// </summary>
		public static DataTable GetToBeHireApplicant(string condition, string sort, string rangs)
		{
			ArrayList prams = new ArrayList();
			string sql = @"SELECT I.*, J.Name AS jobName, U.Name AS OrgName, B.PassportID FROM REC_InterView I
					LEFT OUTER JOIN ORG_Position P ON P.ID = I.PositionID LEFT OUTER JOIN ORG_Job J ON J.ID = P.JobID
					LEFT OUTER JOIN ORG_Unit U ON U.ID = I.UnitID LEFT OUTER JOIN REC_BaseInfo B ON B.ApplicantID = I.ApplicantID
					WHERE I.Status = 10 AND (I.FIsDelete IS NULL OR I.FIsDelete = false)";
			if (rangs != null && rangs.Trim().Length > 0)
				sql += RCSql.InUnits("I.UnitID", rangs.Split(','), prams);
			return RCSql.Select(sql + RCSql.And(condition) + RCSql.OrderBy(sort, "ApplicantDate DESC"), prams);
		}

		/// <summary>应聘者转成的员工的编码；还未转为员工时为空串。</summary>
		public static string GetAppIdentity(string appId)
		{
			return DbUtils.GetStringValue(RCSql.Scalar(@"SELECT E.Code FROM REC_BaseInfo B INNER JOIN HM_Employees E ON E.EM_ID = B.EmployeeID
				WHERE B.ApplicantID = ?", RCSql.G("ApplicantID", appId)));
		}

		/// <summary>
		/// 录用：由应聘者基本信息建员工、任职于岗位、建登录账号（口令散列 pwdByte），面试记录改为已入职（11，录用管理的“已入职人员”）。
		/// 返回新用户的 ID。
		/// </summary>
		public static Guid ExportToEmployee(string account, byte[] pwdByte, Guid interviewId, Guid positionId, Guid applicantId)
		{
			DataTable info = ApplicantDB.GetApplicantBaseInfo(applicantId);
			if (info.Rows.Count == 0)
				throw new ArgumentException("applicantId");
			DataRow row = info.Rows[0];
			Guid emID = Guid.NewGuid();
			Guid userID = Guid.NewGuid();
			int sex;
			int.TryParse(DbUtils.GetStringValue(row["SexType"]), out sex);
			DateTime birthday;
			bool hasBirthday = DateTime.TryParse(DbUtils.GetStringValue(row["Birthday"]), out birthday);
			RCSql.Run("INSERT INTO HM_Employees (EM_ID, Name, Sex, Status, Birthday, EMail, IDCardID) VALUES (?, ?, ?, 1, ?, ?, ?)",
				RCSql.G("EM_ID", emID), RCSql.S("Name", DbUtils.GetStringValue(row["ApplicantName"])), RCSql.I("Sex", sex),
				hasBirthday ? RCSql.D("Birthday", birthday) : DbUtils.MakeDateTimeInParam("Birthday", DateTime.MinValue),
				RCSql.S("EMail", DbUtils.GetStringValue(row["Email"])), RCSql.S("IDCardID", DbUtils.GetStringValue(row["IDCardID"])));
			RCSql.Run("INSERT INTO ORG_Position_Employee (PositionID, EmID) VALUES (?, ?)", RCSql.G("PositionID", positionId), RCSql.G("EmID", emID));
			RCSql.Run("INSERT INTO HRMS_Users (ID, Account, FUserName, FEmpID, PasswordHashValue) VALUES (?, ?, ?, ?, ?)",
				RCSql.G("ID", userID), RCSql.S("Account", account), RCSql.S("FUserName", DbUtils.GetStringValue(row["ApplicantName"])),
				RCSql.G("FEmpID", emID), DbUtils.MakeLongVarBinaryInParam("PasswordHashValue", pwdByte));
			RCSql.Run("UPDATE REC_BaseInfo SET EmployeeID = ? WHERE ApplicantID = ?", RCSql.G("EmployeeID", emID), RCSql.G("ApplicantID", applicantId));
			RCSql.Run("UPDATE REC_InterView SET Status = 11, HireDate = getdate() WHERE ID = ?", RCSql.G("ID", interviewId));
			return userID;
		}
	}

	/// <summary>
	/// 面试记录的写入：成绩、转出人才库时的删除与更新、不再显示。
	/// </summary>
	public class InterViewDBUpdate : IDisposable
	{
		public void DoNotDisplayInterview(Guid id)
		{
			RCSql.Run("UPDATE REC_InterView SET FIsDelete = true WHERE ID = ?", RCSql.G("ID", id));
		}

		public void InterviewDelete(Guid applicantid, Guid positionid)
		{
			RCSql.Run("DELETE FROM REC_InterView WHERE ApplicantID = ? AND PositionID = ?", RCSql.G("ApplicantID", applicantid), RCSql.G("PositionID", positionid));
		}

		public void InterviewUpdate(Guid applicantid, Guid positionid, string activityid, DateTime applydate)
		{
			RCSql.Run("UPDATE REC_InterView SET ActivityID = ?, ApplicantDate = ? WHERE ApplicantID = ? AND PositionID = ?",
				RCSql.G("ActivityID", activityid), RCSql.D("ApplicantDate", applydate), RCSql.G("ApplicantID", applicantid), RCSql.G("PositionID", positionid));
		}

		/// <summary>逐条写笔试成绩：ids[i] 的成绩为 scores[i]（空串为无成绩）。</summary>
		public void SavePenScore(string[] ids, string[] scores)
		{
			for (int i = 0; i < ids.Length && i < scores.Length; i++)
				RCSql.Run("UPDATE REC_InterView SET PenScore = ? WHERE ID = ?", Score("PenScore", scores[i]), RCSql.G("ID", ids[i]));
		}

		public void SaveScore(Guid appId, Guid activityId, Guid posId, string penScore, string interviewScore)
		{
			RCSql.Run("UPDATE REC_InterView SET PenScore = ?, InterviewScore = ? WHERE ApplicantID = ? AND ActivityID = ? AND PositionID = ?",
				Score("PenScore", penScore), Score("InterviewScore", interviewScore), RCSql.G("ApplicantID", appId),
				RCSql.G("ActivityID", activityId), RCSql.G("PositionID", posId));
		}

		private static IDbDataParameter Score(string name, string value)
		{
			decimal score;
			if (value != null && decimal.TryParse(value.Trim(), out score))
				return DbUtils.MakeDecimalInParam(name, score);
			return DbUtils.MakeDecimalInParam(name);
		}

		public void Dispose()
		{
		}
	}
}
