using System;

namespace Kingdee.K3.HR.Common.EventArgs
{
    /// <summary>
    /// 服务端广播给客户端的消息
    /// </summary>
    [Serializable]
    public class BroadCastEventArgs : System.EventArgs
    {
        public BroadCastEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>
    /// 客户端收到服务器终止的通知
    /// </summary>
    public delegate void ServerTerminatedHandler(object sender, BroadCastEventArgs e);

    /// <summary>
    /// 客户端订阅服务端事件的对象：服务端经远程调用回调它，它再在客户端引发事件
    /// </summary>
    public class ClientSubscibeEvent : MarshalByRefObject
    {
        public event ServerTerminatedHandler ServerTerminated;

        /// <summary>
        /// 由服务端的 OnServerTerminated 事件回调
        /// </summary>
        public void SetServerTerminated(object sender, System.EventArgs e)
        {
            ServerTerminatedHandler handler = ServerTerminated;
            if (handler != null)
            {
                handler(sender, new BroadCastEventArgs(string.Empty));
            }
        }

        /// <summary>
        /// 订阅对象在客户端退出前一直有效
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
