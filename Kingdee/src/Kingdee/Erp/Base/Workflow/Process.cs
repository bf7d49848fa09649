using System;
using System.Collections.Specialized;
using System.Data;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 流程定义（t_wf_DefProcess 的一行）：设计器与向导填写的字段，由 ProcessManage 保存；
	/// 读取流程定义的方法承自 ProcessInfo。
	/// </summary>
	public class Process : ProcessInfo
	{
		public Process()
		{
		}

		/// <summary>
		/// 按流程ID读出流程定义；不存在时各字段为空
		/// </summary>
		public Process(KDConnectionInfo connInfo, string processId)
		{
			m_connInfo = connInfo;
			this.ProcessID = processId;
			DataTable dt = GetProcessDef(connInfo, processId);
			if (dt == null || dt.Rows.Count == 0)
			{
				return;
			}
			DataRow row = dt.Rows[0];
			this.Code = Text(row, "FCode");
			this.Name = Text(row, "FName");
			this.Description = Text(row, "FDescription");
			this.ProcessXml = Text(row, "FProcessXml");
			this.AuthorID = Text(row, "FAuthorID");
			this.SystemVersion = Text(row, "FVersion");
			this.ServiceId = Text(row, "FServiceID");
			this.PublishStatus = row["FPublishStatus"] == DBNull.Value ? 0 : Convert.ToInt32(row["FPublishStatus"]);
			if (row["FCreateDate"] != DBNull.Value) this.CreateDate = Convert.ToDateTime(row["FCreateDate"]);
			if (row["FValidFrom"] != DBNull.Value) this.ValidFrom = Convert.ToDateTime(row["FValidFrom"]);
			if (row["FValidTo"] != DBNull.Value) this.ValidTo = Convert.ToDateTime(row["FValidTo"]);
			string formId = Text(row, "FormId");
			this.FormId = formId.Length == 0 ? Guid.Empty : new Guid(formId);
		}

		/// <summary>
		/// 服务申请时按职员（OwnerId）取业务（serverID）的流程ID；没有时为 null
		/// </summary>
		public static new string GetProcessID(KDConnectionInfo connInfo, string serverID, string ownerId)
		{
			return new ProcessInfo().GetProcessID(connInfo, serverID, ownerId);
		}

		/// <summary>
		/// 是否还有旧格式的流程定义需要升级
		/// </summary>
		public static new bool IsNeedUpgrade(KDConnectionInfo connInfo)
		{
			return new ProcessInfo().IsNeedUpgrade(connInfo);
		}

		/// <summary>
		/// 是否还有旧版人事流程（FProcessXml 为 oldData）需要升级
		/// </summary>
		public static bool IsNeedUpgradeOldWorkflow(KDConnectionInfo connInfo)
		{
			DataTable dt = KDDataAccess.GetTable(connInfo, "select top 1 FProcessID from t_wf_DefProcess where FProcessXml like 'oldData'");
			return dt != null && dt.Rows.Count > 0;
		}

		/// <summary>
		/// 是否有未发布的内置流程
		/// </summary>
		public static bool IsNeedPublishOneStep(KDConnectionInfo connInfo)
		{
			return new ProcessInfo().IsNeedPublishOneStep(connInfo);
		}

		/// <summary>
		/// 数据库的工作流版本（系统参数 WorkFlowVersionNO）是否低于升级页升到的版本 3
		/// </summary>
		public static bool IsNeedUpdateDocumentHashCode(KDConnectionInfo connInfo)
		{
			return new ProcessInfo().IsNeedUpdateDocumentHashCode(connInfo, 3);
		}

		/// <summary>
		/// 检查流程的表单：表单的输入项都已设置数据来源，流程的关键数据都已绑定到表单项（019 的 ServiceDB.CheckForm）。
		/// 通过时为 true；否则 message 为未通过的原因
		/// </summary>
		public bool CheckForm(out string message)
		{
			string result = this.FormId == Guid.Empty
				? "noform"
				: ServiceDB.CheckForm(this.ProcessID, this.FormId, "''", this.ServiceId ?? "");
			switch (result)
			{
				case null:
					message = "";
					return true;
				case "noform":
					message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程没有绑定表单！", "");
					break;
				case "itemnotinitial":
					message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("表单中有输入项尚未设置数据来源！", "");
					break;
				case "notBindBothInDue":
					message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("转正的两项关键数据须同时绑定到表单项！", "");
					break;
				default:
					message = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("关键数据“{0}”没有绑定到表单项！", ""), result);
					break;
			}
			return false;
		}

		/// <summary>
		/// 流程定义（ProcessXml）的开始活动；没有定义时为 null
		/// </summary>
		public Model.Activity StartActivity
		{
			get
			{
				if (string.IsNullOrEmpty(this.ProcessXml)) return null;
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(this.ProcessXml);
				Model.Package package = new Model.Package(doc);
				return package.Processes.Count == 0 ? null : package.Processes[0].StartActivity;
			}
		}

		private static string Text(DataRow row, string column)
		{
			return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? row[column].ToString() : "";
		}

		private KDConnectionInfo m_connInfo;

		#region 属性
		/// <summary>
		/// 流程绑定的表单（FormId）；没有时为 null。设置即保存绑定（ProcessUpdate.Update）
		/// </summary>
		public Kingdee.ERP.HRMS.Form.Form Form
		{
			get { return this.FormId == Guid.Empty ? null : Kingdee.ERP.HRMS.Form.FormFactory.Instance.GetForm(this.FormId); }
			set
			{
				this.FormId = value == null ? Guid.Empty : value.Id;
				new ProcessUpdate().Update(m_connInfo ?? ProcessManage.CurrentConnectionInfo, this.ProcessID, this.FormId.ToString());
			}
		}

		public string ProcessID { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string ProcessXml { get; set; }
		public DateTime CreateDate { get; set; }
		public string AuthorID { get; set; }
		/// <summary>
		/// 1 已发布，0 未发布
		/// </summary>
		public int PublishStatus { get; set; }
		/// <summary>
		/// 设计器的系统版本（FVersion）
		/// </summary>
		public string SystemVersion { get; set; }
		public DateTime ValidFrom { get; set; }
		public DateTime ValidTo { get; set; }
		/// <summary>
		/// 流程所属业务
		/// </summary>
		public string ServiceId { get; set; }
		/// <summary>
		/// 流程绑定的表单；没有时为 Guid.Empty
		/// </summary>
		public Guid FormId { get; set; }
		#endregion

		/// <summary>
		/// ProcessUpdate.Add / Update 所取的字段表
		/// </summary>
		internal ListDictionary ToList()
		{
			ListDictionary list = new ListDictionary();
			list.Add("ProcessID", this.ProcessID);
			list.Add("Code", this.Code);
			list.Add("Name", this.Name);
			list.Add("Description", this.Description);
			list.Add("ProcessXml", this.ProcessXml);
			list.Add("CreateDate", this.CreateDate);
			list.Add("AuthorID", this.AuthorID);
			list.Add("PublishStatus", this.PublishStatus);
			list.Add("Version", this.SystemVersion);
			list.Add("ValidFrom", this.ValidFrom);
			list.Add("ValidTo", this.ValidTo);
			list.Add("ServiceID", this.ServiceId);
			return list;
		}
	}
}
