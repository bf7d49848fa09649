using System;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// HR 指标邮件方案的发送日期（HRIndex_SendDate：ID、MailSettingID、SendDate）。
	/// </summary>
	public class HRIndexSendDateDB : EntityDB
	{
		private static readonly HRIndexSendDateDB _instance = new HRIndexSendDateDB();

		private HRIndexSendDateDB() : base("HRIndex_SendDate", "ID")
		{
		}

		public static HRIndexSendDateDB Instance
		{
			get { return _instance; }
		}
	}
}
