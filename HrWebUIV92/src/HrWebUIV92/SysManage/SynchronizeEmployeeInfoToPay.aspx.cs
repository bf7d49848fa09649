/*
 * Lets an administrator choose which organisation-unit and employee changes (add, modify, delete)
 * are synchronised to the payroll system. Both loading and saving read the parameter list from
 * HRPay.GetSynchronizeParameter and match each row's FKey against six fixed keys. A key missing
 * from that list is therefore neither shown nor saved, and keys outside the six are ignored.
 * Checkbox captions are localised only on the first request and kept by view state afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;


namespace HrWebUIV92.SysManage
{
	public class SynchronizeEmployeeInfoToPay : KDBasePage
	{
		#region GUI变量
		protected System.Web.UI.WebControls.CheckBox cbxAddUnit;
		protected System.Web.UI.WebControls.CheckBox cbxModifyUnit;
		protected System.Web.UI.WebControls.CheckBox cbxDeleteUnit;
		protected System.Web.UI.WebControls.CheckBox cbxAddEmployee;
		protected System.Web.UI.WebControls.CheckBox cbxModifyEmployee;
		protected System.Web.UI.WebControls.CheckBox cbxDeleteEmployee;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SynchronizeEmployeeInfoToPay));
			if (!IsPostBack)
			{
				this.cbxDeleteEmployee.Text = HRResource.GetResource("删除职员信息同步到工资系统","009019028529");             //删除职员信息同步到工资系统
                this.cbxDeleteUnit.Text = HRResource.GetResource("删除组织单元信息同步到工资系统", "009019028528");      //删除组织单元信息同步到工资系统
                this.cbxModifyEmployee.Text = HRResource.GetResource("修改职员信息同步到工资系统", "009019028527");      //修改职员信息同步到工资系统
                this.cbxModifyUnit.Text = HRResource.GetResource("修改组织单元信息同步到工资系统", "009019028526");     //修改组织单元信息同步到工资系统
                this.cbxAddEmployee.Text = HRResource.GetResource("新增职员信息同步到工资系统", "009019028525");       //新增职员信息同步到工资系统
                this.cbxAddUnit.Text = HRResource.GetResource("新增组织单元信息同步到工资系统", "009019028524");       //新增组织单元信息同步到工资系统
			}

			// Fetched on every request but used only on the first one; on postback the checkboxes
			// keep the user's current choices.
			DataTable dt = HRPay.GetSynchronizeParameter();
			if (!IsPostBack)
			{
				// Rows are matched by key, not by position, so the order in which parameters are
				// returned does not matter.
				for (int i  = 0; i < dt.Rows.Count; i++)
				{
					switch(dt.Rows[i]["FKey"].ToString())
					{
						case "SynchronizeEmployeeAddToPay":
							// DbUtils.GetBooleanValue turns the stored FValue text into the
							// checked state.
							cbxAddEmployee.Checked = DbUtils.GetBooleanValue(dt.Rows[i]["FValue"].ToString());break;
						case "SynchronizeUnitAddToPay":
							cbxAddUnit.Checked = DbUtils.GetBooleanValue(dt.Rows[i]["FValue"].ToString());break;
						case "SynchronizeEmployeeModifyToPay":
							cbxModifyEmployee.Checked = DbUtils.GetBooleanValue(dt.Rows[i]["FValue"].ToString());break;
						case "SynchronizeUnitModifyToPay":
							cbxModifyUnit.Checked = DbUtils.GetBooleanValue(dt.Rows[i]["FValue"].ToString());break;
						case "SynchronizeEmployeeDeleteToPay":
							cbxDeleteEmployee.Checked = DbUtils.GetBooleanValue(dt.Rows[i]["FValue"].ToString());break;
						case "SynchronizeUnitDeleteToPay":
							cbxDeleteUnit.Checked = DbUtils.GetBooleanValue(dt.Rows[i]["FValue"].ToString());break;
					}
				}
			}
		}

		/// <summary>
		/// Writes each key that exists in the parameter list under the "HRMS" group as "1" or "0",
		/// taken from its checkbox. The page stays open afterwards and shows no message.
		/// </summary>
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			DataTable dt = HRPay.GetSynchronizeParameter();
			for (int i  = 0; i < dt.Rows.Count; i++)
			{
				switch(dt.Rows[i]["FKey"].ToString())
				{
					case "SynchronizeEmployeeAddToPay":
						BaseInfo.SaveSystemParamSetting("HRMS", "SynchronizeEmployeeAddToPay", getBoolValue(cbxAddEmployee.Checked));break;
					case "SynchronizeUnitAddToPay":
						BaseInfo.SaveSystemParamSetting("HRMS", "SynchronizeUnitAddToPay", getBoolValue(cbxAddUnit.Checked));break;
					case "SynchronizeEmployeeModifyToPay":
						BaseInfo.SaveSystemParamSetting("HRMS", "SynchronizeEmployeeModifyToPay", getBoolValue(cbxModifyEmployee.Checked));break;
					case "SynchronizeUnitModifyToPay":
						BaseInfo.SaveSystemParamSetting("HRMS", "SynchronizeUnitModifyToPay", getBoolValue(cbxModifyUnit.Checked));break;
					case "SynchronizeEmployeeDeleteToPay":
						BaseInfo.SaveSystemParamSetting("HRMS", "SynchronizeEmployeeDeleteToPay", getBoolValue(cbxDeleteEmployee.Checked));break;
					case "SynchronizeUnitDeleteToPay":
						BaseInfo.SaveSystemParamSetting("HRMS", "SynchronizeUnitDeleteToPay", getBoolValue(cbxDeleteUnit.Checked));break;
				}
			}
		}

		/// <summary>
		/// Maps a checkbox state to the "1" or "0" text stored as the parameter value.
		/// </summary>
		private string getBoolValue(bool checkBoxValue)
		{
			if(checkBoxValue)
			{
				return "1";
			}
			else
			{
				return "0";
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);

		}
	}
}
