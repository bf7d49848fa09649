/*
 * Sets up a small time-entry page. On every request, including postbacks, it puts the current
 * server date and time into the hidden hdDate field and fills txtViewTime with the current short
 * time, overwriting any value that was posted. During Init it sets the cancel button text from the
 * resource table.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    public partial class InterviewTime : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
		protected System.Web.UI.WebControls.TextBox txtViewTime;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(InterviewTime));
			this.hdDate.Value = DateTime.Now.ToString();
            this.txtViewTime.Text = DateTime.Now.ToShortTimeString();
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
            this.imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
		}
		#endregion
	}
}
