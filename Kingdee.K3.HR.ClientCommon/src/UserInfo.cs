/*
 * Implements IUserInfo by returning ClientInfo.UserIdentity, which is read again on every access.
 */
using Kingdee.K3.HR.Common.RemotingSink;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.BusinessFacade.Interface;


namespace Kingdee.K3.HR.ClientCommon
{
    public class UserInfo : IUserInfo
    {
        public UserIdentity User
        {
            get { return ClientInfo.UserIdentity; }
        }
    }
}
