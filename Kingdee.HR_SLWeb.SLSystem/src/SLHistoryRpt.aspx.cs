/*
 * Builds a salary change history report for the employees named in the query string and hands it
 * to the page as script text. On first load, Page_Load stores the request parameters in view
 * state, decides whether the toolbar is hidden and whether SourceType survives a permission check,
 * and loads the item and attribute title tables. A title/SQL builder returns one string that is
 * split into the merged title, column titles, merge-cell data and select SQL. The query runs
 * through GetDataSource. GetColAlignString and GetJavascriptStringData then turn the rows into
 * alignment lines, JavaScript row arrays and VBScript highlight branches. Those helpers read
 * m_cols, itemnum, attributenum and m_dtSource, so Page_Load must set these fields first.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.OperationSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR_SLBF;

using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.HR_SLWeb.SLSystem
{
public class SLHistoryRpt : Kingdee.HR.Base.KDBasePage
{
    protected HRMSUIV92.UserControls.framebase MyBanner1;
    protected System.Web.UI.WebControls.Literal ltscript;

    /// <summary>
    /// Read from view state; when it was never set, the getter returns an empty string instead of
    /// null.
    /// </summary>
    protected string RangesCode
    {
        get
        {
            object savedRangesCode = ViewState["RangesCode"];
            if (savedRangesCode == null)
            {
                return string.Empty;
            }
            return savedRangesCode.ToString();
        }
        set
        {
            ViewState["RangesCode"] = value;
        }
    }

    /// <summary>
    /// Holds comma-separated employee ids. The permission check parses each piece as a Guid, so a
    /// malformed id throws there.
    /// </summary>
    protected string EmpIds
    {
        get
        {
            if (ViewState["EmpIds"] != null)
            {
                return ViewState["EmpIds"].ToString();
            }
            else
            {
                return "";
            }
        }
        set
        {
            ViewState["EmpIds"] = value;
        }
    }

    protected string Source
    {
        get
        {
            if (ViewState["Source"] != null)
            {
                return ViewState["Source"].ToString();
            }
            else
            {
                return "";
            }
            
        }
        set
        {
            ViewState["Source"] = value;
        }
    }

    /// <summary>
    /// False when the value is unset or empty; otherwise the stored text goes through bool.Parse.
    /// </summary>
    protected bool IsHideToolBar
    {
        get
        {
            return (ViewState["IsHideToolBar"] != null && ViewState["IsHideToolBar"].ToString() != string.Empty && bool.Parse(ViewState["IsHideToolBar"].ToString()));
        }
        set
        {
            ViewState["IsHideToolBar"] = value;
        }
    }

    /// <summary>
    /// The default of 2 is replaced by the row count, or by 0 when no rows come back and the
    /// toolbar is hidden.
    /// </summary>
    protected int m_rows = 2;
    protected int m_cols = 20;
    /// <summary>
    /// Fixed column count before the per-item and attribute columns; m_cols is recomputed from it
    /// in Page_Load.
    /// </summary>
    protected int fixnum = 12;
    protected int nowMergeCellRow = 7;
    protected int itemCol = 1;

    private void Page_Load(object sender, System.EventArgs e)
    {
        this.PrepareResources(typeof(SLHistoryRpt));
        if (!IsPostBack)
        {
            
            // Starts a log entry that LogEnd closes at the end of the first-load branch.
            int logid = SystemManager.K3Log.LogStart(this);//aspx排除问题：其它模块需要复制此行代码
            MyBanner1.text = HRResource.GetResource("薪酬变更历史表","009024037514");
            reportName = HRResource.GetResource("薪酬变更历史","009024037515");
            if (Request["EmpIds"] != null && Request["EmpIds"] != "")
            {
                EmpIds = Request["EmpIds"].ToString();
            }
            if (Request["source"] != null && Request["source"] != "")
            {
                Source = Request["source"].ToString();
            }
            //从职员维护打开（isFromEmployeeManage）须所查职员都在当前用户职员维护的权限范围内（同 InfoMain.HasRight），否则按本人查看过滤
            if (Request["SourceType"] != null && (Request["SourceType"].ToLower() != "isfromemployeemanage" || EmpIds != "" && EmpIds.Split(',').All(id =>
                WebUtils.GetUserPermissionRanges(new Guid("D6388136-CC5E-43D9-B5A2-393FF0D2D10C")).Any(code => code != "" && EmployeeWorkInfo.IsEmpInPermissionRange(new Guid(id), code)))))
            {
                // SourceType is kept when it is anything other than isfromemployeemanage, or when
                // every id lies in some non-empty permission range of the user for that Guid.
                // Otherwise it becomes empty, and for myslview the query then keeps only FIsShow
                // rows.
                sourceType = Request["SourceType"];
            }
            else
            {
                sourceType = "";
            }
            // The toolbar is hidden only when source is myslview; any other value, including none,
            // shows it.
            switch (Source)
            {
                case "myslview":
                    IsHideToolBar = true;
                    break;
                default:
                    IsHideToolBar = false;
                    break;
            }

            itemDt = SLReport.GetSlItemTitleData();
            attributeDt = SLReport.GetEmpAttributeTitleData();
            itemnum = itemDt.Rows.Count;
            attributenum = attributeDt.Rows.Count;
            // With 2 attributes, for example, the item columns begin at column 8 + 2 = 10.
            itemCol = 8+attributenum;
            // Each item takes four columns. For example, 3 items and 2 attributes give 12 + 3*4 +
            // 2 = 26 columns.
            m_cols = fixnum + (itemnum * 4) + attributenum;
           
            SLHistoryTitleAndSql slhistory = new SLHistoryTitleAndSql();
            string slhistorystr = slhistory.GetSLHistoryTitleAndSql(itemDt, attributeDt, "Ledger", "Adjust");
            // Neither ~ nor @ is special in a regex, so this splits on the literal pair "~@". At
            // least four parts are needed for the titles, merge cells and SQL.
            string[] slhistoryarr = System.Text.RegularExpressions.Regex.Split(slhistorystr, "~@");
            if (slhistoryarr.Length >= 4)
            {
                m_MergeTitle = slhistoryarr[0];//最上边合并标题处理
                m_title = slhistoryarr[1];//数据列标题处理处理
                mergeCellStr = slhistoryarr[2];//合并单元格赋值
                sqlSelect = slhistoryarr[3];
            }
            else
            {
                // Alerts and closes the window, then returns before any data query runs.
                ltscript.Text = "alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！","009024037516") + "'); window.close();";
                return;
            }


            //从数据库把数据拿出来并转换成形如"D1|E1|F2|~G2|H|G|M|R|","E98|R|N|~D2|U|G|M|E|"
            m_dtSource = GetDataSource();
            if (m_dtSource.Rows.Count > 0)
            {
                // Alignment, row count and script are built only when rows exist, because the
                // helpers index into m_dtSource.
                m_alignSet = GetColAlignString(m_dtSource);
                m_rows = m_dtSource.Rows.Count;
                #region 得到脚本
                m_javascript = GetJavascriptStringData(m_dtSource);
                #endregion
            }
            else
            {
                if (!IsHideToolBar)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！","009024037516") + "'); window.close();";
                }
                else
                {
                    // With the toolbar hidden, the "no self-viewable data" alert appears only for
                    // myslview outside employee maintenance. Both branches leave zero rows.
                    if (Source == "myslview" && sourceType.ToLower() != "isfromemployeemanage")
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("没有允许本人查看的薪酬变更历史数据！","009024037518") + "');";
                        m_rows = 0;
                    }
                    else
                    {
                        m_rows = 0;
                    }
                }
            }
            SystemManager.K3Log.LogEnd(logid);//aspx排除问题：其它模块需要复制此行代码
        }
    }

    /// <summary>
    ///取得Javascript字符串
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    private string GetJavascriptStringData(DataTable dt)
    {
        // Emits 1-based JavaScript assignments. For example, row 0 with data "a|b|" becomes
        // "document.dict.rowdata[1] = '1|a|b|';" followed by "document.dict.rowid[1] = 1;".
        StringBuilder strBuilder = new StringBuilder();
        //将ROWDATA数组加数!!!!!!必须要连成一个大字符串传过去 
        StringBuilder vbstrbuilder = new StringBuilder();
        for (int nRow = 0; nRow < dt.Rows.Count; nRow++)
        {
            strBuilder.Append("document.dict.rowdata[" + (nRow + 1).ToString() + "] = '");
            strBuilder.Append((nRow + 1).ToString() + "|");
            // Escapes the row text so it fits inside the single-quoted JavaScript literal.
            strBuilder.Append(HttpUtility.JavaScriptStringEncode(GetRowData(nRow)));
            strBuilder.Append("';");
            strBuilder.Append("\n");
            //添加语句设置ROWS
            strBuilder.Append("document.dict.rowid[" + (nRow + 1).ToString() + "] = " + (nRow + 1).ToString() + ";");
            strBuilder.Append("\n");

            // A first-column value of "1" adds a VBScript branch with a light green background.
            // For row 0 it tests lRow = 3 and calls GetRowData(2).
            if (dt.Rows[nRow][0].ToString() == "1")
            {
                vbstrbuilder.Append("elseif (lRow = " + (nRow + 3).ToString() + ") then");
                vbstrbuilder.Append("\n");
                vbstrbuilder.Append("strMsg = GetRowData(lRow -1)");
                vbstrbuilder.Append("\n");
                vbstrbuilder.Append("clrBack = RGB(223,234,225)");
                vbstrbuilder.Append("\n");
            }
        }
        // Each fragment starts with elseif, so VBScript accepts it only after a preceding If
        // branch.
        m_vbscript = vbstrbuilder.ToString();
        return strBuilder.ToString();
    }


    /// <summary>
    /// 得到带格式对齐格式的字符串--更改BY Y2005-12-08
    /// </summary>
    private string GetColAlignString(DataTable dt)
    {
        StringBuilder strBuilder = new StringBuilder();

        // Fixed and attribute columns, and any columns after the item block, are left-aligned;
        // item columns are right-aligned. With 2 attributes and 3 items, columns 1–9 are left,
        // 10–21 right and 22–26 left.
        for (int i = 1; i <= m_cols; i++)
        {
            if (i <= 3 + 4 + attributenum || i > 3 + 4 + attributenum + itemnum * 4)
            {
                strBuilder.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignLeft");
                strBuilder.Append("\n");
            }
            else
            {
                strBuilder.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignRight");
                strBuilder.Append("\n");
            }
        }

        return strBuilder.ToString();
    }

    //-------------------------------------------
    private string GetRowData(int nRow)
    {
        string retData = "";

        object varVal = "";

        // Reads the first m_cols columns, so the result table must have at least that many or
        // indexing throws.
        for (int nCntCol = m_cols, i = 0; i < nCntCol; i++)
        {

            varVal = m_dtSource.Rows[nRow][i];
            // DateTime values use the current culture's short date format; a DBNull value falls to
            // the else branch and becomes empty.
            if (varVal.GetType().ToString() == "System.DateTime")
            {
                if (!(varVal is System.DBNull))
                {
                    retData = retData + Convert.ToDateTime(varVal).ToShortDateString();
                }
                else
                {
                    retData = retData + "";
                }
            }
            else
            {
                string varTemp = "";
                if (!(varVal is System.DBNull))
                {
                    varTemp = varVal.ToString();
                }
                // Removing line breaks and tabs and replacing apostrophes with ’ keeps each row on
                // one line as a plain '|'-joined value.
                if (varTemp.IndexOf("\n") != -1)
                {
                    varTemp = varTemp.Replace("\n", "");
                }
                if (varTemp.IndexOf("\r") != -1)
                {
                    varTemp = varTemp.Replace("\r", "");
                }
                if (varTemp.IndexOf("\t") != -1)
                {
                    varTemp = varTemp.Replace("\t", "");
                }
                if (varTemp.IndexOf("'") != -1)
                {
                    varTemp = varTemp.Replace("'", "’");
                }
                retData = retData + varTemp;
            }
            // Every column, including the last, is followed by '|'. Two columns "x" and "y" give
            // "x|y|".
            retData = retData + "|";
        }



        return retData;
    }

    //-------------------------------------------
    private DataTable GetDataSource()
    {
        string IsShow = "";
        // Same condition as the empty-result message. It passes an extra filter fragment so
        // self-view shows only rows flagged FIsShow = 1.
        if (Source == "myslview" && sourceType.ToLower() != "isfromemployeemanage")
        {
            IsShow = "And G.FIsShow = 1 ";
        }
        DataTable dt = SLReport.GetSlHistoryData(sqlSelect, EmpIds, IsShow);
        return dt;
    }



    protected string m_MergeTitle;//最上边合并标题处理
    protected string m_title;//数据列标题处理处理
    protected string mergeCellStr;//合并单元格赋值
    protected string sqlSelect;//SQL查询语句
    protected string m_javascript;
    protected string m_vbscript;
    private DataTable m_dtSource;
    protected string m_alignSet;

    protected int itemnum;
    protected int attributenum;
    protected DataTable itemDt;
    protected DataTable attributeDt;
    protected string reportName;
    protected string sourceType;

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // InitializeComponent runs first so Page_Load is attached before the base Init work.
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        Response.Cache.SetNoStore();
        this.Load += new System.EventHandler(this.Page_Load);

    }
    #endregion
}
}
