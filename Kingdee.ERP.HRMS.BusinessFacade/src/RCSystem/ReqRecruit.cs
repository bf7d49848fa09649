/*
 * Models one recruitment request record as an object backed by a cached DataRow, plus a typed
 * collection of such objects. An instance is built from an ID (loaded through ReqRecruitDB), from
 * an existing row, or empty. Initialize copies the row's columns into fields, and Save writes the
 * fields back through CopyTo: it inserts a new row for an empty instance and updates the cached
 * row otherwise. The list helpers and collection constructors read only the first column of each
 * result row as an ID and load each entity with its own query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// Summary description for ReqRecruit.
	/// </summary>
	public class ReqRecruit
	{
		#region Construct a new class instance

		/// <summary>
		/// Holds the row the instance was read from or last inserted. DoUpdate writes into this row
		/// and saves its whole table, so it must be set before any update.
		/// </summary>
		DataRow _valueCache;
		/// <summary>
		/// True until the object has a backing row; Save uses it to choose between insert and
		/// update.
		/// </summary>
		bool _isNullInstance;

		/// <summary>
		/// Fields keep their type defaults until the properties are set, and the first Save
		/// inserts.
		/// </summary>
		public ReqRecruit() 
		{
			_isNullInstance = true;
		}

		public ReqRecruit(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}

		public ReqRecruit(DataRow row) 
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize( _valueCache );
		}

		/// <summary>
		/// Loads the single row for ID. An unknown ID throws ArgumentNullException instead of
		/// leaving a half-filled instance.
		/// </summary>
		void Initialize(Guid ID)
		{
			DataTable dt = ReqRecruitDB.Instance.GetEntityData( ID.ToString() );
			if (dt.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// Converts each of these nine columns through the DbUtils getters into the matching field;
		/// no other column is read.
		/// </summary>
		void Initialize( DataRow row )
		{
			_id = DbUtils.GetGuidValue( row["ID"] );
			_unitid = DbUtils.GetGuidValue( row["UnitID"] );
			_name = DbUtils.GetStringValue( row["Name"] );
			_content = DbUtils.GetStringValue( row["Content"] );
			_sendstatus = DbUtils.GetInt32Value( row["SendStatus"] );
			_createdate = DbUtils.GetDateTimeValue( row["CreateDate"] );
			_startdate = DbUtils.GetDateTimeValue( row["StartDate"] );
			_enddate = DbUtils.GetDateTimeValue( row["EndDate"] );
			_senddate = DbUtils.GetDateTimeValue( row["SendDate"] );
		}

		#endregion

		#region Property

		private Guid _id;
		public Guid ID
		{
			get { return _id;}
			set { _id = value;}	
		}

		private Guid _unitid;
		public Guid UnitID
		{
			get { return _unitid;}
			set { _unitid = value;}
		}

		private string _name;
		public string Name
		{
			get { return _name;}
			set { _name = value;}
		}
		private string _content;

		public string Content
		{
			get { return _content;}
			set { _content = value;}
		}

		private int _sendstatus;
		public int SendStatus
		{
			get { return _sendstatus;}
			set { _sendstatus = value;}
		}

		private System.DateTime _createdate;
		public System.DateTime CreateDate
		{
			get { return _createdate;}
			set { _createdate = value;}
		}

		private System.DateTime _startdate;
		public System.DateTime StartDate
		{
			get { return _startdate;}
			set { _startdate = value;}
		}

		private System.DateTime _enddate;
		public System.DateTime EndDate
		{
			get { return _enddate;}
			set { _enddate = value;}
		}

		private System.DateTime _senddate;
		public System.DateTime SendDate
		{
			get { return _senddate;}
			set { _senddate = value;}
		}
		#endregion

        #region Method

        /// <summary>
        /// DoInsert clears the flag after it saves, so a second Save on the same object updates the
        /// inserted row instead of adding another one.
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

		/// <summary>
		/// Takes column 0 of each row as a Guid and builds each entity through the ID constructor,
		/// so a table of n rows costs n further queries. A DBNull in that column fails the cast.
		/// </summary>
		private static ArrayList GetList(DataTable dt) 
		{
			ArrayList al = new ArrayList(dt.Rows.Count);
			for (int i = 0; i < dt.Rows.Count; i++) 
			{
				Guid id = (Guid) dt.Rows[i][0];
				al.Add(new ReqRecruit(id));
			}
			return al;
		}
		
		public static ArrayList GetRightList(string[] codes) 
		{
			return GetList(ReqRecruitDB.GetRightList(codes));
		}

		/// <summary>
		/// 根据查询条件获得数据集合
		/// </summary>
		/// <param name="unitCodes"></param>
		/// <param name="condition"></param>
		/// <param name="sort"></param>
		/// <returns></returns>
		public static ArrayList GetQueryList(string[] unitCodes, string condition, string sort)
		{
			return GetList(ReqRecruitDB.GetQueryList(unitCodes, condition, sort));
		}

		/// <summary>
		/// Runs DoDelete through RunInTransaction. Only the ID is used, and the cached row and
		/// fields stay as they are.
		/// </summary>
		public void Delete() 
		{			
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoDelete);
			run.Run(del);	
		}

		public static bool IsValidTask(Guid reqRecruitId, DateTime dueTaskDate)
		{
			return ReqRecruitDB.IsValidTask(reqRecruitId, dueTaskDate);
		}

		/// <summary>
		/// Builds a fresh row from the data layer's empty table, fills it from the properties and
		/// saves it, then caches that row so later saves go through DoUpdate.
		/// </summary>
		private void DoInsert()
		{
			DataTable table = ReqRecruitDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			ReqRecruitDB.Instance.Save(table);
			_valueCache = row;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{			
			CopyTo(_valueCache);
			ReqRecruitDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{			
			ReqRecruitDB.Instance.Delete(this.ID.ToString());
		}

		/// <summary>
		/// Writes every property into the row, so an update overwrites all nine columns, ID
		/// included, with the current values.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}

			row["ID"]            = DbUtils.GetNullValue( this.ID );
			row["UnitID"]            = DbUtils.GetNullValue( this.UnitID );
			row["Name"]            = DbUtils.GetNullValue( this.Name );
			row["Content"]            = DbUtils.GetNullValue( this.Content );
			row["SendStatus"]            = DbUtils.GetNullValue( this.SendStatus );
			row["CreateDate"]            = DbUtils.GetNullValue( this.CreateDate );
			row["StartDate"]            = DbUtils.GetNullValue( this.StartDate );
			row["EndDate"]            = DbUtils.GetNullValue( this.EndDate );
			row["SendDate"]            = DbUtils.GetNullValue( this.SendDate );
		}

		#endregion
	}

	
	/// <summary>
	/// ICollection wrapper around an ArrayList of ReqRecruit items that adds typed indexing, Add
	/// and Remove.
	/// </summary>
	public class ReqRecruitCollection : System.Collections.ICollection
	{
		private System.Collections.ArrayList _arrayList;

		#region Construct a new class instance

		/// <summary>
		/// Reads column 0 of each record as a Guid, loads one entity per record, and closes the
		/// reader after the last record has been read.
		/// </summary>
		public ReqRecruitCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new System.ArgumentNullException("datareader");
			}

			_arrayList = new System.Collections.ArrayList();
			while (datareader.Read())
			{
				Guid id = datareader.GetGuid(0);
				this.Add(new ReqRecruit(id));
			}

			datareader.Close();

		}		

		public ReqRecruitCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}


		public ReqRecruitCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new System.ArgumentNullException("dataTable");
			}

			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);

			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				Guid id = (Guid)dataTable.Rows[i][0];
                this.Add(new ReqRecruit(id));
			}
		}

		/// <summary>
		/// 根据公司ID，构建一个包含该公司所有需求申请信息的实例
		/// </summary>
		/// <param name="unitid"></param>
		public ReqRecruitCollection(Guid unitid)
		{
			// Loads the ID list for one unit, then loads each request by its ID in the same way as
			// the DataTable constructor.
			DataTable dt = ReqRecruitDB.Instance.GetList(unitid);
			
			
			_arrayList = new System.Collections.ArrayList(dt.Rows.Count);
			
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				Guid id = (Guid)dt.Rows[i][0];
                this.Add(new ReqRecruit(id));
			}
		}
		#endregion

		#region Property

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


		#endregion

		#region Method

		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		/// <summary>
		/// Casts the stored item on read; an index out of range throws from the ArrayList.
		/// </summary>
		public ReqRecruit this[int index]
		{
			get { return (ReqRecruit)_arrayList[index]; }
		}

		public int Add(ReqRecruit item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(ReqRecruit item)
		{
			_arrayList.Remove(item);
		}

		#endregion
	}
}
