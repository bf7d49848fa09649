namespace Kingdee.K3.HR.BusinessFacade
{
	using System;
	using System.IO;
	using System.Net;
	using System.Web.Services.Protocols;
	using Kingdee.K3.HR.Common.Configuration;
	using Kingdee.K3.HR.Common.ExceptionHandle;
	using Kingdee.K3.HR.Common.Log;
	using Kingdee.K3.HR.Common.Resource;
	using Kingdee.K3.HR.BusinessFacade.SyncLibWebService;

	/// <summary>
	/// 人事信息同步组件(调用同步Web服务)
	/// </summary>
	public class SyncLib
	{
		private static string webServiceUrl;

		/// <summary>
		/// 从配置文件获取webservice url
		/// </summary>
		private static string GetWebServiceUrl
		{
			get
			{
				if (webServiceUrl == null)
				{
					string url = AppConfiguration.GetAppSettingValue("k3hrwebservice");
					webServiceUrl = Path.Combine(url, "synclib.asmx");
				}
				return webServiceUrl;
			}
		}

		/// <summary>
		/// 更新人事信息
		/// </summary>
		public static bool UpdatePAEmpInfo(string sDsn, string language, UpdatePAEmpInfoReason reason, Guid empID, out string message)
		{
			try
			{
				SyncLibWebService.SyncLib service = new SyncLibWebService.SyncLib(GetWebServiceUrl);
				return service.UpdatePAEmpInfo(sDsn, language, reason, empID, out message);
			}
			catch (SoapException)
			{
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
			catch (WebException ex)
			{
				LogProxy.Write("web service error", ex);
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
		}
	}
}
