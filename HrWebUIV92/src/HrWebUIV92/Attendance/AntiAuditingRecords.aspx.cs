/*
 * Shows a confirmation dialog that lists the attendance records named by RecordIds and, when
 * confirmed, reverses the audit of those that are eligible. Every request, including the
 * confirming postback, reloads the records in Page_Load and rebuilds the lists of records that are
 * already referenced or not yet audited, so lbSure_Click always sees fresh data. The click
 * anti-audits only rows that are audited and not referenced. It then writes script into ltscript
 * that sets pageReturnValue and closes the window. RecordIds and Successed live in view state;
 * UnAudited and HasReference are plain fields recomputed on each request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;


namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// AntiAuditingRecords 的摘要说明。
    /// </summary>
    public class AntiAuditingRecords : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Built up by InitPage as entries of the form "name[begin--end]; label". It starts empty
        /// on every request and is sent back to the opener by lbSure_Click.
        /// </summary>
        protected string unauditedEmpName = "";
        protected string referencedEmpName = "";
        protected System.Web.UI.WebControls.Label message;
        protected System.Web.UI.WebControls.Literal title;

        /// <summary>
        /// Filled on every Page_Load, so it is already loaded when the confirm click handler runs
        /// later in the same request.
        /// </summary>
        private DataTable recordList;

        /// <summary>
        /// Reads false when view state has no entry. DoAntiAudit sets it to true after any single
        /// record succeeds, and it stays true on later postbacks.
        /// </summary>
        protected bool Successed
        {
            get
            {
                if (ViewState["Successed"] == null)
                {
                    return false;
                }
                return bool.Parse(ViewState["Successed"].ToString());
            }
            set
            {
                ViewState["Successed"] = value;
            }
        }

        /// <summary>
        /// A plain field, so it is false at the start of each request until InitPage finds an
        /// unaudited row.
        /// </summary>
        protected bool UnAudited;

        protected bool HasReference;

        /// <summary>
        /// Holds a comma-separated list of record ids in view state, so a postback without the
        /// query string still finds the records.
        /// </summary>
        protected string RecordIds
        {
            get
            {
                if (ViewState["recordids"] == null)
                {
                    return string.Empty;
                }
                return ViewState["recordids"].ToString();
            }
            set
            {
                ViewState["recordids"] = value;
            }
        }

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;

        #region 初始化页面

        /// <summary>
        /// This runs on every request, not just the first, so that recordList and the name lists
        /// exist before the click handler needs them.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AntiAuditingRecords));
            this.title.Text = HRResource.GetResource("确认要反审核下列员工的考勤信息吗？", "009019032798");
            InitPage();
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // 设计器支持所必需的
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <remarks>
        /// 设计器支持所需的方法。
        /// </remarks>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnOK.Text = HRResource.GetResource("确定", "009019028956");
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");

        }

        /// <summary>
        /// Rows are sorted into three groups. A referenced row goes into referencedEmpName, and an
        /// unaudited row that is not referenced goes into unauditedEmpName. Every row also goes
        /// into the displayed message. For example, a row with IsReference "True" and AuditStatus
        /// "False" is listed only as referenced.
        /// </summary>
        private void InitPage()
        {
            this.recordList = this.GetDataSource();
            string allempName = "";

            if (recordList != null && recordList.Rows.Count > 0)
            {
                //排版用
                this.message.Text = "";

                Employee employee;
                DateTime beginDate;
                DateTime endDate;

                for (int i = 0; i < recordList.Rows.Count; i ++ )
                {
                    DataRow row = recordList.Rows[i];

                    // EM_ID must parse as a Guid. An Employee is built for each row only to read
                    // its Name.
                    employee = new Employee(new Guid(row["EM_ID"].ToString()));
                    beginDate = DateTime.Parse(row["BeginDate"].ToString());
                    endDate = DateTime.Parse(row["EndDate"].ToString());

                    // The values are compared as trimmed lowercase text, so "True" matches. A null
                    // value gives "" and falls through to the next test.
                    if (recordList.Rows[i]["IsReference"].ToString().ToLower().Trim() == "true")
                    {
                        this.referencedEmpName = this.referencedEmpName + employee.Name + "[" + beginDate.ToShortDateString() + "--" + endDate.ToShortDateString() + "]; " + HRResource.GetResource("（已引用）", "009019032799") + " ";
                        this.HasReference = true;
                    }
                    else if (recordList.Rows[i]["AuditStatus"].ToString().ToLower().Trim() == "false")
                    {
                        this.unauditedEmpName = this.unauditedEmpName + employee.Name + "[" + beginDate.ToShortDateString() + "--" + endDate.ToShortDateString() + "];  " + HRResource.GetResource("（未审核）", "009019032800") + " ";
                        this.UnAudited = true;
                    }

                    allempName = allempName + employee.Name + "[" + beginDate.ToShortDateString() + "--" + endDate.ToShortDateString() + "]; ";
                }
            }

            // With no records the message ends up empty.
            this.message.Text = allempName;
        }

        /// <summary>
        /// A non-empty RecordIds in the query string replaces the stored value; otherwise the value
        /// saved on an earlier request is used. With no ids at all, a new empty DataTable is
        /// returned.
        /// </summary>
        private DataTable GetDataSource()
        {
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceRecord atRecord = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceRecord();
            string ids = Request.QueryString["RecordIds"];
            if (ids != null && ids != string.Empty)
            {
                this.RecordIds = ids;
            }

            string tempString = this.RecordIds;
            string[] recordIds = null;

            if (tempString != string.Empty)
            {
                // Split keeps empty entries, so "a,,b" passes three ids, one of them empty.
                recordIds = tempString.Split(',');
            }

            if (recordIds != null && recordIds.Length > 0)
            {
                return atRecord.GetAttendanceRecord(recordIds);
            }
            return new DataTable();
        }
        #endregion

        #region 执行反审核操作
        private void DoAntiAudit()
        {
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceRecord atRecord = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceRecord();

            if (this.recordList != null && this.recordList.Rows.Count > 0)
            {
                // This selects exactly the rows that InitPage did not flag: audited, and not
                // referenced or with no reference value.
                DataRow[] rows = this.recordList.Select("AuditStatus = 1 and (IsReference = 0 or IsReference is null)");

                foreach (DataRow row in rows)
                {
                    Guid recordID = new Guid(row["ID"].ToString());
                    // Each record is tried on its own. A failure only changes the title and the
                    // loop goes on. One success is enough to set Successed.
                    try
                    {
                        atRecord.AntiAuditingRecord(recordID, WebUtils.CurrentUser);
                        Successed = true;
                    }
                    catch
                    {
                        this.title.Text = HRResource.GetResource("考勤结果反审核失败", "009019032801");
                    }

                }
            }
        }
        #endregion

        #region 按钮响应
        /// <summary>
        /// There are four outcomes. Flagged rows plus a success return the flagged names as
        /// pageReturnValue. Flagged rows and no success show a message box. With no flagged rows,
        /// the return value is true or false from Successed.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            DoAntiAudit();
            if (this.HasReference || this.UnAudited)
            {
                if (Successed)
                {
                    // The opener receives the names of the records that were skipped, unaudited
                    // ones first.
                    ltscript.Text = "pageReturnValue='" + this.unauditedEmpName + this.referencedEmpName + "';window.close();";
                }
                else
                {
                    // The window closes with false only when the message box returns 'ok!true';
                    // otherwise the dialog stays open.
                    ltscript.Text = @"
										var info = new Object();				
										info.msg = '" + HRResource.GetResource("下列考勤结果反审核失败！", "009019032802") + @"';
										info.advanced = '" + this.unauditedEmpName + this.referencedEmpName + @"';
										info.retvalue = 'true';
										info.title = '" + HRResource.GetResource("确认信息", "009019032803") + @"';
										var rtnValue = KDMsgBox('../public/','advance',info);
										if(rtnValue == 'ok!true')
										{
											pageReturnValue=false;
											window.close();
										}";
                }

            }
            else
            {
                if (Successed)
                {
                    ltscript.Text = "pageReturnValue=true;window.close();";
                }
                else
                {
                    ltscript.Text = "pageReturnValue=false;window.close();";
                }
            }
        }
        #endregion

    }
}
