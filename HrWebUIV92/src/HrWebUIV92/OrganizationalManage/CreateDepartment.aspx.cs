/*
 * Page for creating a new department under the parent organizational unit whose id arrives in the
 * "pid" query string. On first load it fills defaults: today's dates, an establishment count of 1,
 * and job category and job lists chosen by the parent's category. It also shows the parent's code
 * prefix and principal position. The parent id, permission range codes and a refresh flag live in
 * ViewState so they survive postbacks. Saving runs its checks in a fixed order and stops at the
 * first failure with an alert written into ltscript. It then creates the department and its
 * related records, and either clears the form for another entry or redirects to the organization
 * tree.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using System.Text.RegularExpressions;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 建立部门
    /// </summary>
    public class CreateDepartment : KDBasePage
    {

        #region 控件
        protected System.Web.UI.WebControls.TextBox txtDeptname;
        protected System.Web.UI.WebControls.TextBox txtResp;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.TextBox txtUnitCode;
        /// <summary>
        /// Holds the parent's structure code plus a trailing dot; the save handler puts this prefix
        /// in front of the segment typed into txtUnitCode.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox lbUnitCode;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorDepartment;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorPostion;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredUnitCode;
        protected System.Web.UI.WebControls.RegularExpressionValidator RequiredUnitCode2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorNumber;//编制
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionNumber;//编制
        /// <summary>
        /// Creation date as text in the server's short date format; the save handler parses it with
        /// DateTime.Parse, so it must stay in that culture's format.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        /// <summary>
        /// When checked, the position has no end date and the save handler passes DateTime.MinValue
        /// as the end date.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        protected System.Web.UI.WebControls.TextBox lbUpPosition;
        /// <summary>
        /// Guid string of the parent's principal position, or Guid.Empty as a string when the
        /// parent has none; parsed back into a Guid on save.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpPositionId;
        protected System.Web.UI.WebControls.TextBox txtTel;
        protected System.Web.UI.WebControls.TextBox txtFax;
        protected System.Web.UI.WebControls.TextBox txtSelfCode;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtUnitLevelName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitLevelId;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        /// <summary>
        /// Receives the payroll sync result only after a successful save with continue-add checked;
        /// it is blanked again on every request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        protected System.Web.UI.WebControls.TextBox txtNumber; //编制        
        protected System.Web.UI.WebControls.TextBox txtPositionSelfCode;
        protected System.Web.UI.WebControls.TextBox txtPositionType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionType;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.DropDownList ddljc;
        protected System.Web.UI.WebControls.DropDownList ddljobs;
        #endregion

        #region 属性
        /// <summary>
        /// Parent unit id kept in ViewState across postbacks; returns Guid.Empty until Page_Load
        /// stores it, and with Guid.Empty the save handler skips both duplicate-name checks.
        /// </summary>
        protected System.Guid m_parentunitid
        {
            get
            {
                if (ViewState["ParentUnitID"] != null)
                {
                    return (System.Guid)ViewState["ParentUnitID"];
                }
                return System.Guid.Empty;
            }
            set
            {
                ViewState["ParentUnitID"] = value;
            }
        }



        /// <summary>
        /// Defaults to "false" and is set to "true" at the start of every save attempt, even one
        /// that later fails validation.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (ViewState["IsRefresh"] != null)
                {
                    return ViewState["IsRefresh"].ToString();
                }
                return "false";
            }
            set
            {
                ViewState["IsRefresh"] = value;
            }
        }

        /// <summary>
        /// 考勤范围
        /// </summary>
        protected string RangesCode
        {
            // Comma-joined permission range codes built in Page_Load; empty when the user has no
            // ranges or before the first load has run.
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load, Click and SelectedIndexChanged
        /// handlers are attached before those events fire.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

        #region 事件函数
        /// <summary>
        /// Validator messages and labels are set on every request. Clearing ltscript and
        /// hdSalarySyn here means only script or values set later in the same request reach the
        /// page.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(CreateDepartment));
            RequiredFieldValidatorDepartment.ErrorMessage = HRResource.GetResource("部门名称不能为空！", "009019029299");
            RequiredFieldValidatorPostion.ErrorMessage = HRResource.GetResource("负责人职位名称不能为空！", "009019029504");
            RequiredUnitCode.ErrorMessage = HRResource.GetResource("组织架构码不能为空", "009019029565");
            RequiredUnitCode2.ErrorMessage = HRResource.GetResource("组织架构码应输入字母和数字！", "009019029554");
            RequiredFieldValidatorNumber.ErrorMessage = HRResource.GetResource("请填写编制！", "009019029596");
            RegularExpressionNumber.ErrorMessage = HRResource.GetResource("编制必须为数字！", "009019029597");
            MyBanner1.text = HRResource.GetResource("新建部门", "009019029562");

            this.cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009019027590");
            ltscript.Text = "";
            hdSalarySyn.Value = "";
            this.PassByEndDate.Text = HRResource.GetResource("暂无截止日期", "009019029500"); //暂无截止时间

            // Everything below runs once, on the first GET; postbacks keep these values through
            // ViewState and the posted form.
            if (!this.IsPostBack)
            {
                #region 权限范围
                // Module id whose permission ranges are read for the current user; it is used only
                // for this lookup.
                string strTimeReportModuleID = "203d5e11-f06b-4ea2-8835-1638c341e534";
                string[] userRange = WebUtils.GetUserPermissionRanges(new Guid(strTimeReportModuleID));


                // Joins the ranges with commas and no trailing separator, e.g. "A" and "B" give
                // "A,B"; with no ranges RangesCode keeps its empty default.
                if (userRange.Length > 0)
                {
                    string codes = string.Empty;
                    foreach (string code in userRange)
                    {
                        if (codes != string.Empty)
                        {
                            codes += ",";
                        }
                        codes += code;
                    }
                    RangesCode = codes;
                }
                #endregion
                // The pid value is required and must parse as a Guid; new Guid throws if it is
                // absent or malformed, so the page cannot load without it.
                m_parentunitid = new Guid(Request.QueryString["pid"]);

                // Default establishment count; the save handler reads this box with int.Parse.
                this.txtNumber.Text = "1";

                // Order matters: init_jobcategory reads m_parentunitid, which is set just above.
                // init_jobs reads the category selection, which is still the blank first item, so
                // the job list starts empty.
                init_jobcategory();
                init_jobs();
                // The creation date and the position start date both default to today; the end
                // date stays empty because "no end date" is checked.
                hdDate.Value = System.DateTime.Now.ToShortDateString();
                PassByEndDate.Checked = true;
                hdEndDate.Value = "";
                hdBeginDate.Value = System.DateTime.Now.ToShortDateString();
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(m_parentunitid);
                // Prefix for the new code, e.g. a parent code "01.02" shows "01.02." and a typed
                // "05" becomes "01.02.05" on save.
                lbUnitCode.Text = unit.K3UnitCode + ".";

                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position upPosition = unit.PrincipalPosition;
                // A parent without a principal position stores Guid.Empty, which the save handler
                // parses back to Guid.Empty as the reporting position.
                if (upPosition != null)
                {
                    lbUpPosition.Text = upPosition.Name;
                    hdUpPositionId.Value = upPosition.ID.ToString();
                }
                else
                {
                    lbUpPosition.Text = string.Empty;
                    hdUpPositionId.Value = Guid.Empty.ToString();
                }
            }
        }

        /// <summary>
        /// Fills the job category list from the parent's category. A business group or company uses
        /// its own categories, the root uses the root unit's, and a department uses its owning
        /// company's. Any other category yields an empty list. The blank first item means "no
        /// category".
        /// </summary>
        private void init_jobcategory()
        {
            ddljc.Items.Clear();

            JobCategoryCollection jcs = null;

            OrganizationalUnit parentunit = OrganizationalUnit.GetOrganizationalUnit(m_parentunitid);

            switch (parentunit.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    jcs = ((BusinessGroup)parentunit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Root:
                    jcs = ((BusinessGroup)BaseFramework.RootUnit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Company:
                    jcs = ((Company)parentunit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Department:
                    jcs = ((Department)parentunit).Company.JobCategorys;
                    break;
                default:
                    jcs = new JobCategoryCollection();
                    break;
            }

            ListItem li = new ListItem(string.Empty, string.Empty);
            ddljc.Items.Add(li);
            foreach (JobCategory item in jcs)
            {
                li = new ListItem(item.Name, item.ID.ToString());
                ddljc.Items.Add(li);
            }
        }

        /// <summary>
        /// Job list depends on the category selection: index 0 is the blank item, so jobs load only
        /// for a real category. Otherwise the list stays empty with SelectedIndex -1, which the
        /// save handler maps to Guid.Empty.
        /// </summary>
        private void init_jobs()
        {
            ddljobs.Items.Clear();
            if (ddljc.SelectedIndex > 0)
            {
                Guid jobcategoriId = new Guid(ddljc.SelectedItem.Value);
                JobCategory jss = new JobCategory(jobcategoriId);

                JobCollection js = jss.Jobs;
                ListItem li;

                foreach (Job item in js)
                {
                    li = new ListItem(item.Name, item.ID.ToString());
                    ddljobs.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// 必须的设计器支持方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddljc.SelectedIndexChanged += new EventHandler(ddljc_SelectedIndexChanged);
            this.imgsure.Click += new System.EventHandler(this.imgsure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.cancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgsure.Text = HRResource.GetResource("确定", "009019027594");
        }



        /// <summary>
        /// Checks run in this order and each failure writes one alert and returns: parent name and
        /// sibling names, email, creation date, code dot, self code, structure code, start date,
        /// then end date. Creation and all follow-up records happen only after every check passes.
        /// </summary>
        private void imgsure_Click(object sender, System.EventArgs e)
        {
            IsRefresh = "true";
            string Name = txtDeptname.Text.Trim();
            if (m_parentunitid != Guid.Empty)
            {
                OrganizationalUnit parentunit = OrganizationalUnit.GetOrganizationalUnit(m_parentunitid);
                // Comparison is an exact, case-sensitive match against the trimmed input; on a
                // clash the name box is cleared so the user must retype it.
                if (parentunit.Name == Name)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("不可以与直接上级组织单元重名，请重新录入！ ", "009019029507") + "');";
                    txtDeptname.Text = "";
                    return;
                }
                // Rejects a name already used by any direct child of the parent, whatever that
                // child's category.
                foreach (OrganizationalUnit newitem in parentunit.NextUnits)
                {
                    if (newitem.Name == Name)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("该部门已经存在，请重新录入！ ", "009019029570") + "');";
                        txtDeptname.Text = "";
                        return;
                    }
                }
            }
            // Email is optional; only non-blank input is checked with IsValidEmail, and a bad
            // value is cleared.
            if (txtEmail.Text.Trim() != string.Empty && !IsValidEmail(txtEmail.Text.Trim()))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("Email不符合规则!", "009019029555") + "');";
                txtEmail.Text = "";
                return;
            }





            string Resp = txtResp.Text.Trim();
            string Description = txtDesc.Text.Trim();
            if (hdDate.Value == null || hdDate.Value == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource("创建时间不能为空，请重新录入！ ", "009019029571") + "');";
                return;
            }
            // Parsed with the current culture, matching the short date format written in
            // Page_Load.
            DateTime date = System.DateTime.Parse(hdDate.Value.Trim());
            string Selfcode = txtSelfCode.Text.Trim();
            //对K3UnitCode判断
            string K3UnitCode = txtUnitCode.Text.Trim() == string.Empty ? string.Empty : lbUnitCode.Text.Trim() + txtUnitCode.Text.Trim();

            // K3UnitCode above is the prefix plus the typed segment, or empty when nothing was
            // typed. A typed segment with a dot after its first character is refused, so the new
            // code stays one level below the parent.
            if (txtUnitCode.Text.IndexOf(".") > 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("您只能修改部门的组织架构码，不能做跨级操作，所以不能输入小数点，请重新录入！ ", "009019029572") + "');";
                return;
            }



            //得到部门等级
            Guid g;
            string Tel = txtTel.Text.Trim();
            string Fax = txtFax.Text.Trim();
            string Email = txtEmail.Text.Trim();

            // Department level is optional; an empty hidden value becomes Guid.Empty.
            if (hdUnitLevelId.Value == string.Empty || hdUnitLevelId.Value == null)
            {
                g = Guid.Empty;
            }
            else
            {
                g = new Guid(hdUnitLevelId.Value);
            }
            // Self code is optional but, when given, must not already exist on any unit.
            if (Selfcode != string.Empty && Selfcode != null)
            {
                if (OrganizationalUnit.ExistSelfCode(Selfcode))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("部门代码已经存在，请重新录入！ ", "009019029573") + "');";
                    return;
                }
            }

            // The structure code is only checked for uniqueness here; it is stored after
            // Department.Create returns the new id.
            bool IsCreateK3Ext = false;
            if (K3UnitCode != null && K3UnitCode != string.Empty)
            {
                if (OrganizationalUnit.ExistK3UnitCode(K3UnitCode))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("组织架构码已经存在，请重新录入！ ", "009019029510") + "');";
                    return;
                }
                IsCreateK3Ext = true;
            }

            try
            {
                string PositionName = txtPositionName.Text.Trim();


                Guid myPositiontypeid = Guid.Empty;
                // An empty job list (no category picked) gives SelectedIndex -1 and so no job id.
                if (ddljobs.SelectedIndex < 0)
                {
                    myPositiontypeid = Guid.Empty;
                }
                else
                {
                    myPositiontypeid = new Guid(ddljobs.SelectedItem.Value);
                }

                //计划控制开启时的时间检查
                string planEnabled = BaseInfo.GetPlanEnableStatus();
                // Falls back to the server's year when the configured current year is zero or
                // negative. For year Y the plan window is Y-1-1 through Y-12-31, both inclusive.
                int currentYear = BaseInfo.GetCurrentYear();
                if (currentYear <= 0)
                {
                    DateTime systemDate = DateTime.Now;
                    currentYear = systemDate.Year;
                }
                DateTime currentYearBegin = DateTime.Parse(currentYear.ToString() + "-" + "1" + "-" + "1");
                DateTime currentYearEnd = DateTime.Parse(currentYear.ToString() + "-" + "12" + "-" + "31");

                //开始时间
                if (hdBeginDate.Value == null || hdBeginDate.Value == "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("职位有效期开始时间不能为空，请重新录入！ ", "009019029558") + "');";
                    return;
                }
                DateTime begindate = DateTime.Parse(hdBeginDate.Value);
                // Only with plan control enabled ("1") must the start date fall inside the current
                // year; otherwise any start date is accepted.
                if (planEnabled == "1")
                {
                    DateTime currentBeginDate = begindate;
                    if ((DateTime.Compare(currentBeginDate, currentYearBegin) < 0) || (DateTime.Compare(currentBeginDate, currentYearEnd) > 0))
                    {
                        ShowMessage(HRResource.GetResource("职位有效期的开始时间必须在", "009019029559") + currentYearBegin.ToShortDateString() + HRResource.GetResource("－", "009019029514") + currentYearEnd.ToShortDateString() + HRResource.GetResource("之间！", "009019029560"));
                        return;
                    }
                }
                //结束时间
                DateTime enddate;
                // An explicit end date is required when "no end date" is unchecked. It gets the
                // same year-window check under plan control and must be strictly after the start
                // date.
                if (!this.PassByEndDate.Checked)
                {
                    if (hdEndDate.Value == "" || hdEndDate.Value == null)
                    {
                        ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间!", "009019029517"));
                        return;
                    }
                    enddate = DateTime.Parse(hdEndDate.Value);

                    if (planEnabled == "1")
                    {
                        DateTime currentEndDate = enddate;
                        if ((DateTime.Compare(currentEndDate, currentYearBegin) < 0) || (DateTime.Compare(currentEndDate, currentYearEnd) > 0))
                        {
                            ShowMessage(HRResource.GetResource("职位有效期的截止时间必须在", "009019029516") + currentYearBegin.ToShortDateString() + HRResource.GetResource("－", "009019029514") + currentYearEnd.ToShortDateString() + HRResource.GetResource("之间！", "009019029560"));
                            return;
                        }
                    }
                    // Equal dates are rejected too: Compare returns 0, which fails the strict
                    // "start before end" rule.
                    if (DateTime.Compare(begindate, enddate) >= 0)
                    {
                        ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间!", "009019029517"));
                        return;
                    }
                }
                else
                {
                    // DateTime.MinValue is what Department.Create receives to mean the position
                    // has no end date.
                    enddate = DateTime.MinValue;
                }
                //职位负责人
                Guid upPositionid;
                if (hdUpPositionId.Value == null || hdUpPositionId.Value == string.Empty)
                {
                    upPositionid = Guid.Empty;
                }
                else
                {
                    upPositionid = new Guid(hdUpPositionId.Value);
                }

                // Relies on the number validators; int.Parse throws on empty or non-numeric text.
                int dutyNum = int.Parse(txtNumber.Text.Trim());

                string positionSelfCode = txtPositionSelfCode.Text.Trim();

                Guid positionType = Guid.Empty;

                // Position type is optional; an empty hidden value leaves Guid.Empty.
                if (hdPositionType.Value.Length != 0)
                {
                    positionType = new Guid(hdPositionType.Value);
                }

                // Creates the department together with its principal position, using all values
                // gathered above, and returns the new department's id used by every following
                // step.
                Guid dept_id = Department.Create(m_parentunitid, Name.Trim(), date, Guid.Empty, Resp, Description, Selfcode, g, Tel, Fax, Email, PositionName.Trim(), myPositiontypeid, begindate, enddate, upPositionid, positionType, positionSelfCode, dutyNum);
                if (IsCreateK3Ext)
                {
                    OrganizationalUnit.CreateK3UnitCode(dept_id, K3UnitCode);
                }

                //创建编制历史记录
                string[] strs = new string[1];
                strs[0] = "";
                // Looks up the new department's principal position with a single empty-string
                // filter. A history row is written only when exactly one row comes back, recording
                // the establishment count as both old and new values, dated today.
                DataTable dt = OrganizationalUnit.GetPrincipalPositionByUnitId(dept_id, strs);
                if (dt != null && dt.Rows.Count == 1)
                {
                    Guid PositionID = new Guid(dt.Rows[0]["positionid"].ToString());
                    PositionSettingHistory history = new PositionSettingHistory();
                    history.SetPosSetttingHistory(PositionID, dutyNum, dutyNum, System.DateTime.Now.Date);
                }


                //记录组织单元操作。
                OrgUnitRecoder unitrecord = new OrgUnitRecoder();
                // Records the operation against the current user, using the department freshly
                // read back by id.
                unitrecord.OperatorID = WebUtils.CurrentUser.ID;
                Department dtt = Department.GetDepartment(dept_id);
                unitrecord.Add(dtt);
                unitrecord.Record();

                //写部门增加记录，必须手工来调用。
                HistoryControl hc = new HistoryControl();
                // The department-added history entry is not written by Department.Create and must
                // be recorded here explicitly.
                hc.RecordOrgunit(dept_id, HistoryControl.NewOrgUnitType, WebUtils.CurrentUser.ID);

                // Sends the new department to payroll matching. The reply is split on '|' and then
                // on '~', keeping the second part of the second field. For example, "x|Key~V"
                // yields "V", which is kept in Session.
                string sResult = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + dept_id.ToString() + "|OperationType~1");
                string[] strtmp;
                strtmp = sResult.Split('|');
                strtmp = strtmp[1].Split('~');
                Session["DeptSalarySyn"] = strtmp[1];


                //刷新树
                if (cbxContinueAdd.Checked)
                {
                    #region "添加成功清空控件值"
                    // Continue-add path: clears the entered values and restores the same defaults
                    // as the first load. The creation date, structure code segment and reporting
                    // position are kept.
                    txtDeptname.Text = "";
                    txtDesc.Text = "";
                    txtPositionName.Text = "";
                    txtResp.Text = "";
                    PassByEndDate.Checked = true;
                    hdEndDate.Value = "";
                    hdBeginDate.Value = System.DateTime.Now.ToShortDateString(); //创建时间
                    txtSelfCode.Text = "";
                    txtUnitLevelName.Text = "";
                    txtEmail.Text = "";
                    txtFax.Text = "";
                    txtTel.Text = "";
                    txtPositionType.Text = "";
                    txtPositionSelfCode.Text = ""; //职位编码
                    txtNumber.Text = "1"; //编制
                    hdUnitLevelId.Value = "";
                    hdPositionType.Value = "";

                    // Rebuilding both lists resets the category to the blank item and empties the
                    // job list again.
                    init_jobcategory();
                    init_jobs();


                    #endregion

                    ltscript.Text = "alert('" + HRResource.GetResource("保存成功！ ", "009019028271") + "');";
                    // The sync value is handed to the page through the hidden field, so the
                    // Session copy is dropped.
                    hdSalarySyn.Value = strtmp[1];
                    Session["DeptSalarySyn"] = null;
                }
                else
                {
                    // Without continue-add, the browser is sent to the organization frameset with
                    // the new department id as the selected node.
                    Response.Redirect(Server.UrlPathEncode("../OrganizationalManage/OrgUnitFrameset.aspx?framebasename=orgunit&treeviewname=orgunit&frmrighturl=../Public/WelCome.aspx&SelectType=OrgUnit&ShowType=OrgUnit&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&SelectedID=" + dept_id.ToString()));
                }
            }
            catch
            {
                throw;
            }

        }

        #endregion

        #region 公共函数
        /// <summary>
        /// Reloads the job list for the newly chosen category, discarding any earlier job
        /// selection.
        /// </summary>
        private void ddljc_SelectedIndexChanged(object sender, EventArgs e)
        {
            init_jobs();
        }

        /// <summary>
        /// 信息息框。
        /// </summary>
        /// <param name="message"></param>
        private void ShowMessage(string message)
        {
            // Wraps the message in double quotes, unlike the inline alerts above, which use single
            // quotes.
            ltscript.Text = string.Format("alert(\"{0}\")", message);
        }

        private bool IsValidEmail(string str)
        {
            return Regex.IsMatch(str, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        #endregion

    }
}
