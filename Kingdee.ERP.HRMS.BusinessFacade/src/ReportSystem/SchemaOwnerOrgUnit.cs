/*
 * Presents one organizational unit as a report-schema owner, backed by a data row that is supplied
 * at construction and kept. Id is parsed each time from the row's OwnerID text as a GUID. Name
 * uses that Id to look up the organizational unit again on every read, and Type always reports
 * OrgUnit.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class SchemaOwnerOrgUnit : ISchemaOwners
    {
        private DataRow _rowCache;

        /// <summary>
        /// Rejecting null here lets Id index the row without its own check; only code in the same
        /// assembly can build an instance.
        /// </summary>
        internal SchemaOwnerOrgUnit(DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            _rowCache = dataRow;
        }

        #region ISchemaOwners Members

        public Guid Id
        {
            get 
            {
                // The Guid constructor throws a FormatException if the stored text is not in a
                // GUID format.
                return new Guid (_rowCache["OwnerID"].ToString());
            }
        }

        public string Name
        {
            get 
            {
                // A new lookup runs on every read, so Name follows the unit's current name rather
                // than a copy taken when the owner was built.
                OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(Id);
                return org.Name; 
            }
        }

        public SchemaOwnerEnum Type
        {
            get {return SchemaOwnerEnum.OrgUnit;}
        }

        public EmployeeCollection GetOwners(ISchema schema)
        {
            throw new Exception("TODO");
        }

        public EmployeeCollection GetOwners(ISchema schema, Guid ownerId)
        {
            throw new Exception("TODO");
        }

        #endregion

    }
}
