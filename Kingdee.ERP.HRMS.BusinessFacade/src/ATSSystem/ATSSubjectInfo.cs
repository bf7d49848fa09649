/*
 * Serves attendance workflow bills whose service type is a string code "1" to "4". Most public
 * methods hand their arguments straight to ATSSubjectInfoDB, and some first turn the code into a
 * fixed service GUID. The methods with their own logic build detail rows in the schema returned by
 * GetDetailStruct. SplitDetailInfo walks a date range against the employee's shift rows and fills
 * each day through FillDetailDataRow. SplitSectDetail intersects a requested window with the shift
 * window from GetMaxAndMinTime and sizes it against GetStanderLaber, while SplitSegDetail measures
 * an explicit start and end. Shift clock times sit on a 1900-01-10 base day, and an end on
 * 1900-01-11 marks a shift that runs into the next day.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.UserSystemDB;
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessRule.ATSSystem;
namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
    /// <summary>
    /// The methods use no instance state. Each one works only from its arguments and fresh
    /// ATSSubjectInfoDB calls, so one instance can be reused for any employee, bill or service
    /// type, and the properties are only a plain holder for bill, user, service, state and date
    /// values.
    /// </summary>
    public class ATSSubjectInfo
    {
        public static readonly string DEFAULT_SHIFT = "1000";
        public static readonly string HOLIDAY_SHIFT = "2"; //旧的流程使用的单据表中将全天替代了特休的字符
        /// <summary>
        /// IsLegal compares this value with the upper-cased FType of a shift row using ordinal
        /// string equality. Only the row side is upper-cased, so this constant must stay in upper
        /// case or no row will ever match it.
        /// </summary>
        public static readonly string HOLIDAYSHIFT = "3419050E-ED5C-4F7E-B3B4-3E4E7E296914";//改成固定了
        public static readonly string SUNDAY_SHIFT = "16";
        /// <summary>
        /// IsRest compares this value with the upper-cased FType of a shift row, so it must also
        /// stay upper case. A row that matches is treated as a rest day by SplitDetailInfo and
        /// GetMaxAndMinTime.
        /// </summary>
        public static readonly string SATURDAYSHIFT = "964F5BF5-C791-4773-BF2F-7174CA618932";
        public static readonly string SATURDAY_SHIFT = "15";
        /// <summary>
        /// These seven backing fields are reached only through the properties below, and none of
        /// the other methods in the class reads them.
        /// </summary>
        private Guid _holidayID;
        private Guid _userID;
        private Guid _billID;
        private string _subject;
        private Guid _serviceID;
        private int _state;
        private DateTime _createDate;

        public Guid HolidayID
        {
            get { return _holidayID; }
            set { _holidayID = value; }
        }

        public Guid UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public Guid BillID
        {
            get { return _billID; }
            set { _billID = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public Guid ServiceID
        {
            get { return _serviceID; }
            set { _serviceID = value; }
        }

        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }



        public ATSSubjectInfo()
        {
        }

        /// <summary>
        /// 获取员工在给定的日期是否为加班班制
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="date">日期</param>
        /// <returns>如果是返回true | 否则返回false</returns>
        public bool IsLegalShift(Guid empID, DateTime date)
        {
            ATSSubjectInfoDB ATSSubjectInfoDB = new ATSSubjectInfoDB();
            // Pure pass-through: the data layer decides the answer for this single employee and
            // date.
            return ATSSubjectInfoDB.ChkIsLegalHoliday(empID, date);
        }

        /// <summary>
        /// 获取用户在该日期的班次是否为休假班次
        /// 加班/节假日/周末为假期班次
        /// </summary>
        /// <param name="empID">用户ID</param>
        /// <param name="date">传入日期</param>
        /// <returns>返回班次是否为休假班次</returns>
        public bool IsHolidayShift(Guid empID, DateTime date)
        {
            bool isOK = false;
            // GetShiftCode yields an empty string when the employee has no shift row for the date.
            // That value falls to the default branch and returns false.
            string shiftCode = GetShiftCode(empID, date);
            // Only the shift ids "02", "03" and "04" count as holiday shifts. The comparison is
            // exact and case-sensitive, so an id with padding or a different length returns false.
            switch (shiftCode)
            {
                case "04":
                    isOK = true;
                    break;
                case "03":
                    isOK = true;
                    break;
                case "02":
                    isOK = true;
                    break;
                default:
                    isOK = false;
                    break;
            }
            return isOK;
        }

        /// <summary>
        /// 获取用户在该日期的班次代码
        /// </summary>
        /// <param name="empID">用户ID</param>
        /// <param name="curTime">传入日期</param>
        /// <returns>返回班次代码</returns>
        private string GetShiftCode(Guid empID, DateTime curTime)
        {
            // The result stays empty when the lookup returns null or no rows, so callers get ""
            // rather than null.
            string shiftID = "";
            ATSSubjectInfoDB pattern = new ATSSubjectInfoDB();
            // Passing the same date as both bounds limits the lookup to one day, and only the
            // first returned row is read if several come back.
            DataTable patternInfo = pattern.GetShiftInfo(empID, curTime, curTime);
            if (patternInfo != null && patternInfo.Rows.Count > 0)
            {
                shiftID = Convert.ToString(patternInfo.Rows[0]["FShiftID"]);
            }
            return shiftID;
        }

        /// <summary>
        /// 判断是否已经存在考勤申请
        /// </summary>
        /// <param name="ServicesType">服务类型</param>
        /// <param name="EmpID">申请人</param>
        /// <returns></returns>
        public bool IsExistSubject(string ServicesType, Guid EmpID)
        {
            bool isOK = false;
            Guid serID = new Guid();
            // Each of the four type codes maps to one fixed service GUID. The same four pairs are
            // repeated in the three-argument overload and in both GetSubjectList overloads, so a
            // change to any mapping has to be made in all four switches.
            switch (ServicesType)
            {
                case "1":
                    serID = new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID);
                    break;
                case "2":
                    serID = new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID);
                    break;
                case "3":
                    serID = new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID);
                    break;
                case "4":
                    serID = new Guid("D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID);
                    break;
                // Any other code, including null, skips the data layer entirely and reports false.
                default:
                    break;
            }
            return isOK;
        }

        /// <summary>
        /// 判断是否已经存在考勤申请
        /// </summary>
        /// <param name="ServicesType">服务类型</param>
        /// <param name="EmpID">申请人</param>
        /// <returns></returns>
        public bool IsExistSubject(string ServicesType, Guid EmpID, Guid processID)
        {
            bool isOK = false;
            Guid serID = new Guid();
            // Same code-to-GUID mapping as the two-argument overload. processID is passed on to
            // the data layer as a further argument.
            switch (ServicesType)
            {
                case "1":
                    serID = new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID, processID);
                    break;
                case "2":
                    serID = new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID, processID);
                    break;
                case "3":
                    serID = new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID, processID);
                    break;
                case "4":
                    serID = new Guid("D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F");
                    isOK = ATSSubjectInfoDB.IsExistSubject(serID, EmpID, processID);
                    break;
                default:
                    break;
            }
            return isOK;
        }

        /// <summary>
        /// 判断是否已经存在备份单据
        /// </summary>
        /// <param name="billID">单据ID</param>
        /// <param name="serviceID">服务ID</param>
        /// <returns>如果不存在返回True||否则返回False</returns>
        public bool IsExistBill(Guid billID, Guid serviceID)
        {
            return ATSSubjectInfoDB.IsExistBill(billID, serviceID);
        }

        /// <summary>
        /// 根据单据ID删除工作流监控表中的单据
        /// </summary>
        /// <param name="BillID">单据ID</param>
        public void DeleteSubjectByID(string BillID, string ServiceType)
        {
            // DeleteBillInfoByID runs through RunInTransaction as a delegate rather than being
            // called directly. The helper is disposed right after Run returns.
            RunInTransaction run = new RunInTransaction();
            RunInTransactionWithParamsDelegate dele =
                new RunInTransactionWithParamsDelegate(DeleteBillInfoByID);
            // Argument order matters here: DeleteBillInfoByID reads list[0] as the ID string and
            // list[1] as the service type, and casts both to string.
            run.Run(dele, BillID, ServiceType);
            run.Dispose();
        }

        /// <summary>
        /// 根据单据ID删除工作流监控表中的单据
        /// </summary>
        /// <param name="list">参数列表</param>
        /// <returns></returns>
        private void DeleteBillInfoByID(params object[] list)
        {
            string BillID = (string)list[0];
            // BillID may hold several IDs joined by commas, so "a,b,c" gives three entries. No
            // trimming is done: "a, b" leaves a leading space on the second ID, an empty string
            // yields one empty entry, and a null BillID throws at Split.
            string[] fID = BillID.Split(',');
            // A second argument that is not a string makes this cast throw InvalidCastException,
            // while null passes through unchanged.
            string ServiceType = (string)list[1];
            ATSSubjectInfoDB.DeleteBillInfoByID(fID, ServiceType);
        }

        /// <summary>
        /// 根据单据ID删除工作流监控表中的单据
        /// </summary>
        /// <param name="BillID">单据ID</param>
        public void DeleteSubjectByBillID(Guid BillID, string ServiceType)
        {
            ATSSubjectInfoDB.DeleteSubjuctByID(BillID, ServiceType);
        }

        /// <summary>
        /// 根据ID值和服务类型删除直送时生成的数据
        /// </summary>
        /// <param name="ID">ID值</param>
        /// <param name="ServiceType">服务类型 1：休假 2：出差 3：加班 4：补签</param>
        public void DeleteATSFlowDataByID(int ID, string ServiceType)
        {
            Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.ATSSubjectInfoDB ds = new Kingdee.ERP.HRMS.DataAccess.ATSSystemDB.ATSSubjectInfoDB();

            string empId = null;

            //删除之前要先得到员工的ID
            if (ServiceType == "1" && ID > 0)
            {
               // The employee is looked up before the delete call, using the same holiday ID the
               // delete acts on. Only type "1" with a positive ID takes this path.
               empId = ds.GetEmpIDByHolidayID(ID);
            }

            // The delete runs for every type and every ID, including non-positive IDs, which skip
            // only the employee lookup above.
            ds.DeleteATSFlowDataByID(ID, ServiceType);

            //更新员工假期统计
            if (!String.IsNullOrEmpty(empId))
            {
                // The holiday limit is recalculated after the delete, so it sees the data as it
                // stands once the delete has run. For other types, or when no employee ID came
                // back, no recalculation happens.
                WfATSHolodayBF.ReCalcHolidayLimit(empId);
            }
        }

        /// <summary>
        /// 根据session串获取单据编号
        /// </summary>
        /// <param name="BillID">单据ID信息</param>
        /// <param name="ServiceType">单据服务类型</param>
        /// <returns></returns>
        public static string GetSheetNoByBillID(Guid BillID, string ServiceType)
        {
            return ATSSubjectInfoDB.GetSheetNoByBillID(BillID, ServiceType);
        }

        /// <summary>
        /// 根据单据获取单据状态值
        /// </summary>
        /// <param name="billID">单据ID</param>
        /// <returns>如果为整数返回状态值||否则返回-1的Int值</returns>
        public static int GetStatusByBillID(Guid billID)
        {
            return ATSSubjectInfoDB.GetStatusByBillID(billID);
        }

        /// <summary>
        /// 根据单据获取单据审批选项值
        /// </summary>
        /// <param name="billID">单据ID</param>
        /// <returns>返回审批选项值</returns>
        public static int GetSumOptionByBillID(Guid billID)
        {
            return ATSSubjectInfoDB.GetSumOptionByBillID(billID);
        }

        /// <summary>
        /// 获取员工的工作流监控信息列表
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="serviceType">工作流类型</param>
        /// <param name="processID"></param>
        /// <returns></returns>
        public DataTable GetSubjectList(Guid empID, string serviceType, Guid processID)
        {
            Guid serID;
            // An unknown service type returns this empty DataTable with no columns rather than
            // null. Callers can test Rows.Count but must not assume any column exists.
            DataTable dt = new DataTable();
            switch (serviceType)
            {
                case "1":
                    serID = new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID, processID);
                    break;
                case "2":
                    serID = new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID, processID);
                    break;
                case "3":
                    serID = new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID, processID);
                    break;
                case "4":
                    serID = new Guid("D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID, processID);
                    break;
                default:
                    break;
            }
            return dt;
        }

        /// <summary>
        /// 获取员工的工作流监控信息列表
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="serviceType">工作流类型</param>
        /// <returns></returns>
        public DataTable GetSubjectList(Guid empID, string serviceType)
        {
            Guid serID;
            DataTable dt = new DataTable();
            // Same four-way mapping as the overload above, without the process argument; unknown
            // codes again give a column-less table.
            switch (serviceType)
            {
                case "1":
                    serID = new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID);
                    break;
                case "2":
                    serID = new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID);
                    break;
                case "3":
                    serID = new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID);
                    break;
                case "4":
                    serID = new Guid("D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F");
                    dt = ATSSubjectInfoDB.GetSubjectList(serID, empID);
                    break;
                default:
                    break;
            }
            return dt;
        }

        /// <summary>
        /// 获取选择的借调类型的单据记录
        /// </summary>
        /// <param name="empID">当前员工ID</param>
        /// <param name="serviceType">当前工作流ID类型  1:休假工作流 2：出差工作流 3：...</param>
        /// <returns>返回选中类型的记录集</returns>
        public DataTable GetDisuseRecord(string empID, string serviceType)
        {
            DataTable dt = new DataTable();
            // Each code calls a different data-layer query instead of passing a service GUID.
            // Codes outside "1" to "4" return the column-less table created above.
            switch (serviceType)
            {
                case "1":
                    dt = ATSSubjectInfoDB.GetDisuseHoliday(empID);
                    break;
                case "2":
                    dt = ATSSubjectInfoDB.GetDisuseTrip(empID);
                    break;
                case "3":
                    dt = ATSSubjectInfoDB.GetDisuseOT(empID);
                    break;
                case "4":
                    dt = ATSSubjectInfoDB.GetDisuseEditAttend(empID);
                    break;
                default:
                    break;
            }
            return dt;
        }

        /// <summary>
        /// 根据单据ID获取单据明细
        /// </summary>
        /// <param name="selEmpID">员工</param>
        /// <param name="holidayID">单据明细</param>
        /// <param name="billID">单据ID</param>
        /// <param name="serviceType">服务类型</param>
        /// <returns>返回单据明细信息列表</returns>
        public DataTable GetDetailInfoList(string selEmpID, string holidayID, Guid billID, string serviceType)
        {
            ATSSubjectInfoDB dt = new ATSSubjectInfoDB();
            return dt.GetDetailInfoList(selEmpID, holidayID, billID, serviceType);
        }

        /// <summary>
        /// 根据指定的日期是否超过一天来生成明细
        /// </summary>
        /// <param name="selEmpID">所有员工</param>
        /// <param name="billID">单据ID</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="serviceType">明细类型</param>
        /// <param name="isFullDay">是否是上一页面传入的全天的值 True:全天 False:非全天</param>
        /// <returns></returns>
        public DataTable GetAllDayDetail(string[] selEmpID, Guid billID, DateTime[] startDate, DateTime[] endDate, string serviceType, bool isFullDay)
        {
            ATSSubjectInfoDB detail = new ATSSubjectInfoDB();
            return detail.GetAllDayDetail(selEmpID, billID, startDate, endDate, serviceType, isFullDay);
        }

        /// <summary>
        /// 根据指定的日期和时间获取特定的明细
        /// </summary>
        /// <param name="selEmpID">员工</param>
        /// <param name="billID">单据ID值</param>
        /// <param name="segDate">指定的日期</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="serviceType">服务类型</param>
        /// <param name="isFullDay">是否是上一页面传入的全天的值true:全天 false:非全天</param>
        /// <returns></returns>
        public DataTable GetSegDetail(string[] selEmpID, Guid billID, DateTime[] segDate, DateTime[] startTime, DateTime[] endTime, string serviceType, bool isFullDay)
        {
            ATSSubjectInfoDB detail = new ATSSubjectInfoDB();
            return detail.GetSegDetail(selEmpID, billID, segDate, startTime, endTime, serviceType, isFullDay);
        }

        /// <summary>
        /// 根据单据ID获取员工列表
        /// </summary>
        /// <param name="billID">单据ID</param>
        /// <returns></returns>
        public DataTable GetBillEmployeeInfo(Guid billID, string ServiceType, int type)
        {
            // Delegates with useBillID set to true, so this overload always asks for the bill-ID
            // form of the lookup.
            return GetBillEmployeeInfo(billID, ServiceType, type, true);
        }

        public DataTable GetBillEmployeeInfo(Guid billID, string ServiceType, int type, bool useBillID)
        {
            ATSSubjectInfoDB dt = new ATSSubjectInfoDB();
            return dt.GetEmployeesByBillID(billID, ServiceType, type, useBillID);
        }

        public DataTable GetBillEmployeeInfoInOneTask(Guid msgID, Guid billID, string ServiceType, int type, bool allInst)
        {
            ATSSubjectInfoDB dt = new ATSSubjectInfoDB();
            return dt.GetEmployeesByMsgID(msgID, billID, ServiceType, type, allInst);
        }
        public DataTable GetBillEmployeeInfoInOneTask(Guid msgID, Guid billID, string ServiceType, int type)
        {
            // Delegates with allInst set to true.
            return GetBillEmployeeInfoInOneTask( msgID,  billID,  ServiceType, type, true);
        }

        /// <summary>
        /// 判断是否旧的流程的单据 
        /// 旧的V7.1.3之前的流程没有BillID
        /// 新的没有员工休假审批发出的消息，员工休假审批会在上级审批后打捞撤销
        /// </summary>
        /// <param name="billID">单据ID</param>
        public bool IsOldWokflowBill(Guid billID)
        {
            ATSSubjectInfoDB dt = new ATSSubjectInfoDB();
            return dt.IsOldWokflowBill(billID);
        }

        /// <summary>
        /// 获取计量单位列表
        /// </summary>
        /// <param name="TypeID">类型ID</param>
        /// <returns></returns>
        public DataTable GetDateUnit(Guid TypeID)
        {
            return ATSSubjectInfoDB.GetDateUnit(TypeID);
        }

        /// <summary>
        /// 插入备忘录记录
        /// </summary>
        /// <param name="BillID"></param>
        /// <param name="Subject"></param>
        /// <param name="EmpID"></param>
        /// <param name="CreateTime"></param>
        /// <param name="ServiceID"></param>
        /// <param name="processID"></param>
        public void InsertBillSubject(Guid BillID, string Subject, Guid EmpID, DateTime CreateTime, Guid ServiceID, Guid processID, int Status)
        {
            ATSSubjectInfoDB.InsertBillSubject(BillID, Subject, EmpID, CreateTime, ServiceID, processID, Status);
        }

        /// <summary>
        /// 更新备忘录记录
        /// </summary>
        /// <param name="BillID"></param>
        /// <param name="Subject"></param>
        /// <param name="EmpID"></param>
        /// <param name="CreateTime"></param>
        /// <param name="ServiceID"></param>
        /// <param name="processID"></param>
        public void UpdateBillSubject(Guid BillID, string Subject, Guid EmpID, DateTime CreateTime, Guid ServiceID,Guid processID, int Status)
        {
            ATSSubjectInfoDB.UpdateBillSubject(BillID, Subject, EmpID, CreateTime, ServiceID,processID, Status);
        }

        public void UpdateBillSubject(Guid BillID, string Subject, Guid EmpID, DateTime CreateTime, Guid ServiceID, int Status)
        {
            ATSSubjectInfoDB.UpdateBillSubject(BillID, Subject, EmpID, CreateTime, ServiceID, Status);
        }

        /// <summary>
        /// 更新指定Id的考勤明细
        /// </summary>
        /// <param name="fID">记录值</param>
        /// <param name="fMainID">父表ID</param>
        /// <param name="length">时长</param>
        /// <param name="serviceType">服务类型</param>
        /// <param name="isFullDay">是否全天</param>
        public void UpdateDetail(int fID, int fMainID, decimal length, string serviceType, bool isFullDay)
        {
            ATSSubjectInfoDB.UpdateDetail(fID, fMainID, length, serviceType, isFullDay);
        }

        /// <summary>
        /// 获取工作流列表
        /// </summary>
        /// <returns>返回工作流列表</returns>
        public DataTable GetServiceList()
        {
            return ATSSubjectInfoDB.GetServiceList();
        }

        /// <summary>
        /// 将直送的数据拆分为详细的明细
        /// </summary>
        /// <param name="EmpID">EmpID</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="isInLegal">是否包含节假日</param>
        /// <param name="isInRest">是否包含周末</param>
        /// <param name="No">ID值</param>
        /// <param name="Type">类型</param>
        /// <returns>拆分好的明细(没有时长的明细)</returns>
        public DataTable SplitDetailInfo(Guid EmpID, DateTime StartDate, DateTime EndDate, bool isInLegal, bool isInRest, int No, int Type)
        {
            DataTable dt;
            DataRow dr;
            DataRow dType;
            ATSSubjectInfoDB subject = new ATSSubjectInfoDB();
            // Shift rows for the whole range are fetched once and walked below with a single
            // cursor. They must come back sorted by FDate ascending, with at most one row per day
            // and FDate holding a bare date; otherwise days after the first mismatch fall back to
            // the default shift.
            DataTable shift = subject.GetShiftInfo(EmpID, StartDate, EndDate);//员工的班次信息(非日期也转换为日期的情况)
            // Row 0 of the default shift supplies check times and FLaborHour for days without a
            // usable shift, so this table must hold at least one row.
            DataTable defShift = subject.GetDefaultShift();//默认班次信息    
            // Adding one day makes the range inclusive: a start on day 2 and an end on day 4 of
            // the same month give a 3-day span, and the loop builds days 2, 3 and 4.
            TimeSpan ts = EndDate.AddDays(1) - StartDate;   //获取时间的差
            DateTime tempDate = StartDate;
            // Cursor into the shift rows. It advances only when the current row's FDate equals the
            // day being built.
            int count = 0;  //获取的员工的班次信息
            int ShiftCount = shift.Rows.Count;
            dt = this.GetDetailStruct(Type);//明细信息的模式
            // An EndDate more than a day before StartDate gives a negative span, and an EndDate
            // one day earlier gives zero; both produce an empty table. If StartDate carries a time
            // of day, TotalDays is fractional and the loop stops at the last whole index below it.
            for (int i = 0; i < ts.TotalDays; i++)
            {
                tempDate = StartDate.AddDays(i);
                // Days match by exact DateTime equality, and the count guard keeps the cursor
                // inside the row collection. A StartDate with a time of day never equals a shift
                // row's date, so every day then takes the default-shift path.
                if (count < ShiftCount && tempDate == Convert.ToDateTime(shift.Rows[count]["FDate"]))
                {
                    dType = shift.Rows[count];
                    count++;
                    // This test compares the row cursor with the number of shift rows.
                    if (count > ShiftCount)
                    {
                        //超过范围直接填默认的数据和班次
                    }
                    else if (IsRest(dType["FType"].ToString()) && !isInRest ||
                        IsLegal(dType["FType"].ToString()) && !isInLegal)
                    {
                        // A rest shift is dropped when isInRest is false, and a holiday shift when
                        // isInLegal is false, so the day gets no detail row at all. Because &&
                        // binds tighter than ||, this reads as (rest and excluded) or (holiday and
                        // excluded).
                        continue;
                    }
                    else if (IsRest(dType["FType"].ToString()) && IsLegal(dType["FType"].ToString()))
                    {
                        //挡板
                    }
                    else
                    {
                        // For an included matched day, a regular shift keeps its own check times.
                        // A rest or holiday shift is first overwritten with the default shift's
                        // times and labor hours, so its length follows the default schedule.
                        dr = dt.NewRow();
                        if (IsRest(dType["FType"].ToString()) || IsLegal(dType["FType"].ToString()))
                        {
                            // These writes go into the row of the local shift table itself, which
                            // is discarded when the method returns.
                            dType["FCheckIn1"] = defShift.Rows[0]["FCheckIn1"];
                            dType["FCheckOut1"] = defShift.Rows[0]["FCheckOut1"];
                            dType["FCheckIn2"] = defShift.Rows[0]["FCheckIn2"];
                            dType["FCheckOut2"] = defShift.Rows[0]["FCheckOut2"];
                            dType["FCheckIn3"] = defShift.Rows[0]["FCheckIn3"];
                            dType["FCheckOut3"] = defShift.Rows[0]["FCheckOut3"];
                            dType["FCheckIn4"] = defShift.Rows[0]["FCheckIn4"];
                            dType["FCheckOut4"] = defShift.Rows[0]["FCheckOut4"];
                            dType["FCheckIn5"] = defShift.Rows[0]["FCheckIn5"];
                            dType["FCheckOut5"] = defShift.Rows[0]["FCheckOut5"];
                            dType["FLaborHour"] = defShift.Rows[0]["FLaborHour"];
                        }
                        dr["FEmpID"] = EmpID;
                        FillDetailDataRow(dType, ref dr, No, Type);
                        dt.Rows.Add(dr);
                        // continue skips the default fill below. That fill is reached only by days
                        // without a matching row and by the two matched branches whose bodies are
                        // empty.
                        continue;
                    }
                }
                else
                {
                    // For a day with no shift row, a detached row is made from the shift table's
                    // schema and never added to it. Its other columns stay DBNull, so
                    // FillDetailDataRow finds no card times. These days are added whatever
                    // isInRest and isInLegal say, because the flags are tested only against
                    // matched rows.
                    dType = shift.NewRow();
                    dType["FShiftID"] = defShift.Rows[0]["FShiftID"];
                }
                // Default fill: stamps the day, then copies all five check-in/out pairs and
                // FLaborHour from default row 0, overwriting whatever a matched row held.
                dType["FDate"] = tempDate;
                dType["FCheckIn1"] = defShift.Rows[0]["FCheckIn1"];
                dType["FCheckOut1"] = defShift.Rows[0]["FCheckOut1"];
                dType["FCheckIn2"] = defShift.Rows[0]["FCheckIn2"];
                dType["FCheckOut2"] = defShift.Rows[0]["FCheckOut2"];
                dType["FCheckIn3"] = defShift.Rows[0]["FCheckIn3"];
                dType["FCheckOut3"] = defShift.Rows[0]["FCheckOut3"];
                dType["FCheckIn4"] = defShift.Rows[0]["FCheckIn4"];
                dType["FCheckOut4"] = defShift.Rows[0]["FCheckOut4"];
                dType["FCheckIn5"] = defShift.Rows[0]["FCheckIn5"];
                dType["FCheckOut5"] = defShift.Rows[0]["FCheckOut5"];
                dType["FLaborHour"] = defShift.Rows[0]["FLaborHour"];
                dr = dt.NewRow();
                // FEmpID is set here because FillDetailDataRow writes only the key, date, time,
                // length and flag columns.
                dr["FEmpID"] = EmpID;
                FillDetailDataRow(dType, ref dr, No, Type);
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 判断是否周末班次
        /// </summary>
        /// <param name="ShiftType"></param>
        /// <returns></returns>
        private bool IsRest(string ShiftType)
        {
            return ShiftType.ToUpper()== SATURDAYSHIFT;
        }

        /// <summary>
        /// 判断是否为节假日班次
        /// </summary>
        /// <param name="ShiftType"></param>
        /// <returns></returns>
        private bool IsLegal(string ShiftType)
        {
            return ShiftType.ToUpper() == HOLIDAYSHIFT;
        }

        /// <summary>
        /// 获取考勤明细信息的模式
        /// </summary>
        /// <param name="Type">类型</param>
        /// <returns></returns>
        public DataTable GetDetailStruct(int Type)
        {
            ATSSubjectInfoDB subject = new ATSSubjectInfoDB();
            return subject.GetDetailStruct(Type);
        }

        /// <summary>
        /// 将班次的初始和结束时间转换为明细的时间
        /// </summary>
        /// <param name="shiftRow">班次的行记录</param>
        /// <param name="detailRow">明细的行记录</param>
        /// <param name="No">相应的ID</param>
        /// <param name="Type">类型</param>
        private void FillDetailDataRow(DataRow shiftRow, ref DataRow detailRow, int No, int Type)
        {
            // The seeds are reversed extremes, so the first complete pair replaces both: the
            // earliest check-in becomes startDate and the latest check-out becomes endDate.
            DateTime endDate = DateTime.MinValue;
            DateTime startDate = DateTime.MaxValue;
            decimal Length = 0;
            // A pair counts only when both ends are present. A pair with one side DBNull adds no
            // hours and does not move the bounds.
            for (int i = 1; i <= 5; i++)
            {
                string ci = "FCheckIn" + i.ToString();
                string co = "FCheckOut" + i.ToString();
                if (shiftRow[ci] != DBNull.Value && shiftRow[co] != DBNull.Value)
                {
                    DateTime tmp1 = DateTime.Parse(shiftRow[ci].ToString());
                    DateTime tmp2 = DateTime.Parse(shiftRow[co].ToString());
                    TimeSpan ts = tmp2 - tmp1;
                    // Length is the sum of the worked pairs, not end minus start: pairs
                    // 08:00–12:00 and 13:00–17:00 give 4 + 4 = 8 hours, while the bounds are 08:00
                    // and 17:00. Times are parsed from the string form of each value, so they must
                    // parse under the current culture.
                    Length += Convert.ToDecimal(ts.TotalHours);
                    if (startDate > tmp1)
                    {
                        startDate = tmp1;
                    }
                    if (endDate < tmp2)
                    {
                        endDate = tmp2;
                    }
                }
            }
            // A shift with no first check-in but both card-time limits uses those limits as the
            // bounds instead. The hour total from the loop above is kept as it is.
            if (shiftRow["FCheckIn1"] is DBNull //无考勤时间的班制
                && shiftRow["FCardTimeFrom"] != DBNull.Value
                && shiftRow["FCardTimeTo"] != DBNull.Value)
            {
                startDate = DateTime.Parse(shiftRow["FCardTimeFrom"].ToString());
                endDate = DateTime.Parse(shiftRow["FCardTimeTo"].ToString());
            }
            // FDate must hold a DateTime value; the direct cast throws for DBNull or for a string.
            DateTime date = (DateTime)shiftRow["FDate"];
            // Type 2 writes the trip columns and every other Type writes the holiday columns, so
            // the schema GetDetailStruct returns for that Type must contain them.
            if (Type == 2)
            {
                detailRow["FTripID"] = No;
                detailRow["FTripDate"] = date;
            }
            else
            {
                detailRow["FHolidayID"] = No;
                detailRow["FLeaveDate"] = date;
            }
            //都强制以当前的日期转来转去,流水号在这里有利
            detailRow["FStartTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + startDate.ToString("HH:mm"));
            detailRow["FEndTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + endDate.ToString("HH:mm"));

            //为了流水吧,搞到这样,还是有比较好的办法处理...
            int temp = startDate.Day;
            // The day part of the parsed time places the clock relative to the detail date. Shift
            // times sit on day 10 of the base month, so day 9 moves one day back, day 11 one day
            // forward, and day 10 or any other day stays put. With no pairs and no card times, the
            // seeds give day 31 and clock 23:59, so the row starts at 23:59 on the detail date.
            switch (temp)
            {
                case 9: detailRow["FStartTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + startDate.ToString("HH:mm")).AddDays(-1); break;
                case 11: detailRow["FStartTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + startDate.ToString("HH:mm")).AddDays(1); break;
                case 10:
                default: detailRow["FStartTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + startDate.ToString("HH:mm")); break;
            }
            // Same placement for the end. A check-out at 06:00 on day 11 for detail date D gives
            // D+1 at 06:00, while the untouched MinValue seed (day 1) gives 00:00 on D.
            temp = endDate.Day;
            switch (temp)
            {
                case 9: detailRow["FEndTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + endDate.ToString("HH:mm")).AddDays(-1); break;
                case 11: detailRow["FEndTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + endDate.ToString("HH:mm")).AddDays(1); break;
                case 10:
                default: detailRow["FEndTime"] = Convert.ToDateTime(date.ToString("yyyy-MM-dd") + " " + endDate.ToString("HH:mm")); break;
            }

            // A non-null FLaborHour replaces the computed total. Only when it is DBNull is the
            // pair sum used, rounded to two decimals with Math.Round's default to-even rule, so
            // 7.125 becomes 7.12.
            if (shiftRow["FLaborHour"] is DBNull)
            {
                detailRow["FLength"] = Math.Round(Length, 2);
            }
            else
            {
                detailRow["FLength"] = Convert.ToDecimal(shiftRow["FLaborHour"]);
            }
            // Rows from this path are always full-day and unbalanced, with a zero balance length.
            detailRow["FIsFullDay"] = true;
            detailRow["FIsBalance"] = false;
            detailRow["FBalanceLength"] = 0;
        }

        /// <summary>
        /// 根据指定的日期和时间获取特定的明细
        /// </summary>
        /// <param name="EmpID">员工ID</param>
        /// <param name="nowDate">日期</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="No">ID值</param>
        /// <param name="Type">服务类型</param>
        /// <param name="isHarfDay">是否半天 true:半天 false:非半天</param>
        /// <returns></returns>
        public DataTable SplitSectDetail(Guid EmpID, DateTime nowDate, DateTime startTime, DateTime endTime, int No, int Type, Boolean isHarfDay)
        {
            // The table comes back with no rows whenever the requested window misses the shift, so
            // callers can tell by Rows.Count.
            DataTable dt = GetDetailStruct(Type);
            DataRow dr = dt.NewRow();
            #region 得到班次的起始和结束的可刷的时间
            DateTime sTime = nowDate;
            DateTime eTime = nowDate;
            // sTime and eTime start as the shift window: the earliest check-in and latest
            // check-out on the base day, or the default shift's limits for a rest or holiday day.
            sTime = GetMaxAndMinTime(EmpID, nowDate, 1);
            eTime = GetMaxAndMinTime(EmpID, nowDate, 2);
            // Untrimmed copies of the shift window, used later to work out how much of a full day
            // the request cuts off.
            DateTime standerSTime = sTime;
            DateTime standerETime = eTime;
            #endregion

            #region 与班次时间取交集
            DateTime tSTime;
            // startTime equal to DateTime.MinValue means no start was given, and endTime equal to
            // DateTime.MaxValue means no end was given. The requested times are compared as full
            // DateTime values, date part included, against the base-day shift times.
            if (eTime.Date == DateTime.Parse("1900-01-11"))//跨天的情况
            {
                // tSTime restates the shift start's clock on the base day, as the lower limit for
                // the one-sided checks in this branch.
                tSTime = DateTime.Parse("1900-01-10 " + sTime.ToString("HH:mm"));
                if (startTime == DateTime.MinValue)             //起始时间无效
                {
                    if (endTime < tSTime)       //结束时间无效 只修改起始时间 以结束时间做交集 错误数据！
                    {
                        // The end lies before the shift start, so there is no overlap and the
                        // empty table is returned.
                        return dt;
                    }
                    else
                    {
                        // With no start given, the request end becomes the end of the
                        // intersection, while the shift start stays as it is.
                        eTime = endTime;
                    }
                }
                else if (endTime == DateTime.MaxValue)                  //结束时间无效
                {
                    if (startTime >= tSTime)    //只修改结束时间 以起始时间做交集
                    {
                        // A start before the shift start is ignored, so sTime keeps the shift
                        // start. eTime stays the shift end, for example 22:00 to 06:00 the next
                        // day for a night shift.
                        sTime = startTime;
                    }
                }
                else //起始结束时间都有效   产生的交集在正常时间区域里或占用了相关的时间区域
                {
                    // With both ends given, disjoint windows return the empty table and a later
                    // start narrows sTime. The end is then taken as given, without clamping to the
                    // shift end, so an endTime past the shift end lengthens the result.
                    if (endTime < sTime)     //结束时间开始时间之前 发生错误 不进行计算
                    {
                        return dt;
                    }
                    else if (startTime > eTime)
                    {
                        return dt;
                    }
                    else if (startTime > sTime)
                    {
                        sTime = startTime;
                    }
                    else
                    { }
                    eTime = endTime;                //两种属于交集的情况可以合并
                }
            }
            else
            {
                // Same-day shift: each given end is clamped into the shift window. A shift of
                // 08:00–17:00 with a request of 10:00–15:00 leaves 10:00 and 15:00, while a
                // request of 07:00–18:00 leaves 08:00 and 17:00.
                if (startTime == DateTime.MinValue)             //起始时间无效
                {
                    if (endTime < sTime)        //结束时间无效 只修改起始时间 以结束时间做交集 错误数据！
                    {
                        return dt;
                    }
                    else if (endTime < eTime)
                    {
                        eTime = endTime;
                    }
                }
                else if (endTime == DateTime.MaxValue)                  //结束时间无效
                {
                    // With only a start given, a start at or after the shift end leaves nothing,
                    // and the empty table is returned.
                    if (startTime >= eTime)     //只修改结束时间 以起始时间做交集
                    {
                        return dt;
                    }
                    else if (startTime > sTime)
                    {
                        sTime = startTime;
                    }
                }
                else //起始结束时间都有效   产生的交集在正常时间区域里或占用了相关的时间区域
                {
                    if (endTime < sTime)    //结束时间开始时间之前 发生错误 不进行计算
                    {
                        return dt;
                    }
                    else if (startTime > eTime)
                    {
                        return dt;
                    }
                    else if (startTime > sTime)
                    {
                        sTime = startTime;
                    }
                    else
                    { }
                    // The end is only pulled in, never pushed out, so on a same-day shift the
                    // result stays inside the shift window.
                    if (endTime < eTime)
                    {
                        eTime = endTime;                //两种属于交集的情况可以合并
                    }
                }
            }
            #endregion

            #region 生成明细
            //生成明细
            if (Type == 2)
            {
                // Type 2 fills the trip key and date, and every other Type fills the holiday key
                // and date. Only the date part of nowDate is kept.
                dr["FTripID"] = No;
                dr["FTripDate"] = nowDate.Date;
            }
            else
            {
                dr["FHolidayID"] = No;
                dr["FLeaveDate"] = nowDate.Date;
            }

            // The clock times are moved onto nowDate. The end goes onto the next calendar day when
            // eTime, after the intersection, still lies on 1900-01-11.
            dr["FStartTime"] = Convert.ToDateTime(nowDate.ToString("yyyy-MM-dd") + " " + sTime.ToString("HH:mm"));
            if (eTime.Date == DateTime.Parse("1900-01-11"))         //跨天的情况
            {
                dr["FEndTime"] = Convert.ToDateTime(nowDate.AddDays(1).ToString("yyyy-MM-dd") + " " + eTime.ToString("HH:mm"));
            }
            else
            {
                dr["FEndTime"] = Convert.ToDateTime(nowDate.ToString("yyyy-MM-dd") + " " + eTime.ToString("HH:mm"));
            }
            // Length is the raw span of the intersected window, including any break inside it,
            // which is why it is compared with the standard hours next.
            TimeSpan ts = eTime - sTime;
            decimal length = Convert.ToDecimal(ts.TotalHours);
            decimal sLength = GetStanderLaber(EmpID, nowDate.Date);     //到底的工时
            bool isFullDay = false;
            // When the span reaches the standard hours, the length is capped at them and then
            // reduced by the part of the shift the request cut off. For a shift of 08:00–18:00
            // with 8 standard hours, a request of 09:00–18:00 spans 9 ≥ 8, giving 8 − 1 = 7 hours
            // and not a full day.
            if (length >= sLength)                  //全天
            {
                length = sLength;
                isFullDay = true;
                if (sTime > standerSTime)
                {
                    TimeSpan ats = sTime - standerSTime;
                    length = sLength - Convert.ToDecimal(ats.TotalHours);
                    isFullDay = false;
                }
                if (eTime < standerETime)
                {
                    TimeSpan ats = standerETime - eTime;
                    length = sLength - Convert.ToDecimal(ats.TotalHours);
                    isFullDay = false;
                }
                // When both ends were trimmed, this result replaces the single-side ones above by
                // subtracting both gaps. On the same shift, a request of 09:00–17:00 spans 8 and
                // gives 8 − (1 + 1) = 6.
                if (sTime > standerSTime && eTime < standerETime)
                {
                    decimal tmpFulltime = 0;
                    TimeSpan tmpTimeBefore = sTime - standerSTime;
                    tmpFulltime = Convert.ToDecimal(tmpTimeBefore.TotalHours);
                    TimeSpan tmpTimeAfter = standerETime - eTime;
                    tmpFulltime += Convert.ToDecimal(tmpTimeAfter.TotalHours);
                    length = sLength - tmpFulltime;
                    isFullDay = false;
                }
            }
            else
            {
                // A span shorter than the standard hours keeps its raw length and is never
                // full-day.
                isFullDay = false;
            }
            // A half-day request always clears FIsFullDay, whatever the computed flag.
            if (isHarfDay) //如果是半天的
            {
                dr["FIsFullDay"] = false;
            }
            else
            {
                dr["FIsFullDay"] = isFullDay;
            }

            // Only Type 1 half-day requests are sized as half the standard hours, so 8 standard
            // hours give 4.00. Half-day requests of other types keep the computed length.
            if (Type == 1 && isHarfDay != false)
            {
                dr["FLength"] = Math.Round((sLength / 2), 2);
            }
            else
            {
                dr["FLength"] = Math.Round(length, 2);
            }

            // This overload does not write FEmpID, unlike the six-argument overload, which sets it
            // before adding the row.
            dr["FIsBalance"] = false;
            dr["FBalanceLength"] = 0;

            dt.Rows.Add(dr);
            #endregion
            return dt;
        }

        /// <summary>
        /// 根据指定的日期和时间获取特定的明细
        /// </summary>
        /// <param name="EmpID">员工ID</param>
        /// <param name="nowDate">日期</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="No">ID值</param>
        /// <param name="Type">服务类型</param>
        /// <returns></returns>
        public DataTable SplitSectDetail(Guid EmpID, DateTime nowDate, DateTime startTime, DateTime endTime, int No, int Type)
        {
            // Same window intersection and length rules as the overload with isHarfDay, without
            // the half-day handling. A change to the logic in one overload needs the same change
            // in the other.
            DataTable dt = GetDetailStruct(Type);
            DataRow dr = dt.NewRow();
            #region 得到班次的起始和结束的可刷的时间

            DateTime sTime = nowDate;
            DateTime eTime = nowDate;
            sTime = GetMaxAndMinTime(EmpID, nowDate, 1);
            eTime = GetMaxAndMinTime(EmpID, nowDate, 2);
            DateTime standerSTime = sTime;         //到底的起始时间
            DateTime standerETime = eTime;         //到底的结束时间
            #endregion

            #region 与班次时间取交集

            DateTime tSTime;
            // Identical branch logic: cross-day shifts take endTime unclamped, same-day shifts
            // clamp both ends, and disjoint windows return the empty table.
            if (eTime.Date == DateTime.Parse("1900-01-11"))//跨天的情况
            {
                tSTime = DateTime.Parse("1900-01-10 " + sTime.ToString("HH:mm"));
                if (startTime == DateTime.MinValue)             //起始时间无效
                {
                    if (endTime < tSTime)       //结束时间无效 只修改起始时间 以结束时间做交集 错误数据！
                    {
                        return dt;
                    }
                    else
                    {
                        eTime = endTime;
                    }
                }
                else if (endTime == DateTime.MaxValue)                  //结束时间无效
                {
                    if (startTime >= tSTime)    //只修改结束时间 以起始时间做交集
                    {
                        sTime = startTime;
                    }
                }
                else //起始结束时间都有效   产生的交集在正常时间区域里或占用了相关的时间区域
                {
                    if (endTime < sTime)     //结束时间开始时间之前 发生错误 不进行计算
                    {
                        return dt;
                    }
                    else if (startTime > eTime)
                    {
                        return dt;
                    }
                    else if (startTime > sTime)
                    {
                        sTime = startTime;
                    }
                    else
                    { }
                    eTime = endTime;                //两种属于交集的情况可以合并
                }
            }
            else
            {
                if (startTime == DateTime.MinValue)             //起始时间无效
                {
                    if (endTime < sTime)        //结束时间无效 只修改起始时间 以结束时间做交集 错误数据！
                    {
                        return dt;
                    }
                    else if (endTime < eTime)
                    {
                        eTime = endTime;
                    }
                }
                else if (endTime == DateTime.MaxValue)                  //结束时间无效
                {
                    if (startTime >= eTime)     //只修改结束时间 以起始时间做交集
                    {
                        return dt;
                    }
                    else if (startTime > sTime)
                    {
                        sTime = startTime;
                    }
                }
                else //起始结束时间都有效   产生的交集在正常时间区域里或占用了相关的时间区域
                {
                    if (endTime < sTime)    //结束时间开始时间之前 发生错误 不进行计算
                    {
                        return dt;
                    }
                    else if (startTime > eTime)
                    {
                        return dt;
                    }
                    else if (startTime > sTime)
                    {
                        sTime = startTime;
                    }
                    else
                    { }
                    if (endTime < eTime)
                    {

                        eTime = endTime;                //两种属于交集的情况可以合并
                    }
                }
            }
            #endregion

            #region 生成明细

            //生成明细
            if (Type == 2)
            {
                dr["FTripID"] = No;
                dr["FTripDate"] = nowDate.Date;
            }
            else
            {
                dr["FHolidayID"] = No;
                dr["FLeaveDate"] = nowDate.Date;
            }

            dr["FStartTime"] = Convert.ToDateTime(nowDate.ToString("yyyy-MM-dd") + " " + sTime.ToString("HH:mm"));
            if (eTime.Date == DateTime.Parse("1900-01-11"))         //跨天的情况
            {
                dr["FEndTime"] = Convert.ToDateTime(nowDate.AddDays(1).ToString("yyyy-MM-dd") + " " + eTime.ToString("HH:mm"));
            }
            else
            {
                dr["FEndTime"] = Convert.ToDateTime(nowDate.ToString("yyyy-MM-dd") + " " + eTime.ToString("HH:mm"));
            }
            TimeSpan ts = eTime - sTime;
            decimal length = Convert.ToDecimal(ts.TotalHours);
            decimal sLength = GetStanderLaber(EmpID, nowDate.Date);     //到底的工时

            bool isFullDay = false;
            // Same capping as the other overload. On an 8-hour shift of 08:00–17:00, a request of
            // 08:00–12:00 spans 4, below the standard, so the raw 4.00 is kept and the day is not
            // full.
            if (length >= sLength)                  //全天
            {
                length = sLength;
                isFullDay = true;
                if (sTime > standerSTime)
                {
                    TimeSpan ats = sTime - standerSTime;
                    length = sLength - Convert.ToDecimal(ats.TotalHours);
                    isFullDay = false;
                }
                if (eTime < standerETime)
                {
                    TimeSpan ats = standerETime - eTime;
                    length = sLength - Convert.ToDecimal(ats.TotalHours);
                    isFullDay = false;
                }
                if (sTime > standerSTime && eTime < standerETime)
                {
                    decimal tmpFulltime = 0;
                    TimeSpan tmpTimeBefore = sTime - standerSTime;
                    tmpFulltime = Convert.ToDecimal(tmpTimeBefore.TotalHours);
                    TimeSpan tmpTimeAfter = standerETime - eTime;
                    tmpFulltime += Convert.ToDecimal(tmpTimeAfter.TotalHours);
                    length = sLength - tmpFulltime;
                    isFullDay = false;
                }
            }
            // FIsFullDay comes only from the capping step here, since this overload has no
            // half-day flag.
            dr["FIsFullDay"] = isFullDay;
            dr["FLength"] = Math.Round(length, 2);
            dr["FIsBalance"] = false;
            dr["FBalanceLength"] = 0;
            // This overload records the employee on the row before adding it.
            dr["FEmpID"] = EmpID;

            dt.Rows.Add(dr);
            #endregion
            return dt;
        }

        /// <summary>
        /// 根据指定的起始、结束日期和时间获取特定的明细
        /// </summary>
        /// <param name="EmpID">员工ID</param>
        /// <param name="curDate">日期</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="No">ID值</param>
        /// <param name="Type">类型</param>
        /// <param name="isHalfDay">是否半天 true:半天 false:非半天</param>
        /// <returns></returns>
        public DataTable SplitSegDetail(Guid EmpID, DateTime curDate, DateTime startDate, DateTime startTime, DateTime endDate, DateTime endTime, int No, int Type, bool isHalfDay)
        {
            // Unlike the SplitSectDetail overloads, no shift window is consulted. The row runs
            // exactly from startDate's day at startTime's clock to endDate's day at endTime's
            // clock.
            DataTable dt = GetDetailStruct(Type);
            DataRow dr = dt.NewRow();
            if (Type == 2)
            {
                dr["FTripID"] = No;
                dr["FTripDate"] = curDate.Date;
            }
            else
            {
                dr["FHolidayID"] = No;
                dr["FLeaveDate"] = curDate.Date;
            }
            // Dates and clock times come from separate arguments. A startDate D with startTime
            // 22:00 and an endDate D+1 with endTime 06:00 give an 8-hour span.
            DateTime sTime = Convert.ToDateTime(startDate.ToString("yyyy-MM-dd") + " " + startTime.ToString("HH:mm"));
            dr["FStartTime"] = sTime;
            DateTime eTime = Convert.ToDateTime(endDate.ToString("yyyy-MM-dd") + " " + endTime.ToString("HH:mm"));
            dr["FEndTime"] = eTime;
            // Segment rows are never marked full-day.
            dr["FIsFullDay"] = false;
            // An end earlier than the start is not rejected, so the span and the stored length
            // come out negative.
            TimeSpan ts = eTime - sTime;
            decimal length = Convert.ToDecimal(ts.TotalHours);
            decimal sLength = GetStanderLaber(EmpID, curDate.Date);//到底的工时
            // A half-day row takes half of curDate's standard hours for any Type, so 7.5 standard
            // hours give 3.75. Otherwise the raw span is rounded to two decimals.
            if (isHalfDay)
            {
                dr["FLength"] = Math.Round((sLength / 2), 2);
            }
            else
            {
                dr["FLength"] = Math.Round(length, 2);
            }

            // Only the balance length is reset here; this method writes neither FIsBalance nor
            // FEmpID.
            dr["FBalanceLength"] = 0;
            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// 获取员工一天的标准班制时间(如果包含节假日或者周末的情况 就要拿默认的时间，因为这个时间是强制的)
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="curDate"></param>
        /// <returns></returns>
        public decimal GetStanderLaber(Guid empID, DateTime curDate)
        {

            decimal standerLength = 0;   //上班到底时间
            ATSSubjectInfoDB subject = new ATSSubjectInfoDB();
            // Uses the first shift row of the day without checking its FType, so a rest or holiday
            // row with its own non-zero FLaborHour keeps that value.
            DataTable shift = subject.GetShiftInfo(empID, curDate, curDate);
            DataTable defShift = subject.GetDefaultShift();
            if (shift.Rows.Count > 0)
            {
                standerLength = shift.Rows[0]["FLaborHour"] is DBNull ? 0 : Convert.ToDecimal(shift.Rows[0]["FLaborHour"]);
                // A DBNull or zero FLaborHour falls back to the default shift, as does a day with
                // no shift row at all, so the default table must hold at least one row.
                if (standerLength == 0)
                {
                    // The default value is converted through its string form, so it must parse as
                    // a decimal under the current culture. A DBNull default becomes an empty
                    // string and throws FormatException.
                    standerLength = Convert.ToDecimal(defShift.Rows[0]["FLaborHour"].ToString());
                }
            }
            else
            {
                standerLength = Convert.ToDecimal(defShift.Rows[0]["FLaborHour"].ToString());
            }
            return standerLength;
        }

        /// <summary>
        /// Rounds half up by shifting the decimal point, adding 0.5 and flooring. For example, 1.25
        /// with digit 1 gives 12.5 + 0.5 = 13, so 1.3. Ties go toward positive infinity, so −1.25
        /// gives −1.2.
        /// </summary>
        private double Round(double value, int digit)
        {
            double m = Math.Pow(10, digit);//舍入因子   
            double n = value * m;
            n = n + 0.5;
            return Math.Floor(n) / m;
        }

        /// <summary>
        /// 获取最大可刷时间和最小可刷时间
        /// </summary>
        /// <param name="EmpID">员工ID</param>
        /// <param name="curDate">日期</param>
        /// <param name="Flag">标识 1：起始时间 2：结束时间</param>
        /// <returns></returns>
        private DateTime GetMaxAndMinTime(Guid EmpID, DateTime curDate, int Flag)
        {
            DateTime result = DateTime.MinValue;
            // Reversed seeds on the base day, so the first complete pair sets both bounds. The
            // scan keeps the earliest check-in and the latest check-out of the five pairs.
            DateTime startTime = DateTime.Parse("1900-01-10 23:59:59");
            DateTime endTime = DateTime.Parse("1900-01-10 00:00:00");
            ATSSubjectInfoDB subject = new ATSSubjectInfoDB();
            DataTable shift = subject.GetShiftInfo(EmpID, curDate, curDate);
            DataTable defShift = subject.GetDefaultShift();
            // Only a regular shift row is scanned. No row, a rest row or a holiday row all use the
            // default shift instead.
            if (shift.Rows.Count > 0 && !IsRest(shift.Rows[0]["FType"].ToString())
                && !IsLegal(shift.Rows[0]["FType"].ToString()))
            {
                for (int i = 1; i <= 5; i++)
                {
                    string ci = "FCheckIn" + i.ToString();
                    string co = "FCheckOut" + i.ToString();
                    if (shift.Rows[0][ci] != DBNull.Value && shift.Rows[0][co] != DBNull.Value)
                    {
                        DateTime tmp1 = DateTime.Parse(shift.Rows[0][ci].ToString());
                        DateTime tmp2 = DateTime.Parse(shift.Rows[0][co].ToString());
                        if (endTime < tmp2)
                        {
                            endTime = tmp2;
                        }
                        if (startTime > tmp1)
                        {
                            startTime = tmp1;
                        }
                    }
                }
                // Flag 1 returns the start bound, and any other value returns the end bound on
                // this path. If no pair was complete, the seeds come back as 23:59:59 for the
                // start and 00:00:00 for the end.
                if (Flag == 1)
                {
                    result = startTime;
                }
                else
                {
                    result = endTime;
                }
            }
            else
            {
                // The default path returns the default row's first check-in and second check-out.
                // A Flag other than 1 or 2 leaves DateTime.MinValue.
                if (Flag == 1)
                {
                    result = DateTime.Parse(defShift.Rows[0]["FCheckIn1"].ToString());
                }
                else if (Flag == 2)
                {
                    result = DateTime.Parse(defShift.Rows[0]["FCheckOut2"].ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// 获取用户的工作范围码
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string GetUserRangesCode(string userID)
        {
            ATSSubjectInfoDB detail = new ATSSubjectInfoDB();
            return detail.GetUserRangesCode(userID);
        }

        /// <summary>
        /// 获取批量的班次明细详细
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataTable GetBatchDetailInfo(DataTable dt)
        {
            ATSSubjectInfoDB detail = new ATSSubjectInfoDB();
            return detail.GetBatchDetailInfo(dt);
        }

        /// <summary>
        /// 判断单据是否全部终审
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="billID"></param>
        /// <returns></returns>
        public bool IsAllTerminated(int serviceType, Guid billID)
        {
            ATSSubjectInfoDB aSubject = new ATSSubjectInfoDB();
            return aSubject.IsAllTerminated(serviceType, billID);
        }
    }
}
