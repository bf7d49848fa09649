/*
 * Shows and edits a supervisor's plan page for one subordinate employee in one plan period. On the
 * first load, Page_Load checks the license and works out the employee from the query string or the
 * login. It then fills the subordinate and interval dropdowns and calls BindPlanData. The
 * navigation and dropdown handlers reset hidden fields and call BindPlanData again. BindPlanData
 * resolves the period, records the previous and next period IDs, and loads the plan record. It
 * then fills the labels and the KDSpread work-item grid. State between requests lives in ViewState
 * properties and hidden inputs, so the order in which these are written and read matters.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// MyPlanView 的摘要说明。
    /// </summary>
    public class MyPlanView : KDBasePage
    {
        // *************************私有成员***************************
        protected ProcessManager mypaln = new ProcessManager();
        /// <summary>
        /// Holds every period row of the selected interval, in the order the lookup returns them.
        /// BindPlanData scans it to find the neighbours of the current period.
        /// </summary>
        protected DataTable myplanperiod = new DataTable();
        /// <summary>
        /// Set to "self" when the logged-in user owns the selected employee and "other" otherwise.
        /// It lives in ViewState, so it survives postbacks, and it reads as an empty string before
        /// the first BindPlanData.
        /// </summary>
        protected string Status
        {
            // A missing key yields an empty string rather than null, so callers can compare
            // without a null check.
            get
            {
                if (ViewState["Status"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["Status"].ToString();
                }
            }
            set
            {
                ViewState["Status"] = value;
            }
        }
        /// <summary>
        /// Page_Load resets this to "1" on every request. Only the not-enabled-period branch of
        /// BindPlanData sets it to "0", so the "0" value lasts for that single response.
        /// </summary>
        protected string PeriodStatus
        {
            get
            {
                if (ViewState["PeriodStatus"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["PeriodStatus"].ToString();
                }
            }
            set
            {
                ViewState["PeriodStatus"] = value;
            }
        }
        /// <summary>
        /// Stored in ViewState as a Guid and read back by parsing its string form. When nothing has
        /// been stored, it returns Guid.Empty.
        /// </summary>
        protected Guid CurrentEmployeeID
        {
            get
            {
                if (ViewState["CurrentEmployeeID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(ViewState["CurrentEmployeeID"].ToString());
                }
            }
            set
            {
                ViewState["CurrentEmployeeID"] = value;
            }
        }

        /// <summary>
        /// Stays null until BindPlanData finds a record for the current period. The closing
        /// no-record branch of BindPlanData tests it, and because the field is rebuilt on every
        /// request, the check only sees this request's lookup.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessRecord planrecord = null;
        /// <summary>
        /// Controls whether alerts are written into lt_script. The isFirstViewMess query value can
        /// switch it off, and several BindPlanData branches also clear it.
        /// </summary>
        protected bool firtdisplaymess = true;
        /// <summary>
        /// Starts true on every request. BindPlanData clears it when the resolved period has
        /// IsWritePlan equal to 0.
        /// </summary>
        protected bool isAllowWrit = true;//是否可以写
        protected bool nullPeriod = true;//记下期间是否有效
        protected bool nullRecord = true;//记下我的计划信息是否
        protected Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod currentPeriod = null;//当前编辑我的计划的期间
        /// <summary>
        /// GetWorkItemDatasource reads this, so it must be set from the found record before
        /// BindObjDatasource runs. Otherwise the grid is queried with Guid.Empty.
        /// </summary>
        protected Guid planid = Guid.Empty;//我的计划的ID
        /// <summary>
        /// Filled on every Page_Load from the permission code of one fixed GUID. It is public so
        /// that the page markup can reach it.
        /// </summary>
        public string rangeCodes;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// hdPerPeriodID and hdNextPeriodID hold the FID of the neighbouring periods in
        /// myplanperiod, or an empty string at either end. hdCurPeriodID holds the period being
        /// shown.
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdPerPeriodID;
        public System.Web.UI.HtmlControls.HtmlInputHidden hdCurPeriodID;
        public System.Web.UI.HtmlControls.HtmlInputHidden hdNextPeriodID;
        /// <summary>
        /// Holds a short date string. When hdCurPeriodID is empty, BindPlanData uses it to find a
        /// period and then moves it to the found period's start date.
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdCurDate;
        /// <summary>
        /// Set to "false" while subordinates are being loaded. Every exit path of BindPlanData sets
        /// it back to "true".
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdFlag1;

        /// <summary>
        /// Raw FStartTime and FEndTime values of the current period row, copied as they are from
        /// the period table.
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden beginTime;
        public System.Web.UI.HtmlControls.HtmlInputHidden endTime;
        /// <summary>
        /// A comma-joined list of "1"/"0" display flags for the twelve fields in GetFieldInfo. It
        /// is cached in the page so the lookup runs only once per page session.
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdDisplayStatus;
        /// <summary>
        /// A comma-joined list of the twelve field labels, cached the same way as hdDisplayStatus.
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdFieldNameCache;
        protected System.Web.UI.WebControls.TextBox tbPlanUp;
        protected System.Web.UI.WebControls.Label lbTitleExecutorName;
        protected System.Web.UI.WebControls.Label lbPeriod;
        protected System.Web.UI.WebControls.Label lbPeriod1;
        protected System.Web.UI.WebControls.Label lbExecutorName;
        protected System.Web.UI.WebControls.Label lbSuperiorName;
        protected System.Web.UI.WebControls.Label lbExecutorJobName;
        protected System.Web.UI.WebControls.Label lbSuperiorJobName;
        protected System.Web.UI.WebControls.Label lbMarkType;
        protected System.Web.UI.WebControls.Label lbPlan;
        protected System.Web.UI.WebControls.Label lbExecutor;
        protected System.Web.UI.WebControls.Label lbSuperior;
        protected System.Web.UI.WebControls.Label lbExecutorJob;
        protected System.Web.UI.WebControls.Label lbSuperiorJob;
        protected System.Web.UI.WebControls.Label lbPlanSelf;
        protected System.Web.UI.WebControls.Label lbPlanUp;
        protected System.Web.UI.WebControls.Label lbPlanComplete;
        protected System.Web.UI.WebControls.Label lbMeanUp;
        protected System.Web.UI.WebControls.Label lbMarkUp;
        protected System.Web.UI.WebControls.Label lbMarkTypeSet;
        protected System.Web.UI.WebControls.Label lbMarkTypeShow;
        protected System.Web.UI.WebControls.Label lbMark;
        protected System.Web.UI.WebControls.Label lbSelfSign;
        protected System.Web.UI.WebControls.TextBox txtSelfSign;
        protected System.Web.UI.WebControls.Label lbSelfSignDate;
        protected System.Web.UI.WebControls.Label lbSeniorSign;
        protected System.Web.UI.WebControls.TextBox txtSeniorSign;
        protected System.Web.UI.WebControls.Label lbSeniorSignDate;
        protected System.Web.UI.WebControls.Panel plMark;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
        protected System.Web.UI.WebControls.LinkButton lbPreTime;
        protected System.Web.UI.WebControls.LinkButton lbNextTime;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbEventRecord;
        protected System.Web.UI.WebControls.LinkButton lbStart_date;
        protected System.Web.UI.WebControls.DropDownList drpEmp;
        protected System.Web.UI.WebControls.DropDownList drpExmMode;
        protected System.Web.UI.WebControls.Panel PanelYes;
        protected System.Web.UI.WebControls.Panel PanelInfo;
        protected System.Web.UI.HtmlControls.HtmlInputHidden isOver;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdModifyXml;
        protected System.Web.UI.WebControls.TextBox tbPlanComplete;
        protected System.Web.UI.WebControls.TextBox tbMeanUp;
        protected System.Web.UI.WebControls.TextBox tbMarkUp;
        protected System.Web.UI.WebControls.Literal lt_script;
        /// <summary>
        /// Parsed from the record's or the process manager's MarkType. When parsing fails, it falls
        /// back to 100.
        /// </summary>
        protected decimal SolutionMarkScore;
        /// <summary>
        /// Not kept across requests. Page_Load reloads it every time because BindPlanData and
        /// drpEmp_SelectedIndexChanged compare its ID with the employee's userID.
        /// </summary>
        private User CurrentUser;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        /// <summary>
        /// Set by Page_Load and drpEmp_SelectedIndexChanged. BindPlanData declares its own local
        /// emp, which hides this field inside that method.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp;
        protected System.Guid currentPeriodId = Guid.Empty;
        /// <summary>
        /// Six display slots. Slot 0 is always the executor line, and slots 1 to 5 are filled in
        /// order by fillHtmlOutPut. When ViewState has no value, the getter returns a new list of
        /// six empty strings without storing it, so writes to that list are lost until the setter
        /// has run once.
        /// </summary>
        protected ArrayList HtmlOutPut
        {
            get
            {
                if (ViewState["HtmlOutPut"] == null)
                {
                    // Pre-sizing with six empty strings lets the indexer in fillHtmlOutPut write
                    // slots 1 to 5 without an out-of-range error.
                    ArrayList tmpList = new ArrayList(6);
                    for (int i = 0; i < 6; i++)
                    {
                        tmpList.Add("");
                    }
                    return tmpList;
                }
                else
                {
                    return (ArrayList)ViewState["HtmlOutPut"];
                }
            }
            set
            {
                ViewState["HtmlOutPut"] = value;
            }
        }
        /// <summary>
        /// Set to "50%" only when the completion field and the suggestion field are both displayed.
        /// Otherwise it is an empty string.
        /// </summary>
        protected string PlanCompleteCellWidth
        {
            get
            {
                if (ViewState["PlanCompleteCellWidth"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["PlanCompleteCellWidth"].ToString();
                }
            }
            set
            {
                ViewState["PlanCompleteCellWidth"] = value;
            }
        }
        // *************************私有方法***************************

        private void BindExmMode()
        {
            // The value field is the interval FID. Other methods match it against uppercased IDs
            // when choosing a default. The text column is chosen from the culture name.
            drpExmMode.DataSource = this.GetIntervalDatasource();
            // Lowercasing lets "zh-CHT" or "EN" match. Any other culture falls back to the FName
            // column.
            switch (base.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
            {
                case "zh-cht" :
                    drpExmMode.DataTextField = "FName_CHT";
                    break;
                case "en" :
                    drpExmMode.DataTextField = "FName_EN";
                    break;
                default :
                    drpExmMode.DataTextField = "FName";
                    break;
            }

            drpExmMode.DataValueField = "FID";
            drpExmMode.DataBind();
        }

        private void InitText()
        {
            // The banner title comes from the resource table. The Chinese text is passed in as the
            // default.
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("计划及执行管理", "009036039885");
        }
        #region code1
        /// <summary>
        /// Runs on every request. It refreshes the permission codes, the current user and the
        /// per-request flags first, and only then does the first-load work below.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(MyPlanView));

            // A single fixed permission GUID, turned into the code string that rangeCodes exposes.
            Guid[] guids = new Guid[] { new Guid("C76DF12A-6892-4559-A394-AF1D8BCD1043") };

            rangeCodes = WebUtils.GetPermissionCode(guids);

            #region 修改人
            // CurrentUser must be loaded before any BindPlanData call, because BindPlanData
            // dereferences it immediately.
            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            #endregion

            // A Literal keeps its text in ViewState, so clearing it here stops an alert from an
            // earlier response from being sent again on a postback.
            lt_script.Text = "";            //脚本置空

            PeriodStatus = "1";

            // Defaults to "true" on every request. The subordinate-loading branch below sets it to
            // "false" until BindPlanData finishes.
            hdFlag1.Value = "true";         //                                  是否真正存储我的计划成功

            InitText();

            // Query-string parameters are read only on the first GET. On later postbacks, the
            // state comes from the hidden fields and ViewState.
            if (!IsPostBack)
            {
                // Both planId and curPeriodID write hdCurPeriodID. When both are present,
                // curPeriodID wins because it is applied later.
                if (Request["planId"] != null)
                    hdCurPeriodID.Value = Request["planId"];

                if (Request["pageFlag"] != null)
                {
                    ViewState["pageFlag"] = Request["pageFlag"];
                }
                else
                {
                    ViewState["pageFlag"] = "";
                }
                // Only the text "false", in any letter case, turns the alerts off.
                // Convert.ToBoolean then yields false, and any other value leaves the default
                // true.
                if (Request["isFirstViewMess"] != null && Request["isFirstViewMess"] != "" && Request["isFirstViewMess"].ToLower() == "false")
                {
                    // 不再弹出提示信息
                    firtdisplaymess = Convert.ToBoolean(Request["isFirstViewMess"]);
                }
                if (Request["curPeriodID"] != null)
                {
                    hdCurPeriodID.Value = Request["curPeriodID"];
                }
                // 绑定积极模式下拉列表
                this.BindExmMode();

                string employeeIDFromRequest = Request.QueryString["EmpID"];
                string StartDate = Request.QueryString["StartDate"];
                // A StartDate value is copied into hdCurDate. BindPlanData later uses it to find a
                // period when no period ID was supplied.
                if (StartDate != "")
                {
                    hdCurDate.Value = StartDate;
                } 
                #region dog
                // If LoginLib.CheckDog throws, the user is sent to the error page and an empty
                // grid is still bound, so the page can render. Processing then stops.
                try
                {
                    LoginLib.CheckDog("gr");
                }
                catch (Exception ex)
                {
                    // 错误页面
                    RedirectErrorPage(this, ex);
                    this.BindNullObjDatasource();
                    return;
                }
                #endregion

                Guid empID = Guid.Empty;
                // Without an EmpID in the query string, the page starts from the logged-in user's
                // own employee record.
                if (employeeIDFromRequest == null || employeeIDFromRequest == "")
                {
                    empID = new Guid(base.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
                }
                else
                {
                    empID = new Guid(employeeIDFromRequest);
                }
                emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(empID);

                // A row count of zero disables both dropdowns and writes an alert followed by
                // clear_toolbar(). The grid is then bound empty.
                DataTable underlingTable = ProcessManager.GetUnderling(emp);
                if (underlingTable.Rows.Count <= 0)
                {
                    this.drpEmp.Enabled = false;
                    this.drpExmMode.Enabled = false;
                    this.lt_script.Text = "alert('" + HRResource.GetResource(" 当前没有员工需要填写我的计划。", "009036039863") + "');clear_toolbar();return;";
                    this.BindNullObjDatasource();
                }
                else
                {
                    // In this branch hdFlag1 stays "false" until a BindPlanData exit path sets it
                    // to "true" again.
                    hdFlag1.Value = "false";
                    if (underlingTable != null)
                    {
                        // 初始化下级员工列表
                        drpEmp.DataValueField = "EM_ID";
                        drpEmp.DataTextField = "Name";
                        drpEmp.DataSource = underlingTable;
                        drpEmp.DataBind();
                    }
                    else
                    {
                        this.BindNullObjDatasource();
                        return;
                    }


                    // 如果没有下级员工要显示脚本，并且不允许选择期间
                    if (drpEmp.Items.Count == 0)
                    {
                        // Reached when the table had rows but binding produced no items. The user
                        // is told there is nothing to manage, and an empty grid is bound.
                        this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
                        this.BindNullObjDatasource();
                    }
                    else
                    {
                        // The comparison trims and lowercases the item values. If empID is not
                        // among the subordinates, the dropdown keeps its default first item.
                        if (empID != Guid.Empty)
                        {
                            // 设置默认下级员工
                            for (int i = 0; i < drpEmp.Items.Count; i++)
                            {
                                if (drpEmp.Items[i].Value.Trim().ToLower() == empID.ToString().ToLower())
                                {
                                    drpEmp.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            this.BindNullObjDatasource();
                            return;
                        }

                        if (hdCurPeriodID.Value == "")
                        {
                            // Runs only when no period ID was supplied. It picks the employee's
                            // default interval, or a fixed interval ID when the lookup returns an
                            // empty string.
                            string defaultPeriodId = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetDefultPeriodId(empID);
                            if (defaultPeriodId == "")
                            {
                                defaultPeriodId = "BCDB85DC-B784-409B-998B-FBA8B506F9C2";
                            }
                            if (defaultPeriodId != "")
                            {
                                for (int i = 0; i < drpExmMode.Items.Count; i++)
                                {
                                    // The item value is uppercased but defaultPeriodId is not, so
                                    // an ID returned in lowercase matches no item. In that case
                                    // the first interval stays selected.
                                    if (drpExmMode.Items[i].Value.ToUpper() == defaultPeriodId)
                                    {
                                        drpExmMode.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }
                        }

                        // The subordinate and interval are selected before this call, because
                        // BindPlanData reads both dropdowns.
                        this.BindPlanData();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取已定义的字段信息
        /// </summary>
        private void GetFieldInfo(out string[] arrFieldDefinedName, out string[] arrFieldDisplayStatus)
        {

            // The twelve labels in definedNameStr fix the index order used elsewhere. Indexes 0 to
            // 5 feed printTitle's header slots, and indexes 6 to 11 feed PrintOtherTitle's plan
            // fields and signatures.
            Guid planFormID = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string itemIDs = "BACE0C09-769E-4355-AE3F-6A321F7265AB,47207556-AECD-4F28-A04B-073FCC0D0E55,1C21EBB5-6B85-423E-800B-AE80BAB12CA8,236ABC99-4439-4E78-990C-A6E711BB7A15,3A0B0F56-111C-40DD-BF51-73353C7320E6,9C73F2DF-5113-4025-B3C8-628DB400DEC4";
            string definedNameStr = "执行人姓名|执行人职员代码|执行人职位|执行人部门|上级姓名|上级职位|计划备注说明|本人完成情况|上级建议|上级评分|本人签字|上级签字";
            string fieldDisplayStatus = "";
            string fieldDefinedName = "";
            // The first call fetches the labels and stores them comma-joined in the hidden field.
            // Later calls, including those on postbacks, split the cached string instead. The
            // split relies on no label containing a comma.
            if (hdFieldNameCache.Value.Trim() == "")
            {
                arrFieldDefinedName = MyPlanItemSetting.GetItemField(planFormID, itemIDs, definedNameStr);
                for (int i = 0; i < arrFieldDefinedName.Length; i++)
                {
                    fieldDefinedName = fieldDefinedName + arrFieldDefinedName[i] + ",";
                }
                // Drops the trailing comma left by the loop. For example, ["A","B"] builds "A,B,"
                // and is trimmed to "A,B".
                fieldDefinedName = fieldDefinedName.Substring(0, fieldDefinedName.Length - 1);
                hdFieldNameCache.Value = fieldDefinedName;
            }
            else
            {
                fieldDefinedName = hdFieldNameCache.Value.Trim();
                arrFieldDefinedName = fieldDefinedName.Split(new Char[] { ',' });
            }

            // Display flags are cached the same way. A "0" hides the matching field, and the
            // header slots use only fields whose flag is "1".
            if (hdDisplayStatus.Value.Trim() == "")
            {
                arrFieldDisplayStatus = MyPlanItemSetting.GetItemFieldDisplay(planFormID, itemIDs, definedNameStr);
                for (int i = 0; i < arrFieldDisplayStatus.Length; i++)
                {
                    fieldDisplayStatus = fieldDisplayStatus + arrFieldDisplayStatus[i] + ",";
                }
                fieldDisplayStatus = fieldDisplayStatus.Substring(0, fieldDisplayStatus.Length - 1);
                hdDisplayStatus.Value = fieldDisplayStatus;
            }
            else
            {
                fieldDisplayStatus = hdDisplayStatus.Value.Trim();
                arrFieldDisplayStatus = fieldDisplayStatus.Split(new Char[] { ',' });
            }


        }


        /// <summary>
        /// 将输入字符串填充到HTML显示到构建列表
        /// </summary>
        protected void fillHtmlOutPut(string inputValue)
        {
            // Scans slots 1 to 5 for the first empty string and writes there. For example, with
            // slots 1 and 2 already filled, the value goes into slot 3.
            int setFlag = 1;
            for (setFlag = 1; setFlag <= 5; setFlag++)
            {
                if (HtmlOutPut[setFlag].ToString() == "")
                {
                    break;
                }
            }

            HtmlOutPut[setFlag] = inputValue;
        }

        /// <summary>
        /// 填写标题
        /// </summary>
        /// <param name="emp"></param>
        protected void printTitle(Employee emp)
        {
            string[] arrFieldDefinedName;
            string[] arrFieldDisplayStatus;
            // GetFieldInfo supplies both arrays, indexed by the fixed twelve-label order.
            GetFieldInfo(out arrFieldDefinedName, out arrFieldDisplayStatus);
            lbExecutorName.Text = arrFieldDefinedName[0] + ": ";
            // A "0" flag for the executor hides both the executor label and the subordinate
            // dropdown.
            if (arrFieldDisplayStatus[0] == "0")
            {
                lbExecutorName.Visible = false;
                drpEmp.Visible = false;
            }
            // Resetting all six slots on each call stops repeated printTitle calls, such as from
            // Display, from stacking header lines.
            HtmlOutPut = new ArrayList(6);
            int count;
            for (count = 0; count < 6; count++)
            {
                HtmlOutPut.Add("");
            }
            // Slot 0 always holds the executor name from the dropdown, so an item must be selected
            // when this runs.
            HtmlOutPut[0] = arrFieldDefinedName[0] + ": " + drpEmp.SelectedItem.Text;
            // Optional header lines fill the slots in order, so a hidden field moves the later
            // ones up. For example, with the code hidden, the position goes into slot 1.
            if (arrFieldDisplayStatus[1] == "1")
            {
                this.fillHtmlOutPut(arrFieldDefinedName[1] + ":  " + emp.Code);
            }
            if (arrFieldDisplayStatus[2] == "1")
            {
                this.fillHtmlOutPut(arrFieldDefinedName[2] + ":  " + ProcessManager.GetPrimaryPositionName(emp.ID));
            }
            if (arrFieldDisplayStatus[3] == "1")
            {
                string strDeptName = "";
                // Any failure while reading the department name is swallowed. The line is then
                // written with an empty name.
                try
                {
                    strDeptName = ((OrganizationalUnit)(emp.Department)).Name;
                }
                catch
                {
                }
                this.fillHtmlOutPut(arrFieldDefinedName[3] + ":  " + strDeptName);
            }
            // Element 1 of the returned array is shown under label 4 and element 0 under label 5.
            string[] pSuperor = mypaln.findUpPName(emp);

            if (arrFieldDisplayStatus[4] == "1")
            {
                this.fillHtmlOutPut(arrFieldDefinedName[4] + ":  " + pSuperor[1]);
            }
            if (arrFieldDisplayStatus[5] == "1")
            {
                this.fillHtmlOutPut(arrFieldDefinedName[5] + ":  " + pSuperor[0]);
            }
            if (drpEmp.SelectedIndex >= 0)
            {
                lbTitleExecutorName.Text = drpEmp.SelectedItem.Text;
            }
        }

        /// <summary>
        /// 显示计划的标题
        /// </summary>
        private void PrintOtherTitle(ProcessRecord record)
        {
            // Labels 6 to 11 are applied on every call. The signature text and dates are copied
            // only when a record is passed, so a null record leaves whatever those controls
            // already show.
            string[] arrFieldDefinedName;
            string[] arrFieldDisplayStatus;
            GetFieldInfo(out arrFieldDefinedName, out arrFieldDisplayStatus);
            lbPlanUp.Text = arrFieldDefinedName[6] + ": ";
            lbPlanComplete.Text = arrFieldDefinedName[7] + ": ";
            lbMeanUp.Text = arrFieldDefinedName[8] + ": ";
            lbMark.Text = arrFieldDefinedName[9] + ": ";
            lbSelfSign.Text = arrFieldDefinedName[10] + ": ";
            lbSeniorSign.Text = arrFieldDefinedName[11] + ": ";
            if (record != null)
            {
                txtSelfSign.Text = record.FSelfSign;
                lbSelfSignDate.Text = record.FSelfSignDate;
                txtSeniorSign.Text = record.FSeniorSign;
                lbSeniorSignDate.Text = record.FSeniorSignDate;
            }

            if (arrFieldDisplayStatus[6] == "0")
            {
                lbPlanUp.Visible = false;
                tbPlanUp.Visible = false;
            }
            if (arrFieldDisplayStatus[7] == "0")
            {
                lbPlanComplete.Visible = false;
                tbPlanComplete.Visible = false;
            }
            if (arrFieldDisplayStatus[8] == "0")
            {
                lbMeanUp.Visible = false;
                tbMeanUp.Visible = false;
            }
            // The half width is set only when both the completion column and the suggestion column
            // are visible. The property is never cleared here, so an earlier "50%" stays in
            // ViewState.
            if (arrFieldDisplayStatus[7] == "1" && arrFieldDisplayStatus[8] == "1")
            {
                PlanCompleteCellWidth = "50%";
            }
            
            // Hiding the mark field hides the whole plMark panel rather than one label and box.
            if (arrFieldDisplayStatus[9] == "0")
            {
                plMark.Visible = false;                
            }
            if (arrFieldDisplayStatus[10] == "0")
            {
                lbSelfSign.Visible = false;
                txtSelfSign.Visible = false;
                lbSelfSignDate.Visible = false;
            }
            if (arrFieldDisplayStatus[11] == "0")
            {
                lbSeniorSign.Visible = false;
                txtSeniorSign.Visible = false;
                lbSeniorSignDate.Visible = false;
            }
        }



        /// <summary>
        /// 绑定选择下拉框选中的记录
        /// </summary>
        private void BindPlanData()
        {
            // 根据选择的下级员工显示标题
            Employee emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new Guid(drpEmp.SelectedItem.Value));
            // Resolves the period in one of two ways. With no hdCurPeriodID, it looks up
            // hdCurDate, first within the selected interval and then in any interval. Otherwise it
            // loads the given ID. It then handles three outcomes: no period, a period that is not
            // enabled, or an enabled period, in which case it loads the record and the grid.
            if (emp != null)
            {
                this.printTitle(emp);
            }


            #region 我的计划 需要显示“编辑”和“审核”工具栏
            // Recomputed on every bind, so switching subordinate or period keeps "self" or "other"
            // in step with the employee shown.
            if (CurrentUser.ID == emp.userID)
            {
                this.Status = "self";
            }
            else
            {
                this.Status = "other";
            }
            #endregion


            // 如果选择了当前计划，确定CurrentPeriod
            if (hdCurPeriodID.Value == "")
            {
                // 如果选择了默认期间（hdCurDate为空）
                if (this.hdCurDate.Value == "")
                {
                    // With no date to go on, today's date is used for the lookup.
                    this.hdCurDate.Value = System.DateTime.Today.ToShortDateString();
                }

                // The first lookup is limited to the interval selected in drpExmMode, for the
                // period containing hdCurDate.
                currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(new Guid(drpExmMode.SelectedValue), DateTime.Parse(this.hdCurDate.Value));
                if (currentPeriod != null)
                {
                    hdCurPeriodID.Value = currentPeriod.FID.ToString();
                }
                else
                {
                    // 如果积极模式下没有找到记录，则切换积极模式
                    currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(DateTime.Parse(this.hdCurDate.Value));
                    if (currentPeriod != null )
                    {
                        
                        hdCurPeriodID.Value = currentPeriod.FID.ToString();
                        // 将积极模式改成与期间一致，这样在通过前后期间切换了期间的时候也能保持积极模式一致
                        Guid fWeekPlanIntervalId = currentPeriod.FWeekPlanInterval;

                        string v = fWeekPlanIntervalId.ToString().ToUpper();
                        if ( v != "")
                        {
                            // The comparison is between uppercased Guid strings, so it does not
                            // depend on letter case.
                            for (int i = 0; i < drpExmMode.Items.Count; i++)
                            {
                                if (drpExmMode.Items[i].Value.ToUpper() == v)
                                {
                                    drpExmMode.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No period was found in any interval, so the period ID is cleared and the
                        // null-period branch below handles the display.
                        hdCurPeriodID.Value = "";
                    }
                }

                
                
            }
            else
            {
                // An explicit period ID, from the query string or a navigation postback, always
                // overrides the date lookup. The interval dropdown is then synchronised to match
                // it.
                currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(new Guid(hdCurPeriodID.Value));

                string defaultPeriod = currentPeriod.FWeekPlanInterval.ToString().ToUpper();
                if ( defaultPeriod != "")
                {
                    for (int i = 0; i < drpExmMode.Items.Count; i++)
                    {
                        if (drpExmMode.Items[i].Value.ToUpper() == defaultPeriod)
                        {
                            drpExmMode.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            // No usable period exists. The plan fields get their labels but no record, the grid is
            // bound empty, and the method returns before any record lookup.
            if (currentPeriod == null)
            {
                firtdisplaymess = false;
                nullPeriod = false;
                lbPeriod1.Text = "";
                this.PrintOtherTitle(null);
                this.BindNullObjDatasource();
                if (this.firtdisplaymess)
                {
                    lt_script.Text = "alert('" + HRResource.GetResource("可供填写计划的过程期间系统管理员还未设置，或者已经启用的过程管理期间的起止日期不是当前日期，如需要请联系相关负责人设置并启用所需的过程管理期间。", "009036039884") + "');";
                }
                hdFlag1.Value = "true";
                return;
            }
            else
            {
                // FState 0 means the period is not enabled. PeriodStatus becomes "0", the period
                // label and date are still shown so the user can see which period it is, and the
                // method returns without loading a record.
                if (currentPeriod.FState == 0)
                {
                    firtdisplaymess = false;
                    // 如果当前期间不是启用的状态，设置为“0”状态，不能填写
                    this.PeriodStatus = "0";
                    this.BindNullObjDatasource();
                    this.hdCurDate.Value = currentPeriod.FStartTime.ToShortDateString();
                    this.timeChange(this.drpExmMode.SelectedItem.Value, currentPeriod.FStartTime, currentPeriod.FEndTime);
                    if (this.firtdisplaymess)
                    {
                        string ss = HRResource.GetResource("系统管理员还没有将过程管理期间〔{0} ~ {1}〕设置为“启用”状态，所以还不能填写，如需要请联系相关负责人“启用”所需的过程管理期间。", "009036039879");
                        ss = string.Format(ss,currentPeriod.FStartTime.ToShortDateString(),currentPeriod.FEndTime.ToShortDateString());
                        lt_script.Text = "alert('" + ss + "');";
                    }
                    hdFlag1.Value = "true";
                    return;
                }
                else
                {
                    // Moving hdCurDate to the period's start keeps later date lookups inside this
                    // same period.
                    this.hdCurDate.Value = currentPeriod.FStartTime.ToShortDateString();
                    #region 是否符合让我的计划是否可写
                    if (currentPeriod.IsWritePlan == 0)
                    {
                        isAllowWrit = false;
                    }

                    #endregion 是否符合让我的计划是否可写


                    #region

                    timeChange(this.drpExmMode.SelectedItem.Value, currentPeriod.FStartTime, currentPeriod.FEndTime);

                    // Finds the current period in its interval's list and stores the neighbouring
                    // IDs. For example, with rows A, B and C and current B, the previous ID is A
                    // and the next is C. With current A, the previous ID is empty and the next is
                    // B. With current C, the next ID is empty.
                    myplanperiod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByIntervalID(new Guid(drpExmMode.SelectedValue));
                    for (int i = 0; i < myplanperiod.Rows.Count; i++)
                    {
                        if (myplanperiod.Rows[i]["FID"].ToString().ToLower() == hdCurPeriodID.Value.ToLower())
                        {

                            // The begin and end hidden fields are set only when the current period
                            // appears in this list. Otherwise they keep their earlier values.
                            beginTime.Value = myplanperiod.Rows[i]["FStartTime"].ToString();
                            endTime.Value = myplanperiod.Rows[i]["FEndTime"].ToString();

                            if (i > 0)
                            {
                                hdPerPeriodID.Value = myplanperiod.Rows[i - 1]["FID"].ToString();
                            }
                            if (i == 0)
                            {
                                hdPerPeriodID.Value = "";

                            }

                            if (i < myplanperiod.Rows.Count - 1)
                            {
                                hdNextPeriodID.Value = myplanperiod.Rows[i + 1]["FID"].ToString();
                            }

                            if (i == myplanperiod.Rows.Count - 1)
                            {
                                hdNextPeriodID.Value = "";
                                break;
                            }

                            break;
                           
                        }
                    }
                    #endregion

                    // Initial must run before FindPlanRecord, because the lookup works for the
                    // employee and user passed in here.
                    mypaln.Initial(emp, CurrentUser);
                    this.planrecord = mypaln.FindPlanRecord(new Guid(hdCurPeriodID.Value));
                    PrintOtherTitle(this.planrecord);
                    // 如果有我的计划的记录，则将记录显示出来

                    #region 如果找得到，则讲记录显示出来
                    if (this.planrecord != null)
                    {
                        // planid has to be set before BindObjDatasource, since the grid's data
                        // query reads it.
                        planid = this.planrecord.RecordID;
                        // ClearDisplay runs first so that empty fields in the record do not leave
                        // text from an earlier bind on screen.
                        ClearDisplay();
                        Display(this.planrecord, emp);
                        hdFlag1.Value = "true";
                        this.BindObjDatasource();
                    }
                    #endregion 如果找得到，则讲记录显示出来
                }
            }
            #region 如果找不到记录，则用下面的方法来解决
            // With no record, the text boxes are cleared and an empty grid is bound. The interval
            // dropdown is enabled again, because Display disables it whenever a record is shown.
            if (this.planrecord == null)
            {
                ClearDisplay();
                this.drpExmMode.Enabled = true;
                firtdisplaymess = false;
                this.BindNullObjDatasource();
                hdFlag1.Value = "true";
            }
            #endregion 如果找不到记录，则用下面的方法来解决
        }

        /// <summary>
        /// 绑定任务项（可用）
        /// </summary>
        private void BindObjDatasource()
        {
            // The header, field, cell-type and width strings are pipe-separated lists, and their
            // positions must line up. Nine fixed leading columns are added in front of the
            // configured ones. The first eight have width 0 and the checkbox column has width 5.
            this.KDSpread1.ExtentX = 10;//设置行数
            this.KDSpread1.ExtentY = 90;//设置列数
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            Guid objPlaneFormId = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string objTabName = "HM_EM_WorkItem";
            string objDefienField = "";
            string fieldName = "";
            string headerText = "";
            string colWidths = "";
            // GetAllItemField fills the configured labels, field names and widths by reference.
            // The rest of the method only prefixes and rewrites them.
            MyPlanItemSetting.GetAllItemField(objPlaneFormId, objTabName, ref objDefienField, ref fieldName, ref colWidths);

            objDefienField = "ID|PlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("选中", "009036039933") + "|" + objDefienField;
            // The cell-type list starts from the configured field names, with the four ID fields
            // replaced by their name counterparts. The grid therefore shows names rather than
            // GUIDs.
            headerText = fieldName.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus","FIssueStatusName");
            fieldName = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected|" + fieldName.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus","FIssueStatusName");

            string[] strCellTypes = headerText.Split(new Char[] { '|' });
            string strTemp = "";
            headerText = "";
            // Maps known field names to typed entries. For example, "FPlanStartTime" becomes
            // "FPlanStartTime=Date", and "FWorkProgress" becomes a ComboBox. Any other name stays
            // untyped.
            for (int i = 0; i < strCellTypes.Length; i++)
            {
                switch (strCellTypes[i].Trim())
                {
                    case "ItemCategory":
                        strTemp = "ItemCategory=ComboBox";
                        break;
                    case "FWorkProgress":
                        strTemp = "FWorkProgress=ComboBox";
                        break;
                    case "FWorkProgressPer":
                        strTemp = "FWorkProgressPer=Float";
                        break;
                    case "FPlanStartTime":
                        strTemp = "FPlanStartTime=Date";
                        break;
                    case "FPlanEndTime":
                        strTemp = "FPlanEndTime=Date";
                        break;
                    case "FRealStartTime":
                        strTemp = "FRealStartTime=Date";
                        break;
                    case "FRealEndTime":
                        strTemp = "FRealEndTime=Date";
                        break;
                    case "FPlanUseHours":
                        strTemp = "FPlanUseHours=Float";
                        break;
                    case "FRealUseHours":
                        strTemp = "FRealUseHours=Float";
                        break;
                    default:
                        strTemp = strCellTypes[i].Trim();
                        break;
                }
                headerText = headerText + strTemp + "|";
            }
            // Removes the trailing pipe left by the loop.
            headerText = headerText.Substring(0, headerText.Length - 1);
            // The prefix mirrors the nine fixed field names, so the FSelected column renders as a
            // checkbox.
            headerText = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected=CheckBox|" + headerText;
            colWidths = "0|0|0|0|0|0|0|0|5|" + colWidths;

            this.KDSpread1.HeaderText = objDefienField;
            this.KDSpread1.FieldText = fieldName;
            this.KDSpread1.CellTypes = headerText;
            this.KDSpread1.ColsWidth = colWidths;
            // Supplies the XML for the two combo columns as "name=xml" pairs separated by "^".
            this.KDSpread1.ComboBoxDataSource_Str = "ItemCategory=" + Init_DDLCompare() + "^FWorkProgress=" + Init_DDLScheduleState();
 
            // Rows come from GetWorkItemDatasource, which depends on planid having been set by
            // BindPlanData.
            this.KDSpread1.DataSource = GetWorkItemDatasource();

        }

        /// <summary>
        /// 绑定任务项（不可用）
        /// </summary>
        private void BindNullObjDatasource()
        {
            // Uses the same column layout as BindObjDatasource, so the empty grid still shows
            // every header. The differences are that FIssueTime is also typed as a Date and the
            // data source is an empty DataTable.
            this.KDSpread1.ExtentX = 10;//设置行数
            this.KDSpread1.ExtentY = 90;//设置列数
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            Guid objPlaneFormId = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string objTabName = "HM_EM_WorkItem";
            string objDefienField = "";
            string fieldName = "";
            string headerText = "";
            string colWidths = "";
            MyPlanItemSetting.GetAllItemField(objPlaneFormId, objTabName, ref objDefienField, ref fieldName, ref colWidths);

            objDefienField = "ID|PlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("选中", "009036039933") + "|" + objDefienField;
            headerText = fieldName.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            fieldName = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected|" + fieldName.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");

            string[] strCellTypes = headerText.Split(new Char[] { '|' });
            string strTemp = "";
            headerText = "";
            for (int i = 0; i < strCellTypes.Length; i++)
            {
                switch (strCellTypes[i].Trim())
                {
                    case "ItemCategory":
                        strTemp = "ItemCategory=ComboBox";
                        break;
                    case "FWorkProgress":
                        strTemp = "FWorkProgress=ComboBox";
                        break;
                    case "FWorkProgressPer":
                        strTemp = "FWorkProgressPer=Float";
                        break;
                    case "FPlanStartTime":
                        strTemp = "FPlanStartTime=Date";
                        break;
                    case "FPlanEndTime":
                        strTemp = "FPlanEndTime=Date";
                        break;
                    case "FRealStartTime":
                        strTemp = "FRealStartTime=Date";
                        break;
                    case "FIssueTime":
                        strTemp = "FIssueTime=Date";
                        break;
                    case "FRealEndTime":
                        strTemp = "FRealEndTime=Date";
                        break;
                    case "FPlanUseHours":
                        strTemp = "FPlanUseHours=Float";
                        break;
                    case "FRealUseHours":
                        strTemp = "FRealUseHours=Float";
                        break;
                    default:
                        strTemp = strCellTypes[i].Trim();
                        break;
                }
                headerText = headerText + strTemp + "|";
            }
            headerText = headerText.Substring(0, headerText.Length - 1);
            headerText = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected=CheckBox|" + headerText;
            colWidths = "0|0|0|0|0|0|0|0|5|" + colWidths;

            this.KDSpread1.HeaderText = objDefienField;
            this.KDSpread1.FieldText = fieldName;
            this.KDSpread1.CellTypes = headerText;
            this.KDSpread1.ColsWidth = colWidths;
            this.KDSpread1.ComboBoxDataSource_Str = "ItemCategory=" + Init_DDLCompare() + "^FWorkProgress=" + Init_DDLScheduleState();

            // An empty table gives the configured columns with no rows.
            this.KDSpread1.DataSource = new DataTable();

        }

        /// <summary>
        /// 填充计划信息
        /// </summary>
        private void Display(ProcessRecord record, Employee emp)
        {
            // With a record, the method fills the text boxes, mark and mark type from it. Without
            // one, it reads the mark type from the process manager and clears the boxes. Either
            // way the interval dropdown is disabled and the header is rebuilt.
            if (record != null)
            {
                tbPlanUp.Text = record.TaskContent;
                this.tbPlanComplete.Text = record.Report;
                this.tbMeanUp.Text = record.Remark;
                // A negative mark is treated as no score and shown as an empty box.
                if (record.Mark >= 0)//为防控
                {
                    this.tbMarkUp.Text = record.Mark.ToString();
                }
                else
                    this.tbMarkUp.Text = "";
                // A MarkType that cannot be parsed, such as a non-numeric string, is shown as
                // "100".
                try
                {
                    lbMarkType.Text = decimal.Parse(record.MarkType).ToString();
                }
                catch (System.Exception ex)
                {
                    this.lbMarkType.Text = "100";
                }

                Employee tempemp = new Employee(new Guid(drpEmp.SelectedItem.Value));

                Solution solution = Solution.GetSolutionByProcess(tempemp.ID, tempemp.PrimaryPosition.ID, System.DateTime.Now);
                if (solution == null)
                {
                    foreach (Position pit in tempemp.PartTimePositions)
                    {
                        solution = Solution.GetSolutionByProcess(tempemp.ID, pit.ID, System.DateTime.Now);
                        if (solution != null)
                        {
                            break;
                        }
                    }
                }

                // Locks the interval while a plan is displayed. Only the no-record branch of
                // BindPlanData enables it again.
                drpExmMode.Enabled = false;
                // Calling printTitle again resets HtmlOutPut, so the header slots reflect this
                // employee alone.
                this.printTitle(emp);
                try
                {
                    this.SolutionMarkScore = decimal.Parse(record.MarkType);
                }
                catch (System.Exception ex)
                {
                    this.SolutionMarkScore = 100;
                }
                this.PrintOtherTitle(record);
            }
            else
            {
                // The null-record branch calls timeChange with the currentPeriod field, so that
                // field must already be set when Display is called without a record.
                mypaln.Initial(emp, CurrentUser);
                drpExmMode.Enabled = false;

                this.printTitle(emp);

                timeChange(this.drpExmMode.SelectedItem.Value, currentPeriod.FStartTime, currentPeriod.FEndTime);

                try
                {
                    lbMarkType.Text = decimal.Parse(mypaln.MarkType).ToString();
                }
                catch (System.Exception ex)
                {
                    lbMarkType.Text = "100";
                }
                try
                {
                    this.SolutionMarkScore = decimal.Parse(mypaln.MarkType);
                }
                catch (System.Exception ex)
                {
                    this.SolutionMarkScore = 100;
                }
                // Clearing comes last here, so no leftover record text stays in the boxes after
                // the labels have been set.
                ClearDisplay();
            }
        }

        /// <summary>
        /// 初始化任务类别下拉列表
        /// </summary>
        /// <returns>XML格式数据</returns>
        private string Init_DDLCompare()
        {
            // Builds the task-category combo XML with CodeId as the value. CultureName is compared
            // exactly, unlike BindExmMode, which lowercases the culture name.
            DataTable dt = BasePublicCode.GetBasePublicCodeList(new Guid("9CACED83-986B-46C0-BD1F-B804DE4AD7B4"));
            string comboXml = "";
            switch (this.CultureName)
            {
                case "zh-cht":
                    comboXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_CHT", "CodeId");
                    break;
                case "en":
                    comboXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_EN", "CodeId");
                    break;
                default:
                    comboXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName", "CodeId");
                    break;
            }
            return comboXml;
        }

        /// <summary>
        /// 初始化任务状态下拉列表
        /// </summary>
        /// <returns>XML格式数据</returns>
        private string Init_DDLScheduleState()
        {
            // Builds the task-state combo XML in the same way from a second code list, with the
            // same culture-to-column choice.
            DataTable dt = BasePublicCode.GetBasePublicCodeList(new Guid("BC6D1B2E-BA7A-4752-ACC5-A343DA2AD4A8"));
            string comboXml = "";
            switch (this.CultureName)
            {
                case "zh-cht":
                    comboXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_CHT", "CodeId");
                    break;
                case "en":
                    comboXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_EN", "CodeId");
                    break;
                default:
                    comboXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName", "CodeId");
                    break;
            }
            return comboXml;
        }

        #region 取得工作项数据
        /// <summary>
        /// 取得工作项数据
        /// </summary>
        /// <returns></returns>
        protected DataTable GetWorkItemDatasource()
        {
            // An objId request value narrows the work items of the plan. Without one, all items of
            // planid are returned.
            if (Request["objId"] == null)
            {
                return WorkItem.GetWorkItemByPlanID(planid);
            }
            else
            {
                return WorkItem.GetWorkItemByPlanID(planid, Request["objId"]);
            }
        }
        #endregion 取得工作项数据

        #region 获得积极模式下拉列表
        /// <summary>
        /// 获得积极模式下拉列表
        /// </summary>
        /// <returns></returns>
        protected DataTable GetIntervalDatasource()
        {
            return Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllInterval();
        }
        #endregion

        /// <summary>
        /// 显示左箭头
        /// </summary>
        private void lbPreTime_Click(object sender, System.EventArgs e)
        {
            // 如果没有下级员工要显示脚本，并且不允许选择期间
            if (drpEmp.Items.Count == 0)
            {
                // Nothing here copies hdPerPeriodID into hdCurPeriodID. BindPlanData loads
                // whatever period ID the postback carries in hdCurPeriodID.
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                BindPlanData();
            }
        }

        /// <summary>
        /// 显示右箭头
        /// </summary>
        private void lbNextTime_Click(object sender, System.EventArgs e)
        {
            // 如果没有下级员工要显示脚本，并且不允许选择期间
            if (drpEmp.Items.Count == 0)
            {
                // Handled the same way as the previous-period link. The target period must already
                // be in hdCurPeriodID when the postback arrives.
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                BindPlanData();
            }
        }

        /// <summary>
        /// 选择日期
        /// </summary>
        private void lbStart_date_Click(object sender, System.EventArgs e)
        {
            if (drpEmp.Items.Count == 0)
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                // Clearing the period ID makes BindPlanData find the period from hdCurDate and the
                // selected interval instead.
                hdCurPeriodID.Value = "";
                BindPlanData();
            }
        }

        /// <summary>
        /// 选择不同的人
        /// </summary>
        private void drpEmp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The old period belongs to the previous employee, so it is dropped before anything is
            // rebound.
            hdCurPeriodID.Value = "";
            // 如果没有下级员工则不允许选择期间
            if (drpEmp.Items.Count == 0)
            {
                this.lt_script.Text = "alert('" + HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
            }
            else
            {
                // A new subordinate starts from the period containing today's date.
                this.hdCurDate.Value = System.DateTime.Now.ToShortDateString();
                emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new Guid(drpEmp.SelectedItem.Value));
                printTitle(emp);
                #region 选择人员后同时加载积极模式
                // Uses the same default-interval rule as the first load. The employee's default
                // interval is used, or the fixed fallback ID, matched against uppercased item
                // values.
                string defaultPeriodId = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetDefultPeriodId(new Guid(drpEmp.SelectedItem.Value));
                 if (defaultPeriodId == "")
                {
                    defaultPeriodId = "BCDB85DC-B784-409B-998B-FBA8B506F9C2";
                }
                if (defaultPeriodId != "")
                {
                    for (int i = 0; i < drpExmMode.Items.Count; i++)
                    {
                        if (drpExmMode.Items[i].Value.ToUpper() == defaultPeriodId)
                        {
                            drpExmMode.SelectedIndex = i;
                            break;
                        }
                    }
                }
                #endregion

                #region 选择不同的人
                // Status is set here and BindPlanData sets it again, so the two always agree.
                if (CurrentUser.ID == emp.userID)
                {
                    this.Status = "self";
                }
                else
                {
                    this.Status = "other";
                }
                #endregion
                BindPlanData();


            }
        }

        /// <summary>
        /// 时间显示
        /// </summary>
        /// <param name="Frequency">积极模式</param>
        /// <param name="curDate">当前期间的开始时间</param>
        protected void timeChange(String Frequency, DateTime curDate, DateTime endDate)
        {
            // Frequency is compared with lowercase GUID strings, so an interval value in another
            // letter case falls through to the default range label. For the half-year case, a
            // start in month 6 shows the first half and month 7 shows the second half.
            int month = curDate.Month;
            string period = "";
            switch (Frequency)
            {

                case "f0cb9a2b-5ff9-4d78-8c25-9ef22486831f": //年度
                    period = "[" + curDate.Year + Kingdee.ERP.HRMS.Common.HRResource.GetResource("年度", "009036039830") + "]";
                    break;
                case "6bb37a02-57be-4c77-b989-9fae0e881deb": //半年
                    if (month <= 6)
                    {
                        period = "[" + curDate.Year + Kingdee.ERP.HRMS.Common.HRResource.GetResource("上半年", "009036039881") + "]";
                    }
                    else
                    {
                        period = "[" + curDate.Year + Kingdee.ERP.HRMS.Common.HRResource.GetResource("下半年", "009036039882") + "]";
                    }
                    break;
                case "77558aaf-7534-4cde-a5d5-5e19654770bd": //季度
                    // The quarter case writes lbPeriod1 itself in timeOfQuarter and returns,
                    // skipping the assignment below.
                    this.timeOfQuarter(curDate);
                    return;
                case "35f0a41e-4c74-419e-81a2-aa5d674653c3": //月度
                    period = "[" + curDate.Year + Kingdee.ERP.HRMS.Common.HRResource.GetResource("年", "009036039778") + curDate.Month + Kingdee.ERP.HRMS.Common.HRResource.GetResource("月", "009036039779") + "]";
                    break;
                case "d0b1548b-9a49-4cb2-baf4-98497932780b"://自由
                    period = "[" + curDate.ToShortDateString() + "]";
                    break;
                default:
                    // Unrecognised intervals show the full start and end dates, joined by "--".
                    period = "[" + curDate.ToShortDateString() + "--" + endDate.ToShortDateString() + "]";
                    break;
            }

            lbPeriod1.Text = period;

        }

        /// <summary>
        /// 季度数显示
        /// </summary>
        /// <param name="curDate">当前期间的开始时间</param>
        protected void timeOfQuarter(DateTime curDate)
        {
            // Months 1 to 3 map to the first quarter, 4 to 6 to the second, and so on. For
            // example, month 5 gives the year followed by the second-quarter label.
            int month = curDate.Month;
            string period = "";
            string period1 = "";
            switch (month)
            {

                case 1: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第一季度", "009036039826"); break;
                case 2: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第一季度", "009036039826"); break;
                case 3: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第一季度", "009036039826"); break;
                case 4: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第二季度", "009036039827"); break;
                case 5: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第二季度", "009036039827"); break;
                case 6: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第二季度", "009036039827"); break;
                case 7: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第三季度", "009036039828"); break;
                case 8: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第三季度", "009036039828"); break;
                case 9: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第三季度", "009036039828"); break;
                case 10: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第四季度", "009036039829"); break;
                case 11: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第四季度", "009036039829"); break;
                case 12: period1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("第四季度", "009036039829"); break;
                default: period1 = "Unknown"; break;
            }
            period = "[" + curDate.Year + Kingdee.ERP.HRMS.Common.HRResource.GetResource("年度", "009036039830") + period1 + "]";

            lbPeriod1.Text = period;
        }



        /// <summary>
        /// 清除显示
        /// </summary>
        private void ClearDisplay()
        {
            // Clears only the four plan text boxes. The signatures, mark-type label and header are
            // left as they are.
            this.tbMarkUp.Text = string.Empty;
            this.tbMeanUp.Text = string.Empty;
            this.tbPlanComplete.Text = string.Empty;
            this.tbPlanUp.Text = string.Empty;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the event handlers before base.OnInit, so Page_Load and the
        /// click handlers are wired before the page fires those events.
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
        ///  设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.drpEmp.SelectedIndexChanged += new System.EventHandler(this.drpEmp_SelectedIndexChanged);
            this.lbPreTime.Click += new System.EventHandler(this.lbPreTime_Click);
            this.lbNextTime.Click += new System.EventHandler(this.lbNextTime_Click);
            this.lbStart_date.Click += new System.EventHandler(this.lbStart_date_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
