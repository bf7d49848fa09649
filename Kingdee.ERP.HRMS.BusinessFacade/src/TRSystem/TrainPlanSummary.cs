/*
 * Maps one training plan summary row to typed fields and writes it back through the
 * TrainPlanSummaryDB singleton. An instance made with no arguments is new, so Save inserts a row.
 * An instance loaded by key or built from a DataRow keeps that row in _valueCache, and Save copies
 * the fields into it and saves the table that owns it. Delete runs the delete by key inside
 * RunInTransaction.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 培训计划总结
    /// </summary>
    public class TrainPlanSummary
    {
        #region default
        //临时存储返回的原始表
        private System.Data.DataRow _valueCache;
        /// <summary>
        /// True only for an instance not yet stored. Every path that sets it to false also sets
        /// _valueCache, so DoUpdate always has a row to write.
        /// </summary>
        private bool _isNullInstance;
		//ID
		private System.Guid _id;
        //TrainPlanID
        private System.Guid _trainplanid;
        //ApproveStatus
        private int _approvestatus;
        //RealCost
        private decimal _realcost;
        //ApproveDate
        private System.DateTime _approvedate;
		//创建日期
		private System.DateTime _createdate;

		/// <summary>
		/// 构造新实例
		/// </summary>
		public TrainPlanSummary ()
		{
			_isNullInstance=true;
		}

		/// <summary>
		/// 构造单一实例,主键构造
		/// </summary>
		public TrainPlanSummary(System.Guid ID)
		{	
			_isNullInstance=false;
			// Loads by key and throws ArgumentNullException when no row has this ID.
			Initialize(ID);
		}

		/// <summary>
		/// 从DataRow构造
		/// </summary>
		public TrainPlanSummary(System.Data.DataRow row)
		{
			_isNullInstance=false;
			// Keeps the caller's own row, so a later Save writes changes into that row and saves
			// row.Table, the caller's table.
			_valueCache = row;
			Initialize(_valueCache);
		}

        /// <summary>
		/// 通过主键初始化
		/// </summary>
		/// <param name="ID"></param>
		private void Initialize(System.Guid ID)
		{
			// GetEntityData takes the key in its string form, and only the first returned row is
			// used.
			System.Data.DataTable dt =((BaseDB)TrainPlanSummaryDB.Instance).GetEntityData(ID.ToString());
			if(dt.Rows.Count==0)
			{
				throw new System.ArgumentNullException();
			}
			_valueCache=dt.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// 初始化内部变量
		/// </summary>
		/// <param name="row"></param>
		private void Initialize(System.Data.DataRow row)
		{
            // Each of these columns must exist in the row, because the DataRow indexer throws
            // ArgumentException for an unknown column name.
            _id = DbUtils.GetGuidValue(row["ID"]);
            _trainplanid = DbUtils.GetGuidValue(row["TrainPlanID"]);
            _approvestatus = DbUtils.GetInt32Value(row["ApproveStatus"]);
            _realcost = DbUtils.GetDecimalValue(row["RealCost"]);
            _approvedate = DbUtils.GetDateTimeValue(row["ApproveDate"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
		}
    

		#endregion default
        
        #region properties

		/// <summary>
		/// ID
		/// </summary>
		public System.Guid ID
		{
			get{ return _id;}
			set{_id = value; }
		}

        /// <summary>
		/// TrainPlanID
		/// </summary>
		public System.Guid TrainPlanID
		{
            get { return _trainplanid; }
            set { _trainplanid = value; }
		}

        public int ApproveStatus
        {
            get { return _approvestatus; }
            set { _approvestatus = value; }
        }

        public decimal RealCost
        {
            get { return _realcost; }
            set { _realcost = value; }
        }

        public DateTime ApproveDate
        {
            get { return _approvedate; }
            set { _approvedate = value; }
        }

		/// <summary>
		/// CreateDate
		/// </summary>
		public System.DateTime CreateDate
		{
			get{ return _createdate;}
			set{_createdate= value; }
		}

        #endregion

        #region Save & Delete


        #region Save
		public void Save()
		{			
			// Example: new TrainPlanSummary() followed by Save() inserts a row. A second Save()
			// then updates that same row, because DoInsert clears the flag.
			if(_isNullInstance)
			{
				DoInsert();
				return;
			}
		
			DoUpdate();
		}
		#endregion Save

		#region Delete
		public  void Delete()
		{
            RunInTransaction run = new RunInTransaction();
            // DoDelete is passed as a delegate so that the delete runs inside the transaction that
            // RunInTransaction sets up.
            RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
            run.Run(del);
		}
		#endregion Delete
        #endregion Save & Delete

		#region private 数据集合处理部分

		/// <summary>
		/// 新增数据
		/// </summary>
		private void DoInsert()
		{			
			// Starts from the schema of an empty table so that the new row has every column CopyTo
			// writes.
			System.Data.DataTable dt =((BaseDB)TrainPlanSummaryDB.Instance).EmptyTable;
			System.Data.DataRow row = dt.NewRow();
			CopyTo(row);			
			dt.Rows.Add(row);
			((BaseDB)TrainPlanSummaryDB.Instance).Save(dt);
			// Caching the inserted row lets later Saves take the update path on it.
			_valueCache = row;
			_isNullInstance = false;
		}
		/// <summary>
		/// 更新数据
		/// </summary>
		private void DoUpdate()
		{		
			// Writes into the cached row in place, then saves the whole table that owns it.
			CopyTo(_valueCache);
			((BaseDB)TrainPlanSummaryDB.Instance).Save(_valueCache.Table);
		}

		/// <summary>
		/// 删除
		/// </summary>
		private void DoDelete()
		{
			((BaseDB)TrainPlanSummaryDB.Instance).Delete(ID.ToString());
		}

		/// <summary>
		/// 将数据放入dataRow
		/// </summary>
		/// <param name="row"></param>
		private void CopyTo(System.Data.DataRow row)
		{
			if(row==null)
			{
				throw new System.ArgumentNullException();
			}
            // Every property is written, ID included, so the stored key is whatever ID holds at
            // save time. Each value passes through DbUtils.GetNullValue first.
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["TrainPlanID"] = DbUtils.GetNullValue(this.TrainPlanID);
            row["ApproveStatus"] = DbUtils.GetNullValue(this.ApproveStatus);
            row["RealCost"] = DbUtils.GetNullValue(this.RealCost);
            row["ApproveDate"] = DbUtils.GetNullValue(this.ApproveDate);
            row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);

		}
		#endregion

	}
}
