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

        private static MyPlanPeriod First(DataTable table)
        {
            return table.Rows.Count == 0 ? null : FindPeriodRecord(DbUtils.GetGuidValue(table.Rows[0]["FID"]));
        }

        #endregion
    }
}
