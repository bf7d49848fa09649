/*
 * Shows the batch-edit header page: it loads localized resources, sets the banner text, and
 * records whether the request says it came from a redeploy. The IsFromRedeploy property keeps that
 * flag in view state, so it persists across postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// 批处理头窗口
	/// </summary>
	public class EmployeeBatchHead : KDBasePage
	{     
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected bool IsFromRedeploy
		{
			get
			{
				// A missing or empty entry reads as false; any other text goes through
				// Convert.ToBoolean, so only "true" or "false" (any case) parse and anything else
				// throws.
				if (ViewState["IsFromRedeploy"]==null|| ViewState["IsFromRedeploy"].ToString()==string.Empty)
					return false;
				else
					return Convert.ToBoolean(ViewState["IsFromRedeploy"].ToString());
			}
			set
			{
				ViewState["IsFromRedeploy"] = value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{  
            PrepareResources(typeof(EmployeeBatchHead));                    
			this.MyBanner1.text=HRResource.GetResource("批修改", "009019031228");
			if(Page.Request["IsFromRedeploy"] != null && Page.Request["IsFromRedeploy"].ToString() != "")
			{
				IsFromRedeploy = Convert.ToBoolean(Page.Request["IsFromRedeploy"].ToString());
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
