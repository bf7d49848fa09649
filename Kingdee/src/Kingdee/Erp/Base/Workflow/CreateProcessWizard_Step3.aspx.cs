/*
 * Third page of a multi-step wizard that collects a workflow process's name, code, step count,
 * business service, validity dates and description. All pages share one Hashtable stored in
 * Session under "workFlowWizardInfo". On a first visit InitPage seeds it from the ServiceId query
 * value; on a return visit it refills the controls from it. SaveInputInfo writes the controls back
 * before either navigation button redirects. The Next button checks the step count for a fixed set
 * of services and checks that the chosen service has operation rows before moving to Step5, while
 * the Previous button goes back to Step1; both pass examtype along, defaulting to "0".
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// CreateProcessWizard_Step3 的摘要说明
    /// </summary>
	public class CreateProcessWizard_Step3 : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnLast;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.DropDownList ddlServiceList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnNext;
        protected System.Web.UI.WebControls.TextBox txtStep;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorCode;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidThru;
        protected System.Web.UI.WebControls.TextBox txtProcessDesc;
        /// <summary>
        /// Working copy of the shared wizard table; only SaveInputInfo assigns this field, while
        /// InitPage works through local variables of the same name.
        /// </summary>
        private Hashtable htWorkflowInfo;

        #region  Windows 窗体设计器生成的代码

        /// <summary>
        /// Kept in ViewState so it survives postbacks; reads return an empty string until a value
        /// has been set.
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
            set { ViewState["RangesCode"] = value; }
        }

		/// <summary>
		/// 加载页面
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 加载页面控件资源
			this.PrepareResources(typeof(CreateProcessWizard_Step3), true);
			// Cleared on every request because the literal keeps its text across postbacks, so an
			// alert written by an earlier click would otherwise be rendered again.
			ltscript.Text = "";

			// Validator messages and initial values are set only on the first GET; on postbacks
			// the controls keep them through ViewState.
			if (! IsPostBack)
			{
				// Both validators on the step box show the same whole-number 1-20 message.
				RequiredFieldValidator2.ErrorMessage = HRResource.GetResource(@"必须为整数(1-20)", @"009001024432");
				RangeValidator1.ErrorMessage = HRResource.GetResource(@"必须为整数(1-20)", @"009001024432");
				RequiredFieldValidator1.ErrorMessage = HRResource.GetResource(@"名称不能为空", @"009001024430");
				RequiredFieldValidatorCode.ErrorMessage = HRResource.GetResource(@"流程编码不能为空", @"009001024446");
				InitPage();
			}
		}

		/// <summary>
		/// 初始化控件
		/// </summary>
		private void InitPage()
		{
            // The list is bound first so the SelectedValue assignments below can find their items.
            InitServiceList();
            // No wizard state yet means a fresh start: the service comes from the query string and
            // the validity range defaults to today through ten years from today.
            if (Session["workFlowWizardInfo"] == null)
            {
                // The ServiceId query value is required here; it is lower-cased to match the
                // lower-case form used in the FindByValue lookup below.
                string sFunID = Request.QueryString["ServiceId"].ToLower();
                // Only ServiceId is stored at this point; the other keys are added by
                // SaveInputInfo when the user leaves the page.
                Hashtable htWorkflowInfo = new Hashtable();
                htWorkflowInfo.Add("ServiceId", sFunID);

                this.hdValidFrom.Value = DateTime.Now.ToShortDateString();
                this.hdValidThru.Value = DateTime.Now.AddYears(10).ToShortDateString();

                Session["workFlowWizardInfo"] = htWorkflowInfo;

                this.ddlServiceList.SelectedValue = sFunID;
                // For this one service the list is locked to the passed value and the method
                // returns early, leaving the item in place; for every other service the item is
                // removed below so it cannot be picked.
                if (sFunID.ToUpper().Trim() == "149AD230-9097-4428-B344-C830E8F0734F")
                {
                    ddlServiceList.Enabled = false;
                    return;
                }

                ddlServiceList.Items.Remove(ddlServiceList.Items.FindByValue("149AD230-9097-4428-B344-C830E8F0734F".ToLower()));
            }
            else
            {
                // Returning from another wizard page: each control is refilled only from keys that
                // exist, so fields never saved keep their defaults.
                Hashtable htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];
                this.ddlServiceList.SelectedValue = htWorkflowInfo["ServiceId"].ToString();
                if (htWorkflowInfo["ProcessName"] != null)
                {
                    this.txtName.Text = htWorkflowInfo["ProcessName"].ToString();
                }
                if (htWorkflowInfo["ProcessCode"] != null)
                {
                    this.txtCode.Text = htWorkflowInfo["ProcessCode"].ToString();
                }
                if (htWorkflowInfo["ProcessStep"] != null)
                {
                    this.txtStep.Text = htWorkflowInfo["ProcessStep"].ToString();
                }
                // On a return visit the same service keeps the list locked, but the removal done
                // on a first visit is not repeated for other services.
                if (htWorkflowInfo["ServiceId"] != null && htWorkflowInfo["ServiceId"].ToString().ToUpper() == "149AD230-9097-4428-B344-C830E8F0734F")
                {
                    this.ddlServiceList.Enabled = false;
                }
                //流程的生效日期
                if (htWorkflowInfo["ValidFrom"] != null)
                {
                    this.hdValidFrom.Value = htWorkflowInfo["ValidFrom"].ToString();
                }
                else
                {
                    // Falls back to the same default as a first visit when no date was saved.
                    this.hdValidFrom.Value = DateTime.Now.ToShortDateString();
                }
                //流程的失效日期
                if (htWorkflowInfo["ValidThru"] != null)
                {
                    this.hdValidThru.Value = htWorkflowInfo["ValidThru"].ToString();
                }
                else
                {
                    this.hdValidThru.Value = DateTime.Now.AddYears(10).ToShortDateString();
                }

                if (htWorkflowInfo["ProcessDesc"] != null)
                {
                    this.txtProcessDesc.Text = htWorkflowInfo["ProcessDesc"].ToString();
                }
            }
		}

        /// <summary>
        /// 初始化业务类别下拉框
        /// </summary>
        private void InitServiceList()
        {
            // Items show each service's Name and carry its Id as the value; only services returned
            // by GetOpenedServiceList appear.
            this.ddlServiceList.DataTextField = "Name";
            this.ddlServiceList.DataValueField = "Id";
            this.ddlServiceList.DataSource = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetOpenedServiceList();
            this.ddlServiceList.DataBind();
        }


		/// <summary>
		/// 引发 OnInit 事件
		/// </summary>
		/// <param name="e">包含事件数据的 EventArgs</param>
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
			this.imgBtnNext.Click += new System.EventHandler(this.imgBtnNext_Click);
			this.imgBtnLast.Click += new System.EventHandler(this.imgBtnLast_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnLast.Text = HRResource.GetResource(@"上一步", @"009001024447");
			this.btn_cancel_1.Text = HRResource.GetResource(@"取消", @"009001024330");
			this.imgBtnNext.Text = HRResource.GetResource(@"下一步", @"009001024426");
		}

		/// <summary>
		/// “下一步”按钮的Click事件
		/// </summary>
		private void imgBtnNext_Click(object sender, System.EventArgs e)
		{
            // Services in this list need more than one approval level; the check compares the
            // upper-cased selected value, so these entries must stay upper case.
            string[] barray = new string[] { "060A37FE-E993-49AB-A382-DFCAFF8EAD86", "1C879F98-047A-4F52-9169-A2735DDE5EE6", "063CC463-F5B4-4865-ADD7-963206A57EE8"
                ,"B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48","753AC3D9-0190-4C87-8020-8933F78F62E9","CC23E83E-4E41-42B1-82BA-4C113949D92E"
                ,"847AE1BB-F261-4C74-B2DB-766812011B2C","2260C7D0-9A6B-4905-A277-31DCAC29E4E1"};
            // The step text is parsed as a whole number. For example, a listed service with step
            // "1" shows the alert and stays on the page, while "2" passes this check.
            if (Array.IndexOf<string>(barray, ddlServiceList.SelectedItem.Value.ToUpper()) >= 0 && int.Parse(txtStep.Text) <= 1)
            {
                ltscript.Text = "alert('" + ddlServiceList.SelectedItem.Text + HRResource.GetResource(@" 流程级数必须大于一级! ", @"009001024441") + "');";
                return;
            }
            // Every service except this one must have operation rows; a null table and an empty
            // table both block the move with the same alert.
            if (this.ddlServiceList.SelectedItem.Value.ToUpper() != "753AC3D9-0190-4C87-8020-8933F78F62E9")
            {
                DataTable dt = ServiceDB.GetServiceOperate(new Guid(this.ddlServiceList.SelectedItem.Value));
                if (dt == null)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(@"对不起，当前选中的业务类别相关数据还没有导入到数据字典中！", @"009001024450") + "');";
                    return;
                }
                else
                {
                    if (dt.Rows.Count == 0)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(@"对不起，当前选中的业务类别相关数据还没有导入到数据字典中！", @"009001024450") + "');";
                        return;
                    }
                }
            }
			// 保存页面输入信息到Session变量
			this.SaveInputInfo();
            // examtype is carried to the next page unchanged and becomes "0" when it is missing or
            // empty.
            string strExamtype = "0";
            if (Request["examtype"] != null && "" != Request["examtype"])
            {
                strExamtype = Request["examtype"];
            }
            // Passing true ends the response after the redirect, so nothing after this call runs.
            Response.Redirect("CreateProcessWizard_Step5.aspx?examtype=" + strExamtype, true);
        }

        /// <summary>
        /// 上一步按钮的Click事件
        /// </summary>
        private void imgBtnLast_Click(object sender, EventArgs e)
        {
            // Input is saved before going back, so a later return to this page restores it through
            // InitPage.
            this.SaveInputInfo();
            string strExamtype = "0";
            if (Request["examtype"] != null && "" != Request["examtype"])
            {
                strExamtype = Request["examtype"];
            }
            // Step1 receives the chosen service id together with return=1 and examtype.
            Response.Redirect("CreateProcessWizard_Step1.aspx?return=1&examtype=" + strExamtype + "&ServiceId="
               + this.ddlServiceList.SelectedItem.Value , true);
        }
        /// <summary>
        /// 保存Session变量
        /// </summary>
        private void SaveInputInfo()
        {
            // Creates the shared table when none exists and otherwise updates the existing one,
            // overwriting every key with the current control values. Name and code are trimmed,
            // step and description are stored as typed, and the dates come from the hidden fields.
            if (Session["workFlowWizardInfo"] == null)
            {
                //保存页面信息到Session
                htWorkflowInfo = new Hashtable();
                htWorkflowInfo.Add("ProcessName", this.txtName.Text.Trim());
                htWorkflowInfo.Add("ProcessCode", this.txtCode.Text.Trim());
                htWorkflowInfo.Add("ProcessStep", this.txtStep.Text);
                htWorkflowInfo.Add("ServiceId", this.ddlServiceList.SelectedItem.Value);
                htWorkflowInfo.Add("ValidFrom", this.hdValidFrom.Value);
                htWorkflowInfo.Add("ValidThru", this.hdValidThru.Value);
                htWorkflowInfo.Add("ProcessDesc", this.txtProcessDesc.Text);
            }
            else
            {
                htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];
                htWorkflowInfo["ProcessName"] = this.txtName.Text.Trim();
                htWorkflowInfo["ProcessCode"] = this.txtCode.Text.Trim();
                htWorkflowInfo["ProcessStep"] = this.txtStep.Text;
                htWorkflowInfo["ServiceId"] = this.ddlServiceList.SelectedItem.Value;
                htWorkflowInfo["ValidFrom"] = this.hdValidFrom.Value;
                htWorkflowInfo["ValidThru"] = this.hdValidThru.Value;
                htWorkflowInfo["ProcessDesc"] = this.txtProcessDesc.Text;
            }
            // Needed for a newly created table; for an existing table it stores the same instance
            // again.
            Session["workFlowWizardInfo"] = htWorkflowInfo;
        }
	
	    #endregion
	}
}
