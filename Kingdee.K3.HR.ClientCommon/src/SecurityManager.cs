/*
 * Forwards permission questions to a remote ISecurityService proxy created once, when the type
 * first initializes, and shared by all callers. Most methods return the service's answer
 * unchanged; HasWebPermission answers Guid.Empty locally. AccessCheck(string) combines both kinds
 * of check for a form class. It reads the AuthenticationAttribute on the form type and throws a
 * SecurityException when the required rights are missing.
 */
using System;
using System.Reflection;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Log;

namespace Kingdee.K3.HR.ClientCommon
{
    /// <summary>
    /// 权限管理器
    /// </summary>
    public static class SecurityManager
    {
        /// <summary>
        /// 远程调用安全服务
        /// </summary>
        private static ISecurityService security;
        /// <summary>
        /// 静态构造函数建立对象
        /// </summary>
        static SecurityManager()
        {
            // 从客户端建立对象
            if (security == null)
            {
                // Created once, when the type first initializes; every later call goes through
                // this same proxy.
                security = RemotingHelper.CreateProxy<ISecurityService>();
            }
        }

        /// <summary>
        /// 当前用户是否为超级管理员
        /// </summary>
        /// <returns></returns>
        public static bool IsAdmin()
        {
            return security.IsAdmin();
        }

        /// <summary>
        /// 判断用户是否为为超级用户
        /// </summary>
        /// <param name="userID"></param>
        /// <returns>true：系统管理员，false：普通用户</returns>
        public static bool IsAdmin(int userID)
        {
            return security.IsAdmin(userID);
        }

        /// <summary>
        /// 判断当前用户是否有权限查看编辑单据
        /// </summary>
        /// <param name="objectType">对象类型</param>
        /// <param name="objectID">表头id</param>
        /// <param name="accessMask">掩码</param>
        /// <returns> </returns>
        public static bool AccessCheck(ObjectType objectType, int objectID, int accessMask)
        {
            return security.AccessCheck(objectType, objectID, accessMask);
        }
        /// <summary>
        /// 判断当前用户是否有权限查看编辑单据
        /// </summary>
        /// <param name="objectType">对象类型</param>
        /// <param name="objectID">表头id</param>
        /// <param name="accessMask">掩码</param>
        /// <returns> </returns>
        public static bool AccessCheck(int objectType, int objectID, int accessMask)
        {
            return security.AccessCheck(objectType, objectID, accessMask);
        }

        /// <summary>
        /// WEB角色权限控制
        /// </summary>
        /// <param name="permissionMenuID">菜单ID</param>
        /// <returns>true：有权限，false：无权限</returns>
        public static bool HasWebPermission(Guid permissionMenuID)
        {
            // An empty menu id means no menu permission applies, so it passes without a remote
            // call.
            if (permissionMenuID == Guid.Empty)
                return true;
            return security.HasWebPermission(permissionMenuID);
        }

        /// <summary>
        /// 设置权限
        /// </summary>
        /// <param name="formClass"></param>
        public static void AccessCheck(string formClass)
        {
            // formClass must be a type name that Type.GetType can resolve; a null result makes
            // GetCustomAttribute throw an ArgumentNullException.
            Type type = Type.GetType(formClass);
            AuthenticationAttribute att = Attribute.GetCustomAttribute(type, typeof(AuthenticationAttribute)) as AuthenticationAttribute;
            // A form type without the attribute passes with no check at all.
            if (att != null)
            {
                // ObjectType.Null on the attribute always denies access; the denial is logged with
                // the session user name, then thrown.
                if (att.ObjectType == ObjectType.Null)
                {
                    LogProxy.Write(string.Format(ResManager.LoadKDString("登陆用户：{0} 没有系统设置的权限！", "005034052176", SubSystemType.HR), ClientInfo.Session.UserName));
                    throw new Common.ExceptionHandle.SecurityException(ResManager.LoadKDString("没有系统设置的权限！", "005038010768", SubSystemType.HR));
                }
                // Both checks must pass. Because || short-circuits, the web permission is only
                // queried when the object access check succeeds.
                if (!AccessCheck(att.ObjectType, att.ObjectID, att.AccessMask) || !HasWebPermission(att.PermissionMenuID))
                {
                    LogProxy.Write(string.Format(ResManager.LoadKDString("登陆用户：{0} 没有系统设置的权限！", "005034052176", SubSystemType.HR), ClientInfo.Session.UserName));
                    throw new Common.ExceptionHandle.SecurityException(ResManager.LoadKDString("没有系统设置的权限！", "005038010768", SubSystemType.HR));
                }
            }
        }
    }
}
