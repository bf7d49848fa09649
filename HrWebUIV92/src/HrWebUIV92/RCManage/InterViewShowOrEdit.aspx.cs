/*
 * Shows the ordered interview steps (interview processes) of one interview and lets HR delete a
 * step or confirm the whole arrangement. On the first request, the interview id and the caller's
 * mode are kept in ViewState. In "HRConfirmArrangment" mode, an interview with no steps is
 * transferred to the setup page. The grid's rows come from InterViewProcess.GetTableList with the
 * "id" query value. Hidden fields tell the server which step was chosen on the client. Delete and
 * save each run through doTran, which wraps the work in a RunInTransaction. A failure there sets
 * tranFailed, so the calling handler skips its success path. Saving marks the interview Arranged,
 * schedules the sequence-1 step, and notifies the interviewers.
 */
using System;
using System.Collections;
using System.Data;
using System.EnterpriseServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Business;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

namespace HrWebUIV92.RCManage
{
    public class InterViewShowOrEdit : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        /// <summary>
        /// This holds the ID of the step picked on the client. doDelete and getInterViewID both
        /// parse it as a Guid.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInterviewProcessID;
        /// <summary>
        /// It is refreshed with the grid's row count on every bind.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdkdGridRowCount;
        /// <summary>
        /// This holds the sequence number of the step being deleted. It is passed as text to
        /// UpdateSequenceForAddOrDeleteAction.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSequence;
        protected System.Web.UI.WebControls.LinkButton lbAction;
        protected System.Web.UI.WebControls.LinkButton lbArrangmentSave;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Panel SpanMainButton;

        /// <summary>
        /// Both fields are re-read from the query string on every load. They are protected, so the
        /// page markup can reach them.
        /// </summary>
        protected string View;
        protected string SourceType;
        /// <summary>
        /// It starts false on each request and is set only by doTran's catch block. Handlers test
        /// it right after doTran to skip their success messages.
        /// </summary>
        private bool tranFailed;

        /// <summary>
        /// This is backed by ViewState, so the "id" captured on the first request survives
        /// postbacks. It is null if the query had no "id".
        /// </summary>
        private string ViewID
        {
            get { return (string)this.ViewState["viewID"]; }
            set { this.ViewState["viewID"] = value; }
        }
        /// <summary>
        /// This stays null when the first request carried no "fromAction". Later checks therefore
        /// test for null or compare against it.
        /// </summary>
        private string fromAction
        {
            get { return (string)this.ViewState["fromAction"]; }
            set { this.ViewState["fromAction"] = value; }
        }
    
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(InterViewShowOrEdit));
            MyBanner1.text = HRResource.GetResource("面试流程", "009039046929");
            View = Request["view"];
            SourceType = Request["sourcetype"];
            if (!IsPostBack)
            {
                ViewID = Request["id"];
                if (Request["fromAction"] != null)
                {
                    fromAction = Request["fromAction"];
                }
                //HR确认安排界面，判断面试安排，如果为空，就跳转到HR添加面试安排界面
                if (fromAction != null && fromAction.ToLower() == "hrconfirmarrangment")
                {
                    // In confirm mode, an interview with no steps has nothing to confirm.
                    // Server.Transfer ends this page's execution, so the grid bind below is never
                    // reached on that path.
                    DataTable dt = InterViewProcess.GetTableList(ViewID);
                    if (dt.Rows.Count <= 0)
                    {
                        // For example, ViewID "x" gives
                        // InterviewSetPage.aspx?interviewStatus=6&ItemsID=x&fromAction=HRConfirmArrangment.
                        string url = "InterviewSetPage.aspx?interviewStatus=6&ItemsID="+ViewID+"&fromAction=HRConfirmArrangment";
                        Server.Transfer(url);
                    }
                }
                // Sequence and Status are registered under the same names before the first bind,
                // so the grid has them when it generates its rows.
                kdGrid.RequireGenerateAttributes.Add("Sequence","Sequence");
                kdGrid.RequireGenerateAttributes.Add("Status", "Status");
                kdGrid.DataBind();
            }
        }

        private void lbAction_Click(object sender, EventArgs e)
        {
            // If the delete throws, doTran has already shown the exception as a warning. The
            // rebind and success notice run only when the transaction completed.
            RunInTransactionDelegate funtion = new RunInTransactionDelegate(doDelete);
            this.doTran(funtion);
            if (tranFailed) return;
            kdGrid.DataBind();
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("删除成功!", "009039047043"), ""));
        }
        private void lbArrangmentSave_Click(object sender, EventArgs e)
        {
            // The window closes only after a successful save. On failure, the warning stays
            // visible and the dialog remains open.
            RunInTransactionDelegate funtion = new RunInTransactionDelegate(doArrangmentSave);
            this.doTran(funtion);
            if (tranFailed) return;
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("面试安排成功!", "009039047044"), ""));
            closeWindow();
        }

        private void doArrangmentSave()
        {
            #region 处理招聘需求状态
            // The interview's status is changed before any step is touched, and all of it runs
            // inside the same doTran transaction.
            InterView.UpdateStatus(ViewID, (int)Kingdee.ERP.HRMS.Enumerations.InterViewStatus.Arranged);
            InterView interview = new InterView(new Guid(ViewID));
            string url = "";
            Guid genzhukeID = Guid.Empty;
            // The steps are read from the same source as the grid. Each row supplies the step ID
            // and its integer Sequence.
            DataTable dataSource = this.GetDatasource();
            foreach (DataRow row in dataSource.Rows)
            {
                //根据行号排序，得到排序号，改变状态
                Guid interviewProcessID = (Guid)row["ID"];
                int sequence = (int)row["Sequence"];
                InterViewProcess interviewProcess = new InterViewProcess(interviewProcessID);
                User manager = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(interviewProcess.Interviewer);
                //当序号为1时 状态更改为待面试
                if (sequence == 1)
                {
                    //更改状态为“待面试”
                    interviewProcess.Status = (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessStatus.ScheduledInterview;
                    genzhukeID = manager.ID;
                }
                else //否则，为空，其实状态已经为新建
                {
                    interviewProcess.Status = (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessStatus.NewBuilded;
               
                }
                interviewProcess.Save();
                // Every interviewer receives a notice. Only the notice content of the sequence-1
                // step is kept, and it is passed as the url argument of the task. For example,
                // with steps 1, 2 and 3, three messages go out, and url holds the content built
                // for step 1.
                string message = sendNoticeToManager(manager, interview, interviewProcess);
                if (sequence == 1)
                {
                    url = message;
                }
            }

            //取得该记录第一条面试记录
            if (dataSource.Rows.Count > 0)
            {
                //发送消息给他，需要填写对应的面试记录
                string title = HRResource.GetResource("请填写", "009039047045") + interview.ApplicantName + HRResource.GetResource("的面试记录", "009039047046");
                // The second link always opens the record form for sequence 1 of this interview.
                string url2 = "../RCManage/RecruitProcessForm.aspx?sequence=1" + "&viewid=" + ViewID;
                User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                Message.SendTaskForSingle(genzhukeID, currentUser.ID, title, url, url2, new Guid(ViewID));
            }
            #endregion
        }

        /// <summary>
        /// 根据一个经理和一个招聘单生成一个定时器发送通知
        /// </summary>
        /// <param name="accepter"></param>
        /// <param name="view"></param>
        /// <param name="process"></param>
        private string sendNoticeToManager(User accepter, InterView view, InterViewProcess process)
        {
            string title =HRResource.GetResource("请参加", "009039046981") + view.ApplicantName + HRResource.GetResource("的面试！", "009039047047");
            // The content is the step details from GetProcessInforForSendNotice, followed by a
            // localized closing line and two HTML line breaks.
            string content = InterViewProcess.GetProcessInforForSendNotice(process.ID) + HRResource.GetResource("请准时参加！谢谢！", "009039046986") + "<br><br>";
            //给这个定时器的接受者发送消息
            Message.SendMessageForSingle(accepter.ID, view.HRID, title, content);
            return content;//返回邮件内容
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void closeWindow()
        {
            // The script sets rtnValue to true before closing the window, so the opener can see
            // the arrangement was saved.
            ltscript.Text = "rtnValue = true;window.close();";
        }

        /// <summary>
        /// The delegate runs inside a RunInTransaction. Any exception becomes a warning script
        /// showing its message and sets tranFailed. The finally block still disposes the
        /// transaction after the return in catch.
        /// </summary>
        private void doTran(RunInTransactionDelegate funtionDelegate)
        {
            RunInTransaction trans = new RunInTransaction();
            try
            {
                trans.Run(funtionDelegate);
            }
            catch (Exception exc)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", exc.Message, ""));
                tranFailed = true;
                return;
            }
            finally
            {
                trans.Dispose();
            }
        }
        private void doDelete()
        {
            // getInterViewID loads the chosen step once to find its interview id. The next line
            // loads the same step again for the delete.
            string ID = this.getInterViewID().ToString();
            InterViewProcess process = new InterViewProcess(new Guid(hdInterviewProcessID.Value));

            // Unless the page was opened to confirm an arrangement, everyone on the step's
            // receiver list is told about the deletion. The message is sent as the system user.
            // All of this is gathered before process.Delete(), because every lookup goes by the
            // process ID.
            if(fromAction != "HRConfirmArrangment")//删除面试安排，需要发送通知消息给所有的人
            {
                Hashtable items = InterViewProcess.GetInterViewInforByProcessID(process.ID);
                string applicantName = items["ApplicantName"].ToString();
                string title = HRResource.GetResource("删除应聘人", "009039046268") + applicantName + HRResource.GetResource("的一个面试安排的通知！", "009039047048");
                string content = "<br><br>" + HRResource.GetResource("你好！以下面试安排已经被删除，请注意！", "009039047049") + "<br><br>";
                content += InterViewProcess.GetProcessInforForSendNotice(process.ID);
        
                ArrayList receivers = new ArrayList();
                receivers = InterViewProcess.GetReceiverListByProcessID(process.ID);
                Message.SendMessages(receivers, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, title, content);  
 
            }
            process.Delete();

            //更新后面的记录的顺序号
            InterViewProcess.UpdateSequenceForAddOrDeleteAction("Delete", hdSequence.Value.ToString(), ID);
            //查看这个当前的面试信息,更新某个面试信息的面试地点和时间，如果没有则更新为空
            InterViewProcess newestProcess = InterViewProcess.GetInterViewProcess(ID, (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessStatus.NewBuilded);
            InterView view = new InterView(new Guid(ID));
            if (newestProcess != null)
            {
                view.ViewPlace = newestProcess.ViewPlace;
            }
            else
            {
                view.ViewPlace = "";
                view.ViewTime = DateTime.MinValue;
            }
            view.Save();
        }

        private void splitDateTime(DateTime datetime, out string dateString, out string timeString)
        {
            dateString = datetime.ToShortDateString();
            // Hour and minute are joined without padding. For example, 9:05 gives "9:5", and 14:30
            // gives "14:30".
            timeString = datetime.Hour + ":" + datetime.Minute;
        }


        private Guid getInterViewID()
        {
            // This throws a FormatException if the hidden field does not hold a Guid, for example
            // when no step was picked.
            InterViewProcess process = new InterViewProcess(new Guid(hdInterviewProcessID.Value));        
            return process.InterviewID;
        }
        /// <summary>
        /// The headers are set, then the rows keyed by "ID", and then the row count is copied into
        /// the hidden field for the client.
        /// </summary>
        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {  
           kdGrid.Columns[1].HeaderText = HRResource.GetResource("面试顺序", "009039046730");
           kdGrid.Columns[2].HeaderText = HRResource.GetResource("面试人", "009039046928");
           kdGrid.Columns[3].HeaderText = HRResource.GetResource("面试日期", "009039046736");
           kdGrid.Columns[4].HeaderText = HRResource.GetResource("节点状态", "009039047050");
            kdGrid.DataSource = GetDatasource();
            kdGrid.DataKeyField = "ID";
            hdkdGridRowCount.Value = kdGrid.DataSourceCount.ToString(); 
        }

        protected DataTable GetDatasource()
        {
            // The "id" query value is read on every call, including postbacks.
            return InterViewProcess.GetTableList(Request["id"]);
        }
        /// <summary>
        /// 换算分数
        /// </summary>
        protected string ConvertScore(int score)
        {
            // Each known InterViewProcessScore value maps to a localized label. Any other integer,
            // such as an unset score, shows "--".
            switch (score)
            {
                case (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessScore.Excellent: 
                    return HRResource.GetResource("优秀", "009039044663");
                case (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessScore.Good:
                    return HRResource.GetResource("良好", "009039044664");
                case (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessScore.General:
                    return HRResource.GetResource("一般", "009039046996");
                case (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessScore.UnGood:
                    return HRResource.GetResource("不合格", "009039046997");
                default :
                    return "--";
            }
        }
        protected string GetInterviewDate(object datestr)
        {
            // The value is converted to text, parsed, and shown as a short date in the current
            // culture. A null value throws on ToString.
            return DateTime.Parse(datestr.ToString()).ToShortDateString();
        }

        override protected void OnInit(EventArgs e)
        {
            // The handlers are attached before base.OnInit, so Load and the grid's data event find
            // them in place.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbAction.Click += new EventHandler(this.lbAction_Click);
            this.lbArrangmentSave.Click += new EventHandler(this.lbArrangmentSave_Click);
            this.kdGrid.GetDataSource += new EventHandler(this.kdGrid_GetDataSource);
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
