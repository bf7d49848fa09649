/*
 * Lists the performers of an executing appraisal period whose target appraisal is not finished,
 * and sends them reminders. On first load the page reads the SMS profile switch and localizes the
 * grid headers. It then fills the solution list, fills the period list from the selected solution,
 * and binds the grid. Changing the solution refills the periods before rebinding, while changing
 * the period only rebinds. The grid pulls its rows through GetDataSource, which depends on the
 * selected period. Sending parses the client-selected rows from a hidden field, hands them with
 * the check-box options to AppraiseNotFinishManager, and sends either a message or an SMS
 * depending on the send-type field.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SendMsgForAppraiseNotFinish 的摘要说明。
	/// </summary>
	public class SendMsgForAppraiseNotFinish : KDBasePage
	{
		protected DropDownList ddlSolution;
		
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbSend;
		protected System.Web.UI.WebControls.Literal ltscript;
		
		protected System.Web.UI.WebControls.CheckBox chkChecked;
		protected System.Web.UI.WebControls.CheckBox chkObjectSender;
		protected System.Web.UI.WebControls.CheckBox chkSendPerson;

		/// <summary>
		/// Recipient employee ids; they are passed to the manager only when chkSendPerson is
		/// checked.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRecipientId;
		/// <summary>
		/// Holds the selected rows as 'PerformerUserId|ActorUserId' entries joined by commas, which
		/// getSelectedList parses.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedId;
		/// <summary>
		/// The value '0' takes the message branch in lbSend_Click, and any other value takes the
		/// SMS branch.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSendType;
		protected System.Web.UI.WebControls.TextBox txtRecipient;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedDataSource;
		protected System.Web.UI.WebControls.Panel pnlVisible;

		/// <summary>
		/// Assigned on first load and carried in view state across postbacks. The getter casts
		/// without a null check, so it relies on that first-load assignment.
		/// </summary>
		protected bool IsSendSms
		{
			get { return (bool)this.ViewState["IsSendSms"]; }
			set { this.ViewState["IsSendSms"] = value; }
		}

		/// <summary>
		/// Returns an empty string until a value has been stored, so readers never get null.
		/// </summary>
		protected string RangesCode
		{
			get 
			{
				if (this.ViewState["RangesCode"] == null)
					return string.Empty;
				else
					return (string)this.ViewState["RangesCode"];
			}
			set 
			{
				this.ViewState["RangesCode"] = value;
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.ddlSolution.SelectedIndexChanged += new System.EventHandler(this.ddlSolution_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{        
			#region locRes
			base.PrepareResources(typeof (HrWebUIV92.Appraisal.SendMsgForAppraiseNotFinish));
			#endregion
			// Cleared on every request so an alert written by an earlier send is not shown again
			// on later postbacks.
			ltscript.Text = "";
			if (!this.IsPostBack)
			{
				this.IsSendSms = BaseInfo.IsSystemProfileSetTrue("SendSMSNotFinishTargetScore");

				((DataGrid)this.dgItemList).Columns[1].HeaderText = HRResource.GetResource("姓名","009036040054");
				((DataGrid)this.dgItemList).Columns[2].HeaderText = HRResource.GetResource("职位","009036039567");
				((DataGrid)this.dgItemList).Columns[3].HeaderText = HRResource.GetResource("所在组织单元","009036043530");
				((DataGrid)this.dgItemList).Columns[4].HeaderText = HRResource.GetResource("目标考核状态","009036043560");
				((DataGrid)this.dgItemList).Columns[5].HeaderText = HRResource.GetResource("当前流程处理者","009036043569");
				((DataGrid)this.dgItemList).Columns[6].HeaderText = HRResource.GetResource("职位","009036039567");
				((DataGrid)this.dgItemList).Columns[7].HeaderText = HRResource.GetResource("所在组织单元","009036043530");

				// These two row fields match the two columns that getSelectedList rebuilds from
				// hdSelectedId.
				dgItemList.RegisteRequireGenerateAttribute("PerformerUserId","PerformerUserId");
				dgItemList.RegisteRequireGenerateAttribute("ActorUserId","ActorUserId");

				// The permission code for the listed function id is kept in view state through
				// RangesCode.
				RangesCode = WebUtils.GetPermissionCode(new Guid[]{
							   new Guid("5dc8ad71-4a43-42d6-8e94-228960d937ef")//绩效考核工作中心授权功能
				});

				// Order matters here. The period list is built from the selected solution, and the
				// grid's data source reads the selected period, so both lists must be filled
				// before DataBind.
				Init_DDLSolution();

				Init_DDLPeriod();

				dgItemList.DataBind();
			}
		}

		protected void Init_DDLSolution()
		{
            string[] ranges = WebUtils.GetUserPermissionLayerRanges(new Guid("d0e064cf-7fa7-4c72-8af0-cc9f38b8a71f"));
			// With no granted ranges, this falls back to the code of the current employee's
			// company. With no company, it returns early, so the solution list stays empty and so
			// do the period list and the grid.
			if(ranges.Length == 0)
			{
				//用户没有授权，则选择该用户所依附的公司的所有考核方案
				Company c = WebUtils.CurrentEmployee.Company;
				if(c != null)
				{
					ranges = new string[]{((OrganizationalUnit)c).Code};
				}
				else
				{
					return;
				}
			}
			
			ArrayList solutionlist = Solution.GetSolutionList(ranges,0);
			foreach(Solution o in solutionlist)
			{
				// Only executing solutions are offered. Each item's value is the solution Id as a
				// string, which Init_DDLPeriod parses back into a Guid.
				if(o.Status == SolutionStatus.Executing)
				{
					ListItem li = new ListItem(o.Name,o.Id.ToString());
					ddlSolution.Items.Add(li);
				}
			}
		}

		protected void Init_DDLPeriod()
		{
			// Clearing first stops a new solution choice from appending to the previous solution's
			// periods. If no solution is selected or it cannot be loaded, the list stays empty.
			ddlPeriod.Items.Clear();
			if(ddlSolution.SelectedIndex >= 0)
			{
				Solution solution = Solution.GetSolution(new Guid(ddlSolution.SelectedItem.Value));
				if(solution == null)
				{
					return;
				}

				ArrayList list = solution.Periods;
				foreach(Period o in list)
				{
					if(o.Status == PeriodStatus.Executing)
					{
						// The item text shows the valid-from and valid-to dates in short date form
						// between localized brackets, and the value is the period Id.
						ListItem li = new ListItem(HRResource.GetResource("从[","009036039801") + o.ValidFrom.ToShortDateString() + HRResource.GetResource("]至[","009036042618") + o.ValidTo.ToShortDateString() + "]",o.Id.ToString());
						ddlPeriod.Items.Add(li);
					}
				}
			}
		}

		private void ddlSolution_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Init_DDLPeriod();
			this.dgItemList.DataBind();
		}

		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.dgItemList.DataBind();
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			// Runs whenever the grid binds, and keys each row by performer user id.
			KDGrid ds = (KDGrid)sender;
			ds.DataSource = GetDatasource();
			ds.DataKeyField = "PerformerUserId";
		}

		/// <summary>
		/// 得到列表数据源
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			// Returns an empty table when no period is selected. It also returns an empty table
			// when the period's solution uses the Survey method, so survey-only solutions never
			// list performers.
			if(this.ddlPeriod.SelectedIndex < 0)
			{
				return new DataTable();
			}

			Guid periodid = new Guid(this.ddlPeriod.SelectedItem.Value);
			
			Solution solution = Period.GetPeriod(periodid).Solution;
			
			if(solution.AppraiseMethod == AppraiseMethod.Survey)
			{
				return new DataTable();
			}
			
			return Period.GetPerformerDataList(periodid,solution.Id);
		}

		/// <summary>
		/// Turns comma-separated 'performer|actor' pairs into a two-column table, skipping empty
		/// entries such as one after a trailing comma. For example, 'a|b,c|d,' gives the rows (a,b)
		/// and (c,d). Every non-empty entry must contain a '|', because values[1] is read
		/// unconditionally.
		/// </summary>
		private DataTable getSelectedList(string args)
		{ 
			DataTable table = new DataTable();

			//保存PerformerUserId(数据库的GUID为小写)、ActorUserId
			table.Columns.Add("PerformerUserId");
			table.Columns.Add("ActorUserId");

			string[] strs = args.Split(new char[]{','});
			for(int i=0;i<strs.Length;i++)
			{
				if(strs[i].Length == 0)
				{
					continue;
				}

				DataRow row = table.NewRow();

				string[] values = strs[i].Split(new char[]{'|'});

				row["PerformerUserId"] = values[0];
				row["ActorUserId"] = values[1];

				table.Rows.Add(row);
			}

			return table;
		}

		private void lbSend_Click(object sender, System.EventArgs e)
		{
			DataTable table = getSelectedList(this.hdSelectedId.Value);

			if(this.ddlPeriod.SelectedIndex < 0)
			{
				return;
			}

			Guid periodid = new Guid(this.ddlPeriod.SelectedItem.Value);
			Solution solution = Period.GetPeriod(periodid).Solution;
			Guid userid = WebUtils.CurrentUser.ID;

			// The manager is scoped to the selected period, its solution and the current user.
			AppraiseNotFinishManager manager = new AppraiseNotFinishManager(solution.Id,periodid,userid);

			if(this.chkSendPerson.Checked)
			{
				manager.AssignReceiverEmIds = this.hdRecipientId.Value;
			}

			// PrepareSend runs before either send call and receives the three check-box options
			// together with the parsed selection.
			manager.PrepareSend(this.chkChecked.Checked,this.chkSendPerson.Checked,this.chkObjectSender.Checked,table);

			// When the send type is not '0', an SMS goes out only if the SMS profile switch is on.
			// Otherwise nothing is sent and no alert is written.
			if(hdSendType.Value == "0")
			{
				manager.SendMessage();
				
				this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource( "消息已发送！ ","009036043541") + "');";
			}
			else if(this.IsSendSms == true)
			{
				manager.SendSms();

				this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource( "消息已发送！ ","009036043541") + "');";
			}
			// Rebinds so the grid shows the list as it stands after sending.
			this.dgItemList.DataBind();
		}


	}
}
