/*
 * Represents one target period by its Guid. Every getter reads through TargetPeriodDBInfo and
 * every setter writes through TargetPeriodDBUpdate, so only the id is kept in memory. The end date
 * is not stored: GetSpanTime derives it from start, length and type, and status comes from today's
 * date compared with those bounds. Changing Period or PeriodType rewrites this period's status,
 * moves its evaluation period to the day after the end, and re-chains the unit's later periods
 * through UpdateSomeLog. New periods are placed directly after the unit's last one.
 */
using System;
using DataAccess;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    // 目标周期实体对象
    public class TargetPeriod
    {

        // 构造一个目标周期对象

        public TargetPeriod(Guid id)
        {
           m_id=id;
        }

        // 返回目标周期ID

        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        // 返回考核单位ID

        public Guid CheckUnitID
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                // Each access creates a new data-layer object and makes a fresh read, and nothing
                // is cached.
                return Tper.GetCheckUnitID(m_id);
            }
        }

        // 输出考核单位对象

        public CheckUnit CheckUnit
        {
            get
            {
                // Makes two lookups: first the unit id, then the unit itself.
                return CheckUnit.GetCheckUnit(CheckUnitID);
            }
        }
 
        // 获得或设置考核周期

        public int Period
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                return Tper.GetPeriod(m_id);
            }
            set
            {
                TargetPeriodDBUpdate Tper = new TargetPeriodDBUpdate();
                Tper.SetPeriod(m_id, value);
                // The new length is stored first, so StartTime, Period and PeriodType re-read here
                // already include it when the status and end are recomputed.
                Status = GetStatus(StartTime, GetSpanTime(StartTime, Period, PeriodType.ToString()));
                EvaluationPeriod.Status = EvaluationPeriod.GetStatus(EndTime.AddDays(1));
                EvaluationPeriod.StartTimeSet = EndTime.AddDays(1);
                // Shifts every later period of the unit so that it starts the day after this one's
                // new end.
                UpdateSomeLog(CheckUnitID, StartTime, EndTime);
            }
        }

        // 获得或设置考核周期类型

        public PeriodType PeriodType
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                // Enum.ToObject does not validate, so a stored number with no matching name yields
                // an unnamed PeriodType value.
                return (PeriodType)Enum.ToObject(typeof(PeriodType),Tper.GetPeriodType(m_id));
            }
            set
            {
                TargetPeriodDBUpdate Tper = new TargetPeriodDBUpdate();
                Tper.SetPeriodType(m_id, (short)value);
                Status = GetStatus(StartTime, GetSpanTime(StartTime, Period, PeriodType.ToString()));
                EvaluationPeriod.Status = EvaluationPeriod.GetStatus(EndTime.AddDays(1));
                EvaluationPeriod.StartTimeSet = EndTime.AddDays(1);
                UpdateSomeLog(CheckUnitID, StartTime, EndTime);
            }
        }

        // 获得或设置开始时间

        public DateTime StartTime
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                return Tper.GetStartTime(m_id);
            }
            set
            {
                TargetPeriodDBUpdate Tper = new TargetPeriodDBUpdate();
                // Writes only the start date, without recomputing status, the evaluation period or
                // later periods as the Period setter does.
                Tper.SetStartTime(m_id, value);
            }
        }

        // 获得结束时间

        public DateTime EndTime
        {
            get
            {
                // Always derived from the stored start, length and type, so it follows any change
                // to them.
                return GetSpanTime(StartTime, Period, PeriodType.ToString());
            }
        }

        // 获得或设置生成方式

        public FillMode Mode
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                return (FillMode)Enum.ToObject(typeof(FillMode), Tper.GetMode(m_id));
            }
            set
            {
                TargetPeriodDBUpdate Tper = new TargetPeriodDBUpdate();
                Tper.SetMode(m_id,(short) value);
            }
        }

        // 获得或设置状态

        public Status Status
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                // Computed from today's date and the period bounds rather than read from the
                // stored status column.
                return (Status)GetStatus(StartTime,EndTime);
            }
            set
            {
                TargetPeriodDBUpdate Tper = new TargetPeriodDBUpdate();
                Tper.SetStatus(m_id,(short) value);
            }
        }

        // 获得对应评估周期对象

        public EvaluationPeriod EvaluationPeriod
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                // Each access builds a new EvaluationPeriod, so chained calls such as
                // EvaluationPeriod.Status re-read the id every time.
                EvaluationPeriod Eper = new EvaluationPeriod(Tper.GetEvatePeriodID(m_id));
                return Eper;
            }
        }

        // 获得考核时限区间

        public string CheckPeriod
        {
            get
            {
                string check;
                DateTime starttime = StartTime;
                DateTime endtime = EndTime;
                // Parts are written without zero padding, so month 3, day 7 appears as ".3.7".
                check = "[" + starttime.Year.ToString() + "." + starttime.Month.ToString() + "." + starttime.Day.ToString()
                    + "--" + endtime.Year.ToString() + "." + endtime.Month.ToString() + "." + endtime.Day.ToString() + "]";
                return check;
            }
        }

        // 获得上期目标周期

        public TargetPeriod PrePeriod
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                // Yields null when the data layer returns Guid.Empty, through GetTargetPeriod.
                return GetTargetPeriod(Tper.GetPrePeriod(CheckUnitID, StartTime));                
            }
        }

        // 获得下期目标周期

        public TargetPeriod NextPeriod
        {
            get
            {
                TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
                return GetTargetPeriod(Tper.GetNextPeriod(CheckUnitID, StartTime));
            }
        }

        // 以Guid构造目标周期对象

        public static TargetPeriod GetTargetPeriod(Guid id)
        {
            // Guid.Empty stands for "no period" and maps to null.
            if (id == Guid.Empty) return null;
            return new TargetPeriod(id);
        }

        // 添加一条目标周期记录

        public static Guid AddTargetPeriod(Guid checkid, int period, string type, string mode,DateTime starttime)
        {
            // The starttime argument is used only for a unit's first period. Otherwise it is
            // replaced by the day after the last period's end, so the new period follows the last
            // one without a gap.
            Guid lastperiod = GetLastPeriod(checkid);
            if (lastperiod != Guid.Empty)
            {
                TargetPeriod target = GetTargetPeriod(lastperiod);
                starttime = GetSpanTime(target.StartTime, target.Period, target.PeriodType.ToString()).AddDays(1);
            }
            // GetSpanTime recognises only the exact lowercase strings "year", "month" and "week",
            // and any other type is counted in days.
            DateTime endtime = GetSpanTime(starttime, (int)period, type);
            short status = (short)GetStatus(starttime, endtime);
            // Parsing is case-sensitive, so type and mode must match an enum name exactly or
            // Enum.Parse throws ArgumentException.
            short peritype = (short)(PeriodType)(Enum.Parse(typeof(PeriodType), type, false));
            short genmode = (short)(FillMode)(Enum.Parse(typeof(FillMode), mode,false));
            short evatestatus = (short)EvaluationPeriod.GetStatus(endtime.AddDays(1));
            TargetPeriodDBUpdate Tper = new TargetPeriodDBUpdate();
            Guid id = Tper.CreateTargetPeriod(checkid, period, peritype, starttime, genmode, status,evatestatus);
            TargetPeriod tper = GetTargetPeriod(id);
            EvaluationPeriodDBUpdate EvaDBUpdate = new EvaluationPeriodDBUpdate();
            // Writes back the evaluation period's start as read through the newly created target
            // period.
            EvaDBUpdate.SetStartTime(tper.EvaluationPeriod.ID, tper.EvaluationPeriod.StartTime);
            return id;

        }

        // 删除一条目标周期记录

        public static void DeleteTargetPeriod(Guid id)
        {
            // id must name an existing period, because an empty id gives null here and the next
            // line would then throw.
            TargetPeriod Tper = GetTargetPeriod(id);
            Guid checkid = Tper.CheckUnitID;
            DateTime starttime = Tper.StartTime;
            DateTime endtime = Tper.EndTime;
            TargetPeriodDBUpdate Update = new TargetPeriodDBUpdate();
            Update.DeleteTargetPeriod(id);
            // Passing start minus one day as the end makes later periods re-chain from the deleted
            // period's start date, closing the gap.
            UpdateSomeLog(checkid, starttime, starttime.AddDays(-1));
        }

        // 获得周期结束日期

        public static DateTime GetSpanTime(DateTime bt, int span, string type)
        {
            // The end is inclusive: the start plus span units, minus one day. For example, 2
            // "week" ends 13 days after the start, and 3 "month" from a month's first day ends on
            // the third month's last day.
            switch (type)
            {
                case "year":
                    return bt.AddYears(span).AddDays(-1);
                case "month":
                    return bt.AddMonths(span).AddDays(-1);
                case "week":
                    return bt.AddDays(span * 7).AddDays(-1);
                default:
                    return bt.AddDays(span).AddDays(-1);
            }
        }

        // 获得最后一条周期ID

        public static Guid GetLastPeriod(Guid checkid)
        {
            TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
            return Tper.GetLastPeriodID(checkid);
        }

        // 获得状态

        protected static Status GetStatus(DateTime starttime, DateTime endtime)
        {
            // Compares dates only. Before the start the result is Deactivate and after the end it
            // is Completed, while the end day itself still counts as Running.
            DateTime now = DateTime.Now;
            if (now.Date < starttime.Date)
            {
                return Status.Deactivate;
            }
            if (DateTime.Now.Date > endtime.Date)
            {
                return Status.Completed;
            }
            return Status.Running;
        }

        // 更新此法人体后续记录状态和开始日期

        protected static void UpdateSomeLog(Guid checkid, DateTime starttime, DateTime endtime)
        {
            TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
            // Each period in collection order starts the day after the previous end, so the result
            // depends on the order GetLastLogs returns.
            TargetPeriodCollection Collect = new TargetPeriodCollection(Tper.GetLastLogs(checkid, starttime));
            if (Collect.Count > 0)
            {
                foreach (TargetPeriod per in Collect)
                {
                    // The start must be written first, because the next line reads Period and
                    // PeriodType and uses the new start to find this period's end.
                    per.StartTime = endtime.AddDays(1);
                    endtime = GetSpanTime(per.StartTime, per.Period, per.PeriodType.ToString());
                    per.Status = GetStatus(per.StartTime, endtime);
                    per.EvaluationPeriod.Status = EvaluationPeriod.GetStatus(endtime.AddDays(1));
                    per.EvaluationPeriod.StartTimeSet = endtime.AddDays(1);
                }
            }
        }

        // 判断是否存在激活或暂停生成指标状态的周期

        public static bool HasActivate(Guid checkid)
        {
            TargetPeriodDBInfo Tper = new TargetPeriodDBInfo();
            // Passes the Running and Deactivate codes as the statuses to look for.
            return Tper.HasActivate(checkid, (short)Status.Running, (short)Status.Deactivate);
        }

        // 复制目标周期对象

        public static Guid CopyPeriod(TargetPeriod period)
        {
            if (period == null) return Guid.Empty;
            // The copy goes through AddTargetPeriod, so if the unit already has periods it starts
            // after the last one rather than at the source's start.
            Guid newPeriodId = AddTargetPeriod(period.CheckUnitID, period.Period, period.PeriodType.ToString(), period.Mode.ToString(), period.StartTime);
            // The flow id is copied only when the source has one.
            if (period.EvaluationPeriod.FlowID != Guid.Empty)
            {
                TargetPeriod target = GetTargetPeriod(newPeriodId);
                target.EvaluationPeriod.FlowID = period.EvaluationPeriod.FlowID;
            }
            return newPeriodId;
        }

        #region field

        private Guid m_id;

        #endregion

    }
}
