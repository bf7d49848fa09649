/*
 * Lets an administrator choose whether rehired employees keep their earlier service years, stored
 * as the ServiceYearsLife system parameter. On the first request Init_Page sets the localized
 * radio button labels and checks one button from the stored value. On later postbacks the user's
 * choice is kept, so lbSave_Click can read it. lbSave_Click writes "1" for rbnCalculate and "0"
 * otherwise, then either transfers to the shared error page or emits an alert script through
 * ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HSWebUI.SysManage
{
	/// <summary>
	/// EmployeeServiceYearsLifeRule 的摘要说明。
	/// </summary>
	public class EmployeeServiceYearsLifeRule : KDBasePage
	{
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.RadioButton rbnCalculate;
        protected System.Web.UI.WebControls.RadioButton rbnUnCalculate;
		protected System.Web.UI.WebControls.Literal ltscript;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(EmployeeServiceYearsLifeRule));
            
			// Runs only on the first request, so a postback from lbSave doesn't reset the radio
			// buttons to the stored value before lbSave_Click reads them.
			if(!IsPostBack)
			{
			    Init_Page();
			}
		}

        private void Init_Page()
        {
            this.rbnUnCalculate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不累计重新入职职员的服务年限", "009019028026");
            this.rbnCalculate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("累计重新入职职员的服务年限", "009019028027");
            
            //取数据=======================================
            DataTable dt = EmployeeWorkInfo.GetSysParamValue("ServiceYearsLife");
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the exact trimmed text "1" selects rbnCalculate; any other value, such as
                // "0" or "true", selects rbnUnCalculate.
                if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
                    this.rbnCalculate.Checked = true;
                else
                    this.rbnUnCalculate.Checked = true;

            }
            else
            {
                // No row means the parameter has never been saved, so the page shows the same
                // choice that lbSave_Click stores as "0".
                this.rbnUnCalculate.Checked = true;
            }
        }

        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // Starts at "0", so the value stays "0" both when rbnUnCalculate is checked and when
            // neither button is checked.
            string SaveValue = "0";
            if (this.rbnCalculate.Checked)
                SaveValue = "1";

            //存数据=======================================
            try
            {
                EmployeeWorkInfo.SaveSysParamSetting("ServiceYearsLife", SaveValue);
            }
            catch (Exception ex)
            {
                String ErrMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败", "009019028028"));
                string ErrInfo = Server.UrlEncode(ex.Message.ToString());

                // The localized text and the exception message are URL-encoded separately and
                // joined by "~" into the single ErrMsg query value.
                string ErrorMessageUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrInfo;
                Server.Transfer(ErrorMessageUrl);
                return;
            }
            // Success is reported by putting an alert call into ltscript, which is rendered with
            // the page when it returns.
            this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功", "009019028029") + "');";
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
		}
		#endregion
	}
}
