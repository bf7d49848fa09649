/*
 * Loads one company unit, named by the unitid query value, into an edit form and saves the user's
 * changes back. Page_Load reads the id on every request. On the first request it fills the text
 * boxes, the principal position, and the trade, economy-category, job-category and job lists. It
 * also splits the structure code into a fixed prefix and an editable last segment. ShowPosition
 * and RangesCode live in ViewState so they survive postbacks, and changing the job category
 * reloads the job list. btnOK_Click validates the form and updates the company, its code and
 * optionally its position, then records history, syncs pay data and redirects, writing browser
 * script into ltscript or initm to report problems.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 修改公司页面
    /// </summary>
    public class ModifyCompany : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected TextBox txtCompanyname;
        protected TextBox txtCorp;
        protected TextBox txtDesc;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        /// <summary>
        /// Receives inline alert script set by the validation steps of btnOK_Click and by
        /// ShowMessage; Page_Load empties it on every request.
        /// </summary>
        protected Literal ltscript;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        /// <summary>
        /// Holds the company creation date as a short date string; btnOK_Click parses it back with
        /// DateTime.Parse, so both sides depend on the same current culture.
        /// </summary>
        protected HtmlInputHidden hdDate;
        protected HtmlInputHidden hdemid;
        /// <summary>
        /// Receives the script that opens the error dialog when saving throws.
        /// </summary>
        protected Literal initm;
        protected TextBox txtTel;
        protected TextBox txtFax;
        protected TextBox txtSelfCode;
        protected TextBox txtUnitCode;
        /// <summary>
        /// Holds the fixed, dot-terminated prefix of the structure code, for example "01.02." for
        /// the code "01.02.03"; txtUnitCode holds only the last segment.
        /// </summary>
        protected TextBox lbUnitCode;
        protected TextBox txtAddress;
        protected TextBox txtUnitLevelName;
        protected TextBox txtPostCode;
        protected TextBox txtEmail;
        protected DropDownList ddlTrade;
        protected TextBox txtHomepage;
        protected DropDownList ddlEconomyCategory;
        protected HtmlInputHidden hdUnitLevelId;
        protected RequiredFieldValidator RequiredUnitCode;
        protected RegularExpressionValidator RequiredUnitCode2;
        protected TextBox txtPositionName;
        protected DropDownList ddljc;
        protected DropDownList ddljobs;
        protected CheckBox cbxContinueAdd;
        protected HtmlInputHidden hdBeginDate;
        /// <summary>
        /// Empty when the position has no end date, in which case PassByEndDate is checked.
        /// </summary>
        protected HtmlInputHidden hdEndDate;
        protected CheckBox PassByEndDate;
        protected TextBox lbUpPosition;
        protected HtmlInputHidden hdUpPositionId;

        /// <summary>
        /// Set only on the first request, so it stays 0 on postbacks.
        /// </summary>
        public int currYear;

        /// <summary>
        /// Rebuilt from the query string on every request, postbacks included, because it is not
        /// kept in ViewState; new Guid throws when the value is missing or malformed.
        /// </summary>
        protected Guid m_unitid;

        /// <summary>
        /// Holds the text of a bool, "True" or "False", and is compared with Boolean.TrueString;
        /// when never set it reads as empty, which counts as not showing the position.
        /// </summary>
        protected String ShowPosition
         {
             get {
                 if (this.ViewState["ShowPosition"]== null)
                     return string.Empty;
                return this.ViewState["ShowPosition"].ToString();
             }
             set { this.ViewState["ShowPosition"] = value; }
         }

        /// <summary>
        /// Comma-joined permission range codes, for example ranges "01" and "02" give "01,02"; it
        /// stays empty when the user has no ranges.
        /// </summary>
        protected String RangesCode
         {
             get {
                 if (this.ViewState["RangesCode"] == null)
                     return string.Empty;
                return this.ViewState["RangesCode"].ToString();
             }
             set { this.ViewState["RangesCode"] = value; }
         }
         
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Resource strings are applied on every request, but form data is loaded only when the
        /// request is not a postback, so edits posted back are not overwritten.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(ModifyCompany));

            MyBanner1.text= HRResource.GetResource("修改公司","009019030020");
            this.RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("名称不能为空！","009019029577");
            this.RequiredFieldValidator2.ErrorMessage = HRResource.GetResource("名称不能为空！","009019029577"); 
            this.RequiredUnitCode2.ErrorMessage = HRResource.GetResource("组织架构码应输入字母和数字！","009019029554");
            this.PassByEndDate.Text = HRResource.GetResource("暂无截止日期","009019029500");
            
            // Cleared first so an alert produced by an earlier postback does not appear again.
            ltscript.Text="";
            m_unitid = new Guid(Request.QueryString["unitid"]);
            if (!IsPostBack)
            {
                //权限判断改为（服务人事协同 ）系统管理范围。              
                string strFunItemId = "203d5e11-f06b-4ea2-8835-1638c341e534";//（服务人事协同 ）系统管理
                // Gets the user's range codes for the function item whose id is given here.
                string[] UserPermissionRanges = WebUtils.GetUserPermissionRanges(new Guid(strFunItemId));
                if (UserPermissionRanges.Length > 0 )
                {
                    string strRangesCode = string.Empty;
                    foreach (string strCode in UserPermissionRanges)
                    {
                        if (strRangesCode != string.Empty )
                            strRangesCode += ",";
                        strRangesCode += strCode; 
                    }

                    RangesCode = strRangesCode;
                }

                Company comp = new Company(m_unitid);
                txtAddress.Text = comp.Address;
                txtCorp.Text = comp.Corporator;
                txtDesc.Text = comp.Description;
                txtEmail.Text = comp.Email;
                txtFax.Text = comp.Fax;
                txtCompanyname.Text = comp.Name;
                txtHomepage.Text = comp.Homepage;
                txtPostCode.Text = comp.PostCode;
                txtTel.Text = comp.Telephone;

                // Written in short date form so btnOK_Click can parse it back.
                hdDate.Value = comp.CreateTime.ToShortDateString();
                txtSelfCode.Text = comp.SelfCode;

                ShowPosition = HasPositionSystemPermission().ToString();
                Position pos = comp.PrincipalPosition;
                txtPositionName.Text = pos.Name;
                PositionDescription posdes = pos.Description;
                DateTime begintime = posdes.CreateTime;
                hdBeginDate.Value = begintime.ToShortDateString();
                // A position end time of DateTime.MinValue means "no end date". The box is then
                // checked and the hidden value cleared, and btnOK_Click writes MinValue back when
                // the box is checked.
                hdEndDate.Value = posdes.EndTime.ToShortDateString();
                if (posdes.EndTime == DateTime.MinValue)
                {
                    this.PassByEndDate.Checked = true;
                    hdEndDate.Value = "";
                }

                // The higher-up position's id travels in a hidden field and is parsed back into
                // UpPositionId on save.
                lbUpPosition.Text = pos.HigherUp.Name;
                hdUpPositionId.Value = pos.HigherUp.ID.ToString();

                init_jobcategory(pos);
                init_jobs(pos);

                string[] sCodes;
                int i;
                // Every segment but the last goes to the prefix, each followed by a dot, and the
                // loop leaves i on the last segment. For example "01.02.03" gives the prefix
                // "01.02." and the editable "03". A single segment "05" adds nothing to the
                // prefix.
                sCodes = comp.K3UnitCode.Split('.');
                for (i = 0; i < sCodes.Length - 1; i++)
                {
                    lbUnitCode.Text += sCodes[i] + ".";
                }
                txtUnitCode.Text = sCodes[i];
                // The tooltip shows the whole prefix in case the box is too narrow.
                lbUnitCode.ToolTip = lbUnitCode.Text.Trim();

                OrganizationalUnitLevel level = comp.UnitLevel;
                // A company without a unit level shows blanks; btnOK_Click then sends Guid.Empty.
                if (level != null)
                {
                    this.txtUnitLevelName.Text = level.Name;
                    this.hdUnitLevelId.Value = level.ID.ToString();
                }
                else
                {
                    this.txtUnitLevelName.Text = "";
                    this.hdUnitLevelId.Value = "";
                }

                Init_DLLTrade(comp);
                Init_DLLEconomyCategroy(comp);

                //当前年份及年度计划状态
                yearPlanStatus = BaseInfo.GetPlanEnableStatus();
				// Falls back to the calendar year when the configured current year is zero or
				// negative.
				currYear = BaseInfo.GetCurrentYear();
				if (currYear <= 0)
					currYear = DateTime.Now.Year;
            }

            // Runs on postbacks too, recomputing CurMaxUnitCode and SuggMaxUnitCode under the
            // current prefix.
            GetCurMaxUnitCode(lbUnitCode.Text);
        }
        /// <summary>
        /// Returns true only when this unit's org_unit row passes a filter built from the user's
        /// ranges for the given function item. Each range becomes a "Code Like 'range%'" test
        /// joined by OR, so ranges "01" and "02" accept any code starting with 01 or 02. With no
        /// ranges the filter becomes "1=2", no row comes back, and the result is false.
        /// </summary>
        private bool HasPositionSystemPermission()
        {

            string strFunItemId = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
            string[] UserPermissionRanges = WebUtils.GetUserPermissionRanges(new Guid(strFunItemId));
            string strPermission = "";
            for (int i = 0; i < UserPermissionRanges.Length; i++)
            {
                if (i == 0)
                {
                    strPermission = " AND (";
                }
                else
                {
                    strPermission += " OR ";
                }
                strPermission += " ( ORG_Unit.Code Like '" + UserPermissionRanges[i] + "%') ";
            }
            if (strPermission != "")
            {
                strPermission += ")";
            }
            else
            {
                strPermission = " AND (1=2)"; //不允许查看任何岗位
            }
            string strSql = "select * from org_unit where id='" + m_unitid.ToString() + "' "  + strPermission;
            DataTable dtblPos;
            DbUtils.RunSelectCommand(strSql, out dtblPos, new IDbDataParameter[0]);
            if (dtblPos != null && dtblPos.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Index 0 is a blank item meaning "no trade", which btnOK_Click maps to Guid.Empty. When
        /// the list source is null the dropdown stays empty and its SelectedIndex is -1, which maps
        /// to Guid.Empty in the same way.
        /// </summary>
        void Init_DLLTrade(Company comp)
        {
            this.ddlTrade.Items.Clear();            
            ArrayList alTrade = OrgUnitTrade.OrgUnitTradeList();
            if (alTrade == null)
            {
                return;
            }
            this.ddlTrade.Items.Add(new ListItem("", ""));
            foreach (OrgUnitTrade trade in alTrade)
            {
                ListItem li = new ListItem(trade.Name, trade.ID.ToString());
                // Marks the company's current trade as selected; when no id matches, the blank
                // item stays first.
                if (trade.ID == comp.TradeID)
                {
                    li.Selected = true;
                 }
                this.ddlTrade.Items.Add(li);
            }
        }

        /// <summary>
        /// Same pattern as Init_DLLTrade: a blank item at index 0 stands for "none", and the
        /// company's current category is preselected.
        /// </summary>
        void Init_DLLEconomyCategroy(Company comp)
        {
            this.ddlEconomyCategory.Items.Clear();
            ArrayList alEconomyCategroy = OrgUnitEconomyCategory.OrgUnitEconomyCategoryList();
            if (alEconomyCategroy == null)
            {
                return;
            }
            this.ddlEconomyCategory.Items.Add(new ListItem("", ""));
            foreach (OrgUnitEconomyCategory category in alEconomyCategroy)
            {
                ListItem li = new ListItem(category.Name, category.ID.ToString());
                if (category.ID == comp.EconomyCategoryID)
                {
                    li.Selected = true;
                }
                this.ddlEconomyCategory.Items.Add(li);
            }
        }

        /// <summary>
        /// Chooses where job categories come from by unit type. A business group uses its own
        /// categories, the root uses the root unit read as a business group, a company uses its
        /// own, a department uses its company's, and any other type gets an empty list.
        /// </summary>
        void init_jobcategory(Position pos)
        {
            this.ddljc.Items.Clear();
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            JobCategoryCollection jobcategorys;
            switch (unit.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    jobcategorys = ((BusinessGroup)unit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Root:
                    jobcategorys = ((BusinessGroup)BaseFramework.RootUnit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Company:
                    jobcategorys = ((Company)unit).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Department:
                    jobcategorys = ((Department)unit).Company.JobCategorys;
                    break;
                default:
                    jobcategorys = new JobCategoryCollection();
                    break;
            }
            
            // The blank first item shifts every category down by one, which is why the selected
            // index is loopcount + 1.
            ListItem defaultitem = new ListItem(string.Empty, string.Empty);
            this.ddljc.Items.Add(defaultitem);
            int loopcount = 0;
            foreach (JobCategory jbc in jobcategorys)
            {
                ListItem li = new ListItem(jbc.Name, jbc.ID.ToString());
                this.ddljc.Items.Add(li);
                if (pos.Job != null && pos.Job.Category != null && pos.Job.Category.ID == jbc.ID)
                {
                    // ClearSelection runs before the new index is set so the list never holds more
                    // than one selected item.
                    this.ddljc.ClearSelection();
                    this.ddljc.SelectedIndex = loopcount + 1;
                }
                loopcount++;
            }
        }

        /// <summary>
        /// Lists the jobs of the position's current job category without a blank item and selects
        /// the position's job. When the position has no job or category, the list stays empty, its
        /// SelectedIndex is -1, and btnOK_Click saves Guid.Empty.
        /// </summary>
        void init_jobs(Position pos)
        {
            this.ddljobs.Items.Clear();
            Job job = pos.Job;
            if (job != null && job.Category != null)
            {
                JobCategory jbc = job.Category;
                JobCollection jbs = jbc.Jobs;
                for (int i = 0; i < jbs.Count; i++)
                {
                    ListItem li = new ListItem(jbs[i].Name, jbs[i].ID.ToString());
                    this.ddljobs.Items.Add(li);
                    if (job.ID == jbs[i].ID)
                    {
                        this.ddljobs.ClearSelection();
                        this.ddljobs.SelectedIndex = i;

                    }
                }
            }
        }

        /// <summary>
        /// Fills the job list for a newly chosen category without preselecting anything. A
        /// DropDownList reports index 0 when items exist and none is selected, so the first job is
        /// the one saved unless the user picks another.
        /// </summary>
        void init_jobByJobCategorys(JobCategory jobc)
        {
            this.ddljobs.Items.Clear();
            if (jobc != null)
            {
                JobCollection jbs = jobc.Jobs;
                for (int i = 0; i < jbs.Count; i++)
                {
                    ListItem li = new ListItem(jbs[i].Name, jbs[i].ID.ToString());
                    this.ddljobs.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// Selecting the blank item (index 0) leaves the job list empty; any other choice loads
        /// that category's jobs by id.
        /// </summary>
        private void ddljc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.ddljobs.Items.Clear();
            if (this.ddljc.SelectedIndex > 0) // 第一次为空
            {
                JobCategory jbc = new JobCategory(new Guid(this.ddljc.SelectedItem.Value));
                init_jobByJobCategorys(jbc);
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Click, SelectedIndexChanged and Load
        /// handlers are attached before those events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.ddljc.SelectedIndexChanged += new System.EventHandler(this.ddljc_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
            //按钮显示重设成Resouce
            imgCancel.Text = HRResource.GetResource("取消", "009019027595");
            btnOK.Text = HRResource.GetResource("确定", "009019027594");
            
        }
        #endregion
        /// <summary>
        /// 验证Email是否符合规则
        /// </summary>
        /// <param name="str">邮件地址</param>
        /// <returns>True 符合 False 不符合</returns>
        public bool IsValidEmail(string str)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }

        

        /// <summary>
        /// 保存公司修改。
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            
            // Each validation failure below puts an alert into ltscript and returns before
            // anything is saved.
            string CompanyName = txtCompanyname.Text.Trim();//修改后公司名
            if (hdDate.Value == null || hdDate.Value == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 创建时间不能为空，请重新录入！ ", "009019030007") + "');";
                return;
            }

            // Position dates are required only when the position section is shown, and the end
            // date only when PassByEndDate is unchecked.
            if (ShowPosition == Boolean.TrueString && !PassByEndDate.Checked && (hdEndDate.Value == null || hdEndDate.Value == ""))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("职位有效期截止时间不能为空，请重新录入！","009019030030") + "');";
                return;
            }
            if (ShowPosition == Boolean.TrueString && (hdBeginDate.Value == null || hdBeginDate.Value == ""))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("职位有效期开始时间不能为空，请重新录入！ ", "009019030044") + "');";
                return;
            }
            // The creation date parsed from hdDate is passed to Update as the second argument.
            DateTime Marriagedate = DateTime.Parse(hdDate.Value);
            string SelfCode = txtSelfCode.Text.Trim();//公司助记码
            // The full new code is the fixed prefix plus the edited last segment, for example
            // "01.02." + "07" gives "01.02.07".
            string K3UnitCode = lbUnitCode.Text.Trim() + txtUnitCode.Text.Trim();//公司组织架构码
            Guid unitlevelid; 
            string Corporator = txtCorp.Text.Trim();//法人
            string Description = txtDesc.Text.Trim();//简介
            string Telephone = txtTel.Text.Trim();//电话
            string Fax = txtFax.Text.Trim();//传真
            string Address = txtAddress.Text.Trim();//地址
            string PostCode = txtPostCode.Text.Trim();//邮编
            string Email = txtEmail.Text.Trim();//email
            string Homepage = txtHomepage.Text.Trim();//主页


            //K3码里面不允许有小数点（后面不能有子公司），所以控制小数点不能输入。
            if (txtUnitCode.Text.IndexOf(".") > 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 您只能修改公司的组织架构码，不能做跨级操作，所以不能输入小数点，请重新录入！ ", "009019030025") + "');"; 
                return; 
            }
            if (txtEmail.Text.Trim() != String.Empty && !IsValidEmail(txtEmail.Text.Trim()))
            {
                ltscript.Text = "alert('" + HRResource.GetResource("Email不符合规则!","009019029555") + "');"; 
                // The rejected address is cleared so the user retypes it.
                txtEmail.Text = "";
                return;
            }

            if (hdUnitLevelId.Value == String.Empty || hdUnitLevelId.Value == null)
            {
                unitlevelid = Guid.Empty;
            }
            else
            {
                unitlevelid = new Guid(this.hdUnitLevelId.Value);
            }

            Guid TradeId;
            if (this.ddlTrade.SelectedIndex <= 0)
            {
                TradeId = Guid.Empty;
            }
            else
            {
                TradeId = new Guid(this.ddlTrade.SelectedItem.Value);
            }
            Guid EconomyCategoryId;
            if (this.ddlEconomyCategory.SelectedIndex <= 0)
            {
                EconomyCategoryId = Guid.Empty;
            }
            else
            {
                EconomyCategoryId = new Guid(this.ddlEconomyCategory.SelectedItem.Value);
            }

            Company comp = new Company(m_unitid);
            // The self code is checked for uniqueness only when it changed and is not empty.
            if (comp.SelfCode != SelfCode && SelfCode != string.Empty && OrganizationalUnit.ExistSelfCode(SelfCode))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 公司助记码已经存在，请重新录入！ ", "009019030026") + "');"; 
                return;
            }

            bool K3Changed = false;
            // K3Changed records that the code must be renamed after Update; an unchanged or empty
            // code skips both the duplicate check and the rename.
            if (comp.K3UnitCode != K3UnitCode && K3UnitCode != string.Empty)
            {
                if (OrganizationalUnit.ExistK3UnitCode(K3UnitCode))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 组织架构码已经存在，请重新录入！ ", "009019030027") + "');";
                    return;
                }
                K3Changed = true;
            }
            // The old name is captured before Update so the change record can show both old and
            // new names.
            string OldCompanyName = comp.Name;//获取修改前的公司名
            OrganizationalUnit parentUnit = comp.HigherUp;
            // A company may not share its direct parent's name.
            if (parentUnit.Name == CompanyName)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("不可以与直接上级组织单元重名，请重新录入！","009019030032")+ "');"; 
                txtCompanyname.Text= "";
                return;
            }

            // Sibling names are compared only on a rename. The company itself is among the
            // parent's NextUnits, but its old name differs from the new one, so it never matches.
            if (CompanyName != comp.Name)
            {
                foreach (OrganizationalUnit unit in parentUnit.NextUnits)
                {
                    if (unit.Name == CompanyName)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 该公司已经存在，请重新录入！ ", "009019030028") + "');";
                        return;
                    }
                }
            }

            // All writes below share this try. An exception from any of them, including the pay
            // sync after Update has run, shows the failure dialog instead of redirecting.
            try
            {
                //修改公司操作               
                comp.Update(CompanyName, 
                    Marriagedate, 
                    SelfCode, 
                    unitlevelid, 
                    Corporator, 
                    TradeId, 
                    EconomyCategoryId, 
                    Description, 
                    Telephone, 
                    Fax, 
                    Address, 
                    PostCode, 
                    Email, 
                    Homepage
                    );
                if (K3Changed)
                {
                    // Runs only after Update succeeds, with the code held by comp and the newly
                    // built code.
                    OrganizationalUnit.ChangeK3UnitCode(comp.K3UnitCode, K3UnitCode);
                }

                if (ShowPosition == Boolean.TrueString)
                {
                    string PositionName = txtPositionName.Text.Trim();
                    Guid JobID;
                    // The index is negative only when the job list is empty, and then Guid.Empty
                    // is saved.
                    if (this.ddljobs.SelectedIndex < 0)
                    {
                        JobID = Guid.Empty;
                    }
                    else
                    {
                        JobID = new Guid(this.ddljobs.SelectedItem.Value);
                    }

                    DateTime begindate = DateTime.Parse(hdBeginDate.Value);
                    DateTime enddate;
                    if (!PassByEndDate.Checked)
                    {
                        enddate = DateTime.Parse(hdEndDate.Value);
                    }
                    else
                    {
                        // MinValue is written when there is no end date, the same marker Page_Load
                        // reads as "no end date".
                        enddate = DateTime.MinValue;
                    }

                    Guid UpPositionId;
                    if (hdUpPositionId.Value == null || hdUpPositionId.Value == string.Empty)
                    {
                        UpPositionId = Guid.Empty;
                    }
                    else
                    {
                        UpPositionId = new Guid(hdUpPositionId.Value);
                    }

                    // The position keeps its existing self code and type id; only the name, job
                    // and higher-up position come from the form.
                    Position pos = comp.PrincipalPosition;
                    string posselfcode = pos.PositionSelfCode;
                    string postypeid = pos.PositionTypeID;
                    pos.Update(PositionName, 1, JobID, UpPositionId, posselfcode, postypeid);


                    PositionDescription desc = pos.Description;
                    // Purpose, responsibility and description are passed back unchanged, so only
                    // the validity dates change.
                    desc.Update(desc.Purpose, desc.Responsibility, desc.Description, begindate, enddate);
                }

                // Logs the change under the current user, passing both the old and new names.
                OrgUnitRecoder recoder = new OrgUnitRecoder();
                recoder.OperatorID = WebUtils.CurrentUser.ID;
                recoder.UpdateName(comp, OldCompanyName, CompanyName);
                recoder.Record();

                HistoryControl hc = new HistoryControl();
                hc.RecordOrgunit(m_unitid, HistoryControl.ModifyOrgUnitType, WebUtils.CurrentUser.ID);

                // The reply is read as "key~value" pairs separated by "|". The value of the second
                // pair is stored in Session["ComSalarySyn"], so a reply of "A~x|B~y" stores "y".
                string pars = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" +  m_unitid.ToString()  + "|OperationType~2");
                string[] paramPost = pars.Split('|');
                string[] samlaryStat = paramPost[1].Split('~');
                Session["ComSalarySyn"] = samlaryStat[1];
                // The redirect reloads the organisation frameset with this unit selected.
                Response.Redirect(Server.UrlPathEncode("../OrganizationalManage/OrgUnitFrameset.aspx?framebasename=orgunit&treeviewname=orgunit" +
                    "&frmrighturl=../Public/WelCome.aspx&SelectType=OrgUnit&ShowType=OrgUnit&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b" + 
                    "&SelectedID=" + m_unitid.ToString()));

            }
            catch (Exception ex)
            {
                // Title and message are URL-encoded and joined with "~" into the ErrMsg value of
                // the error dialog URL.
                string MsgBoxTitle = Server.UrlEncode(HRResource.GetResource("更改公司信息失败！","009019030019"));
                string MsgBoxTxt = Server.UrlEncode(ex.Message);
                string DialogURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + MsgBoxTitle + "~" + MsgBoxTxt;
                initm.Text = "MsgWindow(\"" + DialogURL + "\",'" + HRResource.GetResource("更改公司信息失败！","009019030019") + "');";
                return;
            }
        }

        private void ShowMessage(string message)
        {
            // The message is placed inside double quotes in the alert script.
            this.ltscript.Text = string.Format("alert(\"{0}\")", message);
        }

        /// <summary>
        /// 取当前最大的部门编码
        /// </summary>
        /// <param name="superior">上级部门编码</param>
        private void GetCurMaxUnitCode(string superior)
        {
            // Gets the highest existing code under the prefix and suggests the next one at the
            // same width. For example "0012" gives "0013", while "99" gives "100" because PadLeft
            // never shortens.
            string CurMaxUnitCode;

            OrganizationalUnit.GetCurMaxUnitCode(superior, out CurMaxUnitCode);

            this.CurMaxUnitCode =  CurMaxUnitCode;
            int count = CurMaxUnitCode.Length;
            Int64 No = (Int64)(Convert.ToInt64(CurMaxUnitCode) + 1);
            this.SuggMaxUnitCode = No.ToString().PadLeft(count, '0');
        }

        private string _CurMaxUnitCode;
        /// <summary>
        /// Set by GetCurMaxUnitCode on every request.
        /// </summary>
        public string CurMaxUnitCode
        {
            get
            {
                return this._CurMaxUnitCode;
            }
            set
            {
                this._CurMaxUnitCode = value;
            }
        }

        private string _SuggMaxUnitCode;
        /// <summary>
        /// The current maximum code plus one, zero-padded to the width of the current maximum.
        /// </summary>
        public string SuggMaxUnitCode
        {
            get
            {
                return this._SuggMaxUnitCode;
            }
            set
            {
                this._SuggMaxUnitCode = value;
            }
        }

        /// <summary>
        /// Filled only on the first request, so it stays empty on postbacks.
        /// </summary>
        public string yearPlanStatus = "";
    }
}
