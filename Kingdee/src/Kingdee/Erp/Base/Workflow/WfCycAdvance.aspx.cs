/*
 * Localizes the shared workflow "advanced" recurrence dialog, which has start and end dates, a
 * repeat interval in minutes or hours, hour and minute fields, and a repeat count. Control
 * captions are set in InitializeComponent during OnInit. The validation message and titles are set
 * in Page_Load on every request and exposed to the markup through protected fields. No input is
 * read or processed in this class.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 功能：高级(工作流共用)
    /// </summary>
    public class WfCycAdvance : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker DataStart;
        protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker DataEnd;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown UpDownGap;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList DropDownUnit;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDBtnCancel;
        protected Label lblStartDate;
        protected Label lblMin;
        protected Label lblHour;
        protected Label lblHou;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown KDUpDownFromHour;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown KDUpDownToMinute;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown KDUpDownLastHour;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown KDUpDownLastMinute;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown KDUpDownCount;
        protected Label lblEndTime;
        protected Label lblRepeatTask;
        protected Label lblUntil;
        protected Label lblLast;
        protected Label lblExecute;
        protected Label lblMin1;
        protected Label lblCount;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDBtnOk;
        protected Label lblEvery;
        /// <summary>
        /// This is the text shown when the end date is not after the start date; the class holds
        /// only the text and makes no comparison itself.
        /// </summary>
        protected string errMessage1 = "";

        //标题信息
        protected string _sMsgTitle = "";
        protected string _title = "";

        public WfCycAdvance()
        {
        }

        /// <summary>
        /// This runs on every request, postbacks included, so the messages and titles are always
        /// filled in.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //国际化
            this.PrepareResources(typeof(WfCycAdvance), true);
            this.errMessage1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期应大于开始日期,请重新输入!", "009001024929");
            this._sMsgTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级", "009001024930");
            this._title = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级选项", "009001024931");

        }

        //初始化,设置国际化场景
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so the captions and the Load handler are in place
            // before base.OnInit.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.KDBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009001024344");
            this.KDBtnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009001024343");
            this.lblStartDate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期:", "009001024917");
            this.lblMin.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("分", "009001024918");
            this.lblHour.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("时", "009001024919");
            this.lblHou.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("点", "009001024922");
            this.lblEndTime.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期:", "009001024923");
            this.lblRepeatTask.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("重复任务", "009001024924");
            this.lblUntil.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("直到:", "009001024925");
            this.lblLast.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("持续:", "009001024926");
            this.lblExecute.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("执行:", "009001024927");
            this.lblMin1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("分", "009001024918");
            this.lblCount.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("次", "009001024928");
            this.lblEvery.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("每", "009001024932");
            this.InitKDDropDownList(DropDownUnit,
                   Kingdee.ERP.HRMS.Common.HRResource.GetResource("分钟|小时", "009001024915"),
                   Kingdee.ERP.HRMS.Common.HRResource.GetResource("minute|hour", "009001024916"));
        }
    }
}
