/*
 * Guards the target authorization settings page. On first load it calls LoginLib.CheckDog with
 * "gr" when the framebasename query value is exactly "targetgrant", and with the session's
 * SystemKey otherwise. Any exception redirects to the error page.
 */
using System;
using System.Web;

using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.WebSalary
{
    /// <summary>
    /// HrTargetAuthorizationSetting 的摘要说明。
    /// </summary>
    public class HrTargetAuthorizationSetting : KDBasePage
    {
        //重新调整目标授权部分的显示  	在绩效包和组织绩效同时使用时的逻辑调整
        //显示哪个组件的变量
        protected string FramebaseName
        {
            // The getter always returns "TargetGrantSetting" and does not read the view-state
            // entry the setter writes.
            get
            {
                return "TargetGrantSetting";
            }
            set
            {
                this.ViewState["framebasename"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

            PrepareResources(typeof(HrTargetAuthorizationSetting));
            //在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                 if ( Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] != "" )
                {
                    // Stores the query value in view state; FramebaseName still reads back the
                    // fixed value.
                    this.FramebaseName = Request.QueryString["framebasename"].ToString();
                }
                
                 try
                 {
                     if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] == "targetgrant")
                     {
                         Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("gr");
                     }
                     else
                     {
                         // Session["SystemKey"] is converted with ToString, so a missing key
                         // throws inside the try and ends on the error page.
                         Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(Session["SystemKey"].ToString());
                     }
                 }
                 catch (Exception exp)
                 {
                     KDBasePage.RedirectErrorPage(this, exp);
                     return;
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
    }
}
