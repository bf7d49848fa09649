/*
 * Represents a training class type, a node in a tree linked through ParentID, carrying a name,
 * code and description. Objects load by ID or from a DataRow, or start empty. Save runs DoInsert
 * or DoUpdate through RunInTransaction after rejecting a Code already in use. Delete runs
 * DoDelete, which removes the row only when TrainClassTypeDB.CanBeDelete allows it. GetFullName
 * follows ParentID links upward to build a slash-separated path of names, and
 * TrainClassTypeCollection holds types loaded one by one from the first column of a reader or
 * table.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    public class TrainClassType
    {
        #region Class Members

        private DataRow _valueCache;
        private bool _isNullInstance;
        private String _name;
        private String _description;
        private String _code;
        private Guid _id ;
        /// <summary>
        /// GetFullName follows _parentid upward from one type to the next.
        /// </summary>
        private Guid _parentid;
        private DateTime _createdate;

        #endregion

        #region Constructs

        public TrainClassType()
        {
            _isNullInstance=true;
        }

        public TrainClassType(Guid ID)
        {
            _isNullInstance=false;
            Initialize(ID);
        }
        public TrainClassType( DataRow row )
        {
            _isNullInstance=false;
            _valueCache=row;
            Initialize( _valueCache );
        }

        private void Initialize(Guid ID)
        {
            DataTable dataTable=TrainClassTypeDB.Instance.GetEntityData(ID.ToString());
            // A missing ID throws ArgumentNullException; GetFullName relies on catching that to
            // end a parent chain that leads to no row.
            if( dataTable.Rows.Count==0 )
                throw new ArgumentNullException();
            _valueCache=dataTable.Rows[0];
            Initialize(_valueCache); 
        }
        private void Initialize( DataRow row )
        {
            _name= DbUtils.GetStringValue(row["Name"]);
            _description= DbUtils.GetStringValue(row["Description"]);
            _code= DbUtils.GetStringValue(row["Code"]);
            _id= DbUtils.GetGuidValue( row["ID"] );
            _parentid= DbUtils.GetGuidValue( row["ParentID"] );
            _createdate= DbUtils.GetDateTimeValue( row["CreateDate"] );
        }

        #endregion

        #region PropertyMembers
        public String Name
        {
            get{ return _name; }
            set{ _name = value; }
        }
        public String Description
        {
            get{ return _description; }
            set{ _description = value; }
        }
        public String Code
        {
            get{ return _code; }
            set{ _code = value; }
        }
        public Guid ID
        {
            get{ return _id; }
            set{ _id = value; }
        }
        public Guid ParentID
        {
            get{ return _parentid; }
            set{ _parentid = value; }
        }

        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }	
        #endregion
        #region Instance Method
        public void Save()
        {
            // Whether DoInsert or DoUpdate runs depends on how the object was built and whether it
            // has been inserted, not on the value of ID.
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate delegateRun;
            if (_isNullInstance)
                delegateRun = new RunInTransactionDelegate(DoInsert);
            else
                delegateRun = new RunInTransactionDelegate(DoUpdate);
            transaction.Run(delegateRun);
        }
        public void Delete()
        {
            RunInTransaction transaction=new RunInTransaction();
            RunInTransactionDelegate delegateRun= new RunInTransactionDelegate( DoDelete );
            transaction.Run( delegateRun );
        }
        
        //For Save
        private void DoInsert()
        {
            // IsCodeExist gets both the ID and the Code. On a clash the localized exception is
            // thrown before any row is created, so the object stays new.
            if (!TrainClassTypeDB.IsCodeExist(ID.ToString(), Code))
            {
                DataTable dataTable = TrainClassTypeDB.Instance.EmptyTable;
                DataRow dataRow = dataTable.NewRow();
                CopyTo(dataRow);
                dataTable.Rows.Add(dataRow);
                TrainClassTypeDB.Instance.Save(dataTable);
                // The new row is kept and the flag cleared, so a following Save on the same object
                // goes through DoUpdate.
                _valueCache = dataRow;
                _isNullInstance = false;
            }
            else
                throw new Exception(HRResource.GetResource("类别编码已经存在，保存失败！", "009004026847"));
        }
        
        private void DoUpdate()
        {
            // The same code check guards updates. CopyTo overwrites the cached row, and its whole
            // table is saved.
            if (!TrainClassTypeDB.IsCodeExist(ID.ToString(), Code))
            {
                CopyTo(_valueCache);
                TrainClassTypeDB.Instance.Save(_valueCache.Table);
            }
            else
                throw new Exception(HRResource.GetResource("类别编码已经存在，保存失败！", "009004026847"));
        }
        
        private void DoDelete()
        {
            //是否可以删除
            Guid id = ID;
            // Whether a type may be removed is left wholly to TrainClassTypeDB.CanBeDelete. A
            // refusal throws a plain message that is not passed through HRResource.
            if (TrainClassTypeDB.CanBeDelete(id.ToString()))
            {
                TrainClassTypeDB.Instance.Delete(ID.ToString());
            }
            else
                throw new Exception("delete failed!");
        }

        //For Save
        private void CopyTo(DataRow row)
        {
            // Writes the six columns that Initialize(DataRow) reads, under the same names.
            if(row==null)
                throw new ArgumentNullException();
            row["Name"] = DbUtils.GetNullValue( Name);
            row["Description"] = DbUtils.GetNullValue( Description);
            row["Code"] = DbUtils.GetNullValue( Code);
            row["ID"] = DbUtils.GetNullValue( ID);
            row["ParentID"] = DbUtils.GetNullValue( ParentID);
            row["CreateDate"] = DbUtils.GetNullValue( CreateDate);
        }
        #endregion
        #region Data Methods

        #endregion
        #region static Method
        public static DataTable GetList()
        {
            return TrainClassTypeDB.GetList();
        }

        public static string GetFullName(Guid id)
        {
            // Guid.Empty returns an empty string at once, without touching the database.
            if (id == Guid.Empty)
            {
                return "";
            }
            try
            {
                TrainClassType trainClassType = new TrainClassType(id);
                Guid parentID = trainClassType.ParentID;
                string fullName = trainClassType.Name;

                // The walk stops once the parent ID, upper-cased to match the fixed text, equals
                // that fixed GUID. Each step loads the parent and puts its name in front, so a
                // type B whose parent A sits directly under that GUID yields "A/B".
                while (parentID.ToString().ToUpper() != "3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7")
                {
                    trainClassType = new TrainClassType(parentID);
                    parentID = trainClassType.ParentID;
                    fullName = trainClassType.Name + "/" + fullName;
                }
                return fullName;
            }
            catch 
            {
                // Any exception during the walk, such as a parent ID with no row, turns the whole
                // result into an empty string rather than a partial path.
                return "";
            }
        }

        public static string GetMaxCode()
        {
            // The value comes entirely from TrainClassTypeDB.GetMaxCode; nothing is computed here.
            return TrainClassTypeDB.GetMaxCode();
        }
        #endregion
	}
	
	/// <summary>
	/// A typed ICollection over an ArrayList of TrainClassType objects, whose standard members
	/// delegate to that list.
	/// </summary>
	public class TrainClassTypeCollection : System.Collections.ICollection
	{
        private System.Collections.ArrayList _arrayList;
        #region Construct Functions
        public TrainClassTypeCollection(System.Data.IDataReader datareader)
		{
			if(datareader==null)
				throw new ArgumentNullException("datareader");
			_arrayList=new System.Collections.ArrayList();
			// Each reader row triggers another query through the TrainClassType(Guid) constructor,
			// and the reader is closed after the last row.
			while(datareader.Read())
			{
				Guid ID = datareader.GetGuid(0);
				this.Add(new TrainClassType(ID));
			}
			datareader.Close();
		}
		
		public TrainClassTypeCollection()
		{
			_arrayList=new System.Collections.ArrayList();
		}

		public TrainClassTypeCollection(DataTable dataTable)
        {
            if(dataTable==null)
                throw new ArgumentNullException("dataTable");
            _arrayList=new System.Collections.ArrayList( dataTable.Rows.Count );
            for(int i=0;i<dataTable.Rows.Count;i++)
            {
                // Column 0 must hold a Guid; any other value makes the direct cast throw.
                Guid ID = (Guid)dataTable.Rows[i][0];
                this.Add(new TrainClassType(ID));
            }
        }
        #endregion

		#region Override Methods
		public int Count
		{
			get
			{
				return _arrayList.Count;
			}
		}
		public bool IsSynchronized
		{
			get
			{
				return _arrayList.IsSynchronized;
			}
		}
		public object SyncRoot
		{
			get
			{
				return _arrayList.SyncRoot;
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array,index);
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		#endregion
		#region Collection Methods
		public TrainClassType this [int index]
		{
			get
			{
				return (TrainClassType)_arrayList[index];
			}
		}
		public int Add( TrainClassType item )
		{
			return _arrayList.Add( item );
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt( index );
		}
		public void Remove( TrainClassType item )
		{
			_arrayList.Remove( item );
		}
		#endregion
	}
}
