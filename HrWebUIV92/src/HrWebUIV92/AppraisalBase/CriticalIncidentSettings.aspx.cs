/*
 * Shows and saves the HRMS system parameter IsUseCriticalIncidentCheck through a single checkbox.
 * Page_Load reads the stored value only on the first request; lbnSave_Click writes "1" or "0" back
 * and reports the outcome in an alert script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.AppraisalBase
{
	/// <summary>
	/// CriticalIncidentSettings 的摘要说明。
	/// </summary>
	public class CriticalIncidentSettings : KDBasePage
	{
		protected System.Web.UI.WebControls.CheckBox chkUseCriticalIncidentCheck;
        protected System.Web.UI.WebControls.LinkButton lbnSave;
        protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(CriticalIncidentSettings));
            // The checkbox caption is set on every request, including postbacks.
            this.chkUseCriticalIncidentCheck.Text = HRResource.GetResource("允许录入本人关键事件", "009036053840");
            if (!base.IsPostBack)
            {
                DataTable dt = BaseInfo.GetSystemParamValue("HRMS", "IsUseCriticalIncidentCheck");
                // The box is checked only when the first row's FValue is exactly "1". A null
                // table, no rows or any other value leaves it unchecked.
                if (dt != null && dt.Rows.Count>0 && dt.Rows[0]["FValue"].ToString() == "1")
                {
                    this.chkUseCriticalIncidentCheck.Checked = true;
                }
            }
		}

        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strValue = "1";
                if (!this.chkUseCriticalIncidentCheck.Checked)
                {
                    strValue = "0";
                }
                // The value stored is always "1" or "0", which matches the test in Page_Load.
                BaseInfo.SaveSystemParamSetting("HRMS", "IsUseCriticalIncidentCheck", strValue);
                this.ltscript.Text = "alert('" + HRResource.GetResource("保存成功!", "009036041608") + "');";
            }
            catch
            {
                // Any exception produces the same failure alert, and the exception details are
                // discarded.
                this.ltscript.Text = "alert('" + HRResource.GetResource("保存失败!", "009036042398") + "');";
            }
        }

		#region Web 窗体设计器生成的代码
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
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
