/*
 * Serves F7 lookup requests. Each public method asks the singleton F7ServiceFactory for the
 * IF7Service matching the f7Type, and optionally passes it the business conditions. It then sets a
 * permission range condition on that service and asks it for parameters, a group key, left-hand
 * group rows or right-hand detail rows. The overloads without a range condition pass an empty
 * string, so there is only one real path for each kind of request. The class keeps no fields, so
 * every call builds its own factory lookup and nothing carries over between calls.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.BusinessFacade.Interface ;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess ;
using System.Data ;
using Kingdee.K3.HR.ServerCommon ;
using Kingdee.K3.HR.ServerCommon.Data ;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// Derives from the project's own MarshalByRefObject rather than the system one, so
    /// constructing it also sets the calling thread's date and time patterns.
    /// </summary>
    public class F7Search :MarshalByRefObject ,IF7Search
    {
       
        #region 获取f7条件(参数)
        /// <summary>
        /// 获取F7的参数（lookupCondition,filterString,displayFields）
        /// </summary>
        /// <param name="f7Type">f7查询区域</param>
        /// <param name="businessCondition"></param>
        /// <returns></returns>
        public F7Parameter GetF7Parameter(string f7Type, params object[] businessCondition)
        {
            F7ServiceFactory factory = F7ServiceFactory.GetInstance();
            // This path never calls SetPermissionRight, so the parameters come back without any
            // permission range condition applied.
            IF7Service service = factory.GetF7Service(f7Type, businessCondition);
            return service.GetF7Parameter();
        }
        #endregion
        #region 获取列表数据(分组和数据)
        /// <summary>
        /// 获取(f7)列表的分组键值(重载)
        /// </summary>
        /// <param name="f7Type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetGroupKeyValue(string f7Type, string id)
        {
            // Forwards an empty range condition to the three-argument overload.
            return this.GetGroupKeyValue(f7Type, id, string.Empty);
        }
        /// <summary>
        /// 获取(f7)左侧分组数据(重载)
        /// </summary>
        /// <param name="f7Type"></param>
        /// <returns></returns>
        public DataTable GetGroupData(string f7Type)
        {
            // Binds to the overload with the params array, so it passes an empty range condition
            // and an empty business condition array.
            return this.GetGroupData(f7Type, string.Empty);
        }

        /// <summary>
        /// 获取(f7)列表详细数据(重载)
        /// </summary>
        /// <param name="f7Type"></param>
        /// <param name="conditionList"></param>
        /// <param name="businessCondition"></param>
        /// <returns></returns>
        public DataTable GetDetailData(string f7Type, List<F7FieldCondition> conditionList, params object[] businessCondition)
        {
            // Forwards the business conditions unchanged and an empty range condition, so no
            // permission range narrows the rows.
            return this.GetDetailData(f7Type, conditionList, string.Empty, businessCondition);
        }

        /// <summary>
        /// 获取(f7)列表详细数据(重载)
        /// </summary>
        /// <param name="f7Type"></param>
        /// <param name="conditionList"></param>
        /// <param name="rangeCondition"></param>
        /// <param name="businessCondition"></param>
        /// <returns></returns>
        public DataTable GetDetailDataWithoutPermission(string f7Type, List<F7FieldCondition> conditionList, string rangeCondition, params object[] businessCondition)
        {
            F7ServiceFactory factory = F7ServiceFactory.GetInstance();
            IF7Service service = factory.GetF7Service(f7Type, businessCondition);
            // Sets an empty permission string before asking GetDetailDataWithoutPerssion for rows
            // that match conditionList.
            service.SetPermissionRight("");
            return service.GetDetailDataWithoutPerssion(conditionList);
        }
        #endregion

        #region  F7列表选择(分组和数据)

        /// <summary>
        /// 获取(f7)列表的分组键值(重载)
        /// </summary>
        /// <param name="f7Type"></param>
        /// <param name="id"></param>
        /// <param name="rangeCondition"></param>
        /// <returns></returns>
        public string GetGroupKeyValue(string f7Type, string id, string rangeCondition)
        {
            F7ServiceFactory factory = F7ServiceFactory.GetInstance();
            // Unlike the other lookups, this one requests the service by f7Type alone, without
            // business conditions.
            IF7Service service = factory.GetF7Service(f7Type);
            // The range must be set before GetGroupKeyValue runs so the key is resolved within
            // that permission range.
            service.SetPermissionRight(rangeCondition);
            return service.GetGroupKeyValue(id);
        }

        /// <summary>
        /// 获取(f7)左侧分组数据
        /// </summary>
        /// <param name="f7Type">f7查询区域</param>
        /// <param name="rangeCondition"><![CDATA[权限范围条件，用于构建权限范围下的f7,eg:W_BD_Employee.FOrgUnitID IN (
        ///														SELECT FID 
        ///														FROM   V_HR_ORGRANGENONADMINISTRATORS 
        ///														WHERE  F_475_MANAGER = '04d6506e-6409-46a8-ab7f-c87601165b35' 
        ///														      AND F_475_RANGEADMIN = 1)]]></param>
        /// <returns>返回数据表</returns>
        public DataTable GetGroupData(string f7Type, string rangeCondition, params object[] businessCondition)
        {
            F7ServiceFactory factory = F7ServiceFactory.GetInstance();
            IF7Service service = factory.GetF7Service(f7Type, businessCondition);
            // The order matters: SetPermissionRight must come before GetGroupData, otherwise the
            // tree is built without the range condition.
            service.SetPermissionRight(rangeCondition);
            return service.GetGroupData();
        }

        /// <summary>
        /// 根据f7类型和条件获取右侧详细数据
        /// </summary>
        /// <param name="f7Type">f7查询区域</param>
        /// <param name="conditionList">条件列表</param>
        /// <param name="rangeCondition"><![CDATA[权限范围条件，用于构建权限范围下的f7,eg:W_BD_Employee.FOrgUnitID IN (
        ///														SELECT FID 
        ///														FROM   V_HR_ORGRANGENONADMINISTRATORS 
        ///														WHERE  F_475_MANAGER = '04d6506e-6409-46a8-ab7f-c87601165b35' 
        ///														      AND F_475_RANGEADMIN = 1)]]></param>
        /// <param name="businessCondition"></param>
        /// <returns></returns>
        public DataTable GetDetailData(string f7Type, List<F7FieldCondition> conditionList, string rangeCondition, params object[] businessCondition)
        {
            F7ServiceFactory factory = F7ServiceFactory.GetInstance();
            IF7Service service = factory.GetF7Service(f7Type, businessCondition);
            // Applies the range condition first, then passes conditionList to GetDetailData to
            // filter the right-hand rows.
            service.SetPermissionRight(rangeCondition);
            return service.GetDetailData(conditionList);
        }

        #endregion
    }
}
