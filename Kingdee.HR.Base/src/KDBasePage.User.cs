using System;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：当前职员与权限（经 WebUtils）
	/// </summary>
	public partial class KDBasePage
	{
		/// <summary>
		/// 当前登录用户的用户名（经 WebUtils：登录名，没有时为会话中的 UserNameForK3）
		/// </summary>
		public string UserName
		{
			get { return WebUtils.GetCurrentUserName(); }
		}

		/// <summary>
		/// 当前登录用户关联的职员；未关联职员时为 null
		/// </summary>
		public Employee CurrentEmployee
		{
			get { return WebUtils.CurrentEmployee; }
		}

		/// <summary>
		/// 当前登录用户关联职员的 ID；未关联职员时为空串
		/// </summary>
		public string EmployeeID
		{
			get
			{
				Employee e = this.CurrentEmployee;
				return e == null ? string.Empty : e.ID.ToString();
			}
		}

		partial void FillEmployeeInfo(KDConnectionInfo connectionInfo)
		{
			connectionInfo.OrgID = this.Server.MapPath("") + "\\bin\\";
			EmployeeDistributeInfo info = new EmployeeDistributeInfo();
			info.EmployeeID = this.EmployeeID;
			connectionInfo.EmployeeOrgInfo = info;
		}

		/// <summary>
		/// 检查当前用户是否有该权限；没有时转到无权限提示页面
		/// </summary>
		/// <param name="permissionID">权限 ID</param>
		public void ValidatePermission(Guid permissionID)
		{
			if (!WebUtils.ValidatePermission(permissionID))
			{
				string errorText = HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174");
				this.Response.Redirect(this.ResolveUrl(ErrorInfoPageUrl) + "?ErrorText=" + this.Server.UrlEncode(errorText), true);
			}
		}
	}
}
