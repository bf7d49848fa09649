/*
 * Answers a user's field-permission and admin questions by handing each call to a newly created
 * helper, so a marshalled instance keeps no state between calls. IsNeedCheckRight depends on
 * IsAdmin and queries PARightDB only for non-admins. GetK3UserID turns an account name into the
 * numeric K3 user ID that the other checks take.
 */
using System;
using System.Security.Cryptography;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.PUBLIC.CommonService;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// Remoting facade for per-user field permissions.
    /// </summary>
    public class PARight : MarshalByRefObject, IPARight
    {


        /// <summary>
        /// 获取字段的显示类型
        /// 0-可编辑 2-不可编辑 3-不可见
        /// </summary>
        /// <param name="userAccount">管理员id</param>
        /// <param name="itemID">字段ID</param>
        public FieldRihtType GetItemRightForEmp(string userAccount, int itemID)
        {
            PARightDB paRightDB = new PARightDB();
            return paRightDB.GetItemRightForEmp(userAccount, itemID);
        }

        /// <summary>
        /// 判断应用是否启用权限控制
        /// 启用true
        /// 暂时判断工资和项目
        /// </summary>
        public bool IsNeedCheckRight(int k3UserID)
        {
            bool isNeedCheckRight = false;
            // Admins skip the database lookup and always get false, so only a non-admin can be
            // told that a check is needed.
            if (!this.IsAdmin(k3UserID))
            {
                PARightDB rightDB = new PARightDB();
                isNeedCheckRight = rightDB.IsNeedCheckRight(k3UserID);
            }
            return isNeedCheckRight;
        }

        /// <summary>
        /// 判断是否为管理员
        /// </summary>
        /// <param name="k3UserID">K3中的用户ID</param>
        public bool IsAdmin(int k3UserID)
        {
            SecurityService service = new SecurityService();
            return service.IsAdmin(k3UserID);
        }

        /// <summary>
        /// Maps an account name to the integer user ID expected by IsAdmin and IsNeedCheckRight.
        /// </summary>
        public int GetK3UserID(string userAccount)
        {
            UserMaintain _userM = new UserMaintain();
            int k3UserID = _userM.GetK3UserIDByAccount(userAccount);
            return k3UserID;
        }
    }
}
