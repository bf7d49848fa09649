/*
 * Frame page for a process definition that reads the action, process id, HR status and action
 * source from the request on every load into protected fields for the page's markup.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.Facade.Workflow;
using Kingdee.ERP.Web.UI.WebControls;

namespace Kingdee.Erp.Base.Workflow
{
    public class WfProcDefFrame : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDToolBar KDtbrMenu;

        //动作
        protected string strAction;
        //流程ID
        protected string strID;
        //HR中的实际状态
        protected string strStatus;
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; it reads as empty when never set.
        /// </summary>
        protected string ActionFrom
        {
            get
            {
                if (this.ViewState["ActionFrom"] == null)
                    return "";
                else
                    return this.ViewState["ActionFrom"].ToString();
            }
            set
            {
                this.ViewState["ActionFrom"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfProcDefFrame), true);

            GetTransferParameter();
        }

        //过程名：获取主控界面的传输参数
        private void GetTransferParameter()
        {
            // Request looks the key up across the query string, form, cookies and server
            // variables; action and status stay null when absent, while the id falls back to
            // empty.
            this.strAction = Request["action"];
            this.strID = Request["sID"];
            this.strStatus = Request["status"];
            if (strID == null)
                strID = "";
            // The source is stored lowercased and trimmed, so ' Edit ' becomes edit; a missing or
            // empty value stores empty.
            if (Request["actionfrom"] != null && Request["actionfrom"].Length > 0)
                this.ActionFrom = Request["actionfrom"].ToString().ToLower().Trim();
            else
                this.ActionFrom = "";
        }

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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
