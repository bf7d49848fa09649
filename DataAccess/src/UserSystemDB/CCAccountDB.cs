using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.UserSystemDB
{
	/// <summary>
	/// 集团用户帐号（HRMS_CCAccount：FID, FAccount, FName, FRemark）。
	/// </summary>
	public class CCAccountDB : EntityDB
	{
		private static CCAccountDB s_instance;

		private CCAccountDB() : base("HRMS_CCAccount", "FID")
		{
		}

		public static CCAccountDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new CCAccountDB();
				return s_instance;
			}
		}

		public static Guid Create(string account, string name, string remark)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HRMS_CCAccount (FID, FAccount, FName, FRemark) VALUES (?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("FID", id),
				DbUtils.MakeNVarCharInParam("FAccount", account, 50),
				DbUtils.MakeNVarCharInParam("FName", name, 100),
				DbUtils.MakeNVarCharInParam("FRemark", remark, 255));
			return id;
		}

		public static void Update(Guid id, string account, string name, string remark)
		{
			DbUtils.RunCommand("UPDATE HRMS_CCAccount SET FAccount = ?, FName = ?, FRemark = ? WHERE FID = ?",
				DbUtils.MakeNVarCharInParam("FAccount", account, 50),
				DbUtils.MakeNVarCharInParam("FName", name, 100),
				DbUtils.MakeNVarCharInParam("FRemark", remark, 255),
				DbUtils.MakeGuidInParam("FID", id));
		}

		/// <summary>
		/// 删除帐号及其站点授权。
		/// </summary>
		public static void Delete(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_CCAccountRight WHERE FAccountID = ?", DbUtils.MakeGuidInParam("FAccountID", id));
			DbUtils.RunCommand("DELETE FROM HRMS_CCAccount WHERE FID = ?", DbUtils.MakeGuidInParam("FID", id));
		}

		public static DataTable GetAccountList()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID, FAccount, FName, FRemark FROM HRMS_CCAccount ORDER BY FAccount", out dataTable);
			return dataTable;
		}

		public static DataTable GetAccountList(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID, FAccount, FName, FRemark FROM HRMS_CCAccount WHERE FID = ?", out dataTable,
				DbUtils.MakeGuidInParam("FID", id));
			return dataTable;
		}

		public static DataTable ExistAccount(string account)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID FROM HRMS_CCAccount WHERE FAccount = ?", out dataTable,
				DbUtils.MakeNVarCharInParam("FAccount", account, 50));
			return dataTable;
		}

		/// <summary>
		/// 帐号已授权的站点。
		/// </summary>
		public static DataTable GrantedWeb(Guid accountID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FWebSiteID FROM HRMS_CCAccountRight WHERE FAccountID = ?", out dataTable,
				DbUtils.MakeGuidInParam("FAccountID", accountID));
			return dataTable;
		}
	}
}
