/*
 * Lists books in a sortable KDGrid, limited to permission ranges. It uses a fixed "KD01" range
 * when opened with from=empassistant, otherwise the current user's ranges for a fixed module ID.
 * On the first request, Page_Load runs CheckDog("px") unless a "from" parameter is present, sets
 * localized column headers, and binds the grid unless flag=initial. Each binding raises
 * GetDataSource, which splits the hidden Condition value into filter and sort and calls
 * dgItemList_DataSource; that method stores the ranges in _rangs. The query button rebinds with
 * automatic sorting off for that binding, and the cancel button rebinds to an empty table.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using HRMSUIV92.UserControls;
using Kingdee.Web.UI.WebControls;
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 图书列表
	/// </summary>
    public class BookList : KDBasePage
	{
		protected framebase MyBanner1;
        protected KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden projectid;
		protected System.Web.UI.WebControls.LinkButton lbProject;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;	
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.LinkButton lbCancelQuery;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        /// <summary>
        /// Holds the "flag" query value from the first request; "initial" leaves the grid unbound.
        /// </summary>
        protected string FirstFlag;
        #region 查询rights区域
        /// <summary>
        /// Set only by the cancel-query click and lasts for that request alone, so the next binding
        /// returns data again.
        /// </summary>
        private bool _cancelSearchFlag = false;
        private string[] _rangs;
		
		/// <summary>
		/// Joins the ranges with commas, so {"A","B"} gives "A,B"; it reads _rangs as filled by
		/// dgItemList_DataSource earlier in the same request, and gives an empty string for an
		/// empty array.
		/// </summary>
		protected string GetRangeCodesString()
		{
			string empRange = string.Empty;
			
			for(int i= 0; i < _rangs.Length; i++)
			{
				if(i != 0)
				{
					empRange += ",";
				}
				
				empRange += _rangs[i];
			}
			return empRange;
		}
		#endregion
        public BookList()
        {
            this.Page.Init += new EventHandler(this.Page_Init);
        }
        private void InitialGrid()
        { 
            string strCode=HRResource.GetResource("图书编码", "009039044301");
            string strName=HRResource.GetResource("图书名称", "009039044302");
            string strCategoryID=HRResource.GetResource("图书类别", "009039044329");
            string strAuthor=HRResource.GetResource("作者", "009039044374");
            string strTotalQuantity=HRResource.GetResource("总数", "009039044375");
            string strRestQuantity=HRResource.GetResource("现存数量", "009039044376");
            string strPrice=HRResource.GetResource("价格", "009039044377");
            string strPublisher=HRResource.GetResource("出版社", "009039044378");

            // Column 0 keeps its own header; indexes 1 to 8 follow the grid's fixed column order.
            dgItemList.Columns[1].HeaderText=strCode;
            dgItemList.Columns[2].HeaderText=strName;
            dgItemList.Columns[3].HeaderText=strCategoryID;
            dgItemList.Columns[4].HeaderText=strAuthor;
            dgItemList.Columns[5].HeaderText=strTotalQuantity;
            dgItemList.Columns[6].HeaderText=strRestQuantity;
            dgItemList.Columns[7].HeaderText=strPrice;
            dgItemList.Columns[8].HeaderText=strPublisher;
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BookList));
            MyBanner1.text = HRResource.GetResource("图书管理", "009039044373");
            if (!IsPostBack)
            {
                // Any "from" parameter skips the CheckDog check; if the check throws, the user
                // goes to the error page and nothing is bound.
                if (Request["from"] == null)
                {
                    try
                    {
                        LoginLib.CheckDog("px");
                    }
                    catch (Exception ex)
                    {
                        RedirectErrorPage(this, ex);
                        return;
                    }
                }

                InitialGrid();
                FirstFlag = Request["flag"];
                if (FirstFlag == "initial")
                {
                    return;
                }
                dgItemList.AutoSort = true;
                dgItemList.DataBind();
            }
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }
        protected System.Data.DataTable dgItemList_DataSource(string strCondition, string strSort)
        {
            // Returns before _rangs is assigned, so a cancelled query leaves it unset for this
            // request.
            if (_cancelSearchFlag)
            {
                System.Data.DataTable dtTemp = new DataTable();
                return dtTemp;
            }

            if (Request["from"] == "empassistant")
            {
                this._rangs = new string[] { "KD01" };
            }
            else
            {
                Guid id = new Guid("8a2c18f2-13a6-4c05-a39f-fc672a6c5a73") ;

                _rangs = WebUtils.GetUserPermissionRanges(id);
            }


            return Book.GetBookList(_rangs, strCondition, strSort);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            string conditionValue = Condition.Value;
            // An empty value becomes "|" so both split parts exist; any other value must contain
            // "filter|sort".
            if (conditionValue == "")
            {
                conditionValue = "|";
            }
            string[] strs;
            strs = conditionValue.Split('|');
            dg.DataSource = dgItemList_DataSource(strs[0], strs[1]);
            dg.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbCancelQuery.Click += new System.EventHandler(this.lbCancelQuery_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            // Automatic sorting is off only for this binding and is restored right after it.
            dgItemList.AutoSort = false;
            dgItemList.DataBind();
            dgItemList.AutoSort = true;
        }

        private void lbCancelQuery_Click(object sender, System.EventArgs e)
        {
            _cancelSearchFlag = true;
            dgItemList.DataBind();
        }
	}
}
