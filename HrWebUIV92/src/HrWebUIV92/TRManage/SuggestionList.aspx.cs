/*
 * Lists training suggestions in a KDGrid, limited to the organisation ranges the current user
 * holds for one function id, and lets the user query, cancel a query or delete rows. The grid gets
 * its rows through its GetDataSource event. That event reads a 'condition|sort' pair from the
 * Condition hidden field and passes it, together with the ranges, to Suggestion.GetList. Every
 * DataBind call ends in that event, whether it comes from first load, Query, Delete or Cancel. The
 * Delete button is wired to both the delete handler and the query handler, so rows are removed
 * first and the grid is rebound afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.MainFrame;
using Kingdee.ERP.HRMS.WebUI.WelcomeBoard;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks.LoadConfig;


namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// SuggestionList 的摘要说明。
    /// </summary>
    public class SuggestionList : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbCancelQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden projectid;
        protected System.Web.UI.WebControls.LinkButton lbProject;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Path;
        protected System.Web.UI.HtmlControls.HtmlInputHidden checkid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode; //公司Code
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDelIds;
        protected string FirstFlag;//是否初始化
        /// <summary>
        /// Filled per request by Page_Load on first load and by dgItemList_DataSource, so it is not
        /// kept across postbacks.
        /// </summary>
        private string[] _rangs; //当前帐套组织范围
        /// <summary>
        /// Set only by lbCancelQuery_Click. As an instance field it falls back to false on every
        /// new request, so the empty result lasts for one bind only.
        /// </summary>
        private bool _cancelSearchFlag = false;

        /// <summary>
        /// Joins the range codes with commas, so {"A","B","C"} gives "A,B,C" and an empty array
        /// gives an empty string. _rangs must already have been filled earlier in the same request.
        /// </summary>
        protected string GetRangeCodesString()
        {
            string s = string.Empty;
            for (int i = 0; i < _rangs.Length; i++)
            {
                if (i != 0)
                    s += ",";

                s += _rangs[i];
            }

            return s;
        }

        public SuggestionList()
        {
            // Hooking Page_Init here lets InitializeComponent wire the event handlers during Init,
            // before Load fires.
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        /// <summary>
        /// Sets localized header texts for grid columns 1 to 3, so the grid must have at least four
        /// columns in this order.
        /// </summary>
        private void InitialGrid()
        {
            ((DataGrid)dgItemList).Columns[1].HeaderText = HRResource.GetResource("建议主题", "009039044928");
            ((DataGrid)dgItemList).Columns[2].HeaderText = HRResource.GetResource("建议人", "009039044929");
            ((DataGrid)dgItemList).Columns[3].HeaderText = HRResource.GetResource("建议时间", "009039044930");
        }
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SuggestionList));
            MyBanner1.text = HRResource.GetResource("培训建议管理", "009039044927");
            if (!IsPostBack)
            {
                try
                {
                    // If this check throws, the user is sent to the error page and no grid setup
                    // or binding happens.
                    LoginLib.CheckDog("px");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }

                InitialGrid();
                Guid funcId = new Guid("59793907-9CFA-431e-8359-B4246693525B");
                _rangs = WebUtils.GetUserPermissionRanges(funcId);

                FirstFlag = (string)Request["flag"];

                // With flag=initial in the query string, the first load leaves the grid unbound,
                // so no list query runs until the user acts.
                if (FirstFlag == "initial")
                {
                    return;
                }


                // Raises the grid's GetDataSource event, which fetches and attaches the rows.
                dgItemList.DataBind();
            }
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns an empty table right after Cancel. Otherwise it reloads the ranges, so every
        /// bind, postbacks included, filters by the user's current permissions.
        /// </summary>
        protected DataTable dgItemList_DataSource(string strCondition, string strSort)
        {
            if (this._cancelSearchFlag)
            {
                return new System.Data.DataTable();
            }


            Guid funcId = new Guid("59793907-9CFA-431e-8359-B4246693525B");
            _rangs = WebUtils.GetUserPermissionRanges(funcId);
            return Suggestion.GetList(_rangs, strCondition, strSort);
        }

        private void GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            // Condition holds 'condition|sort'. An empty value becomes "|" so that Split yields
            // two empty strings and temp[1] exists. For example, "abc|Title" gives condition "abc"
            // and sort "Title". A non-empty value must contain a '|'.
            string strCon = Condition.Value;
            if (strCon == "")
            {
                strCon = "|";
            }
            string[] temp = strCon.Split(new char[]{'|'});

            dg.DataSource = dgItemList_DataSource(temp[0], temp[1]);
            // Rows are keyed by their ID column, so the returned table must contain an ID field.
            dg.DataKeyField = "ID";
        }

        #region Web Form Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);

            this.Load += new System.EventHandler(this.Page_Load);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbCancelQuery.Click+=new EventHandler(lbCancelQuery_Click);
        }

        #endregion

        private void hdCurDate_ServerChange(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }

       
        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }

        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            // hdDelIds holds a comma-separated list of ids, and each entry must parse as a Guid.
            // Suggestions are deleted one by one, and the grid is then refreshed by lbQuery_Click,
            // which is also attached to the Delete button.
            string strId = hdDelIds.Value;

            string[] delIds = strId.Split(','

                                          );
            Suggestion delObject;
            foreach (string var in delIds)
            {
                delObject = new Suggestion(new Guid(var));
                delObject.Delete();
            }
        }

        private void lbCancelQuery_Click(object sender, EventArgs e)
        {
            // The flag makes dgItemList_DataSource return an empty table for this bind, which
            // clears the grid.
            this._cancelSearchFlag=true;
            this.dgItemList.DataBind();
        }
    }
}
