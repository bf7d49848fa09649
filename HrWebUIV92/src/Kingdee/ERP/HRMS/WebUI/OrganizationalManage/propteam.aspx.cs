/*
 * Shows a read-only property view of a team, given by the "unitid" query value: its name,
 * principal, dates, links, sub teams and members. The team is loaded on the first request only.
 * The page also writes script that reveals the parent frame's team toolbar, but only when the
 * current user's permission ranges cover the team's code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	public class PropTeam : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Label lbname;
		protected System.Web.UI.WebControls.Label lbprincipal;
		protected System.Web.UI.WebControls.Label lbTask;
		protected System.Web.UI.WebControls.Label lbSchedule;
		protected System.Web.UI.WebControls.Label lbDesc;
		protected System.Web.UI.WebControls.Label lbsubteamcnt;
		protected System.Web.UI.WebControls.DataList dlsubteam;
		protected System.Web.UI.WebControls.Label lbcreatetime;
		protected System.Web.UI.WebControls.DataList dlmembers;
		protected System.Web.UI.WebControls.Label lbmemcnt;
		protected System.Web.UI.WebControls.Literal ltscript;
		
		/// <summary>
		/// Assigned only on the first request, so it stays empty during postbacks.
		/// </summary>
		private System.Guid m_unit;

		public PropTeam()
		{
			// For a page, Page returns the instance itself, so this hooks the page's own Init
			// event to wire up Load.
			Page.Init += new System.EventHandler(Page_Init);
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(PropTeam));
			if (!IsPostBack)
			{
				m_unit = new Guid(Request.QueryString["unitid"]);
				Team team = new Team(m_unit);

				// Judge whether the user was the Manager of team's supervision unit,
				// only who can modify the team's info, so the operation buttons must
				// not be shown to the other people.
				string userName = WebUtils.GetCurrentUserName();
				Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);
                 
				
				// Each range is a code prefix; a team is in range when its code starts with that
				// prefix, so a range "01" covers code "0102".
				string[] permissionRange = Right.GetUserPermissionRanges(user, "二级菜单-团队管理");
				string teamcode = team.Code;
				foreach (string temp in permissionRange)
				{
					// Empty ranges are skipped because an empty prefix would match every code. The
					// loop stops at the first match, and no toolbar script is written when nothing
					// matches.
					if (temp.Length > 0 && teamcode.StartsWith(temp))
					{
						ltscript.Text = "window.parent.showteamtoolbar();";
						break;
					}
				}

				lbcreatetime.Text = team.CreateTime.ToShortDateString();

				TeamCollection nextTeamCol = team.NextTeams;

				lbname.Text = team.Name;
				lbprincipal.Text = team.Principal.Name;
            
				lbsubteamcnt.Text = nextTeamCol.Count.ToString();

				lbSchedule.Text = team.ScheduleUrl;
				lbTask.Text = team.TaskUrl;
				lbDesc.Text = team.Description;

				// Sub teams come from NextTeams, and ID is set as the key of each bound row.
				dlsubteam.DataSource = nextTeamCol;
				dlsubteam.DataKeyField = "ID";
				dlsubteam.RepeatColumns = 6;
				dlsubteam.DataBind();
				dlsubteam.CssClass = "content";

				EmployeeCollection employeeCol = team.Members;

				lbmemcnt.Text = employeeCol.Count.ToString();
				dlmembers.DataSource = employeeCol;
				dlmembers.DataBind();
				dlmembers.RepeatColumns = 6;
				dlmembers.CssClass = "content";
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
