/*
 * Edits or creates a training plan. On first load it fills the form either with defaults for a new
 * plan, taking the unit from the user's first permission range, or from the stored plan named by
 * PlanID, including the budget already used by the plan's classes. The permission range codes are
 * joined and kept in view state through RangesCode. On OK, the dates are checked, an existing
 * plan's weighted budget is compared with the cost already used, the fields are copied onto the
 * plan, and the plan is saved with approval status 0. The page script then returns true and closes
 * the window.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using Kingdee.ERP.Web.UI.WebControls;


    public class TrainPlanEdit : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton imgCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_planstartdate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_planenddate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitID;
        protected System.Web.UI.HtmlControls.HtmlImage Lookup0;
        protected System.Web.UI.WebControls.TextBox txtPlanName;
        protected System.Web.UI.WebControls.RequiredFieldValidator PlanName_RFV;
        protected System.Web.UI.WebControls.TextBox txtBelongToDept;
        protected System.Web.UI.WebControls.RequiredFieldValidator belongToDept_RFV;
        protected System.Web.UI.WebControls.TextBox txtBudget;
        protected System.Web.UI.WebControls.TextBox txtWeight;
        protected System.Web.UI.WebControls.TextBox txtCustomSpan;
        protected System.Web.UI.WebControls.RegularExpressionValidator Budget_REV;
        protected System.Web.UI.WebControls.RegularExpressionValidator Weight_REV;
        protected KDErpButton btnOK;
        protected System.Web.UI.WebControls.Panel pnSubmit;
        protected System.Web.UI.WebControls.TextBox txtUseBudget;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainPlanEdit));

            if (!IsPostBack)
            {
                Weight_REV.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程成本权重输入有误，必须为不大于100的非负数", "009039045975");
                Budget_REV.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划总费用输入有误，必须为不大于100000000的非负数", "009039045973");

            }

            if (!this.Page.IsPostBack)
            {
                // The range codes for this permission both fill RangesCode and choose the default
                // unit for a new plan.
                Guid permID = new Guid("b6cf1804-7d55-4139-835b-2e8142e062a0");
                Guid empID = BaseFramework.ID;
                string[] rangeCodes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(permID);
                string Code = string.Empty;

                // Joins the codes with commas and adds no leading comma; for example, A and B give
                // "A,B".
                foreach (string s in rangeCodes)
                {
                    if (Code != string.Empty)
                    {
                        Code += ",";
                    }
                    Code += s;
                }
                this.RangesCode = Code;
                // A missing or empty PlanID means a new plan; btnOK_Click applies the same test.
                if (Request.QueryString["PlanID"] == null || Request.QueryString["PlanID"].ToString() == string.Empty)
                {
                    //新建时，课程规划名称、课程成本预算、课程成本权重、及自定义编码设为空白或0。
                    txtPlanName.Text = string.Empty;
                    // Dates are written as short date strings in the server culture, and
                    // btnOK_Click reads them back with DateTime.Parse, so both steps rely on the
                    // same culture.
                    h_planstartdate.Value = DateTime.Now.ToShortDateString();
                    h_planenddate.Value = DateTime.Now.ToShortDateString();
                    txtBudget.Text = "0";
                    // A weight of 100 makes the whole budget available to the plan.
                    txtWeight.Text = "100";
                    // The first range code sets the default unit, so at least one code is
                    // required; an empty array makes this index read throw.
                    OrganizationalUnit p = OrganizationalUnit.GetOrganizationalUnit(empID, rangeCodes[0]);
                    txtUseBudget.Text = "0";

                    txtBelongToDept.Text = p.Name;
                    hdUnitID.Value = p.ID.ToString();
                }
                else
                {
                    Guid planId = new Guid(Request.QueryString["PlanID"].ToString());
                    TrainPlan trainPlan = new TrainPlan(planId);
                    txtPlanName.Text = trainPlan.Name;
                    h_planstartdate.Value = trainPlan.StartDate.ToShortDateString();
                    h_planenddate.Value = trainPlan.EndDate.ToShortDateString();
                    txtCustomSpan.Text = trainPlan.CustomSpan;
                    // The budget shows at most two decimals with trailing zeros dropped; for
                    // example, 1200.50 shows as 1200.5 and 300.00 as 300.
                    txtBudget.Text = Math.Round(trainPlan.Budget, 2).ToString("0.##");
                    txtWeight.Text = Math.Round(trainPlan.Weight, 2).ToString();
                    OrganizationalUnit p = OrganizationalUnit.GetOrganizationalUnit(trainPlan.UnitID);
                    // A plan with approval status 1 or 2 has its submit panel hidden.
                    if (trainPlan.ApproveStatus == 1 || trainPlan.ApproveStatus == 2)
                    {
                        pnSubmit.Visible = false;
                    }
                    TrainPlanClassCollection c = TrainPlanClass.GetPlanClassCollection(planId);
                    decimal useBudget = 0;
                    // The used budget is the sum of average cost times execute times over the
                    // plan's classes; for example, classes of 100 x 2 and 50 x 3 give 350.
                    foreach (TrainPlanClass trainPlanClassClass in c)
                    {
                        useBudget += trainPlanClassClass.AverageCost * trainPlanClassClass.ExecuteTimes;
                    }
                    txtUseBudget.Text = Math.Round(useBudget, 2).ToString();

                    txtBelongToDept.Text = p.Name;
                    hdUnitID.Value = p.ID.ToString();
                }
            }
        }

        /// <summary>
        /// Kept in view state so it survives postbacks; it reads as an empty string until it is
        /// set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DateTime startDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            // Both dates must be non-empty; if one is missing, the message head names it, and the
            // start date is checked first.
            if (h_planstartdate.Value != "" && h_planenddate.Value != "")
            {
                startDate = DateTime.Parse(h_planstartdate.Value);
                endDate = DateTime.Parse(h_planenddate.Value);
            }
            else
            {
                string msg = HRResource.GetResource("日期不能为空，请先设置日期！", "009039045976");
                string head = string.Empty;
                if (h_planstartdate.Value == "")
                    head = HRResource.GetResource("开始日期：", "009039044523");
                else if (h_planenddate.Value == "")
                    head = HRResource.GetResource("结束日期：", "009039044524");
                else
                    head = HRResource.GetResource("开始日期，结束日期", "009039045978");

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", msg, head));
                return;
            }

            // Equal start and end dates are allowed; only an end date before the start date is
            // rejected.
            if (startDate > endDate)
            {
                string msg = HRResource.GetResource("结束日期不能小于开始日期！", "009039045977");
                string head = HRResource.GetResource("开始日期，结束日期", "009039045978");
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", msg, head));
                return;
            }

            TrainPlan c;
            try
            {
                if (Request.QueryString["PlanID"] == null || Request.QueryString["PlanID"].ToString() == string.Empty)
                {
                    // A new plan gets a fresh ID and skips the used-budget check, since it has no
                    // classes yet.
                    c = new TrainPlan();
                    c.ID = Guid.NewGuid();
                    // A blank budget or weight counts as 0; text that is not a number throws
                    // FormatException, which the catch below reports as a save failure.
                    c.Budget = (this.txtBudget.Text.Trim().Length > 0) ? decimal.Parse(this.txtBudget.Text) : 0M;
                    c.Weight = (this.txtWeight.Text.Trim().Length > 0) ? decimal.Parse(this.txtWeight.Text) : 0M;
                }
                else
                {
                    Guid planID = new Guid(Request.QueryString["PlanID"].ToString());
                    c = new TrainPlan(planID);
                    TrainPlanClassCollection col = TrainPlanClass.GetPlanClassCollection(planID);
                    decimal alreadyUse = 0;
                    foreach (TrainPlanClass plan in col)
                    {
                        alreadyUse += plan.AverageCost * plan.ExecuteTimes;
                    }

                    c.Budget = (this.txtBudget.Text.Trim().Length > 0) ? decimal.Parse(this.txtBudget.Text) : 0M;
                    c.Weight = (this.txtWeight.Text.Trim().Length > 0) ? decimal.Parse(this.txtWeight.Text) : 0M;

                    // The plan budget is the budget times the weight as a percentage; for example,
                    // a budget of 10000 with weight 80 gives 8000, which is rejected if the
                    // classes already use 8500.
                    decimal planBudget = c.Budget * c.Weight / 100;

                    if (planBudget < alreadyUse)
                    {
                        string msg = HRResource.GetResource("规划总课程成本预算不得小于已用费用！", "009039045979");
                        string head = HRResource.GetResource("总课程成本费用：", "009039045980") + txtBudget.Text + " * " + txtWeight.Text + "% = " + Math.Round(planBudget, 2).ToString() + HRResource.GetResource("\n已用费用：", "009039045981") + Math.Round(alreadyUse, 2).ToString();
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", msg, head));
                        return;
                    }
                }

                c.Name = this.txtPlanName.Text;
                // hdUnitID must hold a GUID; it is filled on load and presumably by the unit
                // lookup on the page.
                c.UnitID = new Guid(this.hdUnitID.Value);
                c.StartDate = startDate;
                c.EndDate = endDate;
                c.CustomSpan = this.txtCustomSpan.Text;
                // Every save resets approval status to 0 and sets CreateDate to now, for existing
                // plans as well as new ones.
                c.ApproveStatus = 0;
                c.CreateDate = DateTime.Now;

                c.Save();

                // The emitted script sets m_dictReturn to true and closes the window, which tells
                // the caller the save succeeded.
                ltscript.Text = "m_dictReturn = true; window.close();";
            }
            catch (Exception ex)
            {

                // Save reports an overlap with another plan of the same unit through the exception
                // message "datetimeerror"; any other message is shown as a general save failure.
                if (ex.Message == "datetimeerror")
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("本规划的起止日期段和同一个组织单元的已有培训规划出现起止日期段的重叠！", "009039045983"), HRResource.GetResource("组织单元：", "009039045984") + txtBelongToDept.Text + HRResource.GetResource("\n同一个组织单元的培训规划在同一个日期段内只能建立一个培训规划，请调整开始日期、结束日期。", "009039045985")));
                }
                else
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("保存失败！", "009039045986"), ex.Message));
                }
            }
        }

        #region Web 窗体设计器生成的代码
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion
    }
}
