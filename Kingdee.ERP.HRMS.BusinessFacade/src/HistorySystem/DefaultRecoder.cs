namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Web;
	using System.Xml;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.HistoryDB;
	using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

	/// <summary>
	/// 记录一次历史记录的动作：Save 新增、Update 改写、Delete 删除。
	/// </summary>
	public delegate void DoRecordDelegate();

	/// <summary>
	/// 历史记录（ORG_Record_Info）的基类：员工、职位、组织单元、职务记录由子类给出记录类型与内容（GetXml，
	/// 形如 &lt;log type="n"&gt;&lt;desc&gt;…&lt;/desc&gt;…&lt;/log&gt;），基类负责读写记录并按名称取内容中的值。
	/// 一次操作可带出下级记录（Recorders），Record 先记本条（IsNeedToRecord 时按 DoRecord），再记下级记录。
	/// </summary>
	[Serializable]
	public abstract class DefaultRecoder
	{
		#region Fields
		/// <summary>
		/// 未给定的日期
		/// </summary>
		public static readonly DateTime minDate = DateTime.MinValue;

		protected Guid m_id = Guid.Empty;
		protected Guid m_operator = Guid.Empty;
		private Guid m_sourceID = Guid.Empty;
		private string m_eventSource = string.Empty;
		private DateTime m_createDate = minDate;
		private string m_rawXml = string.Empty;
		private string m_planStatus = string.Empty;
		private string m_currentLanguage = string.Empty;
		private bool m_isNeedToRecord;
		private ArrayList m_recorders = new ArrayList();
		private DoRecordDelegate m_doRecord;
		#endregion

		protected DefaultRecoder()
		{
			m_doRecord = new DoRecordDelegate(this.Save);
		}

		#region Properties
		/// <summary>
		/// 今天
		/// </summary>
		public static DateTime currentDate
		{
			get { return DateTime.Today; }
		}

		/// <summary>
		/// 记录类型：1 员工，2 职位，3 组织单元，4 职务
		/// </summary>
		public abstract int RecoderType { get; }

		/// <summary>
		/// 描述
		/// </summary>
		public abstract string Desc { get; }

		public Guid ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// 操作人（用户ID）
		/// </summary>
		public Guid OperatorID
		{
			get { return m_operator; }
			set { m_operator = value; }
		}

		/// <summary>
		/// 事件源的ID（员工、职位或组织单元）
		/// </summary>
		public Guid SourceID
		{
			get { return m_sourceID; }
			set { m_sourceID = value; }
		}

		/// <summary>
		/// 事件源的路径，如“公司->部门->职位”
		/// </summary>
		public string EventSource
		{
			get { return m_eventSource; }
			set { m_eventSource = value; }
		}

		/// <summary>
		/// 记录时间；未给定时保存为当前时间，改写时保留原时间
		/// </summary>
		public DateTime CreateDate
		{
			get { return m_createDate; }
			set { m_createDate = value; }
		}

		/// <summary>
		/// 记录时的人力规划状态（"1" 为规划状态）
		/// </summary>
		public string PlanStatus
		{
			get { return m_planStatus; }
		}

		/// <summary>
		/// 记录文字所用的语言（工作流中记录时没有会话，由调用者给出）
		/// </summary>
		public string CurrentLanguage
		{
			get { return m_currentLanguage; }
			set { m_currentLanguage = value == null ? string.Empty : value; }
		}

		protected string _WorkflowCurrentLanguage
		{
			get { return m_currentLanguage; }
		}

		/// <summary>
		/// 本条是否要记录
		/// </summary>
		protected bool IsNeedToRecord
		{
			get { return m_isNeedToRecord; }
			set { m_isNeedToRecord = value; }
		}

		/// <summary>
		/// 随本条一起记录的下级记录
		/// </summary>
		protected ArrayList Recorders
		{
			get { return m_recorders; }
		}

		/// <summary>
		/// 记录本条的动作，默认为新增
		/// </summary>
		protected DoRecordDelegate DoRecord
		{
			get { return m_doRecord; }
			set { m_doRecord = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// 本条记录的内容
		/// </summary>
		protected abstract string GetXml();

		/// <summary>
		/// 记录：本条（需要记录时）及其下级记录
		/// </summary>
		public void Record()
		{
			if (m_isNeedToRecord && m_doRecord != null)
			{
				m_doRecord();
			}
			foreach (DefaultRecoder recorder in m_recorders)
			{
				recorder.Record();
			}
		}

		public virtual void Save()
		{
			m_rawXml = GetXml();
			m_planStatus = BaseInfo.HrPlanEnableStatus;
			m_id = RecoderDB.Create(RecoderType, m_sourceID, m_eventSource, m_operator, m_rawXml,
				m_createDate == minDate ? DateTime.Now : m_createDate, m_planStatus);
		}

		public virtual void Update()
		{
			m_rawXml = GetXml();
			RecoderDB.Update(m_id, m_createDate, m_rawXml);
		}

		public virtual void Delete()
		{
			RecoderDB.Delete(m_id);
		}

		/// <summary>
		/// 由记录行读入
		/// </summary>
		public void Load(DataRow row)
		{
			m_id = DbUtils.GetGuidValue(row["ID"]);
			m_sourceID = DbUtils.GetGuidValue(row["SourceID"]);
			m_eventSource = DbUtils.GetStringValue(row["SourceName"]);
			m_createDate = Convert.IsDBNull(row["CreateDate"]) ? minDate : (DateTime)row["CreateDate"];
			m_operator = DbUtils.GetGuidValue(row["Operator"]);
			m_rawXml = DbUtils.GetStringValue(row["Description"]);
			m_planStatus = Convert.IsDBNull(row["PlanStatus"]) ? string.Empty : row["PlanStatus"].ToString();
		}

		/// <summary>
		/// 读入或保存的记录内容原文
		/// </summary>
		protected string GetRawXml()
		{
			return m_rawXml;
		}

		/// <summary>
		/// 记录内容中名为 name 的项的文字；内容不是 XML 或没有该项时为空串
		/// </summary>
		protected string GetValue(string name)
		{
			if (m_rawXml == null || !m_rawXml.StartsWith("<"))
			{
				return string.Empty;
			}
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(m_rawXml);
				// The recorders write <Reason> and read "reason": an element is found whatever its case.
				XmlElement element = null;
				foreach (XmlNode node in doc.DocumentElement.ChildNodes)
					if (node is XmlElement && string.Equals(node.Name, name, StringComparison.OrdinalIgnoreCase)) { element = (XmlElement)node; break; }
				return element == null ? string.Empty : element.InnerText;
			}
			catch (XmlException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// 记录文字所用的语言：调用者给出的，否则为会话的语言
		/// </summary>
		protected string GetCurrentLanguage()
		{
			if (m_currentLanguage.Length > 0)
			{
				return m_currentLanguage;
			}
			HttpContext context = HttpContext.Current;
			if (context != null && context.Session != null && context.Session["CurrentLanguage"] != null)
			{
				return context.Session["CurrentLanguage"].ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// 人力规划是否启用（规划状态）
		/// </summary>
		protected bool IsPlanStaus()
		{
			return BaseInfo.HrPlanEnableStatus == "1";
		}

		/// <summary>
		/// 执行给定的查询（历史记录列表）
		/// </summary>
		public static DataTable LoadData(string sql)
		{
			return RecoderDB.LoadData(sql);
		}
		#endregion
	}
}
