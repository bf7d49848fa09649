using System;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    // 考核结果修改 (AppraisalResultModify): the page lists the chosen results from v_Report_Appraisal by their ID and its
    // save hands each row's edited scores to AppraisalReport.UpdateHistoryResult; the list then shows them.
    [Collection("Database")]
    public class ResultModifyTests
    {
        public ResultModifyTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        [Fact]
        public void Edited_scores_are_saved_to_the_result_the_page_lists()
        {
            Guid solutionId = Guid.NewGuid(), periodId = Guid.NewGuid(), empId = Guid.NewGuid(), gatherId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType) VALUES (?, '修改方案', 0)", DbUtils.MakeGuidInParam("ID", solutionId));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name) VALUES (?, ?, '一季度')",
                DbUtils.MakeGuidInParam("ID", periodId), DbUtils.MakeGuidInParam("SolutionID", solutionId));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '赵改', 1)", DbUtils.MakeGuidInParam("EM_ID", empId));
            DbUtils.RunCommand("INSERT INTO AP_Gather (ID, PeriodID, EmpID, ObjectiveScore, SurveyScore, TotalScore, AppraiseLevel) VALUES (?, ?, ?, 80, 70, 76, 'B')",
                DbUtils.MakeGuidInParam("ID", gatherId), DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", empId));

            AppraisalReport.UpdateHistoryResult(gatherId, 85m, 75m, 81m, "A");

            DataTable dt = AppraisalReport.RunSqlCommand("select [ID],ObjectiveScore,SurveyScore,TotalScore,ConvertResult From v_Report_Appraisal where ID in ('" + gatherId + "')");
            Assert.Single(dt.Rows);
            Assert.Equal(85m, Convert.ToDecimal(dt.Rows[0]["ObjectiveScore"]));
            Assert.Equal(75m, Convert.ToDecimal(dt.Rows[0]["SurveyScore"]));
            Assert.Equal(81m, Convert.ToDecimal(dt.Rows[0]["TotalScore"]));
            Assert.Equal("A", dt.Rows[0]["ConvertResult"].ToString());
        }
    }
}
