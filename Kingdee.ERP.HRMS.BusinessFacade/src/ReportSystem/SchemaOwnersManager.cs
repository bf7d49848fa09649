/*
 * Reads and writes rows of PUB_Schema_Owners, each linking a schema id to an owner id with a
 * Status code that says what kind of owner it is. Every read goes through the private
 * GetISchemaOwners(DataRow), which turns Status into one of four ISchemaOwners implementations.
 * GetOwnersReturnEmployees builds on that by asking each owner for its employees. The other
 * methods insert, count and delete rows by schema and owner. A single lazily created instance is
 * shared through Instance, though the public constructor also allows separate instances.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class SchemaOwnersManager
    {
		/// <summary>
		/// Holds the shared object returned by Instance; it stays null until the first access.
		/// </summary>
		private static SchemaOwnersManager instance;

		public SchemaOwnersManager()
		{
		}

		public static SchemaOwnersManager Instance
		{
			get
			{
				// Created on the first access only, so later calls get the same object.
				if(instance == null)
				{
					instance = new SchemaOwnersManager();
				}
				return instance;
			}
		}

		#region 取得方案对象持有

		/// <summary>
		/// 取得方案对象持有,返回员工表,将多个对象持有的员工都显示出来
		/// </summary>
		/// <param name="schema"></param>
		/// <returns></returns>
		public EmployeeCollection GetOwnersReturnEmployees(ISchema schema)
		{
			string sqlCmd = @"Select * From PUB_Schema_Owners 
							Where SchemaID=?";
			DataTable table;
			DbUtils.RunSelectCommand(sqlCmd, out table,
				DbUtils.MakeGuidInParam("SchemaID", schema.Id));

			// Employees are appended owner by owner in row order and are not de-duplicated, so an
			// employee reached through two owners appears twice.
			EmployeeCollection emsFiltered = new EmployeeCollection();
			for (int i = 0; i < table.Rows.Count; i++)
			{
				ISchemaOwners schemaOwner = GetISchemaOwners(table.Rows[i]);
				// OwnerID is converted through its string form into a Guid, and each owner kind
				// resolves its own employee set for this schema.
				EmployeeCollection ems = schemaOwner.GetOwners(schema,new Guid(table.Rows[i]["OwnerID"].ToString()));
				foreach (Employee em in ems)
				{
					emsFiltered.Add(em);
				}
				
			}
			
			return emsFiltered;
		}
		
		#endregion

    	#region 获取方案持有

    	/// <summary>
    	/// Returns one ISchemaOwners per row, or an empty list when the schema has no owners.
    	/// </summary>
    	public ArrayList GetOwners(ISchema schema)
		{
			string sqlCmd = @"Select * From PUB_Schema_Owners 
							Where SchemaID=?";

			DataTable table;
			ArrayList list = new ArrayList() ;
			DbUtils.RunSelectCommand(sqlCmd, out table,
				DbUtils.MakeGuidInParam("SchemaID", schema.Id));
			for (int i = 0; i < table.Rows.Count; i++)
			{
				ISchemaOwners schemaOwner = GetISchemaOwners(table.Rows[i]);
				list.Add(schemaOwner);
			}

			return list;
		
		}


		public ISchemaOwners GetISchemaOwners(ISchema schema, Guid ownerId)
		{
			string sqlCmd = "Select * From PUB_Schema_Owners " +
				"Where SchemaID = ? and OwnerID = ?";
			DataTable table;
			DbUtils.RunSelectCommand(sqlCmd, out table,
				DbUtils.MakeGuidInParam("SchemaID", schema.Id),
				DbUtils.MakeGuidInParam("ownerId", ownerId));
			// Only the first matching row is used, and null means no such owner.
			if (table.Rows.Count > 0)
			{
				return GetISchemaOwners(table.Rows[0]);
			}
			return null;
		}
      

		#endregion

		#region 增加

		/// <summary>
		/// staus is written as the Status column, so it needs to be one of the values
		/// GetISchemaOwners handles, or later reads of this row throw.
		/// </summary>
		public void Insert(ISchema schema, Guid ownerId,int staus)
		{
			string sqlCmd =@"Insert into 
								PUB_Schema_Owners(SchemaID,OwnerID,Status)
								Values(?,?,?) ";

			DbUtils.RunCommand(sqlCmd, DbUtils.MakeGuidInParam("schemaid", schema.Id),
									   DbUtils.MakeGuidInParam("ownerid", ownerId),
									   DbUtils.MakeInt32InParam("status", staus));
		}
		
		#endregion

		#region 删除

		public bool IsExistOwner(ISchema schema, Guid ownerId)
		{
			string sqlCmd=@"Select Count(*)
								FROM PUB_Schema_Owners
								WHERE SchemaID = ? And OwnerId = ?";

			// The Count(*) result is converted to an int, with 0 passed as the fallback value.
			int iRet = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlCmd,
				DbUtils.MakeGuidInParam("schemaid", schema.Id),
				DbUtils.MakeGuidInParam("ownerid", ownerId)), 0);

			return (iRet > 0);
			
		}

		public void Delete(ISchema schema, Guid ownerId)
		{
			string sqlCmd = @"DELETE FROM PUB_Schema_Owners
								WHERE SchemaID = ? And OwnerId = ?";
			DbUtils.RunCommand(sqlCmd, DbUtils.MakeGuidInParam("schemaid", schema.Id),
									   DbUtils.MakeGuidInParam("ownerid", ownerId));
		}

		/// <summary>
		/// Removes every owner row of the schema at once.
		/// </summary>
		public void DeleteAll(ISchema schema )
		{
			string sqlCmd = @"DELETE FROM PUB_Schema_Owners
								WHERE SchemaID = ?";
			DbUtils.RunCommand(sqlCmd, DbUtils.MakeGuidInParam("schemaid", schema.Id));
		}
		
		#endregion



		#region 读取

		private ISchemaOwners GetISchemaOwners(DataRow dr)
		{
			// Status is read as text and parsed, so a null or non-numeric value makes int.Parse
			// throw.
			SchemaOwnerEnum iSchemaOwner = (SchemaOwnerEnum)int.Parse(dr["Status"].ToString());
			ISchemaOwners schemaOwner;
			switch (iSchemaOwner)
			{
				case SchemaOwnerEnum.Employee:
					schemaOwner = new SchemaOwnerEmployee(dr);
					break;
				case SchemaOwnerEnum.OrgUnit:
					schemaOwner = new SchemaOwnerOrgUnit(dr);
					break;
				case SchemaOwnerEnum.Position:
					schemaOwner = new SchemaOwnerPosition(dr);
					break;
				case SchemaOwnerEnum.PrincipalPosition:
					schemaOwner = new SchemaOwnerPrincipalPosition(dr);
					break;
				// Any other Status value throws, which aborts the whole of GetOwners or
				// GetOwnersReturnEmployees for that schema.
				default:
					throw new Exception("this type to be supplied");
				
			}
			return schemaOwner;
		}

		#endregion
    }
}
