/*
 * Lists questionnaires limited to the user's permitted range codes. On the first request Page_Load
 * runs LoginLib.CheckDog and validates the permission item. It then copies that item's range codes
 * into the CompanyCodes hidden field as a comma list, sets the column headers and binds the grid.
 * The grid gets its rows through its GetDataSource event. That handler fetches the codes again and
 * asks Questionary.List for them, so the list is rebuilt from permissions on every bind.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// QuestionaryList 的摘要说明。
	/// </summary>
	public class QuestionaryList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCodes;
		
		/// <summary>
		/// Column 0 keeps the header from the markup; columns 1 to 6 get localized headers, so the
		/// grid must have at least seven columns.
		/// </summary>
		private void InitialGrid()
		{
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("问卷名称","009036039707"); 
			dgItemList.Columns[2].HeaderText =HRResource.GetResource("题目数量","009036043423"); 
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("问卷分制","009036043424"); 
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("权重之和","009036043425"); 
			dgItemList.Columns[5].HeaderText = HRResource.GetResource("建立时间","009036043426"); 
			dgItemList.Columns[6].HeaderText = HRResource.GetResource("状态","009036039980"); 
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(QuestionaryList));
			MyBanner1.text =HRResource.GetResource("评价问卷管理","009036043422"); 
			if(!IsPostBack)
			{
				try
				{
					// If this check throws, the user is sent to the error page and loading stops
					// before any permission or grid work.
					LoginLib.CheckDog("jx");
				}
				catch(Exception ex)
				{
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
					return;
				}
				
                base.ValidatePermission(new Guid("90d234b9-58d6-4f61-9d9c-b1426de39258"));
                string[] rangeCodes = WebUtils.GetPermissionCode(new Guid("90d234b9-58d6-4f61-9d9c-b1426de39258"));
				foreach(string r in rangeCodes)
				{
					// Codes are appended only inside the first-request branch, so the value the
					// hidden field carries back on postbacks is not added to again.
					CompanyCodes.Value = CompanyCodes.Value + r + ",";
				}
				if(CompanyCodes.Value != "")
				{
					// Drops the trailing comma, e.g. codes A and B give "A,B," and then "A,B"; the
					// emptiness check avoids Substring with a length of -1.
					CompanyCodes.Value = CompanyCodes.Value.Substring(0,CompanyCodes.Value.Length-1);
				}
                
				InitialGrid();
				dgItemList.RequireGenerateAttributes.Add("UnitCode","CompanyCode");
				dgItemList.RequireGenerateAttributes.Add("Status","IsReference");
				dgItemList.DataBind();
			}
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		#region Web 窗体设计器生成的代码

		protected System .Collections .ArrayList dgItemList_DataSource()
		{
			// Null or empty codes give an empty list, so the grid shows no rows and
			// Questionary.List is not called.
			string[] rangeCodes = WebUtils.GetPermissionCode(new Guid("90d234b9-58d6-4f61-9d9c-b1426de39258"));
			if(rangeCodes == null || rangeCodes.Length == 0) return new ArrayList();

            return Questionary.List(rangeCodes);
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid;
			grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			grid.DataSource = this.dgItemList_DataSource();
			grid.DataKeyField = "ID";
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
	}
}
