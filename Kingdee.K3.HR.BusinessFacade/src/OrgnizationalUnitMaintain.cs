/*
 * Serves read-only lookups on organizational units: framework ID, unit entity, name, parent ID,
 * code, category, and IDs found by code. Each method creates its own OrgnizationalUnitDB and
 * returns that object's answer unchanged, so the facade keeps no state between calls. Because it
 * derives from the project's MarshalByRefObject, constructing it also fixes the date and time
 * patterns of the constructing thread, which affects any date formatting done on that thread
 * afterwards.
 */
using System;
using Kingdee.K3.HR.BusinessFacade.Interface ;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.BusinessFacade 
{
    public class OrgnizationalUnitMaintain : MarshalByRefObject, IOrgnizationalUnitMaintain
    {
        #region OrgnizationalUnitMaintain remark
        // 组织单元树型管理业务类
        //  功能：组织单元的信息获取方法的提供
        #endregion

        #region 获取 框架ID
        //  获取 框架ID
        //  <param name="orgid">组织单元ID</param>
        //  <returns> 框架ID </returns>
        public Guid GetFrameworkID(Guid orgid)
        {
            // A new data-access object is created for each call, so no connection or cached state
            // is shared between methods.
            OrgnizationalUnitDB treeDb = new OrgnizationalUnitDB();

            return treeDb.GetFrameworkID(orgid);
        }
        #endregion

        #region 获取 OrganizationalUnit
        ///  获取 OrganizationalUnit
        /// <param name="orgid">组织单元ID</param>
        /// <returns> OrganizationalUnit </returns>
        public OrganizationalUnit GetOrganizationalUnit(Guid orgid)
        {
            OrgnizationalUnitDB treeDb = new OrgnizationalUnitDB();

            return treeDb.GetOrganizationalUnit(orgid);
        }
        #endregion

        #region 获取 组织单元名称
        /// <summary>
        /// 获取 组织单元名称
        /// </summary>
        /// <param name="orgid">组织单元ID</param>
        /// <returns>组织单元名称</returns>
        public string GetOrgUnitName(Guid orgid)
        {
            OrgnizationalUnitDB orgUnitDB = new OrgnizationalUnitDB();
            return orgUnitDB.GetOrgUnitName(orgid);
        }
        #endregion

        #region 获取 上级组织的ID
        /// <summary>
        /// 获取 上级组织的ID
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
        public Guid GetHigherUpID(Guid orgid)
        {
            OrgnizationalUnitDB treeDb = new OrgnizationalUnitDB();
            return treeDb.GetHigherUpID(orgid);
        }
        #endregion

        #region 获取 组织单元的编码
        /// <summary>
        /// 获取 组织单元的编码
        /// </summary>
        /// <param name="orgid">组织单元ID</param>
        /// <returns>组织单元的编码</returns>
        public string GetCode(Guid orgid)
        {
            OrgnizationalUnitDB orgUnitDB = new OrgnizationalUnitDB();
            return orgUnitDB.GetCode(orgid);
        }
        #endregion

        #region 获取 组织单元的类型
        /// <summary>
        /// 获取 组织单元的类型
        /// </summary>
        /// <param name="orgid">组织单元ID</param>
        /// <returns>部门类型</returns>
        public int GetOrgUnitCategory(Guid orgid)
        {
            OrgnizationalUnitDB orgUnitDB = new OrgnizationalUnitDB();
            // The category is returned as the raw integer from the database, with no mapping
            // applied.
            return orgUnitDB.GetOrgUnitCategory(orgid);
        }
        #endregion

        #region 获取 对应编码的组织单元ID
        /// <summary>
        /// 获取 对应编码的组织单元ID
        /// </summary>
        /// <param name="UnitCode">编码数组</param>
        /// <returns>ID数组</returns>
        public Guid[] GetOrgUintIDByCode(string[] UnitCode)
        {
            OrgnizationalUnitDB orgUnitDB = new OrgnizationalUnitDB();
            // The code array is passed through as given, and the resulting ID array comes back
            // exactly as OrgnizationalUnitDB returns it.
            return orgUnitDB.GetOrgUintIDByCode(UnitCode);
        }
        #endregion
    }

}
