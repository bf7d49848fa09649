/*
 * Backs a dialog page that sends one test email, with an optional uploaded attachment, to an
 * address the user types in. OnInit wires the Load and send handlers and sets localized button
 * text. Page_Load records the login system from session and localizes the validator messages. On
 * send, send_Click copies the stored SMTP settings into static Message fields, builds a
 * SynSendToEmailTask from the text boxes, saves any upload under the ../CydaLix folder and sends
 * synchronously. The outcome reaches the browser only as a client-script call written into
 * ltscript.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
    public class ShowSendTestMail : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorName;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton send;
        protected System.Web.UI.HtmlControls.HtmlInputFile template;
        protected System.Web.UI.WebControls.TextBox txtSubject;
        protected System.Web.UI.WebControls.TextBox txtBody;
        protected System.Web.UI.WebControls.Literal hintInfo;
        protected LoginSystemEnum LoginSystem;

        /// <summary>
        /// Stored in ViewState so it survives postbacks; reads back as the string "false" until a
        /// value has been set.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if ((this.ViewState["IsRefresh"] != null))
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                return "false";

            }
            set
            {
                this.ViewState["IsRefresh"] = value;

            }
        }

        private void InitialServerImg()
        {
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(ShowSendTestMail));
            // The session value is cast only after a null check; if it is missing or matches
            // neither listed value, LoginSystem keeps its default value.
            if ((Session["LoginSystemNumber"] != null) &&
                ((LoginSystemEnum)Session["LoginSystemNumber"] == LoginSystemEnum.KingdeeLogin))
            {
                LoginSystem = LoginSystemEnum.KingdeeLogin;
            }
            else if ((Session["LoginSystemNumber"] != null) && 
                ((LoginSystemEnum)Session["LoginSystemNumber"] == LoginSystemEnum.K3Login))
            {
                LoginSystem = LoginSystemEnum.K3Login;
            }
            
            this.RequiredFieldValidatorName.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("邮件地址不可以为空！", "009019028505");
            this.RegularExpressionValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("邮件地址不合法！", "009019028506");
            // Runs only on the first request, not on postbacks such as the send click.
            if (!IsPostBack)
            {    //初始按钮图标
                InitialServerImg();
                this.ltscript.Text = "";
                // The CRMtext1 style is applied only when Page_Load has set a non-default login
                // system.
                if (this.LoginSystem != default(LoginSystemEnum))
                {
                    this.txtName.CssClass = "CRMtext1";
                    this.txtSubject.CssClass = "CRMtext1"; 
                }
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before the
        /// page raises Load; without it Page_Load would never run.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            base.PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.ShowSendTestMail"));
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.send.Click += new System.EventHandler(this.send_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }

        private void Window_Close()
        {
            // Signals success to the browser by emitting a call to the client function
            // f_sendedEmail.
            ltscript.Text = "f_sendedEmail();";
        }

        private void send_Click(object sender, EventArgs e)
        {
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToEmailTask mailTask = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToEmailTask();
            //邮件设置取系统保存的设置，不取地址中的参数（密码不经地址传递）
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_authenType = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_AuthenType;
            // These Message members are assigned through the type name, so they are static and
            // shared by every request in the application, not only this one.
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_stmp = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTPADDRESS;
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_senderAuthen = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_SenderAuthen;
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_isotitle = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_ISOTitle;
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_sendemai = true;

            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_account = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Account;
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_password = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_Password;
            mailTask.Sender = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.AdminEmail;
            mailTask.SenderAccount = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_account;
            mailTask.SenderIsAdmin = true;
            mailTask.IsInterruptWhenError = true;
            mailTask.SenderPassword = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.m_password;
            mailTask.SenderName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人力资源系统", "009019028501");
            mailTask.Reciever = this.txtName.Text;
            mailTask.Subject = this.txtSubject.Text;
            string bodyStr = this.txtBody.Text;
            // An empty body is passed unchanged; any other body goes through TextToHtml.
            if (bodyStr != string.Empty)
            {
                bodyStr = TextToHtml(bodyStr);
            }
            mailTask.Body = bodyStr;

            // An empty Value means no file was chosen, so no attachment is set.
            if (template.Value != String.Empty)
            {
                HttpPostedFile myFile = template.PostedFile;
                int nFileLen = myFile.ContentLength;
                string path = myFile.FileName;
                // The client may send a full path, so only the part after the last slash or
                // backslash is kept; for example, C:\docs\a.txt gives a.txt.
                string[] strarrtmp = path.Split('\\', '/');
                string filename = strarrtmp[strarrtmp.Length-1];
                // The buffer is sized to the whole upload; the loop still writes whatever count
                // each Read returns until Read returns 0.
                byte[] myData = new Byte[nFileLen];
                string basePath = Server.MapPath("../CydaLix");
                string temppath = basePath + "\\" + filename;
                try
                {
                    string fullBase = System.IO.Path.GetFullPath(basePath).TrimEnd('\\') + "\\";
                    string fullTarget = System.IO.Path.GetFullPath(temppath);
                    // Accepts the target only if it resolves to a direct child of the folder:
                    // longer than the base, starting with it (case-insensitive), and with no
                    // further backslash after it. A name such as .. resolves to the parent, fails
                    // the length or prefix test, shows f_setInfo and stops the send.
                    if (fullTarget.Length <= fullBase.Length
                        || !fullTarget.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase)
                        || fullTarget.IndexOf('\\', fullBase.Length) >= 0)
                    {
                        ltscript.Text = "f_setInfo();";
                        return;
                    }
                    System.IO.FileStream newFile = new System.IO.FileStream(temppath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                    System.IO.BinaryWriter writer = new System.IO.BinaryWriter(newFile);
                    int nReadSize = 0;
                    while ((nReadSize = myFile.InputStream.Read(myData, 0, nFileLen)) > 0)
                    {
                        writer.Write(myData, 0, nReadSize);
                    }
                    writer.Flush();
                    writer.Close();
                }
                catch
                {
                    // Any failure while resolving or writing the file also shows f_setInfo and
                    // skips sending.
                    ltscript.Text = "f_setInfo();";
                    return;
                }
                // The attachment is passed by its saved server path together with the
                // browser-reported content type, one entry in each array.
                mailTask.FileFullName = new string[]  { temppath};
                mailTask.FilecontentType = new string[] {myFile.ContentType}; 

            }
            try
            {
                // Sends synchronously, so an error surfaces here as an exception.
                mailTask.SyncSendEmail();
                Window_Close();
            }
            catch (Exception ex)
            {
                // The exception message is JavaScript-encoded before it is embedded in the
                // single-quoted script argument.
                ltscript.Text = 
                       "f_sendUnsuccessful('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
            }
            
        }
        /// <summary>
        /// Spaces are converted first; CRLF pairs are then replaced with &lt;br&gt; only when the
        /// first \n is past index 0. Example: "a b\r\nc" becomes "a&amp;nbsp;b\r\nc", where \n is
        /// at index 9, so the result is "a&amp;nbsp;b&lt;br&gt;c". A lone \n without \r is not
        /// converted, and a body starting with \n keeps its breaks.
        /// </summary>
        private string TextToHtml(string emailBody)
        {
            emailBody = ConvertWithSpaceToNBSP(emailBody);

            int nbrLinesFound = emailBody.IndexOf('\n');
            if (nbrLinesFound > 0)
            {
                emailBody = emailBody.Replace("\r\n", "<br>");
            }

            return emailBody;
        }

        /// <summary>
        /// Builds a new string one character at a time, replacing each space with &amp;nbsp; so
        /// runs of spaces keep their width in HTML. Other whitespace, such as tabs, is copied as
        /// is.
        /// </summary>
        private string ConvertWithSpaceToNBSP(string s)
        {
            char[] chs = s.ToCharArray();
            s = "";
            foreach (char ch in chs)
            {
                if (ch == ' ')
                {
                    s += "&nbsp;";//把每一个空白的字符替换成非空白字符
                }
                else
                {
                    s += ch;
                }
            }
            return s;
        }

    }
}
