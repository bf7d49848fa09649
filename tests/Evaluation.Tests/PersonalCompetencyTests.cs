using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Evaluation.Tests
{
    /// <summary>The competencies EmployeeCompetencyList.aspx lists for an employee or an applicant (PersonCompetency, ApplicantCompetency).</summary>
    [Collection(TestDatabase.Collection)]
    public class PersonalCompetencyTests
    {
        public PersonalCompetencyTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void An_employees_competencies_are_listed_with_category_and_level_and_not_an_applicants()
        {
            string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid category = Guid.NewGuid(), competency = Guid.NewGuid(), level = Guid.NewGuid(), person = Guid.NewGuid(), row = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_CMP_CompetencyCategory (ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", category),
                DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Name", "Cat " + code, 100));
            DbUtils.RunCommand("INSERT INTO HR_CMP_Competency (ID, CategoryID, Code, Content) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", competency),
                DbUtils.MakeGuidInParam("CategoryID", category), DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Content", "Leads", 255));
            DbUtils.RunCommand("INSERT INTO HR_CMP_CompetencyLevel (ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", level),
                DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Name", "High", 100));
            DbUtils.RunCommand("INSERT INTO HR_CMP_EmployeeCompetency (ID, EM_ID, CompetencyID, LevelID, Comment) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", row), DbUtils.MakeGuidInParam("EM_ID", person), DbUtils.MakeGuidInParam("CompetencyID", competency),
                DbUtils.MakeGuidInParam("LevelID", level), DbUtils.MakeNVarCharInParam("Comment", "good", 255));

            DataTable list = new PersonCompetency().GetPersonalCompetencyList(person);
            Assert.Equal(1, list.Rows.Count);
            Assert.Equal(row, (Guid)list.Rows[0]["id"]);
            Assert.Equal("Cat " + code, list.Rows[0]["categoryName"]);
            Assert.Equal("Leads", list.Rows[0]["content"]);
            Assert.Equal("High", list.Rows[0]["realLevelName"]);
            Assert.Equal("good", list.Rows[0]["comment"]);
            Assert.Empty(new ApplicantCompetency().GetPersonalCompetencyList(person).Rows);

            PersonCompetency read = new PersonCompetency(row);
            Assert.Equal(person, read.PersonID);
            read.Delete();
            Assert.Empty(new PersonCompetency().GetPersonalCompetencyList(person).Rows);
        }
    }
}
