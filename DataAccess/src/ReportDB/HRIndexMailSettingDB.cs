using System;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// HR 指标邮件发送方案（HRIndex_MailSettingScheme）。
	/// </summary>
	public class HRIndexMailSettingDB : EntityDB
	{
		private static readonly HRIndexMailSettingDB _instance = new HRIndexMailSettingDB();

		private HRIndexMailSettingDB() : base("HRIndex_MailSettingScheme", "ID")
		{
		}

		public static HRIndexMailSettingDB Instance
		{
			get { return _instance; }
		}
	}
}
