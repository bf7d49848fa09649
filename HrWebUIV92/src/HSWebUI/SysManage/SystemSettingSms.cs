/*
 * Lets an administrator choose whether every message goes out by SMS or only the two appraisal
 * reminders, and exposes the SMTP mail settings as string fields. Page_Load copies the mail
 * settings from NoticeSettings on every request. Init_Page sets the captions and checkbox states
 * only on the first request. lbSave_Click writes the checkbox choices back to NoticeSettings and
 * to two system parameters.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HSWebUI.SysManage
{
    public class SystemSettingSms : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.CheckBox chkSendAllSms;
        protected System.Web.UI.WebControls.CheckBox chkAim;
        protected System.Web.UI.WebControls.CheckBox chkPerformance;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSendMsg;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Mail settings held as strings: m_authenType and IsToMail hold "true" or "false", and the
        /// rest hold text from NoticeSettings. They are refilled on every request and stay "false"
        /// or empty when email sending is off.
        /// </summary>
        protected string m_authenType;
        protected string m_account;
        protected string m_password;
        protected string m_stmp;
        protected string m_adminMail;
        protected string IsToMail;
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SystemSettingSms));
            // Cleared on every request, so the alert written by a save appears only in the
            // response to that save and is not shown again on later postbacks.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                Init_Page();
            }
            //根据相关系统参数设置来判断哪些变量是需要显示出来的
            m_authenType = "false";
            m_account = "";
            m_password = "";
            m_stmp = "";
            m_adminMail = "";
            IsToMail = "false";
            // The SMTP values are read only when email sending is on; otherwise the defaults set
            // just above remain.
            IsToMail = NoticeSettings.IsSendEmail ? "true" : "false";
            if (IsToMail == "true")
            {
                m_authenType = NoticeSettings.SMTP_AuthenType ? "true" : "false";
                m_account = NoticeSettings.SMTP_Account;
                m_password = NoticeSettings.SMTP_Password;
                m_stmp = NoticeSettings.SMTPADDRESS;
                m_adminMail = NoticeSettings.AdminEmail;

            }


            // The button caption is set on every request, while the checkbox captions are set only
            // on the first request.
            btnSendMsg.Text = HRResource.GetResource("测试消息发送", "009019028839");
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void Init_Page()
        {
            //根据相关系统参数设置来判断哪些变量是需要显示出来的
            m_authenType = "false";
            m_account = "";
            m_password = "";
            m_stmp = "";
            m_adminMail = "";
            IsToMail = "false";
            IsToMail = NoticeSettings.IsSendEmail ? "true" : "false";
            if (IsToMail == "true")
            {
                m_authenType = NoticeSettings.SMTP_AuthenType ? "true" : "false";
                m_account = NoticeSettings.SMTP_Account;
                m_password = NoticeSettings.SMTP_Password;
                m_stmp = NoticeSettings.SMTPADDRESS;
                m_adminMail = NoticeSettings.AdminEmail;
                
                 
            }

            chkSendAllSms.Text = HRResource.GetResource("发送所有消息到手机短信", "009019028835");
            chkAim.Text = HRResource.GetResource("可在考核过程控制中目标未下达完成时发送手机短消息", "009019028837");
            chkPerformance.Text = HRResource.GetResource("可在考核过程控制中绩效目标评分未完成时发送手机短消息", "009019028838");
            btnSendMsg.Text = HRResource.GetResource("测试消息发送", "009019028839");
            try
            {
                // When all messages go by SMS, the two narrower options are not loaded from the
                // profile and stay unchecked; saving in that state stores "1" for both anyway.
                chkSendAllSms.Checked = NoticeSettings.IsSendSms;
                if (!chkSendAllSms.Checked)
                {
                    chkAim.Checked = BaseInfo.IsSystemProfileSetTrue("SendSMSNotFinishObjective");
                    chkPerformance.Checked = BaseInfo.IsSystemProfileSetTrue("SendSMSNotFinishTargetScore");
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the settings is shown to the user as a client-side
                // warning with the exception text, and the page still renders.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                    HRResource.GetResource("四、可在考核过程控制中人工发出进行目标未下达完成的提示短信：可在绩效考核过程控制－个人绩效中，查找未完成目标下后，查询出没有完成目标下达的被考核人列表时，可在该列表中多选被考核人，以短消息的形式发送到目标下达人的手机。", "009019028844"),
                    ex.Message));
            }
            

        }


        
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With send-all checked, both narrower parameters are forced to "1" whatever their
                // own checkboxes say. With it cleared, each is stored as "1" or "0" from its own
                // checkbox; for example, only chkAim checked stores "1" for the objective
                // parameter and "0" for the score parameter.
                NoticeSettings.IsSendSms = chkSendAllSms.Checked;
                if (chkSendAllSms.Checked)
                {
                    BaseInfo.SaveSysParamSetting("SendSMSNotFinishObjective", "1");
                    BaseInfo.SaveSysParamSetting("SendSMSNotFinishTargetScore", "1");
                }
                else
                {
                    BaseInfo.SaveSysParamSetting("SendSMSNotFinishObjective", chkAim.Checked ? "1" : "0");
                    BaseInfo.SaveSysParamSetting("SendSMSNotFinishTargetScore", chkPerformance.Checked ? "1" : "0");
                }
            }
            catch (Exception ex)
            {
                //页面将要跳转到的URL
                string strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.UrlEncode(HRResource.GetResource("保存失败", "009019028845")) + "~" + Server.UrlEncode(ex.Message.ToString());
                //将处理权交给错误页面,"ErrMsg"传出错误信息
                Server.Transfer(strURL);
                return;
            }
            // Reached only when every write succeeded; on failure, Server.Transfer hands the
            // request to the error page before this point.
            ltscript.Text = "alert('" + HRResource.GetResource("保存成功", "009019028846") + "');";
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
            lbSave.Click += new EventHandler(lbSave_Click);
        }
        #endregion


    }
}
