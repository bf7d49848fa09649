/*
 * Forwards an online help request to the HelpLib web service and reports its failures as a
 * ServerException with a localised message. The service address is read once from the
 * k3hrwebservice application setting and then kept in a static field for later calls.
 */
using Kingdee.K3.HR.BusinessFacade.HelpWebService;
using Kingdee.K3.HR.Common.ExceptionHandle;
using Kingdee.K3.HR.Common.Configuration;
using System.Net;
using System.IO;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class HelpLib 
    {
        private static string webServiceUrl = null;

        /// <summary>
        /// 在线帮助
        /// </summary>
        /// <param name="language"></param>
        /// <param name="projectid"></param>
        /// <param name="curHwnd"></param>
        /// <param name="key"></param>
        /// <param name="lngMode"></param>
        /// <param name="strSub"></param>
        /// <param name="lngType"></param>
        /// <returns></returns>
        public static string ShowHELP(string language, string projectid, int curHwnd, string key, int lngMode, string strSub, int lngType)
        {
            try
            {
                // A new proxy is built on each call, pointed at the cached address.
                Kingdee.K3.HR.BusinessFacade.HelpWebService.HelpLib me = new Kingdee.K3.HR.BusinessFacade.HelpWebService.HelpLib(GetWebServiceUrl);
                return me.ShowHELP(language, projectid, curHwnd, key, lngMode, strSub, lngType);
            }
            catch (System.Web.Services.Protocols.SoapException)
            {
                // SOAP faults are not logged, unlike the network errors below; both map to the
                // same message.
                throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", SubSystemType.HR));
            }
            catch (WebException  ex)
            {
                LogProxy.Write("web service error", ex);
                throw new ServerException(ResManager.LoadKDString("Web服务不可用！", "005036014784", SubSystemType.HR));
            }
        }

        //获取web服务地址
        private static string GetWebServiceUrl
        {
            get
            {
                // Computed on first use; an empty setting leaves just the file name.
                if (webServiceUrl == null)
                {
                    string clientPath = AppConfiguration.GetAppSettingValue("k3hrwebservice");
                    // Path.Combine adds a separator only when the setting does not already end
                    // with one.
                    webServiceUrl = Path.Combine(clientPath, "HelpLib.asmx");
                }
                return webServiceUrl;
            }
        }
    }
}
