/*
 * Lets the user choose whether re-engaging or transferring a departed employee goes through the HR
 * transaction screens or through a workflow. The choice is kept in IsWorkflow. Each radio button's
 * CheckedChanged handler overwrites that field, so it reflects only the request in which the
 * change event fired. OnInit attaches the handlers, runs the base initialization and registers the
 * banner text as a resource field. Page_Load then prepares resources and sets the banner caption.
 */
namespace HSWebUI.OutOfPositionManage 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.BusinessFacade;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.Common;

	/// <summary>离职员工再入职/人事调动方式选择</summary>
	public class ReEngageEmployeeMode : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected RadioButton rdbHuman;
		protected RadioButton rdbWorkflow;
		protected LinkButton lbChose;

		/// <summary>
		/// 0 selects the HR path and 1 selects the workflow path. The page object is rebuilt on
		/// every request, so this starts at 0 each time until a handler sets it.
		/// </summary>
		protected int IsWorkflow=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ReEngageEmployeeMode));

			// 在此处放置用户代码以初始化页面
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请选择走人事事务,还是工作流","009019029333");
		}

		#region rdbHuman_CheckedChanged
		/// <summary>
		/// 以人事其他功能模块方式再入离职调动方式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rdbHuman_CheckedChanged(object sender, System.EventArgs e)
		{
			IsWorkflow=0;
		}
		#endregion

		#region rdbWorkflow_CheckedChanged
		/// <summary>
		/// 以工作流方式再入离职调动方式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rdbWorkflow_CheckedChanged(object sender, System.EventArgs e)
		{
			IsWorkflow=1;	
		}
		#endregion

		#region OnInit
		/// <summary>页面初始化</summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// Handlers are attached before base.OnInit, so Load and CheckedChanged are already
			// wired when the rest of the page lifecycle runs.
			InitializeComponent();
			base.OnInit(e);
			ResourceFields="MyBanner1.text";
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.rdbHuman.CheckedChanged += new System.EventHandler(this.rdbHuman_CheckedChanged);
			this.rdbWorkflow.CheckedChanged += new System.EventHandler(this.rdbWorkflow_CheckedChanged);
		}
		#endregion
	}
}
