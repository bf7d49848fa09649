/*
 * Shows the plan-and-execution record of one employee, chosen from the underlings of the requested
 * or logged-in employee, for one period of a chosen interval type. Page_Load checks access, fills
 * the employee and interval drop-downs, picks a default period and calls BindPlanData. Every
 * postback handler also ends in BindPlanData. It resolves the current period from hdCurPeriodID or
 * from hdCurDate, stores the ids of the neighbouring periods for navigation, loads the plan
 * record, and fills the text boxes, title lines and the KDSpread1 work-item grid. Hidden inputs
 * and ViewState carry period ids, the date, cached field labels, display flags and the Status
 * value between requests.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// 功能描述: 我的计划与执行
    /// </summary>
    public class MyPlanAllViewFrame : KDBasePage
    {
        #region web控件

        /// <summary>
        /// Its caption is set by InitText on every request from a localized resource.
        /// </summary>
        protected global::HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// 上一期
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdPerPeriodID;
        /// <summary>
        /// 当前期
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdCurPeriodID;
        /// <summary>
        /// 下一期
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdNextPeriodID;
        /// <summary>
        /// 当前日期
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdCurDate;
        /// <summary>
        /// 控制是否加载时执行了绑定操作
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdFlag1;
        /// <summary>
        /// 起始时间点
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden beginTime;
        /// <summary>
        /// 结束时间点
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden endTime;
        /// <summary>
        /// 从数据里获取的显示状态 字符串格式“0,0,0,0,0,0,0,0......”一共12个
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdDisplayStatus;
        /// <summary>
        /// 字段名称缓存
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlInputHidden hdFieldNameCache;        
        /// <summary>
        /// 计划类型1
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox tbPlanUp;
        /// <summary>
        /// 职员姓名
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbTitleExecutorName;
        /// <summary>
        /// 周期
        /// </summary>
        protected System.Web.UI.WebControls.Label lbPeriod;
        /// <summary>
        /// 时间周期
        /// </summary>
        protected System.Web.UI.WebControls.Label lbPeriod1;
        /// <summary>
        /// 执行人姓名
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbExecutorName;
        /// <summary>
        /// 上级姓名
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSuperiorName;
        /// <summary>
        /// 执行人所在职位
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbExecutorJobName;
        /// <summary>
        /// 上级职位
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSuperiorJobName;
        /// <summary>
        /// 分值
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbMarkType;
        /// <summary>
        /// 计划标题
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbPlan;
        /// <summary>
        /// 执行人姓名*
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbExecutor;
        /// <summary>
        /// 上级
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSuperior;
        /// <summary>
        /// 执行人职位
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbExecutorJob;
        /// <summary>
        /// 上级职位
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSuperiorJob;
        /// <summary>
        /// 计划标题
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbPlanSelf;
        /// <summary>
        /// 计划类型1
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbPlanUp;
        /// <summary>
        /// 计划完成情况
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbPlanComplete;
        /// <summary>
        /// 上级意见
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbMeanUp;
        /// <summary>
        /// 上级评分
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbMarkUp;
        /// <summary>
        /// 能力评估
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbMark;
        /// <summary>
        /// 本人签字
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSelfSign;
        /// <summary>
        /// 本人签字TxtBox
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtSelfSign;
        /// <summary>
        /// 本人签字日期
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSelfSignDate;
        /// <summary>
        /// 上级签字
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSeniorSign;
        /// <summary>
        /// 上级签字TxtBox
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtSeniorSign;
        /// <summary>
        /// 上级签字日期
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbSeniorSignDate;
        /// <summary>
        /// 能力评估面板(在方案能力项配置界面中设置的)
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel plMark;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
        /// <summary>
        /// 上一期链接
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton lbPreTime;
        /// <summary>
        /// 下一期链接
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton lbNextTime;
        /// <summary>
        /// 保存链接
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton lbSave;
        /// <summary>
        /// 留痕链接
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton lbEventRecord;
        /// <summary>
        /// 原日期链接
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton lbStart_date;
        /// <summary>
        /// 填写人选择
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList drpEmp;
        /// <summary>
        /// 填写周期选择
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList drpExmMode;
        /// <summary>
        /// Panel驱动
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel PanelYes;
        /// <summary>
        /// Panel驱动
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel PanelInfo;
        /// <summary>
        /// 隐藏控件
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden isOver;
        /// <summary>
        /// 隐藏控件，保存修改的数据类容xml文档
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdModifyXml;
         
        /// <summary>
        /// Filled from record.Report in Display and emptied by ClearDisplay. It is hidden together
        /// with lbPlanComplete when display flag 7 is "0".
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox tbPlanComplete;
      
        /// <summary>
        /// Filled from record.Remark in Display and emptied by ClearDisplay. It is hidden together
        /// with lbMeanUp when display flag 8 is "0".
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox tbMeanUp;
      
        /// <summary>
        /// Filled from record.Mark in Display, left blank when the mark is negative, and emptied by
        /// ClearDisplay.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox tbMarkUp;
        /// <summary>
        /// 脚本加载器
        /// </summary>
        protected Literal lt_script;
        #endregion
        #region 属性
        /// <summary>
        /// 用来存储能力评分换算后的基础分数
        /// </summary>
        protected decimal SolutionMarkScore;
        /// <summary>
        /// 进程管理记录编号
        /// </summary>
        protected Guid planid;
        /// <summary>
        /// 当前《期间》记录ID
        /// </summary>
        protected Guid currentPeriodId;
        /// <summary>
        /// The work-item grid. BindObjDatasource and BindNullObjDatasource give it the same layout
        /// and columns. They differ in whether the rows come from the plan's work items or from an
        /// empty table.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        /// <summary>
        /// 有效的记录
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessRecord planrecord;
        /// <summary>
        /// 本人过程管理设置信息
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod currentPeriod;
        /// <summary>
        /// Shared by the methods of one request. BindPlanData and Display call Initial(emp,
        /// CurrentUser) before FindPlanRecord or MarkType is read. printTitle calls findUpPName on
        /// it without that step.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManager mypaln = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManager();
        /// <summary>
        /// Replaced in BindPlanData by the periods of the selected interval. The row order of this
        /// table decides which period counts as previous and which as next.
        /// </summary>
        protected System.Data.DataTable myplanperiod = new DataTable();//处理过行记录时间范围
        protected bool firtdisplaymess = true;  //火狐浏览器自动执行查询时，不需要弹出框提示
        /// <summary>
        /// Set to false by BindPlanData when the current period's IsWritePlan is 0. As an ordinary
        /// page field it starts as true again on every request.
        /// </summary>
        protected bool isAllowWrit = true;//如果从我的计划弹出，并且可写计划过，给这个变量赋值false
        /// <summary>
        /// Set to false only in BindPlanData when no period can be resolved. Like the other flags
        /// it is true again at the start of each request.
        /// </summary>
        protected bool nullPeriod = true;//取不到记录，给这个变量赋值false；
        protected bool nullRecord = true;//取不到记录，给这个变量赋值false；
        /// <summary>
        /// 状态
        /// </summary>
        protected string Status
        {
            // Backed by ViewState, so the self/other decision made in BindPlanData or
            // drpEmp_SelectedIndexChanged survives postbacks. A missing entry reads as an empty
            // string.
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
        /// 期间的开始时间和结束时间的判断
        /// </summary>
        protected string PeriodStatus
        {
            // Page_Load writes "1" on every request, and BindPlanData writes "0" only when the
            // period is disabled. The value seen at render time therefore reflects only the
            // current request.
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
        /// Stored in ViewState as a Guid and read back by parsing its string form. It is Guid.Empty
        /// when nothing was stored.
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
        /// 存储若干个输出控件值
        /// </summary>
        protected ArrayList HtmlOutPut
        {
            // When ViewState holds no list, a fresh list of six empty strings is returned but not
            // stored. printTitle assigns the property first, so the slots it then writes are kept
            // in ViewState.
            get
            {
                if (this.ViewState["HtmlOutPut"] == null)
                {
                    ArrayList al = new ArrayList(6);
                    for (int i = 0; i < 6; i++)
                    {
                        al.Add("");
                    }
                    return al;
                }
                else
                {
                    return (ArrayList)this.ViewState["HtmlOutPut"];
                }
            }
            set
            {
                this.ViewState["HtmlOutPut"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Loaded from the logged-in user name on every Page_Load. BindPlanData compares its ID
        /// with the shown employee's userID to set Status.
        /// </summary>
        private Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User CurrentUser;
        /// <summary>
        /// Filled in Page_Load on every request from a single permission id via
        /// WebUtils.GetPermissionCode.
        /// </summary>
        public string rangeCodes;//权限控制代码
        /// <summary>
        /// Set in Page_Load and drpEmp_SelectedIndexChanged. BindPlanData and Display work with
        /// their own local emp or parameter emp instead.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp;

        /// <summary>
        /// Set to "50%" by PrintOtherTitle only when both the completion field and the
        /// superior-advice field are shown. Otherwise it keeps its earlier ViewState value, which
        /// is empty when it was never set.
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
        /// Fills the interval drop-down with all intervals and picks the text column by the
        /// ConnectionInfo culture name: zh-cht, en, and FName for any other culture. The values are
        /// FID. Later code matches them against period interval ids after upper-casing the item
        /// values.
        /// </summary>
        private void BindExmMode()
        {

            drpExmMode.DataSource = GetIntervalDatasource();
            switch (base.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
            {
                case "zh-cht":
                    drpExmMode.DataTextField = "FName_CHT";
                    break;
                case "en":
                    drpExmMode.DataTextField = "FName_EN";
                    break;
                default:
                    drpExmMode.DataTextField = "FName";
                    break;
            }
            drpExmMode.DataValueField = "FID";
            drpExmMode.DataBind();

        }
        /// <summary>
        /// Sets the banner caption from a localized resource. Page_Load calls it on every request,
        /// postbacks included.
        /// </summary>
        private void InitText()
        {
            this.MyBanner1.text = HRResource.GetResource("计划及执行管理", "009036039846");
        }

        /// <summary>
        /// The steps before the IsPostBack check run on every request: resources, permission code,
        /// current user, an empty script, PeriodStatus "1" and an empty pageFlag. Only the first
        /// request reads the query string, binds the drop-downs, selects the employee and period,
        /// and calls BindPlanData. Postbacks reach BindPlanData through the event handlers instead.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(MyPlanView));
            Guid[] pers = { new Guid("C76DF12A-6892-4559-A394-AF1D8BCD1043") };
            rangeCodes = WebUtils.GetPermissionCode(pers);

            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());

            // Cleared first so that only a message set later in this request is sent to the client
            // as script.
            lt_script.Text = "";
            PeriodStatus = "1";
            // Reset on every request and set from the query string only on the first load, so on
            // postbacks pageFlag always reads as empty.
            ViewState["pageFlag"] = "";
            InitText();
            if (!this.IsPostBack)
            {
                // Period ids from the query string seed the hidden fields. A non-empty curPeriodID
                // makes BindPlanData load that period directly instead of searching by date, and
                // it also skips the default-interval lookup below.
                if (Request["curPeriodID"] != null)
                {
                    hdCurPeriodID.Value = Request["curPeriodID"];
                }

                if (Request["perPeriodID"] != null)
                {
                    hdPerPeriodID.Value = Request["perPeriodID"];
                }
                if (Request["pageFlag"] != null)
                {
                    ViewState["pageFlag"] = Request["pageFlag"];
                }
                BindExmMode();
                // Both values come from the query string. An EmpID that is not in GUID format
                // throws from the Guid constructor below.
                string empid = Request.QueryString["EmpID"];
                string startDate = Request.QueryString["StartDate"];
                try
                {
                    // If this check throws, the user is sent to the error page, and the grid is
                    // still bound empty before the method returns.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("gr");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    this.BindNullObjDatasource();
                    return;
                }
                Guid employeeID = Guid.Empty;

                // With no EmpID, the logged-in employee's id from ConnectionInfo is used, so the
                // page starts from the caller's own list of underlings.
                if (empid == null || empid == "")
                {
                    employeeID = new Guid(this.ConnectionInfo.EmployeeOrgInfo.EmployeeID);
                }
                else
                {
                    employeeID = new Guid(empid);
                }
                emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(employeeID);

                // GetUnderling supplies the rows of the employee list. With zero rows, both
                // drop-downs are disabled, an alert followed by clear_toolbar() is queued, and the
                // grid is bound empty.
                DataTable dtemp3 = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManager.GetUnderling(emp);
                if (dtemp3.Rows.Count == 0)
                {
                    this.drpEmp.Enabled = false;
                    this.drpExmMode.Enabled = false;
                    lt_script.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 当前没有员工需要填写我的计划。", "009036039863") + "');clear_toolbar();";
                    this.BindNullObjDatasource();
                    return;
                }
                else
                {
                    // Marks the initial bind as unfinished. Every exit path of BindPlanData that
                    // binds the grid sets it to "true".
                    hdFlag1.Value = "false";
                    if (dtemp3 != null)
                    {
                        this.drpEmp.DataValueField = "EM_ID";
                        this.drpEmp.DataTextField = "Name";
                        this.drpEmp.DataSource = dtemp3;
                        this.drpEmp.DataBind();
                    }
                    else
                    {
                        this.BindNullObjDatasource();
                        return;
                    }
                    if (drpEmp.Items.Count == 0)
                    {
                        lt_script.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
                        this.BindNullObjDatasource();
                        return;
                    }

                    // Selects the item whose value matches employeeID, ignoring case and
                    // surrounding spaces. If no item matches, the drop-down keeps its default
                    // first item, so the first underling is shown.
                    if (employeeID != Guid.Empty)
                    {
                        for (int i = 0; i < drpEmp.Items.Count; i++)
                        {
                            if (drpEmp.Items[i].Value.Trim().ToLower() == employeeID.ToString().ToLower())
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

                    // Runs only when no period id came in. The employee's default interval is
                    // looked up, with a fixed id as fallback, and then selected in drpExmMode.
                    // Only the item value is upper-cased in the comparison, so the id has to be in
                    // upper case to match.
                    if (this.hdCurPeriodID.Value == "")
                    {
                        string currentPeriodId = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetDefultPeriodId(employeeID);
                        if (currentPeriodId == "")
                        {
                            currentPeriodId = "BCDB85DC-B784-409B-998B-FBA8B506F9C2";//设置默认的通用周期
                        }
                        if (currentPeriodId != "")
                        {
                            for (int i = 0; i < drpExmMode.Items.Count; i++)
                            {
                                if (drpExmMode.Items[i].Value.ToUpper() == currentPeriodId)
                                {
                                    drpExmMode.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                    // Binds with the employee and interval selected above. Navigation postbacks
                    // re-enter BindPlanData directly.
                    this.BindPlanData();
                }
            }
        }
        /// <summary>
        /// 获取动态字段
        /// </summary>
        /// <param name="arrFieldDefinedName"></param>
        /// <param name="arrFieldDisplayStatus"></param>
        private void GetFieldInfo(out string[] arrFieldDefinedName, out string[] arrFieldDisplayStatus)
        {
            // Returns twelve labels and twelve "0"/"1" display flags in the order of fieldNames
            // below: executor name, code, position, department, superior name, superior position,
            // plan notes, own completion, superior advice, superior score, own signature and
            // superior signature. Both arrays are cached in hidden inputs as comma-joined text.
            // Only a request whose posted cache is empty queries MyPlanItemSetting; the others
            // split the cached text.
            System.Guid productId = new System.Guid("245DB038-C567-49F4-9778-334003680F2F");
            string fieldCodes = "BACE0C09-769E-4355-AE3F-6A321F7265AB,47207556-AECD-4F28-A04B-073FCC0D0E55,1C21EBB5-6B85-423E-800B-AE80BAB12CA8,236ABC99-4439-4E78-990C-A6E711BB7A15,3A0B0F56-111C-40DD-BF51-73353C7320E6,9C73F2DF-5113-4025-B3C8-628DB400DEC4";
            string fieldNames = "执行人姓名|执行人职员代码|执行人职位|执行人部门|上级姓名|上级职位|计划备注说明|本人完成情况|上级建议|上级评分|本人签字|上级签字";
            string strTemp = "";
            string strTemp1 = "";
            if (hdFieldNameCache.Value.Trim() == "")
            {
                //没找到缓存？到数据库里查
                arrFieldDefinedName = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanItemSetting.GetItemField(productId, fieldCodes, fieldNames);
                // Joins the labels with commas and removes the trailing comma. For example, labels
                // A and B become "A,B" in hdFieldNameCache.
                for (int i = 0; i < arrFieldDefinedName.Length; i++)
                {
                    strTemp = strTemp + arrFieldDefinedName[i] + ",";
                }
                strTemp = strTemp.Substring(0, strTemp.Length - 1);
                hdFieldNameCache.Value = strTemp;
            }
            else
            {
                //找到了？？？
                strTemp = hdFieldNameCache.Value.Trim();
                arrFieldDefinedName = strTemp.Split(',');
            }

            // Uses the same caching pattern for the display flags, for example "1,0,1,..." in
            // hdDisplayStatus. Index n here refers to the same field as label index n.
            if (hdDisplayStatus.Value.Trim() == "")
            {
                arrFieldDisplayStatus = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanItemSetting.GetItemFieldDisplay(productId, fieldCodes, fieldNames);
                for (int i = 0; i < arrFieldDisplayStatus.Length; i++)
                {
                    strTemp1 = strTemp1 + arrFieldDisplayStatus[i] + ",";
                }
                strTemp1 = strTemp1.Substring(0, strTemp1.Length - 1);
                hdDisplayStatus.Value = strTemp1;
            }
            else
            {
                strTemp1 = hdDisplayStatus.Value.Trim();
                arrFieldDisplayStatus = strTemp1.Split(',');
            }
        }

        /// <summary>
        /// Writes inputValue into the first empty slot from index 1 upward, because slot 0 holds
        /// the executor line. printTitle resets all six slots and then calls this at most five
        /// times, so an empty slot is always found before index 6. Example: with slots 1 and 2
        /// filled, the loop stops at 3 and the value goes there.
        /// </summary>
        protected void fillHtmlOutPut(string inputValue)
        {
            int i = 1;
            for (i = 1; i <= 5; i++)
            {
                //打印内容的最后一个存储的控件内容的索引是：4
                if (HtmlOutPut[i].ToString() == "")
                {
                    break;
                }
            }
            HtmlOutPut[i] = inputValue;
        }
        /// <summary>
        /// 页面顶部显示个人信息
        /// </summary>
        /// <param name="emp"></param>
        protected void printTitle(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp)
        {
            //设置员工信息的显示状态
            string[] arrNames;
            string[] arrDisplayState;
            // Hides the executor label and the employee drop-down when flag 0 is "0". Slot 0 of
            // HtmlOutPut is still filled in that case.
            this.GetFieldInfo(out arrNames, out arrDisplayState);
            lbExecutorName.Text = arrNames[0] + ": ";
            if (arrDisplayState[0] == "0")
            {
                lbExecutorName.Visible = false;
                drpEmp.Visible = false;
            }

            #region 个人信息表


            // Resets all six output slots before filling them, so switching to another employee
            // leaves no lines from the previous one. The assignment also stores the list in
            // ViewState.
            HtmlOutPut = new ArrayList(6);
            for (int i = 0; i < 6; i++)
            {
                HtmlOutPut.Add("");
            }
            // The executor line takes the drop-down's selected text, not emp's name, so an item
            // has to be selected at this point.
            HtmlOutPut[0] = arrNames[0] + ": " + drpEmp.SelectedItem.Text;
            //职员代码
            if (arrDisplayState[1] == "1")
            {
                fillHtmlOutPut(arrNames[1] + ": " + emp.Code);
            }
            // Optional lines are appended in a fixed order, each only when its flag is "1", so the
            // slot a line lands in depends on which earlier lines are shown. For example, with the
            // code hidden and the position shown, the position goes into slot 1.
            if (arrDisplayState[2] == "1")
            {
                fillHtmlOutPut(arrNames[2] + ": " + Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManager.GetPrimaryPositionName(emp.ID));
            }
            if (arrDisplayState[3] == "1")
            {
                string departmentName = "";
                // Any exception while reading the department leaves the name empty instead of
                // stopping the page.
                try
                {
                    departmentName = ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit)emp.Department).Name;
                }
                catch
                {
                }
                fillHtmlOutPut(arrNames[3] + ": " + departmentName);
            }
            //设置上级姓名和职位
            string[] superior = mypaln.findUpPName(emp);
            // Index 1 of findUpPName's result is used as the superior name and index 0 as the
            // superior position.
            if (arrDisplayState[4] == "1")
            {
                fillHtmlOutPut(arrNames[4] + ": " + superior[1]);
            }
            if (arrDisplayState[5] == "1")
            {
                fillHtmlOutPut(arrNames[5] + ": " + superior[0]);
            }

            // Guarded by SelectedIndex, so the title label is only filled when an employee is
            // selected.
            if (this.drpEmp.SelectedIndex >= 0)
                this.lbTitleExecutorName.Text = this.drpEmp.SelectedItem.Text;
            #endregion
        }

        /// <summary>
        /// Labels the plan, completion, advice, score and signature areas from labels 6 to 11. It
        /// copies the signature texts and dates from record when there is one, and hides each area
        /// whose flag is "0". It never sets Visible back to true.
        /// </summary>
        private void PrintOtherTitle(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessRecord record)
        {
            //设置员工信息的显示状态
            string[] arrNames;
            string[] arrDisplayState;
            this.GetFieldInfo(out arrNames, out arrDisplayState);
            lbPlanUp.Text = arrNames[6] + ": ";

            lbPlanComplete.Text = arrNames[7] + ": ";
            lbMeanUp.Text = arrNames[8] + ": ";
            lbMark.Text = arrNames[9] + ": ";
            lbSelfSign.Text = arrNames[10] + ": ";
            lbSeniorSign.Text = arrNames[11] + ": ";
            // With a null record, the signature boxes and date labels keep the text they already
            // had.
            if (null != record)
            {
                //签字
                this.txtSelfSign.Text = record.FSelfSign;
                this.lbSelfSignDate.Text = record.FSelfSignDate;

                this.txtSeniorSign.Text = record.FSeniorSign;
                this.lbSeniorSignDate.Text = record.FSeniorSignDate;
            }
            if (arrDisplayState[6] == "0")
            {
                lbPlanUp.Visible = false;
                tbPlanUp.Visible = false;
            }
            if (arrDisplayState[7] == "0")
            {
                lbPlanComplete.Visible = false;
                tbPlanComplete.Visible = false;
            }
            if (arrDisplayState[8] == "0")
            {
                lbMeanUp.Visible = false;
                tbMeanUp.Visible = false;
            }
            if (arrDisplayState[7] == "1" && arrDisplayState[8] == "1")
            {
                this.PlanCompleteCellWidth = "50%";

            }
            // Flag 9 hides the whole plMark panel rather than a single label and text box.
            if (arrDisplayState[9] == "0")
            {
                plMark.Visible = false;
            }
            if (arrDisplayState[10] == "0")
            {
                lbSelfSign.Visible = false;
                txtSelfSign.Visible = false;
                lbSelfSignDate.Visible = false;
            }
            if (arrDisplayState[11] == "0")
            {
                lbSeniorSign.Visible = false;
                txtSeniorSign.Visible = false;
                lbSeniorSignDate.Visible = false;
            }
        }

        /// <summary>
        /// The central rebind, used by the first load and by every postback handler. It loads the
        /// selected employee and sets Status, then resolves currentPeriod. If there is no period,
        /// or the period is disabled, it stops with an empty grid. Otherwise it formats the period
        /// label, finds the neighbouring periods, loads the plan record and binds the grid.
        /// </summary>
        private void BindPlanData()
        {
            // Reads the employee from the drop-down, not from the emp field, so the selection on
            // the posted form decides whose plan is shown.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new System.Guid(this.drpEmp.SelectedItem.Value));

            if (emp != null)
            {
                printTitle(emp);
            }


            // Status becomes "self" when the logged-in user is the shown employee's user account,
            // and "other" otherwise.
            if (CurrentUser.ID == emp.userID)
            {
                Status = "self";
            }
            else
            {
                Status = "other";
            }
            // Without a period id, the period that contains hdCurDate (today when empty) is
            // searched for first within the selected interval and then across all intervals. A hit
            // in the second search moves drpExmMode to that period's interval.
            if (this.hdCurPeriodID.Value == "")
            {
                if (this.hdCurDate.Value == "")
                {
                    // ToShortDateString here and DateTime.Parse below both use the current
                    // culture, so the text round-trips within the same culture.
                    this.hdCurDate.Value = System.DateTime.Today.ToShortDateString();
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
                        string ss = this.currentPeriod.FWeekPlanInterval.ToString().ToUpper();
                        if (ss != "")
                        {
                            for (int i = 0; i < drpExmMode.Items.Count; i++)
                            {
                                if (drpExmMode.Items[i].Value.ToUpper() == ss)
                                {
                                    drpExmMode.SelectedIndex = i;
                                    break;
                                }
                            }
                        }

                    }
                    else
                    {
                        // Left empty so that the next request searches by date again.
                        this.hdCurPeriodID.Value = "";
                    }

                }


            }
            else
            {
                // With a known period id, the period is loaded directly, and drpExmMode follows
                // its FWeekPlanInterval. Both sides of that comparison are upper-cased.
                this.currentPeriod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.FindPeriodRecord(new System.Guid(this.hdCurPeriodID.Value));
                string ss = this.currentPeriod.FWeekPlanInterval.ToString().ToUpper();
                if (ss != "")
                {
                    for (int i = 0; i < drpExmMode.Items.Count; i++)
                    {
                        if (drpExmMode.Items[i].Value.ToUpper() == ss)
                        {
                            drpExmMode.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            //周期为空
            if (null == currentPeriod)
            {
                // No period could be resolved: the period label is cleared, the record labels are
                // set without a record, and the grid is bound empty before returning.
                this.firtdisplaymess = false;
                this.nullPeriod = false;
                lbPeriod1.Text = "";
                PrintOtherTitle(null);
                BindNullObjDatasource();
                if (this.firtdisplaymess)
                {
                    lt_script.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("可供填写计划的过程期间系统管理员还未设置，或者已经启用的过程管理期间的起止日期不是当前日期，如需要请联系相关负责人设置并启用所需的过程管理期间。", "009036039884") + "');";
                }
                hdFlag1.Value = "true";
                return;

            }
            //若周期的状态为停用
            if (this.currentPeriod.FState == 0)
            {
                // FState 0 marks a disabled period. The date moves to its start, the label is
                // still formatted and PeriodStatus becomes "0", but no plan record is loaded.
                this.firtdisplaymess = false;
                PeriodStatus = "0";
                this.BindNullObjDatasource();
                this.hdCurDate.Value = this.currentPeriod.FStartTime.ToShortDateString();
                timeChange(this.drpExmMode.SelectedItem.Value, currentPeriod.FStartTime, currentPeriod.FEndTime);
                if (this.firtdisplaymess)
                {
                    string js = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统管理员还没有将过程管理期间〔{0} ~ {1}〕设置为“启用”状态，所以还不能填写，如需要请联系相关负责人“启用”所需的过程管理期间。", "009036039879");
                    js = string.Format(js, this.currentPeriod.FStartTime.ToShortDateString(), this.currentPeriod.FEndTime.ToShortDateString());
                    lt_script.Text = "alert('" + js + "');";
                }
                hdFlag1.Value = "true";
                return;

            }

            // From here the period is usable. hdCurDate is pinned to its start, so a later date
            // search finds the same period.
            this.hdCurDate.Value = this.currentPeriod.FStartTime.ToShortDateString();
            if (currentPeriod.IsWritePlan == 0)
            {
                this.isAllowWrit = false;
            }

            //计划起始时间格式化
            timeChange(this.drpExmMode.SelectedItem.Value, currentPeriod.FStartTime, currentPeriod.FEndTime);
            // Loads every period of the selected interval and finds the row that matches
            // hdCurPeriodID, which supplies the date range and the neighbouring ids. Example with
            // rows P0, P1 and P2 and current P1: previous is P0 and next is P2. For P0 the
            // previous id is empty, and for P2 the next id is empty. If no row matches, those
            // hidden fields keep their earlier values.
            this.myplanperiod = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetMyPeriodByIntervalID(new Guid(this.drpExmMode.SelectedValue));
            for (int i = 0; i < myplanperiod.Rows.Count; i++)
            {
                if (myplanperiod.Rows[i]["FID"].ToString().ToLower() == this.hdCurPeriodID.Value.ToLower())
                {
                    this.hdCurDate.Value = myplanperiod.Rows[i]["FStartTime"].ToString();
                    this.beginTime.Value = myplanperiod.Rows[i]["FStartTime"].ToString();
                    this.endTime.Value = myplanperiod.Rows[i]["FEndTime"].ToString();
                    if (i > 0)
                    {
                        this.hdPerPeriodID.Value = myplanperiod.Rows[i - 1]["FID"].ToString();
                    }
                    if (i == 0)
                    {
                        this.hdPerPeriodID.Value = "";
                    }
                    if (i < this.myplanperiod.Rows.Count - 1)
                    {
                        this.hdNextPeriodID.Value = myplanperiod.Rows[i + 1]["FID"].ToString();
                    }
                    if (i == this.myplanperiod.Rows.Count - 1)
                    {
                        this.hdNextPeriodID.Value = "";
                    }
                    break;
                }
            }


            // Initial runs with the local emp and CurrentUser before the record of the current
            // period id is looked up.
            mypaln.Initial(emp, CurrentUser);
            planrecord = mypaln.FindPlanRecord(new System.Guid(this.hdCurPeriodID.Value));
            // A found record sets planid, which GetWorkItemDatasource uses when BindObjDatasource
            // fetches the rows. Without a record, the text boxes are cleared and an empty grid is
            // bound.
            if (null != this.planrecord)
            {
                planid = planrecord.RecordID;
                ClearDisplay();
                Display(this.planrecord, emp);
                hdFlag1.Value = "true";

                this.BindObjDatasource();
            }
            else
            {
                ClearDisplay();
                this.firtdisplaymess = false;

                this.BindNullObjDatasource();

                hdFlag1.Value = "true";

            }
            //取出计划标题，分别供
            //计划标题1，本人填写
            //计划标题2，中间商填写进行重新设置

            PrintOtherTitle(this.planrecord);
        }

        /// <summary>
        /// Configures KDSpread1 through parallel pipe-separated strings: header captions, field
        /// names, cell types and column widths, which need the same number of entries. Nine fixed
        /// columns come first. Eight of them are hidden id or status columns with width 0, and one
        /// is a selection checkbox of width 5. The columns configured for HM_EM_WorkItem follow.
        /// </summary>
        private void BindObjDatasource()
        {
            this.KDSpread1.ExtentX = 10;
            this.KDSpread1.ExtentY = 90;
            this.KDSpread1.Width = "98%";
            this.KDSpread1.Height = "250px";

            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            System.Guid productId = new System.Guid("245DB038-C567-49F4-9778-334003680F2F");
            string strTableName = "HM_EM_WorkItem";
            string fieldCodes = "";
            string fieldNames = "";
            string fieldCellTypeStr = "";
            string fieldWidth = "";

            // GetAllItemField returns the configured captions, field names and widths through the
            // ref strings.
            Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanItemSetting.GetAllItemField(productId, strTableName, ref fieldCodes, ref fieldNames, ref fieldWidth);//(系统名称，表明，字段名称，字段码，字段宽度)
            fieldCodes = "ID|PlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|" + HRResource.GetResource("选中", "009036039933") + "|" + fieldCodes;

            // Id columns are renamed to their name columns, for example FExecutorID to
            // FExecutorName, in both the cell-type source and fieldNames, so the two lists stay
            // aligned.
            fieldCellTypeStr = fieldNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            fieldNames = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected|" + fieldNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            string[] astr = fieldCellTypeStr.Split('|');
            fieldCellTypeStr = "";
            string cellType = "";
            // Gives each configured field a type suffix: ComboBox, Float or Date for the fields
            // listed, and none for the rest. Example: "ItemCategory|FExecutorName|FPlanUseHours"
            // becomes "ItemCategory=ComboBox|FExecutorName|FPlanUseHours=Float".
            for (int i = 0; i < astr.Length; i++)
            {
                switch (astr[i].Trim())
                {
                    case "ItemCategory":
                        fieldCellTypeStr = "ItemCategory=ComboBox";
                        break;
                    case "FWorkProgress":
                        fieldCellTypeStr = "FWorkProgress=ComboBox";
                        break;
                    case "FWorkProgressPer":
                        fieldCellTypeStr = "FWorkProgressPer=Float";
                        break;
                    case "FPlanStartTime":
                        fieldCellTypeStr = "FPlanStartTime=Date";
                        break;
                    case "FPlanEndTime":
                        fieldCellTypeStr = "FPlanEndTime=Date";
                        break;
                    case "FRealStartTime":
                        fieldCellTypeStr = "FRealStartTime=Date";
                        break;
                    case "FRealEndTime":
                        fieldCellTypeStr = "FRealEndTime=Date";
                        break;
                    case "FPlanUseHours":
                        fieldCellTypeStr = "FPlanUseHours=Float";
                        break;
                    case "FRealUseHours":
                        fieldCellTypeStr = "FRealUseHours=Float";
                        break;
                    default:
                        fieldCellTypeStr = astr[i].Trim();
                        break;
                }
                cellType = cellType + fieldCellTypeStr + "|";
            }
            // Drops the trailing pipe. Split always yields at least one entry, so cellType is
            // never empty at this point.
            cellType = cellType.Substring(0, cellType.Length - 1);
            cellType = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected=CheckBox|" + cellType;
            // The nine leading widths match the nine fixed columns put in front of the other three
            // lists.
            fieldWidth = "0|0|0|0|0|0|0|0|5|" + fieldWidth;

            this.KDSpread1.HeaderText = fieldCodes;
            this.KDSpread1.FieldText = fieldNames;
            this.KDSpread1.CellTypes = cellType;
            this.KDSpread1.ColsWidth = fieldWidth;


            //为了在绑定时候存储字符串xml
            string combBoxStr = "ItemCategory=" + Init_DDLCompare() + "^FWorkProgress=" + Init_DDLScheduleState();
            // The two combo lists are joined as name=xml pairs separated by ^, and each name
            // matches a ComboBox column above.
            this.KDSpread1.ComboBoxDataSource_Str = combBoxStr;
            // The rows are the work items of planid, which BindPlanData sets before calling this.
            this.KDSpread1.DataSource = this.GetWorkItemDatasource();
        }

        /// <summary>
        /// Builds the same column layout as BindObjDatasource, so the grid looks the same without a
        /// record, but binds an empty DataTable. Its type switch also maps FIssueTime to Date.
        /// </summary>
        private void BindNullObjDatasource()
        {
            this.KDSpread1.ExtentX = 10;
            this.KDSpread1.ExtentY = 90;
            this.KDSpread1.Width = "98%";
            this.KDSpread1.Height = "250px";

            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            System.Guid productId = new System.Guid("245DB038-C567-49F4-9778-334003680F2F");
            string strTableName = "HM_EM_WorkItem";
            string fieldCodes = "";
            string fieldNames = "";
            string fieldCellTypeStr = "";
            string fieldWidth = "";

            Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanItemSetting.GetAllItemField(productId, strTableName, ref fieldCodes, ref fieldNames, ref fieldWidth);//(系统名称，表明，字段名称，字段码，字段宽度)
            fieldCodes = "ID|PlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|" + HRResource.GetResource("选中", "009036039933") + "|" + fieldCodes;

            fieldCellTypeStr = fieldNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            fieldNames = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected|" + fieldNames.Replace("FExecutorID", "FExecutorName").Replace("FRegisterID", "FRegisterName").Replace("FIssuerId", "FIssuerName").Replace("FIssueStatus", "FIssueStatusName");
            string[] astr = fieldCellTypeStr.Split('|');
            fieldCellTypeStr = "";
            string cellType = "";
            for (int i = 0; i < astr.Length; i++)
            {
                switch (astr[i].Trim())
                {
                    case "ItemCategory":
                        fieldCellTypeStr = "ItemCategory=ComboBox";
                        break;
                    case "FWorkProgress":
                        fieldCellTypeStr = "FWorkProgress=ComboBox";
                        break;
                    case "FWorkProgressPer":
                        fieldCellTypeStr = "FWorkProgressPer=Float";
                        break;
                    case "FPlanStartTime":
                        fieldCellTypeStr = "FPlanStartTime=Date";
                        break;
                    case "FPlanEndTime":
                        fieldCellTypeStr = "FPlanEndTime=Date";
                        break;
                    case "FRealStartTime":
                        fieldCellTypeStr = "FRealStartTime=Date";
                        break;
                    case "FIssueTime":
                        fieldCellTypeStr = "FIssueTime=Date";
                        break;
                    case "FRealEndTime":
                        fieldCellTypeStr = "FRealEndTime=Date";
                        break;
                    case "FPlanUseHours":
                        fieldCellTypeStr = "FPlanUseHours=Float";
                        break;
                    case "FRealUseHours":
                        fieldCellTypeStr = "FRealUseHours=Float";
                        break;
                    default:
                        fieldCellTypeStr = astr[i].Trim();
                        break;
                }
                cellType = cellType + fieldCellTypeStr + "|";
            }
            cellType = cellType.Substring(0, cellType.Length - 1);
            cellType = "FID|FPlanID|FExecutorID|FRegisterID|FRefObjId|FIssuerId|FParentId|FIssueStatus|FSelected=CheckBox|" + cellType;
            fieldWidth = "0|0|0|0|0|0|0|0|5|" + fieldWidth;
            this.KDSpread1.HeaderText = fieldCodes;
            this.KDSpread1.FieldText = fieldNames;
            this.KDSpread1.CellTypes = cellType;
            this.KDSpread1.ColsWidth = fieldWidth;

            //为了在绑定时候存储字符串xml
            string combBoxStr = "ItemCategory=" + Init_DDLCompare() + "^FWorkProgress=" + Init_DDLScheduleState();
            this.KDSpread1.ComboBoxDataSource_Str = combBoxStr;

            this.KDSpread1.DataSource = new DataTable();
        }

        /// <summary>
        /// Returns the ItemCategory combo list as KDSpread XML built from a public code list.
        /// CodeId is the value, and the text column is chosen by CultureName: zh-cht, en, or FName
        /// for any other culture.
        /// </summary>
        private string Init_DDLCompare()
        {
            System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BasePublicCode.GetBasePublicCodeList(new System.Guid("9CACED83-986B-46C0-BD1F-B804DE4AD7B4"));
            string strDescription = "";
            switch (this.CultureName)
            {
                case "zh-cht":
                    {
                        strDescription = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_CHT", "CodeId");
                        break;
                    }
                case "en":
                    {
                        strDescription = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_EN", "CodeId");
                        break;
                    }
                default:
                    {
                        strDescription = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName", "CodeId");
                        break;
                    }
            }
            return strDescription;
        }
        /// <summary>
        /// 帮定一个对象的属性，供显示
        /// </summary>
        /// <param name="record"></param>
        private void Display(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessRecord record, Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp)
        {
            // With a record, the four text boxes come from it, the score scale comes from its
            // MarkType, and both title blocks are printed again. Without a record, the scale comes
            // from mypaln after Initial, the period label is formatted and the boxes are cleared.
            // drpExmMode is disabled on both paths.
            if (null != record)
            {
                this.tbPlanUp.Text = record.TaskContent;
                this.tbPlanComplete.Text = record.Report;
                this.tbMeanUp.Text = record.Remark;
                // A negative Mark shows as an empty box. For example, -1 gives "" and 0 gives "0".
                if (record.Mark >= 0)
                {
                    this.tbMarkUp.Text = record.Mark.ToString();
                }
                else
                {
                    this.tbMarkUp.Text = "";
                }
                // A MarkType that cannot be parsed as a decimal, or is null, falls back to "100".
                // For example, "80" shows as 80.
                try
                {
                    lbMarkType.Text = decimal.Parse(record.MarkType).ToString();
                }
                catch (Exception)
                {
                    lbMarkType.Text = "100";
                }
                // Looks for a solution by the primary position first, then by each part-time
                // position in turn until one is found.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(new Guid(this.drpEmp.SelectedItem.Value));
                //能力评估权重继续继承，但不需要取值
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution solution = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolutionByProcess(employee.ID, employee.PrimaryPosition.ID, System.DateTime.Now);
                if (solution == null)
                {
                    foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos in employee.PartTimePositions)
                    {
                        solution = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolutionByProcess(employee.ID, pos.ID, System.DateTime.Now);
                        if (solution != null)
                        {
                            break;
                        }
                    }
                }
                drpExmMode.Enabled = false;
                printTitle(emp);
                try
                {
                    // Uses the same parse and fallback as lbMarkType, so SolutionMarkScore and the
                    // shown scale agree.
                    this.SolutionMarkScore = decimal.Parse(record.MarkType);
                }
                catch (Exception)
                {
                    this.SolutionMarkScore = 100;
                }
                PrintOtherTitle(record);
            }
            else
            {
                mypaln.Initial(emp, CurrentUser);
                drpExmMode.Enabled = false;
                printTitle(emp);
                // This path needs currentPeriod to be set already, because the period label is
                // formatted from it.
                timeChange(this.drpExmMode.SelectedItem.Value, currentPeriod.FStartTime, currentPeriod.FEndTime);
                try
                {
                    lbMarkType.Text = decimal.Parse(mypaln.MarkType).ToString();
                }
                catch (Exception)
                {
                    lbMarkType.Text = "100";
                }
                try
                {
                    this.SolutionMarkScore = decimal.Parse(mypaln.MarkType);
                }
                catch (Exception)
                {
                    this.SolutionMarkScore = 100;
                }

                ClearDisplay();
            }
        }

        /// <summary>
        /// Works like Init_DDLCompare but reads another public code list, and its XML feeds the
        /// FWorkProgress combo.
        /// </summary>
        private string Init_DDLScheduleState()
        {
            System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BasePublicCode.GetBasePublicCodeList(new System.Guid("BC6D1B2E-BA7A-4752-ACC5-A343DA2AD4A8"));
            string strDescription = "";
            switch (this.CultureName)
            {
                case "zh-cht":
                    {
                        strDescription = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_CHT", "CodeId");
                        break;
                    }
                case "en":
                    {
                        strDescription = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName_EN", "CodeId");
                        break;
                    }
                default:
                    {
                        strDescription = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName", "CodeId");
                        break;
                    }
            }
            return strDescription;
        }

        #region 解析
        /// <summary>
        /// 按计划取工作项数据
        /// </summary>
        /// <returns></returns>
        protected DataTable GetWorkItemDatasource()
        {
            // planid is Guid.Empty unless BindPlanData found a record in this request, because
            // page fields are not kept across postbacks.
            return Kingdee.ERP.HRMS.BusinessFacade.MyPlan.WorkItem.GetWorkItemByPlanID(this.planid);
        }
        #endregion

        /// <summary>
        /// 时间区间下拉列表数据源
        /// </summary>
        /// <returns></returns>
        protected DataTable GetIntervalDatasource()
        {
            return Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllInterval();
        }
        #region 事件
        /// <summary>
        /// The click only triggers a rebind. BindPlanData loads whatever period id hdCurPeriodID
        /// holds in the posted form.
        /// </summary>
        private void lbPreTime_Click(object sender, System.EventArgs e)
        {
            if (this.drpEmp.Items.Count == 0)
            {
                lt_script.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
                return;
            }
            this.BindPlanData();

        }

        /// <summary>
        /// Works like lbPreTime_Click: the target period is whatever hdCurPeriodID holds when the
        /// form is posted.
        /// </summary>
        private void lbNextTime_Click(object sender, System.EventArgs e)
        {
            if (this.drpEmp.Items.Count == 0)
            {
                lt_script.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
                return;
            }
            this.BindPlanData();
        }

        /// <summary>
        /// Clears the period id, so BindPlanData looks up the period by hdCurDate and the selected
        /// interval.
        /// </summary>
        private void lbStart_date_Click(object sender, System.EventArgs e)
        {
            if (this.drpEmp.Items.Count == 0)
            {
                lt_script.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
                return;
            }
            this.hdCurPeriodID.Value = "";
            this.BindPlanData();
        }
        /// <summary>
        /// Switching employee starts over from today. The period id is cleared, the date is set to
        /// today, the new employee's default interval is selected, and BindPlanData then resolves
        /// the period.
        /// </summary>
        private void drpEmp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            hdCurPeriodID.Value = "";
            if (this.drpEmp.Items.Count == 0)
            {
                lt_script.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 您已不需要做过程管理 ", "009036039825") + "');";
                return;
            }
            this.hdCurDate.Value = System.DateTime.Now.ToShortDateString();
            emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new System.Guid(this.drpEmp.SelectedItem.Value));

            // printTitle runs here and again inside BindPlanData, both times for the newly
            // selected employee.
            printTitle(emp);
            string currentPeriodId = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetDefultPeriodId(new System.Guid(this.drpEmp.SelectedItem.Value));
            if (currentPeriodId == "")
            {
                currentPeriodId = "BCDB85DC-B784-409B-998B-FBA8B506F9C2";
            }
            if (currentPeriodId != "")
            {
                for (int i = 0; i < drpExmMode.Items.Count; i++)
                {
                    // Only the item value is upper-cased, so a default id that is not in upper
                    // case leaves the earlier interval selected.
                    if (drpExmMode.Items[i].Value.ToUpper() == currentPeriodId)
                    {
                        drpExmMode.SelectedIndex = i;
                        break;
                    }
                }
            }

            if (CurrentUser.ID == emp.userID)
            {
                Status = "self";
            }
            else
            {
                Status = "other";
            }

            this.BindPlanData();
        }
        #endregion
        /// <summary>
        /// 计划起始时间格式化
        /// </summary>
        protected void timeChange(string Frequency, System.DateTime curDate, System.DateTime endDate)
        {
            
            // Frequency is the selected interval id as stored in the drop-down. The ids listed
            // produce a year, half-year, quarter, month or day label from curDate, and any other
            // id shows the start--end range. Half-year example: month 7 gives the second half and
            // month 6 the first half.
            switch (Frequency)
            {
                case "f0cb9a2b-5ff9-4d78-8c25-9ef22486831f":   //年度
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度]", "009036054004"), curDate.Year);
                    break;
                case "6bb37a02-57be-4c77-b989-9fae0e881deb":   //半年
                    if (curDate.Month > 6)
                    {
                        this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}下半年]", "009036054006"), curDate.Year);
                    }
                    else
                    {
                        this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}上半年]", "009036054005"), curDate.Year);
                    }
                    break;
                case "77558aaf-7534-4cde-a5d5-5e19654770bd":   //季度
                    TimeOfQuarter(curDate);
                    break;
                case "35f0a41e-4c74-419e-81a2-aa5d674653c3":   //月度
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年{1}月]", "009036054007"), curDate.Year, curDate.Month);
                    break;
                case "d0b1548b-9a49-4cb2-baf4-98497932780b":   //日度
                    this.lbPeriod1.Text = "[" + curDate.ToShortDateString()+"]";
                    break;
                default:
                    this.lbPeriod1.Text = "[" + curDate.ToShortDateString() + "--" + endDate.ToShortDateString() + "]";
                    break;
            }
        }
        /// <summary>
        /// 季度计算
        /// </summary>
        protected void TimeOfQuarter(System.DateTime curDate)
        {
            // Maps months 1–3, 4–6, 7–9 and 10–12 to the first through fourth quarter. For
            // example, month 5 gives the second quarter of curDate's year.
            switch (curDate.Month)
            {
                case 1:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第一季度]", "009036054000"), curDate.Year);
                    break;
                case 2:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第一季度]", "009036054000"), curDate.Year);
                    break;
                case 3:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第一季度]", "009036054000"), curDate.Year);
                    break;
                case 4:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第二季度]", "009036054001"), curDate.Year);
                    break;
                case 5:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第二季度]", "009036054001"), curDate.Year);
                    break;
                case 6:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第二季度]", "009036054001"), curDate.Year);
                    break;
                case 7:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第三季度]", "009036054002"), curDate.Year);
                    break;
                case 8:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第三季度]", "009036054002"), curDate.Year);
                    break;
                case 9:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第三季度]", "009036054002"), curDate.Year);
                    break;
                case 10:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第四季度]", "009036054003"), curDate.Year);
                    break;
                case 11:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第四季度]", "009036054003"), curDate.Year);
                    break;
                case 12:
                    this.lbPeriod1.Text = string.Format(HRResource.GetResource("[{0}年度第四季度]", "009036054003"), curDate.Year);
                    break;
                default:
                    this.lbPeriod1.Text = "Unknown";
                    break;
            }
        }

        #region 清空内容
        /// <summary>
        /// Empties only the four plan text boxes. The signature boxes and date labels are left as
        /// they are.
        /// </summary>
        private void ClearDisplay()
        {
            this.tbMarkUp.Text = string.Empty;
            this.tbMeanUp.Text = string.Empty;
            this.tbPlanComplete.Text = string.Empty;
            this.tbPlanUp.Text = string.Empty;
        }
        #endregion


        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent wires the handlers, including Page_Load, before base.OnInit, so they
        /// are attached before the Load and postback events are raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
