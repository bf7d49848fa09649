/*
 * Lists administrator accounts in a grid that can be sorted and searched, and exposes whether the
 * signed-in user is a super manager through the IsAdmin string. Page_Load sets IsAdmin on every
 * request but configures and binds the grid only on the first request. The grid gets its rows
 * through the GetDataSource handler. That handler fetches the list for the current account,
 * assigns sort expressions and turns the typed search text into a filter expression over account,
 * description and unit name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructureDataControl;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// 设置管理员的列表
    /// </summary>
    public class SAUserList : KDBasePage
    {
        #region 变量
        protected System.Web.UI.WebControls.DropDownList ddlAccoutType;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;     
        /// <summary>
        /// Holds "true" or "false" as text rather than a bool, and is recomputed in Page_Load on
        /// each request.
        /// </summary>
        protected string IsAdmin;
        #endregion
        /// <summary>
        /// 初始化Grid
        /// </summary>
        private void InitialGrid()
        {
            // Columns are addressed by index, so indexes 1 to 3 must match the grid's declared
            // column order; column 0 is not relabelled here.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("用户名", "009019027987");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("描述信息", "009019028475");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("权限范围", "009019027890");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SAUserList));     
            //判断当前用户的权限
            if (SysManager.GetAdminType(System.Web.HttpContext.Current.User.Identity.Name) == SysManagerType.SuperManager)
            {
                IsAdmin="true";
            }
            else
            {
                IsAdmin="false";
            }
            if (!Page.IsPostBack)
            {           
                InitialGrid();
                dgItemList.AutoSort = true;
                dgItemList.ShowSearchTextBox = true;

                dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 得到Grid的resource
        /// </summary>
        /// <returns>返回数据</returns>
        protected DataTable GetDatasource()
        {  
            // The list is requested for the current user's account, so its contents depend on who
            // is signed in.
            return SysManager.GetAdministratorsList(WebUtils.CurrentUser.Account);       
        } 

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            System.Data.DataTable GridDataSource = GetDatasource();
            if (GridDataSource != null && GridDataSource.Rows.Count>0)
            {
                //设置排序关键字
                dgItemList.Columns[1].SortExpression = "Account";
                dgItemList.Columns[2].SortExpression = "Description";
                dgItemList.Columns[3].SortExpression = "UnitName";
            }
            grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            string keyword = "";
            keyword = dgItemList.SearchKeyword;
            // Doubling single quotes keeps the keyword literal inside the quoted LIKE pattern. For
            // example, O'Neil becomes O''Neil, and the filter reads account like'%O''Neil%' or
            // description like'%O''Neil%' or UnitName like'%O''Neil%'. An empty keyword stays an
            // empty string.
            keyword = keyword.Replace("'", "''");
            keyword = (keyword == "") ? "" : "account like'%" + keyword + "%' or description like'%" + keyword + "%' or UnitName like'%" + keyword + "%'";
            // The built filter is written back to SearchKeyword only when rows exist; with a null
            // or empty table the keyword is cleared.
            if (GridDataSource != null && GridDataSource.Rows.Count > 0)
            {
                dgItemList.SearchKeyword = keyword;
            }
            else
            {
                dgItemList.SearchKeyword = "";
            }
            // When the list comes back null, the grid's DataSource is left unchanged; otherwise
            // rows are keyed by their ID column.
            if (GridDataSource != null)
            {
                grid.DataSource = GridDataSource;
                grid.DataKeyField = "ID";
            }   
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {    
            this.dgItemList.GetDataSource += new EventHandler( this.dgItemList_GetDataSource );
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
    }
}
