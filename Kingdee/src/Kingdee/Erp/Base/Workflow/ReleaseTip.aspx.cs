/*
 * Shows the publish dialog for a single workflow process. On load it puts localized status texts
 * into protected fields and takes processId and processName from the request. It then writes a
 * script block that declares one-element arrays procIdArray and procNameArray holding those
 * values. Both values are JavaScript-string-encoded before they go inside the quoted literals.
 * Count is set to 1 to match the single entry.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 发布流程对话框
    /// </summary>
    public class ReleaseTip : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton btnStart;
        protected KDErpButton btnExit;
        protected KDTextBox txtInfor;
        protected string Count;
        protected string State;
        protected string Releasing;
        protected string Title;
        protected string Succeed;
        protected string Over;
        protected string Failed;
        protected string Ready;

        protected string sProcessId = "";
        protected string sProcessName = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitializeMultiLanguageResource();
            GetTransferParameter();
            Response.Write("<script language=javascript>\n var procIdArray = new Array(1);\n var procNameArray = new Array(1);\n");
            Response.Write(" procIdArray[0]='" + HttpUtility.JavaScriptStringEncode(sProcessId) + "';\n procNameArray[0]='" + HRResource.GetResource("待发布流程：", "009001024689") + HttpUtility.JavaScriptStringEncode(sProcessName) + "';\n" + "</script>");
            Count = "1";
        }

        protected void InitializeMultiLanguageResource()
        {
            PrepareResources(typeof(ReleaseTip), true);
            State = HRResource.GetResource("发布成功！", "009001024678");
            Releasing = HRResource.GetResource("正在发布...", "009001024680");
            Title = HRResource.GetResource("流程发布", "009001024681");
            Over = HRResource.GetResource("完成发布", "009001024686");
            Succeed = HRResource.GetResource("发布成功", "009001024684");
            Failed = HRResource.GetResource("发布失败", "009001024685");
            Ready = HRResource.GetResource("准备发布", "009001024687");
        }

        protected void GetTransferParameter()
        {
            // The Request indexer searches the query string, form, cookies and server variables.
            // If either key is absent it returns null, and ToString then throws.
            sProcessId = Request["processId"].ToString();
            sProcessName = Request["processName"].ToString();
        }

        /// <summary>
        /// Attaches Page_Load and sets the button captions before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

            btnStart.Text = HRResource.GetResource("发布", "009001024683");
            btnExit.Text = HRResource.GetResource("退出", "009001024682");
        }
    }
}
