/*
 * Code-behind for a dialog with OK and Cancel buttons: the designer setup hooks Page_Load and
 * fills both button captions from localized resources, and Page_Load then runs the base page's
 * resource preparation for this page type.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// BOButton 的摘要说明。
	/// </summary>
	public class BOButton : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
    
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		    PrepareResources(typeof(BOButton), true);
		}

        #region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before the base OnInit, so the Load handler is attached
			// before the page lifecycle goes on.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);

            btnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009001024343");
            btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009001024344");
		}
		#endregion
	}
}
