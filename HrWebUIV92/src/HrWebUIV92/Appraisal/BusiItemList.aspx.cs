/*
 * Sets up the statistics-item list page on every request. It copies the busiTypeId and objType
 * request values into ViewState and picks the banner title from objType. On the first,
 * non-postback load only, it runs the "jx" dongle check and sends any failure to the error page.
 */
namespace HrWebUIV92.Appraisal
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.SystemFrameworks;
	using Kingdee.ERP.HRMS.BusinessFacade.Library;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.HR.Base;

	/// <summary>
	///	BusiItem 的摘要说明。
	///	统计项目
	/// </summary>
	public class BusiItemList : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(BusiItemList));
			// busiTypeId
			try
			{
				// Request[...] is null when the key is absent, so ToString throws and the catch
				// stores an empty string; both ViewState keys therefore always hold non-null
				// strings.
				this.ViewState["busiTypeId"] = Request["busiTypeId"].ToString();
			}
			catch
			{
				this.ViewState["busiTypeId"] = "";
			}

			try
			{
				this.ViewState["objType"] = Request["objType"].ToString();
			}
			catch
			{
				this.ViewState["objType"] = "";
			}
			// Only "2" selects the organisational-unit title; "1", empty or any other value gets
			// the personal title.
			if(this.ViewState["objType"].ToString() =="2")
			{
				MyBanner1.text=HRResource.GetResource("组织单元统计项目管理列表","009036041788");//"组织单元统计项目管理列表";
			}
			else
			{
				MyBanner1.text=HRResource.GetResource("个人统计项目管理列表","009036041789");//"个人统计项目管理列表";
			}
			if (!IsPostBack)
			{
				try
				{
					//检查加密狗
					SystemManager.LoginLib.CheckDog("jx");
				}
				catch(Exception ex)
				{
                    RedirectErrorPage(this, ex);
				}
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
