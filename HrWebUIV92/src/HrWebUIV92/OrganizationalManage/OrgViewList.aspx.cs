/*
 * Shows the organization-chart schemes in an HRPrint ledger. On every request, Page_Load reads
 * type, actor and id from the query string. It loads GetOrgView for the current user, or for
 * everyone when actor is admin, and configures the ledger through pipe-separated lists. Id, UserID
 * and Type are protected so the page markup can use them.
 */
namespace HrWebUIV92.OrganizationalManage 
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.WebUI;
	using Kingdee.ERP.HRMS.Common;

	/// <summary>组织架构图列表查看
	/// </summary>
	public class OrgViewList : KDBasePage
	{
		protected HRPrint myLedger;
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(OrgViewList));

			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织架构图列表","009019030335");

			Type =  Request["type"];

			UserID = WebUtils.CurrentUser.ID.ToString();
			string actor = WebUtils.CurrentUser.ID.ToString();
			// With actor=admin an empty string is passed instead of the user id, which widens the
			// query beyond the current user.
			if(Request["actor"] == "admin") actor = "";
			// type=org maps to 0. Any other value, including a missing parameter, maps to 1.
			myLedger.DataSource = OrganizationalUnit.GetOrgView(actor,Type=="org"?0:1);
			myLedger.HideColsCount = 1;
			myLedger.ShowOrder = true;
			myLedger.HeaderText =Kingdee.ERP.HRMS.Common.HRResource.GetResource("ID|顺序号|名称|展现层次|说明|颜色方案|创建日期|创建人|是否显示负责人职位和负责人|是否当前用户默认方案|Color|IsDefault|FIsShowPrincipal|","009019030336");
			myLedger.FieldText = "FID|FNumber|FName|FLevel|FDescription|FPlan|FCreateDate|Name|FIsShowUnitPrincipal|FIsDefaultShow|FColor|FIsDefault|FIsShowPrincipal";
			// Position i in the header, field and width lists describes the same column. FID,
			// FColor, FIsDefault and FIsShowPrincipal get width 0.
			myLedger.ItemWidthText = "0|60|80|50|100|80|100|80|120|120|0|0|0|0";
			Id = Request["id"];
			if (Id == null)
			{
				// A missing id becomes an empty string, so the markup never receives null.
				Id = "";
			}
		}
		protected string Id;
		protected string UserID;
		protected string Type;
		#endregion

		#region Web 窗体设计器生成的代码

		
		/// <summary>
		/// 页面初始化
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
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
