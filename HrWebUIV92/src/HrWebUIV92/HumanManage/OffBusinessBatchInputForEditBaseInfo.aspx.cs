/*
 * Declares a check box, a drop-down list, a button and a label for the page. It wires the Load
 * event and the button's Click event to handlers whose bodies are empty, so requests do no
 * server-side work beyond the base page and the page's own markup.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using HRMSUIV92.Controls;
using HRResource = Kingdee.ERP.HRMS.Common.HRResource;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ArchiveClass;


namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// BatchInputForEditBaseInfo 的摘要说明。
    /// </summary>
    public class BatchInputForEditBaseInfo : Kingdee.HR.Base.KDBasePage
    {

        #region Web 窗体设计器生成的代码
        protected CheckBox CheckBox1;


        protected DropDownList DropDownList1;

        protected System.Web.UI.WebControls.Button Button1;

        protected System.Web.UI.WebControls.Label Label1;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches the Load and Click handlers before base.OnInit runs, so
        /// they are in place before the page raises those events.
        /// </summary>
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
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void Button1_Click(object sender, EventArgs e)
        { 
        
        }
        #endregion
    }
}
