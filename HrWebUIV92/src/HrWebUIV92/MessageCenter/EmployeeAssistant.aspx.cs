using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Message = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message;

namespace HrWebUIV92.MessageCenter
{
	/// <summary>
	/// 员工助理（我的工作台）：消息中心页面（树中没有这一页，按其调用者写成：考勤申请框架返回到这里，
	/// 我的培训的页面带 from=empassistant，消息的地址由各模块写入 MS_Message.UrlPath）。
	/// list=task 当前用户的待办（status=0）、已办（status=1），list=message 通知（未读 0、已读 1），
	/// list=proxy 代理人所代理的待办、已办；msgid 打开一条通知并置为已读。
	/// 待办打开其地址并带上 msgid，由打开的表单在处理后置为已处理。
	/// 另列员工自助的页面：我的培训、考勤申请（当前职员有流程的考勤业务）、我的考勤记录。
	/// </summary>
	public class EmployeeAssistant : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Literal ltCount;
		protected PlaceHolder phProxy;
		protected Repeater rptList;
		protected Literal ltNotice;
		protected Repeater rptLinks;

		/// <summary>
		/// 考勤申请的业务类型及其业务ID（同 ATSSubjectInfo.IsExistSubject）、名称（同 WfATSSubjectFrame 的标题）
		/// </summary>
		private static readonly string[][] AtsServices = new string[][]
		{
			new string[] { "1", "51B0029C-391B-43C1-BAB9-141BA9EA9DB9", "考勤职员假期申请审批", "009019033447" },
			new string[] { "2", "29C816CC-658A-4E89-B19D-2B212FA7280D", "考勤职员出差申请审批", "009019033448" },
			new string[] { "3", "EFBC1D1D-8B93-494F-8D29-354D885996BC", "考勤职员加班申请审批", "009019033453" },
			new string[] { "4", "D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F", "考勤职员补签卡申请审批", "009019056341" }
		};

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(EmployeeAssistant));
			this.MyBanner1.text = "我的工作台";	//推断：培训信息公告发布到（我的工作台）-（我的培训），我的培训的页面带 from=empassistant
			Guid userId = new Guid(this.UserID);
			Employee employee = this.CurrentEmployee;

			if (Request["msgid"] != null && Request["msgid"] != "")
			{
				ShowNotice(new Guid(Request["msgid"]));
			}
			else
			{
				string list = Request["list"] == null ? "task" : Request["list"];
				int status = Request["status"] == "1" ? 1 : 0;
				DataTable dt;
				if (list == "message")
				{
					//HR 系统的通知（推断：登录页以 LoginSystemEnum.HRMS 登录；自助平台的通知另列）
					dt = Message.GetMessage(userId, status, LoginSystemEnum.HRMS);
					dt.Columns.Add("Link");
					foreach (DataRow row in dt.Rows)
					{
						row["Link"] = "EmployeeAssistant.aspx?msgid=" + row["ID"].ToString();
					}
				}
				else
				{
					dt = list == "proxy" && employee != null ? Message.GetTask(Message.GetProxyTaskQuery(employee.ID, status))
						: Message.GetTask(userId, status);
					dt.Columns.Add("Link");
					foreach (DataRow row in dt.Rows)
					{
						row["Link"] = TaskUrl(row["IDAndUrl"].ToString());
					}
				}
				if (!dt.Columns.Contains("Principal"))
				{
					dt.Columns.Add("Principal");
				}
				rptList.DataSource = dt;
				rptList.DataBind();
			}

			ltCount.Text = "待办 " + Message.GetTaskNums(userId, (int)DenyDealStatus.NotDeal)
				+ "，未读通知 " + Message.GetMessageNums(userId, (int)ReadStatus.NotRead, LoginSystemEnum.HRMS);
			//代理人：有所代理的待办、已办时列出
			phProxy.Visible = employee != null && Message.GetProxyTaskNums(employee.ID, (int)DenyDealStatus.All) > 0;
			rptLinks.DataSource = CreateLinkSource(employee);
			rptLinks.DataBind();
		}

		/// <summary>
		/// 显示一条通知并置为已读
		/// </summary>
		private void ShowNotice(Guid msgId)
		{
			foreach (Message msg in Message.GetMessage(msgId))
			{
				ltNotice.Text = "<h3>" + HttpUtility.HtmlEncode(msg.Subject) + "</h3><p>" + HttpUtility.HtmlEncode(msg.Name)
					+ " " + msg.RecDate.ToString("yyyy-MM-dd HH:mm") + "</p><div>" + msg.Body + "</div>";
				Message.UpdateReadStatus(msgId);
			}
		}

		/// <summary>
		/// 待办的地址（IDAndUrl 为“消息ID|地址”）：各模块写的地址相对于一级目录（../Appraisal/…），
		/// 工作流写的相对于站点根目录（workflow/multiapprove/…、MessageCenter/WorkflowForm.aspx…），
		/// 后者在本页（MessageCenter/）前加 ../（推断）；带上 msgid，表单以它把待办置为已处理。没有地址时为空串。
		/// </summary>
		private static string TaskUrl(string idAndUrl)
		{
			int index = idAndUrl.IndexOf('|');
			string url = index < 0 ? "" : idAndUrl.Substring(index + 1);
			if (url == "")
			{
				return "";
			}
			if (!url.StartsWith("../") && !url.StartsWith("/") && url.IndexOf("://") < 0)
			{
				url = "../" + url;
			}
			return url + (url.IndexOf('?') < 0 ? "?" : "&") + "msgid=" + idAndUrl.Substring(0, index).Trim();
		}

		/// <summary>
		/// 员工自助的页面：我的培训；当前职员有流程的考勤业务的申请（WfATSSubjectFrame，返回到本页）；
		/// 我的考勤记录（考勤通知所说的〔我的工作台〕－〔我的档案〕－〔考勤汇报〕）
		/// </summary>
		private DataTable CreateLinkSource(Employee employee)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Name");
			table.Columns.Add("UrlPath");
			table.Rows.Add(HRResource.GetResource("我的培训", "009039044596"), "../TRManage/MyTrainMain.aspx");
			if (employee == null)
			{
				return table;
			}
			string positionId = employee.PrimaryPosition == null ? "" : employee.PrimaryPosition.ID.ToString();
			foreach (string[] service in AtsServices)
			{
				string processId = Kingdee.Erp.Base.Workflow.ProcessManage.CheckProcess(service[1], employee);
				if (processId != null)
				{
					table.Rows.Add(HRResource.GetResource(service[2], service[3]), "../ATSFlows/WfATSSubjectFrame.aspx?serviceType=" + service[0]
						+ "&rankcode=&ProcessID=" + processId + "&PositionID=" + positionId);
				}
			}
			string emId = employee.ID.ToString();
			table.Rows.Add(HRResource.GetResource("我的考勤汇总记录", "009019033245"), "../ATSManage/AttendanceCollectRecord.aspx?EM_ID=" + emId);
			table.Rows.Add(HRResource.GetResource("我的考勤明细记录", "009019033249"), "../ATSManage/AttendanceDetailRecord.aspx");
			table.Rows.Add(HRResource.GetResource("我的假期明细记录", "009019033314"), "../ATSManage/HolidayDetailRecord.aspx?EM_ID=" + emId);
			table.Rows.Add(HRResource.GetResource("我的排班明细记录", "009019033341"), "../ATSManage/RosterDetailRecord.aspx?EM_ID=" + emId);
			table.Rows.Add(HRResource.GetResource("我的调休额度记录", "009019056400"), "../ATSManage/GalrovoHolidayLimitRecord.aspx?EM_ID=" + emId);
			return table;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
