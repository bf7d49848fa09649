/*
 * Wraps a data row for a report schema owner of the employee kind, giving the owner's ID from the
 * row's OwnerID column, a fixed Employee owner type, and a name looked up through Employee. The
 * row is kept as given and read on each access.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common.Cache;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.CommonEntity;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class SchemaOwnerEmployee : ISchemaOwners
    {
        private DataRow _rowCache;
        #region Constructor

        /// <summary>
        /// Only code in the same assembly can create one, and a null row is rejected here so the
        /// properties never read from null.
        /// </summary>
        internal SchemaOwnerEmployee(DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            _rowCache = dataRow;
        }

        #endregion Constructor

        #region Property


        public Guid Id
        {
            // The OwnerID text is parsed on every read, and a DBNull or non-GUID value makes the
            // Guid constructor throw a FormatException.
            get { return new Guid(_rowCache["OwnerID"].ToString()); }
        }
        public string Name
        {
            get
            {
                // Calls Employee.GetEmployee on each read rather than storing the result here.
                Employee e = Employee.GetEmployee(Id);
                return e.Name;
            }
        }
        public SchemaOwnerEnum Type
        {
            get
            {
                return SchemaOwnerEnum.Employee;
            }
        }

        #endregion Property

        #region Methods
        public EmployeeCollection GetOwners(ISchema schema)
        {
            throw new Exception("TODO");
        }

        public EmployeeCollection GetOwners(ISchema schema, Guid ownerId)
        {
            throw new Exception("TODO");
        }

        #endregion Methods
    }
}
