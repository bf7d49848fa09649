/*
 * Creates a new position under a parent position given by the id query value, in a dialog window.
 * Page_Load runs on every request: it reads the query values, and a passed PositionName pre-fills
 * the name read-only. On the first request it checks that the user is the unit's principal under
 * plan model "1", then fills the parent name, the job category list and default dates. Choosing a
 * category reloads the jobs through init_jobs. imgBtnSure_Click then checks permission, naming and
 * validity dates, creates the position with its description, history and change record, and marks
 * any linked requirement unit. Last, it either resets the form for another entry or writes script
 * that closes the window.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.LabourSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionPlanAdd 的摘要说明。
    /// </summary>
    public class PositionPlan_Add : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        /// <summary>
        /// Script text written here is emitted to the page, and every outcome message or window
        /// close is passed to the browser through it.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal lbscriptCloseWindow;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.ListBox lbJobs;
        protected System.Web.UI.WebControls.TextBox lbUpPosition;
        protected System.Web.UI.WebControls.TextBox txtNumber;
        protected System.Web.UI.WebControls.TextBox txtPurpose;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.DropDownList ddljc;
        /// <summary>
        /// Set to "1" when a position name arrives in the query string; the server code only writes
        /// it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden isUpdatePosition;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        /// <summary>
        /// Holds the unit code from the query string; the save compares it with the parent
        /// position's unit code.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitCode;
        /// <summary>
        /// If filled by the browser, it overrides m_id as the parent position when saving.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden positionId;
        protected System.Web.UI.WebControls.Label lbSuccess;

        private Guid m_id;
        private string m_positionName;
        /// <summary>
        /// SetType selects which requirement unit is marked after a save: "1" a
        /// CompanyRequirementUnit, "2" a PositionRequirementUnit.
        /// </summary>
        private string m_type;
        private string m_needingNumber;
        protected string m_unitName;

        /// <summary>
        /// Kept in view state with "false" as the default, and set to "true" after a save that
        /// keeps the dialog open for another entry. It stays "true" on later postbacks, and being
        /// protected, it can be read from the page markup.
        /// </summary>
        protected string IsRefresh
        {
            get { return this.ViewState["IsRefresh"] == null?"false":this.ViewState["IsRefresh"].ToString(); }
            set { this.ViewState["IsRefresh"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionPlan_Add));

            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职位", "009019030562");
            cbxContinueAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009019027590");
            RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位名称不能为空！", "009019029595");
            RequiredFieldValidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请填写编制！", "009019029596");
            RegularExpressionValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("编制必须为数字！", "009019029597");
            PassByEndDate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("暂无截止日期", "009019029500");

            // These query values are read again on every request, so a passed PositionName
            // overwrites whatever name was posted back, even after a continue-add save cleared the
            // box.
            m_id = new Guid(Request.QueryString["id"]);
            m_positionName = Request.QueryString["PositionName"];
            m_type = Request.QueryString["SetType"];
            m_needingNumber = Request.QueryString["NeedingNumber"];

            if (m_positionName != "" && m_positionName != null)
            {
                txtPositionName.Text = m_positionName;
                txtPositionName.ReadOnly = true;
                isUpdatePosition.Value = "1";
            }
            if (m_needingNumber != "" && m_needingNumber != null)
            {
                txtNumber.Text = m_needingNumber;
            }

            this.ltscript.Text = "";

            if (!this.IsPostBack)
            {
                string PlanManagerModel = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetPlanManageModel();
                unitCode.Value = Request.QueryString["unitCode"];

                // Under plan model "1" only a principal of the unit may create positions; the unit
                // comes from the unitid request value or, when that is absent, is found by
                // unitCode in the base framework.
                if (PlanManagerModel == "1")
                {
                    string unitID = Request["unitid"];
                    if (unitID == null)
                    {
                        OrganizationalUnit currentOrg = OrganizationalUnit.GetOrganizationalUnit(Framework.BaseFramework.ID, unitCode.Value);
                        unitID = currentOrg.ID.ToString();
                    }

                    //当前登陆用户的职员信息
                    User user = WebUtils.CurrentUser;
                    if (!PrincipalPosition.IsPrincipal(user.Owner.ID, new Guid(unitID)))
                    {
                        // On failure the page alerts and closes itself, and returns before the
                        // lists are filled.
                        ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("您不是当前组织单元的负责人，不能新建职位！ ", "009019030599") + "');window.close();";
                        return;
                    }
                }

                Position pn = Position.GetPosition(m_id);
                lbUpPosition.Text = pn.Name;

                init_jobcategory();
                init_jobs();
                // The defaults are no end date and a begin date of today.
                PassByEndDate.Checked = true;
                hdEndDate.Value = "";
                hdBeginDate.Value = System.DateTime.Now.ToShortDateString();
            }
        }

        private void init_jobcategory()
        {
            ddljc.Items.Clear();
            JobCategoryCollection jobcategories;
            OrganizationalUnit unit;

            Position pn = Position.GetPosition(m_id);
            unit = pn.OrganizationalUnit;

            // Each kind of unit gets its categories from a different owner: a business group uses
            // its own, a framework uses the root unit cast to BusinessGroup, a company uses its
            // own, a department uses its company's, and any other kind gets an empty list.
            switch (unit.Category)
            {
                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.BusinessGroup:
                    jobcategories = ((BusinessGroup)unit).JobCategorys;
                    break;

                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Framework:
                    jobcategories = ((BusinessGroup)Framework.BaseFramework.RootUnit).JobCategorys;
                    break;

                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Company:
                    jobcategories = ((Company)unit).JobCategorys;
                    break;

                case Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Department:
                    jobcategories = ((Department)unit).Company.JobCategorys;
                    break;

                default:
                    jobcategories = new JobCategoryCollection();
                    break;
            }

            // The blank first item is selected at the end, so an immediate init_jobs leaves the
            // job list empty and the save uses Guid.Empty as the job.
            ListItem li = new ListItem(string.Empty, string.Empty);
            ddljc.Items.Add(li);
            foreach (JobCategory o in jobcategories)
            {
                li = new ListItem(o.Name, o.ID.ToString());
                ddljc.Items.Add(li);
            }
            ddljc.SelectedIndex = 0;
        }

        private void init_jobs()
        {
            lbJobs.Items.Clear();
            // Index 0 is the blank entry, so jobs are loaded only for a real category, and the
            // first job is then preselected.
            if (ddljc.SelectedIndex > 0)
            {
                Guid jobCategoryKeyOfSelectedItem = new Guid(ddljc.SelectedItem.Value);
                JobCategory jc = new JobCategory(jobCategoryKeyOfSelectedItem);
                JobCollection jobs = jc.Jobs;

                ListItem li;
                foreach (Job o in jobs)
                {
                    li = new ListItem(o.Name, o.ID.ToString());
                    lbJobs.Items.Add(li);
                }
                lbJobs.SelectedIndex = 0;
            }
        }


        #region  操作

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string purpose = txtPurpose.Text;
            string positionName = txtPositionName.Text;
            // Int32.Parse runs outside the try block, so a value that is not a whole number throws
            // here instead of reaching the error dialog.
            int numberOfNeeding = Int32.Parse(txtNumber.Text);
            if (numberOfNeeding < 0)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位编制必须大于等于0！ ", "009019030600") + "');";
                return;
            }
            Guid jobKey;
            if (lbJobs.SelectedIndex < 0)
                jobKey = System.Guid.Empty;
            else
                jobKey = new Guid(lbJobs.SelectedItem.Value);

            Guid upPositionKey;
            // A blank hidden positionId falls back to the id query value, so the parent chosen in
            // the browser takes priority.
            upPositionKey = positionId.Value == "" ? m_id : new Guid(positionId.Value);
            Guid unitKeyOfUpPosition;

            Position upPosition = new Position(upPositionKey);
            unitKeyOfUpPosition = upPosition.OrganizationalUnit.ID;

            // This repeats the principal check from the first load, this time against the unit of
            // the parent position actually used.
            if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetPlanManageModel() == "1"
                && !PrincipalPosition.IsPrincipal(WebUtils.CurrentUser.Owner.ID, unitKeyOfUpPosition))
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("您不是当前组织单元的负责人，不能新建职位！ ", "009019030599") + "');window.close();";
                return;
            }

            //是否是在下级组织单元下新建
            if (upPositionKey != Guid.Empty)
            {
                Position up = new Position(upPositionKey);
                // The parent's unit code must equal the unitCode passed in; otherwise creation is
                // refused as being under a subordinate unit.
                if (up.OrganizationalUnit.Code != unitCode.Value)
                {
                    string errortext_top = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职位出错！", "009019029599"));
                    string errortext_bottom = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("在下级组织单元下，不能新建！", "009019030601"));
                    // The error dialog URL carries two URL-encoded messages joined by "~" in
                    // ErrMsg, and MsgWindow opens it with a title.
                    string error = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errortext_top + "~" + errortext_bottom + "\"";
                    ltscript.Text = "MsgWindow(" + error + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错", "009019030148") + "');";
                    return;
                }
                if (up.Name == positionName)
                {
                    string errortext_top1 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职位出错！", "009019029599"));
                    string errortext_bottom1 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("与上级同名，不能新建！", "009019029600"));
                    string error1 = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errortext_top1 + "~" + errortext_bottom1 + "\"";
                    ltscript.Text = "MsgWindow(" + error1 + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错", "009019030148") + "');";
                    return;
                }

                //是否同一组织单元中已存在该名称的职位
                foreach (Position position in up.NextPositions)
                {
                    if (position.Name == positionName && position.OrganizationalUnit.ID == unitKeyOfUpPosition)
                    {
                        string errortext_top1 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职位出错！", "009019029599"));
                        string errortext_bottom1 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("该职位已存在，不能新建！", "009019029601"));
                        string error1 = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errortext_top1 + "~" + errortext_bottom1 + "\"";
                        ltscript.Text = "MsgWindow(" + error1 + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错", "009019030148") + "');";
                        return;
                    }
                }
            }
            try
            {
                //有效期判断
                if (hdBeginDate.Value == "")
                {
                    this.ShowMessage(HRResource.GetResource("职位有效期的开始时间不能为空，请先设置时间！", "009019030602"));
                    return;
                }
                DateTime beginDate = System.DateTime.Parse(hdBeginDate.Value);
                // The begin date must fall within the current year as given by BaseInfo: for year
                // Y, Y-12-31 passes and the first of January of Y+1 is rejected, both ends
                // inclusive.
                int year = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetCurrentYear();
                string minStartTime = year + "-" + "1-1";
                string maxStartTime = year + "-12-31";
                DateTime minDate = System.DateTime.Parse(minStartTime);
                DateTime maxDate = System.DateTime.Parse(maxStartTime);

                int define1 = System.DateTime.Compare(beginDate, minDate);

                if (define1 < 0)
                {
                    this.ShowMessage(string.Format(HRResource.GetResource("职位有效期的开始时间不能小于{0}!", "009019050315"), minDate.ToShortDateString()));
                    return;
                }

                int define2 = System.DateTime.Compare(beginDate, maxDate);
                if (define2 > 0)
                {

                    this.ShowMessage(string.Format(HRResource.GetResource("职位有效期的开始时间不能大于{0}!", "009019050316"), maxDate.ToShortDateString()));
                    return;
                }

                DateTime endDate;
                if (!PassByEndDate.Checked)
                {
                    if (hdEndDate.Value == "" || hdEndDate.Value == null)
                    {
                        this.ShowMessage(HRResource.GetResource("职位有效期的截止时间不能为空，请先设置时间！", "009019030605"));
                        return;
                    }
                    endDate = System.DateTime.Parse(hdEndDate.Value);
                    int define = System.DateTime.Compare(beginDate, endDate);
                    // An end date on the same day as the begin date is rejected, because the end
                    // must be strictly later.
                    if (define >= 0)
                    {
                        this.ShowMessage(HRResource.GetResource("职位有效期的开始时间必须小于截止时间！", "009019029505"));
                        return;
                    }
                }
                else
                {
                    // MinValue stands for no end date, which PositionDescriptionSetting also reads
                    // as no end date.
                    endDate = System.DateTime.MinValue;
                }
                // Purpose and dates are written in a second step through Update on the reloaded
                // position, with responsibilities and description left empty.
                Guid newPositionKey = Position.CreateWithDescription(positionName, unitKeyOfUpPosition, jobKey, numberOfNeeding, upPositionKey);
                Position position = Position.GetPosition(newPositionKey);
                position.Description.Update(purpose, "", "", beginDate, endDate);

                //创建职位定编历史
                PositionSettingHistory positionSettingHistory = new PositionSettingHistory();
                // The history entry uses the staffing count for both count arguments, with today's
                // date.
                positionSettingHistory.SetPosSetttingHistory(newPositionKey, numberOfNeeding, numberOfNeeding, System.DateTime.Now.Date);

                OrganizationalUnit currentOrg = OrganizationalUnit.GetOrganizationalUnit(unitKeyOfUpPosition);
                PositionRecorder recorderPositionRecorder = new PositionRecorder();
                recorderPositionRecorder.OperatorID = WebUtils.CurrentUser.ID;
                recorderPositionRecorder.CreatePosition(Position.GetPosition(newPositionKey));
                // The change record is dated at the position's begin date rather than today, and
                // only Record stores it.
                recorderPositionRecorder.CreateDate = beginDate;
                recorderPositionRecorder.Record();
                if (m_positionName != "" && m_positionName != null && m_type == "1")
                {
                    // Casting the session value throws if SetPositionUnitID is absent; an
                    // exception here is caught and shown in the error dialog below.
                    Guid NeedingPositionUnitID = (Guid)Session.Contents["SetPositionUnitID"];
                    CompanyRequirementUnit Com;
                    Com = new CompanyRequirementUnit(NeedingPositionUnitID);
                    Com.Status = 2;//职位已经设置完成
                    if (cbxContinueAdd.Checked)
                    {
                        this.txtPositionName.Text = "";
                        this.txtNumber.Text = "1";
                        init_jobcategory();
                        init_jobs();
                        ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功! ", "009019030347") + "');";
                        IsRefresh = "true";
                    }
                    else
                    {
                        // This closing script returns true to the opener, while a plain save
                        // without a requirement link returns "Success".
                        Window_Close();
                    }
                }
                else if (m_positionName != "" && m_positionName != null && m_type == "2")
                {
                    Guid NeedingPositionUnitID = (Guid)Session.Contents["SetPositionUnitID"];
                    PositionRequirementUnit posUnit = new PositionRequirementUnit(NeedingPositionUnitID);
                    posUnit.Status = 2;
                    if (cbxContinueAdd.Checked)
                    {
                        this.txtPositionName.Text = "";
                        this.txtNumber.Text = "1";
                        init_jobcategory();
                        init_jobs();
                        lbSuccess.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功! ", "009019030347");
                        IsRefresh = "true";
                    }
                    else
                    {
                        Window_Close();
                    }
                }
                else if (cbxContinueAdd.Checked)
                {
                    // Unlike the requirement branches, this path also resets the dates to their
                    // first-load defaults.
                    this.txtPositionName.Text = "";
                    this.txtNumber.Text = "1";
                    PassByEndDate.Checked = true;
                    hdEndDate.Value = "";
                    hdBeginDate.Value = System.DateTime.Now.ToShortDateString();
                    init_jobcategory();
                    init_jobs();
                    lbSuccess.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功! ", "009019030347");
                    IsRefresh = "true";
                }
                else
                {
                    ltscript.Text = "m_dictReturn = \"Success\"; window.close();";
                }
            }
            catch (Exception exc)
            {

                // Any exception from date parsing, creation or recording ends here, and its
                // message is shown as the second part of the error dialog.
                string errortext_top1 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增职位出错！", "009019029604"));
                string errortext_bottom1 = Server.UrlEncode(exc.Message);
                string error1 = "\"../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errortext_top1 + "~" + errortext_bottom1 + "\"";
                ltscript.Text = "MsgWindow(" + error1 + ",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作出错", "009019030148") + "');";
            }

        }

        //关闭
        private void Window_Close()
        {
            ltscript.Text = "m_dictReturn=true;window.close();";
        }

        //选择职位类型
        private void ddljc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            init_jobs();
        }

        private void ShowMessage(string message)
        {
            // The message is placed inside double quotes in an alert call and written to the
            // script literal.
            ltscript.Text = string.Format("alert(\"{0}\")", message);
        }

        #endregion

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are wired before base.OnInit, so Page_Load is attached before the Load
            // event fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddljc.SelectedIndexChanged += new System.EventHandler(this.ddljc_SelectedIndexChanged);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }
        #endregion
    }
}
