using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 过程管理（我的计划）：某执行人（Initial 设定）的过程管理记录 ProcessRecord，与其上级。
    /// </summary>
    public partial class ProcessManager
    {
        #region 字段

        private Employee _executor;
        private User _user;
        private Solution _solution;

        #endregion

        #region 执行人

        /// <summary>
        /// 设定执行人与当前操作的用户；执行人今日所在的考核方案给出评分分制与记录所属的方案。
        /// </summary>
        public void Initial(Employee executor, User user)
        {
            _executor = executor;
            _user = user;
            _solution = executor == null ? null : Solution.GetSolution(executor, DateTime.Today);
        }

        /// <summary>
        /// 评分分制：执行人所在方案的总分满分；没有方案时为 "100"。
        /// </summary>
        public string MarkType
        {
            get { return _solution == null ? "100" : _solution.SolutionMaxScore.ToString("0.####"); }
        }

        #endregion

        #region 记录

        /// <summary>
        /// 按记录 ID 取记录；没有或已删除时为 null。
        /// </summary>
        public ProcessRecord FindRecord(Guid recordId)
        {
            return ProcessRecord.Find(recordId);
        }

        /// <summary>
        /// 执行人含某日的记录；没有时为 null。
        /// </summary>
        public ProcessRecord FindRecord(DateTime date)
        {
            return ProcessRecord.First(ProcessRecordDB.GetByDate(_executor.ID, date));
        }

        /// <summary>
        /// 执行人在某日之前最近结束的一条记录（上一次的计划）；没有时为 null。
        /// </summary>
        public ProcessRecord GetClosestForwardRecord(DateTime date)
        {
            return ProcessRecord.First(ProcessRecordDB.GetBefore(_executor.ID, date));
        }

        /// <summary>
        /// 执行人在某个过程管理期间的记录；没有时为 null。
        /// </summary>
        public ProcessRecord FindPlanRecord(Guid periodId)
        {
            return ProcessRecord.First(ProcessRecordDB.GetByPeriod(_executor.ID, periodId));
        }

        /// <summary>
        /// 为执行人新建一个期间的记录（未评分，分制取自执行人的方案），写入后返回。
        /// </summary>
        public ProcessRecord CreateRecord(DateTime startTime, DateTime stopTime, Guid periodId)
        {
            EntityRow entity = EntityRow.New(ProcessRecordDB.Instance);
            DataRow row = entity.Row;
            row["RecordID"] = Guid.NewGuid();
            row["ExecutorID"] = _executor.ID;
            row["CreatorID"] = _user == null ? (object)DBNull.Value : _user.ID;
            row["SolutionID"] = _solution == null ? (object)DBNull.Value : _solution.Id;
            row["MyPeriodID"] = periodId;
            row["StartTime"] = startTime.Date;
            row["StopTime"] = stopTime.Date;
            row["Frequency"] = FrequencyOf(periodId);
            row["Mark"] = -1f;
            row["MarkType"] = MarkType;
            row["DeletedFlag"] = 0;
            entity.Save();
            return new ProcessRecord(entity);
        }

        /// <summary>
        /// 删除一条记录。
        /// </summary>
        public static void DeleteRecord(Guid recordId)
        {
            ProcessRecordDB.MarkDeleted(recordId);
        }

        /// <summary>
        /// 删除方案自 fromTime（本周期的开始）起的、尚未评分的记录。
        /// </summary>
        public static void DeleteRecord(Solution solution, DateTime fromTime)
        {
            ProcessRecordDB.MarkDeletedBySolution(solution.Id, fromTime);
        }

        /// <summary>
        /// 方案在 fromTime..toTime 内开始的记录：RecordID、ExecutorName、ExecutorID、StartTime、StopTime、Mark、MarkType、Frequency。
        /// </summary>
        public static DataTable FindAllRecords(Solution solution, DateTime fromTime, DateTime toTime)
        {
            return ProcessRecordDB.GetBySolution(solution.Id, fromTime, toTime);
        }

        /// <summary>
        /// 期间的频度：周 EachWeek，月 EachMonth，季 EachSeason；其余（半月、半年、年）为频度名称。
        /// </summary>
        private static string FrequencyOf(Guid periodId)
        {
            MyPlanPeriod period = MyPlanPeriod.FindPeriodRecord(periodId);
            if (period == null)
            {
                return "";
            }
            DataTable interval = MyPlanPeriodDB.GetInterval(period.FWeekPlanInterval);
            if (interval.Rows.Count == 0)
            {
                return "";
            }
            switch (DbUtils.GetInt32Value(interval.Rows[0]["FIntervalType"], 0))
            {
                case 0:
                    return "EachWeek";
                case 2:
                    return "EachMonth";
                case 3:
                    return "EachSeason";
                default:
                    return DbUtils.GetStringValue(interval.Rows[0]["FName"]);
            }
        }

        #endregion

        #region 上级

        /// <summary>
        /// 员工主职位的上级职位；没有时为 null。
        /// </summary>
        public Position findUp(Employee employee)
        {
            Position primary = employee.PrimaryPosition;
            return primary == null ? null : primary.HigherUp;
        }

        /// <summary>
        /// 员工的上级：{ 上级职位名称, 上级职位第一个任职者的姓名, 上级职位有多个任职者时为 "1"，否则 "0" }。
        /// </summary>
        public string[] findUpPName(Employee employee)
        {
            string[] answer = new string[] { "", "", "0" };
            Position up = findUp(employee);
            if (up != null)
            {
                answer[0] = up.Name;
                if (up.Owners.Count > 0)
                {
                    answer[1] = up.Owners[0].Name;
                }
                answer[2] = up.Owners.Count > 1 ? "1" : "0";
            }
            return answer;
        }

        /// <summary>
        /// 员工主职位的名称；没有主职位时为空串。
        /// </summary>
        public static string GetPrimaryPositionName(Guid employeeId)
        {
            Position primary = Employee.GetEmployee(employeeId).PrimaryPosition;
            return primary == null ? "" : primary.Name;
        }

        /// <summary>
        /// 职位的任职者：Em_ID、PositionName（职位）、Name（职员）。
        /// </summary>
        public DataTable FindUpPoition(Guid positionId)
        {
            Position position = Position.GetPosition(positionId);
            DataTable table = new DataTable();
            table.Columns.Add("Em_ID", typeof(Guid));
            table.Columns.Add("PositionName", typeof(string));
            table.Columns.Add("Name", typeof(string));
            foreach (Employee owner in position.Owners)
            {
                table.Rows.Add(owner.ID, position.Name, owner.Name);
            }
            return table;
        }

        #endregion
    }
}
