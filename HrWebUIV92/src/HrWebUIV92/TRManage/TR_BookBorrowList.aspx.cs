/*
 * Shows a permission-filtered list of book borrowing records in a grid. On the first request,
 * Page_Load runs a check and sets grid headers, then binds the grid unless the query string asks
 * for an empty first view. Each grid bind raises GetDataSource, which reads a "condition|sort"
 * pair from the hidden Condition field and fetches rows for the user's permission ranges. The
 * query link simply rebinds, while the cancel link sets a per-request flag so the rebind yields an
 * empty table.
 */
#region

using System;
using System.Data;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.TRManage
{
    /// <summary>
    ///   图书申请列表
    /// </summary>
    public class BookBorrowList : Kingdee.HR.Base.KDBasePage
    {
        #region 声明的field

        protected framebase MyBanner1;
        protected KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Path;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbCancelQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;

        /// <summary>
        /// Copied from the "flag" query-string value on first load; the value "initial" skips the
        /// first grid bind, so the list stays empty until a query is run.
        /// </summary>
        protected string FirstFlag;

        /// <summary>
        ///   用户权限范围字符串数组
        /// </summary>
        private string[] _rangs;

        /// <summary>
        ///   取消查询标志 初始:false被查过了 true:没有被查过
        /// </summary>
        private bool _cancelSearchFlag;

        #endregion

        #region 其他方法

        /// <summary>
        ///   取出页面上的权限字符串
        /// </summary>
        /// <returns>以逗号分隔的字符串</returns>
        protected string GetRangeCodesString()
        {
            // Joins _rangs with commas, e.g. {"A","B","C"} gives "A,B,C" and an empty array gives
            // an empty string; _rangs must already have been filled earlier in the same request.
            string strRangeCode = string.Empty;

            for (int i = 0; i < _rangs.Length; i++)
            {
                if (i != 0)
                {
                    strRangeCode += ",";
                }

                strRangeCode += _rangs[i];
            }

            return strRangeCode;
        }

        public BookBorrowList()
        {
            // Only Init is hooked here; InitializeComponent, run from Page_Init, wires Load and
            // the other handlers, so Page_Load depends on this subscription.
            Page.Init += Page_Init;
        }

        /// <summary>
        ///   绑定页面上grid表头
        /// </summary>
        private void InitialGrid()
        {

            dgItemList.Columns[1].HeaderText = HRResource.GetResource("借书人姓名", "009039044295");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("借书时间", "009039044296");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("借书数量", "009039044300");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("图书编码", "009039044301");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("图书名称", "009039044302");
        }

        #endregion

        #region 系统事件

        private void Page_Load(object sender, EventArgs e)
        {
            //prepare language resources.
            PrepareResources(typeof (BookBorrowList));
            //international language need, set text.
            MyBanner1.text = HRResource.GetResource("借书管理", "009039044294");
            if (IsPostBack == false)
            {
                try
                {
                    // If this throws, the user is sent to the error page and the rest of the
                    // first-load setup is skipped.
                    LoginLib.CheckDog("px");
                }
                catch (Exception eLogin)
                {
                    RedirectErrorPage(this, eLogin);
                    return;
                }

                //绑定grid表头
                InitialGrid();

                var functionCode = new Guid("0edccb9e-6c0e-49ba-80d6-da8a660c617f");
                //得到权限字符串
                _rangs = WebUtils.GetUserPermissionRanges(functionCode);
                FirstFlag = Request["flag"];
                if (FirstFlag == "initial")
                {
                    return;
                }

                // DataBind raises GetDataSource, which calls dgItemList_DataSource to get the
                // rows.
                dgItemList.DataBind();
            }
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        #endregion

        #region 处理grid里的方法 其中你需要重载这两方法

        /// <summary>
        ///   出初始数据
        /// </summary>
        protected DataTable dgItemList_DataSource(string strCondition, string strSort)
        {
            // The flag is a plain field of the page instance, so it is true only during the
            // postback where cancel was clicked; later requests query normally again.
            if (_cancelSearchFlag)
            {
                return new DataTable();
            }

            // Fetched again on every bind because _rangs is not kept between requests, and a
            // postback does not run the first-load branch.
            var functionCode = new Guid("0edccb9e-6c0e-49ba-80d6-da8a660c617f");
            //得到权限字符串
            _rangs = WebUtils.GetUserPermissionRanges(functionCode);
            return BookBorrow.GetList(_rangs, strCondition, strSort);
        }

        /// <summary>
        ///   取出grid数据源及主键
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            var sourceControl = (KDGrid) sender;
            string strCondition = Condition.Value;
            // An empty field becomes "|" so the split always yields two entries, both empty.
            if (strCondition == "")
            {
                strCondition = "|";
            }

            // Index 0 is the filter and index 1 the sort, e.g. "a|b" gives filter "a" and sort
            // "b".
            string[] arrCondition = strCondition.Split('|');
            sourceControl.DataSource = dgItemList_DataSource(arrCondition[0], arrCondition[1]);
            sourceControl.DataKeyField = "ID";
        }

        #endregion

        private void InitializeComponent()
        {
            dgItemList.GetDataSource += dgItemList_GetDataSource;
            lbQuery.Click += lbQuery_Click;
            lbCancelQuery.Click += lbCancelQuery_Click;
            Load += Page_Load;
        }

        #region 查询和取消查询

        /// <summary>
        ///   查询
        /// </summary>
        private void lbQuery_Click(object sender, EventArgs e)
        {
            dgItemList.DataBind();
        }

        /// <summary>
        ///   取消查询
        /// </summary>
        private void lbCancelQuery_Click(object sender, EventArgs e)
        {
            // Must be set before DataBind, since the bind reads it inside dgItemList_DataSource.
            _cancelSearchFlag = true;
            dgItemList.DataBind();
        }

        #endregion
    }
}
