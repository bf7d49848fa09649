/*
 * A month-selection page that gives its buttons, prompt and twelve month labels localized text
 * during initialization, then looks up its title text when the page loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
    public class WfSelectMonth : KDBasePage
    {
        protected KDErpButton KDBtnCancel;
        protected Label lblTitle;
        protected Label lblMon1;
        protected Label lblMon2;
        protected Label lblMon3;
        protected Label lblMon4;
        protected Label lblMon5;
        protected Label lblMon6;
        protected Label lblMon7;
        protected Label lblMon8;
        protected Label lblMon9;
        protected Label lblMon10;
        protected Label lblMon11;
        protected Label lblMon12;
        protected KDErpButton KDBtnOk;

        /// <summary>
        /// Stays empty until Page_Load replaces it with the localized title text.
        /// </summary>
        protected string title = "";
		
		private void Page_Load(object sender, EventArgs e)
        {
			base.PrepareResources(typeof(WfSelectMonth), true);
			title = HRResource.GetResource("选择月份", "009001024939");
            
		}
		
        protected override void OnInit(EventArgs e)
        {
            // Runs before base.OnInit so the Load handler is attached before Load fires; without
            // this call Page_Load would never run.
            InitializeComponent();
            base.OnInit(e);
        }
		
        //将Load事件相关联
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
			
			this.KDBtnCancel.Text = HRResource.GetResource("取消", "009001024344");
            this.KDBtnOk.Text = HRResource.GetResource("确定", "009001024343");
			
            lblTitle.Text=HRResource.GetResource("请选择调度该任务的月份:", "009001025193");
            lblMon1.Text=HRResource.GetResource("一月", "009001025194");
            lblMon2.Text=HRResource.GetResource("二月", "009001025195");
            lblMon3.Text=HRResource.GetResource("三月", "009001025196");
            lblMon4.Text = HRResource.GetResource("四月", "009001025197");
            lblMon5.Text = HRResource.GetResource("五月", "009001025198");
            lblMon6.Text = HRResource.GetResource("六月", "009001025199");
            lblMon7.Text = HRResource.GetResource("七月", "009001025200");
            lblMon8.Text = HRResource.GetResource("八月", "009001025201");
            lblMon9.Text = HRResource.GetResource("九月", "009001025202");
            lblMon10.Text = HRResource.GetResource("十月", "009001025203");
            lblMon11.Text = HRResource.GetResource("十一月", "009001025204");
            lblMon12.Text = HRResource.GetResource("十二月", "009001025205");
        }
		
    }
}
