/*
 * Shows the signed-in user's own pay history, or fund history when the tabType request value is
 * not "pay", in an HRPrint ledger. Page_Load resolves the current user and owning employee on
 * every request, and on the first load checks the dog and binds; the filter link button rebinds.
 * Data_Bind gets a table from GetDataSource. GetDataSource builds a select list and a condition
 * through GetSchemeString, using the session filter or else the user's default filter scheme, and
 * queries the HRPay facade; on failure it emits an error-dialog script and returns null. Data_Bind
 * can then drop numeric columns that hold only zeros or nulls and builds the header, field and
 * width strings from the remaining column names.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.DataAccess;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.HrPay
{
	/// <summary>
	/// Page that binds the personal pay or fund history of the signed-in user's own employee
	/// record.
	/// </summary>
	public class PersonalPayHistoryInfo : KDBasePage
	{
        /// <summary>
        /// Ledger control that Data_Bind fills with the table and its header, field and width
        /// strings.
        /// </summary>
        protected HRPrint myLedger;
        protected HtmlInputHidden hdType;
        /// <summary>
        /// Set on every request to the current user's owner employee ID, or empty when the user has
        /// no owner.
        /// </summary>
        protected HtmlInputHidden hdEmpId;
        protected HtmlInputHidden hdFilter;
        protected Literal ltscript;
        /// <summary>
        /// Assigned in Page_Load on every request; because Load runs before postback events,
        /// lbFilter_Click can rely on it through Data_Bind.
        /// </summary>
        private Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User CurrentUser;
        protected LinkButton lbFilter;

        /// <summary>
        /// 从TabType中取出要查询的是个人薪资（Pay）还是个人基金（Fund）记录
        /// </summary>
        public string TabType
        {
            // Returns an empty string when unset; GetDataSource and GetSchemeString treat any
            // value other than "pay" as the fund tab.
            get
            {
                if (ViewState["TabType"] != null)
                    return ViewState["TabType"].ToString();
                return "";
            }
            set
            {
                ViewState["TabType"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 切换语言脚本
            base.PrepareResources(typeof(PersonalPayHistoryInfo));
			// The log ID is passed to LogEnd at the end of Page_Load; the early return after a
			// failed dog check skips LogEnd.
			int iLogId = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name);
            // The same owner ID is read again in GetDataSource; when it is empty, new Guid("") in
            // GetSchemeString throws and the catch in GetDataSource shows the error dialog.
            this.hdEmpId.Value = (CurrentUser.Owner != null ? CurrentUser.Owner.ID.ToString() : "");       //  本人ID

            // Re-read on every request, so a missing or empty tabType always means "pay".
            TabType = Request["tabType"] == null || Request["tabType"] == "" ? "pay" : Request["tabType"];

            if (!IsPostBack)
			{
                // Uses "gr" as the user type when the session has no UserGroupType.
                string userType = "gr";
                if (Session["UserGroupType"] != null)
                    userType = Session["UserGroupType"].ToString();
                    
				try
				{
					// CheckDog signals failure by throwing; the catch redirects to the error page
					// and returns before any data is bound.
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(userType);              // 只有高级版才能使用
				}
				catch (Exception ex)
				{
					KDBasePage.RedirectErrorPage(this, ex);
					return;
				}

				// Binds only on the first load; later postbacks rebind only through
				// lbFilter_Click.
				Data_Bind();
			}
			Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(iLogId, 0);
		}

        /// <summary>
        /// 标题、数据显示
        /// </summary>
		private void Data_Bind()
		{
            HRPrint HistoryTable = this.myLedger;

            DataTable dt = new DataTable();
            dt = GetDataSource();

            // A null table means GetDataSource failed. The placeholder table has the three key
            // columns and one blank row, so at least three columns reach the header code below,
            // whose Substring calls would throw on an empty string.
            if (dt == null)
            {
                DataTable dtEmpty = new DataTable();
                dtEmpty.Columns.Add(new DataColumn(HRResource.GetResource("年度", "009019032775"), typeof(string)));
                dtEmpty.Columns.Add(new DataColumn(HRResource.GetResource("期间", "009019032776"), typeof(string)));
                dtEmpty.Columns.Add(new DataColumn(HRResource.GetResource("次数", "009019032777"), typeof(string)));
                DataRow dr = dtEmpty.NewRow();
                dr[0] = "";
                dr[1] = "";
                dr[2] = "";
                dtEmpty.Rows.Add(dr);
                dt = dtEmpty;
            }

            //处理列不显示空数据
            bool IsHideZero = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PAItem.HRViewDataNotShowZero();
            // When the system setting hides zero data, numeric columns with no non-zero value are
            // removed.
            if (IsHideZero)
            {
                string coltype = "";
                string colname = "";
                int allColCount = dt.Columns.Count;
                DataRow[] drarrs = new DataRow[0];
                string SearchStr = "";
                string colaStr = "";

                for (int ij1 = 0; ij1 < allColCount; ij1++)
                {
                    coltype = dt.Columns[ij1].DataType.ToString();
                    colname = dt.Columns[ij1].ColumnName;

                    // The year, period and count columns, matched by their localized names, are
                    // never removed.
                    if (colname != "" && colname != HRResource.GetResource("年度", "009019032775") && colname != HRResource.GetResource("期间", "009019032776") && colname != HRResource.GetResource("次数", "009019032777"))
                    {
                        // Only Decimal, Int32, Double and Single columns are tested; any other
                        // type leaves SearchStr empty, and that column is kept.
                        if (coltype == "System.Decimal" || coltype == "System.Int32" || coltype == "System.Double" || coltype == "System.Single")
                        {
                            // ISNULL counts nulls as 0. For example, a Decimal column holding 0,
                            // null and 0 matches no rows, so its name is queued for removal.
                            SearchStr = "ISNULL([" + colname + "],0) <> 0 ";
                        }

                        if (SearchStr != "")
                        {
                            drarrs = dt.Select(SearchStr);
                            if (drarrs.Length == 0)
                                colaStr = colaStr + colname + "|";
                        }
                        // Reset so that a non-numeric column after a numeric one does not reuse
                        // the previous filter.
                        SearchStr = "";
                    }
                }

                // Columns are removed only after the scan, because removing them inside the loop
                // would shift the indexes counted in allColCount; the empty entry after the last
                // "|" is skipped.
                string[] delrows = colaStr.Split('|');
                for (int il3 = 0; il3 < delrows.Length; il3++)
                {
                    if (delrows[il3] != "")
                    {
                        dt.Columns.Remove(delrows[il3]);
                    }
                }
            }

			HistoryTable.DataSource = dt;
			bool IsEn = false;
			// English pages use 10 width units per character of the column name and other cultures
			// use 20, so a four-character name gets 40 or 80.
			if (base.CultureName.ToLower()=="en")
				IsEn =true;

			string headtext = "";
			string widthtext = "";
			int colNum = dt.Columns.Count;
			for (int ij = 0; ij < colNum; ij++)
			{
				// Builds "A|B|C|" with a trailing separator; HeaderText keeps it, while FieldText
				// and ItemWidthText have the last character cut off.
				headtext += dt.Columns[ij].ColumnName;
				headtext +="|";
				if (IsEn)
				{
					widthtext += (dt.Columns[ij].ColumnName.Length * 10).ToString();
				}
				else
				{
					widthtext += (dt.Columns[ij].ColumnName.Length * 20).ToString();
				}
				widthtext +="|";
			}

            HistoryTable.HideColsCount = 3;
            HistoryTable.ShowOrder = true;
            HistoryTable.HeaderText = headtext;
            HistoryTable.FieldText = headtext.Substring(0,headtext.Length-1);
            HistoryTable.ItemWidthText = widthtext.Substring(0,widthtext.Length-1);
        }
		
		#region 得到数据记录
        /// <summary>
        /// 得到数据记录
        /// </summary>
		private DataTable GetDataSource()
		{
            DataTable dt;
            // Empty when the user has no owner employee; both queries receive this string as is.
            String EmpID = (CurrentUser.Owner != null ? CurrentUser.Owner.ID.ToString() : "");
            string strSelect = "";
            string condition = "";
            string le = "";
            try
            {
                // Called inside the try, so failures while resolving the scheme also end in the
                // error dialog below.
                GetSchemeString(EmpID, out strSelect, out condition);
                if (TabType == "pay")
                {
                    dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HRPay.GetPersonalPayData(EmpID, strSelect, condition);
                }
                else
                {
                    int cls = 0;
                    // A missing or empty kdPaTypeClsID cookie leaves cls at 0; a non-numeric value
                    // makes int.Parse throw, which the catch handles.
                    if (Request.Cookies["kdPaTypeClsID"] != null && Request.Cookies["kdPaTypeClsID"].Value != "")
                    {
                        cls = int.Parse(Request.Cookies["kdPaTypeClsID"].Value);
                    }

                    // The fund query receives only the condition; the select list built above is
                    // not passed.
                    dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HRPay.GetPersonalFundData(EmpID, cls, condition);
                }
                return dt;
            }
            catch (Exception exp)
            {
                // Both the localized message and the exception text are URL-encoded and joined
                // with "~" into the ErrMsg parameter of the dialog URL.
                string showHRErr = "";
                if (TabType == "pay")
                    le = Server.UrlEncode(HRResource.GetResource("查看薪资记录失败或当前系统设置不能查看薪资数据！", "009019032772"));
                else
                    le = Server.UrlEncode(HRResource.GetResource("查看基金记录失败或当前系统设置不能查看基金数据！", "009019032773"));

                showHRErr = le;
                string descHRErr = Server.UrlEncode(exp.Message);
                string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + showHRErr + "~" + descHRErr;

                ltscript.Text = "MsgWindow(\"" + url + "\",'" + HRResource.GetResource("查看失败", "009019032774") + "');";

                // Null tells Data_Bind to substitute its placeholder table.
                return null;
            }
        }

        /// <summary>
        /// 取得查询方案
        /// </summary>
        /// <param name="EmpID">个人</param>
        /// <param name="selectString">选择字段</param>
        /// <param name="advanceString">查询条件</param>
        private void GetSchemeString(string EmpID, out string selectString, out string advanceString)
        {
            // Both out values start empty so every path assigns them.
            selectString = "";
            advanceString = "";

            string filter = "", filtertype = "";
            if (TabType == "pay")
            {
                filtertype = "PersonalPayQuery";
                // The pay and fund tabs keep separate session filters.
                filter = this.Session["PersonalPayFilter"] == null ? "" : this.Session["PersonalPayFilter"].ToString();
            }
            else
            {
                filtertype = "PersonalFundQuery";
                filter = this.Session["PersonalFundFilter"] == null ? "" : this.Session["PersonalFundFilter"].ToString();
            }

            // Without a session filter, the first Default scheme saved by the employee's user for
            // this query type supplies the select list and condition.
            if (filter == "")
            {
                Employee emp = new Employee(new Guid(EmpID));

                ArrayList fSchList = FilterSchema.ListByUser(emp.userID, filtertype);
                for (int i = 0; i < fSchList.Count; i++)
                {
                    FilterSchema fSchema = (FilterSchema)fSchList[i];
                    if (fSchema.SchemeType == FilterSchemeType.Default)
                    {
                        selectString = fSchema.Projects;
                        advanceString = fSchema.HighLevels;

                        break;
                    }
                }

                if (selectString != "")
                {
                    // Projects entries are separated by "~" and their fields by ","; only entries
                    // with more than three fields count, and each contributes its second field, so
                    // "a,b,c,d~e,f" becomes "b".
                    string[] strProjects = selectString.Split('~');
                    selectString = "";
                    for (int sp = 0; sp < strProjects.Length; sp++)
                    {
                        string[] strFields = strProjects[sp].Split(',');
                        if (strFields.Length > 3)
                        {
                            if (selectString != "")
                                selectString += ",";
                            selectString += strFields[1];
                        }
                    }
                }
            }
            else
            {
                // The session filter is "$"-separated, with the select list in part 0 and the
                // condition in part 3, so it needs at least four parts.
                string[] strs = filter.Split('$');
                selectString = strs[0].Trim();
                advanceString = strs[3].Trim();

                //处理拆分高级过滤条件为高级查询可识别
                if (selectString != "")
                {
                    string[] strsqill = selectString.Split(',');
                    string nnsqr = "";
                    selectString = "";
                    for (int sp = 0; sp < strsqill.Length; sp++)
                    {
                        // Each select item is cut at " AS " and stripped of its table prefix, so
                        // "t.FAmount AS Amount" becomes "FAmount"; an item without a "." is kept
                        // whole because IndexOf returns -1.
                        nnsqr = strsqill[sp].Replace(" AS ", "|");
                        string[] strnn = nnsqr.Split('|');
                        string strnmsql = strnn[0].Substring(strnn[0].IndexOf('.') + 1);
                        if (selectString != "")
                            selectString += ",";
                        selectString += strnmsql;
                    }
                }
            }

            // When neither source gives a condition, the period range from PAItem.GetPeriodRange
            // for EmployeeID is used.
            if (advanceString == "")
                advanceString = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PAItem.GetPeriodRange(new Guid(EmployeeID));
        }
        #endregion

        /// <summary>
        /// 按过滤条件查询记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbFilter_Click(object sender, EventArgs e)
        {
            // Rebinds with whatever filter the session now holds; CurrentUser and TabType were
            // already refreshed in Page_Load.
            Data_Bind();
        }

		#region Web 窗体设计器生成的代码
        /// 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Besides wiring the Load and filter Click handlers, it turns off response storing with
		/// no-store on every request.
		/// </summary>
		private void InitializeComponent()
		{   
            //解决脚本回退问题
            Response.Cache.SetNoStore();

			this.Load += new System.EventHandler(this.Page_Load);
            this.lbFilter.Click += new EventHandler(lbFilter_Click);
		}
		#endregion
	}
}
