/*
 * Shows and changes the state of annual human-resource planning and the planning management mode.
 * BaseInfo holds the state as a code: "0" not started, "1" planning, "2" closed. Each request
 * copies it into the planEnableStatus hidden field, and SetPlanStatus turns it into a label in
 * ViewState["PlanStatus"]. The reset button's handler starts planning and the close button's
 * handler closes it, each only after checks pass. The save button stores the mode from the
 * manageType hidden field, and every result goes back as JavaScript alert text in ltscript.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// SystemSetting 的摘要说明。
	/// </summary>
	public class SystemSettingPositionPlan : KDBasePage
	{
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton ckbSeparate;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.WebControls.LinkButton lbnStartPlan;
        protected System.Web.UI.WebControls.LinkButton lbnClosePlan;
        protected System.Web.UI.WebControls.LinkButton lbnResetPlan;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton ckbCentralize;
        protected System.Web.UI.HtmlControls.HtmlInputHidden manageType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden planEnableStatus;
        protected System.Web.UI.WebControls.Literal ltscript;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SystemSettingPositionPlan));
			// Cleared on every request so that an alert from an earlier postback is not emitted
			// again.
			ltscript.Text="";
			// Set on every request, postbacks included, before any click handler runs.
			this.planEnableStatus.Value=BaseInfo.HrPlanEnableStatus;
            if (!Page.IsPostBack)
            {
                SetPlanStatus();
				// The mode is loaded only on first display; on postback the client's hidden value
				// is kept so that lbsave_Click can store it.
				manageType.Value=NoticeSettings.HrPlanManageModel;		
            }
		}

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.lbnStartPlan.Click += new System.EventHandler(this.lbnStartPlan_Click);
            this.lbnResetPlan.Click += new System.EventHandler(this.lbnResetPlan_Click);
            this.lbnClosePlan.Click+= new System.EventHandler(this.lbnClosePlan_Click);
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void lbsave_Click(object sender, System.EventArgs e)
		{
            NoticeSettings.HrPlanManageModel = manageType.Value;
            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 保存成功！ ", "009019028664") + "');";
		}

		private void lbnStartPlan_Click(object sender, System.EventArgs e)
		{
			// Only refreshes the status label; the stored status is not changed.
			SetPlanStatus();
		}

		private void lbnClosePlan_Click(object sender, System.EventArgs e)
		{
            // Closing is refused whenever this check returns false; the alert text says employees
            // are still unplaced in the pool.
            if (!Position.IsEmployeePoolEmpty())
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 人力资源池还有员工未安排，不能关闭！ ", "009019028665") + "');";
                return;
            }

            // This mode is read from BaseInfo, while lbsave_Click writes NoticeSettings. In mode
            // "1", closing also requires GetNoPassHrPlan to return no rows.
            string planType = BaseInfo.HrPlanManageModel;
            if (planType == "1")
            {
                DataTable hrPlanTable = Position.GetNoPassHrPlan();
                if (hrPlanTable.Rows.Count > 0)
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 还有组织单元的人力规划没有通过，不能关闭！ ", "009019028666") + "');";
                    return;
                }
            }

            // The hidden field and the label are refreshed after the write so the new state
            // appears in this same response.
            BaseInfo.HrPlanEnableStatus = "2";//关闭人力资源规划
            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 年度人力资源规划关闭成功！ ", "009019028667") + "');";
			planEnableStatus.Value = BaseInfo.HrPlanEnableStatus;
			SetPlanStatus();
		}

		private void lbnResetPlan_Click(object sender, System.EventArgs e)
		{ 
            // In mode "1", starting requires GetPrincipalWithNoMember to return nothing. With 3
            // positions returned, the alert embeds the count 3 between its two resource strings
            // and the script then calls showPosList().
            if (BaseInfo.HrPlanManageModel == "1")
            {
                PositionCollection collection = Position.GetPrincipalWithNoMember();
                if (collection.Count > 0)
                {
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("还有", "009019028673") + collection.Count.ToString()
                        + Kingdee.ERP.HRMS.Common.HRResource.GetResource("个组织单元负责人职位上没有安排员工，不能启动规划！", "009019028674") + "'); showPosList();";
                    return;
                }
            }

            BaseInfo.HrPlanEnableStatus = "1";//启动人力资源规划
			ltscript.Text ="alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("年度人力资源规划启动成功！", "009019028654") +"');";
			planEnableStatus.Value = BaseInfo.HrPlanEnableStatus;
			SetPlanStatus();
		}

		private void SetPlanStatus()
		{
            // This reads GetPlanEnableStatus() rather than the HrPlanEnableStatus property. A
            // value other than "0", "1" or "2" leaves ViewState["PlanStatus"] unchanged.
            string planStatus = BaseInfo.GetPlanEnableStatus();
            if (planStatus == "0")
            {
                this.ViewState["PlanStatus"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未启动规划", "009019028669");
            }
            else if (planStatus == "1")
            {
                this.ViewState["PlanStatus"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划中", "009019028670");
            }
            else if (planStatus == "2")
            {
                this.ViewState["PlanStatus"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已关闭规划", "009019028671");
            }
		}
	}
}
