/*
 * Holds one part-time assignment record in memory and maps its columns to settable properties. It
 * is loaded through PositionParttimeDB by ID, or built from a DataRow the caller supplies. A
 * parameterless instance counts as new: its first save inserts a row, caches that row and clears
 * the flag, so later saves update the cached row. Delete and EndPartTimeInfo run inside
 * RunInTransaction. EndPartTimeInfo gathers the employee's part-time row IDs from HM_EM_PartTime,
 * writes an end event and a history record for each one, then ends them all with a single
 * data-layer call.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// PositionParttime 的摘要说明。
	/// </summary>
	public class PositionParttime
	{
		/// <summary>
		/// The row this object reads from and writes back to. DoUpdate writes into it and saves its
		/// Table, so an update needs it set. Only the ID and row constructors and DoInsert set it.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for an instance built without arguments, until DoInsert succeeds.
		/// </summary>
		private bool _isNullInstance;
		//==============
		private System.Guid _unitid;
		private System.Guid _id;
		private System.Guid _em_id;
		private System.Guid _positionid;
		private string _jobid;
		private int _isincludedinpositionsetting;
		private int _isincludedinunitcount;
		private DateTime _jobgradeid;
		private DateTime _begindate;
		private DateTime _enddate;
		private bool _isdefaultsingletonvalue;
		#region 构造函数
		public PositionParttime()
		{
			_isNullInstance = true;
		}
		public PositionParttime(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}
		/// <summary>
		/// The caller's row is kept by reference, so later updates write into that row and save the
		/// table it belongs to.
		/// </summary>
		public PositionParttime(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		/// <summary>
		/// Loads by ID and uses the first returned row. If no row comes back, it throws
		/// ArgumentNullException.
		/// </summary>
		private void Initialize(Guid ID)
		{
			DataTable dt = PositionParttimeDB.Instance.GetEntityData(ID.ToString());
			if(dt.Rows.Count == 0)
				throw new ArgumentNullException();

			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}
		/// <summary>
		/// Every listed column must be present in the row, because the DataRow indexer throws on an
		/// unknown column name.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_unitid = DbUtils.GetGuidValue(row["UnitID"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_em_id = DbUtils.GetGuidValue(row["EM_ID"]);
			_positionid = DbUtils.GetGuidValue(row["PositionID"]);
			_jobid = DbUtils.GetStringValue(row["JobID"]);
			_isincludedinpositionsetting = DbUtils.GetInt32Value(row["IsIncludedInPositionSetting"]);
			_isincludedinunitcount = DbUtils.GetInt32Value(row["IsIncludedInUnitCount"]);
			_jobgradeid = DbUtils.GetDateTimeValue(row["JobGradeID"]);
			_begindate = DbUtils.GetDateTimeValue(row["BeginDate"]);
			_enddate = DbUtils.GetDateTimeValue(row["EndDate"]);
			_isdefaultsingletonvalue = DbUtils.GetBooleanValue(row["IsDefaultSingletonValue"]);
		}
		#endregion

		#region Properties
		public System.Guid UnitID
		{
			get{return _unitid;}
			set{ _unitid = value;}
		}
		public System.Guid ID
		{
			get{return _id;}
			set{ _id = value;}
		}
		public System.Guid EM_ID
		{
			get{return _em_id;}
			set{ _em_id = value;}
		}
		public System.Guid PositionID
		{
			get{return _positionid;}
			set{ _positionid = value;}
		}
		public string JobID
		{
			get{return _jobid;}
			set{ _jobid = value;}
		}
		public int IsIncludedInPositionSetting
		{
			get{return _isincludedinpositionsetting;}
			set{ _isincludedinpositionsetting = value;}
		}
		public int IsIncludedInUnitCount
		{
			get{return _isincludedinunitcount;}
			set{ _isincludedinunitcount = value;}
		}
		public DateTime JobGradeID
		{
			get{return _jobgradeid;}
			set{ _jobgradeid = value;}
		}
		public DateTime BeginDate
		{
			get{return _begindate;}
			set{ _begindate = value;}
		}
		public DateTime EndDate
		{
			get{return _enddate;}
			set{ _enddate = value;}
		}
		public bool IsDefaultSingletonValue
		{
			get{return _isdefaultsingletonvalue;}
			set{ _isdefaultsingletonvalue = value;}
		}

		#endregion

		#region 保存
		/// <summary>
		/// Same insert-or-update choice as SaveWithTrans, but without a transaction.
		/// </summary>
		public void Save()
		{
			if (_isNullInstance)
			{
				DoInsert();
				return;
			}
			DoUpdate();
		}

		/// <summary>
		/// The delegate is chosen before running, so the transaction wraps either the insert or the
		/// update, never both.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate tranDelegate;
			if (_isNullInstance)
			{
				tranDelegate = new RunInTransactionDelegate(this.DoInsert);
			}
			else
			{
				tranDelegate = new RunInTransactionDelegate(this.DoUpdate);
			}
			tran.Run(tranDelegate);
			tran.Dispose();
		}
		#endregion

		#region 删除
		public void Delete()
		{
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate tranDelegate = new RunInTransactionDelegate(this.DoDelete);
			tran.Run(tranDelegate);
			tran.Dispose();
		}
		#endregion

		#region IsExist
		public static bool Exist(string fieldName, string fieldValue)
		{
			return PositionParttimeDB.Instance.Exist(fieldName,fieldValue);
		}
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return PositionParttimeDB.Instance.Exist(fieldNames, fieldValues);
		}
		#endregion

		#region Private
		/// <summary>
		/// A fresh table from EmptyTable receives one new row filled from the properties. Only
		/// after PositionParttimeDB.Save returns does the row become the cache and the flag clear.
		/// If Save throws, the instance stays new and the next Save inserts again.
		/// </summary>
		private void DoInsert()
		{
			DataTable table = PositionParttimeDB.Instance.EmptyTable;
			DataRow newRow = table.NewRow();
			CopyTo(newRow);
			table.Rows.Add(newRow);
			PositionParttimeDB.Instance.Save(table);
			_valueCache = newRow;
			_isNullInstance = false;
		}

		/// <summary>
		/// Copies the current property values into the cached row, then saves that row's whole
		/// table.
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			PositionParttimeDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			// Deletes by the current ID property value. The fields and the cached row are left as
			// they are.
			PositionParttimeDB.Instance.Delete(this.ID.ToString());
		}
		/// <summary>
		/// Each value passes through DbUtils.GetNullValue before it is assigned, so the conversion
		/// for empty values is done in one place.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}
			row["UnitID"] = DbUtils.GetNullValue(UnitID); 
			row["ID"] = DbUtils.GetNullValue(ID); 
			row["EM_ID"] = DbUtils.GetNullValue(EM_ID); 
			row["PositionID"] = DbUtils.GetNullValue(PositionID); 
			row["JobID"] = DbUtils.GetNullValue(JobID); 
			row["IsIncludedInPositionSetting"] = DbUtils.GetNullValue(IsIncludedInPositionSetting); 
			row["IsIncludedInUnitCount"] = DbUtils.GetNullValue(IsIncludedInUnitCount); 
			row["JobGradeID"] = DbUtils.GetNullValue(JobGradeID); 
			row["BeginDate"] = DbUtils.GetNullValue(BeginDate); 
			row["EndDate"] = DbUtils.GetNullValue(EndDate); 
			row["IsDefaultSingletonValue"] = DbUtils.GetNullValue(IsDefaultSingletonValue); 
		}
		#endregion

		#region 交接兼职
		/// <summary>
		/// 交接兼职信息
		/// </summary>
		public void EndPartTimeInfo(Guid employeeId, DateTime endDate, string detailReason, Guid operatorId)
		{
			// The arguments are packed into an object array in this order, and DoEndPartTimeInfo
			// reads them back by position, so both orders must match.
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionWithParamsDelegate tranDelegate = new RunInTransactionWithParamsDelegate(this.DoEndPartTimeInfo);
			tran.Run(tranDelegate, new object[]{employeeId, endDate, detailReason, operatorId});
			tran.Dispose();
		}
		private void DoEndPartTimeInfo(params object[] objlist)
		{
			// Each value is rebuilt from its ToString text. DateTime.Parse uses the current
			// culture, so the date survives only when format and parse agree.
			Guid employeeId = new Guid(objlist[0].ToString());
			DateTime endDate = DateTime.Parse(objlist[1].ToString());
			string detailReason = objlist[2].ToString();
			Guid operatorId = new Guid(objlist[3].ToString());

			// An empty result means the employee has no part-time rows. The method then returns
			// with no events, records or data-layer call.
			string allRowIDStr = GetAllRowIDByEmpId(employeeId);
			if(allRowIDStr==string.Empty)
				return;

			// One Employee and one recorder, with its operator set once, are shared by every row
			// in the loop.
			Employee employee = new Employee(employeeId);

			HistorySystem.EmployeeRecorder recorder = new HistorySystem.EmployeeRecorder();
			recorder.OperatorID = operatorId;

			string[] allRowIDArr = allRowIDStr.Split(',');
			// Each row triggers one event and one record, and each call receives the current ID;
			// three rows give three records, each naming its own ID.
			foreach(var _tmp in  allRowIDArr)
			{
				// 创建事件
				recorder.EndPartTime(employee, _tmp, detailReason, endDate);

				// 记录履历
				recorder.Record();
			}

			// 交接兼职
			PositionParttimeDB.EndPartTimeInfo(employeeId, endDate);
		}

		/// <summary>
		/// 获取所有兼职记录的ID，以逗号分隔
		/// </summary>
		public string GetAllRowIDByEmpId(Guid employeeId)
		{
			// Selects every part-time row for the employee, with no filter on date or status.
			string strSql = @"
					select id from HM_EM_PartTime where Em_ID = ?
					";

			DataTable dt;
			DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[]{DbUtils.MakeGuidInParam("",employeeId)});
			// The IDs are joined with commas and the first one gets no leading comma. For example,
			// rows a, b and c give "a,b,c". No rows, or a null table, gives an empty string.
			if(dt!=null && dt.Rows.Count>0)
			{
				string allRowId = string.Empty;
				for(int i =0; i<dt.Rows.Count; i++)
				{
					if(i==0)
					{
						allRowId = dt.Rows[i]["ID"].ToString();
						continue;
					}

					allRowId += "," + dt.Rows[i]["ID"].ToString();
				}

				return allRowId;
			}
			else
				return string.Empty;
		}
		#endregion
	}



}
