using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92
{
	/// <summary>
	/// 主页面：各模块入口页面的菜单
	/// </summary>
	/// <remarks>
	/// A module's entry links appear once its page is in the web root; a module with none installed
	/// yet is listed without links.
	/// </remarks>
	public class Default : KDBasePage
	{
		protected Literal ltMenu;

		/// <summary>
		/// 菜单：模块名称，及其入口页面（名称、相对站点根目录的地址）
		/// </summary>
		public static readonly string[][] Menu = new string[][]
		{
			new string[] { "组织管理", "组织架构", "OrganizationalManage/OrgUnitFrameset.aspx?framebasename=orgunit&treeviewname=orgunit&frmrighturl=../Public/WelCome.aspx",
				"职位管理", "OrganizationalManage/PositionFrameset.aspx?framebasename=position&treeviewname=position&frmrighturl=../Public/WelCome.aspx" },
			new string[] { "人事管理", "员工管理", "HumanManage/EmployeeFrameset.aspx", "合同管理", "HumanManage/ContractMain.aspx" },
			new string[] { "招聘管理", "招聘活动", "RCManage/RecruitActivityMain.aspx" },
			new string[] { "培训管理", "培训体系", "TRManage/TrainSystemMain.aspx" },
			new string[] { "绩效考核", "考核方案", "Appraisal/SolutionList.aspx?ExamType=0", "组织单元考核方案", "Appraisal/SolutionList.aspx?ExamType=1",
				"绩效指标", "Appraisal/KPICategoryList.aspx", "考核周期", "Appraisal/GatherPeriodsList.aspx", "业务类别", "Appraisal/BusiTypeList.aspx",
				"考核等级", "AppraisalBase/LevelScoreGroupTree.aspx", "问卷", "Appraisal/QuestionaryList.aspx", "我的目标", "Appraisal/ObjectiveList.aspx",
				"排序方案", "Appraisal/SortSolutionList.aspx", "我的计划", "MyPlan/MyPlanAllViewFrame.aspx" },
			new string[] { "能力素质", "职位能力素质", "CMPManage/CMPPositionFrameset.aspx" },
			new string[] { "考勤管理", "考勤记录", "Attendance/AttendanceRecordMain.aspx" },
			new string[] { "薪酬管理", "薪酬", "WebSalary/WebSalary_Main.aspx" },
			new string[] { "报表", "员工报表", "Report/EmployeeSolutions.aspx" },
			new string[] { "系统管理", "系统管理", "SysManage/Default.aspx" },
			new string[] { "工作流", "流程定义", "Workflow/WfProcDefList.aspx" },
			new string[] { "消息" }
		};

		private void Page_Load(object sender, System.EventArgs e)
		{
			ltMenu.Text = BuildMenu(delegate(string url) { return File.Exists(Server.MapPath("~/" + url.Split('?')[0])); });
		}

		/// <summary>
		/// 菜单的 HTML：每个模块一项，列出已安装的入口页面
		/// </summary>
		/// <param name="installed">入口页面是否在站点中</param>
		public static string BuildMenu(Predicate<string> installed)
		{
			StringBuilder sb = new StringBuilder("<ul>");
			foreach (string[] module in Menu)
			{
				sb.Append("<li>").Append(HttpUtility.HtmlEncode(module[0]));
				StringBuilder links = new StringBuilder();
				for (int i = 1; i + 1 < module.Length; i += 2)
				{
					if (installed(module[i + 1]))
					{
						links.Append("<li><a href=\"").Append(HttpUtility.HtmlAttributeEncode(module[i + 1])).Append("\">")
							.Append(HttpUtility.HtmlEncode(module[i])).Append("</a></li>");
					}
				}
				if (links.Length > 0)
				{
					sb.Append("<ul>").Append(links.ToString()).Append("</ul>");
				}
				sb.Append("</li>");
			}
			sb.Append("</ul>");
			return sb.ToString();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
