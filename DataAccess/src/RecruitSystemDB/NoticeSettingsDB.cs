using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB
{
	/// <summary>
	/// 邮件服务器设置（RC_MailSetting 的唯一一行）：SMTP 地址、认证账号与密码、认证方式、管理员邮箱、
	/// 是否发邮件与短信等。
	/// </summary>
	[Serializable]
	public class MailSetting
	{
		public string SMTPADDRESS = "";
		public string SMTP_Account = "";
		public string SMTP_Password = "";
		public string AdminEmail = "";
		public bool SMTP_AuthenType;
		public bool SMTP_SenderAuthen;
		public bool SMTP_ISOTitle;
		public bool IsSendEmail;
		public bool IsSendSms;
		public bool IsUseAdminMail;

		public MailSetting()
		{
		}

		public MailSetting(DataRow row)
		{
			SMTPADDRESS = DbUtils.GetStringValue(row["SMTPAddress"]);
			SMTP_Account = DbUtils.GetStringValue(row["AuthenAccount"]);
			SMTP_Password = DbUtils.GetStringValue(row["AuthenPassword"]);
			AdminEmail = DbUtils.GetStringValue(row["AdminEmail"]);
			SMTP_AuthenType = NoticeSettingsDB.ToBool(row["IsAuthen"]);
			SMTP_SenderAuthen = NoticeSettingsDB.ToBool(row["IsSenderAuthen"]);
			SMTP_ISOTitle = NoticeSettingsDB.ToBool(row["IsISOTitle"]);
			IsSendEmail = NoticeSettingsDB.ToBool(row["IsSendEmail"]);
			IsSendSms = NoticeSettingsDB.ToBool(row["IsSendSms"]);
			IsUseAdminMail = NoticeSettingsDB.ToBool(row["IsUseAdminMail"]);
		}
	}

	/// <summary>
	/// 邮件服务器设置表与系统参数的读取。
	/// </summary>
	public class NoticeSettingsDB
	{
		internal const string MailTable = "RC_MailSetting";

		internal static bool ToBool(object value)
		{
			if (value == null || value is DBNull)
				return false;
			if (value is bool)
				return (bool)value;
			return Convert.ToInt32(value) != 0;
		}

		public static DataTable GetNoticeSettingInfo()
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM " + MailTable, out table);
			return table;
		}

		/// <summary>邮件中显示的链接地址（t_SystemProfile 中 HRMS / MailDispayLink，邮件设置页面保存）。</summary>
		public static string GetSysParamValue()
		{
			return ProfileValue("MailDispayLink");
		}

		/// <summary>邮件中是否显示链接（HRMS / IsMailDisplayLink 为 1 或 true）。</summary>
		public static bool IsSystemProfileSetTrue()
		{
			string value = ProfileValue("IsMailDisplayLink").Trim();
			return value == "1" || string.Compare(value, "true", true) == 0;
		}

		private static string ProfileValue(string key)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FValue FROM t_SystemProfile WHERE FCategory = ? AND FKey = ?",
				DbUtils.MakeNVarCharInParam("FCategory", "HRMS", 30), DbUtils.MakeNVarCharInParam("FKey", key, 30)));
		}

		/// <summary>读邮件设置的一列；表为空时取空值。</summary>
		internal static object GetMailValue(string column)
		{
			return DbUtils.RunScalarCommand("SELECT " + column + " FROM " + MailTable);
		}

		/// <summary>写邮件设置的一列；表为空时先建这一行。</summary>
		internal static void SetMailValue(string column, object value)
		{
			if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM " + MailTable), 0) == 0)
				DbUtils.RunCommand("INSERT INTO " + MailTable + " (ID) VALUES (?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()));
			DbUtils.RunCommand("UPDATE " + MailTable + " SET " + column + " = ?", EntityDB.MakeParam(column, value, typeof(string)));
		}
	}

	public partial class NoticeSettingsDBInfo
	{
		/// <summary>公司（编码）的通知设置；没有时为 Guid.Empty。</summary>
		public Guid GetSettings(string companyCode)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM RC_NoticeSettings WHERE CompanyCode = ?", P("CompanyCode", (object)companyCode)));
		}

		public string GetSMTPAddress() { return DbUtils.GetStringValue(NoticeSettingsDB.GetMailValue("SMTPAddress")); }
		public string GetAuthenAccount() { return DbUtils.GetStringValue(NoticeSettingsDB.GetMailValue("AuthenAccount")); }
		public string GetAuthenPassword() { return DbUtils.GetStringValue(NoticeSettingsDB.GetMailValue("AuthenPassword")); }
		public string GetAdminEmail() { return DbUtils.GetStringValue(NoticeSettingsDB.GetMailValue("AdminEmail")); }
		public bool GetIsAuthen() { return NoticeSettingsDB.ToBool(NoticeSettingsDB.GetMailValue("IsAuthen")); }
		public bool GetIsSenderAuthen() { return NoticeSettingsDB.ToBool(NoticeSettingsDB.GetMailValue("IsSenderAuthen")); }
		public bool GetIsISOTitle() { return NoticeSettingsDB.ToBool(NoticeSettingsDB.GetMailValue("IsISOTitle")); }
		public bool GetIsSendEmail() { return NoticeSettingsDB.ToBool(NoticeSettingsDB.GetMailValue("IsSendEmail")); }
		public bool GetIsSendSms() { return NoticeSettingsDB.ToBool(NoticeSettingsDB.GetMailValue("IsSendSms")); }
		public bool GetIsUseAdminMail() { return NoticeSettingsDB.ToBool(NoticeSettingsDB.GetMailValue("IsUseAdminMail")); }
	}

	public partial class NoticeSettingsDBUpdate
	{
		public Guid Create(string companyCode, string mailSMTP, string noticeSubject, string noticeContent, string noticeFormat,
			string noticeSender, string noticeFooter, string contactPerson, string contactPhone)
		{
			return InsertRow("CompanyCode", companyCode, "MailSMTP", mailSMTP, "NoticeSubject", noticeSubject, "NoticeContent", noticeContent,
				"NoticeFormat", noticeFormat, "NoticeSender", noticeSender, "NoticeFooter", noticeFooter, "ContactPerson", contactPerson,
				"ContactPhone", contactPhone);
		}

		public void Drop(Guid id)
		{
			DeleteRow(id);
		}

		public void SetSMTPAddress(string value) { NoticeSettingsDB.SetMailValue("SMTPAddress", value); }
		public void SetAuthenAccount(string value) { NoticeSettingsDB.SetMailValue("AuthenAccount", value); }
		public void SetAuthenPassword(string value) { NoticeSettingsDB.SetMailValue("AuthenPassword", value); }
		public void SetAdminEmail(string value) { NoticeSettingsDB.SetMailValue("AdminEmail", value); }
		public void SetIsAuthen(bool value) { NoticeSettingsDB.SetMailValue("IsAuthen", value); }
		public void SetIsSenderAuthen(bool value) { NoticeSettingsDB.SetMailValue("IsSenderAuthen", value); }
		public void SetIsISOTitle(bool value) { NoticeSettingsDB.SetMailValue("IsISOTitle", value); }
		public void SetIsSendEmail(bool value) { NoticeSettingsDB.SetMailValue("IsSendEmail", value); }
		public void SetIsSendSms(bool value) { NoticeSettingsDB.SetMailValue("IsSendSms", value); }
		public void SetIsUseAdminMail(bool value) { NoticeSettingsDB.SetMailValue("IsUseAdminMail", value); }

		/// <summary>整组写入邮件设置，返回写后读出的设置。</summary>
		public MailSetting SaveMailSetting(MailSetting setting)
		{
			SetSMTPAddress(setting.SMTPADDRESS);
			SetAuthenAccount(setting.SMTP_Account);
			SetAuthenPassword(setting.SMTP_Password);
			SetAdminEmail(setting.AdminEmail);
			SetIsAuthen(setting.SMTP_AuthenType);
			SetIsSenderAuthen(setting.SMTP_SenderAuthen);
			SetIsISOTitle(setting.SMTP_ISOTitle);
			SetIsSendEmail(setting.IsSendEmail);
			SetIsSendSms(setting.IsSendSms);
			SetIsUseAdminMail(setting.IsUseAdminMail);
			return new MailSetting(NoticeSettingsDB.GetNoticeSettingInfo().Rows[0]);
		}
	}
}
