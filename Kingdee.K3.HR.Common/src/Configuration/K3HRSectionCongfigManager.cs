using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace Kingdee.K3.HR.Common.Configuration
{
    /// <summary>
    /// 读取以名称为键的配置节，例：
    /// &lt;ClientLayoutCtrl&gt;
    ///   &lt;add name="控件类型全名" Type="布局处理类型全名,程序集名" /&gt;
    /// &lt;/ClientLayoutCtrl&gt;
    /// 配置节以 K3HRSectionCongfigManager 为处理程序声明；每个子元素的 name 为键，其余属性为值。
    /// </summary>
    public class K3HRSectionCongfigManager : IConfigurationSectionHandler
    {
        /// <summary>
        /// 配置节的内容；没有此配置节时为空
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetDictFromConfig(string sectionName)
        {
            Dictionary<string, Dictionary<string, string>> dict = System.Configuration.ConfigurationManager.GetSection(sectionName) as Dictionary<string, Dictionary<string, string>>;
            return dict ?? new Dictionary<string, Dictionary<string, string>>();
        }

        public object Create(object parent, object configContext, XmlNode section)
        {
            Dictionary<string, Dictionary<string, string>> dict = new Dictionary<string, Dictionary<string, string>>();
            foreach (XmlNode node in section.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null || !element.HasAttribute("name"))
                    continue;
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    if (attribute.Name != "name")
                        values[attribute.Name] = attribute.Value;
                }
                dict[element.GetAttribute("name")] = values;
            }
            return dict;
        }
    }
}
