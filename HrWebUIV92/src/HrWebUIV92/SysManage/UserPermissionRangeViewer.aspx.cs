/*
 * Read-only grid listing the permission ranges for the permission and position named by the
 * PermissionID and PositionID query values. Column headers are localized on every request, the
 * grid is bound only on first load, and rows arrive through dgItemList_GetDataSource keyed by ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.SysManage
{
    public class UserPermissionRangeViewer : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region Web 窗体设计器生成的代码

        public UserPermissionRangeViewer()
        {
            // Attaching the handler here makes InitializeComponent run during Init, so Load and
            // the grid's GetDataSource handler are wired before they are raised.
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(UserPermissionRangeViewer));
            // Header text is set on every request, postbacks included, before any binding.
            InitialGrid();
            if (!IsPostBack)
            {
                this.dgItemList.DataBind();
            }
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取DataGrid的数据源，返回结果为DataTable
        /// </summary>
		protected DataTable GetDatasource()
        {
            Guid posId;
            // Both query values must be GUID strings; a missing or malformed one makes the Guid
            // constructor throw.
            Guid id = new Guid(Request.QueryString["PermissionID"]);
            posId = new Guid(Request.QueryString["PositionID"]);

            // The position ID is passed first and the permission ID second.
            DataTable dt = Right.GetRangesOfAll(posId, id);

            return dt;
        }

        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权限范围", "009019027890");
            this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("授权形式", "009019028428");
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid objKDGrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;     //为避免混淆，这里使用另外的对象变量

            objKDGrid.DataSource = GetDatasource();
            // ID is the column the grid uses as each row's key.
            objKDGrid.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            // 
            // dgItemList
            // 
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);


            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
