/*
 * Form-generation page that prepares its localized resources on every request and, only on the
 * first non-postback load, runs an initializer that does nothing yet.
 */
using System;

namespace HRWebUI.FormManage
{
	/// <summary>
	/// 表单生成
	/// </summary>
	public class Generator : Kingdee.HR.Base.KDBasePage
	{
		public Generator()
		{
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//国际化
			this.PrepareResources(typeof(Generator));

			if (!IsPostBack)
			{
				InitPage();
			}
		}

		/// <summary>
		/// 初始化页面
		/// </summary>
		private void InitPage()
		{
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
