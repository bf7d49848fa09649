/*
 * Prepares localized resources and exposes the unitName query value, HTML-encoded, as m_unitName
 * for the page markup.
 */
#region

using System;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.Utils;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    ///     组织结构管理页面
    /// </summary>
    public class CreatePositionMsg : KDBasePage
    {
        #region Fields

        protected string m_unitName;

        #endregion

        #region Event Handlers

        private void Page_Load(object sender, EventArgs e)
        {
            //国际化
            PrepareResources(typeof (CreatePositionMsg));
            // HTML encoding turns characters such as < and & into entities, so the unit name is
            // written into the markup as plain text.
            m_unitName = HttpUtility.HtmlEncode(Request.QueryString["unitName"]);
        }

        #endregion

        #region Web Windows Form Designer generated code

        /// <summary>
        /// Page_Load is attached to Load before the base initialisation raises Init.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Load += Page_Load;
        }

        #endregion
    }
}
