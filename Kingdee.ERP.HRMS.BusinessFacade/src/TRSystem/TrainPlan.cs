/*
 * Loads, edits and stores training plan records through the TrainPlanDB data layer, and offers a
 * list wrapper that builds plans from IDs. A plan is created empty for insertion, loaded by ID, or
 * built from a DataRow the caller already has. Initialize copies the row's columns into fields,
 * the properties edit those fields, and Save first checks the plan's dates with the data layer and
 * then inserts or updates through CopyTo. The cached DataRow is shared between loading and
 * updating, so an update writes back into the same row and table it came from. Delete and status
 * changes go straight to the data layer by ID.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	
	public class TrainPlan
	{

        #region data structure
        /// <summary>
        /// Row the instance was loaded from or inserted with. DoUpdate writes into it and saves its
        /// table, so it must be set before a non-empty instance is saved.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only for instances built with the parameterless constructor. Save uses it to choose
        /// insert over update, and DoInsert clears it so that a second Save updates instead.
        /// </summary>
        private bool	_isNullInstance;
        private System.Guid _id;
        private System.Guid _unitid;
        private string _name;
        private string _customspan;
        private int _approvestatus;
        private DateTime _approvedate;
        private decimal _budget;
        private decimal _weight;
        private DateTime _startdate;
        private DateTime _enddate;
        private DateTime _createdate;
        #endregion

        private string _sObjectName = "TrainPlan";


        /// <summary>
        /// Every field keeps its default (Guid.Empty, DateTime.MinValue, 0, null) until set through
        /// a property, and Save inserts the instance.
        /// </summary>
        public TrainPlan()
		{
            _isNullInstance = true;
		}


        /// <summary>
        /// Loads the single row for this ID and throws if the data layer returns no row.
        /// </summary>
        public TrainPlan(System.Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        /// <summary>
        /// Keeps the caller's row, so later saves write into the caller's table.
        /// </summary>
        public TrainPlan(DataRow row)
        {
            _isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
        }


        private void Initialize(System.Guid ID)
        {
            BaseDB db = (BaseDB)TrainPlanDB.Instance;

            // The ID is passed in string form, as DoDelete also does.
            DataTable table = db.GetEntityData(ID.ToString());

            if(table.Rows.Count == 0)
            {
                // Here an ArgumentNullException with no parameter name signals that no record was
                // found, not that an argument was null.
                throw new ArgumentNullException();
            }

            _valueCache = table.Rows[0];

            Initialize(_valueCache);

        }

        private void Initialize(DataRow row)
        {

            // These column names must match the ones CopyTo writes, and DbUtils converts each
            // database value to the field's type.
            _id = DbUtils.GetGuidValue(row["ID"]);
            _unitid = DbUtils.GetGuidValue(row["UnitID"]);
            _name = DbUtils.GetStringValue(row["Name"]);
            _customspan = DbUtils.GetStringValue(row["CustomSpan"]);
            _approvestatus = DbUtils.GetInt32Value(row["ApproveStatus"]);
            _approvedate = DbUtils.GetDateTimeValue(row["ApproveDate"]);
            _budget = DbUtils.GetDecimalValue(row["Budget"]);
            _weight = DbUtils.GetDecimalValue(row["Weight"]);
            _startdate = DbUtils.GetDateTimeValue(row["StartDate"]);
            _enddate = DbUtils.GetDateTimeValue(row["EndDate"]);
            _createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);

        }



        #region Properties

        /// <summary>
        /// ID is settable, and the date check in Save and the deletion in DoDelete both use
        /// whatever value it holds at call time.
        /// </summary>
        public System.Guid ID 
        {
            get{ return _id;}
            set{ _id = value;}
        }

        public string ObjectName
        {
            get{ return _sObjectName;}
        }

        public System.Guid UnitID 
        {
            get{ return _unitid;}
            set{ _unitid = value;}
        }

        public string CustomSpan 
        {
            get{ return _customspan;}
            set{ _customspan = value;}
        }

        public string Name 
        {
            get{ return _name;}
            set{ _name = value;}
        }

        public int ApproveStatus 
        {
            get{ return _approvestatus;}
            set{ _approvestatus = value;}
        }

        public DateTime ApproveDate 
        {
            get{ return _approvedate;}
            set{ _approvedate = value;}
        }

        public decimal Budget 
        {
            get{ return _budget;}
            set{ _budget = value;}
        }

        public decimal Weight 
        {
            get{ return _weight;}
            set{ _weight = value;}
        }

        public DateTime StartDate 
        {
            get{ return _startdate;}
            set{ _startdate = value;}
        }

        public DateTime EndDate 
        {
            get{ return _enddate;}
            set{ _enddate = value;}
        }

        public DateTime CreateDate 
        {
            get{ return _createdate;}
            set{ _createdate = value;}
        }

        #endregion


		public void Save()
        {
            string errorMessage = "datetimeerror";

            // Runs before both insert and update. A true result aborts the save with an exception
            // before anything is written. The check receives the plan's own ID and UnitID along
            // with its dates.
            if (TrainPlanDB.PlanIsCrossed(StartDate, EndDate, ID, UnitID))
            {
                throw new Exception(errorMessage);
            }

            if(_isNullInstance)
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
            // Delete runs DoDelete through RunInTransaction, unlike Save, which calls the data
            // layer directly.
            RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate todo = new RunInTransactionDelegate(DoDelete);
            run.Run(todo);

        }

        public static void UpdateStatus(System.Guid planId, int status)
        {
            TrainPlanDB.UpdateStatus(planId, status);
        }

        public static void UpdateStatus(System.Guid planId, bool bPassed)
        {
            // Maps the approval outcome to a status code, where true gives 2 and false gives 3.
            // The code then goes to the same data call as the int overload.
            int iStatus = (bPassed==true) ? 2 : 3;
            TrainPlanDB.UpdateStatus(planId, iStatus);
        }



        private void DoInsert()
        {
            BaseDB db = (BaseDB)TrainPlanDB.Instance;
            // A new row is taken from the data layer's empty table and filled with this instance's
            // values, and then the whole table is saved.
            DataTable table = db.EmptyTable;
            DataRow row = table.NewRow();
            CopyTo(row);
            table.Rows.Add(row);
            db.Save(table);
            // Caching the inserted row and clearing the flag sends any later Save on this object
            // down the update path, on this same row.
            _valueCache = row;
            _isNullInstance = false;
        }


        private void DoUpdate()
        {
            // Depends on _valueCache, which the ID and DataRow constructors set and DoInsert sets
            // after an insert.
            CopyTo(_valueCache);
            ((BaseDB)TrainPlanDB.Instance).Save(_valueCache.Table);
        }
        
        
        private void DoDelete()
        {
            ((BaseDB)TrainPlanDB.Instance).Delete(ID.ToString());
        }




        
        /// <summary>
        /// Shared by insert and update. It writes every property, ID included, into the row, and
        /// DbUtils.GetNullValue decides what each column receives.
        /// </summary>
        private void CopyTo(DataRow row)
        {      
            if(row == null)
            {
                throw new ArgumentNullException();
            }
            row["ID"] = DbUtils.GetNullValue(ID);
            row["UnitID"] = DbUtils.GetNullValue(UnitID);
            row["Name"] = DbUtils.GetNullValue(Name);
            row["CustomSpan"] = DbUtils.GetNullValue(CustomSpan);
            row["ApproveStatus"] = DbUtils.GetNullValue(ApproveStatus);
            row["ApproveDate"] = DbUtils.GetNullValue(ApproveDate);
            row["Budget"] = DbUtils.GetNullValue(Budget);
            row["Weight"] = DbUtils.GetNullValue(Weight);
            row["StartDate"] = DbUtils.GetNullValue(StartDate);
            row["EndDate"] = DbUtils.GetNullValue(EndDate);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);

        }




        public static DataTable GetItemList(string[] codes, string conditions)
        {
            return TrainPlanDB.GetItemList(codes, conditions);
        }

        public static DataTable GetProcessInstanceList(string serviceId, string condition)
        {
            return TrainPlanDB.GetProcessInstanceList(serviceId, condition);
        }
	}


    public class TrainPlanCollection : ICollection
    {
        private ArrayList _arrayList;


        /// <summary>
        /// Reads column 0 of each record as a plan ID and loads every plan with its own query
        /// through the ID constructor. The reader is closed after the loop.
        /// </summary>
        public TrainPlanCollection(IDataReader datareader)
        {
            
            if(datareader == null) 
            {
                throw new ArgumentNullException("datareader");
            }
			_arrayList = new ArrayList();
			while(datareader.Read()) 
            {
                System.Guid ID = datareader.GetGuid(0);
			    Add(new TrainPlan(ID));
			}    
            datareader.Close();
        }

        public TrainPlanCollection()
        {
            _arrayList = new ArrayList();
        }

        public TrainPlanCollection(DataTable dataTable)
        {
        
            if(dataTable == null) 
            {
                throw new ArgumentNullException("dataTable");
            }
			// Capacity is sized to the row count. Column 0 must hold a Guid, or the cast throws.
			_arrayList = new ArrayList(dataTable.Rows.Count);
            foreach (DataRow row in dataTable.Rows)
            {
                // Only the ID is taken from the row, and the plan is then reloaded from the data
                // layer rather than built from this row.
                System.Guid ID = (System.Guid)row[0];
                Add(new TrainPlan(ID));
            }
        
        }

        #region ICollection membership
        /// <summary>
        /// The ICollection members pass straight through to the underlying ArrayList.
        /// </summary>
        public Int32 Count 
		{
			get { return _arrayList.Count; }
		}

		public bool IsSynchronized 
		{
			get { return _arrayList.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return _arrayList.SyncRoot; }
		}

		public void CopyTo(Array array, Int32 index) 
		{
			_arrayList.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator() 
		{
			return _arrayList.GetEnumerator();
		}


        /// <summary>
        /// Indexer for collection
        /// </summary>
        public TrainPlan this[int index] 
        {
            // The cast holds because Add accepts only TrainPlan items.
            get { return (TrainPlan)_arrayList[index]; }
        }


        /// <summary>
		/// Add to collection
		/// </summary>
		public int Add(TrainPlan item)
		{
			return _arrayList.Add(item);
		}


		/// <summary>
		/// Remove the item at index
		/// </summary>
		public void RemoveAt(int index) 
		{
			_arrayList.RemoveAt(index);
		}


		/// <summary>
		/// Remove the item from collection
		/// </summary>
		public void Remove(TrainPlan item)
		{
			_arrayList.Remove(item);
		}

	
		#endregion
    }

}
