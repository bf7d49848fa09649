/*
 * Runs the resigned-employee report query and hands the result to the browser as script text. On
 * the first request, Page_Load stores the user's permission range codes in view state.
 * GetDataSource then takes the report schema from session, splices fixed position columns, joins
 * and the GetAdvanceSql filter into the schema SQL, and runs it. When rows come back, the title,
 * counts, alignment lines and per-row data strings are built from m_dtSource into protected
 * fields. Otherwise the response is replaced by an alert that closes the window. Row text is
 * pipe-delimited and escaped for a single-quoted script literal.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.OutOfPositionManage
{
    /// <summary>
	/// DimissionEmployeeManagement 的摘要说明。
	/// 离职职员管理查询
	/// </summary>
    public class DimissionEmployeeManagement : Kingdee.HR.Base.KDBasePage
    {
        #region 页面控件
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Literal ltscript;
        protected Literal ltblob;
        #endregion

        #region 页面状态
        #region RangesCode
        /// <summary>
        /// 权限范围
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string when nothing has been stored yet, so a caller that splits
            // the value always gets at least one element.
            get
            {
                if (ViewState["RangesCode"] != null)
                {
                    return ViewState["RangesCode"].ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            set
            {
                // Kept in view state so the comma-joined codes survive postbacks, where Page_Load
                // does not rebuild them.
                ViewState["RangesCode"] = value;
            }
        }
        #endregion
        #endregion


        #region 页面变量
        /// <summary>
        /// m_cols is one more than the table's column count because a serial-number column is
        /// prepended. m_rows is likewise one more than the number of data rows.
        /// </summary>
        protected int m_rows;                       // 显示记录数
        protected int m_cols;                       // 显示列数

        protected string m_title;                   // 标题字段
        protected string m_javascript;              // 所传递的JS
        protected string m_vbscript;                // 传递的脚本

        // 私有变量 连机构存储数据库所有的数据
        private DataTable m_dtSource;
        protected string m_alignSet;                // 报表每列的位置
        /// <summary>
        /// Schema document read from session by GetDataSource; the SQL, advance and stat-mode
        /// values below are parsed from it.
        /// </summary>
        private XmlDocument m_schemaContent;
        // SQL语句
        private string m_sql;
        // 高级SQL项
        private System.Xml.XmlNode m_advance;
        // 统计方式
        private System.Xml.XmlNode m_statMode;
        #endregion

        #region 页面控件ID
        /// <summary>
        /// Banner text and the blobString script are produced on every request. The permission
        /// range and report data are built only on the first request. The range must be stored
        /// before GetDataSource runs, because GetAdvanceSql reads RangesCode.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            #region 进行资源国际化翻译
            this.PrepareResources(typeof(DimissionEmployeeManagement));
            MyBanner1.text = HRResource.GetResource("离职职员管理", "009019029269");
            #endregion
            
            #region 新建报表逻辑
            // The signed-in user's owner ID selects which saved default schema LedgerSetup returns
            // for this page type.
            string userName = System.Web.HttpContext.Current.User.Identity.Name;
			Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User usr = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);
			string userID = usr.Owner.ID.ToString();
			LedgerSetup ls = new LedgerSetup();
            string schema = ls.GetDefaultSchema(userID,typeof(DimissionEmployeeManagement).ToString());
            // Emits a script declaration of blobString whose value is the schema text placed
            // between double quotes as returned.
            this.ltblob.Text = " var blobString = \"" + schema +"\";";
            #endregion

            if (!Page.IsPostBack)
            {
                #region 获取所有权限范围
                // Permission codes for the fixed function identifier are joined with commas, e.g.
                // {"01","0203"} becomes "01,0203". A separator is written only once ranges is
                // non-empty, so there is no leading comma.
                string[] perCode = WebUtils.GetPermissionCode(new Guid("736FC811-3103-4A42-9392-4A7205DA60A6"));
                string ranges = string.Empty;
                foreach (string s in perCode)
                {
                    if (ranges != string.Empty)
                    {
                        ranges += ",";
                    }
                    ranges += s;
                }
                RangesCode = ranges;
                #endregion
                
                #region 报表数据
                // m_dtSource must be assigned before GetJavascriptStringData, because GetRowData
                // reads rows from this field rather than from the table argument.
                m_dtSource = GetDataSource();
                if (m_dtSource != null && m_dtSource.Rows.Count > 0)
                {
                    m_title = GetTitleRow(m_dtSource);
                    // One extra column for the serial number that GetTitleRow and
                    // GetJavascriptStringData both put first.
                    m_cols = m_dtSource.Columns.Count + 1;
                    m_alignSet = GetColAlignString(m_dtSource);
                    m_rows = m_dtSource.Rows.Count + 1;
                    m_javascript = GetJavascriptStringData(m_dtSource);
                }
                else
                {
                    // An empty or failed query clears any buffered output and writes an alert with
                    // the localized no-result message followed by window.close. Response.End then
                    // stops the page from rendering further.
                    Response.Clear();
                    Response.Write("<script>alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！", "009019029286") 
                        + "');window.close();</script>");
                    Response.End();
                }
                #endregion
            }

        }
        #endregion

        #region 填充P控件的数据集合
        /// <summary>
        /// 填充
        /// </summary>
        /// <returns></returns>
        private string GetJavascriptStringData(DataTable dt)
        {
            // For each row i, emits two statements. rowdata[i] gets the 1-based serial, a pipe,
            // and the escaped pipe-joined fields; rowid[i] gets i. A first row with fields "abc"
            // and 5 yields document.dict.rowdata[0] = '1|abc|5|'; and document.dict.rowid[0] = 0;
            // on separate lines.
            StringBuilder strb = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strb.Append("document.dict.rowdata[" + i.ToString() + "] = '");
                strb.Append((i + 1).ToString() + "|");
                strb.Append(EncodeJsString(this.GetRowData(i)));
                strb.Append("';");
                strb.Append("\n");
                strb.Append("document.dict.rowid[" + i.ToString() + "] = " + i.ToString() + ";");
                strb.Append("\n");
            }
            return strb.ToString();
        }

        private static string EncodeJsString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '<': sb.Append("\\u003c"); break;
                    case '>': sb.Append("\\u003e"); break;
                    case '&': sb.Append("\\u0026"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u" + ((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion

        #region 获得表格每列的对齐方式
        /// <summary>
        /// 获取报表Col的对齐设置
        /// </summary>
        /// <returns></returns>
        private string GetColAlignString(DataTable dt)
        {
            // Writes one line per displayed column, from 1 to Columns.Count + 1, so the serial
            // column is included. A 3-column table gives .col(1) through .col(4), all centered.
            // Each line begins with '.col(' and names no object of its own.
            StringBuilder strb = new StringBuilder();
            for (int i = 1; i <= dt.Columns.Count + 1; i++)
            {
                strb.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignCenter");
                strb.Append("\n");
            }
            return strb.ToString();
        }
        #endregion

        #region 获得数据行集
        /// <summary>
        /// 获取指定行的数据集合（数据行）
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string GetRowData(DataRow row)
        {
            string strTmp = "";
            int nTmp = row.Table.Columns.Count;
            for (int i = 0; i < nTmp; i++)
            {
                strTmp += this.ConvertData(row[i]);
            }
            return strTmp;
        }
        /// <summary>
        /// Concatenates ConvertData output for every column of row nRow in m_dtSource, so each
        /// field, the last one included, ends with '|'.
        /// </summary>
        private string GetRowData(int nRow)
        {
            string strTmp = "";
            int ncol = m_dtSource.Columns.Count;
            for (int nCol = 0; nCol < ncol; nCol++)
            {
                strTmp += ConvertData(m_dtSource.Rows[nRow][nCol]);
            }
            return strTmp;
        }
        #endregion

        #region 依据数据格式转换成相应字符,返回转换后的数据
        /// <summary>
        /// 依据数据格式转换成相应字符
        /// </summary>
        /// <param name="fieldData"></param>
        /// <returns>返回转换后的数据</returns>
        private string ConvertData(object fieldData)
        {
            string strVal = "";
            string strTrim = "";
            // Dispatches on the runtime type name. A DBNull from an empty cell falls to the
            // default branch, has an empty ToString, and becomes just "|".
            switch (fieldData.GetType().ToString())
            {
                case "System.DateTime":
                    // Dates lose their time part and use the current culture's short date format.
                    strVal = ((DateTime)(fieldData)).ToShortDateString();
                    break;
                case "System.Boolean":
                    // Boolean ToString gives "True" or "False", lowercased here and shown as the
                    // localized yes or no text.
                    strTrim = fieldData.ToString().Trim().ToLower();
                    if (strTrim == "true")
                    {
                        strVal = HRResource.GetResource("是", "009019027833");
                    }
                    else if (strTrim == "false")
                    {
                        strVal = HRResource.GetResource("否", "009019027834");
                    }
                    break;
                default:
                    // Other values are trimmed first and then lose every LF and CR, so a row stays
                    // on one script line: " a\r\nb " becomes "ab".
                    strTrim = fieldData.ToString().Trim();
                    if (strTrim.IndexOf('\n') != -1)
                    {
                        strTrim = strTrim.Replace("\n", "");//替换换行字符
                    }
                    if (strTrim.IndexOf('\r') != -1)
                    {
                        strTrim = strTrim.Replace("\r", "");//替换回车字符
                    }
                    strVal = strTrim;
                    break;
            }

            // Every value, even an empty one, ends with '|', which keeps field positions aligned
            // with the title columns.
            strTrim = "";
            strTrim += '|';
            strVal += strTrim;
            return strVal;
        }
        #endregion

        #region 获得表格的title
        /// <summary>
        /// 获得表格的title
        /// </summary>
        /// <returns></returns>
        private string GetTitleRow(DataTable dt)
        {
            string strTitile = "";
            #region 前加一列‘序号’列，并适当缩小列宽
            // The localized serial heading comes first, then each column name with a trailing '|'.
            // Columns Name and Date give heading|Name|Date|.
            strTitile = strTitile + HRResource.GetResource("序号", "009019029283") + "|";
            #endregion

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                strTitile += dt.Columns[i].ColumnName;
                strTitile += '|';
            }
            return strTitile;
        }
        #endregion

        #region SQL字符串转义
        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value stays inside one SQL string literal, e.g. it's
            // becomes it''s. A null value is handed back unchanged.
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }
        #endregion

        #region 根据后台设置获取当前用户权限范围
        /// <summary>
        /// 获取筛选语句
        /// </summary>
        /// <param name="advanceNode">advance节点</param>
        /// <param name="statNode">stat节点</param>
        /// <returns></returns>
        private string GetAdvanceSql(System.Xml.XmlNode advanceNode, System.Xml.XmlNode statNode)
        {
            // Builds ANDed conditions that always start with the resigned-status test and always
            // end with the permission-range group; only the conditions between them depend on user
            // input.
            StringBuilder strb = new StringBuilder();

            // Stat text and advance text are joined with '~' and split together. When the stat
            // text holds no '~', index 0 is the stat mode and the advance fields start at index 1,
            // which is the layout the indexes below read.
            string txtResult = statNode.InnerText + "~" + advanceNode.InnerText;
            string[] findType = txtResult.Split('~');
            //人员状态：离职

            strb.Append("( HR_V_OutOfPosition_Relation.Status = 2)");


            // A non-empty name adds a contains match on the person's name.
            if (findType[1].Trim() != string.Empty)
            {
                strb.Append(" And HR_V_OutOfPosition_Relation.Name like '%" + EscapeSql(findType[1].Trim()) + "%' ");
            }
            if (findType[3].Trim() != string.Empty)
            {
                // Dismission types arrive one per CRLF-separated line, and each separator becomes
                // quote-comma-quote, so "A\r\nB" gives DimissionType in ('A','B').
                string dimissionTypes = EscapeSql(findType[3].Trim()).Replace("\r\n", "','");
                strb.Append(" And HR_V_Wf_Dimission.DimissionType in ('"+ dimissionTypes +"') ");
            }
            if (findType[4].Trim() != string.Empty)
            {
                // Reason IDs are comma-separated and become a quoted IN list the same way: "1,2"
                // gives ('1','2').
                string reasonIds = EscapeSql(findType[4].Trim()).Replace(",", "','");
                strb.Append(" And HECD.id in ('" + reasonIds + "')");
            }
            if (findType[6].ToLower().Trim() == "true")
            {
                // When the company flag is "true", each comma-separated code becomes a prefix
                // match. "01,02" gives AND (UnitCode like '01%' OR UnitCode like '02%').
                string[] companies = findType[7].Trim().Split(',');
                for (int i = 0; i < companies.Length; i++)
                {
                    if (i == 0)
                        strb.Append(" AND (HM_EM_OutOfPositionManageUnit.UnitCode like '" + EscapeSql(companies[i].Trim()) + "%'");
                    else
                        strb.Append(" OR HM_EM_OutOfPositionManageUnit.UnitCode like '" + EscapeSql(companies[i].Trim()) + "%'");
                }
                strb.Append(") ");
            }
            else if (findType[9].ToLower().Trim() == "true")
            {
                // Reached only when the company flag is not "true"; matches the unit name by
                // substring.
                strb.Append(" And HR_V_Wf_Dimission.UnitName like '%" + EscapeSql(findType[10].Trim()) + "%' ");
            }
            //离职日期范围
            if (findType[11].Trim() != "" && findType[12].Trim() != "")
            {
                // Both dates give an inclusive BETWEEN. Only an end date gives <=, only a start
                // date gives >=, and neither adds no date condition.
                strb.Append(" AND HR_V_Wf_Dimission.DimissionDate BETWEEN  '" + EscapeSql(findType[11].Trim()) +
                    "' AND '" + EscapeSql(findType[12].Trim()) + "'");
            }
            else if (findType[11].Trim() == "" && findType[12].Trim() != "")
            {
                strb.Append(" AND HR_V_Wf_Dimission.DimissionDate <=  '" + EscapeSql(findType[12].Trim()) + "'");
            }
            else if (findType[11].Trim() != "" && findType[12].Trim() == "")
            {
                strb.Append(" AND HR_V_Wf_Dimission.DimissionDate >=  '" + EscapeSql(findType[11].Trim()) + "'");
            }
            // Permission codes from RangesCode form a second prefix group of the same shape,
            // closed by the parenthesis appended after the loop.
            string[] companyCode = RangesCode.Split(',');
            for (int i = 0; i < companyCode.Length; i++)
            {
                if (i == 0)
                    strb.Append(" AND (HM_EM_OutOfPositionManageUnit.UnitCode like '" + companyCode[i].Trim() + "%'");
                else
                    strb.Append(" OR HM_EM_OutOfPositionManageUnit.UnitCode like '" + companyCode[i].Trim() + "%'");
            }
            strb.Append(") ");
            return strb.ToString();
        }
        #endregion

        #region "返回报表数据集"
        private DataTable GetDataSource()
        {
            // The schema XML is taken from session under the key given by the Type query-string
            // value.
            m_schemaContent = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaContentFromSession(Request["Type"]);

            SchemaContentParser schemaParser = new SchemaContentParser(m_schemaContent, true);

            m_sql = schemaParser.Sql;
            m_advance = schemaParser.Advance;
            m_statMode = schemaParser.StatMode;

            // These keyword tests are case-sensitive, so WHERE, ORDER and SELECT must be upper
            // case in the schema SQL for the splices to land where expected.
            bool IsExistedWhere = (m_sql.IndexOf("WHERE") == -1 ? false : true);
            bool IsExistedOrderBy = (m_sql.IndexOf("ORDER", 0) == -1 ? false : true);

            //显示原所在职位
            string positionColumns = string.Format(@"HR_V_OutOfPosition_Relation.EM_ID,HR_V_Wf_Dimission.OutOfPositionType as Type,
                                        HR_V_OutOfPosition_Relation.CompanyCode,
                                        HR_V_OutOfPosition_Relation.DepartmentCode,
                                        HR_V_OutOfPosition_Relation.CompanyOrderCode,
                                        HR_V_OutOfPosition_Relation.DepartmentOrderCode,
                                        HR_V_OutOfPosition_Relation.PositionCode,
                                        HR_V_OutOfPosition_Relation.PositionName as '{0}',", HRResource.GetResource("原所在职位", "009019056043"));

            // Adding 7 skips "SELECT" and the one character after it, so the position columns come
            // first. The inserted text ends with a comma, so the schema's own column list
            // continues after it.
            string tmpSQLOrg = m_sql.Insert(m_sql.IndexOf("SELECT") + 7, positionColumns);
            // Links each person to their current management-unit row, its dismission process
            // record, the reason code and the org unit.
            string fromsql =
                    "Left join HM_EM_OutOfPositionManageUnit ON HR_V_OutOfPosition_Relation.EM_ID" +
                    " = HM_EM_OutOfPositionManageUnit.EM_ID  AND HM_EM_OutOfPositionManageUnit.IsCurStatus = 1\n";
            fromsql += " INNER join HR_V_Wf_Dimission On HR_V_Wf_Dimission.ID = HM_EM_OutOfPositionManageUnit.ProcessID\n";
            fromsql += " LEFT join HM_EM_Code_DimmissionReason HECD On HECD.ID  = HR_V_Wf_Dimission.Reason\n";
            fromsql += " LEFT JOIN ORG_UNIT OU ON OU.ID = HM_EM_OutOfPositionManageUnit.UNITID \n";

            //重复检查对配置文件中JOIN语句的设置，如果配置文件中已经设置，则无需设置//
            if (m_sql.ToUpper().IndexOf("JOIN V_REPORT_STATINFO") == -1)
            {
                // Reached only if the schema SQL does not already join the statistics view. The
                // join is LEFT when the schema SQL contains LEFT anywhere, and INNER otherwise.
                string joinsql = "";
                if (m_sql.IndexOf("LEFT") == -1)
                    joinsql += " INNER JOIN v_Report_StatInfo ON v_Report_StatInfo.EM_ID = HR_V_OutOfPosition_Relation.EM_ID";
                else
                    joinsql += " LEFT JOIN v_Report_StatInfo ON v_Report_StatInfo.EM_ID = HR_V_OutOfPosition_Relation.EM_ID";

                joinsql += "\n";
                fromsql += joinsql;

            }

            // The joins go before WHERE if there is one, otherwise before ORDER, otherwise at the
            // end, so they stay in the FROM part.
            if (!IsExistedWhere)
            {
                if (!IsExistedOrderBy)
                {
                    tmpSQLOrg = tmpSQLOrg.Insert(tmpSQLOrg.Length, fromsql);
                }
                else
                {
                    tmpSQLOrg = tmpSQLOrg.Insert(tmpSQLOrg.IndexOf("ORDER"), fromsql);
                }
            }
            else
            {
                tmpSQLOrg = tmpSQLOrg.Insert(tmpSQLOrg.IndexOf("WHERE"), fromsql);
            }

            string advanceWhereSql = GetAdvanceSql(m_advance, m_statMode);
            if (advanceWhereSql == string.Empty)
            {
                return null;
            }

            // The filter starts a new WHERE or is ANDed onto the schema's conditions. It is placed
            // at the end or just before ORDER, so it stays ahead of the sort clause.
            if (!IsExistedWhere)
            {
                advanceWhereSql = " WHERE " + advanceWhereSql;
            }
            else
            {
                advanceWhereSql = " AND " + advanceWhereSql;
            }
            advanceWhereSql += "\n";
            if (!IsExistedOrderBy)
            {
                tmpSQLOrg = tmpSQLOrg.Insert(tmpSQLOrg.Length, advanceWhereSql);
            }
            else
            {
                tmpSQLOrg = tmpSQLOrg.Insert(tmpSQLOrg.IndexOf("ORDER"), advanceWhereSql);
            }

            // Any failure while running the query is returned as null, which Page_Load treats the
            // same as an empty result.
            try
            {
                DataTable dt;
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(tmpSQLOrg, out dt);
                return dt;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent hooks Page_Load to Load before the base class runs its own
        /// initialization.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
