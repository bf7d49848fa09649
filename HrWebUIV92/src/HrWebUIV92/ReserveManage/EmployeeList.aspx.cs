/*
 * Displays a grid of reserve (succession) candidates and a table of links to detail categories.
 * Each request, Page_Load copies UnitID, PositionID and emname from the request into properties,
 * draws the detail table's title row, loads the current user and calls IniDetailList to add the
 * link cells. On the first request only, it sets the grid headers and binds the grid. Binding
 * raises GetDataSource, which calls GetDatasource to pick one source in priority order:
 * multi-search IDs, then reserve types limited by permission ranges, then unit, then position. The
 * refresh link rebinds the grid with the current hidden-field values.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Employee;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Unit;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStruSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Position;
using DropDownList = System.Web.UI.WebControls.DropDownList;
using TableRow = System.Web.UI.WebControls.TableRow;

using SysAdminType = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
namespace HrWebUIV92.ReserveManage
{
	/// <summary>
	/// 后备组织单元维护页面
	/// </summary>
	public class EmployeeList : Kingdee.HR.Base.KDBasePage
	{
		#region New Status
		
		/// <summary>
		/// Gets its rows through the GetDataSource event, not by setting DataSource directly; rows
		/// are keyed by the EM_ID column.
		/// </summary>
		protected KDGrid dgItemList;

        /// <summary>
        /// Its rows are added in code, and ASP.NET does not restore added rows from view state, so
        /// Page_Load and IniDetailList rebuild them on every request.
        /// </summary>
        protected System.Web.UI.WebControls.Table detailInfo;

        protected string firstTableid = "";
        /// <summary>
        /// IniDetailList sets this to "1" only when the table list contains one particular table
        /// ID. It stays "0" otherwise, including when IniDetailList returns early.
        /// </summary>
        protected string hasReservedRight = "0";
        protected System.Web.UI.WebControls.LinkButton lbnDeleteEmployee;
        protected RadioButton cbxAll;
        protected RadioButton cbxSelect;
        /// <summary>
        /// GetDatasource checks this only when hdMultiSearchResults is empty; a non-empty value
        /// switches to the reserve-type query.
        /// </summary>
        protected HtmlInputHidden hdReservedType;
		/// <summary>
		/// A non-empty value takes priority over every other source in GetDatasource and is passed
		/// unchanged to the facade.
		/// </summary>
		protected HtmlInputHidden hdMultiSearchResults;
		/// <summary>
		/// A non-empty value is read with bool.Parse, so it must be "true" or "false" (any case);
		/// other text throws FormatException.
		/// </summary>
		protected HtmlInputHidden hdFromCEO;

		/// <summary>
		/// Filled by GetQueryTypeResults with the user's permission ranges for the chosen function
		/// code, then passed to the reserve-type query.
		/// </summary>
		private string[] rangs;

		/// <summary>
		/// Holds the emname request value when present and non-empty; otherwise it is an empty
		/// string.
		/// </summary>
		protected string m_key = string.Empty;
		
		protected HtmlInputHidden selectemployee;
        protected LinkButton lbRefresh;
        protected DropDownList drpEmpLevel;
        /// <summary>
        /// Loaded on every request before IniDetailList, which reads its Owner.
        /// </summary>
        protected User _user;
        protected System.Web.UI.WebControls.Literal ltscript;
       
        protected System.Web.UI.WebControls.LinkButton lbchangePosition;
        protected bool showradiobutton = false;
        protected bool showpositioninfo = false;
        protected bool showSortButton = false;
        protected int totalLevels;
        protected System.Web.UI.WebControls.Label lDetailInfo;

        /// <summary>
        /// Kept in view state so it survives postbacks; returns Guid.Empty when never set. The
        /// stored Guid is read back through ToString and the Guid constructor.
        /// </summary>
        public Guid UnitID
        {
            get
            {
                if (ViewState["UnitID"] != null)
                {
                    return new Guid(ViewState["UnitID"].ToString());
                }

                return Guid.Empty;
            }
            set
            {
                ViewState["UnitID"] = value;
            }
        }

		/// <summary>
		/// Returns an empty string, not null, when nothing is stored.
		/// </summary>
		protected string IsReadOnly
		{
			get
			{
				if (ViewState["IsReadOnly"] == null)
				{
					return string.Empty;
				}
				return ViewState["IsReadOnly"].ToString();
			}
			set
			{
				ViewState["IsReadOnly"] = value;
			}
		}

		public Guid PositionID
		{
			get
			{
				if (ViewState["PositionID"] != null)
				{
					return new Guid(ViewState["PositionID"].ToString());
				}

				return Guid.Empty;
			}
			set
			{
				ViewState["PositionID"] = value;
			}
		}

		public Guid EmployeeID
		{
			get
			{
				if (ViewState["EmployeeID"] != null)
				{
					return new Guid(ViewState["EmployeeID"].ToString());
				}

				return Guid.Empty;
			}
			set
			{
				ViewState["EmployeeID"] = value;
			}
		}

      
        /// <summary>
        /// Defaults to "0" when nothing is stored.
        /// </summary>
        public string drpEmpLevel_selected
        {
            get
            {
                if (ViewState["drpEmpLevel_selected"] != null)
                {
                    return ViewState["drpEmpLevel_selected"].ToString();
                }
                return "0";
            }
            set
            {
                ViewState["drpEmpLevel_selected"] = value;
            }
        }


		/// <summary>
		/// False when unset; otherwise the stored value is parsed with bool.Parse.
		/// </summary>
		protected bool KingdeeVersion
		{
			get
			{
				return (ViewState["KingdeeVersion"] != null) && bool.Parse(ViewState["KingdeeVersion"].ToString());
			}
			set
			{
				ViewState["KingdeeVersion"] = value;
			}
		}

		protected string RangesCode
		{
			get
			{
				if (ViewState["RangesCode"] == null)
				{
					return string.Empty;
				}

				return ViewState["RangesCode"].ToString();
			}
			set
			{
				ViewState["RangesCode"] = value;
			}
		}

		/// <summary>
		/// Kept in view state, so once a value comes from hdFromCEO it still applies on later
		/// postbacks where the hidden field is empty.
		/// </summary>
		protected bool IsFromCEO
		{
			get
			{
				return (ViewState["IsFromCEO"] != null) && bool.Parse(ViewState["IsFromCEO"].ToString());
			}
			set
			{
				ViewState["IsFromCEO"] = value;
			}
		}
		#endregion

		#region Event handler

		/// <summary>
		/// Sets localized headers for columns 1–5 only; column 0 is left unchanged. These indexes
		/// must match the ones that get SortExpression values in dgItemList_GetDataSource.
		/// </summary>
		private void InitialGrid()
		{//标题字段	
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009019027988");
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("后备类别", "009019029207");
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("可接替职位", "009019029208");
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("可接替职位所属组织单元", "009019029209");
			dgItemList.Columns[5].HeaderText = HRResource.GetResource("当前任职职位", "009019029210");
		}
		 
		/// <summary>
		/// Request values are re-read on every request, including postbacks. A non-empty UnitID or
		/// PositionID that is not valid GUID text makes the Guid constructor throw FormatException.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(EmployeeList));

			if (Request.Params["UnitID"] != null && Request.Params["UnitID"].ToString() != string.Empty)
			{
				this.UnitID = new Guid(Request.Params["UnitID"]);
			}

			if (Request.Params["PositionID"] != null && Request.Params["PositionID"].ToString() != string.Empty)
			{
				this.PositionID = new Guid(Request.Params["PositionID"]);
			}
           

            if (Request.Params["emname"] != null && Request.Params["emname"].ToString() != string.Empty)
			{
				m_key = Request.Params["emname"];
			}

            // The title cell spans 4 columns to match the four link cells per row that
            // IniDetailList creates.
            this.detailInfo.HorizontalAlign = HorizontalAlign.Center;
            this.detailInfo.Style.Add("WIDTH", "100%");
            this.detailInfo.Style.Add("BORDER-COLLAPSE", "collapse");
            this.detailInfo.CellPadding = 0;
            this.detailInfo.CellSpacing = 0;
            this.detailInfo.Attributes.Remove("border");
            this.detailInfo.Attributes.Add("border", "1");
            this.detailInfo.Attributes.Add("bordercolor", "#b0afab");
            this.detailInfo.CssClass = "content";
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();

            tc.ColumnSpan = 4;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tc.Text = HRResource.GetResource("后备人才详细资料维护", "009019029212");
            tr.Cells.Add(tc);
            this.detailInfo.Rows.Add(tr);


            // Headers, sorting, the search box and the first bind happen only on the initial GET.
            // DataBind raises GetDataSource, which supplies the rows.
            if (!IsPostBack)
            {
				InitialGrid();

                this.dgItemList.AutoSort = true;
                this.dgItemList.ShowSearchTextBox = true;

                this.dgItemList.DataBind();
            }

            
            // The user is found by the authenticated identity name. This must come before
            // IniDetailList, which reads _user.Owner.
            String strUserName = HttpContext.Current.User.Identity.Name;
            _user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(strUserName);
            IniDetailList();
        }

        /// <summary>
        /// Picks one source by priority. For example, if hdMultiSearchResults has a value and
        /// UnitID is also set, only the multi-search query runs. If nothing applies, it returns a
        /// new DataTable with no columns or rows.
        /// </summary>
        protected DataTable GetDatasource()
        {
            DataTable dt = new DataTable();

            if (hdMultiSearchResults.Value != null && hdMultiSearchResults.Value != string.Empty)
            {
                dt = this.GetQueryResults();
            }
            else
            {
                if (hdReservedType.Value != null && hdReservedType.Value != string.Empty)
                {
                    dt = this.GetQueryTypeResults();
                }
                else
                {
                    if (UnitID != Guid.Empty)
                    {
                        dt = MothballManpower.GetReserveListByUnitID(UnitID);
                    }
                    else if (PositionID != Guid.Empty)
                    {
                        dt = MothballManpower.GetReserveListByPositionID(PositionID);
                    }
                }
            }

            return dt;
        }

		/// <summary>
		/// Hands the raw hidden-field string to the facade, so its format must be what
		/// GetReservedListByEmIDs expects.
		/// </summary>
		protected DataTable GetQueryResults()
		{
			DataTable dt = null;

			dt = MothballManpower.GetReservedListByEmIDs(hdMultiSearchResults.Value); 
		
			return dt;
		}

		/// <summary>
		/// Picks the function code used for the permission check: a default one, or a different one
		/// when IsFromCEO is true. The ranges returned for that code limit which reserve-type rows
		/// come back.
		/// </summary>
		protected DataTable GetQueryTypeResults()
		{
			DataTable dt = null; 
			string strFunctionCode = "31C1E18F-021B-45DF-AE0B-DB9D612139A6";

			// IsFromCEO changes only when the hidden field has a value, so a value set earlier
			// stays in effect.
			if (hdFromCEO.Value != null && hdFromCEO.Value != string.Empty)
			{
				this.IsFromCEO = bool.Parse(hdFromCEO.Value);
			}

			if (this.IsFromCEO)
			{
				strFunctionCode = "1D03ACAE-C2D5-4D4A-B3ED-00AE1E72402C";
			}

			rangs = WebUtils.GetUserPermissionRanges(new Guid(strFunctionCode));

			dt = MothballManpower.GetReservedListByReservedTypes(hdReservedType.Value, rangs);

			return dt;
		}

        /// <summary>
        /// Runs on every grid bind. It fills in sort columns, turns the grid's search keyword into
        /// a filter expression, then sets the data source and key field.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
           
            KDGrid dg;
           	DataTable dt = GetDatasource();
            // Sort expressions are set only when there are rows.
            if (dt != null && dt.Rows.Count >0)
            {
             
                    //排序字段
                dgItemList.Columns[1].SortExpression = "EmployeeName";
                dgItemList.Columns[2].SortExpression = "TypeName";
                dgItemList.Columns[3].SortExpression = "RelayPositionName";
                dgItemList.Columns[4].SortExpression = "UnitName";
                dgItemList.Columns[5].SortExpression = "CurrPositionName";
            }
            dg = (KDGrid)sender;
            String searchKey = "";
            searchKey = (dgItemList.SearchKeyword == "" ? "" :dgItemList.SearchKeyword);

            // Doubles single quotes so the keyword stays inside the quoted pattern. Example:
            // O'Neil becomes O''Neil.
            searchKey = searchKey.Replace("'", "''");
            // Builds a filter that matches the keyword anywhere in any of the five columns.
            // Example: "Li" gives "EmployeeName like'%Li%' or TypeName like'%Li%' or …" through
            // CurrPositionName.
            searchKey = (searchKey == "" ? "" : "EmployeeName like'%" + searchKey + "%' or TypeName like'%" + searchKey + "%' or RelayPositionName like'%" + searchKey + "%' or UnitName like'%" + searchKey + "%' or CurrPositionName like'%" + searchKey + "%'");

            if (dt != null && dt.Rows.Count > 0)
            {
                // search and sort
                dgItemList.SearchKeyword = searchKey;
                //无记录时  不能排序  否则出现刷新问题。
                
            }
            else
            {
                // With no rows, the keyword is cleared instead of being turned into a filter.
                dgItemList.SearchKeyword = "";
              
                
            }
            // A null table leaves the grid's earlier DataSource in place. Any error while
            // assigning the table is replaced by a generic exception, and the original exception
            // is dropped.
            if (dt != null)
            {
                try
                {
                    dg.DataSource = dt;
                }
                catch (Exception)
                {
                    throw (new Exception("dgItemList_GetDataSource is error!"));
                }
            }
            // Every source table must have an EM_ID column, because it is used as the grid's row
            // key.
            dg.DataKeyField = "EM_ID";
        }
        
        #endregion

        /// <summary>
        /// Rebinding runs GetDataSource again, so it uses whatever values the hidden fields hold on
        /// this postback.
        /// </summary>
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            this.dgItemList.DataBind();
        }



        /// <summary>
        /// Adds one link cell per detail table to detailInfo, four per row. Which tables appear
        /// depends on the EmpDataRight system parameter and the user's admin type.
        /// </summary>
        private void IniDetailList()
        {
            Guid Category = new Guid("7E3E6B30-4064-45D7-BD2A-A644D01E4781");
            DataTable IndexHTable = new DataTable();
            IndexHTable.Columns.Add(new DataColumn("text", typeof(string)));
            IndexHTable.Columns.Add(new DataColumn("value", typeof(string)));

            TableFactory TABF = new TableFactory();
            DataTable dt;

            //若启用了 基础资料——系统管理参数——人员数据权限   非管理员登陆时查询权限范围表（与用户关联）

            bool isSymparam = false;
            // The parameter counts as on only when its first row's FValue, trimmed and
            // lower-cased, equals "1".
            DataTable systemdt = BaseInfo.GetSysParamValue("EmpDataRight");
            if (systemdt != null && systemdt.Rows.Count > 0)
            {
                isSymparam = systemdt.Rows[0]["FValue"].ToString().ToLower().Trim() == "1";

            }

            // Only non-admin users get the owner-specific list, and only while the parameter is
            // on. A user without an Owner returns early, so no link rows are added.
            if (isSymparam == true && SysManager.GetAdminType(Context.User.Identity.Name) == SysAdminType.None)
            {

                if (_user.Owner == null) return;
                dt = TABF.GetReservedRightTables(_user.Owner.ID);

            }
            else
            {
                dt = TABF.GetTablesByCategoryID(Category);

            }

            // Adds one fixed entry to whichever list was loaded, using the same GUID for ID and
            // tableid. The table must have ID, sys_table_name, name, tableid and rightType
            // columns.
            DataRow dr = dt.NewRow();
            Guid trid = new Guid("B35ED66B-0687-46FE-9933-1E85367EE354");
            dr["ID"] = trid;
            dr["sys_table_name"] = "HM_EM_CriticalIncident";
            dr["name"] = HRResource.GetResource("关键事件记录", "009019029216");
            dr["tableid"] = trid;
            dr["rightType"] = 2;
            dt.Rows.Add(dr);

            // ft is the next column position, 0–3. Case 0 starts a new row and case 3 closes it
            // and resets to 0. Example: six entries give one row of four cells and one of two.
            int ft = 0;
            TableRow tr = new TableRow();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    string strName = row["Name"].ToString();
                    string strTableid = row["ID"].ToString();

                    // The ID is upper-cased before the comparison, so the letter case of the GUID
                    // text does not matter.
                    if (strTableid.ToUpper() == "AD248BA8-2428-435C-A966-DDA67B3CEF11")
                    {
                        hasReservedRight = "1";
                    }

                    switch (ft)
                    {
                        case 0:
                            tr = new TableRow();
                            HtmlAnchor ha = new HtmlAnchor();
                            TableCell tc = new TableCell();
                            tc.ForeColor = System.Drawing.Color.DarkBlue;
                            tc.BackColor = System.Drawing.Color.FromName("#f9faf3");
                            tc.Style.Add("WIDTH", "136px");
                            tc.Style.Add("CURSOR", "hand");
                            tc.Style.Add("TEXT-DECORATION", "underline");
                            // The table ID is placed inside single quotes in a call to the
                            // client-side function showDetailInfo.
                            ha.Attributes.Add("onclick", "showDetailInfo('" + strTableid + "');");
                            ha.InnerText = strName;
                            tc.Controls.Add(ha);
                            tr.Cells.Add(tc);
                            ft++;
                            break;

                        case 1:
                            ha = new HtmlAnchor();
                            TableCell tc1 = new TableCell();
                            tc1.ForeColor = System.Drawing.Color.DarkBlue;
                            tc1.BackColor = System.Drawing.Color.FromName("#f9faf3");
                            tc1.Style.Add("WIDTH", "136px");
                            tc1.Style.Add("CURSOR", "hand");
                            tc1.Style.Add("TEXT-DECORATION", "underline");
                            ha.Attributes.Add("onclick", "showDetailInfo('" + strTableid + "');");
                            ha.InnerText = strName;
                            tc1.Controls.Add(ha);
                            tr.Cells.Add(tc1);
                            ft++;
                            break;
                        case 2:
                            ha = new HtmlAnchor();
                            TableCell tc2 = new TableCell();
                            tc2.ForeColor = System.Drawing.Color.DarkBlue;
                            tc2.BackColor = System.Drawing.Color.FromName("#f9faf3");
                            tc2.Style.Add("WIDTH", "136px");
                            tc2.Style.Add("CURSOR", "hand");
                            tc2.Style.Add("TEXT-DECORATION", "underline");
                            ha.Attributes.Add("onclick", "showDetailInfo('" + strTableid + "');");
                            ha.InnerText = strName;
                            tc2.Controls.Add(ha);
                            tr.Cells.Add(tc2);
                            ft++;
                            break;
                        case 3:
                            ha = new HtmlAnchor();
                            TableCell tc3 = new TableCell();
                            tc3.ForeColor = System.Drawing.Color.DarkBlue;
                            tc3.BackColor = System.Drawing.Color.FromName("#f9faf3");
                            tc3.Style.Add("WIDTH", "136px");
                            tc3.Style.Add("CURSOR", "hand");
                            tc3.Style.Add("TEXT-DECORATION", "underline");
                            ha.Attributes.Add("onclick", "showDetailInfo('" + strTableid + "');");
                            ha.InnerText = strName;
                            tc3.Controls.Add(ha);
                            tr.Cells.Add(tc3);
                            this.detailInfo.Rows.Add(tr);
                            ft = 0;
                            break;

                    }
                    // After a cell is placed at positions 0–2, the row is added to detailInfo, so
                    // a last row with fewer than four cells still shows.
                    if (ft != 0) this.detailInfo.Rows.Add(tr);
                }
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The event handlers are attached before base.OnInit, so Page_Load is registered before
        /// the Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
        }
        #endregion
    }
}
