/*
 * Code-behind for a page whose only server-side work is preparing its localized resources on every
 * request, postbacks included.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;

namespace HRWebUI.FormManage
{
	/// <summary>
	/// FormDesigner 的摘要说明。业务单元表单信息流程设计设计页面
	/// </summary>
	public class FormDesigner : Kingdee.HR.Base.KDBasePage
	{
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HRWebUI.FormManage.FormDesigner));
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before the base OnInit, so the Load handler is already
			// attached when the page lifecycle continues.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
