/*
 * Wraps one report schema's Guid, set once by the constructor and read back through SchemaID.
 */
using System;
using System.Xml.XPath;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	public class SchemaReceivers
	{
		/// <summary>
		/// Only the constructor assigns this, so SchemaID stays the same for the instance's
		/// lifetime.
		/// </summary>
		private Guid _schemaId;

		public SchemaReceivers(Guid schemaId)
		{
			_schemaId = schemaId;
		}

		public Guid SchemaID
		{
			get { return _schemaId; }
		}

		public void Insert(Guid reveiverId, int status)
		{
		}

		public void Update(Guid orgRecId, Guid targetRecId, int targetStatus)
		{
		}

		public void Delete(Guid receiverId)
		{
		}

		public void DeleteAll()
		{
		}
	}
}
