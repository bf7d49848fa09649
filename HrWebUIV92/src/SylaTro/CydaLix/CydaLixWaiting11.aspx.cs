/*
 * Page whose code-behind only loads the localized resources for its type on each request; it
 * declares no controls, no state and no other handlers.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Common;
using Kingdee.ERP.Operate;
using Kingdee.Message;
using Kingdee.HR.Base;
namespace SylaTro.CydaLix
{
    public class CydaLixWaiting1 : KDBasePage
    {

        /// <summary>
        /// Runs on first loads and postbacks alike, doing nothing beyond the resource setup.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(CydaLixWaiting1));

           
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
