/*
 * Wraps one data row describing a principal-position schema owner behind the ISchemaOwners
 * interface. The owner id comes from the row's OwnerID column, and the display name is looked up
 * through Position each time it is read.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	public class SchemaOwnerPrincipalPosition : ISchemaOwners
	{
		// Fields
		private DataRow _rowCache;

		// Methods
		internal SchemaOwnerPrincipalPosition(DataRow dataRow)
		{
			// The row is rejected here so that the property getters can index the cached row
			// without further checks.
			if (dataRow == null)
			{
				throw new ArgumentNullException();
			}
			this._rowCache = dataRow;
		}

		// Properties
		public Guid Id
		{
			get
			{
				// The OwnerID text must parse as a Guid, or the Guid constructor throws.
				return new Guid(this._rowCache["OwnerID"].ToString());
			}
		}

		public string Name
		{
			get
			{
				Position position = Position.GetPosition(this.Id);
				return position.Name;
			}
		}

		public SchemaOwnerEnum Type
		{
			get
			{
				return SchemaOwnerEnum.PrincipalPosition;
			}
		}

		public EmployeeCollection GetOwners(ISchema schema)
		{
			throw new Exception("TODO");
		}

		public EmployeeCollection GetOwners(ISchema schema, Guid ownerId)
		{
			throw new Exception("TODO");
		}
	}
}
