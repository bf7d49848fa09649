using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	///test1 的摘要说明。
	/// </summary>
	public class test1 : System.Web.UI.Page
	{
	

		/// <summary>
		/// Empty handler: the page does no work on load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before the
		/// page's load phase.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
