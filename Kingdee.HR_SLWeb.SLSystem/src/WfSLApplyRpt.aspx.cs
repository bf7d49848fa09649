/*
 * Builds a read-only report of salary application data for a workflow bill and passes it to a
 * client grid as script. On the first request, Page_Load copies the employee ids, bill id and
 * service type from the request into view state. It then loads the bill's salary item and property
 * schemas and sizes the column count. SLHistoryTitleAndSql returns the titles, merge settings and
 * select statement as one "~@"-separated string. The select runs through the bill to fill
 * m_dtSource, which drives the column alignment script, the per-row JavaScript data and the
 * VBScript row highlighting. These results are left in protected fields for the markup. If the
 * title pieces or the rows are missing, an alert-and-close script is emitted instead.
 */
namespace Kingdee.HR_SLWeb.SLSystem
{
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.HR.Base;
    using Kingdee.HR_SLBF.SLSystemBF;
    using System;
    using System.Data;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.UI;

    public class WfSLApplyRpt : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// The default is replaced by the row count of the data source when it has rows.
        /// </summary>
        protected int m_rows = 2;
        protected int m_cols = 20;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected string m_MergeTitle;
        protected string m_title;
        protected string mergeCellStr;
        protected string sqlSelect;
        protected string m_javascript;
        protected string m_vbscript;
        private DataTable m_dtSource;
        /// <summary>
        /// Counted ahead of the item and property columns when m_cols is computed in Page_Load.
        /// </summary>
        protected int fixnum = 12;
        protected int nowMergeCellRow = 7;
        protected string m_alignSet;
        protected int itemnum;
        protected int attributenum;
        protected DataTable itemDt;
        protected DataTable attributeDt;
        protected string reportName;
        private WfSLBill _wfSLBill;

        /// <summary>
        /// Like EmpIds, BillID and ServiceType, this is stored in view state and reads as an empty
        /// string when unset.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        protected string EmpIds
        {
            get
            {
                if (this.ViewState["EmpIds"] != null)
                {
                    return this.ViewState["EmpIds"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["EmpIds"] = value;
            }
        }

        protected string BillID
        {
            get
            {
                if (this.ViewState["BillID"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["BillID"].ToString();
            }
            set
            {
                this.ViewState["BillID"] = value;
            }
        }

        protected string ServiceType
        {
            get
            {
                if (this.ViewState["ServiceType"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["ServiceType"].ToString();
            }
            set
            {
                this.ViewState["ServiceType"] = value;
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(WfSLApplyRpt));
            if (!base.IsPostBack)
            {
                int nBegin = SystemManager.K3Log.LogStart(this);
                this.MyBanner1.text = HRResource.GetResource("申请报表", "009024037835");
                this.reportName = HRResource.GetResource("申请报表", "009024037835");
                if ((base.Request["EmpIds"] != null) && (base.Request["EmpIds"] != ""))
                {
                    this.EmpIds = base.Request["EmpIds"].ToString();
                }
                if ((base.Request["BillId"] != null) && (base.Request["BillId"] != ""))
                {
                    this.BillID = base.Request["BillId"].ToString();
                    this._wfSLBill = new WfSLBill(new Guid(this.BillID));
                }
                if ((base.Request["ServiceType"] != null) && (base.Request["ServiceType"] != ""))
                {
                    this.ServiceType = base.Request["ServiceType"].ToString();
                }
                // These schema tables decide how many item and property columns the report has and
                // are also passed to the title and SQL builder.
                this.itemDt = this._wfSLBill.GetSalaryItemSchema();
                this.attributeDt = this._wfSLBill.GetSalaryPropSchema();
                this.itemnum = this.itemDt.Rows.Count;
                this.attributenum = this.attributeDt.Rows.Count;
                // For any service type other than "Wage", each salary item takes four columns.
                // With 5 items and 3 properties, m_cols is 12+20+3=35, against 12+5+3=20 for
                // "Wage".
                if (this.ServiceType != "Wage")
                {
                    this.itemnum *= 4;
                }
                this.m_cols = (this.fixnum + this.itemnum) + this.attributenum;
                SLHistoryTitleAndSql slTitleAdnSql = new SLHistoryTitleAndSql();
                string _titleAndSql = slTitleAdnSql.GetSLHistoryTitleAndSql(this.itemDt, this.attributeDt, "Ledger2", this.ServiceType);
                // The first four pieces are, in order, the merged title, the column title, the
                // merge-cell string and the select statement; any further pieces are ignored.
                string[] titles = Regex.Split(_titleAndSql, @"~@");
                if (titles.Length >= 4)
                {
                    this.m_MergeTitle = titles[0];
                    this.m_title = titles[1];
                    this.mergeCellStr = titles[2];
                    this.sqlSelect = titles[3];
                }
                else
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！", "009024037516") + "'); window.close();";
                    return;
                }
                // The query needs sqlSelect from the split above and the bill created from BillId.
                this.m_dtSource = this.GetDataSource();
                if (this.m_dtSource.Rows.Count > 0)
                {
                    this.m_alignSet = this.GetColAlignString(this.m_dtSource);
                    this.m_rows = this.m_dtSource.Rows.Count;
                    // This call also fills m_vbscript as a side effect, so both script fields are
                    // ready for rendering.
                    this.m_javascript = this.GetJavascriptStringData(this.m_dtSource);
                }
                else
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！", "009024037516") + "'); window.close();";
                }
                SystemManager.K3Log.LogEnd(nBegin, 0);
            }
        }

        /// <summary>
        /// Each table row i becomes rowdata[i+1] holding "i+1|" followed by the JavaScript-encoded
        /// cell string, plus rowid[i+1]=i+1, so the client arrays start at 1. A row whose first
        /// column is "1" adds a VBScript elseif branch that gives that grid row a tinted
        /// background. For table row 0, that branch tests lRow = 3. Those branches are stored in
        /// m_vbscript.
        /// </summary>
        private string GetJavascriptStringData(DataTable dt)
        {
            StringBuilder javascriptBuilder = new StringBuilder();
            StringBuilder vbscriptBuilder = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                javascriptBuilder.Append("document.dict.rowdata[" + (i + 1).ToString() + "] = '");
                javascriptBuilder.Append((i + 1).ToString() + "|");
                javascriptBuilder.Append(System.Web.HttpUtility.JavaScriptStringEncode(this.GetRowData(i)));
                javascriptBuilder.Append("';");
                javascriptBuilder.Append("\n");
                javascriptBuilder.Append("document.dict.rowid[" + (i + 1).ToString() + "] = " + (i + 1).ToString() + ";");
                javascriptBuilder.Append("\n");
                if (dt.Rows[i][0].ToString() == "1")
                {
                    vbscriptBuilder.Append("elseif (lRow = " + (i + 3).ToString() + ") then");
                    vbscriptBuilder.Append("\n");
                    vbscriptBuilder.Append("strMsg = GetRowData(lRow -1)");
                    vbscriptBuilder.Append("\n");
                    vbscriptBuilder.Append("clrBack = RGB(223,234,225)");
                    vbscriptBuilder.Append("\n");
                }
            }
            this.m_vbscript = vbscriptBuilder.ToString();
            return javascriptBuilder.ToString();
        }

        /// <summary>
        /// Emits one align statement for each column from 1 to m_cols. Columns up to
        /// 7+attributenum, and those past 7+attributenum+itemnum*4, align left; the rest align
        /// right. With attributenum 3, itemnum 20 and m_cols 35, columns 1–10 align left and 11–35
        /// align right.
        /// </summary>
        private string GetColAlignString(DataTable dt)
        {
            StringBuilder blank = new StringBuilder();
            for (int i = 1; i <= this.m_cols; i++)
            {
                if ((i <= (7 + this.attributenum)) || (i > ((7 + this.attributenum) + (this.itemnum * 4))))
                {
                    blank.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignLeft");
                    blank.Append("\n");
                    continue;
                }
                blank.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignRight");
                blank.Append("\n");
            }
            return blank.ToString();
        }

        /// <summary>
        /// Reads the first m_cols columns of row nRow and appends "|" after every cell, so the
        /// result ends with a separator. Dates use the short date form, and decimals use two
        /// places, so 12.5 gives "12.50".
        /// </summary>
        private string GetRowData(int nRow)
        {
            string rowData = "";
            object cellValue = "";
            for (int i = 0; i < this.m_cols; i++)
            {
                cellValue = ((DataRow) this.m_dtSource.Rows[nRow])[i];
                if (cellValue.GetType().ToString() == "System.DateTime")
                {
                    if (!(cellValue is DBNull))
                    {
                        rowData = rowData + Convert.ToDateTime(cellValue).ToShortDateString();
                    }
                    else
                    {
                        rowData = rowData + "";
                    }
                }
                else if (cellValue.GetType().ToString() == "System.Decimal")
                {
                    rowData = rowData + ((decimal) cellValue).ToString("0.00");
                }
                else
                {
                    string sValue = "";
                    if (!(cellValue is DBNull))
                    {
                        sValue = cellValue.ToString();
                    }
                    // Line breaks and tabs are removed and straight apostrophes become a
                    // typographic quote, so a value cannot break the line-based, quoted script
                    // that carries it.
                    if (sValue.IndexOf("\n") != -1)
                    {
                        sValue = sValue.Replace("\n", "");
                    }
                    if (sValue.IndexOf("\r") != -1)
                    {
                        sValue = sValue.Replace("\r", "");
                    }
                    if (sValue.IndexOf("\t") != -1)
                    {
                        sValue = sValue.Replace("\t", "");
                    }
                    if (sValue.IndexOf("'") != -1)
                    {
                        sValue = sValue.Replace("'", "’");
                    }
                    rowData = rowData + sValue;
                }
                rowData = rowData + "|";
            }
            return rowData;
        }

        /// <summary>
        /// Needs sqlSelect and _wfSLBill, both set earlier in Page_Load; EmpIds may be empty.
        /// </summary>
        private DataTable GetDataSource()
        {
            return this._wfSLBill.GetSLApplyData(this.sqlSelect, this.EmpIds);
        }

        /// <summary>
        /// Page_Load is attached before the base initialization runs, so it fires during this
        /// request's load phase.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }
    }
}
