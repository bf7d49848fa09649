/*
 * Sets up the filter form for querying workflow instances. During OnInit, InitializeComponent
 * attaches Page_Load and puts localized text on the buttons and labels. On every request Page_Load
 * loads the localized status names and then refills the state drop-down with them. The status
 * strings are shared fields, so they must be filled before the drop-down is built.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow.BASE.workflow
{
	/// <summary>
	/// WfQueryFilterActiveInstance 的摘要说明。
	/// </summary>
	public class WfQueryFilterActiveInstance : Kingdee.HR.Base.KDBasePage
	{
        #region 基础属性

        protected global::System.Web.UI.WebControls.Label LabelState;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList KDDropDownListState;
        protected global::System.Web.UI.WebControls.Label LabelName;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxName;
        protected global::System.Web.UI.WebControls.Label LabelDescription;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxDescription;
        protected global::System.Web.UI.WebControls.Label LabelCreationTimeStart;
        protected global::System.Web.UI.WebControls.Label LabelCreationTimeEnd;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationTimeStart;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationTimeEnd;
        protected global::System.Web.UI.WebControls.Label LabelCompletedDateTimeStart;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCompletedDateTimeStart;
        protected global::System.Web.UI.WebControls.Label LabelCompletedDateTimeEnd;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCompletedDateTimeEnd;
        protected global::System.Web.UI.WebControls.Label LabelInitiator;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxInitiator;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuery;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuit;
        
        #endregion

        #region 页面属性
        /// <summary>
        /// WindowTitle and the WfStatus strings hold localized text that
        /// InitializeMultiLanguageResource fills on each request; until it runs they are null.
        /// </summary>
        protected string WindowTitle;
        protected string WfStatusNot_started;
        protected string WfStatusSuspended;
        protected string WfStatusRunning;
        protected string WfStatusCompleted;
        protected string WfStatusTerminated;
        protected string WfStatusAborted;
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the labels already carry their localized
        /// text and the Load handler is attached when the page lifecycle continues.
        /// </summary>
        override protected void OnInit( EventArgs e )
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            
            //以下为多语言资源的替换
            this.KDButtonQuery.Text   = HRResource.GetResource("确定","009001024343");
            this.KDButtonQuit.Text    = HRResource.GetResource("取消","009001024344");
            this.LabelState.Text      = HRResource.GetResource("流程状态:","009001025162");
            this.LabelName.Text       = HRResource.GetResource("流程名称:","009001025161");
            this.LabelDescription.Text= HRResource.GetResource("描述:","009001025163");
            this.LabelCreationTimeStart.Text     = HRResource.GetResource("创建时间从:","009001025164");
            this.LabelCreationTimeEnd.Text     = HRResource.GetResource("到:","009001025165");
            this.LabelCompletedDateTimeStart.Text = HRResource.GetResource("完成时间:","009001025099");
            this.LabelCompletedDateTimeEnd.Text       = HRResource.GetResource("到:","009001025165");
            this.LabelInitiator.Text                  = HRResource.GetResource("发起人:","009001025166");
        }
        #endregion
        #region 页面响应事件

        private void Page_Load(object sender, System.EventArgs e)
        {            
            // Must come first: InitializeInterface uses the WfStatus strings as the drop-down's
            // display text, and before this call they are null.
            InitializeMultiLanguageResource();
            GetTransferParameter();
            InitializeInterface();
        }
        #endregion
        #region 页面方法
        /// <summary>
        /// 初始化本页面要用到的资源档
        /// </summary>
        private void InitializeMultiLanguageResource()
        {
            PrepareResources(typeof(WfQueryFilterActiveInstance),true);
            //工作流监控
            this.WindowTitle = HRResource.GetResource("工作流监控", "009001025067");
            //未启动
            this.WfStatusNot_started    = HRResource.GetResource("未启动","009001024987");
            //已挂起
            this.WfStatusSuspended      = HRResource.GetResource("已挂起","009001024988");
            //运行中
            this.WfStatusRunning        = HRResource.GetResource("运行中","009001024989");
            //已完成
            this.WfStatusCompleted      = HRResource.GetResource("已完成","009001025167");
            //终止
            this.WfStatusTerminated     = HRResource.GetResource("终止","009001025168");
            //异常终止
            this.WfStatusAborted        = HRResource.GetResource("异常终止","009001025169");
        }

        /// <summary>
        /// 初始化本页面的某些界面分件的资源
        /// </summary>
        private void InitializeInterface()
        {
            // Cleared first because Page_Load runs on postbacks too; without this each request
            // would append another copy of the seven entries.
            this.KDDropDownListState.Items.Clear();
            // The first entry has a blank label and an empty value, ahead of the six states.
            this.KDDropDownListState.Items.Add(" ", "");
            // Each state shows its localized name and carries a dotted state code as its value,
            // for example WfStatusRunning with the value open.running; the open states come first
            // and the closed ones after them.
            this.KDDropDownListState.Items.Add(WfStatusNot_started, "open.not_running.not_started");
            this.KDDropDownListState.Items.Add(WfStatusSuspended, "open.not_running.suspended");
            this.KDDropDownListState.Items.Add(WfStatusRunning, "open.running");
            this.KDDropDownListState.Items.Add(WfStatusCompleted, "closed.completed");
            this.KDDropDownListState.Items.Add(WfStatusTerminated, "closed.terminated");
            this.KDDropDownListState.Items.Add(WfStatusAborted, "closed.aborted");
        }
        private void GetTransferParameter()
        {
            
        }
        #endregion
	}
}
