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

    public class MyPlanSendEmail : KDBasePage
    {
        protected Guid currentperiodid = Guid.Empty;
        protected Guid forwardperiodid = Guid.Empty;
        protected System.Web.UI.WebControls.LinkButton lbsend;
        protected KDErpButton btn_sure;
        protected KDErpButton btn_cancel;
        protected KDErpButton btn_close;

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

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(MyPlanSendEmail));
            if ((!base.IsPostBack && (base.Request["savesuccess"] != null)) && (base.Request["savesuccess"] != string.Empty))
            {
                this.SaveSuccess = base.Request["savesuccess"];
            }
        }

        private void lbsend_Click(object sender, EventArgs e)
        {
            string str;
            string str2;
            if ((base.Request["SelEmpId"] != null) && (base.Request["SelEmpId"] != string.Empty))
            {
                str2 = base.Request["SelEmpId"];
            }
            else
            {
                this.Status = "failure";
                return;
            }
            if ((base.Request["senderId"] != null) && (base.Request["senderId"] != string.Empty))
            {
                str = base.Request["senderId"];
            }
            else
            {
                this.Status = "failure";
                return;
            }
            if ((base.Request["CurrentPeriodID"] != null) && (base.Request["CurrentPeriodID"] != string.Empty))
            {
                this.currentperiodid = new Guid(base.Request["CurrentPeriodID"]);
            }
            else
            {
                this.Status = "noCurrentPeriod";
                return;
            }
            if ((base.Request["ForwardPeriodID"] != null) && (base.Request["ForwardPeriodID"] != string.Empty))
            {
                this.forwardperiodid = new Guid(base.Request["ForwardPeriodID"]);
            }
            this.SaveSuccess = "false";
            Guid empID = new Guid(str);
            Guid employeeID = new Guid(str2);
            Employee employee = Employee.GetEmployee(empID);
            Employee employee2 = Employee.GetEmployee(employeeID);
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
                ProcessManager manager = new ProcessManager();
                manager.Initial(employee2, employee2.User);
                ProcessRecord record = manager.FindPlanRecord(this.currentperiodid);
                if (record == null)
                {
                    this.Status = "noRecord";
                }
                else
                {
                    DataTable workItemByPlanID = WorkItem.GetWorkItemByPlanID(record.RecordID);
                    DataTable myPeriodByPeriodID = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByPeriodID(record.MyPeriodID);
                    DataTable table3 = new DataTable();
                    DataTable table4 = new DataTable();
                    if (this.forwardperiodid != Guid.Empty)
                    {
                        table4 = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByPeriodID(this.forwardperiodid);
                    }
                    string title = "";
                    if (myPeriodByPeriodID.Rows.Count > 0)
                    {
                        string str6 = "";
                        string str7 = "";
                        if ((myPeriodByPeriodID.Rows[0]["FStartTime"] != null) && (myPeriodByPeriodID.Rows[0]["FStartTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result = DateTime.Parse(myPeriodByPeriodID.Rows[0]["FStartTime"].ToString().Trim());
                            str6 = result.ToShortDateString();
                        }
                        if ((myPeriodByPeriodID.Rows[0]["FEndTime"] != null) && (myPeriodByPeriodID.Rows[0]["FEndTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result2 = DateTime.Parse(myPeriodByPeriodID.Rows[0]["FEndTime"].ToString().Trim());
                            str7 = result2.ToShortDateString();
                        }
                        title = employee2.Name + "[" + str6.Replace("-", ".") + "--" + str7.Replace("-", ".") + HRResource.GetResource("]工作计划", "009036050505");
                    }
                    else
                    {
                        this.Status = "noCurrentPeriod";
                        return;
                    }
                    ProcessRecord record2 = null;
                    if (table4.Rows.Count > 0)
                    {
                        record2 = manager.FindPlanRecord(this.forwardperiodid);
                        if (record2 != null)
                        {
                            table3 = WorkItem.GetWorkItemByPlanID(record2.RecordID);
                        }
                    }
                    string itemCodeByMyPlanItemTypeID = "245DB038-C567-49F4-9778-334003680F2F";
                    string tableName = "HM_EM_WorkItem";
                    string fieldName = "";
                    string fieldWidth = "";
                    string fieldCode = "";
                    MyPlanItemSetting.GetAllItemField(new Guid(itemCodeByMyPlanItemTypeID), tableName, ref fieldName, ref fieldCode, ref fieldWidth);
                    string[] arrFieldName = fieldName.Split("|".ToCharArray());
                    string[] arrFieldWidth = fieldWidth.Split("|".ToCharArray());
                    string[] arrFieldCode = fieldCode.Split("|".ToCharArray());
                    string s = (100 * arrFieldName.Length) + "px";
                    string message2 = "";
                    string str12 = "";
                    if (record2 == null)
                    {
                        string[] textArray1 = new string[] { "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>\r\n<HTML><HEAD>\r\n<META http-equiv=Content-Type content='text/html; charset=gb2312'>\r\n<META content='MSHTML 6.00.2800.1479' name=GENERATOR>\r\n<STYLE></STYLE>\r\n</HEAD>\r\n<BODY bgColor=#ffffff>\r\n<table border='0'  Width='", s, "' id='table1'><tr>\r\n\t\t<td>\r\n\t\t<p align='left'><b><font size='5'>", title, "</font></b><BR>\r\n\t\t</td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align='left'><b>", HRResource.GetResource("工作项目", "009036040068"), "</b></td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<TABLE style='BORDER-TOP-WIDTH: 1px; BORDER-LEFT-WIDTH: 1px; FONT-SIZE: 9pt; BORDER-LEFT-COLOR: #6d6d6d; BORDER-BOTTOM-WIDTH: 1px; BORDER-BOTTOM-COLOR: #6d6d6d; BORDER-TOP-COLOR: #6d6d6d; FONT-FAMILY: 宋体; BORDER-COLLAPSE: collapse; HEIGHT: 19px; BACKGROUND-COLOR: #ffffff; BORDER-RIGHT-WIDTH: 1px; BORDER-RIGHT-COLOR: #6d6d6d;WIDTH:", s, "'  borderColor=#979795 cellSpacing=0 cellPadding=0   bgColor=white border=1>" };
                        message2 = string.Concat(textArray1);
                        message2 = message2 + this.GetTableBodyValue(workItemByPlanID, arrFieldName, arrFieldWidth, arrFieldCode);
                        message2 = (message2 + "</TABLE>\r\n\t\t</td>\r\n\t</tr>") + this.GetTableBodyFix(record);
                        message2 = message2 + "\r\n</table>\r\n</BODY>\r\n</HTML>\r\n";
                    }
                    else
                    {
                        string str13 = "";
                        string str14 = "";
                        if ((table4.Rows[0]["FStartTime"] != null) && (table4.Rows[0]["FStartTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result3 = DateTime.Parse(table4.Rows[0]["FStartTime"].ToString().Trim());
                            str13 = result3.ToShortDateString();
                        }
                        if ((table4.Rows[0]["FEndTime"] != null) && (table4.Rows[0]["FEndTime"].ToString().Trim().Length != 0))
                        {
                            DateTime result4 = DateTime.Parse(table4.Rows[0]["FEndTime"].ToString().Trim());
                            str14 = result4.ToShortDateString();
                        }
                        str12 = "[" + str13.Replace("-", ".") + "--" + str14.Replace("-", ".") + HRResource.GetResource("]工作计划", "009036050505");
                        string[] textArray2 = new string[] { "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>\r\n<HTML><HEAD>\r\n<META http-equiv=Content-Type content='text/html; charset=gb2312'>\r\n<META content='MSHTML 6.00.2800.1479' name=GENERATOR>\r\n<STYLE></STYLE>\r\n</HEAD>\r\n<BODY bgColor=#ffffff>\r\n<table border=0  Width='", s, "' id=table1><tr>\r\n\t\t<td>\r\n\t\t<p align=left><b><font size=5>", title, "</font></b><BR>\r\n\t\t</td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align=left><b>", HRResource.GetResource("工作项目", "009036040068"), "</b></td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<TABLE style='BORDER-TOP-WIDTH: 1px; BORDER-LEFT-WIDTH: 1px; FONT-SIZE: 9pt; BORDER-LEFT-COLOR: #6d6d6d; BORDER-BOTTOM-WIDTH: 1px; BORDER-BOTTOM-COLOR: #6d6d6d; BORDER-TOP-COLOR: #6d6d6d; FONT-FAMILY: 宋体; BORDER-COLLAPSE: collapse; HEIGHT: 19px; BACKGROUND-COLOR: #ffffff; BORDER-RIGHT-WIDTH: 1px; BORDER-RIGHT-COLOR: #6d6d6d;WIDTH:", s, "'  borderColor=#979795 cellSpacing=0 cellPadding=0   bgColor=white border=1>" };
                        message2 = string.Concat(textArray2);
                        message2 = message2 + this.GetTableBodyValue(workItemByPlanID, arrFieldName, arrFieldWidth, arrFieldCode);
                        string str15 = (((((message2 + "</TABLE>\r\n\t\t</td>\r\n\t</tr>") + this.GetTableBodyFix(record)) + "\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align=left><b><font size=5>" + str12 + "</font></b><BR>\r\n\t\t</td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<p align=left><b>" + HRResource.GetResource("工作项目", "009036040068") + "</b></td>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>\r\n\t\t<TABLE style='BORDER-TOP-WIDTH: 1px; BORDER-LEFT-WIDTH: 1px; FONT-SIZE: 9pt; BORDER-LEFT-COLOR: #6d6d6d; BORDER-BOTTOM-WIDTH: 1px; BORDER-BOTTOM-COLOR: #6d6d6d; BORDER-TOP-COLOR: #6d6d6d; FONT-FAMILY: 宋体; BORDER-COLLAPSE: collapse; HEIGHT: 19px; BACKGROUND-COLOR: #ffffff; BORDER-RIGHT-WIDTH: 1px; BORDER-RIGHT-COLOR: #6d6d6d;WIDTH:" + s + "'  borderColor=#979795 cellSpacing=0 cellPadding=0   bgColor=white border=1>") + this.GetTableBodyValue(table3, arrFieldName, arrFieldWidth, arrFieldCode)) + "</TABLE>\r\n\t\t</td>\r\n\t</tr>") + this.GetTableBodyFix(record2);
                        message2 = str15 + "\r\n</table>\r\n</BODY>\r\n</HTML>\r\n";
                    }
                    ProcessManageRecipients recipients = new ProcessManageRecipients(new Guid(str));
                    DataTable recipientsIds = recipients.GetRecipientsIds();
                    Message.InitMessage();
                    if (recipientsIds.Rows.Count <= 0)
                    {
                        this.Status = "norows";
                    }
                    else
                    {
                        string str16 = "";
                        string str17 = "";
                        bool sendFailed = false;
                        for (int i = 0; i < recipientsIds.Rows.Count; i++)
                        {
                            Guid guid4 = new Guid(recipientsIds.Rows[i]["UserId"].ToString());
                            User user2 = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(guid4);
                            Employee owner = user2.Owner;
                            if (owner.EMail == "")
                            {
                                if (this.Status != "noRecieverEmail")
                                {
                                    this.Status = "noRecieverEmail";
                                }
                                if (str16 != "")
                                {
                                    str16 = str16 + ",";
                                }
                                str16 = str16 + owner.Name;
                            }
                            else
                            {
                                SynSendToEmailTask task = new SynSendToEmailTask(userID, guid4, title, message2);
                                try
                                {
                                    task.SendEmail();
                                    if (str17 != "")
                                    {
                                        str17 = str17 + ",";
                                    }
                                    str17 = str17 + owner.Name;
                                }
                                catch (Exception)
                                {
                                    sendFailed = true;
                                }
                            }
                        }
                        if (this.Status == "noRecieverEmail")
                        {
                            if (str17 != "")
                            {
                                this.Status = this.Status + "|" + HRResource.GetResource("收件人[", "009036040109") + str17 + HRResource.GetResource("]发送成功！", "009036040110") + "<br>" + HRResource.GetResource("收件人[", "009036040109") + str16 + HRResource.GetResource("]还没有设定电子邮箱，发送失败！", "009036040111");
                            }
                            else
                            {
                                this.Status = this.Status + "|" + HRResource.GetResource("所有收件人都没有设定电子邮箱，发送失败！", "009036040112");
                            }
                        }
                        else
                        {
                            this.Status = sendFailed ? "failure" : "successful";
                        }
                    }
                }
            }
        }

        protected string GetTableBodyValue(DataTable forwardWorkItem, string[] arrFieldName, string[] arrFieldWidth, string[] arrFieldCode)
        {
            string str = "";
            string str2 = "";
            string str3 = (100 * arrFieldName.Length) + "px";
            str = " <TR bgColor=#a2b4b1 Width='" + str3 + "'>";
            for (int i = 0; i < arrFieldName.Length; i++)
            {
                str = str + "<TD align=left Width=" + (int.Parse(arrFieldWidth[i]) * 20) + "px>" + arrFieldName[i] + "</TD>";
            }
            str = str + " </TR> ";
            for (int j = 0; j < forwardWorkItem.Rows.Count; j++)
            {
                string itemCategoryEN = forwardWorkItem.Rows[j]["ItemCategoryName"].ToString();
                string workProgressEN = forwardWorkItem.Rows[j]["ProcessName"].ToString();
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
                str = str + "<TR Width='" + str3 + "'>";
                for (int k = 0; k < arrFieldName.Length; k++)
                {
                    str2 = "";
                    switch (arrFieldCode[k].Trim().ToUpper())
                    {
                        case "FEXECUTORID":
                            str2 = forwardWorkItem.Rows[j]["FExecutorName"].ToString();
                            break;

                        case "FREGISTERID":
                            str2 = forwardWorkItem.Rows[j]["FRegisterName"].ToString();
                            break;

                        case "FISSUERID":
                            str2 = forwardWorkItem.Rows[j]["FIssuerName"].ToString();
                            break;

                        case "ITEMCATEGORY":
                            str2 = itemCategoryEN;
                            break;

                        case "FWORKPROGRESS":
                            str2 = workProgressEN;
                            break;

                        case "FISSUESTATUS":
                            str2 = forwardWorkItem.Rows[j]["FIssueStatusName"].ToString();
                            break;

                        default:
                            str2 = forwardWorkItem.Rows[j][arrFieldCode[k]].ToString();
                            break;
                    }
                    str = str + "<TD align=left Width=" + (int.Parse(arrFieldWidth[k]) * 20) + "px>" + str2 + "&nbsp;</TD>";
                }
                str = str + "\t </TR>";
            }
            return str;
        }

        private string GetTableBodyFix(ProcessRecord processRecord)
        {
            string str = "";
            string[] strArray;
            string[] strArray2;
            this.GetFieldInfo(out strArray, out strArray2);
            if (strArray2[6] == "1")
            {
                str = str + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + strArray[6] + "：</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + processRecord.TaskContent + "</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (strArray2[7] == "1")
            {
                str = str + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + strArray[7] + "：</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + processRecord.Report + "</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (strArray2[8] == "1")
            {
                str = str + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + strArray[8] + "：</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td>&nbsp;&nbsp;&nbsp;&nbsp;<b>" + processRecord.Remark + "</b></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            string str2 = "";
            decimal mark = processRecord.Mark;
            if (mark >= 0M)
            {
                str2 = mark.ToString();
            }
            if (strArray2[9] == "1")
            {
                str = str + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + strArray[9] + "：&nbsp;" + str2 + "</b>&nbsp;<font size=2>[" + HRResource.GetResource("评分分制：", "009036040106") + processRecord.MarkType + HRResource.GetResource("分制", "009036039798") + "]</font></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (strArray2[10] == "1")
            {
                str = str + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + strArray[10] + "：&nbsp;" + processRecord.FSelfSign + "</b> &nbsp;<font size=2>" + processRecord.FSelfSignDate + "</font></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            if (strArray2[11] == "1")
            {
                str = str + "\r\n\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t<td><b>" + strArray[11] + "：&nbsp;" + processRecord.FSeniorSign + "</b> &nbsp;<font size=2>" + processRecord.FSeniorSignDate + "</font></td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t";
            }
            return str;
        }

        private void GetFieldInfo(out string[] arrFieldDefinedName, out string[] arrFieldDisplayStatus)
        {
            Guid myPlanItemTypeID = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string itemCode = "BACE0C09-769E-4355-AE3F-6A321F7265AB,47207556-AECD-4F28-A04B-073FCC0D0E55,1C21EBB5-6B85-423E-800B-AE80BAB12CA8,236ABC99-4439-4E78-990C-A6E711BB7A15,3A0B0F56-111C-40DD-BF51-73353C7320E6,9C73F2DF-5113-4025-B3C8-628DB400DEC4";
            string defaultDefinedName = "执行人姓名|执行人职员代码|执行人职位|执行人部门|上级姓名|上级职位|计划备注说明|本人完成情况|上级建议|上级评分|本人签字|上级签字";
            arrFieldDefinedName = MyPlanItemSetting.GetItemField(myPlanItemTypeID, itemCode, defaultDefinedName);
            arrFieldDisplayStatus = MyPlanItemSetting.GetItemFieldDisplay(myPlanItemTypeID, itemCode, defaultDefinedName);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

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
