using System;
using System.Collections;
using System.Data;
using System.Xml;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Enactment;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 人事流程：流程定义（t_wf_DefProcess 的一行，即 Kingdee.Erp.Base.Workflow.Process）连同其在工作流引擎中的运行：
	/// 活动取自定义的 XPDL，流程实例由引擎（“Global”包）创建。
	/// </summary>
	public class Process : Kingdee.Erp.Base.Workflow.Process
	{
		private Kingdee.Erp.Base.Workflow.Model.Process m_model;
		private ActivityCollection m_activities;

		public Process()
		{
		}

		public Process(KDConnectionInfo connInfo, string processId) : base(connInfo, processId)
		{
		}

		/// <summary>
		/// 按ID取流程定义；不存在时为 null
		/// </summary>
		public static Process GetProcess(Guid processId)
		{
			KDConnectionInfo connInfo = ProcessManage.CurrentConnectionInfo;
			DataTable dt = GetProcessDef(connInfo, processId.ToString());
			if (dt == null || dt.Rows.Count == 0)
			{
				return null;
			}
			return new Process(connInfo, processId.ToString());
		}

		#region 属性
		public Guid Id
		{
			get { return string.IsNullOrEmpty(ProcessID) ? Guid.Empty : new Guid(ProcessID); }
		}

		/// <summary>
		/// 流程的开始活动；定义没有活动时为 null
		/// </summary>
		public new Activity StartActivity
		{
			get
			{
				Kingdee.Erp.Base.Workflow.Model.Process model = Model;
				return model == null || model.StartActivity == null ? null : Activities[model.StartActivity.Id];
			}
		}

		/// <summary>
		/// 流程定义的全部活动
		/// </summary>
		public ActivityCollection Activities
		{
			get
			{
				if (m_activities == null)
				{
					m_activities = new ActivityCollection();
					Kingdee.Erp.Base.Workflow.Model.Process model = Model;
					if (model != null)
					{
						foreach (Kingdee.Erp.Base.Workflow.Model.Activity activity in model.Activities)
						{
							m_activities.Add(new Activity(this, activity));
						}
					}
				}
				return m_activities;
			}
		}

		/// <summary>
		/// 定义（ProcessXml）读出的引擎流程模型；没有定义或仍是旧格式时为 null
		/// </summary>
		internal Kingdee.Erp.Base.Workflow.Model.Process Model
		{
			get
			{
				if (m_model == null && !string.IsNullOrEmpty(ProcessXml) && ProcessXml.TrimStart().StartsWith("<"))
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.LoadXml(ProcessXml);
					Kingdee.Erp.Base.Workflow.Model.Package package = new Kingdee.Erp.Base.Workflow.Model.Package(doc);
					m_model = package.Processes.Count == 0 ? null : package.Processes[0];
				}
				return m_model;
			}
		}
		#endregion

		/// <summary>
		/// 该流程是否已有流程实例
		/// </summary>
		public new bool IsExistedProcessInstance(Guid processID)
		{
			return ProcessInfo.IsExistedProcessInstance(processID);
		}

		/// <summary>
		/// 在引擎中建立该流程（须已发布）的流程实例，发起人为当前用户。流程实例不带业务单据（@BizObjId）：
		/// 其业务数据由调用者（如考核）自行处理，结束时引擎不调业务处理程序。流程实例尚未启动（见 ProcessInstance.Start）。
		/// </summary>
		public ProcessInstance CreateProcessInstance()
		{
			WfClient client = new WfClientManager().Client;
			Kingdee.Erp.Base.Workflow.Client.ProcessInstance instance = client.CreateProcessInstance("Global", ProcessID.ToLower());
			if (instance == null)
			{
				throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
			}
			KDConnectionInfo connInfo = ProcessManage.CurrentConnectionInfo;
			string userId = connInfo == null ? "" : connInfo.UserID;
			string userName = connInfo == null ? "" : connInfo.UserName;
			WfBusinessManager.RegisterProcessStartInfo(instance.Id, userId, userName, Name, instance.Id);
			client.SetProcessInstanceInitiator(instance.Id, userId, userName);
			return ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(instance.Id));
		}

		/// <summary>
		/// 把旧格式（FProcessXml 为 oldData）的流程定义升级为引擎的 XPDL（V102）：旧格式的活动与参与人不在任何表中，
		/// 升级所得为“开始—结束”两个活动的流程，其名称、说明、有效期及业务取自流程定义（推断）。
		/// serviceNameSpace：1 兼职，2 其他业务。
		/// </summary>
		public XmlDocument UpgradeToV102Xml(int serviceNameSpace)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement package = doc.CreateElement("Package");
			package.SetAttribute("Id", "Global");
			package.SetAttribute("Name", "Global");
			doc.AppendChild(package);
			XmlElement processes = Append(package, "WorkflowProcesses");
			XmlElement process = Append(processes, "WorkflowProcess");
			process.SetAttribute("Id", ProcessID.ToLower());
			process.SetAttribute("Name", Name);
			XmlElement header = Append(process, "ProcessHeader");
			Append(header, "Description").InnerText = Description;
			Append(header, "ValidFrom").InnerText = (ValidFrom == DateTime.MinValue ? DateTime.Today : ValidFrom).ToString("yyyy-MM-dd");
			Append(header, "ValidTo").InnerText = (ValidTo == DateTime.MinValue ? new DateTime(2099, 12, 31) : ValidTo).ToString("yyyy-MM-dd");
			// 旧定义的业务程序不得而知：以空ID的程序表示，升级页据此不发布该流程
			Append(Append(process, "Applications"), "Application").SetAttribute("Id", Guid.Empty.ToString());
			XmlElement activities = Append(process, "Activities");
			string startId = Guid.NewGuid().ToString(), endId = Guid.NewGuid().ToString();
			AppendActivity(activities, startId, "start");
			AppendActivity(activities, endId, "end");
			XmlElement transition = Append(Append(process, "Transitions"), "Transition");
			transition.SetAttribute("Id", Guid.NewGuid().ToString());
			transition.SetAttribute("From", startId);
			transition.SetAttribute("To", endId);
			XmlElement attribute = Append(Append(process, "ExtendedAttributes"), "ExtendedAttribute");
			attribute.SetAttribute("Name", "StartActivity");
			attribute.InnerText = startId;
			XmlElement nameSpace = Append((XmlElement)attribute.ParentNode, "ExtendedAttribute");
			nameSpace.SetAttribute("Name", "ServiceNameSpace");
			nameSpace.InnerText = serviceNameSpace.ToString();
			return doc;
		}

		private static XmlElement Append(XmlElement parent, string name)
		{
			return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
		}

		private static void AppendActivity(XmlElement activities, string id, string type)
		{
			XmlElement activity = Append(activities, "Activity");
			activity.SetAttribute("Id", id);
			activity.SetAttribute("Name", type == "start" ? "Start" : "End");
			activity.SetAttribute("Type", type);
		}
	}

	/// <summary>
	/// 取人事流程
	/// </summary>
	public class ProcessFactory
	{
		private static readonly ProcessFactory s_instance = new ProcessFactory();

		private ProcessFactory()
		{
		}

		public static ProcessFactory Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// 按ID取流程；不存在时为 null
		/// </summary>
		public Process GetProcess(Guid processId)
		{
			return Process.GetProcess(processId);
		}
	}
}
