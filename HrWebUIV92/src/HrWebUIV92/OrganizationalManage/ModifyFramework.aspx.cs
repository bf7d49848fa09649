/*
 * Dialog that renames the framework record named by the fid query value: first load shows the
 * current name, and the amend button saves the new text, then emits script that hands back the id
 * and closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// ModifyFramework 的摘要说明。
    /// </summary>
    public partial  class ModifyFramework : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtFramework;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnAmend;

        /// <summary>
        /// A plain field, so it does not survive between requests; Page_Load parses it again on
        /// every request.
        /// </summary>
        System.Guid m_id;//要修改的架构的id

        public ModifyFramework()
        {
            // Init is hooked in the constructor; Page_Init then wires the Load and click handlers
            // and sets the localised button captions.
            this.Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ModifyFramework));

            RequiredFieldValidator1.Text = HRResource.GetResource("名称不能为空！", "009019029577");
             // Parsed before the postback check because the click handler needs it too; a missing
             // or malformed fid throws here.
             m_id = new Guid(Request.QueryString["fid"].ToString());
             if (!IsPostBack)
             {
                 Framework framework = new Framework(m_id);
                 txtFramework.Text = framework.Name;
             }
         }

        private void Page_Init(object sender, EventArgs e)
        {     
            this.InitializeComponent();
        }

        /// <summary>
        /// Emits script that assigns the id to m_dictReturn and then closes the window; the caller
        /// passes the id lowercased.
        /// </summary>
        private void WindowClose(string id)
        {
            ltscript.Text = "m_dictReturn ='" + id + "';";
            ltscript.Text += "window.close();";
        }
        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.imgBtnAmend.Click += new System.EventHandler(this.imgBtnAmend_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
            imgBtnAmend.Text = HRResource.GetResource("修改", "009019027703");
        }
        #endregion

        #region 修改按钮
        private void imgBtnAmend_Click(object sender, System.EventArgs e)
        {
            // The text is saved as typed, with no trimming.
            string newFramework = txtFramework.Text;
            try
            {
                Framework.Update(m_id, newFramework);
                WindowClose(m_id.ToString().ToLower());
            }
            catch (Exception es)
            {
                // Only the message is kept in the rethrown exception, and the window stays open
                // because WindowClose is skipped.
                throw new Exception(es.Message);
            }
        }

        #endregion

    }
}
