using System;
using System.Data;
using Kingdee.ERP.HRMS.Base.Workflow;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The end-leave page's list (VocationHandler.GetAnnualVacationList): only the leaves of the units the user
    /// may see (unit code under a permission code) that begin inside the period, with the leave type's name.
    /// </summary>
    public class VocationHandlerTests
    {
        [Fact]
        public void ListsOnlyLeavesOfPermittedUnitsBeginningInThePeriod()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(cs), "HR_DB_CONNECTION is not set: run the tests with scripts/test.sh");
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);

            string code = "VH" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unit = Guid.NewGuid(), otherUnit = Guid.NewGuid(), type = Guid.NewGuid();
            Run("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, 'Sales')", unit, code + "01");
            Run("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, 'Other')", otherUnit, "X" + code);
            Run("INSERT INTO HRMS_VocationTypes (ID, VocationTypeID, Name) VALUES (?, ?, 'Annual')", Guid.NewGuid(), type);
            Guid inside = Leave(unit, type, new DateTime(2026, 3, 10));
            Leave(unit, type, new DateTime(2026, 4, 2));
            Leave(otherUnit, type, new DateTime(2026, 3, 11));

            DataTable dt = VocationHandler.GetAnnualVacationList(new[] { code }, "2026-03-01", "2026-03-31");

            Assert.Single(dt.Rows);
            Assert.Equal(inside, DbUtils.GetGuidValue(dt.Rows[0]["ID"]));
            Assert.Equal("Annual", dt.Rows[0]["VacationType"].ToString());
            Assert.Equal("Sales", dt.Rows[0]["OrgUnitName"].ToString());
        }

        private static Guid Leave(Guid unit, Guid type, DateTime begin)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO Wf_biz_ConfirmVacationInfo (ID, EM_ID, OrgUnitID, VocationTypeID, BeginTime, EndTime, VacationInterval) VALUES (?, ?, ?, ?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("EM_ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("OrgUnitID", unit), DbUtils.MakeGuidInParam("VocationTypeID", type),
                DbUtils.MakeDateTimeInParam("BeginTime", begin), DbUtils.MakeDateTimeInParam("EndTime", begin.AddHours(8)));
            return id;
        }

        private static void Run(string sql, Guid id, object second)
        {
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("ID", id),
                second is Guid ? DbUtils.MakeGuidInParam("P2", (Guid)second) : DbUtils.MakeNVarCharInParam("P2", (string)second, 400));
        }
    }
}
