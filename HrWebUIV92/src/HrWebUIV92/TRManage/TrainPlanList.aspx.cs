/*
 * Lists training plans within the current user's permission ranges and lets the user query, delete
 * or submit the plan whose id the page keeps in hdPlanId. When the workflow service reports no
 * workflow, submission saves the plan directly with status 2; otherwise it starts a workflow
 * process. When the first activity lets the user choose a participant or a next activity, the
 * start spans two requests. First the assignment id and object name go to ViewState and the
 * next-activity data to Session. Then a later postback with event target startprocesscommit
 * completes the assignment. The grid is rebound after every postback and after each action.
 */
using System;
using Kingdee.Erp.Base.Workflow.Client;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUIV92.UserControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 培训规划管理，包括新建、查询
    /// </summary>
    public class TrainPlanList : KDBasePage
    {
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 已启用属性

        /// <summary>
        /// 流程中使用的数据对象名称
        /// </summary>
        private string ObjectName
        {
            // Kept in ViewState between a two-step process start and the startprocesscommit
            // postback. It is empty until StartProcessByChooseActivity or
            // StartProcessByChooseParticipant sets it.
            get
            {
                if (this.ViewState["ObjectName"] != null)
                {
                    return this.ViewState["ObjectName"].ToString();
                }

                return String.Empty;
            }
            set
            {
                this.ViewState["ObjectName"] = value;
            }
        }        /// <summary>
        /// 流程流入参加者ID用于当流程在此页面由中断变为继续时的工作项信息维护
        /// </summary>
        private string AssignmentId
        {
            // Written when a process starts with a choice of next step, and read by
            // CompleteAssignment on the commit postback. An empty string means no such start
            // happened on this page.
            get
            {
                if (this.ViewState["AssignmentId"] != null)
                {
                    return this.ViewState["AssignmentId"].ToString();
                }

                return String.Empty;
            }
            set
            {
                this.ViewState["AssignmentId"] = value;
            }
        }
        #endregion

        protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbnQuery;
        protected System.Web.UI.WebControls.LinkButton lbnDelete;
        protected System.Web.UI.WebControls.LinkButton lbnConfirm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
    
		/// <summary>
		/// Set only on the first request, from the condition parameter. As a plain field it is null
		/// on postbacks, so the initial check in GetDatasource affects only the first bind.
		/// </summary>
		protected string Condition;
        
        #region 事件，在ASCX中被附加

        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            // hdCondition carries the filter text across postbacks and reaches
            // TrainPlan.GetItemList through GetDatasource.
            this.KDGrid1.DataSource = GetDatasource(this.hdCondition.Value);
            this.KDGrid1.DataKeyField = "ID";
        }
        #endregion
        #region 方法
        /// <summary>
        /// 动态绑定标题
        /// </summary>
        private void InitialGrid()
        {
            KDGrid1.Columns[1].HeaderText =
              Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划名称", "009039046003"); //规划名称
            KDGrid1.Columns[2].HeaderText =
               Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属组织单元", "009039045202"); //所属组织单元
            KDGrid1.Columns[3].HeaderText =
               Kingdee.ERP.HRMS.Common.HRResource.GetResource("拟培训时间", "009039045244"); //拟培训时间
            KDGrid1.Columns[4].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期", "009039044770"); //开始日期
            KDGrid1.Columns[5].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期", "009039045169"); //结束日期
            KDGrid1.Columns[6].HeaderText =
                 Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划状态", "009039045987"); //规划状态
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置初始化页面的用户代码
            this.PrepareResources(typeof(TrainPlanList));
            MyBanner1.text =
                      Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训规划管理", "009039046002"); //规划管理
            if (!IsPostBack)
            {
                InitialGrid();
                #region 验证Dog
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");  //狗验证
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                #endregion
                Condition = Request["condition"];

                // Registers itemName and itemApproveStatus as attributes generated from each row's
                // Name and ApproveStatus fields.
                KDGrid1.RequireGenerateAttributes.Add("itemName", "Name");
                KDGrid1.RequireGenerateAttributes.Add("itemApproveStatus", "ApproveStatus");
                KDGrid1.AutoSort = true;
                KDGrid1.DataBind();

                
               
                #region 获取工作流参数

                // Uses the same service GUID as lbnConfirm_Click, and hdUseWorkFlow follows the
                // same rule: IsUseWorkflow 1 or 2 gives 1, any other value gives 0.
                Service service = ServiceFactory.Instance.GetService(new Guid(
                "CC23E83E-4E41-42B1-82BA-4C113949D92E"));
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());

                if ((service.IsUseWorkflow == 1) || (service.IsUseWorkflow == 2))
                {
                    hdUseWorkFlow.Value = "1";
                }
                else
                {
                    hdUseWorkFlow.Value = "0";
                }

                #endregion
                // The first request returns here, so the rebind at the end of the method runs only
                // for postbacks.
                return;
            }
            else
            {
                // Load runs before control click handlers, so this dispatch and the rebind below
                // happen ahead of any lbnQuery, lbnDelete or lbnConfirm handler in the same
                // postback.
                switch (Request.Form["__EVENTTARGET"])
                {

                    // Completes the assignment stored when the process started with a choice of
                    // next step. It uses hdPlanId, ObjectName and the activity returned by
                    // GetSelectedActivityInfo.
                    case "startprocesscommit":
                        {
                            string msg;
                            string errMsg = "";

                            // Loaded before the try so its name is available to both the success
                            // and the failure message.
                            TrainPlan plan = new TrainPlan(new Guid(hdPlanId.Value));
                            try
                            {
                                string strReceivedStatus;
                                string strNextActivityID;

                                this.GetSelectedActivityInfo(out strReceivedStatus, out strNextActivityID);

                                AssignmentManager.CompleteAssignment(AssignmentId,
                                    hdPlanId.Value, this.ObjectName, strReceivedStatus, strNextActivityID);

                                msg = "\n\r" + string.Format(HRResource.GetResource("提交‘{0}’成功！", "009039050300"), plan.Name);

                                // Status 1 is written only after CompleteAssignment returns. If it
                                // throws, the failure message carries the exception text and the
                                // status stays as it was.
                                TrainPlan.UpdateStatus(plan.ID, 1);
                            }
                            catch (Exception ex)
                            {
                                msg = "\n\r" + string.Format(HRResource.GetResource("提交‘{0}’失败！", "009039050326"), plan.Name);
                                errMsg = ex.Message;
                            }

                            // A new GUID key per call keeps this script block from clashing with
                            // any other block registered in the same request.
                            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                              ShowMessage.ShowMsg("notice", "", msg, errMsg));

                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }
            KDGrid1.DataBind();
        }
        protected DataTable GetDatasource(string conditions)
        {
            if (Condition == "initial")
            {
                return new DataTable();
            }
            Guid powerGuid = new Guid("b6cf1804-7d55-4139-835b-2e8142e062a0");

            string[] dataRange = WebUtils.GetUserPermissionRanges(powerGuid);
            // A null or empty filter is passed as String.Empty; otherwise the text goes unchanged,
            // together with the user's ranges, to GetItemList.
            if ((conditions == null || conditions == string.Empty))
            {
                return TrainPlan.GetItemList(dataRange, String.Empty);
            }
            else
            {
                return TrainPlan.GetItemList(dataRange, conditions);
            }
        }

        

        private void lbnQuery_Click(object sender, System.EventArgs e)
        {
            // Rebinding with AutoSort off and then restoring it leaves later grid-driven binds
            // sorting as before.
            KDGrid1.AutoSort = false;
            this.KDGrid1.DataBind();
            KDGrid1.AutoSort = true;

        }

        private void lbnDelete_Click(object sender, System.EventArgs e)
        {
            // hdPlanId must hold a GUID string here, because new Guid throws FormatException on an
            // empty or malformed value.
            Guid id = new Guid(this.hdPlanId.Value);
            TrainPlan plan = new TrainPlan(id);
            plan.Delete();
            KDGrid1.DataBind();

        }

        private void lbnConfirm_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when no plan is selected.
            if (this.hdPlanId.Value == "")
            {
                return;
            }
            TrainPlan plan = new TrainPlan(new Guid(this.hdPlanId.Value));
            Service service = ServiceFactory.Instance.GetService(new Guid(
                "CC23E83E-4E41-42B1-82BA-4C113949D92E"));
            // Without workflow the plan is saved at once with status 2 and the current time as
            // ApproveDate, then a notice is shown.
            if (service.IsUseWorkflow != 1 && service.IsUseWorkflow != 2)//不使用工作流
            {
                plan.ApproveStatus = 2;
                plan.ApproveDate = DateTime.Now;
                plan.Save();
                this.KDGrid1.DataBind();

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
               ShowMessage.ShowMsg("warn", "", HRResource.GetResource("提交的申请生效！", "009039045213"), ""));

            }
            else
            {
                string msg = "";
                string errMsg = "";

                // Only status 0 or 3 starts a process. For any other status nothing is submitted,
                // and the grid is rebound with an empty message.
                if (plan.ApproveStatus==0||plan.ApproveStatus == 3)
                {
                    try
                    {
                        string url =
                         "TRManage/TrainPlanClassList.aspx?view=1&PlanID=" + plan.ID.ToString();
                        string title = HRResource.GetResource("培训规划：", "009039045991") + plan.Name;

                        // The current EmployeeID selects the employee passed to CheckProcess, and
                        // that employee's name is the applicant given to StartProcess.
                        Employee emp = Employee.GetEmployee(new Guid(EmployeeID));

                        string processID = Kingdee.Erp.Base.Workflow.ProcessManage.CheckProcess("CC23E83E-4E41-42B1-82BA-4C113949D92E", emp); //获取ProcessID

                        string employeeName =emp.Name;


                        Kingdee.Erp.Base.Workflow.Client.WfClientManager wfClientManager = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();

                        Kingdee.Erp.Base.Workflow.Model.Activity tempactivity;
                        // Reads the outgoing mode of the process's first activity and that
                        // activity itself, which together decide among the three ways to start.
                        Kingdee.Erp.Base.Workflow.Model.SplitType actionType = wfClientManager.Client.GetFirstToolActivityOutMode(processID, out tempactivity);

                        // Participant choice is checked first, so it wins even when the split type
                        // is FirstOut. Both two-step branches return at once, skipping the rebind
                        // and message below, because the status is set later at the commit
                        // postback.
                        if (tempactivity.IsAllowChooseParticipant == true)
                        {
                            this.StartProcessByChooseParticipant(processID, employeeName,plan, url, title);
                            return;
                        }
                        else if (actionType == Kingdee.Erp.Base.Workflow.Model.SplitType.FirstOut)
                        {
                            this.StartProcessByChooseActivity(processID, employeeName, plan, url, title);
                            return;
                        }
                        else
                        {
                            // On a direct start the process begins at once, status 1 is written,
                            // and the success message is shown after the rebind.
                            Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processID, employeeName, plan, url, title);//发起流程


                            msg = "\n\r" + string.Format(HRResource.GetResource("提交‘{0}’成功！", "009039050300"), plan.Name);

                            TrainPlan.UpdateStatus(plan.ID, 1);
                        }
                    }
                    catch (Exception ex)
                    {
                        msg = "\n\r" + string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交‘{0}’失败！", "009039050326"), plan.Name);
                        errMsg = ex.Message;
                    }
                }
                this.KDGrid1.DataBind();

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                   ShowMessage.ShowMsg("warn", "", msg, errMsg));
            }
        }

        /// <summary>
        /// @method StartProcessByChooseActivity
        /// @summary 选择下一活动启动流程
        /// </summary>
        /// <param Name="processId">流程的ID</param>
        /// <param Name="employeeName">申请者的名字</param>
        /// <param Name="plan"></param>
        /// <param Name="url">传到流程中的url参数</param>
        /// <param Name="title">传到流程中的title参数</param>
        private void StartProcessByChooseActivity(string processId, string employeeName, TrainPlan plan, string url, string title)
        {
            System.Collections.ArrayList arrNextActivity;
            string assignmentId;
            // StartProcess returns the result text passed on to ShowNextActivity, along with the
            // new assignment id and the list of possible next activities.
            string strresult = Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId, employeeName, plan, url, title, out assignmentId, out arrNextActivity);


            this.ObjectName = plan.ObjectName;
            this.AssignmentId = assignmentId;


            // The next-activity list goes to Session, not ViewState. Both start methods use the
            // same key, so the latest start replaces any earlier data.
            this.Session["wfNextactivityInfo"] = arrNextActivity;
            string eventTarget = "startprocess";

            // The event target startprocess is handed to ShowNextActivity together with the
            // process id and the start result.
            this.ShowNextActivity(processId, strresult, eventTarget);//选择操作类型窗体
        }

        private void StartProcessByChooseParticipant(string processId, string employeeName, TrainPlan plan, string url, string title)
        {
            System.Collections.Hashtable hashtable;
            string assignmentId;
            string strresult = Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId, employeeName,
                plan, url, title, out assignmentId, out hashtable);


            this.ObjectName = plan.ObjectName;
            this.AssignmentId = assignmentId;


            // Here the data is a Hashtable, stored under the same Session key that
            // StartProcessByChooseActivity uses for its list.
            this.Session["wfNextactivityInfo"] = hashtable;
            string eventTarget = "startprocess";

            this.ShowNextActivityParticipant(processId, strresult, eventTarget);
        }
    }
}
