using System;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 用户默认方案的维护
    /// </summary>
    public class SchemeDefaultMaintain
    {
        /// <summary>
        /// 取得用户在该类型、调用来源下的默认方案ID；没有时为 Guid.Empty
        /// </summary>
        public Guid GetDefaultSchemeID(Guid userID, Guid typeID, CallFromType callFromType)
        {
            SchemeDefaultDB schemeDefaultDB = new SchemeDefaultDB();
            return schemeDefaultDB.GetDefaultSchemeID(userID, typeID, callFromType);
        }
    }
}
