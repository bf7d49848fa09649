/*
 * Reverses a recorded departure for one employee by running five statements through DbUtils in
 * sequence with positional ? parameters. It sets the employee back to status 1 with no departure
 * time and re-enables any linked user account. It clears departure data and open end dates that
 * carry the approval date, and it deletes the out-of-position rows tied to the given process.
 */
using System;
using Kingdee.BOS.SystemFramework;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 离职撤销数据操作类
    /// </summary>
    public class DimissionWithdrawDB
    {
        /// <summary>
        /// 修改人员状态
        /// </summary>
        public void UpdateEmployeeInfo(DateTime apvDate, string account, Guid processId, Guid em_id)
        {
            string sql = "";
            sql = @"Update HM_Employees
						 SET Status=1,DimissionTime=null
					where EM_ID=?
					";
            DbUtils.RunCommand(sql, new IDbDataParameter[] {DbUtils.MakeGuidInParam("",em_id)});
            // Only the current primary position row whose DimissionDate equals apvDate is cleared,
            // so rows stamped with any other date stay as they are.
            sql = @"Update wf_biz_inpositioninfo
						 set LastServiceYears=null,DimissionDate=null
						WHERE EM_ID=? AND 
							DimissionDate=? 
							AND IsCurStatus=1 AND Isprimary=1
					";
            DbUtils.RunCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", em_id), DbUtils.MakeDateTimeInParam("", apvDate) });
            // The same exact-date match applies here: only the default history row ending on
            // apvDate is reopened.
            sql = @"Update HR_EM_PositionPropertyHistory
                           SET FEndDate=NULL 
                           WHERE EM_ID=? AND FEndDate=? AND IsDefaultSingletonValue=1";
            DbUtils.RunCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", em_id), DbUtils.MakeDateTimeInParam("", apvDate) });
            // The id is bound twice because each ? takes its own parameter in order; when no user
            // row references the employee, the IF EXISTS guard makes the statement do nothing.
            sql = @"IF EXISTS (SELECT 1 FROM HRMS_Users 
					WHERE FEmpID=?)
                    UPDATE HRMS_Users SET deleted = 0,
					isstop=0 
					WHERE FEmpID = ?
					";
            DbUtils.RunCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", em_id), DbUtils.MakeGuidInParam("", em_id) });
            sql = @"Delete HM_EM_OutOfPositionManageUnit
				where EM_ID=? AND ProcessID=?
			";
            DbUtils.RunCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", em_id), DbUtils.MakeGuidInParam("", processId) });
        }
    }
}
