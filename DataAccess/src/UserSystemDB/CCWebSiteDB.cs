using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.UserSystemDB
{
	/// <summary>
	/// 查询站点（HRMS_CCWebSite：FID, FCode, FName, FURL, FAccountCode, FAccountName, FRemark）。
	/// </summary>
	public class CCWebSiteDB : EntityDB
	{
		private const string SelectSql = "SELECT FID, FCode, FName, FURL, FAccountCode, FAccountName, FRemark FROM HRMS_CCWebSite";
		private static CCWebSiteDB s_instance;

		private CCWebSiteDB() : base("HRMS_CCWebSite", "FID")
		{
		}

		public static CCWebSiteDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new CCWebSiteDB();
				return s_instance;
			}
		}

		public static DataTable GetWebSiteListAll()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " ORDER BY FCode", out dataTable);
			return dataTable;
		}

		public static DataTable GetWebSiteByID(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " WHERE FID = ?", out dataTable, DbUtils.MakeGuidInParam("FID", id));
			return dataTable;
		}

		/// <summary>
		/// 按网站账套号取站点；connection 非空时在该连接串所指的库中查询。
		/// </summary>
		public static DataTable GetWebSiteByAccount(string account, string connection)
		{
			DataTable dataTable;
			IDbDataParameter pram = DbUtils.MakeNVarCharInParam("FAccountCode", account, 50);
			if (connection == null || connection.Trim().Length == 0)
				DbUtils.RunSelectCommand(SelectSql + " WHERE FAccountCode = ?", out dataTable, pram);
			else
				DbUtils.RunSelectCommand(SelectSql + " WHERE FAccountCode = ?", connection, out dataTable, pram);
			return dataTable;
		}

		public static DataTable ExistWebCode(string webCode)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID FROM HRMS_CCWebSite WHERE FCode = ?", out dataTable,
				DbUtils.MakeNVarCharInParam("FCode", webCode, 50));
			return dataTable;
		}
	}
}
