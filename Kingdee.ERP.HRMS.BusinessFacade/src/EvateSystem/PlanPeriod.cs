/*
 * Models a plan period of a check unit whose values live only in the database. Each property
 * getter queries PlanPeriodDBInfo, and each setter writes through PlanPeriodDBUpdate at once. A
 * period's end is not stored: GetSpanTime derives it from the start, the length and the type. Its
 * status follows from comparing today's date with that range. The periods of one check unit are
 * kept back to back. Adding one appends it after the last period, while changing a length or type,
 * or deleting a period, moves the later periods one after another through UpdateSomeLog.
 */
using System;

using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    public class PlanPeriod
    {
        /// <summary>
        /// The ID is the only state, so two instances with the same ID read and write the same
        /// record.
        /// </summary>
        private Guid m_id;
        
        public PlanPeriod(Guid id)
        {
            m_id = id;
        }

        public System.Guid ID
        {
            get{ return m_id; }
        }

        public Guid CheckUnitID
        {
            get
            {
                PlanPeriodDBInfo dbObject = new PlanPeriodDBInfo();
                return dbObject.GetCheckUnitID(m_id);
            }
        }

        public CheckUnit CheckUnit
        {
            get
            {
                return CheckUnit.GetCheckUnit(CheckUnitID);
            }
        }

        public int Period
        {
            set
            {
                PlanPeriodDBUpdate dbObject = new PlanPeriodDBUpdate();
                dbObject.SetPeriod(m_id, value);

                // Reads back the new Period, so the status and the later periods use the stored
                // value. This setter leaves StartTime unchanged.
                Status = PlanPeriod.GetStatus(StartTime, PlanPeriod.GetSpanTime(StartTime, this.Period, this.PeriodType.ToString()));

                //更新所有日志的业绩时间范围
                PlanPeriod.UpdateSomeLog(this.CheckUnitID, this.StartTime, this.EndTime);

            }
            get
            {
                PlanPeriodDBInfo dbObject = new PlanPeriodDBInfo();
                return dbObject.GetPeriod(m_id);
            }
        }

        public PeriodType PeriodType
        {
            set
            {
                PlanPeriodDBUpdate dbObject = new PlanPeriodDBUpdate();
                dbObject.SetPeriodType(m_id, (short)value);

                // Runs the same recomputation as the Period setter, after the new type has been
                // stored.
                Status = PlanPeriod.GetStatus(StartTime, PlanPeriod.GetSpanTime(StartTime, this.Period, this.PeriodType.ToString()));

                //更新所有日志的业绩时间范围
                PlanPeriod.UpdateSomeLog(this.CheckUnitID, this.StartTime, this.EndTime);
            }
            get
            {
                PlanPeriodDBInfo dbObject = new PlanPeriodDBInfo();
                return (PeriodType)System.Enum.ToObject(typeof(PeriodType), dbObject.GetPeriodType(m_id));
            }
        }

        public DateTime StartTime
        {
            set
            {
                PlanPeriodDBUpdate dbObject = new PlanPeriodDBUpdate();
                // Unlike the Period and PeriodType setters, changing the start neither updates
                // Status nor moves the later periods.
                dbObject.SetStartTime(m_id, value);
            }
            get
            {
                PlanPeriodDBInfo dbObject = new PlanPeriodDBInfo();
                return dbObject.GetStartTime(m_id);
            }
        }

        public DateTime EndTime
        {
            get
            {
                // The end is the inclusive last day. For example, a start on the 10th with Period
                // 2 and a month type ends on the 9th two months later.
                return PlanPeriod.GetSpanTime(StartTime, this.Period, this.PeriodType.ToString());
            }
        }

        public FillMode Mode
        {
            set
            {
                PlanPeriodDBUpdate dbObject = new PlanPeriodDBUpdate();
                dbObject.SetMode(m_id, (short)value);
            }
            get
            {
                PlanPeriodDBInfo dbObject = new PlanPeriodDBInfo();
                return (FillMode)System.Enum.ToObject(typeof(FillMode), dbObject.GetMode(m_id));
            }
        }

        public Status Status
        {
            set
            {
                PlanPeriodDBUpdate dbObject = new PlanPeriodDBUpdate();
                dbObject.SetStatus(m_id, (short)value);
            }
            get
            {
                PlanPeriodDBInfo dbObject = new PlanPeriodDBInfo();
                // The value is derived from today's date and the current range on each read. The
                // status the setters store is written but never read here.
                return PlanPeriod.GetStatus(StartTime, EndTime);
            }
        }

        public string CheckPeriod
        {
            get
            {
                string period;

                DateTime start = this.StartTime;
                DateTime end = this.EndTime;

                // Produces "[Y.M.D--Y.M.D]" without zero padding, so month 3 shows as "3", not
                // "03".
                period = "[" + start.Year.ToString() + "." + start.Month.ToString() + "." + start.Day.ToString() + "--" +
                    end.Year.ToString() + "." + end.Month.ToString() + "." + end.Day.ToString() + "]";

                return period;
            }
        }

        public static PlanPeriod GetPlanPeriod(Guid id)
        {
            if (id == Guid.Empty)
            {
                return null;
            }

            return new PlanPeriod(id);
        }

        public static Guid AddPlanPeriod(Guid checkid, int period, string type, string mode, DateTime starttime)
        {
            //取得该考核关系下最后一个计划周期
            Guid lastPeriodID = PlanPeriod.GetLastPeriod(checkid);

            // When the check unit already has periods, the caller's starttime is replaced by the
            // day after the last period's end, which keeps the periods contiguous. The given
            // starttime is used only for a unit's first period.
            if (lastPeriodID != Guid.Empty)
            {
                //根据最后一个计划周期，及要添加的计划周期，求得这两个周期的连续时间
                PlanPeriod lastPeriod = PlanPeriod.GetPlanPeriod(lastPeriodID);

                starttime = PlanPeriod.GetSpanTime(lastPeriod.StartTime, lastPeriod.Period, lastPeriod.PeriodType.ToString()).AddDays(1);
            }

            DateTime endtime = PlanPeriod.GetSpanTime(starttime, period, type);
            short status = (short)PlanPeriod.GetStatus(starttime, endtime);

            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // member of PeriodType or FillMode.
            short shortType = (short)((PeriodType)System.Enum.Parse(typeof(PeriodType), type));
            short shortMode = (short)((FillMode)System.Enum.Parse(typeof(FillMode), mode));

            PlanPeriodDBUpdate dbObject = new PlanPeriodDBUpdate();
            return dbObject.CreatePlanPeriod(checkid, period, shortType, starttime, shortMode, status);
        }

        public static void DeletePlanPeriod(Guid id)
        {
            // Expects the ID of an existing period, since GetPlanPeriod returns null for
            // Guid.Empty.
            PlanPeriod prd = PlanPeriod.GetPlanPeriod(id);

            Guid checkid = prd.CheckUnitID;
            // The check unit and start are captured before the delete, because the record can no
            // longer be read afterwards.
            DateTime starttime = prd.StartTime;

            PlanPeriodDBUpdate dbObject = new PlanPeriodDBUpdate();
            dbObject.DeletePlanPeriod(id);

            // Passing the day before as the end makes the first following period start on the
            // deleted period's start date, which closes the gap.
            PlanPeriod.UpdateSomeLog(checkid, starttime, starttime.AddDays(-1));
        }

        public static DateTime GetSpanTime(DateTime bt, int span, string type)
        {
            switch (type)
            {
                // Only the exact strings "year", "month" and "week" match. Any other type counts
                // span as days, so span 3 ends two days after bt.
                case "year":
                    DateTime year = bt.AddYears(span);
                    // Subtracting a day makes the end inclusive: span 1 from the first day of a
                    // year ends on the last day of that year.
                    return year.AddDays(-1);
                case "month":
                    DateTime month = bt.AddMonths(span);
                    return month.AddDays(-1);
                case "week":
                    DateTime week = bt.AddDays(span * 7);
                    return week.AddDays(-1);
            }

            return bt.AddDays(span).AddDays(-1);
        }

        public static Guid GetLastPeriod(Guid checkid)
        {
            PlanPeriodDBInfo logDB = new PlanPeriodDBInfo();

            return logDB.GetLastPeriodID(checkid);
        }

        protected static Status GetStatus(DateTime starttime, DateTime endtime)
        {
            // Both bounds are compared by date only and are inclusive, so a today equal to the
            // start or end date counts as Running.
            if (System.DateTime.Now.Date < starttime.Date)
            {
                return Status.Deactivate;
            }
            else if (System.DateTime.Now.Date > endtime.Date)
            {
                return Status.Completed;
            }

            return Status.Running;
        }

        public PlanPeriod PrePeriod
        {
            get
            {
                PlanPeriodDBInfo logDB = new PlanPeriodDBInfo();

                // If the query returns Guid.Empty, GetPlanPeriod turns it into null.
                return PlanPeriod.GetPlanPeriod(logDB.GetPrePeriod(CheckUnitID, StartTime));
            }
        }

        public PlanPeriod NextPeriod
        {
            get
            {
                PlanPeriodDBInfo logDB = new PlanPeriodDBInfo();

                return PlanPeriod.GetPlanPeriod(logDB.GetNextPeriod(CheckUnitID, StartTime));
            }
        }

        protected static void UpdateSomeLog(Guid checkid, DateTime starttime, DateTime endtime)
        {
            PlanPeriodDBInfo logDB = new PlanPeriodDBInfo();

            // GetLastLogs decides which periods come back for the check unit and start date, and
            // they are processed in the order it gives.
            PlanPeriodCollection col = new PlanPeriodCollection(logDB.GetLastLogs(checkid, starttime));

            if (col.Count > 0)
            {
                foreach (PlanPeriod prd in col)
                {
                    // Each period starts the day after the previous end. For example, if endtime
                    // is the 31st, a one-week period starts on the 1st and ends on the 7th, and
                    // that end becomes the base for the next period.
                    prd.StartTime = endtime.AddDays(1);

                    endtime = PlanPeriod.GetSpanTime(prd.StartTime, prd.Period, prd.PeriodType.ToString());

                    prd.Status = PlanPeriod.GetStatus(prd.StartTime, endtime);
                }
            }
        }

        public static bool HasActivate(Guid checkid)
        {
            PlanPeriodDBInfo logDB = new PlanPeriodDBInfo();

            // The query receives the Deactivate and Running codes and decides the result;
            // Completed is not passed.
            return logDB.HasActivate(checkid, (short)Status.Deactivate, (short)Status.Running);
        }

        public static Guid CopyPeriod(PlanPeriod period)
        {
            if (period == null)
            {
                return Guid.Empty;
            }

            // Goes through AddPlanPeriod, so when the check unit has a last period, the copy is
            // placed after it rather than at period.StartTime.
            return PlanPeriod.AddPlanPeriod(period.CheckUnitID, period.Period, period.PeriodType.ToString(), period.Mode.ToString(), period.StartTime);
        }
    }
}
