/*
 * Creates or edits a recruitment plan in a popup window; a missing or empty PlanID query value
 * means a new plan. On first load Page_Load fills the form one of two ways: for a new plan, with
 * defaults from the organizational unit tied to the user's first permission code; otherwise, from
 * the stored RecruitPlan. It hides the submit panel when the plan's ApproveStatus is 1 or 2 and
 * keeps the user's permission codes, comma-joined, in RangesCode. btnOK_Click checks the hidden
 * date fields and the remark length, showing a client-side warning for any problem. It then copies
 * the form onto a new or loaded RecruitPlan, resets its ApproveStatus to 0 and saves it. On
 * success a startup script sets m_dictReturn to true and closes the window; hidden fields carry
 * the unit, executing department and principal ids from load to save.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// RecruitPlanEdit 的摘要说明。
    /// </summary>
    public class RecruitPlanEdit : KDBasePage
    {
        /// <summary>
        /// Cancel button; only its localized text is set in this class.
        /// </summary>
        protected KDErpButton imgCancel;
        /// <summary>
        /// The dates travel as short date strings and are read back with DateTime.Parse, so they
        /// must stay in a format the current culture can parse.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_planstartdate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_planenddate;

        /// <summary>
        /// Guid of the owning unit shown in txtBelongToDept; btnOK_Click parses it with new Guid
        /// inside its try block, so an empty or malformed value ends in the failure warning.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitID;

        /// <summary>
        /// Executing department id and code plus the executing person's id; the two ids are parsed
        /// as Guids on save. hdPrincipalID stays empty when no principal owner was found, and
        /// saving then ends in the failure warning.
        /// </summary>
        protected HtmlInputHidden hdPrincipalDeptID;
        protected HtmlInputHidden hdPrincipalDeptCode;
        protected HtmlInputHidden hdPrincipalID;

        protected System.Web.UI.HtmlControls.HtmlImage Lookup0;
        protected System.Web.UI.HtmlControls.HtmlImage Lookup1;
        protected System.Web.UI.HtmlControls.HtmlImage Lookup2;
        protected TextBox txtPlanName;
        protected TextBox txtBelongToDept;
        protected System.Web.UI.WebControls.TextBox txtCoverArea;
        protected System.Web.UI.WebControls.TextBox txtExecuteDept;
        protected System.Web.UI.WebControls.TextBox txtBudget;
        protected System.Web.UI.WebControls.TextBox txtExecutePerson;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;

        /// <summary>
        /// Their error messages are set to localized texts in Page_Load.
        /// </summary>
        protected RequiredFieldValidator PlanName_RFV;
        protected RequiredFieldValidator exeDept_RFV;
        protected RequiredFieldValidator exePerson_RFV;
        protected RequiredFieldValidator belongToDept_RFV;
        protected RegularExpressionValidator budget_REV;
        protected Panel pnSubmit;
        protected Literal ltscript;



        //控制用户数据范围的权限控制字符串
        protected string RangesCode
        {
            // Permission codes joined with commas, kept in ViewState so they survive postbacks;
            // the getter returns "" until Page_Load sets them.
            set { this.ViewState["RangesCode"] = value; }
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();

            }
        }
        /// <summary>
        /// Kept as a string in ViewState; reads "true" until Page_Load sets "false" for a plan
        /// whose ApproveStatus is 1 or 2.
        /// </summary>
        protected string IsDisplayOk
        {
            get
            {
                if (ViewState["IsDisplayOk"] != null)
                {
                    return ViewState["IsDisplayOk"].ToString();

                }
                return "true";
            }
            set
            {
                ViewState["IsDisplayOk"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Validator messages are localized on every request, before the first-load branch.
            PrepareResources(typeof(RecruitPlanEdit), true);
            this.PlanName_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.belongToDept_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.exeDept_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.exePerson_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            this.budget_REV.ErrorMessage = HRResource.GetResource("必须为小于等于9位的非负整数或保留两位小数！", "009039056861");
            if (!this.Page.IsPostBack)
            {
                // roles holds the user's permission codes for this fixed function id. The new-plan
                // branch needs at least one code, because roles[0] picks the default unit.
                Guid CompanyID = BaseFramework.ID;
                string[] roles = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("e4a181d9-d2db-4dfa-8534-82283725355c"));

                // The same missing-or-empty PlanID test is repeated in btnOK_Click to choose
                // between create and update.
                if (Request.QueryString["PlanID"] == null || Request.QueryString["PlanID"].ToString() == string.Empty)
                {
                    this.txtPlanName.Text = string.Empty;
                    // Both dates default to today, so a new plan starts and ends on the same day
                    // until the user changes them; the budget defaults to "0".
                    this.h_planstartdate.Value = DateTime.Now.ToShortDateString();
                    this.h_planenddate.Value = DateTime.Now.ToShortDateString();
                    this.txtCoverArea.Text = string.Empty;
                    this.txtBudget.Text = "0";
                    this.txtRemark.Text = string.Empty;

                    // The unit found for CompanyID and the first permission code fills both the
                    // owning unit and the executing department.
                    OrganizationalUnit houOrgUnit = OrganizationalUnit.GetOrganizationalUnit(CompanyID, roles[0]);

                    // The principal position may be missing or have no owners; any exception just
                    // leaves the person box empty and hdPrincipalID unset.
                    try
                    {
                        this.txtExecutePerson.Text = ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position)houOrgUnit.PrincipalPosition).Owners[0].Name;
                        this.hdPrincipalID.Value = ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position)houOrgUnit.PrincipalPosition).Owners[0].ID.ToString();
                    }
                    catch
                    {
                        txtExecutePerson.Text = string.Empty;
                    }
                    
                    this.txtBelongToDept.Text = houOrgUnit.Name;
                    this.hdUnitID.Value = houOrgUnit.ID.ToString();
                    this.txtExecuteDept.Text = houOrgUnit.Name;
                    this.hdPrincipalDeptID.Value = houOrgUnit.ID.ToString();
                    this.hdPrincipalDeptCode.Value = houOrgUnit.Code;


                }
                else
                {
                    // PlanID is passed directly to the Guid constructor, so it must be a
                    // well-formed Guid string.
                    Guid planid = new Guid(Request.QueryString["PlanID"].ToString());
                    RecruitPlan plan = new RecruitPlan(planid);

                    txtPlanName.Text = plan.Name;
                    h_planstartdate.Value = plan.StartDate.ToShortDateString();
                    h_planenddate.Value = plan.EndDate.ToShortDateString();
                    txtCoverArea.Text = plan.CoverArea;
                    // The budget is shown rounded to two decimals; for example, 1234.567 shows as
                    // 1234.57.
                    txtBudget.Text = Math.Round(plan.Budget,2).ToString();
                    txtRemark.Text = plan.Remark;

                    // Unit names and codes are looked up from the plan's stored ids, so the form
                    // shows the units' current names.
                    OrganizationalUnit planOrgUnit = OrganizationalUnit.GetOrganizationalUnit(plan.UnitID);
                    this.txtBelongToDept.Text = planOrgUnit.Name;
                    this.hdUnitID.Value = planOrgUnit.ID.ToString();

                    OrganizationalUnit principalOrgUnit = OrganizationalUnit.GetOrganizationalUnit(plan.PrincipalUnit);
                    this.hdPrincipalDeptID.Value = principalOrgUnit.ID.ToString();
                    this.txtExecuteDept.Text = principalOrgUnit.Name;
                    this.hdPrincipalDeptCode.Value = principalOrgUnit.Code;

                    // The executing person is loaded as an Employee from the plan's PrincipalID.
                    Employee emp = new Employee(plan.PrincipalID);
                    this.txtExecutePerson.Text = emp.Name;
                    this.hdPrincipalID.Value = emp.ID.ToString();

                    //如果是查看或计划已经审核或关闭则所有按钮不可用
                    if (plan.ApproveStatus == 1 || plan.ApproveStatus == 2)
                    {
                        pnSubmit.Visible = false;
                        this.IsDisplayOk = "false";
                    }

                }
                //设置角色权限范围
                
                string strRolesCode = string.Empty;
                // Joins the codes with commas; for example, {"A","B"} becomes "A,B", and no codes
                // gives "".
                foreach (string role in roles)
                {
                    if (strRolesCode != string.Empty)
                    {
                        strRolesCode += ",";
                    }
                    strRolesCode += role;
                }
                
                this.RangesCode = strRolesCode;
            }
        }
        /// <summary>
        /// Checks run in order: both dates present, start not after end, remark at most 500
        /// characters. Each failure registers a warning under a fresh Guid key and returns before
        /// any plan is loaded or saved.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // These defaults are replaced by the parsed values; the else branch below always
            // returns before they are used.
            DateTime startdate = DateTime.Now;
            DateTime enddate = DateTime.Now;

            //检查是否为空
            if (h_planstartdate.Value != "" && h_planenddate.Value != "")
            {
                startdate = DateTime.Parse(h_planstartdate.Value);
                enddate = DateTime.Parse(h_planenddate.Value);
            }
            else
            {
                string strTemp = HRResource.GetResource("时间不能为空，请先设置时间！", "009039047189");

                string strTemp2 = string.Empty;
                // When both dates are empty, the message names only the start date.
                if (this.h_planstartdate.Value == "")
                {
                    strTemp2 = HRResource.GetResource("开始时间", "009039044398");

                }
                else if (this.h_planenddate.Value == "")
                {
                    strTemp2 = HRResource.GetResource("结束时间", "009039044399");
                }
                else
                {
                    strTemp2 = HRResource.GetResource("开始时间，结束时间", "009039045171");

                }
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", strTemp, strTemp2));
                return;
            }

            //检查是否在范围内
            if (startdate > enddate)
            {
                // The full DateTime values are compared; equal dates pass, while an end one day
                // before the start is refused.
                string strTemp = HRResource.GetResource("结束时间不能小于开始时间！", "009039047191");
                string strTemp2 = HRResource.GetResource("开始时间，结束时间", "009039045171");

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn",strTemp , strTemp2));
                return;
            }

            // The limit counts the string's Length in UTF-16 characters, for example 501
            // characters is refused.
            if (this.txtRemark.Text.Length > 500)
            {
                string strTemp = HRResource.GetResource("备注的内容长度不能超过500个字符！","009039047345");
                string strTemp2 = "";


                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn",strTemp, strTemp2));
                return;
            }

            // Guid parsing of the hidden fields and decimal.Parse of the budget happen inside this
            // try, so any failure shows the create or update failure warning with the exception's
            // message.
            try
            {
                RecruitPlan entity;
                if (Request.QueryString["PlanID"] == null || Request.QueryString["PlanID"].ToString() == string.Empty)
                {
                    entity = new RecruitPlan();
                    // A new plan gets a fresh id here; CreateDate is set only for new plans below,
                    // so an edited plan keeps its stored creation date.
                    entity.ID = Guid.NewGuid();
                }
                else
                {
                    Guid planid = new Guid(Request.QueryString["PlanID"].ToString());
                    entity = new RecruitPlan(planid);
                }
                entity.Name = this.txtPlanName.Text;
                entity.UnitID = new Guid(this.hdUnitID.Value);
                entity.PrincipalUnit = new Guid(this.hdPrincipalDeptID.Value);
                entity.PrincipalID = new Guid(this.hdPrincipalID.Value);
                entity.StartDate = startdate;
                entity.EndDate = enddate;
                // Every save resets ApproveStatus to 0, so editing a plan returns it to that
                // status.
                entity.ApproveStatus = 0;
                // decimal.Parse uses the current culture and throws on text it cannot parse, which
                // lands in the catch.
                entity.Budget = decimal.Parse(this.txtBudget.Text);
                entity.CoverArea = this.txtCoverArea.Text;
                entity.Remark = this.txtRemark.Text;
                if (Request.QueryString["PlanID"] == null || Request.QueryString["PlanID"].ToString() == string.Empty)
                {
                    entity.CreateDate = DateTime.Now;
                }

                entity.Save();

                // The key "IsSuccess" is registered at most once per response; the script sets
                // m_dictReturn to true and closes the popup window.
                if (!this.ClientScript.IsStartupScriptRegistered(typeof(RecruitPlanEdit), "IsSuccess"))
                {
                    this.ClientScript.RegisterStartupScript(
                        typeof(RecruitPlanEdit),
                        "IsSuccess",
                        "<script language='javascript'>m_dictReturn = true; window.close();</script>");
                }
            }
            catch (Exception ex)
            {
                string strTemp = "";
                if (Request.QueryString["PlanID"] == null || Request.QueryString["PlanID"].ToString() == string.Empty)
                {
                    strTemp = HRResource.GetResource("新建招聘计划失败！","009039047343");
                }
                else
                {
                    strTemp = HRResource.GetResource("修改招聘计划失败！","009039047344");;
                }
                
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), 
                    ShowMessage.ShowMsg("warn", strTemp, ex.Message));
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load and btnOK_Click are attached
        /// before the page raises Load and the postback event.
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
