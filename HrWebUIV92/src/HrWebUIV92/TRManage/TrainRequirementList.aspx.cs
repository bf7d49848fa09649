/*
 * Lists training requirements in a grid and lets the user approve them or finish the task. Without
 * a noticeid, rows are limited to the user's permission ranges and filtered by the condition and
 * sort packed into hdFilter. With a noticeid (opened from a message identified by msgid), rows
 * come from the message or notice for the current user's employee. The message's deal state sets
 * IsDeal, and an expired notice marks the message as dealt and closes the window. The grid
 * requests its data through the GetDataSource event on each DataBind, which the first load, the
 * query link and the approve link trigger. Approve and finish hand their updates to
 * RunInTransaction.Run, then close the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 其他培训需求类
    /// </summary>

    //培训需求类
    public class TrainRequirementList : KDBasePage
    {
        #region 定义变量

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        /// <summary>
        /// Holds "condition|sort"; a non-empty value must contain the '|' separator, because index
        /// 1 of the split is always read.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        /// <summary>
        /// Without a notice, it holds comma-separated requirement ids. With a notice, SubmitAll
        /// parses the whole value as one integer.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppId;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbApprove;
        protected System.Web.UI.WebControls.LinkButton lbFinish;
        protected System.Web.UI.WebControls.Literal ltScript;

        /// <summary>
        /// Filled by GetDatasource, which joins the user's permission ranges with commas.
        /// </summary>
        protected string Code = "";
        protected string NoticeId;
        protected string MsgId;
        /// <summary>
        /// Taken from the message's SourceID; used together with NoticeId in the status updates.
        /// </summary>
        protected string ProcessId;//当前需求节点流程id

        /// <summary>
        /// "0" while the message is still pending, "1" once it has been dealt with or the notice
        /// has expired. GetDatasource uses it to choose between MsgId and NoticeId.
        /// </summary>
        protected string IsDeal = "0";

        /// <summary>
        /// 控制明细datagrid的datasource装载
        /// </summary>
        protected string Condition;

        #endregion

        #region 控件事件
        private void kdGrid_GetDataSource(object sender, System.EventArgs e)
        {
            // An empty filter becomes "|", which splits into two empty strings: no condition and
            // no sort.
            string strCondition = hdFilter.Value;
            if (strCondition == "")
                strCondition = "|";

            string[] temp;
            temp = strCondition.Split('|');

            // The submit-status tokens are rewritten into numeric tests. For example, "a.Status =
            // '@submit#' and x|Name" gives the condition "a.Status<>0 and x" and the sort "Name".
            kdGrid.DataSource = GetDatasource(temp[0].Replace("a.Status = '@submit#'", "a.Status<>0").Replace("a.Status <> '@submit#'", "a.Status=0"), temp[1]);
            kdGrid.DataKeyField = "ID";
        }

        //绑定列表头信息
        private void InitialGrid()
        {
            // Column 0 is left unchanged; indexes 1 to 4 must follow the column order in the
            // grid's markup.
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("申请名称", "009039044983");
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("申请部门", "009039046083");
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("申请日期", "009039044985");
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("状态", "009039044400");
        }
        #endregion

        #region 通用事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainRequirementList));

            MyBanner1.text = HRResource.GetResource("部门培训申请", "009039045406");

            NoticeId = Request["noticeid"];
            MsgId = Request["msgid"];

            // Message state is checked on every request, so IsDeal and ProcessId are also set for
            // postbacks.
            if (MsgId != null)
            {
                Message message = new Message(new Guid(MsgId));//取到消息id
                if (message.IsDeal)
                {
                    IsDeal = "1";
                }

                ProcessId = message.SourceID.ToString();

                // Only pending messages are checked for expiry. Comparing DeadLine.Date with Today
                // means the deadline day itself still counts as open.
                if (NoticeId != null && !message.IsDeal)//如果是发布通知过来的，检查是否过期
                {
                    TrainNotice notice = new TrainNotice(new Guid(NoticeId));
                    if (DateTime.Today > notice.DeadLine.Date)
                    {
                        IsDeal = "1";
                        // The message is marked as dealt on the server before the alert is shown
                        // and the window closes.
                        Message.UpdateDealStatus(new Guid(MsgId));
                        ltScript.Text = "alert('" + HRResource.GetResource("该任务已经过期不能再处理了，点击确定系统将把这条任务转移成为“已处理”任务。", "009039044629") + "');window.close();";
                    }
                }
            }

            string sType;
            if (!IsPostBack)
            {
                // Falls back to "gr" when the session has no group type.
                sType = "gr";
                if (this.Session["UserGroupType"] != null)
                    sType = this.Session["UserGroupType"].ToString();

                try
                {
                    LoginLib.CheckDog(sType);
                }
                catch (Exception exc)
                {
					// Returns before the grid is bound, so a failed check never loads data.
					KDBasePage.RedirectErrorPage(this, exc);
                    return;
                }

                InitialGrid();

                Condition = Request["Condition"];

                kdGrid.RequireGenerateAttributes.Add("itemStatus", "Status");

                kdGrid.DataBind();
            }
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// Both branches return the list's schema, with ApplyDate changed to a short date string
        /// for display.
        /// </summary>
        protected DataTable GetDatasource(string condition, string sort)
        {
            if (Condition == "initial")
                return new DataTable();

            DataTable t;
            // The GUID names the permission type whose ranges limit the rows. The join gives, for
            // example, ["01","02"] → "01,02".
            if (NoticeId == null)
            {
                Guid perType = new Guid("269b7f30-e42a-41a1-859c-0b37df37c230");
                string[] Ranges = WebUtils.GetUserPermissionRanges(perType);
                for (int i = 0; i < Ranges.Length; i++)
                {
                    if (i == Ranges.Length - 1)
                        Code += Ranges[i];
                    else
                        Code += Ranges[i] + ",";
                }

                t = TrainRequirement.GetList(Ranges, condition, sort);
            }
            else
            {
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());//处理人部门范围
                // A pending message queries by MsgId; an already dealt or expired one queries by
                // NoticeId. Both also use the current user's employee id.
                t = TrainRequirement.GetList((IsDeal == "0" ? MsgId : NoticeId), user.Owner.ID.ToString());
            }
            // Clone copies only the schema, so ApplyDate's type can still be changed because the
            // table has no rows yet.
            DataTable dt = t.Clone();
            dt.Columns["ApplyDate"].DataType = typeof(string);

            foreach (DataRow requirementRow in t.Rows)
            {
                // Values are added by position, so their order must match the column order of the
                // list returned by GetList.
                dt.Rows.Add(new object[] {requirementRow["ID"],
                                        requirementRow["Name"],
                                        requirementRow["Status"], 
                                        DateTime.Parse(requirementRow["ApplyDate"].ToString()).ToShortDateString(),   
                                        requirementRow["FullName"],
                                        requirementRow["StatusShowed"]
                                         });
            }

            return dt;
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
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbFinish.Click += new System.EventHandler(this.lbFinish_Click);
            this.lbApprove.Click += new System.EventHandler(this.lbApprove_Click);
            this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
        }
        #endregion

        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            kdGrid.DataBind();
        }

        /// <summary>
        /// There is no try block, so an exception from Finish propagates and the window is not
        /// closed.
        /// </summary>
        private void lbFinish_Click(object sender, System.EventArgs e)
        {
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate transactiondel = new RunInTransactionDelegate(Finish);
            transaction.Run(transactiondel);

            ltScript.Text = "window.close();";
        }

        /// <summary>
        /// Needs both MsgId and NoticeId from the query; new Guid throws if msgid is absent.
        /// </summary>
        private void Finish()
        {
            Message.UpdateDealStatus(new Guid(MsgId));
            NoticeProcess.UpdateStatus(NoticeId, ProcessId, 2, 0);//终止后释放计划，要修改计划表每项计划中人数；同时修改需求状态为已提交
        }

        /// <summary>
        /// In the plain list mode, each non-empty id is set to status 1; the empty entry left by a
        /// trailing comma is skipped. Errors in either mode appear as a warning script, and the
        /// grid is rebound either way.
        /// </summary>
        private void lbApprove_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (NoticeId == null)
                {
                    string[] reqIds = hdAppId.Value.Split(',');

                    foreach (string id in reqIds)
                    {
                        if (id != "")
                        {
                            TrainRequirement.UpdateStatus(id, 1);//强制修改状态
                        }
                    }
                }
                else
                {
                    RunInTransaction transaction = new RunInTransaction();
                    RunInTransactionDelegate transactiondel = new RunInTransactionDelegate(SubmitAll);
                    transaction.Run(transactiondel);

                    ltScript.Text = "window.close();";
                }
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
            }
            kdGrid.DataBind();

        }

        /// <summary>
        /// Handed to RunInTransaction.Run as a delegate. hdAppId must hold an integer here;
        /// otherwise int.Parse throws, and lbApprove_Click reports the error.
        /// </summary>
        private void SubmitAll()
        {
            TrainRequirement.SubmitAll(MsgId, NoticeId);
            Message.UpdateDealStatus(new Guid(MsgId));
            NoticeProcess.UpdateStatus(NoticeId, ProcessId, 1, int.Parse(hdAppId.Value));//转发后击活计划，修改计划表每项计划中人数；同时修改需求状态为已批准
        }

    }
}
