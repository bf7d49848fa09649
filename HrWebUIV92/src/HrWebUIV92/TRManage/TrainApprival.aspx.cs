/*
 * Four ASP.NET pages for training and library administration. TrainApprival shows one activity's
 * trainee evaluations in an editable grid: it builds the row XML from a data table, and the grade
 * column's choice list comes from the score grade codes. TrainActivitySumarryList lists activity
 * summaries limited by the user's permission codes. It submits a summary either straight to
 * approved status 2 or into a workflow (status 1); when the user must choose the next step, a
 * later "startprocesscommit" postback completes the first assignment. QuestionnaireItemList
 * deletes selected items and adjusts the questionnaire's total score and item count. BookDelete
 * confirms and deletes selected books, skipping any that still have borrow references. State
 * crosses postbacks through hidden fields, ViewState and Session.
 */
namespace HrWebUIV92.TRManage
{
    #region
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using Kingdee.ERP.HRMS.WebUI;
    using System.Text;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using System.Data;
    using Kingdee.ERP.HRMS.Xml;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    #endregion

    /// <summary>
    /// 概    述：TrainApprival 的摘要说明。
    /// 功能描述：培训综合评价录入界面。
    /// </summary>	
    public class TrainApprival : KDBasePage
    {
        /// <summary>
        /// Six-column grid: InitKdxGrid sets its captions, and Page_Load fills its rows from the
        /// DataXml string and sets the choice list of column 5.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgid;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region 事件

        #region 页面加载事件
        /// <summary>
        /// Runs only its data setup on the first request: captions first, then the grade choices,
        /// then the rows for the activity named in the query string. Postbacks only reset the
        /// resources and banner.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainApprival));
            MyBanner1.text = HRResource.GetResource("综合评价录入", "009039045242");
            if (!IsPostBack)
            {
                // Must run before the grade list is built, because InitKdxGrid also writes a
                // default Param for column 5, and the assignment below replaces it.
                InitKdxGrid();
                DataTable dt = OnLineExam.GetScoreGradeCode();
                // Each grade adds a "|," prefix to both lists. For grades with descriptions
                // "Good", "Pass" and codes "G", "P", the Param becomes " |,Good|,Pass$, |,G|,P".
                // With no grades it becomes " $, ".
                string strEnum = "";
                string strEnum2 = "";
                foreach (DataRow dr in dt.Rows)
                {
                    strEnum += "|," + dr["Description"].ToString();
                    strEnum2 += "|," + dr["Code"].ToString();
                }
                xgid.Headers[0].Columns[5].Param = " " + strEnum + "$, " + strEnum2;
                // Without an activityid the grid keeps no rows. A value that is not a GUID makes
                // the Guid constructor throw, and nothing here catches it.
                string strActivityId = Request["activityid"];
                if (strActivityId != null)
                {
                    dt = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainApprival.GetTrainApprival(new Guid(strActivityId));
                    // A null table leaves DataXml untouched; an empty table yields a ROWGROUP with
                    // no ROW elements.
                    if (dt != null)
                    {
                        StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Each row has six cells in column order. The first cell carries the
                            // employee ID in its value and the second carries the record ID, so
                            // both keys travel with the row.
                            sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["ClassName"].ToString()) + "' value='" + dr["EmployeeID"].ToString() + "' tag=''></CELL>");
                            sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["EmployeeName"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
                            sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                            sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["AbilityApprival"].ToString()) + "' value='' tag=''></CELL>");
                            // A null ExamPoint shows as empty text instead of failing in the
                            // conversion.
                            sb.Append("<CELL text='" + (dr["ExamPoint"] is System.DBNull ? "" : XmlUtils.ConvertXmlTag(dr["ExamPoint"].ToString())) + "' value='' tag=''></CELL>");
                            // The rank goes into the value attribute, not the text, so the grid
                            // can match it against the code list. A null rank becomes a single
                            // space, the same as the leading entry of both Param lists.
                            sb.Append("<CELL text='' value='" + (dr["ExamRank"] is System.DBNull ? " " : dr["ExamRank"].ToString()) + "' tag=''></CELL></ROW>");
                        }
                        // The empty FUNCGROUP closes the document after the rows.
                        sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                        xgid.DataXml = sb.ToString();
                    }

                }
            }
        }
        /// <summary>
        /// Sets localized captions for the six grid columns. The column 5 Param set here is only a
        /// default that Page_Load overwrites on first load.
        /// </summary>
        private void InitKdxGrid()
        {
            xgid.Headers[0].Columns[0].Caption = HRResource.GetResource("培训内容", "009039045462");
            xgid.Headers[0].Columns[1].Caption = HRResource.GetResource("受培训人", "009039045463");
            xgid.Headers[0].Columns[2].Caption = HRResource.GetResource("部门", "009039045464");
            xgid.Headers[0].Columns[3].Caption = HRResource.GetResource("能力评价", "009039045465");
            xgid.Headers[0].Columns[4].Caption = HRResource.GetResource("考试成绩", "009039045466");
            xgid.Headers[0].Columns[5].Caption = HRResource.GetResource("考试等级", "009039045467");
            xgid.Headers[0].Columns[5].Param = HRResource.GetResource("是|,否", "009039045468");
        }
        #endregion
		
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is already subscribed when the
        /// page raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }

    /// <summary>
    /// 培训活动总结列表
    /// </summary>
    public class TrainActivitySumarryList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected HtmlInputHidden hdFilter;
        protected LinkButton lbQuery;
        protected LinkButton lbApprove;
        /// <summary>
        /// Set to "1" when the workflow service reports mode 1 or 2, otherwise "0", so client
        /// script can tell whether submission goes through a workflow.
        /// </summary>
        protected HtmlInputHidden hdUseWorkFlow;
        /// <summary>
        /// Pipe-separated "summaryId|activityName|activityId". DoApprove reads all three parts,
        /// while the "startprocesscommit" branch reads only the first two.
        /// </summary>
        protected HtmlInputHidden hdActivity;
        /// <summary>
        /// Read from the request only on the first load. Fields are rebuilt on every request, so on
        /// postbacks this is null and GetDatasource always queries.
        /// </summary>
        protected string Condition;

        #region 属性

        /// <summary>
        /// 系统对象名
        /// </summary>
        private string ObjectName
        {
            // Kept in ViewState so the object name saved when a workflow starts is still there on
            // the later "startprocesscommit" postback. Empty when never set.
            get
            {
                if (this.ViewState["ObjectName"] != null)
                {
                    return this.ViewState["ObjectName"].ToString();
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["ObjectName"] = value;
            }
        }

        /// <summary>
        /// 工作流分配项ID
        /// </summary>
        private string AssignmentId
        {
            // Kept in ViewState for the same round trip; CompleteAssignment needs it to close the
            // assignment created by StartProcess.
            get
            {
                if (this.ViewState["AssignmentId"] != null)
                {
                    return this.ViewState["AssignmentId"].ToString();
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["AssignmentId"] = value;
            }
        }

        #endregion
        #region 事件
        /// <summary>
        /// The hidden filter has the form "condition|sort". An empty value becomes "|", so Split
        /// gives two empty strings and index 1 exists. Any non-empty value must contain a '|'.
        /// </summary>
        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {
            string strFilter = hdFilter.Value;
            if (strFilter == "")
            {
                strFilter = "|";
            }


            // The permission ranges for this fixed process ID are passed through to
            // ActivitySummary.GetList to limit the rows returned.
            Guid trainActivitySummaryProcessId = new Guid("2687810d-381a-42d6-80b1-bc4857aabe20");
            string[] codes = WebUtils.GetUserPermissionRanges(trainActivitySummaryProcessId);

            string[] strFilters = strFilter.Split('|');
            kdGrid.DataSource = GetDatasource(codes, strFilters[0], strFilters[1]);
            kdGrid.DataKeyField = "ID";
        }

        private void InitialGrid()
        {
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("活动编码", "009039045264");
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("活动名称", "009039044394");
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009039045202");
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("实际开始时间", "009039045158");
            kdGrid.Columns[5].HeaderText = HRResource.GetResource("实际结束时间", "009039045159");
            kdGrid.Columns[6].HeaderText = HRResource.GetResource("预算费用", "009039045360");
            kdGrid.Columns[7].HeaderText = HRResource.GetResource("实际费用", "009039045156");
            kdGrid.Columns[8].HeaderText = HRResource.GetResource("状态", "009039044400");
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainActivitySumarryList));
            MyBanner1.text = HRResource.GetResource("培训活动总结管理", "009039045352");
            if (!IsPostBack)
            {
                #region 检查资源是否被注册
                // If the resource check throws, the user is sent to the error page and the grid is
                // never set up or bound.
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception exp)
                {
                    KDBasePage.RedirectErrorPage(this, exp);
                    return;
                }
                #endregion

                #region Initial DataGrid
                InitialGrid();
                #endregion

                #region 检查资源是否被注册
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception exp)
                {
                    KDBasePage.RedirectErrorPage(this, exp);
                    return;
                }
                #endregion 检查资源是否被注册

                #region 是否使用工作流
                // The same fixed service ID is looked up again in DoApprove, so the hidden flag
                // and the submit logic agree on workflow mode.
                Kingdee.ERP.HRMS.Human.Service currentService = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("847AE1BB-F261-4C74-B2DB-766812011B2C"));
                if (currentService.IsUseWorkflow == 1 || currentService.IsUseWorkflow == 2)//如果使用工作流隐藏按钮
                {
                    hdUseWorkFlow.Value = "1";
                }
                else
                {
                    hdUseWorkFlow.Value = "0";
                }
                #endregion 是否使用工作流
 
                #region 取回其它请求
                this.Condition = Request["Condition"];
                #endregion
                #region 添加绑定字段
                // Adds attribute/field pairs so each grid row carries the activity name, status
                // and summary ID that client code needs.
                this.kdGrid.RequireGenerateAttributes.Add("itemActivityName", "ActivityName");
                this.kdGrid.RequireGenerateAttributes.Add("itemStatusShowed", "status");
                this.kdGrid.RequireGenerateAttributes.Add("itemActivitySummaryID", "ActivitySummaryId");
                #endregion
                kdGrid.AutoSort = true;
                // Binding raises GetDataSource, which calls GetDatasource while Condition still
                // holds this request's value.
                kdGrid.DataBind();
            }
            else
            {
                #region 处理回发事件
                // __EVENTTARGET names the control or client target that raised the postback. Only
                // "startprocesscommit" gets special handling, and every postback rebinds the grid
                // afterwards.
                string strEventArg = Request.Form["__EVENTTARGET"];
                switch (strEventArg)
                {
                    case "startprocesscommit":
                        // Only parts 0 (summary ID) and 1 (name) are used here, so a value with
                        // two parts is enough for this branch.
                        string[] activityInfo = hdActivity.Value.Split('|');
                        ActivitySummary activitySummary = new ActivitySummary(new Guid(activityInfo[0]));

                        #region 提示
                        string strProcessCue = "";
                        string sCaption = string.Format(HRResource.GetResource("提交{0}成功！", "009039050300"), activityInfo[1]);
                        #endregion

                        try
                        {
                            string nextActivityId;
                            string nextParticipant;
                            // The base page supplies the next activity and participant the user
                            // picked. Together with the AssignmentId and ObjectName saved when the
                            // process started, they complete the pending assignment.
                            base.GetSelectedActivityInfo(out nextActivityId, out nextParticipant);
                            Kingdee.Erp.Base.Workflow.Client.AssignmentManager.CompleteAssignment(this.AssignmentId, activityInfo[0], this.ObjectName, nextActivityId, nextParticipant);
                            strProcessCue = HRResource.GetResource("提交审批成功！", "009039045342");
                            // Status 1 is written only after CompleteAssignment succeeds; on an
                            // exception the status is unchanged and the error text becomes the
                            // message.
                            ActivitySummary.UpdateStatus(activityInfo[0], 1);
                        }
                        catch (Exception e1)
                        {
                            strProcessCue = e1.Message;
                        }

                        // A fresh GUID key keeps this script block from clashing with any other
                        // block registered on the same request.
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", strProcessCue, sCaption));

                        break;
                    default:
                        break;
                }
                #endregion
                kdGrid.DataBind();
            }
        }
		#endregion

        #region 数据绑定
        /// <summary>
        /// "initial" returns an empty table without querying, so the list starts empty until the
        /// user searches or posts back.
        /// </summary>
        protected DataTable GetDatasource(string[] codes, string condition, string sort)
        {
            if (this.Condition == "initial")
            {
                return new DataTable();
            }
            else
            {
                return ActivitySummary.GetList(codes, condition, sort);
            }
        }
        #endregion

        /// <summary>
        /// 查询
        /// </summary>
        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            // AutoSort is off only for this bind and restored right after, so later binds sort as
            // they did on first load.
            kdGrid.AutoSort = false;
            kdGrid.DataBind();
            kdGrid.AutoSort = true;
        }

        /// <summary>
        /// 提交审批
        /// </summary>
        private void lbApprove_Click(object sender, System.EventArgs e)
        {
            // DoApprove runs inside RunInTransaction. Any exception it rethrows is swallowed here
            // because DoApprove has already registered the message for the user.
            Kingdee.ERP.HRMS.Common.RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate traDelegate = new RunInTransactionDelegate(DoApprove);
            try
            {
                transaction.Run(traDelegate);
            }
            catch (Exception)
            {
                //提示信息已在 DoApprove 中注册
            }
        }
        /// <summary>
        /// 批准事务
        /// </summary>
        private void DoApprove()
        {
            string[] strActivity = hdActivity.Value.Split('|');

            // With fewer than three parts nothing is submitted and no message is shown.
            if (strActivity.Length < 3)
            {
                return;
            }

            // Submission is allowed only when the activity (part 2) and all its courses have
            // summaries; otherwise only a warning is registered.
            if (ActivitySummary.IsAllSummaried(strActivity[2]))
            {
                #region 启动工作流
                #region 调用工作流服务
                try
                {
                    Kingdee.ERP.HRMS.Human.Service service = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("847AE1BB-F261-4C74-B2DB-766812011B2C"));
                    // Without workflow the summary goes straight to status 2 with the
                    // approval-passed message, and the activity's training costs are updated.
                    if (service.IsUseWorkflow != 1 && service.IsUseWorkflow != 2)
                    {
                        ActivitySummary.UpdateStatus(strActivity[0], 2);                        
                        EmpTrainNote.UpdateTrianCost(new Guid(strActivity[2]));
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("审批通过！", "009039045354"), string.Format(HRResource.GetResource("提交{0}成功！", "009039050300"), strActivity[1])));
                        kdGrid.DataBind();
                        return;
                    }

                    Kingdee.ERP.HRMS.Human.ServiceFactory human = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance;

                    //检查流程权限
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new Guid(EmployeeID));
                    // Returns without throwing when the employee owns no such process, so the
                    // transaction ends normally after the warning.
                    if (!human.ExistProcess(service, employee))
                    {
                        string msg = HRResource.GetResource("您不是培训总结审批流程的拥有者，不能提交审批!", "009039045326");
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("未能提交审批！", "009039045357"), msg));
                        return;
                    }

                    //判断是否需要工作流向导
                    string strTitle = HRResource.GetResource("培训活动：", "009039045328")  + strActivity[1] + HRResource.GetResource(" 的总结", "009039045341");
                    // Relative page the workflow item opens in view mode, carrying the summary ID
                    // and activity ID.
                    string url = "TRManage/TrainActivitySumarryEdit.aspx?view=1&id=" + strActivity[0] + "&activityid=" + strActivity[2];
                    
                    //调用工作流
                    ActivitySummary activitySummary = new ActivitySummary(new Guid(strActivity[0]));
                    // Resolves the process the current employee may start for the same fixed
                    // service ID used above.
                    string strprocessId = Kingdee.Erp.Base.Workflow.ProcessManage.CheckProcess("847AE1BB-F261-4C74-B2DB-766812011B2C", employee);
                    string employeeName = employee.Name;
                    Kingdee.Erp.Base.Workflow.Model.Activity autoActivity;
                    Kingdee.Erp.Base.Workflow.Client.WfClientManager ClientManager = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();

                    //自动活动分配类型
                    Kingdee.Erp.Base.Workflow.Model.SplitType autoActivityOutMode = ClientManager.Client.GetFirstToolActivityOutMode(strprocessId, out autoActivity);
                    // The first tool activity decides the path. If participants may be chosen, or
                    // the outgoing split is Manual, the user picks next and status 1 waits for the
                    // "startprocesscommit" postback. Otherwise the process starts at once and
                    // status 1 is set here.
                    if (autoActivity.IsAllowChooseParticipant)
                    {
                        this.StartProcessByChooseParticipant(strprocessId, employeeName, activitySummary, url, strTitle);//允许选人
                    }
                    else
                    {
                        if (autoActivityOutMode == Kingdee.Erp.Base.Workflow.Model.SplitType.Manual)
                        {
                            //手工选择下一步活动
                            this.StartProcessByChooseActivity(strprocessId, employeeName, activitySummary, url, strTitle);
                        }
                        else
                        {
                            //仅存在一条连线
                            Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(strprocessId, employeeName, activitySummary, url, strTitle);
                            ActivitySummary.UpdateStatus(strActivity[0], 1);                            
                            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("提交审批成功！", "009039045342"), string.Format(HRResource.GetResource("提交{0}成功！", "009039050300"), strActivity[1])));
                            kdGrid.DataBind();
                        }
                    }


                }
                catch (Exception ex)
                {
                    // The message is registered before rethrowing, so the user sees it even though
                    // lbApprove_Click discards the exception; the rethrow makes the transaction
                    // runner see the failure.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("未能提交审批！", "009039045357"), ex.Message));
                    throw;
                }
                #endregion
                #endregion
            }
            else
            {
                // Reached when IsAllSummaried is false; nothing is written.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("未能提交审批！", "009039045357"), HRResource.GetResource("必须先进行活动及其包含的所有的课程总结才能提交审批！", "009039045344")));
            }
        }

 
        #region Web 窗体设计器生成的代码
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
            this.lbApprove.Click += new System.EventHandler(this.lbApprove_Click);
        }
        #endregion

        #region 工作流
        /// <summary>
        /// 手动选择下一个活动
        /// </summary>
        /// <param name="processId"></param>
        /// <param name="employeeName"></param>
        /// <param name="activitySummary"></param>
        private void StartProcessByChooseActivity(string processId, string employeeName, ActivitySummary activitySummary, string url, string title)
        {
            System.Collections.ArrayList nextActivities;
            string strAssignmentId;
            // This overload returns the new process instance ID, the first assignment ID and the
            // candidate next activities. The first two are kept in ViewState so the later commit
            // postback can complete the assignment.
            string processID = Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId, employeeName, activitySummary, url, title, out strAssignmentId, out nextActivities);
            ObjectName = activitySummary.ObjectName;
            AssignmentId = strAssignmentId;
            // The same session key is used by StartProcessByChooseParticipant, which stores a
            // Hashtable instead of this ArrayList.
            Session["wfNextactivityInfo"] = nextActivities;
            string activityStatus = "startprocess";
            // Passes both the process definition ID and the started instance ID, with the status
            // "startprocess".
            this.ShowNextActivity(processId, processID, activityStatus);
        }

        /// <summary>
        /// 启动工作流 - 允许选人
        /// </summary>
        /// <param name="processId"></param>
        /// <param name="employeeName"></param>
        /// <param name="activitySummary"></param>
        private void StartProcessByChooseParticipant(string processId, string employeeName, ActivitySummary activitySummary, string url, string title)
        {
            System.Collections.Hashtable htNextActivities;
            string strAssignmentId;
            // Same as StartProcessByChooseActivity, except that the next activities come back as a
            // Hashtable and the participant chooser is shown instead.
            string processID = Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(processId, employeeName, activitySummary, url, title, out strAssignmentId, out htNextActivities);
            ObjectName = activitySummary.ObjectName;
            AssignmentId = strAssignmentId;
            Session["wfNextactivityInfo"] = htNextActivities;
            string activityStatus = "startprocess";
            this.ShowNextActivityParticipant(processId, processID, activityStatus);
        }
        #endregion
    }

    /// <summary>
    /// 问卷题目列表
    /// </summary>
    public class QuestionnaireItemList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        /// <summary>
        /// Holds the questionnaire ID from the query string so it survives postbacks. GetDatasource
        /// and LinkDelete_Click both parse it, so it must be a valid GUID.
        /// </summary>
        protected HtmlInputHidden qid;
        /// <summary>
        /// Comma-separated item IDs chosen on the client; empty entries are skipped during delete.
        /// </summary>
        protected HtmlInputHidden selectedids;
        protected LinkButton LinkDelete;
        /// <summary>
        /// Set to "used" only when isused=1 is in the query string; otherwise it keeps its markup
        /// value.
        /// </summary>
        protected HtmlInputHidden usedstatus;
        /// <summary>
        /// Copies the "con" query value on first load so it is available to client code on later
        /// postbacks.
        /// </summary>
        protected HtmlInputHidden condi;

        #region 事件

        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            KDGrid1.DataSource = dgItemList_GetDatasource();
            KDGrid1.DataKeyField = "ID";
        }

        private void InitialGrid()
        {
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("题目名称", "009039044703");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("题目序号", "009039044846");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("调查角度", "009039044848");
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("题目分值", "009039044847");
        }
        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(QuestionnaireItemList));
            MyBanner1.text = HRResource.GetResource("问卷题目管理", "009039044838");
            if (!IsPostBack)
            {
                #region Initial Grid
                InitialGrid();
                #endregion
                this.qid.Value = this.Request["qid"];
                this.condi.Value = this.Request["con"];
                if (this.Request["isused"] == "1")
                {
                    this.usedstatus.Value = "used";
                }
                // Exposes each item's Name to the client as the row attribute itemName.
                KDGrid1.RegisteRequireGenerateAttribute("itemName", "Name");
                KDGrid1.DataBind();
            }
        }
        protected System.Collections.ICollection dgItemList_GetDatasource()
        {
            // Rebuilds the item list from the database on every bind, so rows deleted by
            // LinkDelete_Click disappear on the rebind that follows.
            return Questionnaire.GetItemList(new Guid(this.qid.Value.ToString()));
        }

        private void LinkDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                Questionnaire questionnaire = new Questionnaire(new Guid(qid.Value.ToString()));
                // Each item is handled on its own: subtract its score, drop the count by one,
                // delete the item, save the questionnaire. Example: total 100 with 5 items,
                // deleting items scored 10 and 20 leaves 70 and 3. If one item fails, earlier
                // items stay deleted and saved, later ones are skipped, and the grid still
                // rebinds.
                string[] strArr = selectedids.Value.Split(',');
                for (int i = 0; i < strArr.Length; i++)
                {
                    QuestionnaireItem item;
                    if ((strArr[i] != null) && (strArr[i] != String.Empty))
                    {
                        item = new QuestionnaireItem(new Guid(strArr[i]));
                        questionnaire.TotalScore = questionnaire.TotalScore - item.Score;
                        questionnaire.ItemAmount = questionnaire.ItemAmount - 1;
                        item.Delete();
                        questionnaire.Save();
                    }
                }
            }
            catch (Exception eOut)
            {
                // Shows the first failure's message; the grid rebind after the catch runs either
                // way.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), eOut.Message));
            }
            KDGrid1.DataBind();
        }

 
        #endregion
        #region Web 窗体设计器生成的代码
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);

            this.Load += new System.EventHandler(this.Page_Load);
            this.LinkDelete.Click += new System.EventHandler(this.LinkDelete_Click);
        }
        #endregion


    }

    /// <summary>
    /// 删除图书
    /// </summary>
    public class BookDelete : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btSave;
        protected Literal ltDeleteItemInfo;
        protected Label lbShowText;
        protected Literal ltscript;

      /// <summary>
      /// Hooks Page.Init in the constructor instead of overriding OnInit, so InitializeComponent
      /// still runs before Load and wires the handlers.
      /// </summary>
      public BookDelete()
      {
          this.Page.Init += new EventHandler(Page_Init);
      }


		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(BookDelete));
            if (!IsPostBack)
			{
                // DeleteItemsID must be present. The count in the prompt counts every
                // comma-separated entry, so "a,b," counts as 3, including the trailing empty one.
                string strDeleteItemsID = Request.Params["DeleteItemsID"];
				string[] DeleteItems = strDeleteItemsID.Split(',');

                ltDeleteItemInfo.Text = HRResource.GetResource("注：只能删除没有被借书的图书。", "009039044341") + "<br>";
                lbShowText.Text = HRResource.GetResource("您真的要删除所选的", "009039044314") + DeleteItems.Length.ToString() + HRResource.GetResource("条内容吗？", "009039044342");
                // The raw ID list is kept in ViewState because btSave_Click reads it on the
                // postback, not the query string.
                ViewState["SelectedIDs"] = strDeleteItemsID;
			}			
		}
        void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

		/// <summary>
		/// Besides wiring the events, this sets the localized button captions on every request,
		/// since it runs from Init.
		/// </summary>
		private void InitializeComponent()
		{    
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            imgHightLevel.Text = HRResource.GetResource("高级>>", "009039044325");
            btSave.Text = HRResource.GetResource("确定", "009039044261");
		}

 
        /// <summary>
        /// 保存
        /// </summary>
        private void btSave_Click(object sender, System.EventArgs e)
        {

            // After a partial failure the result stays on screen with Done set. The next click
            // only closes the dialog and returns true to the opener.
            if (this.ViewState["Done"] != null)
            {
                ltscript.Text = "m_dictReturn = true;window.close();";
                return;
            }

            string strDeleteItemsID = ViewState["SelectedIDs"].ToString();
            string[] DeleteItems = strDeleteItemsID.Split(',');

            int undeleted = 0;
            Guid iD = Guid.Empty;
            foreach (string itemID in DeleteItems)
            {
                // A blank entry becomes Guid.Empty and counts as a failure. A non-blank entry that
                // is not a GUID makes the constructor throw.
                iD = itemID.Trim().Length == 0 ? Guid.Empty : new Guid(itemID);
                if (iD != Guid.Empty)
                {
                    // Only books with no borrow reference are deleted; the rest are counted as
                    // failures.
                    if (!Book.IsExistBookBorrowRef(iD))
                    {
                        Book book = new Book(iD);
                        book.Delete();
                    }
                    else
                    {
                        undeleted++;
                    }
                }
                else
                {
                    ltDeleteItemInfo.Text += "<br>" + HRResource.GetResource("所选中的条目ID之一为空！", "009039044318");
                    undeleted++;
                }
            }
            if (undeleted > 0)
            {
                // Successes are derived, not counted. Example: 5 selected with 2 failures gives 3
                // deleted and 2 failed.
                int deleted = DeleteItems.Length - undeleted;
                lbShowText.Text = HRResource.GetResource("被借出去的图书不能删除！", "009039044343");
                ltDeleteItemInfo.Text += "<br><br>" + HRResource.GetResource("共选中", "009039044344") + DeleteItems.Length.ToString() + HRResource.GetResource("条记录；", "009039044321") + "<br>";
                ltDeleteItemInfo.Text += HRResource.GetResource("其中", "009039044322") + deleted.ToString() + HRResource.GetResource("条记录成功删除；", "009039044345") + undeleted.ToString() + HRResource.GetResource("条记录删除失败。", "009039044346");
                this.ViewState["Done"] = "yes";
            }
            else
            {
                // When every entry was deleted, the dialog closes at once and reports success to
                // the opener.
                ltscript.Text = "m_dictReturn = true;window.close();";
            }
        }

    }
}
