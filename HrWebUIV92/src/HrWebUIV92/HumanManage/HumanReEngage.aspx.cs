/*
 * Lets a user list selected employees whose status matches the query's filter and submit one
 * re-engagement workflow request for each of them. The chosen ids travel in the hidden hdEmpId
 * field as a quoted, comma separated list. GetDataSource keeps only the ids that parse as GUIDs
 * and queries each employee's pre-retirement unit, position, job, grade and title. The grid's data
 * event, lbSelect_Click and lbSave_Click all read the employees through GetDataSource.
 * lbSelect_Click and lbSetPosition_Click fill the target position, job and job level fields, and
 * lbSave_Click checks the form and submits a process through Service for each row. The permission
 * range codes and the dialog flag are kept in ViewState so they survive postbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Base.Workflow.Model;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Enums;
using Kingdee.ERP.HRMS.Common.Exceptions;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Sim.Server;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WF.StdWF;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// Workflow submission page built on ServiceOperationPage. It overrides Service to pick its
	/// workflow service and leaves PutData empty, because lbSave_Click builds each process data
	/// object itself.
	/// </summary>
	public class HumanReEngage : ServiceOperationPage
	{
        /// <summary>
        /// The dg item list.
        /// </summary>
        protected KDGrid dgItemList;

        /// <summary>
        /// The txt position.
        /// </summary>
        protected TextBox txtPosition;

        /// <summary>
        /// The txt unit.
        /// </summary>
        protected TextBox txtUnit;

        /// <summary>
        /// The txt job.
        /// </summary>
        protected TextBox txtJob;

        /// <summary>
        /// The txt new compensation.
        /// </summary>
        protected TextBox txtNewCompensation;

        /// <summary>
        /// The txt old compensation.
        /// </summary>
        protected TextBox txtOldCompensation;

        /// <summary>
        /// The txt speciality.
        /// </summary>
        protected TextBox txtSpeciality;

        /// <summary>
        /// The txt reason.
        /// </summary>
        protected TextBox txtReason;

        /// <summary>
        /// The txt type.
        /// </summary>
        protected TextBox txtType;

        /// <summary>
        /// The txt emp type.
        /// </summary>
        protected TextBox txtEmpType;

        /// <summary>
        /// The retire date.
        /// </summary>
        protected TextBox retireDate;

        /// <summary>
        /// The is continue.
        /// </summary>
        protected CheckBox isContinue;

        /// <summary>
        /// The ddl job level.
        /// </summary>
        protected DropDownList ddlJobLevel;

        /// <summary>
        /// The hd emp id.
        /// </summary>
        protected HtmlInputHidden hdEmpId;

        /// <summary>
        /// The hd position id.
        /// </summary>
        protected HtmlInputHidden hdPositionId;

        /// <summary>
        /// The hd type id.
        /// </summary>
        protected HtmlInputHidden hdTypeId;

        /// <summary>
        /// The hd apply date.
        /// </summary>
        protected HtmlInputHidden hdApplyDate;

        /// <summary>
        /// The hd pa date.
        /// </summary>
        protected HtmlInputHidden hdPaDate;

        /// <summary>
        /// The hdstart date.
        /// </summary>
        protected HtmlInputHidden hdstartDate;

        /// <summary>
        /// The hd speciality id.
        /// </summary>
        protected HtmlInputHidden hdSpecialityId;

        /// <summary>
        /// The hd status.
        /// </summary>
        protected HtmlInputHidden hdStatus;

        /// <summary>
        /// The hd emp type.
        /// </summary>
        protected HtmlInputHidden hdEmpType;

        /// <summary>
        /// The hdend date.
        /// </summary>
        protected HtmlInputHidden hdendDate;

        /// <summary>
        /// The lb save.
        /// </summary>
        protected LinkButton lbSave;

        /// <summary>
        /// The lb set position.
        /// </summary>
        protected LinkButton lbSetPosition;

        /// <summary>
        /// The lb select.
        /// </summary>
        protected LinkButton lbSelect;

        /// <summary>
        /// The lb delete.
        /// </summary>
        protected LinkButton lbDelete;

        /// <summary>
        /// The rv new compensation.
        /// </summary>
        protected RangeValidator rvNewCompensation;

        /// <summary>
        /// The rv old compensation.
        /// </summary>
        protected RangeValidator rvOldCompensation;

        /// <summary>
        /// The lt msg.
        /// </summary>
        protected Literal ltMsg;

        /// <summary>
        /// The lt script.
        /// </summary>
        protected Literal ltScript;

        /// <summary>
        /// The service.
        /// </summary>
        protected Service service;

        #region 属性
        /// <summary>
        /// Gets the service.
        /// </summary>
        /// <value>The service.</value>
        protected override Service Service
        {
            get
            {
                // The service is looked up from ServiceFactory by a fixed GUID on first use and
                // then cached in the field, so every submission in the lbSave_Click loop reuses
                // one instance.
                if (this.service == null)
                {
                    this.service = ServiceFactory.Instance.GetService(new Guid("ED63DF0B-AF91-4AE2-8A4C-0C3852DEF212"));
                }
                return this.service;
            }
        }

        /// <summary>
        /// Gets or sets the ranges code.
        /// </summary>
        /// <value>The ranges code.</value>
        protected string RangesCode
        {
            get
            {
                // Returns an empty string when nothing has been stored yet. Split on commas that
                // gives one empty element, which IsHasRightToReInpos skips, so no unit passes the
                // check.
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
        #endregion

        /// <summary>
        /// Gets or sets the is dialog win.
        /// </summary>
        /// <value>The is dialog win.</value>
        protected bool IsDialogWin
        {
            get
            {
                // The flag is false when it has never been set, because a missing ViewState entry
                // short-circuits before bool.Parse runs.
                return this.ViewState["IsDialogWin"] != null && bool.Parse(this.ViewState["IsDialogWin"].ToString());
            }

            set
            {
                this.ViewState["IsDialogWin"] = value;
            }
        }

        /// <summary>
        /// The data source.
        /// </summary>
        protected DataTable dataSource;

        #region 页面加载
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HumanReEngage));
            // Both literals are cleared on every request, so an alert or message written during an
            // earlier postback is not rendered again.
            this.ltMsg.Text = "";
            this.ltScript.Text = "";
            if (!this.IsPostBack)
            {
                // With no connection string in the session, the page writes an alert and
                // Response.End stops the request, so none of the setup below runs.
                if (this.Session.Contents["ConnectionString"] == null)
                {
                    string alertScript;
                    alertScript = "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                    this.Response.Write(alertScript);
                    this.Response.End();
                }
                else
                {
                    try
                    {
                        // If the check throws, the user is sent to the error page and the method
                        // returns before the grid or any form field is initialised.
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                    }

                    catch (Exception ex)
                    {
                        KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                }
                // This system profile setting is read once on first load; lbSave_Click later uses
                // it to decide whether hdPaDate replaces the start date as the pay sync date.
                this.IsAutoSynPa = BaseInfo.IsSystemProfileSetTrue("SynEmployeeReEngageToPay");

                this.InitialGrid();
                this.rvNewCompensation.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入数值(0-999999999)!", "009019032293");
                this.rvOldCompensation.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入数值(0-999999999)!", "009019032293");

                // Default permission code; when the page is opened with source=engage, the second
                // GUID is used instead. Either one is turned into RangesCode below.
                string code = "BDBF4E44-862F-4F25-9B50-A7A909633765";
                if (this.Page.Request["source"] != null && this.Page.Request["source"].ToString() != string.Empty && this.Page.Request["source"].ToString().ToLower().Trim() == "engage")
                {
                    code = "4B4EF567-B65B-4C24-8AD9-D8755DC05558";
                }

                if (this.Page.Request["IsDialogWin"] != null && this.Page.Request["IsDialogWin"].Trim().ToLower() != "true")
                {
                    this.IsDialogWin = true;
                }
                else
                {
                    this.IsDialogWin = false;
                }
                // RangesCode is kept as comma separated unit code prefixes, which
                // IsHasRightToReInpos compares against the first employee's unit code.
                this.RangesCode = WebUtils.GetPermissionCodeString(new Guid(code));
                this.dgItemList.ShowKDGridFooter = false;
                // MaxReturn and PageSize are both 1000, so the grid shows up to 1000 employees on
                // a single page without paging.
                this.dgItemList.MaxReturn = 1000;
                this.dgItemList.PageSize = 1000;
                // Binding raises GetDataSource; while hdEmpId holds no ids, the grid gets an empty
                // table.
                this.dgItemList.DataBind();

                // Apply, start and pay dates default to today in short date form. An empty end
                // date means lbSave_Click sends no end date to the workflow.
                this.hdApplyDate.Value = DateTime.Now.ToShortDateString();
                this.hdstartDate.Value = DateTime.Now.ToShortDateString();
                this.hdendDate.Value = "";
                this.hdPaDate.Value = DateTime.Now.ToShortDateString();

                // Opened from the engage flow, the session's comma list of ids is quoted for
                // hdEmpId, for example a,b becomes 'a','b'. lbSelect_Click is then called directly
                // to fill the form as if Select had been clicked.
                if (this.Page.Request["source"] != null && this.Page.Request["source"].ToString() != string.Empty && this.Page.Request["source"].ToString().ToLower().Trim() == "engage")
                {
                    this.IsDialogWin = true;
                    if (this.Session["EngageEmIds"] != null && this.Session["EngageEmIds"].ToString() != string.Empty)
                    {
                        this.hdEmpId.Value = "'" + this.Session["EngageEmIds"].ToString().Replace(",", "','") + "'";
                        this.lbSelect_Click(sender, e);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The initial grid.
        /// </summary>
        private void InitialGrid()
        {
            // Column indexes must match the column order in the grid markup; column 0 keeps its
            // own header.
            this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员姓名", "009019032285");
            this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退休前所属公司/部门", "009019032286");
            this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退休前职位", "009019032287");
            this.dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退休前职务", "009019032288");
            this.dgItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退休前职级", "009019032289");
            this.dgItemList.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("离退休前职称", "009019032290");
        }

        #region 事件
        #region 获取数据源
        /// <summary>
        /// Gartedor the grid 1_ get data source.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            // This handler runs whenever the grid is data bound. DataKeyField must name a column
            // that the query in GetDataSource returns, here EM_ID.
            dg.DataSource = this.GetDataSource();
            dg.DataKeyField = "EM_ID";
        }
        #endregion
        #endregion

        #region 功能函数

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <returns>The data table.</returns>
        private DataTable GetDataSource()
        {
            // When hdEmpId is empty, or holds no valid GUID, an empty table with no columns is
            // returned and no query runs.
            DataTable dt = new DataTable();
            if (this.hdEmpId.Value != string.Empty)
            {
                // Only this rebuilt list of parsed GUIDs is put into the SQL text; the raw hidden
                // field value never reaches the query.
                string empIds = this.BuildEmployeeIdList(this.hdEmpId.Value);
                // Inner joins require a primary position with a unit, so employees without one are
                // left out. Left joins let job, grade and title be missing, and those columns then
                // come back as DBNull.
                string sql = @"Select A.EM_ID, A.Name As EName, E.Name As UName, E.ID As UID,E.Code as UnitCode, D.Name As PName, D.ID As PID, 
									F.Name As JobName, F.ID As JobID, G.Name As JobLevelName, G.ID As JobLevelID, I.Title As SpecialityName, I.Code As SpecialityID
									From HM_Employees A
									Inner Join HM_EM_WorkInfo B On A.EM_ID = B.EM_ID
									Inner Join ORG_Position_Employee C On A.EM_ID = C.EmID
									Inner Join Org_Position D On C.PositionID = D.ID
									Inner Join Org_Unit E On D.UnitID= E.ID                                    
									Left Outer Join ORG_Job F ON D.JobID= F.ID And F.IsDelete = 0
									Left Outer Join ORG_JobClass G ON B.GradeID = G.ID And G.IsDeleted = 0
									Left Outer Join HM_EM_Speciality_Employee H ON H.EM_ID = A.EM_ID
									Left Outer Join v_HM_EM_TitleCode I ON I.Code = H.SpecialityID
									Where (A.Status = 3 or (A.Status=1 and A.EngagerType=2)) 
									And C.IsPrimary = 1 
									--And D.IsDelete = 0
									--And E.StatusID = 1
									";

                if (empIds != string.Empty)
                {
                    sql += " And A.EM_ID IN (" + empIds + ")";
                    // Employees who already have a wf_biz_reengageinfo record with IsValidStatus =
                    // 0 are left out of the result.
                    sql += " And A.EM_ID not in (Select em_id From wf_biz_reengageinfo where IsValidStatus = 0 and em_id in (" + empIds + "))";
                    Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt);
                }
            }
            // Kept in the field so that lbSelect_Click can reuse the rows loaded during the same
            // request instead of querying again.
            this.dataSource = dt;
            return dt;
        }

        /// <summary>
        /// Builds a quoted, comma separated list of the valid employee ids.
        /// </summary>
        /// <param name="value">The quoted, comma separated employee ids.</param>
        /// <returns>The list of valid ids, or an empty string when there is none.</returns>
        private string BuildEmployeeIdList(string value)
        {
            // Each comma separated part is trimmed of spaces and single quotes, and only parts
            // that parse as a GUID are kept and quoted again. For example, 'g1', 'abc' yields 'g1'
            // when g1 is a valid GUID. An input with no valid part gives an empty string.
            List<string> ids = new List<string>();
            foreach (string part in value.Split(','))
            {
                Guid id;
                if (Guid.TryParse(part.Trim().Trim('\''), out id))
                {
                    ids.Add("'" + id.ToString() + "'");
                }
            }

            // Guid.ToString writes the standard hyphenated form, so the output has the same shape
            // no matter how the input was written.
            return string.Join(",", ids.ToArray());
        }
        #endregion

        private void lbDelete_Click(object sender, EventArgs e)
        {
            // Only rebinds the grid, so the rows shown are whatever ids hdEmpId carries in this
            // postback.
            this.dgItemList.DataBind();
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are wired before base.OnInit, so the Load handler is attached before the
            // Load event fires.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbSave.Click += new EventHandler(this.lbSave_Click);
            this.lbSelect.Click += new EventHandler(this.lbSelect_Click);
            this.lbSetPosition.Click += new EventHandler(this.lbSetPosition_Click);
            this.lbDelete.Click += new EventHandler(this.lbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Determines whether [is has right to re inpos] [the specified emp unit code].
        /// </summary>
        /// <param name="empUnitCode">The emp unit code.</param>
        /// <returns><c>true</c> if [is has right to re inpos] [the specified emp unit code]; otherwise, <c>false</c>.</returns>
        private bool IsHasRightToReInpos(string empUnitCode)
        {
            // The person's unit code passes when it starts with a range code; an empty range
            // code matches no unit.
            string[] arrRight = this.RangesCode.Split(',');
            bool result = false;
            for (int i = 0; i < arrRight.Length; i++)
            {
                // Example: with RangesCode 01,0203 and unit code 0203005, the second prefix
                // matches and the loop stops there. Empty prefixes are skipped so that they cannot
                // match every unit.
                if (arrRight[i].Length > 0 && empUnitCode.StartsWith(arrRight[i]))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Handles the Click event of the lb select control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lbSelect_Click(object sender, System.EventArgs e)
        {
            // Binding raises GetDataSource, which also sets this.dataSource; the null check below
            // only matters if binding did not reach it.
            this.dgItemList.DataBind();
            if (this.dataSource == null)
            {
                this.dataSource = this.GetDataSource();
            }

            if (this.dataSource.Rows.Count > 0)
            {
                // Only the first row fills the form fields, even when the grid lists several
                // employees.
                DataRow dr = this.dataSource.Rows[0];
                string engageUnitCode = dr["UnitCode"].ToString();
                // Without rights to the first employee's unit, position and unit are cleared, but
                // the job and level list below are still loaded from the pre-retirement position.
                if (!this.IsHasRightToReInpos(engageUnitCode))
                {
                    this.txtPosition.Text = "";
                    this.hdPositionId.Value = "";
                    this.txtUnit.Text = "";
                }
                else
                {
                    // The position is checked for existence before its name and id are copied; the
                    // unit name is filled in either way.
                    if (Position.IsExist((Guid)dr["pId"]))
                    {
                        this.txtPosition.Text = dr["pname"].ToString();
                        this.hdPositionId.Value = dr["pId"].ToString();
                    }
                    this.txtUnit.Text = dr["uname"].ToString();
                }
                this.ddlJobLevel.Items.Clear();
                // The nolevel value marks 'not selected'; lbSave_Click checks for it and then
                // sends no job level.
                ListItem noSelect = new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("---未选---", "009019027601"), "nolevel");
                this.ddlJobLevel.Items.Add(noSelect);
                {
                    // Job levels come from the job of the pre-retirement position, giving the
                    // dropdown the sentinel item followed by one item per level.
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Job job = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(new System.Guid(dr["pId"].ToString())).Job;
                    if (job != null)
                    {
                        this.txtJob.Text = job.Name;
                        ArrayList arrList = job.JobLevels;
                        foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jl in arrList)
                        {
                            this.ddlJobLevel.Items.Add(new ListItem(jl.Name, jl.ID.ToString()));
                        }
                    }
                    else
                    {
                        this.txtJob.Text = "";
                    }
                }
                {
                    // When no speciality is found, the speciality fields keep whatever they held
                    // before.
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.EmployeeSpeciality spe = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.GetEmployeeSpeciality(new Employee(new Guid(dr["EM_ID"].ToString())));
                    if (spe != null)
                    {
                        this.txtSpeciality.Text = spe.Title.Name;
                        this.hdSpecialityId.Value = spe.Title.ID.ToString();
                    }
                    // The retire date shown here is sent to the workflow as the retirement date
                    // when the form is saved.
                    this.retireDate.Text = Retire.GetEmployeeReitreDate(new Guid(dr["em_id"].ToString())).ToShortDateString();
                }
            }

        }
        #region 事件

        /// <summary>
        /// 提交职员返聘申请
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			// The employees are queried again from hdEmpId on save, so only ids that still pass
			// the query's filters are submitted.
			DataTable dt = this.GetDataSource();

            // Missing type or employee type stops the save with an alert written to ltScript
            // before anything is submitted.
            if (this.hdTypeId.Value == null || this.hdTypeId.Value == string.Empty)
            {
                this.ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请选择返聘类型", "009019032295") + "');";
                return;
            }

            if (this.hdEmpType.Value == null || this.hdEmpType.Value == string.Empty)
            {
                this.ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请选择返聘后职员类型", "009019032296") + "');";
                return;
            }

            string msg = "";
            if (this.hdPositionId.Value != null && this.hdPositionId.Value != string.Empty)
            {
                // Quotes are stripped for the headcount check, for example 'g1','g2' becomes
                // g1,g2. A non-empty message means the position cannot take the employees, and it
                // is shown as a warning.
                Guid posId = new Guid(this.hdPositionId.Value);
                string empId = this.hdEmpId.Value.Replace("'", "");
                msg = Position.IsEnableToAddEmp(posId, empId, this.hdEmpType.Value, "");
                if (msg != null && msg != "")
                {
                    this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg(WarnType.warn.ToString(), Kingdee.ERP.HRMS.Common.HRResource.GetResource("返聘后的职位超出编制，请删除职员或选择其它职位。", "009019032297"), msg));
                    return;
                }
            }
            else
            {
                this.ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("返聘后的职位不能为空", "009019032298") + "');";
                return;
            }

            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jl = null;
            // With the sentinel selected, jl stays null and no job level is put into the process
            // data.
            if (this.ddlJobLevel.SelectedValue != "nolevel")
            {
                jl = new JobLevel(new Guid(this.ddlJobLevel.SelectedItem.Value));
            }
            // -1 marks a blank compensation box, so that field is left out of the workflow; the
            // range validators' message asks for 0 to 999999999.
            decimal old = new decimal(-1);
            if (this.txtOldCompensation.Text != null && this.txtOldCompensation.Text != string.Empty)
            {
                old = decimal.Parse(this.txtOldCompensation.Text);
            }
            decimal New = new decimal(-1);
            if (this.txtNewCompensation.Text != null && this.txtNewCompensation.Text != string.Empty)
            {
                New = decimal.Parse(this.txtNewCompensation.Text);
            }

            //同步工资生效日期
            string sySpecifiedDate = this.hdstartDate.Value;
            // The pay sync date defaults to the start date and uses hdPaDate only when automatic
            // pay sync is on and that field has a value.
            if (this.IsAutoSynPa && !string.IsNullOrEmpty(this.hdPaDate.Value))
            {
                sySpecifiedDate = this.hdPaDate.Value;
            }

            int successNum = 0;
            try
            {
                // One process is created and submitted for each employee row, all with the same
                // target position, type, job level and dates from the form.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    IProcessData proData = ProcessDataFactory.CreateProcessData(this.ProcessId.ToString());
                    // SetProcessData stores the display text and SetProcessDataID the id under the
                    // same field name, so each pair must use identical names.
                    this.SetProcessData("返聘对象", dt.Rows[i]["EName"].ToString(), proData);
                    this.SetProcessDataID("返聘对象", dt.Rows[i]["EM_ID"].ToString(), proData);

                    this.SetProcessData("返聘类型", this.txtType.Text, proData);
                    this.SetProcessDataID("返聘类型", this.hdTypeId.Value, proData);

                    this.SetProcessData("返聘后的职位", this.txtPosition.Text, proData);
                    this.SetProcessDataID("返聘后的职位", this.hdPositionId.Value, proData);

                    this.SetProcessData("离退休前的职位", dt.Rows[i]["pname"].ToString(), proData);
                    this.SetProcessDataID("离退休前的职位", dt.Rows[i]["pID"].ToString(), proData);

                    this.SetProcessData("返聘后职员类型", this.txtEmpType.Text, proData);
                    this.SetProcessDataID("返聘后职员类型", this.hdEmpType.Value, proData);

                    if (jl != null)
                    {
                        this.SetProcessData("返聘后的职级", jl.Name, proData);
                        this.SetProcessDataID("返聘后的职级", jl.ID.ToString(), proData);
                    }

                    // Pre-retirement grade and title are set only when the left joins found a
                    // value, so DBNull is never passed on.
                    if (dt.Rows[i]["JobLevelId"] != System.DBNull.Value)
                    {
                        this.SetProcessData("离退休前的职级", dt.Rows[i]["JobLevelName"].ToString(), proData);
                        this.SetProcessDataID("离退休前的职级", dt.Rows[i]["JobLevelId"].ToString(), proData);
                    }

                    if (this.hdSpecialityId.Value != null && this.hdSpecialityId.Value != string.Empty)
                    {
                        Guid spesId = new Guid(this.hdSpecialityId.Value);
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality sp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality(spesId);
                        this.SetProcessData("返聘后的职称", sp.Name, proData);
                        this.SetProcessDataID("返聘后的职称", this.hdSpecialityId.Value, proData);
                    }

                    if (dt.Rows[i]["specialityId"] != System.DBNull.Value)
                    {
                        this.SetProcessData("离退休前的职称", dt.Rows[i]["specialityName"].ToString(), proData);
                        this.SetProcessDataID("离退休前的职称", dt.Rows[i]["specialityId"].ToString(), proData);
                    }

                    // Compared against the -1 sentinel so that blank compensation boxes are not
                    // sent.
                    if (old != new decimal(-1))
                    {
                        this.SetProcessData("离退休前的薪资", old.ToString(), proData);
                    }

                    if (New != new decimal(-1))
                    {
                        this.SetProcessData("返聘后的薪资", New.ToString(), proData);
                    }
                    // The apply date is stored both as a temp value and as a process field.
                    proData.SetTempValue("申请日期", this.hdApplyDate.Value);
                    this.SetProcessData("申请日期", this.hdApplyDate.Value, proData);

                    this.SetProcessData("离退休日期", this.retireDate.Text, proData);
                    this.SetProcessData("返聘开始日期", this.hdstartDate.Value, proData);
					this.SetProcessData("同步工资生效日期", sySpecifiedDate,proData);

                    if (this.hdendDate.Value != null && this.hdendDate.Value != string.Empty)
                    {
                        this.SetProcessData("返聘结束日期", this.hdendDate.Value, proData);
                    }

                    // Line breaks are removed from the reason before it is stored.
                    string reason = this.txtReason.Text.Replace("\n", "").Replace("\r", "");
                    this.SetProcessData("返聘原因", reason, proData);
                    // The continue flag is sent as the text 1 or 0.
                    if (this.isContinue.Checked)
                    {
                        this.SetProcessData("返聘续聘", "1", proData);
                    }
                    else
                    {
                        this.SetProcessData("返聘续聘", "0", proData);
                    }

                    ServiceOperation op = new ServiceOperation(proData, this.Service);
    				//提交
    				op.Submit();
                    successNum = successNum + 1;
                }

            }

            catch (Exception ex)
           {
               // An exception ends the loop, but rows submitted earlier stay submitted. The return
               // skips the form reset and the success alert, so the count of submitted rows is not
               // shown.
               this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg(WarnType.warn.ToString(), Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交失败!", "009019032299"), ex.Message));
               return;
           }
            // After every row is submitted, the form and hidden ids are cleared and the grid is
            // rebound, which then shows an empty table because hdEmpId is empty.
            this.retireDate.Text = "";
            this.isContinue.Checked = false;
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
            this.hdstartDate.Value = DateTime.Now.ToShortDateString();
            this.hdPositionId.Value = "";
            this.hdSpecialityId.Value = "";
            this.ddlJobLevel.Items.Clear();
            if (successNum > 0)
            {
                // Appended to ltScript so it runs in the browser and reports how many employees
                // were submitted.
                this.ltScript.Text += "alert('" + successNum + Kingdee.ERP.HRMS.Common.HRResource.GetResource("个职员提交成功,将在返聘开始日期正式生效!", "009019053003") + "');";
            }
		}

		/// <summary>
		/// Has no body; lbSave_Click fills each process data object directly.
		/// </summary>
		protected override void PutData(int index, IProcessData data)
		{
		}
        
        /// <summary>
        /// Handles the Click event of the lb set position control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lbSetPosition_Click(object sender, System.EventArgs e)
        {
            // Runs only when a position id came back in hdPositionId; the position, its unit name,
            // its job and the job level list are then refreshed from that position.
            if (this.hdPositionId.Value != null && this.hdPositionId.Value != string.Empty)
            {
                Position pos = Position.GetPosition(new System.Guid(this.hdPositionId.Value));
                this.txtPosition.Text = pos.Name;
                this.txtUnit.Text = pos.OrganizationalUnit.Name;
                this.ddlJobLevel.Items.Clear();
                // The dropdown is rebuilt the same way as in lbSelect_Click, with the sentinel
                // item first so that lbSave_Click's nolevel check still works.
                ListItem noSelect = new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("---未选---", "009019027601"), "nolevel");
                this.ddlJobLevel.Items.Add(noSelect);
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Job job = pos.Job;
                if (job != null)
                {
                    this.txtJob.Text = job.Name;
                    ArrayList arrList = job.JobLevels;
                    foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jl in arrList)
                    {
                        this.ddlJobLevel.Items.Add(new ListItem(jl.Name, jl.ID.ToString()));
                    }
                }
                else
                {
                    this.txtJob.Text = "";
                }
            }
        }
		#endregion
	}
}
