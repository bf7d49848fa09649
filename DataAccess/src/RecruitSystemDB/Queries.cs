using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB
{
	// 各招聘表的新建、删除与列表（列表第 0 列为 ID，按建立时间排序）。

	#region 招聘计划、活动、单位职位
	public partial class RecruitPlanDBUpdate
	{
		public Guid Create(string name, float budget, string coverArea, Guid executeDeptID, Guid executePersonID,
			DateTime startDate, DateTime endDate, string remark, string companyCode)
		{
			return InsertRow("Name", name, "Budget", (decimal)budget, "CoverArea", coverArea, "ExecuteDepartment", executeDeptID,
				"ExecutePerson", executePersonID, "StartDate", startDate, "EndDate", endDate, "Remark", remark,
				"CompanyCode", companyCode, "SubmitStatus", 0, "IsCopy", 0);
		}

		/// <summary>删除计划及其活动、活动的单位职位。</summary>
		public void Drop(Guid id)
		{
			Run("DELETE FROM RC_RecruitUnit WHERE RecruitActivity_ID IN (SELECT ID FROM RC_RecruitActivity WHERE RecruitPlan_ID = ?)", P("RecruitPlan_ID", id));
			Run("DELETE FROM RC_RecruitActivity WHERE RecruitPlan_ID = ?", P("RecruitPlan_ID", id));
			DeleteRow(id);
		}
	}

	public partial class RecruitPlanDBInfo
	{
		public DataTable GetPlanIDs()
		{
			return Select("SELECT ID FROM RC_RecruitPlan WHERE IsCopy = 0 ORDER BY CreateDate");
		}

		public DataTable GetPlanIDs(string companyCode)
		{
			return Select("SELECT ID FROM RC_RecruitPlan WHERE IsCopy = 0 AND CompanyCode = ? ORDER BY CreateDate", P("CompanyCode", (object)companyCode));
		}

		/// <summary>已写总结的计划。</summary>
		public DataTable GetRecruitSummarys(string companyCode)
		{
			return Select("SELECT ID FROM RC_RecruitPlan WHERE IsCopy = 0 AND CompanyCode = ? AND SummaryMemo IS NOT NULL ORDER BY CreateDate",
				P("CompanyCode", (object)companyCode));
		}

		public DataTable GetRecruitActivities(Guid planId)
		{
			return Select("SELECT ID FROM RC_RecruitActivity WHERE RecruitPlan_ID = ? AND IsCopy = 0 ORDER BY CreateDate", P("RecruitPlan_ID", planId));
		}

		/// <summary>计划各活动的单位职位。</summary>
		public DataTable GetAppUnits(Guid planId)
		{
			return Select(@"SELECT U.ID FROM RC_RecruitUnit U INNER JOIN RC_RecruitActivity A ON A.ID = U.RecruitActivity_ID
				WHERE A.RecruitPlan_ID = ? AND U.IsCopy = 0 ORDER BY U.CreateDate", P("RecruitPlan_ID", planId));
		}

		/// <summary>应聘计划各单位职位上岗位的应聘者。</summary>
		public DataTable GetApps(Guid planId)
		{
			return Select(@"SELECT ID FROM RC_Applicant WHERE PositionID IN (SELECT U.Position_ID FROM RC_RecruitUnit U
				INNER JOIN RC_RecruitActivity A ON A.ID = U.RecruitActivity_ID WHERE A.RecruitPlan_ID = ?) ORDER BY CreateDate", P("RecruitPlan_ID", planId));
		}
	}

	public partial class RecruitActivityDBUpdate
	{
		public Guid Create(Guid recruitPlanID, string name, string place, DateTime startDate, DateTime endDate, Guid recruitTarget, string remark)
		{
			return InsertRow("RecruitPlan_ID", recruitPlanID, "RecruitActivityName", name, "Place", place, "StartDate", startDate,
				"EndDate", endDate, "RecruitTarget", recruitTarget, "Remark", remark, "ActivityStatus", 0, "IsCopy", 0);
		}

		public void Drop(Guid id)
		{
			Run("DELETE FROM RC_RecruitUnit WHERE RecruitActivity_ID = ?", P("RecruitActivity_ID", id));
			DeleteRow(id);
		}
	}

	public partial class RecruitActivityDBInfo
	{
		public DataTable GetActivities()
		{
			return Select("SELECT ID FROM RC_RecruitActivity WHERE IsCopy = 0 ORDER BY CreateDate");
		}

		/// <summary>计划中叫这个名称的活动数。</summary>
		public int HasAct(Guid planID, string name)
		{
			return Count("SELECT COUNT(*) FROM RC_RecruitActivity WHERE RecruitPlan_ID = ? AND RecruitActivityName = ?",
				P("RecruitPlan_ID", planID), P("RecruitActivityName", (object)name));
		}
	}

	public partial class RecruitUnitDBUpdate
	{
		public Guid Create(Guid recruitActivityID, Guid deptID, Guid positionID, string workArea, DateTime validDate, string positionDescription,
			string positionDuty, int recruitUnitType, int needingNumber, string companyCode)
		{
			return InsertRow("RecruitActivity_ID", recruitActivityID, "Dept_ID", deptID, "Position_ID", positionID, "WorkArea", workArea,
				"ValidDate", validDate, "PositionDescription", positionDescription, "PositionDuty", positionDuty, "RecruitUnitType", recruitUnitType,
				"NeedingNumber", needingNumber, "CompanyCode", companyCode, "EnableStatus", 0, "AnnouceStatus", false, "IsCopy", 0);
		}

		public void Drop(Guid id)
		{
			DeleteRow(id);
		}
	}

	public partial class RecruitUnitDBInfo
	{
		public int GetRecruitUnitType(Guid id)
		{
			return GetInt32(id, "RecruitUnitType");
		}

		public DataTable GetUnits()
		{
			return Select("SELECT ID FROM RC_RecruitUnit WHERE IsCopy = 0 ORDER BY CreateDate");
		}

		/// <summary>活动的单位职位。</summary>
		public DataTable GetUnits(Guid activityID)
		{
			return Select("SELECT ID FROM RC_RecruitUnit WHERE RecruitActivity_ID = ? AND IsCopy = 0 ORDER BY CreateDate", P("RecruitActivity_ID", activityID));
		}

		public DataTable GetUnits(string companyCode)
		{
			return Select("SELECT ID FROM RC_RecruitUnit WHERE CompanyCode = ? AND IsCopy = 0 ORDER BY CreateDate", P("CompanyCode", (object)companyCode));
		}

		public DataTable GetUnits(string companyCode, int enableStatus)
		{
			return Select("SELECT ID FROM RC_RecruitUnit WHERE CompanyCode = ? AND EnableStatus = ? AND IsCopy = 0 ORDER BY CreateDate",
				P("CompanyCode", (object)companyCode), P("EnableStatus", (object)enableStatus));
		}

		public DataTable GetUnits(int enableStatus)
		{
			return Select("SELECT ID FROM RC_RecruitUnit WHERE EnableStatus = ? AND IsCopy = 0 ORDER BY CreateDate", P("EnableStatus", (object)enableStatus));
		}

		/// <summary>内部渠道（RecruitUnitType 0）的单位职位。</summary>
		public DataTable GetInnerUnits(int enableStatus)
		{
			return Select("SELECT ID FROM RC_RecruitUnit WHERE RecruitUnitType = 0 AND EnableStatus = ? AND IsCopy = 0 ORDER BY CreateDate",
				P("EnableStatus", (object)enableStatus));
		}

		/// <summary>对外渠道（RecruitUnitType 不为 0）的单位职位。</summary>
		public DataTable GetOutsideUnits(int enableStatus)
		{
			return Select("SELECT ID FROM RC_RecruitUnit WHERE RecruitUnitType <> 0 AND EnableStatus = ? AND IsCopy = 0 ORDER BY CreateDate",
				P("EnableStatus", (object)enableStatus));
		}

		/// <summary>招聘中的岗位（不重复，ID 列）。</summary>
		public DataTable GetPositions(string companyCode, int enableStatus)
		{
			return Select("SELECT DISTINCT Position_ID AS ID FROM RC_RecruitUnit WHERE CompanyCode = ? AND EnableStatus = ? AND IsCopy = 0",
				P("CompanyCode", (object)companyCode), P("EnableStatus", (object)enableStatus));
		}

		public DataTable GetPositions(int enableStatus)
		{
			return Select("SELECT DISTINCT Position_ID AS ID FROM RC_RecruitUnit WHERE EnableStatus = ? AND IsCopy = 0", P("EnableStatus", (object)enableStatus));
		}

		/// <summary>对外（RecruitUnitType 不为 0）招聘中的岗位。</summary>
		public DataTable GetPositionsOuter(string companyCode, int enableStatus)
		{
			return Select("SELECT DISTINCT Position_ID AS ID FROM RC_RecruitUnit WHERE CompanyCode = ? AND EnableStatus = ? AND RecruitUnitType <> 0 AND IsCopy = 0",
				P("CompanyCode", (object)companyCode), P("EnableStatus", (object)enableStatus));
		}

		/// <summary>活动中这个岗位的单位职位数。</summary>
		public int HasUnit(Guid activityID, Guid positionID)
		{
			return Count("SELECT COUNT(*) FROM RC_RecruitUnit WHERE RecruitActivity_ID = ? AND Position_ID = ?",
				P("RecruitActivity_ID", activityID), P("Position_ID", positionID));
		}

		/// <summary>计划、活动、单位职位三张表。</summary>
		public DataSet GetInfo()
		{
			DataSet ds = new DataSet();
			DataTable t = Select("SELECT * FROM RC_RecruitPlan WHERE IsCopy = 0 ORDER BY CreateDate");
			t.TableName = "RC_RecruitPlan";
			ds.Tables.Add(t);
			t = Select("SELECT * FROM RC_RecruitActivity WHERE IsCopy = 0 ORDER BY CreateDate");
			t.TableName = "RC_RecruitActivity";
			ds.Tables.Add(t);
			t = Select("SELECT * FROM RC_RecruitUnit WHERE IsCopy = 0 ORDER BY CreateDate");
			t.TableName = "RC_RecruitUnit";
			ds.Tables.Add(t);
			return ds;
		}
	}
	#endregion

	#region 用人需求
	public partial class RequirementApplicationDBUpdate
	{
		public Guid Create(string companyCode, string name, Guid noticeID, Guid deptID, string remark, int appType, DateTime applyDate)
		{
			return InsertRow("CompanyCode", companyCode, "Name", name, "Notice", noticeID, "Department", deptID, "Remark", remark,
				"AppType", appType, "ApplyDate", applyDate, "Status", 0);
		}

		public void Drop(Guid id)
		{
			Run("DELETE FROM RC_PositionRequirementUnit WHERE AppID = ?", P("AppID", id));
			DeleteRow(id);
		}

		public void Update(Guid id, string name, string remark)
		{
			SetValue(id, "Name", name);
			SetValue(id, "Remark", remark);
		}
	}

	public partial class RequirementApplicationDBInfo
	{
		public DataTable GetApplications(string companyCode)
		{
			return Select("SELECT ID FROM RC_RequirementApplication WHERE CompanyCode = ? ORDER BY CreateDate", P("CompanyCode", (object)companyCode));
		}

		public DataTable GetApplications(Guid deptID)
		{
			return Select("SELECT ID FROM RC_RequirementApplication WHERE Department = ? ORDER BY CreateDate", P("Department", deptID));
		}

		/// <summary>尚未提交（Status 0）的申请。</summary>
		public DataTable GetTempApplications(string companyCode)
		{
			return Select("SELECT ID FROM RC_RequirementApplication WHERE CompanyCode = ? AND Status = 0 ORDER BY CreateDate", P("CompanyCode", (object)companyCode));
		}

		public DataTable GetRequirmentUnits(Guid id)
		{
			return Select("SELECT ID FROM RC_PositionRequirementUnit WHERE AppID = ? ORDER BY CreateDate", P("AppID", id));
		}

		/// <summary>部门对这个通知的申请；没有时为 Guid.Empty。</summary>
		public Guid HasApplication(Guid noticeID, Guid deptID)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM RC_RequirementApplication WHERE Notice = ? AND Department = ?",
				P("Notice", noticeID), P("Department", deptID)));
		}
	}

	public partial class RecruitTargetDBInfo
	{
		public string GetRecruitTargetName(Guid id)
		{
			return GetString(id, "RecruitTargetName");
		}

		public DataTable GetTargets()
		{
			return Select("SELECT ID, RecruitTargetName, Remark FROM RC_RecruitTarget ORDER BY CreateDate");
		}
	}

	public partial class RecruitTypeDBInfo
	{
		public DataTable GetTypes()
		{
			return Select("SELECT ID, RecruitTypeName, Remark FROM RC_RecruitType ORDER BY CreateDate");
		}
	}

	public partial class PositionRequirementUnitDBUpdate
	{
		public Guid Create(Guid appID, Guid deptID, Guid positionID, string positionName, string reason, string positionDescription,
			int needingPersonNumber, int requirementType, DateTime enableDate)
		{
			return InsertRow("AppID", appID, "BelongApplication", appID, "Department", deptID, "Position", positionID, "PositionName", positionName,
				"Reason", reason, "PositionDescription", positionDescription, "NeedingPersonNumber", needingPersonNumber,
				"RequirementType", requirementType, "EnableDate", enableDate, "Status", 0, "ConfirmStatus", 0, "UpdateLog", 0);
		}

		public void Drop(Guid id)
		{
			DeleteRow(id);
		}
	}

	public partial class PositionRequirementUnitDBInfo
	{
		private const string CompanyUnits = "SELECT U.ID FROM RC_PositionRequirementUnit U INNER JOIN RC_RequirementApplication A ON A.ID = U.AppID WHERE A.CompanyCode = ?";

		public DataTable GetUnits()
		{
			return Select("SELECT ID FROM RC_PositionRequirementUnit ORDER BY CreateDate");
		}

		public DataTable GetUnits(Guid appID)
		{
			return Select("SELECT ID FROM RC_PositionRequirementUnit WHERE AppID = ? ORDER BY CreateDate", P("AppID", appID));
		}

		public DataTable GetUnits(int requirementType)
		{
			return Select("SELECT ID FROM RC_PositionRequirementUnit WHERE RequirementType = ? ORDER BY CreateDate", P("RequirementType", (object)requirementType));
		}

		/// <summary>公司已提交（申请 Status 不为 0）、还未确认（ConfirmStatus 0）的需求。</summary>
		public DataTable GetNeedSettingUnits(string companyCode)
		{
			return Select(CompanyUnits + " AND A.Status <> 0 AND U.ConfirmStatus = 0 ORDER BY U.CreateDate", P("CompanyCode", (object)companyCode));
		}

		public DataTable GetTempUnits(string companyCode, int appType)
		{
			return Select(CompanyUnits + " AND A.AppType = ? ORDER BY U.CreateDate", P("CompanyCode", (object)companyCode), P("AppType", (object)appType));
		}

		public DataTable GetTempUnits(string companyCode, int appType, int confirmStatus)
		{
			return Select(CompanyUnits + " AND A.AppType = ? AND U.ConfirmStatus = ? ORDER BY U.CreateDate",
				P("CompanyCode", (object)companyCode), P("AppType", (object)appType), P("ConfirmStatus", (object)confirmStatus));
		}

		/// <summary>某部门岗位（Position）上的需求。</summary>
		public DataTable GetTempUnits(Guid positionID, int appType, int confirmStatus)
		{
			return Select(@"SELECT U.ID FROM RC_PositionRequirementUnit U INNER JOIN RC_RequirementApplication A ON A.ID = U.AppID
				WHERE U.Position = ? AND A.AppType = ? AND U.ConfirmStatus = ? ORDER BY U.CreateDate",
				P("Position", positionID), P("AppType", (object)appType), P("ConfirmStatus", (object)confirmStatus));
		}

		/// <summary>对这个通知所提申请中的全部需求。</summary>
		public DataTable GetTotalUnit(Guid noticeID)
		{
			return Select(@"SELECT U.ID FROM RC_PositionRequirementUnit U INNER JOIN RC_RequirementApplication A ON A.ID = U.AppID
				WHERE A.Notice = ? ORDER BY U.CreateDate", P("Notice", noticeID));
		}

		public int HasPositionID(Guid appID, Guid deptID, Guid positionID)
		{
			return Count("SELECT COUNT(*) FROM RC_PositionRequirementUnit WHERE AppID = ? AND Department = ? AND Position = ?",
				P("AppID", appID), P("Department", deptID), P("Position", positionID));
		}

		public int HasPositionName(Guid appID, Guid deptID, string positionName)
		{
			return Count("SELECT COUNT(*) FROM RC_PositionRequirementUnit WHERE AppID = ? AND Department = ? AND PositionName = ?",
				P("AppID", appID), P("Department", deptID), P("PositionName", (object)positionName));
		}
	}

	public partial class CompanyRequirementUnitDBUpdate
	{
		public Guid Create(Guid cAppID, Guid deptID, Guid positionID, string positionName, string reason, string positionDescription,
			int needingPersonNumber, int requirementType, DateTime enableDate, int comeFrom)
		{
			return InsertRow("CApp_ID", cAppID, "BelongApplication", cAppID, "Department", deptID, "Position", positionID, "PositionName", positionName,
				"Reason", reason, "PositionDescription", positionDescription, "NeedingPersonNumber", needingPersonNumber,
				"RequirementType", requirementType, "EnableDate", enableDate, "ComeFrom", comeFrom, "Status", 0, "ConfirmStatus", 0, "UpdateLog", 0);
		}

		public void Drop(Guid id)
		{
			DeleteRow(id);
		}
	}

	public partial class CompanyRequirementUnitDBInfo
	{
		public DataTable GetUnits()
		{
			return Select("SELECT ID FROM RC_ComPositionRm ORDER BY CreateDate");
		}

		public DataTable GetUnits(Guid cAppID)
		{
			return Select("SELECT ID FROM RC_ComPositionRm WHERE CApp_ID = ? ORDER BY CreateDate", P("CApp_ID", cAppID));
		}

		public DataTable GetUnits(int requirementType)
		{
			return Select("SELECT ID FROM RC_ComPositionRm WHERE RequirementType = ? ORDER BY CreateDate", P("RequirementType", (object)requirementType));
		}

		/// <summary>公司需求单中审批通过（Status 2）的职位。</summary>
		public DataTable GetPassUnits(Guid cAppID)
		{
			return Select("SELECT ID FROM RC_ComPositionRm WHERE CApp_ID = ? AND Status = 2 ORDER BY CreateDate", P("CApp_ID", cAppID));
		}

		/// <summary>公司各需求单中还未确认（ConfirmStatus 0）的职位。</summary>
		public DataTable GetSettingUnits(string companyCode)
		{
			return Select(@"SELECT U.ID FROM RC_ComPositionRm U INNER JOIN RC_CompanyPersonelRequirement C ON C.ID = U.CApp_ID
				WHERE C.CompanyCode = ? AND U.ConfirmStatus = 0 ORDER BY U.CreateDate", P("CompanyCode", (object)companyCode));
		}

		public int HasPositionID(Guid cAppID, Guid deptID, Guid positionID)
		{
			return Count("SELECT COUNT(*) FROM RC_ComPositionRm WHERE CApp_ID = ? AND Department = ? AND Position = ?",
				P("CApp_ID", cAppID), P("Department", deptID), P("Position", positionID));
		}

		public int HasPositionName(Guid cAppID, Guid deptID, string positionName)
		{
			return Count("SELECT COUNT(*) FROM RC_ComPositionRm WHERE CApp_ID = ? AND Department = ? AND PositionName = ?",
				P("CApp_ID", cAppID), P("Department", deptID), P("PositionName", (object)positionName));
		}
	}

	public partial class CompanyPersonelRequirementDBUpdate
	{
		public Guid Create(string companyCode, string name, DateTime remindDate, string remark)
		{
			return InsertRow("CompanyCode", companyCode, "Name", name, "RemindDate", remindDate, "Remark", remark, "Status", 0);
		}

		public void Drop(Guid id)
		{
			Run("DELETE FROM RC_ComPositionRm WHERE CApp_ID = ?", P("CApp_ID", id));
			DeleteRow(id);
		}
	}

	public partial class CompanyPersonelRequirementDBInfo
	{
		public DataTable GetCompanyApp(string companyCode)
		{
			return Select("SELECT ID FROM RC_CompanyPersonelRequirement WHERE CompanyCode = ? ORDER BY CreateDate", P("CompanyCode", (object)companyCode));
		}

		public DataTable GetCompanyApp(string companyCode, int status)
		{
			return Select("SELECT ID FROM RC_CompanyPersonelRequirement WHERE CompanyCode = ? AND Status = ? ORDER BY CreateDate",
				P("CompanyCode", (object)companyCode), P("Status", (object)status));
		}

		/// <summary>还未审批通过（Status 不为 2）的需求单。</summary>
		public DataTable GetSomeCompanyApp(string companyCode)
		{
			return Select("SELECT ID FROM RC_CompanyPersonelRequirement WHERE CompanyCode = ? AND Status <> 2 ORDER BY CreateDate",
				P("CompanyCode", (object)companyCode));
		}
	}

	public partial class DeptPersonelRequirementDBInfo
	{
		public bool GetSubmitStatus(Guid id)
		{
			return GetBoolean(id, "SubmitStatus");
		}

		public bool GetEnableStatus(Guid id)
		{
			return GetBoolean(id, "EnableStatus");
		}
	}

	public partial class DeptPersonelRequirementNoticeDBUpdate
	{
		public Guid Create(string name, string content, DateTime startDate, DateTime endDate, string companyCode)
		{
			return InsertRow("Name", name, "Content", content, "StartDate", startDate, "EndDate", endDate, "Company_Code", companyCode, "SubmitStatus", false);
		}

		public void Drop(Guid id)
		{
			Run("DELETE FROM RC_DPR_NoticeDept WHERE Notice_ID = ?", P("Notice_ID", id));
			DeleteRow(id);
		}

		public void AddDept(Guid noticeID, Guid deptID)
		{
			if (Count("SELECT COUNT(*) FROM RC_DPR_NoticeDept WHERE Notice_ID = ? AND Dept_ID = ?", P("Notice_ID", noticeID), P("Dept_ID", deptID)) == 0)
				Run("INSERT INTO RC_DPR_NoticeDept (Notice_ID, Dept_ID, DeptStatus) VALUES (?, ?, 0)", P("Notice_ID", noticeID), P("Dept_ID", deptID));
		}

		public void DeleDept(Guid noticeID, Guid deptID)
		{
			Run("DELETE FROM RC_DPR_NoticeDept WHERE Notice_ID = ? AND Dept_ID = ?", P("Notice_ID", noticeID), P("Dept_ID", deptID));
		}

		public void SetDeptStatus(Guid noticeID, Guid deptID, int status)
		{
			Run("UPDATE RC_DPR_NoticeDept SET DeptStatus = ? WHERE Notice_ID = ? AND Dept_ID = ?",
				P("DeptStatus", (object)status), P("Notice_ID", noticeID), P("Dept_ID", deptID));
		}
	}

	public partial class DeptPersonelRequirementNoticeDBInfo
	{
		/// <summary>通知发到的部门（ID 列）。</summary>
		public DataTable GetDepartments(Guid noticeID)
		{
			return Select("SELECT Dept_ID AS ID FROM RC_DPR_NoticeDept WHERE Notice_ID = ?", P("Notice_ID", noticeID));
		}

		public int GetDeptStatus(Guid noticeID, Guid deptID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT DeptStatus FROM RC_DPR_NoticeDept WHERE Notice_ID = ? AND Dept_ID = ?",
				P("Notice_ID", noticeID), P("Dept_ID", deptID)), 0);
		}

		public bool HasDept(Guid noticeID, Guid deptID)
		{
			return Count("SELECT COUNT(*) FROM RC_DPR_NoticeDept WHERE Notice_ID = ? AND Dept_ID = ?", P("Notice_ID", noticeID), P("Dept_ID", deptID)) > 0;
		}

		public DataTable GetNotices()
		{
			return Select("SELECT ID FROM RC_DeptPersonelRequirementNotice ORDER BY CreateDate");
		}

		public DataTable GetNotices(string companyCode)
		{
			return Select("SELECT ID FROM RC_DeptPersonelRequirementNotice WHERE Company_Code = ? ORDER BY CreateDate", P("Company_Code", (object)companyCode));
		}
	}

	public partial class RecruitInstrumentDBUpdate
	{
		public Guid Create(string instrumentName, string usingAt, string province, string city, string contactMethod, string baseInfo,
			string remark, string companyCode)
		{
			return InsertRow("InstrumentName", instrumentName, "UsingAt", usingAt, "Province", province, "City", city,
				"ContactMethod", contactMethod, "BaseInfo", baseInfo, "Remark", remark, "CompanyCode", companyCode);
		}

		public void Drop(Guid id)
		{
			DeleteRow(id);
		}
	}

	public partial class RecruitInstrumentDBInfo
	{
		public DataTable GetInstruments()
		{
			return Select("SELECT ID FROM RC_RecruitInstrument ORDER BY CreateDate");
		}
	}
	#endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB
{
	#region 面试
	public partial class InterViewDBUpdate
	{
		public Guid Create(Guid applicantID)
		{
			return InsertRow("Applicant_ID", applicantID, "InterViewStatus", 0, "InterViewResult", 0, "ConfirmStatus", 0);
		}

		public void Drop(Guid id)
		{
			DeleteRow(id);
		}

		/// <summary>面试流程的第一行数据：应聘者、负责的人力资源人员、流程实例。</summary>
		public void CreateInterviewInitData(Guid applicantId, Guid hrEmployeeId, Guid procInstId)
		{
			Run("INSERT INTO RC_InterviewDatas (ID, ApplicantID, HREmployeeID, ProcInstID, Result, CreateDate) VALUES (?, ?, ?, ?, 0, getdate())",
				P("ID", Guid.NewGuid()), P("ApplicantID", applicantId), P("HREmployeeID", hrEmployeeId), P("ProcInstID", procInstId));
		}

		public void CreateInterviewScore(Guid dataId, Guid nodeId, Guid examinerId, string comment, int score, int sequence)
		{
			Run("INSERT INTO RC_InterviewScores (ID, DataID, NodeID, ExaminerID, Comment, Score, Sequence) VALUES (?, ?, ?, ?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("DataID", dataId), P("NodeID", nodeId), P("ExaminerID", examinerId), P("Comment", (object)comment),
				P("Score", (object)score), P("Sequence", (object)sequence));
		}

		public void UpdateInterviewScore(int examScore, Guid dataId, Guid nodeId)
		{
			Run("UPDATE RC_InterviewScores SET Score = ? WHERE DataID = ? AND NodeID = ?", P("Score", (object)examScore), P("DataID", dataId), P("NodeID", nodeId));
		}

		public void UpdateInterviewGrade(string examGrade, Guid procInstId)
		{
			Run("UPDATE RC_InterviewDatas SET Exam_Grade = ? WHERE ProcInstID = ?", P("Exam_Grade", (object)examGrade), P("ProcInstID", procInstId));
		}

		public void UpdateInterviewResult(Guid applicantId, int result)
		{
			Run("UPDATE RC_InterviewDatas SET Result = ? WHERE ApplicantID = ?", P("Result", (object)result), P("ApplicantID", applicantId));
		}
	}

	public partial class InterViewDBInfo
	{
		/// <summary>应聘者的面试；没有时为 Guid.Empty。</summary>
		public Guid GetInterViewID(Guid applicantID)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM RC_InterView WHERE Applicant_ID = ? ORDER BY CreateDate DESC",
				P("Applicant_ID", applicantID)));
		}

		/// <summary>面试已结束（InterViewStatus 2）的应聘者。</summary>
		public DataTable GetFinishedAppIDS()
		{
			return Select("SELECT Applicant_ID FROM RC_InterView WHERE InterViewStatus = 2 ORDER BY CreateDate");
		}
	}
	#endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB
{
	public partial class RecruitActivityDBInfo
	{
		public int GetActivityStatus(Guid id)
		{
			return GetInt32(id, "ActivityStatus");
		}
	}
}
