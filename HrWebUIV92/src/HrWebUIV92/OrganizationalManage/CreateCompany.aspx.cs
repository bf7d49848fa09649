/*
 * Runs a form that creates a company, with its principal position and headcount, under the parent
 * organizational unit given by the pid query value. On first load, Page_Load stores the user's
 * permission ranges, fills the job category, job, trade and economy category lists, sets the
 * default dates and headcount, and shows the parent's unit code and principal position. Clicking
 * confirm runs imgsure_Click, which checks the inputs one after another and stops at the first
 * failure with a browser alert written into ltscript. When every check passes, it creates the
 * company, its unit code, the position history and the history records, then asks for salary data
 * matching. Finally it either clears the form for another entry or redirects to the organizational
 * unit frameset with the new company selected.
 */
#region 引用命名空间

using System;
using System.Data;
using System.Collections;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System.Text.RegularExpressions;

#endregion 引用命名空间

namespace HrWebUIV92.OrganizationalManage
{
    public class CreateCompany : Kingdee.HR.Base.KDBasePage
    {
        # region 控件声明

        protected System.Web.UI.WebControls.TextBox txtCompanyname;
        protected HRMSUIV92.UserControls.framebase MyBanner;
        protected System.Web.UI.WebControls.TextBox txtCorp;
        protected System.Web.UI.WebControls.TextBox txtWorkScope;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.TextBox txtUnitCode;
        /// <summary>
        /// Holds the parent's unit code followed by a dot. It is filled on first load and read back
        /// by imgsure_Click as the prefix of the new code.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox lbUnitCode;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Creation date of the company as the client sends it back. It is written with
        /// ToShortDateString and read with DateTime.Parse under the server's culture.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.DropDownList ddljc;
        protected System.Web.UI.WebControls.DropDownList ddljobs;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        /// <summary>
        /// Start and end of the position's validity period. They travel as hidden fields and are
        /// parsed in imgsure_Click, and an empty end means no end date when PassByEndDate is
        /// ticked.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        protected System.Web.UI.WebControls.TextBox lbUpPosition;
        /// <summary>
        /// Id of the superior position taken from the parent's principal position. It holds
        /// Guid.Empty when the parent has none.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpPositionId;
        protected System.Web.UI.WebControls.TextBox txtTel;
        protected System.Web.UI.WebControls.TextBox txtFax;
        protected System.Web.UI.WebControls.TextBox txtSelfCode;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.TextBox txtUnitLevelName;
        protected System.Web.UI.WebControls.TextBox txtPostCode;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.DropDownList ddlTrade;
        protected System.Web.UI.WebControls.TextBox txtHomepage;
        protected System.Web.UI.WebControls.DropDownList ddlEconomyCategory;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitLevelId;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        protected System.Web.UI.WebControls.RegularExpressionValidator RequiredUnitCode2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorNumber;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionNumber;
        protected System.Web.UI.WebControls.TextBox txtNumber;
        protected System.Web.UI.WebControls.TextBox txtPositionSelfCode;
        protected System.Web.UI.WebControls.TextBox txtPositionType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionType;
        #endregion 控件声明

        #region 变量定义
        /// <summary>
        /// Parsed from the pid query value on every load, postbacks included, so the click handler
        /// sees the same parent. pid must be present and in Guid form.
        /// </summary>
        protected System.Guid m_parentunitid;

        /// <summary>
        /// 维护视图状态， 让刷显页面有意义
        /// </summary>
        protected string IsRefresh
        {
            // Kept in ViewState so it lasts across postbacks. It reads as "false" until
            // imgsure_Click sets it to "true".
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                else
                {
                    return "false";
                }
            }
            set
            {
                this.ViewState["IsRefresh"] = value;
            }
        }

        #region 组别下的 cl

        #region 权限节点

        /// <summary>
        /// Comma-joined permission ranges kept in ViewState. It reads as empty unless Page_Load got
        /// at least one range back.
        /// </summary>
        protected string RangesCode
        {
            get
            {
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

        #endregion 权限节点

        #endregion 组别下的 cl

        #endregion 变量定义

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            base.PrepareResources(typeof(CreateCompany));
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
            this.ddljc.SelectedIndexChanged += new System.EventHandler(this.ddljc_SelectedIndexChanged);
            this.imgsure.Click += new System.EventHandler(this.imgsure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            cancel.Text = HRResource.GetResource("取消", "009019027595");
            imgsure.Text =HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// 验证邮件格式是否正确的函数
        /// </summary>
        /// <returns></returns>
        /// 
        public bool IsValidEmail(string str)
        {
            return Regex.IsMatch(str, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        #endregion 功能函数

        #region PageEvent

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Cleared on every request so that an alert written on an earlier postback is not sent
            // again.
            ltscript.Text = "";
            base.PrepareResources(typeof(CreateCompany));
            cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009019027590");
            PassByEndDate.Text = HRResource.GetResource("暂无截止日期", "009019029500");
            MyBanner.text = HRResource.GetResource("新建公司", "009019029524");

            RequiredUnitCode2.ErrorMessage = HRResource.GetResource("组织架构码应输入字母和数字！", "009019029554");
            RequiredFieldValidatorNumber.ErrorMessage = HRResource.GetResource("请填写编制！", "009019029596");
            RegularExpressionNumber.ErrorMessage = HRResource.GetResource("编制必须为数字！", "009019029597");
            m_parentunitid = new System.Guid(Request.QueryString["pid"]);

            // Cleared on every request. It carries the salary sync value to the client only in the
            // response after a continue-add save.
            hdSalarySyn.Value = "";

            if (!IsPostBack)
            {


                #region 节点权限查找
                /******************************************************
                 * 节点权限
                 * ****************************************************/

                string permid = "203d5e11-f06b-4ea2-8835-1638c341e534";

                string[] RangesData;

                // Fetches the user's ranges for a fixed permission node. If none come back,
                // RangesCode is not set and still reads as empty.
                RangesData = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new System.Guid(permid));

                if (RangesData.Length > 0)
                {
                    string RangesContent = string.Empty;

                    // Joins the ranges with commas and no trailing separator, so A, B and C become
                    // A,B,C.
                    foreach (string s in RangesData)
                    {
                        if (RangesContent != string.Empty)
                        {
                            RangesContent += ",";
                        }
                        RangesContent += s;
                    }
                    RangesCode = RangesContent;
                }
                #endregion 节点权限查找

                // init_jobs reads ddljc's selection, so it has to run after init_jobcategory. On
                // first load the blank first item is selected, so the job list stays empty.
                init_jobcategory();
                init_jobs();
                Init_DLLTrade();
                Init_DLLEconomyCategroy();
                hdDate.Value = DateTime.Now.ToShortDateString();

                /******************************************************************** 
                 * 暂无截止时间默认打勾，开始时间默认为当天
                 * *************************************************************************************************************************/
                PassByEndDate.Checked = true;
                // No end date starts ticked with an empty end value, and the position starts
                // today.
                hdEndDate.Value = "";
                hdBeginDate.Value = DateTime.Now.ToShortDateString();

                // Headcount defaults to one. imgsure_Click reads it with int.Parse and passes it
                // to both Company.Create and the position settings history.
                txtNumber.Text = "1";

                #region 带出上级组织单元码和上级组织单元任职职位

                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(m_parentunitid);
                // The trailing dot makes this the prefix of the new code: a parent code of 01
                // shows as 01. and a typed 03 later gives 01.03.
                this.lbUnitCode.Text = unit.K3UnitCode + ".";

                Position prinpos = unit.PrincipalPosition;
                // A parent without a principal position gets an empty name and Guid.Empty, and the
                // click handler passes that on as the superior position id.
                if (prinpos != null)
                {
                    lbUpPosition.Text = prinpos.Name;
                    hdUpPositionId.Value = prinpos.ID.ToString();
                }
                else
                {
                    lbUpPosition.Text = string.Empty;
                    hdUpPositionId.Value = Guid.Empty.ToString();
                }
                #endregion
            }
        }
        /// <summary>
        /// 初始化"所属行业"列表
        /// </summary>
        private void Init_DLLTrade()
        {
            ddlTrade.Items.Clear();
            ArrayList OrgUnitTrades = OrgUnitTrade.OrgUnitTradeList();
            // A null list leaves the dropdown with no items at all. Otherwise a blank first item
            // stands for no trade, and imgsure_Click turns it into Guid.Empty through
            // SelectedIndex <= 0.
            if (OrgUnitTrades == null)
            {
                return;
            }
            ddlTrade.Items.Add(new ListItem("", ""));
            ListItem newItem;
            foreach (OrgUnitTrade o in OrgUnitTrades)
            {
                newItem = new ListItem(o.Name, o.ID.ToString());
                ddlTrade.Items.Add(newItem);
            }
        }
        /// <summary>
        /// 初始化"经济类别"列表
        /// </summary>
        private void Init_DLLEconomyCategroy()
        {
            ddlEconomyCategory.Items.Clear();
            ArrayList OrgUnitEconomyCategorys = OrgUnitEconomyCategory.OrgUnitEconomyCategoryList();
            // Same pattern as the trade list. The blank first item maps to Guid.Empty in
            // imgsure_Click, and a null list leaves the dropdown empty.
            if (OrgUnitEconomyCategorys == null)
            {
                return;
            }
            ddlEconomyCategory.Items.Add(new ListItem("", ""));
            ListItem newItem;
            foreach (OrgUnitEconomyCategory o in OrgUnitEconomyCategorys)
            {
                newItem = new ListItem(o.Name, o.ID.ToString());
                ddlEconomyCategory.Items.Add(newItem);
            }
        }
        /// <summary>
        /// 根据上级单位对公司职位类别进行初始化
        /// </summary>
        private void init_jobcategory()
        {
            ddljc.Items.Clear();
            OrganizationalUnit parentUnit = OrganizationalUnit.GetOrganizationalUnit(m_parentunitid);
            JobCategoryCollection jobCategorys;
            // Job categories come from the unit that owns them: the parent group or company
            // itself, the root unit's group for base data, or the department's company. Any other
            // category gives an empty collection, which leaves only the blank item.
            switch (parentUnit.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    jobCategorys = ((BusinessGroup)parentUnit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.BaseData:
                    jobCategorys = ((BusinessGroup)Framework.BaseFramework.RootUnit).JobCategorys;//'基础数据'根组织单元的 JobCategorys
                    break;
                case OrganizationalUnitCategory.Company:
                    jobCategorys = ((Company)parentUnit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Department:
                    jobCategorys = ((Department)parentUnit).Company.JobCategorys;
                    break;
                default:
                    jobCategorys = new JobCategoryCollection();
                    break;
            }
            ListItem li;
            // The blank first item makes index 0 mean nothing chosen, which init_jobs tests with
            // SelectedIndex > 0.
            li = new ListItem(string.Empty, string.Empty);
            ddljc.Items.Add(li);
            foreach (JobCategory jobCategory in jobCategorys)
            {
                li = new ListItem(jobCategory.Name, jobCategory.ID.ToString());
                ddljc.Items.Add(li);
            }
        }
        /// <summary>
        /// 根据选中的公司职位类别对公司职位项进行初始化
        /// </summary>
        private void init_jobs()
        {
            ddljobs.Items.Clear();
            // Jobs load only for a real category selection. This list has no blank item, so when
            // it has jobs the first one is selected by default.
            if (ddljc.SelectedIndex > 0)
            {
                Guid jobcategoryid = new Guid(ddljc.SelectedItem.Value);
                JobCategory jobcategory = new JobCategory(jobcategoryid);
                JobCollection jobss = jobcategory.Jobs;
                ListItem li;
                foreach (Job jobs in jobss)
                {
                    li = new ListItem(jobs.Name, jobs.ID.ToString());
                    ddljobs.Items.Add(li);
                }
            }
        }
        /// <summary>
        /// Checks run in this order: creation date, email, name against the parent and its next
        /// units, unit code, mnemonic code, then position validity dates. Each failure writes one
        /// alert and returns before anything is created.
        /// </summary>
        private void imgsure_Click(object sender, System.EventArgs e)
        {
            Guid newId = System.Guid.Empty;
            //创建公司
            string name = txtCompanyname.Text.Trim();

            // Checked before parsing because DateTime.Parse needs a non-empty value.
            if (hdDate.Value == null || hdDate.Value == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource("创建时间不能为空，请重新录入！", "009019029547") + "');";
                return;
            }

            DateTime createtime = DateTime.Parse(this.hdDate.Value.Trim());
            string selfcode = txtSelfCode.Text.Trim();
            Guid unitlevelid;
            Guid businessid;
            Guid economycategoryid;
            string corporator = txtCorp.Text.Trim();
            string description = txtDesc.Text.Trim();
            string tel = txtTel.Text.Trim();
            string fax = txtFax.Text.Trim();
            string address = txtAddress.Text.Trim();
            string postcode = txtPostCode.Text.Trim();
            string email = txtEmail.Text.Trim();
            string homepage = txtHomepage.Text.Trim();
            // Set as soon as the creation date is present, even if a later check then rejects the
            // input.
            this.IsRefresh = "true";
            OrganizationalUnit parentUnit = null;
            // An empty email is accepted. A non-matching one is alerted and removed from the box.
            if (this.txtEmail.Text.Trim() != string.Empty && !this.IsValidEmail(this.txtEmail.Text.Trim()))
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("Email不符合规则!", "009019029555") + "');";
                this.txtEmail.Text = "";
                return;
            }
            // The trimmed name is compared exactly, case included, with the parent's name and with
            // every unit in the parent's NextUnits. A parent id of Guid.Empty skips these checks.
            if (m_parentunitid != System.Guid.Empty)
            {
                parentUnit = OrganizationalUnit.GetOrganizationalUnit(m_parentunitid);
                if (parentUnit.Name == name)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("不可以与直接上级组织单元重名，请重新录入！", "009019029507") + "');";
                    this.txtCompanyname.Text = "";
                    return;
                }
                foreach (OrganizationalUnit document in parentUnit.NextUnits)
                {
                    if (document.Name == name)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("该公司已经存在，请重新录入！", "009019029550") + "');";
                        this.txtCompanyname.Text = "";
                        return;
                    }
                }
            }

            // lbUnitCode already ends in "." (the parent's K3UnitCode plus a dot), so the new code
            // is the parent code, a dot and the typed segment. For example, parent "01" and typed
            // "03" give "01.03". A blank typed segment leaves code empty, so no code is written.
            string code = txtUnitCode.Text.Trim() == string.Empty ? string.Empty : lbUnitCode.Text.Trim() + txtUnitCode.Text.Trim();

            // Looks at the untrimmed text. A dot at position 0 gives IndexOf 0 and is not caught
            // by this test.
            if (this.txtUnitCode.Text.IndexOf(".") > 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("您只能修改部门的组织架构码，不能做跨级操作，所以不能输入小数点，请重新录入！", "009019029509") + "');";
                return;
            }

            // The code is only written after the company exists, because CreateK3UnitCode needs
            // the new id. The existence check still runs now, so a taken code stops the save
            // before anything is created.
            bool canCreateUnitCode = false;
            if (code != null && code != string.Empty)
            {
                if (OrganizationalUnit.ExistK3UnitCode(code))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("组织架构码已经存在，请重新录入！", "009019029510") + "');";
                    return;
                }
                canCreateUnitCode = true;
            }

            // Blank hidden values and the blank first list items all become Guid.Empty, which is
            // what Company.Create receives when nothing was chosen.
            if (this.hdUnitLevelId.Value == string.Empty || this.hdUnitLevelId.Value == null)
            {
                unitlevelid = System.Guid.Empty;
            }
            else
            {
                unitlevelid = new System.Guid(this.hdUnitLevelId.Value);
            }
            if (ddlTrade.SelectedIndex <= 0)
            {
                businessid = System.Guid.Empty;
            }
            else
            {
                businessid = new System.Guid(this.ddlTrade.SelectedItem.Value);
            }
            if (ddlEconomyCategory.SelectedIndex <= 0)
            {
                economycategoryid = System.Guid.Empty;
            }
            else
            {
                economycategoryid = new System.Guid(this.ddlEconomyCategory.SelectedItem.Value.Trim());
            }

            // The mnemonic code has to be unique only when one is entered.
            if (selfcode != null && selfcode != string.Empty && OrganizationalUnit.ExistSelfCode(selfcode))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("公司助记码已经存在，请重新录入！", "009019029511") + "');";
                return;
            }
            /**************************************
              * 职位有效期的添加
              * ****************************************/
            string positionName = this.txtPositionName.Text.Trim();
            Guid positionCategoryId;
            // ddljobs has no blank item, so any listed job counts as chosen. An empty list gives
            // index -1 and Guid.Empty.
            if (ddljobs.SelectedIndex < 0)
            {
                positionCategoryId = Guid.Empty;
            }
            else
            {
                positionCategoryId = new System.Guid(this.ddljobs.SelectedItem.Value);
            }

            #region 职位有效期判断
            // When the plan status is "1", the start date and end date must fall within the
            // planning year. That year comes from BaseInfo, or from today's year when BaseInfo
            // gives zero or less.
            string enableStatus = BaseInfo.GetPlanEnableStatus();
            int year = 0;
            year = BaseInfo.GetCurrentYear();

            if (year <= 0)
            {
                year = DateTime.Now.Year;
            }

            // The bounds are built as the strings Y-1-1 and Y-12-31 and parsed, so for a year Y
            // maxDate is midnight at the start of the year's last day.
            DateTime minDate = DateTime.Parse(year.ToString() + "-1-1");
            DateTime maxDate = DateTime.Parse(year.ToString() + "-12-31");

            if (this.hdBeginDate.Value == null || this.hdBeginDate.Value == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource("职位有效期开始时间不能为空，请重新录入！", "009019029551") + "');";
                return;
            }

            DateTime beginTime = DateTime.Parse(this.hdBeginDate.Value);

            DateTime enterDate;

            if (enableStatus == "1")
            {
                enterDate = beginTime;
                int temMin = DateTime.Compare(enterDate, minDate);
                int temMax = DateTime.Compare(enterDate, maxDate);
                // Compare is negative before minDate and positive after maxDate, so both bounds
                // are inclusive.
                if (temMin < 0 || temMax > 0)
                {
                    string[] emsg = new string[5];
                    emsg[0] = HRResource.GetResource("人力规划状态中，职位有效期的开始时间必须在", "009019029513");
                    emsg[1] = minDate.ToShortDateString();
                    emsg[2] = HRResource.GetResource("－", "009019029514");
                    emsg[3] = maxDate.ToShortDateString();
                    emsg[4] = HRResource.GetResource("之间!", "009019029515");
                    this.ShowMessage(string.Concat(emsg));
                    return;
                }
            }

            DateTime endDate;
            if (!this.PassByEndDate.Checked)
            {
                // With no end date unticked, an empty end value is rejected using the
                // start-before-end message.
                if (this.hdEndDate.Value == "" || this.hdEndDate.Value == null)
                {
                    this.ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间!", "009019029517"));
                    return;
                }
                endDate = DateTime.Parse(this.hdEndDate.Value);

                if (enableStatus == "1")
                {
                    enterDate = endDate;
                    int temMin = DateTime.Compare(enterDate, minDate);
                    int temMax = DateTime.Compare(enterDate, maxDate);
                    if (temMin < 0 || temMax > 0)
                    {
                        string[] emsg = new string[5];
                        emsg[0] = HRResource.GetResource("职位有效期的截止时间必须在", "009019029516");
                        emsg[1] = minDate.ToShortDateString();
                        emsg[2] = HRResource.GetResource("－", "009019029514");
                        emsg[3] = maxDate.ToShortDateString();
                        emsg[4] = HRResource.GetResource("之间!", "009019029515");
                        this.ShowMessage(string.Concat(emsg));
                        return;
                    }
                }
                // Equal dates are rejected too, so the end has to be strictly later than the
                // start.
                int dateOrder = DateTime.Compare(beginTime, endDate);
                if (dateOrder >= 0)
                {
                    this.ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间!", "009019029517"));
                    return;
                }
            }
            else
            {
                // With no end date ticked, Company.Create receives DateTime.MinValue as the end.
                endDate = DateTime.MinValue;
            }
            #endregion
            // 得到组织单元下的人事主键
            Guid hrpersonkey = Guid.NewGuid();
            // The key starts as a fresh Guid and is replaced by the parent's PositionSystemKey
            // only when the parent is a group or a company. A department or any other parent keeps
            // the fresh Guid.
            if (parentUnit.Category == OrganizationalUnitCategory.BusinessGroup)
            {
                hrpersonkey = ((BusinessGroup)parentUnit).PositionSystemKey;
            }
            else if (parentUnit.Category == OrganizationalUnitCategory.Company)
            {
                hrpersonkey = ((Company)parentUnit).PositionSystemKey;
            }

            Guid upPosId;
            if (hdUpPositionId.Value == null || hdUpPositionId.Value == string.Empty)
            {
                upPosId = Guid.Empty;
            }
            else
            {
                upPosId = new Guid(hdUpPositionId.Value);
            }
            #region 公司编制数的添加
            int personNum = int.Parse(this.txtNumber.Text.Trim());
            string personCode = this.txtPositionSelfCode.Text.Trim();
            Guid newPositionTypeId = Guid.Empty;
            // An empty hidden position type gives Guid.Empty.
            if (this.hdPositionType.Value.Length != 0)
            {
                newPositionTypeId = new Guid(this.hdPositionType.Value);
            }
            #endregion

            //新建公司,并返回公司 ID 主键
            newId = Company.Create(m_parentunitid, name.Trim(), createtime, selfcode, unitlevelid, System.Guid.Empty, corporator, "", description, businessid, economycategoryid, tel, fax, address, postcode, email, homepage, hrpersonkey, positionName.Trim(), positionCategoryId, beginTime, endDate, upPosId, newPositionTypeId, personCode, personNum);
            #region 写入组织单元码
            // The unit code is written only after Company.Create has returned the new id.
            if (canCreateUnitCode == true)
            {
                OrganizationalUnit.CreateK3UnitCode(newId, code);
            }
            #endregion

            #region 加入随意修改的对象
            // Looks up the new unit's principal position. The settings history is recorded only
            // when exactly one row comes back, using the headcount for both counts and today's
            // date.
            DataTable positionByUnitId = OrganizationalUnit.GetPrincipalPositionByUnitId(newId, new string[] { "" });

            if (positionByUnitId != null && positionByUnitId.Rows.Count == 1)
            {
                Guid posId = new Guid(positionByUnitId.Rows[0]["positionid"].ToString());

                PositionSettingHistory history = new PositionSettingHistory();
                history.SetPosSetttingHistory(posId, personNum, personNum, System.DateTime.Now.Date);

            }
            #endregion

            //生成历史信息
            OrgUnitRecoder orgUnitRecoder = new OrgUnitRecoder();
            // OrgUnitRecoder records the newly loaded company under the current user, and
            // HistoryControl then records it as a new unit.
            orgUnitRecoder.OperatorID = WebUtils.CurrentUser.ID;
            Company comAdd = Company.GetCompany(newId);
            orgUnitRecoder.Add(comAdd);
            orgUnitRecoder.Record();
            HistoryControl hisControl = new HistoryControl();
            hisControl.RecordOrgunit(newId, HistoryControl.NewOrgUnitType, WebUtils.CurrentUser.ID);

            string message = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + newId.ToString() + "|OperationType~1");


            #region 写入当前添加的默认结算月份
            // The reply is split on | and then on ~, and the value after the first ~ of the second
            // part is kept. For example, a reply of a|b~c yields c.
            string[] tagMessageArr = message.Split('|');
            string tagSalaryStr = tagMessageArr[1];
            string[] tagSalaryArr = tagSalaryStr.Split('~');
            // Stored in session. The continue-add path instead sends the value in hdSalarySyn and
            // clears the session entry.
            Session["ComSalarySyn"] = tagSalaryArr[1];
            #endregion
            // Continue-add clears the entered fields and rebuilds the job lists. Trade, economy
            // category, creation date and the unit code boxes keep their values for the next
            // entry.
            if (cbxContinueAdd.Checked)
            {
                this.txtCompanyname.Text = "";						//公司名称清空
                this.txtCorp.Text = "";								//法人代表
                this.txtDesc.Text = "";								//备注
                this.txtPositionName.Text = "";						// 职位名称
                PassByEndDate.Checked = true;						//暂无截止日期
                this.hdEndDate.Value = "";
                this.hdBeginDate.Value = DateTime.Now.ToShortDateString();
                this.txtAddress.Text = "";
                this.txtEmail.Text = "";
                this.txtFax.Text = "";
                this.txtHomepage.Text = "";
                this.txtPostCode.Text = "";
                this.txtSelfCode.Text = "";
                this.txtTel.Text = "";
                this.txtUnitLevelName.Text = "";
                this.txtPositionType.Text = "";
                this.txtPositionSelfCode.Text = "";
                txtNumber.Text = "1";// 编制默认为1
                hdUnitLevelId.Value = "";
                hdPositionType.Value = "";

                // Rebuilding the categories selects the blank item again, so init_jobs then
                // empties the job list.
                init_jobcategory();
                init_jobs();
                ltscript.Text = "alert('" + HRResource.GetResource("保存成功！ ", "009019028271") + "');";
                hdSalarySyn.Value = tagSalaryArr[1];
                Session["ComSalarySyn"] = null;
                return;
            }

            // The query string names the tree view and selects the new company by its id in the
            // frameset.
            Response.Redirect(Server.UrlPathEncode("../OrganizationalManage/OrgUnitFrameset.aspx?framebasename=orgunit&" +
                "treeviewname=orgunit&frmrighturl=../Public/WelCome.aspx&SelectType=OrgUnit" +
                "&ShowType=OrgUnit&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b" +
                "&SelectedID=" + newId.ToString()));
        }

        /// <summary>
        /// Runs when a changed category is posted back, and reloads the job list for the new
        /// selection.
        /// </summary>
        private void ddljc_SelectedIndexChanged(object sender, EventArgs e)
        {
            init_jobs();
        }

        private void ShowMessage(string message)
        {
            // Wraps the message in double quotes, unlike the single-quoted alerts written
            // elsewhere on this page.
            ltscript.Text = string.Format("alert(\"{0}\")", message);
        }

        #endregion
    }
}
