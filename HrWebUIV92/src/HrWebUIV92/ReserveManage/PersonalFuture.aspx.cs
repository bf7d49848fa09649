/*
 * Opens the personal development page for the logged-in user. It sets the banner title, then calls
 * LoginLib.CheckDog with the session's user group type. It then builds m_url to either the edit or
 * the view page for the current employee's record under a fixed table ID; m_emid and m_url are set
 * only on first load.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.ReserveManage
{
	/// <summary>
	/// PersonalFuture 的摘要说明。
	/// </summary>
	public class PersonalFuture : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PersonalFuture));

            MyBanner1.text = HRResource.GetResource("个人发展意愿及计划","009019029257");
            if (!IsPostBack)
            {
                // "gr" is used when the session has no UserGroupType.
                string sKeyType = "gr";

                if(Session["UserGroupType"]!=null)
                {
                    sKeyType = Session["UserGroupType"].ToString();
                }
                
                try
                {
                    LoginLib.CheckDog(sKeyType);
                }
                catch (System.Exception f)
                {
                    // Any exception from the check sends the user to the error page and skips
                    // building the URL, leaving m_url empty.
                    KDBasePage.RedirectErrorPage(this, f);
                    return;
                }

                User objUser = WebUtils.CurrentUser;
                Employee objEmp = objUser.Owner;
                m_emid = objEmp.ID;


                // Only the exact value "edit" selects the editor page; any other or missing type
                // selects the viewer.
                if (Request.QueryString["type"] != null && Request.QueryString["type"] == "edit")
                {
                    m_url = "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid +
                        "&TableID=904E8AB0-72C7-4322-835E-061867449D0D";
                }
                else
                {
                    m_url = "../HumanManage/ShowEmployeeViewer.aspx?EmployeeID=" + m_emid + "&TableID=904E8AB0-72C7-4322-835E-061867449D0D";
                }
            }
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        protected Guid m_emid = Guid.Empty;
         protected string m_url = "";
    }
}
