/*
 * Holds one training activity summary record and moves it between memory and the database through
 * ActivitySummaryDB. A constructor loads the record by summary ID, by activity ID or from a given
 * DataRow, and Initialize(DataRow) copies the row's columns into typed fields. The parameterless
 * constructor starts a new, unsaved record. Save uses _isNullInstance to choose between two paths:
 * an insert fills a fresh row from EmptyTable through CopyTo, and an update writes into the cached
 * row. Delete and the static queries hand their work straight to the data layer.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 培训活动小结实体对象
    /// </summary>
    public class ActivitySummary
    {
        /// <summary>
        /// The row behind this instance once it is loaded or inserted. DoUpdate writes the fields
        /// into it and then saves its whole Table, so the update path depends on this row being
        /// set.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True makes Save insert a new row; false makes it update _valueCache. The parameterless
        /// constructor sets it true, and so does the activity-ID constructor when no matching row
        /// exists.
        /// </summary>
        private bool _isNullInstance;
        private Guid _id;
        private Guid _activityid;
        private string _remark;
        private decimal _realcost;
        private DateTime _realstartdate;
        private DateTime _realenddate;
        private DateTime _createdate;
        private int _status;
        private string _sObjectName = "ActivitySummary";

        /// <summary>
        /// Create Empty instance for ActivitySummary.
        /// </summary>
        public ActivitySummary()
        {
            this._isNullInstance = true;
        }

        /// <summary>
        /// Initialize instance for ActivitySummary.
        /// </summary>
        /// <param name="ID">Guid</param>
        public ActivitySummary(Guid ID)
        {
            this._isNullInstance = false;
            this.Initialize(ID);
        }
        /// <summary>
        /// 通过培训活动ID来初始化一个培训活动小结实体
        /// </summary>
        /// <param name="activityId">培训活动ID</param>
        public ActivitySummary(string activityId)
        {
            // Starts as a new record and becomes a loaded one only if GetRow finds a summary for
            // the activity. Saving a summary for an activity that has none therefore inserts.
            this._isNullInstance = true;
            DataRow row = ActivitySummaryDB.GetRow(activityId);
            if (row != null)
            {
                this._isNullInstance = false;
                this._valueCache = row;
                this.Initialize(this._valueCache);
            }

        }

        /// <summary>
        /// Initialize instance for ActivitySummary.
        /// </summary>
        /// <param name="row">DataRow</param>
        public ActivitySummary(DataRow row)
        {
            // The given row is treated as existing data, so Save updates it in place through the
            // table that owns it.
            this._isNullInstance = false;
            this._valueCache = row;
            this.Initialize(this._valueCache);
        }
        /// <summary>
        /// Initialize object for ActivitySummary.
        /// </summary>
        /// <param name="ID">Guid</param>
        private void Initialize(Guid ID)
        {
            DataTable dt = ActivitySummaryDB.Instance.GetEntityData(ID.ToString());
            // An ID that matches no row raises ArgumentNullException instead of giving an empty
            // entity. If several rows come back, only the first one is used.
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            this._valueCache = dt.Rows[0];
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Initialize object for ActivitySummary.
        /// </summary>
        /// <param name="row">DataRow</param>
        private void Initialize(DataRow row)
        {
            // These column names must match the ones CopyTo writes. Each value passes through the
            // DbUtils converter for its type.
            this._id = DbUtils.GetGuidValue(row["ID"]);
            this._activityid = DbUtils.GetGuidValue(row["ActivityID"]);
            this._remark = DbUtils.GetStringValue(row["Remark"]);
            this._realcost = DbUtils.GetDecimalValue(row["RealCost"]);
            this._realstartdate = DbUtils.GetDateTimeValue(row["RealStartDate"]);
            this._realenddate = DbUtils.GetDateTimeValue(row["RealEndDate"]);
            this._createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            this._status = DbUtils.GetInt32Value(row["Status"]);
        }


        /// <summary>
        /// ID
        /// </summary>
        public Guid ID{get { return this._id; } set { this._id = value; }}
        /// <summary>
        /// 业务对象名
        /// </summary>
        public  string ObjectName
        {get { return this._sObjectName; }}
        /// <summary>
        /// 活动 属性
        /// </summary>
        public Guid ActivityID{get { return this._activityid; } set { this._activityid = value; }}
        /// <summary>
        /// 总结 属性
        /// </summary>
        public string Remark{get { return this._remark; } set { this._remark = value; }}
        /// <summary>
        /// 实际培训费用 属性
        /// </summary>
        public decimal RealCost{get { return this._realcost; } set { this._realcost = value; }}
        /// <summary>
        /// 实际开始时间 属性
        /// </summary>
        public DateTime RealStartDate{get { return this._realstartdate; } set { this._realstartdate = value; }}
        /// <summary>
        /// 实际结束时间 属性
        /// </summary>
        public DateTime RealEndDate{get { return this._realenddate; } set { this._realenddate = value; }}
        /// <summary>
        /// 创建时间 属性
        /// </summary>
        public DateTime CreateDate{get { return this._createdate; } set { this._createdate = value; }}
        /// <summary>
        /// 审核状态 属性
        /// </summary>
        public int Status{get { return this._status; } set { this._status = value; }}

        /// <summary>
        /// Save changes.
        /// </summary>
        public void Save()
        {
            // The insert runs DoInsert inside RunInTransaction, while the update path calls
            // DoUpdate directly without it.
            if (this._isNullInstance) //Insert
            {
                RunInTransaction run = new RunInTransaction();
                //所有涉及到数据操作的时候
                RunInTransactionDelegate R = new RunInTransactionDelegate(this.DoInsert);
                run.Run(R);
            }
            else //Update
            {
                this.DoUpdate();
            }
        }

        /// <summary>
        /// Delete this instance.
        /// </summary>
        public void Delete()
        {
            RunInTransaction run = new RunInTransaction();
            RunInTransactionDelegate R = new RunInTransactionDelegate(this.DoDelete);
            run.Run(R);
        }

        /// <summary>
        /// Do insert.
        /// </summary>
        private void DoInsert()
        {
            DataTable dt = ActivitySummaryDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            this.CopyTo(row);
            dt.Rows.Add(row);
            ActivitySummaryDB.Instance.Save(dt);
            // Caching the new row and clearing the flag make a second Save on the same object
            // update this row instead of inserting it again.
            this._valueCache = row;
            this._isNullInstance = false;
        }

        /// <summary>
        /// Do udpate.
        /// </summary>
        private void DoUpdate()
        {
            // Overwrites every column of the cached row with the current property values, then
            // saves the table that row belongs to.
            this.CopyTo(this._valueCache);
            ActivitySummaryDB.Instance.Save(this._valueCache.Table);
        }

        /// <summary>
        /// Do delete.
        /// </summary>
        private void DoDelete()
        {
           // Passes the current ID property, not the ID read at load time. The fields and the
           // cached row of this object are not reset afterwards.
           ActivitySummaryDB.Instance.Delete(this.ID.ToString());
        }

        /// <summary>
        /// Copy to datarow.
        /// </summary>
        /// <param name="row">DataRow</param>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Each value goes through DbUtils.GetNullValue before it reaches the row. These eight
            // columns are the same ones Initialize(DataRow) reads.
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["ActivityID"] = DbUtils.GetNullValue(this.ActivityID);
            row["Remark"] = DbUtils.GetNullValue(this.Remark);
            row["RealCost"] = DbUtils.GetNullValue(this.RealCost);
            row["RealStartDate"] = DbUtils.GetNullValue(this.RealStartDate);
            row["RealEndDate"] = DbUtils.GetNullValue(this.RealEndDate);
            row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);
            row["Status"] = DbUtils.GetNullValue(this.Status);
        }
        /// <summary>
        /// Get datatable w parameter.
        /// </summary>
        /// <param name="codes">string[]</param>
        /// <param name="condition">[string]</param>
        /// <param name="sort">[string]</param>
        /// <returns>DataTable</returns>
        public static DataTable GetList(string[] codes, string condition, string sort)
        {
            // The arguments go unchanged to the data layer. No entities are built, and the caller
            // gets raw rows.
            return ActivitySummaryDB.GetList(codes, condition, sort);
        }

        /// <summary>
        /// 判断培训活动费用实报金额是否合理
        /// </summary>
        /// <param name="activityId">培训活动ID</param>
        /// <param name="cost">实际培训费用</param>
        /// <returns>合理返回 true</returns>
        public static bool IsCostReasonable(string activityId, decimal cost)
        { 
            // The rule that decides whether a cost is reasonable is held entirely in
            // ActivitySummaryDB; this method only forwards the activity ID and the amount.
            return ActivitySummaryDB.IsCostReasonable(activityId,cost);
        }
        /// <summary>
        /// 判断培训员工是否全部被小结
        /// </summary>
        /// <param name="activityId">培训活动编号</param>
        /// <returns>全部小结返回 true</returns>
        public static bool IsAllSummaried(string activityId)
        {
            return ActivitySummaryDB.IsAllSummaried(activityId);
        }
        /// <summary>
        /// 检查当前活动是否有小结了
        /// </summary>
        /// <param name="activityId">培训活动ID</param>
        /// <returns>有返回true</returns>
        public static bool IsExistSummary(Guid activityId)
        {
            // Unlike the other static checks, this one takes the activity ID as a Guid rather than
            // a string.
            return ActivitySummaryDB.IsExistSummary(activityId);
        }
        /// <summary>
        /// 更新审批状态
        /// </summary>
        /// <param name="activitySummaryId">小结ID</param>
        /// <param name="status">状态</param>
        public static void UpdateStatus(string activitySummaryId, int status)
        { 
            // Writes the status straight through the data layer by summary ID. An ActivitySummary
            // already loaded in memory keeps its old Status value until it is built again.
            ActivitySummaryDB.UpdateStatus(activitySummaryId, status);
        }
    }
}
