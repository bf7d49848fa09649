/*
 * Edit dialog for a job category's name and sort index. Page_Load reads the category ID on every
 * request but fills the text boxes only on first load, so the user's edits survive the postback.
 * LinkButton1_Click compares the entries with the stored category. A changed name is checked
 * against the other categories of the same position system and then saved together with the index
 * through Update. If only the index changed, it is assigned directly. Failures go to the shared
 * error page, and success writes a script that closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// ModifyJobCategory 的摘要说明。
	/// </summary>
	public class ModifyJobCategory : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
		protected System.Web.UI.WebControls.TextBox txtJobCategoryName;
		protected System.Web.UI.WebControls.Literal lbscript;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.TextBox txtIndex;
		
		private Guid m_JobCategoryid;
		
		public ModifyJobCategory()
		{
			Page.Init += new EventHandler(Page_Init);			
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面			
			PrepareResources(typeof(ModifyJobCategory));
			// Set on every request because LinkButton1_Click runs on a postback and relies on it;
			// a missing or malformed value throws.
			m_JobCategoryid = new Guid(Request.QueryString["jobcategoryid"]);
			if(!IsPostBack)
			{
				JobCategory jc = new JobCategory(m_JobCategoryid);
				this.txtJobCategoryName.Text = jc.Name;
				this.txtIndex.Text = jc.Index.ToString();
			}
		}

		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		#region Web 窗体设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			this.btn_sure_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			string newName = this.txtJobCategoryName.Text;
			string newIndex = this.txtIndex.Text;
			JobCategory categoryObj = new JobCategory(m_JobCategoryid);			
			// A name change takes priority: when both fields changed, Update saves name and index
			// together. The else branch handles an index-only change. If neither changed, nothing
			// is saved but the window still closes.
			if(newName != categoryObj.Name)//修改了名字
			{
				JobCategoryCollection jc = JobCategory.List(categoryObj.PositionSystemKey);
				foreach(JobCategory j in jc)
				{
					// This is an exact, case-sensitive comparison. The category being edited
					// cannot match here, because its stored name differs from newName.
					if(j.Name == newName)//与列表里同名                              
					{
                        string errorTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改职务类型有误！", "009019030055"));
                        string errorDetail = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该职务类型已存在，不能修改！", "009019030054"));
						string strUrl="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorTitle + "~"+errorDetail;
						Response.Redirect(strUrl);
						return;
					}
				}
				try
				{
					//修改名字和排序
					categoryObj.Update(newName, newIndex);
				}
				catch(Exception ex)
				{
                    string errorTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改职务类型有误！", "009019030055"));
                    string errorDetail = ex.Message;
					string strUrl="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorTitle + "~"+errorDetail;
					Response.Redirect(strUrl);
					return;
				}
			}
			else if(newIndex!=categoryObj.Index.ToString())
			{
				try
				{
					//修改排序
					categoryObj.Index = int.Parse(newIndex);
				}
				catch(Exception ex)
				{
                    string errorTitle = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改职务类型有误！", "009019030055"));
                    string errorDetail = ex.Message;
					string strUrl="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorTitle + "~"+errorDetail;
					Response.Redirect(strUrl);
					return;
				}
			}
			lbscript.Text = "m_dictReturn=true;window.close();";
		}
	}
}
