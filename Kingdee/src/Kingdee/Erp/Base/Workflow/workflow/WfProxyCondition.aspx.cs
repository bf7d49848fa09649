/*
 * Prepares the filter conditions page for workflow proxies. On every request it looks up the
 * current user's admin type. Non-admins get their agent range from permission codes; admins use
 * their own range code for both agent and principal. On the first request it sets the plan and
 * start flags to "1" and fixes a non-admin's principal to the current user. If SchemaId is given,
 * it restores the saved flags and employees from that filter schema's '~'-separated HighLevels
 * text.
 */
#region using ...
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR.Base;
#endregion

namespace Kingdee.Erp.Base.Workflow.workflow
{
	public class WfProxyCondition : Kingdee.HR.Base.KDBasePage
	{
		#region Properties
		/// <summary>
		/// Any admin type other than None counts as admin.
		/// </summary>
		protected bool IsAdmin
		{
			get
			{
				return ( AdminType != SysManagerType.None);
			}
		}
		
		protected string AgentRangesCode
		{
			get
			{
				if (ViewState["AgentRangesCode"] == null)
					return string.Empty;
				return ViewState["AgentRangesCode"].ToString();
			}
			set
			{
				ViewState["AgentRangesCode"] = value;
			}
		}
		protected string PrincipalRangesCode
		{
			get
			{
				if (ViewState["PrincipalRangesCode"] == null)
					return string.Empty;
				return ViewState["PrincipalRangesCode"].ToString();
			}
			set
			{
				ViewState["PrincipalRangesCode"] = value;
			}
		}
		#endregion

		#region Control
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlan;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStart;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStop;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFail;
		protected SysManagerType AdminType;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.TextBox txtAgent;
		protected System.Web.UI.WebControls.HiddenField hdAgentID;
		protected System.Web.UI.WebControls.TextBox txtPrincipal;
		protected System.Web.UI.WebControls.HiddenField hdPrincipalID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsAdmin;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAgent;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPrincipal;
		#endregion		

		#region Function

		#region Event
		protected void Page_Load(object sender, EventArgs e)
		{	
			string username = System.Web.HttpContext.Current.User.Identity.Name;
			AdminType = SysManager.GetAdminType(username);

			if (! IsAdmin)
			{
				string[] rangecodes = WebUtils.GetPermissionCode(new Guid("B77D6B9C-9060-4b15-B7E0-4BA866471058"));
				// PrincipalRangesCode is left unset for non-admins, so its getter returns an empty
				// string.
				AgentRangesCode = GetRangeCodesString(rangecodes);
				hdIsAdmin.Value = "false";				
			}
			else
			{
				AgentRangesCode = SysManager.GetRangeCode(username);
				PrincipalRangesCode = AgentRangesCode;
				hdIsAdmin.Value = "true";
				this.txtPrincipal.ToolTip = HRResource.GetResource("按DEL 按键可清空选择的项目", "009001058580");
			}
			txtAgent.ToolTip = HRResource.GetResource("按DEL 按键可清空选择的项目", "009001058580");
			if(!IsPostBack)
			{
				hdPlan.Value = "1";
				hdStart.Value = "1";
				// On the first request this replaces the lower-case value set above with
				// bool.ToString() text, "True" or "False".
				hdIsAdmin.Value = IsAdmin.ToString();
				if (! IsAdmin)
				{
					// A non-admin's principal is always the current user; a principal from a
					// schema is not applied to them.
					hdPrincipal.Value = WebUtils.CurrentUser.EmployeeName;
					hdPrincipalID.Value = WebUtils.CurrentUser.Owner.ID.ToString();                    
				}
				if (Request["SchemaId"] != null && Request["SchemaId"] != "")
				{
					FilterSchema myScheme = new FilterSchema(new Guid(Request["SchemaId"]));
					string schema = myScheme.HighLevels;
					string[] codes = schema.Split('~');
					// The six parts are plan, start, stop, fail, agent id and principal id. Any
					// other count is ignored and the defaults stay. For example "1~1~0~0~<guid>~"
					// restores the agent but leaves the principal unchanged.
					if (codes.Length == 6)
					{
						hdPlan.Value = codes[0];
						hdStart.Value = codes[1];
						hdStop.Value = codes[2];
						hdFail.Value = codes[3];
						if (! string.IsNullOrEmpty(codes[4]))
						{
							Employee agent = new Employee(new Guid(codes[4]));
							hdAgent.Value = agent.Name;
							hdAgentID.Value = codes[4];
						}
						// A principal from a schema is restored only for admins.
						if ((! string.IsNullOrEmpty(codes[5])) && (IsAdmin))
						{
							Employee principal = new Employee(new Guid(codes[5]));
							hdPrincipal.Value = principal.Name;
							hdPrincipalID.Value = codes[5];
						}
						
					}
				}
			}
		}
		#endregion
		#endregion

		#region Method				
		/// <summary>
		/// Joins codes with commas and no trailing comma: ["A","B","C"] gives "A,B,C", and an empty
		/// array gives an empty string.
		/// </summary>
		private string GetRangeCodesString(string[] rangeCodes)
		{
			string codes = string.Empty;
			for(int i =0;i<rangeCodes.Length;i++)
			{
				if(i!=0)
				{
					codes+=",";
				}
				codes+=rangeCodes[i];
				
			}
			return codes;
		}
		#endregion
	}
}
