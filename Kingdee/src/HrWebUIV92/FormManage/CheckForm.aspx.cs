/*
 * Page that, on first load, checks the workflow form of the process named by the processId query
 * value and shows the outcome. Page_Load builds a Process from the page connection and that id,
 * then calls CheckForm. The success text or the returned message goes into ltmessage and is copied
 * into ltDeleteItemInfo. The confirm button then writes a script into ltscript that sets
 * m_dictReturn and closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
namespace HrWebUIV92.FormManage
{
	public class CheckForm : KDBasePage
	{
		protected KDErpButton imgHightLevel;
		protected Literal ltscript;
		protected Literal ltmessage;
		protected KDErpButton imgBtnSure;
		protected Literal ltDeleteItemInfo;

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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgHightLevel.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009001024578");
			this.imgBtnSure.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009001024329");
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(CheckForm));
            if (!IsPostBack)
            {
                string strProcessID = Request.QueryString["processId"];

                // A missing processId only sets the message text; the method still goes on to
                // build the Process with a null id.
                if (strProcessID == null)
                {
                    ltmessage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("输入参数不正确!", "009001025982");
                }

                Kingdee.Erp.Base.Workflow.Process process = new Kingdee.Erp.Base.Workflow.Process(this.ConnectionInfo, strProcessID);
                string strExtField;
                if (process.CheckForm(out strExtField))
                {
                    ltmessage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("表单生效成功!", "009001025983");
                }
                else
                {
                    // On failure the out value from CheckForm is shown as the message text.
                    ltmessage.Text = strExtField;
                }
                ltDeleteItemInfo.Text = ltmessage.Text;
            }
		}

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			this.WindowClose();
		}
		private void WindowClose()
		{
			// Rendered as script in the postback response, setting m_dictReturn to true before
			// closing the window.
			ltscript.Text ="m_dictReturn = true;window.close();";
		}
	}
}
