/*
 * Serves a web page that lists the employees of an organizational unit or a position in a grid,
 * with a table of clickable links to the detail views of each kind of employee record. Page_Load
 * reads the unit, position and name key from the request into view state and fields, and shows
 * headcount figures for a position. On the first request it also sets up the grid and the level
 * dropdown and binds the grid. The grid gets its rows through dgItemList_GetDataSource, which asks
 * GetDatasource to choose among search results, a unit list filtered by level, or a position list,
 * and then adds a keyword filter. IniDetailList lays the main tables out four to a row in
 * detailInfo and passes the number of cells in the last row to CreateAlteratingTables or
 * CreateAdminAlteratingTables, so the history links continue that row. The checkbox, dropdown and
 * link handlers update the selection state and rebind the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// EmployeeList 的摘要说明。
	/// </summary>
	public class EmployeeList : Kingdee.HR.Base.KDBasePage
	{
        /// <summary>
        /// Employee grid. Its rows come from dgItemList_GetDataSource and its key field is EM_ID.
        /// Columns 1 to 5 get their headers in InitialGrid and get sort expressions only when the
        /// source table has rows.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// Table of detail-view links. Page_Load gives it a centered header row spanning four
        /// columns, and IniDetailList and the two history link builders append rows of at most four
        /// link cells below it.
        /// </summary>
        protected System.Web.UI.WebControls.Table detailInfo;
        protected System.Web.UI.WebControls.LinkButton lbnDeleteEmployee;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.RadioButton cbxAll;
        protected System.Web.UI.WebControls.RadioButton cbxSelect;
        /// <summary>
        /// Holds the employee ID string used by GetNewEmployeeList when theStatus is "true". The
        /// value goes unchanged to Employee.GetEmployeeListByEmpIDs.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden complexSearchResult;
        /// <summary>
        /// When its value is "true" in any letter case, GetDatasource takes rows from
        /// complexSearchResult ahead of every other source.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden theStatus;
        /// <summary>
        /// Second choice in GetDatasource: any non-empty value is passed as an ID list to
        /// Employee.GetEmployeeListByEmpIDs.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdMultiSearchResults;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectemployee;
        /// <summary>
        /// Level filter for the current unit. It is disabled while cbxAll is checked, and its
        /// chosen value is stored in drpEmpLevel_selected.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpEmpLevel;
        /// <summary>
        /// Current user, looked up by name on every request. IniDetailList reads _user.Owner.ID
        /// when employee data rights apply.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User _user;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbchangePosition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden changePosition;
        /// <summary>
        /// Set to true by Page_Load whenever a UnitID is present; otherwise it keeps its default of
        /// false for the request.
        /// </summary>
        protected bool showradiobutton;
        /// <summary>
        /// Set to true when the expected in-post count reaches or passes position.Number in
        /// Page_Load.
        /// </summary>
        protected bool showpositioninfo;
        /// <summary>
        /// Set to true only in the same session case in which IniDetailList builds the detail
        /// links.
        /// </summary>
        protected bool showSortButton;
        /// <summary>
        /// Number of levels below the unit, computed in InidrpEmpLevel. That method runs only on
        /// the first request, so on postbacks this field stays 0.
        /// </summary>
        protected int totalLevels;
        protected System.Web.UI.WebControls.Label lDetailInfo;
        /// <summary>
        /// Comma-joined permission range codes from Init_toolbar. It is a plain field, so it holds
        /// them only for the request in which Init_toolbar runs.
        /// </summary>
        protected string rangeCodes;
        protected string firstTableid = "";
        /// <summary>
        /// Name key copied from the emname request parameter when that parameter is non-empty;
        /// otherwise it stays empty.
        /// </summary>
        protected string m_key = string.Empty;
        

        /// <summary>
        /// Organizational unit from the request, kept in view state so that postbacks keep it.
        /// Guid.Empty means no unit, and the page then falls back to the position or to an empty
        /// list. The stored Guid is turned back into text and parsed again when read.
        /// </summary>
        public System.Guid UnitID 
        {
            get 
            {
                if (this.ViewState["UnitID"] != null)
                    return new Guid(this.ViewState["UnitID"].ToString());
                return Guid.Empty;
            }
            set 
            {
                this.ViewState["UnitID"] = value;
            }
        }

        /// <summary>
        /// Init_toolbar sets this to "true" when the unit code starts with one of the user's
        /// permission range codes and to "false" otherwise. It reads as empty before Init_toolbar
        /// has run.
        /// </summary>
        protected string IsReadOnly
        {
            get
            {
                if (this.ViewState["IsReadOnly"] == null)
                    return string.Empty;
                return this.ViewState["IsReadOnly"].ToString();
            }
            set
            {
                this.ViewState["IsReadOnly"] = value;
            }
        }

        /// <summary>
        /// Position from the request, kept in view state, with Guid.Empty meaning none. It drives
        /// the headcount summary, the position list when no UnitID is set, and the unit code in
        /// Init_toolbar when there is no unit.
        /// </summary>
        public System.Guid PositionID 
        {
            get 
            {
                if (this.ViewState["PositionID"] != null)
                    return new Guid(this.ViewState["PositionID"].ToString());
                return Guid.Empty;
            }
            set 
            {
                this.ViewState["PositionID"] = value;
            }
        }

        /// <summary>
        /// Employee ID kept in view state, with Guid.Empty returned when nothing has been stored.
        /// </summary>
        public System.Guid EmployeeID
        {
            get
            {
                if (this.ViewState["EmployeeID"] != null)
                    return new Guid(this.ViewState["EmployeeID"].ToString());
                return Guid.Empty;
            }
            set
            {
                this.ViewState["EmployeeID"] = value;
            }
        }

        /// <summary>
        /// Selected level value kept as a string. The default "0" equals the value of the first
        /// item InidrpEmpLevel creates. GetDatasource parses it with int.Parse when cbxAll is not
        /// checked.
        /// </summary>
        public string drpEmpLevel_selected
        {
            get 
            {
                if (ViewState["drpEmpLevel_selected"] != null)
                    return ViewState["drpEmpLevel_selected"].ToString();
                return "0";
            }
            set 
            {
                ViewState["drpEmpLevel_selected"] = value;
            }
        }

        /// <summary>
        /// Flag copied from appSettings by Page_Load on every request. It reads false when view
        /// state holds nothing, and bool.Parse throws if the stored text is not a boolean.
        /// </summary>
        protected bool KingdeeVersion
        {
            get
            {
                return this.ViewState["KingdeeVersion"] != null && bool.Parse(this.ViewState["KingdeeVersion"].ToString());
            }
            set
            {
                this.ViewState["KingdeeVersion"] = value;
            }
        }

        /// <summary>
        /// Sets localized headers for grid columns 1 to 5: employee code, name, company, position
        /// and employee category. HRResource.GetResource receives the default text and a resource
        /// ID. Column 0 is left as declared.
        /// </summary>
        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员代码", "009019028259");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027988");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属公司", "009019031628");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("职位", "009019027989");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("员工类别", "009019031629");
           
        }
		/// <summary>
		/// Runs on every request. It logs around its body, restores request parameters, rebuilds
		/// detailInfo's header and the headcount text, and prepares and binds the grid on the first
		/// request only. On a postback the control change events fire after this method, so their
		/// handlers see the state set here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(EmployeeList));
            // The handle returned here is the one passed to LogEnd at the end of the method.
            int logHandle = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart((object)this);
            // A missing or empty appSettings entry leaves the flag false. Any other value must be
            // text that Boolean.Parse accepts, or the request fails.
            if (System.Configuration.ConfigurationSettings.AppSettings["KingdeeVersion"] != null
                    && System.Configuration.ConfigurationSettings.AppSettings["KingdeeVersion"].ToString() != String.Empty)
            {
                KingdeeVersion = System.Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings["KingdeeVersion"]);
            }
            else
            {
                KingdeeVersion = false;
            }

            // Request.Params covers the query string, form, cookies and server variables. A
            // non-empty value that is not a valid Guid makes new Guid throw. A missing value
            // leaves the view-state value from an earlier request in place.
            if (Page.Request.Params["UnitID"] != null
                 && Page.Request.Params["UnitID"].ToString() != String.Empty)
            {
                this.UnitID = new Guid(Page.Request.Params["UnitID"]);
            }
           
            if (Page.Request.Params["PositionID"] != null
                  && Page.Request.Params["PositionID"].ToString() != String.Empty)
            {
                this.PositionID = new Guid(Page.Request.Params["PositionID"]);
            }
            // Only a non-empty emname replaces m_key, which starts empty on each request.
            if (Page.Request.Params["emname"] != null && Page.Request.Params["emname"].ToString() != String.Empty)
            {
                m_key = Page.Request.Params["emname"];
            }
            // Style and header row are applied on every request, before IniDetailList appends its
            // link rows under the header.
            this.detailInfo.HorizontalAlign = HorizontalAlign.Center;
            this.detailInfo.Style.Add("WIDTH", "100%");
            this.detailInfo.Style.Add("BORDER-COLLAPSE", "collapse");
            this.detailInfo.CellPadding = 0;
            this.detailInfo.CellSpacing = 0;
            // The border attribute is removed before it is added, so the table renders with a
            // single border value of 1.
            this.detailInfo.Attributes.Remove("border");
            this.detailInfo.Attributes.Add("border", "1");
            this.detailInfo.Attributes.Add("bordercolor", "#b0afab");
            this.detailInfo.CssClass = "content";

            TableRow tr = new TableRow();
            TableCell td = new TableCell();
            // Spans the four link columns that the detail builders fill in each row.
            td.ColumnSpan = 4;
            td.HorizontalAlign = HorizontalAlign.Center;
            td.Text = HRResource.GetResource("职员详细资料维护", "009019031630");
            tr.Cells.Add(td);
            this.detailInfo.Rows.Add(tr);
            
            // A unit switches the radio buttons on. With only a position set, showradiobutton
            // stays false.
            if (this.UnitID != Guid.Empty)
            {
                showradiobutton = true;
            }

            //获取职位编制信息
            if (this.PositionID != Guid.Empty)
            {
                // The position object supplies Number and IsAllowExceed. The settings table below
                // supplies the figures shown in the label.
                Position position = Position.GetPosition(this.PositionID);

                int employeeNumber = 0;
                System.Data.DataTable dtPosition = new System.Data.DataTable();
                Guid positionIDTemp = this.PositionID;
                // Only the first settings row is used. An empty PositionNumber or
                // PositionOwnerCount falls back to "0", and an empty next-in count leaves
                // employeeNumber at 0.
                dtPosition = Position.GetPositionSettingsProperty(positionIDTemp.ToString());

                string count = "0";
                string positionNumber = "0";
                if (dtPosition != null && dtPosition.Rows.Count > 0)
                {
                    positionNumber = dtPosition.Rows[0]["PositionNumber"].ToString();
                    count = dtPosition.Rows[0]["PositionOwnerCount"].ToString();
                    // A non-empty value must be an integer, or int.Parse throws.
                    string nextPosiitonCount = dtPosition.Rows[0]["nextInPositionNumberOwnerCount"].ToString();
                    if (nextPosiitonCount != string.Empty)
                    {
                        employeeNumber = int.Parse(nextPosiitonCount);
                    }
                    if (positionNumber == string.Empty)
                    {
                        positionNumber = "0";
                    }
                    if (count == string.Empty)
                    {
                        count = "0";
                    }
                }

                //表示在编人数大于了编制
                if (employeeNumber >= position.Number)
                {
                    // Example: with position.Number 5, an expected count of 5 or 6 sets the flag
                    // and 4 leaves it false. The test uses position.Number, while the label shows
                    // PositionNumber from the settings row.
                    showpositioninfo = true;
                }

                string strTemp = HRResource.GetResource("（不允许在编人数超过职位编制）", "009019031650");
                // IsAllowExceed equal to 1 switches the suffix to the "exceeding allowed" text.
                // Any other value keeps the "not allowed" text.
                if (position.IsAllowExceed == 1)
                {
                    strTemp = HRResource.GetResource("（允许在编人数超过职位编制）", "009019031651");
                }

                // Example: PositionNumber 5, PositionOwnerCount 3 and employeeNumber 6 give a
                // label reading headcount [5], count [3], expected in post [6], followed by the
                // suffix.
                this.lDetailInfo.Text = HRResource.GetResource("编制[", "009019031652") 
                    + positionNumber + HRResource.GetResource("人] 人数[", "009019031653") 
                    + count + HRResource.GetResource("人] 应有在编[", "009019031654") 
                    + employeeNumber + HRResource.GetResource("人]", "009019031655") + strTemp;
            }

            // Posted radio-button state is loaded before Load, so the dropdown is disabled
            // whenever the whole-unit option is chosen, including on the postback that chose it.
            if (this.cbxAll.Checked)
            {
                drpEmpLevel.Enabled = false;
            }
            else
            {
                drpEmpLevel.Enabled = true;
            }
            //如果不是PostBack，那么就得初始化列标题,显示薪资详细信息列表
            if (!this.IsPostBack)
            {
                // Headers are set only once. Postbacks rely on the grid keeping them.
                InitialGrid();

                if (this.UnitID != Guid.Empty)
                {
                    // The level list depends on the depth of the unit code, so it is built only
                    // when a unit is given. It is not rebuilt on postbacks.
                    InidrpEmpLevel();
                }

                //下面的属性设置是比较重要的，dgItemList不进行显示设置，那么select中是不会显示engagerType和positionID的；如果不这样设置，那么用页面js
                //取dgItemList选定行的engagerType和positionID会报错
                dgItemList.RegisteRequireGenerateAttribute("engagerType", "engagerType");
                dgItemList.RegisteRequireGenerateAttribute("positionID", "positionID");

                // Sort and search box settings are applied before the first bind.
                // SaveSortSearchState was already switched on in OnInit.
                this.dgItemList.AutoSort = true;
                this.dgItemList.ShowSearchTextBox = true;
                // First bind of the grid. Its GetDataSource event is wired to
                // dgItemList_GetDataSource in InitializeComponent.
                dgItemList.DataBind();
                // Runs only on the first request. IsReadOnly survives postbacks in view state, but
                // rangeCodes does not.
                this.Init_toolbar();


            }
            string userName = WebUtils.GetCurrentUserName();
            // Looked up before IniDetailList below, which dereferences _user.Owner when data
            // rights apply.
            this._user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);

            //显示详细视图
            if (Session["IsFromRenShiGuanLiEmployee"] == null || Session["IsFromRenShiGuanLiEmployee"].ToString().ToLower() == "true")
            {
                // A missing session flag counts the same as "true", so by default the sort button
                // is shown and the detail links are built. They are rebuilt on every request
                // because dynamically added table rows are not restored from view state.
                this.showSortButton = true;
                this.IniDetailList();
            }

            // Closes the log entry opened at the start with the same handle and a status of 0.
            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(logHandle, 0);
		}
       
        /// <summary>
        /// Computes the user's permission range codes and the IsReadOnly flag for the unit or
        /// position shown. Example: ranges "01" and "02.03" join into rangeCodes "01,02.03". A unit
        /// code "02.03.07" starts with "02.03", so IsReadOnly becomes "true".
        /// </summary>
        private void Init_toolbar()
        {
            string[] perRanges = null;
            // Same session test as in Page_Load: a missing value or "true" selects the first
            // permission GUID, and anything else selects the second.
            if (Session["IsFromRenShiGuanLiEmployee"] == null 
                || Session["IsFromRenShiGuanLiEmployee"].ToString().ToLower() == "true")
            {
                perRanges = WebUtils.GetUserPermissionRanges(new Guid("D6388136-CC5E-43D9-B5A2-393FF0D2D10C"));
            }
            else
            {
                //在编员工查看和维护
                perRanges = WebUtils.GetUserPermissionRanges(new Guid("AAFB00D8-E32F-4896-911A-80CD3BB53014"));
            }

            // Joins the ranges with commas and no trailing comma. An empty array gives an empty
            // string.
            string strTemp = "";
            foreach (string tempRange in perRanges)
            {
                if (strTemp != "")
                    strTemp += ",";
                strTemp += tempRange;
            }

            this.rangeCodes = strTemp;

            // The unit takes precedence over the position. With neither set, unitCode stays empty
            // and only an empty range code could match it.
            string unitCode = "";
            if (this.UnitID != Guid.Empty)
            {
                unitCode = OrganizationalUnit.GetCode(this.UnitID);
            }
            else if (this.PositionID != Guid.Empty)
            {
                Position position = new Position(this.PositionID);
                unitCode = position.OrganizationalUnit.Code;
            }

            // This is a plain string prefix test, so "02.03" also matches a code such as "02.031".
            // The first match ends the loop.
            bool isInPermissionRange = false;
            foreach (string tempRange in perRanges)
            {
                if (unitCode.StartsWith(tempRange))
                {
                    this.IsReadOnly = "true";
                    isInPermissionRange = true;
                    break;
                }
            }

            // No matching range, or no ranges at all, leaves the flag at "false".
            if (!isInPermissionRange)
            {
                this.IsReadOnly = "false";
            }
           
        }

        /// <summary>
        /// Sets to null the session entries for single modify, batch copy, multi-table data and
        /// field lists, the paging indexes and page count, and the batch SQL.
        /// </summary>
        private void ClearSession()
        {
            Session["SingleModifyDT"] = null;
            Session["SingleModifyFields"] = null;			

			Session["BatchCopyDT"] = null;
			Session["BatchCopyFields"] = null;

			Session["MultiDT"] = null;
			Session["MultiFields"] = null;
			Session["MultiTables"] = null;

			Session["FIRSTINDEX"] = null;
			Session["LASTINDEX"] = null;
			Session["PAGES"] = null;
			Session["CURRENTPAGENUMBER"] = null;

			Session["BatchSql"] = null;
        }

        /// <summary>
        /// Fills the level dropdown with one item per level from the unit down. Example: unit code
        /// "01.02" has two segments, and with UnitTotalLevels 5, totalLevels is 3, giving values 0
        /// to 3 shown as levels 1 to 4. If UnitTotalLevels is smaller than the segment count,
        /// totalLevels is negative and the list stays empty.
        /// </summary>
        private void InidrpEmpLevel()
        {
            // Cleared first so that a repeated call does not append duplicate items.
            drpEmpLevel.Items.Clear();
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(this.UnitID);

            string code = unit.Code;
            string[] codes = code.Split('.');
            int codeLength = codes.Length;
            // Intermediate value and text table, copied into ListItems by the second loop.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("value", typeof(string)));
            dt.Columns.Add(new DataColumn("text", typeof(string)));

            // Depth is counted in dot-separated code segments, so a top-level code without dots
            // counts as one segment.
            totalLevels = unit.UnitTotalLevels - codeLength;

            for (int i = 0; i < totalLevels + 1; i++)
            {
                DataRow dr = dt.NewRow();
                dr["value"] = i;
                // Display numbers start at 1, while item values start at 0 to match
                // drpEmpLevel_selected.
                int intTemp = i + 1;
                dr["text"] = HRResource.GetResource("第 ", "009019029981") + intTemp + HRResource.GetResource(" 层次", "009019031631");
                dt.Rows.Add(dr);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem listItem = new ListItem();
                listItem.Text = dt.Rows[i]["text"].ToString();
                listItem.Value = dt.Rows[i]["value"].ToString();
                drpEmpLevel.Items.Add(listItem);
            }
        }
        
        /// <summary>
        /// Picks the grid's source in a fixed priority: the complex search when theStatus is
        /// "true", then the multi-search ID list, then the unit (every employee or only the chosen
        /// level), then the position, and otherwise an empty table. A null result from any branch
        /// raises an exception instead of being returned.
        /// </summary>
        protected DataTable GetDatasource()
        {
            DataTable dt;
            if (this.theStatus.Value.ToLower() == "true")
            {
                // GetNewEmployeeList returns null when complexSearchResult is empty, so that case
                // ends in the exception below.
                dt = GetNewEmployeeList();
            }
            else if (hdMultiSearchResults.Value != null && hdMultiSearchResults.Value != string.Empty)
            {
                dt = GetQueryResults();
            }
            else if (this.UnitID != Guid.Empty)
            {
                if (this.cbxAll.Checked)
                {
                    // cbxAll chooses between every employee of the unit and only those at the
                    // level parsed from drpEmpLevel_selected.
                    dt = Employee.GetEmployeeListByUnitID(this.UnitID);
                }
                else
                {
                    dt = Employee.GetEmployeeListByUnitID(this.UnitID, int.Parse(drpEmpLevel_selected));
                }
            }
            else if (this.PositionID != Guid.Empty)
            {
                dt = Employee.GetEmployeeListByPositionID(this.PositionID);
            }
            else
            {
                // With no search, unit or position, the grid gets an empty table with no columns.
                dt = new DataTable();
            }
            if (dt == null)
                throw new Exception("help");
            return dt;
        }

        /// <summary>
        /// Returns the employees for the ID string in complexSearchResult, or null when that string
        /// is empty.
        /// </summary>
        private DataTable GetNewEmployeeList()
        {
            string strEmpIDs = "";
            if (this.complexSearchResult.Value != string.Empty
                && this.complexSearchResult.Value != null)
            {
                strEmpIDs = this.complexSearchResult.Value;
                DataTable dt = Employee.GetEmployeeListByEmpIDs(strEmpIDs);
                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the multi-search hidden value unchanged to Employee.GetEmployeeListByEmpIDs.
        /// GetDatasource calls this only when the value is non-empty.
        /// </summary>
        protected DataTable GetQueryResults()
        {
            DataTable dt = Employee.GetEmployeeListByEmpIDs(this.hdMultiSearchResults.Value);
            return dt;
        }

        /// <summary>
        /// Handles the grid's request for data. It sets sort expressions, turns the typed keyword
        /// into a filter expression, and gives the table and key field to the grid that raised the
        /// event.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {

            DataTable dt = GetDatasource();
            if (dt != null && dt.Rows.Count > 0)
            {
                // Sorting uses codes for unit and position, while the keyword filter below matches
                // on their names.
                this.dgItemList.Columns[1].SortExpression = "EmployeeCode";
                this.dgItemList.Columns[2].SortExpression = "EmployeeName";
                this.dgItemList.Columns[3].SortExpression = "UnitCode";
                this.dgItemList.Columns[4].SortExpression = "PositionCode";
                this.dgItemList.Columns[5].SortExpression = "EmployeeType";
            }
            // From here on, an unqualified dgItemList means this cast of sender, while
            // this.dgItemList still means the page field.
            Kingdee.Web.UI.WebControls.KDGrid dgItemList = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            

            string strSearchFilter = "";
            strSearchFilter = this.dgItemList.SearchKeyword == "" ? "" : this.dgItemList.SearchKeyword;
            // Single quotes are doubled before the keyword goes inside the quoted like patterns.
            // Example: keyword O'B yields EmployeeCode like'%O''B%' or EmployeeName like'%O''B%',
            // and so on across five columns.
            strSearchFilter = strSearchFilter.Replace("'", "''");
            strSearchFilter = (strSearchFilter == "") ? "" :
               "EmployeeCode like'%" + strSearchFilter + "%' or EmployeeName like'%" + strSearchFilter + "%' or PositionName like'%"
               + strSearchFilter + "%' or UnitName like'%" + strSearchFilter + "%' or EmployeeType like'%" + strSearchFilter + "%'";


            // The built filter is written back only when the table has rows. Otherwise the keyword
            // is cleared.
            if (dt != null && dt.Rows.Count > 0)
            {
                this.dgItemList.SearchKeyword = strSearchFilter;
            }
            else
            {
                this.dgItemList.SearchKeyword = "";
            }

            if (dt != null)
            {
                try
                {
                    // dt is the table chosen by GetDatasource, and it is assigned to the grid that
                    // raised the event.
                    dgItemList.DataSource = dt;
                }
                catch (Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            // Set on every call, including when the table is empty.
            dgItemList.DataKeyField = "EM_ID";

        }

        /// <summary>
        /// Builds the clickable detail links under detailInfo's header, four to a row. Main tables
        /// come from the data-right list when the EmpDataRight parameter is "1" and the user is not
        /// in an admin group, and from the administrator list otherwise. Afterwards i holds the
        /// number of cells in the last row (0 to 3), and that count goes to the history link
        /// builder.
        /// </summary>
        private void IniDetailList()
        {
            DataTable dtTableNames = new DataTable();
            dtTableNames.Columns.Add(new DataColumn("text", typeof(string)));
            dtTableNames.Columns.Add(new DataColumn("value", typeof(string)));


            TableFactory tableFactory = new TableFactory();
            DataTable dtMainTables;
            bool needsDataRight = false;
            // Only the first row's FValue counts. "1", after trimming and lowering, turns data
            // rights on, and a missing row leaves them off.
            DataTable dtTemp = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("EmpDataRight");
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                needsDataRight = dtTemp.Rows[0]["FValue"].ToString().ToLower().Trim() == "1" ? true : false;
            }

            bool isAdminGroup = false;
            // Any admin type other than ADMINISTRATOR_NO counts as an admin group.
            if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdminType(WebUtils.GetCurrentUserName()) != Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.ADMINISTRATOR_NO)
            {
                isAdminGroup = true;
            }

            //如果数据库参数设定员工查看数据需要权限，但是用户所在的用户组是管理员类型的，则忽略数据权限设置
            if (needsDataRight && !isAdminGroup)
            {
                dtMainTables = tableFactory.GetRightTables(this._user.Owner.ID);
            }
            else
            {
                dtMainTables = tableFactory.GetAdministratorRightTables();
            }

            int i = 0;
            TableRow tr = new TableRow();
            if (dtMainTables != null && dtMainTables.Rows.Count > 0)
            {
                //合并人员信息详细视图，员工增加基础资料附加信息，在职员工增加工作附加信息，出勤
                for (int j = 0; j < dtMainTables.Rows.Count; j++)
                {
                    DataRow dr = dtMainTables.Rows[j];
                    string text = dr["Name"].ToString();
                    string tableID_sysTableName = dr["sys_table_name"].ToString().Trim();
                    string value = dr["ID"].ToString();
                    // These six tables are left out of the main-table links.
                    if (tableID_sysTableName != "HM_EmployeesAddInfo"
                        && tableID_sysTableName != "HM_Em_WorkAddInfo"
                        && tableID_sysTableName != "HM_EM_Attendance_Records"
                        && tableID_sysTableName != "HM_EM_Speciality_Employee"
                        && tableID_sysTableName != "HM_EM_PositionHistory"
                        && tableID_sysTableName != "HR_EM_PositionPropertyHistory")
                    {
                        // i is the column for the next link. Example: five eligible tables fill
                        // one row of four and start a second row with one cell, which leaves i at
                        // 1.
                        switch (i)
                        {
                            case 0:
                                tr = new TableRow();
                                HtmlAnchor a = new HtmlAnchor();
                                TableCell tc = new TableCell();
                                tc.ForeColor = Color.DarkBlue;
                                tc.BackColor = Color.FromName("#f9faf3");
                                tc.Style.Add("WIDTH", "136px");
                                tc.Style.Add("CURSOR", "hand");
                                tc.Style.Add("TEXT-DECORATION", "underline");
                                // Each link calls the page script showDetailInfo with the ID from
                                // the table row.
                                a.Attributes.Add("onclick", "showDetailInfo('" + value + "');");
                                a.InnerText = text;
                                tc.Controls.Add(a);
                                tr.Cells.Add(tc);
                                i++;
                                break;
                            case 1:
                                a = new HtmlAnchor();
                                TableCell tc1 = new TableCell();
                                tc1.ForeColor = Color.DarkBlue;
                                tc1.BackColor = Color.FromName("#f9faf3");
                                tc1.Style.Add("WIDTH", "136px");
                                tc1.Style.Add("CURSOR", "hand");
                                tc1.Style.Add("TEXT-DECORATION", "underline");
                                a.Attributes.Add("onclick", "showDetailInfo('" + value + "');");
                                a.InnerText = text;
                                tc1.Controls.Add(a);
                                tr.Cells.Add(tc1);
                                i++;
                                break;
                            case 2:
                                a = new HtmlAnchor();
                                TableCell tc2 = new TableCell();
                                tc2.ForeColor = Color.DarkBlue;
                                tc2.BackColor = Color.FromName("#f9faf3");
                                tc2.Style.Add("WIDTH", "136px");
                                tc2.Style.Add("CURSOR", "hand");
                                tc2.Style.Add("TEXT-DECORATION", "underline");
                                a.Attributes.Add("onclick", "showDetailInfo('" + value + "');");
                                a.InnerText = text;
                                tc2.Controls.Add(a);
                                tr.Cells.Add(tc2);
                                i++;
                                break;
                            case 3:
                                a = new HtmlAnchor();
                                TableCell tc3 = new TableCell();
                                tc3.ForeColor = Color.DarkBlue;
                                tc3.BackColor = Color.FromName("#f9faf3");
                                tc3.Style.Add("WIDTH", "136px");
                                tc3.Style.Add("CURSOR", "hand");
                                tc3.Style.Add("TEXT-DECORATION", "underline");
                                a.Attributes.Add("onclick", "showDetailInfo('" + value + "');");
                                a.InnerText = text;
                                tc3.Controls.Add(a);
                                tr.Cells.Add(tc3);
                                // The fourth cell adds the completed row, and i returns to 0, so
                                // the next table starts a new row.
                                this.detailInfo.Rows.Add(tr);
                                i = 0;
                                break;
                        }

                        // After each of the first three cells the current row is added too, so a
                        // row left with fewer than four cells still appears in detailInfo.
                        if(i!=0)
                        {
                            this.detailInfo.Rows.Add(tr);
                        }
                    }
                }
            }

            // History links follow the same data-right rule. Under data rights they are built only
            // when the user has at least one alternate table.
            if (needsDataRight && !isAdminGroup)
            {
                DataTable dtAlternateTables = new DataTable();
                dtAlternateTables = tableFactory.GetAlterateRightTables(this._user.Owner.ID);

                if (dtAlternateTables != null && dtAlternateTables.Rows.Count > 0)
                {
                    // i is passed as startCol so that the history links continue the partly filled
                    // last row.
                    CreateAlteratingTables(dtAlternateTables, i);
                }
            }
            else
            {
                // isAdminGroup is passed on because the last history entry depends on it.
                CreateAdminAlteratingTables(i, isAdminGroup);
            }

        }

        /// <summary>
        /// Handlers are wired before base.OnInit raises Init and before Load, so Page_Load and the
        /// grid's GetDataSource handler are ready on the first request. SaveSortSearchState is set
        /// after the base call.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            this.SaveSortSearchState = true;
        }
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.Load += new System.EventHandler(this.Page_Load);
			this.dgItemList.GetDataSource +=new EventHandler(dgItemList_GetDataSource);
            this.lbnDeleteEmployee.Click += new System.EventHandler(this.lbnDeleteEmployee_Click);
            this.lbRefresh.Click += new EventHandler(lbRefresh_Click);
            this.cbxAll.CheckedChanged += new EventHandler(cbxAll_CheckedChanged);
            this.cbxSelect.CheckedChanged += new EventHandler(cbxSelect_CheckedChanged);
            drpEmpLevel.SelectedIndexChanged += new EventHandler(drpEmpLevel_SelectedIndexChanged);
            lbchangePosition.Click += new EventHandler(lbchangePosition_Click);
		}

      

        private void lbchangePosition_Click(object sender, EventArgs e)
        {
           
        }
       
        /// <summary>
        /// Adds links for the history tables the user may see, continuing the last row of
        /// detailInfo. A row of dt counts when its RightType is not "0" and its upper-cased TableID
        /// matches one of nine known IDs. IDs and names are then joined with commas in a fixed
        /// order, split again, and laid out starting from column startCol.
        /// </summary>
        private void CreateAlteratingTables(DataTable dt, int startCol)
        {
            TableRow tr = new TableRow();
            TableCell tc1, tc2, tc3, tc4;
            HtmlAnchor anc;
            // index tracks how full the existing last row is. While it is 1 to 3, links go into
            // that row.
            int index = startCol;

            string workHistoryId = String.Empty;
            string workHistoryName = String.Empty;
            string trainingHistoryId = String.Empty;
            string trainingHistoryName = String.Empty;
            string performaceId = String.Empty;
            string performaceName = String.Empty;
            string sbAccount_newId = String.Empty;
            string sbAccount_newName = String.Empty;
            string sbAccountId = String.Empty;
            string sbAccountName = String.Empty;
            string resumeID = String.Empty;
            string resumeName = String.Empty;
            string writtenKnowledgeEvaluateHistoryID = String.Empty;
            string writtenKnowledgeEvaluateHistoryName = String.Empty;
            string positionPropertyHistoryID = string.Empty;
            string positionPropertyHistoryName = string.Empty;
            string wageChangeHistoryID = string.Empty;
            string wageChangeHistoryName = string.Empty;

          

            // The layout loop reads arrTitles and arrNames at positions 0 to count-1, so count has
            // to equal the number of IDs joined below.
            int count = 0;
            //如果向表中增加新的详细信息，需要在这里增加这个表的ID和这个表显示的区域的名称
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //获得行数据
                DataRow dr = dt.Rows[i];
                // Rows with RightType "0" are skipped.
                if (dr["RightType"].ToString() != "0")
                {
                    //获得表ID和表显示区域的名称
                    string tableID = dr["TableID"].ToString().ToUpper();

                    switch (tableID)
                    {
                        case "DE2090CE-1024-4876-A70E-5E78B79B882F":
                            workHistoryId = "DE2090CE-1024-4876-A70E-5E78B79B882F";
                            workHistoryName = HRResource.GetResource("任职历史", "009019028003");
                            count++;
                            break;
                        case "693130A7-1605-4AB0-A564-235A5DA75223":
                            trainingHistoryId = "693130A7-1605-4AB0-A564-235A5DA75223";
                            trainingHistoryName = HRResource.GetResource("培训历史", "009019028002");
                            count++;
                            break;
                        case "DD3538C6-2895-4589-BD80-004000E1AB6D":
                            performaceId = "DD3538C6-2895-4589-BD80-004000E1AB6D";
                            performaceName = HRResource.GetResource("绩效评估历史", "009019028004");
                            count++;
                            break;
                        case "53FF67B3-8749-48B4-8828-11D2357E078A":
                            sbAccount_newId = "53FF67B3-8749-48B4-8828-11D2357E078A";
                            sbAccount_newName = HRResource.GetResource("社保账户基本信息表", "009019029252");
                            count++;
                            break;
                        case "94FFD886-0349-464A-A06E-88C09FDF8671":
                            sbAccountId = "94FFD886-0349-464A-A06E-88C09FDF8671";
                            sbAccountName = HRResource.GetResource("社保账户信息表", "009019028006");
                            count++;
                            break;
                        case "C295298B-B877-4946-9FBE-D1DB3DD24EF6":
                            resumeID = "C295298B-B877-4946-9FBE-D1DB3DD24EF6";
                            resumeName = HRResource.GetResource("应聘时简历", "009019028007");
                            count++;
                            break;
                        case "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98":
                            writtenKnowledgeEvaluateHistoryID = "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98";
                            writtenKnowledgeEvaluateHistoryName = HRResource.GetResource("笔试面试录用评价表", "009019028008");
                            count++;
                            break;
                        case "44FA8026-BA52-4C08-8B8B-BFBD559720D6":
                            positionPropertyHistoryID = "44FA8026-BA52-4C08-8B8B-BFBD559720D6";
                            positionPropertyHistoryName = HRResource.GetResource("职位分类属性历史", "009019031661");
                            count++;
                            break;

                        case "AF693B3D-6967-40F1-99D0-3EB6F6D4B604":  //薪酬变更记录表
                            wageChangeHistoryID = "AF693B3D-6967-40F1-99D0-3EB6F6D4B604";
                            wageChangeHistoryName = HRResource.GetResource("薪酬变更记录表", "009019028010");
                            count++;
                            break;

                        default:
                            break;

                    }
                }

            }

            string tableId = string.Empty;
            string tableName = string.Empty;

            // This joining order, not the row order of dt, decides the order of the links: work
            // history, training, performance, the two social insurance tables, resume, interview
            // evaluation, position property history, wage changes.
            if (workHistoryId != String.Empty)
            {
                tableId = workHistoryId;
                tableName = workHistoryName;
            }
            if (trainingHistoryId != String.Empty)
            {
                if (tableId != String.Empty)
                {
                    tableId = tableId + "," + trainingHistoryId;
                    tableName = tableName + "," + trainingHistoryName;
                }
                else
                {
                    tableId = trainingHistoryId;
                    tableName = trainingHistoryName;
                }
            }
            if (performaceId != String.Empty)
            {
                if (tableId != String.Empty)
                {
                    tableId = tableId + "," + performaceId;
                    tableName = tableName + "," + performaceName;
                }
                else
                {
                    tableId = performaceId;
                    tableName = performaceName;
                }
            }
            if (sbAccount_newId != String.Empty)
            {
                if (tableId != String.Empty)
                {
                    tableId = tableId + "," + sbAccount_newId;
                    tableName = tableName + "," + sbAccount_newName;
                }
                else
                {
                    tableId = sbAccount_newId;
                    tableName = sbAccount_newName;
                }
            }
            if (sbAccountId != String.Empty)
            {
                if (tableId != String.Empty)
                {
                    tableId = tableId + "," + sbAccountId;
                    tableName = tableName + "," + sbAccountName;
                }
                else
                {
                    tableId = sbAccountId;
                    tableName = sbAccountName;
                }
            }
            if (resumeID != String.Empty)
            {
                if (tableId != String.Empty)
                {
                    tableId = tableId + "," + resumeID;
                    tableName = tableName + "," + resumeName;
                }
                else
                {
                    tableId = resumeID;
                    tableName = resumeName;
                }
            }
            if (writtenKnowledgeEvaluateHistoryID != String.Empty)
            {
                if (tableId != String.Empty)
                {
                    tableId = tableId + "," + writtenKnowledgeEvaluateHistoryID;
                    tableName = tableName + "," + writtenKnowledgeEvaluateHistoryName;
                }
                else
                {
                    tableId = writtenKnowledgeEvaluateHistoryID;
                    tableName = writtenKnowledgeEvaluateHistoryName;
                }
            }

            if (positionPropertyHistoryID != string.Empty)
            {
                if (tableId != string.Empty)
                {
                    tableId = tableId + "," + positionPropertyHistoryID;
                    tableName = tableName + "," + positionPropertyHistoryName;
                }
                else
                {
                    tableId = positionPropertyHistoryID;
                    tableName = positionPropertyHistoryName;
                }
            }

            if (wageChangeHistoryID != string.Empty)
            {
                if (tableId != string.Empty)
                {
                    tableId = tableId + "," + wageChangeHistoryID;
                    tableName = tableName + "," + wageChangeHistoryName;
                }
                else
                {
                    tableId = wageChangeHistoryID;
                    tableName = wageChangeHistoryName;
                }
            }
            // Both strings are split the same way, so position i pairs an ID with its name.
            string[] arrTitles = tableId.Split(',');
            string[] arrNames = tableName.Split(',');


            //解决表格式倒掉的问题。
            for (int i = 0; i < count; i++)
            {

                // Example: with startCol 2, the first two links go into the existing last row
                // while index moves to 3 and then 4 and startCol wraps to 0. From the third link
                // on, the switch below starts new rows. With startCol 0, every link goes through
                // the switch.
                if (index > 0 && index < 4)
                {
                    anc = new HtmlAnchor();
                    tc4 = new TableCell();
                    tc4.ForeColor = Color.DarkBlue;
                    tc4.BackColor = Color.FromName("#f9faf3");
                    tc4.Style.Add("WIDTH", "136px");
                    tc4.Style.Add("CURSOR", "hand");
                    tc4.Style.Add("TEXT-DECORATION", "underline");
                    anc.Attributes.Add("onclick", "showDetailInfo('" + arrTitles[i].ToString() + "');");
                    anc.InnerText = arrNames[i];
                    tc4.Controls.Add(anc);
                    // Appends to the last row now in detailInfo, which is the partly filled row
                    // left by IniDetailList.
                    this.detailInfo.Rows[this.detailInfo.Rows.Count - 1].Cells.Add(tc4);
                    index = index + 1;
                    // startCol wraps from 3 to 0, so once the old row is full the switch begins a
                    // new row.
                    if (startCol == 3)
                    {
                        startCol = 0;
                    }
                    else
                    {
                        startCol = startCol + 1;
                    }
                }
                else
                {
                    // Same four-per-row layout as IniDetailList: case 0 starts a row, and case 3
                    // adds the full row and resets to 0.
                    switch (startCol)
                    {
                        case 0:
                            tr = new TableRow();
                            anc = new HtmlAnchor();
                            tc1 = new TableCell();
                            tc1.ForeColor = Color.DarkBlue;
                            tc1.BackColor = Color.FromName("#f9faf3");
                            tc1.Style.Add("WIDTH", "136px");
                            tc1.Style.Add("CURSOR", "hand");
                            tc1.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + arrTitles[i].ToString() + "');");
                            anc.InnerText = arrNames[i];
                            tc1.Controls.Add(anc);
                            tr.Cells.Add(tc1);
                            startCol = startCol + 1;
                            break;
                        case 1:
                            anc = new HtmlAnchor();
                            tc2 = new TableCell();
                            tc2.ForeColor = Color.DarkBlue;
                            tc2.BackColor = Color.FromName("#f9faf3");
                            tc2.Style.Add("WIDTH", "136px");
                            tc2.Style.Add("CURSOR", "hand");
                            tc2.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + arrTitles[i].ToString() + "');");
                            anc.InnerText = arrNames[i];
                            tc2.Controls.Add(anc);
                            tr.Cells.Add(tc2);
                            startCol = startCol + 1;
                            break;
                        case 2:
                            anc = new HtmlAnchor();
                            tc3 = new TableCell();
                            tc3.ForeColor = Color.DarkBlue;
                            tc3.BackColor = Color.FromName("#f9faf3");
                            tc3.Style.Add("WIDTH", "136px");
                            tc3.Style.Add("CURSOR", "hand");
                            tc3.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + arrTitles[i].ToString() + "');");
                            anc.InnerText = arrNames[i];
                            tc3.Controls.Add(anc);
                            tr.Cells.Add(tc3);
                            startCol = startCol + 1;
                            break;
                        case 3:
                            anc = new HtmlAnchor();
                            tc4 = new TableCell();
                            tc4.ForeColor = Color.DarkBlue;
                            tc4.BackColor = Color.FromName("#f9faf3");
                            tc4.Style.Add("WIDTH", "136px");
                            tc4.Style.Add("CURSOR", "hand");
                            tc4.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + arrTitles[i].ToString() + "');");
                            anc.InnerText = arrNames[i];
                            tc4.Controls.Add(anc);
                            tr.Cells.Add(tc4);
                            this.detailInfo.Rows.Add(tr);
                            startCol = 0;
                            break;
                    }
                    // A row with one to three cells is added here so that it appears even if no
                    // further link completes it.
                    if (startCol != 0)
                    {
                        this.detailInfo.Rows.Add(tr);
                    }
                }

            }
        }

        /// <summary>
        /// 根据数据库权限设置动态创建表格
        /// </summary>
        private void CreateAdminAlteratingTables(int startCol,bool isAdminGroup)
        {
            // Lays out links for nine fixed history tables, continuing the last row of detailInfo
            // from startCol in the same way as CreateAlteratingTables. No per-table right is
            // checked here.
            TableRow tr = new TableRow();
            TableCell td1, td2, td3, td4;
            HtmlAnchor anc;

            int columnIndex = startCol;

            // One iteration per case below. This order lists training before work history, unlike
            // CreateAlteratingTables.
            for (int i = 0; i < 9; i++)
            {
                string tableId = "";
                string tableName = "";

                switch (i)
                {
                    case 0: tableId = "693130A7-1605-4AB0-A564-235A5DA75223"; tableName = HRResource.GetResource("培训历史", "009019028002"); break;
                    case 1: tableId = "DE2090CE-1024-4876-A70E-5E78B79B882F"; tableName = HRResource.GetResource("任职历史", "009019028003"); break;
                    case 2: tableId = "DD3538C6-2895-4589-BD80-004000E1AB6D"; tableName = HRResource.GetResource("绩效评估历史", "009019028004"); break;
                    case 3: tableId = "53FF67B3-8749-48B4-8828-11D2357E078A"; tableName = HRResource.GetResource("社保账户基本信息表", "009019029252"); break;
                    case 4: tableId = "94FFD886-0349-464A-A06E-88C09FDF8671"; tableName = HRResource.GetResource("社保账户信息表", "009019028006"); break;
                    case 5: tableId = "C295298B-B877-4946-9FBE-D1DB3DD24EF6"; tableName = HRResource.GetResource("应聘时简历", "009019028007"); break;
                    case 6: tableId = "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98"; tableName = HRResource.GetResource("笔试面试录用评价表", "009019028008"); break;
                    case 7: tableId = "44FA8026-BA52-4C08-8B8B-BFBD559720D6"; tableName = HRResource.GetResource("职位分类属性历史", "009019031661"); break;
                    // The wage-change entry gets its ID and name only when isAdminGroup is false.
                    case 8: if (!isAdminGroup) { tableId = "AF693B3D-6967-40F1-99D0-3EB6F6D4B604"; tableName = HRResource.GetResource("薪酬变更记录表", "009019028010"); } break;
                    default: break;
                }

                #region 添加表格

                // Example: with startCol 3, the first link fills the existing row, index reaches 4
                // and startCol wraps to 0. The remaining eight links then form two full new rows
                // through the switch.
                if (columnIndex > 0 && columnIndex < 4)
                {
                    anc = new HtmlAnchor();
                    td4 = new TableCell();
                    td4.ForeColor = Color.DarkBlue;
                    td4.BackColor = Color.FromName("#f9faf3");
                    td4.Style.Add("WIDTH", "136px");
                    td4.Style.Add("CURSOR", "hand");
                    td4.Style.Add("TEXT-DECORATION", "underline");
                    anc.Attributes.Add("onclick", "showDetailInfo('" + tableId + "');");
                    anc.InnerText = tableName;
                    td4.Controls.Add(anc);
                    // Adds the cell to the last row currently in detailInfo.
                    this.detailInfo.Rows[this.detailInfo.Rows.Count - 1].Cells.Add(td4);
                    columnIndex = columnIndex + 1;
                    if (startCol == 3)
                    {
                        startCol = 0;
                    }
                    else
                    {
                        startCol = startCol + 1;
                    }
                }
                else
                {
                    // Same row handling as the main-table loop: case 0 opens a row, and case 3
                    // closes it and resets startCol.
                    switch (startCol)
                    {
                        case 0:
                            tr = new TableRow();
                            anc = new HtmlAnchor();
                            td1 = new TableCell();
                            td1.ForeColor = Color.DarkBlue;
                            td1.BackColor = Color.FromName("#f9faf3");
                            td1.Style.Add("WIDTH", "136px");
                            td1.Style.Add("CURSOR", "hand");
                            td1.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + tableId + "');");
                            anc.InnerText = tableName;
                            td1.Controls.Add(anc);
                            tr.Cells.Add(td1);
                            startCol = startCol + 1;
                            break;
                        case 1:
                            anc = new HtmlAnchor();
                            td2 = new TableCell();
                            td2.ForeColor = Color.DarkBlue;
                            td2.BackColor = Color.FromName("#f9faf3");
                            td2.Style.Add("WIDTH", "136px");
                            td2.Style.Add("CURSOR", "hand");
                            td2.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + tableId + "');");
                            anc.InnerText = tableName;
                            td2.Controls.Add(anc);
                            tr.Cells.Add(td2);
                            startCol = startCol + 1;
                            break;
                        case 2:
                            anc = new HtmlAnchor();
                            td3 = new TableCell();
                            td3.ForeColor = Color.DarkBlue;
                            td3.BackColor = Color.FromName("#f9faf3");
                            td3.Style.Add("WIDTH", "136px");
                            td3.Style.Add("CURSOR", "hand");
                            td3.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + tableId + "');");
                            anc.InnerText = tableName;
                            td3.Controls.Add(anc);
                            tr.Cells.Add(td3);
                            startCol = startCol + 1;
                            break;
                        case 3:
                            anc = new HtmlAnchor();
                            td4 = new TableCell();
                            td4.ForeColor = Color.DarkBlue;
                            td4.BackColor = Color.FromName("#f9faf3");
                            td4.Style.Add("WIDTH", "136px");
                            td4.Style.Add("CURSOR", "hand");
                            td4.Style.Add("TEXT-DECORATION", "underline");
                            anc.Attributes.Add("onclick", "showDetailInfo('" + tableId + "');");
                            anc.InnerText = tableName;
                            td4.Controls.Add(anc);
                            tr.Cells.Add(td4);
                            this.detailInfo.Rows.Add(tr);
                            startCol = 0;
                            break;
                    }
                    // A row that is not yet full is added now so that it still renders.
                    if (startCol != 0)
                    {
                        this.detailInfo.Rows.Add(tr);
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Rebinds the grid.
        /// </summary>
        private void lbnDeleteEmployee_Click(object sender, EventArgs e)
        {
            this.dgItemList.DataBind();
        }
        /// <summary>
        /// Rebinds the grid, so GetDatasource runs again against the current hidden fields and
        /// selection.
        /// </summary>
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            this.dgItemList.DataBind();
        }
        /// <summary>
        /// Fires after Page_Load on the postback. It stores true under "cbxAll" and rebinds, and
        /// GetDatasource then reads cbxAll.Checked and loads every employee of the unit.
        /// </summary>
        private void cbxAll_CheckedChanged(object sender, EventArgs e)
        {
            this.ViewState["cbxAll"] = true;
            this.dgItemList.DataBind();
        }
        /// <summary>
        /// Stores false under "cbxAll" and rebinds, so the list is filtered by the level in
        /// drpEmpLevel_selected.
        /// </summary>
        private void cbxSelect_CheckedChanged(object sender, EventArgs e)
        {
            this.ViewState["cbxAll"] = false;
            this.dgItemList.DataBind();
        }


        /// <summary>
        /// The Items.Count test comes first so that SelectedItem is not read on an empty list. The
        /// value is stored before the rebind so that GetDatasource filters by the new level.
        /// </summary>
        private void drpEmpLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpEmpLevel.Items.Count != 0
                && drpEmpLevel.SelectedItem.Value != "")
            {
                if (drpEmpLevel.Items.Count > 0)
                {
                    drpEmpLevel_selected = drpEmpLevel.SelectedItem.Value;
                }
            }
            this.dgItemList.DataBind();
        }


      

	}
}
