using System;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace MyPlan.Tests
{
    [Collection("Database")]
    public class MyPlanTests
    {
        public MyPlanTests()
        {
            // scripts/test.sh starts the database (scripts/db.sh) and sets HR_DB_CONNECTION;
            // DbUtils reads it from the thread's "ConnectionString" slot.
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // As MyPlanPeriodModify.aspx saves a new period.
        private static MyPlanPeriod NewPeriod(DateTime start, DateTime end)
        {
            DataTable intervals = MyPlanPeriod.GetAllInterval();
            MyPlanPeriod period = new MyPlanPeriod();
            period.FID = Guid.NewGuid();
            period.FPlanName = "期间 " + period.FID.ToString("N").Substring(0, 6);
            period.FStartTime = start;
            period.FEndTime = end;
            period.FState = 1;
            period.FWeekPlanInterval = DbUtils.GetGuidValue(intervals.Rows[0]["FID"]);
            period.Code = period.FPlanName;
            period.IsWritePlan = 1;
            period.Save();
            return period;
        }

        // A period that a plan record refers to cannot be deleted (MyPlanPeriodDrop): IsReference names it
        // and the page skips DelDataByIds; an unused period is deleted.
        [Fact]
        public void A_referenced_period_is_named_and_an_unused_one_deleted()
        {
            MyPlanPeriod used = NewPeriod(new DateTime(2031, 3, 3), new DateTime(2031, 3, 9));
            MyPlanPeriod unused = NewPeriod(new DateTime(2031, 3, 10), new DateTime(2031, 3, 16));
            DataTable record = Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.EmptyTable;
            DataRow row = record.NewRow();
            row["RecordID"] = Guid.NewGuid();
            row["ExecutorID"] = Guid.NewGuid();
            row["MyPeriodID"] = used.FID;
            row["StartTime"] = used.FStartTime;
            row["StopTime"] = used.FEndTime;
            row["DeletedFlag"] = 0;
            record.Rows.Add(row);
            Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.Save(record);

            Assert.Equal(used.FPlanName, MyPlanPeriod.IsReference(used.FID.ToString()));
            Assert.Equal("", MyPlanPeriod.IsReference(unused.FID.ToString()));

            MyPlanPeriod.DelDataByIds(unused.FID.ToString(), "2");
            Assert.Equal(0, MyPlanPeriod.FindPeriodRecord(unused.FID).FState);
            Assert.Equal(unused.FID.ToString(), MyPlanPeriod.GetLastPeriodIdByCurrentId(
                NewPeriod(new DateTime(2031, 3, 17), new DateTime(2031, 3, 23)).FID.ToString()));
            MyPlanPeriod.DelDataByIds(unused.FID.ToString(), "1");
            Assert.Null(MyPlanPeriod.FindPeriodRecord(unused.FID));
        }

        // MyPlan_MarkView hands the reporter "select top 100 percent …" queries over HM_EM_ProcessManage and
        // reads the executors and the first start and last stop date back.
        [Fact]
        public void The_mark_view_queries_give_executors_and_time_range()
        {
            Guid executor = Guid.NewGuid();
            DataTable table = Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.EmptyTable;
            foreach (int day in new[] { 1, 8 })
            {
                DataRow row = table.NewRow();
                row["RecordID"] = Guid.NewGuid();
                row["ExecutorID"] = executor;
                row["StartTime"] = new DateTime(2032, 1, day);
                row["StopTime"] = new DateTime(2032, 1, day + 6);
                row["DeletedFlag"] = 0;
                table.Rows.Add(row);
            }
            Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.Save(table);
            string from = " From HM_EM_ProcessManage Where HM_EM_ProcessManage.DeletedFlag=0 AND HM_EM_ProcessManage.ExecutorID in ('"
                + executor + "') and StopTime>='2032-01-01' and StartTime<='2032-01-31'";

            DataTable executors = ProcessManageReporter.GetExecutorNum("Select top 100 percent HM_EM_ProcessManage.ExecutorID " + from);
            DataTable times = ProcessManageReporter.GetTimeOrder("Select top 100 percent HM_EM_ProcessManage.StartTime " + from);

            Assert.Single(executors.Rows);
            Assert.Equal(executor.ToString(), executors.Rows[0]["ExecutorID"].ToString());
            Assert.Equal(new DateTime(2032, 1, 1), (DateTime)times.Rows[0]["StartTime"]);
            Assert.Equal(new DateTime(2032, 1, 14), (DateTime)times.Rows[times.Rows.Count - 1]["StopTime"]);
        }
    }
}
