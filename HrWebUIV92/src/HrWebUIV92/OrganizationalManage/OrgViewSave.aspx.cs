/*
 * Saves an organization view from hidden form fields when the page posts back. A first request
 * only prepares resources. On post-back, txtAction chooses an insert under a new GUID ("auto" or
 * "new") or an update of txtItemId ("edit"). The result is left in sMessage and sItemId. The
 * constructor hooks Page_Init, and Page_Init calls InitializeComponent to register Page_Load.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// OrgViewSave 的摘要说明。
	/// </summary>
	public class OrgViewSave : KDBasePage
	{
		protected HtmlInputHidden txtAction;
		protected HtmlInputHidden txtItemId;
		protected HtmlInputHidden txtWfProcDef;
		protected string _action;

		protected string sMessage="";
		protected string sItemId="";
		protected HtmlInputHidden txtNumber;
		protected HtmlInputHidden txtDescription;
		protected HtmlInputHidden txtName;
		protected HtmlInputHidden txtLevel;
		protected HtmlInputHidden txtColor;
		protected HtmlInputHidden perType;
		protected HtmlInputHidden IsShowUnitPrincipalInfo;
		public OrgViewSave()
		{
			// Page refers to this instance, so the handler is attached to the page's own Init
			// event.
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(OrgViewSave));
			if(!IsPostBack)return;

			string strWfProcDef = txtWfProcDef.Value;
			_action = txtAction.Value;
			sItemId = txtItemId.Value;
			try
			{
				switch(_action)
				{
					case "auto":
					case "new":
						sItemId = System.Guid.NewGuid().ToString();
						// The date is today at midnight, made by round-tripping through
						// ToShortDateString. perType "org" gives 0 and any other value gives 1.
						// IsShowUnitPrincipalInfo "0" gives 0 and anything else gives 1. Empty or
						// non-numeric level or color values make int.Parse throw into the catch.
						OrganizationalUnit.InsertOrgView(sItemId,int.Parse(txtLevel.Value),txtName.Value,DateTime.Parse(DateTime.Now.ToShortDateString()),strWfProcDef,txtDescription.Value , int.Parse(txtColor.Value),WebUtils.CurrentUser.ID.ToString(),(perType.Value=="org")?0:1,txtNumber.Value,IsShowUnitPrincipalInfo.Value=="0"?0:1);
						break;
					case "edit":
						OrganizationalUnit.UpdateOrgView(sItemId,txtName.Value,txtDescription.Value,strWfProcDef,WebUtils.CurrentUser.ID.ToString(),(perType.Value=="org")?0:1,(IsShowUnitPrincipalInfo.Value=="0")?0:1);
						break;
				}

				// This line is also reached for an action that matches no case, and then nothing
				// has been saved.
				sMessage =  HRResource.GetResource("保存成功!", "009019030347");
			}
			catch(Exception ex)
			{
				// For "new", the generated id is cleared so sItemId is empty after a failed
				// insert.
				if(_action == "new")
					sItemId = "";
				sMessage = ex.Message;
			}
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		///  修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
