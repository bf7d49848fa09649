/*
 * Edits one critical incident, identified by the `selectedID` query value. The first request loads
 * the incident's employee, date, content, type and score into the form, and wraps the load in a
 * log entry. The update button reloads the incident by id and saves the edited content, type and
 * score. It then emits a client script that shows a message and closes the window. Empty content
 * is refused with an alert before anything is saved.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.WeBFrameWork.Utility;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.HR.Base.Bean;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// 关键事件编辑
	/// </summary>
	public class UpdateCriticalIncident : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_update;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close;
		protected System.Web.UI.WebControls.Label employeeName;
		protected System.Web.UI.WebControls.Label timeGenerated;
		protected System.Web.UI.WebControls.TextBox txt_Content;
		protected System.Web.UI.WebControls.TextBox txt_Type;
		protected System.Web.UI.WebControls.TextBox txt_Score;
		protected System.Web.UI.WebControls.LinkButton lbUpdate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden employeeID;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Kept in ViewState and read as an empty string when no value is stored.
		/// </summary>
		protected string SelectedID
		{
			get { return (string)ViewState["SelectedId"] == null ? "" : ViewState["SelectedId"].ToString(); }
			set { ViewState["SelectedId"] = value; }
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(UpdateCriticalIncident));
            string employeeId = Request.QueryString["employeeID"];
            // Reassigned from the query string on every request, so postbacks act on the id in the
            // URL.
            SelectedID = Request.QueryString["selectedID"];
			if(!IsPostBack)
			{

                // `LogStart` and `LogEnd` bracket the load, which is recorded as `OperateLog_Get`.
                int logId = SystemManager.K3Log.LogStart(this); 
                
                CriticalIncident cr = new CriticalIncident(new Guid(SelectedID));
				// The incident id is also stored in `Session["id"]`.
				Session["id"] = SelectedID;
				if (cr != null)
				{	
					employeeName.Text = cr.Employee.Name;
					timeGenerated.Text = cr.TimeGenerated.ToShortDateString();
					txt_Content.Text = cr.Content;
					txt_Type.Text = cr.Type;
					txt_Score.Text = cr.Score;				
				}
                SystemManager.K3Log.LogEnd(logId, LogType.OperateLog_Get);
			}
			// The hidden employee field is refreshed from the query string on every request.
			this.employeeID.Value  = employeeId;
		}

		/// <summary>
		/// Refuses empty content with an alert and saves nothing. Otherwise it builds the incident
		/// from `SelectedID` and passes the three text boxes to `Update`. The literal then carries
		/// a success alert followed by `window.close()`.
		/// </summary>
		private void lbUpdate_Click(object sender, System.EventArgs e)
		{
			if(txt_Content.Text ==null ||txt_Content.Text =="") 
			{
				ltscript.Text = "alert('"+HRResource.GetResource(" 内容不可以为空，请重新输入！ ","009036039700")+"');";
				return;
			}		
			CriticalIncident cr = new CriticalIncident (new Guid(SelectedID));
			cr.Update(txt_Content.Text,txt_Type.Text,txt_Score.Text);		
			ltscript.Text = "alert('"+HRResource.GetResource("修改成功！","009036040175")+"'); window.close();";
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
			this.lbUpdate.Click += new System.EventHandler(this.lbUpdate_Click);
			btn_update.Text = HRResource.GetResource("确定","009036039732");
			btn_close.Text = HRResource.GetResource("取消","009036039579");
		}
		#endregion
	}
}
