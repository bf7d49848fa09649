/*
 * Code-behind for the transition variable tree dialog. During init it sets the OK and Cancel
 * captions from localised resources. On every load it prepares resources and stores the localised
 * word for activity in _activity. The tree, the hidden field and the two XML strings are not
 * filled by this class, and the strings keep their empty initial values here.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.Web.DataApi.Util;
using Kingdee.ERP.HRMS.UIUtils;
using Kingdee.ERP.Web.UI.WebControls;
namespace Kingdee.Erp.Base.Workflow
{
    public partial  class WfTransVarTree : KDBasePage
    {
        protected KDErpButton btnOk;
        protected KDErpButton btnCancel;
        protected KDTreeView trvVarible;
        protected HtmlInputHidden txtActControlXml;
        /// <summary>
        /// Empty string by default. No code in this class assigns it.
        /// </summary>
        protected String _xmlActControlList = "";
        protected String _xmlVariableList = "";
        protected String _activity ="";
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfTransVarTree), true);
            // Set on every request, postbacks included, for the page markup to use.
            _activity= Kingdee.ERP.HRMS.Common.HRResource.GetResource("活动","009001024847");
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
            btnOk.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009001024343");
            btnCancel.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009001024344");
        }
        #endregion
    }
}
