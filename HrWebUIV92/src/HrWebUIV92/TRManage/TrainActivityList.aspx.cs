/*
 * Manages training activities. A KDGrid lists activities within the user's permission ranges, and
 * buttons delete, submit, start or end the activity whose id the page keeps in hdActivityId.
 * Submitting either approves at once inside RunInTransaction, when the service does not use
 * workflow, or starts a workflow process. When the first workflow step needs the user to choose,
 * the start spans two requests: the assignment id and object name go into view state, and the
 * next-step info into session. A later postback targeting 'startprocesscommit' then completes the
 * assignment. Start and end also run in transactions, and approval writes one training note per
 * class participant.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection.Emit;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;

using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.QualSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowBF;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls.UserControl;
using Kingdee.ERP.HRMS.WebUI;
using User = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User;
using Kingdee.Web.UI;

using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 培训活动列表。
	/// </summary>
	public class TrainActivityList : Kingdee.HR.Base.KDBasePage
	{
		#region 成员定义

		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbnQuery;
        /// <summary>
        /// hdCondition holds the filter text passed to TrainActivity.GetItemList on every bind.
        /// </summary>
        protected HtmlInputHidden hdCondition;
        protected System.Web.UI.WebControls.LinkButton lbnDelete;
        protected System.Web.UI.WebControls.LinkButton lbnConfirm;
        protected System.Web.UI.WebControls.LinkButton lbnStart;
        protected System.Web.UI.WebControls.LinkButton lbnEnd;
        /// <summary>
        /// canSubmit and hdUseWorkFlow are filled on first load, with 'True'/'False' and '1'/'0'.
        /// </summary>
        protected HtmlInputHidden canSubmit;
        protected System.Web.UI.WebControls.LinkButton lbnAntiAudit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
        /// <summary>
        /// hdActivityId must hold the selected activity's GUID for delete, submit, start, end and
        /// the commit postback. Each Guid parse of it throws on an empty value; only
        /// lbnConfirm_Click checks for empty first.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdKCKHTitle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdGWPJTitle;

		/// <summary>
		/// Read from the 'condition' query parameter only on first load. On postbacks it is null,
		/// so the 'initial' check in GetDatasource affects only the first bind.
		/// </summary>
		protected string Condition;

		/// <summary>
		/// Backed by view state, so the value set in StartProcessByChooseActivity or
		/// StartProcessByChooseParticipant survives until the 'startprocesscommit' postback. Reads
		/// give an empty string when nothing was stored.
		/// </summary>
		private string ObjectName
		{
			get
			{
				if (this.ViewState["ObjectName"] != null)
				{
					return this.ViewState["ObjectName"].ToString( );
				}
				return string.Empty;
			}
			set
			{
				this.ViewState["ObjectName"] = value;
			}
		}

		/// <summary>
		/// Kept in view state for the same two-request workflow start as ObjectName, and also read
		/// as an empty string when unset.
		/// </summary>
		private string AssignmentId
		{
			get
			{
				if (this.ViewState["AssignmentId"] != null)
				{
					return this.ViewState["AssignmentId"].ToString( );
				}
				return string.Empty;
			}
			set
			{
				this.ViewState["AssignmentId"] = value;
			}
		}

		#endregion

		#region 方法

		/// <summary>
		/// Called by KDGrid1 whenever DataBind runs. The hidden filter is read at that moment, so a
		/// bind during a postback uses the value posted with the form.
		/// </summary>
		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
            KDGrid1.DataSource = GetDatasource(hdCondition.Value);
            KDGrid1.DataKeyField = "ID";
		}

		private void InitialGrid()
		{
            // Columns 1 to 8 get localized headers; column 0 is left as it is.
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("活动编码", "009039045264");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("活动名称", "009039044394");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009039045202");
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("预算费用", "009039045148");
            KDGrid1.Columns[5].HeaderText = HRResource.GetResource("拟培训时间", "009039045244");
            KDGrid1.Columns[6].HeaderText = HRResource.GetResource("开始时间", "009039044398");
            KDGrid1.Columns[7].HeaderText = HRResource.GetResource("结束时间", "009039044399");
            KDGrid1.Columns[8].HeaderText = HRResource.GetResource("活动状态", "009039045203");
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			//加载资源文件
			PrepareResources(typeof(TrainActivityList));
			// 在此处放置用户代码以初始化页面
            MyBanner1.text = HRResource.GetResource("培训活动管理", "009039044243");
            // First load only: the CheckDog call, title fields, grid setup and first bind, then
            // the workflow flags.
            if (!IsPostBack)
            {
                try
                {
                    #region 加密锁验证

                    // If CheckDog throws, the user is sent to the error page and nothing else on
                    // the page is set up.
                    SystemManager.LoginLib.CheckDog("px");
                    #endregion
                }
                catch (Exception e2)
                {
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, e2);
                    return;
                }
                hdKCKHTitle.Value = HRResource.GetResource("实施安排套打", "009039045238");
                hdGWPJTitle.Value = HRResource.GetResource("课程考核套打", "009039045239");
                InitialGrid();
                Condition = this.Request["condition"];
                // Registers three data fields with the grid under the given item names before the
                // first DataBind.
                KDGrid1.RequireGenerateAttributes.Add("itemName", "ActivityName");
                KDGrid1.RequireGenerateAttributes.Add("itemRunStatus", "RunStatus");
                KDGrid1.RequireGenerateAttributes.Add("summaryStatus", "SummaryStatus");
                KDGrid1.AutoSort = true;
                KDGrid1.DataBind();

                // The same service id is used in lbnConfirm_Click, and also passed as a string to
                // ProcessManage.CheckProcess there.
                Service service = ServiceFactory.Instance.GetService(new Guid("1C879F98-047A-4F52-9169-A2735DDE5EE6"));
                User loginedUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                ServiceFactory BaseFactory = ServiceFactory.Instance;
                // canSubmit reports whether a process exists for this service and the logged-in
                // user's Owner.
                if (!BaseFactory.ExistProcess(service, loginedUser.Owner))
                {
                    this.canSubmit.Value = "False";
                }
                else
                {
                    this.canSubmit.Value = "True";
                }
                // Values 1 and 2 both count as using workflow. lbnConfirm_Click applies the same
                // test to choose between direct approval and starting a process.
                if (service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2)//用工作流
                {
                    this.hdUseWorkFlow.Value = "1";
                }
                else
                {
                    this.hdUseWorkFlow.Value = "0";
                }
            }
            else
            {
                // On postbacks the __EVENTTARGET form field tells which client action fired. Only
                // 'startprocesscommit' is handled here, and every postback rebinds the grid
                // afterwards. Because Load runs before button click events, a button postback
                // binds the grid here and again in its handler.
                string eventTarget = Request.Form["__EVENTTARGET"];
                switch (eventTarget)
                {
                    case "startprocesscommit":
                        {
                            // This case finishes a workflow start begun on an earlier request by
                            // StartProcessByChooseActivity or StartProcessByChooseParticipant. It
                            // uses the AssignmentId and ObjectName kept in view state.
                            TrainActivity trainActivity = new TrainActivity(new Guid(hdActivityId.Value));
                            
                            string headMsg = HRResource.GetResource("提交完成！", "009039045212");
                            string Msgtext = string.Format(HRResource.GetResource("提交{0}成功！", "009039050300"), trainActivity.Name);
                            try
                            {
                                //完成当前工作，进入下一步工作
                                string nextActivityName;
                                string nextActivityParticipants;
                                // GetSelectedActivityInfo supplies the next activity and
                                // participants chosen by the user.
                                GetSelectedActivityInfo(out nextActivityName, out nextActivityParticipants);
                                AssignmentManager.CompleteAssignment(AssignmentId, hdActivityId.Value, ObjectName, nextActivityName, nextActivityParticipants);
                                // RunStatus becomes Executing only after CompleteAssignment
                                // returns without throwing. On an exception the heading shows the
                                // exception message and the activity is not saved.
                                trainActivity.RunStatus = (int)TrainActivity.RunStatusEnum.Executing;
                                trainActivity.Save();
                                
                             }
                            catch (Exception e3)
                            {
                                headMsg = e3.Message;
                            }
                            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice","",headMsg,Msgtext) );
                            break;
                          
                        }
                }
                KDGrid1.DataBind();
        }

		}

	

		/// <summary>
		/// Returns activity rows within the current user's permission ranges for this object type,
		/// filtered by conditions. An 'initial' Condition gives an empty table with no columns.
		/// </summary>
		protected DataTable GetDatasource(string conditions)
		{
			if (Condition == "initial") 
			{
				return new DataTable() ;
			} 
			Guid objectTypeId = new Guid("f01f82cf-6abb-4a9e-8ed2-e53d45d37c30");
			string[] permissionRanges = WebUtils.GetUserPermissionRanges(objectTypeId);

			return TrainActivity.GetItemList(permissionRanges, conditions);
		}

		#region Web 窗体设计器生成的代码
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
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.lbnQuery.Click += new System.EventHandler(this.lbnQuery_Click);
            this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
            this.lbnConfirm.Click += new System.EventHandler(this.lbnConfirm_Click);
            this.lbnEnd.Click += new System.EventHandler(this.lbnEnd_Click);
            this.lbnStart.Click += new System.EventHandler(this.lbnStart_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		#region 事件
		private void lbnQuery_Click(object sender, System.EventArgs e)
		{
			// AutoSort is off for this bind only, then turned back on so later binds sort as
			// before.
			KDGrid1.AutoSort = false;
			KDGrid1.DataBind();
			KDGrid1.AutoSort = true;
        }

        private void lbnDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The train and exam style deletions run before the activity itself is deleted.
                // Any exception shows a warning with its message, and the grid is rebound either
                // way.
                Guid actId = new Guid(hdActivityId.Value);
                TrainActivity activity= new TrainActivity(actId);
                activity.DeleteTrainStyle();
                activity.DeleteExamStyle();
                activity.Delete();
            }
            catch (Exception ee)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("删除失败！", "009039044959"), ee.Message));
            }
            KDGrid1.DataBind();
        }


        private void lbnConfirm_Click(object sender, System.EventArgs e)
        {
            //提交活动申请
            KDGrid1.DataBind();
            // The grid is rebound before any check, so it refreshes even when submission stops
            // early. With no selected activity, nothing else happens.
            if (hdActivityId.Value == "")
            {
                return;
            }
            TrainActivity trainActivity = new TrainActivity(new Guid(hdActivityId.Value));
            DataTable dt = TrainActivityClass.GetItemList(hdActivityId.Value, "");
            int nCount = dt.Rows.Count;
            // Submission needs at least one class on the activity.
            if (nCount < 1)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("没有培训课程不能提交！", "009039045205"), HRResource.GetResource("请先建立培训课程", "009039045206")));
                return;
            }
            // Every class must have at least one participant. The first class without any stops
            // submission with a warning that names it, and nothing is saved.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid tacId = new Guid(dt.Rows[i]["Id"].ToString());
                Guid classId = new Guid(dt.Rows[i]["ClassId"].ToString());
                DataTable partTable = ClassParticipator.GetEmployeeListByActivityClass(tacId);
                nCount = partTable.Rows.Count;
                if (nCount < 1)
                {
                    string headMsg = HRResource.GetResource("培训课程“", "009039044408") + dt.Rows[i]["ClassName"].ToString() + HRResource.GetResource("”没有培训对象，不能提交！", "009039045207");
                    string msgText = HRResource.GetResource("请先建立该培训课程的培训对象", "009039045208");
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", headMsg, msgText));
                    return;
                }
            }
           
            Service service = ServiceFactory.Instance.GetService(new Guid("1C879F98-047A-4F52-9169-A2735DDE5EE6"));
            // Without workflow (IsUseWorkflow not 1 or 2), the activity is approved at once:
            // DoDirectApprove runs through RunInTransaction, and any exception is shown as a
            // warning.
            if (service.IsUseWorkflow != 1 && service.IsUseWorkflow != 2)
            {
                try
                {
                    RunInTransaction trans = new RunInTransaction();
                    RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoDirectApprove);
                    trans.Run(del);
                }
                catch (Exception ee)
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ee.Message));
                }
                KDGrid1.DataBind();
                return;
            }
            // A process is started only for UnExecuted, RunBack or ExecutedReject activities. For
            // any other status the method ends without a message.
            if (trainActivity.RunStatus == (int)TrainActivity.RunStatusEnum.UnExecuted || trainActivity.RunStatus == (int)TrainActivity.RunStatusEnum.RunBack
                || trainActivity.RunStatus == (int)TrainActivity.RunStatusEnum.ExecutedReject)
            {
                try
                {
                    //如果未提交，或者提交后驳回，则启动工作流
                    //启动工作流程
                    string title = HRResource.GetResource("培训活动：", "009039045328") + trainActivity.Name;
                    string url = "TRManage/TrainActivityClassList.aspx?view=1&ActivityID=" + trainActivity.ID.ToString();
                    Employee userEmp = Employee.GetEmployee(new Guid(this.EmployeeID));
                    // CheckProcess picks the process for this service and employee. Its first tool
                    // activity decides how the start proceeds.
                    string processId = ProcessManage.CheckProcess("1C879F98-047A-4F52-9169-A2735DDE5EE6", userEmp);
                    string employeeName = userEmp.Name;
                    WfClientManager wfManager = new WfClientManager();
                    Activity act = null;
                    SplitType nextActType = wfManager.Client.GetFirstToolActivityOutMode(processId, out act);
                    // If that activity lets the user choose participants, or its outgoing split is
                    // Choice, the start takes a two-step path and RunStatus is set later by the
                    // 'startprocesscommit' postback. Otherwise the process starts directly and the
                    // activity becomes Executing at once.
                    if (act.IsAllowChooseParticipant)
                    {
                        StartProcessByChooseParticipant(processId, employeeName, trainActivity, url, title);
                    }
                    else
                    if (nextActType == SplitType.Choice)
                    {
                        StartProcessByChooseActivity(processId, employeeName, trainActivity, url, title);
                    }
                    else
                    {
                        //提交工作流
                        ProcessManage.StartProcess(processId, employeeName, trainActivity, url, title);
                        string Msgtext = string.Format(HRResource.GetResource("提交{0}成功！", "009039050300"), trainActivity.Name);
                        trainActivity.RunStatus = (int)TrainActivity.RunStatusEnum.Executing;
                        trainActivity.Save();
                        KDGrid1.DataBind();
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("提交完成！", "009039045212"), Msgtext));
                       
                    }
                }
                catch (Exception ee)
                {
                    // Any failure during the start shows the exception message as both heading and
                    // text.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ee.Message, ee.Message));
                }
            }
        }

        /// <summary>
        /// Runs inside lbnConfirm_Click's RunInTransaction. It writes notes with status 0 for every
        /// participant, then marks the activity Executed with the current time as ApproveDate. Its
        /// success message is registered inside the delegate itself.
        /// </summary>
        private void DoDirectApprove() //插入记录表，并且审核通过
        {
            TrainActivity trainActivity = new TrainActivity(new Guid(hdActivityId.Value));
            this.InsertEmpTrainNote(0);
            trainActivity.RunStatus = (int)TrainActivity.RunStatusEnum.Executed;
            trainActivity.ApproveDate = System.DateTime.Now ;
            trainActivity.Save();
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("提交的申请生效！", "009039045213"), ""));	
        }


        private void lbnEnd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The success message is registered only when trans.Run returns without throwing.
                RunInTransaction trans = new RunInTransaction();
                RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoEnd);
                trans.Run(del);
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("结束成功！", "009039045251"), ""));
            }
            catch (Exception ee)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("结束失败！", "009039045253"), ee.Message));
            }
            KDGrid1.DataBind();
        }
        private void lbnStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                RunInTransaction trans = new RunInTransaction();
                RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoStart);
                trans.Run(del);
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("启动成功！", "009039045215"), ""));
            }
            catch (Exception ee)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("启动失败！", "009039045252"), ee.Message));
            }
            KDGrid1.DataBind();
        }

        /// <summary>
        /// ActivityEndUpdateNote runs before the status changes to Ended and is saved. lbnEnd_Click
        /// runs this through RunInTransaction.
        /// </summary>
        private void DoEnd()
        {
            TrainActivity trainActivity = new TrainActivity(new Guid(hdActivityId.Value));
            trainActivity.ActivityEndUpdateNote();
            trainActivity.RunStatus = (int)TrainActivity.RunStatusEnum.Ended;
            trainActivity.Save();
        }

        /// <summary>
        /// Notes with status 1 are inserted only for an ExecutedReject activity, before
        /// ActivityStartUpdateNote runs. Afterwards the linked plan classes get their execution
        /// status updated. RunStatus itself is not changed here.
        /// </summary>
        private void DoStart() //插入记录表
        {
            TrainActivity trainActivity = new TrainActivity(new Guid(hdActivityId.Value));
            if (trainActivity.RunStatus == (int)TrainActivity.RunStatusEnum.ExecutedReject)
            {
                this.InsertEmpTrainNote(1);
            }
            trainActivity.ActivityStartUpdateNote();

            // 更新培训计划执行情况
            string planClassIds = TrainActivity.GetRefPlanClassIds(hdActivityId.Value);
            TrainPlanClass.UpdateExecuteStatus(planClassIds);
        }

        /// <summary>
        /// 插入培训结果数据
        /// </summary>
        /// <param name="noteStatus">记录状态</param>
        private void InsertEmpTrainNote(int noteStatus)
        {
            // Loops over every class of the activity and writes one EmpTrainNote per participant.
            // A class without participants adds nothing.
            DataTable dt = TrainActivityClass.GetItemList(hdActivityId.Value, "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid tacId = new Guid(dt.Rows[i]["Id"].ToString());
                Guid classId = new Guid(dt.Rows[i]["ClassId"].ToString()); 
                TrainActivityClass tac = new TrainActivityClass(tacId);
                DataTable partTable = ClassParticipator.GetEmployeeListByActivityClass(tacId);
                // Channel and teacher are looked up once per class and shared by all of its notes.
                Guid ChannelId = TrainActivity.GetTheChanelId(tacId, 1);
                Guid TeacherId = TrainActivity.GetTheTeacherId(tacId, 1);
                for (int j = 0; j < partTable.Rows.Count; j++)
                {
                    Guid empId = new Guid(partTable.Rows[j]["EmployeeId"].ToString());
                    EmpTrainNote note = new EmpTrainNote();
                    note.ID = Guid.NewGuid();
                    note.EmployeeID = empId;
                    note.ActivityID = new Guid(hdActivityId.Value);
                    note.ClassID = classId;
                    note.CreateDate = System.DateTime.Now;
                    // New notes start as not attended (0) with IsPass -1. Dates, hours and types
                    // come from the class plan.
                    note.HasAttended = 0;
                    note.StartDate = tac.PlanStartDate;
                    note.EndDate = tac.PlanEndDate;
                    note.NoteStatus = noteStatus;
                    note.ClassType = tac.ClassCharacter;
                    note.TrainType = tac.TrainCharacter;
                    note.ClassHours = tac.PlanHours;
                    note.IsPass = -1;
                    string tmpStr = tac.TrainPlace;
                    // The place keeps at most 50 characters: a 60-character place stores only its
                    // first 50.
                    note.TrainPlace = tmpStr.Length > 50 ? tmpStr.Substring(0, 50) : tmpStr;
                    note.HasCertificate = GetInt(tac.HasCertificate);
                    note.HasContract = GetInt(tac.HasContract);
                    note.ChannelID = ChannelId;
                    note.TeacherID = TeacherId;
                    note.Save();
                }
                
            }
        }
        /// <summary>
        /// Maps true to 1 and false to 0 for the note's integer flags.
        /// </summary>
        private int GetInt(bool value_)
        {
            int result = 0;
            if (value_)
            {
                result = 1;
            }
            return result;
        }


        /// <summary>
        /// Starts the process and keeps what the commit postback needs: ObjectName and AssignmentId
        /// in view state, and the next-activity list in Session['wfNextactivityInfo'].
        /// ShowNextActivity then shows the choice with command 'startprocess'.
        /// </summary>
        private void StartProcessByChooseActivity(string processId, string employeeName, TrainActivity trainActivity, string url, string title)
        {
            ArrayList nextactivityInfo;
            string assignId;
            string snapShotId = ProcessManage.StartProcess(processId, employeeName, trainActivity, url, title, out assignId, out nextactivityInfo);
            ObjectName = trainActivity.ObjectName;
            AssignmentId = assignId;
            Session["wfNextactivityInfo"] = nextactivityInfo;

            string commandName = "startprocess";
            ShowNextActivity(processId, snapShotId,commandName);
        }

        /// <summary>
        /// Works like StartProcessByChooseActivity but for participant choice. The same session key
        /// then holds a Hashtable of next participants rather than an ArrayList.
        /// </summary>
        private void StartProcessByChooseParticipant(string processId, string employeeName, TrainActivity trainActivity, string url, string title)
        {
            Hashtable nextParticipant;
            string assignId;
            string snapShotId = ProcessManage.StartProcess(processId, employeeName, trainActivity, url, title, out assignId, out nextParticipant);
            ObjectName = trainActivity.ObjectName;
            AssignmentId = assignId;
            Session["wfNextactivityInfo"] = nextParticipant;

            string commandName = "startprocess";
            ShowNextActivityParticipant(processId, snapShotId, commandName);
        }

        #endregion

        #endregion
    }
}
