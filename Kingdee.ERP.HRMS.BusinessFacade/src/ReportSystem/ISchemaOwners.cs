/*
 * One owner entry of a report scheme, typed by SchemaOwnerEnum, whose GetOwners overloads return
 * an EmployeeCollection for a given scheme.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 报表方案所有者
    /// </summary>
    public interface ISchemaOwners
    {
        Guid Id
        {
            get;
        }
        SchemaOwnerEnum Type
        {
            get;
        }
        string Name
        {
            get;
        }
        EmployeeCollection GetOwners(ISchema schema);
        /// <summary>
        /// Overload that takes an owner ID besides the scheme.
        /// </summary>
        EmployeeCollection GetOwners(ISchema schema, Guid ownerId);
    }
}
