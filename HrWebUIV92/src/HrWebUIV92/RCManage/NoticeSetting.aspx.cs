/*
 * Lets the signed-in user view and edit the recruiting notice settings of the unit they belong to:
 * SMTP address, subject, sender, footer, contact person, phone and body text. On first load
 * Page_Load runs the "zp" CheckDog check and resolves the user's unit: their company when they
 * have one, otherwise their organizational unit. It then looks up that unit's settings record by
 * code, creates one with defaults if none exists, and fills the text boxes from it. btnOK_Click
 * resolves the unit again by the same rule and, when a record exists, assigns the box values to a
 * NoticeSettings instance and shows a confirmation in Status. The unit code stored in hdCode on
 * load is not read by the click handler, which works it out again from the user.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using HRMSUIV92.UserControls;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Operator;

using Kingdee.ERP.HRMS.WebUI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// NoticeSetting 的摘要说明。
    /// </summary>
    public class NoticeSetting : KDBasePage
    {
        /// <summary>
        /// These boxes show and edit the notice fields, but smtp always shows the shared
        /// NoticeSettings.SMTPADDRESS rather than a value taken from the loaded record.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox smtp;
        protected System.Web.UI.WebControls.TextBox title;
        protected System.Web.UI.WebControls.TextBox email;
        protected System.Web.UI.WebControls.TextBox footer;
        protected System.Web.UI.WebControls.TextBox contactperson;
        protected System.Web.UI.WebControls.TextBox phone;
        protected System.Web.UI.WebControls.TextBox content;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected KDErpButton btnOK;
        protected System.Web.UI.WebControls.Label Status;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        /// <summary>
        /// Holds the code of the unit whose settings were loaded; Page_Load sets it in both
        /// branches before passing it to NoticeSettings.Create.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCode;

        /// <summary>
        /// Banner control whose text is set to the localized page title on every request.
        /// </summary>
        protected framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources and localized texts are set on every request, postbacks included, not only
            // on first load.
            PrepareResources(typeof(NoticeSetting), true);
            this.MyBanner1.text = HRResource.GetResource("招聘通知设置", "009039047164");
            this.Requiredfieldvalidator2.ErrorMessage = HRResource.GetResource("发件人Email不得为空!", "009039047178");

            // Settings are read only on first load; on a postback the boxes keep what the user
            // typed, so btnOK_Click can read it.
            if (!this.IsPostBack)
            {
                #region

                //验证狗权限
                try
                {
                    // CheckDog throws when the "zp" check fails; the exception goes to
                    // RedirectErrorPage and the method returns, so no settings are read or
                    // created.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception x)
                {
                    RedirectErrorPage(Page, x);
                    return;
                }


                #endregion

                // The employee who owns the current user's account decides which unit's settings
                // are shown.
                string username = Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName();
                User loginUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(username);
                Employee employee = loginUser.Owner;

                Guid logguid = Guid.Empty;
                OrganizationalUnit ou;
                string strUnit;

                // A user with no employee, or an employee with neither a company nor an
                // organizational unit, gets an exception instead of a form.
                if (employee != null)
                {
                    // The company takes precedence: when Company is set, its code (read through a
                    // cast to OrganizationalUnit) is used, and the employee's own
                    // OrganizationalUnit is used only when Company is null.
                    Company c = employee.Company;
                    if (c == null)
                    {
                        ou = employee.OrganizationalUnit;
                        if (ou == null)
                        {
                            throw new Exception(HRResource.GetResource("该用户没有组织单元","009039047175"));
                        }
                        // A result of Guid.Empty is treated below as "no record for this code".
                        logguid = NoticeSettings.GetSettings(ou.Code);

                        this.hdCode.Value = ou.Code;
                        strUnit = ou.Name;
                    }
                    else
                    {
                        logguid = NoticeSettings.GetSettings((((OrganizationalUnit)c).Code));

                        this.hdCode.Value = ((OrganizationalUnit)c).Code;
                        strUnit = ((OrganizationalUnit)c).Name;
                    }
                }
                else
                {
                    throw new Exception(HRResource.GetResource("该用户没有对应的员工","009039047176"));
                }

                // On the first visit for a unit, a record is created with defaults so the form
                // always has one to show: the shared SMTP address, a localized subject, a fixed
                // placeholder sender, the unit name as footer, and empty content and contact
                // fields.
                if (logguid == Guid.Empty)
                {

                    string LogSmtp = "";
                    // SMTPADDRESS is copied only when it is not blank; a whitespace-only value
                    // leaves LogSmtp as "".
                    if (NoticeSettings.SMTPADDRESS.Trim() != "")
                    {
                        LogSmtp = NoticeSettings.SMTPADDRESS;
                    }
                    string LogSubject = HRResource.GetResource("面试通知", "009039047103");
                    string LogContent = "";
                    string LogSender = "HR@Company.Com";
                    string LogFooter = strUnit;
                    string LogPerson = "";
                    string LogPheon = "";
                    // The unit is passed as hdCode.Value in the first position; UnitCOde is passed
                    // as an empty string in the fourth position.
                    string UnitCOde = "";
                    logguid = NoticeSettings.Create(this.hdCode.Value,
                            
                            LogSmtp, LogSubject, UnitCOde, LogContent, LogSender, LogFooter, LogPerson, LogPheon
                            );
                }


                // Whether the record was found or just created, it is loaded by its id and its
                // fields fill the form.
                NoticeSettings settings = new NoticeSettings(logguid);


                this.smtp.Text = NoticeSettings.SMTPADDRESS;
                this.title.Text = settings.NoticeSubject;
                this.email.Text = settings.NoticeSender;
                this.footer.Text = settings.NoticeFooter;
                this.contactperson.Text = settings.ContactPerson;
                this.phone.Text = settings.ContactPhone;
                this.content.Text = settings.NoticeContent;
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnOK.Text = HRResource.GetResource("保存", "009039044538");

        }
        #endregion

        /// <summary>
        /// Resolves the unit code by the same company-first rule as Page_Load, but without
        /// throwing: a missing employee or unit leaves unitCode empty, and the lookup is made with
        /// that. Only when GetSettings returns a non-empty id are the edited values assigned and
        /// the success text shown; otherwise the page shows no message.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            User loginUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
            string unitCode = string.Empty;
            Employee employee = loginUser.Owner;
            if (employee != null)
            {
                Company c = employee.Company;
                if (c == null)
                {
                    OrganizationalUnit ou = employee.OrganizationalUnit;
                    if (ou != null)
                    {
                        unitCode = ou.Code;
                    }
                }
                else
                {
                    unitCode = ((OrganizationalUnit)c).Code;
                }
            }
            Guid logguid = NoticeSettings.GetSettings(unitCode);
            if (logguid != Guid.Empty)
            {
                NoticeSettings settings = new NoticeSettings(logguid);
                settings.ContactPerson = this.contactperson.Text;
                settings.ContactPhone = this.phone.Text;
                settings.NoticeContent = this.content.Text;
                settings.NoticeSender = this.email.Text;
                settings.NoticeFooter = this.footer.Text;
                settings.NoticeSubject = this.title.Text;
                // The SMTP value comes from the shared SMTPADDRESS, not from the smtp box, so
                // edits typed into that box are not carried over.
                settings.MailSMTP_IP = NoticeSettings.SMTPADDRESS;

                this.Status.Text = HRResource.GetResource("您作的修改已保存成功!","009039047177");
            }
        }
    }
}
