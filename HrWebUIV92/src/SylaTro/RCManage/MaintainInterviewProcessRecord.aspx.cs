/*
 * Lets a user add, edit or view one round of an interview process: its interviewer, place, date
 * and time. On the first request, the query parameters sequence, ActionType ("Add", "Edit" or
 * "view"), ViewProcessID and fromAction are copied into view state so that postbacks still have
 * them. For Edit and view, the existing round is loaded into the controls. Pressing OK checks that
 * an interviewer is chosen and that the time lies between the neighbouring rounds, then runs
 * doEdit or doAdd inside a transaction and writes a script that closes the window. Unless
 * fromAction is "HRConfirmArrangment", saving also sends notice messages.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
// using Kingdee.ERP.Framework;  (no type of it is used; the namespace is not in the tree, and declared it would hide the class Framework from pages in Kingdee.ERP.*)
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.CommonFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CoreFramework;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.HR.Base;

namespace SylaTro.RCManage
{
    public class MaintainInterviewProcessRecord : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        /// <summary>
        /// hdInterViewPersonId holds the chosen interviewer's owner id, which GetUserIdByEmID
        /// converts to a user id before saving. hdInterViewPersonIdOld keeps the id loaded for an
        /// edit, so doEdit can tell whether the interviewer changed.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInterViewPersonId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInterViewPersonIdOld;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInterViewDate;
        protected System.Web.UI.WebControls.Label Sequence;
        protected System.Web.UI.WebControls.LinkButton lbAction;
        protected System.Web.UI.WebControls.TextBox InterViewPerson;
        protected System.Web.UI.WebControls.TextBox InterViewTime;
        protected System.Web.UI.WebControls.TextBox InterViewPlace;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Panel PanelBtn;
        protected System.Web.UI.WebControls.RegularExpressionValidator revTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOK;

        #region 属性
       /// <summary>
       /// The four properties below live in view state. Each one is null when its query parameter
       /// was missing on the first request.
       /// </summary>
       private string ActionType
        {
            get 
            {
                return (string)ViewState["ActionType"];
            }
            set
            {
                ViewState["ActionType"]= value;
            }
        }
        private string ViewProcessID
        {
            get
            {
                return (string)ViewState["ViewProcessID"];
            }
            set
            {
                ViewState["ViewProcessID"] = value;
            }
        }
        private string SeqNo
        {
            get
            {
                return (string)this.ViewState["SeqNo"];
            }
            set
            {
                this.ViewState["SeqNo"] = value;
            }
        }
        private string fromAction
        {
            get
            {
                return (string)ViewState["fromAction"];
            }
            set
            {
                ViewState["fromAction"] = value;
            }
        }
        #endregion 属性

        #region 事件Event
        private void Page_Load(object sender, EventArgs e)
        {
             PrepareResources(typeof(MaintainInterviewProcessRecord), true);
            if (!Page.IsPostBack)
            {
                // The label gets the HTML-encoded sequence, while SeqNo keeps the raw text that
                // CheckDate later parses as an integer.
                if (Request["sequence"] != null)
                {
                    this.Sequence.Text = HttpUtility.HtmlEncode(Request["sequence"].ToString());
                    SeqNo = Request["sequence"].ToString();
                }
                if (Request["ActionType"] != null)
                {
                    this.ActionType = Request["ActionType"].ToString();
                }
                if (Request["ViewProcessID"] != null)
                {
                    this.ViewProcessID = Request["ViewProcessID"].ToString();
                }
                if (Request["fromAction"] != null)
                {
                    fromAction = Request["fromAction"].ToString();
                }
                // The interview date defaults to today; iniPage replaces it for Edit and view.
                hdInterViewDate.Value = DateTime.Now.ToShortDateString();

                // ActionType is compared case-sensitively, so only exactly "Edit" or "view" loads
                // an existing round.
                if (ActionType == "Edit" || ActionType == "view")
                {
                    iniPage();
                }

                this.revTime.ErrorMessage = HRResource.GetResource("请按24小时格式设置填写时间，如 09:00 , 15:30等", "009039047112");
            }
            else
            {
                // On postbacks the label is refilled from SeqNo.
                this.Sequence.Text = HttpUtility.HtmlEncode(SeqNo);
            }
        }

        /// <summary>
        /// Loads the round named by ViewProcessID into the controls: its sequence, its place, its
        /// date into the hidden field and its hh:mm time into the text box. The round stores the
        /// interviewer as a user id, so the page shows that user's owner name and keeps the owner
        /// id in both hidden fields. In view mode the button panel is hidden, so nothing can be
        /// saved.
        /// </summary>
        private void iniPage()
        {
            if (Request["ViewProcessID"] != null)
            {
                InterViewProcess viewProcess = new InterViewProcess(new Guid(ViewProcessID));
                if (viewProcess != null)
                {
                    Sequence.Text = viewProcess.Sequence.ToString();
                    this.InterViewPlace.Text = viewProcess.ViewPlace;

                    string dateString="";
                    string timeString="";
                    splitDateTime(viewProcess.ViewTime, out dateString, out timeString);
                    this.hdInterViewDate.Value = dateString;
                    this.InterViewTime.Text = timeString;

                    User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(viewProcess.Interviewer);
                    string name = user.Owner.Name;
                    string id = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(viewProcess.Interviewer).Owner.ID.ToString();
                    hdInterViewPersonId.Value = id;
                    hdInterViewPersonIdOld.Value = id;
                    this.InterViewPerson.Text = name;
                }
                if (ActionType == "view")
                {
                    this.PanelBtn.Visible = false;
                }
            }
        }

        /// <summary>
        /// Throws if the entered time is earlier than the previous round or later than the next
        /// round of the same interview; equal times pass. For Add, the new round takes position
        /// seq, so the round now at seq becomes its next one. Adding at 3 compares with rounds 2
        /// and 3, while editing round 3 compares with rounds 2 and 4. When GetInterViewProcess
        /// returns null for a neighbour, that side is not checked.
        /// </summary>
        private void CheckDate()
        {
            DateTime predateTime, nextdateTime;
            DateTime nowTime = getViewDateTime();
            int seq = int.Parse(SeqNo);
            int preSeq = seq - 1;
            int nextSeq = 0;
            if (ActionType == "Add")
            {
                nextSeq = seq;
            }
            else
            {
                nextSeq = seq + 1;
            }
            // This record is used only to find the interview id, so ViewProcessID must name an
            // existing round even in Add mode.
            InterViewProcess viewProcess = new InterViewProcess(new Guid(ViewProcessID));
            Guid interviewID = viewProcess.InterviewID;
            InterViewProcess preViewProcess = InterViewProcess.GetInterViewProcess(interviewID.ToString(), preSeq);
            InterViewProcess nextViewProcess = InterViewProcess.GetInterViewProcess(viewProcess.InterviewID.ToString(), nextSeq);
            if (preViewProcess != null)
            {
                predateTime = preViewProcess.ViewTime;
                if (nowTime < predateTime)
                {
                    string dateString ="";
                    string timeString = "";
                    splitDateTime(predateTime, out dateString, out timeString);
                    // The message shows the limit as a date plus hh:mm. imgOK_Click catches the
                    // exception and displays it.
                    throw (new Exception(HRResource.GetResource("请输入晚于", "009039047154") + dateString + " " + timeString + HRResource.GetResource("的时间！", "009039047155")));
                }
            }
            if (nextViewProcess != null)
            {
                nextdateTime = nextViewProcess.ViewTime;
                if (nowTime > nextdateTime)
                {
                    string dateString = "";
                    string timeString = "";
                    splitDateTime(nextdateTime, out dateString, out timeString);
                    throw (new Exception(HRResource.GetResource("请输入早于", "009039047156") + dateString + " " + timeString + HRResource.GetResource("的时间！", "009039047155")));
                }
            }
        }
        
        private void imgOK_Click(object sender, EventArgs e)
        {
            // A GUID string is 36 characters, so a value shorter than 10 means no interviewer was
            // picked. In that case an error message is registered and nothing is saved.
            if (hdInterViewPersonId.Value.Length < 10)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("error", "", HRResource.GetResource("请选择一个面试人！", "009039047152"), ""));
                return;
            }
            try
            {
                // The time-order check runs before any transaction starts, so a rejected time
                // writes nothing. The check is skipped when ViewProcessID is null.
                if (this.ActionType == "Edit" || ActionType == "Add")
                {
                    if (this.ViewProcessID != null)
                    {
                        CheckDate();
                    }
                }
                switch (ActionType)
                {
                    case "Edit":
                        RunInTransactionDelegate func = new RunInTransactionDelegate(doEdit);
                        doTran(func);
                        break;
                    case "Add":
                        func = new RunInTransactionDelegate(doAdd);
                        doTran(func);
                        break;
                }
                // Reached after any ActionType that did not throw, including values matching
                // neither case. The script sets rtnValue to true and closes the window.
                this.ltscript.Text = "rtnValue=true;window.close();";
            }
            catch (Exception ex)
            {
                // Errors from validation, date parsing or the transaction all land here and are
                // shown to the user, and the window stays open.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("error", "", ex.Message, ""));
            }
        }

        /// <summary>
        /// Updates the round from the form and notifies the people involved. The old arrangement
        /// text is read before Save and the new text after it, so the message can show both. Round
        /// 1 also copies the place onto the parent InterView. When the interviewer changed, the
        /// previous interviewer is added to the receivers and the old arrangement is labelled as
        /// cancelled. Messages are sent as the system user, and none are sent when fromAction is
        /// "HRConfirmArrangment".
        /// </summary>
        private void doEdit()
        {
            //添加短信通知
            string subject = HRResource.GetResource("面试安排更新通知！", "009039047157");
            string content = HRResource.GetResource("<br><br>你好！面试安排的更新信息如下：<br><br>", "009039047158");
            string oldProcess = "";
            string newProcess = "";
            InterViewProcess viewProcess = new InterViewProcess(new Guid(ViewProcessID));
            Guid userId = InterViewProcess.GetUserIdByEmID(new Guid(hdInterViewPersonId.Value));
            oldProcess = InterViewProcess.GetProcessInforForSendNotice(viewProcess.ID) + "<br>";
            viewProcess.Interviewer = userId;
            viewProcess.ViewPlace = InterViewPlace.Text.Trim();
            viewProcess.ViewTime = getViewDateTime();
            viewProcess.Save();
            newProcess = InterViewProcess.GetProcessInforForSendNotice(new Guid(ViewProcessID)) + "<br>";
            if (viewProcess.Sequence == 1) //第1轮面试需要更新面试表的属性
            {
                InterView interView = new InterView(viewProcess.InterviewID);
                interView.ViewPlace = InterViewPlace.Text.Trim();
                interView.Save();
            }
            if (this.fromAction != "HRConfirmArrangment")
            {
                content += HRResource.GetResource("新的面试安排的信息：<br>", "009039047159") + newProcess;
                ArrayList receiverList = new ArrayList();
                receiverList = InterViewProcess.GetReceiverListByProcessID(new Guid(ViewProcessID));
                if (hdInterViewPersonIdOld.Value != hdInterViewPersonId.Value)
                {
                    Guid LastViewerID = InterViewProcess.GetUserIdByEmID(new Guid(hdInterViewPersonIdOld.Value));
                    receiverList.Add(LastViewerID);
                    content += HRResource.GetResource("旧的面试安排(已取消)的信息：<br>", "009039047160") + oldProcess;
                }
                else
                {
                    content += HRResource.GetResource("旧的面试安排的信息：<br>", "009039047161") + oldProcess;
                }

                Message.SendMessages(receiverList, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, subject, content);
            }
        }

        /// <summary>
        /// Runs the delegate through RunInTransaction and disposes the transaction in every case.
        /// Any exception passes on to imgOK_Click.
        /// </summary>
        private void doTran(RunInTransactionDelegate funtionDelegate)
        {
            RunInTransaction tran = new RunInTransaction();
            try
            {
                tran.Run(funtionDelegate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                tran.Dispose();
            }
        }

        /// <summary>
        /// Creates a new round at the requested sequence for the interview that owns the round
        /// named by ViewProcessID. UpdateSequenceForAddOrDeleteAction receives the action type,
        /// sequence and interview id before the new record is saved. Status is 0 when fromAction is
        /// "HRConfirmArrangment"; otherwise it is 2 for round 1 and 1 for later rounds, and all
        /// receivers of the interview get a notice with the new arrangement.
        /// </summary>
        private void doAdd()
        {
            Guid interviewID = getInterViewID();
            InterViewProcess.UpdateSequenceForAddOrDeleteAction(ActionType, Request["sequence"].ToString(), interviewID.ToString());
            InterViewProcess viewProcess = new InterViewProcess();
            viewProcess.ID = Guid.NewGuid();
            viewProcess.Interviewer = InterViewProcess.GetUserIdByEmID(new Guid(hdInterViewPersonId.Value));
            viewProcess.InterviewID = interviewID;
            // The sequence comes from the query string here, and a non-numeric value makes
            // int.Parse throw inside the transaction.
            viewProcess.Sequence = int.Parse(Request["sequence"]);
            viewProcess.ViewPlace = InterViewPlace.Text.Trim();
            viewProcess.ViewTime = getViewDateTime();
            if (fromAction == "HRConfirmArrangment")
            {
                viewProcess.Status = 0;
            }
            else
            {
                if (viewProcess.Sequence == 1)
                { 
                    viewProcess.Status = 2;
                }
                else
                {
                    viewProcess.Status = 1;
                }
            }
            viewProcess.Save();
            if (fromAction != "HRConfirmArrangment")
            {
                string subject = HRResource.GetResource("新增加面试安排通知！", "009039047162");
                string content = HRResource.GetResource("<br><br>你好！新添加一个面试安排，请注意！<br><br>", "009039047163");
                string processInfor = InterViewProcess.GetProcessInforForSendNotice(viewProcess.ID);
                content += processInfor;
                Guid advanceId = System.Guid.Empty;
                InterView.SendMsgToAllReceiver(interviewID, true, true, subject, content, advanceId);
            }
        }

        private Guid getInterViewID()
        {
            InterViewProcess viewProcess = new InterViewProcess(new Guid(ViewProcessID));
            return viewProcess.InterviewID;
        }

        /// <summary>
        /// Splits a DateTime into the short date string and a zero-padded 24-hour hh:mm. For
        /// example, 9:05 in the morning gives "09:05" and 15:30 stays "15:30".
        /// </summary>
        private void splitDateTime(DateTime datetime,out string dateString, out string timeString)
        {
            dateString = datetime.ToShortDateString();
            timeString = formatTimeString(datetime.Hour.ToString()) + ":" + formatTimeString(datetime.Minute.ToString());
        }

        /// <summary>
        /// Pads a one-digit number with a leading zero, so "7" becomes "07"; longer strings are
        /// returned unchanged.
        /// </summary>
        private string formatTimeString(string num)
        {
            if (num.Length == 1)
            {
                num = "0" + num;
            }
            return num;
        }

        /// <summary>
        /// 返回做过输入合法检查的面试日期
        /// </summary>
        /// <returns></returns>
        private DateTime getViewDateTime()
        {
            // The time text is appended only when it is longer than three characters once trimmed.
            // "9:30" is appended, but "930" or an empty box is ignored, which gives midnight of
            // that date. DateTime.Parse uses the current culture and throws FormatException on
            // text it cannot read.
            string dateTimeStr = hdInterViewDate.Value;
            if (InterViewTime.Text.Trim().Length > 3)
            {
                dateTimeStr = dateTimeStr + " " + InterViewTime.Text.Trim();
            }
            return DateTime.Parse(dateTimeStr);
        }
        #endregion 事件Event

        #region WebForm 设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // By this point InitializeComponent has attached Page_Load and imgOK_Click and set the
            // captions of both buttons.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgOK.Click += new System.EventHandler(this.imgOK_Click);
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            imgOK.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion


    }
}
