/*
 * Builds and shows a report of employees' current work contracts in the HRPrint grid: by default
 * those about to expire, or those already expired when Request["Type"] is "YHTWYW". On first load
 * the page loads the permission range and, on a "simpleSearch" request, the user's default filter
 * scheme; BindGrid then has GetSqlString join SELECT, FROM, WHERE, unit-range, contract-category
 * and ORDER BY pieces into one SQL string. Two pieces of state are shared: the hidden field's
 * four-part filter "range|select|where|sort" and the SchemaSession saved under Request["Type"].
 * The select, join, where and sort builders read both. Rows are bound with widths computed per
 * column, and an empty or failed query binds a one-column empty grid plus an alert script.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Item = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Item;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// Desc：员工合同生效报表
    /// </summary>
    public class ContractOfEmployees : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase Banner;
        protected LinkButton lbnRefresh;
        protected HRPrint myLedger;
        protected HtmlInputHidden hdFilter;
        protected Literal ltscript;

        /// <summary>
        /// Taken from the query string only on the first load, so on every postback it is "" again;
        /// GetWhereSql and BindGrid both test it for "initial".
        /// </summary>
        protected string Condition = "";

        /// <summary>
        /// Holds the "total N records" text after a successful bind and is cleared when an empty
        /// grid is bound.
        /// </summary>
        protected string headInfo = "";

        /// <summary>
        /// Report title chosen in Page_Load from Request["Type"]; it also becomes the grid's Tag.
        /// </summary>
        private string m_title = "";

        /// <summary>
        /// Kept in view state across postbacks; returns an empty string until Page_Load stores the
        /// permission code.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                    return String.Empty;
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// Stored in view state as a Guid and parsed back from its string form; Guid.Empty when
        /// nothing has been stored yet.
        /// </summary>
        protected Guid PermissionString
        {
            get
            {
                if (ViewState["PermissionString"] != null)
                    return new Guid(ViewState["PermissionString"].ToString());
                return Guid.Empty;
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }

        /// <summary>
        /// Null unless something has stored a string; while null, GetSqlString builds the query
        /// afresh on every call.
        /// </summary>
        protected string SqlString
        {
            get
            {
                return (string)ViewState["SqlString"];
            }
            set
            {
                ViewState["SqlString"] = value;
            }
        }

        /// <summary>
        /// Returns an empty string both when nothing is stored and when the stored value is empty.
        /// </summary>
        protected string ContractID
        {
            get
            {
                if (ViewState["ContractID"] != null && ViewState["ContractID"].ToString() != string.Empty)
                    return ViewState["ContractID"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["ContractID"] = value;
            }
        }

        #region 页面初始化
        private void Page_Load(object sender, EventArgs e)
        {
            // Resources are prepared before any HRResource lookup below so that the titles and
            // messages resolve.
            PrepareResources(typeof(ContractOfEmployees));
            m_title = HRResource.GetResource("劳动合同即将到期报表", "009019031251");
            // Any Type other than "YHTWYW", including a missing one, keeps the "about to expire"
            // title.
            if (Request["Type"] != null && Request["Type"] == "YHTWYW")
            {
                m_title = HRResource.GetResource("劳动合同已经到期报表", "009019031252");
            }
            Banner.text = m_title;
            // Cleared on every request so that an alert script from an earlier request is not run
            // again after a postback.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Only the first request reads Condition; a "simpleSearch" value preloads the
                // user's default scheme into the hidden filter before the grid is first bound.
                Condition = Request["Condition"];
                //条件用它控制，开始为“simpleSearch”
                if (Condition == "simpleSearch")
                {
                    hdFilter.Value = GetPersonalDefaultSchema();
                }
                //报表权限
                PermissionString = new Guid("6D1E422D-4D00-4920-8DC1-5E41A9402BD7");
                Guid[] auths = new Guid[1];
                auths[0] = PermissionString;
                RangesCode = WebUtils.GetPermissionCode(auths);
                // Binding happens here only on the first load; later rebinds come from the refresh
                // button.
                BindGrid();
            }
            // Runs on every request, postbacks included, after any binding above.
            ContractBatchEdit.ClearSession();
        }
        #endregion

        #region Private Voids
        /// <summary>
        /// Runs the SQL from GetSqlString and binds either the rows or an empty grid. An empty SQL
        /// string (no leaf contract categories) skips the query, so dataTable stays null and the
        /// empty grid is shown.
        /// </summary>
        private void BindGrid()
        {
            DataTable dataTable = null;
            try
            {
                string sql = GetSqlString().Trim();
                if (sql != "")
                    DbUtils.RunSelectCommand(sql, out dataTable, new IDbDataParameter[0]);
                // The "no records" alert is suppressed only when Condition is "initial", whose
                // WHERE 1 = 2 is meant to return nothing; on postbacks Condition is "", so the
                // alert shows.
                if (dataTable == null || dataTable.Rows.Count == 0)
                    BindNullGrid(Condition != "initial");
                else
                    BindDataTableToGrid(dataTable);
            }
            catch (Exception ex)
            {
                // On any failure the empty grid is bound without the "no records" alert, and the
                // exception message is shown in its own alert instead.
                BindNullGrid(false);
                ltscript.Text = "alert(\"" + ex.Message + "\");";
            }
        }

        /// <summary>
        /// Binds a one-column table so the grid still renders a header. headerText "ID|" becomes
        /// FieldText "ID" and width "0|" becomes ItemWidthText "0", so the lone column has width 0.
        /// </summary>
        private void BindNullGrid(bool isAlert)
        {
            HRPrint m_PrintnessingGrid = this.myLedger;
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(String));
            m_PrintnessingGrid.DataSource = dt;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                CreateGridColumn(dt.Columns[i]);
            }
            headInfo = "";
            string headerText = "ID" + "|";
            string widthText = "0" + "|";
            m_PrintnessingGrid.HideColsCount = 2;
            // The row-number column is turned off for the empty grid and on for a filled one.
            m_PrintnessingGrid.ShowOrder = false;
            m_PrintnessingGrid.Tag = m_title;
            m_PrintnessingGrid.HeaderText = headerText;
            m_PrintnessingGrid.FieldText = headerText.Substring(0, headerText.Length - 1);
            m_PrintnessingGrid.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
            if (isAlert)
                ltscript.Text = "alert('" + HRResource.GetResource(" 没有查询到职员合同记录，请重新查询! ", "009019031230") + "');";
        }

        /// <summary>
        /// Binds the rows and builds "|"-separated header and width lists in column order.
        /// HeaderText keeps its trailing "|", while FieldText and ItemWidthText drop it.
        /// </summary>
        private void BindDataTableToGrid(DataTable dt)
        {
            HRPrint m_PrintnessingGrid = this.myLedger;
            m_PrintnessingGrid.DataSource = dt;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                CreateGridColumn(dt.Columns[i]);
            }
            // The count is the number of rows actually returned.
            headInfo = string.Format(HRResource.GetResource("总计 {0} 条记录", "009019031245"), dt.Rows.Count);
            string headerText = "";
            string widthText = "";
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                headerText += dt.Columns[i].ColumnName;
                headerText += "|";
                // Width is the column-name length times a factor: 40 for these four report fields,
                // 25 for the end-date field, 20 otherwise. A 4-character unit name gives 4 × 40 =
                // 160, and a 5-character other field gives 100.
                if (dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C") ||
                    dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("5C5420A1-CBC6-4263-AD63-0E801A3511A9") ||
                    dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("ECABC9C6-AB1B-4B7D-815F-46B2B4246C79") ||
                    dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("81C24485-280F-4304-BF9A-57ED47A5DA8F"))
                {
                    widthText += (dt.Columns[i].ColumnName.Length * 40).ToString();
                }
                else if (dt.Columns[i].ColumnName == "ID" || dt.Columns[i].ColumnName == "EM_ID")
                {
                    widthText += "0";
                }
                else if (dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("A9A85984-2C37-4222-B43E-7F2D63AFD086"))
                {
                    widthText += (dt.Columns[i].ColumnName.Length * 25).ToString();
                }
                else
                {
                    widthText += (dt.Columns[i].ColumnName.Length * 20).ToString();
                }
                widthText += "|";
            }
            m_PrintnessingGrid.HideColsCount = 2;
            m_PrintnessingGrid.ShowOrder = true;
            m_PrintnessingGrid.Tag = m_title;
            m_PrintnessingGrid.HeaderText = headerText;
            m_PrintnessingGrid.FieldText = headerText.Substring(0, headerText.Length - 1);
            m_PrintnessingGrid.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
        }

        /// <summary>
        /// 根据过滤条件，获取相应的SQL语句
        /// </summary>
        /// <returns></returns>
        private string GetSqlString()
        {
            // A string cached in view state is returned as is, skipping every builder below.
            if (SqlString != null)
                return SqlString;

            string rangeCode    = MakeRangeCode();
            string contractType = GetContractTypeInfo();

            // 合同类型为空，则返回
            if (contractType.Length == 0)
                return string.Empty;
            
            StringBuilder sb = new StringBuilder();
            string filterString = hdFilter.Value;
            string select = string.Empty;
            // With no filter, one of two fixed column lists is used; the aliases come from
            // ContractControlReport field names so that the grid headers match.
            if (filterString.Length == 0)
            {
                // The "YYXHT" list has a remaining-days column: DATEDIFF(DY, GETDATE(), EndDate)
                // gives 10 for a contract ending ten days from now and a negative number after the
                // end date.
                if (Request["Type"] == "YYXHT")
                {
                    select = "SELECT s__HM_Employees.EM_ID AS 'EM_ID'" +
                                   ", s__HM_EM_Contracts.ID AS 'ID'" +
                                   ", s__HM_Employees.Code AS '" + ContractControlReport.GetFieldName("E4CF25D5-BE8E-44F5-B171-73E938735E8A") + "'" +
                                   ", s__HM_Employees.Name AS '" + ContractControlReport.GetFieldName("CB25FACB-5849-47AB-8142-CDD91F1FA3A3") + "'" +
                                   ", s__HM_EM_WorkType.Name AS '" + ContractControlReport.GetFieldName("46AADBBE-A802-481F-8CBA-9230D4C64F16") + "'" +
                                   ", s__HM_EM_Contracts.SerialNo AS '" + ContractControlReport.GetFieldName("F17811E7-CB80-4633-A531-6BEADA0C45CA") + "'" +
                                   ", s__HM_EM_ContractInfo.Name AS '" + ContractControlReport.GetFieldName("81C24485-280F-4304-BF9A-57ED47A5DA8F") + "'" +
                                   ", s__HM_EM_Contracts.EndDate AS '" + ContractControlReport.GetFieldName("A9A85984-2C37-4222-B43E-7F2D63AFD086") + "'" +
                                   ", DATEDIFF(DY, GETDATE(), s__HM_EM_Contracts.EndDate) AS '" + HRResource.GetResource("剩余天数", "009019031249") + "'" +
                                   ", s__ORG_Unit.Name AS '" + ContractControlReport.GetFieldName("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C") + "'" +
                                   ", s__ORG_Position.Name AS '" + ContractControlReport.GetFieldName("5C5420A1-CBC6-4263-AD63-0E801A3511A9") + "'" +
                                   ", s__HM_Em_WorkInfo.EnterDate AS '" + ContractControlReport.GetFieldName("8762B980-A695-4C87-8BF3-B21060D8C920") + "'" +
                                   ", s__HM_Em_WorkInfo.ProbationTerm AS '" + ContractControlReport.GetFieldName("A47C6742-C819-4F83-8AF6-E59A7BF34BD9") + "'" +
                                   ", s__HM_Em_WorkInfo.InDueDate AS '" + ContractControlReport.GetFieldName("C5187708-EDE6-4130-94F1-558B980DC906") + "'";
                }
                else
                {
                    // The contract-status name column follows the current UI culture: "en" reads
                    // FName_EN, "zh-cht" reads FName_CHT, and any other culture reads FName.
                    string culture = HRResource.GetCultureInfo().Name.ToLower();
                    string strName = "FName";
                    if (culture == "en")
                        strName = "FName_EN";
                    else if (culture == "zh-cht")
                        strName = "FName_CHT";
                    // This list's overdue-days column is clamped at zero. A contract that ended 5
                    // days ago shows 5, and one ending in 3 days gives -3 from DATEDIFF, which the
                    // CASE turns into 0.
                    select = "SELECT s__HM_Employees.EM_ID AS 'EM_ID'" +
                                   ", s__HM_EM_Contracts.ID AS 'ID'" +
                                   ", s__HM_Employees.Code AS '" + ContractControlReport.GetFieldName("E4CF25D5-BE8E-44F5-B171-73E938735E8A") + "'" +
                                   ", s__HM_Employees.Name AS '" + ContractControlReport.GetFieldName("CB25FACB-5849-47AB-8142-CDD91F1FA3A3") + "'" +
                                   ", s__HM_EM_WorkType.Name AS '" + ContractControlReport.GetFieldName("46AADBBE-A802-481F-8CBA-9230D4C64F16") + "'" +
                                   ", s__HM_EM_Contracts.SerialNo AS '" + ContractControlReport.GetFieldName("F17811E7-CB80-4633-A531-6BEADA0C45CA") + "'" +
                                   ", s__HM_EM_ContractInfo.Name AS '" + ContractControlReport.GetFieldName("81C24485-280F-4304-BF9A-57ED47A5DA8F") + "'" +
                                   ", HR_Base_PublicCode1." + strName + " AS '" + ContractControlReport.GetFieldName("57FB7299-8A0A-4FAA-ABDF-AC9801EFBAD0") + "'" +
                                   ", s__HM_EM_Contracts.EndDate AS '" + ContractControlReport.GetFieldName("A9A85984-2C37-4222-B43E-7F2D63AFD086") + "'" +
                                   ", CASE WHEN DATEDIFF(DY, s__HM_EM_Contracts.EndDate, GETDATE()) > 0 THEN DATEDIFF(DY, s__HM_EM_Contracts.EndDate, GETDATE()) ELSE 0 END AS '" + HRResource.GetResource("超期天数", "009019031250") + "'" +
                                   ", s__ORG_Unit.Name AS '" + ContractControlReport.GetFieldName("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C") + "'" +
                                   ", s__ORG_Position.Name AS '" + ContractControlReport.GetFieldName("5C5420A1-CBC6-4263-AD63-0E801A3511A9") + "'" +
                                   ", s__HM_Em_WorkInfo.EnterDate AS '" + ContractControlReport.GetFieldName("8762B980-A695-4C87-8BF3-B21060D8C920") + "'" +
                                   ", s__HM_Em_WorkInfo.ProbationTerm AS '" + ContractControlReport.GetFieldName("A47C6742-C819-4F83-8AF6-E59A7BF34BD9") + "'" +
                                   ", s__HM_Em_WorkInfo.InDueDate AS '" + ContractControlReport.GetFieldName("C5187708-EDE6-4130-94F1-558B980DC906") + "'";
                }
            }
            else
                select = GetSelectSql(filterString);

            sb.Append(select);
            sb.Append(GetFromSql(filterString));
            sb.Append(GetWhereSql(filterString));
            sb.Append(rangeCode);	
            sb.Append(contractType);
            sb.Append(GetSortSql(filterString));
            return sb.ToString();
        }

        /// <summary>
        /// 获取个人默认选项
        /// </summary>
        private string GetPersonalDefaultSchema()
        {
            string strPersonalScheme = "";
            string whereString = "";
            string selectString = "";
            string sortString = "";
            string rangeString = "";
            string statisticsString = "";
            DataTable dt = FilterSchema.GetPersonalSchemeByType(WebUtils.CurrentUser.ID, Request["Type"], FilterSchemeType.Default);
            if (dt.Rows.Count > 0)
            {
                XmlDocument xmldoc = new XmlDocument();
                // Only the first returned scheme row is used.
                xmldoc.LoadXml(dt.Rows[0]["Content"].ToString());
                rangeString = SchemaConvert.GetSqlAdvance(xmldoc);
                selectString = SchemaConvert.GetSqlSelect(xmldoc);
                whereString = SchemaConvert.GetSqlWhere(xmldoc);
                sortString = SchemaConvert.GetSqlOrder(xmldoc);
                statisticsString = SchemaConvert.GetSqlStatMode(xmldoc);
                SchemaSession schemaSession = new SchemaSession();
                schemaSession.SchemaContent = xmldoc;
                schemaSession.SqlSelect = selectString;
                schemaSession.SqlWhere = whereString;
                schemaSession.SqlOrder = sortString;
                schemaSession.SqlWhereAdvance = rangeString;
                schemaSession.SqlStatistic = statisticsString;
                SchemaSessionFactory.Instance.SaveSchemaSession(Request["Type"], schemaSession);
                // The four parts are joined with "|". The builders only check that the filter
                // splits into four parts, and they take the SQL itself from the session, except
                // that the range part is parsed again with "~".
                strPersonalScheme = rangeString + "|" + selectString + "|" + whereString + "|" + sortString;
            }
            return strPersonalScheme;
        }

        /// <summary>
        /// MakeRangeCode
        /// </summary>
        /// <returns></returns>
        private string MakeRangeCode()
        {
            string reportPermission = "6D1E422D-4D00-4920-8DC1-5E41A9402BD7";
            string[] userRanges = WebUtils.GetUserPermissionRanges(new Guid(reportPermission));
            string rangeCode = "";
            for (int i = 0; i < userRanges.Length; i++)
            {
                if (i == 0)
                    rangeCode = " AND (";
                else
                    rangeCode += " OR ";
                rangeCode += " ( s__ORG_Unit.Code Like '" + userRanges[i] + "%') ";
            }
            if (rangeCode != "")
                rangeCode += ")";
            else
                rangeCode = " AND (1=2)";
            return rangeCode;
        }

        /// <summary>
        /// Builds a BoundColumn for each non-Guid column, with header and data field both set to
        /// the column name and wrapping turned off.
        /// </summary>
        private void CreateGridColumn(DataColumn column)
        {
            if (column.DataType != typeof(Guid))
            {
                BoundColumn field = new BoundColumn();
                field.HeaderText = column.ColumnName;
                field.DataField = column.ColumnName;
                field.ItemStyle.Wrap = false;
            }
        }

        /// <summary>
        /// Doubles single quotes so that a value can sit inside a quoted SQL literal: a'b becomes
        /// a''b. Null is returned unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
                return value;
            return value.Replace("'", "''");
        }

        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit so that the Load handler is in place when
            // the Load event fires.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnRefresh.Click += new EventHandler(this.lbnRefresh_OnClick);
        }
        #endregion

        /// <summary>
        /// Rebinds with the current hidden filter. Condition is "" on a postback, so an empty
        /// result shows the "no records" alert.
        /// </summary>
        private void lbnRefresh_OnClick(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Returns the session's select list, prefixed with EM_ID and ID, when the filter splits
        /// into exactly four "|" parts. An empty saved list becomes "*". Any other filter shape
        /// returns "".
        /// </summary>
        private string GetSelectSql(string data)
        {
            string select_Str = "";
            string info = "";

            string infoStr = data;
            string[] var = infoStr.Split('|');

            if (var.Length == 4)
            {
                SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                info = schemaSession != null ? (schemaSession.SqlSelect ?? "") : "";
                if (info == "")
                    select_Str = "*";
                else
                    select_Str = info;
                // The placeholder column s__HM_EM_Data.OverDays becomes a real expression. For
                // "YHTWYW" it is days past the end date, with NULL while the contract has not
                // ended; otherwise it is days remaining until the end date.
                if (Request["Type"] == "YHTWYW")
                {
                    select_Str = select_Str.Replace("s__HM_EM_Data.OverDays", "CASE WHEN DATEDIFF(DY, s__HM_EM_Contracts.EndDate, GETDATE()) > 0 THEN DATEDIFF(DY, s__HM_EM_Contracts.EndDate, GETDATE()) ELSE NULL END");
                }
                else
                    select_Str = select_Str.Replace("s__HM_EM_Data.OverDays", "DATEDIFF(DY, GETDATE(), s__HM_EM_Contracts.EndDate) ");
            }
            if (select_Str == "")
                return "";
            return "SELECT s__HM_Employees.EM_ID AS 'EM_ID',s__HM_EM_Contracts.ID AS 'ID', " + select_Str;
        }

        /// <summary>
        /// Returns the fixed FROM clause with all standard joins, then the service-year derived
        /// table C, then joins for any extra tables named in the saved scheme. The aliases here are
        /// the ones the select, where and sort fragments refer to.
        /// </summary>
        private string GetFromSql(string data)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\r\nFROM HM_EM_Contracts s__HM_EM_Contracts");
            sb.Append("\r\nLEFT JOIN HM_EM_ContractInfo s__HM_EM_ContractInfo ON s__HM_EM_ContractInfo.ContractID=s__HM_EM_Contracts.ContractID");
            sb.Append("\r\nLEFT JOIN HM_Employees s__HM_Employees ON s__HM_EM_Contracts.EM_ID = s__HM_Employees.EM_ID ");
            sb.Append("\r\nLEFT JOIN HM_Employees HM_Employees1 ON s__HM_EM_Contracts.A_DelegatePerson = HM_Employees1.EM_ID ");
            sb.Append("\r\nLEFT JOIN HM_EmployeesAddInfo s__HM_EmployeesAddInfo ON s__HM_Employees.EM_ID = s__HM_EmployeesAddInfo.EM_ID ");
            sb.Append("\r\nLEFT JOIN HM_EM_SkillInfo s__HM_EM_SkillInfo ON s__HM_Employees.EM_ID = s__HM_EM_SkillInfo.EM_ID AND s__HM_EM_SkillInfo.IsDefaultSingletonValue = 1 ");
            sb.Append("\r\nLEFT JOIN HM_EM_WorkInfo s__HM_EM_WorkInfo ON s__HM_EM_WorkInfo.EM_ID = s__HM_Employees.EM_ID ");
            sb.Append("\r\nLEFT JOIN HM_EM_WorkAddInfo s__HM_EM_WorkAddInfo ON s__HM_EM_WorkAddInfo.EM_ID = s__HM_EM_WorkInfo.EM_ID ");
            sb.Append("\r\nLEFT JOIN HM_EM_WorkType s__HM_EM_WorkType ON s__HM_EM_WorkType.ID = s__HM_Em_WorkInfo.Type_");
            sb.Append("\r\nLEFT JOIN ORG_JobClass s__ORG_JobClass ON s__ORG_JobClass.ID=s__HM_Em_WorkInfo.GradeID");
            sb.Append("\r\nLEFT JOIN ORG_Job s__ORG_Job ON s__ORG_Job.ID = s__ORG_JobClass.JobID");
            sb.Append("\r\nLEFT JOIN ORG_Position_Employee s__ORG_Position_Employee ON s__ORG_Position_Employee.EmID = s__HM_Employees.EM_ID ");
            sb.Append("\r\nLEFT JOIN ORG_Position s__ORG_Position ON s__ORG_Position.ID = s__ORG_Position_Employee.PositionID ");
            sb.Append("\r\nLEFT JOIN ORG_Unit s__ORG_Unit ON s__ORG_Unit.ID = s__ORG_Position.UnitID ");
            sb.Append("\r\nLEFT JOIN ORG_Unit s__OrgUnitA ON s__OrgUnitA.ID = s__HM_EM_Contracts.A_UnitID");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode s__HR_Base_PublicCode ON s__HR_Base_PublicCode.FID = s__HM_EmployeesAddInfo.FCostCenterID");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode HR_Base_PublicCode1 ON HR_Base_PublicCode1.FID = s__HM_EM_Contracts.ContractStatus AND HR_Base_PublicCode1.FCategoryTypeID='1888163F-3B70-4DFE-A1C4-E0545E5991FC'");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc ON s__hbpc.FID = s__HM_EM_Contracts.FWorkContractType AND s__hbpc.FCategoryTypeID='25ABC484-EAD2-4A88-A7F0-A11A30B760B1'");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc1 ON s__hbpc1.FID = s__HM_EM_Contracts.FEndWorkContractReason AND s__hbpc1.FCategoryTypeID IN ('A4319E72-21C2-406f-9B68-57100FDA708F', '4995AE05-A93F-4a1e-84B6-F8CCDC557C93')");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc2 ON s__hbpc2.FEnum = s__HM_Em_WorkInfo.FIsReserved AND s__hbpc2.FCategoryTypeID='36923DC7-D782-4A8E-AB5E-BB97F80D069B'");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc3 ON s__hbpc3.FEnum = s__HM_Em_WorkInfo.FIsReview AND s__hbpc3.FCategoryTypeID='36923DC7-D782-4A8E-AB5E-BB97F80D069B'");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc4 ON s__hbpc4.FID = s__HM_EmployeesAddInfo.WorkAddress AND s__hbpc4.FCategoryTypeID='58E7EF4A-FEA1-4242-866B-F8F341F718CF'");
            sb.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc5 ON s__hbpc5.FID = s__HM_EmployeesAddInfo.OtherUnit AND s__hbpc5.FCategoryTypeID='8BC4238B-6F41-4B69-8510-95B63F687FE2'");
            sb.Append("\r\nLEFT JOIN HR_Base_Item s__HR_Base_Item ON s__HR_Base_Item.FItemID=s__HM_EM_ContractInfo.CategoryID");

            string exLeftString = null;
            string queryType = "";

            // Service years are measured up to now unless the filter's range part gives a date in
            // its fifth "~" field.
            DateTime selectDate = DateTime.Now;

            string infoStr = data;
            string[] var = infoStr.Split('|');
            if (var.Length == 4)
            {
                queryType = var[0];
                string[] selectVar = queryType.Split('~');
                // The range part must split into exactly eight "~" fields for the date to be read;
                // field 4 is parsed with DateTime.Parse.
                if (selectVar.Length == 8)
                {
                    if (selectVar[4] != "")
                    {
                        selectDate = DateTime.Parse(selectVar[4]);
                    }
                }
            }

            //计算 公司、集团、部门 服务年限表exLeftString
            exLeftString = "(SELECT  A.EM_ID,CASE WHEN datediff(DY,A.enterdate,'" + selectDate + "') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.enterdate,'" + selectDate + "')/365.25) END As \r\n" +
                        "\t\t\t\t\t\tServiceYear,CASE WHEN datediff(DY,A.ReJoinGroupDate,'" + selectDate + "') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.ReJoinGroupDate,'" + selectDate + "')/365.25) END As GroupServiceYear,\r\n" +
                        "CASE WHEN datediff(DY,A.EnterDeptDate,'" + selectDate + "') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.EnterDeptDate,'" + selectDate + "')/365.25) END As DeptServiceYear \r\n" +
                        "FROM HM_Em_WorkInfo A \r\n" +
                        "INNER JOIN HM_Employees B On  B.EM_ID = A.EM_ID\r\n" +
                        ")";


            string dateResult = "0";
            // The "ServiceYearsLife" system parameter picks the formula. With no row, dateResult
            // stays "0" and the simple version above is kept.
            DataTable dateParamTable = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("ServiceYearsLife");

            if (dateParamTable != null && dateParamTable.Rows.Count > 0)
            {
                dateResult = dateParamTable.Rows[0]["FValue"].ToString();
            }

            if (dateResult == "1")     // 1为累计      2为 最近
            {
                // The cumulative form adds the years of earlier stints from Wf_biz_InPositionInfo
                // (primary, non-temporary records). An open stint counts up to selectDate, and a
                // closed one counts from its entry date to its DimissionDate. Company stints match
                // on the first 9 characters of the unit code and department stints match the exact
                // unit code. Only employees with a primary position and unit appear in this form,
                // because of the inner joins.
                exLeftString = "(select  A.EM_ID,\r\n" +
                            "CASE WHEN datediff(DY,A.enterdate,'" + selectDate + "') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.enterdate,'" + selectDate + "')/365.25) END +\r\n" +
                            "\t\t\t\t(select 'sumlastserviceyear'= FLOOR(sum(isnull((case when datediff(DY,C.EnterCompanyDate,'" + selectDate + "')<=0 then 0 \r\n" +
                                                                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\twhen datediff(DY,C.EnterCompanyDate,'" + selectDate + "')>0 and datediff(DY,C.DimissionDate,'" + selectDate + "')<0 then datediff(DY,C.EnterCompanyDate,'" + selectDate + "')  \r\n" +
                                                                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\telse datediff(DY,C.EnterCompanyDate,C.DimissionDate) end \r\n" +
                                                                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t)/365.25,0)))\r\n" +
                            "\t\t\t\tfrom Wf_biz_InPositionInfo C \r\n" +
                            "\t\t\t\tWhere C.em_id= A.EM_ID and C.EnterCompanyDate is not null " +
                            "\t\t\t\tAnd TempTransferType is null And IsPrimary=1 And substring(ou.Code,1,9)=substring(C.UnitCode,1,9)) " +
                            "\t\t\tAs ServiceYear,\r\n" +
                            "\t\t\tCASE WHEN datediff(DY,A.ReJoinGroupDate,'" + selectDate + "') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.ReJoinGroupDate,'" + selectDate + "')/365.25) END +\t\r\n" +
                            "\t\t\t\t(select 'sumlastserviceyear'=FLOOR(sum(isnull((case when datediff(DY,C.EnterGroupDate,'" + selectDate + "')<=0 then 0 \r\n" +
                                                                    "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\twhen datediff(DY,C.EnterGroupDate,'" + selectDate + "')>0 and datediff(DY,C.DimissionDate,'" + selectDate + "')<0 then datediff(DY,C.EnterGroupDate,'" + selectDate + "')  \r\n" +
                                                                    "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\telse datediff(DY,C.EnterGroupDate,C.DimissionDate) end \r\n" +
                                                                    "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t)/365.25,0))) \r\n" +
                            "\t\t\t\tfrom Wf_biz_InPositionInfo C \r\n" +
                            "\t\t\t\tWhere C.EM_ID = A.EM_ID And C.EnterGroupDate is not Null And TempTransferType is null And IsPrimary=1)   " +
                            "\t\t\tAs GroupServiceYear,\r\n" +
                            "\t\t\tCASE WHEN datediff(DY,A.EnterDeptDate,'" + selectDate + "') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.EnterDeptDate,'" + selectDate + "')/365.25) END +\r\n" +
                            "\t\t\t\t(select 'sumlastserviceyear'= FLOOR(sum(isnull((case when datediff(DY,C.EnterDeptDate,'" + selectDate + "')<=0 then 0 \r\n" +
                                                                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\twhen datediff(DY,C.EnterDeptDate,'" + selectDate + "')>0 and datediff(DY,C.DimissionDate,'" + selectDate + "')<0 then datediff(DY,C.EnterDeptDate,'" + selectDate + "')  \r\n" +
                                                                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\telse datediff(DY,C.EnterDeptDate,C.DimissionDate) end \r\n" +
                                                                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t)/365.25,0)))\r\n" +
                            "\t\t\t\tfrom Wf_biz_InPositionInfo C \r\n" +
                            "\t\t\t\tWhere C.em_id= A.EM_ID and C.EnterDeptDate is not null \r\n" +
                            "\t\t\t\tAnd TempTransferType is null And IsPrimary=1 And ou.Code=C.UnitCode) \r\n" +
                            "\t\t\tAs DeptServiceYear \r\n" +
                            "\t        from HM_Em_WorkInfo A\r\n" +
                            "\t        inner Join HM_Employees B On  B.EM_ID = A.EM_ID\r\n" +
                            "\t        inner join ORG_Position_Employee pe on A.EM_ID=pe.EmID and pe.IsPrimary=1\r\n" +
                            "\t        inner join ORG_Position p on pe.PositionID=p.ID\r\n" +
                            "\t        inner join org_unit ou on p.UnitID=ou.ID\r\n" +
                            "\t\t\t\t)";
            }
            // The derived table is always joined as C, because GetWhereSql filters on
            // C.GroupServiceYear, C.ServiceYear and C.DeptServiceYear.
            sb.Append("\r\nLEFT JOIN " + exLeftString + " C ON C.EM_ID = s__HM_EM_Contracts.EM_ID");
            // Without a filter no scheme tables are added. strTables lists the bracketed aliases
            // already joined above, so a scheme that uses them adds no second join.
            if (data.Length != 0)
            {
                // 查询用到的表
                string strTables = "[s__HM_EM_Contracts]|[s__HM_EM_ContractInfo]|[s__HM_Employees]|[HM_Employees1]|[s__HM_EmployeesAddInfo]|[s__HM_EM_SkillInfo]|[s__HM_EM_WorkInfo]|[s__HM_EM_WorkAddInfo]|[s__HM_EM_WorkType]|[s__ORG_JobClass]|[s__ORG_Job]" +
                    "|[s__ORG_Position_Employee]|[s__ORG_Position]|[s__ORG_Unit]|[s__OrgUnitA]|[s__HR_Base_PublicCode]|[HR_Base_PublicCode1]|[s__hbpc]|[s__hbpc1]|[s__HR_Base_Item]|[s__HM_EM_Data]|[s__hbpc2]|[s__hbpc3][s__hbpc4][s__hbpc5]";
                // 添加查询中和过滤条件中所需的表格
                sb.Append(GetLeftJoinTable("Select", ref strTables));
                // Select, Where and Order are processed in turn with the same strTables, so a
                // table joined for the select list is not joined again for the where or order
                // part.
                sb.Append(GetLeftJoinTable("Where", ref strTables));
                sb.Append(GetLeftJoinTable("Order", ref strTables));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the first element named nodeName in the saved scheme XML. For each child whose
        /// tableName is not yet in strTables, it appends that table's join text from
        /// ContractControlReport.GetSqlFromPart and records "[tableName]" in strTables through the
        /// ref parameter. With no saved session it returns "".
        /// </summary>
        private string GetLeftJoinTable(string nodeName, ref string strTables)
        {
            StringBuilder sb = new StringBuilder();

            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            if (schemaSession != null)
            {
                XmlNodeList xmlNodeList = schemaSession.SchemaContent.GetElementsByTagName(nodeName);
                foreach (XmlNode var in xmlNodeList[0].ChildNodes)
                {
                    // Each child node is expected to carry both sysName and tableName attributes.
                    string sysName = var.Attributes["sysName"].Value;
                    string tableName = var.Attributes["tableName"].Value;
                    // 如果没有该表，则将该表添加到查询过程中，并检索对应的Sql From语句
                    if (strTables.IndexOf("[" + tableName + "]") == -1)
                    {
                        strTables = strTables + "|[" + tableName + "]";
                        sb.Append("\r\n" + ContractControlReport.GetSqlFromPart(sysName, tableName));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 取得有父子层次关系的末级合同类型
        /// </summary>
        /// <returns></returns>
        private string GetContractTypeInfo()
        {
            DataTable jobTypeDt = new DataTable();
            string IDstring = "";
            string idInfo = "";
            jobTypeDt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractCategory.LeafageList();
            int iCount = jobTypeDt.Rows.Count;
            if (iCount == 0)
                return "";
            for (int i = 0; i < iCount; i++)
            {
                IDstring = IDstring + "'" + jobTypeDt.Rows[i]["ID"].ToString() + "',";
            }
            // Drops the comma left after the last quoted ID.
            while (IDstring.EndsWith(","))
            {
                IDstring = IDstring.Substring(0, IDstring.Length - 1);
            }
            if (IDstring.Length > 0)
                idInfo = " AND s__HM_EM_Contracts.ContractCategoryID in (" + IDstring + ")";
            return idInfo;

        }

        /// <summary>
        /// Builds the WHERE clause. It opens with a base condition chosen by report Type and
        /// filter, adds the parsed filter clauses when the filter has four parts, and always ends
        /// with fixed rules for current work contracts, active employees and primary positions.
        /// </summary>
        private string GetWhereSql(string data)
        {
            string idInfo = "";
            string wTypeInfo = "";
            string unitInfo = "";
            string empInfo = "";
            string endDateInfo = "";
            string signDateInfo = "";
            string serviceInfo = "";
            StringBuilder sb = new StringBuilder();

            // "initial" returns an always-false WHERE by itself and skips even the fixed tail
            // below.
            if (Condition == "initial")
                return " WHERE 1 = 2 ";
            if (Request["Type"] == "YYXHT")
            {
                // With no filter, "YYXHT" keeps contracts ending between now and two months from
                // now whose group service is at most 10 years; with a filter it only requires that
                // the end date has not passed.
                if (hdFilter.Value.Length == 0)
                    sb.Append("\r\nWHERE DATEDIFF(DY, DateAdd(M,2,GETDATE()), s__HM_EM_Contracts.EndDate) <= 0 AND s__HM_EM_Contracts.EndDate >= GETDATE() "
                        + "AND C.GroupServiceYear <=10 ");
                else
                    sb.Append("\r\nWHERE s__HM_EM_Contracts.EndDate >= GETDATE() ");
            }
            else if (Request["Type"] == "YHTWYW" && hdFilter.Value.Length == 0)
                sb.Append("\r\nWHERE DATEDIFF(DY, GETDATE(), s__HM_EM_Contracts.EndDate) <= 0 "
                      + "AND C.GroupServiceYear <=10 ");
            else
                sb.Append("\r\nWHERE 1=1 ");
            string infoStr = data;
            string[] var = infoStr.Split('|');
            if (var.Length == 4)
            {
                SchemaSession whereSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                string whereText = whereSession != null ? (whereSession.SqlWhere ?? "") : "";
                // "1 <> 2" stands in for an empty saved where so that the " AND (...)" wrapper
                // below stays valid.
                string condition = whereText == "" ? "1 <> 2" : whereText;
                string[] selectVar = var[0].Split('~');

                // Fields of the range part: 0 contracts, 1 signing date, 2 end date, 3 service
                // years, 4 reference date (used in GetFromSql), 5 work type, 6 unit, 7 employees.
                // A list field looks like "text,id1;id2", and its ';' separators become "','".
                // "x,A;B" gives IN ('A','B').
                if (selectVar.Length == 8)
                {
                    string contractInfo = selectVar[0];
                    string signDateinfo = selectVar[1];
                    string endDateinfo = selectVar[2];
                    string serviceinfo = selectVar[3];
                    string wTypeinfo = selectVar[5];
                    string unitinfo = selectVar[6];
                    string empIDString = selectVar[7];
                    string[] strs;
                    if (!string.IsNullOrEmpty(contractInfo))
                    {
                        strs = contractInfo.Split(',');
                        // strs[1] is read without a length check, so a non-empty field needs a
                        // comma.
                        idInfo = " AND s__HM_EM_Contracts.ContractID IN ('" + EscapeSqlValue(strs[1]).Replace(";", "','") + "') ";
                    }
                    //员工
                    if (!string.IsNullOrEmpty(empIDString))
                    {
                        strs = empIDString.Split(',');
                        empInfo = " AND s__HM_EM_Contracts.EM_ID IN('" + EscapeSqlValue(strs[1]).Replace(";", "','") + "') ";
                    }
                    if (!string.IsNullOrEmpty(wTypeinfo))
                    {
                        strs = wTypeinfo.Split(',');
                        wTypeInfo = " AND s__HM_EM_WorkType.ID IN('" + EscapeSqlValue(strs[1]).Replace(";", "','") + "') ";
                    }
                    //所在部门
                    if (!string.IsNullOrEmpty(unitinfo))
                    {
                        strs = unitinfo.Split(',');
                        // Each unit code becomes a prefix match. Codes "01;02" give " AND
                        // ((s__ORG_Unit.Code Like '01%') OR (s__ORG_Unit.Code Like '02%')) ".
                        if (strs[1] != "")
                        {
                            string[] orgStr = strs[1].Split(';');
                            for (int i = 0; i < orgStr.Length; i++)
                            {
                                if (unitInfo == "")
                                    unitInfo = " AND (";
                                else
                                    unitInfo += " OR ";
                                unitInfo += "(s__ORG_Unit.Code Like '" + EscapeSqlValue(orgStr[i]) + "%')";
                            }
                            if (unitInfo != "")
                                unitInfo += ") ";
                        }
                    }
                    //替换工龄
                    if (!string.IsNullOrEmpty(serviceinfo))
                    {
                        // Service years use the form "kind,comparer,years": kind 2 is company, 3
                        // is department, and anything else is group. "2,4,5" gives " AND
                        // C.ServiceYear<=5". A "0" kind or comparer, or an empty years value, adds
                        // nothing.
                        string[] varinfo = serviceinfo.Split(',');
                        if (varinfo.Length == 3)
                        {
                            if (varinfo[0] != "0" && varinfo[1] != "0" && varinfo[2] != "")
                            {
                                if (varinfo[0] == "2") serviceInfo += " AND C.ServiceYear";
                                else if (varinfo[0] == "3") serviceInfo += " AND C.DeptServiceYear";
                                else serviceInfo += " AND C.GroupServiceYear";

                                serviceInfo += TransformComparer(varinfo[1]);
                                decimal years;
                                // Years are parsed with the invariant culture and written back the
                                // same way; text that does not parse becomes 10.
                                if (varinfo[2].Length != 0 && decimal.TryParse(varinfo[2], NumberStyles.Number, CultureInfo.InvariantCulture, out years)) serviceInfo += years.ToString(CultureInfo.InvariantCulture);
                                else serviceInfo += "10";
                            }
                        }
                    }
                    //签订日期
                    if (!string.IsNullOrEmpty(signDateinfo))
                    {
                        strs = signDateinfo.Split(',');
                        // Date fields use "comparer,date". With comparer "5" the clause is
                        // DateDiff(DY, date, column) >= 0, meaning the date in the column is on or
                        // after the given date. A "0" comparer or an empty date adds nothing.
                        if (strs.Length == 2 && strs[0] != "0" && strs[1] != "")
                        {
                            signDateInfo = " AND DateDiff(DY,'" + EscapeSqlValue(strs[1]) + "',s__HM_EM_Contracts.SignatureDate) " + TransformComparer(strs[0]) + " 0 ";
                        }
                    }
                    //到期日期
                    if (!string.IsNullOrEmpty(endDateinfo))
                    {
                        strs = endDateinfo.Split(',');
                        if (strs.Length == 2 && strs[0] != "0" && strs[1] != "")
                        {
                            endDateInfo = " AND DateDiff(DY,'" + EscapeSqlValue(strs[1]) + "',s__HM_EM_Contracts.EndDate) " + TransformComparer(strs[0]) + " 0 ";
                        }
                    }
                }
                // The saved where condition is added only for the two known Types, with OverDays
                // replaced by the same day-difference used in the select list. The parsed clauses
                // below are added for every Type.
                if (Request["Type"] == "YHTWYW")
                    sb.Append("\r\n AND (" + condition.Replace("s__HM_EM_Data.OverDays", "DATEDIFF(DY, s__HM_EM_Contracts.EndDate, GETDATE())") + ") ");
                else if (Request["Type"] == "YYXHT")
                    sb.Append("\r\n AND (" + condition.Replace("s__HM_EM_Data.OverDays", "DATEDIFF(DY, GETDATE(), s__HM_EM_Contracts.EndDate) ") + ") ");
                sb.Append(idInfo);
                sb.Append(wTypeInfo);
                sb.Append(unitInfo);
                sb.Append(empInfo);
                sb.Append(serviceInfo);
                sb.Append(signDateInfo);
                sb.Append(endDateInfo);
            }
            // These rules apply to every query except "initial": current work contracts of active
            // employees, minus the two excluded statuses, in the employee's primary, undeleted
            // position in an active unit.
            sb.Append("\r\n AND s__HM_EM_Contracts.FIsWorkContract=1 AND s__HM_EM_Contracts.IsCurrentStatus=1 AND s__HM_Employees.Status = 1");
            //合同状态不包括（已终止、已到期终止）
            sb.Append(
          "\r\n AND s__HM_EM_Contracts.ContractStatus<>'53E9D1C7-B37C-477B-8526-39EA0EF31666' AND s__HM_EM_Contracts.ContractStatus<>'19249139-ADB8-457F-9790-ADED8FB75042'");
            //主岗、部门“当前”
            sb.Append("\r\n AND s__ORG_Position_Employee.IsPrimary = 1 " +
            " AND s__ORG_Position.IsDelete = 0 AND s__ORG_Unit.StatusID = 1");
            return sb.ToString();
        }

        /// <summary>
        /// With a four-part filter it uses the session's ORDER BY, or the default
        /// unit/employee/contract order when none is saved, and replaces OverDays per Type. For any
        /// other Type that path returns "", so the query is unsorted. Without a filter the default
        /// order is used.
        /// </summary>
        private string GetSortSql(string data)
        {
            string Order_Str = "";
            string info = "";

            string infoStr = data;
            string[] var = infoStr.Split('|');

            if (var.Length == 4)
            {
                SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                info = schemaSession != null ? (schemaSession.SqlOrder ?? "") : "";
                if (info == "")
                    Order_Str = " Order By s__ORG_Unit.Code, s__HM_Employees.Code, s__HM_EM_ContractInfo.Name, s__ORG_Position.Code, s__HM_Em_WorkInfo.EnterDate,s__HM_Em_WorkInfo.InDueDate";
                else
                    Order_Str = " Order By " + info;
                if (Request["Type"] == "YHTWYW")
                    return Order_Str.Replace("s__HM_EM_Data.OverDays", "DATEDIFF(DY, s__HM_EM_Contracts.EndDate, GETDATE())");
                else if (Request["Type"] == "YYXHT")
                    return Order_Str.Replace("s__HM_EM_Data.OverDays", "DATEDIFF(DY, GETDATE(), s__HM_EM_Contracts.EndDate)");
                else
                    return "";
            }
            return " Order By s__ORG_Unit.Code, s__HM_Employees.Code, s__HM_EM_ContractInfo.Name, s__ORG_Position.Code, s__HM_Em_WorkInfo.EnterDate,s__HM_Em_WorkInfo.InDueDate";
        }

        /// <summary>
        /// Maps a comparison code to a SQL operator: 1 =, 2 &lt;, 3 &gt;, 4 &lt;=, 5 &gt;=, 6
        /// &lt;&gt;. Any other code yields an empty string.
        /// </summary>
        private string TransformComparer(string value)
        {
            string sValue = "";

            switch (value)
            {
                case "1": { sValue = "="; break; }       //等于
                case "2": { sValue = "<"; break; }       //小于
                case "3": { sValue = ">"; break; }       //大于
                case "4": { sValue = "<="; break; }       //小于等于
                case "5": { sValue = ">="; break; }       //大于等于
                case "6": { sValue = "<>"; break; }       //不等于
            }

            return sValue;
        }
    }
}
