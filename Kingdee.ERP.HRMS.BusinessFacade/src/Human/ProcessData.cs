using System;
using System.Collections;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 流程关键数据（流程变量，Wf_ProcesseVariants）：业务表单交给流程的一项数据，如“职员姓名”。
    /// </summary>
    [Serializable]
    public class ProcessFormKeyData
    {
        private Guid m_id;
        private Guid m_processId;
        private string m_name;
        private string m_nameEN;
        private string m_nameCHT;
        private DataType m_dataType;

        public ProcessFormKeyData(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["ID"]);
            m_processId = DbUtils.GetGuidValue(row["ProcessId"]);
            m_name = DbUtils.GetStringValue(row["Name"]);
            if (row.Table.Columns.Contains("DataType"))
            {
                m_dataType = (DataType)DbUtils.GetInt32Value(row["DataType"], 0);
                m_nameEN = DbUtils.GetStringValue(row["Name_EN"]);
                m_nameCHT = DbUtils.GetStringValue(row["Name_CHT"]);
            }
        }

        public Guid ID
        {
            get { return m_id; }
        }

        public Guid ProcessId
        {
            get { return m_processId; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public string Name_EN
        {
            get { return m_nameEN; }
        }

        public string Name_CHT
        {
            get { return m_nameCHT; }
        }

        public DataType DataType
        {
            get { return m_dataType; }
        }

        /// <summary>
        /// 流程的全部关键数据（ProcessFormKeyData），按名称排列
        /// </summary>
        public static ArrayList List(string processId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT ID, ProcessId, Name, DataType, Name_EN, Name_CHT FROM Wf_ProcesseVariants WHERE ProcessId = ? ORDER BY Name", out dt,
                DbUtils.MakeGuidInParam("ProcessId", new Guid(processId)));
            ArrayList list = new ArrayList();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(new ProcessFormKeyData(row));
            }
            return list;
        }

        /// <summary>
        /// 流程中某名称的关键数据；没有时为 null
        /// </summary>
        public static ProcessFormKeyData GetInstance(Guid processId, string name)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT ID, ProcessId, Name FROM Wf_ProcesseVariants WHERE ProcessId = ? AND Name = ?", out dt,
                DbUtils.MakeGuidInParam("ProcessId", processId), DbUtils.MakeNVarCharInParam("Name", name, 100));
            return dt == null || dt.Rows.Count == 0 ? null : new ProcessFormKeyData(dt.Rows[0]);
        }

        /// <summary>
        /// 流程的全部关键数据（ID、ProcessId、Name）
        /// </summary>
        public static DataTable GetProcessVariants(Guid processId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT ID, ProcessId, Name FROM Wf_ProcesseVariants WHERE ProcessId = ?", out dt,
                DbUtils.MakeGuidInParam("ProcessId", processId));
            return dt;
        }
    }

    /// <summary>
    /// 流程数据：业务表单填入流程关键数据的值（显示值及其对应的ID）
    /// </summary>
    public interface IProcessData
    {
        string ProcessId { get; }
        void SetValue(ProcessFormKeyData keyData, string value);
        void SetValueID(ProcessFormKeyData keyData, string valueId);
        string GetValue(ProcessFormKeyData keyData);
        Guid GetID(ProcessFormKeyData keyData);
        /// <summary>按名称存放的附加值（不是流程的关键数据），如“申请日期”“来源类型”，供业务处理程序读取</summary>
        void SetTempValue(string name, string value);
        string GetTempValue(string name);
        string CopyToXmlString();
    }

    /// <summary>
    /// 流程数据，按关键数据ID保存，随流程实例以XML存放（Wf_ProcessInstances.ProcessData）
    /// </summary>
    [Serializable]
    public class ProcessFormData : IProcessData
    {
        private string m_processId;
        private Hashtable m_values = new Hashtable();
        private Hashtable m_valueIds = new Hashtable();
        private Hashtable m_tempValues = new Hashtable();

        public ProcessFormData(string processId)
        {
            m_processId = processId;
        }

        public string ProcessId
        {
            get { return m_processId; }
        }

        public void SetValue(ProcessFormKeyData keyData, string value)
        {
            m_values[keyData.ID] = value;
        }

        public void SetValueID(ProcessFormKeyData keyData, string valueId)
        {
            m_valueIds[keyData.ID] = valueId;
        }

        public string GetValue(ProcessFormKeyData keyData)
        {
            return keyData == null ? null : (string)m_values[keyData.ID];
        }

        /// <summary>
        /// 关键数据值的ID；没有或不是ID时为 Guid.Empty
        /// </summary>
        public Guid GetID(ProcessFormKeyData keyData)
        {
            string id = keyData == null ? null : (string)m_valueIds[keyData.ID];
            try
            {
                return id == null || id.Length == 0 ? Guid.Empty : new Guid(id);
            }
            catch (FormatException)
            {
                return Guid.Empty;
            }
        }

        public void SetTempValue(string name, string value)
        {
            m_tempValues[name] = value;
        }

        /// <summary>
        /// 按名称存放的附加值；没有时为 null
        /// </summary>
        public string GetTempValue(string name)
        {
            return (string)m_tempValues[name];
        }

        public string CopyToXmlString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("ProcessData");
            root.SetAttribute("ProcessId", m_processId);
            doc.AppendChild(root);
            ArrayList keys = new ArrayList(m_values.Keys);
            foreach (object key in m_valueIds.Keys)
            {
                if (!keys.Contains(key)) keys.Add(key);
            }
            foreach (Guid key in keys)
            {
                XmlElement item = doc.CreateElement("Item");
                item.SetAttribute("KeyDataID", key.ToString());
                if (m_values.ContainsKey(key)) item.SetAttribute("Value", (string)m_values[key]);
                if (m_valueIds.ContainsKey(key)) item.SetAttribute("ValueID", (string)m_valueIds[key]);
                root.AppendChild(item);
            }
            foreach (DictionaryEntry entry in m_tempValues)
            {
                XmlElement temp = doc.CreateElement("Temp");
                temp.SetAttribute("Name", (string)entry.Key);
                temp.SetAttribute("Value", (string)entry.Value);
                root.AppendChild(temp);
            }
            return doc.OuterXml;
        }

        /// <summary>
        /// 由 CopyToXmlString 的结果还原
        /// </summary>
        public static ProcessFormData FromXmlString(string processId, string xml)
        {
            ProcessFormData data = new ProcessFormData(processId);
            if (xml == null || xml.Length == 0)
            {
                return data;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement item in doc.DocumentElement.SelectNodes("Item"))
            {
                Guid key = new Guid(item.GetAttribute("KeyDataID"));
                if (item.HasAttribute("Value")) data.m_values[key] = item.GetAttribute("Value");
                if (item.HasAttribute("ValueID")) data.m_valueIds[key] = item.GetAttribute("ValueID");
            }
            foreach (XmlElement temp in doc.DocumentElement.SelectNodes("Temp"))
            {
                data.m_tempValues[temp.GetAttribute("Name")] = temp.GetAttribute("Value");
            }
            return data;
        }
    }

    public class ProcessDataFactory
    {
        public static IProcessData CreateProcessData(string processId)
        {
            return new ProcessFormData(processId);
        }
    }
}
