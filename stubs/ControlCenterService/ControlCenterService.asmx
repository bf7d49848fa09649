<%@ WebService Language="C#" Class="HrWebService.ControlCenterService" %>
// Stand-in for the group's control-centre site (a server outside this program, not in the tree): its web service
// WebServices/ControlCenterService.asmx with only the three methods that the control-centre pages call (CCSetting,
// CCWebSiteEdit, CCFindAccountList, through CCSetting.InvokeWebservice). It answers from this machine's own program:
// the account sets are those the sign-in lists (LoginLib.GetAccts), a set's group users those of User.GetCCUser over
// that set's connection. scripts/start.sh serves it in the web root's WebServices folder.
using System;
using System.Data;
using System.Web.Services;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebService
{
	public class ControlCenterService : WebService
	{
		/// <summary>控制中心的账套（ID, NAME）</summary>
		[WebMethod]
		public DataSet GetCenterAccountForUnitUser()
		{
			return GetAccountForUnitUser();
		}

		/// <summary>可建查询站点的账套（ID, NAME）</summary>
		[WebMethod]
		public DataSet GetAccountForUnitUser()
		{
			DataTable dt = new DataTable("Account");
			dt.Columns.Add("ID");
			dt.Columns.Add("NAME");
			foreach (Account account in new LoginLib().GetAccts("", ""))
			{
				dt.Rows.Add(account.ID.ToString(), account.Name);
			}
			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			return ds;
		}

		/// <summary>账套 accountId 的集团用户（FID, FAccount, FName, FRemark）</summary>
		[WebMethod]
		public DataSet GetCCUser(string accountId)
		{
			foreach (Account account in new LoginLib().GetAccts("", ""))
			{
				if (account.ID.ToString() == accountId)
				{
					DataSet ds = new DataSet();
					ds.Tables.Add(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetCCUser(account.ConnectString).Copy());
					return ds;
				}
			}
			throw new ArgumentException(accountId);
		}
	}
}
