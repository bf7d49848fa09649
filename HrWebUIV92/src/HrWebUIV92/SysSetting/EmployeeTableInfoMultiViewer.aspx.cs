/*
 * Page around a multi-record viewer control that shows and deletes rows of one table for either an
 * applicant or an employee. Page_Load copies query-string flags into ViewState-backed properties.
 * It points the control at ApplicantID when one is given, and at EmployeeID otherwise. It also
 * hands a one-time salary sync value from session to a hidden field. The add handler drops an
 * accessory by the id the client returned and queues a sync job. The delete handler logs the
 * deletion and removes rows, directly or, for part-time data, through DoDeletePartTime; it then
 * redirects back to this page with its query parameters rebuilt so the list reloads.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.DataSetTableManager;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlowSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SaleBaseSystem;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem;

namespace HrWebUIV92.SysSetting
{
	/// <summary>
	///		系统设置　--- 组织　部门　职员留空留白管理信息页面.
	/// </summary>
	public class EmployeeTableInfoMultiViewer : KDPoxyPage
	{
        protected System.Web.UI.WebControls.Table tbInfo;
        protected System.Web.UI.WebControls.LinkButton lbAdd;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbModify;
        protected System.Web.UI.WebControls.LinkButton lbEnd; 

        /// <summary>
        /// Viewer whose OID, key name, item type and user name Page_Load sets on every request; its
        /// TbInfo rows carry a checkbox in cell 0 and the record key as row ID.
        /// </summary>
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiInputShowControl MultiViewerControl;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Id returned by the client for lbAdd_Click; cleared after use so a later postback does
        /// not act on it again.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden PageRtnValue;
        /// <summary>
        /// Set from trainflag on first load only; as a hidden field it survives postbacks, and the
        /// delete redirect checks it for 'trainnote'.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden trainnoteflag;
        /// <summary>
        /// Comma-separated part-time position ids that DoDeletePartTime ends and drops.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden delPartTimeIds;
        /// <summary>
        /// Reset to empty on every load, then filled once from the EmpTableMultiEditSalarySyn
        /// session value.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        /// <summary>
        /// Employee id from the EmployeeID parameter; stays Guid.Empty when that parameter is
        /// missing, and DoDeletePartTime relies on it.
        /// </summary>
        protected System.Guid emid = System.Guid.Empty;

        /// <summary>
        /// 构造函数，设置事件.
        /// </summary>
        public EmployeeTableInfoMultiViewer()
		{
			// Subscribing in the constructor makes Page_Init run InitializeComponent, which wires
			// the Load and button handlers before loading starts.
			Page.Init += new System.EventHandler(Page_Init);
        }

        #region 页面状态属性
        /// <summary>
        /// 资源来源类型.
        /// </summary>
        public string m_sourceType
        {
            get
            {
                // ViewState-backed so the value set in Page_Load is still there on postback; unset
                // gives an empty string, which redirects forward as SourceType.
                if (this.ViewState["m_sourceType"] != null)
                {
                    return this.ViewState["m_sourceType"].ToString();
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["m_sourceType"] = value;
            }
        }

        public bool CreatRows
        {
            get
            {
                // Parses the stored text with bool.Parse; a missing entry reads as false.
                return this.ViewState["CreatRows"] != null && bool.Parse(this.ViewState["CreatRows"].ToString());
            }
            set
            {
                this.ViewState["CreatRows"] = value;
            }
        }

        /// <summary>
        /// 是否导出数据.
        /// </summary>
        public bool InputFile
        {
            get
            {
                // Page_Load only ever sets this to true, from any non-empty InputFile parameter,
                // so once set it stays true in ViewState on later postbacks.
                return this.ViewState["InputFile"] != null && bool.Parse(this.ViewState["InputFile"].ToString());
            }
            set
            {
                this.ViewState["InputFile"] = value;
            }
        }

        /// <summary>
        /// 是否为兼职信息.
        /// </summary>
        protected bool IsPartTime
        {
            get
            {
                // Set only on first load, for one fixed TableID; ViewState keeps it for the delete
                // postback, which then takes the part-time path.
                return this.ViewState["IsPartTime"] != null && bool.Parse(this.ViewState["IsPartTime"].ToString());
            }
            set
            {
                this.ViewState["IsPartTime"] = value;
            }
        }

        /// <summary>
        /// 是否来自离职页面.
        /// </summary>
        protected bool IsFromOutOfPosition
        {
            get
            {
                // An empty stored value also reads as false.
                return this.ViewState["IsFromOutOfPosition"] != null && this.ViewState["IsFromOutOfPosition"].ToString() != string.Empty && bool.Parse(this.ViewState["IsFromOutOfPosition"].ToString());
            }
            set
            {
                this.ViewState["IsFromOutOfPosition"] = value;
            }
        }

        /// <summary>
        /// 临时性参数.
        /// </summary>
        protected string Args
        {
            get
            {
                // Empty or missing reads as an empty string; lbDelete_Click passes the value on in
                // its redirect.
                if (this.ViewState["Args"] != null && this.ViewState["Args"].ToString() != string.Empty)
                {
                    return this.ViewState["Args"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["Args"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 数据加载事件处理.
        /// </summary>
        /// <param name="sender">事件源对象.</param>
        /// <param name="e">事件参数.</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmployeeTableInfoMultiViewer));

            //是否导出数据,缺省为不导出
            if (Request["InputFile"] != null && Request["InputFile"] != string.Empty)
            {
                // Any non-empty value counts; the text is not parsed.
                this.InputFile = true;
            }

            this.hdSalarySyn.Value = "";

            #region 设置资源来源判断
            if (Request["SourceType"] != null && Request["SourceType"] != string.Empty)
            {
                this.m_sourceType = Page.Request.Params["SourceType"];
            }
            else
            {
                this.m_sourceType = string.Empty;
            }
            #endregion

            #region 设置是否来自离职页面的判断
            // Only 'true', in any case and with spaces trimmed, sets the flag; anything else,
            // including a missing parameter, clears it. Redirects write it back as True or False,
            // which this test accepts.
            if (Page.Request["IsFromOutOfPosition"] != null && Page.Request["IsFromOutOfPosition"].ToString() != string.Empty
                && Page.Request["IsFromOutOfPosition"].ToString().ToLower().Trim() == "true")
            {
                IsFromOutOfPosition = true;
            }
            else
            {
                IsFromOutOfPosition = false;
            }
            #endregion

            #region 设置是否具有临时性参数Args的判断
            if (Page.Request["Args"] != null && Page.Request["Args"].ToString() != string.Empty)
            {
                this.Args = Page.Request["Args"].ToString();
            }
            else
            {
                this.Args = "";
            }
            #endregion

            #region 判断是否来自页面初次加载时
            if (!IsPostBack)
            {
                trainnoteflag.Value = Request["trainflag"];

                //设置是否可以编辑兼职信息的。
                if (Page.Request["TableID"] != null && Page.Request["TableID"].ToString().ToUpper().Trim() == "0597D86F-4EBF-475D-9E99-B210BBADF0D2")
                {
                    this.IsPartTime = true;
                }
            }
            #endregion

            #region 设置多字段主键和资源加载数据的参数

            // ApplicantID wins when both are present; otherwise EmployeeID must be a GUID string,
            // because it is parsed without a check.
            if (Request["ApplicantID"] != null && Request["ApplicantID"] != string.Empty)
            {
                MultiViewerControl.OID = new Guid(Request.Params["ApplicantID"]);
                MultiViewerControl.keyItemName = "ApplicantID"; //应聘者主键
                MultiViewerControl.itemType = ItemTypeEnum.Applicant;
            }
            else
            {
                MultiViewerControl.OID = new Guid(Request.Params["EmployeeID"]);
                MultiViewerControl.keyItemName = "EM_ID"; //职员主键
                MultiViewerControl.itemType = ItemTypeEnum.Object;
            }
            
            #endregion

            // The session value is read once and then cleared, so it reaches only one response.
            if (Session["EmpTableMultiEditSalarySyn"] != null && Session["EmpTableMultiEditSalarySyn"].ToString() != string.Empty)
            {
                this.hdSalarySyn.Value = Session["EmpTableMultiEditSalarySyn"].ToString();
                Session["EmpTableMultiEditSalarySyn"] = null;
            }

            if (Page.Request["EmployeeID"] != null && Page.Request["EmployeeID"].ToString() != string.Empty)
            {
                // Parsed apart from the control's OID, so it stays Guid.Empty for applicants
                // without an EmployeeID.
                this.emid = new Guid(Page.Request["EmployeeID"].ToString());
            }

            MultiViewerControl.UserName = this.UserName; //设置用户名，为了判断锁机制.
        }

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbAdd.Click += new System.EventHandler(this.lbAdd_Click);
            this.lbModify.Click += new System.EventHandler(this.lbModify_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 增加　修改　删除　结束按钮的对应的大的事件处理函数
        /// <summary>
        /// “增加”按钮的点击事件处理.
        /// </summary>
        /// <param name="sender">事件源对象.</param>
        /// <param name="e">事件参数.</param>
        private void lbAdd_Click(object sender, System.EventArgs e)
        {
            // Acts only when the client has put an id in PageRtnValue: the accessory with that id
            // is dropped, a sync job is queued when an employee is given, and the field is
            // cleared.
            if (PageRtnValue.Value != null && PageRtnValue.Value != string.Empty)
            {
                Accessory.Drop(new Guid(PageRtnValue.Value));

                if (Request["EmployeeID"] != null && Request.QueryString["EmployeeID"].ToString() != string.Empty)
                {
                    Employee.CreatePaSyncJobForModify(new Guid(Request.QueryString["EmployeeID"]), DateTime.Now);
                }

                PageRtnValue.Value = "";
            }
        }

        /// <summary>
        /// “删除”按钮的点击事件处理.
        /// </summary>
        /// <param name="sender">事件源对象.</param>
        /// <param name="e">事件参数.</param>
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request["EmployeeID"]))
            {
                Guid employeeId = new Guid(Request["EmployeeID"]);
                // Loaded before deletion so its name and code can go into the log entries.
                Employee employee = Employee.GetEmployee(new Guid(Request["EmployeeID"]));
                #region 记录日志

                // For this one table, each checked row gets its own log entry naming the relay
                // position, while any other table gets a single entry; TableID must be present,
                // since it is upper-cased without a null check.
                if (Request["TableID"].ToUpper() == "AD248BA8-2428-435C-A966-DDA67B3CEF11")
                {
                    try
                    {
                        // Walks rows from the last down to index 1, leaving row 0 out; cell 0 must
                        // hold a CheckBox as its first control, and the row ID must be a GUID.
                        for (int i = MultiViewerControl.TbInfo.Rows.Count - 1; i > 0; i--)
                        {
                            CheckBox cb = (CheckBox)MultiViewerControl.TbInfo.Rows[i].Cells[0].Controls[0];

                            if (cb != null && cb.Checked == true)
                            {
                                string keyValue = MultiViewerControl.TbInfo.Rows[i].ID;
                                string positionFullName = MothballManpower.GetRelayPositionFullName(new Guid(keyValue));
                                LogProxy.Info("HRC00010", string.Format(HRResource.GetResource("删除后备人才：{0}({1}),接替职位：{2}", "009019054757"), employee.Name, employee.Code, positionFullName));
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // Any failure while logging is only recorded as a warning, and the
                        // deletion below still runs.
                        LogProxy.Warn(exp.Message, exp);
                    }
                }
                else
                {
                    LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), employee.Name, employee.Code));
                }
                #endregion
            }


            //兼职删除时先要写兼职历史记录,再删除兼职记录信息
            if (this.IsPartTime)
            {
                // Part-time rows go through DoDeletePartTime so that history and end records are
                // written before the rows are dropped; RunInTransaction runs that delegate and is
                // disposed right after.
                RunInTransaction run = new RunInTransaction();
                RunInTransactionDelegate transDelegate = new RunInTransactionDelegate(DoDeletePartTime);
                run.Run(transDelegate);
                run.Dispose();
            }
            else
            {
               MultiViewerControl.DeleteSelected();
            }

            // Every path ends in a redirect back to this page, rebuilding the query string from
            // the current request and ViewState so the list reloads with the same settings.
            string displayAll = Page.Request.QueryString["DisplayAll"];
            string outOfPositionFillingReportInfo;

            // Applicant deletes queue no sync job; only the employee branch below does.
            if (Request["ApplicantID"] != null && 
               Request["ApplicantID"].ToString() != string.Empty)
            {
                Response.Redirect("EmployeeTableInfoMultiViewer.aspx?ApplicantID=" + Request.Params["ApplicantID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displayAll + "&IsApplicant=" + Page.Request.QueryString["IsApplicant"] + "&InputFile=" + Request.Params["InputFile"] + "&SourceType=" + this.m_sourceType);
            }
            else
            {
                Employee.CreatePaSyncJobForModify(new Guid(Request.QueryString["EmployeeID"]), DateTime.Now);

                // The training-note view keeps trainflag and SourceID in its redirect instead of
                // the out-of-position and Args parameters.
                if (this.trainnoteflag.Value == "trainnote")
                {
                    Response.Redirect("EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displayAll + "&trainflag=trainnote&IsApplicant=" + Page.Request.QueryString["IsApplicant"] + "&InputFile=" + Request.Params["InputFile"] + "&SourceID=" + Page.Request.QueryString["SourceID"] + "&SourceType=" + this.m_sourceType);
                }
                else
                {
                    outOfPositionFillingReportInfo = string.Empty;

                    //离职信息为强制填写模式
                    if (Page.Request["OutOfPositionReportName"] != null && Page.Request["OutOfPositionReportName"].ToString().ToLower().Trim() != string.Empty)
                    {
                        // The report name is forwarded only when it is non-empty after trimming.
                        outOfPositionFillingReportInfo = "&OutOfPositionReportName=" + Page.Request["OutOfPositionReportName"].ToString();
                    }

                    // IsFromOutOfPosition is written as True or False, and Args and SourceType
                    // come from ViewState.
                    Response.Redirect("EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displayAll +
                        "&IsApplicant=" + Page.Request.QueryString["IsApplicant"] + "&InputFile=" + Request.Params["InputFile"] + "&IsFromOutOfPosition=" + IsFromOutOfPosition + outOfPositionFillingReportInfo +
                         "&Args=" + this.Args + "&SourceType=" + this.m_sourceType);
                }
            }
        }

        /// <summary>
        /// “修改”按钮的点击事件处理.
        /// </summary>
        /// <param name="sender">事件源对象.</param>
        /// <param name="e">事件参数.</param>
        private void lbModify_Click(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region 此页面 运用的某些私有函数
        /// <summary>
        /// Order matters: history is saved first, then each id's part-time assignment is ended and
        /// recorded, then the positions are dropped and the control deletes the checked rows. The
        /// history call gets the ids quoted by replacing ',' with "','", so a,b becomes a','b.
        /// </summary>
        private void DoDeletePartTime()
        {
            //兼职删除时先要保存历史
            EmployeeWorkInfo.SaveInPositionHistionry(this.emid.ToString(), delPartTimeIds.Value.Replace(",", "','"), "", 3, "");

            // With no ids, the history call above still runs with an empty list, but no end
            // records are written.
            if (delPartTimeIds.Value != string.Empty)
            {
                Employee employee = new Employee(this.emid);
                EmployeeRecorder recroder = new EmployeeRecorder();
                // One recorder is reused with the current user as operator; Record follows each
                // EndPartTime, so every id is written separately.
                recroder.OperatorID = WebUtils.CurrentUser.ID;
                foreach (string expartTimePositionId in delPartTimeIds.Value.Split(','))
                {
                    recroder.EndPartTime(employee, expartTimePositionId, HRResource.GetResource("兼职删除", "009019027634"), System.DateTime.Now.Date);
                    recroder.Record();
                }
            }
            //删除兼职记录
            var employeeWorkInfo = new EmployeeWorkInfo();
            // Gets the raw comma-separated list, unlike the quoted form passed to the history
            // call.
            employeeWorkInfo.DropPartTimePosition(delPartTimeIds.Value);
            MultiViewerControl.DeleteSelected();
        }
        #endregion
    }
}
