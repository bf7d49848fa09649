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
		/// <remarks>报表列表经报表过滤页面打开（path 为列表，Type 为其调用者所用的报表类型），列表按过滤页面交来的方案查询；员工报表的类型没有调用者给出，工资项目设置页面的菜单名称（推断）。</remarks>
		public static readonly string[][] Menu = new string[][]
		{
			new string[] { "组织管理", "组织架构", "OrganizationalManage/OrganizationSetting.aspx",
				"职位管理", "OrganizationalManage/PositionFrameset.aspx?framebasename=position&treeviewname=position&frmrighturl=../Public/WelCome.aspx",
				"职务体系", "OrganizationalManage/JobSetting.aspx", "组织架构图", "OrganizationalManage/SVGFrame.aspx?type=org",
				"职位设置", "OrganizationalManage/PositionSetting.aspx", "职称体系", "OrganizationalManage/PositionTitleSetting.aspx",
				"组织架构定义", "OrganizationalManage/Default.aspx", "变更历史查询", "OrganizationalManage/ChangingHistoryManage.aspx",
				"年度人力规划", "OrganizationalManage/PositionPlanManage.aspx", "我的职位", "OrganizationalManage/MyPosition.aspx",
				"职位代理", "OrganizationalManage/PositionDeputy.aspx", "个人发展意愿", "ReserveManage/PersonalFuture.aspx",
				"离职人员", "Public/ReportFilter.aspx?Type=DimissionEmployeeReport&path=../OutOfPositionManage/DimissionEmployeeManagement.aspx", "退休人员", "Public/ReportFilter.aspx?Type=RetireEmployeeReport&path=../OutOfPositionManage/RetireEmployeeManagement.aspx",
				"不在职人员", "Public/ReportFilter.aspx?Type=InUnactivatedServiceEmployeeReport&path=../OutOfPositionManage/InUnactivatedServiceEmployeeManagement.aspx",
				"后备人才", "ReserveManage/EmployeeFrameset.aspx" },
			new string[] { "人事管理", "员工管理", "HumanManage/EmployeeFrameset.aspx", "合同管理", "HumanManage/ContractMain.aspx",
				"人事事务", "HumanManage/HumanAffair.aspx", "文档管理", "HumanManage/AccessoryMain.aspx", "批修改", "HumanManage/EmployeeBatchHead.aspx",
				"没有劳动合同记录报表", "HumanManage/WorkContractForInvalidationReport.aspx", "我的薪资", "Public/ReportFilter.aspx?Type=PersonalPayQuery&path=../HrPay/PersonnalPayFrame.aspx",
				"工资类别项目", "HumanManage/SetPayItemTypeFrame.aspx", "员工管理工资项目", "HumanManage/SetManagePayItems.aspx", "调动工资项目", "HumanManage/SetRedeployPayItem.aspx" },
			new string[] { "招聘管理", "部门用工申请", "RCManage/ReqApplicationList.aspx", "用工申请处理", "RCManage/ReqPositionHandleList.aspx",
				"用工征集管理", "RCManage/ReqRecruitList.aspx", "人力规划管理", "RCManage/HRPlanList.aspx", "招聘计划管理", "RCManage/RecruitPlanList.aspx",
				"招聘管理", "RCManage/RecruitActivityMain.aspx", "招聘信息管理", "RCManage/RecruitInfoList.aspx", "招聘渠道管理", "RCManage/RecruitChannelList.aspx",
				"应聘人员信息", "RCManage/Applicant_Default.aspx", "甄选录用", "RCManage/InterViewMain.aspx", "用人部门筛选", "RCManage/DepartmentConfirm.aspx",
				"待入职人员列表", "RCManage/HiredList.aspx", "后备简历库", "RCManage/ApplicantNameList.aspx?status=8", "招聘总结", "RCManage/RecruitSummaryList.aspx",
				"招聘通知设置", "RCManage/NoticeSetting.aspx" },
			new string[] { "培训管理", "培训体系", "TRManage/TrainSystemMain.aspx", "培训活动管理", "TRManage/ActivityManage.aspx",
				"培训征集", "TRManage/TrainNoticeMain.aspx", "问卷调查", "TRManage/QuestionnaireMain.aspx", "在线考试", "TRManage/PaperExamMain.aspx",
				"图书管理", "TRManage/BookMain.aspx", "我的培训", "TRManage/MyTrainMain.aspx" },
			new string[] { "绩效考核", "考核方案", "Appraisal/SolutionList.aspx?ExamType=0", "组织单元考核方案", "Appraisal/SolutionList.aspx?ExamType=1",
				"绩效指标", "Appraisal/KPICategoryList.aspx", "考核周期", "Appraisal/GatherPeriodsList.aspx", "业务类别", "Appraisal/BusiTypeList.aspx",
				"评分等级", "AppraisalBase/LevelScoreGroupTree.aspx?pageType=1", "绩效等级", "AppraisalBase/LevelScoreGroupTree.aspx?pageType=2",
				"重要性等级", "AppraisalBase/EssentialityGroupTree.aspx", "目标评估表方案", "AppraisalBase/objectiveevaluatelist.aspx",
				"考核总结设置", "AppraisalBase/AppraisalSummarySetting.aspx", "计划管理设置", "AppraisalBase/PlanManagementSheet.aspx",
				"过程管理期间", "MyPlan/MyPlanPeriod.aspx", "计划管理", "MyPlan/MyPlanManage.aspx",
				"考核等级", "AppraisalBase/LevelScoreGroupTree.aspx", "问卷", "Appraisal/QuestionaryList.aspx", "我的目标", "Appraisal/ObjectiveList.aspx",
				"排序方案", "Appraisal/SortSolutionList.aspx", "我的计划", "MyPlan/MyPlanAllViewFrame.aspx", "周计划", "MyPlan/PlanOfWeek.aspx",
				"下属目标", "Appraisal/ObjectiveList.aspx?Performer=sub", "组织目标", "Appraisal/ObjectiveList.aspx?ExamType=1", "组织目标查看", "Appraisal/ObjectiveSearchList.aspx",
				"目标类型", "Appraisal/ObjectiveCategoryList.aspx", "统计项目类别", "Appraisal/ItemTypeList.aspx", "业务统计期间", "Appraisal/ActualPeriodList.aspx?ExamType=0",
				"组织单元业务统计期间", "Appraisal/ActualPeriodList.aspx?ExamType=1", "汇总方案", "Appraisal/CollectSolutionList.aspx?ExamType=0",
				"组织单元汇总方案", "Appraisal/CollectSolutionList.aspx?ExamType=1", "360度评分等级", "Appraisal/QuestionLevel.aspx", "考核过程管理", "Appraisal/ProcessControlList.aspx",
				"评价结果", "Appraisal/AppraisalResult.aspx", "个人绩效总结", "Appraisal/APSummarizeGatherList.aspx", "历史评估结果", "Appraisal/EmployeeAppraiseHistory.aspx",
				"考核等级确认", "Appraisal/AppraiseLevelBatchEdit.aspx?Type=AppraiseLevelBatchEdit",
				"绩效考核结果报表", "Public/ReportFilter.aspx?Type=AppraisalReport&path=../Appraisal/AppraisalReport.aspx%3Fstatus%3Dmenu%26ExamType%3D0",
				"录入个人考核结果", "Public/ReportFilter.aspx?Type=AppraisalResultReport&path=../Appraisal/AppraisalResultReport.aspx%3Fstatus%3Dmenu%26ExamType%3D0",
				"录入组织考核结果", "Public/ReportFilter.aspx?Type=AppraisalResultOrgUnitReport&path=../Appraisal/appraisalresultorgunitreport.aspx%3Fstatus%3Dmenu%26ExamType%3D1",
				"绩效考核进度跟踪表", "Public/ReportFilter.aspx?Type=ProcessControlReport&path=../Appraisal/ProcessControlReport.aspx%3Fstatus%3Dmenu%26ExamType%3D0",
				"个人业务目标查询", "Public/ReportFilter.aspx?Type=ObjectiveReport&path=../Appraisal/ObjectiveReport.aspx%3Fexamtype%3D1", "组织业务目标查询", "Public/ReportFilter.aspx?Type=ObjectiveUnitReport&path=../Appraisal/ObjectiveReport.aspx%3Fexamtype%3D0",
				"业务目标考核结果查询", "Public/ReportFilter.aspx?Type=ObjectiveDetailReport&path=../Appraisal/ObjectiveDetailReport.aspx",
				"员工工作职责完成度报表", "Public/ReportFilter.aspx?Type=EmployeeDutyDetailReport&path=../Appraisal/EmployeeDutyDetailReport.aspx",
				"职位工作职责完成度报表", "Public/ReportFilter.aspx?Type=PositionFinishDetailReport&path=../Appraisal/PositionFinishDetailReport.aspx",
				"目标下达及面谈确认查询", "Public/ReportFilter.aspx?Type=AppraisalInterviewTrackReport&path=../Appraisal/AppraisalInterviewTrackReport.aspx%3Fstatus%3Dmenu",
				"个人绩效目标评分查询表", "Public/ReportFilter.aspx?Type=AppraisalScorePersonalReport&path=../Appraisal/AppraisalScorePersonalReport.aspx",
				"360度自选评估进度跟踪表", "Public/ReportFilter.aspx?Type=EmpCustomSurveyReport&path=../Appraisal/EmpCustomSurveyReport.aspx",
				"360度评估统计表", "Public/ReportFilter.aspx?Type=EmpSurveyStatisticReport&path=../Report/EmpSurveyStatisticReport.aspx" },
			new string[] { "能力素质", "职位能力素质", "CMPManage/CMPPositionFrameset.aspx", "素质指标类别", "CMPManage/CompetencyCategoryList.aspx",
				"素质测评项目", "CMPManage/Mcompetencyexamlist.aspx", "匹配规则方案", "CMPManage/RuleScheme.aspx",
				"素质明细表", "Public/ReportFilter.aspx?Type=CompetencyDetailReport&path=../CMPManage/CompetencyDetailReport.aspx", "素质统计表", "Public/ReportFilter.aspx?Type=CompetencyStatisticReport&path=../CMPManage/CompetencyStatisticReport.aspx",
				"素质匹配表", "CMPManage/CompetencyMatchReport.aspx?Type=CompetencyMatchReport", "职位素质查询", "Public/ReportFilter.aspx?Type=PositionCompetencyView&path=../CMPManage/PositionCompetencyView.aspx" },
			new string[] { "考勤管理", "考勤记录", "Public/ReportFilter.aspx?Type=YGKQ&path=../Attendance/AttendanceRecordMain.aspx", "考勤设置", "Attendance/AttendanceSetMain.aspx",
				"考勤规则", "Attendance/AttendanceRuleList.aspx", "假期期间", "Attendance/VocationPeriodSetList.aspx",
				"假期管理", "Public/ReportFilter.aspx?Type=JQGL&path=../Attendance/VocationManagement.aspx", "假期类型", "ATSManage/ATSHolidayType.aspx" },
			new string[] { "薪酬管理", "薪酬", "WebSalary/WebSalary_Main.aspx", "薪酬项目设置", "SLSystem/SalaryCategoryFrm.aspx",
				"薪点项目维护", "SLSystem/SLSalaryPoint.aspx", "薪酬方案", "SLSystem/SLVersionManage.aspx?verSel=1", "定级定薪版本", "SLSystem/SLVersionManage.aspx?verSel=2",
				"计算公式", "SLSystem/SLFormulaList.aspx", "薪酬定级方案", "SLSystem/SLGradeSchemeList.aspx",
				"定薪申请", "SLSystem/WfSLBillListFrameset.aspx?serviceType=1&working=1&rankcode=D6388136-CC5E-43D9-B5A2-393FF0D2D10C",
				"调薪申请", "SLSystem/WfSLBillListFrameset.aspx?serviceType=2&working=1&rankcode=BE7CC328-5229-4468-9230-E7C4BBEC93D2" },
			new string[] { "报表", "员工报表", "Public/ReportFilter.aspx?Type=EmployeeSolutions&path=../Report/EmployeeSolutions.aspx", "套打设计", "CydaLix/CydaLixDesigner.aspx",
				"个人绩效等级分布表", "Public/ReportFilter.aspx?Type=AppraisalLevelStatistics&path=../Report/Report_AppraisalLevelStatisticsReport.aspx", "数据权限方案", "Report/DataRightSchemeList.aspx" },
			new string[] { "系统管理", "用户管理", "SysManage/AccountManage.aspx", "权限组", "SysManage/AccountManage_Group.aspx",
				"系统参数", "SysManage/SystemSettings.aspx?Type=common", "日志管理", "SysManage/Default.aspx",
				"职员参数", "SysManage/SystemSettings.aspx?Type=emp", "组织规划参数", "SysManage/SystemSettings.aspx?Type=unitplan", "绩效参数", "SysManage/SystemSettings.aspx?Type=appraise",
				"招聘参数", "SysManage/SystemSettings.aspx?Type=recruit", "假期参数", "SysManage/SystemSettings.aspx?Type=attendance", "工资参数", "SysManage/SystemSettings.aspx?Type=pay",
				"报表分类", "SysManage/SystemSettings.aspx?Type=schemetype", "工作台参数", "SysManage/SystemSettings.aspx?Type=workbench", "系统升级", "SysManage/SystemSettings.aspx?Type=systemdataupdate",
				"控制中心设置", "SysManage/CCFrame.aspx", "所有权限", "SysManage/PopedomView.aspx", "个人权限查看", "SysManage/personalpermissionlist.aspx", "个人用户管理", "SysManage/PersonalInfoChange.aspx" },
			new string[] { "工作流", "流程定义", "Workflow/Default.aspx", "审批代理", "Workflow/wfProxyList.aspx", "流程服务", "Workflow/ProcessServiceList.aspx",
				"流程定义表", "Workflow/WfProcDefListFrame.aspx", "流程实例表", "Workflow/WfTableProcessInstance.aspx", "任务表", "Workflow/WfTableRole.aspx",
				"工作流日志", "Workflow/WfEventLog.aspx", "手工任务维护", "Workflow/WfTaskMaintainFrame.aspx" },
			new string[] { "消息", "我的工作台", "MessageCenter/EmployeeAssistant.aspx" }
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
