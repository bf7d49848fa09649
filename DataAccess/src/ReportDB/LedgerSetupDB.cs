using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 台账（Ledger 控件）的版面设置（HR_Rpt_LedgerSetup）：按用户与台账名保存的版面串，及其设置名。
	/// </summary>
	public class LedgerSetupDB
	{
		public LedgerSetupDB()
		{
		}

		/// <summary>
		/// 用户在该台账上保存的版面串；没有时返回空串。
		/// </summary>
		public string GetPageFormatDetail(string userID, string ledgerName)
		{
			object blob = DbUtils.RunScalarCommand("SELECT FBlob FROM HR_Rpt_LedgerSetup WHERE FUserID = ? AND FLedgerName = ?",
				UserParam(userID), LedgerParam(ledgerName));
			return DbUtils.GetStringValue(blob, string.Empty);
		}

		/// <summary>
		/// 以设置名更新版面串；没有该设置时返回 false。
		/// </summary>
		public bool SavePageFormat(string blobString, string settingName)
		{
			int count;
			DbUtils.RunCommand("UPDATE HR_Rpt_LedgerSetup SET FBlob = ? WHERE FSettingName = ?", out count,
				DbUtils.MakeLongVarWCharInParam("FBlob", blobString), SettingParam(settingName));
			return count > 0;
		}

		public bool InsertPageFormat(string userID, string ledgerName, string blobString, string settingName)
		{
			int count;
			DbUtils.RunCommand("INSERT INTO HR_Rpt_LedgerSetup (FUserID, FLedgerName, FBlob, FSettingName) VALUES (?, ?, ?, ?)", out count,
				UserParam(userID), LedgerParam(ledgerName), DbUtils.MakeLongVarWCharInParam("FBlob", blobString), SettingParam(settingName));
			return count > 0;
		}

		public bool DeletePageFormat(string userID, string ledgerName)
		{
			int count;
			DbUtils.RunCommand("DELETE FROM HR_Rpt_LedgerSetup WHERE FUserID = ? AND FLedgerName = ?", out count,
				UserParam(userID), LedgerParam(ledgerName));
			return count > 0;
		}

		public bool DeletePublicPageFormat(string settingName)
		{
			int count;
			DbUtils.RunCommand("DELETE FROM HR_Rpt_LedgerSetup WHERE FSettingName = ?", out count, SettingParam(settingName));
			return count > 0;
		}

		private static IDbDataParameter UserParam(string userID)
		{
			return DbUtils.MakeNVarCharInParam("FUserID", userID, 50);
		}

		private static IDbDataParameter LedgerParam(string ledgerName)
		{
			return DbUtils.MakeNVarCharInParam("FLedgerName", ledgerName, 255);
		}

		private static IDbDataParameter SettingParam(string settingName)
		{
			return DbUtils.MakeNVarCharInParam("FSettingName", settingName, 255);
		}
	}
}
