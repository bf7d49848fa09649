/*
 * Lists recruitment plans and lets the user delete a plan or submit it for approval, either
 * directly or through a workflow. The first request checks "zp" through
 * SystemManager.LoginLib.CheckDog and binds the grid. It also writes to hidden fields whether the
 * user's owner has a process for the plan service and whether that service uses workflow. The grid
 * pulls its rows through its GetDataSource event, filtered by hdCondition and the user's
 * permission ranges. When a workflow start needs the user to pick an activity or participant, the
 * assignment is kept in ViewState and Session; a later "startprocesscommit" postback completes it
 * and marks the plan as approving. A second page class shows the interview results for the id in
 * the query string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls ;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Human;
using Kingdee.HR.Base;


namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// RecruitPlanList 的摘要说明。
    /// </summary>
    public class RecruitPlanList :KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbnQuery;
		protected System.Web.UI.WebControls.LinkButton lbnDelete;
		protected System.Web.UI.WebControls.LinkButton lbnConfirm;
		/// <summary>
		/// Holds the Guid of the plan picked in the page; delete, confirm and the workflow commit
		/// all read it.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden planId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden canSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
		/// <summary>
		/// Set only on the first request from the query string; on postbacks this field is null, so
		/// the empty "initial" result applies only to that first binding.
		/// </summary>
		protected string Condition;
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		#region "attributes"
		/// <summary>
		/// ObjectName and AssignmentId live in ViewState so that the values saved when a workflow
		/// starts survive until the "startprocesscommit" postback; both read as an empty string
		/// when unset.
		/// </summary>
		private string ObjectName
		{
		    get
		    {
		        if (this.ViewState["ObjectName"] != null) return this.ViewState["ObjectName"].ToString(); else return String.Empty;
		    }
		    set
		    {
		        this.ViewState["ObjectName"] = value;
		    }
		}
		private string AssignmentId
		{
		    get
		    {
		        if (this.ViewState["AssignmentId"] != null) return this.ViewState["AssignmentId"].ToString(); else return String.Empty;
		    }
		    set
		    {
		        this.ViewState["AssignmentId"] = value;
		    }
		}

		#endregion

		/// <summary>
		/// Raised by the grid when it binds: sets localized headers for columns 1 to 6, leaving
		/// column 0 untouched, then loads rows with the hidden filter and keys them on "ID".
		/// </summary>
		private void KDGrid1_GetDataSource(object sender, EventArgs e)
		{
			KDGrid1.Columns[1].HeaderText = HRResource.GetResource("计划名称","009039046683");
			KDGrid1.Columns[2].HeaderText = HRResource.GetResource("所属组织单元","009039047365");
			KDGrid1.Columns[3].HeaderText = HRResource.GetResource("负责组织单元","009039047366");
			KDGrid1.Columns[4].HeaderText = HRResource.GetResource("开始时间","009039044398");
			KDGrid1.Columns[5].HeaderText = HRResource.GetResource("结束时间","009039044399");
			KDGrid1.Columns[6].HeaderText = HRResource.GetResource("计划状态","009039047346");

			KDGrid1.DataSource=dgItemList_GetDatasource(hdCondition.Value);
			KDGrid1.DataKeyField="ID";
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(RecruitPlanList));
			MyBanner1.text=HRResource.GetResource("招聘计划管理","009039047363");

			// This branch ends with return, so the workflow handling and rebind below run only on
			// postbacks.
			if(!IsPostBack)
			{
				try
				{
					// If the check throws, the user is sent to the error page and nothing else on
					// the page is set up.
					SystemManager.LoginLib.CheckDog("zp");
				}
				catch(Exception ex)
				{
					KDBasePage.RedirectErrorPage(this,ex);
					return;
				}

				Condition = Request["Condition"];

				// Maps the attribute names itemStatus and itemName to each row's ApproveStatus and
				// Name fields.
				KDGrid1.RequireGenerateAttributes.Add("itemStatus","ApproveStatus");
				KDGrid1.RequireGenerateAttributes.Add("itemName","Name");
				KDGrid1.DataBind();


				//判断用户是否能提交（有个默认角色）
				User user=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
				Kingdee.ERP.HRMS.Human.Service svce = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("063CC463-F5B4-4865-ADD7-963206A57EE8"));
				ServiceFactory svceFactory=Kingdee.ERP.HRMS.Human.ServiceFactory.Instance;

				// canSubmit is "True" only when the factory reports a process for this service and
				// the user's Owner; otherwise it is "False".
				if(!svceFactory.ExistProcess(svce, (user.Owner)))
				{
					this.canSubmit.Value="False";
				}
				else
				{
					this.canSubmit.Value="True";
				}


				// An IsUseWorkflow value of 1 or 2 counts as using workflow; any other value
				// writes "0". lbnConfirm_Click makes the same test.
				if (svce.IsUseWorkflow==1 || svce.IsUseWorkflow==2)		//有流程或者可以通过流程控制 
					hdUseWorkFlow.Value="1";
				else  hdUseWorkFlow.Value="0";
				return;
			}


			#region "审批操作"
			//{---------------------------流程实现------------------------------------------------

			string eventargs = Request.Form["__EVENTTARGET"];
			// Only the target "startprocesscommit" does anything here; every other postback just
			// reaches the rebind below.
			switch(eventargs)
			{
				case "startprocesscommit":
					RecruitPlan planForCommit=new RecruitPlan(new Guid(planId.Value));
					string messageCaption=HRResource.GetResource("提交完成！","009039045212");
					string messageText="\n\r"+string.Format(HRResource.GetResource("提交‘{0}’成功！","009039050300"),planForCommit.Name);
					string destination , desId;
					try
					{
						// The destination chosen by the user, plus the AssignmentId and ObjectName
						// saved when the process started, complete the first assignment. Status 1
						// is saved only after that completion succeeds; if any step throws, the
						// save is skipped and the failure text is shown instead.
						base.GetSelectedActivityInfo(out destination,out desId);
						AssignmentManager.CompleteAssignment(AssignmentId ,planId.Value,ObjectName,destination,desId);
						planForCommit.ApproveStatus=1;		
						planForCommit.Save();
					}
					catch(Exception ex)
					{
						messageText=ex.Message;
						messageCaption="\n\r"+string.Format(HRResource.GetResource("提交‘{0}’失败：{1}","009039050350"),planForCommit.Name,ex.Message);
					}


					// Each message uses a new Guid as its script key, so it never clashes with
					// another block registered in the same response.
					this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("notice","",messageCaption,messageText));
					break;
				default:
					break;
			}
			//}---------------------------------------------------------------------------------
			#endregion

			KDGrid1.DataBind();


		}

		/// <summary>
		/// Returns an empty table on the "initial" first load. Otherwise it limits plans to the
		/// permission ranges for a fixed report id; a null or empty filter calls the overload
		/// without conditions.
		/// </summary>
		protected DataTable dgItemList_GetDatasource(string conditions)
		{
			if(Condition=="initial")
			{
				return new DataTable();
			}
			Guid reportID=new Guid("e4a181d9-d2db-4dfa-8534-82283725355c");
			string[] CompanyArray=Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(reportID);
			if(conditions==null||conditions==string.Empty)
				return RecruitPlan.GetItemList(CompanyArray);
			else
				return RecruitPlan.GetItemList(CompanyArray,conditions);
		}

		#region Web Form Designer generated code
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
			this.KDGrid1.GetDataSource += new EventHandler(KDGrid1_GetDataSource);
			this.lbnQuery.Click += new System.EventHandler(this.lbnQuery_Click);
			this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
			this.lbnConfirm.Click += new System.EventHandler(this.lbnConfirm_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lbnQuery_Click(object sender, System.EventArgs e)
		{
			KDGrid1.DataBind();
		}

		private void lbnDelete_Click(object sender, System.EventArgs e)
		{
			// A planId that is not a Guid, including an empty one, makes this constructor throw
			// before anything is deleted.
			Guid pId=new Guid(planId.Value);
			RecruitPlan plan=new RecruitPlan(pId);
			plan.Delete();
			KDGrid1.DataBind();
		}

		private void lbnConfirm_Click(object sender, System.EventArgs e)
		{
			string planIdStr=this.planId.Value;
			// An empty selection ends the handler without touching any plan.
			if(planIdStr=="")return;
			RecruitPlan plan=new RecruitPlan(new Guid(planIdStr));
			Kingdee.ERP.HRMS.Human.Service planSvce = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("063CC463-F5B4-4865-ADD7-963206A57EE8"));
			// Without workflow, the plan is approved at once: status 2, today's approval date,
			// save, rebind and a notice.
			if (!(planSvce.IsUseWorkflow==1 || planSvce.IsUseWorkflow==2)) //不使用流程时 申请生效
			{
				plan.ApproveStatus=2;
				plan.ApproveDate=DateTime.Now;
				plan.Save();
				this.KDGrid1.DataBind();
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("notice","",HRResource.GetResource("提交的申请生效！","009039045213"),""));
				return;
			}
			// With workflow, only a plan that is not submitted (0) or was rejected (3) can be
			// sent; plans that are approving or already passed are left unchanged, with no
			// message.
			if(plan.ApproveStatus==0 || plan.ApproveStatus==3)
			{
				try{
					string caption = HRResource.GetResource("招聘计划：","009039047349")+ plan.Name;
					string url = "RCManage/RecruitActivityList.aspx?view=1&PlanID=" + plan.ID.ToString();
					Employee emp = Employee.GetEmployee(new Guid(EmployeeID));

					// Finds the process for the plan service and the current employee; the same
					// fixed id is used to look up the service in Page_Load.
					string processId=Kingdee.Erp.Base.Workflow.ProcessManage.CheckProcess("063CC463-F5B4-4865-ADD7-963206A57EE8"	 , emp);
					string employeeName=emp.Name;

					WfClientManager wfcm=new WfClientManager();
					Kingdee.Erp.Base.Workflow.Model.Activity activity;
					// Returns how the first activity splits its outgoing paths, and passes that
					// activity back through the out parameter; together they pick one of the three
					// ways below.
					Kingdee.Erp.Base.Workflow.Model.SplitType splitType=
						wfcm.Client.GetFirstToolActivityOutMode(processId,out activity);
					

					// If the first activity lets the user choose participants, or if it splits
					// with OR, the process starts and a picker is shown; the status then changes
					// only on the later "startprocesscommit" postback. Otherwise the process
					// starts right away and the plan is set to 1 at once.
					if(activity.IsAllowChooseParticipant)
					{
						this.StartProcessByChooseParticipant(processId,employeeName,plan,url,caption);
					}else if(splitType==Kingdee.Erp.Base.Workflow.Model.SplitType.OR) 
					{
						this.StartProcessByChooseActivity(processId,employeeName,plan,url,caption);
					}else
					{
						Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId,employeeName, plan,url, caption);
						string messageText="\n\r"+string.Format(HRResource.GetResource("提交‘{0}’成功！","009039050300"),plan.Name);
					
						plan.ApproveStatus=1;//审批状态 ：0‘未提交’;1‘审批中’;2‘通过’;3‘拒绝审批’;
						plan.Save();
						this.KDGrid1.DataBind();
						this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("notice","",HRResource.GetResource("提交完成！","009039045212"),messageText));
					}
				}
				catch(Exception ex)
				{
					// Any exception while starting the workflow shows a warning with the plan name
					// and the exception text, and leaves the plan's status as it was.
					string messageText="\n\r"+string.Format(HRResource.GetResource("提交‘{0}’失败：{1}","009039050350"),plan.Name,ex.Message);
					this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn","",messageText,ex.Message));
				}
			}

		}

		/// <summary>
		/// Picks the label set by CultureName: "en" gives English, "zh-CHS" gives simplified
		/// characters, and any other culture gives traditional characters. Every value other than
		/// 0, 1 or 2 falls to the "not passed" label, so status 3 under "en" gives "Not Pass".
		/// </summary>
		protected string GetStatus(object sta)
		{
			string sStatus=sta.ToString();
			string strStatus="";
			switch (CultureName)
			{
				case "en":// ：0“未提交”;1“审批中”;2“已通过”;3“未通过”;
					switch(sStatus)
					{
						case "0":
							strStatus=("Not Submit");
							break;
						case "1":
							strStatus=("Approving");
							break;
						case "2":
							strStatus=("Pass");
							break;
						default:
							strStatus=("Not Pass");
							break;
					}
					break;
				case "zh-CHS":			// ：0“未提交”;1“审批中”;2“已通过”;3“未通过”;
					switch(sStatus)
					{
						case "0":
							strStatus=("未提交");
							break;
						case "1":
							strStatus=("审批中");
							break;
						case "2":
							strStatus=("已通过");
							break;
						default:
							strStatus=("未通过");
							break;
					}
					break;
				default:
					switch(sStatus)
					{
						case "0":
							strStatus="未提交";
							break;
						case "1":
							strStatus="審批中";
							break;
						case "2":
							strStatus="已通過";
							break;
						default:
							strStatus="未通過";
							break;
					}
					break;
			}
			return strStatus;
		}

		protected string GetApproveStatus(int sta)
		{
			return CodeConvert.GetTempReuqireConfirmStatus(sta);//审批状态 ：0‘未提交’;1‘审批中’;2‘通过’;3‘拒绝审批’;

		}

		/// <summary>
		/// Starts the process and gets the instance id, the first assignment id and the list of
		/// next activities. The assignment is saved in ViewState, the list in Session, and the
		/// activity picker is shown with the event name "startprocess".
		/// </summary>
		private void StartProcessByChooseActivity(string processId,string employeeName,RecruitPlan recruitPlan,string url,string title)
		{
			ArrayList list;
			string assigmentId;

			string processInstanceId=ProcessManage.StartProcess(processId,employeeName, recruitPlan,url, title ,out assigmentId ,out list);

			this.ObjectName=recruitPlan.ObjectName;
			this.AssignmentId=assigmentId;
			this.Session["wfNextactivityInfo"]=list;

			string eventFuntionName="startprocess";

			ShowNextActivity(processId,processInstanceId,eventFuntionName);

		}

		/// <summary>
		/// Works like StartProcessByChooseActivity but receives a Hashtable of participants and
		/// shows the participant picker. Both methods write the same Session key, so the value from
		/// the most recent start is the one kept.
		/// </summary>
		private void StartProcessByChooseParticipant(string processId,string employeeName,RecruitPlan recruitPlan,string url,string title)
		{
			Hashtable ht;
			string assigmentId;
			string processInstanceId=ProcessManage.StartProcess(processId,employeeName,recruitPlan,url, title,out assigmentId ,out  ht);

			this.ObjectName=recruitPlan.ObjectName;
			this.AssignmentId=assigmentId;
			this.Session["wfNextactivityInfo"]=ht;
			string eventFuntionName="startprocess";

			this.ShowNextActivityParticipant(processId,processInstanceId,eventFuntionName);

		}

		
	}

	/// <summary>
	/// 面试查询(hr)
	/// </summary>
	public class InterViewExamineForHR :KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
		protected string View=null;
		protected string SourceType=null;

		/// <summary>
		/// Sets localized headers for columns 1 to 7, then loads the interview rows, keyed on "ID".
		/// </summary>
		private void kdGrid_GetDataSource(object sender, EventArgs e)
		{
			kdGrid.Columns[1].HeaderText = HRResource.GetResource("面试顺序","009039046730");
			kdGrid.Columns[2].HeaderText = HRResource.GetResource("面试人","009039046928");
			kdGrid.Columns[3].HeaderText = HRResource.GetResource("笔试成绩","009039046993");
			kdGrid.Columns[4].HeaderText = HRResource.GetResource("面试成绩","009039046427");
			kdGrid.Columns[5].HeaderText = HRResource.GetResource("评价等级","009039046998");
			kdGrid.Columns[6].HeaderText = HRResource.GetResource("评语","009039046995");
			kdGrid.Columns[7].HeaderText = HRResource.GetResource("面试日期","009039046736");
			kdGrid.DataSource=GetDatasource();
			kdGrid.DataKeyField="ID";

		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(InterViewExamineForHR));
			MyBanner1.text=HRResource.GetResource("面试流程", "009039046929");
			// Both values are re-read from the query string on every request, postbacks included,
			// before the IsPostBack check.
			View = Request["view"];
			SourceType=Request["sourcetype"];
			if(!IsPostBack)
			{
				kdGrid.DataBind();
			}
		}

		protected DataTable  GetDatasource()
		{
			// Passes the query's "id" value unchanged; each bind reads it again from the current
			// request.
			return InterViewProcess.GetTableList(Request["id"]);
		}

		/// <summary>
		/// Grades 1 to 4 map to localized labels; any other value, such as 0, shows "--".
		/// </summary>
		protected string ConvertScore(int score)
		{
			switch(score)
			{
				case 1:
					return HRResource.GetResource("优秀","009039044663");
				case 2:
					return HRResource.GetResource("良好","009039044664");
				case 3:
					return HRResource.GetResource("一般","009039046996");
				case 4:
					return HRResource.GetResource("不合格","009039046997");
				default:
					return "--";
			}
		}

		protected string GetInterviewDate(object datestr)
		{
			// Parses the value's string form and shows it as a short date in the current culture;
			// a value that DateTime.Parse rejects throws.
			return DateTime.Parse(datestr.ToString()).ToShortDateString();
		}
		#region Web Form Designer generated code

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
			this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
