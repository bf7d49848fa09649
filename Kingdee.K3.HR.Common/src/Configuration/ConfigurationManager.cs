using System;
using System.Configuration;
using System.Xml;

namespace Kingdee.K3.HR.Common.Configuration
{
    /// <summary>
    /// 客户端配置节 "Kingdee.K3.HR" 的处理程序，例：
    /// &lt;Kingdee.K3.HR&gt;
    ///   &lt;CardManager enable="true" readingClassName="类型全名,程序集名" scanInterval="500" /&gt;
    /// &lt;/Kingdee.K3.HR&gt;
    /// </summary>
    public class ConfigurationManager : IConfigurationSectionHandler
    {
        public ConfigurationManager()
        {
            CardManagerConfig = new CardManagerConfiguration();
        }

        /// <summary>二代身份证读取设置</summary>
        public CardManagerConfiguration CardManagerConfig { get; private set; }

        public object Create(object parent, object configContext, XmlNode section)
        {
            ConfigurationManager config = new ConfigurationManager();
            XmlElement card = section.SelectSingleNode("CardManager") as XmlElement;
            if (card != null)
            {
                config.CardManagerConfig.Enable = string.Equals(card.GetAttribute("enable"), "true", StringComparison.OrdinalIgnoreCase);
                config.CardManagerConfig.ReadingClassName = card.GetAttribute("readingClassName");
                if (card.HasAttribute("scanInterval"))
                {
                    config.CardManagerConfig.ScanInterval = Convert.ToDouble(card.GetAttribute("scanInterval"));
                }
            }
            return config;
        }
    }

    /// <summary>
    /// 二代身份证读取设置：是否启用、读取类、扫描间隔(毫秒)
    /// </summary>
    public class CardManagerConfiguration
    {
        public bool Enable { get; set; }
        public string ReadingClassName { get; set; }
        public double ScanInterval { get; set; } = 500;
    }
}
