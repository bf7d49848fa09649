using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
	/// <summary>
	/// 日志设置：Web 根目录下的 Public/LogSetting.xml。Web 程序启动时以
	/// LogApp.LogSetting = new LogSettingFile(Server.MapPath("~/Public/LogSetting.xml")) 交给 LogApp。
	/// </summary>
	public class LogSettingFile : ILogSetting
	{
		private readonly string m_path;

		public LogSettingFile(string path)
		{
			m_path = path;
		}

		/// <summary>
		/// 每次读取文件，日志设置页面保存后即生效
		/// </summary>
		public XmlDocument LogSettingXmlDoc
		{
			get
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(m_path);
				return xmlDoc;
			}
		}
	}
}
