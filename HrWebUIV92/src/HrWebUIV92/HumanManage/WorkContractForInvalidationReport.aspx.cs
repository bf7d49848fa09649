/*
 * Builds and shows a report of active employees who have no current work contract. On the first
 * request with Condition "simpleSearch", it loads the user's saved filter scheme XML, splits it
 * into five SQL fragments, stores them in the schema session under "MYHT" and fills hdFilter.
 * BindGrid then runs the query that GetSqlString assembles from fixed columns, those fragments,
 * the user's organization permission ranges, the leaf contract categories and the FROM clause
 * built by GetTableSql. The result, or a one-column placeholder table, is bound to the HRPrint
 * ledger. GetFilterValue and GetLeftJoinTable both read the "MYHT" session, so it must be saved
 * before the grid is bound.
 */
using System;
using System.Data;
using System.Xml;
using System.Web.UI.WebControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.KDHRWebControls;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 没有劳动合同记录报表
    /// </summary>
    public class WorkContractForInvalidationReport : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.LinkButton lbnRefresh;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRtnValue;
        /// <summary>
        /// Holds the five pipe-joined fragments of the loaded scheme. GetFilterValue only tests it
        /// for emptiness and reads the fragments themselves from the schema session.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        /// <summary>
        /// Receives a JavaScript alert statement. It is reset on every load, so a message shows
        /// only on the request that set it.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// 条件类型
        /// </summary>
        protected string Condition = "";

        /// <summary>
        /// 报表头内容
        /// </summary>
        protected string headInfo = "";

        /// <summary>
        /// Loads the filter scheme and binds the grid only on the first request. On postbacks,
        /// binding happens through lbnRefresh_Click instead.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared before any GetResource call on this page.
            this.PrepareResources(typeof(WorkContractForInvalidationReport));
            MyBanner1.text = HRResource.GetResource("没有劳动合同记录报表", "009019032758");
            ltscript.Text = "";

            if (!this.IsPostBack)
            {
                // Condition is read only here. On postbacks it keeps its empty initializer, so a
                // refresh never behaves like the "initial" case.
                Condition = this.Request["Condition"];
                if (Condition == "simpleSearch")
                {
                    //固定取过滤器方案
                    string sql_advance = "",
                     sql_select = "",
                     sql_where = "",
                     sql_order = "",
                     sql_stat = "";
                    // Only the first row of the user's personal scheme for this type is used. With
                    // no row, hdFilter stays empty and the default query applies.
                    DataTable dtSql = FilterSchema.GetPersonalSchemeByType(WebUtils.CurrentUser.ID, "MYHT", FilterSchemeType.Type_MYHT_LAP);
                    if (dtSql.Rows.Count > 0)
                    {
                        //方案是每个人自己的数据，不存在多语言问题
                        XmlDocument xmlPlans = new XmlDocument();
                        // The Content column holds the scheme as XML. The SQL fragments below are
                        // all derived from it.
                        xmlPlans.LoadXml(dtSql.Rows[0]["Content"].ToString());
                        sql_advance = SchemaConvert.GetSqlAdvance(xmlPlans);
                        sql_select = SchemaConvert.GetSqlSelect(xmlPlans);
                        sql_where = SchemaConvert.GetSqlWhere(xmlPlans);
                        sql_order = SchemaConvert.GetSqlOrder(xmlPlans);
                        sql_stat = SchemaConvert.GetSqlStatMode(xmlPlans);

                        SchemaSession schemaSession = new SchemaSession();
                        schemaSession.SchemaContent = xmlPlans;
                        schemaSession.SqlSelect = sql_select;
                        schemaSession.SqlWhere = sql_where;
                        schemaSession.SqlOrder = sql_order;
                        schemaSession.SqlWhereAdvance = sql_advance;
                        schemaSession.SqlStatistic = sql_stat;

                        // Stored under "MYHT", the same key that GetFilterValue and
                        // GetLeftJoinTable read, so the fragments are available on later requests.
                        SchemaSessionFactory.Instance.SaveSchemaSession("MYHT", schemaSession);
                        // The order advance|select|where|order|stat matches the schemaNames
                        // indexes 0 to 4 used in GetSqlString.
                        hdFilter.Value = sql_advance + "|" + sql_select + "|" + sql_where + "|" + sql_order + "|" + sql_stat;
                    }
                }
                // Binds in every first-load case, whether or not a scheme was found.
                BindGrid();
            }

            // Runs on every request, postbacks included.
            ContractBatchEdit.ClearSession();
        }

        /// <summary>
        /// 绑定DataGrid
        /// </summary>
        private void BindGrid()
        {
            // Any exception from building or running the query is shown as an alert over an empty
            // grid instead of failing the page.
            DataTable dtSource = null;
            try
            {
                dtSource = GetDataSource();
                if (dtSource == null
                    || dtSource.Rows.Count == 0)
                {
                    // An empty result alerts the user unless Condition is "initial". That case
                    // deliberately queries with 1 = 2, so an empty grid is expected.
                    BindNullGrid(Condition != "initial");
                }
                else
                {
                    BindDataTableToGrid(dtSource);
                }

            }
            catch (Exception ee)
            {
                BindNullGrid(false);
                // Backslashes are doubled before quotes are escaped, so the added escape
                // characters are not doubled again. Line breaks become spaces because a JavaScript
                // string literal cannot span lines. For example, it's becomes it\'s inside
                // alert('...').
                ltscript.Text = "alert('" + ee.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", " ").Replace("\n", " ") + "');";
            }
        }

        /// <summary>
        /// 绑定空结果集
        /// </summary>
        /// <param name="isAlert">是否警告</param>
        private void BindNullGrid(bool isAlert)
        {
            // Binds a placeholder table with a single ID column so the ledger still renders with
            // headers when there is no data.
            HRPrint gd = this.myLedger;
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(string));
            gd.DataSource = dt;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                this.CreateGridColumn(dt.Columns[i]);
            }
            // Clears any record count left by GetDataSource so the header shows no total.
            headInfo = "";
            string headerText = "ID|";
            string strWidth = "0|";
            gd.HideColsCount = 2;
            gd.ShowOrder = false;
            gd.Tag = HRResource.GetResource("没有劳动合同记录报表", "009019032758");
            gd.HeaderText = headerText;
            // The trailing pipe is removed, so "ID|" becomes "ID" and "0|" becomes "0".
            gd.FieldText = headerText.Substring(0, headerText.Length - 1);
            gd.ItemWidthText = strWidth.Substring(0, strWidth.Length - 1);
            if (isAlert)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 没有查询到职员记录，请重新查询! ", "009019032751") + "');";
            }
        }

        /// <summary>
        /// 绑定数据到Grid上
        /// </summary>
        /// <param name="dt">数据集</param>
        private void BindDataTableToGrid(DataTable dt)
        {
            // Binds the query result and builds the pipe-separated header and width strings the
            // HRPrint control expects, one entry per column in column order.
            HRPrint gd = this.myLedger;
            gd.DataSource = dt;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                this.CreateGridColumn(dt.Columns[i]);
            }
            // The total is the row count of the bound table.
            headInfo = string.Format(HRResource.GetResource("总计  {0}条记录", "009019032757"), dt.Rows.Count);
            string headerText = "";
            string strWidth = "";
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                headerText += dt.Columns[i].ColumnName;
                headerText += "|";
                // Column names are compared with the display names returned for these field GUIDs.
                // The matching name-like columns get 40 units per character, so a 4-character name
                // gets 160.
                if (dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C")//职员全名
                    || dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("5C5420A1-CBC6-4263-AD63-0E801A3511A9")//职位名称
                    || dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("ECABC9C6-AB1B-4B7D-815F-46B2B4246C79")//组织单元名称
                    || dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("81C24485-280F-4304-BF9A-57ED47A5DA8F"))//岗位名称
                {
                    strWidth += (dt.Columns[i].ColumnName.Length * 40).ToString();
                }
                else if (dt.Columns[i].ColumnName == "ID"
                         || dt.Columns[i].ColumnName == "EM_ID")
                {
                    // EM_ID and ID get width 0. The query always selects them first, which
                    // HideColsCount = 2 relies on.
                    strWidth += "0";
                }
                else if (dt.Columns[i].ColumnName == ContractControlReport.GetFieldName("A9A85984-2C37-4222-B43E-7F2D63AFD086"))//工作地点
                {
                    // Gets 25 units per character, so a 4-character name gives 100. All other
                    // columns get 20 units per character.
                    strWidth += (dt.Columns[i].ColumnName.Length * 25).ToString();
                }
                else
                {
                    strWidth += (dt.Columns[i].ColumnName.Length * 20).ToString();
                }
                strWidth += "|";
            }

            // Hides the first two columns, which GetSqlString always fills with EM_ID and the
            // contract ID.
            gd.HideColsCount = 2;
            gd.ShowOrder = true;
            gd.Tag = HRResource.GetResource("没有劳动合同记录报表", "009019032758");
            gd.HeaderText = headerText;
            // This method runs only when there are rows, so both strings are non-empty and the
            // trailing pipe can be cut. For columns EM_ID, ID and a 2-character name, the widths
            // become "0|0|40".
            gd.FieldText = headerText.Substring(0, headerText.Length - 1);
            gd.ItemWidthText = strWidth.Substring(0, strWidth.Length - 1);

        }

        /// <summary>
        /// 刷新按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbnRefresh_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the query from the current session scheme and rebinds. Condition is empty
            // on a postback, so an empty result alerts.
            this.BindGrid();
        }

        /// <summary>
        /// 生成所有权限组织递推公式
        /// </summary>
        /// <returns>递推内容</returns>
        private string MakeRangeCode()
        {
            // Permission ranges are looked up for the business identified by this fixed GUID.
            string bizid = "6D1E422D-4D00-4920-8DC1-5E41A9402BD7";
            // Turns the user's permitted organization code prefixes into an OR group of LIKE
            // conditions on s__ORG_Unit.Code.
            string[] codes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(bizid));
            string rangeCode = "";
            for (int i = 0; i < codes.Length; i++)
            {
                if (i == 0)
                    rangeCode = " AND (";
                else
                    rangeCode += " OR ";
                // Each code matches itself and every code below it. Codes "01" and "0203" give AND
                // ( ( ... Like '01%') OR ( ... Like '0203%') ).
                rangeCode += @" ( s__ORG_Unit.Code Like '" + codes[i] + "%') ";
            }
            if (rangeCode != "")
                rangeCode += ")";
            else
                rangeCode = " AND (1=2)";

            return rangeCode;
        }
        /// <summary>
        /// 得到要执行的SQL语句
        /// </summary>
        /// <returns>执行的SQL语句</returns>
        private string GetSqlString()
        {
            // Assembles the full report SELECT from the default columns, or from the scheme's
            // fragments, plus permission, contract-category and service-year conditions.
            string selectSql = "";
            string whereSql = "";
            string orderSql = "";
            //过滤方案
            string SqlWhereAdvance = "";
            string sql_where = "";
            string sql_order = "";
            string statisticsMode = "";
            string SqlWhereConditon = "";
            string sql_order_where = "";
            string sql_unit_where = "";
            string sql_years_where = "";
            //默认结束日期为当前时间
            DateTime endDate = DateTime.Now.Date;
            //报表配置方案
            string filterValue = GetFilterValue();
            // Yields five parts when a scheme is active. An empty filterValue yields a single
            // empty element.
            string[] schemaNames = filterValue.Split('|');
            string[] filterInfo;
            string[] jobInfo;
            string[] serviceYearsInfo;
            string rangeCode = MakeRangeCode();

            #region 选择列
            // Default column list with localized aliases in brackets. It is used unless a scheme
            // supplies its own select list.
            selectSql = @" s__HM_Employees.Code AS [" 
                        + HRResource.GetResource("职员代码", "009019028741") 
                        + @"],s__HM_Employees.Name AS [" + HRResource.GetResource("姓名", "009019027988")
                        + @"],s__HM_EM_WorkType.Name AS [" + HRResource.GetResource("员工类别", "009019032759")
                        + @"],s__HM_Em_WorkInfo.EnterDate AS [" + HRResource.GetResource("入司日期", "009019032760")
                        + @"],s__HM_Em_WorkInfo.ProbationTerm AS [" + HRResource.GetResource("试用期", "009019032761")
                        + @"],s__HM_Em_WorkInfo.InDueDate AS [" + HRResource.GetResource("转正日期", "009019032762")
                        + @"],s__ORG_Unit.Name AS [" + HRResource.GetResource("组织单元名称", "009019029727")
                        + @"],s__ORG_Position.Name AS [" + HRResource.GetResource("职位名称", "009019032763")
                        + @"] ";
            #endregion

            #region 过滤方案为空
            // The "initial" view forces an empty result. orderSql stays empty, so no ORDER BY is
            // added.
            if (Condition == "initial") { whereSql = " 1 = 2 "; }
            else if (filterValue == "")
            {
                // Without a scheme, all rows pass the base condition, the default order applies,
                // and only employees with group service of at most 10 years are kept.
                whereSql = " 1 <> 2 ";
                orderSql = " Order By s__ORG_Unit.Code,s__HM_Employees.Code,s__ORG_Position.Code,s__HM_Em_WorkInfo.EnterDate,s__HM_Em_WorkInfo.InDueDate";
                SqlWhereConditon = " AND C.GroupServiceYear <= 10";
            }
            #endregion
            else
            {
                #region 过滤方案处理

                // The advance fragment is '~'-separated. Index 0 holds contracts, 1 work types, 2
                // unit codes, 3 employees, 4 the end date, 5 the service-year column, 6 the
                // comparison and 7 the year value.
                filterInfo = schemaNames[0].Split('~');
                // An empty scheme select list falls back to every column.
                selectSql = schemaNames[1] == "" ? "*" : schemaNames[1];
                whereSql = schemaNames[2] == "" ? "1 <> 2" : schemaNames[2];
                orderSql = schemaNames[3] == "" ? " Order By s__ORG_Unit.Code,s__HM_Employees.Code,s__ORG_Position.Code,s__HM_Em_WorkInfo.EnterDate,s__HM_Em_WorkInfo.InDueDate" :
                        " Order By " + schemaNames[3];
                SqlWhereAdvance = schemaNames[0];
                // The fifth fragment is the statistic mode. It decides both the contract join in
                // GetTableSql and the WHERE form below.
                sql_where = schemaNames[4];

                #region 合同信息
                if (filterInfo[0] != null && filterInfo[0].Length != 0)
                {
                    // Entries have the form "x,a;b". The text after the comma becomes IN
                    // ('a','b'). Quotes are doubled before semicolons are replaced, so the
                    // inserted quotes are kept.
                    sql_order_where = " AND s__HM_EM_Contracts.ContractID IN ('" + filterInfo[0].Split(',')[1].Replace("'", "''").Replace(";", "','") + "') ";
                }
                #endregion

                #region 员工类别
                if (filterInfo[1] != null && filterInfo[1].Length != 0)
                {
                    // Despite its name, sql_order holds the work-type IN condition, built the same
                    // way as the contract list.
                    sql_order = " AND s__HM_EM_WorkType.ID IN('" + filterInfo[1].Split(',')[1].Replace("'", "''").Replace(";", "','") + "') ";
                }
                #endregion

                #region 组织单元
                if (filterInfo[2] != null && filterInfo[2].Length != 0)
                {
                    jobInfo = filterInfo[2].Split(',');
                    if (jobInfo[1] != "")
                    {
                        // Each semicolon-separated unit code becomes a prefix LIKE, OR-ed together
                        // the same way MakeRangeCode builds its group.
                        serviceYearsInfo = jobInfo[1].Split(';');
                        for (int i = 0; i < serviceYearsInfo.Length; i++)
                        {
                            if (sql_unit_where == "")
                                sql_unit_where = " AND (";
                            else
                                sql_unit_where += " OR ";
                            sql_unit_where = sql_unit_where + " ( s__ORG_Unit.Code Like '" + serviceYearsInfo[i].Replace("'", "''") + "%') ";
                        }
                        if (sql_unit_where != "")
                            sql_unit_where += ") ";
                        else
                            sql_unit_where = " AND (1=2) ";
                    }
                }
                #endregion

                #region 职员
                if (filterInfo[3] != null && filterInfo[3].Length != 0)
                {
                    // sql_years_where holds the employee EM_ID IN condition, not a year condition.
                    sql_years_where = " AND s__HM_Employees.EM_ID IN('" + filterInfo[3].Split(',')[1].Replace("'", "''").Replace(";", "','") + "') ";
                }
                #endregion

                #region 计算日期
                if (filterInfo[4] != null && filterInfo[4] != "")
                    endDate = DateTime.Parse(filterInfo[4]);
                #endregion

                #region 服务年限
                // A value of "-1" in either the column or the comparison slot skips the
                // service-year condition. Column "1" selects ServiceYear, "2" DeptServiceYear, and
                // anything else GroupServiceYear.
                if (filterInfo[5] != null && filterInfo[5] != "-1" && filterInfo[6] != null && filterInfo[6] != "-1")
                {
                    if (filterInfo[5] == "1")
                        SqlWhereConditon += " AND C.ServiceYear";
                    else if (filterInfo[5] == "2")
                        SqlWhereConditon += " AND C.DeptServiceYear";
                    else
                        SqlWhereConditon += " AND C.GroupServiceYear";

                    // Comparison codes 1 to 5 map to <, >, <=, >= and <>. Any other code means =.
                    if (filterInfo[6] == "1")
                        SqlWhereConditon += " < ";
                    else if (filterInfo[6] == "2")
                        SqlWhereConditon += " > ";
                    else if (filterInfo[6] == "3")
                        SqlWhereConditon += " <= ";
                    else if (filterInfo[6] == "4")
                        SqlWhereConditon += " >= ";
                    else if (filterInfo[6] == "5")
                        SqlWhereConditon += " <> ";
                    else
                        SqlWhereConditon += " = ";

                    decimal years;
                    // Only text that parses as a decimal is appended, otherwise 10 is used. The
                    // values "1", "4" and "3" give AND C.ServiceYear >= 3.
                    if (filterInfo[7].Length != 0 && decimal.TryParse(filterInfo[7], out years))
                        SqlWhereConditon += filterInfo[7];
                    else
                        SqlWhereConditon += "10";
                }
                #endregion
                statisticsMode = sql_where;
                #endregion
            }

            StringBuilder sqlstr = new StringBuilder();
            // EM_ID and the contract ID always come first, because the grid hides exactly two
            // leading columns.
            sqlstr.Append(@"
SELECT s__HM_Employees.EM_ID,s__HM_EM_Contracts.ID");
            if (selectSql != "")
            {
                sqlstr.Append(", " + selectSql);
            }
            sqlstr.Append(GetTableSql(statisticsMode, endDate));
            // Every reference to this column in the SQL built so far becomes a localized
            // N-prefixed text literal.
            sqlstr = sqlstr.Replace("s__HM_EM_Data.AvailableContract", "N'" + HRResource.GetResource("无", "009019032204") + "'");

            #region 生成WHERE条件
            // Both branches keep only active employees (Status 1) with no current work contract.
            // Mode "1" additionally requires the joined contract row to be non-current or absent.
            if (statisticsMode != "1")
            {
                sqlstr.Append(@" WHERE s__HM_Employees.Status = 1 " + "AND s__HM_Employees.EM_ID NOT IN(SELECT EM_ID FROM HM_EM_Contracts WHERE HM_EM_Contracts.IsCurrentStatus = 1 AND HM_EM_Contracts.FIsWorkContract = 1) ");
            }
            else
            {
                sqlstr.Append(@" WHERE (s__HM_EM_Contracts.IsCurrentStatus = 0 OR s__HM_EM_Contracts.IsCurrentStatus IS NULL) AND s__HM_Employees.Status = 1 " + "AND s__HM_Employees.EM_ID NOT IN(SELECT EM_ID FROM HM_EM_Contracts WHERE HM_EM_Contracts.IsCurrentStatus = 1 AND HM_EM_Contracts.FIsWorkContract = 1) ");
            }
            #endregion

            //合同类型
            sqlstr.Append(string.Concat(
                @"
 AND (",
whereSql, ")", sql_order_where, sql_order, sql_unit_where, sql_years_where, SqlWhereConditon, rangeCode, GetContractTypeInfo()));
            // The ORDER BY goes last. It is empty only in the "initial" case.
            sqlstr.Append(string.Concat(@"
", orderSql));
            return sqlstr.ToString();
        }

        /// <summary>
        /// 获取的合同类别SQL语句
        /// </summary>
        /// <returns>合同类别SQL语句</returns>
        private string GetContractTypeInfo()
        {
            // Restricts contracts to leaf contract categories, while still letting through rows
            // whose category is NULL, such as employees with no contract joined.
            DataTable dt = new DataTable();
            string idList = "";
            string info = "";
            dt = ContractCategory.LeafageList();
            int leaveCount = dt.Rows.Count;
            if (leaveCount == 0)
                return "AND s__HM_EM_Contracts.ContractCategoryID IS NULL ";
            for (int i = 0; i < leaveCount; i++)
            {
                // Two leaf IDs A and B become 'A','B' once the trailing comma is cut.
                idList += "'" + dt.Rows[i]["ID"].ToString() + "',";
            }
            if (idList.EndsWith(","))
            {
                idList = idList.Substring(0, idList.Length - 1);
            }
            if (idList.Length > 0)
            {
                info = " AND (s__HM_EM_Contracts.ContractCategoryID IS NULL OR s__HM_EM_Contracts.ContractCategoryID in (" + idList + ")) ";
            }
            return info;
        }

        /// <summary>
        /// 基本表语句
        /// </summary>
        /// <param name="isLookHistory">当IsLookHistory为1：查看合同的完整历史；否则：查看每个人目前的合同</param>
        /// <param name="endDate">计算日期</param>
        /// <returns>报表计算Sql</returns>
        private string GetTableSql(string isLookHistory, DateTime endDate)
        {
            #region 基本表语句
            // Derived table C gives whole service years up to endDate, computed as FLOOR(days /
            // 365.25). A start date on or after endDate gives 0. For example, 1000 days gives
            // FLOOR(2.74) = 2.
            string sql = @"(SELECT  A.EM_ID,CASE WHEN datediff(DY,A.enterdate,'" + endDate + @"') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.enterdate,'" + endDate + @"')/365.25) END As 
									ServiceYear,CASE WHEN datediff(DY,A.ReJoinGroupDate,'" + endDate + @"') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.ReJoinGroupDate,'" + endDate + @"')/365.25) END As GroupServiceYear,
									CASE WHEN datediff(DY,A.EnterDeptDate,'" + endDate + @"') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.EnterDeptDate,'" + endDate + @"')/365.25) END As DeptServiceYear 
									FROM HM_Em_WorkInfo A 
									INNER JOIN HM_Employees B On  B.EM_ID = A.EM_ID
									)";
            #endregion

            #region 判断参数是否为假年期
            string serviceYearsForInvalidation = "0";
            // The system parameter "ServiceYearsLife" set to "1" switches to the formula that adds
            // earlier service periods.
            DataTable sqlSelect = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("ServiceYearsLife");
            if (sqlSelect != null)
                if (sqlSelect.Rows.Count > 0)
                    serviceYearsForInvalidation = sqlSelect.Rows[0]["FValue"].ToString();
            #endregion

            #region 如果是假年期
            if (serviceYearsForInvalidation == "1")
            {
                // Each year column adds the summed earlier primary, non-temporary periods from
                // Wf_biz_InPositionInfo. A period is counted up to endDate if it is still running
                // then, otherwise up to DimissionDate, and as 0 if it starts after endDate.
                // Periods of 400 and 500 days add FLOOR(1.10 + 1.37) = 2.
                sql = @"(select  A.EM_ID,
									CASE WHEN datediff(DY,A.enterdate,'" + endDate + @"') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.enterdate,'" + endDate + @"')/365.25) END +
											(select 'sumlastserviceyear'= FLOOR(sum(isnull((case when datediff(DY,C.EnterCompanyDate,'" + endDate + @"')<=0 then 0 
																							when datediff(DY,C.EnterCompanyDate,'" + endDate + @"')>0 and datediff(DY,C.DimissionDate,'" + endDate + @"')<0 then datediff(DY,C.EnterCompanyDate,'" + endDate + @"')  
																							else datediff(DY,C.EnterCompanyDate,C.DimissionDate) end 
																							)/365.25,0)))
											from Wf_biz_InPositionInfo C 
											Where C.em_id= A.EM_ID and C.EnterCompanyDate is not null 	
											And TempTransferType is null And IsPrimary=1) 	
									As ServiceYear,
									CASE WHEN datediff(DY,A.ReJoinGroupDate,'" + endDate + @"') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.ReJoinGroupDate,'" + endDate + @"')/365.25) END +	
											(select 'sumlastserviceyear'=FLOOR(sum(isnull((case when datediff(DY,C.EnterGroupDate,'" + endDate + @"')<=0 then 0 
																							when datediff(DY,C.EnterGroupDate,'" + endDate + @"')>0 and datediff(DY,C.DimissionDate,'" + endDate + @"')<0 then datediff(DY,C.EnterGroupDate,'" + endDate + @"')  
																							else datediff(DY,C.EnterGroupDate,C.DimissionDate) end 
																							)/365.25,0))) 
											from Wf_biz_InPositionInfo C 
											Where C.EM_ID = A.EM_ID And C.EnterGroupDate is not Null And TempTransferType is null And IsPrimary=1)   
									As GroupServiceYear,
									CASE WHEN datediff(DY,A.EnterDeptDate,'" + endDate + @"') <= 0 THEN 0 ELSE FLOOR(datediff(DY,A.EnterDeptDate,'" + endDate + @"')/365.25) END +
											(select 'sumlastserviceyear'= FLOOR(sum(isnull((case when datediff(DY,C.EnterDeptDate,'" + endDate + @"')<=0 then 0 
																							when datediff(DY,C.EnterDeptDate,'" + endDate + @"')>0 and datediff(DY,C.DimissionDate,'" + endDate + @"')<0 then datediff(DY,C.EnterDeptDate,'" + endDate + @"')  
																							else datediff(DY,C.EnterDeptDate,C.DimissionDate) end 
																							)/365.25,0)))
											from Wf_biz_InPositionInfo C 
											Where C.em_id= A.EM_ID and C.EnterDeptDate is not null 
											And TempTransferType is null And IsPrimary=1) 
									As DeptServiceYear 
									from HM_Em_WorkInfo A
									inner Join HM_Employees B On  B.EM_ID = A.EM_ID
								)";
            }
            #endregion

            StringBuilder SqlFrom = new StringBuilder();
            // Every join uses the s__ aliases that the scheme fragments and ContractControlReport
            // refer to. Renaming an alias breaks scheme-built SQL.
            SqlFrom.Append(@"
FROM HM_Employees s__HM_Employees  INNER JOIN ");
            SqlFrom.Append(@"
" + sql + " C ON s__HM_Employees.EM_ID = C.EM_ID ");
            SqlFrom.Append(@"
LEFT JOIN HM_EmployeesAddInfo s__HM_EmployeesAddInfo ON s__HM_Employees.EM_ID = s__HM_EmployeesAddInfo.EM_ID ");
            SqlFrom.Append(@"
LEFT JOIN HM_EM_SkillInfo s__HM_EM_SkillInfo ON s__HM_Employees.EM_ID = s__HM_EM_SkillInfo.EM_ID AND s__HM_EM_SkillInfo.IsDefaultSingletonValue = 1 ");
            SqlFrom.Append(@"
LEFT JOIN HM_EM_WorkInfo s__HM_EM_WorkInfo ON s__HM_EM_WorkInfo.EM_ID = s__HM_Employees.EM_ID ");
            SqlFrom.Append(@"
LEFT JOIN HM_EM_WorkAddInfo s__HM_EM_WorkAddInfo ON s__HM_EM_WorkAddInfo.EM_ID = s__HM_EM_WorkInfo.EM_ID ");
            SqlFrom.Append(@"
LEFT JOIN HM_EM_WorkType s__HM_EM_WorkType ON s__HM_EM_WorkType.ID = s__HM_Em_WorkInfo.Type_");
            SqlFrom.Append(@"
LEFT JOIN ORG_JobClass s__ORG_JobClass ON s__ORG_JobClass.ID=s__HM_Em_WorkInfo.GradeID");
            SqlFrom.Append(@"
LEFT JOIN ORG_Job s__ORG_Job ON s__ORG_Job.ID=s__ORG_JobClass.JobID");
            SqlFrom.Append(@"
LEFT JOIN ORG_Position_Employee s__ORG_Position_Employee ON s__ORG_Position_Employee.EmID = s__HM_Employees.EM_ID AND s__ORG_Position_Employee.IsPrimary = 1 ");
            SqlFrom.Append(@"
LEFT JOIN ORG_Position s__ORG_Position ON s__ORG_Position.ID = s__ORG_Position_Employee.PositionID ");
            SqlFrom.Append(@"
LEFT JOIN ORG_Unit s__ORG_Unit ON s__ORG_Unit.ID = s__ORG_Position.UnitID ");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode s__HR_Base_PublicCode ON s__HR_Base_PublicCode.FID = s__HM_EmployeesAddInfo.FCostCenterID");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode s__hbpc2 ON s__hbpc2.FEnum = s__HM_EM_WorkInfo.FIsReserved AND s__hbpc2.FCategoryTypeID='36923DC7-D782-4A8E-AB5E-BB97F80D069B'");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode s__hbpc3 ON s__hbpc3.FEnum = s__HM_EM_WorkInfo.FIsReview AND s__hbpc3.FCategoryTypeID='36923DC7-D782-4A8E-AB5E-BB97F80D069B'");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode s__hbpc4 ON s__hbpc4.FID = s__HM_EmployeesAddInfo.WorkAddress AND s__hbpc4.FCategoryTypeID='58E7EF4A-FEA1-4242-866B-F8F341F718CF'");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode s__hbpc5 ON s__hbpc5.FID = s__HM_EmployeesAddInfo.OtherUnit AND s__hbpc5.FCategoryTypeID='8BC4238B-6F41-4B69-8510-95B63F687FE2'");

            #region 判断合同的生成方式
            if (isLookHistory != "1")
            {
                // In the normal mode, only contracts with IsCurrentStatus 2 are joined. Mode "1"
                // joins every work contract of the employee, so one employee can appear once per
                // contract.
                SqlFrom.Append(@"
LEFT  JOIN HM_EM_Contracts s__HM_EM_Contracts ON s__HM_EM_Contracts.EM_ID = s__HM_Employees.EM_ID AND s__HM_EM_Contracts.IsCurrentStatus = 2 ");
            }
            else
            {
                SqlFrom.Append(@"
LEFT  JOIN (SELECT * FROM HM_EM_Contracts WHERE FIsWorkContract = 1) s__HM_EM_Contracts ON s__HM_EM_Contracts.EM_ID = s__HM_Employees.EM_ID ");
            }
            #endregion
            
            #region 多表连接
            SqlFrom.Append(@"
LEFT JOIN HM_EM_ContractInfo s__HM_EM_ContractInfo ON s__HM_EM_ContractInfo.ContractID=s__HM_EM_Contracts.ContractID");
            SqlFrom.Append(@"
LEFT JOIN HM_Employees HM_Employees1 ON s__HM_EM_Contracts.A_DelegatePerson = HM_Employees1.EM_ID ");
            SqlFrom.Append(@"
LEFT JOIN ORG_Unit s__OrgUnitA ON s__OrgUnitA.ID = s__HM_EM_Contracts.A_UnitID");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode HR_Base_PublicCode1 ON HR_Base_PublicCode1.FID = s__HM_EM_Contracts.ContractStatus");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode s__hbpc ON s__hbpc.FID = s__HM_EM_Contracts.FWorkContractType");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_PublicCode s__hbpc1 ON s__hbpc1.FID = s__HM_EM_Contracts.FEndWorkContractReason");
            SqlFrom.Append(@"
LEFT JOIN HR_Base_Item s__HR_Base_Item ON s__HR_Base_Item.FItemID=s__HM_EM_ContractInfo.CategoryID");
            #endregion
            string[] schemaNames = GetFilterValue().Split('|');
            // Extra joins are added only when a scheme is active, which GetFilterValue signals
            // with five pipe-separated parts.
            if (schemaNames.Length == 5)
            {
                // Lists, in bracket form, the aliases already joined or otherwise covered.
                // GetLeftJoinTable skips any table found here and adds newly joined ones.
                string strTables = "[s__HM_EM_Contracts]|" +
                                                "[s__HM_EM_ContractInfo]|" +
                                                "[s__HM_Employees]|" +
                                                "[HM_Employees1]|" +
                                                "[s__HM_EmployeesAddInfo]|" +
                                                "[s__HM_EM_SkillInfo]|" +
                                                "[s__HM_EM_WorkInfo]|" +
                                                "[s__HM_EM_WorkAddInfo]|" +
                                                "[s__HM_EM_WorkType]|" +
                                                "[s__ORG_JobClass]|" +
                                                "[s__ORG_Job]|" +
                                                "[s__ORG_Position_Employee]|" +
                                                "[s__ORG_Position]|" +
                                                 "[s__ORG_Unit]|" +
                                                "[s__OrgUnitA]|" +
                                                "[s__HR_Base_PublicCode]|" +
                                                "[HR_Base_PublicCode1]|" +
                                                "[s__hbpc]|" +
                                                "[s__hbpc1]|" +
                                                "[s__HR_Base_Item]|" +
                                                "[s__HM_EM_Data]|" +
                                                "[s__hbpc2]|" +
                                                "[s__hbpc3]" +
                                                "[s__hbpc4]" +
                                                "[s__hbpc5]";
                // Select, Where and Order are processed in turn with the same list, so a table
                // used by several nodes is joined only once.
                SqlFrom.Append(GetLeftJoinTable("Select", ref strTables));
                SqlFrom.Append(GetLeftJoinTable("Where", ref strTables));
                SqlFrom.Append(GetLeftJoinTable("Order", ref strTables));         
            }
            return SqlFrom.ToString();
        }

        /// <summary>
        /// 获取当前过滤方案的SQL片段
        /// </summary>
        private string GetFilterValue()
        {
            // An empty hidden field means no scheme was loaded, and it takes priority over any
            // session left from earlier.
            if (hdFilter.Value == "")
                return "";
            SchemaSession session = SchemaSessionFactory.Instance.GetSchemaSession("MYHT");
            if (session == null)
                return "";
            // Uses the same field order as the hidden field set in Page_Load.
            return session.SqlWhereAdvance + "|" + session.SqlSelect + "|" + session.SqlWhere + "|" + session.SqlOrder + "|" + session.SqlStatistic;
        }

        /// <summary>
        /// 获取需要左关联的表
        /// </summary>
        private string GetLeftJoinTable(string nodeName,ref string strTables)
        {
            // For the first scheme element named nodeName, adds a join for each child's tableName
            // not yet in strTables, and records the table there.
            StringBuilder sb = new StringBuilder();
            //先获取方案
            SchemaSession session = SchemaSessionFactory.Instance.GetSchemaSession("MYHT");
            if (session != null)
            {
                XmlNodeList nodeList = session.SchemaContent.GetElementsByTagName(nodeName);
                foreach (XmlNode childNode in nodeList[0].ChildNodes)
                {
                    // Every child node is read for its sysName and tableName attributes.
                    // ContractControlReport.GetSqlFromPart builds the join text from them.
                    string colName = childNode.Attributes["sysName"].Value;
                    string tableName = childNode.Attributes["tableName"].Value;
                    // If strTables already contains "[s__ORG_Unit]", a child on that table adds
                    // nothing.
                    if (strTables.IndexOf("[" + tableName + "]") == -1)
                    {
                        strTables = strTables + "|" + "[" + tableName + "]";
                        sb.Append(@"
" + ContractControlReport.GetSqlFromPart(colName, tableName));
                    }

                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 创建Grid的列
        /// </summary>
        /// <param name="column">指定列</param>
        private void CreateGridColumn(DataColumn column)
        {
            // Guid columns get no bound column. Other columns get a non-wrapping column whose
            // header and data field are both the column name.
            if (column.DataType == typeof(Guid))
            {
                return;
            }
            BoundColumn bc = new BoundColumn();
            bc.HeaderText = column.ColumnName;
            bc.DataField = column.ColumnName;
            bc.ItemStyle.Wrap = false;
        }

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <returns>数据表</returns>
        private DataTable GetDataSource()
        {
            DataTable dt;
            // Runs the assembled SQL into dt, then builds columns. The total set here is set again
            // by BindDataTableToGrid when rows exist.
            DbUtils.RunSelectCommand(this.GetSqlString(), out dt);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                this.CreateGridColumn(dt.Columns[i]);
            }
            int totalCount = dt.Rows.Count;
            if (totalCount > 0)
            {
                headInfo = string.Format(HRResource.GetResource("总计  {0}条记录", "009019032757"), totalCount);
            }
            return dt;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 引发 OnInit 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs </param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 此调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The Load and Click handlers are wired before base.OnInit, so Page_Load is attached
            // before the Load event is raised.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnRefresh.Click += new System.EventHandler(this.lbnRefresh_Click);
        }
        #endregion
    }
}
