/*
 * Lists workforce plans in a grid and lets the user delete a plan together with its positions, or
 * submit selected plans for approval. The grid gets its rows through KDGrid1_GetDataSource, which
 * splits the hidden Condition value into a filter and a sort and asks HRPlan for a table limited
 * to the current user's permission ranges. When the service has workflow off, submitting approves
 * plans at once; otherwise it starts a workflow process. If the process needs the user to pick a
 * next activity or participant, the assignment id and object name are kept in ViewState and the
 * choices in Session. A later postback with event target startprocesscommit then completes the
 * assignment and marks the plan and its positions as submitted.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow;
                
                
                
                
namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// HRPlanList 的摘要说明。
    /// </summary>
    public class HRPlanList : KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton Confirm;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedid;
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden planid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden canSubmit;
        protected System.Web.UI.WebControls.LinkButton LbSubmitApprove;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectids;
        protected System.Web.UI.WebControls.LinkButton LbDelete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected string con;
        protected  HRMSUIV92.UserControls.framebase MyBanner1;

        /// <summary>
        /// Backed by ViewState so the object name stored when a process starts is still there on
        /// the startprocesscommit postback; returns an empty string when nothing has been stored.
        /// </summary>
        private string ObjectName
        {
            get
            {
                if (this.ViewState["ObjectName"] != null)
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
        /// Backed by ViewState for the same two-request handoff as ObjectName; CompleteAssignment
        /// in Page_Load reads it, and it is empty until StartProcessByChooseActivity or
        /// StartProcessByChooseParticipant sets it.
        /// </summary>
        private string AssignmentId
        {
            get
            {
                if (this.ViewState["AssignmentId"] != null)
                    return this.ViewState["AssignmentId"].ToString();
                else
                    return string.Empty;
            }
            set
            {
                this.ViewState["AssignmentId"] = value;
            }
        }
        /// <summary>
        /// 填充入数据源
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            // Condition holds 'filter|sort'; an empty value becomes '|' so the split still yields
            // two empty parts, and 'x|Name' gives filter 'x' and sort 'Name'. A non-empty value
            // must contain a '|' so that con[1] exists.
            string tcon=Condition.Value;
            if(tcon=="")
                tcon="|";
            string[] con=tcon.Split('|');
            // Columns 1 to 4 get localized header texts each time data is requested, so the grid
            // needs at least five columns.
            this.KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划名称","009039045147");
            this.KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("部门名称","009039046842");
            this.KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("执行时间","009039046843");
            this.KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批状态","009039046844");
            // This local con array shadows the field con, which dgItemList_GetDatasource reads for
            // its 'init' check.
            this.KDGrid1.DataSource = dgItemList_GetDatasource(con[0],con[1]);
            this.KDGrid1.DataKeyField = "ID";

        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Loads this page's resources before any later code reads base.Resources.
            base.PrepareResources(typeof(HRPlanList));
            MyBanner1.text= Kingdee.ERP.HRMS.Common.HRResource.GetResource("人力规划管理","009039046826");
            if (!this.IsPostBack)
            {
                try
                {
                    // The check runs only on the first request; if it throws, the user is sent to
                    // the error page and the grid is never bound.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }

                // The field con is set only here, so on postbacks it stays null and
                // dgItemList_GetDatasource never takes its 'init' shortcut; a first request with
                // condition=init shows an empty grid.
                con = Request["condition"];
                this.KDGrid1.DataBind();
            }
            else
            {
                // Postbacks raised by client script name their target in __EVENTTARGET; only
                // startprocesscommit is handled here, and every other postback goes straight to
                // the rebind below before the button handlers run.
                string eventTarget = this.Request.Form["__EVENTTARGET"];
                switch (eventTarget)
                {
                    // Second half of a choose-activity or choose-participant submission: selectids
                    // holds the single plan id, and AssignmentId and ObjectName were stored by the
                    // StartProcessBy methods on the earlier request.
                    case "startprocesscommit":
                        HRPlan hrplan = new HRPlan(new Guid(selectids.Value));
                        string message = base.Resources["504205"];
                     
                        try
                        {
                            string mode;
                            string selectUser;
                            // GetSelectedActivityInfo supplies the mode and selected user that
                            // CompleteAssignment needs; the plan is marked only after the
                            // assignment completes, so a failure leaves its status unchanged.
                            GetSelectedActivityInfo(out mode, out selectUser);
                            AssignmentManager.CompleteAssignment(AssignmentId, selectids.Value, ObjectName, mode, selectUser);
                            message = string.Format(HRResource.GetResource("提交{0}成功！", "009039050298"), hrplan.Name);
                            // Status 1 is the code GetStatusName shows as in approval; every
                            // position of the plan is moved to the same status.
                            hrplan.ApproveStatus = 1;
                            hrplan.SubmitDate = DateTime.Now;
                            hrplan.Save();
                            HRPlanPositionCollection col = new HRPlanPositionCollection(new Guid(selectids.Value));
                            foreach (HRPlanPosition pos in col)
                            {
                                pos.ApproveStatus = 1;
                                pos.Save();
                            }
                            this.KDGrid1.DataBind();
                        }
                        catch (Exception ex)
                        {
                            // An error from completing the assignment or saving replaces the
                            // success message with the plan name and the exception text.
                            message = string.Format( HRResource.GetResource("提交'{0}'失败！原因：{1}。", "009039046827") , hrplan.Name, ex.Message);
                        }
                        // A new Guid key each time means this block is added even if another
                        // message was registered in the same request.
                        base.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", "", message, message));
                        break;
                }
                // The grid is rebound on every postback, so a successful commit binds it twice.
                this.KDGrid1.DataBind();
            }
           
        }

        /// <summary>
        /// 根据查询条件获得数据表
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="sort"></param>
        protected DataTable dgItemList_GetDatasource(string condition,string sort)
        {
            DataTable table=new DataTable();
            // The check reads the field con, not the condition parameter; when it equals 'init',
            // an empty table is returned without a query.
            if(con=="init")
                return table;
            // A fixed Guid is passed as modeId to pick the user's permission ranges, and
            // HRPlan.GetQueryTable receives those owner ids together with the filter and the sort.
            Guid modeId = new Guid("0c927c6a-6fd9-43dc-b713-c235da6ae15b");
            string[] ownerIds = WebUtils.GetUserPermissionRanges(modeId);
            table = HRPlan.GetQueryTable(ownerIds, condition, sort);
            return table;
        }

        protected string GetExecutDate(object item)
        {
            string result = "";
            // item must be a DataRowView from the bound table; the date comes back as the cell's
            // default string form with no formatting applied.
            DataRowView drv = (DataRowView)item;
            result = drv.Row["ExecutionDate"].ToString();
            return result;
        }

        protected string GetStatusName(object item)
        {
            string result = "";
            DataRowView drv = (DataRowView)item;
            // Codes 0 to 3 map to localized labels; any other value, or a DBNull cell (whose
            // string is empty), gives an empty string.
            switch (drv.Row["ApproveStatus"].ToString())
            {
                case "0":
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未提交","009039044650");
                    break;
                case "1":
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批中","009039046845");
                    break;
                case "2":
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("通过","009039046846");
                    break;
                case "3":
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未通过","009039044494");
                    break;
            }
            return result;
        }

        private void LbSubmitApprove_Click(object sender, System.EventArgs e)
        {
            // selectids holds a comma-separated list of plan ids; empty entries, such as the one
            // after the trailing comma in 'a,b,', are skipped.
            string planids = selectids.Value.ToString();
            string[] ids = planids.Split(',');
            HRPlan hrplan;

            HRPlanPositionCollection col;
            // The same fixed Guid is later passed to ProcessManage.CheckProcess; the service's
            // IsUseWorkflow flag decides whether plans are approved directly or sent through
            // workflow.
            Kingdee.ERP.HRMS.Human.Service service = ServiceFactory.Instance.GetService(new Guid("B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48"));
            if (service.IsUseWorkflow == 0)
            {
                // Without workflow, each plan and its positions go straight to status 2, which
                // GetStatusName shows as passed.
                foreach (string id in ids)
                {
                    if (id == "")
                        continue;
                    hrplan = new HRPlan(new Guid(id));
                    col = new HRPlanPositionCollection(new Guid(id));
                    // A plan with no positions stops the whole loop with a warning; plans earlier
                    // in the list are already saved as approved, and the grid is not rebound.
                    if (col.Count == 0)
                    {
                        this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),  Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource("该规划没有规划职位!", "009039046848"), Kingdee.ERP.HRMS.Common.HRResource.GetResource("该规划没有规划职位！", "009039046839")));
                        return;
                    }
                    foreach (HRPlanPosition pos in col)
                    {
                        pos.ApproveStatus = 2;
                        pos.Save();
                    }
                    hrplan.ApproveStatus = 2;
                    hrplan.SubmitDate = DateTime.Now;
                    hrplan.Save();
                }
                this.KDGrid1.DataBind();
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", Kingdee.ERP.HRMS.Common.HRResource.GetResource("所有提交的审批通过！", "009039046849"), Kingdee.ERP.HRMS.Common.HRResource.GetResource("所有提交的审批通过！", "009039046849")));
            }
            else
            {
                // In workflow mode the current user's employee must own a process for this
                // service; otherwise a warning is shown and nothing is submitted.
                User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                Employee currentEmployee = currentUser.Owner;
                ServiceFactory serviceFactory = ServiceFactory.Instance;
                bool isProcessOwner = serviceFactory.ExistProcess(service, currentEmployee);

                if (!isProcessOwner)
                {
                    string msg = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您不是人力规划审批流程的拥有者，不能提交审批!", "009039046850");
                    this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), 
                        Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", msg, msg));
                    return;
                }
                string message = "";
                // Only plans in status 0 or 3 are submitted, and the break after the try block
                // ends the loop at the first plan that succeeds, so one click submits at most one
                // plan; a plan that fails is reported and the loop moves on to the next id.
                foreach (string id in ids)
                {
                    if (id != "")
                    {
                        hrplan = new HRPlan(new Guid(id));
                        if (hrplan != null)
                            if (hrplan.ApproveStatus == 0 || hrplan.ApproveStatus == 3)
                            {
                                string planName = hrplan.Name;
                                string departName = hrplan.Unit.Name;
                                try
                                {
                                    string title = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("关于{0}的人力规划--【{1}】的申请", "009039050297"), departName, planName);
                                    // The workflow item links back to this plan's position list
                                    // with wfflag=workflow.
                                    string url = "RCManage/HRPlanPositionList.aspx?planid=" + hrplan.ID.ToString() + "&wfflag=workflow";
                                    //流程ID
                                    string processId = ProcessManage.CheckProcess("B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48", currentEmployee);
                                    string employeeName = currentEmployee.Name;
                                    WfClientManager wfmanager = new WfClientManager();
                                    Kingdee.Erp.Base.Workflow.Model.Activity nextacti;
                                    // The out mode of the first activity and its next activity
                                    // decide the path: a participant choice or an or-split hands
                                    // off to a two-step start whose status update happens in the
                                    // startprocesscommit branch of Page_Load.
                                    SplitType splitType = wfmanager.Client.GetFirstToolActivityOutMode(processId, out nextacti);
                                    //必须选择审批人审核，并且存在多个下一审批人
                                    if (nextacti.IsAllowChooseParticipant)
                                    {
                                        StartProcessByChooseParticipant(processId, employeeName, hrplan, url, title);
                                        break;//必须跳出循环,否则会覆盖后面的值
                                    }
                                    else if (splitType == SplitType.OrSplit)//或分支，让用户选择活动
                                    {
                                        StartProcessByChooseActivity(processId, employeeName, hrplan, url, title);
                                        break;//必须跳出循环,否则会覆盖后面的值
                                    }

                                    // Otherwise the process starts directly, and the plan and its
                                    // positions are marked status 1 straight away.
                                    ProcessManage.StartProcess(processId, employeeName, hrplan, url, title);

                                    message = string.Format(HRResource.GetResource("提交{0}成功！", "009039050298"), planName);
                                    hrplan.ApproveStatus = 1;
                                    hrplan.SubmitDate = DateTime.Now;
                                    hrplan.Save();
                                    col = new HRPlanPositionCollection(new Guid(id));
                                    foreach (HRPlanPosition pos in col)
                                    {
                                       pos.ApproveStatus = 1;
                                       pos.Save();
                                    }
                                    this.KDGrid1.DataBind();
                                    this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", "", message, message));
                                }
                                catch (Exception ex)
                                {
                                    message = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交'{0}'失败！原因：{1}。", "009039046827"), planName, ex.Message);
                                    this.KDGrid1.DataBind();                                    
                                    this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", message, message));
                                    continue;
                                }
                                break;
                            }
                    }
                }

            }
          
        }

        //删除选中的岗位规划
        private void LbDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // selectedid holds a single plan id; positions are deleted before the plan, and
                // any exception, including a malformed id, is shown with its message and stack
                // trace.
                HRPlan hrplan = new HRPlan(new Guid(selectedid.Value));
                HRPlanPositionCollection col = new HRPlanPositionCollection(new Guid(selectedid.Value));
                foreach (HRPlanPosition pos in col)
                {
                    pos.Delete();
                }
                hrplan.Delete();
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", ex.Message, ex.StackTrace));
            }

            // The grid is rebound whether or not the delete succeeded.
            this.KDGrid1.DataBind();
        }

        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            // Rebinding runs KDGrid1_GetDataSource again, which reads the posted Condition value.
            this.KDGrid1.DataBind();
        }

        protected string GetUnitName(object item)
        {
            string result = "";
            DataRowView drv = (DataRowView)item;
            // UnitID must hold a Guid string; the text shown is the organizational unit's
            // FullName.
            Guid id = new Guid(drv.Row["UnitID"].ToString());
            result = OrganizationalUnit.GetOrganizationalUnit(id).FullName;
            return result;
        }


        private void StartProcessByChooseActivity(string processId, string employeeName, HRPlan hrPlan, string url, string title)
        {
           //获取工作流推动到的下一步活动
            ArrayList activities;
            string strAssignid;
            // This StartProcess overload returns a message along with the new assignment id and
            // the list of next activities.
            string message = ProcessManage.StartProcess(processId, employeeName, hrPlan, url, title, out strAssignid, out activities);

            // ObjectName and AssignmentId go to ViewState and the activities go to Session under
            // wfNextactivityInfo, ready for the startprocesscommit postback; a second call in the
            // same request would overwrite all three.
            this.ObjectName = hrPlan.ObjectName;
            this.AssignmentId = strAssignid;
            this.Session["wfNextactivityInfo"] = activities;
            string strtype = "startprocess";

            // The plan's status is not changed here; that happens only on the commit postback.
            this.ShowNextActivity(processId, message, strtype);
        }


        private void StartProcessByChooseParticipant(string processId, string employeeName, HRPlan hrPlan, string url, string title)
        {
            //获取工作流推动到的下一步活动
            Hashtable actNextParticipant;
            string strAssignid;
            // Same handoff as StartProcessByChooseActivity, but the next step comes back as a
            // Hashtable of participants, stored under the same Session key.
            string message = ProcessManage.StartProcess(processId, employeeName, hrPlan, url, title, out strAssignid, out actNextParticipant);

            this.ObjectName = hrPlan.ObjectName;
            this.AssignmentId = strAssignid;
            this.Session["wfNextactivityInfo"] = actNextParticipant;
            string strtype = "startprocess";

            this.ShowNextActivityParticipant(processId, message, strtype);
        }



        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load, grid and button handlers
            // are attached before those events fire.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.LbSubmitApprove.Click += new System.EventHandler(this.LbSubmitApprove_Click);
            this.LbDelete.Click += new System.EventHandler(this.LbDelete_Click);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);

        }
        #endregion
    }
}
