/*
 * Serves a page that creates a position under a parent position or an organizational unit,
 * optionally prefilled from a plan entry or a position requirement. Page_Load runs on every
 * request and rebuilds m_id, the parent position, from the query string, so the save handler
 * always sees the value resolved for the current request. The first load also fills the job
 * category list, its job list and the default dates. imgBtnSure_Click checks the count, name
 * uniqueness and validity dates, creates the position, and writes setting history and an operation
 * record. It then updates the source record, if any. Results reach the browser as script placed in
 * ltscript.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.WebUI;
using System.Web.Security;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// CreatePosition 的摘要说明。
    /// </summary>
    public class CreatePosition : Kingdee.HR.Base.KDBasePage
    {
        #region "Controls Define"
        /// <summary>
        /// btn_cancel_1 控件。
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        /// <summary>
        /// MyBanner1 控件。
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// MyBanner 控件。
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner;
        /// <summary>
        /// imgBtnSure 控件。
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        /// <summary>
        /// ltscript 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// lbscriptCloseWindow 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Literal lbscriptCloseWindow;
        /// <summary>
        /// txtPositionName 控件。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPositionName;

        /// <summary>
        /// txtPositionType 控件。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPositionType;

        /// <summary>
        /// hdPositionType 控件。
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionType;

        /// <summary>
        /// lbJobs 控件。
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbJobs;

        /// <summary>
        /// lbUpPosition 控件。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox lbUpPosition;

        /// <summary>
        /// txtNumber 控件。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtNumber;
        /// <summary>
        /// txtPositionSelfCode 控件。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPositionSelfCode;

        /// <summary>
        /// RequiredFieldValidator1 控件。
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        /// <summary>
        /// RegularExpressionValidator1 控件。
        /// </summary>
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        /// <summary>
        /// RegularExpressionValidator3 控件。
        /// </summary>
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;

        /// <summary>
        /// RequiredFieldValidator2 控件。
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        /// <summary>
        /// RequiredFieldValidator3 控件。
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        /// <summary>
        /// ddljc 控件。
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddljc;

        /// <summary>
        /// isUpdatePosition 控件。
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden isUpdatePosition;
        /// <summary>
        /// When checked, a successful save resets the form for another entry instead of closing the
        /// window or redirecting.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        /// <summary>
        /// Begin and end dates arrive as strings that the save parses with DateTime.Parse; an empty
        /// end date is rejected unless PassByEndDate is checked.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        /// <summary>
        /// Holds the request's flag value; "hrplanposition" makes the save update an HRPlanPosition
        /// instead of a ReqPosition.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden flag;
        /// <summary>
        /// Checked means the position has no end date, and DateTime.MinValue is then passed as the
        /// end date.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        /// <summary>
        /// ID of the parent position shown in lbUpPosition, or Guid.Empty as text when the unit has
        /// no higher unit.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpPositionId;
        /// <summary>
        /// Holds "false" in position mode, or the trimmed orgUnit query value otherwise; only the
        /// exact string "true" makes init_jobcategory and the save take the unit from hdOrgUnitID.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrgUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrgUnitID;
        #endregion

        #region "Attributes Define"
        /// <summary>
        /// Starts as Guid.Empty. Page_Load sets it first to the id query value and then to the
        /// parent position's ID, which the save uses. It is not kept in ViewState, so every
        /// postback depends on Page_Load recomputing it.
        /// </summary>
        private Guid m_id = new Guid();
        private string m_positionName;
        /// <summary>
        /// Source mode taken from the SetType query value and forced to "2" when SetPositionUnitID
        /// is given; "1" and "2" select the two source-update branches of the save.
        /// </summary>
        protected string m_type;
        /// <summary>
        /// Prefilled head count; it is copied into txtNumber only on the first load, so a user edit
        /// survives postbacks.
        /// </summary>
        private string m_needingNumber;
        protected string m_unitName;
        /// <summary>
        /// Comma-joined permission range codes, built once on the first load and kept in ViewState;
        /// reads as an empty string until set.
        /// </summary>
        protected string RangCode
        {
            get
            {
                if (ViewState["RangCode"] == null)
                    return "";
                else
                    return ViewState["RangCode"].ToString();
            }
            set
            {
                ViewState["RangCode"] = value;
            }
        }

        /// <summary>
        /// Becomes "true" after a save in continue-add mode; reads "false" until then because
        /// ViewState starts empty.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (ViewState["IsRefresh"] != null)
                    return ViewState["IsRefresh"].ToString();
                else
                    return "false";
            }
            set
            {
                ViewState["IsRefresh"] = value;
            }
        }

        #endregion

        #region "Web 窗体设计器生成的代码"

        /// <summary>
        /// Cleared for source modes "1" and "2"; as a plain field it returns to true on every
        /// request before Page_Load runs.
        /// </summary>
        protected bool showCheckBox = true;
        public CreatePosition()
        {
            // Hooks Page_Init in the constructor so that InitializeComponent wires Load and the
            // control events before the Load stage runs.
            Page.Init += new System.EventHandler(Page_Init);
        }

        /// <summary>
        /// 记录操作的组织结构单位是否是直接点击组织单位
        /// </summary>
        protected string IsOrgUnit
        {
            // Set to "true" only when the page is opened on an organizational unit with no higher
            // unit, that is, when the new position has no parent.
            get
            {
                if (ViewState["IsOrgUnit"] != null)
                    return ViewState["IsOrgUnit"].ToString();
                else
                    return "false";
            }
            set
            {
                ViewState["IsOrgUnit"] = value;
            }
        }
        #endregion

        #region "Events Handle"
        /// <summary>
        /// 页面加载事件
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CreatePosition));

            // Labels and validator messages are reassigned on every request, postbacks included.
            MyBanner.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职位","009019029367");
            PassByEndDate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("暂无截止日期", "009019029500");
            RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位名称不能为空！","009019029595");
            RequiredFieldValidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请填写编制！","009019029596");
            RegularExpressionValidator3.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("编制必须为数字！","009019029597");
            cbxContinueAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加","009019027590");
            // The id query value is required and must be a GUID, or new Guid throws. In org-unit
            // mode it names the unit; otherwise it names the parent position.
            m_id = new Guid(Request.QueryString["id"]);
            flag.Value = Request["flag"];
            // Name, mode and count come from the query string and may be replaced just below.
            m_positionName = Request.QueryString["PositionName"];
            m_type = Request.QueryString["SetType"];
            m_needingNumber = Request.QueryString["NeedingNumber"];

            // SetPositionUnitID switches to prefilling from a source record: its name and count
            // replace the query values, and m_type becomes "2".
            string id = Request["SetPositionUnitID"];
            if (id != null)
            {
                if (Request["flag"] == "hrplanposition")            //从人力资源计划新增职位
                {
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition planPostion = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition(new Guid(id));
                    m_positionName = planPostion.PositionName;
                    m_type = "2";
                    m_needingNumber = planPostion.PlanNumber.ToString();
                }
                else                                                //从职位需求新增职位
                {
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition reqPosition = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(new Guid(id));
                    m_positionName = reqPosition.PositionName;
                    m_type = "2";
                    m_needingNumber = reqPosition.ReqNumber.ToString();
                }
            }

            if (m_type == "1" || m_type == "2")
            {
                showCheckBox = false;//招聘/人事调配模块中暂时隐藏此功能
            }


            // A prefilled name locks the name box and sets isUpdatePosition to "1".
            if (m_positionName != "" && m_positionName != null)
            {
                txtPositionName.Text = m_positionName;
                txtPositionName.ReadOnly = true;
                isUpdatePosition.Value = "1";
            }
            // The count is copied only on the first load so a postback does not overwrite what the
            // user typed.
            if (!IsPostBack)
            {
                if (m_needingNumber != "" && m_needingNumber != null)
                    txtNumber.Text = m_needingNumber;
            }

            // Cleared on every request because Literal text persists in ViewState; otherwise an
            // alert or close script from the previous response would run again after a postback.
            ltscript.Text = "";

            // A non-empty orgUnit value means id names an organizational unit. The new position's
            // parent is then the principal position of that unit's higher unit.
            if (Request.QueryString["orgUnit"] != null && Request.QueryString["orgUnit"] != string.Empty)
            {
                hdOrgUnit.Value = Request.QueryString["orgUnit"].Trim();
                hdOrgUnitID.Value = m_id.ToString();
                // Example: for a department under a company, org is the company, and m_id becomes
                // the company's principal position.
                OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(m_id).HigherUp;
                if (org != null)
                {
                    Position p1 = org.PrincipalPosition;
                    // The parent's name is shown, and its ID is kept both in the hidden field and
                    // in m_id for the save.
                    lbUpPosition.Text = p1.Name;
                    hdUpPositionId.Value = p1.ID.ToString();
                    m_id = p1.ID;
                }
                else
                {
                    // A top unit with no higher unit gives no parent: m_id becomes Guid.Empty,
                    // which later skips the duplicate-name checks.
                    lbUpPosition.Text = "";
                    hdUpPositionId.Value = Guid.Empty.ToString();
                    m_id = Guid.Empty;
                    IsOrgUnit = "true";
                }
            }
            else
            {
                // Position mode: id is the parent position itself, and the new position's unit is
                // taken from it.
                hdOrgUnit.Value = "false";
                Position p = Position.GetPosition(m_id);
                lbUpPosition.Text = p.Name;
                hdOrgUnitID.Value = p.OrgUnitID.ToString();
                hdUpPositionId.Value = m_id.ToString();

            }
            // First load only: permission ranges, lists and default dates are set once and then
            // kept by ViewState across postbacks.
            if (!IsPostBack)
            {
                Guid SeletFrameStructUserPerissionBoardID = new Guid("CE990C5C-0939-4C44-9942-1BC7BFBC6F70");
                string[] nodelist = WebUtils.GetUserPermissionRanges(SeletFrameStructUserPerissionBoardID);
                // Non-empty codes are appended with a trailing comma, which is removed afterwards;
                // for example "A", "", "B" yields "A,B".
                foreach (string Node in nodelist)
                {
                    if (Node != string.Empty && Node != null)
                    {
                        RangCode = RangCode + Node + ",";
                    }
                }
                if (nodelist.Length > 0)
                {
                    RangCode = RangCode.Substring(0, RangCode.Length - 1);
                }
                // Categories must be bound before jobs because init_jobs reads the selected
                // category.
                init_jobcategory();
                init_jobs();
                // Defaults to no end date and a begin date of today in the server's short date
                // format.
                PassByEndDate.Checked = true;
                hdEndDate.Value = "";
                hdBeginDate.Value = DateTime.Now.ToShortDateString();
            }
        }

        /// <summary>
        /// 为职类绑定数据
        /// </summary>
        private void init_jobcategory()
        {
            ddljc.Items.Clear();
            JobCategoryCollection jcs;
            // Picks the unit whose categories apply: the hdOrgUnitID unit in org-unit mode,
            // otherwise the unit of position m_id. Page_Load must therefore have set both values
            // first.
            if (hdOrgUnit.Value == "true")
            {
                OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(new Guid(hdOrgUnitID.Value));
                // Business groups and companies use their own categories, the root uses the root
                // unit's as a business group, a department uses its company's, and any other
                // category yields an empty list.
                switch (ou.Category)
                {
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.BusinessGroup:
                        jcs = ((BusinessGroup)ou).JobCategorys;
                        break;
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Root:
                        jcs = ((BusinessGroup)BaseFramework.RootUnit).JobCategorys;
                        break;
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Company:
                        jcs = ((Company)ou).JobCategorys;
                        break;
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Department:
                        jcs = ((Department)ou).Company.JobCategorys;
                        break;
                    default:
                        jcs = new JobCategoryCollection();
                        break;
                }
            }
            else
            {
                Position position = Position.GetPosition(m_id);
                OrganizationalUnit ou = position.OrganizationalUnit;
                switch (ou.Category)
                {
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.BusinessGroup:
                        jcs = ((BusinessGroup)ou).JobCategorys;
                        break;
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Root:
                        jcs = ((BusinessGroup)BaseFramework.RootUnit).JobCategorys;
                        break;
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Company:
                        jcs = ((Company)ou).JobCategorys;
                        break;
                    case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Department:
                        jcs = ((Department)ou).Company.JobCategorys;
                        break;
                    default:
                        jcs = new JobCategoryCollection();
                        break;
                }
            }
            // A blank first item stands for no category, so index 0 never loads jobs.
            ListItem item = new ListItem(string.Empty, string.Empty);
            ddljc.Items.Add(item);
            foreach (JobCategory jc in jcs)
            {
                item = new ListItem(jc.Name, jc.ID.ToString());
                ddljc.Items.Add(item);
            }
        }

        /// <summary>
        /// 为职务绑定数据
        /// </summary>
        private void init_jobs()
        {
            lbJobs.Items.Clear();
            // Only a real category (index above 0) fills the list; the item values are job IDs,
            // which the save reads.
            if (ddljc.SelectedIndex > 0)
            {
                Guid id = new Guid(ddljc.SelectedItem.Value);
                JobCategory jc = new JobCategory(id);
                JobCollection jobs = jc.Jobs;
                ListItem item;
                foreach (Job job in jobs)
                {
                    item = new ListItem(job.Name, job.ID.ToString());
                    lbJobs.Items.Add(item);
                }
            }
        }
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();

            PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.CreatePosition"));
        }

        /// <summary>
        /// Wires the category change, the save click and Page_Load. Because ddljc's handler is
        /// attached here, choosing a category reloads the jobs on postback.
        /// </summary>
        private void InitializeComponent()
        {
            ddljc.SelectedIndexChanged += new System.EventHandler(this.ddljc_SelectedIndexChanged);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);


            btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009019027595");
            imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009019027594");
        }
        #endregion

        /// <summary>
        /// 数据保存,并将连续保存
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string PositionName = txtPositionName.Text.Trim();
            // The count must parse as an int. Zero is accepted; a negative value stops the save
            // with an alert.
            int need = int.Parse(txtNumber.Text.Trim());
            if (need < 0)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 职位编制必须大于等于0！ ", "009019029598") + "');";
                return;
            }

            Guid JobCategoryID;
            // JobCategoryID holds the selected job's ID from lbJobs, or Guid.Empty when no job is
            // selected.
            if (lbJobs.SelectedIndex < 0)
            {
                JobCategoryID = Guid.Empty;
            }
            else
            {
                JobCategoryID = new Guid(lbJobs.SelectedItem.Value);
            }
            // The parent is m_id as resolved by Page_Load for this request.
            Guid upperPositonID = m_id;
            Guid ouID;
            // The new position's unit is the hidden unit ID in org-unit mode, otherwise the parent
            // position's unit.
            if (hdOrgUnit.Value == "true")
            {
                ouID = new Guid(hdOrgUnitID.Value);
            }
            else
            {
                Position pos = new Position(upperPositonID);
                ouID = pos.OrganizationalUnit.ID;
            }
            // Duplicate checks run only when there is a parent. The name may not equal the
            // parent's name, nor the name of a child of the parent in the same unit. The
            // comparisons are exact and case-sensitive.
            if (upperPositonID != Guid.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position upperPosition = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(upperPositonID);
                if (upperPosition.Name == PositionName)
                {
                    string Url = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职位出错！", "009019029599"));
                    string strmessage = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("与上级同名，不能新建！", "009019029600"));
                    // The dialog URL carries the title and the message joined by "~", each
                    // URL-encoded, and the client function MsgWindow opens it.
                    string strurl = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + Url + "~" + strmessage + "\"";
                    ltscript.Text = "MsgWindow(" + strurl + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错 ", "009019029602") + "');";
                    return;
                }
                foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position p in upperPosition.NextPositions)
                {
                    if (p.Name == PositionName && p.OrganizationalUnit.ID == ouID)
                    {
                        string Url = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职位出错！", "009019029599"));
                        string strmessage = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该职位已存在，不能新建！", "009019029601"));
                        string strurl = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + Url + "~" + strmessage + "\"";
                        ltscript.Text = "MsgWindow(" + strurl + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错 ", "009019029602") + "');";
                        return;
                    }
                }

            }
            try
            {

                // When EnableStatus is "1", both validity dates must fall inside the current year
                // given by BaseInfo.
                string EnableStatus = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetPlanEnableStatus();
                int LocalYear = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetCurrentYear();
                // A non-positive year falls back to the server's current year.
                if (LocalYear <= 0)
                {
                    LocalYear = DateTime.Now.Year;
                }

                // The window covers the whole year inclusive: for year Y, minDate is Y-1-1 and
                // maxDate is Y-12-31 at midnight. begindate is cut to its date, so any day in that
                // range passes.
                DateTime minDate = DateTime.Parse(LocalYear.ToString() + "-1-1");
                DateTime maxDate = DateTime.Parse(LocalYear.ToString() + "-12-31");

                // Checked before parsing so that an empty begin date gives a message rather than a
                // parse error.
                if (hdBeginDate.Value == null || hdBeginDate.Value == "")
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 有效期开始日期不能为空！ ", "009019029603") + "');";
                    return;
                }

                DateTime begindate = DateTime.Parse(hdBeginDate.Value).Date;
                if (EnableStatus == "1")  //判断总人力资源规划中的启用状态
                {
                    DateTime begind = begindate;
                    int JudgeYearMin = DateTime.Compare(begind, minDate);
                    int JudgeYearMax = DateTime.Compare(begind, maxDate);

                    if (JudgeYearMin < 0 || JudgeYearMax > 0)
                    {
                        ShowMessage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位有效期的开始时间必须在", "009019029559") + minDate.ToShortDateString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("－", "009019029514") + maxDate.ToShortDateString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("之间!", "009019029515"));
                        return;
                    }

                }

                DateTime enddate;
                // An end date must be present, must lie inside the year window when planning is
                // enabled, and must be strictly later than the begin date. For example, equal
                // begin and end dates give Compare 0 and are rejected.
                if (!PassByEndDate.Checked)
                {
                    if (hdEndDate.Value == "" || hdEndDate.Value == null)
                    {
                        ShowMessage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位有效期的开始时间必须小于截止时间!", "009019029517"));
                        return;
                    }
                    enddate = DateTime.Parse(hdEndDate.Value);

                    if (EnableStatus == "1")  //判断总人力资源规划中的启用状态
                    {
                        DateTime endd = enddate;
                        int JudgeYearMin = DateTime.Compare(endd, minDate);
                        int JudgeYearMax = DateTime.Compare(endd, maxDate);

                        if (JudgeYearMin < 0 || JudgeYearMax > 0)
                        {
                            ShowMessage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位有效期的截止时间必须在", "009019029516") + minDate.ToShortDateString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("－", "009019029514") + maxDate.ToShortDateString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("之间!", "009019029515"));
                            return;

                        }
                    }

                    int isEndDayfirt = DateTime.Compare(begindate, enddate);
                    if (isEndDayfirt >= 0)
                    {
                        ShowMessage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位有效期的开始时间必须小于截止时间!", "009019029517"));
                        return;
                    }
                }
                else
                {
                    // With no end date, DateTime.MinValue is passed as the end date.
                    enddate = DateTime.MinValue;
                }

               
                // orgUnitLevel is 1 in org-unit mode and 0 in position mode, and is passed to the
                // create call.
                int orgUnitLevel = 0;
                if (hdOrgUnit.Value == "true")
                {
                    orgUnitLevel = 1;
                }
                // Creates the position and returns its new ID, which every later step uses.
                Guid positionID = Position.CreateWithDescription(PositionName, ouID, JobCategoryID, need, upperPositonID, txtPositionSelfCode.Text.Trim(), begindate, enddate, orgUnitLevel, hdPositionType.Value);

                PositionSettingHistory psh = new PositionSettingHistory();
                // Writes a setting-history entry with the count given twice and today's date.
                psh.SetPosSetttingHistory(positionID, need, need, DateTime.Now.Date);

                OrganizationalUnit u = OrganizationalUnit.GetOrganizationalUnit(ouID);

                // Records the creation under the current user, with CreateDate set to the begin
                // date before Record runs.
                PositionRecorder r = new PositionRecorder();
                r.OperatorID = WebUtils.CurrentUser.ID;
                Position ps = Position.GetPosition(positionID);
                r.CreatePosition(ps);
                r.CreateDate = begindate;
                r.Record();
                // Three follow-ups: source mode "1" loads the requirement unit named in session,
                // mode "2" marks the plan or requirement record as released, and anything else
                // redirects or resets. Modes 1 and 2 also require a prefilled name.
                if (m_positionName != "" && m_positionName != null && m_type == "1")		//放入职位需求
                {
                    // Session must hold SetPositionUnitID as a Guid here; otherwise the cast
                    // throws and the catch shows the message.
                    Guid id = (Guid)Session.Contents["SetPositionUnitID"];
                    CompanyRequirementUnit unit = new CompanyRequirementUnit(id);
                    unit.Status = 2;
                    // Continue-add clears the name, type and own code, resets the count to 1,
                    // rebinds the lists and shows a success alert.
                    if (cbxContinueAdd.Checked)
                    {
                        txtPositionName.Text = "";
                        txtPositionType.Text="";
                        txtPositionSelfCode.Text = "";
                        txtNumber.Text = "1";
                        init_jobcategory();
                        init_jobs();
                        ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 保存成功！ ", "009019028664") + "');";
                        IsRefresh = "true";
                    }
                    else
                    {
                        Window_Close();
                    }
                    return;
                }
                else if (m_positionName != "" && m_positionName != null && m_type == "2")	//职位需求选择记录
                {
                    // The source ID is read from the request again, and flag decides which kind of
                    // record it is.
                    Guid id = new Guid(Request["SetPositionUnitID"]);
                    if (flag.Value == "hrplanposition")
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition hrplanpos = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition(id);
                        hrplanpos.UpdateStatus = 1;                                     //已发布
                        hrplanpos.Save();
                    }
                    else
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition pos = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(id);
                        // The requirement record is linked to the new position before it is saved;
                        // the plan record only gets its status.
                        pos.PositionID = positionID;
                        pos.UpdateStatus = 1;                                       //已发布
                        pos.Save();
                    }
                    if (cbxContinueAdd.Checked)
                    {
                        txtPositionName.Text = "";
                        txtNumber.Text = "1";
                        init_jobcategory();
                        init_jobs();
                        // Setting returnValue to 'ok' passes a result back to the opening window
                        // while this dialog stays open for the next entry.
                        ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 保存成功！ ", "009019028664") + "');window.returnValue='ok';";
                        IsRefresh = "true";
                    }
                    else
                    {
                        Window_Close();
                    }
                    return;
                }
                else
                {
                    // In plain mode, continue-add also resets the dates to their first-load
                    // defaults.
                    if (cbxContinueAdd.Checked)
                    {
                        txtPositionName.Text = "";
                        txtNumber.Text = "1";
                        PassByEndDate.Checked = true;
                        hdEndDate.Value = "";
                        hdBeginDate.Value = DateTime.Now.ToShortDateString();
                        init_jobcategory();
                        init_jobs();
                        ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 保存成功！ ", "009019028664") + "');";
                        IsRefresh = "true";
                    }
                    else
                    {
                        // Otherwise it navigates to the position tree with the new position
                        // selected.
                        Response.Redirect(Server.UrlPathEncode("../OrganizationalManage/PositionFrameset.aspx?framebasename=position&treeviewname=position&frmrighturl=../Public/WelCome.aspx&SelectType=Position&ShowType=OrgUnit,Position&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&SelectedID=" + positionID.ToString()));
                    }

                }


            }

            catch (Exception ex)
            {
                // Any failure inside the try, from a date parse to a save, is shown in the error
                // dialog with the exception message.
                string Url = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增职位出错！","009019029604"));
                string strmessage = Server.UrlEncode(ex.Message);
                string strurl = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + Url + "~" + strmessage + "\"";

                ltscript.Text = "MsgWindow(" + strurl + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错 ", "009019029602") + "');";

            }
        }
        private void Window_Close()
        {
            // Emits script that sets the client variable m_dictReturn to true and then closes the
            // window.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }

        /// <summary>
        /// 职类发生变化，重新绑定数据
        /// </summary>
        private void ddljc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinds the jobs for the newly chosen category; a blank choice leaves the list
            // empty.
            init_jobs();
        }
        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="message"></param>
        private void ShowMessage(string message)
        {
            // The message is placed as is inside a double-quoted script string.
            ltscript.Text = string.Format("alert(\"{0}\")", message);
        }

    }
}
