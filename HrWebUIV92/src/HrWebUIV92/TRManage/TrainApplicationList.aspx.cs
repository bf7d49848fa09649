/*
 * Lists the current user's own training applications and submits a chosen one into its approval
 * workflow. kdGrid loads its rows through kdGrid_GetDataSource and GetDatasource, filtered by the
 * condition|sort pair in hdFilter. lbApprove_Click checks ownership and that an approval process
 * exists for the employee. It then either starts the process at once or, when the first step needs
 * a participant or next activity chosen, starts it and shows a chooser. The chooser posts back
 * with event target startprocesscommit, and Page_Load then completes the stored assignment and
 * marks the application as submitted.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

using Kingdee.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.TRManage
{
    /// <summary>
    ///   个人培训申请列表
    /// </summary>
    public class TrainApplicationList : KDBasePage
    {
        #region Instance Members

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid kdGrid;
        protected HtmlInputHidden hdFilter;

        protected HtmlInputHidden hdAppId;
        protected LinkButton lbQuery;
        protected LinkButton lbApprove;

        //初始状态：initial
        protected string Condition;

        /// <summary>
        /// Kept in ViewState so it survives from the postback that starts the process to the later
        /// startprocesscommit postback. Reads as an empty string when not yet set.
        /// </summary>
        private string ObjectName
        {
            get
            {
                if (ViewState["ObjectName"] != null)
                {
                    return ViewState["ObjectName"].ToString();
                }
                return string.Empty;
            }
            set { ViewState["ObjectName"] = value; }
        }

        /// <summary>
        /// The workflow assignment returned when the process was started, kept in ViewState for the
        /// same two-step submit. Reads as an empty string when not yet set.
        /// </summary>
        private string AssignmentId
        {
            get
            {
                if (ViewState["AssignmentId"] != null)
                {
                    return ViewState["AssignmentId"].ToString();
                }
                return string.Empty;
            }
            set { ViewState["AssignmentId"] = value; }
        }

        #region 事件

        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {
            // hdFilter holds condition|sort. An empty value becomes "|", which gives an empty
            // condition and an empty sort.
            string filter = hdFilter.Value;
            if (filter == "")
            {
                filter = "|";
            }
            string[] cond = filter.Split('|');
            kdGrid.DataSource = GetDatasource(cond[0], cond[1]);

            kdGrid.DataKeyField = "ID";
        }

        #endregion

        private void InitialGrid()
        {
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("申请名称", "009039044983"); //申请名称
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("申请日期", "009039044985"); //申请日期
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("状态", "009039044400"); //状态
        }

        #endregion

        #region Event Handling

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (TrainApplicationList));
            MyBanner1.text = HRResource.GetResource("个人培训申请", "009039045454"); //个人培训申请
            if (!IsPostBack)
            {
                InitialGrid();
                //获取传过来的参数
                Condition = Request["Condition"];
                // Condition is only assigned on the first request, so the initial-state check in
                // GetDatasource has no effect on postbacks.
                kdGrid.RequireGenerateAttributes.Add("itemStatus", "Status");
                kdGrid.DataBind();
                // The first request ends here, so the code below runs only on postbacks.
                return;
            }

            // 选择下一环节后提交
            string eventTarget = Request.Form["__EVENTTARGET"];
            // The ownership check runs before the ID is turned into a Guid, so a posted ID that is
            // not one of the user's applications is never loaded or completed.
            if (eventTarget == "startprocesscommit" && IsOwnApplication(hdAppId.Value))
            {
                TrainApplication application = new TrainApplication(new Guid(hdAppId.Value));
                string message = "";
                string title = HRResource.GetResource("个人培训申请：", "009039045457") + application.Name;
                try
                {
                    string activityInfo;
                    string participantInfo;
                    // GetSelectedActivityInfo and CompleteAssignment run before UpdateStatus, so
                    // the status moves to 1 only if the assignment completes. Any exception
                    // becomes the message text, and the notice is still shown.
                    GetSelectedActivityInfo(out activityInfo, out participantInfo);
                    AssignmentManager.CompleteAssignment(AssignmentId, hdAppId.Value, ObjectName, activityInfo, participantInfo);
                    message = HRResource.GetResource("提交审批成功！", "009039045458");
                    TrainApplication.UpdateStatus(hdAppId.Value, 1);
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                }
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                               ShowMessage.ShowMsg("notice", "", message, title));
            }
            // Every postback, whatever its target, ends with a rebind.
            kdGrid.DataBind();
        }

        /// <summary>
        ///   获取数据源
        /// </summary>
        /// <returns> </returns>
        protected DataTable GetDatasource(string condition, string sort)
        {
            if (Condition == "initial")
            {
                return new DataTable();
            }
            // Rows are limited to the applications of the current user's owner record.
            User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            DataTable dt = TrainApplication.GetList(user.Owner.ID.ToString(), condition, sort);
            DataTable dtNew = dt.Clone();
            dtNew.Columns["ApplyDate"].DataType = typeof(string);
            foreach (DataRow dr in dt.Rows)
            {
                // Values are added by position, so this array must follow the column order of the
                // table TrainApplication.GetList returns. ApplyDate becomes a short date string in
                // the server's current culture.
                dtNew.Rows.Add(new object[] {
											dr["ID"], dr["Name"], dr["Status"],
											DateTime.Parse(dr["ApplyDate"].ToString()).ToShortDateString(), dr["StatusShowed"]
										});
            }
            return dtNew;
        }

        #endregion

        #region 查询

        private void lbQuery_Click(object sender, EventArgs e)
        {
            kdGrid.DataBind();
        }

        #endregion

        #region 提交审批

        private void lbApprove_Click(object sender, EventArgs e)
        {
            try
            {
                // Ownership is checked first, so a posted ID that is not the user's own only
                // triggers a rebind.
                if (!IsOwnApplication(hdAppId.Value))
                {
                    kdGrid.DataBind();
                    return;
                }
                // The same GUID string is passed to ProcessManage.CheckProcess below, so the
                // existence check and the process lookup refer to the same service.
                Service service = ServiceFactory.Instance.GetService(new Guid("060A37FE-E993-49AB-A382-DFCAFF8EAD86"));
                ServiceFactory factory = ServiceFactory.Instance;
                Employee employee = Employee.GetEmployee(new Guid(EmployeeID));
                // If no process exists for this employee, a warning is shown and nothing is
                // started.
                if (!factory.ExistProcess(service, employee))
                {
                    string msg = HRResource.GetResource("您不是个人培训申请审批流程的拥有者，不能提交审批!", "009039045455");
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                                   ShowMessage.ShowMsg("warn", "",
                                                                       HRResource.GetResource("未能提交审批", "009039045327"),
                                                                       msg));
                    kdGrid.DataBind();
                    return;
                }

                TrainApplication application = new TrainApplication(new Guid(hdAppId.Value));
                string title = HRResource.GetResource("个人培训申请：", "009039045457") + application.Name;
                string url = "TRManage/TrainApplicationEdit.aspx?view=2&id=" + hdAppId.Value;
                string processId = ProcessManage.CheckProcess("060A37FE-E993-49AB-A382-DFCAFF8EAD86", employee);
                string employeeName = employee.Name;

                Activity firstActivity;
                WfClientManager clientManager = new WfClientManager();
                // The first activity and its outgoing split decide the submit path. The
                // participant case is checked first, so it wins when both apply.
                SplitType splitType = clientManager.Client.GetFirstToolActivityOutMode(processId, out firstActivity);
                // 需要选择参与人
                if (firstActivity.IsAllowChooseParticipant)
                {
                    // The chooser paths return without updating the status or rebinding. The
                    // status is set later in Page_Load, on the startprocesscommit postback.
                    StartProcessByChooseParticipant(processId, employeeName, application, url, title);
                    return;
                }
                // 需要选择下一环节
                if (splitType == SplitType.Xor)
                {
                    StartProcessByChooseActivity(processId, employeeName, application, url, title);
                    return;
                }

                // This is the straight-through path: the process starts, the application is set to
                // status 1 and a success notice is shown.
                ProcessManage.StartProcess(processId, employeeName, application, url, title);
                TrainApplication.UpdateStatus(hdAppId.Value, 1);
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                               ShowMessage.ShowMsg("notice", "",
                                                                   HRResource.GetResource("提交审批成功！", "009039045458"),
                                                                   title));
            }
            catch (Exception ex)
            {
                // A failure in any call above is shown as a warning with the exception message,
                // and the grid is still rebound.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                               ShowMessage.ShowMsg("warn", "", ex.Message, ex.Message));
            }

            kdGrid.DataBind();
        }

        private void StartProcessByChooseActivity(string processId, string employeeName, TrainApplication trainApplication, string url, string title)
        {
            ArrayList nextActivities;
            string assignmentId;
            // Starts the process, then stores what the commit postback needs: ObjectName and
            // AssignmentId go into ViewState, and the next activities go into Session under
            // wfNextactivityInfo.
            string instanceId = ProcessManage.StartProcess(processId, employeeName, trainApplication, url, title,
                                                           out assignmentId, out nextActivities);
            ObjectName = trainApplication.ObjectName;
            AssignmentId = assignmentId;
            Session["wfNextactivityInfo"] = nextActivities;
            string commandName = "startprocess";
            ShowNextActivity(processId, instanceId, commandName);
        }

        private void StartProcessByChooseParticipant(string processId, string employeeName, TrainApplication trainApplication, string url, string title)
        {
            Hashtable nextParticipants;
            string assignmentId;
            // Works like StartProcessByChooseActivity, but receives a participant Hashtable,
            // stores it under the same Session key and shows the participant chooser.
            string instanceId = ProcessManage.StartProcess(processId, employeeName, trainApplication, url, title,
                                                           out assignmentId, out nextParticipants);
            ObjectName = trainApplication.ObjectName;
            AssignmentId = assignmentId;
            Session["wfNextactivityInfo"] = nextParticipants;
            string commandName = "startprocess";
            ShowNextActivityParticipant(processId, instanceId, commandName);
        }

        private bool IsOwnApplication(string id)
        {
            User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            // Loads the user's applications with no condition or sort and compares IDs ignoring
            // case.
            DataTable dt = TrainApplication.GetList(user.Owner.ID.ToString(), "", "");
            foreach (DataRow dr in dt.Rows)
            {
                if (string.Equals(dr["ID"].ToString(), id, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so all handlers are attached before
            // Init and Load are raised.
            base.OnInit(e);
        }

        /// <summary>
        ///   设计器支持所需的方法 - 不要使用代码编辑器修改
        ///   此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            Load += Page_Load;
            lbQuery.Click += lbQuery_Click;
            lbApprove.Click += lbApprove_Click;
            kdGrid.GetDataSource += kdGrid_GetDataSource;
        }

        #endregion
    }
}
