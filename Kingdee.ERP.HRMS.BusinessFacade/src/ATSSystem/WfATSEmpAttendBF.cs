/*
 * Validates and saves a batch of attendance-correction rows, and also wraps a single stored row as
 * an object with one field per column. Each row holds an employee, a reason, an attendance day and
 * up to fourteen clock times. SaveEditAttendBill first runs ChkEditAttendBill, which combines the
 * per-row checks in CheckByService with a database duplicate check. Only when that reports no
 * message does it run SaveEditAttendInfo inside a RunInTransaction. SaveEditAttendInfo writes or
 * updates the bill's subject record, then uses this instance's fields as scratch state: SetValue
 * loads each row into them and DoInsert copies them back into a new row through CopyTo. Because
 * those fields are overwritten row by row, two saves running at once on one instance would
 * overwrite each other's values.
 */
#region Using

using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using System.Collections.Generic;
#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
	/// <summary>
	/// Holds one bill row's column values in private fields; the constructors either leave them at
	/// defaults, fetch a row by FID, or copy from a given row.
	/// </summary>
	public class WfATSEmpAttendBF
	{
		/// <summary>
		/// Passed as the service key to every ATSSubjectInfo lookup, insert and update below, so a
		/// bill's subject record is always found together with this key.
		/// </summary>
		private const string ServiceID = "D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F";

		#region Exsiting Methods

		/// <summary>
		/// Leaves every field at its default value; nothing is read from the database.
		/// </summary>
		public WfATSEmpAttendBF()
		{
			this._isNullInstance = true;
		}

		/// <summary>
		/// Loads the row whose FID matches, and throws ArgumentNullException when no row is found.
		/// </summary>
		public WfATSEmpAttendBF( int FID )
		{
			this._isNullInstance = false;
			this.Initialize( FID );
		}

		/// <summary>
		/// Reads the fields from the given row without any database access, and keeps the row in
		/// _valueCache.
		/// </summary>
		public WfATSEmpAttendBF( DataRow row )
		{
			this._isNullInstance = false;

			this._valueCache = row;

			this.Initialize( this._valueCache );
		}

		private void Initialize( int FID )
		{
			// The ID is passed in its string form; only the first returned row is used.
			DataTable dataTable = DataAccess.ATSSystemDB.WfATSEmpAttendDB.Instance.GetEntityData( FID.ToString() );

			if ( dataTable.Rows.Count == 0 )
			{
				// An empty result is reported as ArgumentNullException, so callers that catch by
				// exception type must expect that type for a missing record.
				throw new ArgumentNullException();
			}

			this._valueCache = dataTable.Rows[ 0 ];

			this.Initialize( this._valueCache );
		}

		/// <summary>
		/// Maps each column to its field through the DbUtils converters; unlike SetValue it reads
		/// FSubBillID from the row, and it leaves AgreeUser untouched.
		/// </summary>
		private void Initialize( DataRow row )
		{
			this._ID = DbUtils.GetInt32Value( row[ "FID" ] );
			this._empID = DbUtils.GetGuidValue( row[ "FEmpID" ] );
			this._sheetNO = DbUtils.GetStringValue( row[ "FSheetNo" ] );
			this._reason = DbUtils.GetGuidValue( row[ "FReason" ] );
			this._subBillID = DbUtils.GetGuidValue( row[ "FSubBillID" ] );
			this._attendDay = DbUtils.GetDateTimeValue( row[ "FAttendDay" ] );
			this._tempFrom1 = DbUtils.GetDateTimeValue( row[ "FTempFrom1" ] );
			this._tempTo1 = DbUtils.GetDateTimeValue( row[ "FTempTo1" ] );
			this._tempFrom2 = DbUtils.GetDateTimeValue( row[ "FTempFrom2" ] );
			this._tempTo2 = DbUtils.GetDateTimeValue( row[ "FTempTo2" ] );
			this._dutyFrom1 = DbUtils.GetDateTimeValue( row[ "FDutyFrom1" ] );
			this._dutyTo1 = DbUtils.GetDateTimeValue( row[ "FDutyTo1" ] );
			this._dutyFrom2 = DbUtils.GetDateTimeValue( row[ "FDutyFrom2" ] );
			this._dutyTo2 = DbUtils.GetDateTimeValue( row[ "FDutyTo2" ] );
			this._dutyFrom3 = DbUtils.GetDateTimeValue( row[ "FDutyFrom3" ] );
			this._dutyTo3 = DbUtils.GetDateTimeValue( row[ "FDutyTo3" ] );
			this._dutyFrom4 = DbUtils.GetDateTimeValue( row[ "FDutyFrom4" ] );
			this._dutyTo4 = DbUtils.GetDateTimeValue( row[ "FDutyTo4" ] );
			this._dutyFrom5 = DbUtils.GetDateTimeValue( row[ "FDutyFrom5" ] );
			this._dutyTo5 = DbUtils.GetDateTimeValue( row[ "FDutyTo5" ] );
			this._checkUser = DbUtils.GetGuidValue( row[ "FCheckUser" ] );
			this._checkTime = DbUtils.GetDateTimeValue( row[ "FCheckTime" ] );
			this._status = DbUtils.GetInt32Value( row[ "FStatus" ] );
			this._isBalance = DbUtils.GetBooleanValue( row[ "FIsBalance" ] );
			this._remark = DbUtils.GetStringValue( row[ "FRemark" ] );
			this._billID = DbUtils.GetGuidValue( row[ "FBillID" ] );
			this._isAgree = DbUtils.GetBooleanValue( row[ "FIsAgree" ] );
			this._operator = DbUtils.GetGuidValue( row[ "FOperator" ] );
			this._operatorIP = DbUtils.GetStringValue( row[ "FOperatorIP" ] );
			// The column is FOperateTime while the field is named for the operator time; CopyTo
			// writes back to the same column.
			this._operatorTime = DbUtils.GetDateTimeValue( row[ "FOperateTime" ] );
			this._operatorHost = DbUtils.GetStringValue( row[ "FOperatorHost" ] );
		}

		#endregion

		#region UI Properties

		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		public System.Guid EmpID
		{
			get { return _empID; }
			set { _empID = value; }
		}

		public string SheetNO
		{
			get { return _sheetNO; }
			set { _sheetNO = value; }
		}

		public System.Guid Reason
		{
			get { return _reason; }
			set { _reason = value; }
		}

		public System.Guid SubBillID
		{
			get { return _subBillID; }
			set { _subBillID = value; }
		}

		public System.DateTime AttendDay
		{
			get { return _attendDay; }
			set { _attendDay = value; }
		}

		public System.DateTime TempFrom1
		{
			get { return _tempFrom1; }
			set { _tempFrom1 = value; }
		}
		public System.DateTime TempTo1
		{
			get { return _tempTo1; }
			set { _tempTo1 = value; }
		}
		public System.DateTime TempFrom2
		{
			get { return _tempFrom2; }
			set { _tempFrom2 = value; }
		}
		public System.DateTime TempTo2
		{
			get { return _tempTo2; }
			set { _tempTo2 = value; }
		}

		public System.DateTime DutyFrom1
		{
			get { return _dutyFrom1; }
			set { _dutyFrom1 = value; }
		}
		public System.DateTime DutyFrom2
		{
			get { return _dutyFrom2; }
			set { _dutyFrom2 = value; }
		}
		public System.DateTime DutyFrom3
		{
			get { return _dutyFrom3; }
			set { _dutyFrom3 = value; }
		}
		public System.DateTime DutyFrom4
		{
			get { return _dutyFrom4; }
			set { _dutyFrom4 = value; }
		}
		public System.DateTime DutyFrom5
		{
			get { return _dutyFrom5; }
			set { _dutyFrom5 = value; }
		}

		public System.DateTime DutyTo1
		{
			get { return _dutyTo1; }
			set { _dutyTo1 = value; }
		}

		public System.DateTime DutyTo2
		{
			get { return _dutyTo2; }
			set { _dutyTo2 = value; }
		}
		public System.DateTime DutyTo3
		{
			get { return _dutyTo3; }
			set { _dutyTo3 = value; }
		}
		public System.DateTime DutyTo4
		{
			get { return _dutyTo4; }
			set { _dutyTo4 = value; }
		}
		public System.DateTime DutyTo5
		{
			get { return _dutyTo5; }
			set { _dutyTo5 = value; }
		}

		/// <summary>
		/// AgreeUser is only set through this property; no row is read into it or written from it
		/// anywhere in this class.
		/// </summary>
		public string AgreeUser
		{
			get { return _agreeUser; }
			set { _agreeUser = value; }
		}

		public System.Guid CheckUser
		{
			get { return _checkUser; }
			set { _checkUser = value; }
		}

		public System.DateTime CheckTime
		{
			get { return _checkTime; }
			set { _checkTime = value; }
		}

		public int Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public bool IsBalance
		{
			get { return _isBalance; }
			set { _isBalance = value; }
		}

		public string Remark
		{
			get { return _remark; }
			set { _remark = value; }
		}

		public System.Guid Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}

		public string OperatorIP
		{
			get { return _operatorIP; }
			set { _operatorIP = value; }
		}

		public System.DateTime OperatorTime
		{
			get { return _operatorTime; }
			set { _operatorTime = value; }
		}

		public string OperatorHost
		{
			get { return _operatorHost; }
			set { _operatorHost = value; }
		}

		#endregion

		#region Optioinal Properties

		/// <summary>
		/// Returns whatever table the data layer's EmptyTable yields; DoInsert builds each new row
		/// from it.
		/// </summary>
		public static DataTable EmptyTable
		{
			get { return DataAccess.ATSSystemDB.WfATSEmpAttendDB.Instance.EmptyTable; }
		}

		#endregion

		#region Data Access Methods

		/// <summary>
        /// 保存补签卡信息
        /// </summary>
        public string SaveEditAttendBill(DataTable dtEditAttend, string subject, string billID, string userID, int status, string flag)
        {
            // ChkEditAttendBill returns a string that starts with OK@ and has any error text after
            // the @, so an empty second part means every check passed. For example, OK@ splits
            // into OK and an empty string, so the save runs; OK@ followed by a row error leaves
            // the second part non-empty, and the save is skipped.
            string reval = ChkEditAttendBill(dtEditAttend, flag, status);
            if (reval.Split('@')[1].Length <= 0)
            {
                // SaveEditAttendInfo receives its arguments as an object array, so the order here
                // must match the casts at the top of that method.
                RunInTransaction transaction = new RunInTransaction();
                RunInTransactionWithParamsDelegate runInTran = new RunInTransactionWithParamsDelegate(SaveEditAttendInfo);
                transaction.Run(runInTran, dtEditAttend, subject, billID, userID, status);
                transaction.Dispose();
            }
            // The same string is returned whether or not the save ran, so callers read the text
            // after the @ to tell failure from success.
            return reval;
        }
		/// <summary>
		/// 保存补签卡信息
		/// </summary>
		public string SaveEditAttendBill(DataTable dtEditAttend, string subject, string billID, string userID,Guid processID, int status, string flag)
		{
			// Works like the overload above but also passes processID; that sixth argument sends
			// SaveEditAttendInfo into the branch that can create the subject record as well as
			// update it.
			string reval = ChkEditAttendBill(dtEditAttend, flag, status);
			if (reval.Split('@')[1].Length <= 0)
			{
				RunInTransaction transaction = new RunInTransaction();
				RunInTransactionWithParamsDelegate runInTran = new RunInTransactionWithParamsDelegate(SaveEditAttendInfo);
				transaction.Run(runInTran, dtEditAttend, subject, billID, userID, status, processID);
				transaction.Dispose();
			}
			return reval;
		}
		/// <summary>
		/// 根据员工ID,补签卡申请单ID，考勤日期获取当前员工当前考勤日期的补卡信息
		/// </summary>
		public System.Data.DataTable GetEditAttendBill(Guid EmpID,Guid billID,DateTime FAttendDay)
		{
			 // Delegates to a static data-layer method; no instance state is used.
			 DataTable dataTable =DataAccess.ATSSystemDB.WfATSEmpAttendDB.GetEmpEditAttendBill(EmpID,billID,FAttendDay);
			 return dataTable;
		}
		public DataTable GetReasonType(Guid typeID)
		{
			return DataAccess.ATSSystemDB.WfATSEmpAttendDB.GetReasonType(typeID);
		}
        /// <summary>
        /// Static, so it can be called without building an instance.
        /// </summary>
        public static DataTable GetEmpEditAttendInfo(Guid subBillId)
        {
            return DataAccess.ATSSystemDB.WfATSEmpAttendDB.Instance.GetEmpEditAttendInfo(subBillId); 
        }

		#endregion

		#region Local Methods

		/// <summary>
		/// Builds a new row from the current field values and inserts it; SaveEditAttendInfo calls
		/// it right after SetValue, so the fields hold the row being saved.
		/// </summary>
		private void DoInsert()
		{
			DataTable dataTable = DataAccess.ATSSystemDB.WfATSEmpAttendDB.Instance.EmptyTable;

			// CopyTo writes FSubBillID, so the column is added before the row is created;
			// Columns.Add throws DuplicateNameException if the table already has a column of that
			// name.
			dataTable.Columns.Add( "FSubBillID" );

			DataRow row = dataTable.NewRow();

			this.CopyTo( row );

			DataAccess.ATSSystemDB.WfATSEmpAttendDB.InsertBill( row );
		}

        /// <summary>
        /// 保存员工补签卡申请于工作流信息
        /// </summary>
        private void SaveEditAttendInfo(params object[] list)
        {
            // Arguments arrive by position: table, subject, bill ID, user ID and status, with an
            // optional process ID in sixth place. A wrong type in any slot throws
            // InvalidCastException.
            DataTable dtEditAttend = (DataTable)list[0];
            string subject = (string)list[1];
            string billID = (string)list[2];
            string userID = (string)list[3];
			int status = (int)list[4];
            ATSSubjectInfo info = new ATSSubjectInfo();
			// With a process ID, the subject record is created when it is missing and updated
			// otherwise, and both paths carry the process ID.
			if (list.Length > 5)//处理通用流程的申请状态
			{
				Guid processID = (Guid)list[5];
				// billID and userID must be GUID strings; otherwise new Guid throws
				// FormatException, which ends this method before any row is written.
				if (info.IsExistBill(new Guid(billID), new Guid(ServiceID)))
				{
					info.UpdateBillSubject(new Guid(billID), subject, new Guid(userID), DateTime.Now, new Guid(ServiceID), processID, status);
				}
				else
				{
					info.InsertBillSubject(new Guid(billID), subject, new Guid(userID), DateTime.Now, new Guid(ServiceID), processID, status);
				}
			}
			else
			{
				// Without a process ID, an existing subject record is only updated, and a missing
				// one is not created.
				if (info.IsExistBill(new Guid(billID), new Guid(ServiceID))) //如果存在则更新
				{
					info.UpdateBillSubject(new Guid(billID), subject, new Guid(userID), DateTime.Now, new Guid(ServiceID), status);
				}
			}
            // This profile flag decides how SetValue assigns each row's sub-bill ID, and whether
            // SetBatchSubBillID runs after the loop.
            bool noOtherWF = BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsATSWFSetting");
            // A null or empty table skips the row writes, but the subject record above has already
            // been handled.
            if (dtEditAttend != null && dtEditAttend.Rows.Count > 0)
            {
                for (int i = 0; i < dtEditAttend.Rows.Count; i++)
                {
                    this.SetValue(dtEditAttend.Rows[i], noOtherWF);
                    // SetValue has just loaded FID into _ID, so a positive FID means the row
                    // already exists; zero or a negative value goes to insert.
                    if (this._ID > 0)
                    {
                        // The update receives the incoming row itself rather than the fields, so
                        // this path does not copy the sub-bill ID chosen by SetValue into it.
                        DataAccess.ATSSystemDB.WfATSEmpAttendDB.UpdateBill(dtEditAttend.Rows[i]);                        
                    }
                    else
                    {
                        // The insert uses the fields, including the sub-bill ID that SetValue just
                        // assigned.
                        this.DoInsert();
                    }
                }
            }

            if (noOtherWF)
            {
                // Runs once, after all rows are written, keyed by the bill ID.
                Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSEmpAttendDB.SetBatchSubBillID(new Guid(billID));
            }

           
        }

        /// <summary>
        /// 检查补签卡申请单
        /// </summary>
        private string ChkEditAttendBill(DataTable dtEditAttend, string action, int billStatus)
        {
            // Messages are only appended after the OK@ prefix, so SaveEditAttendBill treats any
            // text after the @ as a failure.
            string reval = "OK@";
            string resultStr = "";
            // Per-row validation runs first, and its message, if any, is appended unchanged.
            resultStr = this.CheckByService(dtEditAttend);
            if (resultStr != "")
            {
                reval += resultStr;
            }

            // The database duplicate check runs only on submit, on resubmit, or on save while the
            // bill status is still New; other actions and statuses skip it.
            if (action == "SubmitATSFlowData" || action == "ReSubmitATSData" || (action == "SaveATSFlowData" && billStatus == (int)DataAccess.ATSSystemDB.ATSVariableDB.BillStatus.New) )
            {
                // It also runs only when the per-row checks passed, so at most one of the two
                // messages is appended.
                if (resultStr == "")
                {
                    //单据重复性检查
                    string strMsg = Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.WfATSEmpAttendDB.ExistsEmpEditAttendBillInfo(dtEditAttend);
                    if (strMsg != "")
                    {
                        // The data layer's message comes first, followed by the localized
                        // duplicate text.
                        reval += strMsg + HRResource.GetResource("存在重复记录", "009018056477");
                    }
                }
            }            
            return reval;
        }

        /// <summary>
        /// Returns an empty string when every row passes; otherwise it returns a localized message
        /// naming the row, counted from 1, and the field involved. Rows are checked in order, and a
        /// missing field, a time out of order or a row with no times stops the scan.
        /// </summary>
        private string CheckByService(DataTable dtEditAttend)
        {
            string retStr = "";
            // Fourteen slots in this order: TempFrom1, TempTo1, TempFrom2, TempTo2, then DutyFrom1
            // and DutyTo1 through DutyFrom5 and DutyTo5, alternating. The indexes match
            // GetTimeName, and the array is fully overwritten for each row.
            DateTime[] dtDutyTimeList = new DateTime[14];
            // Maps an employee-and-day key to the 1-based row number that first used it.
            Dictionary<string, int> dicEmpDay = new Dictionary<string, int>();
            for (int i = 0; i < dtEditAttend.Rows.Count; i++)
            {
                DataRow dr = dtEditAttend.Rows[i];
                // A missing reason reports name index 14 and a missing day reports index 15, the
                // two entries that follow the fourteen time names.
                if (dr["FReason"] == DBNull.Value || string.IsNullOrEmpty(dr["FReason"].ToString()))
                {
                    retStr = HRResource.GetResource("第{0}行{1}不能为空！", "009018056474");
                    retStr = string.Format(retStr, (i + 1).ToString(), GetTimeName(14));
                    break;
                }
                if (dr["FAttendDay"] == DBNull.Value || string.IsNullOrEmpty(dr["FAttendDay"].ToString()))
                {
                    retStr = HRResource.GetResource("第{0}行{1}不能为空！", "009018056474");
                    retStr = string.Format(retStr, (i + 1).ToString(), GetTimeName(15));
                    break;
                }
                // Empty cells become DateTime.MinValue, which the loop below treats as not filled.
                // Filled cells are parsed from their string form, so a value DateTime.Parse cannot
                // read throws FormatException.
                dtDutyTimeList[0] = dr["FTempFrom1"] != DBNull.Value ? DateTime.Parse(dr["FTempFrom1"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[1] = dr["FTempTo1"] != DBNull.Value ? DateTime.Parse(dr["FTempTo1"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[2] = dr["FTempFrom2"] != DBNull.Value ? DateTime.Parse(dr["FTempFrom2"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[3] = dr["FTempTo2"] != DBNull.Value ? DateTime.Parse(dr["FTempTo2"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[4] = dr["FDutyFrom1"] != DBNull.Value ? DateTime.Parse(dr["FDutyFrom1"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[5] = dr["FDutyTo1"] != DBNull.Value ? DateTime.Parse(dr["FDutyTo1"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[6] = dr["FDutyFrom2"] != DBNull.Value ? DateTime.Parse(dr["FDutyFrom2"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[7] = dr["FDutyTo2"] != DBNull.Value ? DateTime.Parse(dr["FDutyTo2"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[8] = dr["FDutyFrom3"] != DBNull.Value ? DateTime.Parse(dr["FDutyFrom3"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[9] = dr["FDutyTo3"] != DBNull.Value ? DateTime.Parse(dr["FDutyTo3"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[10] = dr["FDutyFrom4"] != DBNull.Value ? DateTime.Parse(dr["FDutyFrom4"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[11] = dr["FDutyTo4"] != DBNull.Value ? DateTime.Parse(dr["FDutyTo4"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[12] = dr["FDutyFrom5"] != DBNull.Value ? DateTime.Parse(dr["FDutyFrom5"].ToString()) : DateTime.MinValue;
                dtDutyTimeList[13] = dr["FDutyTo5"] != DBNull.Value ? DateTime.Parse(dr["FDutyTo5"].ToString()) : DateTime.MinValue;
                 
                // index holds the last filled slot seen so far, or -1 before any is found;
                // allEditNullTimeAmount counts the empty slots.
                int index= -1;
                int allEditNullTimeAmount = 0;
                for (int j = 0; j < dtDutyTimeList.Length; j++)
                {
                    DateTime dutyTime = dtDutyTimeList[j];
                    if (dtDutyTimeList[j] == DateTime.MinValue)
                    {
                        allEditNullTimeAmount++;
                    }
                    if (dutyTime != DateTime.MinValue)
                    {
                        // Each filled time must be strictly later than the previous filled one,
                        // with empty slots skipped; equal times also fail. For example, with
                        // TempFrom1 at 08:00, DutyFrom1 empty and DutyTo1 at 07:30, slot 5 is
                        // compared with slot 0, 08:00 >= 07:30 holds, and the message names End
                        // Period 1 and On Duty before Shift 1.
                        if (index != -1 && dtDutyTimeList[index] >= dutyTime)
                        {
                            retStr = HRResource.GetResource("第{0}行{1}必须大于{2}", "009018056466");
                            retStr = string.Format(retStr, (i + 1).ToString(), GetTimeName(j), GetTimeName(index));
                            break;
                        }
                        else
                        {
                            index = j;
                        }
                    }
                }
                // The inner break only leaves the slot loop, so this check is needed to stop the
                // row loop as well.
                if (retStr != "")
                {
                    break;
                }

                // All fourteen slots empty means the row has no time at all, and such a row is
                // rejected.
                if (allEditNullTimeAmount == dtDutyTimeList.Length)
                {
                    retStr = HRResource.GetResource("您没有填写任一段上下班时间信息", "009018056476");
                    break;
                }

                // The key joins the employee ID and the day as strings with no separator, so two
                // rows for the same employee and day collide whatever their times are.
                string empDayKey = dr["FEmpID"].ToString() + dr["FAttendDay"].ToString();

                // When the dictionary is empty, the current row is simply recorded; later rows are
                // compared against the earlier ones.
                if (dicEmpDay.Count == 0)
                {
                    dicEmpDay.Add(empDayKey, i + 1);
                }
                else
                {
                    if (dicEmpDay.ContainsKey(empDayKey))
                    {
                        retStr = HRResource.GetResource("第{0}行与第{1}行存在重复记录！", "009018056475");
                        // The message names the earlier row first and the current row second, for
                        // example rows 1 and 3.
                        retStr = string.Format(retStr, dicEmpDay[empDayKey].ToString(), (i + 1).ToString());
                    }
                    else
                    {
                        dicEmpDay.Add(empDayKey, i + 1);
                    }
                }
            }
            return retStr;
        }

        /// <summary>
        /// 上下班名称
        /// </summary>
        private string GetTimeName(int nameIndex)
        {
            // Display names for slot indexes 0 to 15: 0 to 13 are the time slots in the order
            // CheckByService fills them, 14 is the reason and 15 is the attendance day. Any other
            // index throws IndexOutOfRangeException.
            string[] names ={ "班前上班1", "班前下班1", "班前上班2", "班前下班2",
			                "第一段上班时间",  "第一段下班时间", "第二段上班时间",   "第二段下班时间",
                                       "第三段上班时间",   "第三段下班时间", "第四段上班时间", "第四段下班时间",
                                       "第五段上班时间",   "第五段下班时间" ,"补签卡原因","考勤日期"};


            string[] names2 ={ "班前上班1","班前下班1", "班前上班2", "班前下班2",
			                    "第一段上班時間", "第一段下班時間", "第二段上班時間", "第二段下班時間",
                                       "第三段上班時間", "第三段下班時間", "第四段上班時間", "第四段下班時間",
                                       "第五段上班時間", "第五段下班時間",   "補簽卡原因","考勤日期"};

            string[] names3 ={ "On Duty before Shift 1","Off Duty before Shift 1", "On Duty before Shift 2", "Off Duty before Shift 2",
			                   "Start Period 1", "End Period 1", "Start Period 2", "End Period 2",
                               "Start Period 3", "End Period 3", "Start Period 4", "End Period 4",
                               "Start Period 5", "End Period 5",  "Correction Reason","Attendance Date"};


            // Only the exact lowercase culture names zh-cht and en switch tables; any other
            // culture, including a region-specific one such as en-us, gets the first table.
            string currCultureName = HRResource.GetCultureInfo().Name.ToLower();
            string retStr = names[nameIndex];
            switch (currCultureName)
            {
                case "zh-cht":
                    retStr = names2[nameIndex]; break;
                case "en":
                    retStr = names3[nameIndex]; break;
            }
            return retStr;
        }



        /// <summary>
        /// Loads a submitted row into the fields the way Initialize does, but never reads
        /// FSubBillID. Instead, the sub-bill ID becomes the bill ID when the profile flag is set,
        /// or a fresh GUID for each row otherwise.
        /// </summary>
        private void SetValue(DataRow drRow, bool noOtherWF)
        {
            this._ID = DbUtils.GetInt32Value( drRow[ "FID" ] );
            this._empID = DbUtils.GetGuidValue( drRow[ "FEmpID" ] );
            this._sheetNO = DbUtils.GetStringValue( drRow[ "FSheetNo" ] );
            this._reason = DbUtils.GetGuidValue( drRow[ "FReason" ] );
            this._attendDay = DbUtils.GetDateTimeValue( drRow[ "FAttendDay" ] );
            this._tempFrom1 = DbUtils.GetDateTimeValue( drRow[ "FTempFrom1" ] );
            this._tempTo1 = DbUtils.GetDateTimeValue( drRow[ "FTempTo1" ] );
            this._tempFrom2 = DbUtils.GetDateTimeValue( drRow[ "FTempFrom2" ] );
            this._tempTo2 = DbUtils.GetDateTimeValue( drRow[ "FTempTo2" ] );
            this._dutyFrom1 = DbUtils.GetDateTimeValue( drRow[ "FDutyFrom1" ] );
            this._dutyTo1 = DbUtils.GetDateTimeValue( drRow[ "FDutyTo1" ] );
            this._dutyFrom2 = DbUtils.GetDateTimeValue( drRow[ "FDutyFrom2" ] );
            this._dutyTo2 = DbUtils.GetDateTimeValue( drRow[ "FDutyTo2" ] );
            this._dutyFrom3 = DbUtils.GetDateTimeValue( drRow[ "FDutyFrom3" ] );
            this._dutyTo3 = DbUtils.GetDateTimeValue( drRow[ "FDutyTo3" ] );
            this._dutyFrom4 = DbUtils.GetDateTimeValue( drRow[ "FDutyFrom4" ] );
            this._dutyTo4 = DbUtils.GetDateTimeValue( drRow[ "FDutyTo4" ] );
            this._dutyFrom5 = DbUtils.GetDateTimeValue( drRow[ "FDutyFrom5" ] );
            this._dutyTo5 = DbUtils.GetDateTimeValue( drRow[ "FDutyTo5" ] );
            this._checkUser = DbUtils.GetGuidValue( drRow[ "FCheckUser" ] );
            this._checkTime = DbUtils.GetDateTimeValue( drRow[ "FCheckTime" ] );
            this._status = DbUtils.GetInt32Value( drRow[ "FStatus" ] );
            this._isBalance = DbUtils.GetBooleanValue( drRow[ "FIsBalance" ] );
            this._remark = DbUtils.GetStringValue( drRow[ "FRemark" ] );
            this._billID = DbUtils.GetGuidValue( drRow[ "FBillID" ] );
            this._isAgree = DbUtils.GetBooleanValue( drRow[ "FIsAgree" ] );
            this._operator = DbUtils.GetGuidValue( drRow[ "FOperator" ] );
            this._operatorIP = DbUtils.GetStringValue( drRow[ "FOperatorIP" ] );
            this._operatorTime = DbUtils.GetDateTimeValue( drRow[ "FOperateTime" ] );
            this._operatorHost = DbUtils.GetStringValue( drRow[ "FOperatorHost" ] );
            if (noOtherWF)
            {
                // In this mode every row of the batch shares the bill's ID as its sub-bill ID.
                this.SubBillID = this._billID;
            }
            else
            {
                // Each row gets its own new ID, so no two rows of one bill share a sub-bill ID.
                SubBillID = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Writes every field except AgreeUser into the row, converting values through
        /// DbUtils.GetNullValue; the row must already have each listed column, including
        /// FSubBillID.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }

            row["FID"] = DbUtils.GetNullValue(this._ID);
            row["FEmpID"] = DbUtils.GetNullValue(this._empID);
            // FSheetNo is the only value written without going through GetNullValue.
            row["FSheetNo"] = this._sheetNO;
            row["FReason"] = DbUtils.GetNullValue(this._reason);
            row["FAttendDay"] = DbUtils.GetNullValue(this._attendDay);
            row["FTempFrom1"] = DbUtils.GetNullValue(this._tempFrom1);
            row["FTempTo1"] = DbUtils.GetNullValue(this._tempTo1);
            row["FTempFrom2"] = DbUtils.GetNullValue(this._tempFrom2);
            row["FTempTo2"] = DbUtils.GetNullValue(this._tempTo2);
            row["FDutyFrom1"] = DbUtils.GetNullValue(this._dutyFrom1);
            row["FDutyTo1"] = DbUtils.GetNullValue(this._dutyTo1);
            row["FDutyFrom2"] = DbUtils.GetNullValue(this._dutyFrom2);
            row["FDutyTo2"] = DbUtils.GetNullValue(this._dutyTo2);
            row["FDutyFrom3"] = DbUtils.GetNullValue(this._dutyFrom3);
            row["FDutyTo3"] = DbUtils.GetNullValue(this._dutyTo3);
            row["FDutyFrom4"] = DbUtils.GetNullValue(this._dutyFrom4);
            row["FDutyTo4"] = DbUtils.GetNullValue(this._dutyTo4);
            row["FDutyFrom5"] = DbUtils.GetNullValue(this._dutyFrom5);
            row["FDutyTo5"] = DbUtils.GetNullValue(this._dutyTo5);
            row["FCheckUser"] = DbUtils.GetNullValue(this._checkUser);
            row["FCheckTime"] = DbUtils.GetNullValue(this._checkTime);
            row["FStatus"] = DbUtils.GetNullValue(this._status);
            row["FIsBalance"] = DbUtils.GetNullValue(this._isBalance);
            row["FRemark"] = DbUtils.GetNullValue(this._remark);
            row["FBillID"] = DbUtils.GetNullValue(this._billID);
            row["FSubBillID"] = DbUtils.GetNullValue(this._subBillID);
            row["FIsAgree"] = DbUtils.GetNullValue(this._isAgree);
            row["FOperator"] = DbUtils.GetNullValue(this._operator);
            row["FOperatorIP"] = DbUtils.GetNullValue(this._operatorIP);
            row["FOperateTime"] = DbUtils.GetNullValue(this._operatorTime);
            row["FOperatorHost"] = DbUtils.GetNullValue(this._operatorHost);
        }


        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the row the instance was built from; SetValue does not replace it, so after a save
        /// it still refers to the constructor's row, if there was one.
        /// </summary>
        private DataRow _valueCache = null;
        private bool _isNullInstance = false;

        private int _ID;
        private Guid _empID;
        private string _sheetNO;
        private Guid _reason;
        /// <summary>
        /// Read from the row by Initialize, but chosen by SetValue during a save.
        /// </summary>
        private Guid _subBillID;
        private DateTime _attendDay;
        private DateTime _tempFrom1;
        private DateTime _tempTo1;
        private DateTime _tempFrom2;
        private DateTime _tempTo2;
        private DateTime _dutyFrom1;
        private DateTime _dutyFrom2;
        private DateTime _dutyFrom3;
        private DateTime _dutyFrom4;
        private DateTime _dutyFrom5;
        private DateTime _dutyTo1;
        private DateTime _dutyTo2;
        private DateTime _dutyTo3;
        private DateTime _dutyTo4;
        private DateTime _dutyTo5;
        private string _agreeUser;
        private Guid _checkUser;
        private DateTime _checkTime;
        private int _status;
        private bool _isBalance;
        private string _remark;
        private Guid _billID;
        private bool _isAgree;
        private Guid _operator;
        private string _operatorIP;
        private DateTime _operatorTime;
        private string _operatorHost;
        #endregion
    }
}
