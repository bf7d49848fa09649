/*
 * Hire-notice dialog for one or more interview records, passed as the comma-separated ItemsID
 * query value. The first load keeps only records whose EmploymentWorkflowStatus is not Opened,
 * stores their IDs and applicant IDs in view state, and lists the applicant names; the buttons
 * then act on those stored IDs. Confirming sets each record to status 10 with the hire time and
 * the start date from hdViewDate. The notice button does the same and also mails each applicant
 * through SendNotice. The dialog closes through the script that WindowClose puts into ltScript.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.UserDB;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// 录用通知页
    /// </summary>
    public class HireNotice : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHireNoticeToOthers;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.TextBox txtSelectedApp;
        protected System.Web.UI.WebControls.LinkButton lbNoView;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdViewDate;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnHireConfirm;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnHireNotice;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.WebControls.DropDownList drphiretype;
        protected System.Web.UI.WebControls.LinkButton lkSaveToPositionDate;

        #region 页面数据属性
        /// <summary>
        /// 当前通知的面试题ID（面试题）
        /// </summary>
        protected string InterviewsID
        {
            get
            {
                // View state keeps the list across postbacks. Before it is set, the getter returns
                // an empty string, so Split(',') yields one empty entry that the button loops
                // skip.
                if (this.ViewState["InterviewsID"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["InterviewsID"].ToString();
                }
            }
            set { this.ViewState["InterviewsID"] = value; }
        }
        /// <summary>
        /// 当前通知的应聘者的ID
        /// </summary>
        protected string ApplicantsID
        {
            get
            {
                // Filled in the same order as InterviewsID, with one applicant for each interview
                // that was kept.
                if (this.ViewState["ApplicantsID"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["ApplicantsID"].ToString();
                }
            }
            set { this.ViewState["ApplicantsID"] = value; }
        }
        #endregion


#region WebForm 设计器生成的代码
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
    btnHireConfirm.Click += new EventHandler(btnHireConfirm_Click);
    btnHireNotice.Click += new EventHandler(btnHireNotice_Click);
    lkSaveToPositionDate.Click += new EventHandler(lkSaveToPositionDate_Click);
    this.Load += new System.EventHandler(this.Page_Load);
    imgHireNoticeToOthers.Text = HRResource.GetResource("通知指定人", "009039046767");
    imgCancel.Text = HRResource.GetResource("取消", "009039044262");
    btnHireConfirm.Text = HRResource.GetResource("录用确定", "009039046765");
    btnHireNotice.Text = HRResource.GetResource("通知被录用人", "009039046766");
}
#endregion

        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HireNotice));
            if (!IsPostBack)
            {
                // ItemsID must be present, since a missing value makes Split throw. Each non-empty
                // entry must be a Guid, or the Guid constructor throws.
                string[] param=Request["ItemsID"].Split(',');
                StringBuilder sbinterViewID = new StringBuilder();
                StringBuilder sbAppID = new StringBuilder();
                foreach (string v in param)
                {
                    // Empty entries, such as the one after a trailing comma, are skipped.
                    if (!v.Equals(""))
                    {
                        InterView view = new InterView(new Guid(v));
                        // Records already in an open hire workflow are left out, so they are
                        // neither stored nor listed.
                        if (view.EmploymentWorkflowStatus != EmploymentWorkflowStatus.Opened)
                        {
                            sbinterViewID.AppendFormat("{0},", v);
                            sbAppID.AppendFormat("{0},", view.ApplicantID.ToString());
                            txtSelectedApp.Text += view.ApplicantName + "\r";
                        }
                    }
                }
                //对应聘者的ID赋值
                if (sbinterViewID.Length > 0)
                {
                    // Drops the trailing comma: kept IDs a and b build "a,b," and are stored as
                    // "a,b".
                    InterviewsID = sbinterViewID.ToString(0, sbinterViewID.Length - 1);
                    ApplicantsID = sbAppID.ToString(0, sbAppID.Length - 1);
                }
                else
                {
                    // With nothing left to process, the dialog alerts and closes itself; the date
                    // default below is still applied.
                    ltScript.Text = string.Format("alert('{0}');window.close();", HRResource.GetResource("所选人员均已在录用审批流程中，不能进行录用处理！", "009039054358"));
                }
                //入职日期默认为操作当天
                if (hdViewDate.Value == "" || hdViewDate.Value == string.Empty)
                {
                    hdViewDate.Value = DateTime.Today.ToShortDateString();
                }
            }
        }

        /// <summary>
        /// 录用确定
        /// </summary>
        private void btnHireConfirm_Click(object sender, System.EventArgs e)
        {

            // Each stored ID is reloaded and saved separately, so an exception partway through
            // leaves the earlier records saved and the dialog open.
            foreach(string v in InterviewsID.Split(','))
            {
                if (!v.Equals(""))
                {
                    InterView view = new InterView(new Guid(v));
                    if (view != null)
                    {
                        // Status 10 is written together with HireDate set to the current server
                        // time and ToPositionDate taken from the hidden field.
                        view.Status = 10;
                        view.HireDate = System.DateTime.Now;
                        view.ToPositionDate = DateTime.Parse(this.hdViewDate.Value);
                        view.Save();
                    }
                }
            }
            this.WindowClose();
        }

        /// <summary>
        /// 录用确定并通知应聘者
        /// </summary>
        private void btnHireNotice_Click(object sender, System.EventArgs e)
        {
            // Counts the applicants whose notice could not be sent; SendNotice returns 1 for each
            // failure and 0 on success.
            int errorCount = 0;

            foreach( string v in InterviewsID.Split(','))
            {
                if (!v.Equals(""))
                {
                    InterView view = new InterView(new Guid(v));
                    view.Status = 10;
                    view.HireDate = System.DateTime.Now;
                    view.ToPositionDate = DateTime.Parse(this.hdViewDate.Value);
                    // The record is saved before the mail is tried, so a failed notice still
                    // leaves the applicant hired.
                    view.Save();
                    // The salutation comes from comparing Sex with the localized word for male;
                    // any other value, including an empty one, gets the other form.
                    errorCount += this.SendNotice(view.ApplicantName, view.Email, view.PositionName, view.Sex == HRResource.GetResource("男性", "009039046751") ? HRResource.GetResource(" 先生", "009039046752") : HRResource.GetResource(" 小姐", "009039046753"));

                }
            }
            string script = "<script language=javascript>alert('" + HRResource.GetResource(" 录取通知发送成功", "009039046754") + "')</script>";
            // Example: three applicants, one with no Email, give errorCount 1, and the failure
            // alert replaces the success alert.
            if (errorCount > 0)
                script = "<script language=javascript>alert('" + HRResource.GetResource("有", "009039046755") + errorCount + HRResource.GetResource("条录取通知发送失败!(原因可能是Email不存在或邮件服务器未设置) ", "009039046756") + "')</script>";
            // The alert is written straight into the response, while WindowClose separately sets
            // ltScript to close the dialog.
            Response.Write(script);
            this.WindowClose();
        }

        /// <summary>
        /// 放入人才库
        /// </summary>
        private void btnBeSpare_Click(object sender, System.EventArgs e)
        {
            foreach(string v in InterviewsID.Split(','))
            {
                if (!v.Equals(""))
                {
                    // Sets status 8 directly by ID, without loading or saving the full record.
                    InterView.UpdateStatus(v, 8);
                }
            }
            this.WindowClose();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void WindowClose()
        {
            // Replaces whatever ltScript held before, including the alert set during the first
            // load.
            this.ltScript.Text = "mdictReturn = true;window.close();";
        }

        /// <summary>
        /// 发送录取通知
        /// </summary>
        /// <param name="name">应聘者姓名</param>
        /// <param name="email">发送到的EMail</param>
        /// <param name="posname">安排的职位</param>
        /// <param name="sex">性别</param>
        /// <returns>状态值，0 正常输出 1 异常</returns>
        private int SendNotice(string name, string email, string posname, string sex)
        {
            // A blank address returns 1 without sending; a null Email would throw here instead.
            if (email.Trim() == "") return 1;
            int returnValue;
            // Notice settings are looked up by the unit of the logged-in user, not of the
            // applicant. That is the employee's company code when there is a company, otherwise
            // the code of the employee's organizational unit.
            User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            Employee emp = user.Owner;
            //如果当前用户没有对应雇员资料,返回
            if (emp == null)
                return 1;
            string curUnitCode = "";
            if (emp.Company != null)
            {
                curUnitCode = emp.Company.Code;
            } else {
                OrganizationalUnit orgUnit = emp.OrganizationalUnit;
                if (orgUnit == null)
                    return 1;
                curUnitCode = orgUnit.Code;
            }
            // Guid.Empty means no settings exist for that unit code, and it counts as a failure.
            Guid settingID = NoticeSettings.GetSettings(curUnitCode);
            if (settingID == Guid.Empty)
            {
                return 1;
            }
            else
            {
                NoticeSettings setting = new NoticeSettings(settingID);
                //如果通知设置信息没有设置SMTP服务器则直接返回
                if (NoticeSettings.SMTPADDRESS != "")
                {
                    string titlename = HRResource.GetResource("恭喜您！您已经被录取了！", "009039046758");
                    // Names, position, date and contact details are HTML-encoded before going into
                    // the mail body; NoticeFooter is inserted as stored.
                    string to_positiondate = HttpUtility.HtmlEncode(hdViewDate.Value);
                    string contactPerson = HttpUtility.HtmlEncode(setting.ContactPerson);
                    string contactPhone = HttpUtility.HtmlEncode(setting.ContactPhone);
                    string noticefooter = setting.NoticeFooter;
                    string DateTimedate = DateTime.Now.ToString();
                    string Detail = "<HTML><HEAD><TITLE>" + HRResource.GetResource("录用通知", "009039046759") + "</TITLE><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf8\"></HEAD><BODY><P>" + HttpUtility.HtmlEncode(name) + sex + "：</P>" +
                        "<P><FONT face=\"宋体\">"+titlename+"<BR><BR>" + HRResource.GetResource("职位：", "009039044515") + HttpUtility.HtmlEncode(posname) + "<BR>" + HRResource.GetResource("到岗时间：", "009039046760") + to_positiondate +
                        "<BR>" + HRResource.GetResource("联系人：", "009039046761") + "&nbsp;&nbsp;" + contactPerson + "<BR>" + HRResource.GetResource("联系电话：", "009039046762") + contactPhone +
                        "<BR><BR><BR>" + noticefooter + "<BR>" + DateTimedate + "</P></BODY></HTML>";
                    try
                    {
                        // The SMTP parameters are copied into static fields of Message before
                        // SynSendToEmailTask is created, so the values are shared across the
                        // application domain.
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_stmp = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTPADDRESS;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_account = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Account;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_password = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Password;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_authenType = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_AuthenType;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_sendemai = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.IsSendEmail;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_sendsms = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.IsSendSms;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_adminEmail = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.AdminEmail;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_isotitle = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_ISOTitle;
                        Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToEmailTask sendemail = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToEmailTask(setting.NoticeSender, "", email, HRResource.GetResource("录用通知", "009039046759"), Detail);
                        sendemail.SendEmail();
                        returnValue = 0;
                    }
                    catch
                    {
                        // Any exception while sending becomes a return value of 1, so one bad
                        // address does not stop the loop in btnHireNotice_Click.
                        returnValue = 1;
                    }


                }
                else
                {
                    returnValue = 1;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// 保存入职时间
        /// </summary>
        private void lkSaveToPositionDate_Click(object sender, EventArgs e)
        {
            // Saves only HireDate and ToPositionDate for each stored record; the status is
            // unchanged and the dialog stays open.
            foreach (string v in InterviewsID.Split(','))
            {
                if (!v.Equals(""))
                {
                    InterView view = new InterView(new Guid(v));
                    view.HireDate = System.DateTime.Now;
                    view.ToPositionDate = System.DateTime.Parse(this.hdViewDate.Value);
                    view.Save();
                }
            }
        }
    }
}
