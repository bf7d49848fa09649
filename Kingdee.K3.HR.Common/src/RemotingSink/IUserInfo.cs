using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.Common.RemotingSink
{
    /// <summary>
    /// 提供随远程调用传给服务端的调用者身份
    /// </summary>
    public interface IUserInfo
    {
        UserIdentity User { get; }
    }
}
