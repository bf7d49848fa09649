/*
 * Shows the current employee's attendance summary in a print grid. Page_Load reads the employee id
 * from the query string, and on first load, or when the filter link is clicked, Data_Bind asks
 * GetDataSource for a table. GetDataSource gets select, where, sort and advanced clauses from
 * GetSchemeString and passes them with the id to ATSCollect.GetAttendanceCollect. GetSchemeString
 * uses a session string when one is set and otherwise the employee's saved filter scheme.
 * Data_Bind then appends a totals row and sets the grid's headers, fields and column widths from
 * the table's column names. Failures show an error dialog through script written into a literal.
 */
using System;
using System.Collections;
using System.Data;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Microsoft.Web.UI.WebControls;

using System.Data.SqlClient;
using System.Text;

using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.ConstantSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
namespace HSWebUI.ATSManage
{
    /// <summary>
    /// AttendanceCollectRecord 的摘要说明。
    /// </summary>
    public class AttendanceCollectRecord : KDBasePage 
    {       
        /// <summary>
        /// Grid that displays and prints the summary table; Data_Bind sets its data source and
        /// layout.
        /// </summary>
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected HRMSUIV92.UserControls.framebase MyBannerInfo;
        /// <summary>
        /// Hidden field that carries the employee id from the query string back to the client.
        /// </summary>
        protected HtmlInputHidden emp_id;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected HtmlInputHidden hdType;
        /// <summary>
        /// A non-empty value tells Page_Load to copy the report filter from the session before
        /// binding.
        /// </summary>
        protected HtmlInputHidden hdFilter;
        protected LinkButton lbFilter;
        /// <summary>
        /// Receives client script, such as the error dialog call; cleared on every load.
        /// </summary>
        protected Literal ltscript;
        /// <summary>
        /// Employee id as a Guid string taken from the query string; GetSchemeString and
        /// GetDataSource parse it with new Guid.
        /// </summary>
        protected string EM_ID = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            PrepareResources(typeof(AttendanceCollectRecord));
            this.MyBannerInfo.text = HRResource.GetResource("我的考勤汇总记录", "009019033245");

            // If EM_ID is missing or not a valid Guid, the later Guid parse throws inside
            // GetDataSource's try, so the page shows the error dialog instead of data.
            EM_ID = Request.QueryString["EM_ID"];
            emp_id.Value = EM_ID;          

            // Reset so that an error script from an earlier request is not emitted again.
            ltscript.Text = "";

            //从查询设置界面返回
            if (hdFilter.Value != null && hdFilter.Value != "")
            {
                // Page_Load runs before the lbFilter click handler, so the session holds the new
                // filter by the time lbFilter_Click calls Data_Bind.
                Session["ATSCollectQuery"] = Session["ReportFilter:ATSCollectQuery"];                              
            }

            if (!IsPostBack)
            {
                Data_Bind();             
            }
        }
        
        /// <summary>
        /// A null table from GetDataSource means the error script is already set, so binding stops
        /// without touching the grid.
        /// </summary>
        private void Data_Bind()
        {
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint spd = myLedger;
            DataTable ds = GetDataSource();
            if (ds == null)
            {
                return;
            }
            if (ds.Rows.Count > 0)
            {
                // The totals row is added only when there is data, so an empty result shows no
                // totals line.
                ds = SetGatherRow(ds);
            }

            spd.DataSource = ds;           

            //获取当前语言-用于设置报表列宽，英文环境加宽2倍
            bool isEn = false;
            if (CultureName.ToLower() == "en")
            {
                isEn = true;
            }

            // Both strings are pipe-separated lists with one entry per column, in column order.
            string fields = "";
            string colWidth = "";
            for (int j = 0; j < ds.Columns.Count; j++)
            {
                fields += ds.Columns[j].ColumnName;
                fields += "|";

                if (isEn)
                {
                    // Width is the column name length times 10 in English and times 20 otherwise;
                    // a column named "Late" gets 40 or 80.
                    colWidth += (ds.Columns[j].ColumnName.Length * 10).ToString();
                }
                else
                {
                    colWidth += (ds.Columns[j].ColumnName.Length * 20).ToString();
                }
                colWidth += "|";
            }

            //冻结前6列
            spd.FixedCols = 6;
            spd.Tag = HRResource.GetResource("我的考勤汇总记录", "009019033245"); ;
            spd.HeaderText = fields;
            // FieldText and ItemWidthText drop the trailing pipe added by the loop; the loop runs
            // at least once only if the table has columns.
            spd.FieldText = fields.Substring(0, fields.Length - 1);
            spd.ItemWidthText = colWidth.Substring(0, colWidth.Length - 1);

            spd.GetherType = 2;

            spd.ShowOrder = true;
        }

        //增加合计行
        private DataTable SetGatherRow(DataTable dt)
        {
            // Builds one extra row: the third column (ordinal 2) holds the localized total label,
            // decimal and Int32 columns hold column sums, and all other columns stay null.
            DataRow drSum = dt.NewRow();
            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.Ordinal == 2)
                {
                    drSum[dc.Ordinal] = HRResource.GetResource("合计", "009019033246");
                    continue;
                }

                // Columns of any type other than decimal or Int32 fall through the switch and are
                // not summed.
                string vtype = dc.DataType.ToString().ToLower();

                switch (vtype)
                {
                    case "system.decimal":
                        decimal sum = new Decimal(0);
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr[dc.Ordinal] != System.DBNull.Value || dr[dc.Ordinal].ToString() != "")
                                sum += Decimal.Parse(dr[dc.Ordinal].ToString());
                        }
                        drSum[dc.Ordinal] = sum;
                        break;
                    case "system.int32":
                        int isum = 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr[dc.Ordinal] != System.DBNull.Value || dr[dc.Ordinal].ToString() != "")
                                isum += int.Parse(dr[dc.Ordinal].ToString());
                        }
                        drSum[dc.Ordinal] = isum;
                        break;
                }

            }

            // The totals row is added to the same table the caller passed in, and that table is
            // returned.
            dt.Rows.Add(drSum);

            return dt;
        }

        //根据用户配置取SQL查询字串
        private void GetSchemeString(string EmpID, out string selectString, out string whereString, out string sortString, out string advanceString) {
            // All four outputs start empty, so anything not found in the session string or a
            // scheme stays an empty clause.
            selectString = "";
            whereString = "";
            sortString = "";
            advanceString = "";

            string filterStr = "ATSCollectQuery";
            // A session value takes the form select$where$sort$advanced and skips the saved
            // schemes entirely.
            string query = Session["ATSCollectQuery"] == null ? "" : Session["ATSCollectQuery"].ToString();
            if (query=="")
            {
                int count;

                Employee em = new Employee(new Guid(EM_ID));
                // Takes the first of the user's saved schemes for this filter whose type is
                // SchemaTypeH; if there is none, all four strings stay empty.
                ArrayList al = FilterSchema.ListByUser(em.userID, filterStr);
                for (count = 0; count < al.Count; count++)
                {
                    FilterSchema fs = (FilterSchema)al[count];

                    if (fs.SchemeType != FilterSchemeType.SchemaTypeH)
                    {
                        continue;
                    }

                    selectString = fs.Projects;
                    whereString = fs.Conditions;
                    sortString = fs.Sorts;
                    advanceString = fs.HighLevels;

                    break;
                }

                //根据配置的条件获取自己SQL
                if (whereString != "")
                {
                    StringBuilder sbWhere = new StringBuilder();
                    // Conditions are '~'-separated records of comma-separated fields; fields 0, 1,
                    // 2, 4, 5, 7, 11 and 12 are used. Field 0 is written directly before the table
                    // name, and field 12 then field 11 follow the value.
                    string[] whereList = whereString.Split('~');
                    for (int i = 0; i < whereList.Length; i++)
                    {
                        string[] whereRecord = whereList[i].Split(',');
                        string ftablealias = whereRecord[0].Trim().ToLower();
                        string tableName = whereRecord[1].Trim().ToLower();
                        string fieldName = whereRecord[2].Trim().ToLower();
                        string ftype = whereRecord[4].Trim().ToLower();
                        string ctype = whereRecord[5].Trim().ToLower();
                        string val1 = whereRecord[7].Trim();
                        string fleft = whereRecord[11];
                        string fright = whereRecord[12];

                        // For fields "(", "t", "f", ftype "string", ctype "=", value "ab", field
                        // 11 "and" and field 12 ")", this record yields "(t.f = 'ab') and ".
                        sbWhere.Append(ftablealias);
                        sbWhere.Append(tableName);
                        sbWhere.Append(".");
                        sbWhere.Append(fieldName);
                        sbWhere.Append(" " + ctype + " ");

                        switch (ftype)
                        {
                            case "string":
                                if (ctype == "is not null")
                                {
                                    // For null tests on string columns, the empty string is
                                    // treated the same as null, using <> or = against ''.
                                    sbWhere.Append(" and " + tableName + "." + fieldName + " <> '') ");
                                }
                                else if (ctype == "is null")
                                {
                                    sbWhere.Append(" or " + tableName + "." + fieldName + " = '') ");
                                }
                                break;
                            case "text":
                                if (ctype == "is not null")
                                {
                                    sbWhere.Append("and " + tableName + "." + fieldName + " not like '') ");
                                }
                                else if (ctype == "is null")
                                {
                                    sbWhere.Append("or " + tableName + "." + fieldName + " like '') ");
                                }
                                break;
                        }

                        //是否为字符型或文本
                        if (ftype == "string" || ftype == "text")
                        {
                            // Single quotes in string and text values are doubled before the value
                            // is wrapped in quotes.
                            val1 = val1.Replace("'", "''");
                            sbWhere.Append("'");
                        }

                        sbWhere.Append(val1);

                        if (ftype == "string" || ftype == "text")
                        {
                            sbWhere.Append("'");
                        }

                        sbWhere.Append(fright);
                        sbWhere.Append(" " + fleft + " ");
                    }

                    whereString = sbWhere.ToString();
                }

                //根据配置的排序获取SQL
                if (sortString != "")
                {
                    StringBuilder sbSort = new StringBuilder();
                    // Each '~'-separated sort record gives table (field 1), column (field 2) and
                    // direction (field 4); records are joined with commas, such as "t.f asc,t.g
                    // desc".
                    string[] sortList = sortString.Split('~');
                    foreach (string sortRecord in sortList)
                    {
                        string[] sortInfo = sortRecord.Split(',');
                        string tableName = sortInfo[1].Trim();
                        string fieldName = sortInfo[2].Trim();
                        string ptype = sortInfo[4].Trim();

                        if (sbSort.Length > 0)
                        {
                            sbSort.Append(",");
                        }
                        sbSort.Append(tableName);
                        sbSort.Append(".");
                        sbSort.Append(fieldName);
                        sbSort.Append(" ");
                        sbSort.Append(ptype);
                    }

                    sortString = sbSort.ToString();
                }

                //選擇項轉換名字
                if (selectString != "")
                {
                    string[] selects = selectString.Split('~');
                    selectString = "";
                    for (int i = 0; i < selects.Length; i++)
                    {
                        string[] selInfo = selects[i].Split(',');
                        // Select records with more than three fields become "a.b AS [c]"; shorter
                        // records are dropped.
                        if (selInfo.Length > 3)
                        {
                            if (selectString != "")
                            {
                                selectString = selectString + ",";
                            }

                            selectString = selectString + selInfo[0] + "." + selInfo[1] + " AS [" + selInfo[2] + "]";
                        }
                    }
                }
            }
            else
            {
                // Relies on the session string having all four '$'-separated parts, in select,
                // where, sort, advanced order.
                string[] filterInfo = query.Split('$');
                selectString = filterInfo[0].Trim();
                whereString = filterInfo[1].Trim();
                sortString = filterInfo[2].Trim();
                advanceString = filterInfo[3].Trim();
            }
        }

        private DataTable GetDataSource()
        {
            DataTable dt;
            //顯示什麼項
            string selectString = "";
            //根據什麼條件過濾
            string whereString = "";
            //以什麼方式排序
            string sortString = "";
            //高級過濾
            string advanceString = "";

            try
            {
                // Called inside the try, so scheme loading and Guid parsing failures are reported
                // the same way as query failures.
                GetSchemeString(EM_ID, out selectString, out whereString, out sortString, out advanceString);

                dt = Kingdee.ERP.HRMS.BusinessFacade.ATSSystem.ATSCollect.GetAttendanceCollect(new Guid(EM_ID), selectString, whereString, sortString, advanceString);

            }
            catch (Exception sqe)
            {
                string strTxtStart = "";
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("查看我的考勤汇总记录失败!","009019033247"));
                strTxtStart = strErrMsg;
                string strMsg = Server.UrlEncode(sqe.Message);

                // The localized message and the exception text are each URL-encoded and joined
                // with '~' into the ErrMsg parameter of the error page opened through
                // DialogBox.aspx.
                string strUrl = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strTxtStart + "~" + strMsg;
                ltscript.Text = "MsgWindow(\"" + strUrl + "\",'" + HRResource.GetResource("考勤汇总记录条件过滤","009019033248") + "');";
                // Null tells Data_Bind to skip binding.
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// Rebinds on postback; the filter copy in Page_Load has already run for this request.
        /// </summary>
        private void lbFilter_Click(object sender, EventArgs e)
        {
            Data_Bind();
        }

        #region Web Form 设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached before base.OnInit, so the Load event reaches Page_Load.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbFilter.Click += new EventHandler(this.lbFilter_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
