/*
 * Builds a grid of probationary employees the user is allowed to see and submits a confirmation
 * request for each row the client selects. The rows are filtered by the user's unit-code
 * permissions and by date bounds and name terms held in hidden fields. Page_Load calls InitSpread
 * on every request, postbacks included, so the grid's DataSource reflects the posted filters when
 * the click handlers run. InitSpread reads two system settings. These fix the column layout and
 * the SQL's PAEffectiveDate value, and the job-level setting also triggers building of the
 * combo-box sources. lbSure_Click walks the selected entries in hdEmpIds and collects result text
 * in the shared sb builder, which PutData also writes employee names into.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Data;
using System.Text;
using System.Collections;

namespace HrWebUIV92.HumanManage
{
    using Kingdee.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.WebUI;
    using KDWeb.Common;
    using Kingdee.ERP.HRMS.Human;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.BusinessFacade.Permission;
    using Kingdee.ERP.HRMS.Human.BO;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.SystemFrameworks.BO;
    using Kingdee.ERP.HRMS.SystemFrameworks.Permission;
    using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
    using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.StartWork;
    using Kingdee.ERP.HRMS.SettingLib;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.HRMS.Common;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class HumanIndue : ServiceOperationPage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpIds;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeName;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        protected Kingdee.ERP.HRMS.Human.Service service = null;
        /// <summary>
        /// Created on first access through ServiceFactory with a fixed GUID, then cached in the
        /// field for the rest of this page instance.
        /// </summary>
        protected override Kingdee.ERP.HRMS.Human.Service Service
        {
            get
            {
                if (service == null)
                {
                    service = ServiceFactory.Instance.GetService(new Guid("0FD0D226-6C6C-47DF-83E0-CC138203C18B"));
                }
                return service;
            }
        }

        /// <summary>
        /// Set by InitSpread from a system setting. PutData reads it later in the same request to
        /// decide whether each selected entry carries two parts or four.
        /// </summary>
        protected bool IsHasJobLevelChange = false; 

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HumanIndue));
            // Cleared on every request, so the isFirstTimeIn script line is emitted only on the
            // first, non-postback load.
            ltScript.Text = "";

            if (!IsPostBack)
            {
                // Without a connection string in session, an alert is written and Response.End
                // stops the request before any grid is built.
                if (Session.Contents["ConnectionString"] == null)
                {
                    string strMsg = "<script>alert('" + HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                    Response.Write(strMsg);
                    Response.End();
                    return;
                }

                #region
                // Any exception from LoginLib.CheckDog sends the user to the error page and stops
                // the rest of the first load.
                try
                {
                    // 增加校验
                    SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }

                #endregion
                int log = 0;
                log = K3Log.LogStart(this);
                ltScript.Text = " isFirstTimeIn=true; ";
                DateTime now = DateTime.Parse(DateTime.Now.ToShortDateString());
                // Both date bounds start empty. Together with an empty name box this makes
                // GetDataSource append "And 1=2", so the grid is empty until the user supplies a
                // filter.
                hdDate.Value="";
                hdDate1.Value = "";

                K3Log.LogEnd(log, 0);
            }
            // Runs on postbacks as well. In the page lifecycle Load comes before click events, so
            // lbSure_Click and PutData see a freshly rebuilt DataSource.
            InitSpread();
            
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitSpread()
        {
            // Must be set before the layout strings and the data source below are chosen.
            IsHasJobLevelChange = BaseInfo.IsSystemProfileSetTrue("IsHasPositonLevelChange");

            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = false;
            this.KDSpread1.ExtentX = 10;
            this.KDSpread1.ExtentY = 43;
            this.KDSpread1.RowHeight = 12;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.CtrlID = "KDSpread1";

            // 系统参数中是否设置自动同步工资职员转正
            IsAutoSynPa = BaseInfo.IsSystemProfileSetTrue("SynEmployeeSignUpToPay");

            // header, fields, cellType and colWidth are parallel pipe-separated lists and must
            // keep the same count: 13 here, 14 with salary sync, 15 with job-level change, 16 with
            // both. The four ID columns get width 0, which keeps them in the row data but out of
            // view.
            string header = HRResource.GetResource("选择|职员ID|JobID|UnitID|PID|职员代码|姓名|组织单元|职位|职级|入集团日期|试用期|转正日期(*)","009019032024");
            string fields = "FCheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate";
            // Entries written as "Field=Type" set a cell type (CheckBox, Date, ComboBox). Bare
            // field names carry no type.
            string cellType = "FCheckBox=CheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate=Date";
            string colWidth = "5|0|0|0|0|7|9|10|9|9|9|6|13";
           
            if (IsAutoSynPa)
            {
                header = HRResource.GetResource("选择|职员ID|JobID|UnitID|PID|职员代码|姓名|组织单元|职位|职级|入集团日期|试用期|转正日期(*)|同步工资生效日期", "009019052436");
                fields = "FCheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate|PAEffectiveDate";
                cellType = "FCheckBox=CheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate=Date|PAEffectiveDate=Date";
                colWidth = "5|0|0|0|0|7|9|10|9|9|9|6|13|13";
            }

            if (IsHasJobLevelChange)
            {
                if (IsAutoSynPa)
                {
                    header = HRResource.GetResource("选择|职员ID|JobID|UnitID|PID|职员代码|姓名|组织单元|职位|职级|入集团日期|试用期|转正日期(*)|同步工资生效日期|转正后职级(*)|职级变动类型(*)", "009019052437");
                    fields = "FCheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate|PAEffectiveDate|NewClassName|NewClassType";
                    cellType = "FCheckBox=CheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate=Date|PAEffectiveDate=Date|NewClassName|NewClassType=ComboBox";
                    colWidth = "4|0|0|0|0|7|7|9|9|9|9|5|9|9|12|12";
                }
                else
                {
                    header = HRResource.GetResource("选择|职员ID|JobID|UnitID|PID|职员代码|姓名|组织单元|职位|职级|入集团日期|试用期|转正日期(*)|转正后职级(*)|职级变动类型(*)", "009019032025");
                    fields = "FCheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate|NewClassName|NewClassType";
                    cellType = "FCheckBox=CheckBox|EM_ID|JobID|UnitID|PID|ECode|EName|UName|PName|ClassName|EnterGroupDate|ProbationTerm|InDueDate=Date|NewClassName|NewClassType=ComboBox";
                    colWidth = "4|0|0|0|0|7|7|9|9|9|9|5|9|12|12";

                }
                // Only the NewClassType column gets a combo list, built from the change-type rows.
                this.KDSpread1.ComboBoxDataSource_Str = "NewClassType=" + GetComboxSourceJob();

            }

            this.KDSpread1.HeaderText = header;
            this.KDSpread1.FieldText = fields;
            this.KDSpread1.CellTypes = cellType;
            this.KDSpread1.ColsWidth = colWidth;

            // GetDataSource reads IsAutoSynPa, so the two settings above must be assigned before
            // this call.
            KDSpread1.DataSource = GetSpreadDataSource(IsHasJobLevelChange);
        }

        /// <summary>
        /// 得到职级变动类型ComboBox的数据源
        /// </summary>
        private string GetComboxSourceJob()
        {
            DataTable dt = GetChageType();

            // The combo entries take their display text from Name and their value from ID.
            string strReturn = KDSpread.GetXMLByComboxData(dt, "Name", "ID");

            return strReturn;

        }
        /// <summary>
        /// 获取职级ComboBox的数据源
        /// </summary>
        /// <param name="drs"></param>
        /// <returns></returns>
        private string GetJobClassDataSource(DataRow[] drs)
        {
            // Produces "Name&ID" pairs joined by "~". Rows (A, 1) and (B, 2) give "A&1~B&2"; an
            // empty array gives "".
            StringBuilder sb = new StringBuilder();

            foreach (DataRow dr in drs)
            {
                if (sb.Length > 0)
                {
                    sb.Append("~");
                }
                sb.Append(dr["Name"].ToString());
                sb.Append("&");
                sb.Append(dr["ID"].ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// 表格数据源(人员信息表增加职级()和职级变动类型())
        /// </summary>
        /// <param name="hasJobLevelChange"></param>
        /// <returns></returns>
        private DataTable GetSpreadDataSource(bool hasJobLevelChange)
        {
            DataTable dt = GetDataSource();

            if (hasJobLevelChange)
            {
                DataTable dtJobClass = GetJobClass();
                Hashtable jobTable = new Hashtable(); 
                StringBuilder sbNameSouce = new StringBuilder("");
                KDWebPacket.PacketClass packetClass = new KDWebPacket.PacketClass();
                // Maps each job ID string to that job's "Name&ID~…" list of job classes.
                comboxDictAll = packetClass.GetEmptyDictionary();

                foreach (DataRow dr in dt.Rows)
                {
                    string classNameString = "";
                    Guid jobID = new Guid();
                    // A null JobID stays Guid.Empty, so every job-less row shares one key.
                    if (dr["JobID"] != DBNull.Value)
                    {
                        jobID = new Guid(dr["JobID"].ToString());
                    }
                    // The Hashtable ensures each distinct job is searched and added to the
                    // dictionary only once, however many employees hold it.
                    if (!jobTable.ContainsKey(jobID))
                    {
                        DataRow[] drsJobClass = dtJobClass.Select("JobID='" + jobID + "'");
                        classNameString = GetJobClassDataSource(drsJobClass);
                        jobTable.Add(jobID, classNameString);
                        object tempKey = classNameString;
                        comboxDictAll.let_Value(jobID.ToString(), ref tempKey);

                    }
                    else
                    {
                        classNameString = (string)jobTable[jobID];
                    }
                    // The new-class cell starts blank for the user to fill.
                    dr["NewClassName"] = "";

                }
                packetClass.Dictionary = comboxDictAll;
                // comboxValue holds the packed dictionary as Base64. It is assigned only when
                // job-level change is on and stays null otherwise.
                comboxValue = packetClass.Base64Data;
            }
            return dt;
        }

        /// <summary>
        /// 得到职级变动类型数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetChageType()
        {
            DataTable dt;

            //屏蔽职级和待入职的变动类型
            string sql = @"select Name,Index_,FEnum,ID from Wf_biz_RedeployType
							WHERE ID <> 'A4CBE662-16B9-4137-9FB5-55A24D63BCC0' 
							AND ID <> 'F0C37EF2-52E8-43F8-91D9-6628F3BD05EC' 
							";
            DbUtils.RunSelectCommand(sql, out dt);

            return dt;
        }

        /// <summary>
        /// 获取职级数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetJobClass()
        {
            DataTable dt;
            // Lists job classes that are not deleted, ordered by job index and then by class name.
            // GetSpreadDataSource groups them per job.
            string sql = @" SELECT b.index_,A.ID,A.Name,A.Description,A.GradeID,A.JobID
                        FROM Org_JobClass A
                        Left join ORG_JobGrade B on A.GradeID = B.ID
                        LEFT JOIN ORG_JOB C ON A.JOBID=C.ID
                        Where A.Isdeleted = 0 
                        ORDER BY C.INDEX_,A.Name ";

            DbUtils.RunSelectCommand(sql, out dt);

            return dt;
        }

        protected KFO.Dictionary  comboxDictAll;

        protected string comboxValue;

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a SQL string literal; O'Neil
            // becomes O''Neil. A null value is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 得到数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            DataTable dt;

            //取用户的人员权限
            Guid permissionGroupID = new Guid("7E29C2F0-199C-4E53-9C49-91897A784B50");
            string[] arrPermissionCode = WebUtils.GetPermissionCode(permissionGroupID);

            // Selects employees with Status 1 and work-info Type_ 2, each on their primary
            // position in a unit with StatusID 1. Employees whose ID appears in the Args of a
            // matching job-scheduler entry are excluded. NewClassName and NewClassType come back
            // empty for the grid to fill.
            string sql = @"Select '0' as FCheckBox,A.EM_ID, A.Name As EName, E.Name As UName,F.Name as ClassName, A.Code As ECode,
							   D.ID as PID, D.Name As PName,D.JobID, B.GradeID, convert(varchar(10),B.EnterGroupDate,121) as EnterGroupDate, B.ProbationTerm, 
							   B.InDueDate{0} ,D.UnitID,'' as NewClassName,'' as NewClassType 
								From HM_Employees A
								Inner Join HM_EM_WorkInfo B On A.EM_ID = B.EM_ID
								Left Join org_jobclass F ON B.GradeID=F.ID
								Inner Join ORG_Position_Employee C On A.EM_ID = C.EmID
								Inner Join Org_Position D On C.PositionID = D.ID
								Inner Join Org_Unit E On D.UnitID= E.ID
								Where A.Status = 1
								And B.Type_ = 2 
								And C.IsPrimary = 1 
								And D.IsDelete = 0
								And E.StatusID = 1
                                AND NOT EXISTS(
                                SELECT 1 FROM HRMS_JobSchedulers 
								WHERE TaskName = 'Kingdee.ERP.HRMS.Base.Workflow.EmployInDueHandler,WorkflowBF' 
								AND Args LIKE '%'+CAST(A.EM_ID AS NVARCHAR(36))+'%'
								AND ConnectionString < 5
                                )
								 ";

            // The {0} slot always yields a PAEffectiveDate column: a copy of InDueDate with salary
            // sync on, null otherwise. This keeps the result shape the same for both layouts.
            if (IsAutoSynPa)
            {
                sql = string.Format(sql, ",[PAEffectiveDate] =   B.InDueDate");
            }
            else
            {
                sql = string.Format(sql, ",[PAEffectiveDate] = null");
            }

            string codeFilter = "";
            // Each permission code becomes a unit-code prefix match, joined with OR. Codes ["01",
            // "0203"] give " AND ( ( E.Code Like '01%')  OR  ( E.Code Like '0203%') )".
            for (int i = 0; i < arrPermissionCode.Length; i++)
            {
                if (i == 0)
                    codeFilter = " AND (";
                else
                    codeFilter += " OR ";
                codeFilter = codeFilter + " ( E.Code Like '" + EscapeSql(arrPermissionCode[i]) + "%') ";

            }
            if (codeFilter != "")
            {
                codeFilter += ")" ;
            }
            else
                codeFilter = " AND (1=2)";

            sql = sql + codeFilter;




            #region 职员过滤
            //前台传过来一个最大日期和一个最小日期
            if (hdDate.Value != null && hdDate.Value != string.Empty)
            {
                // Lower bound: a row passes if InDueDate is on or after hdDate. When InDueDate is
                // null, it passes if the computed probation end (enterdate plus probationterm
                // months) is on or after hdDate. datediff(day, end, bound) <= 0 means end >=
                // bound. The else values 1 and -1 make the computed branch fail whenever InDueDate
                // is set.
                sql = sql + "And (B.InDueDate >= '" + EscapeSql(hdDate.Value) + "'" +
                      " OR (case when induedate is null then datediff(day, dateadd(month,probationterm,enterdate),'" + EscapeSql(hdDate.Value) + "') else 1 end )<=0)";
            }
            if (hdDate1.Value != null && hdDate1.Value != string.Empty)
            {
                // Upper bound mirrors the lower one: datediff(day, end, hdDate1) >= 0 means the
                // computed end is on or before hdDate1.
                sql = sql + " And (B.InDueDate <= '" + EscapeSql(hdDate1.Value) + "'" +
                      " OR (case when induedate is null then datediff(day, dateadd(month,probationterm,enterdate),'" + EscapeSql(hdDate1.Value) + "') else -1 end )>=0)";
            }
            //得到用户输入的多个姓名
            char[] separator = new char[] { ',', ';', '，', '；' };
            // Terms may be separated by ASCII or full-width commas or semicolons. Each non-blank
            // term is matched as a substring of employee code, employee name, unit name or
            // position name.
            string[] arrayName = hdEmployeeName.Value.Split(separator);
            string whereClause = string.Empty;
            foreach (string strTemp in arrayName)
            {
                if (strTemp != null && strTemp.Trim().Length != 0)
                {
                    whereClause = whereClause + string.Format(" OR (A.Code Like '%{0}%') OR (A.Name Like '%{0}%') " +
                        "OR (E.Name Like '%{0}%') OR (D.Name Like '%{0}%') ", EscapeSql(strTemp));
                }
            }
            if (whereClause.Length > 0)
            {
                // The leading "1 = 2" gives the OR terms something to attach to, so any single
                // matching term selects the row.
                sql = sql + " And ( 1 = 2 " + whereClause + " )";
            }
            // With no dates and no names entered, nothing is returned.
            if (hdDate.Value == null || hdDate.Value == string.Empty)
            {
                if (hdDate1.Value == null || hdDate1.Value == string.Empty)
                {
                    if (hdEmployeeName.Value == null || hdEmployeeName.Value == string.Empty)
                    {
                        sql = sql + "And 1=2 ";
                    }
                }
            }
            //排序
            sql = sql + "Order by B.EnterDate";
            #endregion
            DbUtils.RunSelectCommand(sql, out dt);

            return dt;
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent wires the two button handlers and Page_Load before base.OnInit
            // runs.
            base.OnInit(e);
        }


        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #region 按钮事件
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSure_Click(object sender, System.EventArgs e)
        { 
            // 所选的行（hdEmpIds，逗号分隔）各提交一个转正流程
            string[] rows = hdEmpIds.Value.Split(',');
            // An empty hdEmpIds still splits into one empty entry, so the loop runs once. Index i
            // is the position that PutData splits out of hdEmpIds again.
            for (int i = 0; i < rows.Length; i++)
            {
                try
                {
                    // Exceptions thrown by Operate are caught per row, so one failed row does not
                    // stop the others; its message is added to the summary.
                    Operate(i);
                    sb.Append(HRResource.GetResource("提交成功，将在生效日期正式生效！", "009019032106"));
                }
                catch (Exception ex)
                {
                    sb.Append(HRResource.GetResource("提交失败！", "009019031450"));
                    sb.Append(ex.Message);
                }
                sb.Append(Environment.NewLine);
            }
            // Cleared so the same selection is not posted again.
            hdEmpIds.Value = "";
            // A fresh GUID key registers a separate script block for each click, showing the
            // collected results in one notice.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(HumanIndue), Guid.NewGuid().ToString(),
                ShowMessage.ShowMsg("notice", HRResource.GetResource("操作提示", "009019031879"), sb.ToString()));
        }

        /// <summary>
        /// 重新加载表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the grid from the current hidden-field filters. Page_Load has already run
            // InitSpread once in this request.
            InitSpread();
        }
        #endregion

        /// <summary>
        /// Per-request message buffer shared by lbSure_Click and PutData. Because PutData appends
        /// the employee name before lbSure_Click appends the result, each line reads as name
        /// followed by outcome.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        /// <summary>
        /// 第 index 个所选的行：“职员ID|转正日期”，有职级变动时另有“|转正后职级ID|职级变动类型ID”（推断：表格所选行的可填列）；
        /// 职员须在表格中
        /// </summary>
        protected override void PutData(int index, Kingdee.ERP.HRMS.Base.Workflow.IProcessData data)
        {
            // Entry layout: values[0] is the employee ID and values[1] the confirmation date. When
            // IsHasJobLevelChange is on, values[2] is the new job-class ID and values[3] the
            // change-type ID.
            string[] values = hdEmpIds.Value.Split(',')[index].Split('|');
            // The employee must be in the rebuilt DataSource. If the filters no longer return
            // them, indexing [0] throws and the row is reported as failed.
            DataRow row = ((DataTable)KDSpread1.DataSource).Select("EM_ID = '" + EscapeSql(values[0]) + "'")[0];
            sb.Append(HRResource.GetResource("职员", "009019031785") + "[" + row["EName"] + "]");
            SetProcessData("职员姓名", row["EName"].ToString(), data);
            SetProcessDataID("职员姓名", values[0], data);
            SetProcessData("转正日期", values[1], data);
            if (IsHasJobLevelChange)
            {
                // Both the display name and the ID are stored for the new job class; the name is
                // looked up through JobLevel from the posted GUID.
                SetProcessData("转正后职级", new JobLevel(new Guid(values[2])).Name, data);
                SetProcessDataID("转正后职级", values[2], data);
                // The change-type name is looked up again from the same filtered query that fed
                // the combo box. An ID outside that list makes [0] throw.
                SetProcessData("职级变动类型", GetChageType().Select("ID = '" + EscapeSql(values[3]) + "'")[0]["Name"].ToString(), data);
                SetProcessDataID("职级变动类型", values[3], data);
            }
        }

        
    }
}
