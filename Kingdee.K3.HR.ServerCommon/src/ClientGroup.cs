using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ServerCommon
{
    /// <summary>
    /// 服务端已登录客户端的登记表。当前客户端由调用上下文中的 "userinfo"(UserIdentity)的ID确定。
    /// </summary>
    public static class ClientGroup
    {
        private static readonly Dictionary<Guid, Client> clients = new Dictionary<Guid, Client>();

        /// <summary>
        /// 登记客户端，并设为当前客户端(调用上下文中的 "userinfo")
        /// </summary>
        public static void Register(Client client)
        {
            lock (clients)
            {
                client.LastCallTime = DateTime.Now;
                clients[client.Identity] = client;
            }
            CallContext.SetData("userinfo", new UserIdentity(client.Identity,
                client.User == null ? null : client.User.ConnectionString,
                client.Session == null ? null : client.Session.Language));
        }

        public static void Remove(Guid identity)
        {
            lock (clients)
            {
                clients.Remove(identity);
            }
        }

        public static List<Client> GetAll()
        {
            lock (clients)
            {
                return new List<Client>(clients.Values);
            }
        }

        /// <summary>
        /// 调用上下文中的客户端标识；没有时为 Guid.Empty
        /// </summary>
        public static Guid GetCurrentIdentity()
        {
            UserIdentity identity = CallContext.GetData("userinfo") as UserIdentity;
            return identity == null ? Guid.Empty : identity.ID;
        }

        /// <summary>
        /// 没有登记时返回 null
        /// </summary>
        public static Client GetCurrent(Guid identity)
        {
            lock (clients)
            {
                Client client;
                return clients.TryGetValue(identity, out client) ? client : null;
            }
        }

        public static Client GetCurrent()
        {
            return GetCurrent(GetCurrentIdentity());
        }

        /// <summary>
        /// 当前客户端的最后调用时间
        /// </summary>
        public static void UpdateLastTime()
        {
            Client client = GetCurrent();
            if (client != null)
            {
                client.LastCallTime = DateTime.Now;
            }
        }

        /// <summary>
        /// 当前职员ID；未关联职员时为空
        /// </summary>
        public static Guid GetCurrentEmpID()
        {
            Client client = GetCurrent();
            return client.HRUser == null ? Guid.Empty : client.HRUser.EM_ID;
        }

        /// <summary>
        /// 当前用户有权限的组织编码条件，fieldName 为比较的编码字段；没有时为空串
        /// </summary>
        public static string GetCurrentPermissionUnitCode(string fieldName)
        {
            Client client = GetCurrent();
            if (client == null || client.HRUser == null || string.IsNullOrEmpty(client.HRUser.PermissionUnitCode))
            {
                return string.Empty;
            }
            return string.Format(client.HRUser.PermissionUnitCode, fieldName);
        }

        /// <summary>
        /// 当前客户端的连接属性串
        /// </summary>
        public static string GetPropsString()
        {
            Client client = GetCurrent();
            return client == null || client.User == null ? string.Empty : client.User.DBConnectString;
        }
    }
}
