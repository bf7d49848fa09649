/*
 * Resolves, reads and maintains display schemes for a user and operation type by handing each call
 * to a freshly created data-access object. The default-scheme lookups first ask
 * SchemeDefaultMaintain for the user's chosen scheme ID. When that ID is Guid.Empty they fall back
 * to the fixed scheme for the operation type. Schemes flagged as initial, and every fixed scheme,
 * have their stored name replaced by the localized standard-scheme name before being returned. The
 * overloads that take a user account also pass the result through the real-time employee scheme
 * builder, which turns a null scheme into an exception, and deriving from MarshalByRefObject lets
 * callers in another application domain use an instance by reference.
 */
using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 方案信息维护类
    /// </summary>
    public class SchemeInfoMaintain:MarshalByRefObject,ISchemeInfoMaintain  
    {
        #region 获取方案

        /// <summary>
        /// 根据操作类型和用户ID，取得默认方案对象
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="typeID">操作类型ID</param>
        /// <param name="callFromType">调用模块类型</param>
        /// <param name="empID">职员ID</param>
        /// <returns>方案对象</returns>
        public SchemeInfo GetDefaultScheme(Guid userID, Guid typeID,
            CallFromType callFromType,Guid empID)
        {
            // The user-selected or fixed scheme is resolved first; SchemeInitInfoDB then builds
            // the final default from that scheme and the employee ID.
            SchemeInfo schemeInfo = GetOriginDefaultSchemeInfo(userID, typeID, callFromType);
            SchemeInitInfoDB db = new SchemeInitInfoDB();
            return db.GetDefaultScheme(schemeInfo, empID);
        }

        /// <summary>
        /// 获取默认方案（权限测试用接口）
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="typeID"></param>
        /// <param name="callFromType"></param>
        /// <param name="userAccount"></param>
        /// <returns></returns>
        public SchemeInfo GetDefaultScheme(Guid userID, Guid typeID,
            CallFromType callFromType, string userAccount)
        {
            // Uses the same resolution as the employee overload, but hands the result to the
            // real-time builder keyed by user account instead of SchemeInitInfoDB.
            SchemeInfo schemeInfo = GetOriginDefaultSchemeInfo(userID, typeID, callFromType);
            return GetPARealTimeScheme(schemeInfo, userAccount);
        }    

        /// <summary>
        /// 获取默认方案（用户模块和个人模块设置的默认方案）
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="typeID"></param>
        /// <param name="callFromType"></param>
        /// <returns></returns>
        private SchemeInfo GetOriginDefaultSchemeInfo(Guid userID, Guid typeID, CallFromType callFromType)
        {
            SchemeDefaultMaintain defaultMaintain = new SchemeDefaultMaintain();

            //取得方案ID
            Guid schemeID = defaultMaintain.GetDefaultSchemeID(userID, typeID, callFromType);

            //判断方案有没有取到。如果没有取到，则取固化方案信息
            SchemeInfo schemeInfo = null;
            // Guid.Empty marks that no default is saved for this user, type and calling module;
            // for example, a user who never picked a default for a type gets that type's fixed
            // scheme.
            if (schemeID == Guid.Empty)
            {
                schemeInfo = GetFixedSchemeInfo(typeID);
            }
            else
            {
                // GetSchemeInfo also restores the standard name when the stored scheme is an
                // initial one, so both branches report the standard scheme under the same name.
                schemeInfo = GetSchemeInfo(schemeID);
            }
            return schemeInfo;
        }

        /// <summary>
        /// 根据方案ID取得方案
        /// </summary>
        /// <param name="schemeID">方案ID</param>
        /// <returns>方案信息对象</returns>
        public SchemeInfo GetSchemeInfo(Guid schemeID)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            
            // The data layer returns the stored record; only its name may be overridden below.
            SchemeInfo schemeInfo = db.GetSchemeInfo(schemeID);

            //还原标准方案的名称
            if ((bool)schemeInfo.IsInit)
            {
                // Initial schemes always show the localized standard name, whatever name was saved
                // with them, so a rename of such a scheme is not visible through this method.
                schemeInfo.Name = FixedSchemeName;
            }
            
            return schemeInfo;
        }

        /// <summary>
        /// 获取方案信息（权限测试用接口）
        /// </summary>
        /// <param name="schemeID"></param>
        /// <param name="userAccount"></param>
        /// <returns></returns>
        public SchemeInfo GetSchemeInfo(Guid schemeID, string userAccount)
        {
            SchemeInfo schemeInfo = GetSchemeInfo(schemeID);

            // Reuses the plain lookup, including its name restoration, before building the
            // account-specific real-time scheme.
            return GetPARealTimeScheme(schemeInfo, userAccount);
        }

        /// <summary>
        /// 获取员工职员信息实时方案
        /// </summary>
        /// <param name="schemeInfo">方案信息</param>
        /// <param name="userAccount">用户账号</param>
        /// <returns>方案信息</returns>
        private SchemeInfo GetPARealTimeScheme(SchemeInfo schemeInfo, string userAccount)
        {
            // A null scheme is not passed on but reported as a localized "scheme does not exist"
            // exception.
            if (schemeInfo != null)
            {
                PAItemSchemeInitInfo pAItemSchemeInitInfo = new PAItemSchemeInitInfo();
                // The builder receives the resolved scheme and its return value replaces the local
                // reference, so the caller gets whatever object the builder produces.
                schemeInfo = pAItemSchemeInitInfo.GetRealTimeScheme(schemeInfo, userAccount);
            }
            else
            {
                throw new Exception(ResManager.LoadKDString("您所选择的方案不存在！", "005043054008", SubSystemType.HR));
            }
            return schemeInfo;
        }

        #endregion  

        #region 设置公共属性

        /// <summary>
        /// 设置公共属性
        /// </summary>
        /// <param name="isPublic">是否公共</param>
        /// <param name="schemeID">方案ID</param>
        public void SetPublic(bool isPublic, Guid schemeID)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // Forwards the flag and ID unchanged; no existence or ownership check is made here.
            db.SetPublic(isPublic, schemeID);
        }

        #endregion

        #region 取得方案列表

        /// <summary>
        /// 取得方案列表
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="typeID">操作类型ID</param>
        /// <param name="callFromType">调用模块类型ID</param>
        /// <returns>方案列表DT</returns>
        public DataTable GetSchemeInfoForUser(Guid userID, Guid typeID, CallFromType callFromType)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // The rows come straight from the data layer as a DataTable; unlike GetSchemeInfo, no
            // standard-name restoration is applied to them.
            return db.GetSchemeInfoForUser(userID, typeID, callFromType);
        }

        #endregion

        #region 方案对象的增、删、改操作

        /// <summary>
        /// 添加方案
        /// </summary>
        /// <param name="schemeInfo">方案对象</param>
        public void AddSchemeInfo(SchemeInfo schemeInfo)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // The scheme object is stored as given; name uniqueness is not checked here, so
            // callers rely on IsSchemeNameExist and IsPrivateSchemeNameExist beforehand.
            db.AddSchemeInfo(schemeInfo);
        }

        /// <summary>
        /// 删除方案对象
        /// </summary>
        /// <param name="schemeID">方案ID</param>
        /// <param name="userID">用户ID</param>
        public void DeleteSchemeInfo(Guid schemeID, Guid userID)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // Both IDs are forwarded unchanged; this facade does no ownership or existence check
            // of its own.
            db.DeleteSchemeInfo(schemeID,userID);
        }

        /// <summary>
        /// 更新方案对象
        /// </summary>
        /// <param name="schemeInfo">方案对象</param>
        public void UpdateSchemeInfo(SchemeInfo schemeInfo)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // Like AddSchemeInfo, this writes the object as given without validating its name.
            db.UpdateSchemeInfo(schemeInfo);
        }

        /// <summary>
        /// 更新方案名称
        /// </summary>
        /// <param name="schemeID">方案ID</param>
        /// <param name="schemeName">方案名称</param>
        public void UpdateSchemeName(Guid schemeID, string schemeName)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // Only the name is written, but GetSchemeInfo and GetFixedSchemeInfo still show the
            // standard name for initial and fixed schemes regardless of what is stored.
            db.UpdateSchemeName(schemeID, schemeName);
        }

        #endregion

        #region 方案判断操作

        /// <summary>
        /// 判断方案名称是否已经存在
        /// </summary>
        /// <param name="schemeName">方案名称</param>
        /// <param name="schemeID">方案ID</param>
        /// <param name="typeID">操作类型ID</param>
        /// <returns>是否存在</returns>
        public bool IsSchemeNameExist(string schemeName, Guid schemeID, Guid typeID)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // The check itself lives in the data layer; this method only forwards the name, scheme
            // ID and type ID.
            return db.IsSchemeNameExist(schemeName, schemeID, typeID);
        }

        /// <summary>
        /// 判断私有方案名称是否在公共方案中存在
        /// </summary>
        /// <param name="schemeName">方案名称</param>
        /// <param name="userID">用户ID</param>
        /// <param name="schemeID">方案ID</param>
        /// <param name="typeID">操作类型ID</param>
        /// <returns>是否存在</returns>
        public bool IsPrivateSchemeNameExist(string schemeName, Guid userID, Guid schemeID, Guid typeID)
        {
            SchemeInfoDB db = new SchemeInfoDB();
            // Forwards all four values unchanged to the data layer, which decides how private and
            // public names collide.
            return db.IsPrivateSchemeNameExist(schemeName, userID, schemeID, typeID);
        }

        #endregion

        /// <summary>
        /// 获取固化方案信息 
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        private SchemeInfo GetFixedSchemeInfo(Guid typeID)
        {

            SchemeInfoDB schemeInfoDB = new SchemeInfoDB();
            SchemeInfo schemeInfo = schemeInfoDB.GetFixedSchemeInfo(typeID);
            // The fixed scheme always carries the localized standard name; FixedSchemeName reloads
            // that resource string on each access instead of caching it.
            schemeInfo.Name = FixedSchemeName;

            return schemeInfo;
        }

        /// <summary>
        /// 标准方案的名称
        /// </summary>
        private string FixedSchemeName { get { return ResManager.LoadKDString("标准方案", "005043048692", SubSystemType.HR); } }


    }
}
