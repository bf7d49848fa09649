/*
 * Builds an appraisal form page for one performer and one period. On the first request it resolves
 * the workflow instance and the node the current user may edit, then lays out the info and tab
 * blocks that the period's configuration scheme enables. It also fills a spreadsheet control with
 * the performer's objectives plus score columns for each workflow node. The grid's column keys,
 * titles, types, widths, hidden list and formula list build up in shared pipe-delimited builders:
 * first the form columns from InitPageFormConfig, then one group per node from
 * GetSpreadDataSource, then Page_Load's extra columns. Init_Spread reads them back through
 * properties. InitPriorActivityState must run before the blocks and node columns are built, and
 * SetSpreadData must run after every column exists; postbacks skip all of this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Table = System.Web.UI.WebControls.Table;
using TableRow = System.Web.UI.WebControls.TableRow;
using System.Xml;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;

namespace HR_APPWeb.Appraisal
{
    public partial class ObjectiveAppraisalCustomForm : KDPoxyPage
    {

        // 关键绩效列固定列
        protected const string ObjectKeyCol = "IsParent|Flag|rowkey|num|FormulaID|KPIID|IsCanEdit";

        // 固定列的宽度
        protected const string ObjectKeyColWidth = "3.7|2|2|2|2|2|2";

        #region Controls

        /// <summary>
        /// Receives client script only on the early-exit paths of Page_Load, where an alert is
        /// followed by window.close; on a normal load it is left unset.
        /// </summary>
        protected Literal ltscript;
        /// <summary>
        /// Row 1 collects one cell per info container through PutInfoContainer, and rows 0 and 2
        /// have their first cell spanned across them at the end of InitPageFormConfig. The markup
        /// therefore has to supply at least three rows, each with a first cell.
        /// </summary>
        protected Table tbInfo;
        protected Panel EditInfo;
        /// <summary>
        /// Each edit-area container gets a tab here through PutEditContainer, and the tab's ID is
        /// set to the container's ID.
        /// </summary>
        protected KDTabStrip KDTabStrip1;
        /// <summary>
        /// Created by the field initializer so it exists before InitPageFormConfig places it inside
        /// the AppraiseFormBlock container. It is later configured by either Init_Spread or
        /// InitEmptySpread.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1 = new Kingdee.Web.UI.WebControls.KDSpread();

        /// <summary>
        /// The key, name, type and width builders are appended in step, each entry prefixed with
        /// "|", so the n-th entry of each describes the same grid column. The properties then
        /// prepend the fixed ObjectKeyCol columns, so any new column must be added to all four
        /// builders together.
        /// </summary>
        private System.Text.StringBuilder _sbSpreadColHeadKey = new System.Text.StringBuilder();
        private System.Text.StringBuilder _sbSpreadColHeadName = new System.Text.StringBuilder();
        private System.Text.StringBuilder _sbSpreadColHeadWidth = new System.Text.StringBuilder();
        private System.Text.StringBuilder _sbSpreadColHeadType = new System.Text.StringBuilder();
        /// <summary>
        /// Gets one ";nodeID|weight|allowPoint" entry per node column group from AddInputColumn.
        /// SpreadFormula and AllNodes strip the leading ";" before splitting.
        /// </summary>
        private System.Text.StringBuilder _sbSpreadFormula = new System.Text.StringBuilder();
        /// <summary>
        /// Holds the keys of grid columns to hide, each as "|key". SpreadHiddenCol drops the first
        /// bar.
        /// </summary>
        private System.Text.StringBuilder _sbSpreadHiddenCol = new System.Text.StringBuilder();
        /// <summary>
        /// Each entry is an object[] of {Hashtable mapping a column key to its field kind, the
        /// node's detail DataTable, 1}. It is written by AddInputColumn and consumed by
        /// SetSpreadData to copy node values into the objective rows.
        /// </summary>
        private ArrayList _nodeSettingList = new ArrayList();
        /// <summary>
        /// Carries the work-plan summary XML (the saved summary, or the scheme's template) so the
        /// client side has the full structure behind the rendered table.
        /// </summary>
        protected HtmlInputHidden hdPeriodSummaryData;

        /// <summary>
        /// Names the weight column that starts every formula entry built by SpreadFormula.
        /// Page_Load switches it to "WeightMaxValue" when ObjectiveWeightType is "1".
        /// </summary>
        protected string WeightRow = "ObjectiveWeight";
        /// <summary>
        /// String form of the period's FIsAllowScore flag, set once in Page_Load.
        /// </summary>
        protected string AllowParentPoint = "0";
        /// <summary>
        /// Semicolon-separated node IDs of the editable column groups, for example "Node_2". It
        /// stays empty when no node column is editable.
        /// </summary>
        protected string PointNode = "";
        protected string GatherID = "";
        /// <summary>
        /// Overwritten by every call to GetComboxTypeXML, so it holds the level-score items from
        /// the last call, each with its value formatted to four decimals.
        /// </summary>
        protected string ComboxSource = "";
        /// <summary>
        /// Taken from the FDefinedName of the ShowStyle configuration row. A value of "1" adds the
        /// height-adjust toolbar button to the form block.
        /// </summary>
        protected string FormStyle = "0";
        //考核状态
        protected int Status = -1;
        /// <summary>
        /// Number of scheme columns that GetAppraiseFormBlock actually emitted, leaving out skipped
        /// weight entries and the deferred sum-score entry.
        /// </summary>
        protected string ObjectColCount = "0";
        /// <summary>
        /// Left empty unless the query string carries a non-empty msgid. Both closed-period and
        /// completed-task checks only act when it is set.
        /// </summary>
        protected string MessageID = "";
        private Guid _currentEmpID = Guid.Empty;
        /// <summary>
        /// Login employee's name followed by the current short date, or empty when no employee is
        /// logged in.
        /// </summary>
        protected string UserInfo = "";
        /// <summary>
        /// Cleared only by the exact query value "false". When cleared, GetAppraiseLevelBlock skips
        /// the solution's level-right lookup.
        /// </summary>
        protected bool IsCheckLevelRight = true;
        /// <summary>
        /// Becomes "1" when the login employee is the performer, "2" for any other login employee,
        /// and stays "0" when no employee is logged in. At "0", every self-only and superior-only
        /// rule below denies editing.
        /// </summary>
        protected string IsSelf = "0";   // 0，不能修改任何'考核等级'和'评价' 1，可编辑'自我确定','自我评价' 2，可编辑'上级确定','上级评价'


        // 表格配置
        private DataTable _configTable;



        // 目标
        private DataTable _objective;

        // 流程
        private ObjectiveProcInsts _objectiveProcInsts;
        /// <summary>
        /// Set only when workflow control is on and the request names an activityInstId. When it is
        /// null, ActivityInstanceID and ActivityDefinitionID return empty strings.
        /// </summary>
        private ActivityInstance _activityInstance;

        // 节点配置
        private DataTable _objectiveActivitySetting;
        /// <summary>
        /// Set only for the editable node: its 1-based position among the activities minus the
        /// nodes skipped before it. For example, if node 5 is editable and two earlier nodes were
        /// hidden, it becomes 3.
        /// </summary>
        private int _editColumnIndex;

        // 必须要求的控件路径
        private string _imgPath = "../images/";
        /// <summary>
        /// Behavior path given to the toolbar icons. Containers made by ContainerFactory use their
        /// own fixed paths instead.
        /// </summary>
        private string _behaviorPath = "../workflow/behaviors/";

        #endregion

        /// <summary>
        /// Set by GetAppraiseFormBlock when the scheme includes an ObjectiveSumScore column. That
        /// column is not emitted in place; Page_Load appends it after the node columns.
        /// </summary>
        private bool _isNeedAddObjectiveSumScoreColumm;
        protected Period AppraisePeriod;
        protected Employee AppraisePerformer;
        protected Solution AppraiseSolution;
        /// <summary>
        /// These three are false unless the current activity's definition has the matching
        /// attribute set to "true". IsAllowRemark can also be turned on later by InitRemarkControl.
        /// </summary>
        protected bool IsAllowRemark;
        protected bool IsAllowPoint;
        protected bool IsSetAppraiseLevel;
        protected string AppraisalFormTitle;
        protected bool _isExistObjectSummaryRecordHereInfo;
        /// <summary>
        /// Title for the deferred sum-score column, taken from the scheme row's FDefinedName.
        /// </summary>
        private string _specialCloumn;
        /// <summary>
        /// True when an activity with Doing status is not followed by a displayed completed node.
        /// It is computed by InitPriorActivityState and recomputed by InitRemarkControl, and while
        /// no node is editable it forces the appraisal level box to the blank read-only state.
        /// </summary>
        private bool _isExistTempSave;
        /// <summary>
        /// Holds the process definition XML only when workflow control is on. IsHasViewRight
        /// queries it for view permissions between activities.
        /// </summary>
        private XmlDocument _xmlDoc;
        /// <summary>
        /// Activities the current user has handled in this process. It stays null when workflow
        /// control is closed, which is why IsHasViewRight is only reached while control is on.
        /// </summary>
        private DataTable _userDealedActivityTable;
        /// <summary>
        /// Becomes true the first time a point column is hidden for lack of view rights. Page_Load
        /// then also hides the sum-score column so totals cannot reveal the hidden points.
        /// </summary>
        private bool _isExistHiddenItem;
        /// <summary>
        /// Set by PriorActivityInfo. Nodes sharing this prior activity ID are collapsed, so only
        /// one of them gets a column or a remark row.
        /// </summary>
        private Guid _priorActivityId;
        /// <summary>
        /// 1-based position in the activity list of the first activity the current user took part
        /// in. PriorActivityInfo sets it only while no node is editable.
        /// </summary>
        private int _curentIndex;
        /// <summary>
        /// Ordered activity list of the objective process for the current employee. Grid columns,
        /// remark rows and temp-save state all walk it in this order.
        /// </summary>
        private ArrayList _allObjectiveProcActivityInst;

        ///  <summary>
        ///  页面初始化
        ///  </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before the postback check, so resources are prepared on every request.
            PrepareResources(typeof(ObjectiveAppraisalCustomForm));

            // On postback nothing below runs: the fields stay at their defaults and only
            // EditDataColumnIndex, kept in ViewState, carries over.
            if (IsPostBack)
            {
                return;
            }

            // PeriodId and EmployeeId are required, because the Guid constructor throws when
            // either is missing or malformed.
            AppraisePeriod = Period.GetPeriod(new Guid(Request["PeriodId"]));
            AppraisePerformer = new Employee(new Guid(Request["EmployeeId"]));
            AppraisalFormTitle = AppraisePeriod.FTitle;

            if (Request.QueryString["msgid"] != string.Empty && Request.QueryString["msgid"] != null)
            {
                MessageID = Request.QueryString["msgid"];
            }

            // Only the exact lowercase "false" disables the check; "False" or any other value
            // keeps it on.
            if (Request.QueryString["IsCheckLevelRight"] != null && Request.QueryString["IsCheckLevelRight"] == "false")
            {
                IsCheckLevelRight = false;
            }

            GatherID = AppraiseGather.GetGatherId(AppraisePerformer.ID, AppraisePeriod.Id);

            AppraiseSolution = AppraisePeriod.Solution;

            AllowParentPoint = AppraisePeriod.FIsAllowScore.ToString();

            // 计算当前登陆的人是本人还是上级
            Employee loginEmp = CurrentEmployee;
            // The login and performer IDs are compared through their string forms. A match makes
            // the viewer the performer ("1"); anyone else is treated as a superior ("2").
            if (loginEmp != null)
            {
                Guid loginId = loginEmp.ID;
                if (loginId.ToString() == AppraisePerformer.ID.ToString())
                {
                    IsSelf = "1";
                }
                else
                {
                    IsSelf = "2";
                }
                UserInfo = loginEmp.Name + "  " + DateTime.Now.ToShortDateString();
            }
            else
            {
                UserInfo = "";
            }

            // With no objective process instance for this performer and period, control moves to
            // the error page and nothing else is built.
            _objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(AppraisePerformer.ID, AppraisePeriod.Id);
            if (_objectiveProcInsts == null)
            {
                Server.Transfer("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                return;
            }

            // 流程权限控制，判断当前流程节点是不是考核结束,只要让这些ActivityId不显示出来就可以实现流程权限控制
            _xmlDoc = new XmlDocument();
            // Clearing the resolver stops LoadXml from fetching any external resources that the
            // process XML refers to.
            _xmlDoc.XmlResolver = null;
            WfClientManager cma = new WfClientManager();
            // When workflow control is closed, the process XML and the handled-activity table are
            // never loaded. The later code only reads them under the same condition.
            if (AppraiseSolution.WorkflowControlType != WorkflowControlEnum.CloseControl)
            {
                string xpdlContent = cma.Client.GetXpdlDocumentContentByProcInstId(_objectiveProcInsts.WfProcInstID.ToString());
                _xmlDoc.LoadXml(xpdlContent);

                WfAssignmentManager assignmentMgr = WfAssignmentManager.Instance;
                _userDealedActivityTable = assignmentMgr.GetAssignmentListData(_objectiveProcInsts.WfProcInstID.ToString(), CurrentEmployee.ID.ToString());
            }

            // 如果此目标已经考核完成，且从消息打开，则关闭，不予处理
            if (AppraisePeriod.Status == PeriodStatus.Closed && MessageID != "")
            {
                // A closed period opened from a message: if the message is still pending, it is
                // marked dealt and the window closes; if it was already dealt, the read-only
                // history form opens instead.
                Guid msgID = new Guid(MessageID);
                Message msg = new Message(msgID);
                if (msg.IsDeal == false)
                {
                    Message.UpdateDealStatus(msgID);
                    // Gives the grid placeholder header, field, type and width strings and a
                    // one-column table, because this path returns before Init_Spread configures
                    // it.
                    InitEmptySpread();
                    ltscript.Text = "alert('" + HRResource.GetResource("考核周期已经停止,不能进行考核！", "009036042381") + "');window.close();";
                    return;
                }
                else
                {
                    // Redirect with endResponse set to true ends the request, so the return after
                    // it is never reached.
                    string url = string.Format("../Appraisal/ObjectiveAppraisalHistoryCustomForm.aspx?performerId={0}&periodId={1}", AppraisePerformer.ID.ToString(), AppraisePeriod.Id.ToString());
                    Response.Redirect(url, true);
                    return;
                }
            }

            // The activity list and node settings are loaded before any edit decision, because
            // GetEditColumnIndex, PriorActivityInfo and GetSpreadDataSource all read them.
            _allObjectiveProcActivityInst = ObjectiveActivityInsts.GetObjectiveActivityList(_objectiveProcInsts, CurrentEmployee.ID);
            _objectiveActivitySetting = ObjectiveActivityInsts.GetObjectiveActivitySetting(_objectiveProcInsts);

            // 计算当前可以编辑的列
            EditDataColumnIndex = -1;
            // An editable column is only possible when workflow control is on and the request
            // names an activity instance. Otherwise EditDataColumnIndex stays -1 and the page is
            // read-only.
            if (AppraiseSolution.WorkflowControlType != WorkflowControlEnum.CloseControl && Request["activityInstId"] != null)
            {
                ProcessInstance procInst = cma.Client.GetProcessInstance(_objectiveProcInsts.WfProcInstID.ToString());
                if (procInst == null)
                {
                    Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                    return;
                }
                Process proc;
                try
                {
                    // The process instance is fetched a second time to get its definition ID. The
                    // definition is built with the session's ConnectionInfo, and any exception
                    // from either step leads to the error page.
                    string procDefID = cma.Client.GetProcessInstance(_objectiveProcInsts.WfProcInstID.ToString()).ProcessDefinitionId;
                    proc = new Process((KDConnectionInfo)System.Web.HttpContext.Current.Session["ConnectionInfo"], procDefID);
                }
                catch
                {
                    Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                    return;
                }
                if (proc == null)
                {
                    Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                    return;
                }


                // 如果流程已经启动考核人员接受任务时，修改此目标流程状态
                if (_objectiveProcInsts.Status == ObjectiveProcInstsType.Uncompleted)
                {
                    // Only changes the loaded object; no save call follows in this method.
                    _objectiveProcInsts.Status = ObjectiveProcInstsType.Doing;
                }

                // 当前节点
                _activityInstance = cma.Client.GetActivityInstance(Request["activityInstId"]);
                // A missing activity instance leads to the error page.
                if (_activityInstance == null)
                {
                    Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                }

                // 如果此目标审批任务已经完成，且从消息打开，则关闭，不予处理
                if (_activityInstance.State == "closed.completed" && MessageID != "")
                {
                    // The task was already completed by someone else: a pending message is marked
                    // dealt and the window closes. Otherwise building continues, and
                    // GetEditColumnIndex returns -1 for the completed activity.
                    Guid msgID = new Guid(MessageID);
                    Message msg = new Message(msgID);
                    if (msg.IsDeal == false)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("其他用户已经优先处理该任务，点击确定后任务将表示已经处理完毕！", "009036042382") + "');window.close();";
                        Message.UpdateDealStatus(msgID);
                        InitEmptySpread();
                        return;
                    }
                }

                // 判断打开的当前节点是不是要进行权限控制
                IsAllowRemark = GetActivityAttribute(_activityInstance, "AllowRemark");
                // Each flag is read from the activity definition's attributes, not from the
                // instance.
                IsAllowPoint = GetActivityAttribute(_activityInstance, "AllowPoint");
                IsSetAppraiseLevel = GetActivityAttribute(_activityInstance, "SetLevelMan");


                #region 和当前ActivityInstanceId相匹配的结果列不可编辑

                // Also sets Status when an editable activity is found, and that drives every
                // read-only check later.
                EditDataColumnIndex = GetEditColumnIndex(procInst);

                #endregion
            }

            DateTime startPlanDate = AppraisePeriod.ValidFrom;
            // Plan-view URL for the performer, using the short date of the period start.
            ViewState["viewUrlForPlan"] = "MyPlan/MyPlanView.aspx?pageFlag=&StartDate=" + startPlanDate.ToShortDateString() + "&EmpID=" + AppraisePerformer.ID.ToString();

            // Must run before InitPageFormConfig and GetSpreadDataSource. The level block reads
            // _isExistTempSave, and the node columns read _priorActivityId and _curentIndex.
            InitPriorActivityState();

            //根据表单的配置来生成页面
            InitPageFormConfig();

            //获取表格数值
            _objective = _objectiveProcInsts.GetObjective();
            // The objective table is loaded first because AddInputColumn adds a DataTable column
            // for every node field. The scheme's form columns already sit in the builders from
            // InitPageFormConfig.
            GetSpreadDataSource();

            // Competency-model mode appends a hidden CompetencyLevelSource column for the per-row
            // level options. It also hides the weight column, which at this point is still named
            // "ObjectiveWeight".
            if (KPICategoryAndSendType == "5")   // 能力模型
            {
                string key = "CompetencyLevelSource";
                string colName = "CompetencyLevelSource";
                _sbSpreadColHeadName.Append("|" + colName);
                _sbSpreadColHeadKey.Append("|" + key);
                _sbSpreadColHeadType.Append("|" + key);
                _sbSpreadColHeadWidth.Append("|10");
                _sbSpreadHiddenCol.Append("|" + key);
                _objective.Columns.Add(key);
                _sbSpreadHiddenCol.Append("|" + WeightRow);
            }
            else if (_isNeedAddObjectiveSumScoreColumm)
            {
                // The deferred sum-score column goes after the node columns, with width 7. It is
                // hidden when any point column was hidden by view rights.
                string key = "ObjectiveSumScoreCol";
                string title = _specialCloumn;
                _sbSpreadColHeadName.Append("|" + title);
                _sbSpreadColHeadKey.Append("|" + key);
                _sbSpreadColHeadType.Append("|" + key);
                _sbSpreadColHeadWidth.Append("|7");
                _objective.Columns.Add(key);
                if (_isExistHiddenItem)
                {
                    _sbSpreadHiddenCol.Append("|" + key);
                }
            }

            //加入权重列 
            if (ObjectiveWeightType == "1")
            {
                // Weight type "1" adds a hidden Int16 column defaulting to 1 to every objective
                // row and points WeightRow at it, so every formula entry uses this column as its
                // weight.
                string key = "WeightMaxValue";
                string title = "WeightMaxValue";

                WeightRow = key;
                _sbSpreadColHeadName.Append("|" + title);
                _sbSpreadColHeadKey.Append("|" + key);
                _sbSpreadColHeadType.Append("|" + key + "=Number");
                _sbSpreadColHeadWidth.Append("|10");
                //隐藏此列
                _sbSpreadHiddenCol.Append("|" + key);
                // The column is added after _objective has rows, so DefaultValue does not fill
                // them.
                DataColumn weightColumn = new DataColumn(key, Type.GetType("System.Int16"));
                weightColumn.DefaultValue = 1;
                _objective.Columns.Add(weightColumn);
            }

            //展现表格数据
            SetSpreadData();

            //初始化表格
            Init_Spread();
        }

        /// <summary>
        /// Placeholder configuration for the early-exit paths: every layout string is "test" and
        /// the data is an empty table with one matching column.
        /// </summary>
        private void InitEmptySpread()
        {
            KDSpread1.HeaderText = "test";
            KDSpread1.FieldText = "test";
            KDSpread1.CellTypes = "test";
            KDSpread1.ColsWidth = "test";
            DataTable data = new DataTable();
            data.Columns.Add("test");
            KDSpread1.DataSource = data;
            return;
        }

        /// <summary>
        /// 获取当前可以编辑的结果列
        /// </summary>
        /// <param name="procInst"></param>
        /// <returns></returns>
        private int GetEditColumnIndex(ProcessInstance procInst)
        {
            // 期间关闭,流程，任务节点都不能编辑
            if (_activityInstance == null || AppraisePeriod.Status == PeriodStatus.Closed)
            {
                // A missing activity or a closed period means no column is editable.
                return -1;
            }

            // Completed activities and completed processes are also never editable.
            if (_activityInstance.State == "closed.completed")
            {
                return -1;
            }
            if (procInst.State == "closed.completed")
            {
                return -1;
            }
            // The objective-side record of the activity decides the final result. Cancelled
            // approvals and submissions stay read-only.
            ObjectiveActivityInsts acti = ObjectiveActivityInsts.GetObjectiveActivityInsts(_objectiveProcInsts, _activityInstance);
            if (acti.Status == ObjectiveActivityType.CancelApprove || acti.Status == ObjectiveActivityType.CancelSubmit)
            {
                return -1;
            }
            // Status is only assigned here, so it stays -1 on every path that returns -1 above.
            Status = (int)acti.Status;
            // LocationIndex is matched against each activity's LocationIndex in
            // GetSpreadDataSource, PriorActivityInfo and InitRemarkControl to find the editable
            // node.
            return acti.LocationIndex;
        }

        private bool GetActivityAttribute(ActivityInstance acti, string key)
        {
            // The attribute is read from the activity definition. Only the exact string "true"
            // counts, so "True" or a missing value gives false.
            string value = ActivityAttributes.GetActivityAttributeValue(new Guid(acti.ActivityDefinitionId), key);
            return value == "true" ? true : false;
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void Init_Spread()
        {
            // Layout settings only; the column strings and data are bound further down in this
            // method.
            KDSpread1.Width = "100%";
            KDSpread1.Height = "400";
            // 显示序号列
            KDSpread1.ShowSerialColumn = true;
            //排序
            KDSpread1.AllowSort = true;
            //表格header
            KDSpread1.ShowColHeaders = true;
            // Row height is in pixels. Row moving stays off because the row order follows the
            // objective table.
            KDSpread1.RowHeight = 20;
            //可以通过拖拽行进行行位置的调换，默认为 false false
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            // IsCanEdit is one of the fixed ObjectKeyCol fields, so the data table needs a column
            // of that name before it is bound.
            _objective.Columns.Add("IsCanEdit");
            //设置表格样式
            KDSpread1.HeaderText = SpreadColHeadName;
            KDSpread1.FieldText = SpreadColHeadKey;
            // Types come from SpreadColType, which holds the fixed key names followed by each
            // column's "key=Type" or bare key.
            KDSpread1.CellTypes = SpreadColType;
            KDSpread1.ColsWidth = SpreadColHeadWidth;

            // In level-score mode every node's point column becomes a combo box. For AllNodes
            // "Node_1|1.5|True;Node_2|1|False" the result is
            // "Node_1_point=<xml>^Node_2_point=<xml>". When AllNodes is empty, Split gives one
            // empty entry, so the single key is "_point".
            if (LevelScoreType == "1")
            {
                string strData = "";
                string[] objectiveStrings = AllNodes.Split(';');
                for (int i = 0; i < objectiveStrings.Length; i++)
                {
                    if (strData != "")
                    {
                        strData += "^";
                    }
                    string[] objectiveString = objectiveStrings[i].Split('|');
                    strData += objectiveString[0] + "_point=" + GetComboxTypeXML();
                }

                KDSpread1.ComboBoxDataSource_Str = strData;
            }

            KDSpread1.DataSource = _objective;
        }
        #region 构造得分等级Combox的行
        private DataTable InitComboxData()
        {
            // Level-score rows of the solution's group. Each row must have Name, ID and FValue.
            return LevelScore.GetLevelScoreByGroupId(AppraiseSolution.LevelScoreGroupId);
        }

        private string GetComboxTypeXML()
        {
            DataTable data = InitComboxData();
            StringBuilder sb = new StringBuilder("<SPComboBox>");
            StringBuilder stringValue = new StringBuilder("<ComboBoxSource>");
            // The leading empty item gives every combo a blank choice.
            sb.Append("<Items><Name></Name><Value></Value></Items>");
            for (int i = 0; i < data.Rows.Count; i++)
            {
                sb.Append(string.Format("<Items><Name>{0}</Name><Value>{1}</Value></Items>", data.Rows[i]["Name"].ToString(), data.Rows[i]["ID"].ToString()));
                // The display list maps Name to ID, while ComboxSource also keeps each numeric
                // value, for example FValue 3.5 as "3.5000", keyed by ID for score lookup.
                stringValue.Append(string.Format("<Item ID ='{0}'><Name>{1}</Name><Value>{2}</Value></Item>", data.Rows[i]["ID"].ToString(), data.Rows[i]["Name"].ToString(), Convert.ToDecimal(data.Rows[i]["FValue"]).ToString("0.0000")));
            }
            sb.Append("</SPComboBox>");
            stringValue.Append("</ComboBoxSource>");
            ComboxSource = stringValue.ToString();
            return sb.ToString();
        }
        #endregion 构造得分等级Combox的行

        private void GetSpreadDataSource()
        {
            // activityNum counts activities under workflow control, activityHideNum counts the
            // ones collapsed before the editable node, and index numbers the emitted groups so the
            // node IDs run Node_1, Node_2 without gaps.
            int activityNum = 0;
            int activityHideNum = 0;
            int index = 0;
            DataView filterActivitySetting = _objectiveActivitySetting.DefaultView;
            #region 逐列构造Spread需要数据
            foreach (ObjectiveActivityInsts item in _allObjectiveProcActivityInst)
            {
                // Without workflow control, every activity is emitted as "Node_1", as an editable
                // group, using the setting view without a per-activity filter.
                if (AppraiseSolution.WorkflowControlType == WorkflowControlEnum.CloseControl)  // 如果没有启用流程控制
                {
                    AddInputColumn(item, filterActivitySetting, "Node_1", 0);
                    continue;
                }
                activityNum++;
                // Picks this activity's visible settings plus its 'result' row even when hidden,
                // so the formula always has a result column. Sorting by FSequence fixes the column
                // order inside the group.
                filterActivitySetting.RowFilter = string.Format("FActivityID = '{0}' and (FIsShow = 1 or FKey = 'result')", item.Id.ToString());
                filterActivitySetting.Sort = "FSequence";

                // Read-only mode shows only finished or cancel-approved nodes. Of those, it shows
                // a node when its prior activity differs from the user's or when it sits at the
                // user's own position. For example, with _priorActivityId G and _curentIndex 3,
                // finished nodes 1 (prior A), 2 (prior G) and 3 (prior G) give groups for 1 and 3
                // only.
                if (EditDataColumnIndex == -1)
                {
                    if (item.Status == ObjectiveActivityType.End || item.Status == ObjectiveActivityType.CancelApprove)
                    {
                        if (_priorActivityId != item.PriorActivityId || _curentIndex == activityNum)
                        {
                            index++;    // nodeID不进行累加   
                            AddInputColumn(item, filterActivitySetting, "Node_" + index.ToString(), 0);
                        }
                    }
                }
                else if (item.LocationIndex == EditDataColumnIndex)
                {
                    // The editable node gets editable fields and is recorded in PointNode.
                    // _editColumnIndex is its position minus the collapsed nodes before it.
                    index++;
                    if (PointNode != "")
                    {
                        PointNode += ";";
                    }
                    PointNode = PointNode + "Node_" + index.ToString();
                    AddInputColumn(item, filterActivitySetting, "Node_" + index.ToString(), 1);
                    _editColumnIndex = activityNum;
                    _editColumnIndex -= activityHideNum;
                }
                else
                {
                    // Other nodes in edit mode are shown whatever their status, except those
                    // sharing the editable node's prior activity. Those are counted as hidden and
                    // skipped.
                    if (_priorActivityId != item.PriorActivityId)
                    {
                        index++;    // nodeID不进行累加   
                        AddInputColumn(item, filterActivitySetting, "Node_" + index.ToString(), 0);
                    }
                    else
                    {
                        activityHideNum++;
                        continue;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 根据配置构造Spread
        /// </summary>
        private void AddInputColumn(ObjectiveActivityInsts item, DataView activitySettingView, string nodeID, int editColumn)
        {
            // Maps each visible column key of this node to its setting kind (point, result,
            // summary, value), so SetSpreadData knows which detail field to copy into that column.
            Hashtable nodeSettingHash = new Hashtable();
            string key;
            string title;
            string strColIndex;

            foreach (DataRowView row in activitySettingView)
            {
                // Keys join node ID and setting key, for example "Node_2" and "point" give
                // "Node_2_point". SpreadFormula relies on the "_point", "_result" and "_value"
                // suffixes.
                key = nodeID + "_" + row["fkey"].ToString();
                title = row["FCustomName"].ToString();
                _sbSpreadColHeadName.Append("|" + title);
                _sbSpreadColHeadKey.Append("|" + key);

                strColIndex = row["fkey"].ToString();
                // The point column is a plain cell in competency mode, a combo box in level-score
                // mode and a number otherwise. Result and value columns are always numbers.
                switch (strColIndex)
                {
                    case "point":
                        if (KPICategoryAndSendType == "5") // 能力模型
                        {
                            _sbSpreadColHeadType.Append("|" + key);
                        }
                        else if (LevelScoreType == "1")// 等级得分
                        {
                            _sbSpreadColHeadType.Append("|" + key + "=ComboBox");
                        }
                        else
                        {
                            _sbSpreadColHeadType.Append("|" + key + "=Number");
                        }
                        break;
                    case "result":
                        _sbSpreadColHeadType.Append("|" + key + "=Number");
                        break;
                    case "value":
                        _sbSpreadColHeadType.Append("|" + key + "=Number");
                        break;
                    default:
                        _sbSpreadColHeadType.Append("|" + key);
                        break;
                }
                // Every node column is 20 wide.
                _sbSpreadColHeadWidth.Append("|20");

                // Columns whose setting has FIsShow "0" are hidden and left out of
                // nodeSettingHash, so SetSpreadData never fills them.
                if (row["FIsShow"].ToString() == "0")
                {
                    _sbSpreadHiddenCol.Append("|" + key);
                }
                else
                {
                    // 除了计分类型的评分外，要判断分数是否被允许
                    if (editColumn == 1 && item.ActivityAllowPoint == false)
                    {
                        // On the editable node, an activity that disallows scoring hides both its
                        // point and result columns.
                        if (row["fkey"].ToString() == "result" || row["fkey"].ToString() == "point")
                        {
                            _sbSpreadHiddenCol.Append("|" + key);
                        }
                    }

                    // Under workflow control, point, result and summary columns of read-only nodes
                    // are hidden while the process is unfinished and the user lacks the view
                    // right. Once the process is Completed, all of them show.
                    if (AppraiseSolution.WorkflowControlType != WorkflowControlEnum.CloseControl && editColumn == 0)
                    {
                        if (_objectiveProcInsts.Status != ObjectiveProcInstsType.Completed)
                        {
                            if ((row["fkey"].ToString() == "point" && IsHasViewRight(row["FActivityDefID"].ToString(), "AppraisalFlowRightControl_point") == false)
                                || (row["fkey"].ToString() == "result" && IsHasViewRight(row["FActivityDefID"].ToString(), "AppraisalFlowRightControl_result") == false)
                                || (row["fkey"].ToString() == "summary" && IsHasViewRight(row["FActivityDefID"].ToString(), "AppraisalFlowRightControl_summary") == false))
                            {
                                _sbSpreadHiddenCol.Append("|" + key);
                            }
                        }
                    }

                    // Hashtable.Add throws on a duplicate key, so the setting keys within one node
                    // must be distinct.
                    nodeSettingHash.Add(key, row["fkey"]);
                }

                // Every setting row adds a DataTable column, hidden or not, so the grid can bind
                // to it. Adding a name that already exists throws.
                _objective.Columns.Add(key);
            }

            // Level-score and competency modes add a hidden numeric "_value" column per node. The
            // formula reads this column, because the visible point column holds an ID.
            if (LevelScoreType == "1" || KPICategoryAndSendType == "5")
            {
                key = nodeID + "_value";
                _objective.Columns.Add(key);
                _sbSpreadColHeadKey.Append("|" + key);
                _sbSpreadColHeadName.Append("|" + key);
                _sbSpreadColHeadType.Append("|" + key + "=Number");
                _sbSpreadHiddenCol.Append("|" + key);
                nodeSettingHash.Add(key, "value");
            }

            if (AppraiseSolution.WorkflowControlType != WorkflowControlEnum.CloseControl)  // 如果流程权限控制
            {
                // Formula entries carry the node's weight divided by 10 and its scoring flag; for
                // example a weight of 15 gives "Node_1|1.5|True".
                _sbSpreadFormula.Append(";" + nodeID + "|" + ((item.ActivityWeight / 10m)).ToString());
                _sbSpreadFormula.Append("|" + item.ActivityAllowPoint);
            }
            else
            {
                //权限控制的话直接返回默认值
                _sbSpreadFormula.Append(";" + nodeID + "|1.0");
                _sbSpreadFormula.Append("|true");
            }

            // 先放入节点权重
            _nodeSettingList.Add(new object[] { nodeSettingHash, item.DetailData, 1 });


        }

        /// <summary>
        /// 判断是否有权限显示节点内容
        /// </summary>
        /// <param name="activityID"></param>
        /// <param name="operationType"></param>
        /// <returns></returns>
        private bool IsHasViewRight(string activityID, string operationType)
        {
            // viewAllow is the result; showFlag records whether the performer handled this
            // activity.
            bool viewAllow = false;     // 是否可见
            bool showFlag = false;      // 是否内部运行控制显示标志
            // When the user handled no activities, only the solution's "view own data only" rule
            // matters. Under that rule the performer sees nothing of other nodes, and everyone
            // else sees everything.
            if (_userDealedActivityTable.Rows.Count == 0)
            {
                // 只能查看自己的评分
                if (AppraiseSolution.IsNotViewProcessData == 1 && AppraisePerformer.ID == CurrentEmployee.ID)
                {
                    // Only a hidden point column raises _isExistHiddenItem; hidden result or
                    // summary columns do not.
                    if (!_isExistHiddenItem && operationType == "AppraisalFlowRightControl_point")
                    {
                        _isExistHiddenItem = true;
                    }
                    return false;
                }
                return true;
            }
            // Reused for each handled activity in both loops below.
            string dealedActivityID = "";

            // 只能查看自己的评分
            if (AppraiseSolution.IsNotViewProcessData == 1 && AppraisePerformer.ID == CurrentEmployee.ID)
            {
                // 判断当前动作是否已经被处理过
                foreach (DataRow row in _userDealedActivityTable.Rows)
                {
                    // With the "own data only" rule, the performer sees a column only when they
                    // handled that same activity definition.
                    dealedActivityID = row["FActivityDefID"].ToString();
                    if (activityID == dealedActivityID)
                    {
                        showFlag = true;
                        break;
                    }
                }
                if (showFlag)
                {
                    return true;
                }
                if (!_isExistHiddenItem && operationType == "AppraisalFlowRightControl_point")
                {
                    _isExistHiddenItem = true;
                }

                return false;
            }

            // 判断任务
            foreach (DataRow row in _userDealedActivityTable.Rows)
            {
                // For each activity the user handled, the process XML's ActivityRelation entries
                // with that activity as initiator decide visibility.
                dealedActivityID = row["FActivityDefID"].ToString();
                // If no relation from this handled activity carries an element for this operation,
                // there is no restriction and the column is visible.
                string strNode = string.Format("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation[@InitiativeActivity='{0}']/{1}", dealedActivityID, operationType);
                XmlNode node = _xmlDoc.SelectSingleNode(strNode);
                if (node == null)
                {
                    viewAllow = true;
                    break;
                }

                // Otherwise only relations whose PassiveActivity is the column's activity count,
                // and an operation element with text "1" grants the view.
                strNode = string.Format("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation[@InitiativeActivity='{0}']", dealedActivityID);
                XmlNodeList nodes = _xmlDoc.SelectNodes(strNode);
                foreach (XmlElement xmladd in nodes)
                {
                    if (xmladd.GetAttribute("PassiveActivity") == activityID)
                    {
                        node = xmladd.SelectSingleNode(operationType);
                        if (node.InnerText == "1")
                        {
                            viewAllow = true;
                            break;
                        }
                    }
                }

                // 只要被处理过一次，就可以查看此结果，交办操作默认有此权限
                if (viewAllow)
                {
                    break;
                }
            }
            // The point-column hidden flag is raised the same way as in the early returns.
            if (!viewAllow && !_isExistHiddenItem && operationType == "AppraisalFlowRightControl_point")
            {
                _isExistHiddenItem = true;
            }

            return viewAllow;
        }

        /// <summary>
        /// 把信息放置到SpreadSheet的每个cell里面去
        /// </summary>
        private void SetSpreadData()
        {
            // Runs after all columns exist; every node column named in nodeSettingHash is filled
            // for each objective row.
            foreach (DataRow row in _objective.Rows)
            {
                //设置下拉列表中的值
                //可选内容的为中级、好、差、不确定中的其中一项。初始值显示为“不确定”。
                if (KPICategoryAndSendType == "5")
                {
                    // The table is created anew for every row, so each row loads the competency
                    // standards for its own KPIID. A null KPIID uses the empty Guid.
                    Hashtable KPIIDCompetencyHash = new Hashtable();
                    string dataStr = "";
                    Guid kPIID = new Guid();
                    if (row["KPIID"] != DBNull.Value)
                    {
                        kPIID = new Guid(row["KPIID"].ToString());
                    }
                    
                    if (!KPIIDCompetencyHash.ContainsKey(kPIID))
                    {
                        DataTable dt = CompetencyStandard.GetDataTableList(kPIID);
                        dataStr = GetCompetencyDataSource(dt);

                        KPIIDCompetencyHash.Add(kPIID, dt);
                    }
                    else
                    {
                        dataStr = (string)KPIIDCompetencyHash[kPIID];
                    }
                    // The option string goes into the hidden CompetencyLevelSource column of the
                    // same row.
                    row["CompetencyLevelSource"] = dataStr;
                }

                #region  供上级和员工本人查阅,考核的最终结果.注意只有员工能看到自己考核的最终结果
                // Each node's detail data is matched to the objective through ObjectiveID equal to
                // rowkey. A detail row must exist for every objective, because rows[0] throws when
                // the Select finds none.
                foreach (object nodeSetting in _nodeSettingList)
                {
                    object[] objectArr = (object[])nodeSetting;
                    Hashtable item = (Hashtable)objectArr[0];
                    DataTable nodeDetailData = (DataTable)objectArr[1];
                    int type = (int)objectArr[2];
                    DataRow[] rows = nodeDetailData.Select(string.Format("ObjectiveID = '{0}'", row["rowkey"].ToString()));

                    // Only visible columns and value columns are in the map, so hidden settings
                    // stay empty.
                    foreach (DictionaryEntry lsdict in item)
                    {
                        // Summary columns take FSummarize. Point columns take the competency level
                        // ID, the level-score ID or the raw Point depending on mode.
                        if (lsdict.Value.ToString() == "summary")
                        {
                            row[lsdict.Key.ToString()] = rows[0]["FSummarize"];
                        }
                        else if (lsdict.Value.ToString() == "point")
                        {
                            if (KPICategoryAndSendType == "5")
                            {
                                row[lsdict.Key.ToString()] = rows[0]["FCompetencyLevelId"];
                            }
                            else if (LevelScoreType == "1")//等级得分
                            {
                                row[lsdict.Key.ToString()] = rows[0]["LevelScoreID"];
                            }
                            else
                            {
                                row[lsdict.Key.ToString()] = rows[0]["Point"];
                            }
                        }
                        else if (lsdict.Value.ToString() == "value")
                        {
                            // The hidden value column always gets the numeric Point that the
                            // formula uses.
                            row[lsdict.Key.ToString()] = rows[0]["Point"];
                        }
                    }
                }
                #endregion
            }

        }

        private string GetCompetencyDataSource(DataTable dt)
        {

            // Format is "&" then "~Name&ID" per level; two levels A (id a) and B (id b) give
            // "&~A&a~B&b". An empty table gives "&".
            StringBuilder sbComStandardData = new StringBuilder();
            sbComStandardData.Append("&");
            foreach (DataRow row in dt.Rows)
            {
                sbComStandardData.Append("~");
                sbComStandardData.Append(row["LevelName"].ToString());
                sbComStandardData.Append("&");
                sbComStandardData.Append(row["LevelID"].ToString());

            }
            return sbComStandardData.ToString();
        }

        /// <summary>
        /// Fixed ObjectKeyCol keys followed by the appended keys, for example
        /// "IsParent|Flag|rowkey|num|FormulaID|KPIID|IsCanEdit|ObjectiveContent|Node_1_point".
        /// </summary>
        protected string SpreadColHeadKey
        {
            get
            {
                return ObjectKeyCol + _sbSpreadColHeadKey.ToString();
            }
        }

        /// <summary>
        /// 表头标题
        /// </summary>
        protected string SpreadColHeadName
        {
            get
            {
                // StringBuilder.Replace edits the builder in place and returns it, so repeated
                // reads stay the same. Encoded angle brackets are restored, and line breaks are
                // dropped so a title cannot split the pipe list.
                _sbSpreadColHeadName = _sbSpreadColHeadName.Replace("&lt;", "<").Replace("&gt;", ">").Replace("\n", "").Replace("\r", "");

                // Only the first fixed column is given a localized title; the other fixed entries
                // keep their key names as titles.
                return ObjectKeyCol.Replace("IsParent", HRResource.GetResource("分解", "009036041002")) + _sbSpreadColHeadName.ToString();
            }
        }

        /// <summary>
        /// 控件类型
        /// </summary>
        protected string ColHeadType
        {
            get
            {
                return ObjectKeyCol + _sbSpreadColHeadType.ToString();
            }
        }

        /// <summary>
        /// 控件宽度
        /// </summary>
        protected string SpreadColHeadWidth
        {
            get
            {
                // Fixed widths "3.7|2|2|2|2|2|2" line up with the seven ObjectKeyCol entries,
                // followed by the appended widths.
                return ObjectKeyColWidth + _sbSpreadColHeadWidth.ToString();
            }
        }

        /// <summary>
        /// 隐藏列
        /// </summary>
        public string SpreadHiddenCol
        {
            get
            {
                // Every entry starts with "|", so a non-empty builder always starts with one. An
                // empty builder returns an empty string.
                if (_sbSpreadHiddenCol.ToString().StartsWith("|"))
                {
                    return _sbSpreadHiddenCol.ToString().Substring(1);
                }
                return "";
            }
        }

        /// <summary>
        /// 查看结果列格式
        /// </summary>
        protected string SpreadColType
        {
            get
            {
                return ObjectKeyCol + _sbSpreadColHeadType.ToString();
            }
        }

        /// <summary>
        /// 公式
        /// </summary>
        protected string SpreadFormula
        {
            get
            {
                // Turns each ";node|weight|flag" entry into
                // "WeightRow|node_point|node_result|weight". For example,
                // ";Node_1|1.5|True;Node_2|1|False" with WeightRow "ObjectiveWeight" gives
                // "ObjectiveWeight|Node_1_point|Node_1_result|1.5;ObjectiveWeight|Node_2_point|Node_2_result|1".
                if (_sbSpreadFormula.ToString().StartsWith(";"))
                {
                    string strFormula = _sbSpreadFormula.ToString().Substring(1);
                    string[] strNodes = strFormula.Split(';');
                    string strResult = "";
                    string strPost = "_point";
                    for (int i = 0; i < strNodes.Length; i++)
                    {
                        if (strResult != "")
                        {
                            strResult += ";";
                        }
                        // Level-score and competency modes read the hidden numeric "_value" column
                        // instead of the point column, which holds an ID.
                        if (LevelScoreType == "1" || KPICategoryAndSendType == "5")
                        {
                            strPost = "_value";
                        }
                        string[] strFields = strNodes[i].Split('|');
                        // The third field, the scoring flag, is dropped here.
                        strResult = strResult + WeightRow + "|" + strFields[0] + strPost + "|" + strFields[0] + "_result|" + strFields[1];
                    }
                    return strResult;
                }

                return "";
            }
        }

        /// <summary>
        /// 得分制上限分数
        /// </summary>
        protected string SolutionMaxScore
        {
            get
            {
                return AppraiseSolution.SolutionMaxScore.ToString();
            }
        }
        /// <summary>
        /// 所有节点
        /// </summary>
        protected string AllNodes
        {
            get
            {
                // Raw node entries "node|weight|flag" separated by ";", without the leading
                // separator.
                if (_sbSpreadFormula.ToString().StartsWith(";"))
                {
                    return _sbSpreadFormula.ToString().Substring(1);
                }
                return "";
            }
        }

        protected string LevelScoreType
        {
            get
            {
                // Solution enums are exposed as their integer strings. "1" here is level scoring,
                // and "5" in KPICategoryAndSendType is the competency model.
                return ((int)AppraiseSolution.LevelScoreType).ToString();
            }
        }
        protected string ObjectiveWeightType
        {
            get
            {
                // "1" adds the hidden WeightMaxValue column and the max-score form column; "0"
                // shows ObjectiveWeight as a percentage.
                return ((int)AppraiseSolution.ObjectiveWeightType).ToString();
            }
        }

        protected string ScoreOverrun
        {
            get
            {
                return ((int)AppraiseSolution.ScoreOverrun).ToString();
            }
        }


        protected string MaxScore
        {
            get
            {
                return AppraiseSolution.MaxScore.ToString();
            }
        }
        protected string MinScore
        {
            get
            {
                return AppraiseSolution.MiniScore.ToString();
            }
        }
        protected string KPICategoryAndSendType
        {
            get
            {
                return ((int)AppraiseSolution.KPICategoryAndSendType).ToString();
            }
        }

        /// <summary>
        /// 指示结果列是否可编辑
        /// </summary>
        protected int EditDataColumnIndex
        {
            get
            {
                // Kept in ViewState so it survives postbacks, even though Page_Load returns before
                // recomputing it. A missing value reads as -1, meaning no editable node.
                object editColumnIndex = ViewState["EditDataColumnIndex"];
                if (editColumnIndex == null)
                {
                    return -1;
                }
                else
                {
                    return (int)editColumnIndex;
                }
            }
            set
            {
                ViewState["EditDataColumnIndex"] = value;
            }
        }

        /// <summary>
        /// 当前考核人的流程实例ID
        /// </summary>
        protected string ActivityInstanceID
        {
            get
            {
                if (_activityInstance != null)
                {
                    return _activityInstance.Id;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 当前考核人的流程定义ID
        /// </summary>
        protected string ActivityDefinitionID
        {
            get
            {
                if (_activityInstance != null)
                {
                    return _activityInstance.ActivityDefinitionId;
                }
                else
                {
                    return "";
                }
            }
        }
        #region 加载目标考核表单和配置信息

        protected ObjectiveProcInsts ObjectiveProcInsts
        {
            get
            {
                // Null on postbacks, because Page_Load returns before loading it.
                return _objectiveProcInsts;
            }
        }

        private void InitPageFormConfig()
        {
            #region 自由表单

            #region 表格配置

            // The period's configure-item scheme supplies every block, field and column choice
            // below.
            Guid schemeID = AppraisePeriod.ConfigureItemScheme.ID;

            _configTable = GetConfigBySchemeID(schemeID);
            DataView contentConfigDataView = new DataView(_configTable);
            // The scheme must contain a ShowStyle row, because indexing [0] on an empty view
            // throws.
            contentConfigDataView.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", ((int)AppraiseContentType.ShowStyle).ToString(), "ShowStyle");
            FormStyle = contentConfigDataView[0]["FDefinedName"].ToString();
            //只显示配置显示的内容
            contentConfigDataView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)AppraiseContentType.ContentBlock).ToString());

            // Enabled content blocks are processed in table order. Each becomes either an info
            // cell in tbInfo row 1 or a tab in the edit area.
            foreach (DataRowView rowView in contentConfigDataView)
            {
                // A fresh view per block, so each case can filter the config table without
                // affecting the outer loop.
                DataView itemDataView = new DataView(_configTable);
                int isDisplay = (int)rowView["FIsDisplay"];
                switch (rowView["FRefFieldName"].ToString())
                {
                    case "EmpInfoBlock":
                        #region 员工考核信息
                        // Employee info uses the displayed NormalItem rows as its field list, laid
                        // out two per row.
                        KDContainer empInfoContainer = ContainerFactory();
                        itemDataView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)AppraiseContentType.NormalItem).ToString());
                        empInfoContainer.ID = "KDContainerEmpInfo";
                        empInfoContainer.ColTitle = rowView["FDefinedName"].ToString();
                        empInfoContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        empInfoContainer.Controls.Add(GetEmpInfoBlock(itemDataView, AppraisePerformer.ID));
                        PutInfoContainer(empInfoContainer);
                        #endregion

                        break;
                    case "BaseResponsibilityBlock":
                        #region 部门基本职责
                        // Responsibilities are looked up by the period's gather period, not the
                        // period itself.
                        KDContainer baseResponsibilityContainer = ContainerFactory();
                        Guid gatherPeriodID = AppraisePeriod.GatherPeriodID;
                        baseResponsibilityContainer.ColTitle = rowView["FDefinedName"].ToString();
                        baseResponsibilityContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        baseResponsibilityContainer.ID = "KDContainerBaseResponsibility";
                        baseResponsibilityContainer.Controls.Add(GetBaseResponsibilityBlock(gatherPeriodID, AppraisePerformer.ID));
                        PutInfoContainer(baseResponsibilityContainer);
                        #endregion

                        break;
                    case "AppraiseGuideBlock":
                        #region 考核指导

                        KDContainer appraiseGuideContainer = ContainerFactory();
                        itemDataView.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", ((int)AppraiseContentType.AppraiseGuide).ToString(), "FAppraiseGuide");
                        // The scheme must contain the FAppraiseGuide row. Its FIsDisplay decides
                        // whether the guide text is embedded, while the details button is added
                        // either way.
                        string isGuideDisplay = itemDataView[0]["FIsDisplay"].ToString();
                        itemDataView.RowFilter = string.Format("fcode = {0}", ((int)AppraiseContentType.AppraiseGuide).ToString());
                        if (isGuideDisplay == "1")
                        {
                            appraiseGuideContainer.Controls.Add(GetAppraiseGuideBlock(AppraisePeriod));
                        }

                        appraiseGuideContainer.ColTitle = rowView["FDefinedName"].ToString();
                        appraiseGuideContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        appraiseGuideContainer.ID = "KDContainerAppraiseGuid";
                        // The details button runs client-side showAppraiseGuid with the period ID
                        // and no server event.
                        KDIcon kdGuidetitleContainer = new KDIcon();
                        kdGuidetitleContainer.ImagePath = _imgPath;
                        kdGuidetitleContainer.ImageName = "tbtn_text.gif";
                        kdGuidetitleContainer.ShowText = true;
                        kdGuidetitleContainer.Text = HRResource.GetResource("详细信息", "009036041092");
                        kdGuidetitleContainer.ToolTip = HRResource.GetResource("详细信息", "009036041092");
                        kdGuidetitleContainer.EnableServerEvent = false;
                        kdGuidetitleContainer.BehaviorPath = _behaviorPath;
                        kdGuidetitleContainer.ClientEvent = string.Format("showAppraiseGuid(\"{0}\")", AppraisePeriod.Id.ToString());
                        kdGuidetitleContainer.Width = new Unit("80px");
                        appraiseGuideContainer.ToolBars.Add(kdGuidetitleContainer);
                        PutInfoContainer(appraiseGuideContainer);

                        #endregion

                        break;
                    case "AppraiseFormBlock":
                        #region  员工考核评标准

                        KDContainer appraiseFormContainer = ContainerFactory();
                        itemDataView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)AppraiseContentType.AppraiseForm).ToString());
                        // Appends the scheme's form columns to the builders now, ahead of the node
                        // columns GetSpreadDataSource adds later. The returned string is not used.
                        GetAppraiseFormBlock(itemDataView);
                        appraiseFormContainer.ColTitle = rowView["FDefinedName"].ToString();
                        appraiseFormContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        appraiseFormContainer.ID = "KDContainerAppraiseForm";
                        // The grid object created at field initialization is placed here. If no
                        // AppraiseFormBlock is enabled, it is never added to the page.
                        appraiseFormContainer.Controls.Add(KDSpread1);
                        if (FormStyle == "1")
                        {
                            KDIcon kdAppraiseFormTitleContainer = new KDIcon();
                            kdAppraiseFormTitleContainer.ImagePath = _imgPath;
                            kdAppraiseFormTitleContainer.ImageName = "tbtn_collectdetail.gif";
                            kdAppraiseFormTitleContainer.ShowText = true;
                            kdAppraiseFormTitleContainer.Text = HRResource.GetResource("调整高度", "009036041096");
                            kdAppraiseFormTitleContainer.ToolTip = HRResource.GetResource("调整高度", "009036041096");
                            kdAppraiseFormTitleContainer.EnableServerEvent = false;
                            kdAppraiseFormTitleContainer.BehaviorPath = _behaviorPath;
                            kdAppraiseFormTitleContainer.ClientEvent = "f_columnForzen1()";
                            kdAppraiseFormTitleContainer.Width = new Unit("80px");
                            appraiseFormContainer.ToolBars.Add(kdAppraiseFormTitleContainer);
                        }

                        // The column-lock button is always added; the height button only appears
                        // in style "1".
                        KDIcon appraiseForm = new KDIcon();
                        appraiseForm.ImagePath = _imgPath;
                        appraiseForm.ImageName = "tbtn_lock.gif";
                        appraiseForm.ShowText = true;
                        appraiseForm.Text = HRResource.GetResource("锁定列", "009036042387");
                        appraiseForm.ToolTip = HRResource.GetResource("锁定列", "009036042387");
                        appraiseForm.EnableServerEvent = false;
                        appraiseForm.BehaviorPath = _behaviorPath;
                        appraiseForm.ClientEvent = "f_columnForzen()";
                        appraiseForm.Width = new Unit("100px");
                        appraiseFormContainer.ToolBars.Add(appraiseForm);
                        appraiseFormContainer.Height = Unit.Parse("400px");
                        PutEditContainer(appraiseFormContainer);
                        #endregion

                        break;
                    case "WorkPlanSummaryBlock":
                        #region 工作计划总结块

                        KDContainer appraiseSummaryContainer = ContainerFactory();
                        appraiseSummaryContainer.ColTitle = rowView["FDefinedName"].ToString();
                        appraiseSummaryContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        appraiseSummaryContainer.ID = "KDContainerAppraiseSummary";
                        Table periodSummaryTable = new Table();
                        // The hex string is parsed into a 32-bit ARGB value for the background.
                        periodSummaryTable.BackColor = Color.FromArgb(int.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));
                        periodSummaryTable.Width = Unit.Parse("100%");
                        periodSummaryTable.Height = Unit.Parse("95%");
                        periodSummaryTable.CellPadding = 0;
                        periodSummaryTable.CellSpacing = 0;
                        periodSummaryTable.BorderWidth = Unit.Parse("1px");
                        appraiseSummaryContainer.Controls.Add(periodSummaryTable);
                        GetWorkPlanSummaryBlock(schemeID, periodSummaryTable);
                        appraiseSummaryContainer.Height = Unit.Parse("300px");
                        PutEditContainer(appraiseSummaryContainer);

                        #endregion

                        break;
                    case "AppraiseRemarkBlock":
                        #region 备注

                        KDContainer appraiseRemarkContainer = ContainerFactory();
                        HtmlTable remarkTable = new HtmlTable();
                        // Fills the table with one remark row per shown node. It also sets
                        // _isExistTempSave and may set IsAllowRemark.
                        GetAppraiseRemarkBlock(AppraisePerformer.ID, AppraisePeriod.Id, remarkTable);
                        remarkTable.Width = "99%px";
                        appraiseRemarkContainer.Controls.Add(remarkTable);
                        appraiseRemarkContainer.ColTitle = rowView["FDefinedName"].ToString();
                        appraiseRemarkContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        appraiseRemarkContainer.ID = "KDContainerAppraiseRemark";
                        appraiseRemarkContainer.Height = Unit.Parse("150px");
                        PutEditContainer(appraiseRemarkContainer);

                        #endregion

                        break;

                    case "AppraiseLevelBlock":
                        // In competency mode the level block is skipped; continue inside the
                        // switch moves the foreach to the next block.
                        if (KPICategoryAndSendType == "5")  // 能力模型时，不显示'考核等级'等内容
                        {
                            continue;
                        }
                        #region 考核等级

                        KDContainer appraiseLevelContainer = ContainerFactory();
                        itemDataView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)AppraiseContentType.AppraiseLevel).ToString());
                        appraiseLevelContainer.Controls.Add(GetAppraiseLevelBlock(itemDataView, AppraisePeriod, AppraisePerformer.ID));
                        appraiseLevelContainer.ColTitle = rowView["FDefinedName"].ToString();
                        appraiseLevelContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        appraiseLevelContainer.ID = "KDContainerAppraiseLevel";
                        appraiseLevelContainer.Height = Unit.Parse("150px");
                        PutEditContainer(appraiseLevelContainer);

                        #endregion
                        break;
                    case "ViewConfirmBlock":
                        #region 结果浏览确认块

                        KDContainer viewConfirmContainer = ContainerFactory();
                        viewConfirmContainer.ColTitle = rowView["FDefinedName"].ToString();
                        viewConfirmContainer.ExpTitle = rowView["FDefinedName"].ToString();
                        viewConfirmContainer.ID = "ViewConfirmBlock";
                        // The hidden input is filled with the confirm XML by GetViewConfirmBlock
                        // and placed next to the table.
                        HtmlInputHidden controlHidden = new HtmlInputHidden();
                        viewConfirmContainer.Controls.Add(GetViewConfirmBlock(schemeID, controlHidden));
                        viewConfirmContainer.Controls.Add(controlHidden);
                        viewConfirmContainer.Height = Unit.Parse("300px");
                        PutEditContainer(viewConfirmContainer);

                        #endregion
                        break;

                    default:
                        // Unknown block names still get an empty tab titled from the
                        // configuration.
                        KDContainer kdContainerEx = ContainerFactory();
                        kdContainerEx.ColTitle = rowView["FDefinedName"].ToString();
                        kdContainerEx.ExpTitle = rowView["FDefinedName"].ToString();
                        kdContainerEx.ID = "KDContainerex";
                        kdContainerEx.Height = Unit.Parse("150px");
                        PutEditContainer(kdContainerEx);
                        break;
                }
            }

            //根据实际生成内容情况再定主界面的各行的高度
            string strCount = tbInfo.Rows[1].Cells.Count.ToString();
            // Rows 0 and 2 span as many columns as there are info containers in row 1. With no
            // info blocks the span is "0".
            tbInfo.Rows[0].Cells[0].Attributes.Add("colSpan", strCount);
            tbInfo.Rows[2].Cells[0].Attributes.Add("colSpan", strCount);

            #endregion

            #endregion
        }

        /// <summary>
        /// 生成KDContainer
        /// </summary>
        /// <returns></returns>
        private KDContainer ContainerFactory()
        {
            // Common paths and widths for every block container. Callers set ID, titles and
            // height.
            KDContainer container = new KDContainer();
            container.BehaviorPath = "../workflow/Behaviors/";
            container.ImagesPath = "../workflow/images/";
            container.Width = Unit.Parse("100%");
            container.TitleWidth = Unit.Parse("200px");
            return container;
        }

        /// <summary>
        /// 把考核信息的每个块放置到Panel中
        /// </summary>
        /// <param name="container"></param>
        private void PutInfoContainer(KDContainer container)
        {
            TableCell cell = new TableCell();
            // Any height set by the caller is overwritten; info cells are always 150px high.
            container.Height = Unit.Parse("150px");
            cell.Controls.Add(container);
            tbInfo.Rows[1].Width = Unit.Parse("30%");
            tbInfo.Rows[1].Cells.Add(cell);
        }

        /// <summary>
        /// 把操作区内容加入的操作区panel
        /// </summary>
        /// <param name="container"></param>
        private void PutEditContainer(KDContainer container)
        {

            int tabCount = KDTabStrip1.Items.Count;
            // Tab position is half of the item count minus one, rounded toward zero: 0 items give
            // 0, 3 give 1, 5 give 2.
            int ieIndex = (tabCount - 1) / 2;
            container.Style.Add("margin-top", "5px");
            KDTabStrip1.AddItem(ieIndex, container.ColTitle);
            // The new tab's ID is set through Items[tabCount], which relies on the strip holding
            // the new item at that index after AddItem.
            KDTabStrip1.Items[tabCount].ID = container.ID;
            EditInfo.Controls.Add(container);
        }

        private string GetFieldHtml(string fieldName, string fieldValue)
        {
            // Line breaks in the label become literal "\n" and "\r", and single quotes are
            // doubled. The value is HTML-encoded, and an empty label or value renders as a
            // non-breaking space.
            fieldName = fieldName.Replace("\n", "\\n").Replace("\r", "\\r");
            string tempHtml = "<td width=15% class = \"infoTh\">{0}</td><td width=35% class = \"infoTd\">{1}</td>";
            return string.Format(tempHtml, fieldName == string.Empty ? "&nbsp;" : fieldName.Replace("'", "''"), fieldValue == string.Empty ? "&nbsp;" : HttpUtility.HtmlEncode(fieldValue));
        }

        /// <summary>
        /// 员工考核信息
        /// </summary>
        /// <param name="contentConfig"></param>
        /// <param name="empID"></param>
        /// <returns></returns>
        private Control GetEmpInfoBlock(DataView contentConfig, Guid empID)
        {
            DataTable dataTable = GetEmpInfo(empID);
            // Fields are laid out two per row, so 5 configured fields give 3 rows and 6 slots; the
            // sixth slot is padded with blank cells.
            int rows = (int)Math.Ceiling(contentConfig.Count / 2d);
            string info = "";
            for (int i = 0; i < rows * 2; i++)
            {
                // A new row opens at every even slot, and the previous row is closed before it.
                if (i == 0)
                {
                    info += "<tr  height = 20px>";
                }
                else if (i % 2 == 0)
                {
                    info += "</tr><tr  height = 20px>";
                }
                if (i < contentConfig.Count)
                {
                    string fieldName = contentConfig[i].Row["FDefinedName"].ToString() + ":";
                    string refFieldName = contentConfig[i].Row["FRefFieldName"].ToString();
                    string fieldValue = "";
                    //直接上级
                    if (refFieldName.ToLower() == "directsuperior")
                    {
                        // The direct superior is found through the performer's primary position:
                        // the names on its higher-up position. It is empty when there is no
                        // higher-up.
                        Employee employee = Employee.GetEmployee(empID);
                        Position superior = Position.GetPosition(employee.PrimaryPosition.ID).HigherUp;
                        fieldValue = superior == null ? string.Empty : Position.GetEmpNameByPositionID(superior.ID);
                    }
                    else
                    {
                        // Reads the field named by FRefFieldName from the first employee-info row.
                        // That column must exist in the returned table.
                        object fieldValueObj = dataTable.Rows[0][contentConfig[i].Row["FRefFieldName"].ToString()];
                        if (fieldValueObj == null)
                        {
                            fieldValue = string.Empty;
                        }
                        else if (fieldValueObj.GetType() == Type.GetType("System.DateTime"))
                        {
                            // A DBNull value falls through to the last branch, whose ToString
                            // gives an empty string.
                            fieldValue = ((DateTime)fieldValueObj).ToShortDateString();
                        }
                        else
                        {
                            fieldValue = fieldValueObj.ToString();
                        }
                    }
                    info += GetFieldHtml(fieldName, fieldValue);
                }
                else
                {
                    info += GetFieldHtml(string.Empty, string.Empty);
                }
            }
            info += "</tr>";
            Literal empLiteral = new Literal();
            // All HTML is concatenated and emitted as one literal table.
            empLiteral.Text = "<table width=\"100%\" class = \"infoEmpTable\" cellpadding=0 cellspacing=3 >" + info + "</table>";
            return empLiteral;
        }

        private DataTable GetEmpInfo(Guid empID)
        {
            return APConfigureItemObjective.GetEmpInfoForCustom(empID);
        }

        private Control GetBaseResponsibilityBlock(Guid gatherPeriodID, Guid empID)
        {
            string content = "";

            // Responsibilities are looked up for the performer and the gather period. With none
            // found, the textarea is empty.
            ObjectiveBaseFunction baseFunction = ObjectiveBaseFunction.GetBaseFunction(empID, gatherPeriodID);
            if (baseFunction != null)
            {
                // Carriage returns and line feeds are turned into the two-character text "\r" and
                // "\n" before HTML encoding, so the read-only textarea shows them as text.
                content = HttpUtility.HtmlEncode(baseFunction.Contents.Replace("\r", "\\r").Replace("\n", "\\n"));
            }
            string tempHtml = "<textarea  name=txtActor readonly=readonly class = baseresponsibilitytextarea >{0}</textarea>";
            Literal baseResponsibilityLiteral = new Literal();
            baseResponsibilityLiteral.Text = string.Format(tempHtml, content);
            return baseResponsibilityLiteral;
        }


        private Control GetAppraiseGuideBlock(Period period)
        {
            Literal appraiseForm = new Literal();
            // The guide text is inserted unencoded, followed by links to its attachments.
            appraiseForm.Text = GetAppraiseGuideInfo(period) + "<br>" + GetAttachmentFile(period.Id);
            return appraiseForm;
        }

        private string GetAppraiseGuideInfo(Period period)
        {
            string content = period.AppriaseGuide;
            return content;
        }

        private string GetAttachmentFile(Guid periodID)
        {
            // Attachments are stored under the source type "AppGuideAttachment" with the period ID
            // as key.
            DataTable data = PubAttachmentFile.GetListBySourceId("AppGuideAttachment", periodID.ToString());
            StringBuilder fileStr = new StringBuilder();
            string tempFileStr = "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" href=javascript:GOTO(\"{0}\")>{1}</a>";
            short i = 0;
            foreach (DataRow row in data.Rows)
            {
                i++;
                // At most two links are shown; a third attachment adds "..." and stops the loop,
                // so 5 attachments give 2 links and "...".
                if (i > 2)
                {
                    fileStr.Append("...");
                    break;
                }
                fileStr.Append("<br>");
                // The file ID goes into the client GOTO call, and the file name is HTML-encoded.
                fileStr.Append(string.Format(tempFileStr, row["FID"].ToString(), HttpUtility.HtmlEncode(row["FFileName"].ToString())));
            }

            return fileStr.ToString();
        }

        /// <summary>
        /// 考核表
        /// </summary>
        /// <param name="contentConfigDataView"></param>
        private string GetAppraiseFormBlock(DataView contentConfigDataView)
        {
            string useWeight = ObjectiveWeightType;
            short colIndex = 0;
            #region 表格列头处理
            foreach (DataRowView contentConfig in contentConfigDataView)
            {
                // Weight mode "1" drops the ObjectiveWeight field, and mode "0" drops
                // ObjectiveMaxScore, so only one weight-related column appears.
                if (useWeight == "1" && contentConfig["FRefFieldName"].ToString() == "ObjectiveWeight")
                {
                    continue;
                }
                if (useWeight == "0" && contentConfig["FRefFieldName"].ToString() == "ObjectiveMaxScore")
                {
                    continue;
                }
                if (contentConfig["FRefFieldName"].ToString() == "ObjectiveMaxScore")
                {
                    // The max-score field is bound to the ObjectiveWeight key as a number, with
                    // the max-score title.
                    _sbSpreadColHeadKey.Append("|ObjectiveWeight");
                    _sbSpreadColHeadName.Append("|" + contentConfig["FDefinedName"].ToString());
                    _sbSpreadColHeadType.Append("|ObjectiveWeight=Number");
                    _sbSpreadColHeadWidth.Append("|10");
                }
                else if (contentConfig["FRefFieldName"].ToString() == "ObjectiveWeight")
                {
                    // The plain weight field is shown as a percentage.
                    _sbSpreadColHeadKey.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadName.Append("|" + contentConfig["FDefinedName"].ToString());
                    _sbSpreadColHeadType.Append("|" + contentConfig["FRefFieldName"].ToString() + "=Percent");
                    _sbSpreadColHeadWidth.Append("|10");
                }
                else if (contentConfig["FRefFieldName"].ToString() == "ObjectiveSumScore")
                {
                    // KPID分解的权重和的处理
                    _isNeedAddObjectiveSumScoreColumm = true;
                    // The sum-score column is only noted here with its title; Page_Load appends it
                    // after the node columns. The continue skips the colIndex count.
                    _specialCloumn = contentConfig["FDefinedName"].ToString();
                    continue;
                }
                else if (contentConfig["FRefFieldName"].ToString() == "ObjectiveStartDate" || contentConfig["FRefFieldName"].ToString() == "ObjectiveFinishDate")
                {
                    // Start and finish dates use the Date cell type.
                    _sbSpreadColHeadKey.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadName.Append("|" + contentConfig["FDefinedName"].ToString());
                    _sbSpreadColHeadType.Append("|" + contentConfig["FRefFieldName"].ToString() + "=Date");
                    _sbSpreadColHeadWidth.Append("|10");
                }
                else if (contentConfig["FRefFieldName"].ToString() == "ObjectiveComment")
                {
                    _sbSpreadColHeadKey.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadName.Append("|" + contentConfig["FDefinedName"].ToString());
                    _sbSpreadColHeadType.Append("|" + contentConfig["FRefFieldName"].ToString());
                    // Comment and content columns are wider (35 and 30) than the default 10.
                    _sbSpreadColHeadWidth.Append("|35");
                }
                else if (contentConfig["FRefFieldName"].ToString() == "ObjectiveContent")
                {
                    _sbSpreadColHeadKey.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadName.Append("|" + contentConfig["FDefinedName"].ToString());
                    _sbSpreadColHeadType.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadWidth.Append("|30");
                }
                else if (contentConfig["FRefFieldName"].ToString() == "ProcessSummary" || contentConfig["FRefFieldName"].ToString() == "ProcessAppraise" || contentConfig["FRefFieldName"].ToString() == "ProcessGrade")
                {
                    _sbSpreadColHeadKey.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadName.Append("|" + contentConfig["FDefinedName"].ToString());
                    _sbSpreadColHeadType.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadWidth.Append("|18");
                }
                else
                {
                    _sbSpreadColHeadKey.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadName.Append("|" + contentConfig["FDefinedName"].ToString());
                    _sbSpreadColHeadType.Append("|" + contentConfig["FRefFieldName"].ToString());
                    _sbSpreadColHeadWidth.Append("|10");
                }
                // Counts every emitted column, which excludes the skipped weight entry and the
                // sum-score entry.
                colIndex++;
            }

            ObjectColCount = colIndex.ToString();

            #endregion
            return "AppraiseFormBlock";
        }

        private string GetWorkPlanSummaryBlock(Guid schemeID, Table periodSummaryTable)
        {
            // The performer's saved summary of type 0 wins. Otherwise the scheme's template
            // structure is used, and it is assumed to exist.
            PeriodSummary periodSummary = PeriodSummary.GetPeriodSummary(AppraisePerformer.ID, AppraisePeriod.Id, 0);
            if (periodSummary != null)
            {
                hdPeriodSummaryData.Value = periodSummary.Summary;
            }
            else
            {
                APConfigurePeriodSummary configPeriodSummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, 0);
                hdPeriodSummaryData.Value = configPeriodSummary.PeriodSummaryStruct;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(hdPeriodSummaryData.Value);
            // The XML must contain scheme/Col with a pipe-separated header. Rows come from
            // scheme/Rows/Row; Permission and RowsB are optional.
            string strHeader = doc.SelectSingleNode("scheme/Col").InnerXml;
            BuildPeriodSummaryHeader(strHeader, periodSummaryTable);
            XmlNodeList rows = doc.SelectNodes("scheme/Rows/Row");
            XmlNode permissionNode = doc.SelectSingleNode("scheme/Permission");
            XmlNode rowsBNode = doc.SelectSingleNode("scheme/RowsB");
            ShowPeriodSummaryData(rows, strHeader, permissionNode, periodSummaryTable, rowsBNode);
            return "WorkPlanSummaryBlock";
        }

        private void BuildPeriodSummaryHeader(string header, Table periodSummaryTable)
        {
            TableRow tbRow = new TableRow();
            tbRow.Height = new Unit("28px");
            char[] split = new char[] { '|' };
            // Header labels "info" or empty render as two spaces.
            string[] headers = header.Split(split);
            for (int i = 0; i < headers.Length; i++)
            {
                if (headers[i] == "info")
                {
                    headers[i] = "  ";
                }
                if (headers[i] == "")
                {
                    headers[i] = "  ";
                }
            }
            AddCells(tbRow, headers);
            periodSummaryTable.Rows.Add(tbRow);
        }

        private void AddCells(TableRow tbRow, string[] cellNames)
        {
            foreach (string cellName in cellNames)
            {
                // The first cell gets 15% and the rest share 85% by integer division, so four
                // cells give 85 / 3 = 28% each.
                TableCell tbCell = new TableCell();
                tbCell.BorderWidth = new Unit("1px");
                tbCell.Attributes.Add("Align", "center");
                tbCell.Attributes.Add("NoWrap", "true");
                if (cellName == cellNames[0])
                {
                    tbCell.Width = Unit.Percentage(15);
                }
                else if (cellNames.Length > 1)
                {
                    tbCell.Width = Unit.Percentage(85 / (cellNames.Length - 1));
                }
                tbCell.Text = cellName;
                tbRow.Cells.Add(tbCell);
            }
        }
        private void ShowPeriodSummaryData(XmlNodeList periodSummaryNodes, string sHeader, XmlNode permissionNode, Table periodSummaryTable, XmlNode rowsBNode)
        {
            // Row numbers are 1-based and match the id attributes used in RowsB.
            int rowNumber = 1;
            foreach (XmlNode row in periodSummaryNodes)
            {
                TableRow tbRow = new TableRow();
                char[] split = new char[] { '|' };
                // Each Row's text is pipe-separated; the first value is the row label and the rest
                // are editable cells under the matching headers.
                string[] strvalues = row.InnerXml.Split(split);
                string[] strHeaders = sHeader.Split(split);
                TableCell tbCell = new TableCell();
                tbCell.BorderWidth = new Unit("1px");
                tbCell.Text = strvalues[0];
                tbRow.Cells.Add(tbCell);
                // Without a Permission node, the single empty entry means no per-column
                // permission.
                string[] strPermissionArr = new string[] { "" };
                if (permissionNode != null)
                {
                    strPermissionArr = permissionNode.InnerXml.Split(split);
                }
                for (int i = 1; i < strvalues.Length; i++)
                {
                    //1 行、列都可以 2 行能编辑,列不能编辑 3 列能编辑，行不能编辑
                    string viewState = "1";
                    // backupValue is the cell's value saved in RowsB, passed to the client
                    // alongside the visible text.
                    string backupValue = "";
                    if (rowsBNode != null)
                    {
                        // RowsB may hold per-cell settings for this row number and column.
                        XmlNode cellNode = GetCellNodeInfo(rowsBNode, rowNumber, i);
                        if (cellNode != null)
                        {
                            XmlNode tempNode = GetElementInfo(cellNode, "SaveMode");

                            //如果此栏由上级填写保存
                            if (tempNode != null)
                            {
                                // The operator attribute must be present on SaveMode.
                                string saveOperator = tempNode.Attributes["operator"].Value;
                                string tempNodeValue = tempNode.InnerText;
                                if (tempNodeValue == "0")
                                {
                                    //综合性自评，目标没有上级评分
                                    //如果编辑综合性自评的栏是和【保存人】相同，视图应该设置为可以编辑的，
                                    //否则是只读的
                                    if (((IsSelf != "2") && (saveOperator == "2")) || ((IsSelf != "1") && (saveOperator == "1")))
                                    {
                                        // With SaveMode "0", a cell saved by the other party is
                                        // shown as a placeholder message instead of its data. For
                                        // example, a performer (IsSelf "1") viewing an operator
                                        // "2" cell; with IsSelf "0" both kinds are replaced.
                                        viewState = "0";
                                    }
                                }
                            }
                            tempNode = GetElementInfo(cellNode, "Value");
                            if (tempNode != null)
                            {
                                backupValue = tempNode.InnerText;
                            }
                        }
                    }
                    if (strPermissionArr[0] == "")
                    {
                        tbRow.Cells.Add(GetInputCell(rowNumber.ToString(), strHeaders[i], "", strvalues[i], viewState, backupValue));
                    }
                    else
                    {
                        // With a Permission node, its i-th entry must exist for every value
                        // column.
                        tbRow.Cells.Add(GetInputCell(rowNumber.ToString(), strHeaders[i], strPermissionArr[i], strvalues[i], viewState, backupValue));
                    }
                }

                periodSummaryTable.Rows.Add(tbRow);
                rowNumber++;
            }
        }

        private XmlNode GetCellNodeInfo(XmlNode rootNode, int row, int col)
        {
            // The XPath is absolute from the document root, so rootNode only identifies the
            // document. Row and column ids are 1-based.
            string xPath = "/scheme/RowsB/Row[@id='" + row + "']/Col[@id='" + col + "']";
            XmlNode node = rootNode.SelectSingleNode(xPath);
            return node;
        }

        private XmlNode GetElementInfo(XmlNode parentNode, string element)
        {
            string xPath = element;
            XmlNode node = parentNode.SelectSingleNode(xPath);
            return node;
        }

        private TableCell GetInputCell(string rowNumber, string fieldName, string permission, string dataText, string canBeView, string backupValue)
        {
            TableCell tbCell = new TableCell();
            tbCell.BorderWidth = new Unit("1px");
            TextBox tx = new TextBox();
            tx.CssClass = "textArea";
            // IDs combine the header and row number, for example "Plan_2", so header texts must be
            // distinct for unique IDs.
            tx.ID = fieldName + "_" + rowNumber;
            tx.TextMode = TextBoxMode.MultiLine;
            if (canBeView == "0")
            {
                tx.Text = HRResource.GetResource("该项内容目前是暂存状态，所填写内容将不会被保存！", "009036041076");
            }
            else
            {
                tx.Text = dataText;
            }
            tx.Width = Unit.Percentage(99);
            tx.Height = Unit.Percentage(100);
            tx.Attributes["onkeydown"] = "javascript:f_disableShift220();";
            // canbeview and backupvalue pass the placeholder state and the saved value to client
            // script.
            tx.Attributes["canbeview"] = canBeView;
            tx.Attributes["backupvalue"] = backupValue;

            // Permission "2" cells are editable only by a superior and permission "1" cells only
            // by the performer. A viewer with IsSelf "0" can edit neither.
            if ((IsSelf != "2") && (permission == "2"))
            {
                tx.ReadOnly = true;
            }
            if ((IsSelf != "1") && (permission == "1"))
            {
                tx.ReadOnly = true;
            }
            bool readOnly = false;
            // A ReadOnly query value of "true", in any case, or the absence of an editable node
            // makes every cell read-only.
            if ((Request["ReadOnly"] != null) && (Request["ReadOnly"].Length != 0))
            {
                string tempValue = Request["ReadOnly"].ToLower();
                readOnly = (tempValue == "true");
            }
            if (readOnly || Status == -1)
            {
                tx.ReadOnly = true;
            }
            tbCell.Wrap = false;
            tbCell.Controls.Add(tx);
            return tbCell;
        }

        private DataTable GetAppraiseLevelInfo(Guid periodID, Guid empID)
        {
            return APConfigureItemObjective.GetAppraiseLevelInfoForCustom(periodID, empID);
        }

        private string GetAppraiseLevelControl(string id, DataTable dataTable, string selectValue)
        {
            // The select always starts with an empty option; the row whose ID equals selectValue
            // is marked selected.
            string temp = "<select id=\"{0}\"  name=\"select\" style=\"width:100%\" size=\"1\"><option value=\"\"></option>{1}</select>";
            StringBuilder options = new StringBuilder();
            foreach (DataRow row in dataTable.Rows)
            {
                if (selectValue == row["ID"].ToString())
                {
                    options.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>", row["ID"].ToString(), row["Name"].ToString()));
                }
                else
                {
                    options.Append(string.Format("<option value=\"{0}\" >{1}</option>", row["ID"].ToString(), row["Name"].ToString()));
                }
            }
            return string.Format(temp, id, options.ToString());
        }
        /// <summary>
        ///
        /// </summary>
        /// <param name="controlStatus">0 可修改， 1 不可修改</param>
        /// <param name="id"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private string GetTextBoxHtml(short controlStatus, string id, string defaultValue)
        {
            string temp = "";
            // Status 0 renders an editable box, status 1 a read-only box with the value, and any
            // other status a read-only box with the value left out.
            if (controlStatus == 0)
            {
                temp = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\"  class = \"kdtext\" shiftkeyvalue = 52 style=\"width:100%\"/>", id, HttpUtility.HtmlAttributeEncode(defaultValue));
            }
            else if (controlStatus == 1)
            {
                temp = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext\" readonly style=\"width:100%\"/>", id, HttpUtility.HtmlAttributeEncode(defaultValue));
            }
            else
            {
                temp = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext\" readonly style=\"width:100%\"/>", id, "");
            }
            return temp;

        }

        private string GetAppraiseLevelTableTr(string fieldName, string fieldValue)
        {
            fieldName = fieldName.Replace("\n", "\\n").Replace("\r", "\\r");
            string tempHtml = "<tr><td width=20% class = \"infoTh\">{0}</td><td  width=80%>{1}</td></tr>";
            // The label is not HTML-encoded, and the value cell takes the control HTML unchanged.
            return string.Format(tempHtml, fieldName == string.Empty ? "&nbsp;" : fieldName, fieldValue);
        }

        private Control GetAppraiseLevelBlock(DataView configView, Period period, Guid empID)
        {
            // The level-info table must have a first row, because every field branch reads
            // Rows[0].
            DataTable dataTable = GetAppraiseLevelInfo(period.Id, empID);
            StringBuilder info = new StringBuilder();
            bool readOnly = false;
            if ((Request["ReadOnly"] != null) && (Request["ReadOnly"].Length != 0))
            {
                string tempValue = Request["ReadOnly"].ToLower();
                readOnly = (tempValue == "true");
            }

            foreach (DataRowView rowView in configView)
            {
                string refFieldName = rowView.Row["FRefFieldName"].ToString();
                string fieldValueHtml = "";
                string fieldValue = "";
                string id = "";
                #region 处理'自我考核','上级考核','确认日期'及具体信息

                if (refFieldName == "AppraiseLevel")
                {
                    id = dataTable.Rows[0]["appraiseLevelID"] == DBNull.Value ? "" : dataTable.Rows[0]["appraiseLevelID"].ToString();
                    fieldValue = dataTable.Rows[0]["appraiseLevel"] == DBNull.Value ? "" : dataTable.Rows[0]["appraiseLevel"].ToString();
                    #region 先判断'是否允许考核人设置考核等级'这个配置是否生效
                    // This local copy shadows the field, so the computer-decided mode can turn it
                    // off without changing the page's flag.
                    bool IsSetAppraiseLevel = this.IsSetAppraiseLevel;
                    if (AppraiseSolution.AppraiseLevelConfirmMode == AppraiseLevelConfirmModeEnum.Computer)//如果采取计算机确定的方式
                    {
                        IsSetAppraiseLevel = false;
                    }
                    #endregion
                    bool isCheckLevelRight = IsCheckLevelRight;

                    #region 用来判断是否可以设置考核等级
                    short controlStatus = 0;

                    #region 部分判断是否可以设置考核等级
                    // With the level-right check off, only the node's SetLevelMan attribute
                    // decides: 0 for editable, 1 for read-only.
                    if (isCheckLevelRight == false)
                    {
                        // 点击结果确认时不需要做任何结果判断
                        if (IsSetAppraiseLevel)
                        {
                            controlStatus = 0;
                        }
                        else
                        {
                            controlStatus = 1;
                        }
                    }
                    else
                    {
                        DataTable tempDataTable = Solution.GetSolutionLevelRight((int)AppraiseSolution.ExamType);
                        // A level-right row for this solution, for this performer or with no
                        // performer, removes the value entirely (status 2).
                        DataRow[] drows = tempDataTable.Select(string.Format("(solutionid='{0}' and performerid='{1}') or (solutionid='{0}' And performerid is null)", AppraiseSolution.Id.ToString(), AppraisePerformer.ID.ToString()));
                        if (tempDataTable.Rows.Count > 0 && drows.Length > 0)
                        {
                            controlStatus = 2;
                        }
                        else if (IsSetAppraiseLevel)
                        {
                            controlStatus = 0;
                        }
                        else
                        {
                            controlStatus = 1;
                        }
                    }

                    #endregion

                    #region 如果视图状态的限制
                    // An editable state is downgraded to read-only on a ReadOnly request or when
                    // no node is editable.
                    if (controlStatus == 0)
                    {
                        if (readOnly || Status == -1)
                        {
                            controlStatus = 1;
                        }
                    }
                    #endregion
                    #region 转化状态
                    // While no node is editable and a node is still in progress, the value is
                    // hidden whatever the earlier result.
                    if (EditDataColumnIndex == -1 && _isExistTempSave)
                    {
                        controlStatus = 2;
                    }
                    #endregion

                    #endregion
                    if (controlStatus == 0)
                    {
                        // For example, with the check on, no level-right row, SetLevelMan true,
                        // Status 3 and no ReadOnly flag, status stays 0, and Choose mode shows the
                        // select box.
                        if (AppraiseSolution.AppraiseLevelInputMode == AppraiseLevelInputModeEnum.Choose)
                        {
                            fieldValueHtml = GetAppraiseLevelControl("AppraiseSelectBox", LevelScore.List(period.Solution.AppraiseLevelGroupId), id);
                        }
                        else
                        {
                            fieldValueHtml = GetTextBoxHtml(0, "AppraiseTextBox", fieldValue);
                        }
                    }
                    else if (controlStatus == 1)
                    {
                        fieldValueHtml = GetTextBoxHtml(1, "AppraiseTextBox", fieldValue);
                    }
                    else
                    {
                        fieldValueHtml = GetTextBoxHtml(2, "AppraiseTextBox", fieldValue);
                    }
                }
                else if (refFieldName == "FSelfAffirm")
                {
                    fieldValue = dataTable.Rows[0]["FSelfconfirm"] == DBNull.Value ? "" : dataTable.Rows[0]["FSelfconfirm"].ToString();
                    // Self confirmation is editable only by the performer on an editable node.
                    if (IsSelf == "1" && !readOnly && Status != -1)
                    {
                        fieldValueHtml = GetTextBoxHtml(0, "SelfAffirmTextBox", fieldValue);
                    }
                    else
                    {
                        fieldValueHtml = GetTextBoxHtml(1, "SelfAffirmTextBox", fieldValue);
                    }
                }
                else if (refFieldName == "FSuperiorAffirm")
                {
                    fieldValue = dataTable.Rows[0]["FSuperiorconfirm"] == DBNull.Value ? "" : dataTable.Rows[0]["FSuperiorconfirm"].ToString();
                    // Superior confirmation is editable only by a non-performer on an editable
                    // node.
                    if (IsSelf == "2" && !readOnly && Status != -1)
                    {
                        fieldValueHtml = GetTextBoxHtml(0, "SuperiorAffirmTextBox", fieldValue);
                    }
                    else
                    {
                        fieldValueHtml = GetTextBoxHtml(1, "SuperiorAffirmTextBox", fieldValue);
                    }
                }
                else
                {
                    // Any other field is treated as the confirm date, which either party can edit
                    // on an editable node.
                    fieldValue = dataTable.Rows[0]["FConfirmdate"] == DBNull.Value ? "" : dataTable.Rows[0]["FConfirmdate"].ToString();
                    if (!readOnly && Status != -1)
                    {
                        fieldValueHtml = GetTextBoxHtml(0, "ConfirmdateTextBox", fieldValue);
                    }
                    else
                    {
                        fieldValueHtml = GetTextBoxHtml(1, "ConfirmdateTextBox", fieldValue);
                    }
                }

                #endregion
                info.Append(GetAppraiseLevelTableTr(rowView.Row["FDefinedName"].ToString(), fieldValueHtml));
            }
            Literal selfAppraise = new Literal();
            // The table id lets client script find the level block.
            selfAppraise.Text = string.Format("<table id =AppraiseLevelBlock class = \"infoLevelTable\" cellpadding=0 cellspacing=3>{0}</table>", info.ToString());
            return selfAppraise;
        }
        #endregion

        #region 流程日志
        /// <summary>
        ///  获取本人于之前所有处理过的节点InstID信息
        /// </summary>
        private void PriorActivityInfo()
        {
            // Both values are reset so a second call, from InitRemarkControl, starts clean.
            _priorActivityId = Guid.Empty;
            _curentIndex = 0;
            Employee emp = CurrentEmployee;
            Guid empId = emp.ID;
            if (EditDataColumnIndex != -1)
            {
                // In edit mode the prior activity is the editable node's own, and _curentIndex
                // stays 0.
                foreach (ObjectiveActivityInsts item in _allObjectiveProcActivityInst)
                {
                    if (item.LocationIndex == EditDataColumnIndex)
                    {
                        _priorActivityId = item.PriorActivityId;
                        break;
                    }
                }
            }
            else
            {
                foreach (ObjectiveActivityInsts item in _allObjectiveProcActivityInst)
                {
                    // Otherwise the first activity the user took part in sets the prior ID and its
                    // 1-based position. With no such activity, _curentIndex ends at the list
                    // length and the prior ID stays empty.
                    _curentIndex++;
                    if (item.ActivityParticipantEmId == empId)
                    {
                        _priorActivityId = item.PriorActivityId;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 计算之前处理过的节点信息及暂存状态
        /// </summary>
        private void InitPriorActivityState()
        {
            _isExistTempSave = false;
            // Without workflow control there is no temp-save state.
            if (AppraiseSolution.WorkflowControlType == WorkflowControlEnum.CloseControl)
            {
                return;
            }
            PriorActivityInfo();
            // In edit mode the flag stays false.
            if (EditDataColumnIndex != -1)
            {
                return;
            }
            int activityNum = 0;
            // Uses the same display rule as GetSpreadDataSource. A Doing node sets the flag and a
            // later displayed completed node clears it, so [End, Doing] gives true while [Doing,
            // End] gives false.
            foreach (ObjectiveActivityInsts item in _allObjectiveProcActivityInst)
            {
                activityNum++;
                if (item.Status == ObjectiveActivityType.End || item.Status == ObjectiveActivityType.CancelApprove)
                {
                    if (_priorActivityId != item.PriorActivityId || _curentIndex == activityNum)
                    {
                        _isExistTempSave = false;
                    }
                }
                if (item.Status == ObjectiveActivityType.Doing)
                {
                    _isExistTempSave = true;
                }
            }
        }

        /// <summary>
        /// 获取一个结果HTML
        /// </summary>
        /// <param name="isEditing"></param>
        /// <param name="title"></param>
        /// <param name="actorId"></param>
        /// <param name="content"></param>
        /// <param name="isDisplayTitle"></param>
        /// <param name="remarkControl"></param>
        /// <returns></returns>
        private HtmlTableRow MakeRemarkRow(bool isEditing, string title, Guid actorId, string content, bool isDisplayTitle, HtmlTextArea remarkControl)
        {
            HtmlTableRow tableRow = new HtmlTableRow();
            HtmlTableCell mainCell = new HtmlTableCell();
            mainCell.ColSpan = 5;
            HtmlTableRow titleRow, textRow;
            HtmlTableCell titleCell, blankCell, textCell;
            HtmlTextArea textArea;
            HtmlTable table = new HtmlTable();
            titleRow = new HtmlTableRow();
            textRow = new HtmlTableRow();
            titleCell = new HtmlTableCell();
            blankCell = new HtmlTableCell();
            textCell = new HtmlTableCell();

            // Editing rows reuse the shared control whose ID is "remark". Read-only rows get a new
            // text area.
            if (isEditing)
            {
                textArea = remarkControl;
            }
            else
            {
                textArea = new HtmlTextArea();
            }
            // The text area is 6 rows high and spans both title cells.
            textArea.Rows = 6;
            textCell.Controls.Add(textArea);

            table.Rows.Add(titleRow);
            titleRow.Cells.Add(titleCell);
            titleRow.Cells.Add(blankCell);
            table.Rows.Add(textRow);
            textRow.Cells.Add(textCell);
            mainCell.Controls.Add(table);
            tableRow.Cells.Add(mainCell);

            table.Attributes.Add("class", "content");
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Align = "center";
            table.Width = "100%";
            table.Border = 0;
            titleCell.Width = "90%";
            blankCell.Width = "10%";
            textCell.ColSpan = 2;

            string userInfo = "";
            // The actor's primary position and name are shown only when titles are requested and
            // an actor is set.
            if (isDisplayTitle && actorId != Guid.Empty)
            {
                Employee emp = Employee.GetEmployee(actorId);
                userInfo = HRResource.GetResource("职位：", "009036041005") + emp.PrimaryPosition.Name + "," + HRResource.GetResource("姓名：", "009036041003") + emp.Name;
            }
            // The arrow image's client handler f_rowimgclick collapses and expands the row. The
            // title is inserted as HTML without encoding.
            titleCell.InnerHtml = "<img src=\"../images/menu_arrowhead_2.gif\" onclick=\"return f_rowimgclick(this);\" align=\"absmiddle\" style=\"cursor:hand\"/>";
            if (userInfo == "")
            {
                titleCell.InnerHtml = titleCell.InnerHtml + title + " <B>" + HRResource.GetResource("总结/评语", "009036042397") + "</B> ";
            }
            else
            {
                titleCell.InnerHtml = titleCell.InnerHtml + title + " <B>" + HRResource.GetResource("总结/评语", "009036042397") + "</B> (" + userInfo + ")";
            }
            blankCell.InnerHtml = "";
            // InnerText encodes the comment, and read-only rows get the readonly attribute.
            textArea.InnerText = content;
            if (!isEditing)
            {
                textArea.Attributes.Add("readonly", "true");
            }
            textArea.Style.Add("width", "100%");
            return tableRow;
        }

        /// <summary>
        /// 构造节点结果HTML
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="periodID"></param>
        private void InitRemarkControl(Guid empID, Guid periodID, HtmlTable remarkTable, HtmlTextArea remarkControl)
        {
            // 构造节点结果Table
            if (AppraiseSolution.WorkflowControlType != WorkflowControlEnum.CloseControl) // 流程随动
            {
                // Recomputed here because this block is built during InitPageFormConfig. The
                // result matches the earlier InitPriorActivityState call.
                PriorActivityInfo();
            }

            // Applies the same rule as InitPriorActivityState, so the flag ends the same whether
            // the level block is built before or after this block.
            _isExistTempSave = false;
            int activityNum = 0;
            foreach (ObjectiveActivityInsts item in _allObjectiveProcActivityInst)
            {
                if (AppraiseSolution.WorkflowControlType == WorkflowControlEnum.CloseControl)   // 如果流程不启用
                {
                    // Without workflow control every activity gets an editable, untitled row bound
                    // to the shared remark control.
                    HtmlTableRow htrRemark = MakeRemarkRow(true, "", item.ActorId, item.Comment, false, remarkControl);
                    remarkTable.Rows.Add(htrRemark);
                    continue;
                }
                activityNum++;
                // Read-only mode shows the same nodes as the grid, each as a titled read-only row.
                if (EditDataColumnIndex == -1)
                {
                    if (item.Status == ObjectiveActivityType.End || item.Status == ObjectiveActivityType.CancelApprove)
                    {
                        if (_priorActivityId != item.PriorActivityId || _curentIndex == activityNum)
                        {
                            HtmlTableRow htrRemark = MakeRemarkRow(false, item.WfActivityInstance.Name, item.ActorId, item.Comment, true, remarkControl);
                            remarkTable.Rows.Add(htrRemark);
                            _isExistTempSave = false;
                        }
                    }

                    if (item.Status == ObjectiveActivityType.Doing)
                    {
                        _isExistTempSave = true;
                    }
                    continue;
                }

                // The editable node is editable only if it allows remarks, and then the page-level
                // IsAllowRemark is turned on.
                if (item.LocationIndex == EditDataColumnIndex && item.ActivityAllowRemark)
                {
                    IsAllowRemark = true;
                    HtmlTableRow htrRemark = MakeRemarkRow(true, item.WfActivityInstance.Name, item.ActorId, item.Comment, false, remarkControl);
                    remarkTable.Rows.Add(htrRemark);
                    continue;
                }

                // Nodes sharing the prior activity are left out. Of the rest, only the editable
                // node without remark permission lands here with fg false, and it is shown
                // read-only without the actor title.
                if (_priorActivityId != item.PriorActivityId)
                {
                    bool fg = false;
                    if (item.LocationIndex != EditDataColumnIndex)
                    {
                        fg = true;
                    }
                    HtmlTableRow htrRemark = MakeRemarkRow(false, item.WfActivityInstance.Name, item.ActorId, item.Comment, fg, remarkControl);
                    remarkTable.Rows.Add(htrRemark);
                    continue;
                }
            }
        }

        private void GetAppraiseRemarkBlock(Guid empID, Guid periodID, HtmlTable remarkTable)
        {
            // The ID "remark" names the field that carries the current user's comment.
            HtmlTextArea remarkControl = new HtmlTextArea();
            remarkControl.ID = "remark";
            InitRemarkControl(empID, periodID, remarkTable, remarkControl);
        }
        #endregion

        #region 结果浏览确认
        /// <summary>
        /// 结果浏览确认
        /// </summary>
        private Control GetViewConfirmBlock(Guid schemeID, Control controlHidden)
        {
            Table tempTable = new Table();
            tempTable.ID = "ViewConfirmBlock_Table";
            // The passed control must be an HtmlInputHidden, because the cast throws otherwise.
            HtmlInputHidden tempHidden = (HtmlInputHidden)controlHidden;
            controlHidden.ID = "ViewConfirmBlock_Hidden";
            tempTable.BackColor = Color.FromArgb(int.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));
            tempTable.Width = Unit.Parse("100%");
            tempTable.Height = Unit.Parse("95%");
            tempTable.CellPadding = 0;
            tempTable.CellSpacing = 0;
            tempTable.BorderWidth = Unit.Parse("1px");

            // The saved summary of type 1 wins over the scheme's template.
            PeriodSummary periodSummary = PeriodSummary.GetPeriodSummary(AppraisePerformer.ID, AppraisePeriod.Id, 1);
            if (periodSummary != null)
            {
                tempHidden.Value = periodSummary.Summary;
            }
            else
            {
                APConfigurePeriodSummary configPeriodSummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, 1);
                tempHidden.Value = configPeriodSummary.PeriodSummaryStruct;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(tempHidden.Value);

            // scheme/IsUseConfirm must exist. Only "true" enables the confirm columns, and the
            // flag is stored on the table for the cell builders to read.
            if (doc.SelectSingleNode("scheme/IsUseConfirm").InnerXml == "true")
            {
                tempTable.Attributes.Add("IsUseConfirm", "true");
            }
            else
            {
                tempTable.Attributes.Add("IsUseConfirm", "false");
            }

            XmlNodeList thisHeader = doc.SelectNodes("scheme/Cols/col/text");
            BuildViewConfirmHeader(thisHeader, tempTable);
            XmlNodeList rows = doc.SelectNodes("scheme/Rows/Row");
            // Headers and permissions are read per column from scheme/Cols/col, so their index
            // lines up with each row's child nodes.
            XmlNodeList permissionNodes = doc.SelectNodes("scheme/Cols/col/permission");
            ShowViewConfirmData(rows, thisHeader, permissionNodes, tempTable);
            return tempTable;
        }

        private void BuildViewConfirmHeader(XmlNodeList header, Table tempTable)
        {
            TableRow tbRow = new TableRow();
            tbRow.Height = new Unit("28px");
            AddCellsViewConfirm(tempTable, tbRow, header);
            tempTable.Rows.Add(tbRow);
        }

        private void ShowViewConfirmData(XmlNodeList viewConfirmNodes, XmlNodeList sHeader, XmlNodeList permissionNode, Table tempTable)
        {
            int rowNumber = 1;
            foreach (XmlNode row in viewConfirmNodes)
            {
                TableRow tbRow = new TableRow();
                XmlNodeList columns = row.ChildNodes;
                TableCell tbCell = new TableCell();
                tbCell.BorderWidth = new Unit("1px");
                // Each column node's first child holds the text. The first column is the row
                // label.
                tbCell.Text = columns[0].FirstChild.InnerText;
                tbRow.Cells.Add(tbCell);
                for (int i = 1; i < columns.Count; i++)
                {
                    // Every row must have no more columns than there are col entries, because the
                    // header and permission lists are indexed by column position.
                    tbRow.Cells.Add(GetConfirmInputCell(rowNumber.ToString(), i, sHeader[i].InnerText, permissionNode[i].InnerText, columns[i].FirstChild.InnerText, tempTable));
                }

                tempTable.Rows.Add(tbRow);
                rowNumber++;
            }
        }

        private TableCell GetConfirmInputCell(string rowNumber, int colNum, string fieldName, string permission, string dataText, Table tempTable)
        {
            TableCell tbCell = new TableCell();
            tbCell.BorderWidth = new Unit("1px");
            // ReadOnly is read from the query string for every cell.
            bool readOnly = false;
            if ((Request["ReadOnly"] != null) && (Request["ReadOnly"].Length != 0))
            {
                string tempValue = Request["ReadOnly"].ToLower();
                readOnly = (tempValue == "true");
            }
            // Column 1 is the confirm checkbox. Once it is stored as "1" it is checked and locked,
            // and the permission and read-only rules can also disable it.
            if (colNum == 1)
            {
                CheckBox checkBox = new CheckBox();
                checkBox.ID = fieldName + "_" + rowNumber;
                if (dataText == "1")
                {
                    checkBox.Checked = true;
                    checkBox.Enabled = false;
                }
                if ((IsSelf != "2") && (permission == "2"))
                {
                    checkBox.Enabled = false;
                }
                if ((IsSelf != "1") && (permission == "1"))
                {
                    checkBox.Enabled = false;
                }
                if (readOnly || Status == -1)
                {
                    checkBox.Enabled = false;
                }
                tbCell.Wrap = false;
                tbCell.Attributes.Add("align", "center");

                // When confirmation is off, the checkbox cell is hidden but still rendered.
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    tbCell.Style.Add("display", "none");
                }

                tbCell.Controls.Add(checkBox);
                return tbCell;
            }
            TextBox tx = new TextBox();
            tx.CssClass = "textArea";
            tx.ID = fieldName + "_" + rowNumber;
            tx.TextMode = TextBoxMode.MultiLine;
            tx.Text = dataText;
            tx.Width = Unit.Percentage(99);
            tx.Height = Unit.Percentage(100);
            tx.Attributes["onkeydown"] = "javascript:f_disableShift220();";
            // Column 2 is always read-only and hidden together with column 1 when confirmation is
            // off.
            if (colNum == 2)
            {
                tx.ReadOnly = true;
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    tbCell.Style.Add("display", "none");
                }
            }
            // Other columns follow the same self and superior permission rules as the work-plan
            // cells.
            if ((IsSelf != "2") && (permission == "2"))
            {
                tx.ReadOnly = true;
            }
            if ((IsSelf != "1") && (permission == "1"))
            {
                tx.ReadOnly = true;
            }
            if (readOnly || Status == -1)
            {
                tx.ReadOnly = true;
            }
            tbCell.Wrap = false;
            tbCell.Controls.Add(tx);
            return tbCell;
        }

        private void AddCellsViewConfirm(Table tempTable, TableRow tbRow, XmlNodeList cellNames)
        {
            // i tracks the column position, so the confirm columns 1 and 2 can be sized and
            // hidden.
            int i = 0;
            foreach (XmlNode cellNameNode in cellNames)
            {
                TableCell tbCell = new TableCell();
                tbCell.BorderWidth = new Unit("1px");
                tbCell.Attributes.Add("Align", "center");
                tbCell.Attributes.Add("NoWrap", "true");
                if (cellNameNode.InnerText == cellNames[0].InnerText)
                {
                    tbCell.Width = Unit.Percentage(15);
                }
                else if (cellNames.Count > 3)
                {
                    // The first header gets 15%. With more than three columns the rest share 80%
                    // by integer division, so 6 columns give 20% each; column 1 is then set to 5%.
                    tbCell.Width = Unit.Percentage(80 / (cellNames.Count - 2));
                }
                if (i == 1)
                {
                    tbCell.Width = Unit.Parse("5%");
                }

                tbCell.Text = cellNameNode.InnerText;
                // Header cells 1 and 2 are hidden when confirmation is off, matching the data
                // cells.
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    if (i == 1 || i == 2)
                    {
                        tbCell.Style.Add("display", "none");
                    }
                }
                tbRow.Cells.Add(tbCell);
                i = i + 1;
            }
        }
        #endregion

        #region 配置
        private DataTable GetConfigBySchemeID(Guid schemeID)
        {
            //获取配置信息
            APConfigureItemObjective configureItem = new APConfigureItemObjective();

            // The second argument is passed as an empty string, so the full item data of the
            // scheme is returned.
            return configureItem.GetItemInfoData(schemeID, "");
        }
        #endregion 配置

        #region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent subscribes Page_Load to Load; without it nothing on this page is
            // built.
            base.OnInit(e);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
