using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace Kingdee.ERP.HRMS.BusinessFacade.MyPlan
{
    /// <summary>
    /// 过程管理（我的计划）期间：按过程管理频度（周、半月、月、季、半年、年）划分的一段日期，
    /// 员工在其中填写工作计划。
    /// </summary>
    public class MyPlanPeriod
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的期间（设好 FID 等属性后 Save）。
        /// </summary>
        public MyPlanPeriod()
        {
            _entity = EntityRow.New(MyPlanPeriodDB.Instance);
        }

        /// <summary>
        /// 取已有的期间；不存在时抛出异常。
        /// </summary>
        public MyPlanPeriod(Guid id)
        {
            _entity = EntityRow.Load(MyPlanPeriodDB.Instance, id);
        }

        private MyPlanPeriod(EntityRow entity)
        {
            _entity = entity;
        }

        #endregion

        #region 属性

        public Guid FID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["FCode"]); }
            set { Row["FCode"] = value; }
        }

        public string FPlanName
        {
            get { return DbUtils.GetStringValue(Row["FPlanName"]); }
            set { Row["FPlanName"] = value; }
        }

        public int FSequence
        {
            get { return DbUtils.GetInt32Value(Row["FSequence"], 0); }
            set { Row["FSequence"] = value; }
        }

        public DateTime FStartTime
        {
            get { return DbUtils.GetDateTimeValue(Row["FStartTime"], DateTime.MinValue); }
            set { Row["FStartTime"] = value; }
        }

        public DateTime FEndTime
        {
            get { return DbUtils.GetDateTimeValue(Row["FEndTime"], DateTime.MinValue); }
            set { Row["FEndTime"] = value; }
        }

        public int FState
        {
            get { return DbUtils.GetInt32Value(Row["FState"], 0); }
            set { Row["FState"] = value; }
        }

        /// <summary>
        /// 过程管理频度（HM_EM_PlanInterval.FID）。
        /// </summary>
        public Guid FWeekPlanInterval
        {
            get { return DbUtils.GetGuidValue(Row["FWeekPlanInterval"]); }
            set { Row["FWeekPlanInterval"] = value; }
        }

        /// <summary>
        /// 1 为可填写计划。
        /// </summary>
        public int IsWritePlan
        {
            get { return DbUtils.GetInt32Value(Row["FIsWritePlan"], 0); }
            set { Row["FIsWritePlan"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 全部过程管理频度：FID、FName、FName_CHT、FName_EN。
        /// </summary>
        public static DataTable GetAllInterval()
        {
            return MyPlanPeriodDB.GetIntervals();
        }

        public static DataTable GetAllIntervalById(string intervalId)
        {
            return MyPlanPeriodDB.GetInterval(new Guid(intervalId));
        }

        /// <summary>
        /// 频度下的期间，按开始日期。
        /// </summary>
        public static DataTable GetMyPeriodByIntervalID(Guid intervalId)
        {
            return MyPlanPeriodDB.GetByInterval(intervalId);
        }

        /// <summary>
        /// 全部期间，按频度、开始日期。
        /// </summary>
        public static DataTable GetAllMyPlanPeriod()
        {
            return MyPlanPeriodDB.GetAll();
        }

        public static DataTable GetMyPeriodByPeriodID(Guid periodId)
        {
            return MyPlanPeriodDB.Instance.GetEntityData(periodId.ToString());
        }

        /// <summary>
        /// 按期间 ID 取；不存在时为 null。
        /// </summary>
        public static MyPlanPeriod FindPeriodRecord(Guid periodId)
        {
            EntityRow entity = EntityRow.Find(MyPlanPeriodDB.Instance, periodId);
            return entity == null ? null : new MyPlanPeriod(entity);
        }

        /// <summary>
        /// 含某日的期间（开始最早的一个）；没有时为 null。
        /// </summary>
        public static MyPlanPeriod FindPeriodRecord(DateTime date)
        {
            return First(MyPlanPeriodDB.GetContaining(date, Guid.Empty));
        }

        /// <summary>
        /// 频度下含某日的期间；没有时为 null。
        /// </summary>
        public static MyPlanPeriod FindPeriodRecord(Guid intervalId, DateTime date)
        {
            return First(MyPlanPeriodDB.GetContaining(date, intervalId));
        }

        /// <summary>
        /// 是否已有与 startDate..endDate 重叠的期间（期间的起止日期不得重叠）。
        /// </summary>
        public static bool IsExistDate(DateTime startDate, DateTime endDate)
        {
            return MyPlanPeriodDB.ExistOverlap(startDate, endDate);
        }

        /// <summary>
        /// 按频度算出含 startTime 的那个期间的起止日期，以“开始,结束”返回：
        /// 周从周一到周日，半月为 1–15 日或 16 日至月末，其余按自然月、季、半年、年。
        /// </summary>
        public static string GetPeriodEndTime(Guid intervalId, DateTime startTime)
        {
            DataTable interval = MyPlanPeriodDB.GetInterval(intervalId);
            if (interval.Rows.Count == 0)
            {
                throw new ArgumentException("Plan interval " + intervalId + " does not exist", "intervalId");
            }
            DateTime day = startTime.Date;
            DateTime start;
            DateTime end;
            switch (DbUtils.GetInt32Value(interval.Rows[0]["FIntervalType"], 0))
            {
                case 0:
                    start = day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
                    end = start.AddDays(6);
                    break;
                case 1:
                    start = day.Day <= 15 ? new DateTime(day.Year, day.Month, 1) : new DateTime(day.Year, day.Month, 16);
                    end = day.Day <= 15 ? new DateTime(day.Year, day.Month, 15) : new DateTime(day.Year, day.Month, 1).AddMonths(1).AddDays(-1);
                    break;
                case 2:
                    start = new DateTime(day.Year, day.Month, 1);
                    end = start.AddMonths(1).AddDays(-1);
                    break;
                case 3:
                    start = new DateTime(day.Year, (day.Month - 1) / 3 * 3 + 1, 1);
                    end = start.AddMonths(3).AddDays(-1);
                    break;
                case 4:
                    start = new DateTime(day.Year, day.Month <= 6 ? 1 : 7, 1);
                    end = start.AddMonths(6).AddDays(-1);
                    break;
                default:
                    start = new DateTime(day.Year, 1, 1);
                    end = new DateTime(day.Year, 12, 31);
                    break;
            }
            return start.ToShortDateString() + "," + end.ToShortDateString();
        }

        /// <summary>
        /// 员工的过程管理频度 ID（大写，执行设置 HM_EM_ProcessManageExecutor.FWeekPlanIntervalID）；未设时为空串。
        /// </summary>
        public static string GetDefultPeriodId(Guid employeeId)
        {
            ProcessManageExecutor executor = ProcessManageExecutor.GetProcessManageExecutor(employeeId);
            return executor == null ? "" : executor.FWeekPlanIntervalID.ToUpper();
        }

        /// <summary>
        /// 期间被过程管理记录引用时为其名称，否则为空串（被引用的期间不能删除，开始日期不能改）。
        /// </summary>
        public static string IsReference(string periodId)
        {
            MyPlanPeriod period = FindPeriodRecord(new Guid(periodId));
            if (period == null || !ProcessRecordDB.ExistByPeriod(period.FID))
            {
                return "";
            }
            return period.FPlanName;
        }

        /// <summary>
        /// 按操作标识处理一个期间：1 删除，2 禁用，3 启用，4 可填写计划，5 不可填写计划。
        /// </summary>
        public static void DelDataByIds(string periodId, string flag)
        {
            Guid id = new Guid(periodId);
            if (flag == "1")
            {
                MyPlanPeriodDB.Instance.Delete(id.ToString());
                return;
            }
            MyPlanPeriod period = FindPeriodRecord(id);
            if (period == null)
            {
                return;
            }
            switch (flag)
            {
                case "2":
                    period.FState = 0;
                    break;
                case "3":
                    period.FState = 1;
                    break;
                case "4":
                    period.IsWritePlan = 1;
                    break;
                case "5":
                    period.IsWritePlan = 0;
                    break;
                default:
                    return;
            }
            period.Save();
        }

        /// <summary>
        /// 以逗号分隔的期间 ID 所指期间的名称，以逗号连接。
        /// </summary>
        public static string GetNameByIds(string periodIds)
        {
            string names = "";
            foreach (string id in periodIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                MyPlanPeriod period = FindPeriodRecord(new Guid(id.Trim()));
                if (period != null)
                {
                    names += (names == "" ? "" : ",") + period.FPlanName;
                }
            }
            return names;
        }

        /// <summary>
        /// 同一频度中紧接在该期间之前（结束于其开始之前、最晚）的期间 ID；没有时为空串。
        /// </summary>
        public static string GetLastPeriodIdByCurrentId(string currentPeriodId)
        {
            MyPlanPeriod current = FindPeriodRecord(new Guid(currentPeriodId));
            if (current == null)
            {
                return "";
            }
            string answer = "";
            foreach (DataRow row in MyPlanPeriodDB.GetByInterval(current.FWeekPlanInterval).Rows)
            {
                if (DbUtils.GetDateTimeValue(row["FEndTime"], DateTime.MaxValue) < current.FStartTime)
                {
                    answer = DbUtils.GetGuidValue(row["FID"]).ToString();
                }
            }
            return answer;
        }

        /// <summary>
        /// 今天之前的上一个周期的起止日期，以“开始;结束”返回。周期按频度类别（页面传入的整数与
        /// HM_EM_PlanInterval.FIntervalType 同：0 周，1 半月，2 月，3 季，4 半年，5 年）。
        /// </summary>
        public static string GetLastPeriod(LastPeriodEnum type)
        {
            DateTime today = DateTime.Today;
            DateTime start;
            DateTime end;
            switch ((int)type)
            {
                case 0:
                    end = today.AddDays(-(((int)today.DayOfWeek + 6) % 7) - 1);
                    start = end.AddDays(-6);
                    break;
                case 1:
                    if (today.Day > 15)
                    {
                        start = new DateTime(today.Year, today.Month, 1);
                        end = start.AddDays(14);
                    }
                    else
                    {
                        start = new DateTime(today.Year, today.Month, 16).AddMonths(-1);
                        end = new DateTime(today.Year, today.Month, 1).AddDays(-1);
                    }
                    break;
                case 2:
                    start = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
                    end = start.AddMonths(1).AddDays(-1);
                    break;
                case 3:
                    start = new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1).AddMonths(-3);
                    end = start.AddMonths(3).AddDays(-1);
                    break;
                case 4:
                    start = new DateTime(today.Year, today.Month <= 6 ? 1 : 7, 1).AddMonths(-6);
                    end = start.AddMonths(6).AddDays(-1);
                    break;
                default:
                    start = new DateTime(today.Year - 1, 1, 1);
                    end = new DateTime(today.Year - 1, 12, 31);
                    break;
            }
            return start.ToShortDateString() + ";" + end.ToShortDateString();
        }

        private static MyPlanPeriod First(DataTable table)
        {
            return table.Rows.Count == 0 ? null : FindPeriodRecord(DbUtils.GetGuidValue(table.Rows[0]["FID"]));
        }

        #endregion
    }
}
