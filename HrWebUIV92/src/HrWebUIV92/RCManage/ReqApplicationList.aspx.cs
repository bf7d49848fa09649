/*
 * Lists requisition applications in a grid and lets the user delete or submit the one whose GUID
 * is in the AppId hidden field; submitting either approves it outright or starts a workflow.
 * Page_Load rebuilds the permission ranges on every request, because GetDatasource and CanBeModify
 * both read them. The grid fetches rows through KDGrid1_GetDataSource, which splits the hidden
 * condition field into a filter and a sort order. When a started process needs the user to choose
 * the next step, the assignment id and object name go into view state, and a later postback with
 * target "startprocesscommit" completes that assignment and marks the application as in approval.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ReqApplicationList.
	/// </summary>
	public class ReqApplicationList : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.LinkButton LbDelete;
		protected System.Web.UI.WebControls.LinkButton LbQuery;
		protected System.Web.UI.WebControls.LinkButton LbApprove;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden AppId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
		/// <summary>
		/// Permission range prefixes for the page's privilege, refilled in Page_Load on each
		/// request; an application is in range when its unit code starts with any non-empty entry.
		/// </summary>
		protected string[] rangs;
		/// <summary>
		/// Set from the query string only on first load; the value "initial" makes GetDatasource
		/// return an empty list instead of querying.
		/// </summary>
		protected string Condition;
		/// <summary>
		/// Comma-joined copy of rangs built in Page_Load, e.g. {"01","0203"} becomes "01,0203"; it
		/// is appended to, so it must start empty on each request.
		/// </summary>
		protected string Code="";
		/// <summary>
		/// Kept in view state so it survives from the postback that starts a process to the
		/// "startprocesscommit" postback that completes the assignment.
		/// </summary>
		private string ObjectName
		{
			get
			{
				if(this.ViewState["ObjectName"] != null)
					return this.ViewState["ObjectName"].ToString();
				else
					return string.Empty;
			}
			set
			{
				this.ViewState["ObjectName"] = value;
			}
		}
		/// <summary>
		/// Assignment returned when the process was started, held in view state for
		/// CompleteAssignment on the follow-up postback.
		/// </summary>
		private string AssignmentId
		{
			get
			{
				if(this.ViewState["AssignmentId"] != null)
					return this.ViewState["AssignmentId"].ToString();
				else
					return string.Empty;
			}
			set
			{
				this.ViewState["AssignmentId"] = value;
			}
		}

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
  
			string ctl;
			ctl=this.hdCondition.Value;
			// hdCondition holds "condition|sort"; an empty value becomes "|" so Split yields two
			// empty strings and s[1] exists. For example, "X|Name" gives filter "X" and sort
			// "Name".
			if(ctl =="")
			{
				ctl="|";
			}
			string [] s= ctl.Split('|');
			KDGrid1.DataSource=GetDatasource(s[0],s[1]);//KDGrid1绑定数据源.

			// Rows are keyed by the ID property of each application.
			KDGrid1.DataKeyField="ID";
		}

		private void InitialGrid()
		{
			// Only columns 1 to 5 get localized headers; column 0 is left as declared.
			KDGrid1.Columns[1].HeaderText = HRResource.GetResource("申请名称",@"009039047499");
			KDGrid1.Columns[2].HeaderText = HRResource.GetResource("申请部门",@"009039047500");
			KDGrid1.Columns[3].HeaderText = HRResource.GetResource("申请日期",@"009039044985");
			KDGrid1.Columns[4].HeaderText = HRResource.GetResource("审批状态",@"009039047501");
			KDGrid1.Columns[5].HeaderText = HRResource.GetResource("申请类别",@"009039047502");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 护具文件生成多语言资源.
			this.PrepareResources(typeof(ReqApplicationList));
			
			this.MyBanner1.text = HRResource.GetResource("部门用工申请", "009039047498");//"部门用工申请";
		   
			#region 设置按钮

			Guid privilegeId=new Guid("1958D588-2B10-4251-8029-D6D7B4663DB3");
			rangs=Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(privilegeId);
			#endregion
			// Joins the ranges with commas, adding no comma after the last one.
			for (int i = 0; i < rangs.Length; i++)
			{
				if (i == rangs.Length - 1)
				{
					Code += rangs[i];
					
				}
				else
				{
					Code = Code + rangs[i] + ",";
				}
			}
			// The check, workflow flag, row attributes and first bind run only on the initial GET.
			if(!this.IsPostBack)
			{
				InitialGrid();

				// 检查临时用工申请单的狗的授权
				string userGroupType = "jlr";
				
				// Falls back to "jlr" when the session has no group type.
				if(this.Session["UserGroupType"] != null)
				{
					userGroupType = this.Session["UserGroupType"].ToString();
				}
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(userGroupType);
				}
				catch(System.Exception ex)
				{
					System.Web.UI.Page page=this;
					// A failed CheckDog sends the user to the error page and returns before the
					// grid is bound.
					RedirectErrorPage(page,ex);
					return ;
				}

				Kingdee.ERP.HRMS.Human.Service service = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("2260C7D0-9A6B-4905-A277-31DCAC29E4E1")); 
				// Workflow counts as enabled for values 1 or 2, the same test as
				// IsWorkflowEnabled.
				if(service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2)
				{
					this.hdUseWorkFlow.Value = "1";
				}
				else
				{
					this.hdUseWorkFlow.Value = "0";
				}

                // Copies each row's Status, Name and AppType values onto generated row attributes
                // under these names.
                KDGrid1.RequireGenerateAttributes.Add("itemStatus", "Status");
                KDGrid1.RequireGenerateAttributes.Add("itemName", "Name");
                KDGrid1.RequireGenerateAttributes.Add("AppType", "AppType");
				this.Condition = Request["Condition"];
				
				KDGrid1.DataBind();
				return;
			}
			//基本页面刷新时
			String target=Request.Form["__EVENTTARGET"];
			// Only "startprocesscommit" is handled here; other postbacks reach their button
			// handlers and the final rebind.
			switch(target)
			{
				case "startprocesscommit":
					string title=HRResource.GetResource("提示信息",@"009039044808");
				
					// AppId must hold the GUID string of the application being submitted.
					Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication app = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication(new Guid(this.AppId.Value));
					ArrayList postions=app.Positions;

					string msg="";
					try
					{
						string activityId, transiteId;
						// The activity and transition ids from the base page are combined with the
						// view-state assignment and object name saved when the process was
						// started.
						GetSelectedActivityInfo(out activityId,out transiteId);

						// 完成当前任务并送下一个参与者
						Kingdee.Erp.Base.Workflow.Client.AssignmentManager.CompleteAssignment(AssignmentId,this.AppId.Value,ObjectName,activityId, transiteId);
						
						msg="\n\r"+string.Format(HRResource.GetResource(@"提交‘{0}’成功！","009039050300"),app.Name);
						// Status 2 shows as "审批中" in GetStatus and positions get ApproveStatus 1;
						// these saves run only after CompleteAssignment succeeds.
						app.Status = 2;
						app.Save();
						foreach(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition position in postions)
						{
							position.ApproveStatus=1;
							position.Save();
						}
					}
					catch(System.Exception ex)
					{
						msg="\n\r"+HRResource.GetResource("提交 ",@"009039044628")+"'"+app.Name+"'"+HRResource.GetResource(" 失败：",@"009039047508")+ex.Message;
						title=HRResource.GetResource("警告信息",@"009039047509");
					}
                    // The message is shown on success and on failure; only the title and text
                    // differ.
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", title, HRResource.GetResource("提交完成！",@"009039045212"), msg));
					break;
			}
			
			KDGrid1.DataBind();
		}

		protected System.Collections.ICollection GetDatasource(string condition ,string sort)
		{
			// Returning an empty list skips the query entirely for the "initial" condition.
			if(this.Condition=="initial")
				return new ArrayList();
			try
			{
				// Filters by the current permission ranges together with the condition and sort
				// taken from hdCondition.
				return  Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication.GetList(rangs,condition,sort);
			}
			catch{}
			return null;
		}
		protected string GetDeptName(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication App)
		{
			return App.UnitName;
		}
		
		protected string GetAppDate(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication App)
		{
			return App.ApproveDate.ToShortDateString();
		}

		/// <summary>
		/// 状态转换
		/// </summary>
		/// <param name="App"></param>
		/// <returns></returns>
		protected string GetStatus(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication App)
		{
			// Any status outside 0 to 3 is shown as this fixed text.
			string strStatus = "未知状态";
			switch(App.Status)
			{
				case 0:
					strStatus = HRResource.GetResource("未提交",@"009039044650");
					break;
				case 1:
					strStatus = HRResource.GetResource("已通过",@"009039047504");
					break;
				case 2:
					strStatus = HRResource.GetResource("审批中",@"009039047512");
					break;
				case 3:
					strStatus = HRResource.GetResource("未通过",@"009039047513");
					break;
			}
			return strStatus;
		}

		protected string GetAppType(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication App)
		{
			// Type 0 is workforce planning; every other value is shown as a temporary request.
			if(App.AppType == 0)
			{
				return HRResource.GetResource("人力规划",@"009039046819");
			}
			else
			{
				return HRResource.GetResource("临时申请",@"009039047505");
			}
		}
   
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent must run before base.OnInit so the grid and button handlers are
			// wired before load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.LbDelete.Click += new System.EventHandler(this.LbDelete_Click);
			this.LbQuery.Click += new System.EventHandler(this.LbQuery_Click);
			this.LbApprove.Click += new System.EventHandler(this.LbApprove_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 删除选择的条目
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LbDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication app = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication(new Guid(this.AppId.Value));
				// Deletion is refused by throwing, so the message appears through the same catch
				// as any other delete error.
				if(!CanBeModify(app))
					throw new Exception(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174"));
				app.Delete();
			}
			catch(System.Exception ex)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn" ,"",ex.Message, ex.StackTrace));
			}

			KDGrid1.DataBind();
		}

		/// <summary>
		/// 只能删除、提交权限范围内未提交或未通过的申请（同修改页的CanBeModify）
		/// </summary>
		private bool CanBeModify(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication app)
		{
			bool inRange = false;
			// The |= keeps inRange true once any range matches, so the loop checks every range
			// without breaking early.
			foreach(string rang in rangs)
				inRange |= rang != null && rang != "" && app.UnitCode.StartsWith(rang);
			// With rangs {"01"}, unit "0105" and status 3 the result is true; the same unit with
			// status 2 is false, and unit "0201" is false for any status.
			return ((app.Status == 0)||(app.Status == 3)) && inRange;
		}

		// 提交
		private void LbApprove_Click(object sender, System.EventArgs e)
		{
			try
			{
                string title = HRResource.GetResource("提示信息", @"009039044808");

				Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication app = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication(new Guid(AppId.Value));
				if(!CanBeModify(app))
					throw new Exception(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174"));
				ArrayList postions=app.Positions;

				// An application with no positions cannot be submitted by either path.
				if(postions.Count <= 0)
				{
                    string msg1 = HRResource.GetResource("当前申请没有包含任何申请职位，不能提交！", @"009039047506");
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("提交失败！", @"009039047491"), msg1));
					return;
				}
				else if(!IsWorkflowEnabled())
				{
					// Without workflow the application is approved at once: status 1 ("已通过") and
					// positions ApproveStatus 2.
					app.Status = 1; 
					app.Save();
					foreach(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition position in postions)
					{
						position.ApproveStatus=2;
						position.Save();
					}
					KDGrid1.DataBind();

                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", title, HRResource.GetResource("审批通过", @"009039047515"), HRResource.GetResource("审批通过", @"009039047515")));
					return;
				}
				
				// 启动流程，默认启动该申请人权限下的第一个流程	
				Guid serviceId=new Guid("2260C7D0-9A6B-4905-A277-31DCAC29E4E1");  //职位申请的ID
				Kingdee.ERP.HRMS.Human.Service service=Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(serviceId);
				// 检查是否用流程控制,现在改为动态流程,默认第一个
				Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User  user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = user.Owner;
				
				// The current user's employee must own a process for this service before anything
				// is started.
				if(!Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.ExistProcess(service,employee))
				{
                    string msg2 = HRResource.GetResource("您不是临时用工申请审批流程的拥有者，不能提交审批!", @"009039047507");
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("未能提交审批", @"009039045327"), msg2));
					return;
				}

				//启动流程
				string message = "";
				Kingdee.Erp.Base.Workflow.Model.Activity activity;
				try
				{
					string title2=string.Format(HRResource.GetResource("【{0}】的申请","009039050317"),app.Name);
					string url="RCManage/ReqApplicationApprove.aspx?id="+app.ID.ToString();
					// Looks up the process id for the service and employee; the first tool
					// activity of that process decides how it is started.
					string processId = Kingdee.Erp.Base.Workflow.ProcessManage.CheckProcess("2260C7D0-9A6B-4905-A277-31DCAC29E4E1", employee);
					string employeeName= employee.Name;

					Kingdee.Erp.Base.Workflow.Client.WfClientManager client = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
					Kingdee.Erp.Base.Workflow.Model.SplitType mode = client.Client.GetFirstToolActivityOutMode(processId, out activity);

					// Choosing a participant takes precedence over an OR split; both paths return
					// without changing status, which is set on the "startprocesscommit" postback.
					if(activity.IsAllowChooseParticipant)
					{
						StartProcessByChooseParticipant(processId, employeeName, app, url, title2);
						return;
					}
					else if(mode == Kingdee.Erp.Base.Workflow.Model.SplitType.OR)
					{
						StartProcessByChooseActivity(processId, employeeName, app, url, title2);
						return;
					}
						
					// A process with no choice to make starts directly and the status changes
					// happen here.
					Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId, employeeName, app, url, title2);
					message="\n\r"+string.Format(HRResource.GetResource(@"提交‘{0}’成功！","009039050300"),app.Name);
					app.Status = 2; 
					app.Save();
					foreach(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition position in postions)
					{
						position.ApproveStatus=1;
						position.Save();
					}
				}
				catch(System.Exception ex)
				{
					// Failures inside the workflow start are shown as a warning with the exception
					// message, not as the stack trace the outer catch shows.
					message="\n\r"+HRResource.GetResource("提交 ",@"009039044628")+"'"+app.Name+"'"+HRResource.GetResource(" 失败：",@"009039047508")+ex.Message;
                    title = HRResource.GetResource("警告信息", @"009039047509");
				}
				KDGrid1.DataBind();
		
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn" ,title ,HRResource.GetResource("提交完成！",@"009039045212"),message));

			}
			catch(System.Exception ex)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
			}
			KDGrid1.DataBind();
		}

		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LbQuery_Click(object sender, System.EventArgs e)
		{
			KDGrid1.DataBind();
		}

		private bool IsWorkflowEnabled()
		{
			// Same enablement test as Page_Load, read fresh from the service at submit time.
			Kingdee.ERP.HRMS.Human.Service service = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("2260C7D0-9A6B-4905-A277-31DCAC29E4E1"));
			return service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2;
		}
		#region 流程操作处理
		private void StartProcessByChooseActivity(string processId, string employeeName, Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication reqApplication, string url, string title)
		{
			ArrayList activityList;
			string assignmentId;
			// Starts the process and returns the assignment and candidate activities, which stay
			// with the page until the user picks one.
			string appId=Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId, employeeName, reqApplication, url, title, out assignmentId, out activityList);
			
			ObjectName = reqApplication.ObjectName;
			AssignmentId = assignmentId;
			// The activity list is passed through session to the next-activity selection shown by
			// the base page.
			Session["wfNextactivityInfo"] = activityList;
			string fun="startprocess";
			base.ShowNextActivity(processId, appId, fun);
		}
		private void StartProcessByChooseParticipant(string processId, string employeeName, Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqApplication reqApplication, string url, string title)
		{
			Hashtable ht;
			string assignmentId;
			// Same as StartProcessByChooseActivity, but the start returns a hashtable of
			// participant choices instead of an activity list.
			string appId=Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId, employeeName, reqApplication, url, title, out assignmentId, out ht);
			
			ObjectName = reqApplication.ObjectName;
			AssignmentId = assignmentId;
			Session["wfNextactivityInfo"] = ht;
			string fun="startprocess";
			base.ShowNextActivityParticipant(processId, appId, fun);
		}
		#endregion
	}
}
