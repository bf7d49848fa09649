/*
 * Holds one recalculation schedule record, loaded by id through ReCalculateRegularDB or taken from
 * a DataRow, with each column mapped to a field. Save inserts when the instance was built empty
 * and updates the cached row otherwise; SaveWithTrans, Delete and Update run the same steps inside
 * RunInTransaction. GetNextExecuteTime works out the next run time from the schedule kind, the
 * Which fields and the time of day in ExecuteTime. ReCalculateRegularCollection wraps an ArrayList
 * and loads each entry by id from the first column of a reader or table, which costs one query per
 * row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    /// <summary>
    /// 描述 ReCalculateRegular 类型的实例的简单类。
    /// </summary>
    public class ReCalculateRegular
    {
        /// <summary>
        /// This is the row the instance was read from or inserted through. DoUpdate writes into it
        /// and saves its table.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// This flag is true only for instances built by the parameterless constructor, and only
        /// until their first insert. Save and SaveWithTrans use it to choose between insert and
        /// update.
        /// </summary>
        private bool _isNullInstance;

        private Guid _regular_id;
        private Guid _target_id;
        private RegularExecuteType _executetype;
        private RegularDataStoreType _storetype;
        private int _whichweek;
        private int _whichweekday;
        private int _whichquarter;
        private int _whichyear;
        private int _whichmonth;
        private int _whichday;
        private DateTime _executetime;
        private Guid _job_id;
        private DateTime _startexecutetime;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReCalculateRegular()
        {
            // A new record gets a fresh id, a monthly schedule on day 1 and the current time as
            // execute and start time. Target_ID stays empty because it has no setter.
            _isNullInstance = true;
            _regular_id = Guid.NewGuid();
            _target_id = Guid.Empty;
            _executetype = RegularExecuteType.EachMonthDay;
            _whichweek = 0;
            _whichweekday = 0;
            _whichquarter = 0;
            _whichyear = 0;
            _whichmonth = 1;
            _whichday = 1;
            _executetime = System.DateTime.Now;
            _job_id = Guid.Empty;
            _startexecutetime = System.DateTime.Now;
            _storetype = RegularDataStoreType.EachMonth;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReCalculateRegular(Guid Regular_ID)
        {
            _isNullInstance = false;
            Initialize(Regular_ID);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReCalculateRegular(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }

        //################################################################################
        //以下是类中的所有属性和方法
        //################################################################################
        private void Initialize(Guid Regular_ID)
        {
            // The id is passed as a string. When no row comes back, an ArgumentNullException is
            // thrown instead of returning an empty instance.
            DataTable dt = ReCalculateRegularDB.Instance.GetEntityData(Regular_ID.ToString());
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }
        private void Initialize(DataRow row)
        {
            _regular_id = DbUtils.GetGuidValue(row["Regular_ID"]);
            _target_id = DbUtils.GetGuidValue(row["Target_ID"]);
            // The stored integer is turned into an enum name and then parsed back. An integer with
            // no matching RegularExecuteType member gives a null name, and Enum.Parse throws on
            // it.
            _executetype = (RegularExecuteType)Enum.Parse(typeof(RegularExecuteType), Enum.GetName(typeof(RegularExecuteType), DbUtils.GetInt32Value(row["ExecuteType"])));
            _whichweek = DbUtils.GetInt32Value(row["WhichWeek"]);
            _whichweekday = DbUtils.GetInt32Value(row["WhichWeekDay"]);
            _whichquarter = DbUtils.GetInt32Value(row["WhichQuarter"]);
            _whichyear = DbUtils.GetInt32Value(row["WhichYear"]);
            _whichmonth = DbUtils.GetInt32Value(row["WhichMonth"]);
            _whichday = DbUtils.GetInt32Value(row["WhichDay"]);
            _executetime = DbUtils.GetDateTimeValue(row["ExecuteTime"]);
            _job_id = DbUtils.GetGuidValue(row["Job_ID"]);
            _startexecutetime = DbUtils.GetDateTimeValue(row["StartExecuteTime"]);
            _storetype = (RegularDataStoreType)Enum.Parse(typeof(RegularDataStoreType), Enum.GetName(typeof(RegularDataStoreType), DbUtils.GetInt32Value(row["DataStoreType"])));
        }

        /// <summary>
        /// 描述 Regular_ID 值。
        /// </summary>
        public Guid Regular_ID
        {
            get { return _regular_id; }
            set { _regular_id = value; }
        }

        /// <summary>
        /// 描述 Target_ID 值。
        /// </summary>
        public Guid Target_ID
        {
            // Read only: the value comes from a loaded row, or stays Guid.Empty for a new
            // instance, and CopyTo writes it back unchanged.
            get { return _target_id; }
        }


        /// <summary>
        /// 描述 ExecuteType 值。
        /// </summary>
        public RegularExecuteType ExecuteType
        {
            get { return _executetype; }
            set { _executetype = value; }
        }

        /// <summary>
        /// 描述 StoreType 值。
        /// </summary>
        public RegularDataStoreType StoreType
        {
            get { return _storetype; }
            set { _storetype = value; }
        }
        /// <summary>
        /// 描述 WhichWeek 值。
        /// </summary>
        public int WhichWeek
        {
            get { return _whichweek; }
            set { _whichweek = value; }
        }

        /// <summary>
        /// 描述 WhichWeekDay 值。
        /// </summary>
        public int WhichWeekDay
        {
            get { return _whichweekday; }
            set { _whichweekday = value; }
        }

        /// <summary>
        /// 描述 WhichQuarter 值。
        /// </summary>
        public int WhichQuarter
        {
            get { return _whichquarter; }
            set { _whichquarter = value; }
        }

        /// <summary>
        /// 描述 WhichYear 值。
        /// </summary>
        public int WhichYear
        {
            get { return _whichyear; }
            set { _whichyear = value; }
        }

        /// <summary>
        /// 描述 WhichMonth 值。
        /// </summary>
        public int WhichMonth
        {
            get { return _whichmonth; }
            set { _whichmonth = value; }
        }

        /// <summary>
        /// 描述 WhichDay 值。
        /// </summary>
        public int WhichDay
        {
            get { return _whichday; }
            set { _whichday = value; }
        }

        /// <summary>
        /// 描述 ExecuteTime 值。
        /// </summary>
        public DateTime ExecuteTime
        {
            get { return _executetime; }
            set { _executetime = value; }
        }
        /// <summary>
        /// StartExecuteTime
        /// </summary>
        public DateTime StartExecuteTime
        {
            get { return _startexecutetime; }
            set { _startexecutetime = value; }
        }

        /// <summary>
        /// 描述 Job_ID 值。
        /// </summary>
        public Guid Job_ID
        {
            get { return _job_id; }
            set { _job_id = value; }
        }

        /// <summary>
        /// 保存实体对象的值到数据库,增加或更新记录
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
        /// 包含事务保存
        /// </summary>
        public void SaveWithTrans()
        {
            // Picks insert or update the same way Save does, but runs the chosen step through
            // RunInTransaction and disposes it afterwards.
            RunInTransaction run = new RunInTransaction();
            RunInTransactionDelegate dele;
            if (_isNullInstance)
            {
                dele = new RunInTransactionDelegate(DoInsert);
            }
            else
            {
                dele = new RunInTransactionDelegate(DoUpdate);
            }
            run.Run(dele);
            run.Dispose();
        }


        /// <summary>
        /// 从数据库中删除记录。
        /// </summary>
        public void Delete()
        {
            // Removes the database record by Regular_ID inside a transaction. The instance's
            // fields and flags are not changed.
            RunInTransaction runInTrans = new RunInTransaction();
            RunInTransactionDelegate deleteHandler = new RunInTransactionDelegate(DoDelete);
            runInTrans.Run(deleteHandler);
            runInTrans.Dispose();
        }

        /// <summary>
        /// Both overloads pass straight to the data layer, one for a single field and value and one
        /// for matching arrays of fields and values.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return ReCalculateRegularDB.Instance.Exist(fieldName, fieldValue);
        }
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return ReCalculateRegularDB.Instance.Exist(fieldNames, fieldValues);
        }

        private void DoInsert()
        {
            // A new row from the empty table is filled and saved. Caching it and clearing
            // _isNullInstance make later saves go through DoUpdate on this row.
            DataTable dt = ReCalculateRegularDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            CopyTo(row);
            dt.Rows.Add(row);
            ReCalculateRegularDB.Instance.Save(dt);
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Writes into the cached row and saves that row's whole table. This needs an instance
            // built from an id or a DataRow, or already inserted, because only those set _valueCache.
            CopyTo(_valueCache);
            ReCalculateRegularDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            ReCalculateRegularDB.Instance.Delete(this.Regular_ID.ToString());
        }

        /// <summary>
        /// Enums are written as their numeric value in text form through format "d". For example, a
        /// member whose value is 2 is stored as "2", which Initialize reads back as an integer.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            row["Regular_ID"] = DbUtils.GetNullValue(Regular_ID);
            row["Target_ID"] = DbUtils.GetNullValue(Target_ID);
            row["ExecuteType"] = DbUtils.GetNullValue(Enum.Format(typeof(RegularExecuteType), ExecuteType, "d"));
            row["WhichWeek"] = DbUtils.GetNullValue(WhichWeek);
            row["WhichWeekDay"] = DbUtils.GetNullValue(WhichWeekDay);
            row["WhichQuarter"] = DbUtils.GetNullValue(WhichQuarter);
            row["WhichYear"] = DbUtils.GetNullValue(WhichYear);
            row["WhichMonth"] = DbUtils.GetNullValue(WhichMonth);
            row["WhichDay"] = DbUtils.GetNullValue(WhichDay);
            row["ExecuteTime"] = DbUtils.GetNullValue(ExecuteTime);
            row["Job_ID"] = DbUtils.GetNullValue(_job_id);
            row["StartExecuteTime"] = DbUtils.GetNullValue(_startexecutetime);
            row["DataStoreType"] = DbUtils.GetNullValue(Enum.Format(typeof(RegularDataStoreType), StoreType, "d"));
        }
        #region 计时器专用
        /// <summary>
        /// 流程处理专用更新
        /// </summary>
        public void Update()
        {
            // Runs DoUpdate inside a transaction whatever the value of _isNullInstance, so it
            // relies on _valueCache being set.
            RunInTransaction runInTrans = new RunInTransaction();
            RunInTransactionDelegate deleteHandler = new RunInTransactionDelegate(DoUpdate);
            runInTrans.Run(deleteHandler);
            runInTrans.Dispose();
        }

        /// <summary>
        /// 取得无时间的执行时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetNextExecuteTime()
        {
            // Each case builds a candidate in the current period, using the hour, minute and
            // second of ExecuteTime. When the candidate is not later than now, it moves forward by
            // one period: a day, month, quarter, week or year.
            DateTime returnTime;
            int i;
            switch (this.ExecuteType)
            {
                case RegularExecuteType.EachDay:	//每日固定时间
                    returnTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day,
                        ExecuteTime.Hour, ExecuteTime.Minute, ExecuteTime.Second);
                    // Example: with ExecuteTime at 08:00 and the time now 09:00, today's 08:00 has
                    // passed, so tomorrow at 08:00 is returned.
                    if (returnTime <= DateTime.Now)
                    {
                        returnTime = returnTime.AddDays(1);
                    }
                    break;
                case RegularExecuteType.EachMonthDay:		//每月某天
                    // WhichDay is limited to the last day of the current month. For example,
                    // WhichDay 31 gives April 30.
                    returnTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, Math.Min(this.WhichDay, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)),
                        ExecuteTime.Hour, ExecuteTime.Minute, ExecuteTime.Second);
                    if (returnTime <= DateTime.Now)
                    {
                        // The next month's day is limited to its last day the same way. For
                        // example, WhichDay 31 after April 30 gives May 31.
                        returnTime = returnTime.AddDays(1 - returnTime.Day).AddMonths(1);
                        returnTime = returnTime.AddDays(Math.Min(this.WhichDay, DateTime.DaysInMonth(returnTime.Year, returnTime.Month)) - 1);

                    }
                    break;
                case RegularExecuteType.EachMonthWeek:		//每月某周某周几
                    returnTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month,
                        1, ExecuteTime.Hour, ExecuteTime.Minute, ExecuteTime.Second);
                    // Counted from the 1st, this adds 7 * (WhichWeek - 1) + WhichWeekDay -
                    // DayOfWeek(1st) + 1 days. The result's DayOfWeek is WhichWeekDay + 1 modulo
                    // 7, so 0 gives Monday. Example: when the 1st is a Wednesday (3), WhichWeek 2
                    // and WhichWeekDay 0 add 7 + 0 - 3 + 1 = 5 days, giving Monday the 6th.
                    returnTime = returnTime.AddDays(7 * (this.WhichWeek - 1) + this.WhichWeekDay - (int)returnTime.DayOfWeek + 1);
                    if (returnTime <= DateTime.Now)
                    {
                        // The date goes back to the 1st and moves one month on. The formula is
                        // then applied again, using the weekday on which the new month starts.
                        returnTime = new DateTime(returnTime.Year, returnTime.Month, 1,
                            returnTime.Hour, returnTime.Minute, returnTime.Second);
                        returnTime = returnTime.AddMonths(1);
                        returnTime = returnTime.AddDays(7 * (this.WhichWeek - 1) + this.WhichWeekDay - (int)returnTime.DayOfWeek + 1);
                    }
                    break;
                case RegularExecuteType.EachQuarterMonthDay:	//每季度某月某天
                    // i is the current quarter, from 1 to 4, taken from today's month. For
                    // example, August gives 3.
                    if ((DateTime.Today.Month >= 1) && (DateTime.Today.Month <= 3))
                    {
                        i = 1;
                    }
                    else
                        if ((DateTime.Today.Month >= 4) && (DateTime.Today.Month <= 6))
                        {
                            i = 2;
                        }
                        else
                            if ((DateTime.Today.Month >= 7) && (DateTime.Today.Month <= 9))
                            {
                                i = 3;
                            }
                            else
                            {
                                i = 4;
                            }
                    // The month is the quarter's first month plus WhichMonth minus 1, so
                    // WhichMonth is expected to be 1 to 3. For example, i = 2 and WhichMonth 2
                    // give May. WhichDay is limited to the last day of that month.
                    returnTime = new DateTime(DateTime.Today.Year, 3 * (i - 1) + this.WhichMonth, Math.Min(this.WhichDay, DateTime.DaysInMonth(DateTime.Today.Year, 3 * (i - 1) + this.WhichMonth)),
                        ExecuteTime.Hour, ExecuteTime.Minute, ExecuteTime.Second);
                    if (returnTime <= DateTime.Now)
                    {
                        // If this quarter's date has already passed, the same month and day three
                        // months later is used, its day limited to that month's last day.
                        returnTime = returnTime.AddDays(1 - returnTime.Day).AddMonths(3);
                        returnTime = returnTime.AddDays(Math.Min(this.WhichDay, DateTime.DaysInMonth(returnTime.Year, returnTime.Month)) - 1);

                    }
                    break;
                case RegularExecuteType.EachQuarterMonthWeek:	//每季度某月某周某周几
                    if ((DateTime.Today.Month >= 1) && (DateTime.Today.Month <= 3))
                    {
                        i = 1;
                    }
                    else
                        if ((DateTime.Today.Month >= 4) && (DateTime.Today.Month <= 6))
                        {
                            i = 2;
                        }
                        else
                            if ((DateTime.Today.Month >= 7) && (DateTime.Today.Month <= 9))
                            {
                                i = 3;
                            }
                            else
                            {
                                i = 4;
                            }
                    // Uses the month chosen within the current quarter and the same week formula
                    // as the monthly case. A passed date moves three months on and is recomputed
                    // from that month's 1st.
                    returnTime = new DateTime(DateTime.Today.Year, 3 * (i - 1) + this.WhichMonth, 1, ExecuteTime.Hour,
                        ExecuteTime.Minute, ExecuteTime.Second);
                    returnTime = returnTime.AddDays(7 * (this.WhichWeek - 1) + this.WhichWeekDay - (int)returnTime.DayOfWeek + 1);
                    if (returnTime <= DateTime.Now)
                    {
                        returnTime = new DateTime(returnTime.Year, returnTime.Month, 1,
                            returnTime.Hour, returnTime.Minute, returnTime.Second);
                        returnTime = returnTime.AddMonths(3);
                        returnTime = returnTime.AddDays(7 * (this.WhichWeek - 1) + this.WhichWeekDay - (int)returnTime.DayOfWeek + 1);
                    }
                    break;
                case RegularExecuteType.EachWeek:		//每周某天
                    returnTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month,
                        DateTime.Today.Day, ExecuteTime.Hour, ExecuteTime.Minute,
                        ExecuteTime.Second);
                    // Here WhichWeekDay is compared directly with DayOfWeek, where 0 is Sunday.
                    // Example: today is Thursday (4) and WhichWeekDay is 1, so the date goes back
                    // 3 days to Monday; that has passed, so 7 days are added to reach next Monday.
                    returnTime = returnTime.AddDays(this.WhichWeekDay - (int)DateTime.Today.DayOfWeek);
                    if (returnTime <= DateTime.Now)
                    {
                        returnTime = returnTime.AddDays(7);
                    }
                    break;
                case RegularExecuteType.EachYearQuarterMonthDay:	//每年季度的月天
                    // WhichQuarter and WhichMonth pick the month, for example quarter 3 and month
                    // 2 give August. WhichDay is used as it is, so a day beyond that month's
                    // length makes the DateTime constructor throw.
                    returnTime = new DateTime(DateTime.Today.Year, 3 * (this.WhichQuarter - 1) + this.WhichMonth,
                        this.WhichDay, ExecuteTime.Hour, ExecuteTime.Minute, ExecuteTime.Second);
                    if (returnTime <= DateTime.Now)
                    {
                        // A passed date moves to the same quarter, month and day of the next
                        // year.
                        returnTime = returnTime.AddYears(1);
                    }
                    break;
                case RegularExecuteType.EachYearQuarterMonthWeek:			//每年季度的周天
                    returnTime = new DateTime(DateTime.Today.Year, 3 * (this.WhichQuarter - 1) + this.WhichMonth, 1,
                        ExecuteTime.Hour, ExecuteTime.Minute, ExecuteTime.Second);
                    returnTime = returnTime.AddDays(7 * (this.WhichWeek - 1) + this.WhichWeekDay - (int)returnTime.DayOfWeek + 1);
                    if (returnTime <= DateTime.Now)
                    {
                        returnTime = new DateTime(returnTime.Year, returnTime.Month, 1,
                                returnTime.Hour, returnTime.Minute, returnTime.Second);
                        // A passed date is taken back to its month's 1st, moved one year on, and
                        // the week formula is applied again for that month.
                        returnTime = returnTime.AddYears(1);
                        returnTime = returnTime.AddDays(7 * (this.WhichWeek - 1) + this.WhichWeekDay - (int)returnTime.DayOfWeek + 1);
                    }
                    break;
                case RegularExecuteType.WholeIntervalDay:	//每次间隔的天数
                    // Both interval kinds return midnight tomorrow and ignore ExecuteTime and the
                    // Which fields.
                    returnTime = DateTime.Today.AddDays(1);
                    break;
                case RegularExecuteType.WholeIntervalWeek:	//每次间隔的周数
                    returnTime = DateTime.Today.AddDays(1);
                    break;
                default:		//每月某天
                    // WhichDay is not limited here, so a day beyond the current month's length
                    // makes the constructor throw. AddMonths keeps the day where it can and
                    // otherwise uses the next month's last day.
                    returnTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, this.WhichDay,
                        ExecuteTime.Hour, ExecuteTime.Minute, ExecuteTime.Second);
                    if (returnTime <= DateTime.Now)
                    {
                        returnTime = returnTime.AddMonths(1);
                    }
                    break;
            }
            return returnTime;
        }
        #endregion
    }

    /// <summary>
    /// 描述 ReCalculateRegular 类型的实例集合
    /// </summary>
    public class ReCalculateRegularCollection : ICollection
    {
        /// <summary>
        /// The entries are kept in insertion order, with no duplicate check.
        /// </summary>
        private ArrayList _arrayList;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReCalculateRegularCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();
            // Column 0 of each record must be a Guid. Every id loads a full entity through the id
            // constructor, which throws if no record matches. The reader is closed only after all
            // rows have been read.
            while (datareader.Read())
            {
                Guid Regular_ID = datareader.GetGuid(0);
                Add(new ReCalculateRegular(Regular_ID));
            }
            datareader.Close();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReCalculateRegularCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReCalculateRegularCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 of each row is cast to Guid, and the entity is loaded again by that id
                // rather than built from the row.
                Guid Regular_ID = (Guid)dataTable.Rows[i][0];
                Add(new ReCalculateRegular(Regular_ID));
            }
        }

        /// <summary>
        /// 实现 ICollection
        /// </summary>
        public int Count
        {
            get { return _arrayList.Count; }
        }

        /// <summary>
        /// 实现 ICollection
        /// </summary>
        public bool IsSynchronized
        {
            // The synchronization members pass through to the inner ArrayList.
            get { return _arrayList.IsSynchronized; }
        }

        /// <summary>
        /// 实现 ICollection
        /// </summary>
        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        /// <summary>
        /// 实现 ICollection
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        /// <summary>
        /// 实现 ICollection
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        /// <summary>
        /// 返回制定索引的项。
        /// </summary>
        public ReCalculateRegular this[int index]
        {
            get 
            { 
                return (ReCalculateRegular)_arrayList[index]; 
            }
        }

        /// <summary>
        /// 向集合添加项
        /// </summary>
        public int Add(ReCalculateRegular item)
        {
            // Returns the ArrayList index of the new entry, which is the previous count.
            return _arrayList.Add(item);
        }

        /// <summary>
        /// 从集合中删除指定索引的项
        /// </summary>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 从集合中删除指定对象
        /// </summary>
        public void Remove(ReCalculateRegular item)
        {
            // ArrayList.Remove matches with Equals. ReCalculateRegular does not override Equals,
            // so only the same instance is removed.
            _arrayList.Remove(item);
        }
    }

}
