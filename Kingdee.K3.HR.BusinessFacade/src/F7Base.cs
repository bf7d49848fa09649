/*
 * Provides the shared state and permission logic for F7 lookup services. Subclasses fill
 * _f7Parameter in their constructors and implement the group and detail queries, while callers may
 * first push a business condition or a permission filter through the setters. GetUserAccessRight
 * turns the current user's rights into a condition fragment that subclasses pass to their data
 * access classes, and a filter set through SetPermissionRight takes precedence over the computed
 * one.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model;
using System.Data;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// F7服务基类
    /// </summary>
    public abstract class F7Base : IF7Service
    {
        /// <summary>
        /// 权限过滤条件
        /// </summary>
        protected string _permissionRight = String.Empty;

        /// <summary>
        /// 获取用户权限
        /// </summary>
        /// <param name="isIncludeEmp">是否包含当前登录职员及其所在部门</param>
        /// <returns></returns>
        protected string GetUserAccessRight(bool isIncludeEmp)
        {
            //如果有，则直接取得
            if (_permissionRight.Length > 0)
            {
                // A filter supplied through SetPermissionRight wins outright, and isIncludeEmp is
                // then ignored.
                return _permissionRight;
            }

            string userAccessRight = string.Empty;
            // Asks ClientGroup for the permitted organisation units, expressed against the
            // ORG_Unit.Code column; the result is returned without being stored in
            // _permissionRight, so each call asks again.
            userAccessRight = ClientGroup.GetCurrentPermissionUnitCode("ORG_Unit.Code");
            if (userAccessRight.Length == 0)
            {
                // With no unit rights, either fall back to the user's own employee row or block
                // everything.
                if (isIncludeEmp)
                {
                    Guid empID = ClientGroup.GetCurrentEmpID();
                    // Restricts results to the single HM_Employees row of the logged-in employee,
                    // so a user without unit rights can still pick themselves.
                    userAccessRight = String.Format(" AND HM_Employees.EM_ID = '{0}' ", empID.ToString());
                }
                else
                {
                    // A condition that is never true, so the query returns no rows.
                    userAccessRight = " AND 1 = 2 ";
                }

            }
            return userAccessRight;
        }

        /// <summary>
        /// 获取用户权限
        /// </summary>
        /// <returns></returns>
        protected string GetUserAccessRight()
        {
            return GetUserAccessRight(false);
        }

        #region IF7Service 成员
        /// <summary>
        /// F7参数实体
        /// </summary>
        protected F7Parameter _f7Parameter;

        /// <summary>
        /// 与F7关联的业务参数,同一种F7服务类型，如公共代码分类，表达不同业务含义，
        /// 如学历分类、性别分类、民族分类...所以需要一个业务参数去区分
        /// </summary>
        protected Object _businessCondition;

        /// <summary>
        /// 获取权限过滤条件
        /// </summary>
        /// <returns></returns>
        protected virtual string GetPermissionRight()
        {
            // Only the returned copy is trimmed; the field keeps any surrounding spaces.
            return _permissionRight.Trim();
        }

        /// <summary>
        /// 设置业务参数
        ///  如企业总账科目传入账簿、会计年度等参数
        /// </summary>
        /// <param name="businessCondition"></param>
        public virtual void SetBusinessCondition(Object businessCondition)
        {
            _businessCondition = businessCondition;
        }

        /// <summary>
        /// 设置权限过滤条件
        /// </summary>
        public virtual void SetPermissionRight(string permissionRight)
        {
            _permissionRight = permissionRight;
        }

        /// <summary>
        /// 得到F7视图数据
        /// </summary>
        /// <returns></returns>
        public virtual F7Parameter GetF7Parameter()
        {
            return _f7Parameter;
        }

        /// <summary>
        /// 获取F7分组数据
        /// </summary>
        /// <returns></returns>
        public abstract DataTable GetGroupData();

        /// <summary>
        /// 根据ID获取分组Key
        /// </summary>
        /// <returns></returns>
        public abstract string GetGroupKeyValue(string id);

        /// <summary>
        /// 得到F7详细数据
        /// </summary>
        /// <returns></returns>
        public abstract DataTable GetDetailData(List<F7FieldCondition> conditionList);

        /// <summary>
        /// 得到F7详细数据，不过滤权限
        /// </summary>
        /// <param name="conditionList"></param>
        /// <returns></returns>
        public virtual DataTable GetDetailDataWithoutPerssion(List<F7FieldCondition> conditionList)
        {
            // The base default returns null; only services that override this, such as F7Unit,
            // return data without the permission filter.
            return null;
        }

        #endregion
    }
}
