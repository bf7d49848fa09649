/*
 * Sets up the advanced filter page for the training-class plan and cost report. On the first
 * request it fills the organisation-unit fields from the current user's own unit, sets the end
 * date to today, calls CheckDog and computes the permission range code. If the query string names
 * a saved filter schema, it then overwrites those defaults from the schema's tilde-separated
 * HighLevels text. Postbacks only run PrepareResources, so the hidden fields keep their values
 * between round trips.
 */
using System;
using System.Resources;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.FormatSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructure;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CandidateSystem;

 
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainClassPlanAndCostReportAdvance 的摘要说明。
	/// </summary>
	public class TrainClassPlanAndCostReportAdvance : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtOrgUnit;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAttendMode;

		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDisplayMode;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitIDs;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitCodes;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdIncludeEmpType;

		protected System.Web.UI.HtmlControls.HtmlInputHidden valid_from;
		protected System.Web.UI.HtmlControls.HtmlInputHidden valid_to;

		/// <summary>
		/// Set only on the first request, from one fixed permission item; on a postback it stays at
		/// its default null.
		/// </summary>
		protected string RangesCode;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置页面初始化代码
			PrepareResources(typeof(TrainClassPlanAndCostReportAdvance));

			if(!IsPostBack)
			{
                string strCurrentUserName = WebUtils.GetCurrentUserName();
                User CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(strCurrentUserName);

                this.txtOrgUnit.Text=CurrentUser.Owner.OrgUnitName;
                this.hdUnitIDs.Value = CurrentUser.Owner.OrganizationalUnit.ID.ToString();
                this.hdUnitCodes.Value = CurrentUser.Owner.OrganizationalUnit.Code;
                this.valid_to.Value = DateTime.Now.ToShortDateString();

				#region Check Dog
				// If CheckDog throws, the user is sent to the error page and the remaining setup,
				// including schema loading and the range code, is skipped.
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("cx");
				}
				catch(Exception ex)
				{
					RedirectErrorPage(this,ex);
					return;
				}
				#endregion

                Guid[] permitPermissionItem = { new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a") };
                RangesCode = (WebUtils.GetPermissionCode(permitPermissionItem));

				

				if(Request["SchemaId"]!=null && Request["SchemaId"]!="")
				{
					FilterSchema schema=new FilterSchema(new Guid(Request["SchemaId"]));
					string highLevels=schema.HighLevels;
					//在幻灯页面保存过滤条件名称+"~"+组织单元名称+"~"+组织单元ID+~"培训日期~培训日期模式+"~"+"计算方式+"~"+"组织单元代码
					string[] strValues=highLevels.Split('~');
					// Only a value with exactly seven segments is applied; any other count leaves
					// the user-based defaults in place. Index 0 goes to the unit text, 1 to the
					// unit IDs, 2 to the date range, 3 to the attend mode, 4 to the display mode,
					// 5 to the unit codes and 6 to hdIncludeEmpType.
					if(strValues.Length==7)
					{
						this.txtOrgUnit.Text=strValues[0];
						this.hdUnitIDs.Value=strValues[1];
						
						// Segment 2 is read as "from,to": the part before the first comma becomes
						// valid_from and the part after it becomes valid_to, replacing the today
						// default set above.
						string[] timeInterval = strValues[2].Split(',');
						this.valid_from.Value = timeInterval[0]; this.valid_to.Value = timeInterval[1];
						hdAttendMode.Value=strValues[3];
						hdDisplayMode.Value=strValues[4];
						hdUnitCodes.Value=strValues[5];
						hdIncludeEmpType.Value=strValues[6];
					}
				}
			}
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
