using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class ATSCollectTests
    {
        public ATSCollectTests()
        {
            TestDatabase.Connect();
        }

        // The attendance statistics page lists an employee's daily totals for the period typed in
        // (strAdvance "begin,end"), in the order asked for.
        [Fact]
        public void Daily_totals_are_collected_for_the_period()
        {
            Guid emp = Guid.NewGuid();
            foreach (int day in new[] { 31, 5, 20 })
                DbUtils.RunCommand("INSERT INTO HR_ATS_EmpAttendTotal (FEmpID, FAttendDay, FWorkHours) VALUES (?, ?, ?)",
                    DbUtils.MakeGuidInParam("FEmpID", emp),
                    DbUtils.MakeDateTimeInParam("FAttendDay", day == 31 ? new DateTime(2026, 1, 31) : new DateTime(2026, 2, day)),
                    DbUtils.MakeDecimalInParam("FWorkHours", day));

            DataTable dt = ATSCollect.GetAttendanceCollect(emp, "HR_ATS_EmpAttendTotal.FAttendDay, HR_ATS_EmpAttendTotal.FWorkHours",
                "", "HR_ATS_EmpAttendTotal.FAttendDay DESC", "2026-02-01,2026-02-28");

            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(new DateTime(2026, 2, 20), Convert.ToDateTime(dt.Rows[0]["FAttendDay"]));
            Assert.Equal(5m, Convert.ToDecimal(dt.Rows[1]["FWorkHours"]));
        }
    }
}
