using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class TrainingRecordTests
    {
        public TrainingRecordTests()
        {
            TestDatabase.Connect();
        }

        private static EmpTrainNote NewNote(Guid activity, Guid course, Guid employee, DateTime start, DateTime end)
        {
            EmpTrainNote note = new EmpTrainNote();
            note.ID = Guid.NewGuid();
            note.ActivityID = activity;
            note.ClassID = course;
            note.EmployeeID = employee;
            note.StartDate = start;
            note.EndDate = end;
            note.CreateDate = DateTime.Now;
            note.Save();
            return note;
        }

        // A training record is saved, found for its employee, changed and deleted; a second record
        // of the same course may not overlap the first one's period; an approved summary's real cost
        // is shared among the course's records.
        [Fact]
        public void Records_are_kept_per_employee_and_share_the_class_cost()
        {
            Guid activity = Guid.NewGuid(), course = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid(), activityClass = Guid.NewGuid();
            DateTime start = new DateTime(2026, 5, 4), end = new DateTime(2026, 5, 8);
            EmpTrainNote note = NewNote(activity, course, first, start, end);
            NewNote(activity, course, second, start, end);

            Assert.Equal(note.ID, (Guid)EmpTrainNote.GetEmployeeAllTrainNote(first).Rows.Cast<DataRow>().Single()["ID"]);
            Assert.Equal(note.ID, EmpTrainNote.GetEmpTrainNote(activity, course, first).ID);
            Assert.True(EmpTrainNote.IsEmpHasClassNote(first, course));
            Assert.True(EmpTrainNote.IsEmpHasClassNote(Guid.NewGuid(), first, course, end, end.AddDays(3)));
            Assert.False(EmpTrainNote.IsEmpHasClassNote(note.ID, first, course, start, end));
            Assert.False(EmpTrainNote.IsEmpHasClassNote(Guid.NewGuid(), first, course, end.AddDays(1), end.AddDays(3)));

            EmpTrainNote read = new EmpTrainNote(note.ID);
            read.Remark = "late";
            read.Save();
            Assert.Equal("late", new EmpTrainNote(note.ID).Remark);

            DbUtils.RunCommand("INSERT INTO HR_TR_TrainActivityClass (ID, ActivityID, ClassID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", activityClass), DbUtils.MakeGuidInParam("ActivityID", activity), DbUtils.MakeGuidInParam("ClassID", course));
            DbUtils.RunCommand("INSERT INTO HR_TR_ClassSummary (ID, ActivityClassID, RealCost) VALUES (?, ?, 300)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("ActivityClassID", activityClass));
            EmpTrainNote.UpdateTrianCost(activity);
            Assert.All(EmpTrainNote.GetList(activity.ToString(), course.ToString()).Rows.Cast<DataRow>(),
                r => Assert.Equal(150m, DbUtils.GetDecimalValue(r["TrainCost"])));

            EmpTrainNote.UpdateNoteStatus(activity, 2);
            Assert.Equal(2, new EmpTrainNote(note.ID).NoteStatus);

            new EmpTrainNote(note.ID).Delete();
            Assert.Null(EmpTrainNote.GetEmpTrainNote(activity, course, first));
            EmpTrainNote.DeleteEmpTrainNoteByActivityID(activity);
            Assert.Empty(EmpTrainNote.GetList(activity.ToString(), course.ToString()).Rows.Cast<DataRow>());
        }
    }
}
