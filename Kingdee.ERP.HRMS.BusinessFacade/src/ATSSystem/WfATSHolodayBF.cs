/*
 * Validates and saves holiday (leave) requests for the attendance workflow, and also acts as a
 * single-row record over one holiday entry. The record part loads one row through WfATSHolidayDB,
 * either by ID or from a given DataRow, into fields exposed as properties. Save, SaveWithTrans and
 * Delete write the record back. The batch part takes a DataTable of requested leaves:
 * SaveHolidayBill runs ChkHolidayBill and, only when it reports no message, runs SaveHolidayInfo
 * in a transaction. InsertHolidayBill checks each agreed row with CheckHolidayValidity and saves
 * each row through AddHolidayBill in its own transaction. The fields _flagSaveOrSubmit and
 * _intEmpTimes pass state from the batch methods into ChkHolidayLimit, so those helpers depend on
 * being called from them.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;
using Kingdee.ERP.HRMS.DataAccess.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
   /// <summary>
   /// An instance is both a holiday record and a worker for the batch checks. ChkHolidayBill and
   /// SaveDetailHolidayInfo assign EmpID, StartTime, EndTime and HolidayTypeID from each row they
   /// check. CheckHolidayValidity can reload every field through Initialize. So after a batch call,
   /// the record properties hold values from the last row processed, not the values they had
   /// before.
   /// </summary>
   public class  WfATSHolodayBF
    {
        #region Fileds

        /// <summary>
        /// Holds the row read by the int or DataRow constructor. DoUpdate copies the properties
        /// back into it and saves its table. The default constructor leaves it null, but that path
        /// also sets _isNullInstance, so Save and SaveWithTrans choose DoInsert instead of
        /// DoUpdate.
        /// </summary>
        private DataRow _valueCache ;
        /// <summary>
        /// Decides between insert and update in Save and SaveWithTrans. It is true only for an
        /// instance made with the parameterless constructor, whatever values are later set on its
        /// properties.
        /// </summary>
        private bool _isNullInstance;
        private string _operatorIP;
        private Guid _empID;
        private Guid _billID;
        private Guid _unit;
        private Guid _leaveReason;
        private Guid _checkUser;
        private Guid _operator;
        private string _sheetNo;
        private string _agreeUser;
        private string _remark, _operatorHost;
        private int _holidayID;
        private int _holidayTypeID;
        private int _status;
        private decimal _leaveLength,_continueTime ;
        private DateTime _leaveDate, _startTime, _endTime, _submitDate, _checkTime, _operateTime;
        private bool _isContinue,_isAgree,_isFullDay,_isHarfDay;
        private int _startSect;
        /// <summary>
        /// Written only by ChkHolidayBill and read only by ChkHolidayLimit, where it decides
        /// whether the request-count check runs. InsertHolidayBill does not set it. Through that
        /// path the check therefore follows whatever flag the last ChkHolidayBill call on this
        /// instance left. On a fresh instance the flag is null and the count check is skipped.
        /// </summary>
        private string _flagSaveOrSubmit;
        /// <summary>
        /// Number of further rows in the current batch for the same employee and holiday type,
        /// taken from the limitCount table. It is set just before one row's limit check and reset
        /// to 0 right after, so it applies to one row at a time. ChkHolidayLimit subtracts it from
        /// the remaining request count.
        /// </summary>
        private int _intEmpTimes;
        
        #endregion

        #region Constructors

        /// <summary>
        /// A new, unsaved record: the first Save inserts a row built from whatever properties have
        /// been set.
        /// </summary>
        public WfATSHolodayBF()
        {
            _isNullInstance = true;     
        }
        /// <summary>
        /// Loads an existing holiday by its integer ID. If no row exists, the constructor throws
        /// through Initialize(int).
        /// </summary>
        public WfATSHolodayBF(int holidayID)
        {
            _isNullInstance = false;
            Initialize(holidayID);
        } 

		/// <summary>
		/// Wraps a row the caller already holds. Later updates write into this same row and save
		/// the table it belongs to, so any other pending changes in that table are passed to
		/// WfATSHolidayDB.Instance.Save as well.
		/// </summary>
		public WfATSHolodayBF(DataRow row)
		{
			_isNullInstance=false;
			_valueCache=row;
			Initialize(_valueCache);
		}

        #endregion

        #region internal methods
        /// <summary>
        /// Fetches the entity by ID (sent as text) and keeps the first row as the cache before
        /// reading its columns.
        /// </summary>
        private void  Initialize(int holidayID)
        {           
            DataTable table;
            table = WfATSHolidayDB.Instance.GetEntityData(holidayID.ToString());
            if (table.Rows.Count == 0)
            {
                // An unknown ID ends construction with an exception, so no half-filled record is
                // ever returned.
                throw new ArgumentNullException();
            }
            _valueCache = table.Rows[0];
            Initialize(_valueCache);
        }
        /// <summary>
        /// Reads each column through a DbUtils converter into its field. Column FSplit feeds
        /// StartSect. The column list mirrors CopyTo, so a column added here must also be written
        /// there, or updates will silently leave it unchanged.
        /// </summary>
        private void Initialize(DataRow row)
        {
            _operatorIP = DbUtils.GetStringValue(row["FOperatorIP"]);
            _empID = DbUtils.GetGuidValue(row["FEmpID"]);
            _billID = DbUtils.GetGuidValue(row["FBillID"]);
            _unit = DbUtils.GetGuidValue(row["FUnit"]);
            _leaveReason = DbUtils.GetGuidValue(row["FLeaveReason"]);
            _checkUser = DbUtils.GetGuidValue(row["FCheckUser"]);
            _operator = DbUtils.GetGuidValue(row["FOperator"]);
            _sheetNo = DbUtils.GetStringValue(row["FSheetNo"]);
            _agreeUser = DbUtils.GetStringValue(row["FAgreeUser"]);
            _remark = DbUtils.GetStringValue(row["FRemark"]);
            _operatorHost = DbUtils.GetStringValue(row["FOperatorHost"]);
            _holidayID = DbUtils.GetInt32Value(row["FHolidayID"]);
            _holidayTypeID = DbUtils.GetInt32Value(row["FHolidayTypeID"]);
            _status = DbUtils.GetInt32Value(row["FStatus"]);
            _leaveLength = DbUtils.GetDecimalValue(row["FLeaveLength"]);
            _continueTime = DbUtils.GetDecimalValue(row["FContinueTime"]);
            _leaveDate = DbUtils.GetDateTimeValue(row["FLeaveDate"]);
            _startTime = DbUtils.GetDateTimeValue(row["FStartTime"]);
            _endTime = DbUtils.GetDateTimeValue(row["FEndTime"]);
            _submitDate = DbUtils.GetDateTimeValue(row["FSubmitDate"]);
            _checkTime = DbUtils.GetDateTimeValue(row["FCheckTime"]);
            _operateTime = DbUtils.GetDateTimeValue(row["FOperateTime"]);
            _isContinue = DbUtils.GetBooleanValue(row["FIsContinue"]);
            _isAgree = DbUtils.GetBooleanValue(row["FIsAgree"]);
            _isFullDay = DbUtils.GetBooleanValue(row["FIsFullDay"]);
            _isHarfDay = DbUtils.GetBooleanValue(row["FIsHarfDay"]);
            _startSect = DbUtils.GetInt32Value(row["FSplit"]);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every property below is a plain get/set over its field. Setting one writes nothing to
        /// the database until Save or SaveWithTrans copies the values through CopyTo.
        /// </summary>
        public  string  OperatorIP
        {
            get
            {
                return _operatorIP;
            }
            set
            {
                _operatorIP = value;
            }
        }
        public Guid EmpID
        {
            get
            {
                return _empID;
            }
            set
            {
                _empID = value;
            }
        }
        public Guid BillID
        {
            get
            {
                return _billID;
            }
            set
            {
                _billID = value;
            }
        }
        public Guid Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }
        public Guid LeaveReason
        {
            get
            {
                return _leaveReason;
            }
            set
            {
                _leaveReason = value;
            }
        }
        public Guid CheckUser
        {
            get
            {
                return _checkUser;
            }
            set
            {
                _checkUser = value;
            }
        }
        public Guid Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }
        public  string  SheetNo
        {
            get
            {
                return _sheetNo;
            }
            set
            {
                _sheetNo = value;
            }
        }
        public  string  AgreeUser
        {
            get
            {
                return _agreeUser;
            }
            set
            {
                _agreeUser = value;
            }
        }
        public  string  Remark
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
        public  string  OperatorHost
        {
            get
            {
                return _operatorHost;
            }
            set
            {
                _operatorHost = value;
            }
        }
        public int HolidayID
        {
            get
            {
                return _holidayID;
            }
            set
            {
                _holidayID = value;
            }
        }
        public int HolidayTypeID
        {
            get
            {
                return _holidayTypeID;
            }
            set
            {
                _holidayTypeID = value;
            }
        }
        public int Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        public decimal LeaveLength
        {
            get
            {
                return _leaveLength;
            }
            set
            {
                _leaveLength = value;
            }
        }
        public decimal ContinueTime
        {
            get
            {
                return _continueTime;
            }
            set
            {
                _continueTime = value;
            }
        }
        public DateTime LeaveDate
        {
            get
            {
                return _leaveDate;
            }
            set
            {
                _leaveDate = value;
            }
        }
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
            }
        }
        public DateTime SubmitDate
        {
            get
            {
                return _submitDate;
            }
            set
            {
                _submitDate = value;
            }
        }
        public DateTime CheckTime
        {
            get
            {
                return _checkTime;
            }
            set
            {
                _checkTime = value;
            }
        }
        public DateTime OperateTime
        {
            get
            {
                return _operateTime;
            }
            set
            {
                _operateTime = value;
            }
        }
        public bool IsContinue
        {
            get
            {
                return _isContinue;
            }
            set
            {
                _isContinue = value;
            }
        }
        public bool IsAgree
        {
            get
            {
                return _isAgree;
            }
            set
            {
                _isAgree = value;
            }
        }
        public bool IsFullDay
        {
            get
            {
                return _isFullDay;
            }
            set
            {
                _isFullDay = value;
            }
        }
        public bool IsHarfDay
        {
            get
            {
                return _isHarfDay;
            }
            set
            {
                _isHarfDay = value;
            }
        }
        /// <summary>
        /// Backed by the FSplit column in both Initialize and CopyTo, despite the different name.
        /// </summary>
        public int StartSect
        {
            get
            {
                return _startSect;
            }
            set
            {
                _startSect = value;
            }
        }
        /// <summary>
        /// A table with the holiday schema and no rows. DoInsert starts from the same property to
        /// build the new row.
        /// </summary>
        public static DataTable EmptyTable
        {
            get
            {
                return WfATSHolidayDB.Instance.EmptyTable;

            }
        }
        #endregion

        #region 供JScript访问的方法
        /// <summary>
        /// 保存或新增
        /// </summary>
		public  void Save()
		{
			// Runs outside any transaction of its own. SaveWithTrans is the variant that wraps the
			// same DoInsert or DoUpdate in RunInTransaction.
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
        /// 通过事务性保存或新增
        /// </summary>
		public  void SaveWithTrans()
		{
			// Picks the same insert-or-update method as Save, but passes it as a delegate so
			// RunInTransaction can run it inside a transaction.
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate runDelegate;
            if (_isNullInstance)
			{
				runDelegate = new RunInTransactionDelegate(DoInsert);
			} 
			else 
			{
				runDelegate = new RunInTransactionDelegate(DoUpdate);
			}
			tran.Run(runDelegate);
			tran.Dispose();
		}
        /// <summary>
        /// 事务性删除
        /// </summary>
		public  void Delete()
		{
			// Deletes by the HolidayID property, so it works on any instance whose HolidayID is
			// set, including one made by the default constructor.
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate runDelegate = new RunInTransactionDelegate(DoDelete);
			tran.Run(runDelegate);
			tran.Dispose();
		}
        /// <summary>
        /// 判断某个字段值是否存在
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return WfATSHolidayDB.Instance.Exist(fieldName, fieldValue);
        }
        /// <summary>
        /// 判断某些字段值是否存在
        /// </summary>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return WfATSHolidayDB.Instance.Exist(fieldNames, fieldValues);
        }
        /// <summary>
        /// 获取假期信息
        /// </summary>
        /// <param name="subBillId"></param>
        /// <returns></returns>
        public static DataTable GetHolidayInfo(Guid subBillId)
        {
            // Looks up holidays by a sub-bill Guid. The query itself lives in WfATSHolidayDB.
            return WfATSHolidayDB.Instance.GetHolidayInfo(subBillId);
        }
        /// <summary>
        /// 获取请假明细内容
        /// </summary>
        /// <param name="holidayIDs"></param>
        /// <returns></returns>
        public static DataTable GetHolidayDetailByID(string[] holidayIDs,Guid billID)
        {
            // Static data-layer call, not through Instance. The IDs and bill ID go to it
            // unchanged.
            return WfATSHolidayDB.GetHolidayDetailByID(holidayIDs, billID);
        }
        #endregion

        #region internal methods
        private void DoInsert()
        {
            // Builds a fresh row from the empty schema, fills it from the properties, and saves a
            // one-row table. FHolidayID is copied as well, so a default instance writes whatever
            // HolidayID holds (0 unless set).
            DataTable table = WfATSHolidayDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            CopyTo(row);
            table.Rows.Add(row);
            WfATSHolidayDB.Instance.Save(table);
        }
        private void DoUpdate()
        {
            // Overwrites the cached row with the current property values, then saves that row's
            // whole table.
            CopyTo(_valueCache);
            WfATSHolidayDB.Instance.Save(_valueCache.Table);
           
        }
        private void DoDelete()
        {
            // The ID is passed as text, as in Initialize(int).
            WfATSHolidayDB.Instance.Delete(this.HolidayID.ToString());
        }
		/// <summary>
		/// Writes every property into its column through DbUtils.GetNullValue. The columns match
		/// those read in Initialize(DataRow), including StartSect into FSplit.
		/// </summary>
		private void  CopyTo(DataRow row)
		{
			// Without this guard a null row would fail on the first indexer. An explicit
			// ArgumentNullException is thrown instead.
			if(row==null)
			{
				throw new ArgumentNullException();
			}
			row["FOperatorIP"] = DbUtils.GetNullValue(this.OperatorIP);
			row["FEmpID"] = DbUtils.GetNullValue(this.EmpID);
			row["FBillID"] = DbUtils.GetNullValue(this.BillID);
			row["FUnit"] = DbUtils.GetNullValue(this.Unit);
			row["FLeaveReason"] = DbUtils.GetNullValue(this.LeaveReason);
			row["FCheckUser"] = DbUtils.GetNullValue(this.CheckUser);
			row["FOperator"] = DbUtils.GetNullValue(this.Operator);
			row["FSheetNo"] = DbUtils.GetNullValue(this.SheetNo);
			row["FAgreeUser"] = DbUtils.GetNullValue(this.AgreeUser);
			row["FRemark"] = DbUtils.GetNullValue(this.Remark);
            row["FOperatorHost"] = DbUtils.GetNullValue(this.OperatorHost);
			row["FHolidayID"] = DbUtils.GetNullValue(this.HolidayID);
			row["FHolidayTypeID"] = DbUtils.GetNullValue(this.HolidayTypeID);
			row["FStatus"] = DbUtils.GetNullValue(this.Status);
			row["FLeaveLength"] = DbUtils.GetNullValue(this.LeaveLength);
			row["FContinueTime"] = DbUtils.GetNullValue(this.ContinueTime);
			row["FLeaveDate"] = DbUtils.GetNullValue(this.LeaveDate);
			row["FStartTime"] = DbUtils.GetNullValue(this.StartTime);
			row["FEndTime"] = DbUtils.GetNullValue(this.EndTime);
			row["FSubmitDate"] = DbUtils.GetNullValue(this.SubmitDate);
			row["FCheckTime"] = DbUtils.GetNullValue(this.CheckTime);
			row["FOperateTime"] = DbUtils.GetNullValue(this.OperateTime);
			row["FIsContinue"] = DbUtils.GetNullValue(this.IsContinue);
            row["FIsAgree"] = DbUtils.GetNullValue(this.IsAgree);
            row["FIsFullDay"] = DbUtils.GetNullValue(this.IsFullDay);
            row["FIsHarfDay"] = DbUtils.GetNullValue(this.IsHarfDay);
            row["FSplit"] = DbUtils.GetNullValue(this.StartSect);
        }
        #endregion

        /// <summary>
        /// 取假期类型信息，返回假期类型TABLE
        /// </summary>
        /// <returns></returns>
        public DataTable GetHolidayTypeInfo()
        {
            DataTable dt = WfATSHolidayDB.Instance.GetHolidayTypeInfo();
            return dt;
        }

        /// <summary>
        /// Instance wrapper over the static WfATSHolidayDB.SetBillStatus. SaveHolidayInfo calls the
        /// static one directly for each submitted row.
        /// </summary>
        public void SetBillStatus(int infoID, Guid billID, int sheetStatus)
        {
            WfATSHolidayDB.SetBillStatus(infoID, billID, sheetStatus);
        }

        #region 工作流专用

        /// <summary>
        /// 获取指定请假类型的额度信息
        /// </summary>
        /// <param name="EmpID"></param>
        /// <param name="HolidayTypeID"></param>
        /// <returns></returns>
        public DataTable GetHolidayLimitByTypeID(Guid EmpID, int HolidayTypeID, DateTime leaveDate)
        {
            // Pass-through for one employee and holiday type. The batch checks call
            // GetHolidayLimitInfo instead.
            return WfATSHolidayDB.Instance.GetHolidayLimitByTypeID(EmpID, HolidayTypeID, leaveDate);
        }

        /// <summary>
        /// 获取额度剩余
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="holidayType"></param>
        /// <param name="leaveDate"></param>
        /// <returns></returns>
        public DataTable GetHolidayLimitByArray(string[] empID, string[] holidayType, string[] leaveDate)
        {
            return WfATSHolidayDB.Instance.GetHolidayLimitByArray(empID, holidayType, leaveDate);
        }
        /// <summary>
        /// 获取请假单
        /// </summary>
        /// <param name="EmpID"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="billID"></param>
        /// <returns></returns>

        public DataTable GetHolidayBill(Guid EmpID, DateTime startTime, DateTime endTime, Guid billID)
        {
            DataTable dt = WfATSHolidayDB.GetHolidayBill(EmpID, startTime, endTime, billID);
            return dt;
        }

        public DataTable GetHolidayLimitList(string[] empIDs, DateTime startDate, DateTime endDate)
        {
            return WfATSHolidayDB.Instance.GetHolidayLimitList(empIDs, startDate, endDate);
        }
            
        /// <summary>
        /// 保存请假信息，返回错误信息
        /// </summary>
        /// <param name="dtHoliday"></param>
        /// <param name="subject"></param>
        /// <param name="billID"></param>
        /// <param name="userID"></param>
        /// <param name="status"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public string SaveHolidayBill(DataTable dtHoliday, string subject, string billID, string userID, int status, string flag)
        {
            // Checks first, then saves. The check result starts "OK@", and the save runs only when
            // nothing follows the first "@". The caller always gets the check text back, so "OK@"
            // alone means the rows were saved and anything longer lists the failures.
            string strmsg = ChkHolidayBill(dtHoliday, flag, status);
            // Index 1 always exists, because every return of ChkHolidayBill begins with "OK@". For
            // example, "OK@" splits to "OK" and "", which allows the save; "OK@Name failed…" does
            // not.
            if (strmsg.Split('@')[1].Length <= 0)
            {
                RunInTransaction tran = new RunInTransaction();
                RunInTransactionWithParamsDelegate runDelegate = new RunInTransactionWithParamsDelegate(SaveHolidayInfo);
                // The argument order here is the order SaveHolidayInfo reads from its params
                // array: table, subject, bill ID, user ID, status, flag.
                tran.Run(runDelegate, dtHoliday, subject, billID, userID, status, flag);
                tran.Dispose();
            }
            return strmsg;
        }

        /// <summary>
        /// Same as the other overload, but adds processID as a seventh argument. SaveHolidayInfo
        /// reacts to a list longer than six by upserting the bill subject with the process ID.
        /// </summary>
        public string SaveHolidayBill(DataTable dtHoliday, string subject, string billID, string userID, Guid processID, int status, string flag)
        {
            string strmsg = ChkHolidayBill(dtHoliday, flag, status);
            if (strmsg.Split('@')[1].Length <= 0)
            {
                RunInTransaction tran = new RunInTransaction();
                RunInTransactionWithParamsDelegate runDelegate = new RunInTransactionWithParamsDelegate(SaveHolidayInfo);
                tran.Run(runDelegate, dtHoliday, subject, billID, userID, status, flag, processID);
                tran.Dispose();
            }
            return strmsg;
        }

        /// <summary>
        /// 保存请假之前先进行一些检验
        /// </summary>
        /// <param name="dtHoliday"></param>
        /// <param name="billID"></param>
        /// <returns></returns>
        private string ChkHolidayBill(DataTable dtHoliday, string saveOrSubmit, int billStatus)
        {
            // Returns "OK@" followed by failure messages, one per line. It stops at the first
            // failure in each phase. It also sets _flagSaveOrSubmit and _intEmpTimes for
            // ChkHolidayLimit. It can rewrite FLeaveLength in dtHoliday and assigns the EmpID,
            // StartTime, EndTime and HolidayTypeID properties as it goes. With a flag outside the
            // three it tests, it only looks up types and returns "OK@".
            string rtnStr = "OK@";
            string strEmpMsg = "";
            // Stored for ChkHolidayLimit, which decides from this flag whether request counts are
            // enforced.
            _flagSaveOrSubmit = saveOrSubmit;
            DataTable willChkDt;
            DataTable typeChkDt = new DataTable();
            StringBuilder holidayIDs = new StringBuilder();
            Hashtable limitCount = new Hashtable();
            _intEmpTimes = 0;

            // Previously saved types are loaded only when not submitting, so on
            // "SubmitATSFlowData" typeChkDt stays an empty table and the type-change comparisons
            // below find nothing.
            if (saveOrSubmit != "SubmitATSFlowData")
            {
                foreach (DataRow drRow in dtHoliday.Rows)
                {
                    if (!string.IsNullOrEmpty(drRow["FHolidayID"].ToString()))
                    {
                        // Each FHolidayID must be integer text. Convert.ToInt32 throws a
                        // FormatException on anything else.
                        holidayIDs.Append("," + Convert.ToInt32(drRow["FHolidayID"].ToString()).ToString());
                    }
                }
                // Builds a quoted list such as "'12','15'" from ",12,15". When no row has an
                // FHolidayID, the lookup finds no row.
                string strHolidayIDs = "'" + holidayIDs.ToString().TrimStart(',').Replace(",", "','") + "'";
                // The saved rows for these IDs give the holiday type each one had before this
                // edit. They are later compared with the requested type to detect a type change.
                typeChkDt = WfATSHolidayDB.GetHolidayTypeInfoSingle(strHolidayIDs);
            }
            // && binds tighter than ||, so this runs for "ReSubmitATSData", for
            // "SubmitATSFlowData", or for "SaveATSFlowData" only when billStatus is 1.
            if (saveOrSubmit == "ReSubmitATSData" || saveOrSubmit == "SaveATSFlowData" && billStatus == 1 || saveOrSubmit == "SubmitATSFlowData") // 在修改申请单并且有数据、或者提交申请
            {

                if (dtHoliday != null && dtHoliday.Rows.Count > 0)
                {
                    ATSSubjectInfo atssubInfo = new ATSSubjectInfo();
                    //检验在相同时间段时同一个人不能申请两次请假
                    DataRow[] detail = dtHoliday.Select("", "FEmpID,FStartTime,FEndTime");//先排序，假定员工条数足够小，此处性能足够好
                    Guid oldid = Guid.Empty;
                    Guid newid = Guid.Empty;
                    DateTime oldstart = DateTime.MinValue;
                    DateTime oldend = DateTime.MinValue;
                    DateTime newstart = DateTime.MinValue;
                    DateTime newend = DateTime.MinValue;
                    // Pairwise overlap check, O(n²) in the row count. Every row must have a
                    // non-null Guid FEmpID and DateTime FStartTime and FEndTime, because the
                    // direct casts throw on DBNull or other types.
                    for (int i = 0; i < detail.Length; i++)
                    {
                        oldid = (Guid)detail[i]["FEmpID"];
                        oldstart = (DateTime)detail[i]["FStartTime"];
                        oldend = (DateTime)detail[i]["FEndTime"];
                        for (int j = i + 1; j < detail.Length; j++)
                        {
                            newid = (Guid)detail[j]["FEmpID"];
                            newstart = (DateTime)detail[j]["FStartTime"];
                            newend = (DateTime)detail[j]["FEndTime"];
                            if (oldid == newid)
                            {
                                // Strict comparison, so touching intervals pass. For example, rows
                                // 09:00–12:00 and 11:00–14:00 overlap (11 < 12 and 14 > 9), while
                                // 09:00–12:00 and 12:00–14:00 do not.
                                if (newstart < oldend && newend > oldstart)
                                {
                                    string strmsg1 = HRResource.GetResource("   在{0}-{1}时间段内界面中存在时间交叉的单据。", "009004027577");
                                    strmsg1 = string.Format(strmsg1, oldstart.ToString("yyyy-MM-dd"), oldend.ToString("yyyy-MM-dd"));
                                    strEmpMsg += ATSSubjectInfoDB.GetEmpName(oldid) + strmsg1 + "\n";
                                    // The first overlap ends the whole check at once, so the reply
                                    // names only that employee and no later check runs.
                                    rtnStr += strEmpMsg;
                                    return rtnStr;
                                }
                            }
                        }
                    }
                    //检查是否超出了假期类型申请的次数的大小
                    detail = dtHoliday.Select("", "FEmpID,FHolidayTypeID");//先排序，假定员工条数足够小，此处性能足够好
                    for (int i = 0; i < detail.Length; i++)
                    {
                        for (int j = i + 1; j < detail.Length; j++)
                        {
                            string strEmpID = detail[i]["FEmpID"].ToString().ToLower();
                            string strNextEmpID = detail[j]["FEmpID"].ToString().ToLower();
                            string strCurHolidayTypeID = detail[i]["FHolidayTypeID"].ToString();
                            string strNextHolidayTypeID = detail[j]["FHolidayTypeID"].ToString();

                            // For each row, the first later row with the same employee text and
                            // type adds one to that pair's count, then stops. For example, three
                            // rows for one employee with type 5 give a count of 2: rows 1→2 and
                            // 2→3. The last row finds nothing.
                            if (strEmpID + strCurHolidayTypeID == strNextEmpID + strNextHolidayTypeID)
                            {
                                if (limitCount.ContainsKey(strEmpID + strCurHolidayTypeID))
                                {
                                    limitCount[strEmpID + strCurHolidayTypeID] = Convert.ToInt32(limitCount[strEmpID + strCurHolidayTypeID].ToString()) + 1;
                                    break;
                                }
                                limitCount.Add(strEmpID + strCurHolidayTypeID, 1);
                                break;
                            }
                        }
                    }

                    // Collects the FHolidayID of every row. IsExistHolidayBill receives this list
                    // for each row below, so the rows of this batch are passed along with every
                    // overlap lookup.
                    List<string> ids = new List<string>();
                    for (int i = 0; i < dtHoliday.Rows.Count; i++)
                    {
                        DataRow currentRow = dtHoliday.Rows[i];
                        // These assignments overwrite the instance's record properties with the
                        // current row's values. The later loop and the count lookup read them from
                        // here.
                        EmpID = new Guid(currentRow["FEmpID"].ToString());
                        StartTime = Convert.ToDateTime(currentRow["FStartTime"].ToString());
                        EndTime = Convert.ToDateTime(currentRow["FEndTime"].ToString());
                        HolidayTypeID = Convert.ToInt32(currentRow["FHolidayTypeID"].ToString());
                        string holidayTypeID = currentRow["FHolidayID"].ToString();
                        ids.Add(holidayTypeID);

                        // Only rows whose FLeaveLength is exactly 0 are recalculated. A row whose
                        // split yields no detail rows keeps 0.
                        if (Convert.ToDecimal(currentRow["FLeaveLength"]) == 0)
                        {
                            decimal detaillength = 0;
                            string unit = currentRow["FUnit"].ToString();
                            DataTable detailTab = WfATSHolidayDB.SplitHolidayDetail(StartTime, EndTime, EmpID, HolidayTypeID);
                            if (detailTab != null && detailTab.Rows.Count > 0)
                            {
                                // Compares the unit Guid in lower case with the Guid the code's
                                // comment marks as days. It sums FDayLength for that unit and
                                // FLength for every other unit. The "true" filter makes Compute
                                // sum over all rows.
                                if (unit.ToLower().Trim() == "731858e3-ae70-4f8b-9b87-5203dba8ee65") //单位为天
                                {
                                    detaillength = Convert.ToDecimal(detailTab.Compute("sum(FDayLength)", "true").ToString());
                                }
                                else //非天
                                {
                                    detaillength = Convert.ToDecimal(detailTab.Compute("sum(FLength)", "true").ToString());
                                }
                                currentRow["FLeaveLength"] = detaillength;
                            }
                        }
                    }
                    // Key is "empID,typeID,limitStartDate", mapped to a single entry. That entry
                    // maps the comma-joined FHolidayIDs of the batch rows inside the limit window
                    // to a single entry, which maps the sum of their FLeaveLength to the limit
                    // row. The per-key quota check after this loop reads it back.
                    Dictionary<string, Dictionary<string, Dictionary<decimal, DataRow>>> limit = new Dictionary<string, Dictionary<string, Dictionary<decimal, DataRow>>>();
                    for (int i = 0; i < dtHoliday.Rows.Count; i++)
                    {
                        DataRow currentRow = dtHoliday.Rows[i];
                        EmpID = new Guid(currentRow["FEmpID"].ToString());
                        StartTime = Convert.ToDateTime(currentRow["FStartTime"].ToString());
                        EndTime = Convert.ToDateTime(currentRow["FEndTime"].ToString());
                        HolidayTypeID = Convert.ToInt32(currentRow["FHolidayTypeID"].ToString());
                        // Needs integer text in FHolidayID. Rows of new, unsaved requests must
                        // still carry a number here.
                        int holidayID = Convert.ToInt32(currentRow["FHolidayID"].ToString());

                        // One limit row per employee, type and start date is expected. Only
                        // Rows[0] is used below.
                        willChkDt = WfATSHolidayDB.GetHolidayLimitInfo(EmpID, HolidayTypeID, StartTime.Date);
                        //假期类型是否存在？
                        if (willChkDt == null || willChkDt.Rows.Count == 0)
                        {
                            strEmpMsg = strEmpMsg + string.Format(HRResource.GetResource("{0}   数据保存失败！原因： 该假期类型的额度信息不存在或被禁用！", "009004054328"), ATSSubjectInfoDB.GetEmpName(EmpID)) + "\n";
                            // Each failure in this loop appends its message and leaves the loop,
                            // so later rows go unchecked. The per-key quota check after the loop
                            // still runs.
                            break;
                        }
                        //假期额度是否合法？
                        DataRow drLimit = willChkDt.Rows[0];
                        DateTime limitStartDate = Convert.ToDateTime(drLimit["FStartDate"].ToString());//起始日期
                        DateTime limitEndDate = Convert.ToDateTime(drLimit["FEndDate"].ToString());//结束日期
                        DateTime limitDelayDate = DateTime.MinValue;//补假日期
                        int fillAmount = Convert.ToInt32(drLimit["FFillAmount"].ToString());//补假天数
                        string empName = drLimit["FEmpName"].ToString();//员工姓名
                        bool isEmpWorkDateSpaned = false; //员工假期判断
                        // The window runs from FStartDate to FEndDate, or to FDelayDate when that
                        // column is set. Both the start and the end date must fall inside, so a
                        // leave that straddles the window's last day fails.
                        if (drLimit["FDelayDate"] is DBNull)
                        {
                            isEmpWorkDateSpaned = (limitStartDate <= StartTime.Date && limitStartDate <= EndTime.Date && limitEndDate >= StartTime.Date && limitEndDate >= EndTime.Date); //在假期类型的有效期内
                        }
                        else
                        {
                            limitDelayDate = Convert.ToDateTime(drLimit["FDelayDate"].ToString());
                            isEmpWorkDateSpaned = (limitStartDate <= StartTime.Date && limitStartDate <= EndTime.Date && limitDelayDate >= StartTime.Date && limitDelayDate >= EndTime.Date); //在假期类型的延长期时间内
                        }

                        if (!isEmpWorkDateSpaned)
                        {
                            strEmpMsg = strEmpMsg + string.Format(HRResource.GetResource("{0}  数据保存失败！原因：所请的假期时间段不在额度规定的时间范围", "009004054329"), empName) + "\n";
                            break;
                        }
                        // fillTime starts as the current moment and is moved back by FFillAmount
                        // years, months or days according to FFillUnit. If FFillUnit matches none
                        // of the three Guids, it stays at the current moment.
                        DateTime fillTime = DateTime.Now;
                        if (drLimit["FIsFillHoliday"].ToString().ToUpper() == "TRUE") //是否允许补休
                        {
                            if (drLimit["FFillUnit"].ToString().ToUpper() == "0FA1A98F-5DB8-4719-8BF5-DC0BF9E21099")
                            {
                                fillTime = fillTime.AddYears(-fillAmount);
                            }//补假单位 年
                            if (drLimit["FFillUnit"].ToString().ToUpper() == "FF8E6965-CACC-4E43-9628-CF63526ED5E5")
                            {
                                fillTime = fillTime.AddMonths(-fillAmount);
                            }//补假单位 月
                            if (drLimit["FFillUnit"].ToString().ToUpper() == "EED77F92-F851-4065-8BC6-8111D48BC950")
                            {
                                fillTime = fillTime.AddDays(-fillAmount);
                            }//补假单位 天
                            // fillTime keeps the time of day of DateTime.Now. For example, with 3
                            // days allowed, a start date exactly 3 days back (at midnight) is
                            // still earlier than fillTime and is refused. With an unmatched unit,
                            // any start date up to and including today is refused.
                            if (StartTime.Date < fillTime)
                            {
                                strEmpMsg = strEmpMsg + string.Format(HRResource.GetResource("{0}   数据保存失败！原因：请假的时间不在允许补假的时间范围之内!", "009004054330"), empName) + "\n";
                                break;
                            }
                        }
                        else //不允许补休的情况，判断请假是否在合法的时间范围内
                        {
                            // Without back-filling, only a start on today or later passes, judged
                            // by ChkDateTime on the date part.
                            if (!ChkDateTime(StartTime))
                            {
                                strEmpMsg = strEmpMsg + string.Format(HRResource.GetResource("{0}   数据保存失败！原因：该假期类型不允许补假!", "009004054331"), empName) + "\n";
                                break;
                            }
                        }

                        //检查是否在同一个请假时间段内，存在请假记录
                        DataTable dtBill = new DataTable();
                        // Looks for other holiday bills of this employee that overlap the range,
                        // passing the IDs collected above. A non-empty result stops the loop with
                        // one of two messages.
                        dtBill = WfATSHolidayDB.IsExistHolidayBill(EmpID, StartTime, EndTime, ids);
                        if (dtBill.Rows.Count != 0)//如果有重复的信息          
                        {
                            // A null FBillID on the found row selects the message for a bill
                            // entered directly in attendance. Otherwise the message for a workflow
                            // bill is used. strEmpMsg is still empty at this point, because every
                            // earlier failure leaves the loop, so assigning gives the same text as
                            // appending.
                            if (dtBill.Rows[0]["FBillID"] == DBNull.Value)
                            {
                                strEmpMsg = string.Format(HRResource.GetResource("{0}   数据保存失败！原因：此段时间内考勤系统中已存在请假单!", "009004054332"), empName) + "\n";
                                break;
                            }
                            else
                            {
                                strEmpMsg = string.Format(HRResource.GetResource("{0}   数据保存失败！原因：此段时间内工作流中已存在请假单!", "009004054333"), empName) + "\n";
                                break;
                            }
                        }

                        // Types whose FIsOver is "TRUE" skip both the quota bookkeeping and the
                        // request-count check that follow.
                        if (drLimit["FIsOver"].ToString().ToUpper() != "TRUE")
                        {
                            // Only the first row for each employee, type and limit start date
                            // builds the quota entry. Later rows with the same key skip straight
                            // to the count check.
                            if (!limit.ContainsKey(EmpID.ToString() + "," + HolidayTypeID.ToString() + "," + limitStartDate.ToString()))
                            {
                                DataRow[] delHD = dtHoliday.Select("FEmpID='" + EmpID.ToString() + "' and FHolidayTypeID=" + HolidayTypeID);
                                Dictionary<string, Dictionary<decimal, DataRow>> item = new Dictionary<string, Dictionary<decimal, DataRow>>();
                                string ignore = "";
                                decimal ignoreValue = 0;
                                foreach (DataRow delDR in delHD)
                                {
                                    // limitDelayDate stays DateTime.MinValue when FDelayDate is
                                    // null, so only the FEndDate bound applies then. A row counts
                                    // toward the window when it starts before either bound and
                                    // ends after FStartDate.
                                    if (Convert.ToDateTime(delDR["FStartTime"]) < limitDelayDate || Convert.ToDateTime(delDR["FStartTime"]) < limitEndDate)
                                    {
                                        if (Convert.ToDateTime(delDR["FEndTime"].ToString()) > limitStartDate)
                                        {
                                            ignore = ignore + delDR["FHolidayID"].ToString() + ",";
                                            if (delDR["FLeaveLength"] != DBNull.Value)
                                            {
                                                ignoreValue += Convert.ToDecimal(delDR["FLeaveLength"].ToString());
                                            }
                                        }
                                    }
                                }
                                // Drops the trailing comma, for example "12,15," becomes "12,15".
                                // With no matching rows it stays empty and the summed length is 0.
                                if (ignore.Length > 0)
                                {
                                    ignore = ignore.Substring(0, ignore.Length - 1);
                                }
                                Dictionary<decimal, DataRow> data = new Dictionary<decimal, DataRow>();
                                data.Add(ignoreValue, drLimit);
                                item.Add(ignore, data);
                                limit.Add(EmpID.ToString() + "," + HolidayTypeID.ToString() + "," + limitStartDate.ToString(), item);
                            }

                            bool ischanged = false;
                            // A saved row whose type differs from the requested type marks this
                            // row as a type change. That makes ChkHolidayLimit enforce the request
                            // count for the resubmit and save flags.
                            if (typeChkDt != null && typeChkDt.Rows.Count > 0)
                            {
                                DataRow[] cDr = typeChkDt.Select("FHolidayID=" + holidayID.ToString());
                                if (cDr.Length > 0 && HolidayTypeID != Convert.ToInt32(cDr[0]["FHolidayTypeID"].ToString()))
                                {
                                    ischanged = true;
                                }
                            }
                            // Picks up the duplicate count built earlier for this employee and
                            // type, so ChkHolidayLimit reserves room for the batch's other rows.
                            if (limitCount.ContainsKey(dtHoliday.Rows[i]["FEmpID"].ToString() + dtHoliday.Rows[i]["FHolidayTypeID"].ToString())) //判断重复添加
                            {
                                _intEmpTimes = Convert.ToInt32(limitCount[dtHoliday.Rows[i]["FEmpID"].ToString() + dtHoliday.Rows[i]["FHolidayTypeID"].ToString()].ToString());
                            }
                            // On resubmit, the row also counts as changed when the batch holds
                            // more rows for this pair than were saved before. For example, three
                            // batch rows give _intEmpTimes 2; 2 + 1 > 2 saved rows → true.
                            if (saveOrSubmit == "ReSubmitATSData" && _intEmpTimes + 1 > typeChkDt.Select("FEmpID='" + dtHoliday.Rows[i]["FEmpID"].ToString() + "' and FHolidayTypeID=" + dtHoliday.Rows[i]["FHolidayTypeID"].ToString()).Length)
                            {
                                ischanged = true;
                            }
                            // The balance text after "@" is not used here. Only the "OK" status
                            // matters, and the quota is checked per key after the loop.
                            string balance = GetHolidayLimit(drLimit, ischanged);
                            string[] strBalance = balance.Split('@');
                            // Reset so the next row's check does not inherit this row's duplicate
                            // count.
                            _intEmpTimes = 0;
                            if (strBalance[0] != "OK")
                            {
                                strEmpMsg = strEmpMsg + balance;
                                break;
                            }

                        }
                    }

                    // Quota check per employee, type and limit start date, run even if the row
                    // loop left early. Each key holds exactly one area and one summed length, as
                    // built above, so drLimit ends up as that key's limit row.
                    foreach (string mark in limit.Keys)
                    {
                        decimal others = new decimal(0);
                        decimal thisArea = new decimal(0);
                        Dictionary<string, Dictionary<decimal, DataRow>> data = limit[mark];
                        Dictionary<string, Dictionary<decimal, DataRow>>.KeyCollection areas = data.Keys;
                        string[] sources = mark.Split(',');
                        Guid empID = Guid.Empty;
                        int holidayTypeID = 0;
                        DataRow drLimit = null;
                        if (sources.Length > 1)
                        {
                            empID = new Guid(sources[0]);
                            holidayTypeID = Convert.ToInt32(sources[1]);
                        }
                        foreach (string area in areas)
                        {
                            Dictionary<decimal, DataRow> areaData = data[area];
                            Dictionary<decimal, DataRow>.KeyCollection ignoreValues = areaData.Keys;
                            // Subtracts from the batch total what
                            // WfATSHolidayDB.GetUsedHolidayLengthByID returns for this ID list and
                            // type.
                            others += WfATSHolidayDB.GetUsedHolidayLengthByID(area, holidayTypeID);
                            foreach (decimal ignore in ignoreValues)
                            {
                                thisArea += ignore;
                                drLimit = areaData[ignore];
                            }
                        }
                        decimal usedRest = new decimal(0);
                        if (drLimit != null)
                        {
                            decimal canCount = Convert.ToDecimal(drLimit["FCanCount"].ToString());
                            decimal addCount = Convert.ToDecimal(drLimit["FAddCount"].ToString());
                            decimal usedCount = Convert.ToDecimal(drLimit["FUsedCount"].ToString());
                            usedRest = canCount + addCount - usedCount;
                            // Remaining = FCanCount + FAddCount − FUsedCount. For example, 10 + 0
                            // − 6 = 4; a batch total of 5 with others 2 needs 3, which passes,
                            // while others 0 needs 5 and fails. The first failing key stops the
                            // loop.
                            if (usedRest < thisArea - others)
                            {
                                strEmpMsg = strEmpMsg + string.Format(HRResource.GetResource("{0}   数据保存失败！原因：所选假期请假额度已用完！", "009004054334"), ATSSubjectInfoDB.GetEmpName(empID)) + "\n";
                                break;
                            }
                        }
                    }
                    // Messages are appended after "OK@", so SaveHolidayBill sees text after the
                    // separator and skips the save.
                    if (strEmpMsg != "")
                    {
                        rtnStr += strEmpMsg;
                    }
                }
            }
            return rtnStr;
        }

        /// <summary>
        /// 说明：0.涉及到的员工是唯一的；1.生成单据是用户提交才生成的；
        /// 2. drHoliday，里面包含申请的信息；
        /// dsLimit，额度信息，如申请的假期类型，剩余额度等,包含假期额度允许范围时间，在此期间，假期额度可以不被累计，
        /// 此情况下从工作流入，批准是有头表，无行表，dsLimit这个信息可能用不到；
        /// dsSubDetail，工作流批准后，如需拆分，要保存的假期明细，如果设置了工作流就跳过请假单；
        /// billID,工作流头表id，如果未设置工作流，传入"""；
        /// userID,登录地址；
        /// status,批准信息，0-新建，3-批准，4-未批准.(-1，如果是批准，但是未设置工作流);
        /// saveOrSubmit,操作请求标识；
        /// 
        /// 所需函数说明
        /// 未确认修改的请假数，与工作流是否启用无关，在考勤参数中启用;
        /// 但确认修改了，则要看工作流是否启用，来确认是自动同步，还是保留未同步的请假数；
        /// 
        /// 1. ChkHolidayBill(DataTable dtHoliday, string saveOrSubmit, int billStatus)函数用于确认所有记录的合法性，并保证了，同时返回错误信息；
        /// 2. SaveHolidayInfo，函数负责更新dsSubDetail（如果批准），删除原有录入的假期详细信息；将未批准的假期额度改变；如果批准，将已使用的假期额度也发生改变；
        /// 线判断是否修改了假期，以前的假期额度恢复，如果合法在判断额度在修改后是否合法，
        /// 如没修改则判断是否发送了变化；
        /// 3.在工作流中，如果修改了请假单，或者与请假类型相关的信息（开始，结束时间，假期类型）；
        /// 则修改部分未确认未确认（或确认未同步）的假期额度。
        /// 
        /// 每完全合法的提交操作，用事物保存数据
        /// </summary>
        /// <param name="list"></param>
        private void SaveHolidayInfo(params object[] list)
        {
            // The params layout is fixed by SaveHolidayBill: 0 table, 1 subject, 2 bill ID text, 3
            // user ID text, 4 status, 5 flag, and optionally 6 process Guid. The casts throw if
            // the layout or types differ. billID and userID must be Guid text.
            DataTable dtDetail = (DataTable)list[0];
            string subject = (string)list[1];
            string billID = (string)list[2];
            string userID = (string)list[3];
            int status = (int)list[4];
            string saveOrSubmit = (string)list[5];
            ATSSubjectInfo atsWfInfo = new ATSSubjectInfo();
            // With a process ID, the bill subject is updated or inserted. Without one, it is only
            // updated when the bill already exists, so a new bill gets no subject row from this
            // method.
            if (list.Length > 6)
            {
                Guid processID = (Guid)list[6];
                // All bill-subject calls in this file pass the same fixed Guid as their fifth
                // argument.
                if (atsWfInfo.IsExistBill(new Guid(billID), new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9")))
                {
                    atsWfInfo.UpdateBillSubject(new Guid(billID), subject, new Guid(userID), System.DateTime.Now, new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9"), processID, status);
                }
                else
                {
                    atsWfInfo.InsertBillSubject(new Guid(billID), subject, new Guid(userID), System.DateTime.Now, new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9"), processID, status);
                }
                
                
            }
            else if (atsWfInfo.IsExistBill(new Guid(billID), new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9")))
            {
                atsWfInfo.UpdateBillSubject(new Guid(billID), subject, new Guid(userID), System.DateTime.Now, new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9"), status);
            }
            // The batch status is set for every call, including one with an empty detail table.
            ATSWfInfoDB.SetBatchBillStatus(new Guid(billID), status);
            // Read once here and passed on: it selects the insert variant in SaveDetailHolidayInfo
            // and the header-to-line link at the end.
            bool noOtherWF = BaseInfo.IsSystemProfileSetTrue("IsATSWFSetting");
            if (dtDetail != null && dtDetail.Rows.Count > 0)//返回有行表
            {
                bool isUpdated = false;
                string empIDs = string.Empty;
                string changeDetail = string.Empty;
                for (int i = 0; i < dtDetail.Rows.Count; i++)
                {
                    /*
                     * 职员假期，判断是不是假期类型设置工作流处理请假明细，还是由请假单处理明细，如果由明细处理，
                     * 则不用考虑假期类型额度。
                     * 如果他是批准的，无论设置不设置工作流，更新请假额度。
                     * 
                     * */
                    changeDetail = dtDetail.Rows[i]["IsChangedDetail"].ToString();
                    // Rows marked "1" are re-split and their details rebuilt. Other rows keep
                    // their saved details and only have their fields and status updated.
                    if (changeDetail == "1")
                    {
                        SaveDetailHolidayInfo(dtDetail.Rows[i], noOtherWF);
                    }
                    else
                    {
                        // A zero leave length falls back to FRefLength, the reference length
                        // SaveDetailHolidayInfo stores on split rows.
                        if (Convert.ToDecimal(dtDetail.Rows[i]["FLeaveLength"]) == 0)
                        {
                            dtDetail.Rows[i]["FLeaveLength"] = dtDetail.Rows[i]["FRefLength"];
                        }

                        WfATSHolidayDB.UpdateHolidayBillInfo(dtDetail.Rows[i]);
                        if (saveOrSubmit == "SubmitATSFlowData" || saveOrSubmit == "ReSubmitATSData")//更新ID
                        {
                            int holidayID = Convert.ToInt32(dtDetail.Rows[i]["FHolidayID"].ToString());
                            // Casts FStatus directly to int, so the column must hold a boxed int
                            // here, not text or another numeric type.
                            WfATSHolidayDB.SetBillStatus(holidayID, new Guid(billID), (int)dtDetail.Rows[i]["FStatus"]);
                        }
                    }

                    // Builds a distinct, comma-terminated list such as "a,b," by plain substring
                    // search on "guid,".
                    string strEmpID = dtDetail.Rows[i]["FEmpID"].ToString() + ",";
                    if (empIDs.IndexOf(strEmpID) == -1)
                    {
                        empIDs += strEmpID;
                    }
                    // Any row with status "2" triggers the recalculation below, whatever the flag.
                    if (dtDetail.Rows[i]["FStatus"].ToString() == "2")
                    {
                        isUpdated = true;
                    }



                }

                //如果是该情况，说明无工作流，判断请假单是否批准，如已批准则扣除假期额度
                if (saveOrSubmit == "SubmitATSFlowData" || saveOrSubmit == "ReSubmitATSData" || isUpdated)
                {
                    //修改假期余额
                    empIDs = empIDs.Remove(empIDs.Length - 1);
                    // empIDs is non-empty here because the table had rows, so dropping the last
                    // character turns "a,b," into "a,b".
                    ReCalcHolidayLimit(empIDs);
                }
                if (noOtherWF)//用来将头表和行表像关联
                {
                    // Runs after all rows are saved, so any rows inserted above are included when
                    // the lines are attached to the bill.
                    WfATSHolidayDB.SetBatchSubBillID(new Guid(billID));
                }
            }
        }

        /// <summary>
        /// Re-splits one request and rewrites its saved details. The row must carry EmpCode and
        /// EmpName columns, because they are read for the error message. FRefLength is always set
        /// from the split, while FLeaveLength is filled only when it is 0.
        /// </summary>
        private void SaveDetailHolidayInfo(DataRow drHoliday, bool noOtherWF)
        {
            DataTable dtDetail = new DataTable();
            DateTime startTime, endTime;
            int holidayID = Convert.ToInt32(drHoliday["FHolidayID"].ToString());

            int holidayTypeID;
            string unit = drHoliday["FUnit"].ToString();
            EmpID = new Guid(drHoliday["FEmpID"].ToString());
            holidayTypeID = Convert.ToInt32(drHoliday["FHolidayTypeID"].ToString());
            startTime = Convert.ToDateTime(drHoliday["FStartTime"].ToString());
            endTime = Convert.ToDateTime(drHoliday["FEndTime"].ToString());
            decimal dlength = new decimal(0);
            // The split result serves both as the length source and as the detail rows inserted at
            // the end.
            dtDetail = WfATSHolidayDB.SplitHolidayDetail(startTime, endTime, EmpID, holidayTypeID);
            if (dtDetail != null && dtDetail.Rows.Count > 0)
            {
                if (unit.ToLower().Trim() == "731858e3-ae70-4f8b-9b87-5203dba8ee65") //单位为天
                {
                    dlength = Convert.ToDecimal(dtDetail.Compute("sum(FDayLength)", "true").ToString());
                } //非天
                else
                {
                    dlength = Convert.ToDecimal(dtDetail.Compute("sum(FLength)", "true").ToString());
                }
                // Rounds away from zero, so 2.345 becomes 2.35, unlike the default half-to-even
                // Math.Round used in CheckHolidayValidity and GetHolidayLength.
                dlength = Math.Round(dlength, 2, MidpointRounding.AwayFromZero);
                drHoliday["FRefLength"] = dlength;
                if (Convert.ToDecimal(drHoliday["FLeaveLength"]) == 0)
                {
                    drHoliday["FLeaveLength"] = dlength;
                }
            }
            else
            {
                // An empty split stops the whole save with an exception carrying employee code,
                // name, times and type name. Inside SaveHolidayInfo this ends the transactional
                // run.
                string strmsg = HRResource.GetResource("失败原因：职员代码为{0}的职员{1}，从{2} 到 {3}的{4}申请不合理！（法定假日或公休日无需请假；或申请时间不是工作时间）", "009004054204");
                object[] mms = { drHoliday["EmpCode"].ToString(), drHoliday["EmpName"].ToString(), startTime.ToString("yyyy-MM-dd HH:mm"), endTime.ToString("yyyy-MM-dd HH:mm"), WfATSHolidayDB.GetHolidayTypeName(holidayTypeID) };
                string mm = string.Format(strmsg, mms) + "\n";
                throw new Exception(mm);
            }
            // A positive ID updates the header row. Otherwise it is inserted and its new ID is
            // taken as GetMaxHolidayID, the largest ID present right after the insert.
            if (holidayID > 0)
            {
                WfATSHolidayDB.UpdateHolidayBillInfo(drHoliday);
            }
            else
            {
                WfATSHolidayDB.InsertHolidayBillInfo(drHoliday, noOtherWF);
                holidayID = WfATSHolidayDB.GetMaxHolidayID();
            }
            // Old details go before the new ones are inserted, so the split rows replace them and
            // do not pile up.
            WfATSHolidayDB.DeleteHolidayDetailByID(holidayID);
            for (int j = 0; j < dtDetail.Rows.Count; j++)
            {
                WfATSHolidayDB.InsertHolidayDetailInfo(dtDetail.Rows[j], holidayID);
            }
        }

        /// <summary>
        /// Runs the system-parameter formula for holiday limits over a window of employees. If no
        /// formula is configured (ID ≤ 0), it does nothing.
        /// </summary>
        public static void ReCalcHolidayLimit(string empIDs)
        {
            FormulaSetting fs = new FormulaSetting();
            int paraID = fs.GetHolidayLimitFormulaAsSysParam();
            if (paraID > 0)
            {
                Dictionary<int, object> paraValue = new Dictionary<int, object>();
                // The window runs from 1 January of the previous year to 31 December of the next
                // year. For example, if the current year is Y, the range is Y−1-01-01 to
                // Y+1-12-31. Parameter 3 is the comma-joined employee list.
                paraValue[1] = DateTime.Parse(DateTime.Now.AddYears(-1).Year.ToString() + "-01-01");
                paraValue[2] = DateTime.Parse(DateTime.Now.AddYears(1).Year.ToString() + "-12-31");
                paraValue[3] = empIDs;
                fs.FormulaCalculate(paraID, fs.ConvertToParameterIDValues(paraID, paraValue));
            }
        }
        #endregion

        /// <summary>
        /// 如果是改变假期类型来算，流程单的返回值将会不合理
        /// </summary>
        /// <param name="billID"></param>
        public static void UpdateHolidayTotalLength(string billID)
        {
            Guid mBillID;
            int sumOpt = 0;
            // billID must be Guid text, or the Guid constructor throws.
            mBillID = new Guid(billID);
            sumOpt = ATSSubjectInfoDB.GetSumOptionByBillID(mBillID);
            // A sum option of 0 leaves the bill's total length untouched.
            if (sumOpt != 0)
            {
                WfATSHolidayDB.UpdateHolidayTotalLengthByBillID(mBillID, sumOpt);
            }
        }
        /// <summary>
        /// Upserts the bill subject, then checks and saves each row separately. Agreed rows are
        /// checked by CheckHolidayValidity against a running per-employee-and-type balance kept in
        /// numbers. Each passing row is saved in its own transaction, so earlier rows stay saved
        /// when later ones fail. Returns "OK@" plus failure messages.
        /// </summary>
        public string InsertHolidayBill(DataTable dtHoliday, string Subject, string BillID, string UserID, Guid processID, int status, int sumOption)
        {
            string rtnStr = "OK@";
            string strEmpMsg = "";
            string chkFlag = "OK";
            Hashtable limitCount = new Hashtable();
            DataTable dsLimit = new DataTable();
            ATSSubjectInfo atsWfInfo = new ATSSubjectInfo();
            _intEmpTimes = 0;
            if (atsWfInfo.IsExistBill(new Guid(BillID), new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9")))
            {
                atsWfInfo.UpdateBillSubject(new Guid(BillID), Subject, new Guid(UserID), System.DateTime.Now, new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9"), processID, status);
            }
            else
            {
                atsWfInfo.InsertBillSubject(new Guid(BillID), Subject, new Guid(UserID), System.DateTime.Now, new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9"), processID, status);
            }
            if (dtHoliday != null && dtHoliday.Rows.Count > 0)
            {
                // Same duplicate count as in ChkHolidayBill: for each employee and type, the
                // number of rows minus one.
                DataRow[] detail = dtHoliday.Select("", "FEmpID,FHolidayTypeID");//先排序，假定员工条数足够小，此处性能足够好
                int j = 0, k = 0;
                for (; j < detail.Length; j++)
                {
                    for (k = j + 1; k < detail.Length; k++)
                    {
                        string strEmpID = detail[j]["FEmpID"].ToString().ToLower();
                        string strNextEmpID = detail[k]["FEmpID"].ToString().ToLower();
                        string strCurHolidayTypeID = detail[j]["FHolidayTypeID"].ToString();
                        string strNextHolidayTypeID = detail[k]["FHolidayTypeID"].ToString();

                        if (strEmpID + strCurHolidayTypeID == strNextEmpID + strNextHolidayTypeID)
                        {
                            if (limitCount.ContainsKey(strEmpID + strCurHolidayTypeID))
                            {
                                limitCount[strEmpID + strCurHolidayTypeID] = Convert.ToInt32(limitCount[strEmpID + strCurHolidayTypeID].ToString()) + 1;
                                break;
                            }
                            limitCount.Add(strEmpID + strCurHolidayTypeID, 1);
                            break;
                        }
                    }
                }
                // Shared across rows so CheckHolidayValidity can carry each employee and type's
                // remaining balance from one row to the next.
                Dictionary<string, decimal> numbers = new Dictionary<string, decimal>();
                List<string> perSingleItems = null;
                DataRow[] perSingleDetails = null;
                Dictionary<System.Guid, List<string>> perSingleStore = new Dictionary<System.Guid, List<string>>();
                for (int i = 0; i < dtHoliday.Rows.Count; i++)
                {
                    chkFlag = "OK";
                    // Only rows whose FIsAgree text is "True" are checked. The rest pass straight
                    // to AddHolidayBill, which then writes only the header and clears the details.
                    if (dtHoliday.Rows[i]["FIsAgree"].ToString() == "True")
                    {
                        Guid empID = new Guid(dtHoliday.Rows[i]["FEmpID"].ToString());
                        DateTime startTime = Convert.ToDateTime(dtHoliday.Rows[i]["FStartTime"].ToString());
                        DateTime endTime = Convert.ToDateTime(dtHoliday.Rows[i]["FEndTime"].ToString());
                        int holidayTypeID = Convert.ToInt32(dtHoliday.Rows[i]["FHolidayTypeID"].ToString());
                        int holidayID = Convert.ToInt32(dtHoliday.Rows[i]["FHolidayID"].ToString());
                        // dsLimit is kept after the loop iteration, and AddHolidayBill reads limit
                        // flags from it only for agreed rows. A non-agreed first row gets the
                        // initial empty table, which AddHolidayBill then never reads.
                        dsLimit = WfATSHolidayDB.GetHolidayLimitInfo(empID, holidayTypeID, startTime.Date);
                        if (dsLimit == null || dsLimit.Rows.Count == 0)
                        {
                            strEmpMsg = strEmpMsg + ATSSubjectInfoDB.GetEmpName(empID) + HRResource.GetResource("   数据保存失败！原因： 该假期类型的额度信息不存在或被禁用！", "009004027571") + "\n";
                            // continue skips AddHolidayBill for this row. chkFlag is reset at the
                            // start of the next row.
                            continue;
                        }
                        #region 同批次工作流去重
                        // Caches, once per employee, the FHolidayIDs of all that employee's rows
                        // in the batch. This list is passed as holidayIDsInBill to the overlap
                        // lookup.
                        if (!perSingleStore.ContainsKey(empID))
                        {
                            perSingleDetails = dtHoliday.Select("FEmpID='" + empID.ToString() + "'");
                            perSingleItems = new List<string>();
                            foreach (DataRow singleRow in perSingleDetails)
                            {
                                perSingleItems.Add(singleRow["FHolidayID"].ToString());
                            }
                            perSingleStore.Add(empID, perSingleItems);
                        }
                        if (limitCount.ContainsKey(dtHoliday.Rows[i]["FEmpID"].ToString() + dtHoliday.Rows[i]["FHolidayTypeID"].ToString())) //判断重复添加
                        {
                            _intEmpTimes = Convert.ToInt32(limitCount[dtHoliday.Rows[i]["FEmpID"].ToString() + dtHoliday.Rows[i]["FHolidayTypeID"].ToString()].ToString());
                        }
                        #endregion
                        // updateLimit and isTypeChange are both false here, so the add-back of a
                        // saved bill's length and the type-change count rule are not used from
                        // this path.
                        chkFlag = CheckHolidayValidity(empID, startTime, endTime, dsLimit.Rows[0], holidayTypeID, holidayID, numbers,false,perSingleStore[empID],false);
                        // Reset so the duplicate count applies only to this row's check.
                        _intEmpTimes = 0;
                    }
                    // Rows not agreed are saved without a check, with dsLimit from the last
                    // agreed row.
                    if (chkFlag == "OK")
                    {
                        // One transaction per row. A row that throws in AddHolidayBill does not
                        // undo rows saved before it.
                        RunInTransaction tran = new RunInTransaction();
                        RunInTransactionWithParamsDelegate runDelegate = new RunInTransactionWithParamsDelegate(AddHolidayBill);
                        tran.Run(runDelegate, dtHoliday.Rows[i], dsLimit);
                        tran.Dispose();
                    }
                    else
                    {
                        strEmpMsg += chkFlag;
                    }
                }
                if (strEmpMsg != "")
                {
                    rtnStr += strEmpMsg;
                }
            }
            return rtnStr;
        }

        /// <summary>
        /// Returns "OK" or one failure message. Order: overlapping bills, limit window, back-fill
        /// rule, request count through GetHolidayLimit, then the running balance. The balance is
        /// read from limits under "empID!typeID" or taken from the limit row, optionally raised by
        /// the saved bill's length, reduced by this request's length, and stored back.
        /// </summary>
        private string CheckHolidayValidity(Guid empID, DateTime startTime, DateTime endTime, DataRow drLimit,
            int holidayTypeID, int holidayID, Dictionary<string, decimal> limits, bool updateLimit, List<string> holidayIDsInBill,bool isTypeChange)
        {
            string rtnStr = "OK";
            decimal lengthOfApproveLeave = new decimal(0);
            string empName = drLimit["FEmpName"].ToString();

            // Any overlapping bill stops here with the attendance or workflow message, chosen by
            // FBillID as in ChkHolidayBill.
            DataTable dtBill = WfATSHolidayDB.IsExistHolidayBill(empID, startTime, endTime, holidayIDsInBill);
            if (dtBill.Rows.Count == 0)//如果没有重复的信息         
            {
                DateTime limitStartDate = Convert.ToDateTime(drLimit["FStartDate"].ToString());
                DateTime limitEndDate = Convert.ToDateTime(drLimit["FEndDate"].ToString());
                int fillAmount = Convert.ToInt32(drLimit["FFillAmount"].ToString());
                DateTime fillTime = DateTime.Now;
                bool isEmpWorkDateSpaned = false;
                // Same window rule as ChkHolidayBill: FEndDate, or FDelayDate when that column is
                // set, bounds both the start and end dates.
                if (drLimit["FDelayDate"] is DBNull)
                {
                    isEmpWorkDateSpaned = limitStartDate <= startTime.Date && limitStartDate <= endTime.Date
                        && limitEndDate >= startTime.Date && limitEndDate >= endTime.Date; //在假期类型的有效期内
                }
                else
                {
                    DateTime limitDelayDate = Convert.ToDateTime(drLimit["FDelayDate"].ToString());
                    isEmpWorkDateSpaned = limitStartDate <= startTime.Date && limitStartDate <= endTime.Date
                        && limitDelayDate >= startTime.Date && limitDelayDate >= endTime.Date; //在假期类型的延长期时间内
                }
                if (!isEmpWorkDateSpaned)
                {
                    return string.Format(HRResource.GetResource("{0}  数据保存失败！原因：所请的假期时间段不在额度规定的时间范围", "009004054335"), empName) + "\n";
                }

                // Same back-fill rule as ChkHolidayBill: fillTime keeps the current time of day,
                // and an unmatched FFillUnit leaves it at the current moment.
                if (drLimit["FIsFillHoliday"].ToString().ToUpper() == "TRUE") //是否允许补休
                {
                    if (drLimit["FFillUnit"].ToString().ToUpper() == "0FA1A98F-5DB8-4719-8BF5-DC0BF9E21099")
                    {
                        fillTime = fillTime.AddYears(-fillAmount);
                    }//补假单位 年
                    if (drLimit["FFillUnit"].ToString().ToUpper() == "FF8E6965-CACC-4E43-9628-CF63526ED5E5")
                    {
                        fillTime = fillTime.AddMonths(-fillAmount);
                    }//补假单位 月
                    if (drLimit["FFillUnit"].ToString().ToUpper() == "EED77F92-F851-4065-8BC6-8111D48BC950")
                    {
                        fillTime = fillTime.AddDays(-fillAmount);
                    }//补假单位 天
                    if (startTime.Date < fillTime)
                    {
                        return string.Format(HRResource.GetResource("{0}   数据保存失败！原因：请假的时间不在允许补假的时间范围之内!", "009004054336"), empName) + "\n";
                    }
                }
                else //不允许补休的情况，判断请假是否在合法的时间范围内
                {
                    if (!ChkDateTime(startTime))
                    {
                        return string.Format(HRResource.GetResource("{0}   数据保存失败！原因：该假期类型不允许补假!", "009004054337"), empName) + "\n";
                    }
                }


                // Enforces the request count and yields "OK@balance". Failure text is returned as
                // this method's result.
                string result = GetHolidayLimit(drLimit, isTypeChange);
                string[] strArr = result.Split('@');
                if (strArr[0] == "OK")
                {
                    // With FIsOver "TRUE" the balance is neither tracked nor checked, so any
                    // length passes once the count check is OK.
                    if (drLimit["FIsOver"].ToString().ToUpper() != "TRUE")
                    {
                        string key = string.Format("{0}!{1}", empID, holidayTypeID);
                        decimal balance;
                        // The first row for a key starts from the limit row's balance. Later rows
                        // continue from the value stored by the previous row.
                        if (limits.ContainsKey(key))
                        {
                            balance = limits[key];
                        }
                        else
                        {
                            balance = Convert.ToDecimal(strArr[1]);
                        }

                        // Reads the holiday type list once per call and decides the unit from
                        // FDateUnit. An unknown type ID is treated as not day-based.
                        DataRow[] dayUnit = GetHolidayTypeInfo().Select("FID = " + holidayTypeID.ToString());
                        bool isUnitOfHolidayTypeDate = dayUnit.Length > 0 && 
                            dayUnit[0]["FDateUnit"].ToString().ToLower() == "731858e3-ae70-4f8b-9b87-5203dba8ee65";
                        bool isUpdate = false;
                        // The record exists if the ID loads a row. This only matters for the
                        // add-back below.
                        DataTable detail = WfATSHolidayDB.Instance.GetEntityData(holidayID.ToString());
                        if (detail != null && detail.Rows.Count > 0)
                        {
                            isUpdate = true;
                        }
                        //如果是更新，先把原单据的请假时长加回余额
                        if (updateLimit)
                        {
                            if(isUpdate)
                            { 
                                // Reloads every field of this instance from the saved bill,
                                // replacing any earlier property values, so IsFullDay,
                                // LeaveLength, StartTime and LeaveDate below describe the stored
                                // request.
                                Initialize(holidayID);
                                decimal approveHoliday = new decimal(0);
                                ATSSubjectInfo atsSub = new ATSSubjectInfo();
                                decimal stand = new decimal(0);

                                if (IsFullDay)
                                {
                                    if (!isUnitOfHolidayTypeDate)
                                    {
                                        DateTime countDate = StartTime.Date;

                                        // Counts whole days up from 0 while i < LeaveLength. For
                                        // example, 2 gives days 0 and 1, and 2.5 gives days 0, 1
                                        // and 2. Each day adds that day's standard hours for the
                                        // employee.
                                        for (int i = 0; (decimal)i < LeaveLength; i++)
                                        {
                                            approveHoliday += atsSub.GetStanderLaber(empID, countDate.AddDays(i));
                                        }
                                    }
                                    else
                                    {
                                        approveHoliday = LeaveLength;
                                    }
                                }
                                else
                                {
                                    // For a part day on a day-based type, the saved hours are
                                    // turned into days using the standard hours of LeaveDate, with
                                    // 8 when that is 0. For example, 4 hours / 8 = 0.5 day.
                                    approveHoliday = LeaveLength;
                                    if (isUnitOfHolidayTypeDate)
                                    {
                                        stand = atsSub.GetStanderLaber(empID, this.LeaveDate);
                                        stand = stand == 0 ? new decimal(8) : stand;
                                        approveHoliday /= stand;
                                    }
                                    
                                }
                                
                                // Half-to-even rounding to 2 places, so 0.125 adds 0.12.
                                balance += Math.Round(approveHoliday, 2);

                            }
                        }

                        // The length in the type's unit (days or hours) is subtracted. For
                        // example, balance 5 with rows of 3 and 3: the first leaves 2, the second
                        // −1 and fails.
                        lengthOfApproveLeave = GetHolidayLength(empID, startTime, endTime, drLimit, isUnitOfHolidayTypeDate);
                        balance -= lengthOfApproveLeave;

                        //每次做完记录减数
                        limits[key] = balance;

                        // The negative balance is already stored, so later rows for the same key
                        // start below zero and fail too.
                        if (balance < 0)
                        {
                            rtnStr = string.Format(HRResource.GetResource("{0}   数据保存失败！原因：所请的假期时间段的时长已超出了可用额度!", "009004054338"), empName) + "\n";
                        }
                    }
                }
                else
                {
                    rtnStr = result;
                }
            }
            else
            {
                if (dtBill.Rows[0]["FBillID"] == DBNull.Value)
                {
                    rtnStr = string.Format(HRResource.GetResource("{0}   数据保存失败！原因：此段时间内考勤系统中已存在请假单!", "009004054339"), empName) + "\n";
                }
                else
                {
                    rtnStr = string.Format(HRResource.GetResource("{0}   数据保存失败！原因：此段时间内工作流中已存在请假单!", "009004054340"), empName) + "\n";
                }
            }
            return rtnStr;
        }

        /// <summary>
        /// Public wrapper over the data-layer split used by SaveDetailHolidayInfo.
        /// </summary>
        public DataTable SplitHolidayDetail(DateTime beginTime, DateTime endTime, Guid empID, int holidayTypeID)
        {
            return WfATSHolidayDB.SplitHolidayDetail(beginTime, endTime, empID, holidayTypeID);
        }

        /// <summary>
        /// Measures a request with the section-split calls that AddHolidayBill uses to build
        /// details: the first day from the start time, the whole days in between, and the last day
        /// up to the end time. Day-based types count detail rows as days, except for a single day,
        /// which is hours over standard hours. Other types sum FLength. The result is rounded to 2
        /// places.
        /// </summary>
        private decimal GetHolidayLength(Guid EmpID, DateTime startTime, DateTime endTime,
            DataRow drLimit, bool isUnitOfHolidayTypeDate)
        {
            decimal rtnLength = new decimal(0);

            DateTime dtStart = startTime.Date;
            DateTime dtEnd = endTime.Date;
            // Only the time of day matters to SplitSectDetail here, so both times are placed on
            // one fixed date. DateTime.MaxValue and MinValue below stand for open ends of a day.
            DateTime startDate = DateTime.Parse("1900-01-10 " + startTime.ToString("HH:mm:ss"));
            DateTime endDate = DateTime.Parse("1900-01-10 " + endTime.ToString("HH:mm:ss"));
            bool isIncludeRest = Convert.ToBoolean(drLimit["FIsIncludeRest"].ToString());
            bool isIncludeLegal = Convert.ToBoolean(drLimit["FIsIncludeLegal"].ToString());
            // The same fixed holiday ID and last argument of 1 are passed to every split call in
            // this method.
            int holidayID = 1000;
            DataTable detail, detail1, detail2;
            ATSSubjectInfo atsWfInfo = new ATSSubjectInfo();
            // A single day uses only the first split row. For example, 4 hours on a day with 8
            // standard hours gives 0.5 for a day-based type and 4 otherwise.
            if (dtStart == dtEnd)//同一天
            {
                detail = atsWfInfo.SplitSectDetail(EmpID, dtStart, startDate, endDate, holidayID, 1);
                if (detail.Rows.Count > 0)
                {
                    if (isUnitOfHolidayTypeDate)
                    {
                        decimal standWork = atsWfInfo.GetStanderLaber(EmpID, Convert.ToDateTime(detail.Rows[0]["FLeaveDate"].ToString()));
                        rtnLength += Convert.ToDecimal(detail.Rows[0]["FLength"].ToString()) / standWork;
                    }
                    else
                    {
                        rtnLength += Convert.ToDecimal(detail.Rows[0]["FLength"].ToString());
                    }
                }
            }

            else
            {
                if (isUnitOfHolidayTypeDate)
                {
                    detail = atsWfInfo.SplitSectDetail(EmpID, dtStart, startDate, DateTime.MaxValue, holidayID, 1);
                    rtnLength += detail.Rows.Count;
                    // The middle range is queried even for a two-day span, where the range's start
                    // date is after its end date.
                    detail1 = atsWfInfo.SplitDetailInfo(EmpID, dtStart.AddDays(1), dtEnd.AddDays(-1), isIncludeLegal, isIncludeRest, holidayID, 1);
                    rtnLength += detail1.Rows.Count;
                    if (dtStart < dtEnd)//如果不是同一天
                    {
                        detail2 = atsWfInfo.SplitSectDetail(EmpID, dtEnd, DateTime.MinValue, endDate, holidayID, 1);
                        rtnLength += detail2.Rows.Count;
                    }
                }
                else
                {
                    detail = atsWfInfo.SplitSectDetail(EmpID, dtStart, startDate, DateTime.MaxValue, holidayID, 1);
                    // Compute returns DBNull on an empty table, so an empty first day adds
                    // nothing.
                    if (detail.Compute("sum(FLength)", "true") != DBNull.Value)
                    {
                        rtnLength += Convert.ToDecimal(detail.Compute("sum(FLength)", "true").ToString());
                    }
                    


                    // The middle query is skipped when the days are consecutive. For example,
                    // Monday to Tuesday has no middle, while Monday to Wednesday queries Tuesday
                    // alone.
                    if (dtEnd.AddDays(-1).Date != dtStart.Date)
                    {
                        detail1 = atsWfInfo.SplitDetailInfo(EmpID, dtStart.AddDays(1), dtEnd.AddDays(-1), isIncludeLegal, isIncludeRest, holidayID, 1);
                        if (detail1.Compute("sum(FLength)", "true") != DBNull.Value)
                        {
                            rtnLength += Convert.ToDecimal(detail1.Compute("sum(FLength)", "true").ToString());
                        }
                    }
                    // True unless the end date is earlier than the start date, which already
                    // differ in this branch.
                    if (dtStart < dtEnd)//如果不是同一天
                    {
                        detail2 = atsWfInfo.SplitSectDetail(EmpID, dtEnd, DateTime.MinValue, endDate, holidayID, 1);
                        if (detail2.Compute("sum(FLength)", "true") != DBNull.Value)
                        {
                            rtnLength += Convert.ToDecimal(detail2.Compute("sum(FLength)", "true").ToString());
                        }
                    }
                }
            }
            // Rounds half to even, so 2.345 gives 2.34.
            return Math.Round(rtnLength, 2);
        }
        private string GetHolidayLimit(DataRow drLimit,bool isTypeChange)
        {
            string rtnStr = "OK";
            decimal rtnCount = new decimal(0);
            if (drLimit != null)
            {
                rtnStr = ChkHolidayLimit(drLimit,isTypeChange);
                if (rtnStr == "OK")
                {
                    decimal canCount = Convert.ToDecimal(drLimit["FCanCount"].ToString());//可休
                    decimal addCount = Convert.ToDecimal(drLimit["FAddCount"].ToString());//累计加
                    decimal usedCount = Convert.ToDecimal(drLimit["FUsedCount"].ToString());//已使用额度

                    rtnCount = canCount + addCount - usedCount;
                    rtnCount = Math.Round(rtnCount, 2);
                    return "OK" + "@" + rtnCount.ToString();
                
                }
            }
            return rtnStr;
        }
        private string ChkHolidayLimit(DataRow drLimit, bool isTypeChange)
        {
            int canTime = Convert.ToInt32(drLimit["FCanTime"].ToString());
            int addTimes = Convert.ToInt32(drLimit["FAddTimes"].ToString());
            int usedTime = Convert.ToInt32(drLimit["FUsedTime"].ToString());
            string empName = drLimit["FEmpName"].ToString();

            // Counts are enforced on every submit, and on resubmit or save only when the caller
            // marks a type change. Any other flag, including null, skips the check.
            if (_flagSaveOrSubmit == "SubmitATSFlowData" || (_flagSaveOrSubmit == "ReSubmitATSData"&&isTypeChange==true)||(_flagSaveOrSubmit=="SaveATSFlowData"&&isTypeChange==true))
            {
                // Fails when no request remains after reserving the batch's other rows. For
                // example, FCanTime 3 + FAddTimes 0 − FUsedTime 1 − 2 other rows = 0, which fails,
                // while with 1 other row it leaves 1 and passes.
                if (canTime + addTimes - usedTime - _intEmpTimes <= 0)
                {
                    return empName + HRResource.GetResource("   数据保存失败！原因：所选假期请假次数已用完！", "009004027568") + "\n";
                }
            }

            return "OK";
        }

        /// <summary>
        /// Compares date parts only, by round-tripping both values through short-date text. Today
        /// or later gives true. For example, yesterday is −1 day and gives false.
        /// </summary>
        private bool ChkDateTime(DateTime holidayDate)
        {
            TimeSpan days = Convert.ToDateTime(holidayDate.ToShortDateString()) - Convert.ToDateTime(DateTime.Now.ToShortDateString());
            return days.TotalDays >= 0;
        }

        #region 内部方法

        /// <summary>
        /// 添加一个假期单，并生成拆分明细
        /// </summary>
        /// <param name="list"></param>
        private void AddHolidayBill(params object[] list)
        {
            // list[0] is the request row and list[1] the limit table from InsertHolidayBill. The
            // header row is saved first and its old details removed. Only agreed rows then get new
            // split details and a length update. A missing split throws.
            DataRow dtDetail = (DataRow)list[0];
            DataTable unit = (DataTable)list[1];
            DataTable detail = new DataTable();
            DataTable detail1 = new DataTable();
            DataTable detail2 = new DataTable();
            Guid empID;
            DateTime dtStart;
            DateTime dtEnd;
            DateTime startDate;
            DateTime endDate;
            bool isIncludeRest;
            bool isIncludeLegal;
            int holidayID = Convert.ToInt32(dtDetail["FHolidayID"].ToString());
            // A positive ID updates the row. Otherwise it is inserted and the new ID is read back
            // as the largest ID present.
            if (holidayID > 0)
            {
                Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.UpdateHolidayBillInfo(dtDetail);
            }
            else
            {
                Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.InsertHolidayBillInfo(dtDetail);
                holidayID = Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.GetMaxHolidayID();
            }
            // Clears details for every row, agreed or not, so a row saved without agreement ends
            // with no details.
            WfATSHolidayDB.DeleteHolidayDetailByID(holidayID);

            ATSSubjectInfo atsWfInfo = new ATSSubjectInfo();
            // Compared with the text "True", so only a value whose ToString gives exactly that
            // counts as agreed.
            if (dtDetail["FIsAgree"].ToString() == "True")
            {
                empID = new Guid(dtDetail["FEmpID"].ToString());
                DateTime startTime = Convert.ToDateTime(dtDetail["FStartTime"].ToString());
                dtStart = startTime.Date;
                DateTime endTime = Convert.ToDateTime(dtDetail["FEndTime"].ToString());
                dtEnd = endTime.Date;
                // Times are placed on one fixed date so the section split compares only time of
                // day, as in GetHolidayLength.
                startDate = DateTime.Parse("1900-01-10 " + Convert.ToDateTime(dtDetail["FStartTime"]).ToString("HH:mm:ss"));
                endDate = DateTime.Parse("1900-01-10 " + Convert.ToDateTime(dtDetail["FEndTime"]).ToString("HH:mm:ss"));
                // Rows[0] of the limit table must exist here. InsertHolidayBill only reaches this
                // branch for agreed rows, after a non-empty limit lookup.
                isIncludeRest = Convert.ToBoolean(unit.Rows[0]["FIsIncludeRest"].ToString());
                isIncludeLegal = Convert.ToBoolean(unit.Rows[0]["FIsIncludeLegal"].ToString());
                if (dtStart == dtEnd)//同一天
                {
                    // For a single day, only the first split row is stored as the detail.
                    detail = atsWfInfo.SplitSectDetail(empID, dtStart, startDate, endDate, holidayID, 1);
                    if (detail.Rows.Count > 0)
                    {
                        Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.InsertHolidayDetailInfo(detail.Rows[0], holidayID);
                    }
                }
                else
                {
                    // First day from the start time onward, then the whole days between, then the
                    // last day up to the end time. Only the first row of each end-day split is
                    // stored.
                    detail = atsWfInfo.SplitSectDetail(empID, dtStart, startDate, DateTime.MaxValue, holidayID, 1);
                    if (detail != null && detail.Rows.Count > 0)
                    {
                        Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.InsertHolidayDetailInfo(detail.Rows[0], holidayID);
                    }
                    detail1 = atsWfInfo.SplitDetailInfo(empID, dtStart.AddDays(1), dtEnd.AddDays(-1), isIncludeLegal, isIncludeRest, holidayID, 1);
                    for (int i = 0; i < detail1.Rows.Count; i++)
                    {
                        Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.InsertHolidayDetailInfo(detail1.Rows[i], holidayID);
                    }
                    if (dtStart < dtEnd)//如果不是同一天
                    {
                        detail2 = atsWfInfo.SplitSectDetail(empID, dtEnd, DateTime.MinValue, endDate, holidayID, 1);
                        if (detail2.Rows.Count > 0)
                        {
                            Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.InsertHolidayDetailInfo(detail2.Rows[0], holidayID);
                        }
                    }
                }

                //计算假期 

                if (dtDetail["FUnit"].ToString().ToLower().Trim() == "731858e3-ae70-4f8b-9b87-5203dba8ee65"
                    && dtStart != dtEnd) //单位为天
                {
                    // For a day unit across several days, only the first day's split is required
                    // before length mode 1 is applied. The other modes' inputs are not checked
                    // here.
                    if (detail != null && detail.Rows.Count > 0)
                    {
                        Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.UpdateHolidayLengthByID(holidayID, 1);
                    }
                    else
                    {
                        string errmsg = ATSSubjectInfoDB.GetEmpName(empID) + HRResource.GetResource("   该请假时段内没有拆分明细记录！", "009004027578") + "\n";
                        throw new Exception(errmsg);
                    }
                }
                else if (detail != null && detail.Rows.Count > 0 || (detail1 != null && detail1.Rows.Count > 0 || detail2 != null && detail2.Rows.Count > 0))
                {
                    // Length mode 2 applies when any of the three splits produced rows.
                    Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSHolidayDB.UpdateHolidayLengthByID(holidayID, 2);
                }
                else
                {
                    // No split rows at all stops the row with an exception naming the employee.
                    // InsertHolidayBill's per-row transaction receives it.
                    string errmsg = ATSSubjectInfoDB.GetEmpName(empID) + HRResource.GetResource("   该请假时段内没有拆分明细记录！", "009004027578") + "\n";
                    throw new Exception(errmsg);
                }
                
            }
        }
        //以下未使用
        private void SetValue(DataRow drRow)
        {
            // Copies a row into the properties by parsing its text. Every Guid, date and number
            // column read here must hold text the parser accepts, because new Guid and Convert
            // throw on empty or malformed text. IsContinue and ContinueTime are set to false and 0
            // instead of being read.
            this.EmpID = new Guid(drRow["FEmpID"].ToString());
            this.BillID = new Guid(drRow["FBillID"].ToString());
            this.HolidayTypeID = Convert.ToInt32(drRow["FHolidayTypeID"].ToString());
            this.SheetNo = drRow["FSheetNo"].ToString();
            this.LeaveDate = Convert.ToDateTime(drRow["FLeaveDate"].ToString());
            this.StartTime = Convert.ToDateTime(drRow["FStartTime"].ToString());
            this.EndTime = Convert.ToDateTime(drRow["FEndTime"].ToString());
            this.LeaveLength = Convert.ToDecimal(drRow["FLeaveLength"].ToString());
            this.Unit = new Guid(drRow["FUnit"].ToString());
            this.LeaveReason = new Guid(drRow["FLeaveReason"].ToString());
            this.IsContinue = false;
            this.ContinueTime = Convert.ToDecimal(0.00);
            this.SubmitDate = Convert.ToDateTime(drRow["FSubmitDate"].ToString());
            this.Status = Convert.ToInt32(drRow["FStatus"].ToString());
            this.IsAgree = (drRow["FIsAgree"].ToString() == "True" ? true : false);
            this.CheckUser = new Guid(drRow["FCheckUser"].ToString());
            // AgreeUser is assigned twice in one chained assignment. The result is the same as one
            // assignment.
            this.AgreeUser = this.AgreeUser = drRow["FAgreeUser"].ToString();
            this.CheckTime = Convert.ToDateTime(drRow["FCheckTime"].ToString());
            this.Remark = drRow["FRemark"].ToString();
            this.Operator = new Guid(drRow["FOperator"].ToString());
            this.OperatorIP = drRow["FOperatorIP"].ToString();
            this.OperatorHost = drRow["FOperatorHost"].ToString();
            this.OperateTime = Convert.ToDateTime(drRow["FOperateTime"].ToString());
		

        }

        #endregion
    }
}
