using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace Kingdee.K3.HR.ServerCommon.Configuration
{
    /// <summary>
    /// 配置节 "Kingdee.K3.HR" 的处理程序，例：
    /// &lt;Kingdee.K3.HR&gt;
    ///   &lt;F7Classes&gt;&lt;add key="F7类型" value="类型全名,程序集名"/&gt;&lt;/F7Classes&gt;
    ///   &lt;ScheduleClasses&gt;&lt;add key="计划任务类型ID" value="类型全名,程序集名"/&gt;&lt;/ScheduleClasses&gt;
    /// &lt;/Kingdee.K3.HR&gt;
    /// </summary>
    public class ServerConfigurationManager : IConfigurationSectionHandler
    {
        public ServerConfigurationManager()
        {
            F7ClassCollection = new ClassCollectionSection();
            ScheduleClassCollection = new ClassCollectionSection();
        }

        /// <summary>F7服务类</summary>
        public ClassCollectionSection F7ClassCollection { get; private set; }

        /// <summary>计划任务服务类</summary>
        public ClassCollectionSection ScheduleClassCollection { get; private set; }

        public object Create(object parent, object configContext, XmlNode section)
        {
            ServerConfigurationManager config = new ServerConfigurationManager();
            config.F7ClassCollection.Read(section.SelectSingleNode("F7Classes"));
            config.ScheduleClassCollection.Read(section.SelectSingleNode("ScheduleClasses"));
            return config;
        }
    }

    /// <summary>
    /// 键与类型名的列表
    /// </summary>
    public class ClassCollectionSection
    {
        public ClassCollectionSection()
        {
            ClassCollection = new List<KeyValuePair<string, string>>();
        }

        public List<KeyValuePair<string, string>> ClassCollection { get; private set; }

        internal void Read(XmlNode node)
        {
            if (node == null)
            {
                return;
            }
            foreach (XmlNode add in node.SelectNodes("add"))
            {
                ClassCollection.Add(new KeyValuePair<string, string>(add.Attributes["key"].Value, add.Attributes["value"].Value));
            }
        }
    }
}
