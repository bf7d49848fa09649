/*
 * Sets the begin date of an employee's open position-property history rows, those whose FEndDate
 * is null.
 */
using System;

namespace Kingdee.K3.HR.DataAccess
{
    public class PositionPropertyHistoryDB
    {
        /// <summary>
        /// 更新开始日期
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="positionID"></param>
        /// <param name="beginDate"></param>
        public void UpdateBeginDate(Guid empID, Guid positionID, DateTime beginDate)
        {
            string strUpdateSQL = @"UPDATE HR_EM_PositionPropertyHistory SET FBeginDate = @beginDate 
								WHERE EM_ID = @empID AND FPositionId = @positionID AND FEndDate IS NULL";
            // This may update zero or several rows; it runs through ExecuteScalar and the method
            // returns nothing, so the caller never learns how many rows changed.
            Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteScalar(strUpdateSQL,
                Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeDateTimeInParam("@beginDate", beginDate),
                    Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeGuidInParam("@empID", empID),
                    Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeGuidInParam("@positionID", positionID)
                    );

        }
    }
}
