using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	#region 人力资源计划
	public partial class HRPlanDB
	{
		/// <summary>单元编码范围内、满足条件的计划（ID 在第 0 列）。</summary>
		public static DataTable GetQueryList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			string sql = "SELECT * FROM REC_HRPlan WHERE 1 = 1" + RCSql.InUnits("UnitID", unitCodes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate DESC");
			return RCSql.Select(sql, prams);
		}

		public static DataTable GetQueryTable(string[] unitCodes, string condition, string sort)
		{
			return GetQueryList(unitCodes, condition, sort);
		}

		/// <summary>范围内尚未提交（审批状态 0）的计划。</summary>
		public static DataTable GetNotSubmitList(string[] codes)
		{
			return GetQueryList(codes, "ApproveStatus = 0", null);
		}

		public static DataTable GetRightList(string[] codes)
		{
			return GetQueryList(codes, null, null);
		}

		public static bool IsHasPlanPosition(Guid planid)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_HRPlanPosition WHERE HRPlanID = ?", RCSql.G("HRPlanID", planid)) > 0;
		}

		/// <summary>已提交审批（审批状态不为 0）的计划，附加条件由调用方给出。</summary>
		public static DataTable GetProcessInstanceList(string condition)
		{
			return RCSql.Select("SELECT * FROM REC_HRPlan WHERE ApproveStatus <> 0" + RCSql.And(condition) + " ORDER BY SubmitDate DESC");
		}

		public DataTable GetPlanList(Guid unitid)
		{
			return RCSql.Select("SELECT * FROM REC_HRPlan WHERE UnitID = ? ORDER BY CreateDate", RCSql.G("UnitID", unitid));
		}
	}

	public partial class HRPlanPositionDB
	{
		public DataTable GetPlanPositionList(Guid planid)
		{
			return RCSql.Select("SELECT * FROM REC_HRPlanPosition WHERE HRPlanID = ? ORDER BY CreateDate", RCSql.G("HRPlanID", planid));
		}

		public static DataTable GetQueryList(Guid planid, string condition, string sort)
		{
			return RCSql.Select("SELECT * FROM REC_HRPlanPosition WHERE HRPlanID = ?" + RCSql.And(condition)
				+ RCSql.OrderBy(sort, "CreateDate"), RCSql.G("HRPlanID", planid));
		}

		/// <summary>计划岗位来源的需求申请所在单元的名称（Name 列）。</summary>
		public static DataTable GetUnitNameFromReqApplication(Guid planPosId)
		{
			return RCSql.Select(@"SELECT U.Name FROM REC_HRPlanPosition P INNER JOIN REC_ReqPosition R ON R.ID = P.ReqID
				INNER JOIN ORG_Unit U ON U.ID = R.UnitID WHERE P.ID = ?", RCSql.G("ID", planPosId));
		}

		/// <summary>同一计划中另一行（ID 不为 hrpositionid）已用这个岗位。</summary>
		public static bool IsExistPosID(Guid positionid, Guid planid, Guid hrpositionid)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_HRPlanPosition WHERE PositionID = ? AND HRPlanID = ? AND ID <> ?",
				RCSql.G("PositionID", positionid), RCSql.G("HRPlanID", planid), RCSql.G("ID", hrpositionid)) > 0;
		}

		public static bool IsExistPosName(string positionname, Guid planid, Guid hrpositionid)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_HRPlanPosition WHERE PositionName = ? AND HRPlanID = ? AND ID <> ?",
				RCSql.S("PositionName", positionname), RCSql.G("HRPlanID", planid), RCSql.G("ID", hrpositionid)) > 0;
		}
	}
	#endregion

	#region 招聘需求任务与通知
	public partial class ReqRecruitDB
	{
		public DataTable GetList(Guid unitid)
		{
			return RCSql.Select("SELECT * FROM REC_ReqRecruit WHERE UnitID = ? ORDER BY CreateDate", RCSql.G("UnitID", unitid));
		}

		public static DataTable GetQueryList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_ReqRecruit WHERE 1 = 1" + RCSql.InUnits("UnitID", unitCodes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate DESC"), prams);
		}

		public static DataTable GetRightList(string[] codes)
		{
			return GetQueryList(codes, null, null);
		}

		/// <summary>任务在 dueTaskDate 那天仍在起止日期之内。</summary>
		public static bool IsValidTask(Guid reqRecruitId, DateTime dueTaskDate)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_ReqRecruit WHERE ID = ? AND StartDate <= ? AND EndDate >= ?",
				RCSql.G("ID", reqRecruitId), RCSql.D("StartDate", dueTaskDate.Date), RCSql.D("EndDate", dueTaskDate.Date)) > 0;
		}
	}

	/// <summary>
	/// 招聘需求通知发到的单元及其回复状态（REC_ReqRecruitNotice：ReqRecruitID, UnitID, ReplyStatus）。
	/// </summary>
	public class ReqRecruitNoticeDB : IDisposable
	{
		public void AddUnit(Guid reqrecruitid, Guid unitid)
		{
			if (RCSql.Count("SELECT COUNT(*) FROM REC_ReqRecruitNotice WHERE ReqRecruitID = ? AND UnitID = ?",
				RCSql.G("ReqRecruitID", reqrecruitid), RCSql.G("UnitID", unitid)) == 0)
				RCSql.Run("INSERT INTO REC_ReqRecruitNotice (ReqRecruitID, UnitID, ReplyStatus) VALUES (?, ?, 0)",
					RCSql.G("ReqRecruitID", reqrecruitid), RCSql.G("UnitID", unitid));
		}

		public void DeleteUnit(Guid reqrecruitid, Guid unitid)
		{
			RCSql.Run("DELETE FROM REC_ReqRecruitNotice WHERE ReqRecruitID = ? AND UnitID = ?",
				RCSql.G("ReqRecruitID", reqrecruitid), RCSql.G("UnitID", unitid));
		}

		public int GetReplyStatus(Guid reqrecruitid, Guid unitid)
		{
			return DbUtils.GetInt32Value(RCSql.Scalar("SELECT ReplyStatus FROM REC_ReqRecruitNotice WHERE ReqRecruitID = ? AND UnitID = ?",
				RCSql.G("ReqRecruitID", reqrecruitid), RCSql.G("UnitID", unitid)), 0);
		}

		public void SetReplyStatus(Guid reqrecruitid, Guid unitid, int status)
		{
			RCSql.Run("UPDATE REC_ReqRecruitNotice SET ReplyStatus = ? WHERE ReqRecruitID = ? AND UnitID = ?",
				RCSql.I("ReplyStatus", status), RCSql.G("ReqRecruitID", reqrecruitid), RCSql.G("UnitID", unitid));
		}

		/// <summary>通知发到的单元（UnitID、单元名称 UnitName、回复状态 ReplyStatus）。</summary>
		public DataTable GetUnitList(Guid reqrecruitid)
		{
			return RCSql.Select(@"SELECT N.UnitID, U.Name AS UnitName, N.ReplyStatus FROM REC_ReqRecruitNotice N
				LEFT JOIN ORG_Unit U ON U.ID = N.UnitID WHERE N.ReqRecruitID = ? ORDER BY U.Code", RCSql.G("ReqRecruitID", reqrecruitid));
		}

		public void Dispose()
		{
		}
	}
	#endregion

	#region 招聘渠道
	public partial class RecruitChannelDB
	{
		public static DataTable GetList(string condition, string sort)
		{
			return RCSql.Select("SELECT * FROM REC_RecruitChannel WHERE 1 = 1" + RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate"));
		}

		public static DataTable GetListByType(Guid channelTypeId)
		{
			return RCSql.Select("SELECT * FROM REC_RecruitChannel WHERE ChannelTypeID = ? ORDER BY CreateDate", RCSql.G("ChannelTypeID", channelTypeId));
		}

		/// <summary>另一渠道（ID 不为 id）已用这个名称。</summary>
		public static bool IsNameExist(string id, string name)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_RecruitChannel WHERE Name = ? AND (? IS NULL OR ID <> ?)",
				RCSql.S("Name", name), RCSql.G("ID1", id), RCSql.G("ID2", id)) > 0;
		}

		/// <summary>没有应聘者来自其中任一渠道时才能删除（REC_BaseInfo.ChannelID 存渠道 ID 的文本）。</summary>
		public static bool CanBeDelete(string ids)
		{
			ArrayList prams = new ArrayList();
			string list = RCSql.InIds(ids, prams);
			return RCSql.Count("SELECT COUNT(*) FROM REC_BaseInfo WHERE lower(ChannelID) IN (SELECT lower(CAST(ID AS varchar(50))) FROM REC_RecruitChannel WHERE ID IN (" + list + "))",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter))) == 0;
		}

		public static void Deletes(string ids)
		{
			ArrayList prams = new ArrayList();
			string list = RCSql.InIds(ids, prams);
			RCSql.Run("DELETE FROM REC_RecruitChannel WHERE ID IN (" + list + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>渠道类型（REC_RecruitChannelType：ID, Name）。</summary>
		public static DataTable GetChannelTypeList()
		{
			return RCSql.Select("SELECT ID, Name FROM REC_RecruitChannelType ORDER BY Index_");
		}

		/// <summary>类型名称为 channelTypeName 的渠道（ID, Name）。</summary>
		public static DataTable GetChannelIdByName(string channelTypeName)
		{
			return RCSql.Select(@"SELECT C.ID, C.Name FROM REC_RecruitChannel C INNER JOIN REC_RecruitChannelType T ON T.ID = C.ChannelTypeID
				WHERE T.Name = ?", RCSql.S("Name", channelTypeName));
		}

		public static DataTable GetChannelIdAndTypeIdByChannelName(string channelName)
		{
			return RCSql.Select("SELECT ID, ChannelTypeID FROM REC_RecruitChannel WHERE Name = ?", RCSql.S("Name", channelName));
		}
	}
	#endregion

	#region 招聘计划、活动与职位
	public partial class RecruitPlanDB
	{
		public static DataTable GetItemList(string[] codes)
		{
			return GetItemList(codes, null);
		}

		public static DataTable GetItemList(string[] codes, string conditions)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_RecruitPlan WHERE 1 = 1" + RCSql.InUnits("UnitID", codes, prams)
				+ RCSql.And(conditions) + " ORDER BY CreateDate DESC", prams);
		}

		/// <summary>审批通过（审批状态 2）的计划。</summary>
		public static DataTable GetPassedList(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_RecruitPlan WHERE ApproveStatus = 2" + RCSql.InUnits("UnitID", codes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate DESC"), prams);
		}

		/// <summary>计划各活动的招聘职位的需求人数之和。</summary>
		public static int GetPlanNumber(string planid)
		{
			return RCSql.Count(@"SELECT COALESCE(SUM(P.ReqNumber), 0) FROM REC_RecruitPosition P
				INNER JOIN REC_RecruitActivity A ON A.ID = P.ActivityID WHERE A.RecruitPlanID = ?", RCSql.G("RecruitPlanID", planid));
		}

		/// <summary>计划各活动中已入职（面试状态 9 Hired）的人数。</summary>
		public static int GetRealNumber(string planid)
		{
			return RCSql.Count(@"SELECT COUNT(*) FROM REC_InterView I
				INNER JOIN REC_RecruitActivity A ON A.ID = I.ActivityID WHERE A.RecruitPlanID = ? AND I.Status = 9", RCSql.G("RecruitPlanID", planid));
		}

		public static bool IsHasSummary(string planid)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_RecruitSummary WHERE RecruitPlanID = ?", RCSql.G("RecruitPlanID", planid)) > 0;
		}

		/// <summary>计划各活动的招聘职位。</summary>
		public static DataTable GetReqPositioon(string planid)
		{
			return RCSql.Select(@"SELECT P.* FROM REC_RecruitPosition P INNER JOIN REC_RecruitActivity A ON A.ID = P.ActivityID
				WHERE A.RecruitPlanID = ? ORDER BY P.CreateDate", RCSql.G("RecruitPlanID", planid));
		}

		public static bool IsExistRecruitPosition(string planId)
		{
			return GetReqPositioon(planId).Rows.Count > 0;
		}

		public static DataTable GetProcessInstanceList(string condition)
		{
			return RCSql.Select("SELECT * FROM REC_RecruitPlan WHERE ApproveStatus <> 0" + RCSql.And(condition) + " ORDER BY SubmitDate DESC");
		}
	}

	public partial class RecruitActivityDB
	{
		public static DataTable GetItemList(Guid planId)
		{
			return GetItemList(planId, null);
		}

		public static DataTable GetItemList(Guid planId, string conditions)
		{
			return RCSql.Select("SELECT * FROM REC_RecruitActivity WHERE RecruitPlanID = ?" + RCSql.And(conditions) + " ORDER BY CreateDate",
				RCSql.G("RecruitPlanID", planId));
		}

		public static DataTable GetItemList(string[] planIds)
		{
			ArrayList prams = new ArrayList();
			string list = RCSql.InIds(string.Join(",", planIds ?? new string[0]), prams);
			return RCSql.Select("SELECT * FROM REC_RecruitActivity WHERE RecruitPlanID IN (" + list + ") ORDER BY CreateDate", prams);
		}

		/// <summary>招聘对象（REC_Code_RecruitTarget：ID, Name）。</summary>
		public static DataTable GetRecruitTargetList()
		{
			return RCSql.Select("SELECT ID, Name FROM REC_Code_RecruitTarget ORDER BY Index_");
		}
	}

	public partial class RecruitPositionDB
	{
		/// <summary>发布方式（REC_Code_AnnouceType：Code, Description）。</summary>
		public static DataTable GetAnnouceTypeList()
		{
			return RCSql.Select("SELECT Code, Description FROM REC_Code_AnnouceType ORDER BY Index_");
		}

		public static DataTable GetAnnoucedPositionList(string[] rangecodes, int annouceStatus, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			string sql = "SELECT * FROM REC_RecruitPosition WHERE AnnouceStatus = ?";
			prams.Add(RCSql.I("AnnouceStatus", annouceStatus));
			sql += RCSql.InUnits("UnitID", rangecodes, prams) + RCSql.And(condition) + RCSql.OrderBy(sort, "AnnouceDate DESC");
			return RCSql.Select(sql, prams);
		}

		public static DataTable GetAnnoucedPositionList(string[] rangecodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_RecruitPosition WHERE 1 = 1" + RCSql.InUnits("UnitID", rangecodes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate DESC"), prams);
		}

		public static bool IsHasPosition(string applicantid, string positionid)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_InterView WHERE ApplicantID = ? AND PositionID = ?",
				RCSql.G("ApplicantID", applicantid), RCSql.G("PositionID", positionid)) > 0;
		}

		public static DataTable GetItemList(Guid activityId)
		{
			return GetItemList(activityId, null);
		}

		/// <summary>sqlFlag 为 1 时只取已发布（发布状态 1）的职位。</summary>
		public static DataTable GetItemList(Guid activityId, int sqlFlag)
		{
			return GetItemList(activityId, sqlFlag == 1 ? "AnnouceStatus = 1" : null);
		}

		public static DataTable GetItemList(Guid activityId, string conditions)
		{
			return RCSql.Select("SELECT * FROM REC_RecruitPosition WHERE ActivityID = ?" + RCSql.And(conditions) + " ORDER BY CreateDate",
				RCSql.G("ActivityID", activityId));
		}

		/// <summary>范围内的需求职位；isShowAll 为 false 时只取审批通过（状态 2）的。</summary>
		public static DataTable GetReqPositionList(string[] rangecodes, bool isShowAll)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_ReqPosition WHERE 1 = 1" + (isShowAll ? "" : " AND ApproveStatus = 2")
				+ RCSql.InUnits("UnitID", rangecodes, prams) + " ORDER BY CreateDate", prams);
		}

		/// <summary>内部员工应聘：以员工的 ID 建（或更新）应聘者基本信息。</summary>
		public static void AppPosition(string empId, string empName, int sex, string email, string birthday)
		{
			if (RCSql.Count("SELECT COUNT(*) FROM REC_BaseInfo WHERE ApplicantID = ?", RCSql.G("ApplicantID", empId)) == 0)
				RCSql.Run("INSERT INTO REC_BaseInfo (ApplicantID, ApplicantName, SexType, Email, Birthday, PersonalCategory, CreateDate) VALUES (?, ?, ?, ?, ?, 1, getdate())",
					RCSql.G("ApplicantID", empId), RCSql.S("ApplicantName", empName), RCSql.S("SexType", sex.ToString()),
					RCSql.S("Email", email), RCSql.S("Birthday", birthday));
			else
				RCSql.Run("UPDATE REC_BaseInfo SET ApplicantName = ?, SexType = ?, Email = ?, Birthday = ? WHERE ApplicantID = ?",
					RCSql.S("ApplicantName", empName), RCSql.S("SexType", sex.ToString()), RCSql.S("Email", email),
					RCSql.S("Birthday", birthday), RCSql.G("ApplicantID", empId));
		}
	}
	#endregion

	#region 需求职位
	public partial class ReqPositionDB
	{
		public static void DeleteRelatedPositon(string reqAppId)
		{
			RCSql.Run("DELETE FROM REC_ReqPosition WHERE ReqAppID = ?", RCSql.G("ReqAppID", reqAppId));
		}

		public static void Deletes(string ids)
		{
			ArrayList prams = new ArrayList();
			string list = RCSql.InIds(ids, prams);
			RCSql.Run("DELETE FROM REC_ReqPosition WHERE ID IN (" + list + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		public static DataTable GetRelatedPostion(string appId, string condition, string sort)
		{
			return RCSql.Select("SELECT * FROM REC_ReqPosition WHERE ReqAppID = ?" + RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate"),
				RCSql.G("ReqAppID", appId));
		}

		/// <summary>随通知（noticeId）提交的申请中的需求职位。</summary>
		public static DataTable GetRelatedByNotice(string noticeId, string condition, string sort)
		{
			return RCSql.Select(@"SELECT P.* FROM REC_ReqPosition P INNER JOIN REC_ReqApplication A ON A.ID = P.ReqAppID
				WHERE A.NoticeID = ?" + RCSql.And(condition) + RCSql.OrderBy(sort, "P.CreateDate"), RCSql.G("NoticeID", noticeId));
		}

		/// <summary>同 GetRelatedByNotice，只取已提交（申请状态不为 0）的申请。</summary>
		public static DataTable GetRelatedByNotice2(string noticeId, string condition, string sort)
		{
			return RCSql.Select(@"SELECT P.* FROM REC_ReqPosition P INNER JOIN REC_ReqApplication A ON A.ID = P.ReqAppID
				WHERE A.NoticeID = ? AND A.Status <> 0" + RCSql.And(condition) + RCSql.OrderBy(sort, "P.CreateDate"), RCSql.G("NoticeID", noticeId));
		}

		/// <summary>范围内已提交审批（审批状态不为 0）的需求职位。</summary>
		public static DataTable GetCommitReqPositions(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_ReqPosition WHERE ApproveStatus <> 0" + RCSql.InUnits("UnitID", unitCodes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate"), prams);
		}

		public static DataTable GetReqPositionDT(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_ReqPosition WHERE 1 = 1" + RCSql.InUnits("UnitID", unitCodes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate"), prams);
		}

		public static DataTable GetProcessInstanceList(string condition)
		{
			return RCSql.Select("SELECT * FROM REC_ReqPosition WHERE ApproveStatus <> 0" + RCSql.And(condition) + " ORDER BY CreateDate");
		}

		/// <summary>同一申请中另一需求职位（ID 不为 appPosId）已用这个岗位。</summary>
		public static bool IsPosIdExist(string appId, string appPosId, string posId)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_ReqPosition WHERE ReqAppID = ? AND PositionID = ? AND (? IS NULL OR ID <> ?)",
				RCSql.G("ReqAppID", appId), RCSql.G("PositionID", posId), RCSql.G("ID1", appPosId), RCSql.G("ID2", appPosId)) > 0;
		}

		public static bool IsPosNameExist(string posName)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_ReqPosition WHERE PositionName = ?", RCSql.S("PositionName", posName)) > 0;
		}

		public static bool IsPosNameExist(string appId, string id, string posName)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_ReqPosition WHERE ReqAppID = ? AND PositionName = ? AND (? IS NULL OR ID <> ?)",
				RCSql.G("ReqAppID", appId), RCSql.S("PositionName", posName), RCSql.G("ID1", id), RCSql.G("ID2", id)) > 0;
		}
	}
	#endregion

	#region 录用设置、职位阶段
	/// <summary>
	/// 录用设置（REC_EmploySetting：FID, FName, FIsShow），录用设置页按 FID、FIsShow 读取。
	/// </summary>
	public class EmploySettingDB
	{
		public static void UpdateEmploySetting(int isShow, Guid id)
		{
			RCSql.Run("UPDATE REC_EmploySetting SET FIsShow = ? WHERE FID = ?", RCSql.I("FIsShow", isShow), RCSql.G("FID", id));
		}

		public static DataTable GetEmploySettingInfo()
		{
			return RCSql.Select("SELECT * FROM REC_EmploySetting ORDER BY Index_");
		}
	}

	/// <summary>
	/// 应聘者在职位上的阶段（REC_TRM_PositionPhase）。
	/// </summary>
	public class PositionPhaseDBUpdate
	{
		public void Drop(Guid id)
		{
			RCSql.Run("DELETE FROM REC_TRM_PositionPhase WHERE ID = ?", RCSql.G("ID", id));
		}

		/// <summary>把阶段标为已完成（Status 1）并记下完成时间，返回该时间。</summary>
		public DateTime UpdateStatus(Guid id)
		{
			DateTime now = DateTime.Now;
			RCSql.Run("UPDATE REC_TRM_PositionPhase SET Status = 1, FinishDate = ? WHERE ID = ?", RCSql.D("FinishDate", now), RCSql.G("ID", id));
			return now;
		}
	}
	#endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	#region 招聘需求申请
	public partial class ReqApplicationDB
	{
		/// <summary>同一单元中另一申请（ID 不为 id）已用这个名称。</summary>
		public bool IsNameExist(string id, string unitID, string name)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_ReqApplication WHERE UnitID = ? AND Name = ? AND ID <> ?",
				RCSql.G("UnitID", unitID), RCSql.S("Name", name), RCSql.G("ID", id)) > 0;
		}

		/// <summary>单元编码范围内、满足条件的申请。</summary>
		public DataTable GetData(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return RCSql.Select("SELECT * FROM REC_ReqApplication WHERE 1 = 1" + RCSql.InUnits("UnitID", codes, prams)
				+ RCSql.And(condition) + RCSql.OrderBy(sort, "CreateDate DESC"), prams);
		}
	}
	#endregion
}
