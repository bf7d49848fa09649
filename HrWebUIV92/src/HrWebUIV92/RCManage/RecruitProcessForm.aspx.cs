/*
 * Lets an interviewer record and act on one interview step of an applicant, identified by the
 * viewid and sequence query values. On the first request Page_Load fills the grade list, and
 * InitPage loads the interview and its step, copying the stored remark, scores and grade into the
 * form. The buttons then post back. lbsaveresult_Click only stores the form into the step. Save
 * stores it and moves the interview on according to a result code. lbnReturn_Click hands the step
 * back to the previous interviewer, and lbRecommend_Click only closes the task. ViewId and Type
 * are re-read from the query on every request, so all handlers share them.
 */
namespace HrWebUIV92.RCManage
{
    public class RecruitProcessForm : Kingdee.HR.Base.KDBasePage
    {
        #region 控件定义
        protected System.Web.UI.WebControls.LinkButton lbnCanBeHire;
        protected System.Web.UI.WebControls.LinkButton lbnNotHire;
        protected System.Web.UI.WebControls.LinkButton lbsaveresult;
        protected System.Web.UI.WebControls.LinkButton lbBackUp;
        protected System.Web.UI.WebControls.LinkButton lbReturn;
        protected System.Web.UI.WebControls.LinkButton lbRecommend;
        protected System.Web.UI.WebControls.TextBox txtExamScore;
        protected System.Web.UI.WebControls.DropDownList rbnValue;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.TextBox txtApplicantName;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInterviewDate;
        protected System.Web.UI.WebControls.TextBox txtInterviewScore;

        #endregion
        #region 页面属性定义
        /// <summary>
        /// Holds the raw viewid query value and is refreshed in every Page_Load; handlers convert
        /// it with new Guid, which throws if it is missing or not a Guid.
        /// </summary>
        protected string ViewId;

        /// <summary>
        /// Copies of the values InitPage derives are kept in ViewState under these keys so they
        /// survive postbacks; the plain fields further down are empty again on later requests.
        /// </summary>
        public string Applicant_Id
        {
            get { return (string)this.ViewState["Applicant_Id"]; }
            set { this.ViewState["Applicant_Id"] = value; }
        }

        public string Position_Id
        {
            get { return (string)this.ViewState["Position_Id"]; }
            set { this.ViewState["Position_Id"] = value; }
        }
        public string Position_Type
        {
            get { return (string)this.ViewState["Position_Type"]; }
            set { this.ViewState["Position_Type"] = value; }
        }
        public string View_ID
        {
            get { return (string)this.ViewState["View_ID"]; }
            set { this.ViewState["View_ID"] = value; }
        }
        public string Sequence_No
        {
            get { return (string)this.ViewState["Sequence_No"]; }
            set { this.ViewState["Sequence_No"] = value; }
        }

        protected string Status
        {
            get { return (string)this.ViewState["Status"]; }
            set { this.ViewState["Status"] = value; }
        }
        /// <summary>
        /// Mirrors the type query value and is reassigned in every Page_Load. When it is null, the
        /// step number comes from the sequence query value; otherwise step 1 is used and a missing
        /// step record may be created.
        /// </summary>
        protected string Type
        {
            get { return (string)this.ViewState["Type"]; }
            set { this.ViewState["Type"] = value; }
        }

        /// <summary>
        /// Filled only inside InitPage, which runs on the first request, and copied from there into
        /// the ViewState properties.
        /// </summary>
        protected string ApplicantId;
        protected string PositionId;
        protected string PersonType;
        protected string SequenceNo;

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        #endregion
        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(RecruitProcessForm));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("面试流程处理", "009039047401");
            // Read before the IsPostBack test so that button handlers on postbacks see the same
            // viewid and type.
            ViewId = Request["viewid"];
            Type = Request["type"];
            if (!IsPostBack)
            {
                // The grades must be in the list before InitPage runs, because InitPage selects
                // the stored grade among these items.
                initdrp();
                InitPage();
            }

        }
        #endregion
        #region 页面初始化
        /// <summary>
        /// Fills rbnValue with each grade row's name as text and its id as value; Save turns the
        /// selected value into a Guid, so the ids must be Guid strings.
        /// </summary>
        private void initdrp()
        {
            System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.CodeClass.GetAppraiseGradeList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                rbnValue.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i]["name"].ToString(), dt.Rows[i]["id"].ToString()));
            }

        }
        /// <summary>
        /// Loads interview and step data into the form. It may instead answer with a closing alert
        /// script and return early, either when the task no longer applies or when no step record
        /// exists.
        /// </summary>
        private void InitPage()
        {
            this.hdInterviewDate.Value = System.DateTime.Now.ToShortDateString();
            //面试顺序,没有时默认为第一次
            int sequence = Type == null ? int.Parse(Request["sequence"]) : 1;
            // The step number is taken from the sequence query value only when type is absent, and
            // int.Parse throws if that value is missing; with type present it is always 1.
            SequenceNo = sequence.ToString();
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView iv = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new System.Guid(ViewId));
            bool jumpstyle = false;
            // Any interview status other than 6 sets jumpstyle, which later forces Status to "1".
            // If the page was opened from a message not yet dealt with, that message is marked
            // dealt and the window closes before any form data is loaded.
            if (iv.Status != 6)
            {
                jumpstyle = true;
                string msgid = Request["msgid"];
                if (msgid != null)
                {
                    System.Guid msgguid = new System.Guid(Request["msgid"]);
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message newmsg = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message(msgguid);
                    if (!newmsg.IsDeal)//如果该消息未经处理
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(msgguid);
                        Response.Write("<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前应聘人不处于面试过程，点击确认后该条任务会标记为已经处理！", "009039047412") + "');window.close();</script>");
                        return;
                    }
                }
            }

            ApplicantId = iv.ApplicantID.ToString();
            PersonType = iv.IdentityTypeCode.ToString();
            this.txtApplicantName.Text = iv.ApplicantName;
            // An empty PositionID leaves PositionId null and shows an empty position; otherwise
            // the text is the position's org unit full name, a slash, and its name.
            if (iv.PositionID != System.Guid.Empty)
            {
                PositionId = iv.PositionID.ToString();
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(new System.Guid(PositionId));
                this.txtPosition.Text = pos.OrgUnitFullName + "/" + pos.Name;
            }
            else
            {
                this.txtPosition.Text = "";
            }
            // InitPage is only called when IsPostBack is false, so this branch always runs and
            // stores the derived values in ViewState.
            if (!this.Page.IsPostBack)
            {
                Applicant_Id = ApplicantId;
                Position_Id = PositionId;
                Position_Type = PersonType;
                View_ID = ViewId;
                Sequence_No = SequenceNo;
            }
            // Looks up the step for this interview and step number; null means no step record
            // exists.
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess ivp = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetInterViewProcess(ViewId, sequence);
            if (ivp != null)
            {
                // Stored values are copied into the form only when the step has a non-empty
                // remark, a positive score or a positive grade.
                if (ivp.Remark != "" || ivp.Score > 0 || ivp.Grade > 0)
                {
                    this.txtComment.Text = ivp.Remark;
                    txtExamScore.Text = ivp.Score.ToString();
                    txtInterviewScore.Text = ivp.InterviewScore.ToString();
                    //绑定评估等级
                    for (int i = 0; i < rbnValue.Items.Count; i++)
                    {
                        // Walks the items and leaves the selection on the first one whose value
                        // equals GradeID. For example, with items A, B, C and GradeID matching B,
                        // the loop stops at index 1; with no match, the last item stays selected.
                        rbnValue.SelectedIndex = i;
                        if (rbnValue.SelectedItem.Value == ivp.GradeID.ToString())
                        {
                            break;
                        }
                    }
                }
                // Step status 1, 2 or 5 gives Status "0" and any other status gives "1"; jumpstyle
                // then overrides the result to "1".
                if (ivp.Status == 1 || ivp.Status == 2 || ivp.Status == 5)//发送状态
                    Status = "0";
                else
                    Status = "1";
                if (jumpstyle)
                {
                    Status = "1";
                }
            }
            else if (Type == null)
            {
                // With no step record and no type, the page alerts and closes.
                Response.Write("<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("找不到相应的面试流程记录，请与HR人员联系！", "009039047406") + "');window.close();</script>");
                return;
            }
            else//已完成面试
            {
                // With type present and equal to "view", the page alerts and closes. Any other
                // type value leaves the empty form open, so lbsaveresult_Click or Save can create
                // the step.
                if (Type == "view")
                {
                    Response.Write("<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("找不到相应的面试记录，可能该人员未经面试直接录用！", "009039047407") + "');window.close();</script>");
                }
            }
            

        }
        #endregion
        #region 保存评估
        /// <summary>
        /// Stores the form into the current step, then moves the interview on by result: 0 and 2
        /// set interview statuses 7 and 8, and 1 passes the applicant to the next step or ends the
        /// interview. The buttons call it only with 0, 1 or 2. The step is re-read from storage
        /// because values found in InitPage do not survive the postback.
        /// </summary>
        private void Save(int result)
        {
            int sequence = Type == null ? int.Parse(Request["sequence"]) : 1;

            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess ivp = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetInterViewProcess(ViewId, sequence);
            if (ivp != null)
            {
                ivp.Remark = txtComment.Text;
                ivp.GradeID = new System.Guid(rbnValue.SelectedItem.Value);
                // An empty interview score leaves the stored value unchanged, while an empty or
                // blank exam score resets it to 0; non-numeric text makes decimal.Parse throw.
                if (txtInterviewScore.Text != "")
                {
                    ivp.InterviewScore = decimal.Parse(txtInterviewScore.Text.ToString());
                }
                string strScore = txtExamScore.Text;
                if (strScore.Trim().Length == 0)
                    ivp.Score = 0;
                else
                    ivp.Score = decimal.Parse(strScore);
                //获取日期时间框中用户输入的日期时间
                try
                {
                    // An unparsable hidden date falls back to today's date.
                    ivp.InterviewDate = System.DateTime.Parse(this.hdInterviewDate.Value);
                }
                catch
                {
                    ivp.InterviewDate = System.DateTime.Today;
                }
                // Maps the result to a step status: 0 gives 4, 1 gives 3 and 2 gives 6. -1 would
                // remain only for other results, which the buttons never pass.
                int Ft_Status = -1;
                switch (result)
                {
                    case 0://通知
                        {
                            Ft_Status = 4;
                            break;
                        }
                    case 1://继续
                        {
                            Ft_Status = 3;
                            break;
                        }
                    case 2://暂定
                        {
                            Ft_Status = 6;
                            break;
                        }
                }
                ivp.Status = Ft_Status;
                ivp.Save();
            }
            else
            {
                // Without a type, a missing step is an error: the alert goes into ltscript and the
                // method returns before any status or message change.
                if (Type == null)
                {
                    ltscript.Text = "<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("找不到相应的面试流程记录，请与系统管理员联系！", "009039047408") + "');window.close();</script>";
                    return;
                }
                else
                {
                    // With a type, a missing step is created as step 1 for the current user, and
                    // an unparsable date throws on this path. ivp then points to the new step so
                    // the later code can read its ID and interviewer.
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess newIVP = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess();
                    newIVP.ID = System.Guid.NewGuid();
                    newIVP.Interviewer = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName()).Owner.ID;
                    newIVP.InterviewID = new System.Guid(ViewId);
                    newIVP.Remark = txtComment.Text;

                    if (rbnValue.SelectedItem != null)
                    {
                        newIVP.GradeID = new System.Guid(rbnValue.SelectedItem.Value);
                    }
                    if (txtExamScore.Text != "")
                    {
                        newIVP.Score = decimal.Parse(txtExamScore.Text);
                    }
                    if (txtInterviewScore.Text != "")
                    {
                        newIVP.InterviewScore = decimal.Parse(txtInterviewScore.Text);
                    }
                    newIVP.Sequence = 1;
                    newIVP.InterviewDate = System.DateTime.Parse(this.hdInterviewDate.Value);
                    newIVP.Save();
                    ivp = newIVP;
                }
            }
            //不需要消息来处理，同时发送所有面试者面试通知
            if (result == 0)//如果通知应聘人结果
            {
                int status = 7;//后台设置，等待发送面试结果
                // Updates the interview status, messages the next interviewer and sets the next
                // step status to 7; result 2 uses the same calls with 8 but updates the step
                // status before messaging.
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.UpdateStatus(ViewId, status);//设置人员状态
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.sendMessageToNextInterviewer(ViewId, sequence, status);
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.setNextProcessStatus(ViewId, sequence, 7);//改变面试流程中的状态
            }
            else if (result == 1)//结果为继续
            {
                // Moving on happens only when type is absent and a higher step exists. For
                // example, at step 2 with max 3, step 3 is fetched, its interviewer gets a task
                // linking to this page with sequence=3, and that step is set to status 2.
                if (Type == null && Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetMaxSequence(ViewId) > sequence)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView iv = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new System.Guid(ViewId));
                    int oldsequence = sequence;
                    // The pre-increment makes sequence the next step for the fetch and the task
                    // URL, while oldsequence keeps the current step for the HR notice.
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess ivpinfor = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetInterViewProcess(ViewId, ++sequence);
                    string remark = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请填写 ", "009039047045") + iv.ApplicantName + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 的面试记录", "009039047100");
                    string url = "../RCManage/RecruitProcessForm.aspx?sequence=" + sequence.ToString() + "&viewid=" + ViewId;
                    //发送消息
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(ivpinfor.Interviewer, System.Guid.Empty, remark, "", url, new System.Guid(ViewId));
                    ivpinfor.Status = 2;
                    ivpinfor.Save();
                    //发送给当前面试人本次面试通过的消息
                    string messagesender = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(ivp.Interviewer).Owner.Name;
                    remark = messagesender + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已经通过", "009039047413") + iv.ApplicantName + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的面试！", "009039047047");
                    string processcontent = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetProcessInforForSendNotice(ivp.ID);
                    //发送给HR和应聘人部门主管
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.sendMessageToHrAndPrincipal(ViewId, oldsequence, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, remark, processcontent, false);
                }
                else
                {
                    // At the last step, or whenever type is present, the interview gets status 9
                    // and HR and the principal are notified. An SMS then goes out if the
                    // applicant's mobile number is non-empty.
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.UpdateStatus(ViewId, 9);
                    //发送给HR和应聘人部门主管
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView iv = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(new System.Guid(ViewId));
                    string remark = iv.ApplicantName + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的面试结束！", "009039047414");
                    string processcontent = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetProcessInforForSendNotice(ivp.ID);
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.sendMessageToHrAndPrincipal(ViewId, sequence, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, remark, processcontent, false);

                    //通知应聘人面试通过
                    string smsContent = Kingdee.ERP.HRMS.Common.HRResource.GetResource("恭喜！您应聘'{0}'的面试已经通过！", "009039047422");
                    // The resource text has a {0} placeholder, which is filled with the position
                    // name.
                    smsContent = string.Format(smsContent, iv.PositionName);
                    string mobile = iv.Mobile;
                    if (mobile.Length > 0)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToSmsTask smsSynTask = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToSmsTask(mobile, smsContent, true);
                        smsSynTask.SendSms();
                    }
                }
            }
            else//暂定，发送给面试记录人
            {
                // Uses the same next-step status 7 as result 0, but sets it before messaging the
                // next interviewer.
                int status = 8;
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.UpdateStatus(ViewId, status);//设置面试人员状态
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.setNextProcessStatus(ViewId, sequence, 7);//改变面试流程中的状态
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.sendMessageToNextInterviewer(ViewId, sequence, status);
            }
            // With a msgid, the originating task is marked dealt, an alert is shown and the window
            // closes. Without one, the script sets window.parent.m_dictReturn to true and closes
            // the window.
            string msgid = Request["msgid"];
            if (msgid != null)
            {
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(new System.Guid(Request["msgid"]));
                Response.Write("<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("任务处理完毕！", "009039047409") + "');window.close();</script>");
                return;
            }
            //本地处理的话打开了新的非模态窗口
            Response.Write("<script language=javascript>window.parent.m_dictReturn=true;window.close();</script>");
        }
        #endregion
        #region 按钮事件
        /// <summary>
        /// Saves the form into the current step without changing any status or sending messages,
        /// and leaves the window open. Like Save, it creates step 1 when no step exists and type is
        /// present.
        /// </summary>
        private void lbsaveresult_Click(object sender, System.EventArgs e)
        {
            int sequence = Type == null ? int.Parse(Request["sequence"]) : 1;
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess ivp = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetInterViewProcess(ViewId, sequence);
            if (ivp != null)
            {
                ivp.Remark = txtComment.Text;
                // A selected grade overwrites GradeID. The loop below then reselects the item
                // whose value matches GradeID, leaving the last item selected if none matches.
                if (rbnValue.SelectedItem != null)
                    ivp.GradeID = new System.Guid(rbnValue.SelectedItem.Value);
                for (int i = 0; i < rbnValue.Items.Count; i++)
                {
                    rbnValue.SelectedIndex = i;
                    if (rbnValue.SelectedItem.Value == ivp.GradeID.ToString())
                    {
                        break;
                    }
                }
                if (txtInterviewScore.Text != "")
                {
                    ivp.InterviewScore = decimal.Parse(txtInterviewScore.Text.ToString());
                }
                string strScore = txtExamScore.Text;
                if (strScore.Trim().Length == 0)
                    ivp.Score = 0;
                else
                    ivp.Score = decimal.Parse(strScore);
                //获取日期时间框中用户输入的日期时间
                try
                {
                    ivp.InterviewDate = System.DateTime.Parse(this.hdInterviewDate.Value);
                }
                catch
                {
                    ivp.InterviewDate = System.DateTime.Today;
                }
                ivp.Save();
            }
            else
            {
                if (Type == null)
                {
                    ltscript.Text = "<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("找不到相应的面试流程记录，请与系统管理员联系！", "009039047408") + "');window.close();</script>";
                    return;
                }
                else
                {
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess newIVP = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess();
                    newIVP.ID = System.Guid.NewGuid();
                    newIVP.Interviewer = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName()).Owner.ID;
                    newIVP.InterviewID = new System.Guid(ViewId);
                    newIVP.Remark = txtComment.Text;

                    if (rbnValue.SelectedItem != null)
                    {
                        newIVP.GradeID = new System.Guid(rbnValue.SelectedItem.Value);
                    }
                    if (txtExamScore.Text != "")
                    {
                        newIVP.Score = decimal.Parse(txtExamScore.Text);
                    }
                    if (txtInterviewScore.Text != "")
                    {
                        newIVP.InterviewScore = decimal.Parse(txtInterviewScore.Text);
                    }
                    newIVP.Sequence = 1;
                    newIVP.InterviewDate = System.DateTime.Parse(this.hdInterviewDate.Value);
                    newIVP.Save();
                }
            }
        }


        /// <summary>
        /// lbnCanBeHire maps to result 1, lbnNotHire to 0 and lbBackUp to 2; this mapping decides
        /// which branch of Save runs.
        /// </summary>
        private void lbnCanBeHire_Click(object sender, System.EventArgs e)
        {
            Save(1);
        }

        private void lbnNotHire_Click(object sender, System.EventArgs e)
        {
            Save(0);
        }

        private void lbBackUp_Click(object sender, System.EventArgs e)
        {
            Save(2);
        }
        /// <summary>
        /// Stores nothing: it only marks the originating task dealt or signals the parent window,
        /// then closes.
        /// </summary>
        private void lbRecommend_Click(object sender, System.EventArgs e)
        {
            string msgid = Request["msgid"];
            if (msgid != null)
            {
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(new System.Guid(Request["msgid"]));
                Response.Write("<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("任务处理完毕！", "009039047409") + "');window.close();</script>");
                return;
            }
            //本地处理的话打开了新的非模态窗口
            Response.Write("<script language=javascript>window.parent.m_dictReturn=true;window.close();</script>");
        }
        /// <summary>
        /// Hands the applicant back to the previous step's interviewer. The current step gets
        /// status 1 and the previous one gets 5, and the previous interviewer is told to redo the
        /// record. For example, at step 3 the previous step 2 is loaded and the task URL carries
        /// sequence=2.
        /// </summary>
        private void lbnReturn_Click(object sender, System.EventArgs e)
        {
            //站在当前人的角度上讲的，要返回给前一个人，所以我们先找到面试的次数，再去找前一个面试官
            int thissequence = Type == null ? int.Parse(Request["sequence"]) : 1;
            // With type present the step is always 1, so returning is always refused.
            if (thissequence < 2)//第一个面试就不存在返回的问题
            {
                // A new Guid as the key makes each script block unique, so a repeated registration
                // is not dropped.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("这是第一个面试，不能退回！", "009039047415"), ""));
                return;
            }
            int sequence = thissequence - 1;
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess ivp = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetInterViewProcess(ViewId, sequence);
            if (ivp == null)
            {
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("没找到上一个面试节点！", "009039047416"), ""));
                return;
            }
            Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess ivp2p = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetInterViewProcess(ViewId, thissequence);
            // Statuses change only when the current step record exists; the messages are sent
            // either way.
            if (ivp2p != null)
            {
                ivp2p.Status = 1;
                ivp.Status = 5;
                ivp.Save();
                ivp2p.Save();
            }
            //发消息，重新填写面试结果
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            // The returned table must contain ApplicantName, otherwise the ToString call below
            // throws.
            ht = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetInterViewInforByProcessID(ivp.ID);
            string messagesender = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(ivp.Interviewer).Owner.Name;
            string applicantname = ht["ApplicantName"].ToString();
            string remark = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请面试人", "009039047417") + messagesender + Kingdee.ERP.HRMS.Common.HRResource.GetResource("重新填写", "009039047418") + applicantname + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的面试结果！", "009039047419");
            string processcontent = Kingdee.ERP.HRMS.Common.HRResource.GetResource("<br><br>面试节点的相关信息如下:<br><br>", "009039047420") + Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetProcessInforForSendNotice(ivp.ID);
            System.Collections.ArrayList meSenders = new System.Collections.ArrayList();
            // The receivers come from the previous step and get the general message, while that
            // step's interviewer also gets a task linking back to this page.
            meSenders = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewProcess.GetReceiverListByProcessID(ivp.ID);
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessages(meSenders, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, remark, processcontent);
            remark = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请重新填写", "009039047421") + applicantname + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的面试记录", "009039047046");
            string url = "../RCManage/RecruitProcessForm.aspx?sequence=" + sequence.ToString() + "&viewid=" + ViewId;
            //发送消息
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(ivp.Interviewer, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, remark, processcontent, url, new System.Guid(ViewId));
            //把该条消息处理掉
            string msgid = Request["msgid"];
            if (msgid != null)
            {
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(new System.Guid(Request["msgid"]));
                Response.Write("<script language=javascript>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("任务处理完毕！", "009039047409") + "');window.close();</script>");
                return;
            }
            //本地处理的话打开了新的非模态窗口
            Response.Write("<script language=javascript>window.parent.m_dictReturn=true;window.close();</script>");
        }

        #endregion
        #region 自动生成
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired before base.OnInit runs; Load is raised later in the page lifecycle,
        /// so Page_Load is attached in time.
        /// </summary>
        override protected void OnInit(System.EventArgs e)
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
            lbnCanBeHire.Click += new System.EventHandler(this.lbnCanBeHire_Click);
            lbnNotHire.Click += new System.EventHandler(this.lbnNotHire_Click);
            lbBackUp.Click += new System.EventHandler(this.lbBackUp_Click);
            lbReturn.Click += new System.EventHandler(this.lbnReturn_Click);
            lbRecommend.Click += new System.EventHandler(this.lbRecommend_Click);
            lbsaveresult.Click += new System.EventHandler(this.lbsaveresult_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #endregion
    }
}
