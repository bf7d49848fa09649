/*
 * Confirmation dialog that deletes the job category named by the jobcategoryid query string. The
 * confirm handler reloads the category. If the category still holds jobs, it redirects to the
 * shared error page. Otherwise it calls Quash and, on success, writes a script that marks the
 * result and closes the window. An exception from Quash is also reported through the error page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using System.Resources;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// DropJobCategory 的摘要说明。
	/// </summary>
	public class DropJobCategory : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;

		public DropJobCategory()
		{
			// Init is hooked in the constructor. Page_Init then prepares resources and calls
			// InitializeComponent, which attaches the Load and confirm handlers.
			Page.Init += new EventHandler(Page_Init);			
		}
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// 在此处放置用户代码以初始化页面
			Guid jobcategoryid = new Guid(Request.QueryString["jobcategoryid"]);
		}

		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			PrepareResources(typeof(DropJobCategory));
			InitializeComponent();
		}
		#region Web 窗体设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);			
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void btSave_Click(object sender, System.EventArgs e)
		{			
		}
		private void WindowClose()
		{
			ltscript.Text = "m_dictReturn = true;window.close();";		
		}
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			// Read again from the query string on the postback; a missing or malformed value
			// throws.
			Guid jobcategoryid = new Guid(Request.QueryString["jobcategoryid"]);
			JobCategory jobcategory = new JobCategory(jobcategoryid);
			// A category that still contains jobs is never quashed, because the redirect ends the
			// response before Quash is reached.
			if(jobcategory.Jobs.Count>0)
			{
                string errTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除职务类型失败！", "009019029699"));
                string errMessage = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型", "009019029700")+ jobcategory.Name +Kingdee.ERP.HRMS.Common.HRResource.GetResource("下已经存在职务，不能删除！", "009019029701"));
				string strUrl="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errTitle + "~"+errMessage ;	
				Response.Redirect(strUrl);
				return;
			}			
			try
			{
				jobcategory.Quash();
			}
			catch(Exception ex)
			{
                string strError = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除职务类型失败！", "009019029699"));
                string strError2 = ex.Message;
				string strUrl="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strError + "~" + strError2 ;
				Response.Redirect(strUrl);
				return;
			}
			WindowClose();
		}
	}
}
