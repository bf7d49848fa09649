using System;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Human;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	using Service = Kingdee.ERP.HRMS.Human.Service;

	/// <summary>
	/// 人事业务的申请：当前用户所属职员可以发起的该业务的流程，以及以表单填写的流程数据发起该流程
	/// （流程实例记入 Wf_ProcessInstances，其ID即交给工作流引擎的业务对象ID）。
	/// </summary>
	public class ServiceOperation
	{
		private readonly Service m_service;
		private readonly IProcessData m_data;

		public ServiceOperation(Service service)
		{
			m_service = service;
		}

		public ServiceOperation(IProcessData data, Service service)
		{
			m_data = data;
			m_service = service;
		}

		/// <summary>
		/// 当前用户所属职员可以发起的该业务的流程ID；没有时为 null
		/// </summary>
		public string GetProcessId()
		{
			return ProcessManage.CheckProcess(m_service.ID.ToString(), CurrentEmployee);
		}

		/// <summary>
		/// 以流程数据发起其流程，发起人为当前用户所属职员（业务另存表单数据，如人事业务的单据）；返回流程实例ID
		/// </summary>
		public string Submit()
		{
			Employee employee = CurrentEmployee;
			Guid bizObjId = Guid.NewGuid();
			new ProcessInstance().InsertProcessInstance(bizObjId, new Guid(m_data.ProcessId), 1, m_data.CopyToXmlString(),
				employee == null ? Guid.Empty : employee.ID);
			m_service.BizInfoHandler.TempSaveData(Kingdee.ERP.HRMS.Human.ProcessInstanceFactory.Instance.GetProcessInstance(bizObjId), m_data, bizObjId);
			string processInstId;
			Kingdee.Erp.Base.Workflow.Client.AssignmentManager.StartProcess(ProcessManage.CurrentConnectionInfo, m_data.ProcessId, bizObjId.ToString(), m_service.Name, m_service.Name, "",
				m_service.Name, out processInstId);
			return processInstId;
		}

		/// <summary>
		/// 人事业务（处理程序 handleId）的单据表：系统内置的该处理程序业务（FTopClassID 40，如 ServiceDB.GetBasicServiceInfo
		/// 所取）的表ID，title 为其业务名称（HRMS_Services 只有一种语言的名称）；没有时为 null
		/// </summary>
		public static string GetHumanServiceTable(int handleId, string cultureName, out string title)
		{
			System.Data.DataTable dt;
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand("SELECT TableID, Name FROM HRMS_Services WHERE FTopClassID = 40 AND IsBuildIn = 1 AND HandlerID = ? AND TableID IS NOT NULL",
				out dt, Kingdee.ERP.HRMS.Data.DbUtils.MakeInt32InParam("HandlerID", handleId));
			title = dt.Rows.Count == 0 ? string.Empty : Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(dt.Rows[0]["Name"]);
			return dt.Rows.Count == 0 ? null : dt.Rows[0]["TableID"].ToString();
		}

		private static Employee CurrentEmployee
		{
			get
			{
				KDConnectionInfo connInfo = ProcessManage.CurrentConnectionInfo;
				User user = connInfo == null || string.IsNullOrEmpty(connInfo.UserID) ? null : User.GetUser(new Guid(connInfo.UserID));
				return user == null ? null : user.Owner;
			}
		}
	}
}
