/*
 * Maps one row read through HRPlanPositionDB to an object with a field per column, and offers
 * static lookups around that table. An instance is filled either by fetching its row by ID or
 * directly from a supplied DataRow. Initialize copies columns into fields and CopyTo writes them
 * back, so both must list the same columns. Save chooses insert or update from _isNullInstance,
 * and Delete removes the row and resets a linked ReqPosition when ReqID is set.
 * HRPlanPositionCollection builds lists of these objects from a reader, a table or a plan ID,
 * loading each element by its ID.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	
	public class HRPlanPosition
	{
		/// <summary>
		/// The row the fields were read from or last written to; DoUpdate copies the fields back
		/// into it and saves its table, so it must be set before any update.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for an instance built with no arguments that has not yet been saved; Save
		/// reads it to choose insert over update.
		/// </summary>
		private bool _isNullInstance;
		private Guid _positionid;
		private Guid _id;
		private Guid _hrplanid;
		private Guid _unitid;
		private string _positionname;
		private string _reason;
		private string _positiondesc;
		private int _approvestatus;
		private int _updatestatus;
		private int _planorigin;
		private int _plannumber;
		private int _planempnumber;
		private int _plantempempnumber;
		private int _plantype;
		private DateTime _enabledate;
		private DateTime _createdate;
		private Guid _reqid;
		private int _isrricipalpos;

		/// <summary>
		/// Leaves every field at its default (Guid.Empty, null, 0, DateTime.MinValue) with no
		/// cached row, so callers set properties before the first Save inserts.
		/// </summary>
		public HRPlanPosition()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// Loads the row for ID at once; an unknown ID throws from Initialize.
		/// </summary>
		public HRPlanPosition(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}

		/// <summary>
		/// Keeps the caller's row itself, so Save later writes into that row and saves the table
		/// that owns it.
		/// </summary>
		public HRPlanPosition(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		#region private functions
		/// <summary>
		/// Only the first returned row is used; with no row an ArgumentNullException is thrown, so
		/// no instance exists for a missing ID.
		/// </summary>
		private void Initialize(Guid ID)
		{
			DataTable _dataTable = HRPlanPositionDB.Instance.GetEntityData(ID.ToString());
			if (_dataTable.Rows.Count == 0) 
			{
				throw new ArgumentNullException();
			}
			else
			{
				_valueCache = _dataTable.Rows[0];
				Initialize(_valueCache);
			}
		}

		/// <summary>
		/// Each column goes through the DbUtils converter for its type; the IsPricipalPos column
		/// lands in _isrricipalpos.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_positionid = DbUtils.GetGuidValue(row["PositionID"]);
			_id = DbUtils.GetGuidValue( row["ID"]);
			_hrplanid = DbUtils.GetGuidValue(row["HRPlanID"]);
			_unitid = DbUtils.GetGuidValue(row["UnitID"]);
			_positionname = DbUtils.GetStringValue(row["PositionName"]);
			_reason = DbUtils.GetStringValue(row["Reason"]);
			_positiondesc = DbUtils.GetStringValue(row["PositionDesc"]);
			_approvestatus = DbUtils.GetInt32Value(row["ApproveStatus"]);
			_updatestatus = DbUtils.GetInt32Value(row["UpdateStatus"]);
			_planorigin = DbUtils.GetInt32Value(row["PlanOrigin"]);
			_plannumber = DbUtils.GetInt32Value(row["PlanNumber"]);
			_planempnumber = DbUtils.GetInt32Value(row["PlanEmpNumber"]);
			_plantempempnumber = DbUtils.GetInt32Value(row["PlanTempEmpNumber"]);
			_enabledate = DbUtils.GetDateTimeValue(row["EnableDate"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
			_plantype = DbUtils.GetInt32Value(row["PlanType"]);
			_reqid=DbUtils.GetGuidValue(row["ReqID"]);
			_isrricipalpos=DbUtils.GetInt32Value(row["IsPricipalPos"]);
		}
		#endregion

		#region properties
		public Guid PositionID
		{
			get {return _positionid;}
			set {_positionid = value;}
		}

		public Guid ReqID
		{
			get {return _reqid;}
			set {_reqid = value;}
		}

		public Guid ID
		{
			get {return _id;}
			set {_id = value;}
		}

		public Guid HRPlanID
		{
			get {return _hrplanid;}
			set {_hrplanid = value;}
		}

		public Guid UnitID
		{
			get {return _unitid;}
			set {_unitid = value;}
		}

		public int PlanType
		{
			get {return _plantype;}
			set {_plantype = value;}
		}

		
		public string PositionName
		{
			get {return _positionname;}
			set {_positionname = value;}
		}

		public string Reason
		{
			get {return _reason;}
			set {_reason = value;}
		}

		public string PositionDesc
		{
			get {return _positiondesc;}
			set {_positiondesc = value;}
		}

		public int ApproveStatus
		{
			get {return _approvestatus;}
			set {_approvestatus = value;}
		}

		public int UpdateStatus
		{
			get {return _updatestatus;}
			set {_updatestatus = value;}
		}

		public int PlanOrigin
		{
			get {return _planorigin;}
			set {_planorigin = value;}
		}

		public int PlanNumber
		{
			get {return _plannumber;}
			set {_plannumber = value;}
		}

		public int PlanEmpNumber
		{
			get {return _planempnumber;}
			set {_planempnumber = value;}
		}

		public int PlanTempEmpNumber
		{
			get {return _plantempempnumber;}
			set {_plantempempnumber = value;}
		}

		public DateTime EnableDate
		{
			get {return _enabledate;}
			set {_enabledate = value;}
		}

		public DateTime CreateDate
		{
			get {return _createdate;}
			set {_createdate = value;}
		}
		
		public int IsPricipalPos
		{
			get {return _isrricipalpos;}
			set {_isrricipalpos = value;}
		}

		#endregion
		/// <summary>
		/// save the changes
		/// </summary>
		public void Save()
		{
				// An instance made with the parameterless constructor inserts a new row on its
				// first Save; after that, like one loaded by ID or from a row, it updates that row.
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
		/// delete current instance
		/// </summary>
		public void Delete()
		{
			// DoDelete is wrapped in a delegate and passed to RunInTransaction.Run, so the row
			// delete and the follow-up ReqPosition save both run from that one call.
			RunInTransaction r = new RunInTransaction();
			RunInTransactionDelegate rr = new RunInTransactionDelegate(DoDelete);
			r.Run(rr);
		}

		/// <summary>
		/// 人力资源规划方案中是否已经存在相同名称的职位
		/// </summary>
		public static bool IsExistPosName(string positionname,Guid planid,Guid hrpositionid)
		{
			return HRPlanPositionDB.IsExistPosName(positionname,planid,hrpositionid);
		}


		/// <summary>
		/// 职位表中是否已经存在相同名称的职位
		/// </summary>
		public static bool IsExistPosName(string posName)
		{
			// Counts ORG_Position rows whose Name equals posName exactly; the placeholder is
			// replaced as text with each single quote doubled, so a'b becomes 'a''b' in the SQL.
			string sql="select count(*) from ORG_Position where Name='##posname'";
			sql=sql.Replace("##posname",posName==null?posName:posName.Replace("'","''"));
			DataTable dt;
			DbUtils.RunSelectCommand(sql,out dt);
			// The count comes back in the first cell; any value above zero means the name is
			// taken.
			return (int.Parse(dt.Rows[0][0].ToString())>0);
		}

		public static bool IsExistPosID(Guid positionid,Guid planid,Guid hrpositionid)
		{
			return HRPlanPositionDB.IsExistPosID(positionid,planid,hrpositionid);
		}



		#region private function
		/// <summary>
		/// Column 0 of each row must hold a Guid (a DBNull throws InvalidCastException), and each
		/// ID goes through the Guid constructor, so n rows cost n more queries.
		/// </summary>
		private static ArrayList GetList(DataTable dt)
		{
			ArrayList al = new ArrayList(dt.Rows.Count);
			for (int i=0; i<dt.Rows.Count; i++) 
			{
				Guid _id =(Guid)dt.Rows[i][0];
				al.Add(new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition(_id));
			}
			return al;
		}

		/// <summary>
		/// 查询职位方案管理中的职位信息,单独给人力资源规划中使用
		/// </summary>
		public static ArrayList GetQueryList(Guid planid,string condition,string sort)
		{
			return GetList(HRPlanPositionDB.GetQueryList(planid,condition,sort));			
		}

		//获得部门名称
		public static DataTable GetUnitNameFromReqApplication(Guid planPosId)
		{
			return HRPlanPositionDB.GetUnitNameFromReqApplication(planPosId);
		}

		private void DoInsert()
		{
			// A table from EmptyTable gives the new row the expected columns.
			DataTable dt = HRPlanPositionDB.Instance.EmptyTable;
			DataRow nr = dt.NewRow();
			CopyTo(nr);
			dt.Rows.Add(nr);
			HRPlanPositionDB.Instance.Save(dt);
			// Caching the inserted row and clearing the flag sends the next Save to DoUpdate on
			// this same row instead of inserting again.
			_valueCache = nr;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);
			// Save takes a table, so the table owning the cached row is passed.
			HRPlanPositionDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			HRPlanPositionDB.Instance.Delete(ID.ToString());
			// Compares against the string form of Guid.Empty, so the linked requirement is touched
			// only when ReqID was set.
			if(ReqID.ToString()!="00000000-0000-0000-0000-000000000000")
			{
				// Loads the linked ReqPosition, sets its UpdateStatus to 0 and saves it after this
				// row is deleted.
				Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition req=new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(ReqID);
				req.UpdateStatus=0;
				req.Save();
			}
		}

		private void CopyTo(DataRow row)
		{
			if (row == null) 
			{
				throw new ArgumentNullException();
			}
	
			// Every property passes through GetNullValue before it is stored; a column added here
			// must also be read in Initialize.
			row["PositionID"] = DbUtils.GetNullValue(PositionID);
			row["ID"] = DbUtils.GetNullValue(ID);
			row["HRPlanID"] = DbUtils.GetNullValue(HRPlanID);
			row["UnitID"] = DbUtils.GetNullValue(UnitID);
			row["PositionName"] = DbUtils.GetNullValue(PositionName);
			row["Reason"] = DbUtils.GetNullValue(Reason);
			row["PositionDesc"] = DbUtils.GetNullValue(PositionDesc);
			row["ApproveStatus"] = DbUtils.GetNullValue(ApproveStatus);
			row["UpdateStatus"] = DbUtils.GetNullValue(UpdateStatus);
			row["PlanOrigin"] = DbUtils.GetNullValue(PlanOrigin);
			row["PlanNumber"] = DbUtils.GetNullValue(PlanNumber);
			row["PlanEmpNumber"] = DbUtils.GetNullValue(PlanEmpNumber);
			row["PlanTempEmpNumber"] = DbUtils.GetNullValue(PlanTempEmpNumber);
			row["EnableDate"] = DbUtils.GetNullValue(EnableDate);
			row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
			row["PlanType"] = DbUtils.GetNullValue(PlanType);
			row["ReqID"] = DbUtils.GetNullValue(ReqID);
			row["IsPricipalPos"] = DbUtils.GetNullValue(IsPricipalPos);

		}
		#endregion
	}
	
	/// <summary>
	/// Wraps an ArrayList of HRPlanPosition behind ICollection with typed indexing, Add and
	/// removal; every constructor except the empty one loads each element by ID with one query per
	/// element.
	/// </summary>
	public class HRPlanPositionCollection :System.Collections.ICollection
	{
		private System.Collections.ArrayList _arrayList;

		#region constructors
		public HRPlanPositionCollection(IDataReader datareader)
		{
			if (datareader == null) 
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new System.Collections.ArrayList();
			// Column 0 of each record is read as a Guid; the reader is closed after the last
			// record, so callers cannot reuse it.
			while(datareader.Read()) 
			{
				Guid _id = datareader.GetGuid(0);
				Add(new HRPlanPosition(_id));
			}
			datareader.Close();
		}

		public HRPlanPositionCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}
		
		public HRPlanPositionCollection(DataTable dataTable)
		{
			if (dataTable == null) 
			{
				throw new ArgumentNullException("dataTable");
			}
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			for (int i=0; i<dataTable.Rows.Count; i++) 
			{
				Guid _id =(Guid)dataTable.Rows[i][0];
				Add(new HRPlanPosition(_id));
			}
		}
		
		public HRPlanPositionCollection(Guid planid)
		{
			// GetPlanPositionList supplies the IDs for the plan; an empty result gives an empty
			// collection.
			DataTable dataTable = HRPlanPositionDB.Instance.GetPlanPositionList(planid);	
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			for (int i=0; i<dataTable.Rows.Count; i++) 
			{
				Guid _id =(Guid)dataTable.Rows[i][0];
				Add(new HRPlanPosition(_id));
			}
		}

		#endregion

		#region ICollection members

		public int Count { get { return _arrayList.Count; } }
		public bool IsSynchronized { get { return _arrayList.IsSynchronized; } }
		public object SyncRoot { get { return _arrayList.SyncRoot; } }
		public void CopyTo(Array array, int index) { _arrayList.CopyTo(array, index); }
		public System.Collections.IEnumerator GetEnumerator() { return _arrayList.GetEnumerator(); }
		#endregion
		

		#region IList members support

		public HRPlanPosition this[int index] 
		{
			get {return (HRPlanPosition)_arrayList[index];} 
		}

		public int Add(HRPlanPosition item) 
		{
			return _arrayList.Add(item);
		}

		
		public void RemoveAt(int index) { _arrayList.RemoveAt(index); }
		/// <summary>
		/// ArrayList.Remove uses Equals, which HRPlanPosition does not override, so only the same
		/// instance is removed, not another object with the same ID; an absent item is ignored.
		/// </summary>
		public void Remove(HRPlanPosition item) { _arrayList.Remove(item); }
		#endregion
	}
}
