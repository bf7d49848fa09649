namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	/// <summary>通知设置的读取：与 RecruitSystemDB.NoticeSettingsDBInfo 为同一张表。</summary>
	public class NoticeSettingsDBInfo : RecruitSystemDB.NoticeSettingsDBInfo
	{
	}

	/// <summary>通知设置的写入：与 RecruitSystemDB.NoticeSettingsDBUpdate 为同一张表。</summary>
	public class NoticeSettingsDBUpdate : RecruitSystemDB.NoticeSettingsDBUpdate
	{
	}
}
