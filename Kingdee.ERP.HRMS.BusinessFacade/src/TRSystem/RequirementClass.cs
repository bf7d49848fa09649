/*
 * Maps one requirement-class row to an object and back, and provides a collection that loads many
 * such objects. An instance is created empty, by ID through RequirementClassDB.GetEntityData, or
 * from an existing DataRow. Initialize copies the row's columns into fields through DbUtils and
 * keeps the row in _valueCache. Save inserts a fresh row for an instance created empty; otherwise
 * it writes the fields back into the cached row and saves that row's table. The static helpers
 * pass straight through to RequirementClassDB.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// Business class
	/// </summary>
	public class RequirementClass 
	{
		/// <summary>
		/// Stays null for instances made by the parameterless constructor; DoUpdate writes into
		/// this row and saves its Table.
		/// </summary>
		private System.Data.DataRow _valueCache;
		// Cache the row that was used to initialize the object, for easy 
		// saving afterwards

		private bool _isNullInstance;
		// Is this a null value, ie. has no data been loaded.

		private string _condition;
		private System.DateTime _advicedate;
		/// <summary>
		/// Held as a string, unlike the DateTime used for the advice date.
		/// </summary>
		private string _adviceplandate;
		private System.Guid _id;
		private System.Guid _classid;
		private System.Guid _applicantid;
		private int _type;
		private int _status;
		private int _partnum;

		/// <summary>
		/// Marks the instance as new so Save inserts it; fields keep their defaults (Guid.Empty, 0,
		/// DateTime.MinValue, null strings) until they are set.
		/// </summary>
		public RequirementClass ()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// Reads the row for this ID from the data layer and throws ArgumentNullException when no
		/// row matches.
		/// </summary>
		public RequirementClass (System.Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}

		/// <summary>
		/// Uses the given row without querying the database; the row must have every column that
		/// Initialize reads, and later updates write into this same row object.
		/// </summary>
		public RequirementClass (System.Data.DataRow row) 
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(System.Guid ID) 
		{
			System.Data.DataTable dt = Kingdee.ERP.HRMS.DataAccess.TRSystemDB.RequirementClassDB.Instance.GetEntityData(ID.ToString());
			if (dt.Rows.Count == 0) 
			{
				throw new System.ArgumentNullException();
			}
			// Only the first returned row is used.
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(System.Data.DataRow row) 
		{
			// These column names must match the ones CopyTo writes, so a loaded object can be
			// updated back into its row.
			_id = DbUtils.GetGuidValue(row["ID"]);
			_classid = DbUtils.GetGuidValue(row["ClassID"]);
			_applicantid = DbUtils.GetGuidValue(row["ApplicantID"]);
			_type = DbUtils.GetInt32Value(row["Type"]);
			_partnum = DbUtils.GetInt32Value(row["PartNum"]);
			_status = DbUtils.GetInt32Value(row["Status"]);
			_advicedate = DbUtils.GetDateTimeValue(row["AdviceDate"]);
			_adviceplandate = DbUtils.GetStringValue(row["AdvicePlanDate"]);
			_condition = DbUtils.GetStringValue(row["Condition"]);
		}

		public Guid ID { get {return _id;} set{_id=value;} }
		public Guid ClassID {get {return _classid;} set{_classid=value;} }
		public Guid ApplicantID {get {return _applicantid;} set{_applicantid=value;} }
		public int Type {get {return _type;} set{_type=value;} }
		public int PartNum {get {return _partnum;} set{_partnum=value;} }
		public int Status {get {return _status;} set{_status=value;} }
		public string Condition {get {return _condition;} set{_condition=value;} }
		public string AdvicePlanDate {get {return _adviceplandate;} set{_adviceplandate=value;} }
		public System.DateTime AdviceDate {get {return _advicedate;} set{_advicedate=value;} }

		/// <summary>
		/// Chooses insert or update by how the object was constructed, not by whether the ID exists
		/// in the table; _isNullInstance is not changed by DoInsert, so a second Save on the same
		/// instance runs DoInsert again.
		/// </summary>
		public void Save() 
		{	
			if (_isNullInstance) 
			{
				DoInsert();
			} 
			else 
			{
				DoUpdate();
			}
		}

		public void Delete() 
		{
			// Wraps DoDelete in a RunInTransactionDelegate and hands it to RunInTransaction.Run;
			// Save does not go through this wrapper.
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
			run.Run(del);
		}

		private void DoInsert() 
		{
			// Starting from EmptyTable gives the new row the table's columns; only this one row is
			// added before the table is saved.
			System.Data.DataTable dt = Kingdee.ERP.HRMS.DataAccess.TRSystemDB.RequirementClassDB.Instance.EmptyTable;
			System.Data.DataRow newrow = dt.NewRow();
			CopyTo(newrow);
			dt.Rows.Add(newrow);
			Kingdee.ERP.HRMS.DataAccess.TRSystemDB.RequirementClassDB.Instance.Save(dt);
		}

		private void DoUpdate()
		{
			// Copies the current property values into the cached row, then saves the whole table
			// that the row belongs to.
			CopyTo(_valueCache);
			Kingdee.ERP.HRMS.DataAccess.TRSystemDB.RequirementClassDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete() 
		{
			// Deletes by the current ID property, which differs from the loaded ID if the setter
			// has changed it.
			Kingdee.ERP.HRMS.DataAccess.TRSystemDB.RequirementClassDB.Instance.Delete(ID.ToString());
		}

		private void CopyTo(System.Data.DataRow row) 
		{
			if (row == null) 
			{
				throw new System.ArgumentNullException();
			}
			// Every value passes through DbUtils.GetNullValue before it is stored in the row.
			row["ID"] = DbUtils.GetNullValue(ID);
			row["ClassID"] = DbUtils.GetNullValue(ClassID);
			row["ApplicantID"] = DbUtils.GetNullValue(ApplicantID);
			row["Type"] = DbUtils.GetNullValue(Type);
			row["PartNum"] = DbUtils.GetNullValue(PartNum);
			row["Status"] = DbUtils.GetNullValue(Status);
			row["AdviceDate"] = DbUtils.GetNullValue(AdviceDate);
			row["AdvicePlanDate"] = DbUtils.GetNullValue(AdvicePlanDate);
			row["Condition"] = DbUtils.GetNullValue(Condition);
		}

		//GetClassListByApplicaiton根据申请获得课程Start
		public static DataTable GetClassListByApplication(string applicationId)
		{
			return RequirementClassDB.GetClassListByApplication(applicationId);
		}
		//GetClassListByApplicaiton根据申请获得课程Stop

		//GetClassListByRequirement根据需求获得课程Start
		public static DataTable GetClassListByRequirement(string requirementId)
		{
			return RequirementClassDB.GetClassListByRequirement(requirementId);
		}
		//GetClassListByRequirement根据需求获得课程Stop
		public static void DeleteClassById(string requirementId,string ids)
		{
			// The ids string is passed unchanged to the data layer together with the requirement
			// ID.
			RequirementClassDB.DeleteClassById(requirementId,ids);
		} 
	}

	/// <summary>
	/// CollectionClass
	/// </summary>
	public class RequirementClassCollection : ICollection
	{
		private ArrayList _arrayList;

		/// <summary>
		/// Reads a Guid from the first column of each record and loads each one through the ID
		/// constructor, so every record costs one more query; the reader is closed once all records
		/// are read.
		/// </summary>
		public RequirementClassCollection (System.Data.IDataReader datareader) 
		{
			if (datareader == null) 
			{
				throw new ArgumentNullException ("datareader");
			}
			_arrayList = new ArrayList ();
			while (datareader.Read ()) 
			{
				System.Guid ID = datareader.GetGuid (0);
				Add(new RequirementClass(ID));
			}
			datareader.Close ();
		}

		public RequirementClassCollection () 
		{
			_arrayList = new ArrayList ();
		}

		public RequirementClassCollection (System.Data.DataTable dataTable) 
		{
			if (dataTable == null) 
			{
				throw new System.ArgumentNullException("dataTable");
			} 

			// Pre-sized to the row count; the first column of each row is cast directly to Guid,
			// so a DBNull or any other type throws InvalidCastException.
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for (int count = 0; count < dataTable.Rows.Count; count ++) 
			{
				System.Guid ID = (System.Guid)dataTable.Rows[count][0];
				Add(new RequirementClass(ID));
			}
		}

		public int Count 
		{
			get { return _arrayList.Count;}
		}

		public bool IsSynchronized 
		{
			get { return _arrayList.IsSynchronized;}
		}

		public object SyncRoot 
		{
			get { return _arrayList.SyncRoot;}
		}

		public void CopyTo (System.Array array, int index) 
		{
			_arrayList.CopyTo (array, index);
		}

		public IEnumerator GetEnumerator () 
		{
			return _arrayList.GetEnumerator ();
		}

		public RequirementClass this[int index] 
		{
			get { return (RequirementClass) _arrayList[index];}
		}

		public int Add(RequirementClass item) 
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index) 
		{
			_arrayList.RemoveAt(index);
		}

		/// <summary>
		/// RequirementClass does not override Equals, so this removes the first item that is the
		/// same object and does nothing when none is.
		/// </summary>
		public void Remove(RequirementClass item) 
		{
			_arrayList.Remove(item);
		}
	}
}
