/*
 * Read-only view of a saved report scheme; every member is a getter, so nothing in this contract
 * modifies a scheme, and schedule and delivery settings are only exposed as flags.
 */
using System;
using System.Collections;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 报表方案
    /// </summary>
    public interface ISchema
    {
        Guid Id
        {
            get;
        }
        string Name
        {
            get;
        }
        string ReportName
        {
            get;
        }
        Guid Creator
        {
            get;
        }
        bool IsPublic
        {
            get;
        }
        /// <summary>
        /// A non-generic ArrayList, so callers must cast its elements.
        /// </summary>
        ArrayList Owners
        {
            get;
        }
        bool RunOnTime
        {
            get;
        }
        bool SendResult
        {
            get;
        }
        EmployeeCollection Receivers
        {
            get;
        }
        XmlDocument Content
        {
            get;
        }
        SchemaRefData SchemaRefData
        {
            get;
        }
    }
}
