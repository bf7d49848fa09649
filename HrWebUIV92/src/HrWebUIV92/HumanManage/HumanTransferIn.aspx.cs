/*
 * Submits transfer-in requests for employees who are on secondment, as workflow processes.
 * Page_Load runs a connection and licence check, localizes both grids, and reads a permission code
 * and the pay-sync setting. Employee IDs arrive in hdEmpId, or from the session when the source
 * parameter is temptransferin. Both grids bind through one handler that queries valid,
 * not-yet-returned transfer-out rows and caches them in dataSource. lbSelect_Click and
 * lbSetPosition_Click fill the position, job-level and speciality fields. lbSave_Click checks
 * headcount for the target position, then submits one ServiceOperation per row and resets the
 * form.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Data;
using WebUtils = Kingdee.ERP.HRMS.WebUI.WebUtils;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using KDGrid = Kingdee.Web.UI.WebControls.KDGrid;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace  HrWebUIV92.HumanManage
{
    ///<summary>
    /// 员工借调调入
    /// </summary>
    /// 
    public class HumanTransferIn : ServiceOperationPage
    {
        protected KDGrid dgItemList;
        protected KDGrid dgItemList1;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.WebControls.TextBox txtJob;
        protected System.Web.UI.WebControls.TextBox txtNewCompensation;
        protected System.Web.UI.WebControls.TextBox txtReason;
        protected System.Web.UI.WebControls.TextBox txtType;
        protected System.Web.UI.WebControls.TextBox txtSpeciality;
        protected System.Web.UI.WebControls.DropDownList ddlJobLevel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTransferOutID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdApplyDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEffectDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdtoDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPAEffectDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSpecialityId;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbSetPosition;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.RangeValidator rvNewCompensation;
        protected System.Web.UI.WebControls.Literal ltMsg;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.TextBox txtTransferInType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdtxtTransferInType;
        /// <summary>
        /// Backing field for Service. It is created on first use and reused for the rest of the
        /// request.
        /// </summary>
        protected Kingdee.ERP.HRMS.Human.Service service;

        #region "属性申明和方法重写"

        /// <summary>
        /// The service is looked up by a fixed GUID only the first time it is read, then cached in
        /// the field.
        /// </summary>
        protected override Kingdee.ERP.HRMS.Human.Service Service
        {
            get
            {
                if (service == null)
                {
                    service = ServiceFactory.Instance.GetService(new Guid("3DA11C5D-F378-45DA-B27A-7FD587DFA266"));
                }
                return service;
            }
        }

        /// <summary>
        /// ViewState-backed, so the permission code computed on the first request survives
        /// postbacks. Returns an empty string when unset.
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
        /// Defaults to the string "true" when nothing has been stored.
        /// </summary>
        protected string CanSubmit
        {
            get
            {
                if (ViewState["CanSubmit"] == null)
                    return "true";
                return ViewState["CanSubmit"].ToString();
            }
            set
            {
                ViewState["CanSubmit"] = value;
            }
        }

        /// <summary>
        /// Defaults to true when the entry is missing or empty. Otherwise the value goes through
        /// Boolean.Parse, so a stored non-boolean string throws a FormatException. Page_Load sets
        /// it to false for the temptransferin source.
        /// </summary>
        protected bool IsInHumanTrans
        {
            get
            {
                if (ViewState["IsInHumanTrans"] == null || ViewState["IsInHumanTrans"].ToString() == string.Empty)
                {
                    return true;
                }
                return Boolean.Parse(ViewState["IsInHumanTrans"].ToString());
            }
            set
            {
                ViewState["IsInHumanTrans"] = value;
            }
        }
        #endregion

        #region "成员变量"

        /// <summary>
        /// Refilled by GetDataSource on every bind. It is a plain field and is not kept across
        /// requests, so lbSelect_Click reads it only right after DataBind has run the query.
        /// </summary>
        protected DataTable dataSource;//表格数据源
       
        #endregion

        #region "事件申明部分"
        //设置表格列标题
        private void InitialGrid()
        {
            // dgItemList labels the pre-secondment columns and dgItemList1 the post-secondment
            // ones. Both grids read the same query, whose aliases without and with the suffix 1
            // hold those two sets of values.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员姓名", "009019032285");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("借调前公司/部门", "009019032336"); 
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("借调前职位", "009019032337");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("借调前职务", "009019032338") ;
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("借调前职级","009019032339"); 
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("借调前职称","009019032360");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("借调前薪资","009019032340") ;

            dgItemList1.Columns[1].HeaderText = HRResource.GetResource("职员姓名", "009019032285");
            dgItemList1.Columns[2].HeaderText = HRResource.GetResource("借调后公司/部门", "009019032354");
            dgItemList1.Columns[3].HeaderText = HRResource.GetResource("借调后职位", "009019032355");
            dgItemList1.Columns[4].HeaderText = HRResource.GetResource("借调后职务", "009019032356");
            dgItemList1.Columns[5].HeaderText = HRResource.GetResource("借调后职级","009019032357");
            dgItemList1.Columns[6].HeaderText = HRResource.GetResource("借调后职称","009019032359");
            dgItemList1.Columns[7].HeaderText = HRResource.GetResource("借调后薪资","009019032358");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HumanTransferIn)); //资源本地化

            // Cleared on each request so an alert or message from an earlier postback is not
            // written out again.
            ltMsg.Text = "";
            ltScript.Text = "";

            if (!IsPostBack)
            {
                // Without a connection string the page writes an alert and stops the response with
                // Response.End, so nothing below runs.
                if (Session.Contents["ConnectionString"] == null)
                {                  
                    String strScript = "<script>alert('" + HRResource.GetResource("数据库连接已断开,请重新连接!","009019031928") +  "');</script>";
                    Response.Write(strScript);
                    Response.End();
                }
                else
                {
                    try
                    {
                        // Any exception from this check sends the user to the error page and ends
                        // loading.
                        LoginLib.CheckDog("rs");
                    }
                    catch (Exception ex)
                    {
                        Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                }

                InitialGrid();
                rvNewCompensation.ErrorMessage = HRResource.GetResource("请输入数值(0-999999999)！", "009019032142");
                //获取功能权限点
                string permissionId = new Guid( "8239c77e-1c2d-4114-a5c0-25199428f072").ToString();
                // The permission GUID goes through a string and back to a Guid. The resulting code
                // string is kept in ViewState through RangesCode.
                RangesCode = WebUtils.GetPermissionCodeString(new Guid( permissionId));

                // Read once per page life. lbSave_Click uses it to decide whether a
                // client-supplied pay-sync effective date is kept.
                IsAutoSynPa = BaseInfo.GetBooleanValue("SynEmployeeInvokedToPay", false);
                
                //设置网格属性
                dgItemList.ShowKDGridFooter = false;
                // MaxReturn and PageSize of 1000 put up to 1000 rows on a single page, with no
                // footer.
                dgItemList.MaxReturn = 1000;
                dgItemList.PageSize = 1000;

                dgItemList1.ShowKDGridFooter = false;
                dgItemList1.MaxReturn = 1000;
                dgItemList1.PageSize = 1000;

                // Dates use the server's short date format. The pay-sync effective date starts
                // equal to the proposed effective date.
                hdApplyDate.Value = System.DateTime.Now.ToShortDateString();
                hdEffectDate.Value = System.DateTime.Now.ToShortDateString();
                hdPAEffectDate.Value = hdEffectDate.Value;

                //远程调用的方式
                if (Page.Request["source"] != null && Page.Request["source"].ToString() != string.Empty && Page.Request["source"].ToString().ToLower().Trim() == "temptransferin")
                {
                    IsInHumanTrans = false;
                    if (Session["TempTransferInEmId"] != null && Session["TempTransferInEmId"].ToString() != string.Empty)
                    {
                        // A session value "a,b" becomes "'a','b'", the quoted comma list that
                        // GetDataSource expects.
                        hdEmpId.Value = "'" + Session["TempTransferInEmId"].ToString().Replace(",", "','") + "'";
                        //选择会话中传入的职员
                        this.lbSelect_Click(sender, e);
                        return;
                    }
                }
                else
                {

                    this.dgItemList.DataBind();
                    this.dgItemList1.DataBind();
                }
            }
        }


        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            // Shared by both grids, so each rebind of the pair runs the query twice. EM_ID becomes
            // the row key.
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDataSource();
            grid.DataKeyField = "EM_ID";
        }

        private DataTable GetDataSource()
        {
            DataTable dt = new DataTable();
            // No employee IDs, or none left after filtering, yields an empty table, which is also
            // cached in dataSource.
            if (hdEmpId.Value != string.Empty)
            {
                string strEmpId = GetSafeEmpIdList(hdEmpId.Value);
                if (strEmpId.Length == 0)
                {
                    dataSource = dt;
                    return dt;
                }
                // Selects valid transfer-out rows not yet marked as transferred in. A_ columns are
                // aliased as the before-secondment values and B_ columns, suffixed 1, as the
                // after-secondment values.
                string strSql = @"Select A.ID,A.EM_ID, A.EmployeeName As EName, 
                                         A.A_UnitName As UName, A.A_unitID As UID, A.A_positionName As PName, A.A_positionID As PID, 
					                    A.A_jobname As JobName,A.A_jobID As JobID, A.A_joblevelname As JobLevelName, A.A_joblevelID As JobLevelID, A.A_Salary As pay,A.A_JobTitleName As SpecialityName, A.A_JobTitleID As SpecialityID,
						                A.B_UnitName As UName1, A.B_unitID As UID1, A.B_positionName As PName1, A.B_positionID As PID1, 
					                    A.B_jobname As JobName1,A.B_jobID As JobID1, A.B_joblevelname As JobLevelName1, A.B_joblevelID As JobLevelID1, A.B_Salary As pay1,A.B_JobTitleName As SpecialityName1, A.B_JobTitleID As SpecialityID1,
						                A.TransferOutType
					                From Wf_biz_TransferOutInfo A
					                Where A.IsValidStatus=1 and IsTransferIn = 0";

                strSql += " And A.EM_ID IN (" + strEmpId + ")";
                // Also drops employees that already have a Wf_biz_TransferInInfo row with
                // IsValidStatus = 0.
                strSql += " And A.EM_ID not in (Select em_id From Wf_biz_TransferInInfo where IsValidStatus = 0 and em_id in (" + strEmpId + "))";

                DbUtils.RunSelectCommand(strSql, out dt);
            }
            dataSource = dt;
            return dt;
        }

        //只保留格式为 GUID 的职员ID
        private static string GetSafeEmpIdList(string empIds)
        {
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            foreach (string part in empIds.Split(','))
            {
                string id = part.Trim().Trim('\'').Trim();
                Guid parsed;
                if (Guid.TryParse(id, out parsed))
                {
                    ids.Add("'" + id + "'");
                }
            }
            return string.Join(",", ids.ToArray());
        }

        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            // Rebinds both grids from whatever hdEmpId holds on this postback.
            dgItemList.DataBind();
            dgItemList1.DataBind();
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
            this.dgItemList1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
            this.lbSetPosition.Click += new System.EventHandler(this.lbSetPosition_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void lbSelect_Click(object sender, System.EventArgs e)//选择职员
        {
            // Binding fills dataSource through the shared handler, and that cached table is read
            // just below.
            this.dgItemList.DataBind();
            this.dgItemList1.DataBind();

            if (dataSource.Rows.Count > 0)
            {
                // Only the first row prefills the form. Position, unit and type come from that
                // row's before-secondment columns and its TransferOutType GUID.
                DataRow dr = dataSource.Rows[0];
                txtPosition.Text = dr["PName"].ToString();
                hdPositionId.Value = dr["PID"].ToString();
                txtUnit.Text = dr["UName"].ToString();
                txtType.Text = TransferInHandler.GetTransferTypeName(new Guid(dr["TransferOutType"].ToString()),CultureName);

                ddlJobLevel.Items.Clear();
                // The "nolevel" entry is a sentinel that lbSave_Click reads as no job level
                // chosen. Levels of the position's job follow it when the position has a job.
                ListItem noselect = new ListItem(HRResource.GetResource("---未选---", "009019027601"), "nolevel");
                ddlJobLevel.Items.Add(noselect);
                Job pjob = Position.GetPosition(new Guid(dr["PID"].ToString())).Job;
                if (pjob != null)
                {
                    txtJob.Text = pjob.Name;
                    ArrayList levelLst = pjob.JobLevels;
                    foreach (JobLevel level in levelLst)
                    {
                        ddlJobLevel.Items.Add(new ListItem(level.Name, level.ID.ToString()));
                    }
                }

                // The speciality title is looked up for the first row's employee. When none
                // exists, both the text and the hidden ID are cleared.
                Speciality.EmployeeSpeciality speciality =  Speciality.GetEmployeeSpeciality(new Employee( new Guid(dr["EM_ID"].ToString())));
                if (speciality != null)
                {
                    txtSpeciality.Text = speciality.Title.Name;
                    hdSpecialityId.Value = speciality.Title.ID.ToString();
                }
                else
                {
                    txtSpeciality.Text = "";
                    hdSpecialityId.Value = "";
                }
            }
            else
            {
                // With no matching rows, an alert goes to the client through ltScript instead of
                // filling the fields.
                ltScript.Text = "alert('" + HRResource.GetResource("所选职员不是借调调出状态！", "009019032365") + "');";
            }

        }
        //提交申请
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // The rows are queried again because dataSource does not survive the postback.
            DataTable dt = GetDataSource();
            //新职位，职级,职称,薪资

            Position targetPosition = null;
            if (this.hdPositionId.Value != null && this.hdPositionId.Value != string.Empty)
            {
                Guid targetPositionID = new Guid(hdPositionId.Value);
                targetPosition = new Position(new Guid(hdPositionId.Value));
                string existSettingEmID = "";
                string nonExistSettingEmID = "";
                // Rows whose position matches the target and has no existing setting go to
                // existSettingEmID. Rows with a different position go to nonExistSettingEmID.
                // Matching rows that already have a setting go to neither list.
                foreach (DataRow dr in dt.Rows)
                {
                    // The compare ignores case, since the GUID text from the hidden field and from
                    // the database may differ in case.
                    if (targetPositionID.ToString().ToLower() == dr["pid"].ToString().ToLower())
                    {
                        PositionEmployee pe = new PositionEmployee();
                        //从已有编制表中
                        bool existSetting = pe.GetPositionSetting(new Guid(dr["pid"].ToString()),new Guid(dr["em_id"].ToString()),null,"0");
                        if (!existSetting)
                        {
                            existSettingEmID = existSettingEmID + dr["em_id"].ToString() + ",";
                            continue;
                        }
                    }
                    else
                    {
                        nonExistSettingEmID = nonExistSettingEmID + dr["em_id"].ToString() + ",";
                    }


                }

                string overInfo = "";

                if (existSettingEmID.Length > 0)
                {
                    // Drops the trailing comma, so "a,b," becomes "a,b".
                    existSettingEmID = existSettingEmID.Substring(0, existSettingEmID.Length - 1);
                    overInfo += Position.IsEnableToAddEmp(targetPositionID, existSettingEmID, ""/*计划时间*/, "");
                }

                if (nonExistSettingEmID.Length > 0)
                {
                    nonExistSettingEmID = nonExistSettingEmID.Substring(0, nonExistSettingEmID.Length - 1);
                    overInfo += Position.IsEnableToAddEmp(targetPositionID, nonExistSettingEmID, ""/*计划时间*/, "");
                }

                // Any non-empty text from either IsEnableToAddEmp call aborts the submit and shows
                // that text as a warning.
                if (overInfo.Length > 0)
                {
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("提交失败，职位超过编制。", "009019032157"), overInfo));
                    return;
                }
                  
            }
            else
            {
                ltScript.Text = "alert('" + HRResource.GetResource("职位不能为空！", "009019032350") + "');";
                return;
            }
            //职位必选
      
            JobLevel level = null;
            // The "nolevel" sentinel from the dropdown means no job level is written to the
            // process.
            if (ddlJobLevel.SelectedValue != "nolevel")
            {
                level = new JobLevel(new Guid(ddlJobLevel.SelectedItem.Value));
            }
            // -1 marks "no new compensation entered". The salary field is only added to the
            // process when the value differs from it.
            decimal nullCompensation = -1;
            decimal newCompensation = nullCompensation;
            if (this.txtNewCompensation.Text != null && this.txtNewCompensation.Text != string.Empty)
            {
                newCompensation = decimal.Parse(txtNewCompensation.Text);
            }
            int mark = 0;
            try
            {
                IEnumerator enumer = targetPosition.Owners.GetEnumerator();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each row gets its own process data. Every field is stored twice: a display
                    // value through SetProcessData and an ID through SetProcessDataID.
                    IProcessData data = ProcessDataFactory.CreateProcessData(ProcessId.ToString());
                    SetProcessData("借调调出ID", dt.Rows[i]["id"].ToString(), data);
                    SetProcessDataID("借调调出ID", dt.Rows[i]["id"].ToString(), data);
                    SetProcessData("借调对象", dt.Rows[i]["EName"].ToString(), data); 
                    SetProcessDataID("借调对象", dt.Rows[i]["EM_ID"].ToString(), data);
                    SetProcessData("借调后调回的职位", targetPosition.Name, data); 
                    SetProcessDataID("借调后调回的职位", targetPosition.ID.ToString(), data);
                    SetProcessData("借调调回类型", txtTransferInType.Text ,data);
                    SetProcessDataID("借调调回类型", hdtxtTransferInType.Value, data);
                    if (level != null)
                    {
                        SetProcessData("借调后调回的职级", level.Name, data);
                        SetProcessDataID("借调后调回的职级", level.ID.ToString(), data);
                    }
                    if (this.hdSpecialityId.Value != null && this.hdSpecialityId.Value != string.Empty)
                    {
                        Guid specialityID = new Guid(hdSpecialityId.Value);
                        Speciality speciality = new Speciality(specialityID);
                        SetProcessData("借调后调回的职称", speciality.Name, data);
                        SetProcessDataID("借调后调回的职称", hdSpecialityId.Value, data);
                    }
                    if (newCompensation != nullCompensation)
                    {
                        SetProcessData("借调后调回的薪资", newCompensation.ToString(), data); 
                    }
                    data.SetTempValue("申请日期", this.hdApplyDate.Value);
                    if (this.hdEffectDate.Value != null && this.hdEffectDate.Value != string.Empty)
                    {
                        SetProcessData("拟生效日期", this.hdEffectDate.Value, data);
                    }
                    // When pay sync is off, or no pay-sync date was given, the pay-sync date falls
                    // back to the proposed effective date.
                    if (!IsAutoSynPa || this.hdPAEffectDate.Value.Length==0)
                    {
                        this.hdPAEffectDate.Value = this.hdEffectDate.Value;
                    }
                    if (this.hdPAEffectDate.Value != null && this.hdPAEffectDate.Value != string.Empty)
                    {
                        SetProcessData("同步工资生效日期", this.hdPAEffectDate.Value, data);
                    }
                    if (this.hdtoDate.Value != null && this.hdtoDate.Value != string.Empty)
                    {
                        SetProcessData("拟报到日期", this.hdtoDate.Value, data);
                    }
                    // Line breaks are removed from the reason and remark before they are stored.
                    string sReason = this.txtReason.Text.Replace("\n", "").Replace("\r", "");
                    string sRemark = this.txtRemark.Text.Replace("\n", "").Replace("\r", "");
                    SetProcessData("借调期工作总结", sReason, data);
                    SetProcessData("备注", sRemark, data);

                    ServiceOperation serviceOperation = new ServiceOperation(data, this.Service);
					// mark counts the processes submitted. If one submit throws, the loop stops
					// and a warning is shown, rows submitted before it stay submitted, and no
					// success count appears.
					serviceOperation.Submit();
					mark++;
				}
            }
            catch (Exception ex)
            {
                
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource(" 提交失败！ ", "009019031946"), ex.Message));
                return;
            }

            // Clearing hdEmpId before rebinding leaves both grids empty. The form fields and dates
            // are then reset for the next request.
            this.hdEmpId.Value = "";
            this.dgItemList.DataBind();
            this.dgItemList1.DataBind();
            this.txtJob.Text = "";
            this.txtNewCompensation.Text = "";
            this.txtPosition.Text = "";
            this.txtReason.Text = "";
            this.txtUnit.Text = "";
            this.txtType.Text = "";
            this.hdApplyDate.Value = System.DateTime.Now.ToShortDateString();
            this.hdEffectDate.Value = System.DateTime.Now.ToShortDateString();
            this.hdPositionId.Value = "";
            this.hdTransferOutID.Value = "";
                this.txtTransferInType.Text = "";
                    this.hdtxtTransferInType.Value = "";
            this.ddlJobLevel.Items.Clear();
            if (mark > 0)
                this.ltScript.Text = this.ltScript.Text + "alert('" + mark + HRResource.GetResource(" 个职员提交成功，将在生效日期正式生效！ ", "009019032332") + "');";
            
        }

        protected override void PutData(int index, IProcessData data)
        {

        }
        private void lbSetPosition_Click(object sender, EventArgs e)
        {
            // Runs only when a position ID has been posted. It refills the position, its
            // organizational unit name and the job-level list with the "nolevel" sentinel first,
            // and leaves the speciality unchanged.
            if (this.hdPositionId.Value != null && this.hdPositionId.Value != string.Empty)
            {
                Position position = Position.GetPosition(new Guid(this.hdPositionId.Value));
                this.txtPosition.Text = position.Name;
                this.txtUnit.Text = position.OrganizationalUnit.Name;
                this.ddlJobLevel.Items.Clear();
                ListItem noselect = new ListItem(HRResource.GetResource("---未选---", "009019027601"), "nolevel");
                this.ddlJobLevel.Items.Add(noselect);
                Job pjob = position.Job;
                if (pjob != null)
                {
                    txtJob.Text = pjob.Name;
                    ArrayList levelLst = pjob.JobLevels;
                    foreach (JobLevel level in levelLst)
                    {
                        ddlJobLevel.Items.Add(new ListItem(level.Name, level.ID.ToString()));
                    }
                }
            }
        }
        #endregion
    }
}
