/*
 * Shows the approval panel for one workflow step and works out whether the current user may still
 * act on it. Page_Load reads the bill, message and assignment ids from the request, then builds
 * _url for the bill page with assignmentId, msgid and ProxyID attached. On the first request it
 * checks the pending message, the workflow assignment and the process instance status, in that
 * order. Each check that finds the task no longer actionable fills Status with a localised notice,
 * usually marks the message as handled, and may switch _flag to view. InitObjects then copies
 * _opinion and _cause into the opinion list and the reason box.
 */
using System;


using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.SalarySystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.ESHelper;
using Kingdee.ERP.HRMS.Base.FileManage;
using Kingdee.ERP.HRMS.Base.Utils;
using Kingdee.ERP.HRMS.Base.SalarySystem;
using Kingdee.ERP.HRMS.Base.ESHelper;
using Kingdee.ERP.HRMS.Common;

using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using MessageSystem = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using AssignmentStatus = Kingdee.Erp.Base.Workflow.Enactment.AssignmentStatus;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 多发起者会审
    /// </summary>
    public class MultiApproveForm : KDBasePage
    {
        #region 参数
        /// <summary>
        /// Holds a localised notice for the user; stays empty while the task can still be handled.
        /// </summary>
        protected string Status = "";
         /// <summary>
         /// Starts from the Flag parameter and is switched to 'view' when the step is already
         /// handled or is locked by another handler.
         /// </summary>
         protected string _flag = "";
        //单据ID
        protected string _billId = "";
        //代理人ID
        protected string proxyID = "";

        //url
        protected string _url = "";
        //意见
        protected int _opinion = 1;
        //理由
        protected string _cause = "";

        //文件分类
        protected static string _ClienteleID;
        //组织单元
        protected static string _OrgUnitID;


        //汇率
        protected static string _ExchangRate;

        /// <summary>
        /// Parsed as a GUID whenever it is non-empty, so a malformed value makes Page_Load throw on
        /// the first request.
        /// </summary>
        protected string _msgId;//待办Id(用于判断消息是否失效，如果技术上特殊处理未传值，则可以不用带该参数)

        /// <summary>
        /// 是否来自工作流
        /// </summary>
        protected bool _isWfDrive;

        /// <summary>
        /// 是否显示业务单据
        /// </summary>
        protected bool _showBill;

        /// <summary>
        /// 是否被打回
        /// </summary>
        protected bool _isRejected;

        protected TextBox taCause;
        protected KDErpButton btnCancel;
        protected KDErpButton btnApprove;
        protected RadioButtonList rbOpinion;
        protected HtmlInputHidden hdSourceID;
        protected HtmlInputHidden hdAttachType;

        //是否允许终止流程
        protected bool IsAllowEndFlow;
        //是否允许选择下一结点的参与者
        protected bool IsAllowChooseNextActivityParticipant;
        //是否需要处理完所有分支才算完成
        protected bool IsCompleteAllAssignment;
        /// <summary>
        /// Set only for an open task, from the activity's transition restriction; Parallel when the
        /// definition has none.
        /// </summary>
        protected SplitType ActivitySplitType;
        protected string ProcessDefId;
        protected string ProcessInstId;
        /// <summary>
        /// ActivityInstId is filled only on the open-task path. ProcessInstId, ProcessDefId and
        /// ActivityDefId are also set when the message was already handled.
        /// </summary>
        protected string ActivityInstId;
        protected string ActivityDefId;
        #endregion


        /// <summary>
        /// Relabels the four opinion choices by position, so rbOpinion must declare at least four
        /// items in this order. Called only on the first request.
        /// </summary>
        private void InitialRadio()
        {
            //同意
            this.rbOpinion.Items[0].Text = HRResource.GetResource("同意", "009001025309");
            //同意并结束审批
            this.rbOpinion.Items[1].Text = HRResource.GetResource("同意并结束审批", "009001025310");
            //不同意并结束审批
            this.rbOpinion.Items[2].Text = HRResource.GetResource("不同意并结束审批", "009001025325");
            //打回
            this.rbOpinion.Items[3].Text = HRResource.GetResource("打回", "009001025312");
        }

        #region 事件
        private void Page_Load(object sender, System.EventArgs e)
        {

            this.PrepareResources(typeof(MultiApproveForm),true);

            _flag = Request["Flag"];
            _msgId = Request["msgid"];//待办Id

            _billId = Request["BillId"];
            // An empty BillId falls back to the wfprocessid parameter.
            if (string.IsNullOrEmpty(_billId) && Request["wfprocessid"] != null)
            {
                _billId = Request["wfprocessid"];
            }

            _url = Request["BillUrl"];
            this.proxyID = Request["ProxyID"];
            // Convert.ToBoolean treats a missing value as false, but throws FormatException for
            // any text other than true or false.
            this._showBill = Convert.ToBoolean(Request["ShowBill"]);

            this.AssignmentID = Request["assignmentId"];
            // The page counts as workflow-driven only when a non-empty assignment id is present.
            if (this.AssignmentID != null && this.AssignmentID.Length > 0)
            {
                _isWfDrive = true;
            }

            this.Operation = "Approve";

            // BillUrl is required, because a null value makes StartsWith throw. A relative path is
            // rebased two levels up: for example, 'HR/Bill.aspx?id=1' becomes
            // '../../HR/Bill.aspx?id=1'.
            if (!_url.StartsWith("../../"))
                _url = "../../" + _url;

            // Escaping is done before the ids are appended, so their URL-encoded values are left
            // untouched.
            _url = EscapeUrlMarkupChars(_url);

            // Chooses the separator, giving '?assignmentId=' for a bare path and '&assignmentId='
            // when a query already exists.
            if (_url.IndexOf("?") > -1)
            {
                _url = _url + "&assignmentId=" + HttpUtility.UrlEncode(AssignmentID);
            }
            else
            {
                _url = _url + "?assignmentId=" + HttpUtility.UrlEncode(AssignmentID);
            }

            // After the step above the URL always has a query, so '&' is the right separator. The
            // test is a plain, case-sensitive substring match anywhere in the URL.
            if (_url.IndexOf("msgid") == -1)
            {
                _url = _url + "&msgid=" + HttpUtility.UrlEncode(_msgId);//带到下面的审批表单，以便在会审时提交后，上一个循环节点中相同处理人撤销此待办
            }
            if (!string.IsNullOrEmpty(this.proxyID))
            {
                _url = _url + "&ProxyID=" + HttpUtility.UrlEncode(this.proxyID);
            }
            // The message and workflow checks and the radio labels run only on the first request,
            // while _url is rebuilt on every request.
            if (!IsPostBack)
            {
                this.InitialRadio();

                // When no msgid is given there is no message to check; a msgid that is not a GUID
                // throws here.
                MessageSystem.Message msg = string.IsNullOrEmpty(_msgId) ? null : new MessageSystem.Message(new Guid(_msgId));

                // Goes on when there is no message or the message still exists. A message that no
                // longer exists only sets Status.
                if (msg == null || msg.isMsgExist)
                {
                    {
                        // An already handled message opens the page read-only. isdeal=1 is passed
                        // to the bill page, and the earlier opinion and reason are loaded through
                        // the out parameter for display.
                        if (msg != null && msg.IsDeal)
                        {

                            _flag = "view";
                            _url += "&isdeal=1";

                            //取出意见和理由，显示在[审核意见]和[审核理由]中
                            _cause = MultiApprove.GetMultiApproveInfo(this.ConnectionInfo, _billId, _msgId, UserID, out _opinion);

                            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(this.AssignmentID);

                            // Returning here also skips InitObjects, so the opinion and reason
                            // just loaded are not put into the controls.
                            if (assignment == null)
                            {

                                Status = HRResource.GetResource("系统找不到当前活动节点实例，流程实例可能被系统管理员删除了！", "009001024340");
                                return;
                            }

                            this.ProcessInstId = assignment.ProcessInstId;

                            this.ProcessDefId = assignment.ProcessDefId;

                            this.ActivityDefId = assignment.ActivityDefId;

                        }
                        else
                        {

                            //首先判断节点实例是否还存在
                            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(this.AssignmentID);

                            // A missing assignment, or an assignment without an activity, ends the
                            // load early, after the message is recorded as handled; InitObjects is
                            // skipped here as well.
                            if (assignment == null || assignment.Activity == null)
                            {

                                Status = HRResource.GetResource("系统找不到当前活动节点实例，流程实例可能被系统管理员删除了！", "009001024340");

                                if (msg != null) MessageSystem.Message.UpdateDealStatus(new Guid(_msgId));

                                return;

                            }


                            WfActivity activity = assignment.Activity;

                            this.ActivityInstId = activity.Key;

                            //==记录流程实例、活动实例信息
                            this.ProcessInstId = assignment.ProcessInstId;

                            this.ProcessDefId = assignment.ProcessDefId;

                            this.ActivityDefId = assignment.ActivityDefId;

                            //==//

                            //是否允许终止流程
                            this.IsAllowEndFlow = assignment.Activity.IsAllowEndFlow;

                            // Without a transition restriction the split type defaults to
                            // Parallel.
                            TransitionRestriction tr = assignment.Activity.Definition.TransitionRestriction;
                            if (tr != null)
                            {

                                this.ActivitySplitType = tr.Split;

                            }
                            else
                            {

                                this.ActivitySplitType = SplitType.Parallel;

                            }

                            //是否允许选择下一结点的参与者
                            this.IsAllowChooseNextActivityParticipant = activity.IsAllowChooseNextActivityParticipant;

                            //获取是否需要处理完所有分支才算完成
                            this.IsCompleteAllAssignment = activity.IsCompleteAllAssignment;

                            //是否已经被锁定
                            if (assignment.Status != AssignmentStatus.Open)
                            {

                                // Any assignment status other than Open switches the page to view
                                // and marks the message as handled, with a notice that another
                                // handler got there first.
                                _flag = "view";

                                if (msg != null) MessageSystem.Message.UpdateDealStatus(new Guid(_msgId));

                                Status = HRResource.GetResource("此流程审批已经被抢先处理（当一个节点存在多个处理人时，才会出现此情况）系统会将此流程任务自动标为已处理。", "009001025322");

                            }
                            else
                            {
                                // Only an open assignment reaches this check of the process
                                // instance status.
                                var Client = new WfClientManager().Client;


                                //判断流程实例是否已经处理完成
                                string strInsStatus = Client.GetProcessInstanceStatusByAssignmentID(this.AssignmentID);

                                if (strInsStatus != null)
                                {
                                    // closed.completed and agree.completed produce the same
                                    // notice. Any other status, and a null status, leaves the task
                                    // actionable and _flag unchanged.
                                    switch (strInsStatus)
                                    {
                                        case ("closed.completed"):

                                            //流程已经正常结束
                                            if (msg != null) MessageSystem.Message.UpdateDealStatus(new Guid(_msgId));

                                            Status = HRResource.GetResource("此流程实例已经（经过其他分支）完成，您不能再进行处理！", "009001025327");
                                            break;

                                        case ("closed.terminated"):

                                            //流程已经被终止
                                            if (msg != null) MessageSystem.Message.UpdateDealStatus(new Guid(_msgId));

                                            Status = HRResource.GetResource("此流程实例已经被终止，您不能再进行处理！", "009001025328");
                                            break;

                                        case ("agree.completed"):

                                            if (msg != null) MessageSystem.Message.UpdateDealStatus(new Guid(_msgId));

                                            Status = HRResource.GetResource("此流程实例已经（经过其他分支）完成，您不能再进行处理！", "009001025327");
                                            break;

                                        default:

                                            break;
                                    }
                                }
                            }

                        }
                    }


                }
                else
                {
                    Status = HRResource.GetResource("此流程审批步骤已被其他用户处理，本任务消息已经失效。若有任何疑问，请联系流程管理员！", "009001057799");
                }
            }

            // Also runs on postbacks, when _opinion and _cause still hold 1 and an empty string,
            // so the controls are set back to those values.
            this.InitObjects();
        }
        private void InitObjects()
        {
            rbOpinion.SelectedValue = _opinion.ToString();
            taCause.Text = _cause;
        }

        private static string EscapeUrlMarkupChars(string url)
        {
            // Percent-encodes double quotes, single quotes and angle brackets, so the URL contains
            // none of them: for example, a"b becomes a%22b. All other characters pass through
            // unchanged.
            return url.Replace("\"", "%22").Replace("'", "%27").Replace("<", "%3C").Replace(">", "%3E");
        }

        #endregion

        #region 系统生成
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ID = "frmMultiApproveForm";
            this.Load += new System.EventHandler(this.Page_Load);
            //
            //资源处理
            //
            btnCancel.Text = HRResource.GetResource("取消", "009001024344"); //取消
            btnApprove.Text = HRResource.GetResource("提交", "009001025326"); //提交
        }
        #endregion
    }
}
