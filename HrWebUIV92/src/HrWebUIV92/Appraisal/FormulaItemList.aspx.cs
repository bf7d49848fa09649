/*
 * Code-behind for the page that lists the fields usable in an appraisal formula. It holds no data
 * logic: OnInit wires Page_Load to the Load event, and Page_Load prepares the page's resources on
 * every request.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.EnterpriseServices;


using Kingdee.Web.UI.WebControls;
using Kingdee.Web.UI.Form;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 功能描述: 考核公式的字段列表
    /// 创建时间:2007-05-25
    /// </summary>
    public class FormulaItemList : KDBasePage
    {
        #region 页面加载事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(FormulaItemList));
           
        }
        #endregion

        #region Web Form 设计器生成代码
        override protected void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit, so the Load subscription is already in
            // place when the page raises Load.
            this.InitializeComponent();
            base.OnInit(e);

        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
