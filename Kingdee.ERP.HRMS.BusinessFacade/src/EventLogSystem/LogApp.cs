/*
 * Writes one event log entry for a chosen LogType, but only when that type is switched on in a
 * shared XML settings document. A caller sets the message fields and LogsType, or passes the type
 * to the constructor, assigns the static LogSetting once, then calls WriteEventLog. IsChecked
 * finds the type's element in the settings and, as it reads it, loads the element's logid GUID
 * into m_eventlogID. WriteEventLog passes that GUID and the fields to EventLogNew, then clears
 * only the message and source, so the user account, message type and log type carry over to the
 * next write on the same instance.
 */
using System;
using System.Diagnostics;
using System.Xml;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
	public class LogApp
	{

        /// <summary>
        /// 需要写入日志的用户
        /// </summary>
		private string m_userAccount = "";

        /// <summary>
        /// 需要写入的消息
        /// </summary>
		private string m_message = "";

        /// <summary>
        /// 哪里调用的Log
        /// </summary>
		private string m_source = "";

        /// <summary>
        /// 消息的类型
        /// </summary>
		private EventLogEntryType m_messageType = EventLogEntryType.Information;

        /// <summary>
        /// 日志级别
        /// </summary>
		private LogType m_logType;

        /// <summary>
        /// 日志模块在EventLog中的ID
        /// </summary>
		private Guid m_eventlogID;

        /// <summary>
        /// 在Web程序中获取Xml日志文档的对象的公共访问属性
        /// </summary>
		private static ILogSetting m_iLogSetting;


        #region 公共属性

        /// <summary>
        /// 需要Log的用户
        /// </summary>
		public string UserAccount
		{
			set{m_userAccount = value;}
		}

        /// <summary>
        /// 需要写入的消息
        /// </summary>
		public string Message
		{
			set{m_message = value;}
		}

        /// <summary>
        /// 哪里调用的Log
        /// </summary>
		public string Source
		{
			set{m_source = value;}
		}

        /// <summary>
        /// 消息的类型
        /// </summary>
		public EventLogEntryType MessageType
		{
			set{m_messageType = value;}
		}

        /// <summary>
        /// Log级别
        /// </summary>
		public LogType LogsType
		{
			set
			{
				m_logType = value;
				Init(m_logType);
			}
		}

        /// <summary>
        /// Web程序中获取Xml日志文档的设置文档对象
        /// </summary>
        public static ILogSetting LogSetting
        {
            get 
            {
                if(m_iLogSetting==null)
                    throw new Exception("LogSetting is null");
                return m_iLogSetting;
            }
            set{m_iLogSetting = value;}
        }

        #endregion;

        #region 构造函数
        /// <summary>
        /// 创建一个LogApp的新实例
        /// </summary>
		public LogApp()
		{
			
		}

        /// <summary>
        /// 创建一个LogApp的新实例，指定Logtype
        /// </summary>
        /// <param name="logtype"></param>
		public LogApp(LogType logtype)
		{
            Init(logtype);
		}
		#endregion

        #region 初始化变量
        private void Init(LogType logtype)
        {
            m_logType = logtype;
        }
        #endregion

        /// <summary>
        /// 外部调用Log,开始记日志
        /// </summary>
		public void WriteEventLog()
		{
            // A disabled type returns here without calling ClearMember, so the pending message and
            // source stay set.
            if (!IsChecked(m_logType))
                return;
            // m_eventlogID is filled only inside IsChecked, so this test must come after it.
            if (m_eventlogID == Guid.Empty)
                throw new Exception("日志类型为空！请赋值LogsType = ?");
            EventLogNew eventLog = new EventLogNew(m_eventlogID); 
            eventLog.WriteEntry(m_message, m_source, m_messageType, m_userAccount);
			ClearMember();
		}

		/// <summary>
		/// 根据LogType和配置文件判断日志是否开启
		/// </summary>
		/// <param name="logtype"></param>
		/// <returns>ture or false</returns>
		private bool IsChecked(LogType logtype)
		{
			string logname = logtype.ToString();
			if(logname == null || logname == "")
			{
				return false;
			}
			// LoginErrorLog skips the settings document: it is always enabled and uses a fixed id,
			// so it works even when LogSetting was never assigned.
			if(logtype == LogType.LoginErrorLog)
			{
				m_eventlogID = new Guid("FF1FDC24-4B91-48BD-820D-411D82BDA783");
				return true;
			}
			// A value has several names (LogType.Write is Security) and ToString gives any one of
			// them: the setting is the node of whichever name stands in LogSetting.xml.
			foreach(string name in Enum.GetNames(typeof(LogType)))
			{
				// A settings element for one name sets m_eventlogID even when its checked flag is
				// false. The loop then goes on to the next name that has the same value.
				if((LogType)Enum.Parse(typeof(LogType), name) == logtype && GetXmlNodeChecked(name))
				{
					return true;
				}
			}
			return false;
		}
		
        /// <summary>
        /// 清楚用过的成员变量的值
        /// </summary>
		private void ClearMember()
		{
			m_message = "";
			m_source = "";
		}
        
        /// <summary>
        /// 获得Xml节点是否激活，以及对应EventLog Logid的ID。
        /// </summary>
        /// <param name="nodeTag">节点标记</param>
        /// <returns>
        /// 是否激活
        /// 设置xmlLogid和eventlogType
        /// </returns>
		private bool GetXmlNodeChecked(string nodeTag)
		{
			if(m_iLogSetting != null)
			{
				XmlDocument xmlDoc = m_iLogSetting.LogSettingXmlDoc;
				if(xmlDoc == null)
				{
					throw new Exception("没有获得LogSetting.xml");
				}

				XmlElement root = xmlDoc.DocumentElement;
				// SelectSingleNode treats nodeTag as an XPath, so it matches a child element of
				// the root with that name. A missing element means the type is disabled.
				XmlNode node = root.SelectSingleNode(nodeTag);
				if(node == null)
				{
					return false;
				}
				if(node.NodeType == System.Xml.XmlNodeType.Element)
				{
					XmlElement xmlElement = (XmlElement)node;
					XmlAttributeCollection xmlAttributeCollection = xmlElement.Attributes;
					System.Xml.XmlAttribute xmlChecked = (System.Xml.XmlAttribute)xmlAttributeCollection.GetNamedItem("checked");
					System.Xml.XmlAttribute xmlLogid = (System.Xml.XmlAttribute)xmlAttributeCollection.GetNamedItem("logid");
					string strChecked = xmlChecked.Value.Trim();
					string strLogid = xmlLogid.Value.Trim();
					// The id is stored before the flag is tested, so an unchecked element still
					// overwrites m_eventlogID.
					m_eventlogID = new Guid(strLogid);
					// The value is trimmed and lowercased, so " True " counts as enabled, while
					// any other text, such as "1", does not.
					if(strChecked.ToLower() == "true")
					{
						return true;
					}
					return false;
				}
				return false;
			}
			// Reached only when no settings object was assigned, and then only for types other
			// than LoginErrorLog.
			throw new Exception("没有获得LogSetting.xml");
		}
	}
}
