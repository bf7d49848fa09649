/*
 * Builds an HTML email of one subordinate's work plan for a period, optionally followed by a
 * second "forward" period's plan, and mails it to the recipients configured for the current
 * employee. Page_Load only captures a savesuccess flag; the work happens in lbsend_Click. It
 * validates request values, checks that the plan owner is one of the sender's underlings, and
 * loads the plan record, its work items and the period dates. It then joins GetTableBodyValue's
 * item grid with GetTableBodyFix's remark, score and signature rows, whose labels and visibility
 * come from GetFieldInfo. Outcomes are reported through the Status string kept in ViewState, and
 * send failures are caught into it.
 */
namespace HrWebUIV92.MyPlan
{
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Data;

    /// <summary>
    /// Page class whose two ViewState-backed properties carry results across postbacks. The period
    /// Guids are rebuilt from the request on each send.
    /// </summary>
    public class MyPlanSendEmail : KDBasePage
    {
        /// <summary>
        /// Plan period to send, parsed from the CurrentPeriodID request value in lbsend_Click; the
        /// send stops with "noCurrentPeriod" when it is absent.
        /// </summary>
        protected Guid currentperiodid = Guid.Empty;
        /// <summary>
        /// Optional second period appended after the current plan; Guid.Empty means no forward plan
        /// is rendered.
        /// </summary>
        protected Guid forwardperiodid = Guid.Empty;
        protected System.Web.UI.WebControls.LinkButton lbsend;
        protected KDErpButton btn_sure;
        protected KDErpButton btn_cancel;
        protected KDErpButton btn_close;

        /// <summary>
        /// Flag text defaulting to "false" when ViewState holds nothing; Page_Load seeds it from
        /// the query string and lbsend_Click resets it to "false" before building a mail.
        /// </summary>
        protected string SaveSuccess
        {
            get
            {
                if (this.ViewState["SaveSuccess"] == null)
                {
                    return "false";
                }
                return this.ViewState["SaveSuccess"].ToString();
            }
            set
            {
                this.ViewState["SaveSuccess"] = value;
            }
        }

        /// <summary>
        /// Outcome code of the last send, defaulting to "load" before any click. Values set below
        /// include "failure", "noCurrentPeriod", "noSenderEmail", "noRecord", "norows",
        /// "successful" and "noRecieverEmail|" followed by a localized message.
        /// </summary>
        protected string Status
        {
            get
            {
                if (this.ViewState["Status"] == null)
                {
                    return "load";
                }
                return this.ViewState["Status"].ToString();
            }
            set
            {
                this.ViewState["Status"] = value;
            }
        }

        /// <summary>
        /// Resources are prepared on every request, but savesuccess is copied only on the first
        /// GET; later postbacks keep whatever ViewState already holds.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(MyPlanSendEmail));
            if ((!base.IsPostBack && (base.Request["savesuccess"] != null)) && (base.Request["savesuccess"] != string.Empty))
            {
                this.SaveSuccess = base.Request["savesuccess"];
            }
        }

        /// <summary>
        /// Sends the plan mail. Each early exit leaves Status describing why, so the order of
        /// checks decides which code a bad request reports: missing SelEmpId or current employee
        /// gives "failure", missing CurrentPeriodID gives "noCurrentPeriod", and a non-underling
        /// owner gives "failure" again.
        /// </summary>
        private void lbsend_Click(object sender, EventArgs e)
        {
            string senderId;
            string selEmpId;
            // SelEmpId names the plan owner whose plan is mailed, not the sender.
            if ((base.Request["SelEmpId"] != null) && (base.Request["SelEmpId"] != string.Empty))
            {
                selEmpId = base.Request["SelEmpId"];
            }
            else
            {
                this.Status = "failure";
                return;
            }
            //发件人为当前职员，不取请求中的 senderId
            Employee currentEmployee = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee;
            if (currentEmployee != null)
            {
                senderId = currentEmployee.ID.ToString();
            }
            else
            {
                this.Status = "failure";
                return;
            }
            // A non-empty value that is not a Guid makes the constructor throw rather than setting
            // a Status.
            if ((base.Request["CurrentPeriodID"] != null) && (base.Request["CurrentPeriodID"] != string.Empty))
            {
                this.currentperiodid = new Guid(base.Request["CurrentPeriodID"]);
            }
            else
            {
                this.Status = "noCurrentPeriod";
                return;
            }
            // ForwardPeriodID is optional, so no Status is set when it is missing and
            // forwardperiodid stays Guid.Empty.
            if ((base.Request["ForwardPeriodID"] != null) && (base.Request["ForwardPeriodID"] != string.Empty))
            {
                this.forwardperiodid = new Guid(base.Request["ForwardPeriodID"]);
            }
            this.SaveSuccess = "false";
            // senderId was produced from a Guid above, so this parse round-trips the current
            // employee's ID.
            Guid empID = new Guid(senderId);
            Guid employeeID = new Guid(selEmpId);
            Employee employee = Employee.GetEmployee(empID);
            Employee planOwner = Employee.GetEmployee(employeeID);
            //所发的须是当前职员下属的计划（计划页职员列表中的人）
            if (ProcessManager.GetUnderling(currentEmployee).Select("EM_ID = '" + employeeID + "'").Length == 0)
            {
                this.Status = "failure";
                return;
            }
            // The sender's EMail must be non-empty because the mail tasks below send from the
            // sender's user account.
            if (employee == null)
            {
                this.Status = "noSenderEmail";
            }
            else if (employee.EMail == "")
            {
                this.Status = "noSenderEmail";
            }
            else
            {
                Guid userID = employee.userID;
                // The manager is initialized with the plan owner, so FindPlanRecord looks up the
                // owner's record for a period, not the sender's.
                ProcessManager manager = new ProcessManager();
                manager.Initial(planOwner, planOwner.User);
                ProcessRecord record = manager.FindPlanRecord(this.currentperiodid);
                if (record == null)
                {
                    this.Status = "noRecord";
                }
                else
                {
                    DataTable workItemByPlanID = WorkItem.GetWorkItemByPlanID(record.RecordID);
                    DataTable myPeriodByPeriodID = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByPeriodID(record.MyPeriodID);
                    DataTable forwardWorkItems = new DataTable();
                    DataTable forwardPeriod = new DataTable();
                    // When no forward period was requested, forwardPeriod stays an empty table, so
                    // the Rows.Count check further down skips the forward lookup.
                    if (this.forwardperiodid != Guid.Empty)
                    {
                        forwardPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByPeriodID(this.forwardperiodid);
                    }
                    string title = "";
                    // The subject line is the owner's name followed by the bracketed start--end
                    // range and the localized closing text. Dashes in the short date strings
                    // become dots, so a culture that formats with slashes keeps its slashes. A
                    // blank start or end cell leaves that side of the range empty.
                    if (myPeriodByPeriodID.Rows.Count > 0)
                    {
                        string startDate = "";
                        string endDate = "";
                        if ((myPeriodByPeriodID.Rows[0]["FStartTime"] != null) && (myPeriodByPeriodID.Rows[0]["FStartTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result = DateTime.Parse(myPeriodByPeriodID.Rows[0]["FStartTime"].ToString().Trim());
                            startDate = result.ToShortDateString();
                        }
                        if ((myPeriodByPeriodID.Rows[0]["FEndTime"] != null) && (myPeriodByPeriodID.Rows[0]["FEndTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result2 = DateTime.Parse(myPeriodByPeriodID.Rows[0]["FEndTime"].ToString().Trim());
                            endDate = result2.ToShortDateString();
                        }
                        title = planOwner.Name + "[" + startDate.Replace("-", ".") + "--" + endDate.Replace("-", ".") + HRResource.GetResource("]工作计划", "009036050505");
                    }
                    else
                    {
                        this.Status = "noCurrentPeriod";
                        return;
                    }
                    // forwardRecord stays null unless the forward period row exists and the owner
                    // has a record for it; only then is the two-plan layout used.
                    ProcessRecord forwardRecord = null;
                    if (forwardPeriod.Rows.Count > 0)
                    {
                        forwardRecord = manager.FindPlanRecord(this.forwardperiodid);
                        if (forwardRecord != null)
                        {
                            forwardWorkItems = WorkItem.GetWorkItemByPlanID(forwardRecord.RecordID);
                        }
                    }
                    // The item type Guid and the HM_EM_WorkItem table select which configurable
                    // grid columns GetAllItemField returns as three pipe-joined strings. The
                    // strings are split in step, so column k has a name, width and code at the
                    // same index.
                    string itemCodeByMyPlanItemTypeID = "245DB038-C567-49F4-9778-334003680F2F";
                    string tableName = "HM_EM_WorkItem";
                    string fieldName = "";
                    string fieldWidth = "";
                    string fieldCode = "";
                    MyPlanItemSetting.GetAllItemField(new Guid(itemCodeByMyPlanItemTypeID), tableName, ref fieldName, ref fieldCode, ref fieldWidth);
                    string[] arrFieldName = fieldName.Split("|".ToCharArray());
                    string[] arrFieldWidth = fieldWidth.Split("|".ToCharArray());
                    string[] arrFieldCode = fieldCode.Split("|".ToCharArray());
                    // Overall table width is 100px per configured column; four columns give
                    // "400px".
                    string s = (100 * arrFieldName.Length) + "px";
                    string emailBody = "";
                    string forwardPeriodTitle = "";
                    // Single-plan body: title, the "work items" heading, the item grid, then the
                    // record's fixed rows, all inside the outer table1.
                    if (forwardRecord == null)
                    {
                        string[] textArray1 = new string[] { "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>\r\n<HTML><HEAD>\r\n<META http-equiv=Content-Type content='text/html; charset=gb2312'>\r\n<META content='MSHTML 6.00.2800.1479' name=GENERATOR>\r\n<STYLE></STYLE>\r\n</HEAD>\r\n<BODY bgColor=#ffffff>\r\n<table border='0'  Width='", s, "' id='table1'><tr>\r\n\t\t<td>\r\n\t\t<p align='left'><b><font size='5'>", title, "</font></b><BR>\r\n\t\t</td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align='left'><b>", HRResource.GetResource("工作项目", "009036040068"), "</b></td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<TABLE style='BORDER-TOP-WIDTH: 1px; BORDER-LEFT-WIDTH: 1px; FONT-SIZE: 9pt; BORDER-LEFT-COLOR: #6d6d6d; BORDER-BOTTOM-WIDTH: 1px; BORDER-BOTTOM-COLOR: #6d6d6d; BORDER-TOP-COLOR: #6d6d6d; FONT-FAMILY: 宋体; BORDER-COLLAPSE: collapse; HEIGHT: 19px; BACKGROUND-COLOR: #ffffff; BORDER-RIGHT-WIDTH: 1px; BORDER-RIGHT-COLOR: #6d6d6d;WIDTH:", s, "'  borderColor=#979795 cellSpacing=0 cellPadding=0   bgColor=white border=1>" };
                        emailBody = string.Concat(textArray1);
                        emailBody = emailBody + this.GetTableBodyValue(workItemByPlanID, arrFieldName, arrFieldWidth, arrFieldCode);
                        emailBody = (emailBody + "</TABLE>\r\n\t\t</td>\r\n\t</tr>") + this.GetTableBodyFix(record);
                        emailBody = emailBody + "\r\n</table>\r\n</BODY>\r\n</HTML>\r\n";
                    }
                    else
                    {
                        // Two-plan body: the current plan exactly as in the single-plan case, then
                        // the forward period's title, heading, grid and fixed rows in the same
                        // outer table. The forward title carries no owner name.
                        string forwardStartDate = "";
                        string forwardEndDate = "";
                        if ((forwardPeriod.Rows[0]["FStartTime"] != null) && (forwardPeriod.Rows[0]["FStartTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result3 = DateTime.Parse(forwardPeriod.Rows[0]["FStartTime"].ToString().Trim());
                            forwardStartDate = result3.ToShortDateString();
                        }
                        if ((forwardPeriod.Rows[0]["FEndTime"] != null) && (forwardPeriod.Rows[0]["FEndTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result4 = DateTime.Parse(forwardPeriod.Rows[0]["FEndTime"].ToString().Trim());
                            forwardEndDate = result4.ToShortDateString();
                        }
                        forwardPeriodTitle = "[" + forwardStartDate.Replace("-", ".") + "--" + forwardEndDate.Replace("-", ".") + HRResource.GetResource("]工作计划", "009036050505");
                        string[] textArray2 = new string[] { "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>\r\n<HTML><HEAD>\r\n<META http-equiv=Content-Type content='text/html; charset=gb2312'>\r\n<META content='MSHTML 6.00.2800.1479' name=GENERATOR>\r\n<STYLE></STYLE>\r\n</HEAD>\r\n<BODY bgColor=#ffffff>\r\n<table border=0  Width='", s, "' id=table1><tr>\r\n\t\t<td>\r\n\t\t<p align=left><b><font size=5>", title, "</font></b><BR>\r\n\t\t</td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align=left><b>", HRResource.GetResource("工作项目", "009036040068"), "</b></td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<TABLE style='BORDER-TOP-WIDTH: 1px; BORDER-LEFT-WIDTH: 1px; FONT-SIZE: 9pt; BORDER-LEFT-COLOR: #6d6d6d; BORDER-BOTTOM-WIDTH: 1px; BORDER-BOTTOM-COLOR: #6d6d6d; BORDER-TOP-COLOR: #6d6d6d; FONT-FAMILY: 宋体; BORDER-COLLAPSE: collapse; HEIGHT: 19px; BACKGROUND-COLOR: #ffffff; BORDER-RIGHT-WIDTH: 1px; BORDER-RIGHT-COLOR: #6d6d6d;WIDTH:", s, "'  borderColor=#979795 cellSpacing=0 cellPadding=0   bgColor=white border=1>" };
                        emailBody = string.Concat(textArray2);
                        emailBody = emailBody + this.GetTableBodyValue(workItemByPlanID, arrFieldName, arrFieldWidth, arrFieldCode);
                        string forwardBody = (((((emailBody + "</TABLE>\r\n\t\t</td>\r\n\t</tr>") + this.GetTableBodyFix(record)) + "\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align=left><b><font size=5>" + forwardPeriodTitle + "</font></b><BR>\r\n\t\t</td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align=left><b>" + HRResource.GetResource("工作项目", "009036040068") + "</b></td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<TABLE style='BORDER-TOP-WIDTH: 1px; BORDER-LEFT-WIDTH: 1px; FONT-SIZE: 9pt; BORDER-LEFT-COLOR: #6d6d6d; BORDER-BOTTOM-WIDTH: 1px; BORDER-BOTTOM-COLOR: #6d6d6d; BORDER-TOP-COLOR: #6d6d6d; FONT-FAMILY: 宋体; BORDER-COLLAPSE: collapse; HEIGHT: 19px; BACKGROUND-COLOR: #ffffff; BORDER-RIGHT-WIDTH: 1px; BORDER-RIGHT-COLOR: #6d6d6d;WIDTH:" + s + "'  borderColor=#979795 cellSpacing=0 cellPadding=0   bgColor=white border=1>") + this.GetTableBodyValue(forwardWorkItems, arrFieldName, arrFieldWidth, arrFieldCode)) + "</TABLE>\r\n\t\t</td>\r\n\t</tr>") + this.GetTableBodyFix(forwardRecord);
                        emailBody = forwardBody + "\r\n</table>\r\n</BODY>\r\n</HTML>\r\n";
                    }
                    // Recipients come from the sender's configuration, not from the plan owner;
                    // each row's UserId is resolved to a user and then to that user's owning
                    // employee for the mailbox check.
                    ProcessManageRecipients recipients = new ProcessManageRecipients(new Guid(senderId));
                    DataTable recipientsIds = recipients.GetRecipientsIds();
                    Message.InitMessage();
                    // An empty recipient list sends nothing and reports "norows".
                    if (recipientsIds.Rows.Count <= 0)
                    {
                        this.Status = "norows";
                    }
                    else
                    {
                        string noEmailNames = "";
                        string sentNames = "";
                        bool sendFailed = false;
                        // Recipients without an email are collected into noEmailNames and skipped.
                        // Every other recipient gets a separate SynSendToEmailTask from the
                        // sender's user ID. A thrown send only sets sendFailed and the loop moves
                        // on to the next recipient.
                        for (int i = 0; i < recipientsIds.Rows.Count; i++)
                        {
                            Guid recipientUserId = new Guid(recipientsIds.Rows[i]["UserId"].ToString());
                            User recipientUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(recipientUserId);
                            Employee owner = recipientUser.Owner;
                            if (owner.EMail == "")
                            {
                                if (this.Status != "noRecieverEmail")
                                {
                                    this.Status = "noRecieverEmail";
                                }
                                if (noEmailNames != "")
                                {
                                    noEmailNames = noEmailNames + ",";
                                }
                                noEmailNames = noEmailNames + owner.Name;
                            }
                            else
                            {
                                SynSendToEmailTask task = new SynSendToEmailTask(userID, recipientUserId, title, emailBody);
                                try
                                {
                                    task.SendEmail();
                                    if (sentNames != "")
                                    {
                                        sentNames = sentNames + ",";
                                    }
                                    sentNames = sentNames + owner.Name;
                                }
                                catch (Exception)
                                {
                                    sendFailed = true;
                                }
                            }
                        }
                        // Once any recipient lacked an email, Status becomes "noRecieverEmail|"
                        // plus a message naming the sent and unsent recipients, or saying none had
                        // a mailbox. In that branch sendFailed does not change the code.
                        if (this.Status == "noRecieverEmail")
                        {
                            if (sentNames != "")
                            {
                                this.Status = this.Status + "|" + HRResource.GetResource("收件人[", "009036040109") + sentNames + HRResource.GetResource("]发送成功！", "009036040110") + "<br>" + HRResource.GetResource("收件人[", "009036040109") + noEmailNames + HRResource.GetResource("]还没有设定电子邮箱，发送失败！", "009036040111");
                            }
                            else
                            {
                                this.Status = this.Status + "|" + HRResource.GetResource("所有收件人都没有设定电子邮箱，发送失败！", "009036040112");
                            }
                        }
                        else
                        {
                            // With every recipient having a mailbox, one caught send exception is
                            // enough to report "failure" for the whole batch.
                            this.Status = sendFailed ? "failure" : "successful";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renders the work-item grid as HTML rows: one header row of configured names, then one
        /// row per work item. The three arrays must be aligned and at least as long as
        /// arrFieldName, and each width must parse as an integer or int.Parse throws.
        /// </summary>
        protected string GetTableBodyValue(DataTable forwardWorkItem, string[] arrFieldName, string[] arrFieldWidth, string[] arrFieldCode)
        {
            string html = "";
            string cellText = "";
            string rowWidth = (100 * arrFieldName.Length) + "px";
            html = " <TR bgColor=#a2b4b1 Width='" + rowWidth + "'>";
            for (int i = 0; i < arrFieldName.Length; i++)
            {
                // Configured widths are scaled by 20, so a width of "5" becomes a 100px cell.
                html = html + "<TD align=left Width=" + (int.Parse(arrFieldWidth[i]) * 20) + "px>" + arrFieldName[i] + "</TD>";
            }
            html = html + " </TR> ";
            for (int j = 0; j < forwardWorkItem.Rows.Count; j++)
            {
                string itemCategoryEN = forwardWorkItem.Rows[j]["ItemCategoryName"].ToString();
                string workProgressEN = forwardWorkItem.Rows[j]["ProcessName"].ToString();
                // Category and progress text default to the base columns; "zh-cht" and "en"
                // cultures switch to the _CHT or _EN columns, and any other culture keeps the base
                // ones.
                if (base.CultureName == "zh-cht")
                {
                    itemCategoryEN = forwardWorkItem.Rows[j]["ItemCategoryName_CHT"].ToString();
                    workProgressEN = forwardWorkItem.Rows[j]["ProcessName_CHT"].ToString();
                }
                else if (base.CultureName == "en")
                {
                    itemCategoryEN = forwardWorkItem.Rows[j]["ItemCategoryName_EN"].ToString();
                    workProgressEN = forwardWorkItem.Rows[j]["ProcessName_EN"].ToString();
                }
                html = html + "<TR Width='" + rowWidth + "'>";
                for (int k = 0; k < arrFieldName.Length; k++)
                {
                    cellText = "";
                    // Codes are trimmed and upper-cased before matching. ID-type codes show their
                    // companion name column instead of the raw ID, while any unmatched code is
                    // used as a column name on the work-item row as written, untrimmed.
                    switch (arrFieldCode[k].Trim().ToUpper())
                    {
                        case "FEXECUTORID":
                            cellText = forwardWorkItem.Rows[j]["FExecutorName"].ToString();
                            break;

                        case "FREGISTERID":
                            cellText = forwardWorkItem.Rows[j]["FRegisterName"].ToString();
                            break;

                        case "FISSUERID":
                            cellText = forwardWorkItem.Rows[j]["FIssuerName"].ToString();
                            break;

                        case "ITEMCATEGORY":
                            cellText = itemCategoryEN;
                            break;

                        case "FWORKPROGRESS":
                            cellText = workProgressEN;
                            break;

                        case "FISSUESTATUS":
                            cellText = forwardWorkItem.Rows[j]["FIssueStatusName"].ToString();
                            break;

                        default:
                            cellText = forwardWorkItem.Rows[j][arrFieldCode[k]].ToString();
                            break;
                    }
                    // The trailing &nbsp; gives empty values a visible cell.
                    html = html + "<TD align=left Width=" + (int.Parse(arrFieldWidth[k]) * 20) + "px>" + cellText + "&nbsp;</TD>";
                }
                html = html + "\t </TR>";
            }
            return html;
        }

        /// <summary>
        /// Appends the record's fixed rows for entries 6 to 11 of GetFieldInfo's arrays, the last
        /// six of its twelve default names, each shown only when its display flag is exactly "1".
        /// The arrays must have at least 12 entries or the indexing throws.
        /// </summary>
        private string GetTableBodyFix(ProcessRecord processRecord)
        {
            string html = "";
            string[] fieldNames;
            string[] fieldDisplayStatus;
            this.GetFieldInfo(out fieldNames, out fieldDisplayStatus);
            if (fieldDisplayStatus[6] == "1")
            {
                html = html + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + fieldNames[6] + "：</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + processRecord.TaskContent + "</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (fieldDisplayStatus[7] == "1")
            {
                html = html + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + fieldNames[7] + "：</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + processRecord.Report + "</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (fieldDisplayStatus[8] == "1")
            {
                html = html + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + fieldNames[8] + "：</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + processRecord.Remark + "</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            string markText = "";
            decimal mark = processRecord.Mark;
            // A negative mark is shown as blank text, so -1 renders an empty score while 85
            // renders "85"; the scoring scale from MarkType is printed either way.
            if (mark >= 0M)
            {
                markText = mark.ToString();
            }
            if (fieldDisplayStatus[9] == "1")
            {
                html = html + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + fieldNames[9] + "：&nbsp;" + markText + "</b>&nbsp;<font size=2>[" + HRResource.GetResource("评分分制：", "009036040106") + processRecord.MarkType + HRResource.GetResource("分制", "009036039798") + "]</font></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (fieldDisplayStatus[10] == "1")
            {
                html = html + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + fieldNames[10] + "：&nbsp;" + processRecord.FSelfSign + "</b> &nbsp;<font size=2>" + processRecord.FSelfSignDate + "</font></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (fieldDisplayStatus[11] == "1")
            {
                html = html + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + fieldNames[11] + "：&nbsp;" + processRecord.FSeniorSign + "</b> &nbsp;<font size=2>" + processRecord.FSeniorSignDate + "</font></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            return html;
        }

        /// <summary>
        /// Looks up the configured labels and display flags for the plan item type and the listed
        /// item codes. The twelve pipe-separated default names are passed as the fallback, which is
        /// why GetTableBodyFix can read positions up to 11.
        /// </summary>
        private void GetFieldInfo(out string[] arrFieldDefinedName, out string[] arrFieldDisplayStatus)
        {
            Guid myPlanItemTypeID = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string itemCode = "BACE0C09-769E-4355-AE3F-6A321F7265AB,47207556-AECD-4F28-A04B-073FCC0D0E55,1C21EBB5-6B85-423E-800B-AE80BAB12CA8,236ABC99-4439-4E78-990C-A6E711BB7A15,3A0B0F56-111C-40DD-BF51-73353C7320E6,9C73F2DF-5113-4025-B3C8-628DB400DEC4";
            string defaultDefinedName = "执行人姓名|执行人职员代码|执行人职位|执行人部门|上级姓名|上级职位|计划备注说明|本人完成情况|上级建议|上级评分|本人签字|上级签字";
            arrFieldDefinedName = MyPlanItemSetting.GetItemField(myPlanItemTypeID, itemCode, defaultDefinedName);
            arrFieldDisplayStatus = MyPlanItemSetting.GetItemFieldDisplay(myPlanItemTypeID, itemCode, defaultDefinedName);
        }

        /// <summary>
        /// Handlers are wired before base.OnInit so the Load event and the link's Click are hooked
        /// up before the page raises them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Attaches lbsend_Click and Page_Load and sets the three buttons' captions from localized
        /// resources, falling back to the default texts given.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbsend.Click += new EventHandler(this.lbsend_Click);
            base.Load += new EventHandler(this.Page_Load);
            this.btn_sure.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel.Text = HRResource.GetResource("取消", "009036039579");
            this.btn_close.Text = HRResource.GetResource("关闭", "009036039599");
        }
    }
}
