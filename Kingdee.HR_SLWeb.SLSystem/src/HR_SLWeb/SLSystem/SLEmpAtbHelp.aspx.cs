/*
 * Shows a help page whose only server logic loads localized resources and captions the close
 * button; OnInit runs InitializeComponent before base.OnInit, so the caption is set and Page_Load
 * is wired before the Load event fires.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HR_SLWeb.SLSystem
{
	public class SLEmpAtbHelp : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SLEmpAtbHelp));
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            btn_close.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009024037327");
        }
		#endregion
	}
}
