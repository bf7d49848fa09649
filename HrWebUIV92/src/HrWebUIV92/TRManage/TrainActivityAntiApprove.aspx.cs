/*
 * Dialog code-behind that reverses the approval of one training activity. First load copies
 * ActivityID from the request into a hidden field and fills in the current user's employee as
 * anti-approver, with today's date. OK runs DoAntiAudit through RunInTransaction. DoAntiAudit
 * replaces any earlier anti-approval record for the activity, removes dependent records according
 * to the activity's run status, and then sets that status to 6. On success the page emits a script
 * that sets a return value and closes the window; on failure it shows a warning block with the
 * exception message.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 反审核
	/// </summary>
	public class TrainActivityAntiApprove : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;

		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAntiApproverID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAntiApproverDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityName;
		/// <summary>
		/// Receives the client script written after a successful anti-approval; it stays empty
		/// otherwise.
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(TrainActivityAntiApprove));		
            btnOk.Text = HRResource.GetResource("确定", "009039044261");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");
			if(!IsPostBack)
			{
				// Without ActivityID the hidden field stays empty. On OK, the Guid parse in
				// DoAntiAudit then throws, and btnOk_Clicked reports it as a failure.
				if(Request["ActivityID"] != null)
				{
					hdActivityID.Value = Request["ActivityID"];
					TrainActivity objActivity = new TrainActivity(new Guid(hdActivityID.Value));
					hdActivityName.Value = objActivity.Name;
				}
				// The user's Owner is dereferenced directly, so the logged-in user must be linked
				// to an employee.
				User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
				Employee employee = user.Owner;
				hdAntiApproverID.Value = employee.ID.ToString();
				txtName.Text = employee.Name;
				hdAntiApproverDate.Value = DateTime.Now.ToShortDateString();
			}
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
			this.btnOk.Click += new System.EventHandler(this.btnOk_Clicked);
		}
		#endregion

		private void btnOk_Clicked(object sender, System.EventArgs e)
		{
			try
			{
				// Run invokes DoAntiAudit. The success script is written only if Run returns
				// without throwing; any exception goes to the catch below.
				RunInTransaction transaction = new RunInTransaction();
				RunInTransactionDelegate method = new RunInTransactionDelegate(DoAntiAudit);
				transaction.Run(method);
				ltscript.Text = "pageReturnValue = true;alert('" + HRResource.GetResource("反审核成功！", "009039044995") + "');window.close();";
			}
			catch(Exception ex)
			{
				// A fresh GUID as the registration key keeps each warning block distinct.
				this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",HRResource.GetResource("反审核失败！","009039044996"),ex.Message));
			}
		}

		/// <summary>
		/// 反审核
		/// </summary>
		private void DoAntiAudit()
		{
			// Deleting the activity's existing record before saving the new one leaves this page
			// with one anti-approval record per activity.
			Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainActivityAntiApprove.DeleteByActivityID(new Guid(hdActivityID.Value));
			Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainActivityAntiApprove antiApprove = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainActivityAntiApprove();
			antiApprove.ID = System.Guid.NewGuid();
			// The approver is looked up again from the current user rather than read back from
			// hdAntiApproverID.
			antiApprove.AntiApproverID = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner.ID;
			// The date comes from the hidden field filled on first load and is parsed in the
			// server culture.
			antiApprove.AntiApproveDate = DateTime.Parse(hdAntiApproverDate.Value);
			antiApprove.Reason = txtReason.Text;
			antiApprove.TrainActivityID = new Guid(hdActivityID.Value);
			antiApprove.Save();
			Guid activityID = new Guid(hdActivityID.Value);
			TrainActivity theActivity = new TrainActivity(activityID);
			// Run status 2 only removes the employee training notes. Statuses 4 and 5 also undo
			// the execute status of the plan classes the activity refers to. Any other status goes
			// straight to 6.
			if (theActivity.RunStatus == 2)
			{
				EmpTrainNote.DeleteEmpTrainNoteByActivityID(activityID);
			}
			if (theActivity.RunStatus == 4 || theActivity.RunStatus == 5)
			{
				EmpTrainNote.DeleteEmpTrainNoteByActivityID(activityID);
				string ids = TrainActivity.GetRefPlanClassIds(hdActivityID.Value);
				TrainPlanClass.UndoUpdateExecuteStatus(ids);
			}
			// Status 6 is written after the clean-up, whatever the earlier status was.
			theActivity.RunStatus = 6;
			theActivity.Save();
		}
	}
}
