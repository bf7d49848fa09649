/*
 * Asks whether the company named by the "selectedid" query string should import its higher-level
 * unit's job system. Page_Load rebuilds the question on every request, with both names
 * HTML-encoded. Confirming copies the position system and writes script that closes the dialog
 * with m_dictReturn set to true. The constructor hooks Page_Init, which wires the handlers and
 * localizes the buttons.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	/// <summary>
	/// JobCopyPs 的摘要说明。
	/// </summary>
	public class JobCopyPs : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.Literal ltmsg;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;

		#region 需要的变量
		private Guid m_compid;
		#endregion 

		#region Web 窗体设计器生成的代码
		public JobCopyPs()
		{
			Page.Init +=new EventHandler(Page_Init);
		}
		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
		    this.PrepareResources(typeof(JobCopyPs));
			// 在此处放置用户代码以初始化页面
			//解析URL参数
			m_compid = new Guid(Request.QueryString["selectedid"]);
			Company comp = new Company(m_compid);
            ltmsg.Text = HttpUtility.HtmlEncode(comp.Name) + "是否导入" + HttpUtility.HtmlEncode(comp.HigherUp.Name)  +"的职务体系?";
		}
		#endregion
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			#region 控件多语化
			//------------开始-------------
			this.imgBtnCancel.Text = HRResource.GetResource("取消","009019027595");
			this.imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
			//-------------结束------------

			#endregion
		}
		#endregion

		#region Eventhandler
		private void imgBtnSure_Click(Object sender,EventArgs e)
		{
			// Reloads the company from the ID parsed in Page_Load. Load fires before postback
			// event handlers, so the ID is already set.
			Company comp = new Company(m_compid);
			comp.CopyPositionSystem();
			ltscript.Text = "m_dictReturn=true;window.close();";
		}
		#endregion 
	}
}
