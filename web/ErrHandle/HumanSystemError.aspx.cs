using System;
using System.Web;
using System.Web.UI.WebControls;

namespace HrWebUIV92.ErrHandle
{
	/// <summary>
	/// 错误页面：ErrMsg=提示信息~详细信息；KDBasePage.RedirectErrorPage 放入 Session["Error"] 的异常一并显示
	/// </summary>
	public class HumanSystemError : System.Web.UI.Page
	{
		protected Label lblMessage;
		protected Label lblDetail;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string errMsg = Request.QueryString["ErrMsg"];
			string message = string.Empty;
			string detail = string.Empty;
			if (errMsg != null)
			{
				int split = errMsg.IndexOf('~');
				message = split < 0 ? errMsg : errMsg.Substring(0, split);
				detail = split < 0 ? string.Empty : errMsg.Substring(split + 1);
			}
			Exception error = Session["Error"] as Exception;
			if (error != null)
			{
				if (message.Length == 0)
				{
					message = error.Message;
				}
				detail = error.ToString();
				Session.Remove("Error");
			}
			lblMessage.Text = HttpUtility.HtmlEncode(message);
			lblDetail.Text = HttpUtility.HtmlEncode(detail);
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
