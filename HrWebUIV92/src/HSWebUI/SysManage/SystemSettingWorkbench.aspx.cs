/*
 * Reads a stored system profile flag into two radio buttons on first load and writes it back as
 * "1" or "0" under the "HRMS" group when saved. The result of a save is reported through an alert
 * script placed in a literal, which is cleared on every request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HSWebUI.SysManage 
{
	/// <summary>
	/// SystemSettingWorkbench 的摘要说明
	/// </summary>
    public class SystemSettingWorkbench : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.RadioButton rbnAutoShow;
		protected System.Web.UI.WebControls.RadioButton rbnNotAutoShow;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbnsave;


		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HSWebUI.SysManage.SystemSettingWorkbench));

			// Cleared on every request so that an alert set by an earlier save is not shown again
			// on later postbacks.
			ltscript.Text ="";
			// Only the first request reads the stored value. On postbacks the radio buttons keep
			// whatever the user posted.
			if(!IsPostBack)
			{
				if(BaseInfo.IsSystemProfileSetTrue("IsAutoJuniorInMyteam"))	
				{
					rbnAutoShow.Checked = true;
				}
				else
				{
					rbnNotAutoShow.Checked = true;
				}			
			}
		}



        private void lbnsave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any state other than rbnAutoShow being checked saves "0", including the case
                // where neither button is checked.
                if(this.rbnAutoShow.Checked)
                {
                    BaseInfo.SaveSystemParamSetting("HRMS","IsAutoJuniorInMyteam","1");
                }
                else
                {
                    BaseInfo.SaveSystemParamSetting("HRMS","IsAutoJuniorInMyteam","0");
                }
            }
            catch
            {
                // Any exception from the save lands here. The return keeps the success alert below
                // from replacing the failure alert.
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败!", "009019028625") + "');";
                return;
            }
            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功!", "009019028624") + "');";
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
			this.lbnsave.Click += new System.EventHandler(this.lbnsave_Click);
		}
		#endregion
	}
}
