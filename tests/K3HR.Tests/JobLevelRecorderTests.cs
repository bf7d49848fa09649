using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The job-level history of an employee (ORG_Record_Info, type 4): a start recorded, then
    /// closed by a stop, and read back as the employee's job-level history.
    /// </summary>
    public class JobLevelRecorderTests
    {
        public JobLevelRecorderTests()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
        }

        [Fact]
        public void JobLevelStartedThenStoppedIsReadBackAsOneClosedRecord()
        {
            Guid unitID = new Guid("6c0b6d3e-0d4c-4f43-9a5e-0000000000c1");
            Guid emID = new Guid("9f3e9061-3071-4276-8d81-0000000000c1");
            DbUtils.ExecuteNonQuery("delete from ORG_Record_Info where SourceID = '" + emID + "'");
            DbUtils.ExecuteNonQuery("delete from ORG_Unit where ID = '" + unitID + "'");
            DbUtils.ExecuteNonQuery("insert into ORG_Unit (ID, Code, Name, StatusID) values ('" + unitID + "', 'K3J', '职级测试部', 1)");
            Employee em = new Employee { EM_ID = emID, Name = "测职级", UnitID = unitID };

            JobLevelRecorderMaintain start = new JobLevelRecorderMaintain();
            start.StartJobLevel(em, "工程师", "P3", new DateTime(2020, 3, 5, 10, 0, 0), "技术类", "研发系", "入职");
            start.Record();
            JobLevelRecorderMaintain stop = new JobLevelRecorderMaintain();
            stop.StopJobLevel(em, "晋升", new DateTime(2021, 6, 30));
            stop.Record();

            DataTable history = JobLevelRecorderMaintain.GetJobLevelHistory(emID);
            Assert.Single(history.Rows);
            DataRow row = history.Rows[0];
            Assert.Equal(start.ID, (Guid)row["ID"]);
            Assert.Equal("P3", row["JobLevelName"]);
            Assert.Equal("2020-03-05", row["StartDate"]);
            Assert.Equal("2021-06-30", row["StopDate"]);
            Assert.Equal("研发系", row["JobSystem"]);
            Assert.Equal("职级测试部->测职级", DbUtils.ExecuteScalar("select SourceName from ORG_Record_Info where ID = '" + start.ID + "'"));
        }
    }
}
