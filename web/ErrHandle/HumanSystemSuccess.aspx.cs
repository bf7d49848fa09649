using System;
using System.Web;
using System.Web.UI.WebControls;

namespace HrWebUIV92.ErrHandle
{
	/// <summary>
	/// 操作成功页面：msg=提示信息（汇总计算、绩效等级转换、考核周期启动等成功后转到此页）
	/// </summary>
	public class HumanSystemSuccess : System.Web.UI.Page
	{
		protected Label lblMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			lblMessage.Text = HttpUtility.HtmlEncode(Request.QueryString["msg"] ?? string.Empty);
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
