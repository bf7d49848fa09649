/*
 * Maps one reserve-manpower record between a DataRow and typed fields, and inserts, updates or
 * deletes it through MothballManpowerDB. The three constructors set the starting state: loading by
 * ID or taking a given row marks the object as existing, while the parameterless one marks it new.
 * Save and SaveWithTrans pick DoInsert or DoUpdate from that flag, and both paths first run CopyTo
 * to push every property into a row before handing the table to the data layer. The static methods
 * pass their arguments straight to MothballManpowerDB; only GetReserveListByUnitID does extra
 * work, looking up the unit's code first.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem;
using Kingdee.ERP.HRMS.DataAccess.ReserveSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem
{
	public class MothballManpower 
	{
		/// <summary>
		/// Holds the loaded row so DoUpdate can write changes back into the same DataTable; it
		/// stays null for instances made by the parameterless constructor until their first insert.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// Decides whether Save inserts or updates. It is set by the constructor that was used and
		/// cleared by the first insert, so saving a new instance twice inserts once, then updates.
		/// </summary>
		private bool _isNullInstance;
		/// <summary>
		/// Backing fields, one per column; Initialize reads them from a row and CopyTo writes them
		/// back through the public properties.
		/// </summary>
		private Guid _frelaypositionid;
		private Guid _frelayjobid;
		private Guid _id;
		private Guid _em_id;
		private Guid _ftypeid;
		private string _fpositionorder;
		private string _fjoborder;
		private string _fremark;
		private DateTime _fcredencedate;
		private bool _isdefaultsingletonvalue;
		/// <summary>
		/// Initialize Class for Class Static Factory
		/// </summary>
		public MothballManpower()
		{
			_isNullInstance=true;
		}

		/// <summary>
		/// Loads the record by its key and marks it as existing, so Save will update the loaded
		/// row.
		/// </summary>
		public MothballManpower(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		} 
        
		/// <summary>
		/// The caller's row is kept and later written into by DoUpdate. The fields are copied out
		/// of it now, so changes made to the row afterwards are not seen by the properties.
		/// </summary>
		public MothballManpower(DataRow row)
		{
			_isNullInstance = false;
			_valueCache=row;
			Initialize(_valueCache);
		} 
		private void Initialize(Guid ID)
		{
			DataTable entityTable=MothballManpowerDB.Instance.GetEntityData(ID.ToString());
			// An ID with no matching record is reported as ArgumentNullException, not as a
			// not-found result.
			if(entityTable.Rows.Count == 0)
				throw new System.ArgumentNullException();
			// Only the first returned row is used and cached.
			_valueCache=entityTable.Rows[0];
			Initialize(_valueCache);
		}
		/// <summary>
		/// Every listed column must exist in the row, or the DataRow indexer throws an
		/// ArgumentException.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_frelaypositionid = DbUtils.GetGuidValue(row["FRelayPositionID"]);
			_frelayjobid = DbUtils.GetGuidValue(row["FRelayJobID"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_em_id = DbUtils.GetGuidValue(row["EM_ID"]);
			_ftypeid = DbUtils.GetGuidValue(row["FTypeID"]);
			_fpositionorder = DbUtils.GetStringValue(row["FPositionOrder"]);
			_fjoborder = DbUtils.GetStringValue(row["FJobOrder"]);
			_fremark = DbUtils.GetStringValue(row["FRemark"]);
			_fcredencedate = DbUtils.GetDateTimeValue(row["FCredenceDate"]);
			_isdefaultsingletonvalue = DbUtils.GetBooleanValue(row["IsDefaultSingletonValue"]);
		}
    
		public Guid FRelayPositionID
		{
			get{return _frelaypositionid;}
			set{_frelaypositionid=value;}
		}

		public Guid FRelayJobID
		{
			get{return _frelayjobid;}
			set{_frelayjobid=value;}
		}

		public Guid ID
		{
			get{return _id;}
			set{_id=value;}
		}

		public Guid EM_ID
		{
			get{return _em_id;}
			set{_em_id=value;}
		}

		public Guid FTypeID
		{
			get{return _ftypeid;}
			set{_ftypeid=value;}
		}

		public string FPositionOrder
		{
			get{return _fpositionorder;}
			set{_fpositionorder=value;}
		}

		public string FJobOrder
		{
			get{return _fjoborder;}
			set{_fjoborder=value;}
		}

		public string FRemark
		{
			get{return _fremark;}
			set{_fremark=value;}
		}

		public DateTime FCredenceDate
		{
			get{return _fcredencedate;}
			set{_fcredencedate=value;}
		}

		public bool IsDefaultSingletonValue
		{
			get{return _isdefaultsingletonvalue;}
			set{_isdefaultsingletonvalue=value;}
		}


		/// <summary>
		/// Runs without a transaction; SaveWithTrans does the same insert-or-update choice inside
		/// RunInTransaction.
		/// </summary>
		public void Save()
		{
			if(_isNullInstance)
				DoInsert();
			else
				DoUpdate();
		}

		//need a transaction supported
		public void SaveWithTrans()
		{
			// Needs a transaction, use the serviced compinent:
			RunInTransaction tx = new RunInTransaction(); 
			// The branch is chosen from the flag as it is before the transaction runs.
			RunInTransactionDelegate method;
			if(_isNullInstance)
				method = new RunInTransactionDelegate(this.DoInsert);
			else
				method = new RunInTransactionDelegate(this.DoUpdate);
			tx.Run(method); 
			tx.Dispose();
		}

		/// <summary>
		/// Deletes by the current ID property and leaves the cached row and the insert flag
		/// unchanged.
		/// </summary>
		public void Delete()
		{
			// Needs a transaction, use the serviced compinent:
			RunInTransaction tx = new RunInTransaction(); 
			RunInTransactionDelegate method = new RunInTransactionDelegate(this.DoDelete);
			tx.Run(method); 
			tx.Dispose();
		}

		public static bool Exist(string fieldName, string fieldValue)
		{
			return MothballManpowerDB.Instance.Exist(fieldName, fieldValue);
		}
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return MothballManpowerDB.Instance.Exist(fieldNames, fieldValues);
		}

		/// <summary>
		/// The ID is not generated here; CopyTo writes whatever the ID property holds, which is
		/// Guid.Empty if it was never set. After the save the new row is cached and the flag is
		/// cleared, so the next Save updates the row.
		/// </summary>
		private void DoInsert()
		{
			DataTable table=MothballManpowerDB.Instance.EmptyTable;
			DataRow row=table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			MothballManpowerDB.Instance.Save(table);
			_valueCache = row;
			_isNullInstance = false;
		}
		private void DoUpdate()
		{
			// Writes into the cached row and passes that row's whole Table to the data layer.
			CopyTo(_valueCache);
			MothballManpowerDB.Instance.Save(_valueCache.Table);
		}
		private void DoDelete()
		{
			MothballManpowerDB.Instance.Delete(ID.ToString());
		}
		/// <summary>
		/// Writes all ten columns from the public properties, so a row fed in by Initialize and
		/// sent back here round-trips every field.
		/// </summary>
		private  void CopyTo(DataRow row)
		{
			if(row == null)
				throw new System.ArgumentNullException();
			row["FRelayPositionID"] =DbUtils.GetNullValue(FRelayPositionID);
			row["FRelayJobID"] =DbUtils.GetNullValue(FRelayJobID);
			row["ID"] =DbUtils.GetNullValue(ID);
			row["EM_ID"] =DbUtils.GetNullValue(EM_ID);
			row["FTypeID"] =DbUtils.GetNullValue(FTypeID);
			row["FPositionOrder"] =DbUtils.GetNullValue(FPositionOrder);
			row["FJobOrder"] =DbUtils.GetNullValue(FJobOrder);
			row["FRemark"] =DbUtils.GetNullValue(FRemark);
			row["FCredenceDate"] =DbUtils.GetNullValue(FCredenceDate);
			row["IsDefaultSingletonValue"] =DbUtils.GetNullValue(IsDefaultSingletonValue);
		}

        /// <summary>
        /// 根据组织ID获取人员储备信息
        /// </summary>
        /// <param name="unitid"></param>
        /// <returns></returns>
        public static DataTable GetReserveListByUnitID(Guid unitid)
        {
            // The unit is resolved first so that its Code can be passed along with the ID.
            string strUnitCode = OrganizationalUnit.GetOrganizationalUnit(unitid).Code;
            return MothballManpowerDB.GetReserveListByUnitID(unitid, strUnitCode);
        }
        /// <summary>
        /// 根据员工ID获取担任的接替岗位简拼
        /// </summary>
        /// <param name="emID"></param>
        /// <returns></returns>
        public static string GetRelayPositionNameByEMID(Guid emID)
        {
            return MothballManpowerDB.GetRelayPositionNameByEMID(emID);
        }
        /// <summary>
        /// 根据人员储备ID获取担任的接替岗位全称
        /// </summary>
        /// <param name="mothballManpowerId"></param>
        /// <returns></returns>
        public static string GetRelayPositionFullName(Guid mothballManpowerId)
        {
            return MothballManpowerDB.GetRelayPositionFullName(mothballManpowerId);
        }
        /// <summary>
        /// 根据人员编制ID获取人员储备信息
        /// </summary>
        /// <param name="positionid"></param>
        /// <returns></returns>
        public static DataTable GetReserveListByPositionID(Guid positionid)
        {
            return MothballManpowerDB.GetReserveListByPositionID(positionid);
        }
        /// <summary>
        /// 根据员工ID获取人员储备信息
        /// </summary>
        /// <param name="emID"></param>
        /// <returns></returns>
        public static DataTable GetReserveListByEMID(Guid emID)
        {
            return MothballManpowerDB.GetReserveListByEMID(emID);
        }
        /// <summary>
        /// The ID list string is passed on unchanged; its format is left to the data layer.
        /// </summary>
        public static DataTable GetReservedListByEmIDs(string emIDs)
        {
            return MothballManpowerDB.GetReservedListByEmIDs(emIDs);
        }
        public static DataTable GetReservedListByReservedTypes(string typeIDs)
        {
            return MothballManpowerDB.GetReservedListByReservedTypes(typeIDs);
        }
        /// <summary>
        /// Same query as the overload above, with the range array passed through as well.
        /// </summary>
        public static DataTable GetReservedListByReservedTypes(string typeIDs, string[] range)
        {
            return MothballManpowerDB.GetReservedListByReservedTypes(typeIDs, range);
        }
        /// <summary>
        /// Returns the int that the data layer reports for the status update.
        /// </summary>
        public static int UpdateReservedStatus(Guid emID, int reservedStatus)
        {
            return MothballManpowerDB.UpdateReservedStatus(emID, reservedStatus);
        }
        /// <summary>
        /// Returns the count that the data layer computes for the employee.
        /// </summary>
        public static int GetReservedCountByEMID(Guid emID)
        {
            return MothballManpowerDB.GetReservedCountByEMID(emID);
        }
    }
}
