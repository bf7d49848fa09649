/*
 * Creates or edits a human resource plan. On every request Page_Load localizes the banner and
 * validator text and builds rangeCodes, a comma-joined list of permission codes exposed to the
 * page markup as a protected field. On first load with a planid query value, it fills the form
 * from the stored HRPlan and keeps the id in the hidden logid field. It also hides btnOK when the
 * plan's ApproveStatus is 1 or 2; without planid it defaults the execution date to today.
 * btnOK_Click reads the posted logid to choose between updating that plan and inserting a new one,
 * sets ApproveStatus to 0 either way, and redirects to HRPlanList.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.RCManage {
    /// <summary>
    /// 人力规划编辑页面
    /// </summary>
    public class HRPlanEdit : Kingdee.HR.Base.KDBasePage {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        private void Page_Load(object sender, System.EventArgs e) {
            PrepareResources(typeof(HRPlanEdit), true);
            MyBanner1.text = HRResource.GetResource("人力规划", "009039046819");
            AppName_RFV.ErrorMessage = HRResource.GetResource("规划名称为必添项！", "009039046820");
            PlanDept_RFV.ErrorMessage = HRResource.GetResource("必添项", "009039046822");
            // The loop joins the codes with commas and no trailing separator, so {"01","0102"}
            // becomes "01,0102" and an empty array leaves rangeCodes empty.
            string[] rangeCodes1 = WebUtils.GetPermissionCode(new Guid("0c927c6a-6fd9-43dc-b713-c235da6ae15b"));
            string result = string.Empty;
            foreach (string code in rangeCodes1) {
                if (result != string.Empty) {
                    result += ",";
                }
                result += code;
            }
            this.rangeCodes = result;
            if (!IsPostBack) {
                string planid = Request["planid"];
                if (planid != null && planid != "") {
                    // logid is a hidden input, so btnOK_Click reads it back from the posted form
                    // through Request["logid"] to know which plan to update.
                    logid.Value = planid;
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan hrplan = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan(new Guid(planid));
                    AppName.Text = hrplan.Name;
                    unitid.Value = hrplan.UnitID.ToString();
                    // The date is written with DateTime.ToString and later read back with
                    // DateTime.Parse. Both use the current culture, so the round trip depends on
                    // the same culture at save time.
                    h_reminddate.Value = hrplan.ExecutionDate.ToString();
                    Remark.Text = hrplan.Remark;
                    OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(hrplan.UnitID);
                    planunitname.Text = orgUnit.Name;
                    // For plans in status 1 or 2 the confirm button is hidden, and btnOK_Click
                    // separately refuses to save them.
                    if (hrplan.ApproveStatus == 1 || hrplan.ApproveStatus == 2) {
                        btnOK.Visible = false;
                    }
                } else {
                    // New plans default to today's date as a short date string.
                    h_reminddate.Value = DateTime.Now.ToShortDateString();
                }
            }
        }


        protected override void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");
        }


        protected System.Web.UI.WebControls.TextBox AppName;
        protected System.Web.UI.WebControls.TextBox planunitname;
        protected System.Web.UI.HtmlControls.HtmlImage LookUp;
        protected System.Web.UI.WebControls.RequiredFieldValidator AppName_RFV;
        protected System.Web.UI.WebControls.RequiredFieldValidator PlanDept_RFV;
        protected System.Web.UI.WebControls.TextBox Remark;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected System.Web.UI.WebControls.Label status;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden AppDeptID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_reminddate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitname;
        protected string rangeCodes;

        private void btnOK_Click(object sender, System.EventArgs e) {
            string mes;
            // An empty execution date stops the handler with an alert written straight into the
            // response, before anything else is parsed or saved.
            if (h_reminddate.Value == "") {
                mes = "<script>alert('" + HRResource.GetResource("执行时间不能为空！", "009039046815") + "')</script>";
                Response.Write(mes);
                return;
            }
            // The hidden unitid must hold a GUID string. An empty or malformed value throws here,
            // and this handler catches nothing.
            Guid unitid = new Guid(this.unitid.Value.ToString());
            string planid = Request["logid"];
            if (planid != null && planid != "") {
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan planedit = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan(new Guid(planid));
                // The server repeats the approval check, so a post for a plan in status 1 or 2
                // returns without saving and without redirecting.
                if (planedit.ApproveStatus == 1 || planedit.ApproveStatus == 2) {
                    return;
                }

                planedit.Name = AppName.Text;
                planedit.UnitID = unitid;
                planedit.ExecutionDate = DateTime.Parse(h_reminddate.Value);
                planedit.Remark = Remark.Text;
                // A saved edit always goes back to status 0, so an edited plan is never left in
                // status 1 or 2.
                planedit.ApproveStatus = 0;
                planedit.Save();
            } else {
                // Only inserts get a fresh Guid and a CreateDate; updates keep the stored
                // CreateDate.
                Guid id = Guid.NewGuid();
                Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan plan = new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlan();
                plan.ID = id;
                plan.UnitID = unitid;
                plan.Name = AppName.Text;
                plan.ExecutionDate = DateTime.Parse(h_reminddate.Value);
                plan.Remark = Remark.Text;
                plan.CreateDate = DateTime.Now;
                plan.ApproveStatus = 0;
                plan.Save();
            }
            // The redirect is reached only after a successful save, while the early returns above
            // leave the user on this page.
            Response.Redirect("HRPlanList.aspx");
        }

    }
}
