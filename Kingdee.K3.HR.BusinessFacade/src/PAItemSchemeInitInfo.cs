using System;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 档案浮动方案的初始化信息
    /// </summary>
    public class PAItemSchemeInitInfo
    {
        /// <summary>
        /// 按用户的档案项目权限得到实时的方案：用户账号对应的K3用户不是管理员且设有项目权限时，
        /// 只保留其有权限的项目
        /// </summary>
        public SchemeInfo GetRealTimeScheme(SchemeInfo schemeInfo, string userAccount)
        {
            PARight paRight = new PARight();
            int k3UserID = paRight.GetK3UserID(userAccount);
            bool isCheckUserRight = paRight.IsNeedCheckRight(k3UserID);
            PAItemSchemeInitInfoDB schemeInitInfoDB = new PAItemSchemeInitInfoDB();
            return schemeInitInfoDB.GetRealTimeScheme(schemeInfo, k3UserID, isCheckUserRight);
        }
    }
}
