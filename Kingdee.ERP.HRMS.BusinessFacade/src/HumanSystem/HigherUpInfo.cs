/*
 * Struct pairing a superior's employee ID and name with a primary flag and temporary-transfer
 * type.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public struct HigherUpInfo
    {
        public Guid EmployeeID;
        public string EmployeeName;
        public bool IsPrimary;
        public string TempTransferType;
    }
}
