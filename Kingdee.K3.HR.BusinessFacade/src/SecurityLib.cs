/*
 * Security checks for the current client identity, each forwarded to one shared SecurityService.
 * Every public check first gets a connection descriptor from K3Connect. K3Connect caches a
 * K3ConnectString per identity GUID in CacheManager and builds it from ClientGroup's property
 * string only when the cache has none. AccessCheck always asks the service to raise errors. It
 * wraps any exception in SecurityException, keeping the message and the original as inner
 * exception. IsAdmin lets exceptions through unchanged.
 */
using System;

using Kingdee.K3.PUBLIC.CommonService;
using Kingdee.K3.HR.Common.ExceptionHandle;
using Kingdee.K3.HR.Common.Cache;
using Kingdee.K3.HR.ServerCommon;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 用于安全校验的
    /// </summary>
    public static class SecurityLib
    {
        /// <summary>
        /// With an explicit static constructor, even an empty one, the security field initializer
        /// runs when the class is first used, not at an earlier time the runtime may choose.
        /// </summary>
        static SecurityLib()
        { 
        }

        private static SecurityService security = new SecurityService();

        private static bool IsAdministrator(K3ConnectString sDsn)
        {
            return security.IsAdministrator(sDsn);
        }

        private static bool IsAdministrator(K3ConnectString sDsn, int iUserID)
        {
            return security.IsAdministrator(sDsn, iUserID);
        }

        private static bool AccessCheck(K3ConnectString sDsn, int ObjectType, int ObjectID, int DesiredAccess, bool bRaiseError, string Source)
        {
            return security.AccessCheck(sDsn, ObjectType, ObjectID, DesiredAccess, bRaiseError, Source);
        }

        private static K3ConnectString K3Connect()
        {
            object cObject;
            K3ConnectString sDsn = null;
            Guid cKingdeeID = ClientGroup.GetCurrentIdentity();

            // For identity GUID g the key is "/_g/K3ConnectionString/". An entry stays in use as
            // long as the cache holds it; nothing here refreshes or removes it.
            string key = string.Format("/_{0}/K3ConnectionString/", cKingdeeID);
            cObject = CacheManager.Instance().RetrieveObject(key);
            if (cObject != null)
            {
                sDsn = (K3ConnectString)cObject;
            }
            else
            {
                sDsn = new K3ConnectString(ClientGroup.GetPropsString());
                CacheManager.Instance().AddObject(key, sDsn);
            }
            return sDsn;
        }

        public static bool IsAdmin()
        {
            return SecurityLib.IsAdministrator(SecurityLib.K3Connect());
        }
        public static bool IsAdmin(int userID)
        {
            return SecurityLib.IsAdministrator(SecurityLib.K3Connect(), userID);
        }
        public static bool AccessCheck(int objectType, int objectID, int accessMask)
        {
            bool result = false;
            try
            {
                // Passes bRaiseError as true and Source as null; whatever the service raises is
                // rethrown below as SecurityException.
                result = SecurityLib.AccessCheck(SecurityLib.K3Connect(), objectType, objectID, accessMask, true, null);
            }
            catch (Exception Error)
            {
                throw new SecurityException(Error.Message, Error);
            }
            return result;
        }
    }
}
