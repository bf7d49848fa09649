/*
 * On postback, reads a process id from a hidden field, fetches that process's definition XML and
 * writes it into another hidden field. flag is set to true only after a successful fetch. On
 * failure the error goes to ShowException and flag keeps its default false.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Base.Workflow;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	public class WfProcGetParaList : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtProcDefXml;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtProcId;
        protected bool flag;
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(WfProcGetParaList), true);
            // The id is read on every request but is only used on postback.
            string procID = this.txtProcId.Value.ToString();
            if (IsPostBack)
            {
                Process proc = new Process();
                try
                {
                    string procDefXml = proc.GetProcDefXml(this.ConnectionInfo ,procID);
                    this.txtProcDefXml.Value = procDefXml;
                    flag =true;
                }
                catch (Exception ex)
                {
                    this.ShowException(ex);
                }
            }
		}


		protected override void OnInit(EventArgs e)
		{		
			InitializeComponent();
			base.OnInit(e);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
