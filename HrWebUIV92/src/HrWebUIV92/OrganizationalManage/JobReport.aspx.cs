/*
 * Builds a grade-by-job grid for one job category as script fragments held in page fields. On
 * first load, Page_Load puts the company, the category, the permission ranges and a caption into
 * hidden inputs and view state, picks a toolbar script, and calls Init_Report. The refresh button
 * calls Init_Report again on postback. Init_Report sizes the width array, GetTitleRow fills the
 * title and column count, and GetJavascriptStringStatForDept writes one row per grade and widens
 * the columns; only then are the align and width strings built from the finished widths. With no
 * category or no jobs, a one-column placeholder report is produced instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.CommonModule;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.OrganizationalManage
{
    public class JobReport : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Receives the toolbar script chosen in Page_Load; it is left untouched on postbacks.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        //显示报表
        protected System.Web.UI.WebControls.Table tbPsReport;
        //取得公司ID
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompanyId;
        //取得职务类别ID
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdJobCategoryId;
        //取得岗位ID
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedPositionID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdJobID;
        protected System.Web.UI.WebControls.LinkButton lbJobToPosition;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        //报表所需变量
        protected int m_rows;
        /// <summary>
        /// Number of report columns: the job count plus the grade/level header column, or 1 for the
        /// placeholder report.
        /// </summary>
        protected int m_cols;
        protected string m_title;
        protected string m_javascript;
        protected string m_vbscript;
        protected string m_alignSet;
        protected string m_widthSet;
        /// <summary>
        /// Column widths in characters, stored as decimal strings. Index 0 is the header column and
        /// index j+1 belongs to jobs[j]. GetColWidthString turns them into widths.
        /// </summary>
        protected string[] width;
        //报表所需变量

        // 操作类型
        public string SystemType
        {
            // Text form of JobSystem.ManageModel, read again on every access.
            get
            {
                return JobSystem.ManageModel.ToString();
            }
        }
        #region 属性

        /// <summary>
        /// Runs on every request but does its work only on the first load; postback state comes
        /// back through the hidden inputs and the view-state properties below.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(JobReport));
            if (!IsPostBack)
            {
                // A missing or empty unitid stops the page with an exception; any other value must
                // parse as a Guid wherever it is used below.
                if (Request["unitid"] != null && Request["unitid"] != string.Empty)
                    hdCompanyId.Value = Request["unitid"];
                else throw (new Exception("unitid is null"));
                //判断是否为管理员引用
                if (Request["IsReferrence_PS"] != null && Request["IsReferrence_PS"] != string.Empty)
                {
                    string IsReferrence_PS = Request["IsReferrence_PS"];
                    // The value "0" gives the editable toolbar and a caption with just this unit's
                    // name in brackets. Any other non-empty value gives the read-only toolbar,
                    // with a caption naming refUnitID's unit when one is supplied. Without
                    // IsReferrence_PS, neither the toolbar script nor the caption is set.
                    if (IsReferrence_PS == "0")
                    {
                        ltscript.Text = "parent.init_toolbar();";

                        OrganizationalUnit curUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(Request["unitid"]));
                        refUnitName = HRResource.GetResource("[", "009019029983") + curUnit.Name + HRResource.GetResource("]职务体系", "009019029945");
                    }
                    else
                    {
                        if (Request["refUnitID"] != null && Request["refUnitID"] != string.Empty)
                        {
                            OrganizationalUnit refUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(Request["refUnitID"]));
                            // The referenced unit's caption uses the reference prefix; the
                            // fallback below uses the same bracket form as the "0" case.
                            refUnitName = HRResource.GetResource("引用[", "009019029946") + refUnit.Name + HRResource.GetResource("]职务体系", "009019029945");
                        }
                        else
                        {
                            OrganizationalUnit refUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(Request["unitid"]));
                            refUnitName = HRResource.GetResource("[", "009019029983") +
                                refUnit.Name + HRResource.GetResource("]职务体系", "009019029945");
                        }
                        ltscript.Text = "parent.readonlytoolbar();";

                    }
                }
                if (Request["JobCategoryID"] != null && Request["JobCategoryID"] != string.Empty)
                {
                    // With a '~' in the value, only the part between the first and second '~' is
                    // kept, so "A~B~C" and "A~B" both store "B". An absent value stores an empty
                    // string, which Init_Report turns into the placeholder report.
                    if (Request["JobCategoryID"].IndexOf('~') != -1)
                    {
                        hdJobCategoryId.Value = Request["JobCategoryID"].Split('~')[1];
                    }
                    else
                        hdJobCategoryId.Value = Request["JobCategoryID"];
                }
                else
                    hdJobCategoryId.Value = "";
                // The ranges for this fixed permission ID are joined with commas, so R1, R2, R3
                // become "R1,R2,R3". When none are returned, RangesCode keeps its earlier value,
                // which is empty on a first load.
                string strPermissionID = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
                String[] managedOrgs = WebUtils.GetUserPermissionRanges(new Guid(strPermissionID));
                if (managedOrgs.Length > 0)
                {
                    string strRanges = string.Empty;
                    foreach (string range in managedOrgs)
                    {
                        if (strRanges != string.Empty)
                            strRanges += ",";
                        strRanges += range;
                    }
                    RangesCode = strRanges;
                }
                // Runs last, after the hidden category and company values are set, because
                // Init_Report reads them.
                Init_Report();
            }
        }
        /// <summary>
        /// Kept in view state so the comma-joined ranges survive postbacks; it reads as an empty
        /// string until set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                    return string.Empty;
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// Caption built in Page_Load and kept in view state; it is empty when IsReferrence_PS was
        /// not supplied.
        /// </summary>
        protected string refUnitName
        {
            get
            {
                if (ViewState["refUnitName"] == null)
                    return string.Empty;
                return ViewState["refUnitName"].ToString();
            }
            set
            {
                ViewState["refUnitName"] = value;
            }
        }
        #endregion
        #region 报表初始化
        /// <summary>
        /// Recomputes every report field from the hidden inputs, so it can run on a first load or
        /// on a refresh postback. Widths stay character counts in the width array and become script
        /// only after all rows have been measured.
        /// </summary>
        private void Init_Report()
        {
            // Empty category: one column and one row, titled with the no-job message, with the
            // column as wide as that message.
            if (hdJobCategoryId.Value == "")
            {
                #region 无JobCategory的情况 设置报表参数
                m_title = HRResource.GetResource("无相应职务!", "009019029972");
                m_cols = 1;
                m_rows = 1;
                m_alignSet = GetColAlignString(m_cols);
                width = new string[1];
                width[0] = m_title.Length.ToString();
                m_widthSet = GetColWidthString(m_cols, width);
                return;
                #endregion
            }
            // The category value must parse as a Guid here, or this throws.
            Guid cur = new Guid(hdJobCategoryId.Value);
            JobCategory curJobCategory = new JobCategory(cur);
            JobCollection curJobs = curJobCategory.Jobs;
            // Sized for the header column plus one entry per job; GetTitleRow and the row builder
            // both write into it.
            width = new string[curJobs.Count + 1];
            //生成标题栏
            if (GetTitleRow(curJobs))
            {
                #region 有JobCategory的情况
                // When GetTitleRow returns false it has already set the placeholder fields, so
                // nothing here runs. Each grade listed for the company in hdCompanyId becomes one
                // report row.
                ArrayList gradeList = Grade.List(false, new Guid(hdCompanyId.Value));

                m_alignSet = GetColAlignString(m_cols);
                string level = HRResource.GetResource("职等/职级/职务", "009019029973");
                // The header column is as wide as its localized label, whatever the grade rows
                // hold.
                width[0] = level.Length.ToString();
                // Must run before GetColWidthString, because it widens job columns to fit the
                // longest level name and sets m_rows.
                m_javascript = GetJavascriptStringStatForDept(curJobs, gradeList);
                m_widthSet = GetColWidthString(m_cols, width);
                #endregion
            }
        }
        #endregion
        #region 报表编制Js的编制
        /// <summary>
        /// 生成报表JS
        /// </summary>
        /// <param name="jobs"></param>
        /// <param name="gradeList"></param>
        /// <returns></returns>
        private string GetJavascriptStringStatForDept(JobCollection jobs, ArrayList gradeList)
        {
            // Emits two script statements per grade, in the order Grade.List returned the grades.
            // For grade index i, the data line is rowdata[i] = 'i+1|c1|c2|...|', where cj is the
            // name of jobs[j-1]'s first level with a non-empty GradeIndex in this grade, or empty
            // if there is none; rowid[i] is set to i. Example: two grades and jobs A and B, where
            // only A has a level L in the first grade, give "1|L||" and "2|||".
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            System.Text.StringBuilder hiddenBuf = new System.Text.StringBuilder();
            int count = jobs.Count;
            int i = 0;
            foreach (Grade curGrade in gradeList)
            {
                s.Append("document.dict.rowdata[" + i.ToString() + "] = '");
                s.Append((i + 1).ToString() + "|");
                //为第一列放置文本
                for (int j = 0; j < count; j++)
                {
                    string curJobLevel = "";
                    ArrayList jobLevels = jobs[j].JobLevels;
                    foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jobLevel in jobLevels)
                    {
                        // Only the first matching level is used; the break skips any later level
                        // of the same job in the same grade.
                        if (jobLevel.GradeIndex != "" && jobLevel.Grade.ID == curGrade.ID)
                        {
                            curJobLevel = jobLevel.Name;
                            int length = curJobLevel.Length;
                            // The column keeps the larger of its stored width and this name's
                            // length, so a stored "4" and a 6-character name give "6".
                            if (width[j + 1] != null && width[j + 1] != string.Empty)
                                width[j + 1] = int.Parse(width[j + 1]) < length ? length.ToString() : width[j + 1];
                            else
                                width[j + 1] = length.ToString();
                            break;
                        }
                    }
                    // Encoding escapes quotes and backslashes so a name cannot end the
                    // single-quoted script literal early.
                    s.Append(HttpUtility.JavaScriptStringEncode(curJobLevel) + "|");
                }
                s.Append("';");
                s.Append("\n");
                s.Append("document.dict.rowid[" + i.ToString() + "] = " + i.ToString() + ";");
                s.Append("\n");
                i++;
            }
            // One row per grade plus the title row; with no grades, m_rows is 1.
            m_rows = i + 1;
            return s.ToString();
        }
#endregion
        #region Zws脚本的编制
        /// <summary>
        /// 设置显示列格式
        /// </summary>
        /// <param name="cols"></param>
        /// <returns></returns>
        private string GetColAlignString(int cols)
        {
            // Writes one line per column, numbered from 1: column 1 is centred and the rest are
            // left-aligned. For cols = 3 the result is col(1) centre, then col(2) and col(3) left,
            // each line ending in a newline.
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for (int i = 1; i <= cols; i++)
            {
                if (i == 1)
                {
                    s.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignCenter");
                    s.Append("\n");
                    continue;
                }
                s.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignLeft");
                s.Append("\n");
            }
            return s.ToString();
        }
        /// <summary>
        /// 设置显示列宽
        /// </summary>
        /// <param name="cols"></param>
        /// <returns></returns>
        private string GetColWidthString(int cols, string[] width)
        {
            // Multiplies character counts into widths. Column 1 uses width[0] times 7 when
            // CultureName is "en" in any letter case, and times 13 otherwise; every other column
            // uses its count times 15. Example: counts 6, 4, 2, 5 under a non-English culture give
            // 78, 60, 30, 75. Entries 0 to cols-1 must hold integer strings, or int.Parse throws.
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for (int i = 1; i <= cols; i++)
            {
                if (i == 1)
                {
                    if (this.CultureName.ToLower() == "en")
                    {
                        s.Append(".col(" + i.ToString() + ").Width = " +
                            (int.Parse(width[i - 1]) * 7).ToString());
                        s.Append("\n");
                    }
                    else
                    {
                        s.Append(".col(" + i.ToString() + ").Width = " +
                        (int.Parse(width[i - 1]) * 13).ToString());
                        s.Append("\n");
                    }
                    continue;
                }
                s.Append(".col(" + i.ToString() + ").Width = " +
                    (int.Parse(width[i - 1]) * 15).ToString());
                s.Append("\n");
            }
            return s.ToString();
        }
        #endregion
        #region 报表标题的编制
        /// <summary>
        /// 生成表头
        /// </summary>
        /// <param name="jobs"></param>
        /// <returns></returns>
        private bool GetTitleRow(JobCollection jobs)
        {
            // Builds the title as the localized header label, then " |name" for each job, then a
            // closing "|", so jobs A and B give "<label> |A |B|". Each job name's length becomes
            // that column's starting width, and m_cols becomes the job count plus one. With no
            // jobs, it sets the same one-column placeholder as Init_Report and returns false so
            // the caller stops.
            System.Text.StringBuilder titleRow = new System.Text.StringBuilder();
            if (jobs.Count <= 0)
            {
                m_title = HRResource.GetResource("无相应职务!", "009019029972");
                m_cols = 1;
                m_rows = 1;
                m_alignSet = GetColAlignString(m_cols);
                width = new string[1];
                width[0] = m_title.Length.ToString();
                m_widthSet = GetColWidthString(m_cols, width);
                return false;
            }
            titleRow.Append(HRResource.GetResource("职等/职级/职务", "009019029973"));
            int count = jobs.Count;
            for (int i = 0; i < count; i++)
            {
                Job curJob = jobs[i];
                string level = curJob.Name;
                titleRow.Append(" |");
                titleRow.Append(level);
                int length = level.Length;
                // The array is freshly allocated by Init_Report, so on this first pass every entry
                // is empty and simply takes the name length.
                if (width[i + 1] != null && width[i + 1] != string.Empty)
                    width[i + 1] = int.Parse(width[i + 1]) < length ? length.ToString() : width[i + 1];
                else
                    width[i + 1] = length.ToString();
            }
            titleRow.Append("|");
            m_cols = count + 1;
            m_title = titleRow.ToString();
            return true;
        }

#endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and refresh-click handlers are
        /// attached before those events are raised.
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
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Rebuilds the report on postback from the hidden category and company values; the caption
        /// and ranges come back from view state.
        /// </summary>
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            Init_Report();
        }

    }
}
