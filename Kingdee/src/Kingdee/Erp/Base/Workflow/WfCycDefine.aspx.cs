/*
 * Builds the localized form for defining a recurring schedule: a time unit, a start time, an
 * execution day or week, and a scheduling mode. InitializeComponent runs from OnInit on every
 * request. It sets the texts of the buttons and labels and fills three drop-down lists, each from
 * a display string and a value string that are both separated by |. Page_Load prepares resources
 * and fills the error message and titles only on the first request. The string fields are
 * protected, so the page's markup can read them.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;

using Base.Workflow.Model;
using Base.Workflow.WfAdapter;
using Base.Workflow.Common;

using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common.Configuration;

using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;


namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 周期定义
	/// </summary>
	public class WfCycDefine : KDBasePage
	{
	    /// <summary>
	    /// Filled with four entries whose values are day, week, month and onetime.
	    /// </summary>
	    protected KDDropDownList TimeUnit;
		protected ERP.Web.UI.WebControls.KDUpDown KDUpDownDay;
		protected ERP.Web.UI.WebControls.KDErpButton KDBtnSelectMonth;
        protected ERP.Web.UI.WebControls.KDTextBox KDTextStartTime;
        protected ERP.Web.UI.WebControls.KDErpButton KDBtnOk;
        protected ERP.Web.UI.WebControls.KDErpButton KDBtnCancel;
        protected ERP.Web.UI.WebControls.KDDatePicker KDDateStart;
        protected ERP.Web.UI.WebControls.KDUpDown KDUpdownExecuteDay;
		/// <summary>
		/// Filled with five entries, all and then first to fourth, with the values 0 to 4.
		/// </summary>
		protected ERP.Web.UI.WebControls.KDDropDownList KDDropListWeekNo;
		/// <summary>
		/// Filled with Monday to Sunday, valued 1 to 7 in that order.
		/// </summary>
		protected ERP.Web.UI.WebControls.KDDropDownList KDDropListDayOfWeek;
		protected ERP.Web.UI.WebControls.KDUpDown kdupdownWeek;
        /// <summary>
        /// 星期二 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek2;
        /// <summary>
        /// 星期三 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek3;
        /// <summary>
        /// 星期四 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek4;
        /// <summary>
        /// 星期五 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek5;
        /// <summary>
        /// 星期六 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek6;
        /// <summary>
        /// 星期日 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek7;
        /// <summary>
        /// 星期一 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek1;
        /// <summary>
        ///  计划任务: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblPlan;
        /// <summary>
        ///  开始时间: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblStartTime;
        /// <summary>
        ///  自动调度: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAutoWork;
        /// <summary>
        ///  即时调度: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblHandWork;
        /// <summary>
        /// 这个月的 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExeDay;
        /// <summary>
        /// 这个月的2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExeWeek;
        /// <summary>
        ///  号2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblDay;
        /// <summary>
        ///执行日期: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExecuteDay;
        /// <summary>
        /// 执行日期:2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExecuteDay1;
        /// <summary>
        /// 执行日期: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExecuteDay2;
        /// <summary>
        /// 执行周期: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExeCyc1;
        /// <summary>
        /// 执行周期: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExeCyc2;
        /// <summary>
        /// 天2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblDay1;
        /// <summary>
        /// 周2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblWeek;
        /// <summary>
        /// 调度方式: 2007-10-20
        /// </summary>
        protected System.Web.UI.WebControls.Label lblUserType;
        protected ERP.Web.UI.WebControls.KDButton KDBtnAdvance;
        /// <summary>
        /// 开始时间
        /// </summary>
        protected string startTime = "";

        protected string plan = "";
        /// <summary>
        /// 自动调度
        /// </summary>
        protected string autoWork = "";
        /// <summary>
        /// 即时调度
        /// </summary>
        protected string handWork = "";
        /// <summary>
        /// 调度方式
        /// </summary>
        protected string userType = "";

        /// <summary>
        /// Message about the start-time format, for example 20:40 meaning 20 hours 40 minutes; it
        /// is set only on the first request and stays empty on postbacks.
        /// </summary>
        protected string errorMsg1 = "";
        /// <summary>
        /// Does nothing; the controls are set up in OnInit.
        /// </summary>
        public WfCycDefine()
        {}

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources and the three message strings are set only when the page is not posting
            // back, so on a postback errorMsg1, _sMsgTitle and _title keep their empty defaults.
            if (!IsPostBack)
            {
                // The GetResource calls in InitializeComponent have already run during OnInit,
                // before this call.
                base.PrepareResources(typeof (WfCycDefine), true);
                errorMsg1 = HRResource.GetResource("开始时间错误,请重新输入!正确格式示例 20:40 (表示20点40分).", "009001024959");
                _sMsgTitle = HRResource.GetResource("周期定义", "009001024958");
                _title = HRResource.GetResource("周期调度", "009001024960");
            }
        }

        private void BoundData()
        {}

        /// <summary>
        /// Message title and page title, assigned in Page_Load on the first request only.
        /// </summary>
        protected string _sMsgTitle = "";
        protected string _title = "";

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler is attached and the
        /// control texts and list items are set on every request, including postbacks.
        /// </summary>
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
            KDBtnSelectMonth.Text = HRResource.GetResource("选择月份", "009001024939");
            KDBtnOk.Text = HRResource.GetResource("确定", "009001024343");
            KDBtnCancel.Text = HRResource.GetResource("取消", "009001024344");
            this.lblWeek2.Text = HRResource.GetResource("星期二", "009001024946");
            this.lblWeek3.Text = HRResource.GetResource("星期三", "009001024947");
            this.lblWeek4.Text = HRResource.GetResource("星期四", "009001024948");
            this.lblWeek5.Text = HRResource.GetResource("星期五", "009001024949");
            this.lblWeek6.Text = HRResource.GetResource("星期六", "009001024950");
            this.lblWeek7.Text = HRResource.GetResource("星期日", "009001024951");
            this.lblWeek1.Text = HRResource.GetResource("星期一", "009001024945");
            this.lblPlan.Text = HRResource.GetResource("计划任务:", "009001024944");
            this.lblStartTime.Text = HRResource.GetResource("开始时间:", "009001024943");
            this.lblAutoWork.Text = HRResource.GetResource("自动调度", "009001024942");
            this.lblHandWork.Text = HRResource.GetResource("即时调度", "009001024941");
            this.lblExeDay.Text = HRResource.GetResource("这个月的", "009001024952");
            this.lblExeWeek.Text = HRResource.GetResource("这个月的", "009001024952");
            this.lblDay.Text = HRResource.GetResource("号", "009001024953");
            this.lblExecuteDay.Text = HRResource.GetResource("执行日期:", "009001024954");
            this.lblExecuteDay1.Text = HRResource.GetResource("执行日期:", "009001024954");
            this.lblExecuteDay2.Text = HRResource.GetResource("执行日期:", "009001024954");
            this.lblExeCyc1.Text = HRResource.GetResource("执行周期:", "009001024955");
            this.lblExeCyc2.Text = HRResource.GetResource("执行周期:", "009001024955");
            this.lblDay1.Text = HRResource.GetResource("天", "009001024956");
            this.lblWeek.Text = HRResource.GetResource("周", "009001024957");
            this.lblUserType.Text = HRResource.GetResource("调度方式:", "009001024940");
            InitKDDropDownList(TimeUnit, HRResource.GetResource("天|周|月|一次性", "009001024933"),
                HRResource.GetResource("day|week|month|onetime", "009001024934"));
            InitKDDropDownList(KDDropListWeekNo, HRResource.GetResource("所有|第一个|第二个|第三个|第四个", "009001024935"),
                HRResource.GetResource("0|1|2|3|4", "009001024936"));
            InitKDDropDownList(KDDropListDayOfWeek,
                HRResource.GetResource("星期一|星期二|星期三|星期四|星期五|星期六|星期日", "009001024937"),
                HRResource.GetResource("1|2|3|4|5|6|7", "009001024938"));
        }
		#endregion
	}
}
