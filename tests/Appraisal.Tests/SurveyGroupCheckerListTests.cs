using System;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class SurveyGroupCheckerListTests
    {
        public SurveyGroupCheckerListTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // SurveyGroupCheckerManager lists a group's checkers (no one left out) and 删除 removes the chosen one by that key.
        [Fact]
        public void The_checker_list_shows_a_groups_checkers_and_loses_the_one_deleted()
        {
            Solution solution = Solution.CreateSolution(1, "方案 " + Guid.NewGuid().ToString("N").Substring(0, 6), "", AppraiseMethod.Both,
                ObjectiveCreateMode.Free, null, Guid.Empty, 0, 100, 0.6m, 0.4m, false, 0, new DateTime(2026, 1, 1), DateTime.MinValue,
                Guid.Empty, true, 100, 0, 0, 0, 0, 0, 0, Guid.Empty);
            SurveyGroup group = solution.CreateSurveyGroup("评价人组", 1);
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();
            foreach (Guid id in new[] { a, b })
            {
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 1)",
                    DbUtils.MakeGuidInParam("EM_ID", id), DbUtils.MakeNVarCharInParam("Name", id == a ? "甲" : "乙", 50));
                SurveyGroupChecker.AddSurveyGroupChecker(group.Id, id, 0);
            }
            try
            {
                DataTable list = SurveyGroupChecker.GetCheckerBySolutionSurveyGroup(group.Id);
                Assert.Equal(2, list.Rows.Count);
                Assert.Equal(1, list.Select("ID = '" + a + "'").Length);

                SurveyGroupChecker.DelSurveyGroupChecker(group.Id, a);
                list = SurveyGroupChecker.GetCheckerBySolutionSurveyGroup(group.Id);
                Assert.Equal(1, list.Rows.Count);
                Assert.Equal(b, (Guid)list.Rows[0]["ID"]);
            }
            finally
            {
                SurveyGroupChecker.DelSurveyGroupChecker(group.Id, a);
                SurveyGroupChecker.DelSurveyGroupChecker(group.Id, b);
                DbUtils.RunCommand("DELETE FROM HM_Employees WHERE EM_ID IN (?, ?)", DbUtils.MakeGuidInParam("A", a), DbUtils.MakeGuidInParam("B", b));
                solution.Delete();
            }
        }
    }
}
