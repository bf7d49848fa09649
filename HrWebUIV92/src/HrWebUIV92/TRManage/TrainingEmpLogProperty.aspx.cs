/*
 * Page whose code-behind only loads its localized resources. It defines no controls, data access
 * or postback handlers of its own.
 */
using System;
using System.Collections;            // For enumerating the various collections.
using System.ComponentModel;         // For the Component base class and attributes.
using System.Data;			         // For the data objects.
using System.Data.SqlClient;
using System.Web.Caching;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.UserComponent;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Xml;
using  Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

using HRMSUIV92.UserControls.StandardControl;
namespace HrWebUIV92.TRManage
{
    public class TrainingEmpLogProperty : Kingdee.HR.Base.KDBasePage
    {



        /// <summary>
        /// Runs on every request, postbacks included, because there is no IsPostBack check.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(TrainingEmpLogProperty));
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the Load event
        /// reaches it.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
