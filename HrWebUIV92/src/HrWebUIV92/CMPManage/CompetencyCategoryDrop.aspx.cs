/*
 * Confirmation dialog for deleting one competency category, chosen by the id query value. On first
 * load Page_Load refuses the delete and explains why when the category has competencies (IsLeaf
 * true) or has subcategories; in those cases it stores Status "false". Otherwise it shows the
 * category name and stores "true". Status lives in view state, so the OK-button postback sees the
 * verdict reached on first load. imgBtnSure_Click deletes when allowed and writes script that sets
 * m_dictReturn and closes the window; a failed delete redirects to the error page instead.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

/// <summary>
/// Summary description for CompetencyCategoryDrop.
/// </summary>	
namespace HrWebUIV92.CMPManage
{
	public class CompetencyCategoryDrop : KDBasePage
	{
		protected KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Literal ltMsgInfo;
		/// <summary>
		/// Carries the first-load verdict to the postback through view state. Reads give "true"
		/// when nothing was stored, as after the early return for a missing id.
		/// </summary>
		public string Status
		{ 
			get
			{
				if(this.ViewState["Status"] == null)
				{
					return "true";
				}
				else
				{
					return this.ViewState["Status"].ToString();
				}
			}
			set
			{
				this.ViewState["Status"] = value;
			}
		}
		public CompetencyCategoryDrop()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(CompetencyCategoryDrop));
			if(!IsPostBack)
			{
				if(Request["id"] == null || Request["id"] == string.Empty)
				{					
                    ltscript.Text = HRResource.GetResource("参数id为空，请重新选择要删除的节点！", "009039048015");
					return;
				}
				CompetencyCategory categoryM = new CompetencyCategory(new Guid(Request["id"]));
				// The leaf check and the subcategory check each store "false" and stop the load,
				// so the confirm text below is set only when both pass.
				if(categoryM.IsLeaf == true)
				{
                    // The name is HTML-encoded because Literal text is emitted as markup.
                    ltMsgInfo.Text = HRResource.GetResource("指标类型“", "009039048016") + HttpUtility.HtmlEncode(categoryM.Name) + HRResource.GetResource("”下已经建立了素质指标，请先删除素质指标，然后再删除此指标类型！", "009039048017");
                    Status = "false";
					return;
				}
				if(categoryM.IsExistSubCategory() == true)
				{
                    ltMsgInfo.Text = HRResource.GetResource("指标类型“", "009039048016") + HttpUtility.HtmlEncode(categoryM.Name) + HRResource.GetResource("”下已经建立了子类型，请先删除子类型，或者移走子类型，然后再删除此指标类型！", "009039048018");
					Status = "false";
					return;
				}
                ltMsgInfo.Text = HRResource.GetResource("您真的要删除指标类型吗?", "009039049031");
                ltDeleteItemInfo.Text = HRResource.GetResource("您选择了删除以下指标类型", "009039048014") + "<br>" + HttpUtility.HtmlEncode(categoryM.Name);
				Status = "true";
			}
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			if(Status == "true")
			{
				CompetencyCategory categoryM = new CompetencyCategory(new Guid(Request["id"]));
				try
				{
					categoryM.Delete();
				}
				catch(Exception)
				{
                    // The same URL-encoded message fills both halves of ErrMsg, joined by "~". The
                    // redirect replaces the close script, so the dialog moves to the error page
                    // rather than closing.
                    string errMsg = Server.UrlEncode(HRResource.GetResource("指标类型“", "009039048016") + categoryM.Name + HRResource.GetResource("”删除失败，请查看详细错误信息！", "009039048019"));
					
					string inputvalues = errMsg;
					string returnUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + inputvalues ;
					Response.Redirect(returnUrl);	
					return;
				}
				WindowClose();
			}
			else
			{
				// A refused delete still closes the dialog, but it sets m_dictReturn to false
				// instead of true.
				ltscript.Text = "m_dictReturn = false;window.close();" ;
			}
			
		}
		private void WindowClose()
		{
			ltscript.Text = "m_dictReturn = true;window.close();";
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

            imgHightLevel.Text=HRResource.GetResource("高级>>","009039044325");
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261"); 
		}
		#endregion
	}
}
