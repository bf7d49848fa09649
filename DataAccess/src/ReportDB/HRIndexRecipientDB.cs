using System;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// HR 指标邮件方案的接收人（HRIndex_Recipient：ID、MailSettingID、IndexSchemeID、RecipientID、Title）。
	/// </summary>
	public class HRIndexRecipientDB : EntityDB
	{
		private static readonly HRIndexRecipientDB _instance = new HRIndexRecipientDB();

		private HRIndexRecipientDB() : base("HRIndex_Recipient", "ID")
		{
		}

		public static HRIndexRecipientDB Instance
		{
			get { return _instance; }
		}
	}
}
