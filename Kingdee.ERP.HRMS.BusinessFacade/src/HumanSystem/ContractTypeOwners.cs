/*
 * ContractTypeOwners maps one row of hm_em_contractsType_Owners, which links an item to an owner
 * whose kind is named by OwnerType. An instance is loaded by ID through ContractTypeOwnersDB or
 * from a given row, and the row's values are copied into fields. Save writes the fields back,
 * inserting when the object came from the parameterless constructor and updating the cached row
 * otherwise. Static and helper methods run SQL on the same table directly, without touching
 * instance state. ContractTypeOwnersCollection reloads one instance per ID taken from the first
 * column of a reader or table.
 */
using System;
using System.Data;
using System.Collections;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;//增加DataAccess的HumanSystemDB命名空间
using Kingdee.ERP.HRMS.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// ContractTypeOwners 的摘要说明。
	/// </summary>
	public class ContractTypeOwners
	{	
		/// <summary>
		/// The row the fields came from. DoUpdate copies the fields back into it and saves its
		/// table, and DoInsert points it at the newly added row.
		/// </summary>
		private DataRow _valueCache     = null;
		/// <summary>
		/// True only for an object built without arguments and not yet inserted; it decides whether
		/// saving inserts or updates.
		/// </summary>
		private bool    _isNullInstance = false;

		private System.Guid   _id;
		private System.Guid   _itemid;
		private System.Guid   _ownerid;
		private string _ownertype;
		

		public ContractTypeOwners()
		{
			_isNullInstance = true;
		}


		public ContractTypeOwners(System.Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}
		public ContractTypeOwners(System.Data.DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(System.Guid ID)
		{
			System.Data.DataTable dataTable = (System.Data.DataTable)ContractTypeOwnersDB.Instance.GetEntityData(ID.ToString());
			// An unknown ID fails at construction with ArgumentNullException, so a loaded instance
			// always has a cached row.
			if(dataTable.Rows.Count==0)
			{
				throw new System.ArgumentNullException();
			}
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// The row must contain all four columns, and each value is read through a DbUtils getter
		/// before being stored in its field.
		/// </summary>
		private void Initialize(System.Data.DataRow row)
		{
			_id = (System.Guid)
				DbUtils.GetGuidValue(
				row["ID"]
				);
			
			_itemid = (System.Guid)
				DbUtils.GetGuidValue(
				row["ItemID"]
				);
			
			_ownerid = (System.Guid)
				DbUtils.GetGuidValue(
				row["OwnerID"]
				);

			_ownertype = (string)
				DbUtils.GetStringValue(
				row["OwnerType"]
				);

		}


		
		public System.Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
	
		public System.Guid ItemID
		{
			get { return _itemid; }
			set { _itemid = value; }
		}
	
		public System.Guid OwnerID
		{
			get { return _ownerid; }
			set { _ownerid = value; }
		}
	
		public string OwnerType
		{
			get { return _ownertype; }
			set { _ownertype = value; }
		}

		/// <summary>
		/// Runs without a transaction. Calling Save twice on a new object inserts once and then
		/// updates that same row, because DoInsert clears _isNullInstance.
		/// </summary>
		public void Save()
		{
			if(_isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}
		
		/// <summary>
		/// Makes the same insert-or-update choice as Save, but runs it through RunInTransaction and
		/// disposes the runner afterwards.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate runDelegate;
			if(_isNullInstance)
			{
				runDelegate = new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				runDelegate = new RunInTransactionDelegate(DoUpdate);
			}
			run.Run(runDelegate);
			run.Dispose();
		}

		/// <summary>
		/// Deletes by the current ID property inside a transaction, and leaves the fields and the
		/// cached row unchanged.
		/// </summary>
		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate runDelegate = new RunInTransactionDelegate(DoDelete);
			run.Run(runDelegate);
			run.Dispose();
		}

		public static bool Exist(string fieldName, string fieldValue)
		{
			return ContractTypeOwnersDB.Instance.Exist( fieldName, fieldValue );
		}

		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return ContractTypeOwnersDB.Instance.Exist( fieldNames, fieldValues );
		}
		
		/// <summary>
		/// Builds a row from the EmptyTable schema, fills it from the fields and saves it. The row
		/// is then cached and the flag cleared, so later saves update it.
		/// </summary>
		private void DoInsert()
		{
			System.Data.DataTable dt = ContractTypeOwnersDB.Instance.EmptyTable;
			System.Data.DataRow row = dt.NewRow();

			this.CopyTo(row);
			dt.Rows.Add(row);
			ContractTypeOwnersDB.Instance.Save(dt);
			this._valueCache = row;
			this._isNullInstance = false;
		}
		
		/// <summary>
		/// Relies on _valueCache having been set by a constructor or by DoInsert; CopyTo throws
		/// ArgumentNullException when given null.
		/// </summary>
		private void DoUpdate()
		{
			this.CopyTo(this._valueCache);
			ContractTypeOwnersDB.Instance.Save(this._valueCache.Table);
		}

		private void DoDelete()
		{
			ContractTypeOwnersDB.Instance.Delete(this.ID.ToString());
		}

		/// <summary>
		/// Each property is passed through DbUtils.GetNullValue before it is written into its
		/// column.
		/// </summary>
		private void CopyTo(System.Data.DataRow row)
		{
			if(row == null)
			{
				throw new System.ArgumentNullException();
			}
			
			row["ID"] = DbUtils.GetNullValue(
				this.ID
				);
			
			row["ItemID"] = DbUtils.GetNullValue(
				this.ItemID
				);
			
			row["OwnerID"] = DbUtils.GetNullValue(
				this.OwnerID
				);
			
			row["OwnerType"] = DbUtils.GetNullValue(
				this.OwnerType
				);
			
		}

		
		/// <summary>
		/// 删除职位、岗位、人员与合同类型设置表的关系表里的经办人
		/// </summary>
		/// <param name="rowIds">行标识集合</param>
		public static void DelOwner(string rowIds)
		{
			string strSql = string.Empty;
			string[] ids = rowIds.Split(',');
			System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[ids.Length];
			string marks = string.Empty;
			for(int i = 0; i < ids.Length; i++)
			{
				marks += (i == 0) ? "?" : ",?";
				parameters[i] = DbUtils.MakeNVarCharInParam("", ids[i], 50);
			}
			strSql = @"
						Delete From hm_em_contractsType_Owners where ID in (" + marks + ")";
			DbUtils.RunCommand(strSql, parameters);	
		}

		/// <summary>
		/// 根据表体ID查询经办人信息
		/// </summary>
		/// <param name="itemID">表体ID</param>
		/// <returns></returns>
		public static DataTable GetOwner(Guid itemID)
		{
			string strSql = string.Empty;
			strSql=@"select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,e.FullName+'/'+d.Name+'/'+b.Name as Owner 
								From hm_em_contractsType_Owners A
								inner join  HM_Employees b ON a.OwnerId = b.EM_ID
								INNER JOIN  ORG_Position_Employee c ON c.EmID = b.EM_ID AND c.IsPrimary = '1'
								INNER JOIN  ORG_Position d ON d.ID = c.PositionID  
								INNER JOIN  ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1
									where A.OwnerType = 'employee' and A.ItemID = ?
								union
							select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,e.FullName+'/'+d.Name as Owner 
								from hm_em_contractsType_Owners A
								INNER JOIN  ORG_Position d ON d.ID = a.OwnerId 
                                INNER JOIN  ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1
									where A.OwnerType = 'position' and A.ItemID = ?
								union
							select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,f.name+'/'+jc.name+'/'+d.Name as Owner 
								from hm_em_contractsType_Owners A 
								INNER JOIN  ORG_Job d ON a.OwnerId = d.ID AND d.IsDelete = '0' 
                                inner join  ORG_JobCategory jc on  d.jobcategoryid = jc.id and jc.isdelete = '0'
                                inner join  (select unitid,positionsytemkey as positionsystemkey from ORG_BusinessGroup
											 union
											 select unitid,positionsystemkey from ORG_Company) e on jc.positionsystemkey = e.positionsystemkey
                                inner join  org_unit f on e.unitid = f.id and f.statusid = 1
									where A.OwnerType = 'job'  and A.ItemID = ?
								union
							select A.id AS ID,A.OwnerID As OwnerID, A.OwnerType As OwnerType,d.FullName as Owner 
								from hm_em_contractsType_Owners A 
								INNER JOIN  ORG_Unit d ON a.OwnerId = d.ID AND  d.StatusID = 1 
									where A.OwnerType = 'orgunit'  and A.ItemID = ? ";
			DataTable eventTable = null;
			DbUtils.RunSelectCommand(strSql,Kingdee.ERP.HRMS.Data.Isolation.ReadUncommitted,out eventTable,
				DbUtils.MakeGuidInParam("", itemID), 
				DbUtils.MakeGuidInParam("", itemID), 
				DbUtils.MakeGuidInParam("", itemID),
				DbUtils.MakeGuidInParam("", itemID)) ;
			if(eventTable == null)
			{
				return new DataTable();
			}
			return eventTable;
		}

		/// <summary>
		/// 插入合同类型的经办人
		/// </summary>
		/// <param name="fItemID">合同类型ID</param>
		/// <param name="ownerID">经办人ID</param>
		/// <param name="ownerType">经办人类型</param>
		public void InsertOwnerID(Guid fItemID,System.Guid ownerID,string ownerType)
		{
			string strSql = string.Empty;
			strSql = @"Insert Into hm_em_contractsType_Owners(ID,ItemID,OwnerID,OwnerType)
							Values(?,?,?,?)";
			DbUtils.RunCommand(strSql,
				DbUtils.MakeGuidInParam("",Guid.NewGuid()), 
				DbUtils.MakeGuidInParam("",fItemID), 
				DbUtils.MakeGuidInParam("",ownerID),
				DbUtils.MakeNVarCharInParam("",ownerType,50));		
		}
		/// <summary>
		/// 删除合同类型经办人信息
		/// </summary>
		/// <param name="fItemID">合同类型ID</param>
		public void DeleteOwnerID(Guid fItemID)
		{
			string strSql = string.Empty;
			strSql = @"
						Delete From hm_em_contractsType_Owners where ItemID = ?
						";
			DbUtils.RunCommand(strSql,
				DbUtils.MakeGuidInParam("", fItemID)); 
		}
	}

	/// <summary>
	/// ContractTypeOwnersCollection 的摘要说明。
	/// </summary>
	public class ContractTypeOwnersCollection : System.Collections.ICollection
	{	
		/// <summary>
		/// Holds ContractTypeOwners objects as untyped entries; the indexer casts them back.
		/// </summary>
		System.Collections.ArrayList _arrayList;

		/// <summary>
		/// Column 0 must hold a Guid. Each ID is loaded again through its own query, and the reader
		/// is closed once it is exhausted.
		/// </summary>
		public ContractTypeOwnersCollection(System.Data.IDataReader datareader)
		{
			if(datareader==null)
			{
				throw new System.ArgumentNullException("datareader");
			}
			_arrayList = new System.Collections.ArrayList();
			while(datareader.Read())
			{
				System.Guid id = (System.Guid)datareader.GetGuid( 0 );
				Add(new ContractTypeOwners( id ));
			}
			datareader.Close();
		}

		public ContractTypeOwnersCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Each value in column 0 is cast to Guid, so a DBNull there throws InvalidCastException;
		/// every ID is loaded again from the database.
		/// </summary>
		public ContractTypeOwnersCollection(System.Data.DataTable dataTable)
		{
			if(dataTable == null)
			{
				throw new System.ArgumentNullException("dataTable");
			}
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			for(int i = 0; i < dataTable.Rows.Count; i++ )
			{
				System.Guid id = (System.Guid)dataTable.Rows[i][0];
				this.Add(new ContractTypeOwners(id));
			}
		}


		#region ICollection 接口
		public int Count
		{
			get { return _arrayList.Count; }
		}

		public bool IsSynchronized
		{
			get{ return _arrayList.IsSynchronized; }
		}

		public object SyncRoot
		{
			get{ return _arrayList.SyncRoot; }
		}

		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}
		
		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		public ContractTypeOwners this[int index]
		{
			get { return (ContractTypeOwners)_arrayList[index]; }
		}

		public int Add(ContractTypeOwners item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(ContractTypeOwners item)
		{
			_arrayList.Remove(item);
		}
		#endregion
	}
}
