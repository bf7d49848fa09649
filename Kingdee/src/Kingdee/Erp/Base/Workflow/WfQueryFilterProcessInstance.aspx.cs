/*
 * Filter dialog for querying workflow process instances by activity name, activity state, process
 * name, initiator and creation date range. Every load, postbacks included, runs the same steps in
 * order: the permission check, the localized strings, reading parameters, then building the
 * interface. The state list is rebuilt from the localized status captions. Labels and button
 * captions are localized once at init.
 */
using System;
using System.Resources;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfQueryFilterProcessInstance 的摘要说明。
	/// </summary>
	public class WfQueryFilterProcessInstance : Kingdee.HR.Base.KDBasePage
    {
        #region  Windows 窗体设计器生成的代码
      	#region 界面显示控件
		protected System.Web.UI.WebControls.Label LabelActivityDefName;
		protected System.Web.UI.WebControls.Label LabelActivityState;
		protected System.Web.UI.WebControls.Label LabelProcessDefName;
		protected System.Web.UI.WebControls.Label LabelProcessInitiator;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxActivityDefName;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxProcessDefName;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxProcessInitiator;
		protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList KDDropDownListActivityState;
		protected string WindowTitle;
		protected string WfStatusNot_started;
		protected string WfStatusSuspended;
		protected string WfStatusRunning;
		protected string WfStatusCompleted;
		protected string WfStatusTerminated;
		protected string WfStatusAborted;
		protected System.Web.UI.WebControls.Label LabelCreationTimeStart;
		protected System.Web.UI.WebControls.Label LabelCreationTimeEnd;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationTimeEnd;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuery;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuit;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationTimeStart;
		#endregion

		#region Page_Load方法
		/// <summary>
		/// InitializeInterface uses the status strings that InitializeMultiLanguageResource sets,
		/// so those two calls must stay in this order.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 校验用户权限
			this.CheckRight();
			// 初始化页面控件中的下拉列表框资源
			this.InitializeMultiLanguageResource();
			// 获取界面传入参数并保存至全局变量
			this.GetTransferParameter();
			// 初始化用户界面
			this.InitializeInterface();
		}

		private void GetTransferParameter()
		{
		}

		private void InitializeMultiLanguageResource()
		{
			// 加载页面控件资源
			this.PrepareResources(typeof(WfQueryFilterProcessInstance), true);
			// 多语言资源处理
			WindowTitle=HRResource.GetResource("流程实例表","009001025174");
			// Captions are kept in fields so InitializeInterface can pair each one with its engine
			// state value.
			WfStatusNot_started=HRResource.GetResource("未启动","009001024987");
			WfStatusSuspended=HRResource.GetResource("已挂起","009001024988");
			WfStatusRunning=HRResource.GetResource("运行中","009001024989");
			WfStatusCompleted=HRResource.GetResource("已完成","009001025167");
			WfStatusTerminated=HRResource.GetResource("终止","009001025168");
			WfStatusAborted=HRResource.GetResource("异常终止","009001025169");
		}

		private void InitializeInterface()
		{
			// 初始化列表框被选
			KDDropDownListActivityState.Items.Clear();
			// The first item has a blank caption and an empty value, meaning no state filter; the
			// other values are dotted state paths such as open.running or closed.completed.
			KDDropDownListActivityState.Items.Add(" ","");
			KDDropDownListActivityState.Items.Add(WfStatusNot_started,"open.not_running.not_started");
			KDDropDownListActivityState.Items.Add(WfStatusSuspended,"open.not_running.suspended");
			KDDropDownListActivityState.Items.Add(WfStatusRunning,"open.running");
			KDDropDownListActivityState.Items.Add(WfStatusCompleted,"closed.completed");
			KDDropDownListActivityState.Items.Add(WfStatusTerminated,"closed.terminated");
			KDDropDownListActivityState.Items.Add(WfStatusAborted,"closed.aborted");
		}
		#endregion

		#region Checkright

		// 功能权限
		private void CheckRight()
		{
		}
		#endregion

		/// <summary>
		/// 引发 OnInit 事件
		/// </summary>
		/// <param name="e">包含事件数据的 EventArgs</param>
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.KDButtonQuery.Text=HRResource.GetResource("确定","009001024343");
			this.KDButtonQuit.Text=HRResource.GetResource("取消","009001024344");
			this.LabelActivityDefName.Text=HRResource.GetResource("活动名称:","009001025172");
			this.LabelActivityState.Text=HRResource.GetResource("活动状态:","009001025173");
			this.LabelProcessDefName.Text=HRResource.GetResource("流程名称:","009001025161");
			this.LabelProcessInitiator.Text=HRResource.GetResource("发起人:","009001025166");
			this.LabelCreationTimeStart.Text=HRResource.GetResource("创建日期从:","009001025171");
			this.LabelCreationTimeEnd.Text=HRResource.GetResource("到:","009001025165");
		}
		#endregion
	}
}
