/*
 * Shows the questionnaire page banner with its localized title. On the first request it runs the
 * CheckDog("px") check and sends the user to the error page if it throws.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using HRMSUIV92.UserControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace Kingdee.ERP.HRMS.WebUI.TRManage
{
	/// <summary>
	/// 问卷调查
	/// </summary>
	public class QuestionnaireMain : KDBasePage
	{
		protected framebase MyBanner1;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(QuestionnaireMain));
			MyBanner1.text = HRResource.GetResource("问卷调查", "009039044861");
			if (!IsPostBack)
			{
				try
				{
					LoginLib.CheckDog("px");
				}
				catch (Exception ex)
				{
					RedirectErrorPage(this, ex);
					return;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so Page_Load is attached to Load before
		/// that event fires.
		/// </summary>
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
