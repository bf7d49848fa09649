/*
 * Wraps a schema Guid and, each time FieldList is read, runs a select through
 * DbUtils.RunSelectCommand with that Guid bound as @SchemaID, returning the resulting DataTable;
 * nothing is cached between reads.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// Summary description for SchemaRefData.
	/// </summary>
	public class SchemaRefData
	{
		private Guid _schemaId;

		public SchemaRefData(Guid schemaId)
		{
			_schemaId = schemaId;
		}

		public DataTable FieldList
		{
			get{ return GetFieldList(_schemaId); }
		}

		public void Drop()
		{
		}

		public void DropTable(string tableName)
		{

		}


		public void DropField(string fieldName)
		{
		}


		private DataTable GetFieldList(Guid schemaId)
		{
			string sql = @"
						//TODO
					";

			DataTable dt;
			// The Guid is passed as a typed parameter rather than concatenated into the SQL text.
			IDbDataParameter[] parms = new IDbDataParameter[]{
																	  DbUtils.MakeGuidInParam("@SchemaID", schemaId)
																  };

			DbUtils.RunSelectCommand(sql, out dt, parms);
			return dt;
		}
	}
}
