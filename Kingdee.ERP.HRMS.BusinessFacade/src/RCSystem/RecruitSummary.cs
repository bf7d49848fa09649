/*
 * Represents one recruit-summary record. An instance is built empty, loaded by ID through
 * RecruitSummaryDB, or filled from a given DataRow; the row's columns are copied into typed fields
 * exposed as settable properties. _isNullInstance decides whether Save inserts a new row or
 * updates the cached one. After an insert, the new row becomes the cache, so later calls to Save
 * update it. Delete removes the record by the current ID inside a RunInTransaction call. Reads go
 * through the DbUtils Get*Value helpers, and writes go through DbUtils.GetNullValue.
 */
using System;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class RecruitSummary
	{
		/// <summary>
		/// The row that was loaded or inserted; DoUpdate writes the properties back into it and
		/// saves the table that owns it.
		/// </summary>
		private System.Data.DataRow _valueCache;
		/// <summary>
		/// True only for an instance made with the parameterless constructor, until its first Save
		/// succeeds.
		/// </summary>
		private bool _isNullInstance = false;

		#region fields
		private System.Guid _id;
		private System.Guid _recruitplanid;
		private string _remark;
		private string _opinion;
		private int _planreqnumber;
		private int _realreqnumber;
		private decimal _realcost;
		private decimal _successrate;
		private System.DateTime _realstartdate;
		private System.DateTime _realenddate;
		private System.DateTime _createdate;
		#endregion
		
        #region
		
		/// <summary>
		/// The fields keep their defaults (Guid.Empty, 0, null, DateTime.MinValue) until they are
		/// set, and Save will insert this instance.
		/// </summary>
		public RecruitSummary()
		{
			_isNullInstance = true;
		}
		
		public RecruitSummary(System.Guid ID)
		{
			_isNullInstance = false;
			this.Initialize(ID);
		}
		
		/// <summary>
		/// The row is not checked for null; a null row fails as soon as Initialize indexes it.
		/// </summary>
		public RecruitSummary(System.Data.DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			this.Initialize(_valueCache);
		}
		
		#endregion

		#region 初始化
		private void Initialize(System.Guid ID)
		{
			System.Data.DataTable table = RecruitSummaryDB.Instance.GetEntityData(ID.ToString());
			// A missing record is reported as ArgumentNullException, not as a not-found error;
			// only the first returned row is used.
			if (table.Rows.Count == 0)
			{
				throw new System.ArgumentNullException();
			}
			
			_valueCache = table.Rows[0];
			this.Initialize(_valueCache);
		}
		
		private void Initialize(System.Data.DataRow row)
		{
			// Every listed column must exist in the row, or the DataRow indexer throws.
			_id = DbUtils.GetGuidValue(row["ID"]);
			_recruitplanid = DbUtils.GetGuidValue(row["RecruitPlanID"]);
			_remark = DbUtils.GetStringValue(row["Remark"]);
			_opinion = DbUtils.GetStringValue(row["Opinion"]);
			_planreqnumber = DbUtils.GetInt32Value(row["PlanReqNumber"]);
			_realreqnumber = DbUtils.GetInt32Value(row["RealReqNumber"]);
			_realcost = DbUtils.GetDecimalValue(row["RealCost"]);
			_successrate = DbUtils.GetDecimalValue(row["SuccessRate"]);
			_realstartdate = DbUtils.GetDateTimeValue(row["RealStartDate"]);
			_realenddate = DbUtils.GetDateTimeValue(row["RealEndDate"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
		}
		
		#endregion

		#region 属性
		
		public System.Guid ID
		{
			get
			{
				return _id;
			}
			set
			{
				
				_id = value;
			}
		}
		
		public System.Guid RecruitPlanID
		{
			get
			{
				return _recruitplanid;
			}
			set
			{
				
				_recruitplanid = value;
			}
		}
		
		public string Remark
		{
			get
			{
				return _remark;
			}
			set
			{
				
				_remark = value;
			}
		}
		
		public string Opinion
		{
			get
			{
				return _opinion;
			}
			set
			{
				
				_opinion = value;
			}
		}
		
		public int PlanReqNumber
		{
			get
			{
				return _planreqnumber;
			}
			set
			{
				
				_planreqnumber = value;
			}
		}
		
		public int RealReqNumber
		{
			get
			{
				return _realreqnumber;
			}
			set
			{
				
				_realreqnumber = value;
			}
		}
		
		public decimal RealCost
		{
			get
			{
				return _realcost;
			}
			set
			{
				
				_realcost = value;
			}
		}
		
		public decimal SuccessRate
		{
			get
			{
				return _successrate;
			}
			set
			{
				
				_successrate = value;
			}
		}
		
		public System.DateTime RealStartDate
		{
			get
			{
				return _realstartdate;
			}
			set
			{
				
				_realstartdate = value;
			}
		}
		
		public System.DateTime RealEndDate
		{
			get
			{
				return _realenddate;
			}
			set
			{
				
				_realenddate = value;
			}
		}
		
		public System.DateTime CreateDate
		{
			get
			{
				return _createdate;
			}
			set
			{
				
				_createdate = value;
			}
		}
		
		#endregion
		
        #region 方法
		/// <summary>
		/// Save updates for instances built from an ID or a DataRow or already inserted; those must
		/// keep their cached row, or DoUpdate has no table to write to.
		/// </summary>
		public void Save()
		{
			if (_isNullInstance) 
			{
				this.DoInsert();
			}
			else
			{
				this.DoUpdate();
			}
		}
		
		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			//委托
			RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoDelete);
			// DoDelete runs through a delegate inside the transaction helper; the cached row and
			// the flag are left unchanged afterwards.
			run.Run(del);
		}
		
		private void DoInsert()
		{
			// EmptyTable supplies the schema; a new row is filled, added to the table, and the
			// table is saved.
			System.Data.DataTable table = RecruitSummaryDB.Instance.EmptyTable;
			System.Data.DataRow row = table.NewRow();
			this.CopyTo(row);
			table.Rows.Add(row);
			RecruitSummaryDB.Instance.Save(table);
			// Caching the inserted row and clearing the flag makes the next Save an update instead
			// of a second insert.
			_valueCache = row;
			_isNullInstance = false;
		}
		
		private void DoUpdate()
		{
			// The current property values overwrite the cached row, and then its whole owning
			// table is saved.
			this.CopyTo(_valueCache);
			RecruitSummaryDB.Instance.Save(_valueCache.Table);
		}
		
		private void DoDelete()
		{
			// The current ID property is used, so changing ID before Delete targets a different
			// record.
			RecruitSummaryDB.Instance.Delete(this.ID.ToString());
		}
		
		private void CopyTo(System.Data.DataRow row)
		{
			if (row == null) 
			{
				throw new System.ArgumentNullException();
			}
			// The properties, not the fields, are read, and each value passes through
			// DbUtils.GetNullValue before it is stored.
			row["ID"] = DbUtils.GetNullValue(ID);
			row["RecruitPlanID"] = DbUtils.GetNullValue(RecruitPlanID);
			row["Remark"] = DbUtils.GetNullValue(Remark);
			row["Opinion"] = DbUtils.GetNullValue(Opinion);
			row["PlanReqNumber"] = DbUtils.GetNullValue(PlanReqNumber);
			row["RealReqNumber"] = DbUtils.GetNullValue(RealReqNumber);
			row["RealCost"] = DbUtils.GetNullValue(RealCost);
			row["SuccessRate"] = DbUtils.GetNullValue(SuccessRate);
			row["RealStartDate"] = DbUtils.GetNullValue(RealStartDate);
			row["RealEndDate"] = DbUtils.GetNullValue(RealEndDate);
			row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
		}
		#endregion

	}
}
