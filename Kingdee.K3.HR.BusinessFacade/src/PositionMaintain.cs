using System;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 职位信息（PositionMaintainDB）
    /// </summary>
    public class PositionMaintain
    {
        /// <summary>
        /// 职位及其组织单元；不存在时为 null
        /// </summary>
        public Position GetPositionInfo(Guid positionID)
        {
            return new PositionMaintainDB().GetPositionInfo(positionID);
        }
    }
}
