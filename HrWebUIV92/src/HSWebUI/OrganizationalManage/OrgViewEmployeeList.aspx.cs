/*
 * Shows, in a grid, the employees that one organizational view exposes to the signed-in user. The
 * view ID arrives in the query string on the first request and is kept in view state, so later
 * postbacks such as the search link still have it. The grid is never filled directly: each
 * DataBind raises its GetDataSource event, and that handler fetches a fresh table for the stored
 * view ID and the current user ID and sets FID as the row key. Column headers are localized once,
 * before the first bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

namespace HSWebUI.OrganizationalManage
{
    /// <summary>
    /// 组织视图管理员可见员工列表页面
    /// </summary>
    public class OrgViewEmployeeList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton DoSearch;

        /// <summary>
        /// 组织视图ID
        /// </summary>
        protected Guid OrgViewID
        {
            get
            {
                // Reads view state rather than the query string so the value survives postbacks;
                // when nothing has been stored yet the property yields Guid.Empty.
                object value = ViewState[ "orgViewId" ];
                if( value == null )
                {
                    return Guid.Empty;
                }
                else
                {
                    return ( Guid )value;
                }
            }
            set
            {
                ViewState[ "orgViewId" ] = value;
            }
        }

        /// <summary>
        /// 页面加载函数
        /// </summary>
        /// <param name="sender">页面类</param>
        /// <param name="e">参数类</param>
        private void Page_Load( object sender, System.EventArgs e )
        {
            PrepareResources( typeof( OrgViewEmployeeList ) );

            if( !IsPostBack )
            {
                //--- 初始化组织视图ID
                if( Request.QueryString[ "orgViewId" ] != null && Request.QueryString[ "orgViewId" ] != string.Empty )
                {
                    // Runs only on the first request and only for a non-empty value; the Guid
                    // constructor throws FormatException when the query value is not a valid GUID
                    // string.
                    this.OrgViewID = new Guid( Request.QueryString[ "orgViewId" ] );
                }

                //--- 初始化数据
                InitGrid();

                //--- 绑定数据
                dgItemList.RegisteRequireGenerateAttribute( "userName", "UserName" );
                // DataBind makes the grid raise GetDataSource, so the rows come from
                // dgItemList_GetDataSource and GetDataSource below.
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// 取得组织视图明细
        /// </summary>
        /// <returns>内部管理员员工列表</returns>
        private DataTable GetDataSource()
        {
            // Reads the same view-state entry that the OrgViewID setter writes and passes both the
            // view ID and the current user ID to the query as strings.
            return OrganizationalUnit.GetOrgViewEmployeeList( this.ViewState[ "orgViewId" ].ToString(), WebUtils.CurrentUser.ID.ToString() );
        }

        /// <summary>
        /// 初始化KDGrid
        /// </summary>
        private void InitGrid()
        {
            //表头
            dgItemList.Columns[ 1 ].HeaderText = HRResource.GetResource( "姓名", "009019027896" );
            // The indexes follow the column order declared in the page markup, so reordering
            // columns there means changing these indexes too.
            dgItemList.Columns[ 2 ].HeaderText = HRResource.GetResource( "职位", "009019030324" );
            dgItemList.Columns[ 3 ].HeaderText = HRResource.GetResource( "所属公司/部门", "009019030325" );
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit( EventArgs e )
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit( e );
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler( this.Page_Load );
            dgItemList.GetDataSource += new System.EventHandler( dgItemList_GetDataSource );
            this.DoSearch.Click += new System.EventHandler( this.DoSearch_Click );
        }
        #endregion

        /// <summary>
        /// 数据源变更处理函数
        /// </summary>
        /// <param name="sender">页面</param>
        /// <param name="e">参数类</param>
        private void dgItemList_GetDataSource( object sender, EventArgs e )
        {
            KDGrid grid = ( KDGrid )sender;
            grid.DataSource = GetDataSource();
            // FID is the key column of the returned table and becomes each grid row's data key.
            grid.DataKeyField = "FID";
        }

        /// <summary>
        /// 查询按钮事件处理
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void DoSearch_Click( object sender, System.EventArgs e )
        {
            // Rebinding runs the data query again through GetDataSource; no search text is read
            // here, so the same view and user are queried.
            dgItemList.DataBind();
        }
    }
}
