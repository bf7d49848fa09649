using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    /// <summary>
    /// What the training pages reached from the main menu read from the lists they bind: the trainees of an
    /// activity class and their copy, the class summaries, a paper's name check, the questionnaire feedback and
    /// the training records, for the seed's employee 张三 (人事专员 of 人事部).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ClickThroughJobTests
    {
        private static readonly Guid Employee = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");

        public ClickThroughJobTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewActivityClass(Guid activity, Guid course)
        {
            Guid activityClass = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainActivityClass (ID, ActivityID, ClassID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", activityClass), DbUtils.MakeGuidInParam("ActivityID", activity), DbUtils.MakeGuidInParam("ClassID", course));
            return activityClass;
        }

        // TrainActivityActorList keys its trainees by em_id, TrainActivityActorCopy copies them by em_id,
        // and TrainActivityClassSummaryList opens each class's summary by its key (acid) with the activity's name.
        [Fact]
        public void An_activitys_trainees_are_copied_between_classes_and_its_classes_listed_for_summary()
        {
            TrainActivity activity = new TrainActivity();
            activity.ID = Guid.NewGuid();
            activity.Code = TestDatabase.Unique("A");
            activity.Name = "Induction " + activity.Code;
            activity.CreateDate = DateTime.Now;
            activity.Save();
            Guid first = NewActivityClass(activity.ID, Guid.NewGuid()), second = NewActivityClass(activity.ID, Guid.NewGuid());
            ClassParticipator part = new ClassParticipator();
            part.ID = Guid.NewGuid();
            part.SourceID = first;
            part.SourceType = 3;
            part.Participator = Employee;
            part.IsRequired = 1;
            part.Save();

            Assert.Equal(Employee, (Guid)ClassParticipator.GetEmployeeListByActivityClass(first).Rows.Cast<DataRow>().Single()["em_id"]);
            DataRow copied = ClassParticipator.GetDistinctEmployeeListByActivityClassID("'" + first + "','" + second + "'").Rows.Cast<DataRow>().Single();
            Assert.Equal(Employee, new Guid(copied["em_id"].ToString()));

            DataTable classes = ClassSummary.GetList(activity.ID.ToString());
            Assert.Equal(new[] { first, second }.OrderBy(g => g), classes.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).OrderBy(g => g));
            Assert.All(classes.Rows.Cast<DataRow>(), r => Assert.Equal(activity.Name, r["ActivityName"]));
        }

        // PaperEdit refuses a second paper of the same name in the same unit (Paper.IsHasExportToUnit).
        [Fact]
        public void A_papers_name_is_found_again_in_its_unit()
        {
            Paper paper = new Paper();
            paper.ID = Guid.NewGuid();
            paper.Name = TestDatabase.Unique("Paper");
            paper.UnitID = Guid.NewGuid();
            paper.CreateDate = DateTime.Now;
            paper.Save();
            Assert.True(Paper.IsHasExportToUnit(paper.Name, paper.UnitID));
            Assert.False(Paper.IsHasExportToUnit(paper.Name, Guid.NewGuid()));
        }

        // QuestionnaireFeedback keys its rows by qnLogID and shows the answerer's name, post and status;
        // EmpTrainNoteList shows a record's employee with his unit.
        [Fact]
        public void Answerers_and_training_records_carry_the_names_their_lists_show()
        {
            Guid instance = Guid.NewGuid(), log = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_TR_QuestionnaireLog (ID, QInstanceID, EmpID, Status) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", log), DbUtils.MakeGuidInParam("QInstanceID", instance), DbUtils.MakeGuidInParam("EmpID", Employee));
            DataRow answerer = QuestionnaireLog.GetEmplistByInstanceID(instance).Rows.Cast<DataRow>().Single();
            Assert.Equal(log, (Guid)answerer["qnLogID"]);
            Assert.Equal("张三", answerer["EmpName"]);
            Assert.Equal("人事专员", answerer["PositionName"]);
            Assert.Equal(1, Convert.ToInt32(answerer["IntStatus"]));

            EmpTrainNote note = new EmpTrainNote();
            note.ID = Guid.NewGuid();
            note.ActivityID = Guid.NewGuid();
            note.ClassID = Guid.NewGuid();
            note.EmployeeID = Employee;
            note.CreateDate = DateTime.Now;
            note.Save();
            DataRow record = EmpTrainNote.GetEmpTrainNoteList(new[] { "KD01" }, "", "").Rows.Cast<DataRow>().Single(r => (Guid)r["ID"] == note.ID);
            Assert.Equal("人事部", record["UnitName"]);
        }
    }
}
