/*
 * Lets a user pick employees whose status is 4, review their previous placement in a grid, and
 * submit each one through a workflow service to move them into active service. Page_Load runs once
 * per visit: it checks the session and license, loads permission codes and default dates, and may
 * preload employees passed in session from the out-of-position management screen. The selected
 * employee ids live in hdEmpId, and GetDataSource turns them into a SQL query whose result feeds
 * the grid and is cached in dataSource. lbSelect_Click and lbSetPosition_Click prefill the target
 * fields, and lbSave_Click re-runs the query and submits one process for each returned row.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.HumanManage
{
    public class HumanUnToIn : ServiceOperationPage
    {
        /// <summary>
        /// Grid of the employees being converted, keyed by EM_ID; its rows come from GetDataSource
        /// through the GetDataSource event wired in InitializeComponent.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected TextBox txtPosition;
        protected TextBox txtUnit;
        protected TextBox txtJob;
        protected TextBox txtNewCompensation;
        protected TextBox txtOldCompensation;
        protected TextBox txtSpeciality;
        protected TextBox txtReason;
        protected TextBox txtType;
        protected TextBox txtEmpType;
        protected DropDownList ddlJobLevel;
        /// <summary>
        /// Holds the chosen employee ids as a comma-separated list, which may be quoted;
        /// BuildEmployeeIdList keeps only the entries that parse as GUIDs, and clearing this field
        /// empties the grid on the next bind.
        /// </summary>
        protected HtmlInputHidden hdEmpId;
        /// <summary>
        /// Target position id; lbSetPosition_Click and lbSelect_Click fill the form from it, and
        /// lbSave_Click refuses to submit while it is empty.
        /// </summary>
        protected HtmlInputHidden hdPositionId;
        protected HtmlInputHidden hdTypeId;
        protected HtmlInputHidden hdApplyDate;
        protected HtmlInputHidden hdPaDate;
        protected HtmlInputHidden hdEffectDate;
        protected HtmlInputHidden hdSpecialityId;
        protected HtmlInputHidden hdStatus;
        protected HtmlInputHidden hdEmpType;
        protected LinkButton lbSave;
        protected LinkButton lbSetPosition;
        protected LinkButton lbSelect;
        protected LinkButton lbDelete;
        protected RangeValidator rvNewCompensation;
        protected RangeValidator rvOldCompensation;
        protected Literal ltMsg;
        protected Literal ltScript;
        /// <summary>
        /// Backing field for Service, filled on first access.
        /// </summary>
        protected Service service;

        /// <summary>
        /// Looks up the workflow service once per page instance by a fixed GUID and reuses it;
        /// lbSave_Click passes it to every ServiceOperation it submits.
        /// </summary>
        protected override Service Service
        {
            get
            {
                if (null == service)
                {
                    service = ServiceFactory.Instance.GetService(new Guid("F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD"));
                }
                return service;
            }
        }

        /// <summary>
        /// Permission code string loaded in Page_Load for the request GUID chosen there; it is kept
        /// in ViewState so it survives postbacks, and reads as an empty string before it is set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// 是否可以提交
        /// </summary>
        protected string CanSubmit
        {
            // Reads as the string "true" when nothing has been stored in ViewState.
            get
            {
                if (this.ViewState["CanSubmit"] == null)
                {
                    return "true";
                }
                else
                {
                    return ViewState["CanSubmit"].ToString();
                }
            }
            set
            {
                ViewState["CanSubmit"] = value;
            }
        }

        protected bool IsInOutOfPosManagement
        {
            // Reads false until a value is stored; a stored value goes back through ToString and
            // bool.Parse, so only True/False text can be read back.
            get
            {
                if (this.ViewState["IsInOutOfPosManagement"] == null)
                {
                    return false;
                }
                else
                {
                    return bool.Parse(ViewState["IsInOutOfPosManagement"].ToString());
                }
            }
            set
            {
                ViewState["IsInOutOfPosManagement"] = value;
            }
        }

        /// <summary>
        /// Same ViewState pattern as IsInOutOfPosManagement, defaulting to false.
        /// </summary>
        protected bool IsDialogWin
        {
            get
            {
                if (this.ViewState["IsDialogWin"] == null)
                {
                    return false;
                }
                else
                {
                    return bool.Parse(ViewState["IsDialogWin"].ToString());
                }
            }
            set
            {
                ViewState["IsDialogWin"] = value;
            }
        }

        /// <summary>
        /// 初始化dgHumanList列名
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 keeps its markup header and columns 1 to 7 get localized headers, so the
            // grid markup must define at least eight columns in this order.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员姓名", "009019032285");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("转在职前公司", "009019032420");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("转在职前职位", "009019032421");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("转在职前职务", "009019032422");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("转在职前职级", "009019032423");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("转在职前职称", "009019032424");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("入司日期", "009019032443");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, including postbacks, so resources are ready for the click
            // handlers; the literals are cleared so text from an earlier request does not show
            // again.
            base.PrepareResources(typeof(HumanUnToIn));
            this.ltMsg.Text = "";
            this.ltScript.Text = "";
            if (!IsPostBack)
            {
                // Without a connection string in session, the page writes an alert script and ends
                // the response, so nothing below runs.
                if (this.Session.Contents["ConnectionString"] == null)
                {
                    string mess = "<script>alert('" + HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                    Response.Write(mess);
                    Response.End();
                }
                else
                {
                    try
                    {
                        // A failed license check sends the user to the error page and skips the
                        // rest of the setup.
                        SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception ex)
                    {
                        KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                }

                // Decides whether lbSave_Click honours a separate pay-sync date or always reuses
                // the effective date.
                IsAutoSynPa = BaseInfo.IsSystemProfileSetTrue("SynEmployeeUnToInToPay");

                InitialGrid();
                this.rvNewCompensation.ErrorMessage = HRResource.GetResource("请输入数值(0-999999999)！", "009019032142");
                this.rvOldCompensation.ErrorMessage = HRResource.GetResource("请输入数值(0-999999999)！", "009019032142");


                // Default permission request GUID; it is replaced below when the page is opened
                // from out-of-position management, and the GUID chosen decides RangesCode.
                string RequestID = "8571A8E1-87B4-41BB-9458-DA8BF6B43F98";
                if (this.Page.Request["IsDialogWin"] != null && this.Page.Request["IsDialogWin"].Trim().ToLower() != "true")
                {
                    this.IsDialogWin = true;
                }
                else
                {
                    this.IsDialogWin = false;
                }
                if ((this.Page.Request["source"] != null) && (this.Page.Request["source"].ToString() != string.Empty)
                    && (this.Page.Request["source"].ToString().ToLower().Trim() == "outofposmanagement"))
                {
                    RequestID = "36428A67-FB66-418D-8BC4-69BBC3DF0A63";
                }

                this.RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new Guid(RequestID));

                // Shows a single unpaged page of up to 1000 rows; binding here while hdEmpId is
                // still empty gives an empty table.
                this.dgItemList.ShowKDGridFooter = false;
                this.dgItemList.MaxReturn = 1000;
                this.dgItemList.PageSize = 1000;
                this.dgItemList.DataBind();
                // The dates default to today in the server's short date format, and lbSave_Click
                // reads them back with DateTime.Parse.
                this.hdApplyDate.Value = DateTime.Now.ToShortDateString();
                this.hdEffectDate.Value = DateTime.Now.ToShortDateString();
                this.hdPaDate.Value = DateTime.Now.ToShortDateString();

                if ((this.Page.Request["source"] != null) && (this.Page.Request["source"].ToString() != string.Empty)
                    && (this.Page.Request["source"].ToString().ToLower().Trim() == "outofposmanagement"))
                {
                    this.IsDialogWin = true;
                    // Session holds the ids as plain comma-separated text; wrapping each one in
                    // single quotes turns a,b into 'a','b', the quoted form BuildEmployeeIdList
                    // also accepts. lbSelect_Click then loads the grid and prefills the form from
                    // the first employee.
                    if (this.Session["OutOfPosEmIds"] != null && this.Session["OutOfPosEmIds"].ToString() != string.Empty)
                    {
                        this.hdEmpId.Value = "'" + this.Session["OutOfPosEmIds"].ToString().Replace(",", "','") + "'";
                        lbSelect_Click(sender, e);
                    }

                    
                }
            }
        }

        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            // Each bind re-runs the query from the current hdEmpId value, so the grid follows the
            // hidden field rather than an earlier result.
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = GetDataSource();
            grid.DataKeyField = "EM_ID";
        }

        /// <summary>
        /// 为grid填充数据源并排序
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            // An empty hdEmpId, or one without any valid GUID, returns a table with no rows and no
            // columns, and no query is run.
            DataTable dt = new DataTable();
            if (hdEmpId.Value != string.Empty)
            {
                string EMID = BuildEmployeeIdList(hdEmpId.Value);
                if (EMID != string.Empty)
                {
                    // Returns only employees with status 4. Their previous unit, position, job,
                    // level and title come from the process linked to their current
                    // out-of-position record, and the entry date comes from their work info.
                    string sql = @"Select A.EM_ID, A.Name As EName, C.Unitname As UName, c.unitID As UID, c.position As PName, c.positionID As PID, 
								c.jobname As JobName, c.jobID As JobID, c.joblevelname As JobLevelName, c.joblevelID As JobLevelID, c.jobtitle As SpecialityName, c.jobtitleid As SpecialityID,
								P.IsDelete,U.StatusID,CONVERT(NVARCHAR(10),W.EnterDate,21) AS EnterDate 
								From HM_Employees A
								left outer join hm_em_outofpositionmanageunit B on A.EM_ID = B.Em_id and B.isCurStatus=1
                                Left outer join wf_biz_inunactivatedserviceinfo C on B.ProcessID = C.ID
								Left outer join org_position P on C.PositionID=P.ID
								Left outer join org_unit U on C.unitID=U.ID
								Left outer join HM_Em_WorkInfo W on W.EM_ID = A.EM_ID
								Where A.Status = 4
								";
                    sql = sql + @"And A.EM_ID IN (" + EMID + ")";
                    // Leaves out any listed employee who has a row in Wf_biz_InActiveServiceInfo
                    // with IsValidStatus 0.
                    sql = sql + " And A.EM_ID not in (Select em_id From Wf_biz_InActiveServiceInfo where IsValidStatus = 0 and em_id in (" + EMID + "))";
                    DbUtils.RunSelectCommand(sql, out dt);
                }
            }
            // Cached so that lbSelect_Click can reuse the rows fetched during the grid bind
            // instead of querying again.
            this.dataSource = dt;
            return dt;
        }

        /// <summary>
        /// 将隐藏域中的职员ID列表转换为只含合法GUID的引号列表
        /// </summary>
        private static string BuildEmployeeIdList(string value)
        {
            // Each part is trimmed of spaces and single quotes, kept only if Guid.TryParse accepts
            // it, then written back in quotes for the IN clause. For example, the input 'x',
            // '3f2504e0-4f89-11d3-9a0c-0305e82c3301' gives '3f2504e0-4f89-11d3-9a0c-0305e82c3301',
            // and input with no valid GUID gives an empty string.
            StringBuilder ids = new StringBuilder();
            foreach (string part in value.Split(','))
            {
                Guid id;
                if (Guid.TryParse(part.Trim().Trim('\''), out id))
                {
                    // A comma goes before every kept id except the first, so rejected parts never
                    // leave stray separators.
                    if (ids.Length > 0)
                    {
                        ids.Append(",");
                    }
                    ids.Append("'").Append(id.ToString()).Append("'");
                }
            }
            return ids.ToString();
        }

        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            // Only rebinds, so the grid then shows whatever ids hdEmpId holds now.
            this.dgItemList.DataBind();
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
            this.lbSetPosition.Click += new System.EventHandler(this.lbSetPosition_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Result of the last GetDataSource call in this request; it stays null until one runs.
        /// </summary>
        protected DataTable dataSource;

        private void lbSelect_Click(object sender, System.EventArgs e)
        {
            // Binding normally fills dataSource through the grid event; the direct call below
            // covers the case where it did not.
            this.dgItemList.DataBind();
            if (this.dataSource == null)
            {
                this.dataSource = GetDataSource();
            }
            if (dataSource.Rows.Count > 0)
            {
                // Only the first row prefills the form, so when several employees are selected,
                // the suggested position, unit and title come from that one employee.
                DataRow row = dataSource.Rows[0];
                this.ddlJobLevel.Items.Clear();

                // Position fields and job levels are filled only when the row's previous position
                // exists and is not deleted. A null IsDelete prints as an empty string and is
                // skipped too, and PID must then be a valid GUID.
                if (row["IsDelete"].ToString().ToLower() == "false")
                {
                    this.txtPosition.Text = row["PName"].ToString();
                    this.hdPositionId.Value = row["PID"].ToString();
                    Job job = Position.GetPosition(new Guid(row["PID"].ToString())).Job;
                    if (!(job == null))
                    {
                        this.txtJob.Text = job.Name;
                        ArrayList jobLevels = job.JobLevels;
                        foreach (JobLevel level in jobLevels)
                        {
                            this.ddlJobLevel.Items.Add(new ListItem(level.Name, level.ID.ToString()));
                        }
                    }
                    // The unselected entry is added after the levels here, so the first job level
                    // is selected by default; lbSetPosition_Click adds it first instead.
                    ListItem item = new ListItem(HRResource.GetResource("---未选---", "009019027601"), "nolevel");
                    this.ddlJobLevel.Items.Add(item);
                }
                // The unit name is copied only when the unit's StatusID is 1.
                if (row["StatusID"].ToString() == "1")
                {
                    this.txtUnit.Text = row["UName"].ToString();
                }
                // The title comes from the employee's current speciality record, not from the
                // query row, and it fills the id that lbSave_Click reads.
                Speciality.EmployeeSpeciality employeeSpeciality = Speciality.GetEmployeeSpeciality(new Employee(new Guid(row["EM_ID"].ToString())));
                if (!(employeeSpeciality == null))
                {
                    this.txtSpeciality.Text = employeeSpeciality.Title.Name;
                    this.hdSpecialityId.Value = employeeSpeciality.Title.ID.ToString();
                }
            }
        }

        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // Re-queries from hdEmpId, so the submission uses current data rather than what the
            // grid last showed.
            DataTable newSource = this.GetDataSource();
            // Type, employee type and position are checked before any row is processed, so a
            // missing value stops the whole batch with a single alert.
            if ((hdTypeId.Value == null) || (hdTypeId.Value == string.Empty))
            {
                ltScript.Text = "alert('" + HRResource.GetResource("请选择转在职类型！", "009019032439") + "');";
                return;
            }

            if ((hdEmpType.Value == null) || (hdEmpType.Value == string.Empty))
            {
                ltScript.Text = "alert('" + HRResource.GetResource("请选择职员类型", "009019032441") + "');";
                return;
            }

            string strMsg = "";
            Guid targetPositionID;
            if (hdPositionId.Value != null && hdPositionId.Value != string.Empty)       //职位
            {
                targetPositionID = new Guid(hdPositionId.Value);
            }
            else
            {
                ltScript.Text = "alert('" + HRResource.GetResource("转在职后的职位不能为空！", "009019032436") + "');";
                return;
            }
            JobLevel level = null;
            // "nolevel" is the marker item added by lbSelect_Click and lbSetPosition_Click; any
            // other value must be a job level GUID.
            if (this.ddlJobLevel.SelectedValue != "nolevel")
            {
                level = new JobLevel(new Guid(ddlJobLevel.SelectedItem.Value));
            }
            // -1 marks a salary left blank, and the validator message asks for 0 to 999999999.
            // Each amount is sent to the process only when it differs from -1.
            decimal oldSaraly = new decimal(-1);
            if ((this.txtOldCompensation.Text != null) && (this.txtOldCompensation.Text != string.Empty))
            {
                oldSaraly = decimal.Parse(this.txtOldCompensation.Text);
            }
            decimal newSaraly = new decimal(-1);
            if ((this.txtNewCompensation.Text != null) && (this.txtNewCompensation.Text != string.Empty))
            {
                newSaraly = decimal.Parse(this.txtNewCompensation.Text);
            }
            int submittedCount = 0;
            StringBuilder messages = new StringBuilder();
            try
            {
                // Each row is handled on its own: a failed check appends a message and moves on,
                // and a row that passes is submitted at once. An exception, such as an unparsable
                // date, leaves the loop through the catch, so earlier rows stay submitted, later
                // ones are not tried and the form is not cleared.
                for (int i = 0; i < newSource.Rows.Count; i++)
                {

                    string currentRowMessage = newSource.Rows[i]["EName"].ToString();

                    // The ids are compared without regard to case. When the target equals the
                    // employee's previous position, "posSame" is passed to the capacity check, and
                    // any non-empty reply fails that row.
                    if (hdPositionId.Value.ToLower() == newSource.Rows[i]["PID"].ToString().ToLower())
                    {
                        strMsg = Position.IsEnableToAddEmp(targetPositionID, "", hdEmpType.Value, "posSame");
                    }
                    else
                    {
                        strMsg = Position.IsEnableToAddEmp(targetPositionID, "", hdEmpType.Value, "");

                    }

                    if ((strMsg != null) && (strMsg != ""))
                    {
                        messages.Append(String.Format(HRResource.GetResource("职员[{0}]提交失败！转在职后职位超出编制，请删除职员或选择其它职位", "009019032442"), currentRowMessage) + ":" + strMsg + "\n");
                    }
                    else
                    {
                        // For example, an effective date one day before the row's EnterDate fails
                        // the row, while the same day passes. A row without an EnterDate prints as
                        // an empty string, which DateTime.Parse rejects, and that ends the loop
                        // through the catch.
                        if ((this.hdEffectDate.Value != null) && (this.hdEffectDate.Value != string.Empty))
                        {
                            DateTime enterDate = DateTime.Parse(newSource.Rows[i]["EnterDate"].ToString());

                            DateTime effDate = DateTime.Parse(this.hdEffectDate.Value);

                            if (effDate < enterDate)
                            {
                                messages.Append(String.Format(HRResource.GetResource("职员[{0}]提交失败！生效日期不能在入司日期之前！", "009019032444"), currentRowMessage) + "\n");
                                continue;
                            }
                        }

                        // Parsed without the empty check above, so an empty effective date throws
                        // here and aborts the batch through the catch.
                        DateTime effectDate = DateTime.Parse(this.hdEffectDate.Value);
                        DateTime synPaDate;

                        // With pay sync on, a pay date that is given must be on or after the
                        // effective date: one day earlier fails the row, the same day passes, and
                        // an empty value falls back to the effective date. With sync off, the
                        // effective date is always used.
                        if (IsAutoSynPa)
                        {
                            if (!string.IsNullOrEmpty(hdPaDate.Value))
                            {
                                DateTime dtSynPaDate = DateTime.Parse(this.hdPaDate.Value);

                                if (dtSynPaDate >= effectDate)
                                {
                                    synPaDate = dtSynPaDate;
                                }
                                else
                                {
                                    messages.Append(String.Format(HRResource.GetResource("职员[{0}]提交失败！同步工资生效日期必须大于等于生效日期！", "009019053824"), currentRowMessage) + "\n");
                                    continue;
                                }

                            }
                            else
                            {
                                synPaDate = effectDate;
                            }
                        }
                        else
                        {
                            synPaDate = effectDate;
                        }

                        // A fresh process data object is made for each employee from the page's
                        // ProcessId; each field below is set as display text and, where it has
                        // one, a separate id.
                        IProcessData pd = ProcessDataFactory.CreateProcessData(this.ProcessId.ToString());
                        this.SetProcessData("同步工资生效日期", synPaDate.ToString("yyyy-MM-dd"), pd);
                        this.SetProcessData("不在职转在职对象", newSource.Rows[i]["EName"].ToString(), pd);
                        this.SetProcessDataID("不在职转在职对象", newSource.Rows[i]["EM_ID"].ToString(), pd);
                        this.SetProcessData("不在职转在职类型", this.txtType.Text, pd);
                        this.SetProcessDataID("不在职转在职类型", this.hdTypeId.Value, pd);
                        this.SetProcessData("不在职转在职后的职位", this.txtPosition.Text, pd);
                        this.SetProcessDataID("不在职转在职后的职位", this.hdPositionId.Value, pd);
                        this.SetProcessData("不在职转在职前的职位", newSource.Rows[i]["PName"].ToString(), pd);
                        this.SetProcessDataID("不在职转在职前的职位", newSource.Rows[i]["PID"].ToString(), pd);
                        this.SetProcessData("职员类型", txtEmpType.Text, pd);
                        this.SetProcessDataID("职员类型", hdEmpType.Value, pd);
                        // Optional fields are added only when present: the target level when one
                        // was chosen, the previous level and title when the row has them, and the
                        // target title when hdSpecialityId is set.
                        if (!(level == null))
                        {
                            this.SetProcessData("不在职转在职后的职级", level.Name, pd);
                            this.SetProcessDataID("不在职转在职后的职级", level.ID.ToString(), pd);
                        }
                        if (newSource.Rows[i]["JobLevelID"] != System.DBNull.Value)
                        {
                            this.SetProcessData("不在职转在职前的职级", newSource.Rows[i]["JobLevelName"].ToString(), pd);
                            this.SetProcessDataID("不在职转在职前的职级", newSource.Rows[i]["JobLevelID"].ToString(), pd);
                        }
                        if ((this.hdSpecialityId.Value != null) && (this.hdSpecialityId.Value != string.Empty))
                        {
                            Guid specialityId = new Guid(this.hdSpecialityId.Value);
                            Speciality speciality = new Speciality(specialityId);
                            this.SetProcessData("不在职转在职后的职称", speciality.Name, pd);
                            this.SetProcessDataID("不在职转在职后的职称", this.hdSpecialityId.Value, pd);
                        }
                        if (newSource.Rows[i]["SpecialityID"] != System.DBNull.Value)
                        {
                            this.SetProcessData("不在职转在职前的职称", newSource.Rows[i]["SpecialityName"].ToString(), pd);
                            this.SetProcessDataID("不在职转在职前的职称", newSource.Rows[i]["SpecialityID"].ToString(), pd);
                        }
                        if (oldSaraly != (decimal)new decimal(-1))
                        {
                            this.SetProcessData("不在职转在职前的薪资", oldSaraly.ToString(), pd);
                        }
                        if (newSaraly != (decimal)new decimal(-1))
                        {
                            this.SetProcessData("不在职转在职后的薪资", newSaraly.ToString(), pd);
                        }
                        // The apply date is stored as a temp value, not through SetProcessData
                        // like the other fields.
                        pd.SetTempValue("申请日期", this.hdApplyDate.Value);
                        if ((this.hdEffectDate.Value != null) && (this.hdEffectDate.Value != string.Empty))
                        {
                            this.SetProcessData("拟生效日期", this.hdEffectDate.Value, pd);
                        }
                        // Line breaks are removed from the reason before it is stored.
                        string reason = this.txtReason.Text.Replace("\n", "").Replace("\r", "");
                        this.SetProcessData("不在职转在职原因", reason, pd);
                        // Submits this employee's process to the workflow service; the success
                        // message and count follow only if Submit returns without throwing.
                        ServiceOperation op = new ServiceOperation(pd, this.Service);
                        op.Submit();
                        messages.Append(String.Format(HRResource.GetResource("职员[{0}]提交成功，将在内部转在职开始日期正式生效！", "009019032445"), currentRowMessage) + "\n");
                        submittedCount++;
                    }

                }
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("提交失败！", "009019032414"), ex.Message));
                return;
            }

            // Clearing hdEmpId before rebinding empties the grid; type, employee type and pay-sync
            // date keep their values for the next batch.
            this.hdEmpId.Value = "";
            this.dgItemList.DataBind();
            this.txtJob.Text = "";
            this.txtNewCompensation.Text = "";
            this.txtOldCompensation.Text = "";
            this.txtPosition.Text = "";
            this.txtReason.Text = "";
            this.txtSpeciality.Text = "";
            this.txtUnit.Text = "";
            this.hdApplyDate.Value = DateTime.Now.ToShortDateString();
            this.hdEffectDate.Value = DateTime.Now.ToShortDateString();
            this.hdPositionId.Value = "";
            this.hdSpecialityId.Value = "";
            this.ddlJobLevel.Items.Clear();
            string content = messages.ToString();
            string strTitle = HRResource.GetResource("员工不在职转在职对话框", "009019032446");
            string msg = "";
            // Both outcomes show the same notice dialog with the per-row messages, and only the
            // headline differs; for example, 2 of 3 rows passing builds the headline from the
            // count 2, with the one failure message in the body.
            if (submittedCount > 0)
            {
                msg = String.Format(HRResource.GetResource("{0}个职员提交成功！", "009019032415"), submittedCount.ToString());
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", strTitle, msg, content));
            }
            else
            {
                msg = HRResource.GetResource("提交失败！", "009019032414");
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", strTitle, msg, content));
            }
        }

        /// <summary>
        /// Left empty; lbSave_Click fills each process data object directly.
        /// </summary>
        protected override void PutData(int index, IProcessData data)
        {
        }

        /// <summary>
        /// Loads the position whose id is in hdPositionId and refreshes the position, unit, job and
        /// level fields; with an empty id it changes nothing.
        /// </summary>
        private void lbSetPosition_Click(object sender, System.EventArgs e)
        {
            if (this.hdPositionId.Value != null && this.hdPositionId.Value != string.Empty)
            {
                Position position = Position.GetPosition(new Guid(this.hdPositionId.Value));
                this.txtPosition.Text = position.Name;
                this.txtUnit.Text = position.OrganizationalUnit.Name;
                // The unselected entry goes first here, so no level is chosen by default; a
                // position without a job keeps only that entry and clears the job text.
                this.ddlJobLevel.Items.Clear();
                ListItem item = new ListItem(HRResource.GetResource("---未选---", "009019027601"), "nolevel");
                this.ddlJobLevel.Items.Add(item);
                Job job = position.Job;
                if (!(job == null))
                {
                    this.txtJob.Text = job.Name;
                    ArrayList jobLevels = job.JobLevels;
                    foreach (JobLevel level in jobLevels)
                    {
                        this.ddlJobLevel.Items.Add(new ListItem(level.Name, level.ID.ToString()));
                    }
                }
                else
                {
                    this.txtJob.Text = string.Empty;
                }
            }
        }
    }
}
