/*
 * Builds a client-side grid of staffing figures for one position. Page_Load joins the user's
 * permission ranges into f7Permission and writes the user's saved layout schema into a script
 * literal. On the first request it reads a system parameter into IsShow, loads the table for the
 * positionID query value, and turns it into title strings, alignment script, row and column
 * counts, and per-row JavaScript statements held in protected fields for the markup. IsShow must
 * be set before the builders run, because each one changes its column count by it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text ;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.DataReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.SystemFrameworks.Security;
using Kingdee.HR.Base;
namespace HSWebUI.OrganizationalManage
{
	/// <summary>
	/// PositionPositionSettingProperty 的摘要说明。
	/// </summary>
	public class PositionPositionSettingProperty : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltblob;
        /// <summary>
        /// Falls back to the localized resource title when nothing was stored, so a value set once
        /// survives postbacks through view state.
        /// </summary>
        protected string ReportName
        {
            get
            {
                if (this.ViewState["ReportName"] != null)
                    return (this.ViewState["ReportName"].ToString());
                else
                    return HRResource.GetResource("职位编制属性", "009019030772");
            }
            set
            {
                this.ViewState["ReportName"] = value;
            }
        }
        /// <summary>
        /// Returns the empty-GUID text when view state holds null or an empty string, so
        /// GetDataSource gets that text rather than null when no positionID arrived.
        /// </summary>
        protected string PositionId
        {
            get
            {
                if (this.ViewState["PositionId"] != null && this.ViewState["PositionId"].ToString() != string.Empty)
                    return (this.ViewState["PositionId"].ToString());
                else
                    return Guid.Empty.ToString();
            }
            set
            {
                this.ViewState["PositionId"] = value;
            }
        }

        /// <summary>
        /// 上级权限
        /// </summary>
        protected string f7Permission
        {
            // Empty when unset; Page_Load overwrites it on every request, postbacks included.
            get
            {
                if (this.ViewState["f7Permission"] != null)
                    return (this.ViewState["f7Permission"].ToString());
                else
                    return (string.Empty);
            }
            set
            {
                this.ViewState["f7Permission"] = value;
            }
        }
        /// <summary>
        /// 客户端标题
        /// </summary>
        protected string m_MergeTitle;
        /// <summary>
        /// 客户端标题
        /// </summary>
        protected string m_title;
        /// <summary>
        /// 是否显示"是否允许超编"列
        /// </summary>
        protected bool IsShow
        {
            // Page_Load stores a bool, whose text form Boolean.Parse reads back; unset or empty
            // means false.
            get
            {
                if (this.ViewState["IsShow"] != null && this.ViewState["IsShow"].ToString() != string.Empty)
                    return Boolean.Parse(this.ViewState["IsShow"].ToString());
                else
                    return false;
            }
            set
            {
                this.ViewState["IsShow"] = value;
            }
        }
        protected string m_javascript;
        protected string m_vbscript;
        // 总数据
        private DataTable m_dtSource;
        /// <summary>
        /// Kept only when the table is null or empty; otherwise Page_Load sets data rows plus 2,
        /// e.g. 5 rows give 7. On postbacks these m_ fields are not restored and keep their
        /// defaults.
        /// </summary>
        protected int m_rows=2;
        /// <summary>
        /// Overwritten with the table's column count minus 3 when IsShow is set, or minus 4
        /// otherwise.
        /// </summary>
        protected int m_cols=20;
        protected string m_alignSet;
        /// <summary>
        /// 是否显示"页面设置"菜单
        /// </summary>
        protected bool IsShowPageSetting
        {
            // True when unset; Page_Load sets it false for users that have no Owner.
            get
            {
                if (this.ViewState["IsShowPageSetting"] != null && this.ViewState["IsShowPageSetting"].ToString() != string.Empty)
                    return Boolean.Parse(this.ViewState["IsShowPageSetting"].ToString());
                else
                    return true;
            }
            set
            {
                this.ViewState["IsShowPageSetting"] = value;
            }
        }
    
	

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PositionPositionSettingProperty));
            #region 数据权限过滤
            {
                //数据权限
                string functionID = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
                //上取
                string[] ranges = WebUtils.GetUserPermissionRanges(new Guid(functionID));
                // Ranges are joined with commas, e.g. {"A","B","C"} gives "A,B,C"; with no ranges
                // f7Permission is empty.
                if (ranges.Length > 0)
                {
                    string sqlStr = string.Empty;
                    foreach(string s in ranges)
                    {
                        // A comma goes before every element except the first, so the list has no
                        // leading or trailing separator.
                        if (sqlStr != string.Empty) sqlStr += ",";
                        sqlStr += s;
                    }
                    f7Permission = sqlStr;
                }
                else
                {
                    f7Permission = "";
                }
            }
            #endregion

            #region  权限报表
            //判断当前用户是员工还是系统管理员  系统管理员的页面卡片设置有问题
            string userName = WebUtils.GetCurrentUserName();
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);
            string strSchema = String.Empty;
            // Only a user with an Owner record gets a saved schema and the page-setting menu; for
            // others strSchema stays empty.
            if (user.Owner != null)
            {
                string personal = user.Owner.ID.ToString();
                LedgerSetup ls = new LedgerSetup();
                // The schema is looked up by the owner's id together with this page's type name.
                strSchema = ls.GetDefaultSchema(personal, typeof(PositionPositionSettingProperty).ToString());
                IsShowPageSetting = true;
            }
            else
            {
                IsShowPageSetting = false;
            }
            // JsEncode escapes the schema so quotes, backslashes, angle brackets and line breaks
            // in it cannot end the double-quoted literal or the script block. This line runs on
            // every request.
            ltblob.Text = " var blobString = \"" + JsEncode(strSchema) + "\";";
            #endregion

            #region 页面数据

            if(!IsPostBack)
            {
                DataTable hasAllow = BaseInfo.GetSysParamValue("PositionSetting");
                // IsShow is true only when FValue in the first row of the parameter table is
                // exactly "1".
                if (hasAllow != null && hasAllow.Rows[0]["FValue"] != null && hasAllow.Rows[0]["FValue"].ToString()== "1")
                {
                    IsShow = true;
                }
                else
                {
                    IsShow = false;
                }
                #region '传入参数
                //传入参数  职位ID
                if (Page.Request["positionID"] != null && Page.Request["positionID"].ToString() != string.Empty)
                    PositionId = Page.Request["positionID"].ToString();
                #endregion
                MyBanner1.text = HRResource.GetResource("职位编制属性", "009019030772");
                // Must run after PositionId is set from the query string, because GetDataSource
                // reads it.
                m_dtSource = GetDataSource();
                #region
                //客户端标题
                m_MergeTitle = GetMergeTitle();

                m_title = GetTitleRow();
                if (m_dtSource != null && m_dtSource.Rows.Count > 0)
                {
                    m_alignSet = GetColAlignString(m_dtSource);
                    m_rows = m_dtSource.Rows.Count + 2;
                    if (IsShow)
                    {
                        // E.g. a 40-column table gives 37 visible columns with IsShow and 36
                        // without. This matches the fields GetRowData builds, plus the index field
                        // added in GetJavascriptStringData.
                        m_cols = m_dtSource.Columns.Count - 3;

                    }
                    else
                    {
                        m_cols = m_dtSource.Columns.Count - 4;
                    }

                    //客户端数据
                    m_javascript = GetJavascriptStringData(m_dtSource);
                }
                #endregion
            }
            #endregion
		}

        /// <summary>
        /// Emits two statements per row, numbered from 1: rowdata[n] gets 'n|' followed by the
        /// row's encoded fields, and rowid[n] gets n. For example, row index 0 becomes rowdata[1] =
        /// '1|...' and rowid[1] = 1.
        /// </summary>
        private string GetJavascriptStringData(DataTable dt)
        {
            StringBuilder returnStr = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnStr.Append("document.dict.rowdata[" + (i + 1).ToString() + "] = '");

                //序号
                returnStr.Append((i + 1).ToString() + "|");
               
                // The row text is escaped so a single quote in the data cannot close the '...'
                // literal it sits in.
                returnStr.Append(JsEncode(GetRowData(i)));

                returnStr.Append("';");
                returnStr.Append("\n");

                returnStr.Append("document.dict.rowid[" + (i + 1).ToString() + "] = " + (i + 1).ToString() + ";");
                returnStr.Append("\n");
            }
            return returnStr.ToString();
        }

        private static string JsEncode(string value)
        {
            if (value == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits one center-alignment statement per column, numbered from 1. The loop runs
        /// colCount+1 times: for 40 columns that is 35+1 = 36 lines without IsShow (.col(1) to
        /// .col(36)) and 37 with it, equal to m_cols.
        /// </summary>
        private string GetColAlignString(DataTable dt)
        {
            StringBuilder returnStr = new StringBuilder();

            int colCount = dt.Columns.Count - 5;
            if (IsShow)
            {
                colCount = dt.Columns.Count - 4;
            }
            for (int i = 1; i <= colCount + 1; i++)
            {
                returnStr.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignCenter");
                returnStr.Append("\n");

            }

            return returnStr.ToString();
        }

        /// <summary>
        /// Joins every column of the row into one string, each value followed by '|'. Dates become
        /// short dates; other values are trimmed and have CR and LF removed.
        /// </summary>
        private string GetRowData(DataRow row)
        {
            string rowData = "";
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {

                object o = row[i];
                // The type is compared by its full name; a DBNull value goes to the else branch,
                // where ToString gives an empty string.
                if (o.GetType().ToString() == "System.DateTime")
                {
                    rowData += ((DateTime)o).ToShortDateString();
                }
                else
                {
                    string s = o.ToString().Trim();
                    if (s.IndexOf("\n") != -1)
                        s = s.Replace("\n", "");
                    if (s.IndexOf("\r") != -1)
                        s = s.Replace("\r", "");

                    rowData += s;

                }
                rowData += "|";

            }

            return rowData;

        }
        /// <summary>
        /// Builds one row's fields in a fixed order: PositionID, FullName and PositionName by name,
        /// then the staffing columns by position, then a localized yes/no when IsShow is set. Every
        /// field ends with '|', so the count of separators equals the count of fields.
        /// </summary>
        private string GetRowData(int nRow)
        {
            string rowData = "";
            // 职位编码
            object o = m_dtSource.Rows[nRow]["PositionID"];
            rowData += o.ToString().Trim();
            rowData += "|";
            //组织单元全称
            o = m_dtSource.Rows[nRow]["FullName"];
            rowData += o.ToString().Trim();
            rowData += "|";
            //职位名称
            o = m_dtSource.Rows[nRow]["PositionName"];
            rowData += o.ToString().Trim();
            rowData += "|";

            //职位编制
            int colCount = m_dtSource.Columns.Count - 1;
            // Columns 0 to 6 are skipped and the last column is left out. A 40-column table yields
            // indexes 7 to 38, which is 32 values; with the 3 named fields and the leading index
            // that makes 36, equal to m_cols without IsShow.
            for (int i = 7; i < colCount; i++)
            {


                o = m_dtSource.Rows[nRow][i];



                if (o.GetType().ToString() == "System.DateTime")
                {
                    rowData += ((DateTime)o).ToShortDateString();
                }


                else
                {
                    string s = o.ToString().Trim();
                    if (s.IndexOf("\n") != -1)
                        s = s.Replace("\n", "");
                    if (s.IndexOf("\r") != -1)
                        s = s.Replace("\r", "");

                    rowData += s;

                }
                rowData += "|";
            }
            if (IsShow)
            {

                string IsAllowExceed = m_dtSource.Rows[nRow]["IsAllowExceed"].ToString();
                // Only the exact text "1" shows the yes text; anything else, including DBNull,
                // shows no.
                if (IsAllowExceed == "1")
                {
                    o = HRResource.GetResource("是", "009019030779");
                }
                else
                {
                    o = HRResource.GetResource("否", "009019028242");
                }

                rowData += o + "|";
            }
            return rowData;
        }
        /// <summary>
        /// Returns the localized top header as one pipe-delimited string ending in '|'. With IsShow
        /// it appends one more label, so the header grows by one segment in step with the extra
        /// data field.
        /// </summary>
        private string GetMergeTitle()
        {
            string header;
            header = HRResource.GetResource("序号|职位ID|组织单元名称|职位|职位编制|目前人数情况|||应有人数情况|||即将离职人数|||||||||||||||||即将到职人数||||||||||", "009019030773") + "|";
            if (IsShow)
            {
                header += HRResource.GetResource("是否允许在编人数超出职位编制", "009019030774") + "|";
            }
            return header;
        }
        /// <summary>
        /// The second header line; with IsShow only an empty segment is appended, keeping its
        /// segment count equal to GetMergeTitle's.
        /// </summary>
        private string GetTitleRow()
        {
            string header;
            header = HRResource.GetResource("|||||统计人数|在编|超编|应有统计人数|在编|超编|即将辞退在编|即将辞退|即将辞职在编|即将辞职|即将离退休在编|即将离退休|即将转不在职在编|即将转不在职|即将异动调出在编|即将异动调出|即将借调调出在编|即将借调调出|即将被调回在编|即将被调回|在编统计人数|统计人数|即将返聘在编|即将返聘|即将转在职在编|即将转在职|即将异动调入在编|即将异动调入|即将借调调入在编|即将借调调入|即将借调调回在编|即将借调调回|在编统计人数|统计人数", "009019030775") + "|";
            if (IsShow)
            {
                header += "|";
            }

            return header;
        }

        #region GetDataSource
        /// <summary>
        /// The new DataTable is replaced by the facade's result, which Page_Load still checks for
        /// null and zero rows.
        /// </summary>
        private DataTable GetDataSource()
        {
            DataTable dt = new DataTable();

            dt=Position.GetPositionSettingsProperty(PositionId);


            return dt;
        }
        #endregion

        #region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs.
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
