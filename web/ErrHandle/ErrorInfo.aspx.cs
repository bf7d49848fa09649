using System;
using System.Web;
using System.Web.UI.WebControls;

namespace HrWebUIV92.ErrHandle
{
	/// <summary>
	/// 提示页面：显示 ErrorText（例如没有权限时的提示）
	/// </summary>
	public class ErrorInfo : System.Web.UI.Page
	{
		protected Label lblErrorText;

		private void Page_Load(object sender, System.EventArgs e)
		{
			lblErrorText.Text = HttpUtility.HtmlEncode(Request.QueryString["ErrorText"]);
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
