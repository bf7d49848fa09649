/*
 * Shows the recruitment main page: on every load it sets the banner text from a localized
 * resource, and on the first request only it calls LoginLib.CheckDog with "zp", sending any
 * exception to the shared error page.
 */
using Kingdee.HR.Base;
namespace HrWebUIV92.RCManage
{
	public class RecruitActivityMain : Kingdee.HR.Base.KDBasePage 
	{
		#region 控件事件
		protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;

		#endregion
		#region 界面头
		protected HRMSUIV92.UserControls.framebase MyBanner1;
        #endregion
        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(RecruitActivityMain), true);
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘管理", "009039047224");
		    
            if (!IsPostBack)
			{
				try
				{
					// Skipped on postbacks, so the check runs once per visit; a throw here ends in
					// RedirectErrorPage instead of the page rendering normally.
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("zp");
				}
				catch (System.Exception ex)
				{
					KDBasePage.RedirectErrorPage(this, ex);				
				}
			}
		}
		#endregion
		#region 自动生成
		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
		#endregion
	}
}
