/*
 * Shows an objective appraisal form for one appraisee inside a workflow process and decides
 * whether the current user may edit one column of scores. Page_Load finds the objective process
 * instance, either directly from ObjectiveProcInstsId or from PeriodId plus EmployeeId, and then
 * calls Init_Data. Init_Data loads the appraisee, the workflow activity and process instances, the
 * actor list and the node weight. It then calls UserControl_DataBind, which pushes solution
 * settings, the appraisal level and the objectives into appraiseProcessFormControl and binds it.
 * During binding the control calls GetColumnData for each column's title, weight and saved scores.
 * The fields set in Init_Data must be filled before the bind step reads them.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.BusinessFacade.LaborRelations;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class ObjectiveAppraisalForm : KDPoxyPage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden msgid;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region 域
        /// <summary>
        /// Stays null when the request has no activityInstId; the form then has no editable column.
        /// </summary>
        protected ActivityInstance _activityInstance;
        protected Process _process; // 当前流程流程
        protected ObjectiveProcInsts _objectiveProcInsts;

        /// <summary>
        /// Workflow resource IDs as strings, compared with the current employee ID when deciding
        /// whether editing is allowed.
        /// </summary>
        protected ArrayList _actors;
        protected Period _period; // 当前考核周期

        #region 方案属性。
        private Solution _solution; // 当前考核周期方案

        #region 来自方案
        // 是否允许打分
        protected bool _allowPoint = false;
        // 评估汇聚ID
        protected string _gatherId; 
        // 评估者控件
        protected AppraiseProcessFormControl appraiseProcessFormControl;
        #endregion

        #region 来自节点
        /// <summary>
        /// Parsed from the current node's Weight attribute, or from the process start node's when
        /// there is no activity instance.
        /// </summary>
        private decimal _activityWeight;
        #endregion

        // 当前考核的被考核者职位所属部门的管理类型
        protected byte _orgCategoryId;

        // 考核方式
        protected ExamTypeEnum ExamType;

        //判断是否可看别人的评估成绩
        protected bool _isSetLevelMan;

        //定义考核周期的开始日期
        protected DateTime periodSDate = System.DateTime.Now;

        //对方案中的最大最小权重的分别赋值
        protected decimal _miniScore;
        protected decimal _maxScore;

        #endregion
        #endregion
        /// <summary>
        /// Holds an employee ID for EmployeeExam and an organizational unit ID for the other exam
        /// types.
        /// </summary>
        protected Guid _performerId;
        protected string _performerName;
        protected SubmitMode submitMode;
        protected AppraiseLevelConfirmModeEnum AppraiseLevelConfirmMode;
        /// <summary>
        /// msgid is read from the query string only on the first load; the hidden field then
        /// carries it across postbacks.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ObjectiveAppraisalForm));
            MyBanner1.text = HRResource.GetResource("绩效目标评估", "009036042422");
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // 默认评估项
                appraiseProcessFormControl.Title = HRResource.GetResource("页面错误提示", "009036042423");
                if ((Request.QueryString["msgid"] != String.Empty) && (Request.QueryString["msgid"] != null))
                {
                    this.msgid.Value = Request.QueryString["msgid"].ToString();
                }
            }

            // 填充首要的参数
            appraiseProcessFormControl.InFrom = Request["from"];

            bool ok = false;

            // 针对某个被考核者
            if ((Request["ObjectiveProcInstsId"] != String.Empty) && (Request.QueryString["ObjectiveProcInstsId"] != null))
            {
                _objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(Request["ObjectiveProcInstsId"]));
                if (_objectiveProcInsts == null)
                {
                    Server.Transfer("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                    return;
                }
                _period = _objectiveProcInsts.Period;
                if (_period == null)
                {
                    Server.Transfer("../Appraisal/AppraiseProcessForm_EvaluationNullErr.aspx", true);
                    return;
                }
                periodSDate = _period.ValidFrom;
                _solution = _period.Solution;
                ExamType = _solution.ExamType;
                appraiseProcessFormControl.ExamType = ExamType;
                appraiseProcessFormControl.Period = _period;

                Init_Data();
                ok = true;
            }

            // 针对某个考核周期
            if ((Request.QueryString["PeriodId"] != String.Empty) && (Request.QueryString["PeriodId"] != null))
            {
                _period = Period.GetPeriod(new Guid(Request.QueryString["PeriodId"]));
                if (_period.Status == PeriodStatus.已关闭)
                {
                    // A closed period is shown on the history form in read-only mode instead.
                    Server.Transfer(string.Format("ObjectiveAppraisalHistoryForm.aspx?performerId={0}&PeriodId={1}&ReadOnly=true", Request["EmployeeId"], _period.Id));
                }
                periodSDate = _period.ValidFrom;

                _solution = _period.Solution;
                ExamType = _solution.ExamType;
                appraiseProcessFormControl.ExamType = ExamType;
                appraiseProcessFormControl.Period = _period;

                Guid performerId = Guid.Empty;
                if ((Request["EmployeeId"] != String.Empty) && (Request["EmployeeId"] != null))
                {
                    performerId = new Guid(Request["EmployeeId"]);
                }
                else
                {
                    // Without EmployeeId the method returns here, skipping the gather ID and
                    // attachment steps below.
                    return;
                }
                Init_Page(performerId);
                ok = true;
            }

            // 没有所要的参数，报错
            if (!ok)
            {
                Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                return;
            }
            // The gather ID is keyed by appraisee and period and also serves as the attachment
            // source ID.
            _gatherId = AppraiseGather.GetGatherId(_performerId, _period.Id);
            this.ViewState["viewUrlForPlan"] = "MyPlan/MyPlanView.aspx?pageFlag=" + "&StartDate=" + periodSDate.ToShortDateString() + "&EmpID=" + _performerId.ToString();

            //附件的情况
            string viewType = "AppObjAttachmentFile"; //视图
            string sourceID = _gatherId; //源单ID
            DataTable dt = PubAttachmentFile.GetListBySourceId(viewType, sourceID);

            // RecordFlag is 1 when at least one attachment exists and 0 otherwise.
            int recordFlag = 1;
            if (dt.Rows.Count == 0)
            {
                recordFlag = 0;
            }
            appraiseProcessFormControl.RecordFlag = recordFlag;
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web Form Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.appraiseProcessFormControl.GetColumnData += new HrWebUIV92.Appraisal.AppraiseProcessFormControlGetColumnData(this.appraiseProcessFormControl_GetColumnData);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        // 设置被评估者的目标评估详细信息
        private void Init_Page(Guid performerId)
        {
            if (ExamType != ExamTypeEnum.KPIExam)
            {
                _objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performerId, _period.Id);
            }
            else
            {
                _objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performerId, _period.Id);
            }
            Init_Data();
        }

        /// <summary>
        /// Loads the appraisee and workflow state, works out the actors, node weight and
        /// AllowPoint, then hands off to UserControl_DataBind. Each failure path transfers,
        /// redirects or writes a script and returns before binding.
        /// </summary>
        private void Init_Data()
        {
            // 重定向检查权限
            if (_objectiveProcInsts == null)
            {
                Server.Transfer("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                return;
            }

            Employee employee = null;
            OrganizationalUnit org = null;
            _performerId = _objectiveProcInsts.PerformerId;
            // For non-employee exam types the performer ID is treated as an organizational unit.
            // The unit's name is shown, its category is recorded, and the first row of the
            // unit-manager lookup supplies an employee.
            if (ExamType == ExamTypeEnum.EmployeeExam)
            {
                employee = Employee.GetEmployee(_performerId);
                _performerName = employee.Name;
            }
            else
            {
                // 当绩效目标计划的考核模式为部门模式时，上级领导看到的评估界面为部门名称。
                org = OrganizationalUnit.GetOrganizationalUnit(_performerId);
                DataTable bossDt = Solution.GetUnitManagerInfo(_solution.Id, _performerId);
                if (bossDt.Rows.Count > 0)
                {
                    employee = Employee.GetEmployee(new Guid(bossDt.Rows[0]["EM_ID"].ToString()));
                }
                _performerName = org.Name;
                _orgCategoryId = org.CategoryID;
            }

            Guid activityInstID = Guid.Empty;
            // 服务客户端
            WfClientManager wfClient = new WfClientManager();
            // 带活动节点权限流程
            if (Request["activityInstId"] != null && Request["activityInstId"] != String.Empty)
            {
                activityInstID = new Guid(Request["activityInstId"]);
                _activityInstance = wfClient.Client.GetActivityInstance(activityInstID.ToString());

                // 周期已停止，不能处理
                if (_period.Status == PeriodStatus.已关闭 && _activityInstance != null && _activityInstance.State != "closed.completed" && msgid.Value != "")
                {
                    Guid stopState = new Guid(msgid.Value);
                    Message.UpdateDealStatus(stopState);
                    ltscript.Text = "alert('" + HRResource.GetResource("考核周期已经停止,不能进行考核！", "009036041654") + "');window.close();";
                    return;
                }
                // When the activity is already completed and the message is still undealt, another
                // user handled the task first. The message is marked dealt with and the window
                // closes.
                if (_activityInstance.State == "closed.completed" && msgid.Value != "")
                {
                    Guid af = new Guid(msgid.Value);
                    Message msg = new Message(af);
                    if (msg.IsDeal == false)
                    {
                        //完成状态的任务，就直接处理为已处理，并给出提示。
                        ltscript.Text = "alert('" + HRResource.GetResource("其他用户已经优先处理该任务，点击确定后任务将表示已经处理完毕！", "009036041646") + "');window.close();";
                        Message.UpdateDealStatus(af);
                        return;
                    }
                }

                // Only the exact string "true" enables SetLevelMan; a missing attribute counts as
                // false.
                string isSetLevelManForLook = ActivityAttributes.GetActivityAttributeValue(
                            new Guid(_activityInstance.ActivityDefinitionId), "SetLevelMan");
                if (isSetLevelManForLook == null)
                {
                    _isSetLevelMan = false;
                }
                else
                {
                    _isSetLevelMan = (isSetLevelManForLook == "true") ? true : false;
                }
            }
            else
            {

                _activityInstance = null;
            }
            submitMode = _solution.SubmitMode;
            // 如果工作流升级还没有完成，则返回
            if (Kingdee.Erp.Base.Workflow.Process.IsNeedUpgrade(this.ConnectionInfo))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("对不起，系统还没有升级工作流，请联系管理员！", "009036042440") + "');window.close();";
                return;
            }

            string procDefID = "";

            // 获取流程标识。
            try
            {
                // Any failure while reading the process definition, including a missing workflow
                // instance, goes to the error page.
                procDefID = wfClient.Client.GetProcessInstance(_objectiveProcInsts.WfProcInstID.ToString()).ProcessDefinitionId;
                _process = new Process((Kingdee.BOS.SystemFramework.KDConnectionInfo)System.Web.HttpContext.Current.Session["ConnectionInfo"], procDefID);
            }
            catch
            {
                Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                return;
            }
            if (_process == null) // 没有找到当前有效流程，检查权限
            {
                Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                return;
            }
            // 流程工作流流程还没有创建
            if (_objectiveProcInsts.Status == ObjectiveProcInstsType.未启动)
            {
                // An instance still in 未启动 status is moved to 进行中 when the form is opened.
                _objectiveProcInsts.Status = ObjectiveProcInstsType.进行中;
            }
            // 获取流程
            ProcessInstance _procInst = wfClient.Client.GetProcessInstance(_objectiveProcInsts.WfProcInstID.ToString());

            if (_procInst == null)
            {
                Response.Redirect("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                return;
            }

            Guid currentEmployeeId = this.CurrentEmployee.ID;
            // 设置当前过程实例节点的操作者
            _actors = new ArrayList();
            // 通过流程控制的节点
            if (_activityInstance != null)
            {
                ArrayList _objectiveActivityInstsCollection = _objectiveProcInsts.ObjectiveActivityInstsCollection;
                // 只有一个ActivityInstance
                if (_objectiveActivityInstsCollection.Count == 1)
                {
                    _actors.Add(currentEmployeeId.ToString());
                }
                else
                {
                    DataTable dt = wfClient.Client.GetActivityActor(activityInstID.ToString());
                    foreach (DataRow dr in dt.Rows)
                    {
                        _actors.Add(dr["FResourceId"].ToString());
                    }
                }

            }

            // 获取节点权重
            {
                // The Weight attribute must parse as a decimal, or decimal.Parse throws.
                // AllowPoint is true only for the exact string "true".
                Guid activityID;
                if (_activityInstance != null)
                {
                    activityID = new Guid(_activityInstance.ActivityDefinitionId);
                    _activityWeight = decimal.Parse(ActivityAttributes.GetActivityAttributeValue(activityID, "Weight"));
                    _allowPoint = (ActivityAttributes.GetActivityAttributeValue(activityID, "AllowPoint") == "true") ? true : false;
                }
                else
                {
                    activityID = new Guid(_process.StartActivity.Id);
                    _activityWeight = decimal.Parse(ActivityAttributes.GetActivityAttributeValue(activityID, "Weight"));
                    _allowPoint = (ActivityAttributes.GetActivityAttributeValue(activityID, "AllowPoint") == "true") ? true : false;
                }
                UserControl_DataBind(_procInst, _performerId);
            }
        }


        // 转到评估表
        private void UserControl_DataBind(ProcessInstance wfProcInst, Guid performerId)
        {
            // 打开绩效评估表
            if ((_activityInstance != null) && (wfProcInst.State == "closed.completed"))
            {
                appraiseProcessFormControl.ShowComputePointSum = true;
            }
            appraiseProcessFormControl.LevelScoreType = _solution.LevelScoreType;
            appraiseProcessFormControl.ScoreOverrun = _solution.ScoreOverrun;

            #region 评估等级
            // 获取评估等级组
            Guid groupId = _solution.LevelScoreGroupId;

            // An empty level group means no level scores: the control gets an empty table and
            // IsExistScoreLevel is false.
            if (groupId == Guid.Empty)
            {
                appraiseProcessFormControl.LevelScoreGroupId = Guid.Empty;
                appraiseProcessFormControl.IsExistScoreLevel = false;
                appraiseProcessFormControl._dlLevelScore = new DataTable(); //存储所有评估等级指标信息
            }
            else
            {
                appraiseProcessFormControl.LevelScoreGroupId = groupId;
                appraiseProcessFormControl._dlLevelScore = LevelScore.GetLevelScoreByGroupId(groupId);
                appraiseProcessFormControl.IsExistScoreLevel = LevelScoreGroup.IsExistLevelScore(groupId);
            }
            #endregion


            // 批量评估表的场合
            bool bIsBatch = false;
            string isBatchParam = Request["isBatch"];
            // isBatch is true only when the parameter equals "true" ignoring case; a missing or
            // empty value gives false.
            if (isBatchParam == null || "" == isBatchParam)
            {
                bIsBatch = false;
            }
            else
            {
                bIsBatch = (isBatchParam.ToLower() == "true") ? true : false;
            }

            appraiseProcessFormControl.isBatch = bIsBatch;



            //绩效目标计划中加入对评价标准等级的权重设定
            _miniScore = _solution.MiniScore;
            appraiseProcessFormControl.MinWeight = _miniScore;
            _maxScore = _solution.MaxScore;
            appraiseProcessFormControl.MaxWeight = _maxScore;

            //是否评估计算加权公式
            appraiseProcessFormControl.SumSystem = _solution.SolutionMaxScore;
            // 根据权限控制Point列的显示
            appraiseProcessFormControl.ShowComputePointSum = true;
            appraiseProcessFormControl.CurrentPerformerId = performerId;
            // 节点权重
            appraiseProcessFormControl.Weight = GetWeight();
            // 数据编辑列号，非编辑状态必定返回 -1，那么控件将显示所有节点的数据
            appraiseProcessFormControl.EditDataColumnIndex = GetEditColumnIndex(wfProcInst);
            // 目标权重类型
            appraiseProcessFormControl.ObjectiveWeightType = _solution.ObjectiveWeightType;
            //说明:因为历史表里没保存考核等级相关参数,所以这里需从方案表直接取
            AppraiseLevelInputModeEnum AppraiseLevelInputMode = _solution.AppraiseLevelInputMode;
            appraiseProcessFormControl.AppraiseLevelInputMode = AppraiseLevelInputMode;
            // The level group ID is passed only in the 选择指定BO input mode.
            if (AppraiseLevelInputMode == AppraiseLevelInputModeEnum.选择指定BO)
            {
                appraiseProcessFormControl.AppraiseLevelGroupId = _solution.AppraiseLevelGroupId;
            }

            // Level input follows the node's SetLevelMan attribute, but the 下级上传 confirm mode
            // always turns it off.
            appraiseProcessFormControl.IsCanInputLevel = _isSetLevelMan;

            AppraiseLevelConfirmMode = _solution.AppraiseLevelConfirmMode;
            if (AppraiseLevelConfirmMode == AppraiseLevelConfirmModeEnum.下级上传)
            {
                appraiseProcessFormControl.IsCanInputLevel = false;
            }




            #region 查看权限相关

            //如下是查看预设的目标或自己的目标时，可否看考核等级。
            bool ischeck = false;
            // Coming from processctrl, IsCheckLevelRight must be exactly "true". Coming from
            // anywhere else, a missing value also counts as true. For example, from=processctrl
            // with no parameter gives false, while any other source with no parameter gives true.
            if (Request["from"] == "processctrl")
            {
                if (Request["IsCheckLevelRight"] != null)
                {
                    if (Request["IsCheckLevelRight"] == "true")
                    {
                        ischeck = true;

                    }
                }

            }
            else
            {
                if (Request["IsCheckLevelRight"] == null || Request["IsCheckLevelRight"] == "true")
                {
                    ischeck = true;
                }
            }
            // When the solution lets the appraisee or the assigner view levels and ischeck holds,
            // the rights table for this exam type is filtered. A row matching this solution with
            // this performer, or this solution with a null performer, hides the level: it becomes
            // empty and input is disabled. Otherwise the stored level is loaded.
            if ((_solution.ViewLevelSelf == 1 || _solution.ViewLevelAssigner == 1) && ischeck)
            {

                DataTable viewScoreTable = Solution.GetSolutionLevelRight((int)_solution.ExamType);

                if (viewScoreTable.Rows.Count != 0)
                {
                    DataRow[] viewRows = viewScoreTable.Select(string.Format("(solutionid='{0}' and performerid='{1}') or (solutionid='{0}' And performerid is null)", _solution.Id.ToString(), performerId.ToString()));
                    if (viewRows.Length > 0)
                    {
                        appraiseProcessFormControl.IsCanInputLevel = false;
                        appraiseProcessFormControl.AppraiseLevel = "";
                    }
                    else
                    {
                        this.SetAppraiseLevel(performerId);
                    }
                }
                else
                {
                    this.SetAppraiseLevel(performerId);
                }
            }
            else
            {
                this.SetAppraiseLevel(performerId);
            }
            #endregion

            //指标分类或下发方式应根据当前是计划还是历史取值.
            if (_period.Status != PeriodStatus.已关闭)
            {
                appraiseProcessFormControl.ObjectiveControlMode = _solution.KPICategoryAndSendType;
            }
            else
            {
                HistoryPeriod historyPeriod = HistoryPeriod.GetHistoryPeriod(_period.Id);
                if (historyPeriod == null)
                {
                    ltscript.Text = "alert('Get History Period failed');window.close();";
                    return;
                }
                appraiseProcessFormControl.ObjectiveControlMode = historyPeriod.KPICategoryAndSendType;
            }

            appraiseProcessFormControl._allObjectiveProcInst = ObjectiveActivityInsts.GetObjectiveActivityList(_objectiveProcInsts, CurrentEmployee.ID);


            appraiseProcessFormControl.DataSource = _objectiveProcInsts.ObjectiveCollection;
            // 绑定数据源
            appraiseProcessFormControl.DataBind();
        }

        /// <summary>
        /// Builds the control's level string as "level$levelId". For example, level A with ID x
        /// gives "A$x". A null level gives only the ID, a null ID gives "A$", and no result row
        /// leaves AppraiseLevel unchanged.
        /// </summary>
        private void SetAppraiseLevel(Guid performerID)
        {
            DataTable result = AppraiseGather.GetResult(_period.Id, performerID);
            if (result.Rows.Count > 0)
            {
                string level = "";
                if (System.DBNull.Value != result.Rows[0]["AppraiseLevel"])
                {
                    level = result.Rows[0]["AppraiseLevel"].ToString() + "$";
                }
                if (System.DBNull.Value != result.Rows[0]["AppraiseLevelId"])
                {
                    level = level + result.Rows[0]["AppraiseLevelId"];
                }
                appraiseProcessFormControl.AppraiseLevel = level;
            }
        }

        // 获取权重
        private decimal GetWeight()
        {
            return _activityWeight;
        }

        /// <summary>
        /// 是否可编辑
        /// </summary>
        /// <param name="procInst"></param>
        /// <returns></returns>
        private int GetEditColumnIndex(ProcessInstance procInst)
        {
            if ((Request["ReadOnly"] == "true") || (_activityInstance == null) || (_period.Status == PeriodStatus.已关闭))
            {
                return -1;
            }

            if (_activityInstance.State == "closed.completed")
            {
                return -1;
            }
            if (procInst.State == "closed.completed")
            {
                return -1;
            }
            // 前面已经处理了null ActivityInstance = null的不能编辑
            if (_actors.Count == 0)
            {
                return -1;
            }
            string currentEmployeeId = CurrentEmployee.ID.ToString();
            bool canEdit = false;
            for (int i = 0; i < _actors.Count; i++)
            {
                // Actors and the current employee are compared as Guid strings, so both sides must
                // use the same format.
                if (_actors[i].ToString() == currentEmployeeId)
                {
                    canEdit = true;
                    break;
                }
            }
            if (canEdit == false)
            {
                return -1;
            }
            ObjectiveActivityInsts oai = ObjectiveActivityInsts.GetObjectiveActivityInsts(_objectiveProcInsts, _activityInstance);
            if ((oai.Status == ObjectiveActivityType.同意) || (oai.Status == ObjectiveActivityType.不同意))
            {
                return -1;
            }

            _status = (int)oai.Status;
            _locationIndex = oai.LocationIndex;//比如“自评”在ObjectiveActivityInsts中的具体索引位置，用于保存数据。

            return _locationIndex;
        }

        /// <summary>
        /// These defaults stay in place unless GetEditColumnIndex reaches its final step and
        /// overwrites them.
        /// </summary>
        protected int _status = -1;
        protected int _locationIndex = 1;


        // 获取各节点评分信息
        private void appraiseProcessFormControl_GetColumnData(object sender, AppraiseProcessFormControlColumnDataEventArgs e, out AppraiseProcessFormControlColumnData columnData)
        {
            columnData = new AppraiseProcessFormControlColumnData();

            ObjectiveActivityInsts oai = ObjectiveActivityInsts.GetObjectiveActivityInsts(_objectiveProcInsts, e.ColumnIndex);
            columnData.DataValueField = "Point";
            if (oai != null)
            {
                Guid activityDefinitionId = new Guid(oai.WfActivityInstance.ActivityDefinitionId);
                columnData.Title = oai.WfActivityInstance.ActivityDefinitionName + (string)HRResource.GetResource("评分", "009036042428");
                string strValue = ActivityAttributes.GetActivityAttributeValue(activityDefinitionId, "Weight");
                // The decimal weight is truncated to an int, so a Weight attribute of "33.7" gives
                // 33.
                columnData.Weight = (int)decimal.Parse(strValue);
                columnData.RemarkWriter = oai.WfActivityInstance.ActivityDefinitionName;
                strValue = ActivityAttributes.GetActivityAttributeValue(activityDefinitionId, "AllowPoint");
                // Both AllowPoint and AllowRemark are true only for the exact string "true".
                columnData.AllowPoint = (strValue == "true") ? true : false;
                strValue = ActivityAttributes.GetActivityAttributeValue(activityDefinitionId, "AllowRemark");
                columnData.AllowRemark = (strValue == "true") ? true : false;
                columnData.Remark = oai.Comment;
                columnData.ColumnData = oai.DetailData;
            }
            else
            {
                throw new Exception((string)HRResource.GetResource("没有找到该目标节点！", "009036042429"));
            }
        }
    }
}
