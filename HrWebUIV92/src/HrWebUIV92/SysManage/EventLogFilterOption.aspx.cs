/*
 * Serves an event log filter option popup: it sets the two button captions and stores the type
 * query parameter in m_type on every request. The constructor hooks Page_Init, which wires Load
 * and sets the captions, so no OnInit override is needed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.K3.HR.Common;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	///		EventLogFilterOption 的摘要说明。
	/// </summary>
	public class EventLogFilterOption : KDBasePage
	{
		#region field

		protected KDErpButton	    imgBtnSure;				//确定按钮
		protected KDErpButton	    imgBtnCancel;			//取消按钮
		/// <summary>
		/// Holds the type query value, or an empty string when it is absent or empty; it is
		/// refreshed on every request, including postbacks.
		/// </summary>
		protected string            m_type; 
		               
		#endregion

		public EventLogFilterOption()
		{
			// In the constructor, this.Page is the page itself, so Init runs InitializeComponent
			// before Load fires.
			this.Page.Init += new System.EventHandler(this.Page_Init);		
		}

		#region EventSection

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources( typeof( EventLogFilterOption ) );
			if( Request.QueryString["type"] != null && Request.QueryString["type"] != "")
			{
				m_type = Request.QueryString["type"];
			}
			else
			{
				m_type = ""; 
			}
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}

		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

			this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
			this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
		}
		#endregion
	}
}
