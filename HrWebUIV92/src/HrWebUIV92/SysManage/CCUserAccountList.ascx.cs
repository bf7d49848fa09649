/*
 * Searchable grid of users of type CCUser. On first load it localizes the column headers, keeps
 * the current user's account name in view state, turns on sorting and the search box, and binds
 * the grid. The grid's GetDataSource event is handled by dgItemList_GetDataSource. That handler
 * calls GetDatasource, which builds a LIKE filter over account, user name and description from the
 * search keyword. It fetches at most MaxReturn rows, sorted by account. GetIsK3User maps a flag
 * value of 1 to the localized "yes" text and any other value to "no".
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
namespace HrWebUIV92.SysManage
{
	/// <summary>
	///		CCUserAccountList 的摘要说明。
	/// </summary>
    public class CCUserAccountList : Kingdee.HR.Base.KDBasePage
    {
        #region Web 窗体设计器生成的代码
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        #endregion


        #region life cycle
        /// <summary>
        /// 页面加载方法
        /// </summary>
        /// <param name="sender">加载时间的发送者</param>
        /// <param name="e">包含事件数据的EventArgs</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(CCUserAccountList));

            if (!IsPostBack)
            {
                int iStart = SystemManager.K3Log.LogStart(this);

                // Headers are set before DataBind so the bound grid renders the localized titles.
                IniGrid();
                this.ViewState["Account"] = System.Web.HttpContext.Current.User.Identity.Name;
                dgItemList.AutoSort = true;
                dgItemList.ShowSearchTextBox=true ;
                dgItemList.DataBind();
                SystemManager.K3Log.LogEnd(iStart, 0);
            }
        }
        #endregion

        #region private method

        #region Ini DataGrid
        /// <summary>
        /// 初始化DataGrid，设置控件的文本属性
        /// </summary>
        private void IniGrid()
        {
            ((DataGrid)dgItemList).Columns[1].HeaderText = HRResource.GetResource("用户名", "009019027765");
            ((DataGrid)dgItemList).Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027766");
            ((DataGrid)dgItemList).Columns[3].HeaderText = HRResource.GetResource("备注", "009019027767");
        }
        #endregion

        protected DataTable GetDatasource()
        {
            DataTable dt;
            int _rows;
            try
            {
                // If reading MaxReturn throws, the row limit falls back to 500.
                _rows = this.dgItemList.MaxReturn;
            }
            catch
            {
                _rows = 500;
            }
                // The conditional yields the keyword in both branches. An empty keyword gives '%%'
                // patterns, which match every non-null value.
                string SearchWord = ((this.dgItemList.SearchKeyword == "") ? "" : this.dgItemList.SearchKeyword);

                //转义单引号
                SearchWord=SearchWord.Replace("'","''");
                // For the keyword O'Neil, the filter becomes (A.Account like '%O''Neil%') OR
                // (A.FUserName like '%O''Neil%') OR (A.Description like '%O''Neil%').
                string sWhere = "(A.Account like '%" + SearchWord + "%')" 
                              +" OR (A.FUserName like '%" + SearchWord + "%')"
                              +" OR (A.Description like '%" + SearchWord + "%')";
                //返回ALL数据
                dt = UserFactory.Instance.SelectByDataTable(sWhere, "account", _rows, UserTypeEnum.CCUser);
                return dt;
        }
        #region 取数据源
        /// <summary>
        /// 取数据源
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">数据源</param>      
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // Uses the sender rather than the dgItemList field. DataKeyField "ID" makes each row
            // keyed by its ID column.
            Kingdee.Web.UI.WebControls.KDGrid _dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            ((BaseDataList)_dg).DataSource = GetDatasource();
            ((BaseDataList)_dg).DataKeyField = "ID";
        }
        #endregion

        protected string GetIsK3User(object isK3User)
        {
            // Only a value read as 1 gives "yes"; 0 is the default argument passed to
            // GetInt32Value.
            if (DbUtils.GetInt32Value(isK3User, 0) == 1)
            {
                return HRResource.GetResource("是", "009019027833");
            }
            else
            {
                return HRResource.GetResource("否", "009019027834");
            }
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
}
