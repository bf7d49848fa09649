using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Xml;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Human;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 流程管理：流程定义的保存、发布、打开关闭与删除（t_wf_DefProcess，经 ProcessInfo、ProcessUpdate），
	/// 以及页面以业务对象发起流程（经 AssignmentManager）。发起人为当前会话的连接信息所登记的用户。
	/// </summary>
	public class ProcessManage
	{
		public ProcessManage()
		{
		}

		#region 流程定义
		/// <summary>
		/// 新增流程定义
		/// </summary>
		public bool Add(KDConnectionInfo connInfo, Process process)
		{
			return new ProcessUpdate().Add(connInfo, process.ToList());
		}

		/// <summary>
		/// 修改流程定义（业务、发布状态、建立人不变）
		/// </summary>
		public bool Update(KDConnectionInfo connInfo, Process process)
		{
			return new ProcessUpdate().Update(connInfo, process.ToList());
		}

		/// <summary>
		/// 删除流程定义及其业务拥有者、管理员和流程结束接收人
		/// </summary>
		public bool Delete(KDConnectionInfo connInfo, string processId)
		{
			ProcessUpdate update = new ProcessUpdate();
			update.Delete(connInfo, processId);
			return update.DeleteProcess(connInfo, processId);
		}

		/// <summary>
		/// 设置发布状态：true 已发布，false 未发布
		/// </summary>
		public bool Release(KDConnectionInfo connInfo, string processId, bool bRelease)
		{
			return new ProcessUpdate().Release(connInfo, processId, bRelease);
		}

		/// <summary>
		/// 发布流程定义：把定义的 XPDL 装入工作流引擎，并置为已发布
		/// </summary>
		public bool ProceDefRelease(KDConnectionInfo connInfo, string processId)
		{
			string xml = GetProcDefXml(connInfo, processId);
			if (xml.Length == 0)
			{
				throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			new WfClientManager().Client.LoadXpdlDocument(doc);
			return Release(connInfo, processId, true);
		}

		/// <summary>
		/// 复制流程定义（WfProcCopy 的参数：SourceProcessId、ProcessName、ProcessCode、ProcessDesc、SourceServiceId、ServiceId、
		/// ValidFrom、ValidTo、SourceFormId、AuthorId、CreateDate、CultureName，以及是否复制表单、拥有者、管理员、抄送者）。
		/// 新流程取新业务的变量；业务不同时按新业务修改发起节点。返回新流程ID，源流程不存在时为空串
		/// </summary>
		public string CopyWorkflow(Hashtable copyParams)
		{
			ProcessUpdate update = new ProcessUpdate();
			bool copyForm = (bool)copyParams["IsCopyWFForm"];
			string formId = copyForm && (Guid)copyParams["SourceFormId"] != Guid.Empty ? copyParams["SourceFormId"].ToString() : "";
			// CopyWFDef 以 FormId 取新流程绑定的表单
			copyParams["FormId"] = formId;
			XmlDocument xmlDoc;
			string newProcessId = update.CopyWFDef(copyParams, out xmlDoc);
			if (newProcessId.Length == 0)
			{
				return newProcessId;
			}
			string sourceProcessId = copyParams["SourceProcessId"].ToString();
			Guid serviceId = (Guid)copyParams["ServiceId"];
			update.CopyWFVariant(newProcessId, serviceId.ToString());
			if (formId.Length > 0)
			{
				update.BindWFFormItem(sourceProcessId, newProcessId, formId);
			}
			if (serviceId != (Guid)copyParams["SourceServiceId"])
			{
				update.ModifyFirstNodeInfo(xmlDoc, serviceId.ToString(), newProcessId, (string)copyParams["CultureName"]);
				update.UpdateWFProcessXml(xmlDoc, newProcessId);
			}
			Guid source = new Guid(sourceProcessId), target = new Guid(newProcessId);
			if ((bool)copyParams["IsCopyWFOwner"])
			{
				update.CopyWFHolder(serviceId, source, target);
				update.CopyWFOwnerRight(source, target);
			}
			if ((bool)copyParams["IsCopyWFManager"])
			{
				update.CopyWFManager(source, target);
			}
			if ((bool)copyParams["IsCopyWFMessage"])
			{
				update.CopyWFReceiver(source, target);
			}
			return newProcessId;
		}

		/// <summary>
		/// 复制流程定义（设计器的“复制”）：新流程与源流程同名、同编码、同业务与有效期（推断），连同表单、拥有者、管理员与抄送者。
		/// 成功时 newProcessId 为新流程ID；失败时 message 为原因
		/// </summary>
		public bool CopyProcessDefineById(KDConnectionInfo connInfo, string processId, out string newProcessId, out string message)
		{
			newProcessId = "";
			message = "";
			Process source = new Process(connInfo, processId);
			if (string.IsNullOrEmpty(source.Name) && string.IsNullOrEmpty(source.ProcessXml))
			{
				message = WorkflowRuntime.FormatResourceString("流程不存在！", "");
				return false;
			}
			Guid serviceId = string.IsNullOrEmpty(source.ServiceId) ? Guid.Empty : new Guid(source.ServiceId);
			Hashtable copyParams = new Hashtable();
			copyParams["SourceProcessId"] = processId;
			copyParams["ProcessName"] = source.Name;
			copyParams["ProcessCode"] = source.Code;
			copyParams["ProcessDesc"] = source.Description;
			copyParams["SourceServiceId"] = serviceId;
			copyParams["ServiceId"] = serviceId;
			copyParams["ValidFrom"] = source.ValidFrom == DateTime.MinValue ? DateTime.Today : source.ValidFrom;
			copyParams["ValidTo"] = source.ValidTo == DateTime.MinValue ? new DateTime(2099, 12, 31) : source.ValidTo;
			copyParams["SourceFormId"] = source.FormId;
			copyParams["AuthorId"] = connInfo.UserID;
			copyParams["CreateDate"] = DateTime.Now;
			copyParams["CultureName"] = "zh-chs";
			copyParams["IsCopyWFForm"] = true;
			copyParams["IsCopyWFOwner"] = true;
			copyParams["IsCopyWFManager"] = true;
			copyParams["IsCopyWFMessage"] = true;
			try
			{
				newProcessId = CopyWorkflow(copyParams);
			}
			catch (Exception ex)
			{
				message = ex.Message;
				return false;
			}
			return newProcessId.Length > 0;
		}

		public string GetProcDefXml(KDConnectionInfo connInfo, string processId)
		{
			return new ProcessInfo().GetProcDefXml(connInfo, processId);
		}

		public void SetProcDefXml(string processDefXml, string processId)
		{
			new ProcessUpdate().SetProcDefXml(processDefXml, processId);
		}

		public bool GetPublishStatus(KDConnectionInfo connInfo, string processId)
		{
			return new ProcessInfo().GetPublishStatus(connInfo, processId);
		}

		public static DataTable GetProcessDef(KDConnectionInfo connInfo, string processId)
		{
			return ProcessInfo.GetProcessDef(connInfo, processId);
		}

		/// <summary>
		/// 关闭流程（不再可发起）；返回 "1"
		/// </summary>
		public static string CloseProcess(KDConnectionInfo connInfo, Guid processId)
		{
			new ProcessUpdate().CloseProcess(connInfo, processId);
			return "1";
		}

		/// <summary>
		/// 打开流程；返回 "1"
		/// </summary>
		public static string OpenProcess(KDConnectionInfo connInfo, Guid processId)
		{
			new ProcessUpdate().OpenProcess(connInfo, processId);
			return "1";
		}

		/// <summary>
		/// 流程定义仍是旧格式、需先升级时报错
		/// </summary>
		public static void CheckUpgrad()
		{
			if (new ProcessInfo().IsNeedUpgrade(CurrentConnectionInfo))
			{
				throw new Exception(WorkflowRuntime.FormatResourceString("工作流定义需要升级，请先升级工作流定义！", ""));
			}
		}
		#endregion

		#region 业务的流程
		/// <summary>
		/// 职员可以发起的该业务的流程ID（属于职员本人、其岗位、职务或所在单元及上级单元）；没有时为 null
		/// </summary>
		public static string CheckProcess(string serviceId, Employee employee)
		{
			ArrayList list = GetProcess(CurrentConnectionInfo, serviceId, employee, true);
			return list == null ? null : (string)list[0];
		}

		/// <summary>
		/// 职员拥有的该业务的流程ID；published 为 true 时只取已发布、使用中的流程。没有时为 null
		/// </summary>
		public static ArrayList GetProcess(KDConnectionInfo connInfo, string serviceId, Employee employee, bool published)
		{
			if (employee == null)
			{
				return null;
			}
			ArrayList list = ServiceFactory.Instance.GetOwnedProcessIds(new Guid(serviceId), employee, published);
			return list.Count == 0 ? null : list;
		}

		/// <summary>
		/// 流程第一个人工活动的参与人是否为发起人本人
		/// </summary>
		public static bool IsFirstActivityPerformerTypeSelf(string processId)
		{
			Kingdee.Erp.Base.Workflow.Model.Activity first;
			new WfClientManager().Client.GetFirstToolActivityOutMode(processId, out first);
			if (first == null)
			{
				return false;
			}
			foreach (Kingdee.Erp.Base.Workflow.Model.Participant performer in first.Performers)
			{
				if (performer.ParticipantType == Kingdee.Erp.Base.Workflow.Model.ParticipantType.Initiator)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region 发起流程
		/// <summary>
		/// 以业务对象（有 ID、ObjectName 属性）发起流程，流程实例名为发起职员的姓名
		/// </summary>
		/// <returns>流程实例ID</returns>
		public static string StartProcess(string processId, string employeeName, object businessObject, string url, string title)
		{
			string processInstId;
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, businessObject, employeeName, url, title, out processInstId);
			return processInstId;
		}

		/// <summary>
		/// 发起流程，并取第一个任务及其后可选的活动（第一个活动之后为分支时由发起人选择）
		/// </summary>
		public static string StartProcess(string processId, string employeeName, object businessObject, string url, string title,
			out string assignmentId, out ArrayList nextActivityInfo)
		{
			string processInstId;
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, businessObject, employeeName, url, title,
				out processInstId, out assignmentId, out nextActivityInfo);
			return processInstId;
		}

		/// <summary>
		/// 发起流程，并取第一个任务及后续活动的可选处理人（第一个活动允许选择参与人时）
		/// </summary>
		public static string StartProcess(string processId, string employeeName, object businessObject, string url, string title,
			out string assignmentId, out Hashtable nextHandlerInfo)
		{
			string processInstId;
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, businessObject, employeeName, url, title,
				out processInstId, out assignmentId, out nextHandlerInfo);
			return processInstId;
		}

		/// <summary>
		/// 由职员发起业务的流程：取职员可以发起的该业务的流程
		/// </summary>
		public static string StartProcess(string serviceId, Employee employee, object businessObject, string url, string title)
		{
			string processId = CheckProcess(serviceId, employee);
			if (processId == null)
			{
				throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
			}
			return StartProcess(processId, employee.Name, businessObject, url, title);
		}

		/// <summary>
		/// 由职员发起给定的流程
		/// </summary>
		public static string StartProcess(Employee employee, string processId, object businessObject, string url, string title)
		{
			return StartProcess(processId, employee.Name, businessObject, url, title);
		}

		/// <summary>
		/// 业务表单发起其流程：业务对象为表单的流程实例（bizObjId，名称 bizObjName 为业务单据的表），流程实例名为发起职员的姓名；
		/// 返回流程实例ID
		/// </summary>
		public static string StartProcess(string serviceId, string processId, Employee employee, Guid bizObjId, string bizObjName, string url, string title)
		{
			string processInstId;
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, bizObjId.ToString(), bizObjName, employee.Name, url, title, out processInstId);
			return processInstId;
		}

		/// <summary>
		/// 业务表单发起其流程，并取第一个任务及后续活动的可选处理人（第一个活动允许选择参与人时）
		/// </summary>
		public static string StartProcess(string serviceId, string processId, Employee employee, Guid bizObjId, string bizObjName, string url, string title,
			out string assignmentId, out Hashtable nextHandlerInfo)
		{
			string processInstId;
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, bizObjId.ToString(), bizObjName, employee.Name, url, title,
				out processInstId, out assignmentId, out nextHandlerInfo);
			return processInstId;
		}

		/// <summary>
		/// 业务表单发起其流程，并取第一个任务及其后可选的活动（第一个活动之后为分支时由发起人选择）
		/// </summary>
		public static string StartProcess(string serviceId, string processId, Employee employee, Guid bizObjId, string bizObjName, string url, string title,
			out string assignmentId, out ArrayList nextActivityInfo)
		{
			string processInstId;
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, bizObjId.ToString(), bizObjName, employee.Name, url, title,
				out processInstId, out assignmentId, out nextActivityInfo);
			return processInstId;
		}

		/// <summary>
		/// 发起人不选下一环节（或处理人）而取消：终止已发起的流程实例（processInstId），删除表单的流程实例（bizObjId）
		/// </summary>
		public void CancelStartProcess(string bizObjId, string processInstanceId, string bizObjName, string processInstId)
		{
			if (!string.IsNullOrEmpty(processInstId))
			{
				Kingdee.Erp.Base.Workflow.Enactment.WfProcess process = Kingdee.Erp.Base.Workflow.Enactment.WfFactory.GetWfProcess(processInstId);
				if (process != null)
				{
					process.Terminate();
				}
			}
			Kingdee.ERP.HRMS.Data.DbUtils.RunCommand("DELETE FROM Wf_ProcessInstances WHERE Id = ?",
				Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("Id", new Guid(bizObjId)));
		}

		/// <summary>
		/// 重新提交时不选下一环节而取消：重新提交在选定之后（restartprocesscommit）才交给流程，流程实例不变
		/// </summary>
		public void CancelReStartProcess(string bizObjId, string bizObjName, string processInstId)
		{
		}

		/// <summary>
		/// 外部模块以业务ID和名称发起流程（流程实例以业务ID为键）；返回流程实例ID
		/// </summary>
		public static string StartProcess(string processId, string bizObjId, string bizObjName)
		{
			string processInstId;
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, bizObjId, bizObjName, bizObjName, "", bizObjName, out processInstId);
			return processInstId;
		}

		/// <summary>
		/// 以业务对象ID发起流程，发起人为给定的职员（resourceId、userId、resourceName），第一个活动的参与人按其岗位
		/// resourcePosId 确定；返回要建立的活动实例（AcitivityInstanceInfor）。网页请求中用会话收集活动实例的启动
		/// （引擎在有请求时从会话读取所收集的列表）
		/// </summary>
		public static void StartProcess(string processId, string businessObjId, string resourceId, string userId, string resourceName,
			string resourcePosId, out string processInstId, out ArrayList activityInstanceInfoList)
		{
			if (HttpContext.Current != null && HttpContext.Current.Session != null)
			{
				AssignmentManager.StartProcess(processId, businessObjId, resourceId, userId, resourceName, resourcePosId,
					out processInstId, out activityInstanceInfoList);
				return;
			}
			AssignmentManager.StartProcess(CurrentConnectionInfo, processId, businessObjId, resourceId, userId, resourceName, resourcePosId,
				out processInstId, out activityInstanceInfoList);
		}
		#endregion

		/// <summary>
		/// 当前连接信息：会话中登录时放入的 ConnectionInfo；不在网页请求中时为工作流运行时设置的连接
		/// </summary>
		internal static KDConnectionInfo CurrentConnectionInfo
		{
			get
			{
				HttpContext context = HttpContext.Current;
				if (context != null && context.Session != null && context.Session["ConnectionInfo"] is KDConnectionInfo)
				{
					return (KDConnectionInfo)context.Session["ConnectionInfo"];
				}
				DefaultDbSetting setting = WorkflowRuntime.DbSetting as DefaultDbSetting;
				return setting == null ? null : setting.KDConnectionInfo;
			}
		}
	}
}

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 以引擎的流程定义（Model.Process）定义流程的关键数据：即按其ID调用 IBizInfoHandler.DefineKeyData
	/// </summary>
	public static class BizInfoHandlerExtensions
	{
		public static void DefineKeyData(this IBizInfoHandler handler, Kingdee.Erp.Base.Workflow.Model.Process process, Service service)
		{
			handler.DefineKeyData(process.Id, service);
		}
	}
}
