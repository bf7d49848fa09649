using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB
{
	// 按 ID 读写各招聘表单个字段的方法：字段名即方法名去掉 Get / Set。

	public partial class CompanyPersonelRequirementDBInfo : ColumnDB
	{
		public CompanyPersonelRequirementDBInfo() : base("RC_CompanyPersonelRequirement", "ID")
		{
		}

		public string GetName(Guid id)
		{
			return GetString(id, "Name");
		}

		public DateTime GetPassDate(Guid id)
		{
			return GetDateTime(id, "PassDate");
		}

		public string GetRemark(Guid id)
		{
			return GetString(id, "Remark");
		}

		public DateTime GetRemindDate(Guid id)
		{
			return GetDateTime(id, "RemindDate");
		}

		public int GetStatus(Guid id)
		{
			return GetInt32(id, "Status");
		}

		public DateTime GetSubmitDate(Guid id)
		{
			return GetDateTime(id, "SubmitDate");
		}
	}

	public partial class CompanyPersonelRequirementDBUpdate : ColumnDB
	{
		public CompanyPersonelRequirementDBUpdate() : base("RC_CompanyPersonelRequirement", "ID")
		{
		}

		public void SetName(Guid id, object value)
		{
			SetValue(id, "Name", value);
		}

		public void SetPassDate(Guid id, object value)
		{
			SetValue(id, "PassDate", value);
		}

		public void SetRemark(Guid id, object value)
		{
			SetValue(id, "Remark", value);
		}

		public void SetRemindDate(Guid id, object value)
		{
			SetValue(id, "RemindDate", value);
		}

		public void SetStatus(Guid id, object value)
		{
			SetValue(id, "Status", value);
		}

		public void SetSubmitDate(Guid id, object value)
		{
			SetValue(id, "SubmitDate", value);
		}
	}

	public partial class CompanyRequirementUnitDBInfo : ColumnDB
	{
		public CompanyRequirementUnitDBInfo() : base("RC_ComPositionRm", "ID")
		{
		}

		public Guid GetBelongApplication(Guid id)
		{
			return GetGuid(id, "BelongApplication");
		}

		public int GetComeFrom(Guid id)
		{
			return GetInt32(id, "ComeFrom");
		}

		public int GetConfirmStatus(Guid id)
		{
			return GetInt32(id, "ConfirmStatus");
		}

		public Guid GetDepartment(Guid id)
		{
			return GetGuid(id, "Department");
		}

		public DateTime GetEnableDate(Guid id)
		{
			return GetDateTime(id, "EnableDate");
		}

		public int GetNeedingPersonNumber(Guid id)
		{
			return GetInt32(id, "NeedingPersonNumber");
		}

		public Guid GetPosition(Guid id)
		{
			return GetGuid(id, "Position");
		}

		public string GetPositionDescription(Guid id)
		{
			return GetString(id, "PositionDescription");
		}

		public string GetPositionName(Guid id)
		{
			return GetString(id, "PositionName");
		}

		public string GetReason(Guid id)
		{
			return GetString(id, "Reason");
		}

		public int GetRequirementType(Guid id)
		{
			return GetInt32(id, "RequirementType");
		}

		public int GetStatus(Guid id)
		{
			return GetInt32(id, "Status");
		}

		public int GetUpdateLog(Guid id)
		{
			return GetInt32(id, "UpdateLog");
		}
	}

	public partial class CompanyRequirementUnitDBUpdate : ColumnDB
	{
		public CompanyRequirementUnitDBUpdate() : base("RC_ComPositionRm", "ID")
		{
		}

		public void SetComeFrom(Guid id, object value)
		{
			SetValue(id, "ComeFrom", value);
		}

		public void SetConfirmStatus(Guid id, object value)
		{
			SetValue(id, "ConfirmStatus", value);
		}

		public void SetDepartment(Guid id, object value)
		{
			SetValue(id, "Department", value);
		}

		public void SetEnableDate(Guid id, object value)
		{
			SetValue(id, "EnableDate", value);
		}

		public void SetNeedingPersonNumber(Guid id, object value)
		{
			SetValue(id, "NeedingPersonNumber", value);
		}

		public void SetPosition(Guid id, object value)
		{
			SetValue(id, "Position", value);
		}

		public void SetPositionDescription(Guid id, object value)
		{
			SetValue(id, "PositionDescription", value);
		}

		public void SetPositionName(Guid id, object value)
		{
			SetValue(id, "PositionName", value);
		}

		public void SetReason(Guid id, object value)
		{
			SetValue(id, "Reason", value);
		}

		public void SetStatus(Guid id, object value)
		{
			SetValue(id, "Status", value);
		}

		public void SetUpdateLog(Guid id, object value)
		{
			SetValue(id, "UpdateLog", value);
		}
	}

	public partial class DeptPersonelRequirementDBInfo : ColumnDB
	{
		public DeptPersonelRequirementDBInfo() : base("RC_DeptPersonelRequirement", "ID")
		{
		}

		public Guid GetDeptID(Guid id)
		{
			return GetGuid(id, "DeptID");
		}

		public DateTime GetPassDate(Guid id)
		{
			return GetDateTime(id, "PassDate");
		}
	}

	public partial class DeptPersonelRequirementDBUpdate : ColumnDB
	{
		public DeptPersonelRequirementDBUpdate() : base("RC_DeptPersonelRequirement", "ID")
		{
		}

		public void SetDeptID(Guid id, object value)
		{
			SetValue(id, "DeptID", value);
		}

		public void SetPassDate(Guid id, object value)
		{
			SetValue(id, "PassDate", value);
		}
	}

	public partial class DeptPersonelRequirementNoticeDBInfo : ColumnDB
	{
		public DeptPersonelRequirementNoticeDBInfo() : base("RC_DeptPersonelRequirementNotice", "ID")
		{
		}

		public string GetContent(Guid id)
		{
			return GetString(id, "Content");
		}

		public DateTime GetEndDate(Guid id)
		{
			return GetDateTime(id, "EndDate");
		}

		public string GetName(Guid id)
		{
			return GetString(id, "Name");
		}

		public DateTime GetSendDate(Guid id)
		{
			return GetDateTime(id, "SendDate");
		}

		public DateTime GetStartDate(Guid id)
		{
			return GetDateTime(id, "StartDate");
		}

		public bool GetSubmitStatus(Guid id)
		{
			return GetBoolean(id, "SubmitStatus");
		}
	}

	public partial class DeptPersonelRequirementNoticeDBUpdate : ColumnDB
	{
		public DeptPersonelRequirementNoticeDBUpdate() : base("RC_DeptPersonelRequirementNotice", "ID")
		{
		}

		public void SetContent(Guid id, object value)
		{
			SetValue(id, "Content", value);
		}

		public void SetDeptStatus(Guid id, object value)
		{
			SetValue(id, "DeptStatus", value);
		}

		public void SetEndDate(Guid id, object value)
		{
			SetValue(id, "EndDate", value);
		}

		public void SetName(Guid id, object value)
		{
			SetValue(id, "Name", value);
		}

		public void SetSendDate(Guid id, object value)
		{
			SetValue(id, "SendDate", value);
		}

		public void SetStartdate(Guid id, object value)
		{
			SetValue(id, "Startdate", value);
		}

		public void SetSubmitStatus(Guid id, object value)
		{
			SetValue(id, "SubmitStatus", value);
		}
	}

	public partial class InterViewDBInfo : ColumnDB
	{
		public InterViewDBInfo() : base("RC_InterView", "ID")
		{
		}

		public int GetConfirmStatus(Guid id)
		{
			return GetInt32(id, "ConfirmStatus");
		}

		public string GetContactPerson(Guid id)
		{
			return GetString(id, "ContactPerson");
		}

		public string GetContactPhone(Guid id)
		{
			return GetString(id, "ContactPhone");
		}

		public string GetInterViewPlace(Guid id)
		{
			return GetString(id, "InterViewPlace");
		}

		public int GetInterViewResult(Guid id)
		{
			return GetInt32(id, "InterViewResult");
		}

		public int GetInterViewStatus(Guid id)
		{
			return GetInt32(id, "InterViewStatus");
		}

		public DateTime GetInterViewTime(Guid id)
		{
			return GetDateTime(id, "InterViewTime");
		}

		public DateTime GetLatestWorkDate(Guid id)
		{
			return GetDateTime(id, "LatestWorkDate");
		}

		public int GetLowestSalary(Guid id)
		{
			return GetInt32(id, "LowestSalary");
		}

		public DateTime GetReplyDeadline(Guid id)
		{
			return GetDateTime(id, "ReplyDeadline");
		}

		public string GetReplyResult(Guid id)
		{
			return GetString(id, "ReplyResult");
		}
	}

	public partial class InterViewDBUpdate : ColumnDB
	{
		public InterViewDBUpdate() : base("RC_InterView", "ID")
		{
		}

		public void SetConfirmStatus(Guid id, object value)
		{
			SetValue(id, "ConfirmStatus", value);
		}

		public void SetContactPerson(Guid id, object value)
		{
			SetValue(id, "ContactPerson", value);
		}

		public void SetContactPhone(Guid id, object value)
		{
			SetValue(id, "ContactPhone", value);
		}

		public void SetInterViewPlace(Guid id, object value)
		{
			SetValue(id, "InterViewPlace", value);
		}

		public void SetInterViewResult(Guid id, object value)
		{
			SetValue(id, "InterViewResult", value);
		}

		public void SetInterViewStatus(Guid id, object value)
		{
			SetValue(id, "InterViewStatus", value);
		}

		public void SetInterViewTime(Guid id, object value)
		{
			SetValue(id, "InterViewTime", value);
		}

		public void SetLatestWorkDate(Guid id, object value)
		{
			SetValue(id, "LatestWorkDate", value);
		}

		public void SetLowestSalary(Guid id, object value)
		{
			SetValue(id, "LowestSalary", value);
		}

		public void SetReplyDeadline(Guid id, object value)
		{
			SetValue(id, "ReplyDeadline", value);
		}

		public void SetReplyResult(Guid id, object value)
		{
			SetValue(id, "ReplyResult", value);
		}
	}

	public partial class NoticeSettingsDBInfo : ColumnDB
	{
		public NoticeSettingsDBInfo() : base("RC_NoticeSettings", "ID")
		{
		}

		public Guid GetCompany_ID(Guid id)
		{
			return GetGuid(id, "Company_ID");
		}

		public string GetContactPerson(Guid id)
		{
			return GetString(id, "ContactPerson");
		}

		public string GetContactPhone(Guid id)
		{
			return GetString(id, "ContactPhone");
		}

		public string GetMailSMTP(Guid id)
		{
			return GetString(id, "MailSMTP");
		}

		public string GetNoticeContent(Guid id)
		{
			return GetString(id, "NoticeContent");
		}

		public string GetNoticeFooter(Guid id)
		{
			return GetString(id, "NoticeFooter");
		}

		public string GetNoticeFormat(Guid id)
		{
			return GetString(id, "NoticeFormat");
		}

		public string GetNoticeSender(Guid id)
		{
			return GetString(id, "NoticeSender");
		}

		public string GetNoticeSubject(Guid id)
		{
			return GetString(id, "NoticeSubject");
		}
	}

	public partial class NoticeSettingsDBUpdate : ColumnDB
	{
		public NoticeSettingsDBUpdate() : base("RC_NoticeSettings", "ID")
		{
		}

		public void SetCompany_ID(Guid id, object value)
		{
			SetValue(id, "Company_ID", value);
		}

		public void SetContactPerson(Guid id, object value)
		{
			SetValue(id, "ContactPerson", value);
		}

		public void SetContactPhone(Guid id, object value)
		{
			SetValue(id, "ContactPhone", value);
		}

		public void SetMailSMTP(Guid id, object value)
		{
			SetValue(id, "MailSMTP", value);
		}

		public void SetNoticeContent(Guid id, object value)
		{
			SetValue(id, "NoticeContent", value);
		}

		public void SetNoticeFooter(Guid id, object value)
		{
			SetValue(id, "NoticeFooter", value);
		}

		public void SetNoticeFormat(Guid id, object value)
		{
			SetValue(id, "NoticeFormat", value);
		}

		public void SetNoticeSender(Guid id, object value)
		{
			SetValue(id, "NoticeSender", value);
		}

		public void SetNoticeSubject(Guid id, object value)
		{
			SetValue(id, "NoticeSubject", value);
		}
	}

	public partial class PositionRequirementUnitDBInfo : ColumnDB
	{
		public PositionRequirementUnitDBInfo() : base("RC_PositionRequirementUnit", "ID")
		{
		}

		public Guid GetAppID(Guid id)
		{
			return GetGuid(id, "AppID");
		}

		public Guid GetBelongApplication(Guid id)
		{
			return GetGuid(id, "BelongApplication");
		}

		public int GetConfirmStatus(Guid id)
		{
			return GetInt32(id, "ConfirmStatus");
		}

		public Guid GetDepartment(Guid id)
		{
			return GetGuid(id, "Department");
		}

		public DateTime GetEnableDate(Guid id)
		{
			return GetDateTime(id, "EnableDate");
		}

		public int GetNeedingPersonNumber(Guid id)
		{
			return GetInt32(id, "NeedingPersonNumber");
		}

		public Guid GetPosition(Guid id)
		{
			return GetGuid(id, "Position");
		}

		public string GetPositionDescription(Guid id)
		{
			return GetString(id, "PositionDescription");
		}

		public string GetPositionName(Guid id)
		{
			return GetString(id, "PositionName");
		}

		public string GetReason(Guid id)
		{
			return GetString(id, "Reason");
		}

		public int GetRequirementType(Guid id)
		{
			return GetInt32(id, "RequirementType");
		}

		public int GetStatus(Guid id)
		{
			return GetInt32(id, "Status");
		}

		public int GetUpdateLog(Guid id)
		{
			return GetInt32(id, "UpdateLog");
		}
	}

	public partial class PositionRequirementUnitDBUpdate : ColumnDB
	{
		public PositionRequirementUnitDBUpdate() : base("RC_PositionRequirementUnit", "ID")
		{
		}

		public void SetConfirmStatus(Guid id, object value)
		{
			SetValue(id, "ConfirmStatus", value);
		}

		public void SetDepartment(Guid id, object value)
		{
			SetValue(id, "Department", value);
		}

		public void SetEnableDate(Guid id, object value)
		{
			SetValue(id, "EnableDate", value);
		}

		public void SetNeedingPersonNumber(Guid id, object value)
		{
			SetValue(id, "NeedingPersonNumber", value);
		}

		public void SetPosition(Guid id, object value)
		{
			SetValue(id, "Position", value);
		}

		public void SetPositionDescription(Guid id, object value)
		{
			SetValue(id, "PositionDescription", value);
		}

		public void SetPositionName(Guid id, object value)
		{
			SetValue(id, "PositionName", value);
		}

		public void SetReason(Guid id, object value)
		{
			SetValue(id, "Reason", value);
		}

		public void SetStatus(Guid id, object value)
		{
			SetValue(id, "Status", value);
		}

		public void SetUpdateLog(Guid id, object value)
		{
			SetValue(id, "UpdateLog", value);
		}
	}

	public partial class RecruitActivityDBInfo : ColumnDB
	{
		public RecruitActivityDBInfo() : base("RC_RecruitActivity", "ID")
		{
		}

		public DateTime GetEndDate(Guid id)
		{
			return GetDateTime(id, "EndDate");
		}

		public string GetPlace(Guid id)
		{
			return GetString(id, "Place");
		}

		public string GetRecruitActivityName(Guid id)
		{
			return GetString(id, "RecruitActivityName");
		}

		public Guid GetRecruitPlan_ID(Guid id)
		{
			return GetGuid(id, "RecruitPlan_ID");
		}

		public Guid GetRecruitTarget(Guid id)
		{
			return GetGuid(id, "RecruitTarget");
		}

		public string GetRemark(Guid id)
		{
			return GetString(id, "Remark");
		}

		public DateTime GetStartDate(Guid id)
		{
			return GetDateTime(id, "StartDate");
		}
	}

	public partial class RecruitActivityDBUpdate : ColumnDB
	{
		public RecruitActivityDBUpdate() : base("RC_RecruitActivity", "ID")
		{
		}

		public void SetActivityStatus(Guid id, object value)
		{
			SetValue(id, "ActivityStatus", value);
		}

		public void SetEndDate(Guid id, object value)
		{
			SetValue(id, "EndDate", value);
		}

		public void SetPlace(Guid id, object value)
		{
			SetValue(id, "Place", value);
		}

		public void SetRecruitActivityName(Guid id, object value)
		{
			SetValue(id, "RecruitActivityName", value);
		}

		public void SetRecruitPlan_ID(Guid id, object value)
		{
			SetValue(id, "RecruitPlan_ID", value);
		}

		public void SetRecruitTarget(Guid id, object value)
		{
			SetValue(id, "RecruitTarget", value);
		}

		public void SetRemark(Guid id, object value)
		{
			SetValue(id, "Remark", value);
		}

		public void SetStartDate(Guid id, object value)
		{
			SetValue(id, "StartDate", value);
		}
	}

	public partial class RecruitInstrumentDBInfo : ColumnDB
	{
		public RecruitInstrumentDBInfo() : base("RC_RecruitInstrument", "ID")
		{
		}

		public string GetBaseInfo(Guid id)
		{
			return GetString(id, "BaseInfo");
		}

		public string GetCity(Guid id)
		{
			return GetString(id, "City");
		}

		public string GetCompanyCode(Guid id)
		{
			return GetString(id, "CompanyCode");
		}

		public string GetContactMethod(Guid id)
		{
			return GetString(id, "ContactMethod");
		}

		public string GetInstrumentName(Guid id)
		{
			return GetString(id, "InstrumentName");
		}

		public string GetProvince(Guid id)
		{
			return GetString(id, "Province");
		}

		public string GetRemark(Guid id)
		{
			return GetString(id, "Remark");
		}

		public string GetUsingAt(Guid id)
		{
			return GetString(id, "UsingAt");
		}
	}

	public partial class RecruitInstrumentDBUpdate : ColumnDB
	{
		public RecruitInstrumentDBUpdate() : base("RC_RecruitInstrument", "ID")
		{
		}

		public void SetBaseInfo(Guid id, object value)
		{
			SetValue(id, "BaseInfo", value);
		}

		public void SetCity(Guid id, object value)
		{
			SetValue(id, "City", value);
		}

		public void SetContactMethod(Guid id, object value)
		{
			SetValue(id, "ContactMethod", value);
		}

		public void SetInstrumentName(Guid id, object value)
		{
			SetValue(id, "InstrumentName", value);
		}

		public void SetProvince(Guid id, object value)
		{
			SetValue(id, "Province", value);
		}

		public void SetRemark(Guid id, object value)
		{
			SetValue(id, "Remark", value);
		}

		public void SetUsingAt(Guid id, object value)
		{
			SetValue(id, "UsingAt", value);
		}
	}

	public partial class RecruitPlanDBInfo : ColumnDB
	{
		public RecruitPlanDBInfo() : base("RC_RecruitPlan", "ID")
		{
		}

		public decimal GetBudget(Guid id)
		{
			return GetDecimal(id, "Budget");
		}

		public string GetCompanyCode(Guid id)
		{
			return GetString(id, "CompanyCode");
		}

		public string GetCoverArea(Guid id)
		{
			return GetString(id, "CoverArea");
		}

		public DateTime GetEndDate(Guid id)
		{
			return GetDateTime(id, "EndDate");
		}

		public Guid GetExecuteDepartment(Guid id)
		{
			return GetGuid(id, "ExecuteDepartment");
		}

		public Guid GetExecutePerson(Guid id)
		{
			return GetGuid(id, "ExecutePerson");
		}

		public string GetName(Guid id)
		{
			return GetString(id, "Name");
		}

		public DateTime GetPassDate(Guid id)
		{
			return GetDateTime(id, "PassDate");
		}

		public decimal GetRealCost(Guid id)
		{
			return GetDecimal(id, "RealCost");
		}

		public DateTime GetRealEndTime(Guid id)
		{
			return GetDateTime(id, "RealEndTime");
		}

		public DateTime GetRealStartTime(Guid id)
		{
			return GetDateTime(id, "RealStartTime");
		}

		public Guid GetRecruitTarget(Guid id)
		{
			return GetGuid(id, "RecruitTarget");
		}

		public Guid GetRecruitType(Guid id)
		{
			return GetGuid(id, "RecruitType");
		}

		public string GetRemark(Guid id)
		{
			return GetString(id, "Remark");
		}

		public DateTime GetStartDate(Guid id)
		{
			return GetDateTime(id, "StartDate");
		}

		public int GetSubmitStatus(Guid id)
		{
			return GetInt32(id, "SubmitStatus");
		}

		public string GetSummaryMemo(Guid id)
		{
			return GetString(id, "SummaryMemo");
		}

		public string GetUpMean(Guid id)
		{
			return GetString(id, "UpMean");
		}
	}

	public partial class RecruitPlanDBUpdate : ColumnDB
	{
		public RecruitPlanDBUpdate() : base("RC_RecruitPlan", "ID")
		{
		}

		public void SetBudget(Guid id, object value)
		{
			SetValue(id, "Budget", value);
		}

		public void SetCoverArea(Guid id, object value)
		{
			SetValue(id, "CoverArea", value);
		}

		public void SetEndDate(Guid id, object value)
		{
			SetValue(id, "EndDate", value);
		}

		public void SetExecuteDepartment(Guid id, object value)
		{
			SetValue(id, "ExecuteDepartment", value);
		}

		public void SetExecutePerson(Guid id, object value)
		{
			SetValue(id, "ExecutePerson", value);
		}

		public void SetName(Guid id, object value)
		{
			SetValue(id, "Name", value);
		}

		public void SetPassDate(Guid id, object value)
		{
			SetValue(id, "PassDate", value);
		}

		public void SetRealCost(Guid id, object value)
		{
			SetValue(id, "RealCost", value);
		}

		public void SetRealEndTime(Guid id, object value)
		{
			SetValue(id, "RealEndTime", value);
		}

		public void SetRealStartTime(Guid id, object value)
		{
			SetValue(id, "RealStartTime", value);
		}

		public void SetRecruitTarget(Guid id, object value)
		{
			SetValue(id, "RecruitTarget", value);
		}

		public void SetRecruitType(Guid id, object value)
		{
			SetValue(id, "RecruitType", value);
		}

		public void SetRemark(Guid id, object value)
		{
			SetValue(id, "Remark", value);
		}

		public void SetStartDate(Guid id, object value)
		{
			SetValue(id, "StartDate", value);
		}

		public void SetSubmitStatus(Guid id, object value)
		{
			SetValue(id, "SubmitStatus", value);
		}

		public void SetSummaryMemo(Guid id, object value)
		{
			SetValue(id, "SummaryMemo", value);
		}

		public void SetUpMean(Guid id, object value)
		{
			SetValue(id, "UpMean", value);
		}
	}

	public partial class RecruitTargetDBInfo : ColumnDB
	{
		public RecruitTargetDBInfo() : base("RC_RecruitTarget", "ID")
		{
		}

		public string GetRemark(Guid id)
		{
			return GetString(id, "Remark");
		}
	}

	public partial class RecruitTargetDBUpdate : ColumnDB
	{
		public RecruitTargetDBUpdate() : base("RC_RecruitTarget", "ID")
		{
		}

		public void SetRecruitTargetName(Guid id, object value)
		{
			SetValue(id, "RecruitTargetName", value);
		}

		public void SetRemark(Guid id, object value)
		{
			SetValue(id, "Remark", value);
		}
	}

	public partial class RecruitTypeDBInfo : ColumnDB
	{
		public RecruitTypeDBInfo() : base("RC_RecruitType", "ID")
		{
		}

		public string GetRecruitTypeName(Guid id)
		{
			return GetString(id, "RecruitTypeName");
		}

		public string GetRemark(Guid id)
		{
			return GetString(id, "Remark");
		}
	}

	public partial class RecruitTypeDBUpdate : ColumnDB
	{
		public RecruitTypeDBUpdate() : base("RC_RecruitType", "ID")
		{
		}

		public void SetRecruitTypeName(Guid id, object value)
		{
			SetValue(id, "RecruitTypeName", value);
		}

		public void SetRemark(Guid id, object value)
		{
			SetValue(id, "Remark", value);
		}
	}

	public partial class RecruitUnitDBInfo : ColumnDB
	{
		public RecruitUnitDBInfo() : base("RC_RecruitUnit", "ID")
		{
		}

		public DateTime GetAnnouceDate(Guid id)
		{
			return GetDateTime(id, "AnnouceDate");
		}

		public bool GetAnnouceStatus(Guid id)
		{
			return GetBoolean(id, "AnnouceStatus");
		}

		public Guid GetDept_ID(Guid id)
		{
			return GetGuid(id, "Dept_ID");
		}

		public int GetEnableStatus(Guid id)
		{
			return GetInt32(id, "EnableStatus");
		}

		public int GetNeedingNumber(Guid id)
		{
			return GetInt32(id, "NeedingNumber");
		}

		public string GetPositionDescription(Guid id)
		{
			return GetString(id, "PositionDescription");
		}

		public string GetPositionDuty(Guid id)
		{
			return GetString(id, "PositionDuty");
		}

		public Guid GetPosition_ID(Guid id)
		{
			return GetGuid(id, "Position_ID");
		}

		public Guid GetRecruitActivity_ID(Guid id)
		{
			return GetGuid(id, "RecruitActivity_ID");
		}

		public Guid GetRecuitTarget(Guid id)
		{
			return GetGuid(id, "RecuitTarget");
		}

		public DateTime GetValidDate(Guid id)
		{
			return GetDateTime(id, "ValidDate");
		}

		public string GetWorkArea(Guid id)
		{
			return GetString(id, "WorkArea");
		}
	}

	public partial class RecruitUnitDBUpdate : ColumnDB
	{
		public RecruitUnitDBUpdate() : base("RC_RecruitUnit", "ID")
		{
		}

		public void SetAnnouceDate(Guid id, object value)
		{
			SetValue(id, "AnnouceDate", value);
		}

		public void SetAnnouceStatus(Guid id, object value)
		{
			SetValue(id, "AnnouceStatus", value);
		}

		public void SetDept_ID(Guid id, object value)
		{
			SetValue(id, "Dept_ID", value);
		}

		public void SetEnableStatus(Guid id, object value)
		{
			SetValue(id, "EnableStatus", value);
		}

		public void SetNeedingNumber(Guid id, object value)
		{
			SetValue(id, "NeedingNumber", value);
		}

		public void SetPositionDescription(Guid id, object value)
		{
			SetValue(id, "PositionDescription", value);
		}

		public void SetPositionDuty(Guid id, object value)
		{
			SetValue(id, "PositionDuty", value);
		}

		public void SetPosition_ID(Guid id, object value)
		{
			SetValue(id, "Position_ID", value);
		}

		public void SetRecruitUnitType(Guid id, object value)
		{
			SetValue(id, "RecruitUnitType", value);
		}

		public void SetRecuitTarget(Guid id, object value)
		{
			SetValue(id, "RecuitTarget", value);
		}

		public void SetValidDate(Guid id, object value)
		{
			SetValue(id, "ValidDate", value);
		}

		public void SetWorkArea(Guid id, object value)
		{
			SetValue(id, "WorkArea", value);
		}
	}

	public partial class RequirementApplicationDBInfo : ColumnDB
	{
		public RequirementApplicationDBInfo() : base("RC_RequirementApplication", "ID")
		{
		}

		public int GetAppType(Guid id)
		{
			return GetInt32(id, "AppType");
		}

		public DateTime GetApplyDate(Guid id)
		{
			return GetDateTime(id, "ApplyDate");
		}

		public Guid GetDepartment(Guid id)
		{
			return GetGuid(id, "Department");
		}

		public string GetName(Guid id)
		{
			return GetString(id, "Name");
		}

		public Guid GetNotice(Guid id)
		{
			return GetGuid(id, "Notice");
		}

		public DateTime GetPassDate(Guid id)
		{
			return GetDateTime(id, "PassDate");
		}

		public string GetRemark(Guid id)
		{
			return GetString(id, "Remark");
		}

		public int GetStatus(Guid id)
		{
			return GetInt32(id, "Status");
		}
	}

	public partial class RequirementApplicationDBUpdate : ColumnDB
	{
		public RequirementApplicationDBUpdate() : base("RC_RequirementApplication", "ID")
		{
		}

		public void SetApplyDate(Guid id, object value)
		{
			SetValue(id, "ApplyDate", value);
		}

		public void SetName(Guid id, object value)
		{
			SetValue(id, "Name", value);
		}

		public void SetPassDate(Guid id, object value)
		{
			SetValue(id, "PassDate", value);
		}

		public void SetRemark(Guid id, object value)
		{
			SetValue(id, "Remark", value);
		}

		public void SetStatus(Guid id, object value)
		{
			SetValue(id, "Status", value);
		}
	}
}
