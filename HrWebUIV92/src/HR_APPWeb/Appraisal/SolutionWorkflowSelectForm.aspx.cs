/*
 * Shows, in a pageable grid, the workflows defined for one appraisal solution. On the first
 * request it sets localized column headers and a page size of 12, then binds. The grid loads its
 * rows through the GetDataSource event, keyed by the SolutionID query value. GetProcessType is
 * protected, so the page markup can reach it to label each row.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// Summary description for SolutionWorkflowSelectForm.
	/// </summary>
	public class SolutionWorkflowSelectForm : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.Web.UI.WebControls.KDGrid dgWorkflow;

		#region INIT
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(SolutionWorkflowSelectForm));

			if (!IsPostBack)
			{
				InitGrid();
				// The page size is set before DataBind so that the first page already holds 12
				// rows.
				dgWorkflow.PageSize = 12;
				dgWorkflow.DataBind();
			}
		}

		private void InitGrid()
		{
			this.dgWorkflow.Columns[1].HeaderText = HRResource.GetResource("流程类型","009036039630"); //流程类型
			this.dgWorkflow.Columns[2].HeaderText = HRResource.GetResource("流程名称", "009036043833"); //流程名称
			this.dgWorkflow.Columns[3].HeaderText = HRResource.GetResource("流程节点(权重)", "009036043906");//流程节点(权重)
		}
		#endregion
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		private void InitializeComponent()
		{    
			this.dgWorkflow.GetDataSource += new System.EventHandler(this.dgWorkflow_GetDataSource);
			this.ID = "SolutionWorkflowSelectForm";
			this.Load += new System.EventHandler(this.Page_Load);
			imgBtnSure.Text = HRResource.GetResource("预览","009036041101");  //预览
			imgBtnCancel.Text = HRResource.GetResource("取消","009036040612");  //取消
		}
		#endregion

		private void dgWorkflow_GetDataSource(object sender, System.EventArgs e)
		{
			dgWorkflow.DataKeyField = "Id";
			// The Guid constructor throws if SolutionID is missing or malformed, so the page needs
			// a valid SolutionID in its URL.
			dgWorkflow.DataSource = SolutionProcess.GetProcessList(new Guid(Request.QueryString["SolutionID"]));
		}

		protected string GetProcessType(int processTypeValue)
		{
			// Only the value 1 maps to the solution-level label; 0, 2 or any other value falls
			// through to the position-level label.
			if (processTypeValue == 1)
			{
				return HRResource.GetResource("方案级流程", "009036044083");
			}
			else
			{
				return HRResource.GetResource("职位级流程", "009036044084");
			}
		}

		private void dgWorkflow_OnGetDataSource(object sender, System.EventArgs e)
		{
			dgWorkflow.DataKeyField = "Id";
			// This handler reads the "id" query key, not "SolutionID".
			dgWorkflow.DataSource = SolutionProcess.GetProcessList(new Guid(Request.QueryString["id"]));
		}
	}
}
