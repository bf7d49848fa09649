/*
 * Emails an employee's work plan for one period to that employee's recipients when lbsend is
 * clicked. The click handler reads senderId and beginTime from the request and requires the sender
 * to be among the current employee's underlings. It then finds the plan record for beginTime plus
 * a second record from GetClosestForwardRecord, and builds an HTML title and body from them. One
 * email goes to each recipient row, and the outcome is stored in Status. Page_Load only copies a
 * savesuccess query value into SaveSuccess.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// 已拟计划列表 		SendEmailList
	/// </summary>
	public class SendEmailList : KDBasePage
	{
		protected System.Web.UI.WebControls.LinkButton lbsend;
		/// <summary>
		/// Text flag kept in ViewState, "false" until the savesuccess query value sets it;
		/// lbsend_Click resets it to "false" once its input checks pass.
		/// </summary>
		protected string SaveSuccess
		{
			get
			{
				if (this.ViewState["SaveSuccess"] != null)
					return  this.ViewState["SaveSuccess"].ToString();
				else
					return "false";
			}
			set
			{
				this.ViewState["SaveSuccess"] = value;
			}
		}
		/// <summary>
		/// Reads "load" until a send attempt sets "failure", "noRecord", "norows" or "successful".
		/// </summary>
		protected string Status
		{
			get
			{
				if (this.ViewState["Status"] != null)
				{
					return  this.ViewState["Status"].ToString();
				}
				else
				{
					return "load";
				}
			}
			set
			{
				this.ViewState["Status"] = value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			//PrepareResources中包括了LoadResource和删除客户端下Use代码两个语句块
			#region PrepareResources
			this.PrepareResources(typeof(SendEmailList));
			#endregion

			if (!this.IsPostBack)
			{
				// Only a non-empty value replaces the default.
				if((Request["savesuccess"] != null) && (Request["savesuccess"] != string.Empty))
				{
				SaveSuccess = Request["savesuccess"];
			}
			}
		}
		#region < Web 窗体设计器生成的代码 >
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
			this.lbsend.Click += new System.EventHandler(this.lbsend_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Each early exit sets Status and sends nothing; the order is sender check, subordinate
		/// check, time check, record lookup, then recipients.
		/// </summary>
		private void lbsend_Click(object sender, System.EventArgs e)
		{
			string senderId;
			if (Request["senderId"] != null && Request["senderId"] != string.Empty)
				senderId = Request["senderId"];
			else
			{
				Status = "failure";
				return;
			}
			//所发的须是当前职员下属的计划（计划页职员列表中的人）
			Employee currentEmployee = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee;
			// new Guid throws if senderId is not a Guid string; the row filter compares EM_ID with
			// that Guid's string form.
			if (currentEmployee == null || ProcessManager.GetUnderling(currentEmployee).Select("EM_ID = '" + new Guid(senderId) + "'").Length == 0)
			{
				Status = "failure";
				return;
			}
			DateTime beginTime;
			// DateTime.Parse reads the text with the server's current culture.
			if (Request["beginTime"] != null && Request["beginTime"] != string.Empty)
				beginTime = DateTime.Parse(Request["beginTime"]);
			else
			{
				Status = "failure";
				return;
			}
			// Reset only after the sender and time checks have passed.
			SaveSuccess = "false";
			
			Guid mesuseId, recipientsId;
			string title, strBody;
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee mesuser = Employee.GetEmployee(new Guid(senderId));
			mesuseId = mesuser.userID;
			// 为发件人初始化 ProcessManager
			ProcessManager processManager = new ProcessManager();
            // Initialised with the sender rather than the current user, so both record lookups
            // search the sender's plans.
            processManager.Initial(mesuser,mesuser.User);
			
			// 根据传入的时间找到对应的上一个记录
			ProcessRecord record = processManager.FindRecord(beginTime);

			//获取老的已生成计划
			ProcessRecord oldrecord = processManager.GetClosestForwardRecord(beginTime);
			
			// A missing second record is allowed and only changes the body layout; a missing main
			// record stops the send.
			if (record == null)
			{
				Status = "noRecord";
				return;
			}
			
			// 生成email(标题和内容)
			title = mesuser.Name + "[" + record.StartTime.Replace("-", ".") + "--" + record.StopTime.Replace("-", ".") + "]工作计划";
			
            // The title puts the period between the name and the fixed suffix, with dashes in the
            // times turned into dots. Without a second record, the body is the title plus the
            // plan, each line break becoming an indented <br>. With one, a divider follows, then
            // that record's plan and Report under headings built from its period.
            if (oldrecord == null)
            {
                
                    strBody = "<div align='center' style='FONT-WEIGHT: bold; FONT-SIZE: 20px'>" + title +
                                  "</div><br>&nbsp;&nbsp;" +
                                  record.TaskContent.Replace("\r\n", "<br>&nbsp;&nbsp;");
                
            }
            else
            {
                string oldtitle = "[" + oldrecord.StartTime.Replace("-", ".") + "--" + oldrecord.StopTime.Replace("-", ".") + "]";
                strBody = "<div align='center' style='FONT-WEIGHT: bold; FONT-SIZE: 20px'>" + title + "</div><br>" +
                     record.TaskContent.Replace("\r\n", "<br>") +
                     "<br>-----------------------------------------------------------------------<br>" +
                     "<div style='FONT-WEIGHT: bold; '>" + oldtitle + HRResource.GetResource("工作计划：","009036040097") + "</div>" + oldrecord.TaskContent.Replace("\r\n", "<br>") +
                     "<br><br><div style='FONT-WEIGHT: bold; '>" + oldtitle + HRResource.GetResource("实际完成情况：","009036040098") + "</div>" + oldrecord.Report.Replace("\r\n", "<br>");
            }	

			// 获得收信人
            ProcessManageRecipients _prm = new ProcessManageRecipients(new Guid(senderId));
			DataTable recipientsTable = _prm.GetRecipientsIds();

			// Runs before the empty-recipient check, so it is called even when nothing is sent.
			Message.InitMessage();
			if (recipientsTable.Rows.Count <= 0)
			{
				Status = "norows";
				return;
			}

			// 批量发信
			bool sendFailed = false;
			// A failed send is noted and the loop goes on, so the other recipients still get the
			// email; a single failure makes Status "failure".
			for (int i = 0; i < recipientsTable.Rows.Count; i++)
			{
				recipientsId = new Guid(recipientsTable.Rows[i]["UserId"].ToString());
				
				SynSendToEmailTask email = new SynSendToEmailTask(mesuseId, recipientsId, title, strBody);
				try
				{
					email.SendEmail();
				}
				catch (Exception)
				{
					sendFailed = true;
				}
			}
			Status = sendFailed ? "failure" : "successful";
		}
	}
}
