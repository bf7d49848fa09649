/*
 * Confirmation dialog for deleting attendance records whose IDs arrive as a comma-separated
 * RecordIds query value. On every request InitPage reloads the records, lists each employee with
 * the record's date range, and gathers referenced and audited records into separate name strings
 * and flags. Page_Load runs before the confirm click, so those fields are filled when lbSure_Click
 * calls DoDelete, which deletes only records that are neither audited nor referenced. Afterwards
 * the page either redirects to the error page naming the skipped records, or emits script that
 * closes the window and reports through pageReturnValue whether anything was deleted.
 */
using System;
using System.Data;
using System.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// 删除考勤记录
    /// </summary>
    public class DeleteAttendanceRecord : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Label message;
        protected System.Web.UI.WebControls.Literal title;
        /// <summary>
        /// Filled by InitPage on every request, including postbacks, and read by DoDelete later in
        /// the same request; it is not persisted.
        /// </summary>
        private System.Data.DataTable recordList;
        /// <summary>
        /// 删除成功
        /// </summary>
        protected bool Successed
        {
            get { 
                if( ViewState["Successed"] == null )
                {
                    return false;
                }
                return bool.Parse(ViewState["Successed"].ToString());
            }
            set { ViewState["Successed"] = value; }
        }

        /// <summary>
        /// Reset on each request and set only by InitPage, so they describe the records as loaded
        /// in this request.
        /// </summary>
        protected bool HasAudited = false;
        protected bool HasReference = false;

        /// <summary>
        /// The record IDs are kept in ViewState so postbacks that lack the RecordIds query value
        /// still load the same records.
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
            set { ViewState["recordids"] = value; }
        }

        /// <summary>
        /// Each skipped record is appended as "Name[begin--end]" followed by the localized status
        /// label and a semicolon.
        /// </summary>
        protected string auditedEmpName = "";
        protected string referencedEmpName = "";

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;

        private void Page_Load(object sender, System.EventArgs e)
        {
            
            this.PrepareResources(typeof(DeleteAttendanceRecord));

            title.Text = HRResource.GetResource("确认要删除下列员工的考勤信息吗？", "009019033027");
            
            this.InitPage();
           
        }

        private void InitPage()
        {
            recordList = this.GetDataSource();
            string msg = "";
            // With no rows the message label ends up empty.
            if (null != recordList && recordList.Rows.Count > 0)
            {
                message.Text = "";
                Employee e;

                DateTime bdate, edate;
                for (int i = 0; i < recordList.Rows.Count; i++)
                {
                    DataRow dr = recordList.Rows[i];
                    e = new Employee(new Guid(dr["EM_ID"].ToString()));
                    bdate = DateTime.Parse(dr["BeginDate"].ToString());
                    edate = DateTime.Parse(dr["EndDate"].ToString());
                    // Being referenced takes precedence: a record that is both referenced and
                    // audited is listed only in referencedEmpName. Values are compared as trimmed,
                    // lower-cased text against "true".
                    if (recordList.Rows[i]["IsReference"].ToString().ToLower().Trim() == "true")
                    {
                        this.referencedEmpName += e.Name + "[" + bdate.ToShortDateString() + "--" + edate.ToShortDateString() + "]" + HRResource.GetResource("（已引用）", "009019033028") + ";";
                        HasReference = true;
                    }
                    else if(recordList.Rows[i]["AuditStatus"].ToString().ToLower().Trim() == "true")
                    {
                         this.auditedEmpName += e.Name + "[" + bdate.ToShortDateString() + "--" + edate.ToShortDateString() + "]" + HRResource.GetResource("（已审核）", "009019033029")  + ";";
                         HasAudited = true;
                    }
                    // Every record is listed here regardless of status, as "Name[begin--end];".
                    msg += e.Name + "[" + bdate.ToShortDateString() + "--" + edate.ToShortDateString() + "];";
                }
            }
            message.Text = msg;
        }
        /// <summary>
        /// 从跳转页面获取查询参数，然后查询数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            DataTable dt;
            AttendanceRecord obj = new AttendanceRecord();
            
            string reqId = Request.QueryString["RecordIds"];
            // A non-empty query value replaces the stored IDs; a missing or empty one keeps the
            // IDs from earlier requests.
            if (null != reqId && string.Empty != reqId)
            {
                this.RecordIds = reqId;
            }
            string recordIdsStr = this.RecordIds;
            string[] ids = null;
            if (recordIdsStr != string.Empty)
            {
                // "a,b" yields two IDs; they are passed as strings to GetAttendanceRecord.
                ids = recordIdsStr.Split(new char[] { ',' });
            }
            if (null != ids && ids.Length > 0)
            {
                dt = obj.GetAttendanceRecord(ids);
                return dt;
            }
            else
            {
                // An empty table with no columns, which InitPage treats as having no records.
                return new DataTable();
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void DoDelete()
        {
            AttendanceRecord ar = new AttendanceRecord();
            if (null != recordList && recordList.Rows.Count > 0)
            {
                /// 取未审核可删的考勤记录
                DataRow[] confirmDeleteRows = recordList.Select(" AuditStatus = 0 and (IsReference = 0 or IsReference is null)");
                foreach (DataRow dr in confirmDeleteRows)
                {
                    // The delete uses the record's ID column, while InitPage uses EM_ID to find
                    // the employee.
                    Guid id = new Guid(dr["ID"].ToString());

                    // 任何异常（主要是数据库完整性约束异常）都认为是已经被引用过，考勤记录需要保持不可删除状态
                    try
                    {
                        ar.DeleteAttendanceRecord(id);
                        // Set after each success, so it stays true if an earlier row was deleted
                        // before a later one fails.
                        this.Successed = true;
                    }
                    catch
                    {
                        // The failed record is read again by its ID so the error page can name the
                        // employee; this reads the first returned row.
                        DataTable dt = ar.GetAttendanceRecord(id);

                        Employee e = Employee.GetEmployee(new Guid(dt.Rows[0]["EM_ID"].ToString()));

                        string errMsg = Server.UrlEncode(HRResource.GetResource("下列员工考勤记录删除失败！", "009019033030"));
                        string empName = Server.UrlEncode(e.Name);
                        string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + empName;

                        // rtnValue=true is added when at least one earlier record was deleted in
                        // this request.
                        if (Successed == true)
                        {
                            url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + empName + "&rtnValue=true";
                        }
                        // Redirect with a single argument ends the response, so no later rows are
                        // attempted.
                        Response.Redirect(url);
                        break;
                    }
                }
            }
        }

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            this.DoDelete();
            // These flags were set by InitPage during Page_Load, before this click handler ran.
            if (HasReference || HasAudited)
            {

                string errMsg = Server.UrlEncode(HRResource.GetResource("下列考勤记录删除失败！", "009019033031"));
                // The skipped records' names go through Session; the redirect URL carries only the
                // localized message.
                Session["HumanSystemError"] = auditedEmpName + referencedEmpName;

                string empName = Server.UrlEncode(Session["HumanSystemError"].ToString());

                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg;

                if (Successed == true)
                {
                    url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "&rtnValue=true";
                }
                Response.Redirect(url);

            }
            else
            {

                if (Successed == true)
                {
                    // The script closes the dialog and reports true only when at least one record
                    // was deleted; false is reported when none was.
                    ltscript.Text = "pageReturnValue=true;window.close();";
                }
                else
                {
                    ltscript.Text = "pageReturnValue=false;window.close();";
                }
            }
        }

        #region Web 窗体设计器生成的代码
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


            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
            this.btnOK.Text = HRResource.GetResource("确定", "009019027594");
        }

        #endregion

    }
}
