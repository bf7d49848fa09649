/*
 * Lists the instances of one process definition in a grid on the first request. The definition is
 * identified by WfTabProcDefID together with WfTabProcHashCode; without both values the page
 * renders with the grid unbound.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.Client;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfTableProcessInstanceFilter 的摘要说明。业务单元对应流程实例过滤
	/// </summary>
	public class WfTableProcessInstanceFilter : Kingdee.HR.Base.KDBasePage
	{
	  //实例列表
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				PrepareResources(typeof(WfTableProcessInstanceFilter),true);

				string fWfTabProcDefID = Request["WfTabProcDefID"] == null ? "" : Request["WfTabProcDefID"].ToString();
				string fWfTabProcHashCode = Request["WfTabProcHashCode"];
				//如果传入参数不为空则查询这个流程定义的实例列表
				if (fWfTabProcDefID.ToString() != "" && fWfTabProcHashCode!=null)
				{
					// int.Parse throws if WfTabProcHashCode is not an integer; the hash code and
					// the ID together select the definition.
					WfClientManager myClientService = new WfClientManager();
					//获取流程实例
					ArrayList arrProcessInstancesList = myClientService.Client.GetProcessInstancesListByProcDefInfo
						(int.Parse(fWfTabProcHashCode), fWfTabProcDefID);

					DataTable dt = new DataTable();
					dt.Columns.Add(new DataColumn("ID", System.Type.GetType("System.String")));
					dt.Columns.Add(new DataColumn("Name", System.Type.GetType("System.String")));
					dt.Columns.Add(new DataColumn("CreatTime", System.Type.GetType("System.String")));
					dt.Columns.Add(new DataColumn("Creator", System.Type.GetType("System.String")));
					dt.Columns.Add(new DataColumn("endTime", System.Type.GetType("System.String")));
					string fEndTime;
					foreach (ProcessInstance pi in arrProcessInstancesList)
					{
						fEndTime = "";
						// Only instances in state closed.completed get an end time, their last
						// state time as a long date string; all others keep an empty end time.
						if (pi.State == "closed.completed")
						{
                            DateTime lastTime = pi.LastStateTime;
							fEndTime = lastTime.ToLongDateString();

						}
						// Values are added by position and must follow the column order ID, Name,
						// CreatTime, Creator, endTime.
						dt.Rows.Add(new object[] {
													 pi.Id.ToString(),
													 pi.ProcessDefinitionName.ToString(),
													 pi.CreationTime.ToString(),
													 pi.InitiatorName.ToString(),
													 fEndTime
												 });
					}
					// The five fields pair by position with the headers and widths, and the ID
					// column gets width 0.
					myLedger.DataSource = dt;
					myLedger.HideColsCount = 1;
					myLedger.ShowOrder = true;
                    myLedger.HeaderText = "ID|流程名称|创建时间|发起人|完成时间|";
					myLedger.FieldText = "ID|Name|CreatTime|Creator|endTime";
					myLedger.ItemWidthText = "0|80|120|80|120";
				}
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
