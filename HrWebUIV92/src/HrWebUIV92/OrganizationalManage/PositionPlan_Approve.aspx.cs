/*
 * Dialog that collects a reason text and hands it back to the window that opened it. On first load
 * the OK image button takes its picture from the current image pack. On click the text is escaped
 * into a script that sets m_dictReturn and closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUIResource;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionPlan_Approve 的摘要说明。
    /// </summary>
    public class PositionPlan_Approve : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtCause;
        protected System.Web.UI.WebControls.ImageButton btnOK;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void InitialServerImg()
        {
            this.btnOK.ImageUrl = "../" + this.ImagePackURL + "/btn_sure_1.gif";
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionPlan_Approve)); 
            if (!IsPostBack)
            {
                this.InitialServerImg();
            }
        }
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.btnOK.Click += new System.Web.UI.ImageClickEventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void btnOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Line breaks are dropped, then backslashes are doubled before quotes are escaped, so
            // the backslashes added for quotes are not doubled again. "</" becomes "<\/" so the
            // text cannot end an enclosing script tag. For example, it's becomes it\'s.
            string txtmemo =this.txtCause.Text.Replace("\n","").Replace("\r","");
            txtmemo = txtmemo.Replace("\\", "\\\\").Replace("'", "\\'").Replace("</", "<\\/");
            this.ltscript.Text = "m_dictReturn = '" + txtmemo + "';window.close();";
        }

    }
}
