/*
 * Runs a plan-management page where a user picks one of the employees they manage and a period
 * interval, then views, edits, imports and issues that employee's plan and its work items for one
 * period. Page_Load runs the full setup only on the first request: it resolves the employee, fills
 * both drop-downs, picks a default interval and calls BindPlanData. BindPlanData is the shared
 * refresh step. It resolves the current period from the hidden period id, or else from the hidden
 * date and the interval, loads the plan record and binds the work-item grid. Every button and
 * drop-down handler changes hidden inputs or stored data and then calls BindPlanData again. State
 * that must survive postbacks lives in ViewState-backed properties and hidden inputs, while plain
 * fields such as currentPeriod, planid and firtdisplaymess start fresh on every request.
 */
namespace HrWebUIV92.MyPlan
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;

    /// <summary>
    /// Code-behind page; the event wiring in InitializeComponent is attached from OnInit, so every
    /// postback handler below exists before ASP.NET raises control events.
    /// </summary>
    public class MyPlanManage : KDBasePage
    {
        /// <summary>
        /// Plan manager shared by Display, BindPlanData and lbSave_Click; each of them calls
        /// Initial with the employee and current user before FindPlanRecord or CreateRecord, and
        /// printTitle and drpEmp_SelectedIndexChanged use it only for findUpPName.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManager mypaln = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManager();
        /// <summary>
        /// Periods of the selected interval, filled in BindPlanData only to locate the current
        /// period's neighbours for the previous/next hidden ids.
        /// </summary>
        protected DataTable myplanperiod = new DataTable();
        protected framebase MyBanner1;
        /// <summary>
        /// Starts true on every request; while true, BindPlanData shows its period alerts, and the
        /// unopened-period branch there is taken only while it is true.
        /// </summary>
        protected bool firtdisplaymess = true;
        /// <summary>
        /// Set false when the current period's IsWritePlan is 0; it is a protected field, so markup
        /// can read it during the same request.
        /// </summary>
        protected bool isAllowWrit = true;
        /// <summary>
        /// Set to false when no period could be resolved, in BindPlanData and lbSave_Click.
        /// </summary>
        protected bool nullPeriod = true;
        protected bool nullRecord = true;
        /// <summary>
        /// Holds the id of the period before the current one within the selected interval, or ""
        /// when the current period is the first; lbImportLastPlan_Click treats "" as having no
        /// previous plan.
        /// </summary>
        public HtmlInputHidden hdPerPeriodID;
        /// <summary>
        /// Id of the period being shown; "" tells BindPlanData to resolve the period from hdCurDate
        /// and the selected interval instead of loading it by id.
        /// </summary>
        public HtmlInputHidden hdCurPeriodID;
        /// <summary>
        /// Id of the next period in the selected interval, or "" when the current period is the
        /// last.
        /// </summary>
        public HtmlInputHidden hdNextPeriodID;
        /// <summary>
        /// Date used to look up a period when hdCurPeriodID is empty; BindPlanData resets it to the
        /// current period's start once a period is found.
        /// </summary>
        public HtmlInputHidden hdCurDate;
        public HtmlInputHidden hdCurDateEnd;
        /// <summary>
        /// Reset to "true" at the start of every request; only the first-load path with underlings
        /// sets it to "false" before BindPlanData sets it back.
        /// </summary>
        public HtmlInputHidden hdFlag1;
        public HtmlInputHidden beginTime;
        public HtmlInputHidden endTime;
        public HtmlInputHidden hdCurrentPlanId;
        /// <summary>
        /// Work-item ids passed through unchanged to WorkItem.ImportPlan and WorkItem.IssurePlan.
        /// </summary>
        public HtmlInputHidden hdOtherWorkItemIds;
        /// <summary>
        /// "1" means issue the selected work items, and any other value means revoke; it also
        /// selects the message subject in SendMessage.
        /// </summary>
        public HtmlInputHidden hdIssureType;
        /// <summary>
        /// Comma-joined display flags of the twelve header fields, filled by GetFieldInfo on first
        /// use and read back on later calls.
        /// </summary>
        public HtmlInputHidden hdDisplayStatus;
        /// <summary>
        /// Comma-joined labels of the twelve header fields, cached by GetFieldInfo so later
        /// postbacks skip the settings lookup.
        /// </summary>
        public HtmlInputHidden hdFieldNameCache;
        /// <summary>
        /// Message naming the work-item fields that may not all be empty, built by
        /// GetFieldNameBySysName on each grid bind.
        /// </summary>
        public HtmlInputHidden hdMessage1;
        /// <summary>
        /// Superior name returned by findUpPName for the shown employee, refreshed by printTitle.
        /// </summary>
        public HtmlInputHidden hdHighUpName;
        protected TextBox tbPlanUp;
        protected Label lbTitleExecutorName;
        protected Label lbPeriod;
        protected Label lbPeriod1;
        protected Label lbSuperiorName;
        protected Label lbExecutorJobName;
        protected Label lbSuperiorJobName;
        protected Label lbMarkType;
        protected Label lbPlanSelf;
        protected Label lbExecutorName;
        protected Label lbExecutorCode1;
        protected Label lbExecutorCode;
        protected Label lbExecutorJobName1;
        protected Label lbExecutorDepartment1;
        protected Label lbExecutorDepartment;
        protected Label lbSuperiorName1;
        protected Label lbSuperiorJobName1;
        protected Label lbPlanUp;
        protected Label lbPlanComplete;
        protected Label lbMeanUp;
        protected Label lbMark;
        protected Label lbSelfSign;
        protected TextBox txtSelfSign;
        protected Label lbSelfSignDate;
        protected Label lbSeniorSign;
        protected TextBox txtSeniorSign;
        protected Label lbSeniorSignDate;
        protected HtmlInputHidden selectedids;
        protected LinkButton lbPreTime;
        protected LinkButton lbNextTime;
        protected LinkButton lbSave;
        protected LinkButton lbEventRecord;
        protected LinkButton lbStart_date;
        protected LinkButton lbImportLastPlan;
        protected LinkButton lbImportPlan;
        protected LinkButton lbIssurePlan;
        protected Panel plSuperiorName;
        protected Panel plMark;
        protected DropDownList drpEmp;
        protected DropDownList drpExmMode;
        protected Panel PanelYes;
        protected Panel PanelInfo;
        protected HtmlInputHidden isOver;
        /// <summary>
        /// XML describing the grid edits; ModifyWorkItemData applies it after a save and then
        /// clears it.
        /// </summary>
        protected HtmlInputHidden hdModifyXml;
        protected TextBox tbPlanComplete;
        protected TextBox tbMeanUp;
        protected TextBox tbMarkUp;
        protected Literal lt_script;
        /// <summary>
        /// Score scale parsed from the plan's MarkType, falling back to 100 when MarkType is not a
        /// decimal.
        /// </summary>
        protected decimal SolutionMarkScore;
        /// <summary>
        /// Plan id read by GetWorkItemDatasource, so it must be set before BindObjDatasource runs.
        /// </summary>
        protected Guid planid;
        protected Guid currentPeriodId;
        protected KDSpread KDSpread1;
        protected ProcessRecord planrecord;
        /// <summary>
        /// Period resolved during the current request; it is not kept between requests, so each
        /// handler that needs it looks it up again.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod currentPeriod;
        private User CurrentUser;
        /// <summary>
        /// Permission codes computed in Page_Load on every request from the single permission id
        /// there.
        /// </summary>
        public string rangeCodes;
        protected Employee emp;
        /// <summary>
        /// Third element of findUpPName's result; "1" makes printTitle append a clickable ellipsis
        /// after the superior's name.
        /// </summary>
        protected string displayMore;

        /// <summary>
        /// "self" when the shown employee's user is the current user and "other" otherwise;
        /// lbSave_Click uses it to decide which signature field to save.
        /// </summary>
        protected string Status
        {
            get
            {
                if (this.ViewState["Status"] == null)
                {
                    return "";
                }
                return this.ViewState["Status"].ToString();
            }
            set
            {
                this.ViewState["Status"] = value;
            }
        }

        /// <summary>
        /// "true" or "false", set in drpEmp_SelectedIndexChanged; empty until that handler runs.
        /// </summary>
        protected string IsViewIssurer
        {
            get
            {
                if (this.ViewState["IsViewIssurer"] == null)
                {
                    return "";
                }
                return this.ViewState["IsViewIssurer"].ToString();
            }
            set
            {
                this.ViewState["IsViewIssurer"] = value;
            }
        }

        /// <summary>
        /// "true" or "false" from ProcessManageExecutor.CanIssure, set on first load and on
        /// employee change; empty when neither has set it.
        /// </summary>
        protected string CanIssure
        {
            get
            {
                if (this.ViewState["CanIssure"] == null)
                {
                    return "";
                }
                return this.ViewState["CanIssure"].ToString();
            }
            set
            {
                this.ViewState["CanIssure"] = value;
            }
        }

        /// <summary>
        /// Six strings: slot 0 holds the executor title and slots 1 to 5 are filled in order by
        /// fillHtmlOutPut. Before anything is stored, each get returns a new list, so changes made
        /// to it are lost; after printTitle stores a list, get returns that same list and changes
        /// made in place persist.
        /// </summary>
        protected ArrayList HtmlOutPut
        {
            get
            {
                if (this.ViewState["HtmlOutPut"] == null)
                {
                    // Fresh six-entry list of empty strings, so callers can index 0 to 5 without a
                    // null check.
                    ArrayList list = new ArrayList(6);
                    for (int i = 0; i < 6; i++)
                    {
                        list.Add("");
                    }
                    return list;
                }
                return (ArrayList) this.ViewState["HtmlOutPut"];
            }
            set
            {
                this.ViewState["HtmlOutPut"] = value;
            }
        }

        /// <summary>
        /// Set to "50%" by PrintOtherTitle only when both the completion and suggestion fields are
        /// shown; otherwise the earlier value stays in ViewState.
        /// </summary>
        protected string PlanCompleteCellWidth
        {
            get
            {
                if (this.ViewState["PlanCompleteCellWidth"] == null)
                {
                    return "";
                }
                return this.ViewState["PlanCompleteCellWidth"].ToString();
            }
            set
            {
                this.ViewState["PlanCompleteCellWidth"] = value;
            }
        }

        /// <summary>
        /// Pipe-separated system codes of the work-item fields as returned by the item settings,
        /// before the id-to-name column swaps.
        /// </summary>
        protected string WorkItemFieldCode
        {
            get
            {
                if (this.ViewState["WorkItemFieldCode"] == null)
                {
                    return "";
                }
                return this.ViewState["WorkItemFieldCode"].ToString();
            }
            set
            {
                this.ViewState["WorkItemFieldCode"] = value;
            }
        }

        /// <summary>
        /// Reset to "1" on every request, then set to "0" by BindPlanData or lbSave_Click when the
        /// period is missing or not yet opened.
        /// </summary>
        protected string PeriodStatus
        {
            get
            {
                if (this.ViewState["PeriodStatus"] == null)
                {
                    return "";
                }
                return this.ViewState["PeriodStatus"].ToString();
            }
            set
            {
                this.ViewState["PeriodStatus"] = value;
            }
        }

        /// <summary>
        /// Stored as a Guid but read back by parsing its string form; returns Guid.Empty when
        /// nothing has been stored.
        /// </summary>
        protected Guid CurrentEmployeeID
        {
            get
            {
                if (this.ViewState["CurrentEmployeeID"] == null)
                {
                    return Guid.Empty;
                }
                return new Guid(this.ViewState["CurrentEmployeeID"].ToString());
            }
            set
            {
                this.ViewState["CurrentEmployeeID"] = value;
            }
        }

        /// <summary>
        /// Item-category choices as "code,name|code,name", rebuilt by Init_DDLCompare on each grid
        /// bind.
        /// </summary>
        protected string ItemCategory
        {
            get
            {
                if (this.ViewState["ItemCategory"] == null)
                {
                    return "";
                }
                return this.ViewState["ItemCategory"].ToString();
            }
            set
            {
                this.ViewState["ItemCategory"] = value;
            }
        }

        /// <summary>
        /// Work-progress choices in the same "code,name|..." form, rebuilt by
        /// Init_DDLScheduleState.
        /// </summary>
        protected string WorkProgress
        {
            get
            {
                if (this.ViewState["WorkProgress"] == null)
                {
                    return "";
                }
                return this.ViewState["WorkProgress"].ToString();
            }
            set
            {
                this.ViewState["WorkProgress"] = value;
            }
        }

        /// <summary>
        /// Primary position name, set by printTitle only when that header field is shown.
        /// </summary>
        protected string PrimaryPositionName
        {
            get
            {
                if (this.ViewState["PrimaryPositionName"] == null)
                {
                    return "";
                }
                return this.ViewState["PrimaryPositionName"].ToString();
            }
            set
            {
                this.ViewState["PrimaryPositionName"] = value;
            }
        }

        /// <summary>
        /// Fills the interval drop-down; the display column follows the lower-cased culture name,
        /// so "zh-cht" and "en" get their own name columns and every other culture uses FName,
        /// while the value is always the interval FID.
        /// </summary>
        private void BindExmMode()
        {
            this.drpExmMode.DataSource = this.GetIntervalDatasource();
            switch (base.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
            {
                case "zh-cht":
                    this.drpExmMode.DataTextField = "FName_CHT";
                    break;

                case "en":
                    this.drpExmMode.DataTextField = "FName_EN";
                    break;

                default:
                    this.drpExmMode.DataTextField = "FName";
                    break;
            }
            this.drpExmMode.DataValueField = "FID";
            this.drpExmMode.DataBind();
        }

        /// <summary>
        /// Called from OnInit, before postback events fire.
        /// </summary>
        private void InitializeComponent()
        {
            this.drpEmp.SelectedIndexChanged += new EventHandler(this.drpEmp_SelectedIndexChanged);
            this.lbSave.Click += new EventHandler(this.lbSave_Click);
            this.lbPreTime.Click += new EventHandler(this.lbPreTime_Click);
            this.lbNextTime.Click += new EventHandler(this.lbNextTime_Click);
            this.lbStart_date.Click += new EventHandler(this.lbStart_date_Click);
            this.lbImportLastPlan.Click += new EventHandler(this.lbImportLastPlan_Click);
            this.lbImportPlan.Click += new EventHandler(this.lbImportPlan_Click);
            this.lbIssurePlan.Click += new EventHandler(this.lbIssurePlan_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Each request first prepares resources, computes permission codes, loads the current user
        /// and resets lt_script, PeriodStatus and hdFlag1; the employee lookup and binding below
        /// happen only on the first request, because postbacks rely on ViewState and hidden inputs
        /// instead.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(MyPlanManage));
            // The single permission id feeds both rangeCodes and the ValidatePermission check
            // below.
            Guid[] idList = new Guid[] { new Guid("C76DF12A-6892-4559-A394-AF1D8BCD1043") };
            this.rangeCodes = WebUtils.GetPermissionCode(idList);
            this.CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            this.lt_script.Text = "";
            this.PeriodStatus = "1";
            this.hdFlag1.Value = "true";
            this.MyBanner1.text = HRResource.GetResource("计划及执行管理", "009036039914");
            if (!base.IsPostBack)
            {
                int timer = SystemManager.K3Log.LogStart(this);
                // Defaults to "gr" when the session has no group type.
                string currentUserGroupType = "gr";
                if (this.Session["UserGroupType"] != null)
                {
                    currentUserGroupType = this.Session["UserGroupType"].ToString();
                }
                // A failed CheckDog redirects to the error page and stops the load before any
                // permission check or binding.
                try
                {
                    SystemManager.LoginLib.CheckDog(currentUserGroupType);
                }
                catch (Exception exception)
                {
                    RedirectErrorPage(this, exception);
                    return;
                }
                base.ValidatePermission(idList[0]);
                this.BindExmMode();
                string empID = base.Request.QueryString["EmpID"];
                string startDate = base.Request.QueryString["StartDate"];
                Guid id = Guid.Empty;
                // With no EmpID in the query string, the page starts on the logged-in employee.
                if ((empID == null) || (empID == ""))
                {
                    id = new Guid(base.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
                }
                else
                {
                    id = new Guid(empID);
                }
                this.emp = Employee.GetEmployee(id);
                DataTable underling = ProcessManager.GetUnderling(this.emp);
                // An empty underling table locks both drop-downs, emits an alert plus a
                // clear_toolbar() script call, and binds an empty grid layout so the page still
                // renders.
                if (underling.Rows.Count <= 0)
                {
                    this.drpEmp.Enabled = false;
                    this.drpExmMode.Enabled = false;
                    this.lt_script.Text = "alert('" + HRResource.GetResource(" 当前没有员工需要填写我的计划。", "009036039863") + "');clear_toolbar();";
                    this.BindNullObjDatasource();
                }
                else
                {
                    this.hdFlag1.Value = "false";
                    if (underling != null)
                    {
                        this.drpEmp.DataValueField = "EM_ID";
                        this.drpEmp.DataTextField = "Name";
                        this.drpEmp.DataSource = underling;
                        this.drpEmp.DataBind();
                    }
                    else
                    {
                        this.BindNullObjDatasource();
                        return;
                    }
                    if (this.drpEmp.Items.Count == 0)
                    {
                        this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
                        this.BindNullObjDatasource();
                    }
                    else
                    {
                        if (id != Guid.Empty)
                        {
                            // Matches the requested employee case-insensitively against the
                            // drop-down values; if none matches, the default first item stays
                            // selected and CanIssure is not set.
                            for (int j = 0; j < this.drpEmp.Items.Count; j++)
                            {
                                if (this.drpEmp.Items[j].Value.Trim().ToLower() == id.ToString().ToLower())
                                {
                                    this.drpEmp.SelectedIndex = j;
                                    // Passes the same id as both the employee and the authorising
                                    // employee.
                                    if (ProcessManageExecutor.CanIssure(id, id))
                                    {
                                        this.CanIssure = "true";
                                    }
                                    else
                                    {
                                        this.CanIssure = "false";
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            this.BindNullObjDatasource();
                            return;
                        }
                        // On the first request hdCurPeriodID is normally empty, so a default
                        // interval is chosen here before BindPlanData looks up a period from the
                        // date.
                        if (this.hdCurPeriodID.Value == "")
                        {
                            string defultPeriodId = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetDefultPeriodId(id);
                            // Falls back to a fixed interval id when the employee has no default
                            // interval.
                            if (defultPeriodId == "")
                            {
                                defultPeriodId = "BCDB85DC-B784-409B-998B-FBA8B506F9C2";
                            }
                            if (defultPeriodId != "")
                            {
                                for (int i = 0; i < this.drpExmMode.Items.Count; i++)
                                {
                                    // Only the item value is upper-cased, so a match needs
                                    // defultPeriodId to be upper-case too; the fixed fallback
                                    // already is.
                                    if (this.drpExmMode.Items[i].Value.ToUpper() == defultPeriodId)
                                    {
                                        this.drpExmMode.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }
                        }
                        // Default score scale shown until Display reads a MarkType.
                        this.lbMarkType.Text = "100";
                        this.BindPlanData();
                        SystemManager.K3Log.LogEnd(timer, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the labels and the "0"/"1" display flags of the twelve header fields in the
        /// fixed order of showName: printTitle uses slots 0 to 5 (executor and superior details)
        /// and PrintOtherTitle uses slots 6 to 11. The first call asks MyPlanItemSetting and caches
        /// both arrays as comma-joined text in hidden inputs; later calls split that text, so a
        /// label containing a comma would shift every later slot.
        /// </summary>
        private void GetFieldInfo(out string[] arrFieldDefinedName, out string[] arrFieldDisplayStatus)
        {
            Guid tableID = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string tableName = "BACE0C09-769E-4355-AE3F-6A321F7265AB,47207556-AECD-4F28-A04B-073FCC0D0E55,1C21EBB5-6B85-423E-800B-AE80BAB12CA8,236ABC99-4439-4E78-990C-A6E711BB7A15,3A0B0F56-111C-40DD-BF51-73353C7320E6,9C73F2DF-5113-4025-B3C8-628DB400DEC4";
            string showName = "执行人姓名|执行人职员代码|执行人职位|执行人部门|上级姓名|上级职位|计划备注说明|本人完成情况|上级建议|上级评分|本人签字|上级签字";
            string displayStatus = "";
            string fieldNames = "";
            // The label cache and the flag cache are checked separately, so either one can be
            // rebuilt on its own.
            if (this.hdFieldNameCache.Value.Trim() == "")
            {
                arrFieldDefinedName = MyPlanItemSetting.GetItemField(tableID, tableName, showName);
                for (int k = 0; k < arrFieldDefinedName.Length; k++)
                {
                    fieldNames = fieldNames + arrFieldDefinedName[k] + ",";
                }
                // Drops the trailing comma added by the loop; "A,B," becomes "A,B".
                fieldNames = fieldNames.Substring(0, fieldNames.Length - 1);
                this.hdFieldNameCache.Value = fieldNames;
            }
            else
            {
                fieldNames = this.hdFieldNameCache.Value.Trim();
                arrFieldDefinedName = fieldNames.Split(new char[] { ',' });
            }
            if (this.hdDisplayStatus.Value.Trim() == "")
            {
                arrFieldDisplayStatus = MyPlanItemSetting.GetItemFieldDisplay(tableID, tableName, showName);
                for (int i = 0; i < arrFieldDisplayStatus.Length; i++)
                {
                    displayStatus = displayStatus + arrFieldDisplayStatus[i] + ",";
                }
                displayStatus = displayStatus.Substring(0, displayStatus.Length - 1);
                this.hdDisplayStatus.Value = displayStatus;
            }
            else
            {
                displayStatus = this.hdDisplayStatus.Value.Trim();
                arrFieldDisplayStatus = displayStatus.Split(new char[] { ',' });
            }
        }

        /// <summary>
        /// Sets the labels for slots 6 to 11 and copies the signatures and signature dates from the
        /// record, or clears them when record is null. It then hides each control pair whose flag
        /// is "0"; controls are only ever hidden here, never made visible again.
        /// </summary>
        private void PrintOtherTitle(ProcessRecord record)
        {
            string[] fieldNames;
            string[] displayStatus;
            this.GetFieldInfo(out fieldNames, out displayStatus);
            this.lbPlanUp.Text = fieldNames[6] + ":";
            this.lbPlanComplete.Text = fieldNames[7] + ":";
            this.lbMeanUp.Text = fieldNames[8] + ":";
            this.lbMark.Text = fieldNames[9] + ":";
            this.lbSelfSign.Text = fieldNames[10] + ":";
            this.lbSeniorSign.Text = fieldNames[11] + ":";

            if (record != null)
            {
                this.txtSelfSign.Text = record.FSelfSign;
                this.lbSelfSignDate.Text = record.FSelfSignDate;
                this.txtSeniorSign.Text = record.FSeniorSign;
                this.lbSeniorSignDate.Text = record.FSeniorSignDate;
            }
            else
            {
                this.txtSelfSign.Text = "";
                this.lbSelfSignDate.Text = "";
                this.txtSeniorSign.Text = "";
                this.lbSeniorSignDate.Text = "";
            }
            // A flag of "0" hides the field, while any other value leaves its current visibility
            // unchanged.
            if (displayStatus[6] == "0")
            {
                this.lbPlanUp.Visible = false;
                this.tbPlanUp.Visible = false;
            }
            if (displayStatus[7] == "0")
            {
                this.lbPlanComplete.Visible = false;
                this.tbPlanComplete.Visible = false;
            }
            if (displayStatus[8] == "0")
            {
                this.lbMeanUp.Visible = false;
                this.tbMeanUp.Visible = false;
            }
            if ((displayStatus[7] == "1") && (displayStatus[8] == "1"))
            {
                this.PlanCompleteCellWidth = "50%";
            }
            if (displayStatus[9] == "0")
            {
                // The score flag hides the whole score panel rather than a single label.
                this.plMark.Visible = false;
            }
            if (displayStatus[10] == "0")
            {
                this.lbSelfSign.Visible = false;
                this.txtSelfSign.Visible = false;
                this.lbSelfSignDate.Visible = false;
            }
            if (displayStatus[11] == "0")
            {
                this.lbSeniorSign.Visible = false;
                this.txtSeniorSign.Visible = false;
                this.lbSeniorSignDate.Visible = false;
            }
        }

        /// <summary>
        /// With a record, it copies the plan texts into the text boxes and sets the score scale
        /// from MarkType. Without a record, it initialises the plan manager and takes MarkType from
        /// it instead, which needs currentPeriod to be set for the period label.
        /// </summary>
        private new void Display(ProcessRecord record, Employee emp)
        {
            if (record != null)
            {
                this.tbPlanUp.Text = record.TaskContent;
                this.tbPlanComplete.Text = record.Report;
                this.tbMeanUp.Text = record.Remark;
                // A negative mark means no score yet; lbSave_Click stores -1 when the score box is
                // left empty, and that shows here as a blank box.
                if (record.Mark >= 0M)
                {
                    this.tbMarkUp.Text = record.Mark.ToString();
                }
                else
                {
                    this.tbMarkUp.Text = "";
                }
                try
                {
                    // A MarkType that does not parse, such as "" or null, shows the default scale
                    // "100".
                    this.lbMarkType.Text = decimal.Parse(record.MarkType).ToString();
                }
                catch (Exception)
                {
                    this.lbMarkType.Text = "100";
                }
                Solution solutionByProcess;
                Employee employee = new Employee(new Guid(this.drpEmp.SelectedItem.Value));
                if (employee != null)
                {
                    // Looks for a solution on the primary position first, then tries each
                    // part-time position and stops at the first one found.
                    solutionByProcess = Solution.GetSolutionByProcess(employee.ID, employee.PrimaryPosition.ID, DateTime.Now);
                    if (solutionByProcess == null)
                    {
                        foreach (Position position in employee.PartTimePositions)
                        {
                            solutionByProcess = Solution.GetSolutionByProcess(employee.ID, position.ID, DateTime.Now);
                            if (solutionByProcess != null)
                            {
                                break;
                            }
                        }
                    }
                }
                this.drpExmMode.Enabled = false;
                this.printTitle(emp);
                this.PrintOtherTitle(record);
                try
                {
                    this.SolutionMarkScore = decimal.Parse(record.MarkType);
                }
                catch (Exception)
                {
                    this.SolutionMarkScore = 100M;
                }
            }
            else
            {
                this.mypaln.Initial(emp, this.CurrentUser);
                this.drpExmMode.Enabled = false;
                this.printTitle(emp);

                // The label uses the selected interval and currentPeriod's dates, so currentPeriod
                // must not be null on this path.
                this.timeChange(this.drpExmMode.SelectedItem.Value, this.currentPeriod.FStartTime, this.currentPeriod.FEndTime);

                try
                {
                    this.lbMarkType.Text = decimal.Parse(this.mypaln.MarkType).ToString();
                }
                catch (Exception)
                {
                    this.lbMarkType.Text = "100";
                }
                try
                {
                    this.SolutionMarkScore = decimal.Parse(this.mypaln.MarkType);
                }
                catch (Exception)
                {
                    this.SolutionMarkScore = 100M;
                }
                this.ClearDisplay();
            }
        }

        /// <summary>
        /// Builds the "cannot be empty" message for the fields FItemName, FObjectiveCode,
        /// FObjectiveContent and FObjectiveComment, using their defined names joined by the
        /// localized "or" word. For example, sysNames "FItemName|FOther|FObjectiveCode" with
        /// definedNames "A|B|C" gives "[A]&lt;or&gt;[C]". Indexing walks definedNames, so sysNames
        /// needs at least as many entries.
        /// </summary>
        private void GetFieldNameBySysName(string definedNames, string sysNames)
        {
            string[] sysNameArray;
            string[] definedNameArray;
            string message;
            int i;
            string fieldName = "";
            sysNameArray = sysNames.Split(new char[] { '|' });
            definedNameArray = definedNames.Split(new char[] { '|' });
            fieldName = "";
            message = "";
            for (i = 0; i < definedNameArray.Length; i++)
            {
                fieldName = "";
                switch (sysNameArray[i].ToUpper())
                {
                    case "FITEMNAME":
                    case "FOBJECTIVECODE":
                    case "FOBJECTIVECONTENT":
                    case "FOBJECTIVECOMMENT":
                        fieldName = definedNameArray[i];
                        break;
                }
                // The separator is added only between two matched names, so there is never a
                // leading or trailing "or".
                if ((message != "") && (fieldName != ""))
                {
                    message = message + HRResource.GetResource("或", "009036039958");
                }
                if (fieldName != "")
                {
                    message = message + "[" + fieldName + "]";
                }
            }
            this.hdMessage1.Value = string.Format(HRResource.GetResource("{0}的内容不能为空，需要填写后才能保存！", "009036050496"), message);
        }

        /// <summary>
        /// Configures the work-item grid and fills it with the rows of the current plan. The
        /// pipe-separated header, field, cell-type and width lists are each prefixed with the same
        /// nine columns (eight hidden id and status columns plus a checkbox), so every list has the
        /// same count and position i describes the same column in all four.
        /// </summary>
        private void BindObjDatasource()
        {
            this.KDSpread1.ExtentX = 10;
            this.KDSpread1.ExtentY = 0x55;
            this.KDSpread1.RowHeight = 30;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove=true;
            this.KDSpread1.CtrlID = "KDSpread1";
            Guid tableID = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string tableName = "HM_EM_WorkItem";
            string defNames = "";
            string sNames = "";
            string showName = "";
            string showStatus = "";
            string[] fieldCodes;
            string cellType = "";
            MyPlanItemSetting.GetAllItemField(tableID, tableName, ref defNames, ref sNames, ref showStatus);
            this.GetFieldNameBySysName(defNames, sNames);
            this.WorkItemFieldCode = sNames;
            // The defined names get headers for the nine prefix columns; the ninth is the
            // localized "selected" caption.
            defNames = "ID|PlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|" + HRResource.GetResource("选中", "009036039933") + "|" + defNames;
            // Id columns are swapped for their name columns so the grid shows names. For example
            // "FItemName|FExecutorID" becomes "FItemName|FExecutorName".
            showName = sNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            sNames = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected|" + sNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            fieldCodes = showName.Split(new char[] { '|' });
            showName = "";
            // Maps each field code to a cell type: "ItemCategory" becomes "ItemCategory=ComboBox"
            // and "FPlanStartTime" becomes "FPlanStartTime=Date", while unlisted codes keep plain
            // text cells.
            for (int i = 0; i < fieldCodes.Length; i++)
            {
                switch (fieldCodes[i].Trim())
                {
                    case "ItemCategory":
                        cellType = "ItemCategory=ComboBox";
                        break;

                    case "FWorkProgress":
                        cellType = "FWorkProgress=ComboBox";
                        break;

                    case "FWorkProgressPer":
                        cellType = "FWorkProgressPer=Float";
                        break;

                    case "FPlanStartTime":
                        cellType = "FPlanStartTime=Date";
                        break;

                    case "FPlanEndTime":
                        cellType = "FPlanEndTime=Date";
                        break;

                    case "FRealStartTime":
                        cellType = "FRealStartTime=Date";
                        break;

                    case "FRealEndTime":
                        cellType = "FRealEndTime=Date";
                        break;

                    case "FPlanUseHours":
                        cellType = "FPlanUseHours=Float";
                        break;

                    case "FRealUseHours":
                        cellType = "FRealUseHours=Float";
                        break;

                    default:
                        cellType = fieldCodes[i].Trim();
                        break;
                }
                showName = showName + cellType + "|";
            }
            // Removes the trailing pipe; an empty field list would make this Substring call throw.
            showName = showName.Substring(0, showName.Length - 1);
            showName = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected=CheckBox|" + showName;
            // Eight prefix columns get width 0, so they are present but hidden, and the checkbox
            // gets width 5; the configured widths follow after them.
            showStatus = "0|0|0|0|0|0|0|0|5|" + showStatus;
            this.KDSpread1.HeaderText = defNames;
            this.KDSpread1.FieldText = sNames;
            this.KDSpread1.CellTypes = showName;
            this.KDSpread1.ColsWidth = showStatus;
            // The combo sources are passed as "ItemCategory=<xml>^FWorkProgress=<xml>"; building
            // them also refreshes the ItemCategory and WorkProgress properties.
            string comboBoxDataSourceStr = "ItemCategory=" + this.Init_DDLCompare() + "^FWorkProgress=" + this.Init_DDLScheduleState();
            this.KDSpread1.ComboBoxDataSource_Str = comboBoxDataSourceStr;
            // Reads rows through planid, which BindPlanData sets just before calling this method.
            this.KDSpread1.DataSource = this.GetWorkItemDatasource();
        }

        /// <summary>
        /// Builds the same grid layout as BindObjDatasource but binds an empty DataTable. It is
        /// used whenever there is no plan, period or employee to show, so headers, combos and the
        /// required-field message stay in place.
        /// </summary>
        private void BindNullObjDatasource()
        {
            this.KDSpread1.ExtentX = 10;
            this.KDSpread1.ExtentY = 0x55;
            this.KDSpread1.RowHeight = 30;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            Guid tableID = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string tableName = "HM_EM_WorkItem";
            string defNames = "";
            string sNames = "";
            string showName = "";
            string showStatus = "";
            string[] fieldCodes;
            string cellType = "";
            MyPlanItemSetting.GetAllItemField(tableID, tableName, ref defNames, ref sNames, ref showStatus);
            this.GetFieldNameBySysName(defNames, sNames);
            this.WorkItemFieldCode = sNames;
            defNames = "ID|PlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|" + HRResource.GetResource("选中", "009036039933") + "|" + defNames;
            showName = sNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            sNames = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected|" + sNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            fieldCodes = showName.Split(new char[] { '|' });
            showName = "";
            for (int i = 0; i < fieldCodes.Length; i++)
            {
                switch (fieldCodes[i].Trim())
                {
                    case "ItemCategory":
                        cellType = "ItemCategory=ComboBox";
                        break;

                    case "FWorkProgress":
                        cellType = "FWorkProgress=ComboBox";
                        break;

                    case "FWorkProgressPer":
                        cellType = "FWorkProgressPer=Float";
                        break;

                    case "FPlanStartTime":
                        cellType = "FPlanStartTime=Date";
                        break;

                    case "FPlanEndTime":
                        cellType = "FPlanEndTime=Date";
                        break;

                    case "FRealStartTime":
                        cellType = "FRealStartTime=Date";
                        break;

                    // FIssueTime gets a Date cell here, a case that BindObjDatasource's switch
                    // does not list.
                    case "FIssueTime":
                        cellType = "FIssueTime=Date";
                        break;

                    case "FRealEndTime":
                        cellType = "FRealEndTime=Date";
                        break;

                    case "FPlanUseHours":
                        cellType = "FPlanUseHours=Float";
                        break;

                    case "FRealUseHours":
                        cellType = "FRealUseHours=Float";
                        break;

                    default:
                        cellType = fieldCodes[i].Trim();
                        break;
                }
                showName = showName + cellType + "|";
            }
            showName = showName.Substring(0, showName.Length - 1);
            showName = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected=CheckBox|" + showName;
            showStatus = "0|0|0|0|0|0|0|0|5|" + showStatus;
            this.KDSpread1.HeaderText = defNames;
            this.KDSpread1.FieldText = sNames;
            this.KDSpread1.CellTypes = showName;
            this.KDSpread1.ColsWidth = showStatus;
            string comboBoxDataSourceStr = "ItemCategory=" + this.Init_DDLCompare() + "^FWorkProgress=" + this.Init_DDLScheduleState();
            this.KDSpread1.ComboBoxDataSource_Str = comboBoxDataSourceStr;
            this.KDSpread1.DataSource = new DataTable();
        }

        /// <summary>
        /// Loads one public code list, stores its "code,name" pairs in ItemCategory, and returns
        /// the combo XML built from the name column for the culture. base.CultureName is compared
        /// as is, without lower-casing, unlike BindExmMode.
        /// </summary>
        private string Init_DDLCompare()
        {
            DataTable basePublicCodeList = BasePublicCode.GetBasePublicCodeList(new Guid("9CACED83-986B-46C0-BD1F-B804DE4AD7B4"));
            string comboXml = "";
            this.ItemCategory = this.GetListType(basePublicCodeList);
            switch (base.CultureName)
            {
                case "zh-cht":
                    comboXml = KDSpread.GetXMLByComboxData(basePublicCodeList, "FName_CHT", "CodeId");
                    break;

                case "en":
                    comboXml = KDSpread.GetXMLByComboxData(basePublicCodeList, "FName_EN", "CodeId");
                    break;

                default:
                    comboXml = KDSpread.GetXMLByComboxData(basePublicCodeList, "FName", "CodeId");
                    break;
            }
            return comboXml;
        }

        /// <summary>
        /// Same as Init_DDLCompare, but for another public code list; it stores its pairs in
        /// WorkProgress.
        /// </summary>
        private string Init_DDLScheduleState()
        {
            DataTable basePublicCodeList = BasePublicCode.GetBasePublicCodeList(new Guid("BC6D1B2E-BA7A-4752-ACC5-A343DA2AD4A8"));
            string comboXml = "";
            this.WorkProgress = this.GetListType(basePublicCodeList);
            switch (base.CultureName)
            {
                case "zh-cht":
                    comboXml = KDSpread.GetXMLByComboxData(basePublicCodeList, "FName_CHT", "CodeId");
                    break;

                case "en":
                    comboXml = KDSpread.GetXMLByComboxData(basePublicCodeList, "FName_EN", "CodeId");
                    break;

                default:
                    comboXml = KDSpread.GetXMLByComboxData(basePublicCodeList, "FName", "CodeId");
                    break;
            }
            return comboXml;
        }

        /// <summary>
        /// Joins rows as "CodeId,Name|CodeId,Name" using the name column for the culture; an empty
        /// table returns "". For example, rows (1, "A") and (2, "B") give "1,A|2,B".
        /// </summary>
        private string GetListType(DataTable dt)
        {
            string listTypes = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                switch (base.CultureName)
                {
                    case "zh-cht":
                        listTypes = listTypes + dt.Rows[i]["CodeId"].ToString() + "," + dt.Rows[i]["FName_CHT"].ToString() + "|";
                        break;

                    case "en":
                        listTypes = listTypes + dt.Rows[i]["CodeId"].ToString() + "," + dt.Rows[i]["FName_EN"].ToString() + "|";
                        break;

                    default:
                        listTypes = listTypes + dt.Rows[i]["CodeId"].ToString() + "," + dt.Rows[i]["FName"].ToString() + "|";
                        break;
                }
            }
            if (listTypes != "")
            {
                listTypes = listTypes.Substring(0, listTypes.Length - 1);
            }
            return listTypes;
        }

        /// <summary>
        /// Returns the work items of the plan in planid; with planid still Guid.Empty it asks for
        /// the plan with that empty id.
        /// </summary>
        protected DataTable GetWorkItemDatasource()
        {
            return WorkItem.GetWorkItemByPlanID(this.planid);
        }

        protected DataTable GetIntervalDatasource()
        {
            return Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllInterval();
        }

        /// <summary>
        /// Only rebinds: the period shown afterwards is the one hdCurPeriodID carries when the
        /// postback arrives.
        /// </summary>
        private void lbPreTime_Click(object sender, EventArgs e)
        {
            if (this.drpEmp.Items.Count == 0)
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                this.BindPlanData();
            }
        }

        /// <summary>
        /// Same as lbPreTime_Click: the next period is whatever id hdCurPeriodID holds on postback.
        /// </summary>
        private void lbNextTime_Click(object sender, EventArgs e)
        {
            if (this.drpEmp.Items.Count == 0)
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                this.BindPlanData();
            }
        }

        /// <summary>
        /// Clearing hdCurPeriodID makes BindPlanData look up the period from hdCurDate and the
        /// interval. Because firtdisplaymess is then false, the alerts are suppressed and an
        /// unopened period (FState 0) falls through to the normal branch and is shown.
        /// </summary>
        private void lbStart_date_Click(object sender, EventArgs e)
        {
            if (this.drpEmp.Items.Count == 0)
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                this.hdCurPeriodID.Value = "";
                this.firtdisplaymess = false;
                this.BindPlanData();
            }
        }

        /// <summary>
        /// Copies the previous period's plan into the current period for the logged-in employee,
        /// not for the employee selected in the drop-down. Any exception, including an unparsable
        /// hdCurPeriodID, ends in the generic failure alert.
        /// </summary>
        private void lbImportLastPlan_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.hdPerPeriodID.Value != "")
                {
                    Guid lastPeriodId = new Guid(this.hdPerPeriodID.Value);
                    Guid fexecutorId = new Guid(base.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
                    // Importing runs only when the previous period really has a plan; otherwise
                    // the "previous plan is empty" alert is shown.
                    if (WorkItem.HasLastPlan(lastPeriodId, fexecutorId))
                    {
                        Guid fperiodId = new Guid(this.hdCurPeriodID.Value);
                        WorkItem.ImportLastPlan(fperiodId, lastPeriodId, fexecutorId);
                        this.BindPlanData();
                        this.lt_script.Text = "alert('" + HRResource.GetResource("引入上期计划成功！", "009036039962") + "');";
                    }
                    else
                    {
                        this.lt_script.Text = "alert('" + HRResource.GetResource("上期计划为空，引入失败！", "009036039965") + "');";
                    }
                }
                else
                {
                    this.lt_script.Text = "alert('" + HRResource.GetResource("上期计划为空，引入失败！", "009036039965") + "');";
                    return;
                }
            }
            catch
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource("引入上期计划失败！", "009036039941") + "');";
                return;
            }
        }

        /// <summary>
        /// Imports the work items listed in hdOtherWorkItemIds into the current period for the
        /// logged-in employee, then rebinds; any exception gives the failure alert and skips the
        /// rebind.
        /// </summary>
        private void lbImportPlan_Click(object sender, EventArgs e)
        {
            try
            {
                string otheritemids = this.hdOtherWorkItemIds.Value;
                Guid fperiodId = new Guid(this.hdCurPeriodID.Value);
                Guid fexecutorId = new Guid(base.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
                WorkItem.ImportPlan(otheritemids, fperiodId, fexecutorId);
                this.BindPlanData();
                this.lt_script.Text = "alert('" + HRResource.GetResource("引用计划成功！", "009036039963") + "');";
            }
            catch
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource("引用计划失败！", "009036039942") + "');";
                return;
            }
        }

        /// <summary>
        /// Runs in two stages. Issuing or revoking must succeed first; if it throws, only the
        /// failure text for the chosen type is shown. After that, notifying and rebinding run, and
        /// a failure there keeps the success text and adds a send-failure note.
        /// </summary>
        private void lbIssurePlan_Click(object sender, EventArgs e)
        {
            string failMessage = "";
            string successMessage = "";
            try
            {
                Guid issuerId = Guid.Empty;
                string otheritemids = this.hdOtherWorkItemIds.Value;
                string issureType = this.hdIssureType.Value;
                // Type "1" issues with the logged-in employee as issuer; any other type revokes
                // and passes Guid.Empty as the issuer.
                if (issureType == "1")
                {
                    issuerId = new Guid(base.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
                    failMessage = HRResource.GetResource("下达计划失败！", "009036039944");
                    successMessage = HRResource.GetResource("下达计划成功！", "009036039966");
                }
                else
                {
                    failMessage = HRResource.GetResource("撤销下达计划失败！", "009036039945");
                    successMessage = HRResource.GetResource("撤销下达计划成功！", "009036039968");
                }
                WorkItem.IssurePlan(otheritemids, issuerId);
            }
            catch
            {
                this.lt_script.Text = "alert('" + failMessage + "');";
                return;
            }
            try
            {
                // The send-success text is appended before SendMessage runs, and BindPlanData runs
                // only if SendMessage returned without an exception.
                successMessage = successMessage + "  " + HRResource.GetResource("发送消息成功！", "009036039967");
                this.SendMessage();
                this.BindPlanData();
                this.lt_script.Text = "alert('" + successMessage + "');";
            }
            catch
            {
                successMessage = successMessage + "  " + HRResource.GetResource("发送消息失败", "009036039953");
                this.lt_script.Text = "alert('" + successMessage + "');";
            }
        }

        /// <summary>
        /// Notifies the selected employee's user about an issue or a revoke. The subject is built
        /// from the title name and the period label, and the body comes from
        /// WorkItem.BuildOutPutTableForMessage. The recipient's existing messages are searched
        /// first; a match is updated in place, so the recipient keeps one message per kind instead
        /// of getting a new one each time.
        /// </summary>
        private void SendMessage()
        {
            string issureType = this.hdIssureType.Value;
            Employee employee = new Employee(new Guid(this.drpEmp.SelectedItem.Value));
            Guid userID = employee.userID;
            string subject = "";
            string body = "";
            // hdCurrentPlanId must hold a plan id here; BindPlanData sets it to "" when no plan
            // exists, and then this Guid parse throws, which lbIssurePlan_Click reports as a send
            // failure.
            Guid fplanId = new Guid(this.hdCurrentPlanId.Value.Trim());
            Guid fexecutorId = new Guid(this.drpEmp.SelectedItem.Value);
            if (issureType == "1")
            {
                subject = HRResource.GetResource("您在{0}中有计划被下达", "009036039951");
                subject = string.Format(subject, this.lbTitleExecutorName.Text + this.lbPeriod1.Text);
                body = WorkItem.BuildOutPutTableForMessage(fplanId, fexecutorId, issureType);
            }
            else
            {
                subject = HRResource.GetResource("您在{0}中有计划被撤销下达", "009036039952");
                subject = string.Format(subject, this.lbTitleExecutorName.Text + this.lbPeriod1.Text);
                body = WorkItem.BuildOutPutTableForMessage(fplanId, fexecutorId, issureType);
            }
            DataTable message = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.GetMessage(userID, 0, LoginSystemEnum.MyPlan);
            bool found = false;
            string revokedText = HRResource.GetResource("被撤销下达", "009036039959");
            string issuedText = HRResource.GetResource("被下达", "009036039960");
            Guid id = Guid.Empty;
            for (int i = 0; i < message.Rows.Count; i++)
            {
                string messageSubject = message.Rows[i]["Subject"].ToString();
                // Revokes look for a subject containing the "revoked" text and issues look for one
                // containing the "issued" text; the first matching row wins.
                if ((((issureType == "0") && (messageSubject.IndexOf(revokedText.Trim()) >= 0)) && (messageSubject.Trim() == messageSubject)) || (((issureType == "1") && (messageSubject.IndexOf(issuedText.Trim()) >= 0)) && (messageSubject.Trim() == messageSubject.Trim())))
                {
                    found = true;
                    id = (Guid)message.Rows[i]["ID"];
                    break;
                }
            }
            // Sent with Guid.Empty as the sender.
            Guid sender = Guid.Empty;
            if (!found)
            {
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendHaveBodyMessageForSingle(userID, sender, subject, body);
            }
            else
            {
                WorkItem.updateMessage(id, subject, body);
            }
        }

        /// <summary>
        /// Switches the page to another employee. It clears the current period and sets hdCurDate
        /// to today, so the period is looked up afresh, then recomputes the issuer flags and
        /// Status, chooses that employee's default interval and rebinds.
        /// </summary>
        private void drpEmp_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.hdCurPeriodID.Value = "";
            if (this.drpEmp.Items.Count == 0)
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                this.hdCurDate.Value = DateTime.Now.ToShortDateString();
                this.emp = Employee.GetEmployee(new Guid(this.drpEmp.SelectedValue));
                Employee employee = Employee.GetEmployee(new Guid(base.ConnectionInfo.EmployeeOrgInfo.EmployeeID));
                // findUpPName on the logged-in employee: IsViewIssurer is "true" only when the
                // view permission is on and the logged-in employee's superior name (element 1)
                // equals the selected employee's text.
                string[] upPName = this.mypaln.findUpPName(employee);
                if (PlanIssurerSetting.GetViewHighupPermission() && (upPName[1].Trim() == this.drpEmp.SelectedItem.Text.Trim()))
                {
                    this.IsViewIssurer = "true";
                }
                else
                {
                    this.IsViewIssurer = "false";
                }
                Guid employeeId = new Guid(this.drpEmp.SelectedValue);
                Guid authEmployeeId = new Guid(base.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
                // Checks issuing rights of the logged-in employee over the selected one, unlike
                // Page_Load, which passes the same id twice.
                if (ProcessManageExecutor.CanIssure(employeeId, authEmployeeId))
                {
                    this.CanIssure = "true";
                }
                else
                {
                    this.CanIssure = "false";
                }
                this.printTitle(this.emp);
                string defultPeriodId = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetDefultPeriodId(new Guid(this.drpEmp.SelectedItem.Value));
                // The same fixed-interval fallback and upper-case match as in Page_Load.
                if (defultPeriodId == "")
                {
                    defultPeriodId = "BCDB85DC-B784-409B-998B-FBA8B506F9C2";
                }
                if (defultPeriodId != "")
                {
                    for (int i = 0; i < this.drpExmMode.Items.Count; i++)
                    {
                        if (this.drpExmMode.Items[i].Value.ToUpper() == defultPeriodId)
                        {
                            this.drpExmMode.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (this.CurrentUser.ID == this.emp.userID)
                {
                    this.Status = "self";
                }
                else
                {
                    this.Status = "other";
                }
                this.BindPlanData();
            }
        }

        /// <summary>
        /// Central refresh. It resolves the current period, then takes one of three branches: no
        /// period, an unopened period on first display, or a usable period. In the usable branch it
        /// loads the plan record and binds the grid. Every handler ends by calling it, so the
        /// hidden period, date and plan ids it writes are what the next postback works from.
        /// </summary>
        private void BindPlanData()
        {
            // Reads the employee from the drop-down, which must have a selected item.
            Employee emp = Employee.GetEmployee(new Guid(this.drpEmp.SelectedItem.Value));
            if (emp != null)
            {
                this.printTitle(emp);
            }
            if (this.CurrentUser.ID == emp.userID)
            {
                this.Status = "self";
            }
            else
            {
                this.Status = "other";
            }
            // With no period id, it first looks up the period of the selected interval that covers
            // hdCurDate, then any period covering that date; when the second lookup finds one, the
            // drop-down switches to that period's interval.
            if (this.hdCurPeriodID.Value == "")
            {
                if (this.hdCurDate.Value == "")
                {
                    this.hdCurDate.Value = DateTime.Today.ToShortDateString();
                }
                this.currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(new Guid(this.drpExmMode.SelectedValue), DateTime.Parse(this.hdCurDate.Value));
                if (this.currentPeriod != null)
                {
                    this.hdCurPeriodID.Value = this.currentPeriod.FID.ToString();
                }
                else
                {
                    this.currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(DateTime.Parse(this.hdCurDate.Value));
                    if (this.currentPeriod != null)
                    {
                        this.hdCurPeriodID.Value = this.currentPeriod.FID.ToString();
                        string intervalId = this.currentPeriod.FWeekPlanInterval.ToString().ToUpper();
                        if (intervalId != "")
                        {
                            for (int j = 0; j < this.drpExmMode.Items.Count; j++)
                            {
                                if (this.drpExmMode.Items[j].Value.ToUpper() == intervalId)
                                {
                                    this.drpExmMode.SelectedIndex = j;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        this.hdCurPeriodID.Value = "";
                    }
                }
            }
            else
            {
                // With a period id, the period is loaded directly and the interval drop-down is
                // synced to it.
                this.currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(new Guid(this.hdCurPeriodID.Value));
                string intervalId = this.currentPeriod.FWeekPlanInterval.ToString().ToUpper();
                if (intervalId != "")
                {
                    for (int i = 0; i < this.drpExmMode.Items.Count; i++)
                    {
                        if (this.drpExmMode.Items[i].Value.ToUpper() == intervalId)
                        {
                            this.drpExmMode.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            // No period: the labels and text boxes are cleared and an empty grid is bound; the
            // alert is shown only on first display.
            if (this.currentPeriod == null)
            {
                this.PeriodStatus = "0";
                this.drpExmMode.Enabled = false;
                this.lbPeriod1.Text = "";
                this.nullPeriod = false;
                this.PrintOtherTitle(null);
                this.BindNullObjDatasource();
                if (this.firtdisplaymess)
                {
                    this.lt_script.Text = "alert('" + HRResource.GetResource("可供填写计划的过程期间系统管理员还未设置，或者已经启用的过程管理期间的起止日期不是当前日期，如需要请联系相关负责人设置并启用所需的过程管理期间。", "009036039884") + "');";
                }
                this.firtdisplaymess = false;
                this.hdFlag1.Value = "true";
                this.tbPlanUp.Text = "";
                this.tbPlanComplete.Text = "";
                this.tbMeanUp.Text = "";
                this.tbMarkUp.Text = "";
            }
            else if ((this.currentPeriod.FState == 0) && this.firtdisplaymess)
            {
                this.drpExmMode.Enabled = false;
                this.PeriodStatus = "0";
                this.BindNullObjDatasource();
                this.hdCurDate.Value = this.currentPeriod.FStartTime.ToShortDateString();
                this.timeChange(this.drpExmMode.SelectedItem.Value, this.currentPeriod.FStartTime, this.currentPeriod.FEndTime);
                if (this.firtdisplaymess)
                {
                    string message = HRResource.GetResource("系统管理员还没有将过程管理期间〔{0} ~ {1}〕设置为“启用”状态，所以还不能填写，如需要请联系相关负责人“启用”所需的过程管理期间。", "009036039879");
                    message = string.Format(message, this.currentPeriod.FStartTime.ToShortDateString(), this.currentPeriod.FEndTime.ToShortDateString());
                    this.lt_script.Text = "alert('" + message + "');";
                }
                this.firtdisplaymess = false;
                this.hdFlag1.Value = "true";
            }
            else
            {
                this.hdCurDate.Value = this.currentPeriod.FStartTime.ToShortDateString();
                this.hdCurDateEnd.Value = this.currentPeriod.FEndTime.ToShortDateString();
                // IsWritePlan 0 only turns off isAllowWrit; the record still loads below.
                if (this.currentPeriod.IsWritePlan == 0)
                {
                    this.isAllowWrit = false;
                }
                this.timeChange(this.drpExmMode.SelectedItem.Value, this.currentPeriod.FStartTime, this.currentPeriod.FEndTime);
                this.myplanperiod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByIntervalID(new Guid(this.drpExmMode.SelectedValue));
                // Finds the current period in its interval's list to set the neighbour ids. For
                // example, with periods P1, P2 and P3 and current P2, hdPerPeriodID becomes P1 and
                // hdNextPeriodID becomes P3; with current P1, hdPerPeriodID becomes "".
                for (int i = 0; i < this.myplanperiod.Rows.Count; i++)
                {
                    if (this.myplanperiod.Rows[i]["FID"].ToString().ToLower() == this.hdCurPeriodID.Value.ToLower())
                    {
                        // hdCurDate is overwritten again with the row's FStartTime text, which is
                        // the DataRow's string form rather than a short date.
                        this.hdCurDate.Value = this.myplanperiod.Rows[i]["FStartTime"].ToString();
                        this.beginTime.Value = this.myplanperiod.Rows[i]["FStartTime"].ToString();
                        this.endTime.Value = this.myplanperiod.Rows[i]["FEndTime"].ToString();
                        if (i > 0)
                        {
                            this.hdPerPeriodID.Value = this.myplanperiod.Rows[i - 1]["FID"].ToString();
                        }
                        if (i == 0)
                        {
                            this.hdPerPeriodID.Value = "";
                        }
                        if (i < (this.myplanperiod.Rows.Count - 1))
                        {
                            this.hdNextPeriodID.Value = this.myplanperiod.Rows[i + 1]["FID"].ToString();
                        }
                        if (i == (this.myplanperiod.Rows.Count - 1))
                        {
                            this.hdNextPeriodID.Value = "";
                        }
                        break;
                    }
                }
                // Initial must run before FindPlanRecord.
                this.mypaln.Initial(emp, this.CurrentUser);
                this.planrecord = this.mypaln.FindPlanRecord(new Guid(this.hdCurPeriodID.Value));
                if (this.planrecord != null)
                {
                    // planid and hdCurrentPlanId are set before BindObjDatasource, because the
                    // grid reads its rows through planid and SendMessage reads the hidden id.
                    this.planid = this.planrecord.RecordID;
                    this.hdCurrentPlanId.Value = this.planid.ToString();
                    this.ClearDisplay();
                    this.Display(this.planrecord, emp);
                    this.hdFlag1.Value = "true";
                    this.BindObjDatasource();
                }
                else
                {
                    this.hdCurrentPlanId.Value = "";
                    this.ClearDisplay();
                    this.firtdisplaymess = false;
                    this.BindNullObjDatasource();
                    this.hdFlag1.Value = "true";
                }
                // Runs after Display in both branches, so the sign fields and visibility match
                // this record, or are cleared when there is none.
                this.PrintOtherTitle(this.planrecord);
            }
        }

        /// <summary>
        /// Writes the period label from the interval id: fixed ids give a year, half-year, quarter,
        /// month or single-date label, and any other id shows the start and end dates. The ids are
        /// compared case-sensitively in lower case, so an interval value that differs only in case
        /// gets the date-range label.
        /// </summary>
        protected void timeChange(string Frequency, DateTime curDate, DateTime endDate)
        {
            switch (Frequency)
            {
                case "f0cb9a2b-5ff9-4d78-8c25-9ef22486831f":
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度]", "009036054004"), curDate.Year);
                    return;

                case "6bb37a02-57be-4c77-b989-9fae0e881deb":
                    // Months 1 to 6 are the first half-year and 7 to 12 the second; a 2024-07-01
                    // start gives the second-half label for 2024.
                    if (curDate.Month <= 6)
                    {
                        this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}上半年]", "009036054005"), curDate.Year);
                        return;
                    }
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}下半年]", "009036054006"), curDate.Year);
                    return;

                case "77558aaf-7534-4cde-a5d5-5e19654770bd":
                    this.TimeOfQuarter(curDate);
                    return;

                case "35f0a41e-4c74-419e-81a2-aa5d674653c3":
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年{1}月]", "009036054007"), curDate.Year, curDate.Month);
                    return;

                case "d0b1548b-9a49-4cb2-baf4-98497932780b":
                    this.lbPeriod1.Text = string.Format("[{0}]", curDate.ToShortDateString());
                    return;
            }
            this.lbPeriod1.Text = string.Format("[{0}--{1}]", curDate.ToShortDateString(), endDate.ToShortDateString());
        }

        /// <summary>
        /// Picks the quarter label from the start month, three months per quarter, so March gives
        /// the first quarter and October the fourth; a DateTime month is always 1 to 12.
        /// </summary>
        protected void TimeOfQuarter(DateTime curDate)
        {
            switch (curDate.Month)
            {
                case 1:
                case 2:
                case 3:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第一季度]", "009036054000"), curDate.Year);
                    return;

                case 4:
                case 5:
                case 6:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第二季度]", "009036054001"), curDate.Year);
                    return;

                case 7:
                case 8:
                case 9:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第三季度]", "009036054002"), curDate.Year);
                    return;

                case 10:
                case 11:
                case 12:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第四季度]", "009036054003"), curDate.Year);
                    return;
            }
            this.lbPeriod1.Text = "Unknown";
        }

        /// <summary>
        /// Writes to the first empty slot from 1 to 5, leaving slot 0 for the executor title. For
        /// example, slots ["t","a","",...] put the value in slot 2. If all five were full, index
        /// would reach 6 past the end of the six-slot list; printTitle makes at most five calls.
        /// </summary>
        protected void fillHtmlOutPut(string inputValue)
        {
            int index = 1;
            for (index = 1; index <= 5; index++)
            {
                if (this.HtmlOutPut[index].ToString() == "")
                {
                    break;
                }
            }
            this.HtmlOutPut[index] = inputValue;
        }

        /// <summary>
        /// Sets the executor label and rebuilds HtmlOutPut: slot 0 holds the executor title, and
        /// each shown detail field (code, position, department, superior name, superior position)
        /// fills the next free slot. Hidden fields therefore leave no gap. printTitle also
        /// refreshes hdHighUpName and displayMore from findUpPName.
        /// </summary>
        protected void printTitle(Employee emp)
        {
            string[] fieldNames;
            string[] displayStatus;
            this.GetFieldInfo(out fieldNames, out displayStatus);
            this.lbExecutorName.Text = fieldNames[0] + ":";
            if (displayStatus[0] == "0")
            {
                this.lbExecutorName.Visible = false;
                this.drpEmp.Visible = false;
            }
            // Assigning stores the new list in ViewState first, so the Add calls and the slot
            // writes below change the stored list.
            this.HtmlOutPut = new ArrayList(6);
            for (int i = 0; i < 6; i++)
            {
                this.HtmlOutPut.Add("");
            }
            this.HtmlOutPut[0] = fieldNames[0] + ":" + this.drpEmp.SelectedItem.Text;
            if (displayStatus[1] == "1")
            {
                this.fillHtmlOutPut(fieldNames[1] + ": " + emp.Code);
            }
            if (displayStatus[2] == "1")
            {
                this.PrimaryPositionName = ProcessManager.GetPrimaryPositionName(emp.ID);
                this.fillHtmlOutPut(fieldNames[2] + ": " + this.PrimaryPositionName);
            }
            if (displayStatus[3] == "1")
            {
                string departmentName = "";
                // Any failure reading the department name leaves it blank instead of stopping the
                // title.
                try
                {
                    departmentName = ((OrganizationalUnit)emp.Department).Name;
                }
                catch
                {
                }
                this.fillHtmlOutPut(fieldNames[3] + ": " + departmentName);
            }
            // As used here, element 0 is the superior's position, element 1 the superior's name,
            // and element 2 the "more" flag.
            string[] superiorInfo = this.mypaln.findUpPName(emp);
            this.displayMore = superiorInfo[2];
            this.hdHighUpName.Value = superiorInfo[1];
            if (displayStatus[4] == "1")
            {
                string superiorText = fieldNames[4] + ": " + superiorInfo[1];
                if (this.displayMore == "1")
                {
                    // The ellipsis calls the client function GoToUpPostionList() when displayMore
                    // is "1".
                    superiorText = superiorText + " <font style='CURSOR: hand' color=blue onclick='GoToUpPostionList();'>...</font> ";
                }
                this.fillHtmlOutPut(superiorText);
            }
            if (displayStatus[5] == "1")
            {
                this.fillHtmlOutPut(fieldNames[5] + ": " + superiorInfo[0]);
            }
            if (this.drpEmp.SelectedIndex >= 0)
            {
                this.lbTitleExecutorName.Text = this.drpEmp.SelectedItem.Text;
            }
        }

        /// <summary>
        /// Clears only the four plan text boxes; the sign fields are handled by PrintOtherTitle.
        /// </summary>
        private void ClearDisplay()
        {
            this.tbMarkUp.Text = string.Empty;
            this.tbMeanUp.Text = string.Empty;
            this.tbPlanComplete.Text = string.Empty;
            this.tbPlanUp.Text = string.Empty;
        }

        /// <summary>
        /// Wires the handlers before base.OnInit, so they are attached before load and postback
        /// events.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Saves the plan texts, score and signature, then applies the grid edits. Page_Load does
        /// not set currentPeriod on postback, so the period is looked up here from the interval and
        /// hdCurDate, which BindPlanData left at the shown period's start. A missing or unopened
        /// period stops the save with an alert.
        /// </summary>
        private void lbSave_Click(object sender, EventArgs e)
        {
            if (this.drpEmp.Items.Count == 0)
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else if (this.drpExmMode.SelectedValue == "")
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource("你的过程管理频度为空，请联系管理员建立过程管理频度!", "009036039873") + "');";
            }
            else
            {
                Employee emp = Employee.GetEmployee(new Guid(this.drpEmp.SelectedItem.Value));
                this.mypaln.Initial(emp, this.CurrentUser);
                if (this.currentPeriod == null)
                {
                    this.currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(new Guid(this.drpExmMode.SelectedValue), DateTime.Parse(this.hdCurDate.Value));
                    if (this.currentPeriod == null)
                    {
                        this.drpExmMode.Enabled = false;
                        this.firtdisplaymess = false;
                        this.nullPeriod = false;
                        this.lt_script.Text = "alert('" + HRResource.GetResource("可供填写计划的过程期间系统管理员还未设置，或者已经启用的过程管理期间的起止日期不是当前日期，如需要请联系相关负责人设置并启用所需的过程管理期间。", "009036039884") + "');";
                        this.hdFlag1.Value = "true";
                        return;
                    }
                    else if (this.currentPeriod.FState == 0)
                    {
                        this.drpExmMode.Enabled = false;
                        this.PeriodStatus = "0";
                        this.firtdisplaymess = false;
                        string message = HRResource.GetResource("系统管理员还没有将过程管理期间〔{0} ~ {1}〕设置为“启用”状态，所以还不能填写，如需要请联系相关负责人“启用”所需的过程管理期间。", "009036039879");
                        message = string.Format(message, this.currentPeriod.FStartTime.ToShortDateString(), this.currentPeriod.FEndTime.ToShortDateString());
                        this.lt_script.Text = "alert('" + message + "');";
                        this.hdFlag1.Value = "true";
                        return;
                    }
                }
                if (this.currentPeriod.IsWritePlan == 0)
                {
                    this.isAllowWrit = false;
                }
                this.planrecord = this.mypaln.FindPlanRecord(this.currentPeriod.FID);
                // A period without a plan gets a new record covering the period's dates.
                if (this.planrecord == null)
                {
                    this.planrecord = this.mypaln.CreateRecord(this.currentPeriod.FStartTime, this.currentPeriod.FEndTime, this.currentPeriod.FID);
                }
                if (this.planrecord != null)
                {
                    this.planrecord.TaskContent = this.tbPlanUp.Text;
                    this.planrecord.Report = this.tbPlanComplete.Text;
                    this.planrecord.Remark = this.tbMeanUp.Text;
                    try
                    {
                        // An empty score box stores -1 (no score) unless the record is closed; a
                        // score that does not parse is ignored and leaves the stored mark
                        // unchanged.
                        if (this.tbMarkUp.Text != string.Empty)
                        {
                            this.planrecord.Mark = decimal.Parse(this.tbMarkUp.Text);
                        }
                        else if (!this.planrecord.IsClosed())
                        {
                            this.planrecord.Mark = -1M;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.lbMarkType.Text = decimal.Parse(this.planrecord.MarkType).ToString();
                    }
                    catch (Exception)
                    {
                        this.lbMarkType.Text = "100";
                    }
                    try
                    {
                        this.SolutionMarkScore = decimal.Parse(this.planrecord.MarkType);
                    }
                    catch (Exception)
                    {
                        this.SolutionMarkScore = 100M;
                    }
                    // The current user signs as self only when Status is "self"; otherwise the
                    // text is saved as the senior signature.
                    if (this.Status == "self")
                    {
                        this.planrecord.FSelfSign = this.txtSelfSign.Text;
                    }
                    else
                    {
                        this.planrecord.FSeniorSign = this.txtSeniorSign.Text;
                    }
                    bool updated = this.planrecord.Update();
                    // Grid edits are applied only after the plan record saved, because they need
                    // its RecordID.
                    if (updated)
                    {
                        this.planid = this.planrecord.RecordID;
                        this.ModifyWorkItemData(this.planid);
                        this.lt_script.Text = "f_savesuccess(true);";
                    }
                    // Rebinds whether or not Update succeeded, so the page shows the stored state.
                    this.BindPlanData();
                }
            }
        }

        /// <summary>
        /// Applies the client's grid edits to the plan's work items. The XML is parsed with no
        /// resolver, so external resources are not fetched, and turned into a DataTable. The
        /// filter, the grid's FieldText column list and the ids of the selected employee and the
        /// logged-in employee are passed on to WorkItem.ModifyWorkItemData. Afterwards hdModifyXml
        /// is cleared so a later postback does not apply the same edits again.
        /// </summary>
        private void ModifyWorkItemData(Guid fplanid)
        {
            if (this.hdModifyXml.Value.Trim() != "")
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(this.hdModifyXml.Value);
                string showStatus = "";
                //============================获取明细编辑后的结果集============================================
                DataTable modifyDataTable = KDSpread.GetDataTableByChangedXmlDoc(doc);
                string fexecutorId = this.drpEmp.SelectedItem.Value;
                string authEmployeeId = base.EmployeeID.ToString();
                string[] otherparameter;
                // Always starts with the item-name condition and adds one "or ... <> ''" clause
                // for each objective field present in WorkItemFieldCode; for example,
                // "FItemName|FObjectiveCode" gives " FItemName <> ''  or FObjectiveCode <> '' ".
                string filter = " FItemName <> '' ";
                if (this.WorkItemFieldCode.ToUpper().IndexOf("FOBJECTIVECODE") >= 0)
                {
                    filter = filter + " or FObjectiveCode <> '' ";
                }
                if (this.WorkItemFieldCode.ToUpper().IndexOf("FOBJECTIVECONTENT") >= 0)
                {
                    filter = filter + " or FObjectiveContent <> '' ";
                }
                if (this.WorkItemFieldCode.ToUpper().IndexOf("FOBJECTIVECOMMENT") >= 0)
                {
                    filter = filter + " or FObjectiveComment <> '' ";
                }
                otherparameter = new string[] { fexecutorId, authEmployeeId, filter };
                // Passes the grid's field list, including the nine prefix columns, so the
                // DataTable columns can be matched to fields.
                showStatus = KDSpread1.FieldText;
                WorkItem.ModifyWorkItemData(modifyDataTable, showStatus, fplanid, otherparameter);
                this.hdModifyXml.Value = "";
            }
        }

        /// <summary>
        /// Passes the ids straight to WorkItem.DeleteWorkItemData.
        /// </summary>
        private void DeleteWorkItemData(string ids)
        {
            WorkItem.DeleteWorkItemData(ids);
        }
    }
}
