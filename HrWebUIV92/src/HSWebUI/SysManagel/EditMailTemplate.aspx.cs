/*
 * Edits two mail templates, the "new" template and the "update" template, each with a subject and
 * a body, in the language of the current session. On every request, PrepareCurrentLanguage maps
 * Session["CurrentLanguage"] to a MailPWDTemplate.CurrentLanguage value in cl, before anything
 * reads it. The first load fills the four text boxes from MailPWDTemplate. The save link trims all
 * four boxes and saves both templates for cl. errorExit then registers a client-side message
 * script.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
namespace HSWebUI.SysManagel
{
    public class EditMailTemplate : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSubmit;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.WebControls.LinkButton lnkbtnSave;
        protected System.Web.UI.WebControls.TextBox txtUpdateSubject;
        protected System.Web.UI.WebControls.TextBox txtNewSubject;
        protected System.Web.UI.WebControls.TextBox txtNewBody;
        protected System.Web.UI.WebControls.TextBox txtUpdateBody;

        /// <summary>
        /// Set by PrepareCurrentLanguage on each load. lnkbtnSave_Click relies on it, since
        /// Page_Load runs before postback events.
        /// </summary>
        private MailPWDTemplate.CurrentLanguage cl;
        #region Web 窗体设计器生成的代码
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
            this.lnkbtnSave.Click += new System.EventHandler(this.lnkbtnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnSubmit.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存", "009019027799");
            this.btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027756");
        }
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EditMailTemplate));
            // This must run before the template reads and saves, because all of them take cl.
            PrepareCurrentLanguage();
            // The boxes are filled only on the first load, so on a postback the user's edits are
            // kept and reach the save handler.
            if (!Page.IsPostBack)
            {
                txtNewSubject.Text = MailPWDTemplate.GetNewSubject(cl);
                txtNewBody.Text = MailPWDTemplate.GetNewBody(cl);
                txtUpdateSubject.Text = MailPWDTemplate.GetUpdateSubject(cl);
                txtUpdateBody.Text = MailPWDTemplate.GetUpdateBody(cl);
            }
        }
        /// <summary>
        /// Builds a script block that first includes ../js/public.js and then the message script.
        /// isClose chooses the ShowMsgCloseWindow variant over plain ShowMsg.
        /// </summary>
        private void errorExit(string type, string baseInfo, string advInfo,bool isClose)
        {
            StringBuilder theMessage = new StringBuilder();
            theMessage.Append("<script language='javascript' type='text/javascript' src='../js/public.js'></script>");
            if (isClose){
                theMessage.Append(ShowMessage.ShowMsgCloseWindow(type, baseInfo, advInfo));
            }
            else{
                theMessage.Append(ShowMessage.ShowMsg(type, baseInfo, advInfo));
            }
            // ASP.NET emits only the first block registered under a given key in a request. A
            // later call to errorExit in the same request, using the same key "errorExit", is
            // ignored.
            Page.RegisterClientScriptBlock("errorExit", theMessage.ToString());
        }
        private void lnkbtnSave_Click(object sender, System.EventArgs e)
        {
            // Leading and trailing whitespace is removed from all four fields before saving.
            string newSubjet = txtNewSubject.Text.Trim();
            string newBody = txtNewBody.Text.Trim();
            string updateSubjet = txtUpdateSubject.Text.Trim();
            string updateBody = txtUpdateBody.Text.Trim();
            try
            {
                // The two saves run in order. If the first throws, the second is not attempted and
                // the exception message is shown as the error detail.
                MailPWDTemplate.SaveNewTemplate(newSubjet,newBody,cl);
                MailPWDTemplate.SaveUpdateTemplate(updateSubjet,updateBody,cl);
            }
            catch (Exception em)
            {
                errorExit("error", HRResource.GetResource("发生错误","009019027942").ToString(), em.Message,false);
            }
            errorExit("notice", HRResource.GetResource("设置成功","009019027941").ToString(), HRResource.GetResource("设置成功","009019027941").ToString(),true);
        }
        private void PrepareCurrentLanguage()
        {
            // The session value is compared exactly against the lowercase codes "zh-chs", "zh-cht"
            // and "en".
            string culture = Session["CurrentLanguage"].ToString();
            switch (culture)
            {
                case "zh-chs":
                    cl = MailPWDTemplate.CurrentLanguage.Chinese_Simple;
                    break;
                case "zh-cht":
                    cl = MailPWDTemplate.CurrentLanguage.Chinese_Traditional;
                    break;
                case "en":
                    cl = MailPWDTemplate.CurrentLanguage.English;
                    break;
                // Any other value leaves cl at the default value of its field on this fresh page
                // instance.
                default:
                    break;
            }
        }
    }
}
