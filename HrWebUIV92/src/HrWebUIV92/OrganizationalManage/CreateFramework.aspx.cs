/*
 * Dialog that creates a framework from the typed name and returns its ID to the opener. Handlers
 * are wired in Page_Init, which the constructor attaches. On confirm, Framework.Create returns a
 * Guid that is written as lowercase text into ltscript as a script that sets m_dictReturn and
 * closes the window. If any exception occurs, ltscript instead gets a script that opens an error
 * dialog.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	///		CreateFrameWork 的摘要说明。
	/// </summary>
	public class CreateFramework : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.TextBox txtFramework;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

		public CreateFramework()
		{
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HrWebUIV92.OrganizationalManage.CreateFramework));

            // Reset on every load so the validator's message is always localized.
            RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("名称不能为空！", "009019029577");
		}

		#region Web窗体设计器生成的代码
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");

		}
		#endregion

		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}

		private void WindowClose(string id)
		{
           // Whatever ltscript holds is emitted into the page; id is the lowercase Guid text.
           this.ltscript.Text = "m_dictReturn ='" + id + "';window.close();";
		}

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string strFramework=this.txtFramework.Text;			
			try
			{
				Guid id=Framework.Create(strFramework);
				this.WindowClose(id.ToString().ToLower());
			}
			catch
			{                
                // Every exception from Create produces the same two messages. Both are URL-encoded
                // and joined with "~" into the single ErrMsg parameter.
                string errInfo = Server.UrlEncode(HRResource.GetResource("新建架构失败！", "009019029578"));
                string errMsg = Server.UrlEncode(HRResource.GetResource("该架构已存在，不能新建！", "009019029579")); 
				string url="../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+errInfo+"~"+errMsg;
                this.ltscript.Text = "MsgWindow(\"" + url + "\",'" + Resources["1020030"] + "');";
			}
		}
	}
}
