/*
 * Lists workflow activity instances for display. On load it loads page resources, builds a filter
 * text from request fields, asks the workflow client for the matching rows, turns each raw state
 * code into a display label, and binds the table to the ledger control along with its column
 * settings. The filter is a field that GetTransferParameter sets and InitailizeInterface reads, so
 * the two must run in that order, as Page_Load calls them.
 */
using System;
using System.Data;
using System.Resources;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.HR.Base;
namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfTableProcessInstance 的摘要说明。
	/// </summary>
	public class WfTableProcessInstance : Kingdee.HR.Base.KDBasePage
	{
        #region  Windows 窗体设计器生成的代码
		protected string sDelMsg="";		
		protected string sObjName="WfTableProcessInstance";
		protected string sErrUrlLink="";
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;

		#region Page_Load方法。
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 初始化页面控件中的下拉列表框资源
			this.InitializeMultiLanguageResource();
			// 获取界面传入参数并保存至全局变量
			this.GetTransferParameter();
			// 初始化用户界面
			this.InitailizeInterface();
		}

		private void InitializeMultiLanguageResource()
		{
			// 加载页面控件资源
			this.PrepareResources(typeof(WfTableProcessInstance), true);
			// Looks up the message for a wrong web service address by its resource key and keeps
			// it in a field.
			sErrUrlLink = HRResource.GetResource("Web服务连接不正确！请设置正确的Web服务地址！","009001025218");

		}

		/// <summary>
		/// Filter text shared between reading the parameters and querying; it is rebuilt on every
		/// load.
		/// </summary>
		private string QueryFilterCondition;

		private void GetTransferParameter()
		{
			// 过滤页交来所填的各项，条件在此组成（引擎只收条件文本：值在引号内，其中的引号加倍）
			string[] names = { "ActivityDefName", "ProcessDefName", "ProcessInitiator", "ActivityState", "CreationTimeStart", "CreationTimeEnd" };
			// Each template matches the entry of names at the same index; {0} gets the request
			// value with every single quote doubled, so O'Neil becomes A.FName like N'%O''Neil%'.
			string[] conditions = { "A.FName like N'%{0}%'", "A.FProcessDefName like N'%{0}%'", "B.FInitiatorName like N'%{0}%'", "A.FState = '{0}'", "A.FCreationTime >= '{0}'", "A.FCreationTime <= '{0}'" };
			QueryFilterCondition = "";
			for (int i = 0; i < names.Length; i++)
			{
				if (!PublicFunction.CheckStringIsEmpty(Request[names[i]]))
				{
					// Only non-empty fields add a part, and parts after the first are joined with
					// " and ".
					QueryFilterCondition += (QueryFilterCondition == "" ? "" : " and ") + string.Format(conditions[i], Request[names[i]].Replace("'", "''"));
				}
			}
			// The process type clause is always added, which leaves out countersign instances;
			// with no user input it is the whole filter.
			if(PublicFunction.CheckStringIsEmpty(QueryFilterCondition))
			{
				// 默认情况下只取流程实例，不取会签实例
				QueryFilterCondition = "((A.FProcessDefType=N'Wf') or (A.FProcessDefType=N'Default'))";
			}
			else
			{
				// 透过页面传来的查询条件查询实例，不取会签实例
				QueryFilterCondition = QueryFilterCondition + " and ((A.FProcessDefType=N'Wf') or (A.FProcessDefType=N'Default'))";
			}
		}

		private void InitailizeInterface()
		{
			WfClientManager appDAS = new WfClientManager();

            if (QueryFilterCondition == null)
            {
                QueryFilterCondition = "";
            }

			DataTable dtActInsList = appDAS.Client.GetActivityInstancesListByFilter(QueryFilterCondition);
			foreach(DataRow sDataRow in dtActInsList.Rows)
			{
				// Overwrites the state code in the row itself, so the bound table shows the label.
				sDataRow["FState"]=GetProcInsState(sDataRow["FState"].ToString());
			}
			this.myLedger.DataSource = dtActInsList;
			this.myLedger.HideColsCount = 1;
			this.myLedger.ShowOrder=true;
			// HeaderText, FieldText and ItemWidthText are pipe-separated lists matched by
			// position; FKey comes first and has width 0.
			this.myLedger.HeaderText="ID|活动名称|版本号|发起人|创建时间|流程名称|活动状态|";
			this.myLedger.FieldText="FKey|FName|FProcessVersion|FInitiatorName|FCreationTime|FProcessDefName|FState";
			this.myLedger.ItemWidthText="0|150|50|150|130|130|150";
		}

		private string GetProcInsState(string sStateOld)
		{
			string sStateNew="";
			// Any code not listed falls to default and returns an empty string, so the cell shows
			// blank.
			switch(sStateOld)
			{
				case "open.not_running.not_started":
					sStateNew="未启动";
					break;
				case "open.not_running.suspended":
					sStateNew="已挂起";
					break;
				case "open.running":
					sStateNew="运行中";
					break;
				case "closed.completed":
					sStateNew="完成";
					break;
				case "closed.aborted":
					sStateNew="已结束";
					break;
				case "closed.terminated":
					sStateNew="已终止";
					break;
				default:
					break;
			}
			return sStateNew; 
		}

		#endregion


		/// <summary>
		/// 引发 OnInit 事件
		/// </summary>
		/// <param name="e">包含事件数据的 EventArgs</param>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The Load handler is attached before base initialization runs.
			base.OnInit(e);
		}
		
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
