/*
 * Wraps one schema-owner row whose owner is a position. It reads the identifier from the row's
 * OwnerID column, looks up the position's name each time Name is read, and always reports the
 * owner type as position.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class SchemaOwnerPosition : ISchemaOwners
    {
        private DataRow _rowCache;

        /// <summary>
        /// Rejects null here, so every property can index the cached row without a check of its
        /// own.
        /// </summary>
        internal SchemaOwnerPosition(DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            _rowCache = dataRow;
        }

        public Guid Id
        {
            get
            {
                // The column value goes through its string form, so text that is not a Guid makes
                // the Guid constructor throw a FormatException.
                return new Guid(_rowCache["OwnerID"].ToString());
            }
        }

        public string Name
        {
            get
            {
                // Nothing is cached, so each read of Name repeats the position lookup for the
                // current OwnerID.
                Position position = Position.GetPosition(this.Id);
                return position.Name;
            }
        }

        public SchemaOwnerEnum Type
        {
            get
            {
                return SchemaOwnerEnum.Position;
            }
        }

        public EmployeeCollection GetOwners(ISchema schema)
        {
            throw new Exception("TODO");
        }


        public BusinessFacade.HumanSystem.EmployeeCollection GetOwners(ISchema schema, Guid ownerId)
        {
            throw new Exception("TODO");
        }
    }
}
