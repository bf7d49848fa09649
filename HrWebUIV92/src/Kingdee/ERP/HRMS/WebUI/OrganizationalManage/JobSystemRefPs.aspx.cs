/*
 * A dialog that makes the company given by the unitid query value reference another company's or
 * group's job system. The constructor hooks Page_Init to wire the handlers. Each load reads the
 * target company ID and shows a warning that referencing clears the jobs its positions use. On
 * confirm, the referenced unit's ID is read from a hidden field and its position system key is
 * looked up. The reference is rejected if the key is empty or shares the target's grade system;
 * otherwise JobSystem.RefJobSystem runs and the window closes with pageReturnValue set. Errors go
 * to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	public class JobSystemRefPs : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel1;
		protected Literal ltmsg;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Literal ltscript;
		protected TextBox txtCompanyName;
		protected HtmlInputHidden hdCompanyId;
		protected RequiredFieldValidator RequiredFieldValidator1;
		/// <summary>
		/// The company whose job system is replaced. It is set in Page_Load, which runs before the
		/// click handler that uses it.
		/// </summary>
		private Guid m_compid;

		public JobSystemRefPs()
		{
			// Runs InitializeComponent during Init, so the Load and Click handlers are attached
			// before those events fire.
			Page.Init += new System.EventHandler(this.Page_Init);
			
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(JobSystemRefPs));

			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				RequiredFieldValidator1.ErrorMessage = 
					Kingdee.ERP.HRMS.Common.HRResource.GetResource("要引用的职务体系不可以为空！", "009019029843");
			}

			m_compid = new Guid(Request.QueryString["unitid"]);
			ltmsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("引用其他职务体系，将导致该公司下属职位引用的职务被清除！", "009019029994");

		}

		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		#region Web Form 设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			
			
			imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			imgBtnSure1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
			imgBtnCancel1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion


		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			Guid idCompany;
			// An empty hidden field means no unit was chosen, and the user is sent to the error
			// page.
			if ((hdCompanyId.Value != null) && (hdCompanyId.Value != String.Empty))
			{
                idCompany = new Guid(hdCompanyId.Value);
			}
			else
			{
				//到错误页面
				this.RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("公司/集团 ID 为空值，请重试一边！", "009019029995"),"");
				return;
			}

			//安全性校验
			OrganizationalUnit currentcompany = OrganizationalUnit.GetOrganizationalUnit(idCompany);
			Company currentCommpany = new Company(m_compid);
			Guid currentck = currentCommpany.GradeSystem.GradeSystemID;
			Guid refPovSystemId;
			// The numeric category decides whether the key comes from a business group or from a
			// company.
			if (currentcompany.CategoryID == (int)Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.BusinessGroup)
			{
				BusinessGroup comp = BusinessGroup.GetBusinessGroup(idCompany);
				refPovSystemId = comp.PositionSystemKey;
			}
			else
			{
				Company comp = new Company(idCompany);
				refPovSystemId = comp.PositionSystemKey;
			}

			// An empty key means the chosen unit has no job system to reference.
			if (refPovSystemId == Guid.Empty)
			{
				RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("引用指定的职务体系不存在，请选择另一个公司或集团！", "009019029996"),"");
				return;
			}

			Guid refck = GradeSystem.GetGradeSystem(refPovSystemId).GradeSystemID;
			// If both sides share a grade system ID, for example both using the same ID, the
			// reference is refused with an explanatory detail.
			if (refck == currentck)
			{
				RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("引用指定的职务体系有误！", "009019029997"), 
					Kingdee.ERP.HRMS.Common.HRResource.GetResource("要引用的职务体系的职等已经是本职务体系的职等", "009019029998"));
				return;
			}

			//处理入库
			try
			{
				// The window-close script is set only if the reference call returns without
				// throwing.
				JobSystem.RefJobSystem(m_compid, refPovSystemId);
				ltscript.Text = "pageReturnValue=true;window.close();";
			}
			catch(System.Exception ex)
			{
				//到错误页面
				RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("引用指定的职务体系有误！", "009019029997"), ex.Message + ex.StackTrace.ToString());
			}

		}

		/// <summary>
		/// Builds the same ErrMsg format as the other dialogs: encoded message, "~", then encoded
		/// detail.
		/// </summary>
		public void RedirecErrorPage(string errorInfo, string detailInfo)
		{
			string tmpErrMsg = Server.UrlEncode(errorInfo); 
			string tmpDetailInfo = Server.UrlEncode(detailInfo);
			string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + tmpErrMsg + "~" + tmpDetailInfo;
			Response.Redirect(url);
		}
	}
}
