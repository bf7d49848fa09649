using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
	/// <summary>
	/// 日志设置的接口类
	/// </summary>
	public interface ILogSetting
	{
		/// <summary>
		/// 日志设置的Xml文档结点
		/// </summary>
		XmlDocument LogSettingXmlDoc
		{
			// Callers get the whole settings document. Anything they change on it is shared with
			// every other reader of this setting.
			get;
		}

	}
}
