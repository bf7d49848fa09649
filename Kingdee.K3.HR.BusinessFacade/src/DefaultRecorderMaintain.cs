using System;
using System.Data;
using System.Xml;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 记录一次变更记录的动作：Save 新增、Update 改写。
    /// </summary>
    public delegate void DoRecordDelegate();

    /// <summary>
    /// 变更记录（ORG_Record_Info）维护的基类：子类给出记录类型与内容（GetXml，
    /// 形如 &lt;log type="n"&gt;&lt;desc&gt;…&lt;/desc&gt;…&lt;/log&gt;），基类负责读写记录并按名称取内容中的值。
    /// Record 在 IsNeedToRecord 时按 DoRecord（默认为新增）记下本条。
    /// </summary>
    public abstract class DefaultRecorderMaintain
    {
        #region 字段
        /// <summary>未给定的日期</summary>
        public static readonly DateTime minDate = DateTime.MinValue;

        private Guid m_id = Guid.Empty;
        private Guid m_operator = Guid.Empty;
        private Guid m_sourceID = Guid.Empty;
        private string m_eventSource = string.Empty;
        private DateTime m_createDate = minDate;
        private string m_rawXml = string.Empty;
        private bool m_isNeedToRecord;
        private DoRecordDelegate m_doRecord;
        #endregion

        #region 构造函数
        protected DefaultRecorderMaintain()
        {
            m_doRecord = new DoRecordDelegate(this.Save);
        }
        #endregion

        #region 属性
        /// <summary>变更类型</summary>
        public abstract int RecoderType { get; }

        /// <summary>变更描述</summary>
        public abstract string Desc { get; }

        /// <summary>记录ID</summary>
        public Guid ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>操作人（用户ID）</summary>
        public Guid OperatorID
        {
            get { return m_operator; }
            set { m_operator = value; }
        }

        /// <summary>事件源的ID（职员、职位或组织单元）</summary>
        public Guid SourceID
        {
            get { return m_sourceID; }
            set { m_sourceID = value; }
        }

        /// <summary>事件源的路径，如“公司->部门->职员”</summary>
        public string EventSource
        {
            get { return m_eventSource; }
            set { m_eventSource = value; }
        }

        /// <summary>记录时间；未给定时保存为当前时间</summary>
        public DateTime CreateDate
        {
            get { return m_createDate; }
            set { m_createDate = value; }
        }

        /// <summary>本条是否要记录</summary>
        protected bool IsNeedToRecord
        {
            get { return m_isNeedToRecord; }
            set { m_isNeedToRecord = value; }
        }

        /// <summary>记录本条的动作，默认为新增</summary>
        protected DoRecordDelegate DoRecord
        {
            get { return m_doRecord; }
            set { m_doRecord = value; }
        }
        #endregion

        #region 方法
        /// <summary>本条记录的内容</summary>
        protected abstract string GetXml();

        /// <summary>记录本条（需要记录时）</summary>
        public void Record()
        {
            if (m_isNeedToRecord && m_doRecord != null)
            {
                m_doRecord();
            }
        }

        /// <summary>新增记录；人力规划启用时记为规划状态（1）</summary>
        public virtual void Save()
        {
            m_rawXml = GetXml();
            string planStatus = new SystemSetting().IsSystemProfileSetTrue("PlanEnableStatus") ? "1" : "0";
            m_id = new RecorderDB().Create(RecoderType, m_sourceID, m_eventSource, m_operator, m_rawXml,
                m_createDate == minDate ? DateTime.Now : m_createDate, planStatus);
        }

        /// <summary>改写记录 ID 的内容</summary>
        public virtual void Update()
        {
            m_rawXml = GetXml();
            new RecorderDB().Update(m_id, m_createDate, m_rawXml);
        }

        /// <summary>由记录行读入</summary>
        public void Load(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["ID"]);
            m_sourceID = DbUtils.GetGuidValue(row["SourceID"]);
            m_eventSource = DbUtils.GetStringValue(row["SourceName"]);
            m_createDate = Convert.IsDBNull(row["CreateDate"]) ? minDate : (DateTime)row["CreateDate"];
            m_operator = DbUtils.GetGuidValue(row["Operator"]);
            m_rawXml = DbUtils.GetStringValue(row["Description"]);
        }

        /// <summary>记录内容中名为 name 的项的文字；内容不是 XML 或没有该项时为空串</summary>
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
        #endregion
    }
}
