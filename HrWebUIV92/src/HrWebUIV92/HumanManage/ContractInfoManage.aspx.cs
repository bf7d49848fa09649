/*
 * Lists contract definitions in a KDGrid and lets the user flag a batch of them as employment
 * contracts. The first request stores the FNumber query value and the user's permission range code
 * in view state, sets up the grid, and binds it. Whenever the grid asks for data, GetDatasource
 * lists rows by FNumber if one was given, or else by the current user's owning employee. The
 * grid's search keyword is then rewritten into a row filter on category and name. The batch button
 * takes comma-separated IDs and a true/false flag from hidden fields and applies them within the
 * stored permission ranges.
 */
namespace HrWebUIV92.HumanManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using KDGrid = Kingdee.Web.UI.WebControls.KDGrid;

    public class ContractInfoManage : KDBasePage
    {
        protected KDGrid dgItemList;
        protected LinkButton DoSearch;
        protected HtmlInputHidden hdSearchCondition;
        protected LinkButton lbtnSetEmploymentContract;
        protected HtmlInputHidden hdSetEmploymentContract;
        protected HtmlInputHidden hdContractIds;

        /// <summary>
        /// FNumber takes priority. Without it, the rows are listed for the current user's owner, or
        /// for Guid.Empty when the user has no owner.
        /// </summary>
        private DataTable GetDatasource()
        {
            DataTable table = new DataTable();
            if (this.FNumber != string.Empty)
            {
                return ContractInfo.ListByFNumber(this.FNumber);
            }
            User user = WebUtils.CurrentUser;
            Guid empID = Guid.Empty;
            if (user.Owner != null)
            {
                empID = user.Owner.ID;
            }
            return ContractInfo.ListByEmpID(empID);
        }

        private void DoSearch_Click(object sender, EventArgs e)
        {
            this.dgItemList.DataBind();
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            DataTable datasource = this.GetDatasource();
            // Sort expressions for columns 1 and 2 are only set when there is at least one row.
            if ((datasource != null) && (datasource.Rows.Count > 0))
            {
                this.dgItemList.Columns[1].SortExpression = "CategoryName";
                this.dgItemList.Columns[2].SortExpression = "Name";
            }
            KDGrid grid = (KDGrid) sender;
            string searchKeyword = "";
            searchKeyword = this.dgItemList.SearchKeyword == "" ? "" : this.dgItemList.SearchKeyword;
            // Single quotes are doubled before the keyword goes inside a quoted pattern. For
            // example, O'Neil becomes CategoryName like'%O''Neil%' or Name like'%O''Neil%'.
            searchKeyword = searchKeyword.Replace("'", "''");
            searchKeyword = searchKeyword == "" ? "" : (("CategoryName like'%" + searchKeyword + "%' or Name like'%" + searchKeyword) + "%'");
            // With no rows the keyword is cleared, so an empty result never carries a filter
            // expression.
            if ((datasource != null) && (datasource.Rows.Count > 0))
            {
                this.dgItemList.SearchKeyword = searchKeyword;
            }
            else
            {
                this.dgItemList.SearchKeyword = "";
            }
            grid.DataSource = datasource;
            // ContractID is the key column, so the data source must contain it.
            grid.DataKeyField = "ContractID";
        }

        /// <summary>
        /// A null or empty value gives an empty string. Otherwise the value's text goes into the
        /// onclick call of an attachment icon.
        /// </summary>
        protected string HasFile(object obj)
        {
            string fileLink = "";
            if ((obj != null) && (obj.ToString() != string.Empty))
            {
                fileLink = "<img src='../images/amail_1.gif ' border='0' style='cursor:hand' onclick=\"hrefclick('" + obj.ToString() + "')\"/>";
            }
            return fileLink;
        }

        /// <summary>
        /// int.MaxValue marks "no default period" and shows as blank, as do null and DBNull. Text
        /// that is not an integer makes int.Parse throw.
        /// </summary>
        protected string ShowExpiration(object obj)
        {
            string expiration = "";
            if (((obj != DBNull.Value) && (obj != null)) && (int.Parse(obj.ToString()) != int.MaxValue))
            {
                expiration = obj.ToString();
            }
            return expiration;
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Only columns 1 to 5 get localized headers, and column 0 keeps its markup header; the
        /// grid must already have at least six columns.
        /// </summary>
        private void InitGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("合同类别", "009019031154");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("合同名称", "009019031155");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("合同模板", "009019031157");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("默认有效期（单位：月）", "009019031180");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("备注", "009019031159");
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.DoSearch.Click += new EventHandler(this.DoSearch_Click);
            this.lbtnSetEmploymentContract.Click += new EventHandler(this.lbtnSetEmploymentContract_Click);
        }

        private void lbtnSetEmploymentContract_Click(object sender, EventArgs e)
        {
            // An empty hidden value splits into one empty ID, and "a,b" gives the two IDs "a" and
            // "b".
            string contractIdList = this.hdContractIds.Value;
            ArrayList ids = new ArrayList(contractIdList.Split(new char[] { ',' }));
            // Only the exact lowercase text "true" sets the flag; every other value clears it.
            bool isEmploymentContract = this.hdSetEmploymentContract.Value == "true" ? true : false;
            // An empty RangesCode splits into an array holding one empty string.
            ContractInfo.SetToEmploymentContract(ids, isEmploymentContract, this.RangesCode.Split(new char[] { ',' }));
            base.Response.Write("<script language='javascript'>alert('" + HRResource.GetResource("批量标记劳动合同完成！", "009019031183") + "');</script>");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ContractInfoManage));
            // Setup runs only on the first request; after that, FNumber and RangesCode come back
            // from view state, and the grid is rebound only by DoSearch or by its own events.
            if (!base.IsPostBack)
            {
                this.hdSearchCondition.Value = "";
                this.RangesCode = WebUtils.GetPermissionCodeString(new Guid("AB9AF677-A7DC-434E-AABF-E16E44EAC7E9"));
                if ((base.Request["FNumber"] != null) && (base.Request["FNumber"] != string.Empty))
                {
                    this.FNumber = base.Request["FNumber"];
                }
                else
                {
                    this.FNumber = "";
                }
                this.InitGrid();
                this.dgItemList.AutoSort = true;
                this.dgItemList.ShowSearchTextBox = true;
                this.dgItemList.DataBind();
            }
        }

        /// <summary>
        /// This property and RangesCode both treat a missing or empty view-state entry as "".
        /// </summary>
        protected string FNumber
        {
            get
            {
                if ((this.ViewState["FNumber"] == null) || (this.ViewState["FNumber"].ToString() == string.Empty))
                {
                    return "";
                }
                return this.ViewState["FNumber"].ToString();
            }
            set
            {
                this.ViewState["FNumber"] = value;
            }
        }

        protected string RangesCode
        {
            get
            {
                if ((this.ViewState["RangesCode"] == null) || (this.ViewState["RangesCode"].ToString() == string.Empty))
                {
                    return "";
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
    }
}
