/*
 * Sends a test notification to one chosen employee from a popup page. On postback from the send
 * link, it reads the employee id from a hidden field and looks the employee up. For each channel
 * named in the "mode" request value ('|'-separated "tomail" or "tosms"), it sends an email or SMS
 * when the employee has an address or number. It then sends an in-system message to the employee's
 * user account. Success is reported through a script literal, and a failure is forwarded to an
 * error page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HSWebUI.SysManage
{
    public class TestMessageSend : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRecipientId;
        protected System.Web.UI.WebControls.TextBox txtRecipient;
        protected System.Web.UI.WebControls.LinkButton send;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Recipient fields are cleared only on first load, so a recipient picked in the browser
        /// survives the postback that reaches send_Click.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(TestMessageSend));
            if (!IsPostBack)
            {
                txtRecipient.Text = "";
                hdRecipientId.Value = "";
            }
            btnOk.Text = HRResource.GetResource("确定", "009019027594");
            btnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }

        /// <summary>
        /// Copies the saved notice settings into static Message fields, which are shared across
        /// requests, instead of taking them from request parameters.
        /// </summary>
        private void InitMsgSystem()
        {
            //邮件服务器、账号和密码取系统保存的邮件设置，不取请求中的参数
            Message.m_stmp = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTPADDRESS;
            Message.m_account = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Account;
            Message.m_password = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Password;
            Message.m_authenType = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_AuthenType;
            Message.m_sendemai = true;
            Message.m_sendsms = true;
            Message.m_adminEmail = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.AdminEmail;
        }
        private void send_Click(object sender, EventArgs e)
        {
            string Title = HRResource.GetResource("测试消息发送", "009019028602");
            string Msg = HRResource.GetResource("人力资源系统测试消息系统设置", "009019028890");

            // Stays Guid.Empty when the hidden field holds no recipient, and in that case nothing
            // at all is sent.
            Guid targetUserID = Guid.Empty;
            if (hdRecipientId.Value != null && hdRecipientId.Value != string.Empty)
            {
                if (hdRecipientId.Value != Guid.Empty.ToString())
                {
                    Employee emp = new Employee(new Guid(hdRecipientId.Value));
                    targetUserID = emp.userID;
                    string[] mode = null;
                    if (Page.Request["mode"] != null)
                    {
                        // For example, mode=ToMail|tosms gives two entries handled in order. The
                        // checks below lower-case each entry, so case does not matter, and unknown
                        // entries are ignored.
                        mode = Page.Request["mode"].ToString().Split('|');
                    }

                    try
                    {
                        if (mode != null && mode.Length > 0)
                        {
                            // Message settings are loaded only when at least one channel was
                            // requested.
                            InitMsgSystem();
                            for (int i = 0; i < mode.Length; i++)
                            {
                                if (mode[i].ToLower() == "tomail")
                                {
                                    if (emp.EMail != string.Empty)
                                    {


                                        // The task is given the user id rather than the address;
                                        // EMail here only decides whether to try.
                                        SynSendToEmailTask task = new SynSendToEmailTask(Guid.Empty, targetUserID,
                                        Title, Msg, Guid.Empty);
                                        task.SendEmail();
                                    }
                                }
                                else if (mode[i].ToLower() == "tosms")
                                {
                                    if (emp.Mobile != string.Empty)
                                    {


                                        // Unlike email, SMS is addressed by the employee's mobile
                                        // number directly.
                                        SynSendToSmsTask task = new SynSendToSmsTask(emp.Mobile,
                                        Msg, true);
                                        task.SendSms();
                                    }
                                }
                            }
                        }

                        // The in-system message goes out whether or not any mode was given.
                        Message.OnlySendMessageForSingle(targetUserID, Guid.Empty,
                            Title, Msg);
                    }
                    catch (Exception exception)
                    {
                        // Both texts are URL-encoded and joined with '~' so the error page gets
                        // them in a single ErrMsg parameter.
                        string errStr = Server.UrlEncode(HRResource.GetResource("测试消息发送失败！", "009019028891"));
                        string inStr = Server.UrlEncode(exception.Message.ToString());
                        string servertrans = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errStr + "~" + inStr;

                        // Transfer ends processing of this page, so the success alert below is not
                        // emitted.
                        Server.Transfer(servertrans);
                    }
                    // The rendered script shows the confirmation and closes the popup.
                    ltscript.Text = "alert('" + HRResource.GetResource("消息已发送！", "009019028892") + "');window.close();";
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit so they are in place before Load and
            // postback events fire.
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.send.Click += new System.EventHandler(this.send_Click);

        }
    }
}
