/*
 * Code-behind for a system settings page that fills one tab strip with settings tabs chosen by the
 * Type query value. On each load it sets the banner title and the strip display options, then runs
 * a LoginLib.CheckDog check. Only if that check passes does it call one Build method, which
 * appends localized tabs and gives each an ID and a tooltip. Every Build method pairs AddItem(n)
 * with Items[2n+1], so tab order and indices must change together. The system-data-update tabs
 * also set the public tablehaverows flag and may preselect the workflow tab from the update query
 * value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// SystemSettings 的摘要说明。
	/// </summary>
	public class SystemSettings : KDBasePage
    {
        /// <summary>
        /// Holds the text "false" or "true" rather than a bool. Only BuildUpdateSystemDate sets it
        /// to "true", and only when ExistWebReportTableXml returns true. ASP.NET creates a new page
        /// object for each request, so every request starts at "false".
        /// </summary>
        public string tablehaverows = "false";
     

		#region 窗体设计器生成的代码
		/// <summary>
		/// 初始化窗体
		/// </summary>
		/// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent attaches Page_Load and the tab-change handler. It must run
            // during Init, before the Load event fires, or Page_Load would never be called.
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
            this.KDTabStrip1.SelectedIndexChange += new System.EventHandler(this.KDTabStrip1_SelectedIndexChange);

		}
		#endregion

        /// <summary>
        /// Protected fields that ASP.NET binds to the markup controls with the same IDs; Page_Load
        /// and every Build method write to them.
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDTabStrip KDTabStrip1;


		/// <summary>
		/// Runs on every request, postbacks included, because nothing tests IsPostBack. The tabs
		/// are therefore rebuilt each time from the Type query value.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
        {

            // Runs before any HRResource lookup, both in this method and in the Build methods it
            // calls.
            PrepareResources(typeof(SystemSettings));

            MyBanner1.text = HRResource.GetResource("系统参数", "009019028732");

            KDTabStrip1.HiddenMoreIcon = false;

            // Sets seven visible tabs, with HiddenMoreIcon set to false above. BuildAppraise adds
            // 9 tabs and BuildEmployee adds 11, so both exceed this count.
            KDTabStrip1.NumTabShow = 7;

            //当且仅当英文登录时,设置其下拉菜单的宽度
            if (Resources.Culture.Name.ToLower() == "en")
            {
                // Matches only when the lowercased culture name is exactly "en". For example,
                // "en-US" becomes "en-us", fails the test and keeps the default width.
                this.KDTabStrip1.PopWidth = new Unit(200);
            }
            // CheckDog is called with "gr", and the check counts as passed only when it returns
            // without throwing.
            try
            {
                ////狗检查
                SystemManager.LoginLib.CheckDog("gr");

          
            }
            catch (Exception ex)
            {
                // Any exception from CheckDog is passed with the page to RedirectErrorPage. The
                // return after it skips the switch, so a failed check adds no tabs.
                KDBasePage.RedirectErrorPage((Page)this, ex);
                return;
            }

            // Matching is exact and case-sensitive. A missing Type (null) or any unlisted value
            // falls to default and leaves the strip with no added tabs. For example, Type=Pay adds
            // nothing, while Type=pay runs BuildPay.
            switch (Request["Type"])
            {
                case "common":
                    BuildCommon();
                    break;
                case "appraise":
                    BuildAppraise();
                    break;
                case "unitplan":
                    BuildUnitPlan();
                    break;
                case "emp":
                    BuildEmployee();
                    break;
                case "recruit":
                    BuildRecruit();
                    break;
                case "attendance":
                    BuildAttendance();
                    break;
                case "pay":
                    BuildPay();
                    break;
                case "systemdataupdate":
                    BuildUpdateSystemDate();
                    break;
                case "schemetype":
                    BuildReportSchemeType();
                    break;
                case "workbench":
                    BuildWorkBenchType();
                    break;
                default:
                    break;
            }
		}

        /// <summary>
        /// Wired in InitializeComponent, but the body is empty, so a tab change runs no server code
        /// here.
        /// </summary>
        private void KDTabStrip1_SelectedIndexChange(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 建立工作台页面
        /// </summary>
        private void BuildWorkBenchType()
        {
            // The tab added by AddItem(n) is then addressed as Items[2n+1]: AddItem(0) goes with
            // Items[1], and AddItem(3) goes with Items[7]. Inserting or reordering a tab means
            // renumbering both numbers in every later pair.
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("我的团队", "009019028821"));
            this.KDTabStrip1.Items[1].ID = "myteam";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("我的团队", "009019028821");
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("登录首界面", "009019028828"));
            this.KDTabStrip1.Items[3].ID = "loginPage";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("登录首界面", "009019028828");
            this.KDTabStrip1.AddItem(2, HRResource.GetResource("我的档案", "009019028829"));
            this.KDTabStrip1.Items[5].ID = "editFile";
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("我的档案", "009019028829");
            this.KDTabStrip1.AddItem(3, HRResource.GetResource("职位代理", "009019050574"));
            this.KDTabStrip1.Items[7].ID = "posSupply";
            this.KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("职位代理", "009019050574");
        }
		/// <summary>
		/// 建立常用页面
		/// </summary>
        private void BuildCommon()
        {
            // Adds five tabs, n = 0 to 4, addressed at Items[1], [3], [5], [7] and [9]. Each ID
            // and tooltip is set right after its AddItem, before the next tab is added.
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("邮件服务", "009019028733"));
            this.KDTabStrip1.Items[1].ID = "email";
            // The tooltip uses a different resource key from the tab label, here the settings text
            // for the mail server.
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("邮件服务器参数设置", "009019028583"); 
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("工作流", "009019028739"));
            this.KDTabStrip1.Items[3].ID = "workflow";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("工作流参数设置", "009019028740");
            this.KDTabStrip1.AddItem(2, HRResource.GetResource("短信服务", "009019028796"));
            this.KDTabStrip1.Items[5].ID = "smsservice";
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("短信服务参数设置", "009019028797");
            this.KDTabStrip1.AddItem(3, HRResource.GetResource("密码控制", "009019028800"));
            this.KDTabStrip1.Items[7].ID = "smsservice";
            this.KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("密码控制参数设置", "009019028801"); 
            // The label and the tooltip of this tab use the same resource key.
            this.KDTabStrip1.AddItem(4, HRResource.GetResource("权限控制", "009019028825"));
            this.KDTabStrip1.Items[9].ID = "atsflow";
            this.KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("权限控制", "009019028825"); 
        }

        private void BuildReportSchemeType()
        {
            // A single tab, so AddItem(0) pairs with Items[1].
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("报表统一分类", "009019028780"));
            this.KDTabStrip1.Items[1].ID = "email";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("报表统一分类设置", "009019028781");
        }
        /// <summary>
        /// 绩效管理
        /// </summary>
        private void BuildAppraise()
        {
            // Adds nine tabs, n = 0 to 8. The last is addressed at Items[17], that is 2 × 8 + 1.
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("目标重要性", "009019028762"));
            this.KDTabStrip1.Items[1].ID = "essentiality";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("目标重要性设置", "009019028763");
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("目标评分等级", "009019028766"));
            this.KDTabStrip1.Items[3].ID = "levelscore";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("目标评分等级设置", "009019028767"); 
            this.KDTabStrip1.AddItem(2, HRResource.GetResource("绩效等级", "009019028789"));
            this.KDTabStrip1.Items[5].ID = "levelscore2";
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("绩效等级规则设置", "009019028790");
            this.KDTabStrip1.AddItem(3, HRResource.GetResource("360度评价关系", "009019028802"));
            this.KDTabStrip1.Items[7].ID = "surveytype";
            this.KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("360度评价关系设置", "009019028803");
            this.KDTabStrip1.AddItem(4, HRResource.GetResource("目标评估表", "009019028804"));
            this.KDTabStrip1.Items[9].ID = "objective";
            this.KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("目标评估表设置", "009019028805");
            // The label and tooltip share one resource key, as they do for the tab at n = 8.
            this.KDTabStrip1.AddItem(5, HRResource.GetResource("目标列表配置", "009019028812"));
            this.KDTabStrip1.Items[11].ID = "objectivelist";
            this.KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("目标列表配置", "009019028812");
            this.KDTabStrip1.AddItem(6, HRResource.GetResource("计划管理", "009019028810"));
            this.KDTabStrip1.Items[13].ID = "planmanagement";
            this.KDTabStrip1.Items[13].ToolTip = HRResource.GetResource("计划管理设置", "009019028811");  
            this.KDTabStrip1.AddItem(7, HRResource.GetResource("面谈记录", "009019028806"));
            this.KDTabStrip1.Items[15].ID = "interviewrecord";
            this.KDTabStrip1.Items[15].ToolTip = HRResource.GetResource("面谈记录设置", "009019028807"); 
            this.KDTabStrip1.AddItem(8, HRResource.GetResource("绩效总结", "009019028822"));
            this.KDTabStrip1.Items[17].ID = "AppraisalSummary";
            this.KDTabStrip1.Items[17].ToolTip = HRResource.GetResource("绩效总结", "009019028822");
        }

        private void BuildUnitPlan()
        {
            // Adds six tabs, n = 0 to 5, with the last at Items[11].
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("人力规划", "009019028734"));
            this.KDTabStrip1.Items[1].ID = "positionplan";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("人力规划设置", "009019028735");
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("职务体系", "009019028736"));
            this.KDTabStrip1.Items[3].ID = "job";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("职务体系管理模式设置", "009019028610");
            this.KDTabStrip1.AddItem(2, HRResource.GetResource("组织单元", "009019028737"));
            this.KDTabStrip1.Items[5].ID = "orglevel";
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("组织单元级别设置", "009019028738"); 
            this.KDTabStrip1.AddItem(3, HRResource.GetResource("集团架构查看", "009019028771"));
            this.KDTabStrip1.Items[7].ID = "groupview";
            this.KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("集团架构查看设置", "009019028772");
            this.KDTabStrip1.AddItem(4, HRResource.GetResource("职位编制", "009019028784"));
            this.KDTabStrip1.Items[9].ID = "position";
            this.KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("职位编制设置", "009019028785");
            this.KDTabStrip1.AddItem(5, HRResource.GetResource("职位F7", "009019028826"));
            this.KDTabStrip1.Items[11].ID = "positionF7";
            this.KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("职位F7设置", "009019028827");
        }

        private void BuildEmployee()
        {
            // Adds eleven tabs, n = 0 to 10, the most of any Build method. The last, AddItem(10),
            // is addressed as Items[21].
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("职员管理参数", "009019028823"));
            this.KDTabStrip1.Items[1].ID = "empmanage";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("职员管理参数设置", "009019028824");
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("职员代码", "009019028741"));
            this.KDTabStrip1.Items[3].ID = "empcode";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("职员代码生成规则设置", "009019028742");
            this.KDTabStrip1.AddItem(2, HRResource.GetResource("新建职员", "009019028743"));
            this.KDTabStrip1.Items[5].ID = "newemp";
            this.KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("新建职员项目设置", "009019028744");
            this.KDTabStrip1.AddItem(3, HRResource.GetResource("职员类别", "009019028745"));
            this.KDTabStrip1.Items[7].ID = "worktype";
            this.KDTabStrip1.Items[7].ToolTip = HRResource.GetResource("职员类别", "009019028745"); 
            this.KDTabStrip1.AddItem(4, HRResource.GetResource("不在职职员类别", "009019028773"));
            this.KDTabStrip1.Items[9].ID = "outofpos";
            this.KDTabStrip1.Items[9].ToolTip = HRResource.GetResource("不在职职员类别设置", "009019028774");
            this.KDTabStrip1.AddItem(5, HRResource.GetResource("离职原因", "009019028782"));
            this.KDTabStrip1.Items[11].ID = "dimission";
            this.KDTabStrip1.Items[11].ToolTip = HRResource.GetResource("离职原因设置", "009019028783");
            this.KDTabStrip1.AddItem(6, HRResource.GetResource("人数统计规则", "009019028786"));
            this.KDTabStrip1.Items[13].ID = "empstatrule";
            this.KDTabStrip1.Items[13].ToolTip = HRResource.GetResource("人数统计规则设置", "009019028050");
            this.KDTabStrip1.AddItem(7, HRResource.GetResource("服务年限规则", "009019028787"));
            this.KDTabStrip1.Items[15].ID = "serviceyears";
            this.KDTabStrip1.Items[15].ToolTip = HRResource.GetResource("服务年限规则设置", "009019028788");
            this.KDTabStrip1.AddItem(8, HRResource.GetResource("职员数据操作权限", "009019028792"));
            this.KDTabStrip1.Items[17].ID = "empright";
            this.KDTabStrip1.Items[17].ToolTip = HRResource.GetResource("职员数据操作权限设置", "009019028406");

            // Placed as n = 9, after the empright tab at n = 8 (Items[17]). The job-level tab
            // therefore uses n = 10 and Items[21].
            this.KDTabStrip1.AddItem(9, HRResource.GetResource("人事事务联动调整", "009019051822"));
            this.KDTabStrip1.Items[19].ID = "humanaffair";
            this.KDTabStrip1.Items[19].ToolTip = HRResource.GetResource("人事事务联动调整", "009019051822");

            this.KDTabStrip1.AddItem(10, HRResource.GetResource("职等信息", "009019028799"));
            this.KDTabStrip1.Items[21].ID = "joblevelinfo";
            this.KDTabStrip1.Items[21].ToolTip = HRResource.GetResource("职等信息设置", "009019028798");
        }

        /// <summary>
        /// 校聘
        /// </summary>
        private void BuildRecruit()
        {
            // A single tab, so AddItem(0) pairs with Items[1].
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("录用意见", "009019028764"));
            this.KDTabStrip1.Items[1].ID = "empcode";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("录用意见参数设置", "009019028765");
        }

        /// <summary>
        /// 假别参数
        /// </summary>
        private void BuildAttendance()
        {
            // A single tab, with the tooltip taken from a different resource key than the label.
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("请假类别", "009019028747"));
            this.KDTabStrip1.Items[1].ID = "vovationtype";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("假期额度参数设置", "009019028748");
        }

        private void BuildPay()
        {
            // A single tab, so AddItem(0) pairs with Items[1].
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("工资同步", "009019028749"));
            this.KDTabStrip1.Items[1].ID = "synchronize";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("工资同步职员信息参数设置", "009019028750");
        }
        /// <summary>
        /// 系统升级
        /// </summary>
        private void BuildUpdateSystemDate()
        {
            // Tab n = 0, at Items[1], is the report data sync tab, and its label and tooltip share
            // one key.
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("报表数据同步", "009019028778"));
            this.KDTabStrip1.Items[1].ID = "updatereportxml";
            this.KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("报表数据同步", "009019028778");
            // The result only decides tablehaverows. When it is false, the field keeps its "false"
            // default, and both tabs are still added either way.
            if (Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.DictReport.ExistWebReportTableXml())
            {
                tablehaverows = "true";
            }

            // Tab n = 1 maps to Items[3] under the 2n+1 pairing.
            this.KDTabStrip1.AddItem(1, HRResource.GetResource("工作流升级", "009019028779"));
            this.KDTabStrip1.Items[3].ID = "updateworkflow";
            this.KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("工作流升级", "009019028779");

            // All three tests must hold, so the value must equal "workflow" exactly. A null or
            // empty value fails, and so does any other text such as "Workflow".
            if (Request["update"] != null && "" != Request["update"] && "workflow" == Request["update"])
            {
                // Set to 1, the tab number given to AddItem for the workflow upgrade tab, not its
                // Items index 3. Example: ?Type=systemdataupdate&update=workflow opens on that
                // tab, and any other update value leaves the default selection.
                this.KDTabStrip1.SelectedIndex = 1;
            }
        }
	}
}
