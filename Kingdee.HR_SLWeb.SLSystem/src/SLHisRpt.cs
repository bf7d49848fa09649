/*
 * Builds a read-only salary change history report and renders it for a client-side ledger grid.
 * Page_Load reads the user's permission codes into ViewState, then GetDataSource takes the saved
 * report schema from session, rewrites its SQL, and adds joins, computed
 * before/after/increment/percentage columns, ordering and a WHERE clause built by GetWhereSql.
 * InitLegder turns the result's columns into header, merge and alignment script text.
 * GetJavascriptStringData turns each row into a pipe-delimited data string plus a row-colour
 * branch chosen by status. The page-level dtSource must be set before the string builders run,
 * because GetRowData reads its columns.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem {
    public class SLHisRpt : Kingdee.HR.Base.KDBasePage {
        #region 属性

        /// <summary>
        /// Kept in ViewState so a name set on one request survives postbacks; a missing or empty
        /// value falls back to the localized default title.
        /// </summary>
        protected string ReportName {
            get {
                if (ViewState["ReportName"] != null && ViewState["ReportName"].ToString() != string.Empty) {
                    return ViewState["ReportName"].ToString();
                } else {
                    return HRResource.GetResource("职员薪酬变更历史记录表", "009024037445");
                }
            }
            set {
                ViewState["ReportName"] = value;
            }
        }

        protected HRMSUIV92.UserControls.framebase MyBanner;

        /// <summary>
        /// Grid row count: data rows plus the two header rows, set only on the first load.
        /// </summary>
        protected int rows;
        protected int cols;
        protected string mergeTitle;
        protected string title, javascript, vbscript;
        /// <summary>
        /// Result set shared between Page_Load and GetRowData, which reads its column list instead
        /// of the table it is given.
        /// </summary>
        DataTable dtSource;
        protected string alignSet;
        protected int statType;
        private XmlDocument schemaContent;
        private XmlNode conditionNode;
        private XmlNode advanceNode;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Comma-joined permission codes, filled only on the first load and kept in ViewState for
        /// later requests; GetWhereSql turns each into a Code prefix filter.
        /// </summary>
        protected string RangesCode {
            get {
                if (ViewState["RangesCode"] != null) {
                    return ViewState["RangesCode"].ToString();
                }
                return string.Empty;
            }
            set { ViewState["RangesCode"] = value; }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e) {
            base.PrepareResources(typeof(SLHisRpt));
            this.MyBanner.text = HRResource.GetResource("职员薪酬变更历史记录表", "009024037445");
            //权限
            //取得当前人
            User currUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(UserID));
            string owneruuId = string.Empty;
            // A user with no Owner looks up the default schema with an empty owner id.
            if (currUser.Owner != null) owneruuId = currUser.Owner.ID.ToString();
            LedgerSetup ledger = new LedgerSetup();
            //暂存区是否存在账套，有则加载
            string jsonString = ledger.GetDefaultSchema(owneruuId, typeof(SLHisRpt).ToString());
            // Exposes the saved schema to client script as blobString; the value goes into a
            // double-quoted literal as returned, without any encoding.
            ltscript.Text = "var blobString = \"" + jsonString + "\";"; 

            if (!IsPostBack) {
                string[] rangeCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("e97a3387-1560-4921-b986-98eb103b8144"));
                string rangeCodeStr = string.Empty;

                // Joins the codes with commas and no trailing separator, e.g. {"01","02"} becomes
                // "01,02".
                foreach (string rangeCodeItem in rangeCode) {
                    if (rangeCodeStr != string.Empty) {
                        rangeCodeStr += ",";
                    }
                    rangeCodeStr += rangeCodeItem;
                }

                this.RangesCode = rangeCodeStr;

                dtSource = GetDataSource();
                // A null table (no filter text, a failed query) and an empty table both end the
                // response with an alert that closes the window, so no grid markup is produced.
                if (dtSource == null || dtSource.Rows.Count == 0) {
                    string strScript = "<script>alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！", "009024037453") + "'); window.close();</script>";
                    Response.Write(strScript);
                    Response.End();
                    return;
                }
                // Two extra rows for the two-level header that InitLegder sets up.
                rows = dtSource.Rows.Count + 2;
                InitLegder(dtSource);

                GetJavascriptStringData(dtSource);
            }
        }

        #region 获得报表数据串－数据为字符方式，主要是要达到最大效率
        /// <summary>
        /// 按照LEGDER控件的接口要求生成数据串形式的数据及行颜色脚本。
        /// </summary>
        private void GetJavascriptStringData(DataTable dt) {

            System.Text.StringBuilder sbData = new System.Text.StringBuilder();
            System.Text.StringBuilder sbScript = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++) {
                // Rows are numbered from 1; the first table row becomes rowdata[1] =
                // '1|cell|cell|...|'. The whole string is JavaScript-string-encoded because it
                // sits inside a single-quoted literal.
                sbData.AppendFormat("document.dict.rowdata[{0}] = '{0}|{1}';\ndocument.dict.rowid[{0}] = {0};\n", (i + 1), HttpUtility.JavaScriptStringEncode(GetRowData(dt.Rows[i])));

                // Column index 2 is FStatus, the third of the columns GetDataSource puts first.
                // Any status other than 4, 5 or 6 adds no colour branch.
                switch (dt.Rows[i][2].ToString()) {
                    case "4":
                        // The grid row is i + 3 because grid rows 1 and 2 hold the header, so
                        // table row 0 is grid row 3.
                        sbScript.AppendFormat("elseif (lRow = {0}) then \n strMsg = GetRowData(lRow -1) \n clrBack = RGB(255,255,255) \n", i + 3);//批准
                        break;
                    case "5":
                        sbScript.AppendFormat("elseif (lRow = {0}) then \n strMsg = GetRowData(lRow -1) \n clrBack = RGB(223,234,225) \n", i + 3);//审批中
                        break;
                    case "6":
                        sbScript.AppendFormat("elseif (lRow = {0}) then \n strMsg = GetRowData(lRow -1) \n clrBack = RGB(250, 249, 225) \n", i + 3);////以往记录
                        break;
                }
            }
            // Both strings are only built here, and only on the first request.
            vbscript = sbScript.ToString();
            javascript = sbData.ToString();
        }

        private string GetRowData(DataRow row) {

            // Columns named "<item prefix>.<name>" are combined salary items, and each produces
            // four cells instead of one.
            string itemStr = GetCheckItem() + ".";
            string itemName = string.Empty;

            System.Text.StringBuilder sbRow = new System.Text.StringBuilder();
            foreach (DataColumn col in dtSource.Columns)
            {
                if (col.ColumnName.StartsWith(itemStr)) {//组合情况下
                    // Takes the text after the first dot, so "项目.Base" gives "Base", which selects
                    // the _A, _B, _Increment and _Amplitude columns GetDataSource generated.
                    itemName = col.ColumnName.Substring(col.ColumnName.IndexOf(".") + 1);
                    sbRow.AppendFormat("{0}|{1}|{2}|{3}|",
                        GetCellData(row[string.Format("HR_PL_SalaryLayout_DefAmount.{0}_A", itemName)]),
                        GetCellData(row[string.Format("HR_PL_SalaryLayout_DefAmount.{0}_B", itemName)]),
                        GetCellData(row[string.Format("HR_PL_SalaryLayout_DefAmount.{0}_Increment", itemName)]),
                        GetCellData(row[string.Format("HR_PL_SalaryLayout_DefAmount.{0}_Amplitude", itemName)])
                        );
                    continue;
                }
                // Every cell, including the last, is followed by "|", so a row with n output cells
                // ends with a separator.
                sbRow.AppendFormat("{0}|", GetCellData(row[col.ColumnName]));
            }
            return sbRow.ToString();
        }

        private string GetCellData(object fieldData) {
            string result = string.Empty;
            // DBNull becomes an empty string; because its runtime type is DBNull it then falls to
            // the default branch unchanged.
            if (fieldData is System.DBNull == false) {
                result = fieldData.ToString();
            }
            switch (fieldData.GetType().ToString()) {
                case "System.DateTime":
                    try {
                        // Dates come out as yyyy-MM-dd; a value that will not reparse becomes
                        // empty instead of throwing.
                        result = DateTime.Parse(result).ToString("yyyy-MM-dd");
                    } catch {
                        result = string.Empty;
                    }
                    break;
                case "System.String":
                    // Line breaks and tabs are removed and straight apostrophes become ’, so the
                    // text cannot end the quoted literal or split a generated script line.
                    result = result.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("'", "’");
                    break;
                default:
                    break;
            }

            return result;
        }
        #endregion


        private string sql = string.Empty;
        protected StringBuilder MergeCellSB = new StringBuilder();
        /// <summary>
        /// Starts at 6, one for each fixed column GetDataSource puts at the front of the select
        /// list (FID, EM_ID, FStatus, FDataSource, employeename, versionName), and grows by 4 for
        /// each salary item.
        /// </summary>
        protected int hideColCount = 6;
        #region 初始化分组帐控件
        /// <summary>
        /// colNo tracks the grid column that gets a width or alignment, mergeColNo the column that
        /// gets a header merge; both start at 2 because column 1 is the sequence-number column.
        /// </summary>
        private void InitLegder(DataTable dt) {
            int colNo = 2;
            int mergeColNo = 2;
            StringBuilder sb = new StringBuilder();
            StringBuilder sbFrozon = new StringBuilder();
            StringBuilder title1 = new StringBuilder("|");
            string itemStr = GetCheckItem() + ".";

            sb.AppendFormat("{0}|", HRResource.GetResource("序号", "009024037455"));
            // The sequence-number header covers both header rows in column 1.
            MergeCellSB.Append(".Merge.MergeCell 1,1,2,1 \n");
            foreach (DataColumn col in dt.Columns) {
                if (col.ColumnName.StartsWith(itemStr)) {//组合情况下
                    // The resource text holds four pipe-separated sub-headers, one for each
                    // generated cell of the item.
                    title1.AppendFormat("{0}|", HRResource.GetResource("调整前|调整后|增量|增幅（%）", "009024037456"));
                    sb.AppendFormat("{0}||||", col.ColumnName);
                    // An item spans four columns in header row 1, with the sub-headers in row 2.
                    // Example: a plain column at 2 gives "1,2,2,2" and mergeColNo 3; an item then
                    // gives "1,3,1,6" and mergeColNo ends at 7.
                    MergeCellSB.AppendFormat(".Merge.MergeCell 1,{0},1,{1}\n", mergeColNo, mergeColNo + 3);
                    mergeColNo += 3;
                } else {
                    title1.Append("|");
                    sb.AppendFormat("{0}|", col.ColumnName);
                    MergeCellSB.AppendFormat(".Merge.MergeCell 1,{0},2,{0}\n", mergeColNo);
                }
                mergeColNo++;

                // These three named columns get fixed widths, then still fall through to the
                // type-based alignment below.
                if (col.ColumnName.Equals(HRResource.GetResource("组织单元全名称", "009024037491"))) {
                    sbFrozon.AppendFormat(".col({0}).Width = 313 \n", colNo);

                } else if (col.ColumnName.Equals(HRResource.GetResource("有效日期", "009024037492"))) {
                    sbFrozon.AppendFormat(".col({0}).Width = 70 \n", colNo);

                } else if (col.ColumnName.Equals(HRResource.GetResource("薪酬方案名称", "009024037493"))) {
                    sbFrozon.AppendFormat(".col({0}).Width = 125 \n", colNo);

                } else if (col.ColumnName.StartsWith(itemStr)) {
                    sbFrozon.AppendFormat(".col({0}).Align = E_LDG_AlignRight \n", colNo++);
                    sbFrozon.AppendFormat(".col({0}).Align = E_LDG_AlignRight \n", colNo++);
                    sbFrozon.AppendFormat(".col({0}).Align = E_LDG_AlignRight \n", colNo++);
                    sbFrozon.AppendFormat(".col({0}).Align = E_LDG_AlignRight \n", colNo++);
                    continue;
                }

                switch (col.DataType.ToString()) {
                    case "System.String":
                        sbFrozon.AppendFormat(".col({0}).Align = E_LDG_AlignLeft \n", colNo++);
                        break;
                    default:
                        sbFrozon.AppendFormat(".col({0}).Align = E_LDG_AlignRight \n", colNo++);
                        break;
                }
            }

            // mergeColNo is always one past the last column, so in the example above cols is 6.
            this.cols = (mergeColNo - 1);
            this.title = title1.ToString();
            this.mergeTitle = sb.ToString();
            this.alignSet = sbFrozon.ToString();
        }
        #endregion

        #region 获得报表数据源
        private DataTable GetDataSource() {
            DataTable dt = new DataTable();
            //获取联查的参数字符串
            ////暂存区
            this.schemaContent = SchemaSessionFactory.Instance.GetSchemaContentFromSession("slhistoryrpt");

            SchemaContentParser sparser = new SchemaContentParser(schemaContent, true);
            sql = sparser.Sql;
            // The parser's Advance section feeds conditionNode and its StatMode section feeds
            // advanceNode; GetWhereSql reads the two in that order.
            this.conditionNode = sparser.Advance;
            this.advanceNode = sparser.StatMode;

            // Both tests use the unmodified SQL and are case-sensitive, so lower-case "where" or
            // "order" counts as missing.
            bool sqlHaveWhere = sql.IndexOf("WHERE") == -1 ? false : true;
            bool sqlHaveOrder = sql.IndexOf("ORDER") == -1 ? false : true;
            DataTable dtTitle = Kingdee.HR_SLBF.SLReport.GetSlItemTitleData();

            string langField = string.Empty;
            StringBuilder sbSlItemField = new StringBuilder();
            // Picks which localized name column of the item titles names the generated columns;
            // unknown cultures use FITEMNAME.
            switch (CultureName.ToLower().Trim()) {
                case "en":
                    langField = "FITEMNAME_EN";
                    break;
                case "zh-cht":
                    langField = "FITEMNAME_CHT";
                    break;
                default:
                    langField = "FITEMNAME";
                    break;
            }


            // dt was just created, so this block always runs.
            if (dt != null) {
                    //附加薪酬方案字段列
                    foreach (DataRow dr in dtTitle.Rows) {
                        this.hideColCount += 4;
                        // For each item, field + "_" is read as the value before the change and
                        // field as the value after. Increment is after minus before; Amplitude is
                        // that difference times 100 over before, cast to decimal(18,2). Both are
                        // NULL when before is NULL or zero, or after is NULL. Example: 5000 to
                        // 5500 gives 500 and 10.00.
                        sbSlItemField.Append("HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_ " +
                            //调整前
                            "AS [HR_PL_SalaryLayout_DefAmount." + dr[langField] + "_A]," +
                            //调整后
                            "HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + " AS [HR_PL_SalaryLayout_DefAmount." + dr[langField] + "_B]," +
                            //增量 
                            "(Case " +
                            "When HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_ is null " +
                            "then null " +
                            "When HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_ =0 then null " +
                            "When HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + " is null then null " +//0减null算null
                            "else ISNULL(HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + ",0)-ISNULL(HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_,0) end) " +
                            "AS [HR_PL_SalaryLayout_DefAmount." + dr[langField] + "_Increment]," +
                            //增幅
                            "(Case " +
                            "When HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_ is null then null " +
                            "When HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_ = 0 then null " +//被除数不能为null
                            "When HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + " is null then null " +//0除以null算null
                            "else Cast((ISNULL(HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + ",0)-ISNULL(HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_,0))*100/ISNULL(HR_PL_SalaryLayout_DefAmount." + dr["FEmpField"] + "_,1) AS decimal(18,2)) end) " +
                            "AS [HR_PL_SalaryLayout_DefAmount." + dr[langField] + "_Amplitude],");
                    }

                    //后插入组织id 

                    string joinInsert = "HR_PL_SalaryLayout_DefProp.FID,HR_PL_SalaryLayout_DefProp.EM_ID,HR_PL_SalaryLayout_DefAmount.FStatus,HR_PL_SalaryLayout_DefAmount.FDataSource,V_HR_SLHISREPORT.employeename,HR_PL_Version.fname as versionName," + sbSlItemField.ToString();
                    // SELECT has six characters, so +7 also skips the following space. The
                    // inserted list ends with a comma, which joins it to the original select list.
                    string joinOrg = sql.Insert(sql.IndexOf("SELECT") + 7, joinInsert);

                    string subString = sql.Substring(7, sql.ToUpper().IndexOf("FROM"));

                    //左联表
                    if (sql.ToUpper().IndexOf("JOIN HR_PL_SALARYLAYOUT_DEFAMOUNT") == -1) {
                        string leftJoinSalarySerlfType = " INNER JOIN HR_PL_SalaryLayout_DefAmount ON" +
                   " (HR_PL_SalaryLayout_DefAmount.FID = hr_pl_salarylayout_defprop.FID AND " +
                   "(HR_PL_SalaryLayout_DefAmount.FStatus = 5 OR HR_PL_SalaryLayout_DefAmount.FStatus=6 OR HR_PL_SalaryLayout_DefAmount.FStatus=4))";
                        leftJoinSalarySerlfType += "\n";
                        // "FROM HR_PL_SALARYLAYOUT_DEFPROP" is 31 characters, so the join is
                        // placed right after that table name. The join keeps only statuses 4, 5
                        // and 6.
                        joinOrg = joinOrg.Insert(joinOrg.ToUpper().IndexOf("FROM HR_PL_SALARYLAYOUT_DEFPROP") + 31, leftJoinSalarySerlfType);

                    }

                    // The view join is added only when the SQL names the view without already
                    // joining it. It goes before WHERE or ORDER, or at the end when neither
                    // exists.
                    if ((sql.ToUpper().IndexOf("V_HR_SLHISREPORT") != -1) && (sql.ToUpper().IndexOf("JOIN V_HR_SLHISREPORT") == -1)) {
                        string leftJoinOrg = " INNER JOIN " +
                       "v_HR_SLHisReport ON v_HR_SLHisReport.EM_ID = HR_PL_SalaryLayout_DefProp.EM_ID";
                        leftJoinOrg += "\n";
                            if (sqlHaveWhere == false) {
                            if (sqlHaveOrder == false) {
                                 joinOrg = joinOrg.Insert(joinOrg.Length,leftJoinOrg);
                            } else {
                                joinOrg = joinOrg.Insert(joinOrg.IndexOf("ORDER"), leftJoinOrg);
                            }
                        } else {
                            joinOrg = joinOrg.Insert(joinOrg.IndexOf("WHERE"), leftJoinOrg);
                        }
                    }

                    string orderInsert = " HR_PL_SalaryLayout_DefAmount.FValidDate ASC,HR_PL_SalaryLayout_DefAmount.FEnabled ASC";
                    
                    //在尾部直接插入，需要对原排序字段的sql作修改 
                    if (sqlHaveOrder == false) {
                        // Setting sqlHaveOrder here makes every later insertion land before the
                        // new ORDER BY instead of at the end.
                        joinOrg = joinOrg + " ORDER BY" + orderInsert;
                        sqlHaveOrder = true;
                    } else {
                        string orderSql = joinOrg.Substring(joinOrg.IndexOf("ORDER"));
                        if (orderSql.IndexOf("HR_PL_SalaryLayout_DefAmount.FValidDate ASC") != -1) {
                            // 43 is the length of "HR_PL_SalaryLayout_DefAmount.FValidDate ASC",
                            // so the FEnabledDate tie-break lands right after the last match; the
                            // DESC case uses 44 the same way.
                            joinOrg = joinOrg.Insert(joinOrg.LastIndexOf("HR_PL_SalaryLayout_DefAmount.FValidDate ASC") + 43, ",HR_PL_SalaryLayout_DefAmount.FEnabledDate ASC");
                        }
                        if (orderSql.IndexOf("HR_PL_SalaryLayout_DefAmount.FValidDate DESC") != -1) {
                            joinOrg = joinOrg.Insert(joinOrg.LastIndexOf("HR_PL_SalaryLayout_DefAmount.FValidDate DESC") + 44, ",HR_PL_SalaryLayout_DefAmount.FEnabledDate DESC");
                        }


                    }

                    string leftJoinVersion = string.Empty;
                    leftJoinVersion = " INNER JOIN " +
                   "HR_PL_Version ON HR_PL_Version.FID = HR_PL_SalaryLayout_DefProp.FVersionID";
                    leftJoinVersion += "\n";
                    // By this point sqlHaveOrder is always true, so without a WHERE the version
                    // join goes before ORDER.
                    if (sqlHaveWhere == false) {
                        if (sqlHaveOrder == false) {
                            joinOrg = joinOrg.Insert(joinOrg.Length, leftJoinVersion);
                        } else {
                            joinOrg = joinOrg.Insert(joinOrg.IndexOf("ORDER"), leftJoinVersion);
                        }
                    } else {
                        joinOrg = joinOrg.Insert(joinOrg.IndexOf("WHERE"), leftJoinVersion);
                    }
                #region where 后面插入条件
                    string whereText = GetWhereSql(conditionNode, advanceNode);
                    // An empty result, meaning no permission codes, makes the page show its
                    // no-results alert.
                    if (whereText == string.Empty) return null;

                    // The WHERE clause is placed before ORDER, after every join inserted above.
                    if (sqlHaveWhere == false)//原sql没有where
                    {
                        whereText = " WHERE " + whereText;
                    } else {
                        whereText = " AND " + whereText;
                    }

                    whereText += "\n";

                    if (sqlHaveOrder == false)//原sql没有order
                    {
                        joinOrg = joinOrg.Insert(joinOrg.Length, whereText);
                    } else {
                        joinOrg = joinOrg.Insert(joinOrg.IndexOf("ORDER"), whereText);
                    }

                    #endregion

                    try {
                        // Any database error is swallowed, and the null table is treated by
                        // Page_Load like an empty result.
                        DbUtils.RunSelectCommand(joinOrg , out dt);
                    } catch {
                        dt = null;
                    }
            }
            return dt;
        }
        #endregion
        #region 组合报表查询
        private string GetWhereSql(XmlNode conditionNode, XmlNode advanceNode) {
            StringBuilder whereText = new StringBuilder();
            // Both node texts are joined with "~" and split into one field array. Index 1 holds
            // organisation codes, 3 version ids, 5 employee ids, 7 and 8 the date bounds, 9 to 11
            // the status flags and 12 to 14 the Status flags. Shorter input throws
            // IndexOutOfRangeException.
            string[] paramText = (conditionNode.InnerText + "~" + advanceNode.InnerText).Split('~');
            whereText.Append(" (HR_PL_SalaryLayout_DefAmount.FDataSource IS NOT NULL) ");

            //组织
            if (string.Compare(paramText[1].Trim(), string.Empty) == 0) return null;
            string[] org = paramText[1].Trim().Split(',');
            // Prefix LIKE matching, so code "01" also matches "0101" and any other code that
            // starts with it.
            whereText.Append(" AND ( v_HR_SLHisReport.Code like '" + SqlQuote(org[0]) + "%' ");
            for (int i = 1; i < org.Length; i++) {
                whereText.Append("  OR v_HR_SLHisReport.Code like '" + SqlQuote(org[i]) + "%' ");
            }
            whereText.Append(" ) ");

            //薪酬版本
            if (string.Compare(paramText[3].Trim(), string.Empty) != 0) {
                // Version and employee values are split without trimming, so spaces around commas
                // stay inside the compared literals.
                string[] salaryserf = paramText[3].Split(',');
                whereText.Append(" AND ( HR_PL_SalaryLayout_DefProp.FVersionID = '" + SqlQuote(salaryserf[0]) + "' ");
                for (int i = 1; i < salaryserf.Length; i++) {
                    whereText.Append("  OR HR_PL_SalaryLayout_DefProp.FVersionID = '" + SqlQuote(salaryserf[i]) + "' ");
                }
                whereText.Append(" ) ");
            }


            string[] employee;
            //员工
            if (string.Compare(paramText[5].Trim(), string.Empty) != 0) {
                employee = paramText[5].Split(',');
                whereText.Append(" AND ( HR_PL_SalaryLayout_DefProp.EM_ID = '" + SqlQuote(employee[0]) + "' ");
                for (int i = 1; i < employee.Length; i++) {
                    whereText.Append("  OR HR_PL_SalaryLayout_DefProp.EM_ID = '" + SqlQuote(employee[i]) + "' ");
                }
                whereText.Append(" ) ");
            }

            //日期（有效日期）
            if ((string.Compare(paramText[7].Trim(), string.Empty) != 0) && string.Compare(paramText[8].Trim(), string.Empty) != 0) {
                whereText.Append(" AND ( HR_PL_SalaryLayout_DefAmount.FValidDate BETWEEN '" + SqlQuote(paramText[7].Trim()) + "' AND '" + SqlQuote(paramText[8].Trim()) + "') ");
            } else if (string.Compare(paramText[7].Trim(), string.Empty) != 0) {
                whereText.Append(" AND ( HR_PL_SalaryLayout_DefAmount.FValidDate >= '" + SqlQuote(paramText[7].Trim()) + "') ");
            } else if (string.Compare(paramText[8].Trim(), string.Empty) != 0) {
                whereText.Append(" AND ( HR_PL_SalaryLayout_DefAmount.FValidDate <= '" + SqlQuote(paramText[8].Trim()) + "') ");
            }

            string itemState = string.Empty;

            //已批准
            if (System.Convert.ToBoolean(paramText[9].Trim())) {
                itemState = "4";
            }

            //正在审批
            if (System.Convert.ToBoolean(paramText[10].Trim())) {
                if (itemState == string.Empty) {
                    itemState = "5";
                } else {
                    itemState += ",5";
                }
            }

            //以往记录
            if (System.Convert.ToBoolean(paramText[11].Trim())) {
                if (itemState == string.Empty) {
                    itemState = "6";
                } else {
                    itemState += ",6";
                }
            }

            // The selected codes become a quoted list. Flags true, false, true give IN ('4','6');
            // with none set the list is IN ('').
            whereText.Append(" AND ( HR_PL_SalaryLayout_DefAmount.FStatus in ('" + itemState.Replace(",", "','") + "')) ");

            //组织在职状态 
            string stateOrgCond = string.Empty;
            // Flags 12 to 14 map to Status 1, 2 and 3, joined with OR. When none is set, Status is
            // not filtered.
            if (System.Convert.ToBoolean(paramText[12].Trim())) {
                stateOrgCond = " v_HR_SLHisReport.Status = 1";
            }
            if (System.Convert.ToBoolean(paramText[13].Trim())) {
                if (stateOrgCond == string.Empty) {
                    stateOrgCond = " v_HR_SLHisReport.Status = 2";
                } else {
                    stateOrgCond += "  OR v_HR_SLHisReport.Status = 2";
                }
            }
            if (System.Convert.ToBoolean(paramText[14].Trim())) {
                if (stateOrgCond == string.Empty) {
                    stateOrgCond = " v_HR_SLHisReport.Status = 3";
                } else {
                    stateOrgCond += "  OR v_HR_SLHisReport.Status = 3";
                }
            }
            if (stateOrgCond != string.Empty) {
                whereText.Append(" AND ( " + stateOrgCond + ") ");
            }


            whereText.Append(" AND (HR_PL_SalaryLayout_DefAmount.FIsAgree = 1 )");

            // Without permission codes no filter is returned, and GetDataSource then returns null.
            if (RangesCode.Trim() == string.Empty) return string.Empty;
            string[] rangeCode = RangesCode.Split(',');
            // Limits rows to codes under the user's permitted prefixes, on top of the organisation
            // filter chosen above.
            whereText.Append(" AND (v_HR_SLHisReport.Code like '" + SqlQuote(rangeCode[0].Trim()) + "%'");
            for (int i = 1; i < rangeCode.Length; i++) {
                whereText.Append(" OR v_HR_SLHisReport.Code like '" + SqlQuote(rangeCode[i].Trim()) + "%'");
            }
            whereText.Append(") ");

            return whereText.ToString();
        }

        /// <summary>
        /// Doubles single quotes so each value stays inside its quoted SQL literal; null becomes
        /// empty.
        /// </summary>
        private static string SqlQuote(string value) {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        #endregion

        #region 获得配置的字符串（薪酬 or 类型 or 岗位）
        /// <summary>
        /// Gives the culture-specific column prefix that marks combined salary items; InitLegder
        /// and GetRowData must use the same prefix to agree on column counts.
        /// </summary>
        private string GetCheckItem() {
            string result = string.Empty;
            switch (CultureName.ToLower()) {
                case "en":
                    result = "Item";
                    break;
                case "zh-cht":
                    result = "項目";
                    break;
                default:
                    result = "项目";
                    break;
            }
            return result;
        }
        #endregion





        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before the
        /// page raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
