/*
 * Shows the critical-incident records of employees under the current user, in a grid filtered by a
 * date range. On first load it fills the employee drop-down and picks the employee named in the
 * query string. It then works out issue permission and whether the viewer is that employee,
 * resolves the week range and binds the grid. Each grid data request reads the range from two
 * hidden inputs, fetches the records and caches the table in session under "dt". A change of
 * employee or of either hidden input only recomputes what it needs and rebinds. Flags and the
 * range survive postbacks in ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;



namespace HrWebUIV92.MyPlan {
    /// <summary>
    /// 员工关键事件记录
    /// </summary>
    public class EmpCriticalIncident : Kingdee.HR.Base.KDBasePage {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdg_table;
        protected System.Web.UI.WebControls.DropDownList ddl_Emp;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ip_startTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ip_stopTime;
        

        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden isOver;

        /// <summary>
        /// Restored from session on every request in Page_Load, then replaced whenever the grid
        /// asks for data.
        /// </summary>
        protected DataTable _incidentCollection;
        /// <summary>
        /// Taken from the query string on every request, but only used on first load to preselect
        /// the employee.
        /// </summary>
        protected string _employeeID;

        #region Properties
        /// <summary>
        /// 员工的关系
        /// </summary>
        protected string Status {
            // Returns an empty string until SetAttribute stores "self" or "other".
            get {
                if (this.ViewState["Status"] == null)
                    return "";
                else
                    return this.ViewState["Status"].ToString();
            }
            set {
                this.ViewState["Status"] = value;
            }
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        protected bool ReadOnly {
            get {
                // Absent or empty ViewState means false. The setter stores a bool, so its text
                // reads back as "True" or "False", which bool.Parse accepts.
                return (this.ViewState["ReadOnly"] != null && this.ViewState["ReadOnly"].ToString() != string.Empty) ? bool.Parse(this.ViewState["ReadOnly"].ToString()) : false;
            }
            set {
                this.ViewState["ReadOnly"] = value;
            }
        }

        /// <summary>
        /// 是否有发布的权限
        /// </summary>
        protected string CanIssure {
            get {
                if (this.ViewState["CanIssure"] == null)
                    return "";
                // Empty until CheckIssurePermission stores the text "true" or "false".
                return this.ViewState["CanIssure"].ToString();
            }
            set {
                this.ViewState["CanIssure"] = value;
            }
        }

        /// <summary>
        /// 显示的开始时间
        /// </summary>
        protected DateTime StartTime {
            // Without a stored value this defaults to the Sunday of the current week, keeping the
            // current time of day.
            get {
                if (this.ViewState["StartTime"] == null)
                    return ConvertToSunDayTime(DateTime.Now);
                return DateTime.Parse(this.ViewState["StartTime"].ToString());
            }
            set {
                this.ViewState["StartTime"] = value;
            }
        }
       /// <summary>
       /// Maps 1 to the localized "yes" text and every other value to "no".
       /// </summary>
       protected  string GetCheckStatus(int status)
       {
            string strIsCheck = @HRResource.GetResource("否", "009036039564");
           if (status == 1)
               strIsCheck = @HRResource.GetResource("是", "009036039565");
           return strIsCheck;
       }
        /// <summary>
        /// 显示的结束时间
        /// </summary>
        protected DateTime EndTime {
            get {
                // The default is six days after the default start, which is the Saturday of the
                // same week.
                if (this.ViewState["EndTime"] == null)
                    return ConvertToSunDayTime(DateTime.Now).AddDays(6);
                return DateTime.Parse(this.ViewState["EndTime"].ToString());
            }
            set {
                this.ViewState["EndTime"] = value;
            }
        }

        /// <summary>
        /// 获取是否使用审核功能
        /// </summary>
        protected string UserCreate {
            // Not cached: every read queries the system parameter again and yields "True" or
            // "False".
            get {
                return IsUseCreate().ToString();
            }
            set {
                this.ViewState["Status"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e) {
            PrepareResources(typeof(EmpCriticalIncident));

            MyBanner1.text = HRResource.GetResource("员工关键事件记录", "009036039735");
            _employeeID = Request.QueryString["employeeID"];
            // Brings back the table cached by the last grid data request of this session, or null
            // if none was cached.
            _incidentCollection = (DataTable)Session["dt"];
            if (this.Page.Request.QueryString["mode"] != null)
            {
                // Only the exact value "ReadOnly" sets the flag. Nothing in this code sets it back
                // to false.
                if (this.Page.Request.QueryString["mode"].ToString() == "ReadOnly")
                {
                    ReadOnly = true;
                }
            }
            if (!IsPostBack) {
                //员工的下拉列表
                var collection = CriticalIncident.GetUnderling(WebUtils.GetCurrentUserName());
                ddl_Emp.DataValueField = "ID";
                ddl_Emp.DataTextField = "Name";
                ddl_Emp.DataSource = collection;
                ddl_Emp.DataBind();

                // With no subordinates the grid is bound empty and permissions, status and range
                // are never computed. GetDataSource then supplies an empty table.
                if (this.ddl_Emp.Items.Count == 0) {
                    this.kdg_table.DataBind();
                    return;
                }

                //默认选中下拉列表
                if (_employeeID != null && _employeeID != string.Empty) {
                    // Selects the item whose value matches the requested employee. If none
                    // matches, the drop-down keeps its default selection.
                    for (int i = 0; i < ddl_Emp.Items.Count; i++) {
                        if (ddl_Emp.Items[i].Value == _employeeID) {
                            ddl_Emp.ClearSelection();
                            ddl_Emp.SelectedIndex = i;
                            break;
                        }
                    }
                }
                //是否选择
                kdg_table.RequireGenerateAttributes.Add(@"ischeck", @"FIsCheck");
                kdg_table.RequireGenerateAttributes.Add(@"type", @"FType");
                kdg_table.RequireGenerateAttributes.Add(@"timegenerated", @"TimeGenerated");
                kdg_table.RequireGenerateAttributes.Add(@"content", @"Content");
                // Both calls read the drop-down selection, so they must run after the preselection
                // above.
                CheckIssurePermission();
                SetAttribute();
                //获取開始和截至时间参数设置
                if ((this.Request["startDate"] != null)
                    && this.Request["startDate"].Length != 0) {
                    // An explicit startDate overrides the default week start; DateTime.Parse
                    // throws on text it cannot read.
                    StartTime = DateTime.Parse(Request.QueryString["startDate"]);
                }
                if ((this.Request["endDate"] != null)
                    && this.Request["endDate"].Length != 0) {
                    EndTime = DateTime.Parse(Request.QueryString["endDate"]);
                }
                //加载开始和截至时间
                ip_startTime.Value = StartTime.ToString("yyyy/MM/dd");
                ip_stopTime.Value = EndTime.ToString("yyyy/MM/dd");
                //获取关键事件集合
                _incidentCollection = CriticalIncidentCollection.GetCriticalIncidentTable(new Guid(ddl_Emp.SelectedValue), StartTime, EndTime, false);
                this.kdg_table.DataBind();
            }
        }

        /// <summary>
        /// 获取是否使用审核功能
        /// </summary>
        /// <returns></returns>
        private bool IsUseCreate() {
            bool IsCreate = false;
            // Only the FValue of the first row counts. A null table, no rows or any value other
            // than "1" leaves the result false.
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue(@"HRMS", @"IsUseCriticalIncidentCheck");
            if (dt != null&&dt.Rows.Count>0)
            {
                if (dt.Rows[0]["FValue"].ToString() == "1")
                {
                    IsCreate = true;
                }
            }
            return IsCreate;
        }

        private void SetAttribute()
        {
            // Compares the logged-in user's ID with the user linked to the selected employee. This
            // needs a selected item, so it runs only once the drop-down is filled.
            Employee emp = Employee.GetEmployee(new Guid(ddl_Emp.SelectedItem.Value));           

            if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).ID == emp.userID)
            {
                Status = "self";
            }
            else
            {
                Status = "other";
            }
        }

        /// <summary>
        /// 日期转换为上周日
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private DateTime ConvertToSunDayTime(DateTime time) {
            try {
                // DayOfWeek runs from Sunday = 0 to Saturday = 6, so subtracting it steps back to
                // the Sunday on or before the date. For example, a Friday (5) moves back five days
                // and a Sunday stays put.
                return time.AddDays((0 - (int)time.DayOfWeek));
            } catch (Exception) {

                // An out-of-range result near DateTime.MinValue surfaces as this localized
                // message, and the original exception is dropped.
                throw new Exception(HRResource.GetResource("日期转换错误", "009036039754"));
            }
        }

        /// <summary>
        /// 判断是否有发布权限
        /// </summary>
        private void CheckIssurePermission() {
            // The receiver is the selected employee and the issuer is the logged-in user's own
            // employee record.
            Guid receiveID = new Guid(ddl_Emp.SelectedValue);
            Guid issuerId = new Guid(ConnectionInfo.EmployeeOrgInfo.EmployeeID);
            if (ProcessManageExecutor.CanIssure(receiveID, issuerId))
                CanIssure = "true";
            else
                CanIssure = "false";
        }

        private void ddl_Emp_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Permission and status are recomputed for the newly chosen employee before the grid
            // rebinds with that employee's records.
            CheckIssurePermission();
            SetAttribute();
            this.kdg_table.DataBind();
        }

        private void kdg_table_GetDataSource(object sender, EventArgs e) {
            try {
                #region 列头多语 

                // Column positions 1 to 9 are fixed, so the grid needs at least ten columns.
                // Column 0 keeps its own header.
                kdg_table.Columns[1].HeaderText = HRResource.GetResource("类型", "009036039637");
                kdg_table.Columns[2].HeaderText = HRResource.GetResource("事件发生时间", "009036039750");
                kdg_table.Columns[3].HeaderText = HRResource.GetResource("记录内容", "009036039751");
                kdg_table.Columns[4].HeaderText = HRResource.GetResource("分数", "009036040696");
                kdg_table.Columns[5].HeaderText = HRResource.GetResource("记录人姓名", "009036039752");
                kdg_table.Columns[6].HeaderText = HRResource.GetResource("事件记录时间", "009036039753");
                kdg_table.Columns[7].HeaderText = HRResource.GetResource("审核/反审核人", "009036053827");
                kdg_table.Columns[8].HeaderText = HRResource.GetResource("审核/反审核时间", "009036053826");
                kdg_table.Columns[9].HeaderText = HRResource.GetResource("是否审核", "009036053828");
                #endregion

                if (ddl_Emp.Items.Count > 0) {
                    //根据开始截至时间获取记录集
                    DateTime selectStartDateTime = new DateTime(1900, 1, 1);
                    DateTime selectEndDateTime = new DateTime(1900, 1, 1);
                    if (ip_startTime.Value != "" && ip_stopTime.Value != "") {
                        selectStartDateTime = DateTime.Parse(ip_startTime.Value);
                        selectEndDateTime = DateTime.Parse(ip_stopTime.Value);
                    }
                    _incidentCollection = CriticalIncidentCollection.GetCriticalIncidentTable(new Guid(ddl_Emp.Items[ddl_Emp.SelectedIndex].Value)
                        , selectStartDateTime, selectEndDateTime, false);
                    kdg_table.AutoSort = true;
                    kdg_table.DataSource = _incidentCollection; ;                   
                    // Rows are keyed by the incident's CriticalIncidentID column.
                    kdg_table.DataKeyField = @"CriticalIncidentID";
                    // Cached so that Page_Load can restore the same table into _incidentCollection
                    // on the next request.
                    Session["dt"] = _incidentCollection;
                }
                //如果没有记录集，显示空表！
                else {
                    kdg_table.DataSource = new DataTable();
                }
            } catch (Exception) {
                // Any failure above, including a bad date in a hidden input, is replaced by this
                // generic message without the original details.
                throw new Exception(@"kdg_table_GetDataSource is Error");
            }
        }

        /// <summary>
        /// ServerChange fires on a postback when the hidden value differs from the one rendered.
        /// The rebind then reads the new value through GetDataSource.
        /// </summary>
        private void StartTimeChanged(object sender, System.EventArgs e) {
            this.kdg_table.DataBind();
        }

        /// <summary>
        /// Same as the start-time case, but for the end of the range.
        /// </summary>
        private void StopTimeChanged(object sender, System.EventArgs e) {
            this.kdg_table.DataBind();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e) {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first, so the event handlers are attached before the page
            // raises its later events, including Load.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.ddl_Emp.SelectedIndexChanged += new System.EventHandler(this.ddl_Emp_SelectedIndexChanged);
            this.kdg_table.GetDataSource += new System.EventHandler(this.kdg_table_GetDataSource);
            this.ip_startTime.ServerChange += new System.EventHandler(StartTimeChanged);
            this.ip_stopTime.ServerChange += new System.EventHandler(StopTimeChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
