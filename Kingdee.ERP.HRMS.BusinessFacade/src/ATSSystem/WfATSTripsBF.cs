/*
 * Maps one trip record between a DataRow and typed properties, and also validates and saves
 * workflow trip bills made of many trip rows. The constructors load fields from a row, either
 * fetched by trip ID or passed in. Save, SaveWithTrans and Delete write back through CopyTo and
 * WfATSTripsDB. SaveTripBill first runs ChkTripBill, which looks for overlaps inside the bill and
 * then for conflicts with stored records through CheckTripExist. Only if that passes does it run
 * SaveTripBillInfo in a transaction, which writes the bill header, the bill status and each trip
 * row, re-splitting changed rows into daily details through SplitTripDetail. ChkTripBill
 * overwrites the EmpID, StartTime and EndTime properties, and CheckTripExist overwrites FEmpName,
 * so after a bill check those fields hold the last row examined.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.ERP.HRMS.Entity.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HRSystem;
using Kingdee.ERP.HRMS.DataAccess.HRSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
	/// <summary>
	/// An instance either mirrors one stored trip row (built from a trip ID or a DataRow) or starts
	/// empty for a new record; the bill methods further down reuse the same instance as scratch
	/// state while checking and saving a whole bill.
	/// </summary>
	public class WfATSTripsBF
	{
		/// <summary>
		/// Row the instance was loaded from; DoUpdate writes the edited values back into it and
		/// saves its owning table, so it is set for every instance not built by the parameterless
		/// constructor.
		/// </summary>
		DataRow _valueCache;
		/// <summary>
		/// True only after the parameterless constructor; Save and SaveWithTrans read it to choose
		/// insert over update.
		/// </summary>
		bool _isNullInstance;
		#region "Instance Fields"
		private string _operatorIP;
		private Guid _empID;
		private Guid _billID;
		private Guid _unit;
		private Guid _reason;
		private Guid _checkUser;
		private Guid _operator;
		private string _sheetNo;
		private string _startAddress;
		private string _endAddress;
		private string _agreeUser;
		private string _remark;
		private string _operatorHost;
		private int _tripID;
		private int _status;
		private decimal _tripLength;
		private DateTime _tripDate;
		private DateTime _startTime;
		private DateTime _endTime;
		private DateTime _checkDate;
		private DateTime _operateTime;
		private bool _isFullDay;
		private bool _isHarfDay;
		private bool _isIncludeRest;
		private bool _isIncludeLegal;
		private bool _isAgree;
		#endregion
        /// <summary>
        /// Employee name from the most recent CheckTripExist call; overwritten on each call and
        /// used only to build that call's conflict message.
        /// </summary>
        string FEmpName = "";
		public WfATSTripsBF()
		{
			_isNullInstance = true;
		}
		
		public WfATSTripsBF(int tripID)
		{
			_isNullInstance = false;
			Initialize(tripID);
		}

		/// <summary>
		/// Keeps the caller's row itself as the cache, so a later update writes into that row and
		/// saves the table it belongs to.
		/// </summary>
		public WfATSTripsBF(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// Fetches entity rows by the ID rendered as text and keeps the first; an ID with no stored
		/// row throws ArgumentNullException instead of leaving a blank instance.
		/// </summary>
		private void Initialize(int tripID)
		{
			DataTable dt = WfATSTripsDB.Instance.GetEntityData(tripID.ToString());
			if (dt.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// Reads every column through DbUtils conversions; these column names must stay in step
		/// with CopyTo, or an update would drop or misplace a value.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_operatorIP = DbUtils.GetStringValue(row["FOperatorIP"]);
			_empID = DbUtils.GetGuidValue(row["FEmpID"]);
			_billID = DbUtils.GetGuidValue(row["FBillID"]);
			_unit = DbUtils.GetGuidValue(row["FUnit"]);
			_reason = DbUtils.GetGuidValue(row["FReason"]);
			_checkUser = DbUtils.GetGuidValue(row["FCheckUser"]);
			_operator = DbUtils.GetGuidValue(row["FOperator"]);
			_sheetNo = DbUtils.GetStringValue(row["FSheetNo"]);
			_startAddress = DbUtils.GetStringValue(row["FStartAddress"]);
			_endAddress = DbUtils.GetStringValue(row["FEndAddress"]);
			_agreeUser = DbUtils.GetStringValue(row["FAgreeUser"]);
			_remark = DbUtils.GetStringValue(row["FRemark"]);
			_operatorHost = DbUtils.GetStringValue(row["FOperatorHost"]);
			_tripID = DbUtils.GetInt32Value(row["FTripID"]);
			_status = DbUtils.GetInt32Value(row["FStatus"]);
			_tripLength = DbUtils.GetDecimalValue(row["FTripLength"]);
			_tripDate = DbUtils.GetDateTimeValue(row["FTripDate"]);
			_startTime = DbUtils.GetDateTimeValue(row["FStartTime"]);
			_endTime = DbUtils.GetDateTimeValue(row["FEndTime"]);
			_checkDate = DbUtils.GetDateTimeValue(row["FCheckDate"]);
			_operateTime = DbUtils.GetDateTimeValue(row["FOperateTime"]);
			_isFullDay = DbUtils.GetBooleanValue(row["FIsFullDay"]);
			_isHarfDay = DbUtils.GetBooleanValue(row["FIsHarfDay"]);
			_isIncludeRest = DbUtils.GetBooleanValue(row["FIsIncludeRest"]);
			_isIncludeLegal = DbUtils.GetBooleanValue(row["FIsIncludeLegal"]);
			_isAgree = DbUtils.GetBooleanValue(row["FIsAgree"]);
		}
		#region "Instance Properties"
		public string OperatorIP
		{
			get { return _operatorIP; }
			set { _operatorIP = value; }
		}
		
		public Guid EmpID
		{
			get { return _empID; }
			set { _empID = value; }
		}
		
		public Guid BillID
		{
			get { return _billID; }
			set { _billID = value; }
		}
		
		public Guid Unit
		{
			get { return _unit; }
			set { _unit = value; }
		}
		
		public Guid Reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		
		public Guid CheckUser
		{
			get { return _checkUser; }
			set { _checkUser = value; }
		}
		
		public Guid Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}
		
		public string SheetNo
		{
			get { return _sheetNo; }
			set { _sheetNo = value; }
		}
		
		public string StartAddress
		{
			get { return _startAddress; }
			set { _startAddress = value; }
		}
		
		public string EndAddress
		{
			get { return _endAddress; }
			set { _endAddress = value; }
		}
		
		public string AgreeUser
		{
			get { return _agreeUser; }
			set { _agreeUser = value; }
		}
		
		public string Remark
		{
			get { return _remark; }
			set { _remark = value; }
		}
		
		public string OperatorHost
		{
			get { return _operatorHost; }
			set { _operatorHost = value; }
		}
		
		public int TripID
		{
			get { return _tripID; }
			set { _tripID = value; }
		}
		
		public int Status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		public decimal TripLength
		{
			get { return _tripLength; }
			set { _tripLength = value; }
		}
		
		public DateTime TripDate
		{
			get { return _tripDate; }
			set { _tripDate = value; }
		}
		
		public DateTime StartTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
		
		public DateTime EndTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		
		public DateTime CheckDate
		{
			get { return _checkDate; }
			set { _checkDate = value; }
		}
		
		public DateTime OperateTime
		{
			get { return _operateTime; }
			set { _operateTime = value; }
		}
		
		public bool IsFullDay
		{
			get { return _isFullDay; }
			set { _isFullDay = value; }
		}
		
		public bool IsHarfDay
		{
			get { return _isHarfDay; }
			set { _isHarfDay = value; }
		}
		
		public bool IsIncludeRest
		{
			get { return _isIncludeRest; }
			set { _isIncludeRest = value; }
		}
		
		public bool IsIncludeLegal
		{
			get { return _isIncludeLegal; }
			set { _isIncludeLegal = value; }
		}
		
		public bool IsAgree
		{
			get { return _isAgree; }
			set { _isAgree = value; }
		}
		
		/// <summary>
		/// Static: an empty table with the trip table's schema, the same source DoInsert uses to
		/// build a new row.
		/// </summary>
		public static DataTable EmptyTable
		{
			get { return WfATSTripsDB.Instance.EmptyTable; }
		}
		#endregion
		
		#region "Instance Methods"
		/// <summary>
		/// Chooses insert or update from _isNullInstance and runs it without a transaction;
		/// SaveWithTrans wraps the same choice in one.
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
		/// Same choice as Save, but the chosen private method is passed as a delegate to
		/// RunInTransaction.Run, and the transaction object is disposed after Run returns.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate tmpTransDelegate;
			if (_isNullInstance)
			{
				tmpTransDelegate = new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				tmpTransDelegate = new RunInTransactionDelegate(DoUpdate);
			}
			trans.Run(tmpTransDelegate);
			trans.Dispose();
		}
		
		/// <summary>
		/// Deletes by the current TripID property, so changing TripID before this call targets a
		/// different stored row.
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate tmpTransDelegate = new RunInTransactionDelegate(DoDelete);
			trans.Run(tmpTransDelegate);
			trans.Dispose();
		}
		#endregion
		#region "Static Methods"
		/// <summary>
		/// Thin pass-throughs to the data layer's existence check, for one field or for parallel
		/// arrays of field names and values.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return WfATSTripsDB.Instance.Exist(fieldName, fieldValue);
		}
		
		
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return WfATSTripsDB.Instance.Exist(fieldNames, fieldValues);
		}

		/// <summary>
		/// Returns the data layer's trip table for the sub-bill ID unchanged.
		/// </summary>
		public static DataTable GetTriptInfo(Guid subBillId)
		{
			return WfATSTripsDB.Instance.GetTriptInfo(subBillId);
		}
		#endregion
		
		#region "Private Methods"
		/// <summary>
		/// Builds a fresh row from the data layer's empty table, fills it from the properties and
		/// saves that one-row table.
		/// </summary>
		private void DoInsert()
		{
			DataTable table = WfATSTripsDB.Instance.EmptyTable;
			DataRow newRow = table.NewRow();
			CopyTo(newRow);
			table.Rows.Add(newRow);
			WfATSTripsDB.Instance.Save(table);
		}
		
		/// <summary>
		/// Writes the properties into the cached row, then hands its whole owning table to Save;
		/// with no cached row CopyTo throws ArgumentNullException.
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			WfATSTripsDB.Instance.Save(_valueCache.Table);
		}
		
		private void DoDelete()
		{
			WfATSTripsDB.Instance.Delete(TripID.ToString());
		}
		
		/// <summary>
		/// Inverse of Initialize(DataRow): each property passes through DbUtils.GetNullValue before
		/// it is stored, so that helper decides how empty values become database nulls.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}
			row["FOperatorIP"] = DbUtils.GetNullValue(OperatorIP);
			row["FEmpID"] = DbUtils.GetNullValue(EmpID);
			row["FBillID"] = DbUtils.GetNullValue(BillID);
			row["FUnit"] = DbUtils.GetNullValue(Unit);
			row["FReason"] = DbUtils.GetNullValue(Reason);
			row["FCheckUser"] = DbUtils.GetNullValue(CheckUser);
			row["FOperator"] = DbUtils.GetNullValue(Operator);
			row["FSheetNo"] = DbUtils.GetNullValue(SheetNo);
			row["FStartAddress"] = DbUtils.GetNullValue(StartAddress);
			row["FEndAddress"] = DbUtils.GetNullValue(EndAddress);
			row["FAgreeUser"] = DbUtils.GetNullValue(AgreeUser);
			row["FRemark"] = DbUtils.GetNullValue(Remark);
			row["FOperatorHost"] = DbUtils.GetNullValue(OperatorHost);
			row["FTripID"] = DbUtils.GetNullValue(TripID);
			row["FStatus"] = DbUtils.GetNullValue(Status);
			row["FTripLength"] = DbUtils.GetNullValue(TripLength);
			row["FTripDate"] = DbUtils.GetNullValue(TripDate);
			row["FStartTime"] = DbUtils.GetNullValue(StartTime);
			row["FEndTime"] = DbUtils.GetNullValue(EndTime);
			row["FCheckDate"] = DbUtils.GetNullValue(CheckDate);
			row["FOperateTime"] = DbUtils.GetNullValue(OperateTime);
			row["FIsFullDay"] = DbUtils.GetNullValue(IsFullDay);
			row["FIsHarfDay"] = DbUtils.GetNullValue(IsHarfDay);
			row["FIsIncludeRest"] = DbUtils.GetNullValue(IsIncludeRest);
			row["FIsIncludeLegal"] = DbUtils.GetNullValue(IsIncludeLegal);
			row["FIsAgree"] = DbUtils.GetNullValue(IsAgree);
		}
		#endregion
		
        /// <summary>
        /// 功能描述：更改出差申请单的单据状态
        ///</summary>
        public void SetBillStatus(int infoID, Guid BillID, int sheetStatus)
        {
            // Instance wrapper over the static data-layer call; it uses no instance state.
            WfATSTripsDB.SetBillStatus(infoID, BillID, sheetStatus);
        }

        #region 针对单据插入出差数据

        /// <summary>
        /// 功能描述：检查单据每行明细中的数据，检查是否符合业务规范，检查是否重复导入工作流中
        ///</summary>
        ///<param name="dtTrip">存储模型数据</param>
        ///<param name="submitMethod">工作流通过单据提交方法名</param>
        ///<param name="billStatus">单据对应的状态</param>
        private string ChkTripBill(DataTable dtTrip, string submitMethod, int billStatus)
        {
            // Result format: a fixed prefix, then '@', then any failure text. SaveTripBill treats
            // an empty part after '@' as success; for example "OK@" splits into "OK" and "" and
            // lets the save go ahead.
            string msg = "OK@";
            string myMsg = "";
            // Holds the latest CheckTripExist result, which is exactly "OK" when the employee has
            // no stored conflict.
            string totalMsg = "OK";

            #region 提交过程中检查

            // Checks run only for submit or resubmit, or for a save whose bill status is 1. Any
            // other submitMethod or status skips every check and returns "OK@", which callers read as
            // passed.
            if (submitMethod == "SubmitATSFlowData"
                || submitMethod == "ReSubmitATSData"
                || (submitMethod == "SaveATSFlowData" && billStatus == 1))
            {
                // A null or empty table skips all checks and passes, so a bill without trip rows
                // can still be saved.
                if (dtTrip != null && dtTrip.Rows.Count > 0)
                {
                    ATSSubjectInfo atsSubject = new ATSSubjectInfo();

                    #region 检查时间交叉

                    // Sorted by employee, then start and end time; each row is then compared with
                    // every later row in this sorted array.
                    DataRow[] drs = dtTrip.Select("", "FEmpID,FStartTime,FEndTime");

                    int i = 0;
                    System.Guid temp = System.Guid.Empty;
                    System.Guid tempTwo = System.Guid.Empty;
                    System.DateTime tempStartTime = System.DateTime.MinValue;
                    System.DateTime tempEndTime = System.DateTime.MinValue;
                    System.DateTime tempThreeStartTime = System.DateTime.MinValue;
                    System.DateTime tempThreeEndTime = System.DateTime.MinValue;



                    //检查时间交叉
                    for (i = 0; i < drs.Length; i++)
                    {
                        // Direct casts: a row whose FEmpID, FStartTime or FEndTime is DBNull or of
                        // another type throws InvalidCastException here instead of failing the
                        // check with a message.
                        temp = (System.Guid)(drs[i]["FEmpID"]);
                        tempStartTime = ((System.DateTime)drs[i]["FStartTime"]);
                        tempEndTime = ((System.DateTime)drs[i]["FEndTime"]);
                        for (int j = i + 1; j < drs.Length; j++)
                        {
                            tempTwo = ((System.Guid)drs[j]["FEmpID"]);
                            tempThreeStartTime = ((System.DateTime)drs[j]["FStartTime"]);
                            tempThreeEndTime = ((System.DateTime)drs[j]["FEndTime"]);


                            // Strict overlap test for the same employee. For A 09:00-12:00 and B
                            // 11:00-14:00, 11:00 < 12:00 and 14:00 > 09:00, so they conflict. For
                            // B 12:00-14:00 the test 12:00 < 12:00 fails, so back-to-back trips
                            // pass.
                            if (temp == tempTwo
                                && tempThreeStartTime < tempEndTime
                                && tempThreeEndTime > tempStartTime)
                            {

                                string msgResource = HRResource.GetResource("   在{0}-{1}时间段内界面中存在时间交叉的单据。", "009004027577");
                                msgResource = string.Format(msgResource, tempStartTime.ToString("yyyy-MM-dd")
                                                                          , tempEndTime.ToString("yyyy-MM-dd"));
                                msg += ATSSubjectInfoDB.GetEmpName(temp) + msgResource + "\n";
                                // Returns at the first overlapping pair, showing only dates, so
                                // one message reports one pair even when more exist.
                                return msg;
                            }
                        }
                    }
                    #endregion
                    List<string> tripIDsInBill = null;
                    DataRow[] drTemp = null;
                    Dictionary<Guid, List<string>> dicTripIDInfos = new Dictionary<Guid, List<string>>();
                    // Second pass in table order, reached only when no in-bill overlap was found:
                    // each row is checked against records already stored.
                    for (int ib = 0; ib < dtTrip.Rows.Count; ib++)
                    {
                        // These assign the instance's EmpID, StartTime and EndTime properties
                        // rather than locals, so they keep the last checked row's values
                        // afterwards.
                        EmpID = new Guid(dtTrip.Rows[ib]["FEmpID"].ToString());
                        StartTime
                            = Convert.ToDateTime(dtTrip.Rows[ib]["FStartTime"].ToString());
                        EndTime
                            = Convert.ToDateTime(dtTrip.Rows[ib]["FEndTime"].ToString());
                        int tripID
                            = Convert.ToInt32(dtTrip.Rows[ib]["FTripID"].ToString());
                        
                        #region 单据中的出差单合法性检查，仅保存的状态，会出现单据上遗留出差明细ID的情况
                        // Builds the list of this employee's FTripID values in the bill only once,
                        // at the employee's first row, and reuses it for that employee's later
                        // rows.
                        if (!dicTripIDInfos.ContainsKey(EmpID))
                        {
                            drTemp = dtTrip.Select(string.Format("FEmpID='{0}'", EmpID));
                            tripIDsInBill = new List<string>();
                            foreach (DataRow dr in drTemp)
                            {
                                tripIDsInBill.Add(dr["FTripID"].ToString());
                            }
                            dicTripIDInfos.Add(EmpID, tripIDsInBill);
                        }
                        #endregion
                        #region 检查时间是否和原来在工作流中的记录是不是发生冲突
                        // Stops at the first row with a stored conflict, so at most one such
                        // message is appended.
                        totalMsg = CheckTripExist(EmpID, StartTime, EndTime, dicTripIDInfos[EmpID]);
                        if (totalMsg != "OK")
                        {
                            myMsg += totalMsg;
                            break;
                        }
                        #endregion
                    }
                    // Appending after "OK@" makes the part after '@' non-empty, which blocks the
                    // save in SaveTripBill.
                    if (myMsg != "") { msg += myMsg; } //没通过详细的合法性检查,返回详细信息
                }//尤其的情况：如果保存时，也允许出差主信息及出差明细为空则不检查
            }
            #endregion
            return msg;
        }

        /// <summary>
        /// 功能描述：保存出差审批单
        ///</summary>
        ///<param name="dtTrip">存储出差数据</param>
        ///<param name="subject">单据标题</param>
        ///<param name="billID">单据ID</param>
        ///<param name="userID">当前操作人</param>
        ///<param name="status">单据状态</param>
        ///<param name="flag">工作流通过单据提交方法名</param>
        public string SaveTripBill(DataTable dtTrip, string subject, string billID, string userID, int status,string flag)
        {
            // Checks first; the transaction starts only when nothing follows '@', and the check
            // text is returned either way so the caller can show it.
            string resMsg = ChkTripBill(dtTrip, flag, status);
            if (resMsg.Split('@')[1].Length <= 0)
            {
                RunInTransaction trans = new RunInTransaction();
                RunInTransactionWithParamsDelegate transDelegate = new RunInTransactionWithParamsDelegate(SaveTripBillInfo);
                // Six arguments: with no process ID, SaveTripBillInfo only updates a bill header
                // that already exists.
                trans.Run(transDelegate, dtTrip, subject, billID, userID, status, flag);
                trans.Dispose();
            }
            return resMsg;
        }

        /// <summary>
        /// 功能描述：保存出差审批单
        ///</summary>
        ///<param name="dtTrip">存储出差数据</param>
        ///<param name="subject">单据标题</param>
        ///<param name="billID">单据ID</param>
        ///<param name="userID">当前操作人</param>
        ///<param name="status">单据状态</param>
        ///<param name="flag">工作流通过单据提交方法名</param>
        public string SaveTripBill(DataTable dtTrip, string subject, string billID, string userID,Guid processID, int status, string flag)
        {
            string resMsg = ChkTripBill(dtTrip, flag, status);
            if (resMsg.Split('@')[1].Length <= 0)
            {
                RunInTransaction trans = new RunInTransaction();
                RunInTransactionWithParamsDelegate transDelegate = new RunInTransactionWithParamsDelegate(SaveTripBillInfo);
                // The extra processID travels as a seventh argument, which lets SaveTripBillInfo
                // insert the bill header when it does not exist yet.
                trans.Run(transDelegate, dtTrip, subject, billID, userID, status, flag,processID);
                trans.Dispose();
            }
            return resMsg;
        }
        
        /// <summary>
        /// 功能描述：入库保存出差明细数据
        ///</summary>
        ///<param name="dtTrip">存储出差数据</param>
        ///<param name="subject">单据标题</param>
        ///<param name="billID">单据ID</param>
        ///<param name="userID">当前操作人</param>
        ///<param name="status">单据状态</param>
        ///<param name="submitMethod">工作流通过单据提交方法名</param>
        private void SaveTripBillInfo(params object[] list)
        {
            // Arguments arrive by position in the order SaveTripBill passes them; list[4] must be
            // a boxed int and list[6], when present, a Guid, or the casts throw.
            DataTable dtTrip = (DataTable)list[0]; string subject = (string)(list[1]);
            string billID = (string)list[2]; string userID = (string)list[3];
            int status = (int)list[4]; string submitMethod = (string)(list[5]);
            string isChangedDetail = string.Empty; 
            ATSSubjectInfo atssubject = new ATSSubjectInfo();
            #region 保存至出差单头信息
            // The argument count tells the two overloads apart: with a process ID the header is
            // updated or inserted, without one it is only updated if it already exists. The same
            // Guid constant appears in all four header calls, so changing it means changing every
            // occurrence.
            if (list.Length > 6)
            {
                var processID = (Guid)list[6];
                if (atssubject.IsExistBill(new Guid(billID), new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D")))
                {
                    atssubject.UpdateBillSubject(new Guid(billID), subject, new Guid(userID), System.DateTime.Now, new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D"), processID, status);
                }
                else
                {
                    atssubject.InsertBillSubject(new Guid(billID), subject, new Guid(userID), System.DateTime.Now, new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D"), processID, status);
                }
            }
            else
            {
                if (atssubject.IsExistBill(new Guid(billID), new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D")))
                {
                    atssubject.UpdateBillSubject(new Guid(billID), subject, new Guid(userID), System.DateTime.Now, new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D"), status);
                }
            }
            #endregion

            // Runs after the header step and before any row is handled, with the single status
            // passed in for the whole bill.
            ATSWfInfoDB.SetBatchBillStatus(new Guid(billID), status);

            // Read once before the loop; it is handed to each changed row's insert and decides
            // whether the batch sub-bill step runs after the loop.
            bool noOtherWF = BaseInfo.IsSystemProfileSetTrue("IsATSWFSetting");//检查系统是否还有其他工作流系统
            if (dtTrip != null && dtTrip.Rows.Count > 0)
            {
                #region 保存至出差备份数据中
                for (int i = 0; i < dtTrip.Rows.Count; i++)
                {
                    // Rows flagged "1" are re-split into daily details; any other value, including
                    // an empty one, takes the lighter path that only updates the stored row.
                    isChangedDetail = dtTrip.Rows[i]["IsChangedDetail"].ToString();
                    if (isChangedDetail == "1")//有明细改变过
                    {
                        SaveDeatilBillInfo(dtTrip.Rows[i], noOtherWF);
                    }
                    else//没有明细改变过
                    {
                        //state存储的是流程前状态，subState存储的是状态的变化
                        //status==state&&subState==0时，表示审批人既没有通过也没有退回
                        //status==state&&subState==2时，表示审批人审批时数据没有改变
                        //status!==state&&subState==0时，表示申请人保存或提交
                        //status!==state&&subState==1时，表示审批人通过审批
                        //status!==state&&subState==2时，表示审批人审批时数据发生改变
                        if (Convert.ToDecimal(dtTrip.Rows[i]["FTripLength"]) == 0)
                        {
                            dtTrip.Rows[i]["FTripLength"] = dtTrip.Rows[i]["FRefLength"];
                        }
                        WfATSTripsDB.UpdateTripBillInfo(dtTrip.Rows[i]);
                        // Per-row status is written only on submit or resubmit; the (int) unboxing
                        // requires FStatus to hold an Int32.
                        if (submitMethod == "SubmitATSFlowData"
                            || submitMethod == "ReSubmitATSData")
                        {
                            int tripID = Convert.ToInt32(dtTrip.Rows[i]["FTripID"].ToString());
                            WfATSTripsDB.SetBillStatus(tripID, new Guid(billID), (int)dtTrip.Rows[i]["FStatus"]);
                        }
                    }
                }
                //如果工作流不存在的情况下更新出差主表数据的计算公式
                if (noOtherWF)
                {
                    //通过公用的方法进行类型汇总的操作
                    WfATSTripsDB.SetBatchSubBillID(new Guid(billID));
                }
                #endregion
            }
        }

        /// <summary>
        /// 功能描述：保存出差明细数据
        ///</summary>
        ///<param name="drTrip">行数据</param>
        ///<param name="noOtherWF">系统是否没有其他工作流</param>
        private void SaveDeatilBillInfo(DataRow drTrip, bool noOtherWF)
        {
            // Recomputes one changed trip row: it splits the time span into daily details, derives
            // FRefLength and possibly FTripLength, saves the row, then replaces its stored
            // details.
            DataTable dtTripDetailInfo = new DataTable();
            #region //根据申请人，开始结束时间等数据查询出将要导入到出差备份的内容
            int tripID = Convert.ToInt32(drTrip["FTripID"].ToString());
            ATSSubjectInfo atsSubject = new ATSSubjectInfo();
            Guid empID = new Guid(drTrip["FEmpID"].ToString());
            DateTime startTime = Convert.ToDateTime(drTrip["FStartTime"].ToString());
            DateTime endTime = Convert.ToDateTime(drTrip["FEndTime"].ToString());
            // Only the exact text "True" counts as true, so DBNull or empty values read as false.
            bool isIncludeRest = drTrip["FIsIncludeRest"].ToString() == "True" ? true : false;
            bool isIncludeLegal = drTrip["FIsIncludeLegal"].ToString()=="True"?true:false;
            dtTripDetailInfo= SplitTripDetail(startTime, endTime, empID, isIncludeLegal, isIncludeRest);

            if (dtTripDetailInfo != null && dtTripDetailInfo.Rows.Count > 0)
            {
                    decimal tripLengthTotal = new decimal(0);
                    // Sums FDayLength over all split rows and rounds half away from zero to two
                    // places; for example 0.5 + 0.375 + 0.33 = 1.205 becomes 1.21.
                    tripLengthTotal = Convert.ToDecimal(dtTripDetailInfo.Compute("sum(FDayLength)", "true").ToString());
                    tripLengthTotal = decimal.Round(tripLengthTotal, 2, MidpointRounding.AwayFromZero);
                    // FRefLength is refreshed on every call, while FTripLength keeps a non-zero
                    // value already on the row and is filled from the total only when it is zero.
                    drTrip["FRefLength"]=tripLengthTotal;
                    if (Convert.ToDecimal(drTrip["FTripLength"]) == 0)
                    {
                        drTrip["FTripLength"] = tripLengthTotal;
                    }
            }
            else
            {
                // No split rows means the request is rejected; the message blames holidays, rest
                // days or non-working hours and needs EmpCode and EmpName columns on the row.
                string resource = HRResource.GetResource("失败原因：职员代码为{0}的职员{1}，从{2} 到 {3}的出差申请不合理！（法定假日或公休日无需出差；或申请时间不是工作时间）", "009004054275");
                string errMsgs = string.Format(resource, drTrip["EmpCode"].ToString()
                         , drTrip["EmpName"].ToString()
                         , startTime.ToString("yyyy-MM-dd HH:mm")
                         , endTime.ToString("yyyy-MM-dd HH:mm")) + "\n";
                // This exception leaves SaveTripBillInfo, and with it the transaction delegate
                // started by SaveTripBill, so later rows are not processed.
                throw new Exception(errMsgs);
            }
            #endregion
            //x先处理出差备份主数据
            if (tripID > 0)
            {
                WfATSTripsDB.UpdateTripBillInfo(drTrip);
            }
            else
            {
                WfATSTripsDB.InsertTripBillInfo(drTrip, noOtherWF);
                tripID = WfATSTripsDB.GetMaxTripID();
            }

            //处理出差备份明细数据
            WfATSTripsDB.DeleteTripDetailByID(tripID);
            for (int i = 0; i < dtTripDetailInfo.Rows.Count; i++)
            {
                WfATSTripsDB.InsertTripDetailInfo(dtTripDetailInfo.Rows[i], tripID);
            }
        }
        #endregion

        #region 检查时间是否合法(第一个方法可替换原来检查方法)
        /// <summary>
        /// 功能描述：检查时间是否合法
        ///</summary>
        ///<param name="EmpID">职员ID</param>
        ///<param name="startTime">开始时间</param>
        ///<param name="endTime">结束时间</param>
        ///<param name="tripIDsInBill">单据中该职员的出差ID</param>
        public string CheckTripExist(Guid EmpID, DateTime startTime, DateTime endTime, List<string> tripIDsInBill)
        {
            // Returns exactly "OK" when the query finds no row, which is the string ChkTripBill
            // compares against.
            string msg = "OK";
            FEmpName = ATSSubjectInfoDB.GetEmpName(EmpID);
            DataTable myDt = WfATSTripsDB.IsExistTripBill(EmpID, startTime, endTime, tripIDsInBill);
            if (myDt.Rows.Count > 0)
            {
                //有数据冲突
                if (myDt.Rows[0]["FBillID"] == DBNull.Value)
                {
                    msg = string.Format(HRResource.GetResource("{0}  数据保存失败！原因：此段时间内，考勤系统中已存在出差单！", "009004054326")
                        , FEmpName);
                }
                else
                {
                    msg = string.Format(HRResource.GetResource("{0}  数据保存失败！原因：此段时间内，工作流中已存在出差单!", "009004054327")
                        , FEmpName);
                }
                return msg;
            }
            else
            {
                //没有数据冲突
                return msg;
            }
        }
        #endregion

        #region 获取人员的出差数据===单据中人员申请出差数据时间段
        /// <summary>
        /// 功能描述：获取人员的出差数据
        ///</summary>
        public DataTable GetTripBill(System.Guid EmpID, DateTime startTime, DateTime endTime, Guid billID)
        {
            // Thin pass-through to the data layer; the returned rows are not changed here.
            DataTable dtTrip = WfATSTripsDB.GetTripBill(EmpID, startTime, endTime, billID);
            return dtTrip;
        }
        #endregion

        #region 获取出差明细数据
        /// <summary>
        /// 功能描述：获取出差明细数据
        ///</summary>
        ///<param name="tripIDs">出差ID</param>
        ///<param name="billID">单据ID</param>
        public static DataTable GetTripDetailByID(string[] tripIDs, Guid billID)
        {
            // Static pass-through that returns the data layer's detail rows for the trip IDs
            // within the bill.
            DataTable dtTrips = WfATSTripsDB.GetTripDetailByID(tripIDs, billID);
            return dtTrips;
        }
        #endregion

        #region 更新出差平衡数据
        /// <summary>
        /// 功能描述：更新出差平衡数据
        ///</summary>
        ///<param name="subBillID">单据ID</param>
        public void UpdateTripBalance(Guid subBillID)
        {
            DataTable tripDetailInfos = WfATSTripsDB.GetTripDetailByBillID(subBillID);
            ATSSubjectInfo atsSubject = new ATSSubjectInfo();
            // Walks each detail row of the sub-bill and calls SetTripDetailBalance for every date
            // that is a holiday or legal shift for that employee; other rows are left untouched.
            if (tripDetailInfos != null && tripDetailInfos.Rows.Count > 0)
            {
                for (int i = 0; i < tripDetailInfos.Rows.Count; i++)
                {
                    DateTime tripDate = Convert.ToDateTime(tripDetailInfos.Rows[i]["FTripDate"]);
                    Guid empID = new Guid(tripDetailInfos.Rows[i]["FEmpID"].ToString());
                    // Per-row conversions: a missing or DBNull FTripDate, FEmpID or FID throws
                    // before the row is checked.
                    int detailID = Convert.ToInt32(tripDetailInfos.Rows[i]["FID"]);
                    bool isHoilday = atsSubject.IsHolidayShift(empID, tripDate);
                    bool isLegal = atsSubject.IsLegalShift(empID, tripDate);
                    if (isHoilday || isLegal)
                    {
                        WfATSTripsDB.SetTripDetailBalance(detailID);
                    }
                }
            }
        }
        #endregion

        #region 通过BillID来更新出差的出差总时长
        /// <summary>
        /// 功能描述：更新出差总时长
        ///</summary>
        ///<param name="billID">单据ID</param>
        public static void UpdateTripTotalLength(string billID)
        {
            Guid tempBillID;
            int checkOption = 0;
            // A billID that is not valid Guid text throws FormatException here.
            tempBillID = new Guid(billID);
            checkOption = ATSSubjectInfoDB.GetSumOptionByBillID(tempBillID);
            // Zero from GetSumOptionByBillID skips the update; any other value is passed to the
            // data layer as the option for recomputing the total.
            if (checkOption != 0)
            {
                WfATSTripsDB.UpdateTripTotalLengthByBillID(tempBillID, checkOption);
            }
        }
        #endregion

        #region 日期拆分,出差计算统一调用法定假日+调用的出差明细类型的权重
        public DataTable SplitTripDetail(DateTime beginTime, DateTime endTime, Guid empID, bool isIncludeLegal, bool isIncludeRest)
        {
            // The constant is passed as the holiday type to WfATSHolidayDB.SplitDetail.
            // SaveDeatilBillInfo expects the returned table to have an FDayLength column and
            // treats a table with no rows as an invalid request.
            int HolidayType = 36;
            DataTable dtInfo = WfATSHolidayDB.SplitDetail(beginTime, endTime, empID, HolidayType, isIncludeLegal, isIncludeRest);
            return dtInfo;        
        }
        #endregion

	}
}
