/*
 * Wraps one stored plan-class record as an editable object. Each constructor fills the fields
 * either from a row it is given or by fetching the record by ID through TrainPlanClassDB, and
 * keeps that row in _valueCache. The property setters change only the fields. Save copies the
 * fields back through CopyTo, into a fresh row of the empty schema table on insert or into the
 * cached row on update, and passes that row's table to TrainPlanClassDB.Save. Delete runs a delete
 * by ID inside RunInTransaction, and the static members pass plan IDs and strings straight to
 * TrainPlanClassDB.
 */
using System;
using System.Data;
using System.Xml.XPath;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Common.Utils;

 
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	public class TrainPlanClass{ 
    
        #region 构造函数

        /// <summary>
        /// The row the fields were read from and that later updates write back into; it is null on
        /// a parameterless instance until its first insert.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only for an instance built with no arguments that has not been inserted yet; Save
        /// reads it to choose between insert and update.
        /// </summary>
        private bool _isNullInstance;

        /// <summary>
        /// The fields keep their defaults (Guid.Empty, null strings, zero numbers,
        /// DateTime.MinValue) until they are set, and ClassName and ClassType stay null because
        /// they have no setters.
        /// </summary>
        public TrainPlanClass()
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// Fetches the record by ID; the constructor throws if no row comes back, so no half-filled
        /// instance is returned.
        /// </summary>
        public TrainPlanClass(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        /// <summary>
        /// The caller's row object itself is cached, so a later Save writes into that row and
        /// passes its whole table to TrainPlanClassDB.Save.
        /// </summary>
        public TrainPlanClass(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }
        #endregion

        #region 初始化

        private void Initialize(Guid ID)
        {
            DataTable table = TrainPlanClassDB.Instance.GetEntityData(ID.ToString());
            if (table.Rows.Count == 0)
            {
                // An ID with no stored row is reported as ArgumentNullException, even though the
                // argument itself is not null.
                throw new ArgumentNullException();
            }
            // Only the first row is read if the query returns more than one.
            _valueCache = table.Rows[0];
            Initialize(_valueCache);
        }

        private void Initialize(DataRow row)
        {
            // Columns are read by name, so the row must hold every column below, including
            // ClassName and ClassType, or the DataRow indexer throws.
            _id = DbUtils.GetGuidValue(row["ID"]);
            this._trainplanid = DbUtils.GetGuidValue(row["TrainPlanID"]);
            this._classid = DbUtils.GetGuidValue(row["ClassID"]);
            this._remark = DbUtils.GetStringValue(row["Remark"]);
            this._planhours = DbUtils.GetDecimalValue(row["PlanHours"]);	
			this._isobjsaved = DbUtils.GetInt32Value(row["IsObjSaved"]);
            this._planstartdate = DbUtils.GetDateTimeValue(row["PlanStartDate"]);
            this._planenddate = DbUtils.GetDateTimeValue(row["PlanEndDate"]);
            this._averagecost = DbUtils.GetDecimalValue(row["AverageCost"]);
            this._executetimes = DbUtils.GetInt32Value(row["ExecuteTimes"]);
            this._executestatus = DbUtils.GetInt32Value(row["ExecuteStatus"]);
            this._createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            // ClassName and ClassType are loaded here but CopyTo never writes them back, so on
            // this object they are read-only values taken from the row.
            this._className = DbUtils.GetStringValue(row["ClassName"]);
            this._classType = DbUtils.GetStringValue(row["ClassType"]);            
        }

        #endregion

        #region 属性
        private Guid _id;
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private Guid _trainplanid;
        public Guid TrainPlanID
        {
            get { return _trainplanid; }
            set { _trainplanid = value; }
        }

        private Guid _classid;
        public Guid ClassID
        {
            get { return _classid; }
            set { _classid = value; }
        }

        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        private decimal _planhours;
        public decimal PlanHours
        {
            get { return _planhours; }
            set { _planhours = value; }
        }

        private int _isobjsaved;
        public int IsObjSaved
        {
            get { return _isobjsaved; }
            set { _isobjsaved = value;}
        }

        private DateTime _planstartdate;
        public DateTime PlanStartDate
        {
            get { return _planstartdate; }
            set { _planstartdate = value; }
        }

        private DateTime _planenddate;
        public DateTime PlanEndDate
        {
            get { return _planenddate; }
            set { _planenddate = value; }
        }

        private decimal _averagecost;
        public decimal AverageCost
        {
            get { return _averagecost; }
            set { _averagecost = value; }
        }

        private int _executetimes;
        public int ExecuteTimes
        {
            get { return _executetimes; }
            set { _executetimes = value; }
        }

        private int _executestatus;
        public int ExecuteStatus
        {
            get { return _executestatus; }
            set { _executestatus = value; }
        }

        private DateTime _createdate;
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

        /// <summary>
        /// 课程名称
        /// </summary>
        private string _className;
        public string ClassName
        {
            get { return _className; }
        }
        /// <summary>
        /// 课程类型
        /// </summary>
        private string _classType;
        public string ClassType
        {
            get { return _classType; }
        }
        
        #endregion

        #region 方法
        public void Save()
        {
            // The choice depends on how the instance was constructed and whether it was inserted
            // yet, not on whether ID already exists in storage.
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
            // The delete runs through a delegate inside RunInTransaction; the fields and
            // _valueCache are left as they were, so the object still holds the deleted values
            // afterwards.
            RunInTransaction RIT = new RunInTransaction();
            RunInTransactionDelegate RITD = new RunInTransactionDelegate(DoDelete);
            RIT.Run(RITD);
        }

        /// <summary>
        /// Both Exist overloads forward their arguments unchanged to TrainPlanClassDB.Exist.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return TrainPlanClassDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return TrainPlanClassDB.Instance.Exist(fieldNames, fieldValues);
        }

        private void DoInsert()
        {
            // A new row from the empty schema table; it is then kept as _valueCache and
            // _isNullInstance is cleared, so a second Save on a new instance runs DoUpdate.
            DataTable table = TrainPlanClassDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            CopyTo(row);
            table.Rows.Add(row);
            TrainPlanClassDB.Instance.Save(table);
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Writes the current fields over the cached row and then passes that row's whole
            // table, which for a caller-supplied row may hold other rows as well.
            CopyTo(_valueCache);
            TrainPlanClassDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            // Uses the current ID property, not the ID originally loaded, so changing ID before
            // Delete targets a different record.
            TrainPlanClassDB.Instance.Delete(ID.ToString());            
        }

        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Each value goes through DbUtils.GetNullValue before assignment; these column names
            // match Initialize, so a loaded row round-trips except for ClassName and ClassType.
            row["ID"] = DbUtils.GetNullValue(ID);
            row["TrainPlanID"] = DbUtils.GetNullValue(TrainPlanID);
            row["ClassID"] = DbUtils.GetNullValue(ClassID);
            row["Remark"] = DbUtils.GetNullValue(Remark);
            row["PlanHours"] = DbUtils.GetNullValue(PlanHours);
            row["IsObjSaved"] = DbUtils.GetNullValue(IsObjSaved);
            row["PlanStartDate"] = DbUtils.GetNullValue(PlanStartDate);
			row["PlanEndDate"]=DbUtils.GetNullValue(PlanEndDate);
            row["AverageCost"] = DbUtils.GetNullValue(AverageCost);
            row["ExecuteTimes"] = DbUtils.GetNullValue(ExecuteTimes);
            row["ExecuteStatus"] = DbUtils.GetNullValue(ExecuteStatus);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
        }

        #endregion

        #region 静态方法

        /// <summary>
        /// Both GetItemList overloads forward the plan ID and, where given, the conditions string
        /// to TrainPlanClassDB.
        /// </summary>
        public static DataTable GetItemList(string planId, string conditions)
        {
            return TrainPlanClassDB.GetItemList(planId, conditions);
        }

        public static DataTable GetItemList(Guid planId)
        {
            return TrainPlanClassDB.GetItemList(planId);
        }


        public static TrainClassCollection GetClassCollection(Guid planId)
        {
            // The table of class IDs for the plan is turned into a TrainClassCollection by that
            // collection's own constructor.
            DataTable table = TrainPlanClassDB.GetClassIDs(planId);
            return new TrainClassCollection(table);
        }

        public static TrainPlanClassCollection GetPlanClassCollection(Guid planId)
        {
            // Same pattern as GetClassCollection, but uses the plan-class ID table and builds a
            // TrainPlanClassCollection.
            DataTable table = TrainPlanClassDB.GetPlanClassIDs(planId);
            return new TrainPlanClassCollection(table);
        }

        /// <summary>
        /// update signle information
        /// </summary>
        /// <param name="id"></param>
        public static void UpdateObjSaved(Guid id)
        {
            // Works by ID alone without loading an instance, so a TrainPlanClass already in memory
            // keeps its old IsObjSaved value.
            TrainPlanClassDB.UpdateObjSaved(id);
        }

        /// <summary>
        /// 培训计划发布时，执行计划的课程执行状态变更
        /// </summary>
        /// <param name="ids"></param>
        public static void UpdateExecuteStatus(string ids)
        {
            // The ids string is passed unchanged, so its format is whatever
            // TrainPlanClassDB.UpdateExecuteStatus expects.
            TrainPlanClassDB.UpdateExecuteStatus(ids);
        }

        /// <summary>
        /// undo培训计划发布时，执行计划的课程执行状态变更
        /// </summary>
        /// <param name="ids"></param>
        public static void UndoUpdateExecuteStatus(string ids)
        {
            // Takes the same ids string as UpdateExecuteStatus and passes it unchanged to the
            // matching undo call.
            TrainPlanClassDB.UndoUpdateExecuteStatus(ids);
        }

        #endregion
	}
}
