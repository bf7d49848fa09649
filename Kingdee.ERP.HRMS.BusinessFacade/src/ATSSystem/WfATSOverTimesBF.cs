/*
 * Holds one overtime record and the batch steps that check and save overtime sheets sent from a
 * workflow. An instance made with the parameterless constructor is new, so Save inserts it. An
 * instance built from an ID or a row writes its changes back into that row. The batch entry points
 * reuse this one instance for each row in turn: SetValue copies the row into the properties, then
 * CheckValidSheet, DoInsert or UpdateBill read them, so SetValue must run first for every row.
 * Results come back as the text "OK@" followed by any error messages.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
	public class WfATSOverTimesBF
	{   
		/// <summary>
		/// Set as a side effect of CheckValidSheet to the name of the employee checked last.
		/// </summary>
		private string FEmpName = "";
        #region Access Data Field

		#region Private Field

		/// <summary>
		/// The row this instance was built from. DoUpdate copies the properties back into it and
		/// saves its table, so it stays null for a new instance.
		/// </summary>
		private DataRow _valueCache = null;
		
		/// <summary>
		/// True only after the parameterless constructor; Save and SaveWithTrans use it to choose
		/// insert over update.
		/// </summary>
		private bool _isNullInstance = false;

		private string _sheetNo;

		private string _operatorIP;

		private Guid _empID = Guid.Empty;

		private Guid _billID = Guid.Empty;

		private Guid _subBillID = Guid.Empty;

		private Guid _auditUser = Guid.Empty;

		private Guid _operator = Guid.Empty;

		private Guid _reason = Guid.Empty;

		private string _agreeUser;

		private string _remark;

		private string _operatorHost;

		private int _overTimeID = 0;

		private int _status = 0;
        
		private int _restTime = 0;

		private decimal _hours = 0m;

		private decimal _factHours = 0m;

		private DateTime _dateTime;

		private DateTime _startTime;

		private DateTime _endTime;

		private DateTime _auditTime;

		private DateTime _operateTime;

		private bool _isAgree = false;

		private DateTime _submitDate;

		private Guid _type = Guid.Empty;

		#endregion

		#region Public Field
		public string SheetNo
		{
			get{ return _sheetNo; }
			set{ _sheetNo = value; }
		}

		public string OperatorIP
		{
			get{ return _operatorIP; }
			set{ _operatorIP = value; }
		}

		public Guid EmpID
		{
			get{ return _empID; }
			set{ _empID = value; }
		}

		public Guid BillID
		{
			get{ return _billID; }
			set{ _billID = value; }
		}

		public Guid SubBillID
		{
			get{ return _subBillID; }
			set{ _subBillID = value; }
		}

        public Guid Type
        {
            get { return _type; }
            set { _type = value; }
        }

		public Guid AuditUser
		{
			get{ return _auditUser; }
			set{ _auditUser = value; }
		}

		public Guid Operator
		{
			get{ return _operator; }
			set{ _operator = value; }
		}

		public Guid Reason
		{
			get{ return _reason; }
			set{ _reason = value; }
		}

		public string AgreeUser
		{
			get{ return _agreeUser; }
			set{ _agreeUser = value; }
		}

		public string Remark
		{
			get{ return _remark; }
			set{ _remark = value; }
		}

		public string OperatorHost
		{
			get{ return _operatorHost; }
			set{ _operatorHost = value; }
		}

		public int OverTimeID
		{
			get{ return _overTimeID; }
			set{ _overTimeID = value; }
		}

		public int Status
		{
			get{ return _status; }
			set{ _status = value; }
		}

		public int FRestTime
		{
			get{ return _restTime; }
			set{ _restTime = value; }
		}

		public decimal Hours
		{
			get{ return _hours; }
			set{ _hours = value; }
		}

		public decimal FactHours
		{
			get{ return _factHours; }
			set{ _factHours = value; }
		}

		public DateTime DateTime
		{
			get{ return _dateTime; }
			set{ _dateTime = value; }
		}
			
		public DateTime SubmitDate
		{
			get{ return _submitDate; }
			set{ _submitDate = value; }
		}
		
		public DateTime StartTime
		{
			get{ return _startTime; }
			set{ _startTime = value; }
		}

		public DateTime EndTime
		{
			get{ return _endTime; }
			set{ _endTime = value; }
		}

		public DateTime AuditTime
		{
			get{ return _auditTime; }
			set{ _auditTime = value; }
		}

		public DateTime OperateTime
		{
			get{ return _operateTime; }
			set{ _operateTime = value; }
		}

		public bool IsAgree
		{
			get{ return _isAgree; }
			set{ _isAgree = value; }
		}

		/// <summary>
		/// Table layout from the data layer; DoInsert builds the row it inserts from one of these.
		/// </summary>
		public static DataTable EmptyTable
		{
			get{ return WfATSOverTimesDB.Instance.EmptyTable; }
		}
		
		#endregion

		#endregion
		#region ConstructFunction
		//构造函数
		public WfATSOverTimesBF()
		{
			_isNullInstance = true;
		}

		public WfATSOverTimesBF(int overTimeID)
		{
			_isNullInstance = false;
			// Throws ArgumentNullException when no stored record has this ID; only the first
			// returned row is used.
			Initialize(overTimeID);
		}

		public WfATSOverTimesBF(DataRow row)
		{
			_isNullInstance = false;
			// The caller's row is kept as is, so a later Save edits that row and its table in
			// place.
			_valueCache = row;	
			Initialize(_valueCache);
		}
		#endregion
		#region iniitial
		private void Initialize(int overTimeID)
		{
			DataTable dtEntity = WfATSOverTimesDB.Instance.GetEntityData(overTimeID.ToString());
			if ( dtEntity.Rows.Count == 0 ) 
				throw new ArgumentNullException();
			_valueCache = dtEntity.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// Reads each column through the DbUtils getters. FSubBillID is read here but CopyTo never
		/// writes it back, so an update leaves the stored sub-bill ID unchanged.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_sheetNo = DbUtils.GetStringValue(row["FSheetNo"]);
			_operatorIP = DbUtils.GetStringValue(row["FOperatorIP"]);
			_empID = DbUtils.GetGuidValue(row["FEmpID"]);
			_billID = DbUtils.GetGuidValue(row["FBillID"]);
			_subBillID = DbUtils.GetGuidValue(row["FSubBillID"]);
			_auditUser = DbUtils.GetGuidValue(row["FAuditUser"]);
			_operator = DbUtils.GetGuidValue(row["FOperator"]);
			_reason = DbUtils.GetGuidValue(row["FReason"]);
			_agreeUser = DbUtils.GetStringValue(row["FAgreeUser"]);
			_remark = DbUtils.GetStringValue(row["FRemark"]);
			_operatorHost = DbUtils.GetStringValue(row["FOperatorHost"]);
			_overTimeID = DbUtils.GetInt32Value(row["FOverTimeID"]);
			_status = DbUtils.GetInt32Value(row["FStatus"]);
			_restTime = DbUtils.GetInt32Value(row["FRestTime"]);
			_hours = DbUtils.GetDecimalValue(row["FHours"]);
			_factHours = DbUtils.GetDecimalValue(row["FFactHours"]);
			_dateTime = DbUtils.GetDateTimeValue(row["FDateTime"]);
			_startTime = DbUtils.GetDateTimeValue(row["FStartTime"]);
			_endTime = DbUtils.GetDateTimeValue(row["FEndTime"]);
			_auditTime = DbUtils.GetDateTimeValue(row["FAuditTime"]);
			_operateTime = DbUtils.GetDateTimeValue(row["FOperateTime"]);
			_isAgree = DbUtils.GetBooleanValue(row["FIsAgree"]);
            _type = DbUtils.GetGuidValue(row["FType"]);
            _submitDate = DbUtils.GetDateTimeValue(row["FSubmitDate"]);
			
		}
		#endregion
		#region public operation
		public void Save()
		{
			if ( _isNullInstance )
				DoInsert();
			else
				DoUpdate();
		}

		public void SaveWithTrans()
		{
			RunInTransactionDelegate action;
			if ( _isNullInstance )
				action = new RunInTransactionDelegate(DoInsert);
			else
				action = new RunInTransactionDelegate(DoUpdate);

			// Runs the chosen method inside RunInTransaction; Save does the same work without one.
			RunInTransaction runSaveInTransaction = new RunInTransaction();
			runSaveInTransaction.Run(action);
			runSaveInTransaction.Dispose();
		}

		public void Delete()
		{
			RunInTransaction runSaveInTransaction = new RunInTransaction();
			// Deletes by OverTimeID, so on a new instance that ID must be set before calling.
			runSaveInTransaction.Run(new RunInTransactionDelegate(DoDelete));
			runSaveInTransaction.Dispose();
		}

		public static bool Exist(string fieldName, string fieldValue)
		{
			return WfATSOverTimesDB.Instance.Exist(fieldName, fieldValue);
		}

		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return WfATSOverTimesDB.Instance.Exist(fieldNames, fieldValues);
		}

		public static DataTable GetOverTiemInfo(Guid subBillId)
		{
		    return WfATSOverTimesDB.Instance.GetOverTiemInfo(subBillId);
		}

		private void DoInsert()
		{
			// FSubBillID is added to this table and filled after CopyTo, because CopyTo does not
			// write that column.
			DataTable dt = WfATSOverTimesDB.Instance.EmptyTable;
			dt.Columns.Add("FSubBillID");
			DataRow row = dt.NewRow();
			CopyTo(row);
			row["FSubBillID"] = DbUtils.GetNullValue(SubBillID);
			// Inserts through the static InsertBill, while DoUpdate uses the instance Save with
			// the whole table.
			WfATSOverTimesDB.InsertBill(row);
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);
			// Hands the cached row's whole table to the data layer.
			WfATSOverTimesDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			WfATSOverTimesDB.Instance.Delete(OverTimeID.ToString());
		}
		
		private void CopyTo(DataRow row)
		{
			if ( row == null ) 
				throw new ArgumentNullException();

			// Writes every column except FSubBillID, each value passed through
			// DbUtils.GetNullValue.
			row["FSheetNo"] = DbUtils.GetNullValue(SheetNo);
			row["FOperatorIP"] = DbUtils.GetNullValue(OperatorIP);
			row["FEmpID"] = DbUtils.GetNullValue(EmpID);
			row["FBillID"] = DbUtils.GetNullValue(BillID);
			row["FAuditUser"] = DbUtils.GetNullValue(AuditUser);
			row["FOperator"] = DbUtils.GetNullValue(Operator);
			row["FReason"] = DbUtils.GetNullValue(Reason);
			row["FAgreeUser"] = DbUtils.GetNullValue(AgreeUser);
			row["FRemark"] = DbUtils.GetNullValue(Remark);
			row["FOperatorHost"] = DbUtils.GetNullValue(OperatorHost);
			row["FOverTimeID"] = DbUtils.GetNullValue(OverTimeID);
			row["FStatus"] = DbUtils.GetNullValue(Status);
			row["FRestTime"] = DbUtils.GetNullValue(FRestTime);
			row["FHours"] = DbUtils.GetNullValue(Hours);
			row["FFactHours"] = DbUtils.GetNullValue(FactHours);
			row["FDateTime"] = DbUtils.GetNullValue(DateTime);
			row["FStartTime"] = DbUtils.GetNullValue(StartTime);
			row["FEndTime"] = DbUtils.GetNullValue(EndTime);
			row["FAuditTime"] = DbUtils.GetNullValue(AuditTime);
			row["FOperateTime"] = DbUtils.GetNullValue(OperateTime);
			row["FIsAgree"] = DbUtils.GetNullValue(IsAgree);
            row["FSubmitDate"] = DbUtils.GetNullValue(SubmitDate);
            row["FType"] = DbUtils.GetNullValue(Type);
		}
        
		public void  SetBillStatus(int infoID, System.Guid billID, int sheetStatus)
		{
			WfATSOverTimesDB.SetBillStatus(infoID, billID, sheetStatus);
		}
		/// <summary>
		/// Validates first and writes only when the text after '@' is empty. "OK@" splits into "OK"
		/// and "" and passes; "OK@Name..." has a non-empty second part, so nothing is saved. The
		/// save gets five arguments, so SaveOverTimeInfo only updates an existing subject record
		/// and never creates one.
		/// </summary>
		public string SaveOverTimeBill(System.Data.DataTable dtOverTime, string subject, string billID, string userID, int status, string flag)
		{
			string FResult = ChkOverTimeBill(dtOverTime, flag, status);
			string[] aryReturn = FResult.Split('@');
			if(aryReturn[1].Length <= 0)
			{		
				RunInTransaction action = new RunInTransaction();
				RunInTransactionWithParamsDelegate runWithParamsAction = new RunInTransactionWithParamsDelegate(SaveOverTimeInfo);
				action.Run(runWithParamsAction, dtOverTime, subject, billID, userID, status);
				action.Dispose();
			}
			return FResult;
		}

        /// <summary>
        /// Same as the overload above, but passes processID as a sixth argument, which makes
        /// SaveOverTimeInfo create the subject record when it does not exist yet.
        /// </summary>
        public string SaveOverTimeBill(System.Data.DataTable dtOverTime, string subject, string billID, string userID, System.Guid processID, int status, string flag)
        {
            string FResult = ChkOverTimeBill(dtOverTime, flag, status);
            string[] aryReturn = FResult.Split('@');
            if (aryReturn[1].Length <= 0)
            {
                RunInTransaction action = new RunInTransaction();
                RunInTransactionWithParamsDelegate runWithParamsAction = new RunInTransactionWithParamsDelegate(SaveOverTimeInfo);
                action.Run(runWithParamsAction, dtOverTime, subject, billID, userID, status ,processID);
                action.Dispose();
            }
            return FResult;
        }


        public System.Data.DataTable GetOverTimeBill(Guid EmpID, DateTime startTime, DateTime endTime, Guid billID)
        {
            System.Data.DataTable dt = WfATSOverTimesDB.GetOverTimeBill(EmpID, startTime, endTime, billID);
            return dt;
        }

		/// <summary>
		/// Returns "OK@" plus at most one error message. The checks run only for SubmitATSFlowData
		/// or ReSubmitATSData, or for SaveATSFlowData with billStatus 1; any other call passes
		/// unchecked.
		/// </summary>
		private string ChkOverTimeBill(System.Data.DataTable dtOverTime, string flag, int billStatus)
		{
            string FResult = "OK@";
			string sReason = "";

			if(flag == "SubmitATSFlowData" || flag == "ReSubmitATSData" || (flag == "SaveATSFlowData" && billStatus == 1))
			{
				if ( dtOverTime != null && dtOverTime.Rows.Count > 0 )
				{
					// Rows are sorted by employee and then date, but every later row is still
					// compared, so the sort only decides which clash is found first.
					DataRow[] rows = dtOverTime.Select("","FEmpID,FDateTime");

					for (int i = 0; i < rows.Length; i ++)
					{
						// IDs are compared as lower-case strings, so GUID text that differs only
						// in letter case still counts as the same employee.
						string curEmpId = rows[i]["FEmpID"].ToString().ToLower();
						DateTime curStart = Convert.ToDateTime(rows[i]["FStartTime"].ToString());
						DateTime curEnd = Convert.ToDateTime(rows[i]["FEndTime"].ToString());

						for (int j = i + 1; j < rows.Length; j ++)
						{
							string nextEmpId = rows[j]["FEmpID"].ToString().ToLower();
							DateTime nextStart = Convert.ToDateTime(rows[j]["FStartTime"].ToString());
							DateTime nextEnd = Convert.ToDateTime(rows[j]["FEndTime"].ToString());

							if (curEmpId == nextEmpId)
							{
								// Two periods of one employee clash when each starts before the
								// other ends. 18:00–20:00 and 19:00–21:00 clash; 18:00–20:00 and
								// 20:00–22:00 only touch and pass.
								if (nextStart < curEnd && nextEnd > curStart)
								{
									string strReason = HRResource.GetResource("   在{0}，界面中存在该天的加班的单据。", "009004027583");
									strReason = String.Format(strReason,curEnd.ToString("yyyy-MM-dd"));
									// The message is the employee name followed by the resource
									// text, filled in with the end date of the current row as
									// yyyy-MM-dd.
									FResult += ATSSubjectInfoDB.GetEmpName(new Guid(curEmpId)) + strReason + "\n";
									// Returns on the first clash inside the table, so the database
									// check does not run.
									return FResult;
								}
							}
						}
					}
					
                    // Second pass checks each row against stored overtime and stops at the first
                    // row that fails.
                    for (int i = 0; i < dtOverTime.Rows.Count; i++)
                    {
                        Guid curEmpId = new Guid(dtOverTime.Rows[i]["FEmpID"].ToString());
                        DateTime curStart = Convert.ToDateTime(dtOverTime.Rows[i]["FDateTime"].ToString());
                        DateTime curEnd = Convert.ToDateTime(dtOverTime.Rows[i]["FStartTime"].ToString());
                        DateTime curFEndTime = Convert.ToDateTime(dtOverTime.Rows[i]["FEndTime"].ToString());
                        int FOverTimeID = Convert.ToInt32(dtOverTime.Rows[i]["FOverTimeID"].ToString());
                        // Arguments are the row's FDateTime, FStartTime and FEndTime in that
                        // order, whatever the local names suggest.
                        string temp = CheckValidSheet(curEmpId, curStart, curEnd, curFEndTime, FOverTimeID);
                        if (temp != "OK")
                        {
                            sReason = sReason + temp;
                            break;
                        }
                    }
					if (sReason != "")
					{
						FResult += sReason;
					}
				}
			}
			return FResult;
		}

		/// <summary>
		/// Arguments arrive by position from RunInTransaction: table, subject, bill ID text, user
		/// ID text, int status, then an optional Guid process ID. A wrong type at any position
		/// throws InvalidCastException, and the bill and user IDs must parse as GUIDs.
		/// </summary>
		private void SaveOverTimeInfo(params object[] list)
		{
			System.Data.DataTable dtOverTime = (System.Data.DataTable)list[0];
			string Subject = (string) list[1];
			string BillID = (string) list[2];
			string UserID = (string) list[3];
			int status = (int) list[4];

			// 查询此流程，是否已经先建了指向至考勤系统的空单据
			ATSSubjectInfo bfSubject =  new ATSSubjectInfo();
			// With a process ID, the subject record is updated or created; without one, it is
			// updated only if it already exists.
			if (list.Length > 5)
			{
				Guid ProcessID = (Guid)list[5];
				if(bfSubject.IsExistBill(new Guid(BillID),new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC")))
				{
					bfSubject.UpdateBillSubject(new Guid(BillID),Subject,new Guid(UserID),DateTime.Now,new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC"),ProcessID,status);
				}
				else
				{
					bfSubject.InsertBillSubject(new Guid(BillID),Subject,new Guid(UserID),DateTime.Now,new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC"),ProcessID,status);
				}
			}
			else
			{
				if(bfSubject.IsExistBill(new Guid(BillID),new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC")))
				{
					bfSubject.UpdateBillSubject(new Guid(BillID),Subject,new Guid(UserID),DateTime.Now,new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC"),status);
				}
			}
			
			// 是否起用流程参数启用考勤流程
			bool noOtherWF = BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsATSWFSetting");

			if(dtOverTime != null && dtOverTime.Rows.Count > 0)
			{
				for (int i = 0; i < dtOverTime.Rows.Count; i ++)
				{
					// SetValue loads the row into this instance, so OverTimeID and the fields
					// DoInsert copies belong to the current row. A positive ID updates the stored
					// record from the table row; zero or less inserts a new one.
					SetValue(dtOverTime.Rows[i], noOtherWF);

					if(OverTimeID > 0)
					{
						WfATSOverTimesDB.UpdateBill(dtOverTime.Rows[i]);
					}
					else
					{
						DoInsert();
					}
				}
			}

			// 如果流程参数启用考勤流程，则处理设置完成
			if (noOtherWF)
				// 正式数据在保存时，子单据ID是单据ID
				WfATSOverTimesDB.SetBatchSubBillID(new Guid(BillID));
		}

		//提交加班流程并保存数据，客户端调用入口
		public String InsertOverTimeBill(System.Data.DataTable dtOverTime, string Subject, string BillID, string UserID, System.Guid processID, int status)
		{
			// Unlike SaveOverTimeBill, there is no first check pass and no RunInTransaction. Each
			// row is checked just before its own write, and a failing row is skipped with its
			// message appended. Later rows still run, so the result can report errors while other
			// rows were saved.
			string FResult = "OK@";
			string sReason = "";

			// 查询此流程，是否已经先建了指向至考勤系统的空单据
			ATSSubjectInfo bfSubject =  new ATSSubjectInfo();
			if(bfSubject.IsExistBill(new Guid(BillID),new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC")))
			{
				bfSubject.UpdateBillSubject(new Guid(BillID),Subject,new Guid(UserID),DateTime.Now,new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC"),processID,status);
			}
			else
			{
				bfSubject.InsertBillSubject(new Guid(BillID),Subject,new Guid(UserID),DateTime.Now,new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC"),processID,status);
			}

			// 是否起用流程参数启用考勤流程
			bool noOtherWF = BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsATSWFSetting");

			if(dtOverTime != null && dtOverTime.Rows.Count > 0)
			{
				for (int i = 0; i < dtOverTime.Rows.Count; i ++)
				{
					SetValue(dtOverTime.Rows[i], noOtherWF);

					// Reads the properties SetValue just set, so the check applies to the current
					// row.
					string tempResult = CheckValidSheet(EmpID, DateTime, StartTime, EndTime, OverTimeID);

					if (tempResult == "OK")
					{
						if(OverTimeID > 0)
						{
							WfATSOverTimesDB.UpdateBill(dtOverTime.Rows[i]);
						}
						else
						{
							DoInsert();
						}
					}
					else
					{
						sReason = sReason + tempResult;
					}
				}
				// The result is "OK@" plus the message of every failing row; an empty tail means
				// every row was written.
				if (sReason != "")
				{
					FResult += sReason;
				}
			}
			return FResult;
		}

		/// <summary>
		/// 赋值
		/// </summary>
		private void SetValue(System.Data.DataRow drRow, bool noOtherWF)
		{
			// Optional columns are copied only when their text is non-empty. An empty cell keeps
			// the value the property already had, which in a batch loop is the previous row's
			// value.
			OverTimeID = Convert.ToInt32(drRow["FOverTimeID"].ToString());
			EmpID = new Guid(drRow["FEmpID"].ToString());
			BillID = new Guid(drRow["FBillID"].ToString());
			// With the workflow setting on, the sub-bill ID equals the bill ID; otherwise each row
			// gets a new random GUID.
			if (noOtherWF)
				SubBillID = BillID;
			else
				SubBillID = Guid.NewGuid();
			SheetNo = drRow["FSheetNo"].ToString();
			if(drRow["FDateTime"].ToString().Length > 0)
			{
				DateTime = Convert.ToDateTime(drRow["FDateTime"].ToString());
			}
			if(drRow["FStartTime"].ToString().Length > 0)
			{
				StartTime = Convert.ToDateTime(drRow["FStartTime"].ToString());
			}
			if(drRow["FEndTime"].ToString().Length > 0)
			{
				EndTime = Convert.ToDateTime(drRow["FEndTime"].ToString());
			}
			if(drRow["FRestTime"].ToString().Length > 0)
			{
				FRestTime = Convert.ToInt32(drRow["FRestTime"].ToString());
			}
			if(drRow["FHours"].ToString().Length > 0)
			{
				Hours = Convert.ToDecimal(drRow["FHours"].ToString());
			}
			if(drRow["FReason"].ToString().Length > 0)
			{
				Reason = new Guid(drRow["FReason"].ToString());
			}
			if(drRow["FStatus"].ToString().Length > 0)
			{
				Status = Convert.ToInt32(drRow["FStatus"].ToString());
			}
			// Only the exact text "True", as produced by Boolean.ToString, counts as agreed.
			IsAgree = drRow["FIsAgree"].ToString()=="True"?true:false;
			// From here the columns are parsed without an empty check, so empty or malformed text
			// throws FormatException.
			AuditUser = new Guid(drRow["FAuditUser"].ToString());
			AuditTime = Convert.ToDateTime(drRow["FAuditTime"].ToString());
			AgreeUser = drRow["FAgreeUser"].ToString();
			Remark = drRow["FRemark"].ToString();
			Operator = new Guid(drRow["FOperator"].ToString());
			OperatorIP = drRow["FOperatorIP"].ToString();
			OperatorHost = drRow["FOperatorHost"].ToString();
			OperateTime = Convert.ToDateTime(drRow["FOperateTime"].ToString());
            SubmitDate = Convert.ToDateTime(drRow["FSubmitDate"].ToString());
            if (drRow["FType"].ToString().Length > 0)
            {
                Type = new Guid(drRow["FType"].ToString());
            }
		}

        /// <summary>
        /// 在工作流中检测是否有已保存的重复单据
        /// </summary>
        /// <param name="EmpID">员工</param>
        /// <param name="FDate">日期</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="overTimeID">当前编码</param>
        private string CheckValidSheet(Guid EmpID, DateTime FDate, DateTime startTime, DateTime endTime, int overTimeID)
        {
            // Returns "OK" when the data layer finds no matching overtime for this employee and
            // period; otherwise it returns a message that starts with the employee name.
            string strReturn = "OK";
            // Looked up before the check, so FEmpName is set even when the result is "OK".
            this.FEmpName = ATSSubjectInfoDB.GetEmpName(EmpID);
            System.Data.DataTable dtCheck = WfATSOverTimesDB.ExistsOverTimeBillInfo(EmpID, FDate, startTime, endTime, overTimeID);
            if (dtCheck.Rows.Count > 0)
            {
                // Only the first returned row decides the message: a DBNull FBillID picks the
                // first text, any other value the second.
                if (dtCheck.Rows[0]["FBillID"] == DBNull.Value)
                {
                    strReturn = this.FEmpName + HRResource.GetResource("  数据保存失败，原因：考勤系统中已存在此段时间内的加班单！", "009004027581") + "\n";
                }
                else
                {
                    strReturn = this.FEmpName + HRResource.GetResource("  数据保存失败，原因：工作流中已存在此时间段内的加班单！", "009004027582") + "\n";
                }
            }
            return strReturn;
        }
        #endregion		
	}
}
