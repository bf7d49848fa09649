/*
 * Shows the list of book categories in a KDGrid. The grid pulls its rows on demand through
 * GetDataSource, which loads categories from BookCategory.GetList and keys rows by ID. The
 * constructor hooks Init so that InitializeComponent attaches the grid and Load handlers before
 * Load fires. On the first, non-postback request, Page_Load localises the banner and the column
 * header, reads the user's permission ranges into _rangs and binds the grid.
 */
#region

using System;
using System.Data;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.TRManage
{
    /// <summary>
    ///   图书类别列表
    /// </summary>
    public class BookCategoryList : KDBasePage
    {
        #region Instance Members

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid dgItemList;

        protected HtmlInputHidden selectedids;
        protected HtmlInputHidden SubPageSize;
        protected HtmlInputHidden Path;
        protected HtmlInputHidden Type;
        protected HtmlInputHidden CompanyCode;

        //数据权限
        private string[] _rangs;

        #region Event Handling

        // 查询条件
        protected string GetRangeCodesString()
        {
            // Joins _rangs with commas and no spaces, so {"A","B","C"} gives "A,B,C" and an empty
            // array gives an empty string. _rangs is only set during the first, non-postback load.
            string range = string.Empty;
            for (int i = 0; i < _rangs.Length; i++)
            {
                if (i != 0)
                    range += ","; //非第一个条件则先加 “，”			
                range += _rangs[i];
            }
            return range;
        }

        public BookCategoryList()
        {
            // Init is raised before Load, so subscribing here lets InitializeComponent wire Load
            // and the grid's data event in time.
            Page.Init += Page_Init;
        }

        #endregion

        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("图书类别名称", "009039044339"); //图书类别名称
        }

        #endregion

        #region Event Handling

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (BookCategoryList));
            MyBanner1.text = HRResource.GetResource("图书类别", "009039044329"); //图书类别
            if (!IsPostBack)
            {
                InitialGrid();

                Guid permissionItemID = new Guid("{8A2C18F2-13A6-4C05-A39F-FC672A6C5A73}");
                //The ID of PermissionItem that you set in the MetaManage
                _rangs = WebUtils.GetUserPermissionRanges(permissionItemID); //得到该权限项的所有的授权范围

                dgItemList.DataBind();
            }
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码

        protected DataTable dgItemList_DataSource()
        {
            return BookCategory.GetList();
        }

        private void GetDataSource(object sender, EventArgs e)
        {
            // The cast assumes this handler is attached only to KDGrid controls. ID is used as the
            // data key, so it has to be a column of the returned table.
            KDGrid grid = (KDGrid) sender;
            grid.DataSource = dgItemList_DataSource();
            grid.DataKeyField = "ID";
        }

        /// <summary>
        ///   设计器支持所需的方法 - 不要使用代码编辑器修改
        ///   此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            dgItemList.GetDataSource += GetDataSource;
            Load += Page_Load;
        }

        #endregion

        #endregion
    }
}
