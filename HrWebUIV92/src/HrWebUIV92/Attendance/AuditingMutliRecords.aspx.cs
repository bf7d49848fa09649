/*
 * Shows a confirmation dialog for auditing attendance records and performs the audit when the user
 * confirms. The records come either from a comma-separated RecordIds query value, which is kept in
 * ViewState, or, when AuditAll is given, from every unaudited record inside the user's permitted
 * department code range. Every request rescans the selected records. If any record is already
 * audited, AllHasAudit is set and the message lists only those records, so the confirm click just
 * closes the dialog and returns false. Otherwise the click audits the records and writes script
 * that closes the dialog returning true; when the audit throws ApplicationException, the page
 * instead lists the conflicting records named in the exception message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Attendance
{
    public partial class AuditingMutliRecords : KDBasePage
    {
        protected LinkButton lbSure;
        protected Literal ltscript;
        protected Label message;
        protected Literal title;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        /// <summary>
        /// Page_Load recomputes this on every request, including postbacks, because Load runs
        /// before lbSure_Click reads it. It is not kept in ViewState.
        /// </summary>
        protected bool AllHasAudit = false;

        /// <summary>
        /// Holds the AuditAll query value. lbSure_Click only checks whether it is null, to choose
        /// between auditing everything unaudited and auditing the listed ids.
        /// </summary>
        protected string AllRecord
        {
            set { this.ViewState["AllRecord"] = value; }//是否批量审核。
            get { return (string)this.ViewState["AllRecord"]; }
        }

        /// <summary>
        /// A comma-separated GUID list taken from the RecordIds query value. It returns an empty
        /// string, never null, when nothing has been stored.
        /// </summary>
        protected string RecordIds
        {
            set { this.ViewState["recordids"] = value; }//记录ID字符串。
            get
            {
                if (this.ViewState["recordids"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["recordids"].ToString();
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AuditingMutliRecords));
            title.Text = HRResource.GetResource("确定要审核下列员工的考勤信息吗？", "009019033022");
            // On first load the title is set for all-record mode and InitPage then runs anyway, so
            // a RecordIds value still fills the message with names.
            if (!IsPostBack)
            {
                string auditAll = Request.QueryString["AuditAll"];
                if (auditAll != null && auditAll != string.Empty)
                {
                    this.AllRecord = auditAll;
                    this.InitPageForAll();
                }
                this.InitPage();
            }

            // This runs on every request, so a RecordIds query value, when present, replaces the
            // stored list each time.
            string reqcoverids = Request.QueryString["RecordIds"];
            if (reqcoverids != null && reqcoverids != string.Empty)
            {
                this.RecordIds = reqcoverids;
            }

            Guid[] guids = null;
            string recordids = RecordIds;
            string[] tmpArr = null;
            if (recordids != string.Empty)
            {
                // Each segment must parse as a GUID. The Guid constructor throws on an empty or
                // malformed segment, such as the empty one after a trailing comma.
                tmpArr = recordids.Split(new char[] { ',' });
            }
            if (tmpArr != null && tmpArr.Length > 0)
            {
                guids = new Guid[tmpArr.Length];
                for (int i = 0; i < tmpArr.Length; i++)
                {
                    guids[i] = new Guid(tmpArr[i]);
                }
            }

            // hastr collects only already-audited records. The message collects unaudited ones
            // until the first audited record is met; after that, further unaudited records are no
            // longer added.
            string hastr = "";
            if (guids != null)
            {
                message.Text = "";
                AttendanceRecord record = new AttendanceRecord();
                foreach (Guid rid in guids)
                {
                    // Each audited hit also switches the title to the duplicate-audit warning, and
                    // that title is not reset for later ids.
                    if (record.ISAudit(rid))
                    {
                        title.Text = HRResource.GetResource("下列被选中的考勤记录中存在已被审核的记录，不能进行重复审核，请重新核对", "009019033024");
                        DataRow row = record.FindRecord(rid);
                        if (row != null)
                        {
                            Employee emp = new Employee(new Guid(row["EM_ID"].ToString()));
                            DateTime begindate = DateTime.Parse(row["BeginDate"].ToString());
                            DateTime enddate = DateTime.Parse(row["EndDate"].ToString());
                            hastr += emp.Name + "[" + begindate.ToShortDateString() + "--" + enddate.ToShortDateString() + "];<br>";
                        }
                        AllHasAudit = true;
                    }

                    else if (!AllHasAudit)
                    {
                        DataRow row = record.FindRecord(rid);
                        if (row != null)
                        {
                            Employee emp = new Employee(new Guid(row["EM_ID"].ToString()));
                            DateTime begindate = DateTime.Parse(row["BeginDate"].ToString());
                            DateTime enddate = DateTime.Parse(row["EndDate"].ToString());
                            message.Text += emp.Name + "[" + begindate.ToShortDateString() + "--" + enddate.ToShortDateString() + "];<br>";
                        }
                    }
                }

                // When any audited record was found, its list replaces the message entirely. For
                // example, with ids A (unaudited) then B (audited), A is added first, but the
                // final text shows only B's name and dates.
                if (AllHasAudit)
                {
                    message.Text = hastr;
                }
            }
        }
        /// <summary>
        /// Used only in all-record mode; it clears any listed names so the dialog just asks about
        /// all unaudited records.
        /// </summary>
        private void InitPageForAll()
        {
            title.Text = HRResource.GetResource("确定要审核所有的未审核的考勤记录吗？", "009019033023");
            message.Text = string.Empty;
        }

        /// <summary>
        /// Runs the same scan as the end of Page_Load but lists only employee names separated by
        /// ';', without dates. Whenever ids are present, Page_Load's later scan on the same request
        /// overwrites this message.
        /// </summary>
        private void InitPage()
        {
            string reqcoverids = Request.QueryString["RecordIds"];
            if (reqcoverids != null && reqcoverids != string.Empty)
            {
                this.RecordIds = reqcoverids;
            }

            Guid[] guids = null;
            string recordids = RecordIds;
            string[] tmpArr = null;
            if (recordids != string.Empty)
            {
                tmpArr = recordids.Split(new char[] { ',' });
            }
            if (tmpArr != null && tmpArr.Length > 0)
            {
                guids = new Guid[tmpArr.Length];
                for (int i = 0; i < tmpArr.Length; i++)
                {
                    guids[i] = new Guid(tmpArr[i]);
                }
            }

            string hastr = "";
            if (guids != null)
            {
                message.Text = "";
                AttendanceRecord record = new AttendanceRecord();
                foreach (Guid rid in guids)
                {
                    if (record.ISAudit(rid))
                    {
                        title.Text = HRResource.GetResource("下列被选中的考勤记录中存在已被审核的记录，不能进行重复审核，请重新核对", "009019033024");
                        DataRow arow = record.FindRecord(rid);
                        if (arow != null)
                        {
                            Employee emp = new Employee(new Guid(arow["EM_ID"].ToString()));
                            hastr = hastr + emp.Name + ";";
                        }
                        AllHasAudit = true;
                    }
                    else if (!AllHasAudit)
                    {
                        DataRow brow = record.FindRecord(rid);
                        if (brow != null)
                        {
                            Employee emp = new Employee(new Guid(brow["EM_ID"].ToString()));
                            message.Text += emp.Name + ";";
                        }
                    }
                }
            }

            if (AllHasAudit)
            {
                message.Text = hastr;
            }
        }
        /// <summary>
        /// Builds an SQL condition that limits records to department codes starting with any of the
        /// user's permission codes. For codes "01" and "0203" it yields " AND ( ( D.Code Like
        /// '01%')  OR  ( D.Code Like '0203%') )", with any single quote in a code doubled before
        /// insertion. With no codes it returns " AND (1=2)", which matches no row.
        /// </summary>
        private string MakeRangeCode()
        {
            string attRangePerm = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
            string[] ss = WebUtils.GetPermissionCode(new Guid(attRangePerm));
            string strAnd = "";
            for (int i = 0; i < ss.Length; i++)
            {
                if (i == 0)
                {
                    strAnd = " AND (";
                }
                else
                {
                    strAnd += " OR ";
                }
                strAnd = strAnd + " ( D.Code Like '" + (ss[i] == null ? null : ss[i].Replace("'", "''")) + "%') ";
            }
            if (strAnd != "")
            {
                strAnd += ")";
            }
            else
            {
                strAnd = " AND (1=2)";
            }
            return strAnd;
        }

        /// <summary>
        /// Fetches the unaudited records within the permitted range and audits them all in one call
        /// under the current user. A null or empty table only changes the title.
        /// </summary>
        private void DoAuditForAll()
        {
            AttendanceRecord record = new AttendanceRecord();
            DataTable dt = record.GetNotAuditingRecord(this.MakeRangeCode());
            if (dt == null || dt.Rows.Count <= 0)
            {
                title.Text = HRResource.GetResource("没有未审核的考勤记录！", "009019033025");
            }
            else
            {
                Guid[] guids = new Guid[dt.Rows.Count];
                for (int i = 0; i < guids.Length; i++)
                {
                    // The ID column is cast directly to Guid, so every row must hold a non-null
                    // uniqueidentifier value there.
                    guids[i] = (Guid)dt.Rows[i]["ID"];
                }

                try
                {
                    record.AuditingMutliRecords(guids, WebUtils.CurrentUser);
                    ltscript.Text = "pageReturnValue=true;window.close();";
                }
                catch (ApplicationException ex)
                {
                    // The exception message is treated as a comma-separated list of conflicting
                    // record ids, which MakeMessage turns into readable lines. The dialog stays
                    // open.
                    title.Text = HRResource.GetResource("下列员工的考勤信息与已经审核的记录在考勤周期上有冲突!", "009019033026");
                    message.Text = this.MakeMessage(ex.Message);
                }
            }
        }

        /// <summary>
        /// Audits the ids held in RecordIds. With no ids, nothing happens and no script is written,
        /// so the dialog stays open.
        /// </summary>
        private void DoAudit()
        {
            AttendanceRecord record = new AttendanceRecord();
            Guid[] guids = null;
            string recordids = RecordIds;
            string[] tmpArr = null;
            if (recordids != string.Empty)
            {
                tmpArr = recordids.Split(new char[] { ',' });
            }
            if (tmpArr != null && tmpArr.Length > 0)
            {
                guids = new Guid[tmpArr.Length];
                for (int i = 0; i < tmpArr.Length; i++)
                {
                    guids[i] = new Guid(tmpArr[i]);
                }
            }
            if (guids != null)
            {
                try
                {
                    record.AuditingMutliRecords(guids, WebUtils.CurrentUser);
                    ltscript.Text = "pageReturnValue=true;window.close();";
                }
                catch (ApplicationException ex)
                {
                    title.Text = HRResource.GetResource("下列员工的考勤信息与已经审核的记录在考勤周期上有冲突!", "009019033026");
                    // Unlike the all-records path, a conflict here also sets returnflag in the
                    // page script.
                    ltscript.Text = "returnflag = true;";
                    message.Text = this.MakeMessage(ex.Message);
                }
            }
        }

        /// <summary>
        /// InitializeComponent attaches the Load and click handlers and sets the localized button
        /// texts before the base initialization runs.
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
            btnOK.Text = HRResource.GetResource("确定", "009019027594");

        }

        /// <summary>
        /// Turns a comma-separated id list into numbered lines of employee name and period.
        /// Numbering follows segment position, so empty segments are skipped but still use up a
        /// number: "a,,b" gives entries 1 and 3. Each id must match an existing record, because the
        /// row's fields are read directly.
        /// </summary>
        private string MakeMessage(string guids)
        {
            if (guids == null)
            {
                // A null argument throws here rather than producing an empty message.
                throw new ArgumentNullException();
            }

            string[] recordIds = guids.Split(new char[] { ',' });
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < recordIds.Length; i++)
            {
                AttendanceRecord record = new AttendanceRecord();
                if (recordIds[i] != string.Empty)
                {
                    sb.Append(i + 1);
                    sb.Append(". ");
                    DataRow data = record.FindRecord(new Guid(recordIds[i]));
                    sb.Append(Employee.GetEmployee((Guid)data["Em_ID"]).Name);
                    sb.Append('[');
                    sb.Append(((DateTime)data["BeginDate"]).ToShortDateString());
                    sb.Append("---");
                    sb.Append(((DateTime)data["EndDate"]).ToShortDateString());
                    sb.Append("]<br/>");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Relies on the AllHasAudit value computed during this request's Page_Load. If any
        /// selected record is already audited, nothing is audited and the dialog closes returning
        /// false.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            if (!AllHasAudit)
            {
                if (AllRecord != null)
                {
                    this.DoAuditForAll();
                }
                else { this.DoAudit(); }
            }
            else
            {
                ltscript.Text = "pageReturnValue=false;window.close();";
            }
        }
    }
}
