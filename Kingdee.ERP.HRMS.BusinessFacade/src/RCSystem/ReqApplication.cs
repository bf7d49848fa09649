/*
 * Holds a requisition application as private fields copied from a database row, and keeps that row
 * for later saves. Save asks the data layer whether the name already exists for the unit and
 * throws if so. Otherwise it inserts when the object was built empty and updates the cached row in
 * all other cases; after an insert, the same object updates on its next Save. Delete passes
 * RunInTransaction a delegate that removes the related positions and then the application.
 * ReqApplicationCollection loads one ReqApplication per ID read from a reader or table and keeps
 * its own count beside the list.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using ADODB;
using DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class ReqApplication
	{
		#region fields
		/// <summary>
		/// Row the fields were read from and that DoUpdate writes back into; after DoInsert it is
		/// the newly added row.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for objects made by the parameterless constructor and not yet inserted; it
		/// decides whether Save inserts or updates.
		/// </summary>
		private bool _isNullInstance;
		//--------------------------------------
		private Guid _id;
		private Guid _unitid;
		private Guid _noticeid;
		private string _name;
		private string _remark;
		private int _apptype;
		private int _status;
		private DateTime _approvedate;
		private DateTime _submitdate;
		private DateTime _createdate;
		private string _code;
		private string _enrollDate;
		private string _appReason;
		private Guid _appEmpID;
		private string _appEmpName;
		private string _sObjectName = "ReqApplication";
		#endregion

		#region ctor
		public ReqApplication()
		{
			_isNullInstance = true;
		}

		public ReqApplication(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}

		public ReqApplication(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		#endregion

		#region private methods
		/// <summary>
		/// Loads the row by ID through ReqApplicationDB; when no row matches, it throws
		/// ArgumentNullException instead of leaving an empty object.
		/// </summary>
		private void Initialize(Guid ID)
		{
			DataTable dt = ReqApplicationDB.Instance.GetEntityData(ID.ToString());
			if(dt.Rows.Count == 0)
				throw new ArgumentNullException();
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// Code, EnrollDate, AppReason, AppEmpID and AppEmpName come from the F-prefixed columns,
		/// and CopyTo writes them back to the same columns.
		/// </summary>
		private void Initialize(DataRow row)
		{
			this._id = DbUtils.GetGuidValue(row["ID"]);
			this._unitid = DbUtils.GetGuidValue(row["UnitID"]);
			this._noticeid = DbUtils.GetGuidValue(row["NoticeID"]);
			this._name = DbUtils.GetStringValue(row["Name"]);
			this._remark = DbUtils.GetStringValue(row["Remark"]);
			this._apptype = DbUtils.GetInt32Value(row["AppType"]);
			this._status = DbUtils.GetInt32Value(row["Status"]);
			this._approvedate = DbUtils.GetDateTimeValue(row["ApproveDate"]);
			this._createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
			this._submitdate = DbUtils.GetDateTimeValue(row["SubmitDate"]);
			this._code = DbUtils.GetStringValue(row["FCode"]);
			this._enrollDate = DbUtils.GetStringValue(row["FEnrollDate"]);
			this._appReason = DbUtils.GetStringValue(row["FAppReason"]);
			this._appEmpID = DbUtils.GetGuidValue(row["FAppEmpID"]);
			this._appEmpName = DbUtils.GetStringValue(row["FAppEmpName"]);

		}
		#endregion

		#region public properties
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string ObjectName
		{
			get{return _sObjectName;}
		}

		public Guid UnitID
		{
			get { return _unitid; }
			set { _unitid = value; }
		}

		//需求单位名称
		public string UnitName
		{
			// Each read loads the organizational unit again; UnitCode does the same.
			get{return OrganizationalUnit.GetOrganizationalUnit(_unitid).Name;}
		}

		//需求单位编号
		public string UnitCode
		{
			get{return OrganizationalUnit.GetOrganizationalUnit(_unitid).Code;}
		}

		//需求岗位积集合
		public ArrayList Positions
		{
			//获取需求岗位
			get{return ReqPosition.GetRelatedList(this.ID.ToString(),"","");}
		}

		public Guid NoticeID
		{
			get { return _noticeid; }
			set { _noticeid = value; }
		}

		public string Name
		{
			get { return  _name; }
			set { _name = value; }
		}

		public string Remark
		{
			get { return  _remark; }
			set { _remark = value; }
		}

		public int AppType
		{
			get { return _apptype; }
			set { _apptype = value; }
		}

		public int Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public DateTime ApproveDate
		{
			get { return _approvedate; }
			set { _approvedate = value; }
		}

		public DateTime CreateDate
		{
			get { return _createdate; }
			set { _createdate = value; }
		}

		public DateTime SubmitDate
		{
			get { return _submitdate; }
			set { _submitdate = value; }
		}

		public string Code
		{
			get { return  _code; }
			set { _code = value; }
		}

		public string EnrollDate
		{
			get { return  _enrollDate; }
			set { _enrollDate = value; }
		}

		public string AppReason
		{
			get { return  _appReason; }
			set { _appReason = value; }
		}

		public Guid AppEmpID
		{
			get { return _appEmpID; }
			set { _appEmpID = value; }
		}

		public string AppEmpName
		{
			get { return  _appEmpName; }
			set { _appEmpName = value; }
		}

		#endregion

		#region public methods
		/// <summary>
		/// The name check runs before both insert and update, so a duplicate name throws a
		/// localized exception and nothing is written.
		/// </summary>
		public void Save()
		{
			if(this.IsNameExist())
			{
				throw new Exception(HRResource.GetResource("该部门已经存在相同名称的申请，保存失败！","009004027195"));
			}

			if(this._isNullInstance)
				DoInsert();
			else
				DoUpdate();

			return;
		}

		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
			run.Run(del);
		}

		private bool IsNameExist()
		{
			ReqApplicationDB db = ReqApplicationDB.Instance;
			return db.IsNameExist(this.ID.ToString(),this.UnitID.ToString(),this.Name); 
		}

		#endregion

		#region static method
		/// <summary>
		/// Builds one object per row of the filtered data. Each object keeps its row, so a later
		/// Save updates that row and saves the table that holds every listed row.
		/// </summary>
		public static ArrayList GetList(string[] codes,string condition,string sort)
		{
			ReqApplicationDB db = ReqApplicationDB.Instance;
			DataTable dt = db.GetData(codes,condition,sort);

			ArrayList lt = new ArrayList(dt.Rows.Count);
			for(int i = 0;i < dt.Rows.Count;i++)
			{
				lt.Add(new ReqApplication(dt.Rows[i]));
			}

			return lt;
		}
		


		/// <summary>
		/// The ID is passed as text of up to 50 characters; any matching row gives true.
		/// </summary>
		public static bool IsExist(string reqapplicationid)
		{
			string strSql = "select * from rec_reqapplication where id=?";
			DataTable dtb; 
			DbUtils.RunSelectCommand(strSql, out dtb,
				DbUtils.MakeNVarCharInParam("reqapplicationid", reqapplicationid, 50));
			if(dtb.Rows.Count>0)
			{
				return true;
			}
			return false;
		}

		//更新岗位的审批状态
		public static void UpdateReqPositionStatus(Guid reqapplicationid,int status)
		{
			// The subquery selects the ID back from REC_ReqApplication, so positions change only
			// when that application row exists. The status parameter is passed first to match the
			// first marker.
			string strSql = @"
							update REC_ReqPosition set ApproveStatus = ?
							where ReqAppID =
							(
							select id from REC_ReqApplication where id= ?
							)
						";
			DbUtils.RunCommand(strSql
				, DbUtils.MakeInt32InParam("status",status)
				, DbUtils.MakeGuidInParam("reqapplicationid",reqapplicationid)
				);

		}
		#endregion

		#region private methods
		/// <summary>
		/// The new row becomes the cache and the flag is cleared only after Save returns, so a save
		/// that throws leaves the object in insert mode.
		/// </summary>
		private void DoInsert()
		{
			DataTable dt = ReqApplicationDB.Instance.EmptyTable;
			DataRow dr = dt.NewRow();
			CopyTo(dr);
			dt.Rows.Add(dr);

			ReqApplicationDB.Instance.Save(dt);
			_valueCache = dr;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);
			ReqApplicationDB.Instance.Save(_valueCache.Table);
		}

		/// <summary>
		/// Positions are removed before the application they belong to.
		/// </summary>
		private void DoDelete()
		{
			//删除其下需求岗位
			ReqPositionDB.DeleteRelatedPositon(this.ID.ToString());
			
			//删除需求申请单
			ReqApplicationDB.Instance.Delete(this.ID.ToString());
		}

		/// <summary>
		/// Every property is written through DbUtils.GetNullValue; a null row throws.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null)
				throw new ArgumentNullException();

			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["UnitID"] = DbUtils.GetNullValue(this.UnitID);
			row["NoticeID"] = DbUtils.GetNullValue(this.NoticeID);
			row["Name"] = DbUtils.GetNullValue(this.Name);
			row["Remark"] = DbUtils.GetNullValue(this.Remark);
			row["AppType"] = DbUtils.GetNullValue(this.AppType);
			row["Status"] = DbUtils.GetNullValue(this.Status);
			row["ApproveDate"] = DbUtils.GetNullValue(this.ApproveDate);
			row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);
			row["SubmitDate"] = DbUtils.GetNullValue(this.SubmitDate);
			row["FCode"] = DbUtils.GetNullValue(this.Code);
			row["FEnrollDate"] = DbUtils.GetNullValue(this.EnrollDate);
			row["FAppReason"] = DbUtils.GetNullValue(this.AppReason);
			row["FAppEmpID"] = DbUtils.GetNullValue(this.AppEmpID);
			row["FAppEmpName"] = DbUtils.GetNullValue(this.AppEmpName);
		}
		#endregion

	}


	/// <summary>
	/// Wraps an ArrayList of ReqApplication; Count comes from _size, which Add, RemoveAt and Remove
	/// adjust along with the list.
	/// </summary>
	public class ReqApplicationCollection : ICollection
	{
		private ArrayList _arrayList;
		private int _size ;

		#region Constructor

		/// <summary>
		/// Reads column 0 of each record as a Guid and loads that application with its own query.
		/// The reader is closed once all records have been read.
		/// </summary>
		public ReqApplicationCollection(IDataReader datareader)
		{
			if (datareader == null)
			{   
				throw new ArgumentNullException("datareader");
			}
			
			this._arrayList = new ArrayList();

			while (datareader.Read())
			{
				Guid id = datareader.GetGuid(0);
				this.Add(new ReqApplication(id)); 
			}
			datareader.Close();
		}

		public ReqApplicationCollection()
		{
			this._arrayList = new ArrayList();
		}

		/// <summary>
		/// Column 0 of each row must hold a Guid. Each ID is loaded separately through the ID
		/// constructor, which throws if no application with that ID is found.
		/// </summary>
		public ReqApplicationCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			
			this._arrayList = new ArrayList(dataTable.Rows.Count);
			Guid id;
			for(int i = 0 ; i < dataTable.Rows.Count ; i ++)
			{
				id = (Guid)dataTable.Rows[i][0];
				this.Add(new ReqApplication(id));
			}
		}

		#endregion

		#region public properies
		
		public int Count
		{
			get{return _size;}
		}

		public bool IsSynchronized
		{
			get {return this._arrayList.IsSynchronized;}
		}
		
		public object SyncRoot
		{
			get {return this._arrayList.SyncRoot;}
		}
		#endregion
		#region public methods

		public void CopyTo(Array array, int index)
		{
			this._arrayList.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this._arrayList.GetEnumerator();
		}
		#endregion
		#region operators
		public ReqApplication this[int index]
		{
			get{return (ReqApplication)this._arrayList[index];}
		}

		/// <summary>
		/// Returns the new count, not the index of the added item, so a first Add returns 1.
		/// </summary>
		public int Add(ReqApplication item)
		{
			this._arrayList.Add(item);
			return ++this._size ;
		}

		public void RemoveAt(int index)
		{
			this._arrayList.RemoveAt(index);
			this._size-- ;
		}

		/// <summary>
		/// The count drops only when the item was found in the list and removed.
		/// </summary>
		public  void Remove (ReqApplication item)
		{
			if(this._arrayList.Contains(item))
			{
				this._arrayList.Remove(item);
				this._size-- ;
			}
		}
		#endregion
	}
}
