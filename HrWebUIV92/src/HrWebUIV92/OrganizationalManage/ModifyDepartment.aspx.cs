/*
 * Edits an existing department, identified by the "unitid" query-string value. On first load it
 * fills text boxes and hidden fields from the department and its principal position. It also
 * splits the unit's dotted code into a fixed parent prefix and an editable last segment, and fills
 * the job category and job lists. On every request it then computes the largest child code under
 * that prefix and a suggested next code. The confirm handler checks the posted values, then
 * updates the department, its code and, when the user holds the position permission, its principal
 * position; it records the rename and history, runs a pay-data sync whose result goes into
 * session, and redirects to the org unit frameset.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;   
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;

namespace HrWebUIV92.OrganizationalManage
{
    public partial class ModifyDepartment : Kingdee.HR.Base.KDBasePage
    {

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.TextBox	txtDeptname;
        protected System.Web.UI.WebControls.TextBox txtResp;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal initm;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdemid;
        protected System.Web.UI.WebControls.TextBox txtTel;
        protected System.Web.UI.WebControls.TextBox txtFax;
        protected System.Web.UI.WebControls.TextBox txtSelfCode;
        protected System.Web.UI.WebControls.TextBox txtUnitCode;
        protected System.Web.UI.WebControls.TextBox lbUnitCode;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtUnitLevelName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitLevelId;
        protected System.Web.UI.WebControls.RegularExpressionValidator RequiredUnitCode;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.DropDownList ddljc;
        protected System.Web.UI.WebControls.DropDownList ddljobs;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        protected System.Web.UI.WebControls.TextBox lbUpPosition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpPositionId;
        /// <summary>
        /// Id of the department being edited, parsed in Page_Load on every request before any event
        /// handler runs; imgsure_Click, HasPositionSystemPermission and init_jobcategory all read
        /// it.
        /// </summary>
        protected Guid m_unitid;

        /// <summary>
        /// Held in view state as the string form of a bool, so it survives postbacks; imgsure_Click
        /// compares it with Boolean.TrueString to decide whether the position fields are checked
        /// and saved. It reads as empty until the first load sets it.
        /// </summary>
        protected string ShowPosition
        {
            get
            {
                if (ViewState["ShowPosition"] == null)
                {
                    return string.Empty;
                }
                return ViewState["ShowPosition"].ToString();
            }
            set
            {
                ViewState["ShowPosition"] = value;
            }
        }

        /// <summary>
        /// Assigned only on the non-postback path of Page_Load, so on postbacks it keeps its
        /// default of 0, and yearPlanStatus stays empty.
        /// </summary>
        public int currYear;

        public string yearPlanStatus = "";

        /// <summary>
        /// Comma-joined permission ranges kept in view state: ranges "01" and "0203" become
        /// "01,0203". If the user has no ranges the setter is never called and this reads as empty.
        /// </summary>
        protected string RangesCode
        {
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


        #region 页面装载
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ModifyDepartment));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改部门", "009019030035");
            RequiredUnitCode.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织架构码应输入字母和数字！","009019029554");
            PassByEndDate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("暂无截止日期", "009019029500");
            this.ltscript.Text = "";
            // Runs on postbacks as well, so the query string must still carry a valid unitid; a
            // missing or malformed value makes the Guid constructor throw.
            this.m_unitid = new Guid(Request.QueryString["unitid"]);

            #region 是否绑定数据
            if (!IsPostBack)
            {
                //人员权限设置
                string strPersonWatchRangePerName = "203d5e11-f06b-4ea2-8835-1638c341e534";
                string[] readRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(strPersonWatchRangePerName));
                // Joins the ranges with commas, adding a separator only once the string is already
                // non-empty, so there is no leading or trailing comma.
                if (readRanges.Length > 0)
                {
                    string strPersonWatchRanges = string.Empty;
                    foreach (string str in readRanges)
                    {
                        if (strPersonWatchRanges != string.Empty)
                            strPersonWatchRanges += ",";
                        strPersonWatchRanges += str;
                    }
                    this.RangesCode = strPersonWatchRanges;
                }

                Department dep = new Department(m_unitid);
                this.txtDeptname.Text = dep.Name;
                this.txtDesc.Text = dep.Description;
                hdDate.Value = dep.CreateTime.ToShortDateString();

                this.txtResp.Text = dep.Responsibility;
                this.txtEmail.Text = dep.Email;
                this.txtFax.Text = dep.Fax;
                this.txtTel.Text = dep.Telephone;
                this.txtSelfCode.Text = dep.SelfCode;
                // The permission check runs only once, on first load; later postbacks reuse the
                // stored string.
                this.ShowPosition = HasPositionSystemPermission().ToString();
                Position pos = dep.PrincipalPosition;
                this.txtPositionName.Text = pos.Name;
                PositionDescription posiDes = pos.Description;
                DateTime dtBegin = posiDes.CreateTime;
                this.hdBeginDate.Value = dtBegin.ToShortDateString();
                this.hdEndDate.Value = posiDes.EndTime.ToShortDateString();
                // An end time of DateTime.MinValue means the position has no end date: the
                // checkbox is ticked and the hidden field cleared. This mirrors imgsure_Click,
                // which saves MinValue whenever the box is ticked.
                if (posiDes.EndTime == DateTime.MinValue)
                {
                    this.PassByEndDate.Checked = true;
                    this.hdEndDate.Value = "";
                }
                this.lbUpPosition.Text = pos.HigherUp.Name;
                this.hdUpPositionId.Value = pos.HigherUp.ID.ToString();

                init_jobcategory(pos);
                init_jobs(pos);

                // Splits the code at its dots: "01.02.005" gives the read-only prefix "01.02." and
                // the editable part "005". A code with no dot gives an empty prefix and the whole
                // code as the editable part. The prefix is built with +=, so it relies on
                // lbUnitCode starting empty on first load.
                string k3UnitCode = dep.K3UnitCode;
                string[] strcode = k3UnitCode.Split('.');
                int codeLen = strcode.Length;
                for (int i = 0; i < (codeLen - 1); i++)
                {
                    this.lbUnitCode.Text += strcode[i] + ".";
                }
                this.txtUnitCode.Text = strcode[codeLen - 1];
                this.lbUnitCode.ToolTip = this.lbUnitCode.Text.Trim();

                OrganizationalUnitLevel ulevel = dep.UnitLevel;
                if (null != ulevel)
                {
                    this.txtUnitLevelName.Text = ulevel.Name;
                    this.hdUnitLevelId.Value = ulevel.ID.ToString();
                }
                else
                {
                    this.txtUnitLevelName.Text = "";
                    this.hdUnitLevelId.Value = "";
                }

                yearPlanStatus = BaseInfo.GetPlanEnableStatus();
                currYear = BaseInfo.GetCurrentYear();
                // A zero or negative year from BaseInfo falls back to the current calendar year.
                if (currYear <= 0)
                {
                    currYear = System.DateTime.Now.Year;
                }
            }
            #endregion


            // Runs on every request, using whatever prefix lbUnitCode holds at this point, so
            // CurMaxUnitCode and SuggMaxUnitCode are always filled before the page renders.
            GetCurMaxUnitCode(this.lbUnitCode.Text);
        }

        /// <summary>
        /// 检查是否有职位管理系统权限
        /// </summary>
        /// <returns></returns>
        private bool HasPositionSystemPermission()
        {
            //职位系统权限
            string strPermission = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
            //查询语句条件
            string strWhere = " ";
            //人员权限设置
            string[] readRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(strPermission));
            // Builds one LIKE test per range, joined by OR inside a single AND group: ranges A and
            // B give " AND ( ( ORG_Unit.Code Like 'A%')  OR ( ORG_Unit.Code Like 'B%') )". Single
            // quotes are doubled, and a null range becomes an empty prefix that matches any code.
            string strPermissionRanges = "";
            for (int i = 0; i < readRanges.Length; i++)
            {
                if (i == 0)
                    strPermissionRanges = " AND (";
                else
                    strPermissionRanges += " OR ";

                strPermissionRanges += " ( ORG_Unit.Code Like '"
                    + (readRanges[i] == null ? "" : readRanges[i].Replace("'", "''")) + "%') ";
            }
            // With no ranges the condition becomes "1=2", so the query returns no rows and the
            // method returns false.
            if (strPermissionRanges != "")
                strPermissionRanges += ")";
            else
                strPermissionRanges = " AND (1=2)";

            strWhere += strPermissionRanges;
            // The result is true only when this unit's row passes the filter, that is, when its
            // code starts with one of the user's permitted range codes.
            string strSql = "select * from org_unit where id='" + m_unitid.ToString() + "' " + strWhere;
            DataTable recordInfo;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, out recordInfo);
            if (null != recordInfo && recordInfo.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Page_Load is attached to Load inside InitializeComponent, so this call must happen
            // before the Load phase for the page to be filled at all.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            imgsure.Click += new EventHandler(this.imgsure_Click);
            ddljc.SelectedIndexChanged += new EventHandler(ddljc_SelectedIndexChanged); 
            this.Load += new EventHandler(Page_Load);

            this.cancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgsure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        #region 修改部门
        /// <summary>
        /// The checks run in a fixed order. Each failure writes an alert script to ltscript and
        /// returns before anything is written, so a rejected submit saves nothing.
        /// </summary>
        private void imgsure_Click(object sender, EventArgs e)
        {
            string name = this.txtDeptname.Text.Trim();
            if (this.hdDate.Value == null || this.hdDate.Value == "")
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("创建时间不能为空，请重新录入！ ", "009019030041") + "');";
                return;
            }
            // The value was written with ToShortDateString on first load and is parsed back with
            // the current culture, so both steps must use the same culture.
            DateTime createDate = DateTime.Parse(hdDate.Value);
            string selfCode = this.txtSelfCode.Text.Trim();
            // Rebuilds the full code from the fixed prefix and the edited last part: "01.02." plus
            // "007" gives "01.02.007".
            string k3UnitCode = this.lbUnitCode.Text + this.txtUnitCode.Text.Trim();
            Guid unitLevelId;
            string desc = this.txtDesc.Text.Trim();
            string resp = this.txtResp.Text.Trim();
            string tel = this.txtTel.Text.Trim();
            string fax = this.txtFax.Text.Trim();
            string email = this.txtEmail.Text.Trim();
         
            // Rejects any dot after the first character, so the new code stays at the same level
            // under the same parent.
            if (this.txtUnitCode.Text.IndexOf(".") > 0)
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("您只能修改部门的组织架构码，不能做跨级操作，所以不能输入小数点，请重新录入！ ", "009019029572") + "');";
                return;
            }

            if (this.hdUnitLevelId.Value == string.Empty || this.hdUnitLevelId.Value == null)
            {
                unitLevelId = Guid.Empty;
            }
            else
            {
                unitLevelId = new Guid(hdUnitLevelId.Value);
            }
            Department value = new Department(m_unitid);
            OrganizationalUnit ouSup = value.HigherUp;
            string oldName = value.Name;
            // A name equal to the direct parent's name is rejected and the field is cleared.
            // Siblings are checked only when the name actually changed, so keeping the old name
            // never collides with the department itself.
            if (ouSup.Name == name)
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不可以与直接上级组织单元重名，请重新录入！", "009019030032") + "');";
                this.txtDeptname.Text = "";
                return;
            }
            else if (name != value.Name)
            {
                foreach (OrganizationalUnit ouchild in ouSup.NextUnits)
                {
                    if (ouchild.Name == name)
                    {
                        this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该部门已经存在，请重新录入！ ", "009019029570") + "');";
                        return;
                    }
                }
            }
            // The self code must be unique only when it is non-empty and differs from the stored
            // one; clearing it or leaving it unchanged skips the lookup.
            if (value.SelfCode != selfCode && (selfCode != string.Empty) && OrganizationalUnit.ExistSelfCode(selfCode))
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("部门代码已经存在，请重新录入！ ", "009019030042") + "');";
                return;
            }

            if (this.txtEmail.Text.Trim() != string.Empty && !IsValidEmail(this.txtEmail.Text.Trim()))
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("Email不符合规则!","009019029555") + "');";
                this.txtEmail.Text = "";
                return;
            }
            bool bChgK3Code = false; //是否修改了组织单元数据库的代码
            // A changed, non-empty code is checked for uniqueness and flagged; the rename itself
            // happens only after the department update succeeds inside the try block.
            if (value.K3UnitCode != k3UnitCode && k3UnitCode != string.Empty)
            {
                if (OrganizationalUnit.ExistK3UnitCode(k3UnitCode))
                {
                    this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织架构码已经存在，请重新录入！ ", "009019030043") + "');";
                    return;
                }
                bChgK3Code = true;
            }

            // Position dates are required only when the user holds the position permission; with a
            // ticked "no end date" box the end date may stay empty.
            if (this.ShowPosition == System.Boolean.TrueString && (this.hdBeginDate.Value == null || this.hdBeginDate.Value == ""))
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位有效期开始时间不能为空，请重新录入！ ", "009019030044") + "');";
                return;
            }
            if (this.ShowPosition == System.Boolean.TrueString && !PassByEndDate.Checked && (this.hdEndDate.Value == null || this.hdEndDate.Value == ""))
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位有效期截止时间不能为空，请重新录入！", "009019030030") + "');";
                return;
            }

            try
            {
                // 部门信息
                value.Update(name, createDate, selfCode, unitLevelId, resp, desc, tel, fax, email);
                if (bChgK3Code)
                {
                    // Passes the code read from the department object as the old code and the
                    // rebuilt one as the new code.
                    OrganizationalUnit.ChangeK3UnitCode(value.K3UnitCode, k3UnitCode);
                }

                if(this.ShowPosition == System.Boolean.TrueString)
                {
                    // 职位描述
                    if (this.hdBeginDate.Value == null || this.hdBeginDate.Value == "")
                    {
                        this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位有效期开始时间不能为空，请重新录入！ ", "009019030044") + "');";
                        return;
                    }
                    string posiName = this.txtPositionName.Text.Trim();
                    Guid posiJobID;
                    // An empty job list, which happens when the position has no job category,
                    // gives SelectedIndex -1, and the job is then saved as Guid.Empty.
                    if (this.ddljobs.SelectedIndex < 0)
                    {
                        posiJobID = Guid.Empty;
                    }
                    else
                    {
                        posiJobID = new Guid(this.ddljobs.SelectedItem.Value.Trim());
                    }
                    DateTime dtBegin = System.DateTime.Parse(this.hdBeginDate.Value);
                    DateTime dtEnd;
                    // A ticked box stores DateTime.MinValue, the same marker Page_Load reads as
                    // "no end date".
                    if (!PassByEndDate.Checked)
                    {
                        dtEnd = System.DateTime.Parse(this.hdEndDate.Value);
                    }
                    else
                    {
                        dtEnd = DateTime.MinValue;
                    }
                    Guid hupid;
                    if (hdUpPositionId.Value == null || hdUpPositionId.Value == String.Empty)
                    {
                        hupid = Guid.Empty;
                    }
                    else
                    {
                        // An empty hidden field means no higher-up position and is saved as
                        // Guid.Empty.
                        hupid = new Guid(hdUpPositionId.Value);
                    }
                    Position pos = value.PrincipalPosition;

                    string strPosiSelfCode = pos.PositionSelfCode;
                    string positionTypeID = pos.PositionTypeID;
                    // The position's self code and type ID are read back and passed through
                    // unchanged, so this call changes only the name, job and higher-up.
                    pos.Update(posiName, 1, posiJobID, hupid, strPosiSelfCode, positionTypeID);
                    PositionDescription desp = pos.Description;
                    // Purpose, responsibility and description are passed back as they are; only
                    // the validity dates change.
                    desp.Update(desp.Purpose, desp.Responsibility, desp.Description, dtBegin, dtEnd);

                }

                //====记录部门名称的更改情况=======
                OrgUnitRecoder namerecoder = new OrgUnitRecoder();
                namerecoder.OperatorID = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID;
                namerecoder.UpdateName(value, oldName, name);
                namerecoder.Record();
                //====记录部门名称的更改情况=======
                HistoryControl hc = new HistoryControl();
                hc.RecordOrgunit(m_unitid, HistoryControl.ModifyOrgUnitType, Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID);

                // The returned string is split on '|' and its second part on '~', and the second
                // piece is stored in session: "A~x|B~y" stores "y".
                string strRet = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + value.ID.ToString() + "|OperationType~2");
                string [] AttrStr = strRet.Split('|');
                string [] retAttr = AttrStr[1].Split('~');
                this.Session["DeptSalarySyn"] = retAttr[1];

                Response.Redirect(Server.UrlPathEncode("../OrganizationalManage/OrgUnitFrameset.aspx?framebasename=orgunit&treeviewname=orgunit&frmrighturl=../Public/WelCome.aspx&" +
                    "SelectType=OrgUnit&ShowType=OrgUnit&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&SelectedID=" + m_unitid.ToString()));
           
            }
            catch (Exception ex)
            {
                // The failure text is URL-encoded and the exception message is appended after '~'
                // in the error dialog's query string; the script goes into initm, not ltscript.
                string bh = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("更改部门信息失败！", "009019030034"));
                string errCode = ex.Message;
                string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?" +
                    "ErrMsg=" + bh + "~" + errCode;
                this.initm.Text = "MsgWindow(\"" + url + "\",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错", "009019028407") + "');";
            }
        }


        /// <summary>
        /// 显示消息提醒框
        /// </summary>
        /// <param name="message"></param>
        private void ShowMessage(string message)
        {
            // Uses the same ltscript channel as the validation alerts in imgsure_Click.
            ltscript.Text = string.Format("alert(\"{0}\")", message);
        }
        #endregion


        #region 添加职位

        /// <summary>
        /// Chooses where the categories come from by the unit's category. A business group and a
        /// company use their own categories, a system root uses the base framework's root unit cast
        /// to BusinessGroup, a department uses its company's, and any other category gives an empty
        /// list.
        /// </summary>
        private void init_jobcategory(Position pos)
        {
            ddljc.Items.Clear();
            JobCategoryCollection jc = new JobCategoryCollection();
            OrganizationalUnit root = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            switch (root.Category)
            {
                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.BusinessGroup:
                    jc = ((BusinessGroup)root).JobCategorys;
                    break;
                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.SystemRoot:
                    BusinessGroup  bgroup = (BusinessGroup)(Framework.BaseFramework.RootUnit);
                    jc = bgroup.JobCategorys;
                    break;
                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Company:
                    jc = ((Company)(root)).JobCategorys;
                    break;
                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Department:
                    jc = ((Department)(root)).Company.JobCategorys;
                    break;
                default:
                    jc = new JobCategoryCollection();
                    break;
            }

            // A blank first item makes index 0 mean "no category". That is why the matching
            // category is selected at j + 1, and why ddljc_SelectedIndexChanged ignores index 0.
            ListItem it = new ListItem("", "");
            ddljc.Items.Add(it);
            int j = 0;
            foreach (JobCategory myjc in jc)
            {
                it = new ListItem(myjc.Name, myjc.ID.ToString());
                ddljc.Items.Add(it);
                if (pos.Job != null && pos.Job.Category != null && pos.Job.Category.ID == myjc.ID)
                {
                    ddljc.ClearSelection();
                    ddljc.SelectedIndex = j + 1;
                }
                j++;
            }
        }

        /// <summary>
        /// Lists the jobs of the position's current category and selects the current job. There is
        /// no blank item, so list index i matches jobs[i]. Without a job or category the list stays
        /// empty.
        /// </summary>
        private void init_jobs(Position pos)
        {
            ddljobs.Items.Clear();
            Job tmppos = pos.Job;
            if (tmppos != null && tmppos.Category != null)
            {
                JobCategory jobc = tmppos.Category;
                JobCollection jobs = jobc.Jobs;
                for (int i = 0; i < jobs.Count; i++)
                {
                    ListItem it = new ListItem(jobs[i].Name, jobs[i].ID.ToString());
                    ddljobs.Items.Add(it);
                    if (tmppos.ID == jobs[i].ID)
                    {
                        ddljobs.ClearSelection();
                        ddljobs.SelectedIndex = i;
                    }
                }
            }
        }

        //根据选中的职位类别，显示该职位类别下的職位信息
        private void init_jobByJobCategorys(JobCategory jobc)
        {
            // Nothing is preselected, so after a category change the dropdown reports the first
            // job as selected and imgsure_Click saves that job unless the user picks another.
            ddljobs.Items.Clear();
            if (jobc != null)
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobCollection jobs = jobc.Jobs;
                for (int i = 0; i < jobs.Count; i++)
                {
                    ListItem it = new ListItem(jobs[i].Name, jobs[i].ID.ToString());
                    ddljobs.Items.Add(it);
                }
            }
        }

        private void ddljc_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddljobs.Items.Clear();
            // Choosing the blank category at index 0 leaves the job list empty, which
            // imgsure_Click saves as Guid.Empty.
            if (ddljc.SelectedIndex > 0)
            {
                JobCategory jobc = new JobCategory(new Guid(this.ddljc.SelectedItem.Value.Trim()));
                init_jobByJobCategorys(jobc);
            }
        }
        #endregion

        #region 组织单元携带组织架构码
        /// <summary>
        /// Set on every request by GetCurMaxUnitCode; like SuggMaxUnitCode it is public and holds
        /// nothing until Page_Load reaches that call.
        /// </summary>
        private string _CurMaxUnitCode;
        public string CurMaxUnitCode
        {
            get
            {
                return _CurMaxUnitCode;
            }
            set
            {
                _CurMaxUnitCode = value;
            }
        }
        private string _SuggMaxUnitCode;
        public string SuggMaxUnitCode
        {
            get
            {
                return _SuggMaxUnitCode;
            }
            set
            {
                _SuggMaxUnitCode = value;
            }
        }
        // 根据当前选中的上级节点代码， 得出组织构架代码应该的值
        private void GetCurMaxUnitCode(string superior)
        {     
            // 查询当前子节点的最大组织构架码
            string curMaxUnitCode;
            // Worked case: prefix "01.02." with a current maximum of "005" gives 5 + 1 = 6, padded
            // to the original length as "006". Padding only widens, so "999" becomes "1000".
            OrganizationalUnit.GetCurMaxUnitCode(superior, out curMaxUnitCode);
            CurMaxUnitCode = curMaxUnitCode;

            //根据当前最大码生成一个建议码
            int unitCodeLen = curMaxUnitCode.Length; // 组织代码长度
            long maxCode = Convert.ToInt64(CurMaxUnitCode) + 1;
            SuggMaxUnitCode = maxCode.ToString().PadLeft(unitCodeLen, '0');
        }
        #endregion

        #region 验证Email是否合法
        /// <summary>
        /// 验证Email是否合法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool IsValidEmail(string str)
        {
            // The local part allows word characters, hyphens and dots. The domain is either a
            // bracketed dotted-number prefix or dotted labels, ending in 2 to 4 letters or 1 to 3
            // digits with an optional closing bracket, so a final label of five or more letters
            // fails.
            return Regex.IsMatch(str, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        #endregion
    }
}
