/*
 * Lists the people who take part in appraisals in a grid. The grid is bound only on the first
 * request. Binding raises GetDataSource, which loads the employees for a fixed framework ID. The
 * list is filtered by the permission code string for a fixed permission key. Rows are keyed by
 * EM_ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSet;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.System;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.SystemFrameworks.PerformanceAppraisal;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 设置参评人员,执行参评人员
    /// </summary>
    #region
    public class EmployeeSetting : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HtmlInputHidden hdSelectItemIds;
        protected LinkButton lbSelect;
        protected Literal ltscript;
        protected Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeCollection _excludeEmployees;

        #region 绑定参评人员
        /// <summary>
        /// 初始dgitmelist
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("参评人员姓名", "009036042073");

        }
        /// <summary>
        /// 绑定参评人员
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmployeeSetting));
            // Cleared on each request so that a script written earlier is not emitted again.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                InitialGrid();
                // Registered before DataBind so that each row gets a "name" attribute from the
                // Name column.
                dgItemList.RegisteRequireGenerateAttribute("name", "Name");
                dgItemList.DataBind();
            }
        }
        
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            //参评人员
            Guid planMemFID = new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B");
            Guid permissionKey = new Guid("B01C8C01-0A8F-4B36-9079-141F25452195");
            // The permission code string is passed to the query together with the framework ID, so
            // the rows depend on the current user's permissions.
            string perString = WebUtils.GetPermissionCodeString(permissionKey);
            DataTable dt = SurveyGroupEmployee.GetEmployeeByFrameworkID(planMemFID, perString);
            dgItemList.DataSource = dt;
            dgItemList.DataKeyField = "EM_ID";
        }
        #endregion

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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
    #endregion
}
