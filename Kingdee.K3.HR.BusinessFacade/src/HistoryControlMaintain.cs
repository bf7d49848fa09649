using System;
using Kingdee.K3.HR.DataAccess;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 职员操作日志的类型（同 Web 的 HistorySystem.HistoryControl）
    /// </summary>
    public class HistoryControl
    {
        /// <summary>新职员加入公司</summary>
        public static readonly Guid NewEmployeeType = new Guid("294265F7-0EE4-4D96-9D54-335D19A78DAC");
    }

    /// <summary>
    /// 职员操作日志（HistoryControlDB：日志开关打开时写 HR_EmployeeLog）
    /// </summary>
    public class HistoryControlMaintain
    {
        public void RecordEmp(Guid empID, string idCard, Guid operateType, Guid operatorID)
        {
            new HistoryControlDB().RecordEmp(empID, idCard, operateType, operatorID);
        }
    }
}
