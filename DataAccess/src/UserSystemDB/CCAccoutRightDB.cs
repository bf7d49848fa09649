using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.UserSystemDB
{
	/// <summary>
	/// 集团用户的站点授权（HRMS_CCAccountRight：FID, FAccountID, FWebSiteID）。
	/// </summary>
	public class CCAccoutRightDB : EntityDB
	{
		private static CCAccoutRightDB s_instance;

		private CCAccoutRightDB() : base("HRMS_CCAccountRight", "FID")
		{
		}

		public static CCAccoutRightDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new CCAccoutRightDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 全部站点：FWebsiteID, FIsSel（该帐号是否已授权）, FName。
		/// </summary>
		public static DataTable GetWebsiteList(Guid accountID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT W.FID AS FWebsiteID, CASE WHEN R.FID IS NULL THEN 0 ELSE 1 END AS FIsSel, W.FName " +
				"FROM HRMS_CCWebSite W LEFT JOIN HRMS_CCAccountRight R ON R.FWebSiteID = W.FID AND R.FAccountID = ? ORDER BY W.FCode",
				out dataTable, DbUtils.MakeGuidInParam("FAccountID", accountID));
			return dataTable;
		}

		/// <summary>
		/// 拥有该站点权限的帐号：FID, FAccount, FName。
		/// </summary>
		public static DataTable GetGrantedAccount(Guid websiteID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT A.FID, A.FAccount, A.FName FROM HRMS_CCAccountRight R INNER JOIN HRMS_CCAccount A ON A.FID = R.FAccountID WHERE R.FWebSiteID = ? ORDER BY A.FAccount",
				out dataTable, DbUtils.MakeGuidInParam("FWebSiteID", websiteID));
			return dataTable;
		}

		/// <summary>
		/// 以 websiteIds（逗号分隔的站点ID）替换帐号的站点授权。
		/// </summary>
		public static void UpdateRight(Guid accountID, string websiteIds)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_CCAccountRight WHERE FAccountID = ?", DbUtils.MakeGuidInParam("FAccountID", accountID));
			if (websiteIds == null)
				return;
			foreach (string part in websiteIds.Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (part.Trim().Length == 0)
					continue;
				DbUtils.RunCommand("INSERT INTO HRMS_CCAccountRight (FID, FAccountID, FWebSiteID) VALUES (?, ?, ?)",
					DbUtils.MakeGuidInParam("FID", Guid.NewGuid()),
					DbUtils.MakeGuidInParam("FAccountID", accountID),
					DbUtils.MakeGuidInParam("FWebSiteID", new Guid(part.Trim())));
			}
		}
	}
}
