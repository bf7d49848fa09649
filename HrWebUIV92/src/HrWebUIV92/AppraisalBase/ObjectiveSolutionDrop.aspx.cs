/*
 * Confirms and carries out the deletion of one appraisal scheme, an APConfigureItemScheme. On the
 * first load the scheme ID from DeleteItemsID is kept in ViewState and the scheme's encoded name
 * is shown. The confirm button reloads the scheme and redirects to the error page if the scheme is
 * the default or is in use. Otherwise it deletes the scheme and writes script that sets
 * m_dictReturn to 'ok' and closes the window, or to 'fail' if the delete throws.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using HrWebUIV92.baseclass;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.AppraisalBase
{
    /// <summary>
    /// 功能描述：考核方案删除
    /// </summary>
    public partial class ObjectiveSolutionDrop : Kingdee.HR.Base.KDBasePage
    {
        #region Web 窗体设计器生成的代码
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
       
        /// <summary>
        /// Stored as text in ViewState so it survives the confirm postback. The getter throws if
        /// the first load never stored an ID.
        /// </summary>
        protected Guid SchemeID
        {
            set { ViewState["SchemeID"] = value; }
            get { return new Guid(ViewState["SchemeID"].ToString()); }
        }
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.AppraisalBase.ObjectiveSolutionDrop));
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                // Without a non-empty DeleteItemsID no ID is stored and the name stays blank, and
                // a later confirm click then fails in the SchemeID getter.
                if (Request["DeleteItemsID"] != null && Request.QueryString["DeleteItemsID"].ToString() != "")
                {
                    string strSchemeID = Request.QueryString["DeleteItemsID"].ToString();
                    this.SchemeID = new Guid(strSchemeID);
                    APConfigureItemScheme SchemeLevel = new APConfigureItemScheme(SchemeID);
                    // The name is HTML-encoded because the Literal writes its text into the page
                    // as it is.
                    this.ltDeleteItemInfo.Text = Server.HtmlEncode(SchemeLevel.Name);
                }
            }
        }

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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040740");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036040611");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            APConfigureItemScheme solution = new APConfigureItemScheme(SchemeID);

            // The default check runs before the in-use check, so a default scheme that is also in
            // use always gets the default-scheme message.
            if (solution.Default == 1)
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("该方案为默认方案，不能删除！", "009036040738")) + "~");
                return;
            }
            if (solution.IsUsed(SchemeID) == true)
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("该方案已经被引用，不能删除！", "009036040739")) + "~");
                return;
            }
            try
            {
                solution.Delete();
            }
            catch (Exception)
            {
                // On failure the window stays open and only m_dictReturn is set to 'fail'.
                this.ltscript.Text = "m_dictReturn ='fail';";
                return;
            }
            // Reached only when Delete returned without throwing.
            WindowClose();
        }
        /// <summary>
        /// 执行关闭窗口的脚本
        /// </summary>
        private void WindowClose()
        {
            // Sets the 'ok' result before closing the window.
            this.ltscript.Text = "m_dictReturn ='ok'; window.close();";
        }

    }
}
