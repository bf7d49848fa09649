/*
 * Static wrappers that forward passport verification, K3 user lookup and port-server address
 * requests to a remote IBaseSetting service. Each call creates a new proxy through RemotingHelper
 * and stores it in the shared static field before calling it, so the field holds only the latest
 * proxy.
 */
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ClientCommon.FactoryService;
namespace Kingdee.K3.HR.ClientCommon
{
    public static class PassportInfo
    {
        private static IBaseSetting baseSetting;

        public  static  int  PassportVerify(string passport)
        {
            baseSetting = RemotingHelper.CreateProxy<IBaseSetting>();
            return baseSetting.Verify(passport);
        }


        public  static  User GetK3User(string connString,string userName)
        {
            baseSetting = RemotingHelper.CreateProxy<IBaseSetting>();
            return baseSetting.GetK3User(connString, userName);
        }

        public static string GetPortServerAddress(string language)
        {
            baseSetting = RemotingHelper.CreateProxy<IBaseSetting>();
            return baseSetting.GetPortServerAddress(language);
        }
    }
}
