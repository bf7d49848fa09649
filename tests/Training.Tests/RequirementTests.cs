using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class RequirementTests
    {
        public RequirementTests()
        {
            TestDatabase.Connect();
        }

        /// <summary>The class grid of the requirement page: value of cell 0, then the texts of cells 3 to 6.</summary>
        private static string ClassRow(Guid id, string partNum, string adviceDate)
        {
            return "<DATA><ROWGROUP><ROW><CELL text='' value='" + id + "' tag=''></CELL><CELL text='' value='' tag=''></CELL>"
                + "<CELL text='' value='' tag=''></CELL><CELL text='" + partNum + "' value='' tag=''></CELL>"
                + "<CELL text='" + adviceDate + "' value='' tag=''></CELL><CELL text='Q3' value='' tag=''></CELL>"
                + "<CELL text='none' value='' tag=''></CELL></ROW></ROWGROUP></DATA>";
        }

        // A requirement is saved with its trainees and the courses it asks for, read back, changed
        // (the course row updated in place, a bad head count refused) and deleted with its links.
        [Fact]
        public void A_requirement_is_saved_with_trainees_and_courses_changed_and_deleted()
        {
            Guid employee = Guid.NewGuid(), course = Guid.NewGuid(), notice = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 20), DbUtils.MakeNVarCharInParam("Name", "Trainee", 20));

            TrainRequirement requirement = new TrainRequirement();
            requirement.ID = Guid.NewGuid();
            requirement.Name = "Needs";
            requirement.NoticeID = notice;
            requirement.ApplyDate = DateTime.Today;
            requirement.Employees = TestDatabase.Rows(new[] { "", "", employee.ToString(), "1" });
            requirement.Positions = TestDatabase.Rows();
            requirement.Classes = ClassRow(course, "5", "2026-03-01");
            requirement.SaveWithTrans();

            TrainRequirement read = new TrainRequirement(requirement.ID);
            Assert.Equal("Needs", read.Name);
            Assert.Equal(employee, (Guid)ClassParticipator.GetEmployeeListByRequirement(requirement.ID.ToString()).Rows.Cast<DataRow>().Single()["EmployeeID"]);
            DataRow classRow = RequirementClass.GetClassListByRequirement(requirement.ID.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(course, (Guid)classRow["ClassID"]);
            Assert.Equal(5, DbUtils.GetInt32Value(classRow["PartNum"]));
            Guid requirementClass = (Guid)classRow["ID"];

            // The grid posts the stored row's ID for a course already asked for: the row is updated.
            read.Employees = TestDatabase.Rows();
            read.Positions = TestDatabase.Rows();
            read.Classes = ClassRow(requirementClass, "0", "2026-04-01");
            Exception bad = Assert.ThrowsAny<Exception>(() => read.SaveWithTrans());
            Assert.Contains("参与人数", bad.Message);
            Assert.Equal(5, DbUtils.GetInt32Value(RequirementClass.GetClassListByRequirement(requirement.ID.ToString()).Rows[0]["PartNum"]));

            read = new TrainRequirement(requirement.ID);
            read.Employees = TestDatabase.Rows();
            read.Positions = TestDatabase.Rows();
            read.Classes = ClassRow(requirementClass, "7", "2026-04-01");
            read.SaveWithTrans();
            classRow = RequirementClass.GetClassListByRequirement(requirement.ID.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(requirementClass, (Guid)classRow["ID"]);
            Assert.Equal(7, DbUtils.GetInt32Value(classRow["PartNum"]));
            Assert.Empty(ClassParticipator.GetEmployeeListByRequirement(requirement.ID.ToString()).Rows.Cast<DataRow>());

            // Submitting all of a notice's requirements moves the unsubmitted ones to status 1, and
            // the unit's handling of the notice records the status and head count it reported.
            NoticeProcess process = new NoticeProcess();
            process.ID = Guid.NewGuid();
            process.NoticeID = notice;
            process.Save();
            TrainRequirement.SubmitAll(Guid.NewGuid().ToString(), notice.ToString());
            NoticeProcess.UpdateStatus(notice.ToString(), process.ID.ToString(), 1, 7);
            DataRow handled = NoticeProcess.GetList("", "", notice.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(1, DbUtils.GetInt32Value(handled["Status"]));
            Assert.Equal(7, DbUtils.GetInt32Value(handled["Num"]));
            Assert.Equal(1, new TrainRequirement(requirement.ID).Status);
            Assert.Single(TrainRequirement.GetListByNotice("", "", notice.ToString()).Rows.Cast<DataRow>());

            new TrainRequirement(requirement.ID).Delete();
            Assert.ThrowsAny<Exception>(() => new TrainRequirement(requirement.ID));
            Assert.Empty(RequirementClass.GetClassListByRequirement(requirement.ID.ToString()).Rows.Cast<DataRow>());
        }

        // A change of a requirement that adds a course with no advice date saves it, as the first save does.
        [Fact]
        public void A_course_without_an_advice_date_is_added_by_a_change()
        {
            TrainRequirement requirement = new TrainRequirement();
            requirement.ID = Guid.NewGuid();
            requirement.Name = "Needs";
            requirement.NoticeID = Guid.NewGuid();
            requirement.ApplyDate = DateTime.Today;
            requirement.Employees = TestDatabase.Rows();
            requirement.Positions = TestDatabase.Rows();
            requirement.Classes = ClassRow(Guid.NewGuid(), "5", "");
            requirement.SaveWithTrans();

            Guid course = Guid.NewGuid();
            TrainRequirement read = new TrainRequirement(requirement.ID);
            read.Employees = TestDatabase.Rows();
            read.Positions = TestDatabase.Rows();
            read.Classes = ClassRow(course, "3", "");
            read.SaveWithTrans();
            DataRow classRow = RequirementClass.GetClassListByRequirement(requirement.ID.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(course, (Guid)classRow["ClassID"]);
            Assert.Equal(3, DbUtils.GetInt32Value(classRow["PartNum"]));
        }
    }
}
