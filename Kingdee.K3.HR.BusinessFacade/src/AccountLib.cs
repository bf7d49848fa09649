/*
 * Reaches a remote account web service for company lists, account lists, the HR server's account
 * sets, the transfer server address and the granted employee count. Every public method builds a
 * fresh proxy on the URL cached by GetWebServiceUrl, passes its arguments through unchanged and
 * returns the proxy's result. Four methods turn SOAP faults and network failures into a
 * ServerException with the localized "service unavailable" text, and log only the network
 * failures. GetHRSerciveAcctList instead wraps any exception in a plain Exception and keeps the
 * original as its inner exception.
 */
namespace Kingdee.K3.HR.BusinessFacade
{
	using System;
	using System.Data;
	using Kingdee.K3.HR.Common.Configuration;
	using System.IO;
	using System.Web.Services.Protocols;
	using Kingdee.K3.HR.Common.ExceptionHandle;
	using System.Net;
	using Kingdee.K3.HR.Common.Log;
	using Kingdee.K3.HR.Common.Resource;

	/// <summary>
	/// 帐套及账户管理组件
	/// </summary>
	public class AccountLib
	{
		#region 属性
		/// <summary>
		/// Static cache shared by all calls; null means the setting has not been read yet, so
		/// configuration is consulted at most once after it is filled.
		/// </summary>
		private static string webServiceUrl = null;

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
					// Path.Combine appends the endpoint file name to the configured base and adds
					// a separator only when the base does not already end with one.
					webServiceUrl = Path.Combine(url, "accountlib.asmx");

				}

				return webServiceUrl;
			}
		}
		#endregion
		/// <summary>
		/// 获取公司列表
		/// </summary>
		/// <param name="language">多语言用语系编号</param>
		/// <returns>公司列表（WMS号码/公司ID号）</returns>
		public static DataSet GetCompanyList(string language)
		{
			try
			{
				// The proxy is created per call, so the cached URL is the only state shared
				// between calls.
				BusinessFacade.AccountWebService.AccountLib service = new AccountWebService.AccountLib( GetWebServiceUrl );
				return service.GetCompanyList( language );
			}
			catch (SoapException)
			{
				// The SoapException is dropped without logging and is not attached to the new
				// exception, so callers see only the localized message.
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
			catch(WebException ex)
			{
				// Network-level failures are logged before being replaced, because the thrown
				// ServerException does not carry the original exception.
				LogProxy.Write("web service error", ex);
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
		}

		/// <summary>
		/// 获取账户列表
		/// </summary>
		/// <param name="language">多语言用语系编号</param>
		/// <param name="companyNumber">公司编号</param>
		/// <param name="password">密码</param>
		/// <returns>账户列表(数据库名/数据库ID)</returns>
		public static DataSet GetAccountList( string language, string companyNumber, string password)
		{
			try
			{
				BusinessFacade.AccountWebService.AccountLib service = new AccountWebService.AccountLib(GetWebServiceUrl);
				return service.GetAccountList( language, companyNumber, password);
			}
			catch (SoapException)
			{
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
			catch(WebException ex)
			{
				LogProxy.Write("web service error", ex);
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
		}

		/// <summary>
		/// 获取HR服务器的帐套列表
		/// </summary>
		/// <param name="language">多语言用语系编号</param>
		/// <returns>为HR服务器的帐套列表</returns>
		public static DataSet GetHRSerciveAcctList(string language)
		{
			try
			{
				BusinessFacade.AccountWebService.AccountLib service = new AccountWebService.AccountLib(GetWebServiceUrl);
				return service.GetHRSerciveAcctList( language);
			}
			catch(Exception ex)
			{
				// This LoadKDString overload takes no ResourceProxy.Language argument, unlike the
				// one used in the other methods.
				throw new Exception(ResManager.LoadKDString("Web服务不可用！", "005036014784", SubSystemType.HR, new object[0]), ex);
			}
		}

		/// <summary>
		/// 获取传输服务器地址
		/// </summary>
		/// <param name="language">多语言用语系编号</param>
		/// <returns></returns>
		public static string GetPortServerAddress( string language )
		{
			try
			{
				BusinessFacade.AccountWebService.AccountLib service = new AccountWebService.AccountLib(GetWebServiceUrl);
				return service.GetPortServerAddress( language );
			}
			catch (SoapException)
			{
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
			catch(WebException ex)
			{
				LogProxy.Write("web service error", ex);
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
		}

		/// <summary>
		/// 得到授权的数量
		/// </summary>
		/// <param name="language">多语言用语系编号</param>
		/// <returns></returns>
		public static int GetGrantEmployeeSum( string language )
		{
			try
			{
				BusinessFacade.AccountWebService.AccountLib service = new AccountWebService.AccountLib(GetWebServiceUrl);
				return service.GetGrantEmployeeSum( language );
			}
			catch (SoapException)
			{
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
			catch(WebException ex)
			{
				LogProxy.Write("web service error", ex);
				throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", ResourceProxy.Language, SubSystemType.HR, new object[0]));
			}
		}
	}
}
