using System;
using System.Data;
using System.Linq;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class SurveyGroupPerformerTreeTests
    {
        public SurveyGroupPerformerTreeTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // SurveyGroupEmployeeManage frames Trees/SurveyGroupEmployeeTree: the solution's performer posts with the employees
        // who hold them; the employee ticked there is added to the survey group and listed as its member.
        [Fact]
        public void The_survey_groups_performer_tree_lists_a_posts_employee_who_then_joins_the_group()
        {
            Solution solution = Solution.CreateSolution(1, "方案 " + Guid.NewGuid().ToString("N").Substring(0, 6), "", AppraiseMethod.Both,
                ObjectiveCreateMode.Free, null, Guid.Empty, 0, 100, 0.6m, 0.4m, false, 0, new DateTime(2026, 1, 1), DateTime.MinValue,
                Guid.Empty, true, 100, 0, 0, 0, 0, 0, 0, Guid.Empty);
            Guid position = Guid.NewGuid(), employee = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, IsDelete) VALUES (?, '评价专员', ?, 0)",
                DbUtils.MakeGuidInParam("ID", position), DbUtils.MakeGuidInParam("UnitID", new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102")));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '抽样对象', 1)", DbUtils.MakeGuidInParam("EM_ID", employee));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EmID", employee), DbUtils.MakeGuidInParam("PositionID", position));
            solution.AddPerformer(Position.GetPosition(position));

            Solution again = Solution.GetSolution(solution.Id);
            Assert.Equal(position, again.Performes[0].ID);
            DataRow node = Assert.Single(SurveyGroupEmployee.GetEmployeeByTree(solution.Id, position).Rows.Cast<DataRow>());
            Assert.Equal(new object[] { employee, "抽样对象" }, new object[] { node["EM_ID"], node["Name"].ToString().Trim() });

            SurveyGroup group = solution.CreateSurveyGroup("抽样群体", 0);
            SurveyGroupEmployee.AddSurveyGroupEmployee(group.Id, employee, 0);
            DataRow member = Assert.Single(SurveyGroupEmployee.GetEmployeeBySolutionSurveyGroup(group.Id, "").Rows.Cast<DataRow>());
            Assert.Equal(employee, member["Id"]);
        }
    }
}
