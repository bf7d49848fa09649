using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class ActorTests
    {
        public ActorTests()
        {
            TestDatabase.Connect();
        }

        // The actor page (TrainActityActorRef) lists a course's trainees with their unit, position and
        // required mark, and makes each an actor of the activity class once.
        [Fact]
        public void A_courses_trainees_become_actors_of_an_activity_class_once()
        {
            Guid unit = Guid.NewGuid(), position = Guid.NewGuid(), direct = Guid.NewGuid(), holder = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("U"), 20), DbUtils.MakeNVarCharInParam("Name", "Sales", 20));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", position), DbUtils.MakeNVarCharInParam("Code", "P1", 20), DbUtils.MakeNVarCharInParam("Name", "Clerk", 20), DbUtils.MakeGuidInParam("UnitID", unit));
            foreach (Guid em in new[] { direct, holder })
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)",
                    DbUtils.MakeGuidInParam("EM_ID", em), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 20), DbUtils.MakeNVarCharInParam("Name", "Emp", 20));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EmID", holder), DbUtils.MakeGuidInParam("PositionID", position));
            Guid course = Guid.NewGuid(), activityClass = Guid.NewGuid();
            foreach (object[] p in new[] { new object[] { direct, 0, 1 }, new object[] { position, 1, 0 } })
            {
                ClassParticipator part = new ClassParticipator();
                part.ID = Guid.NewGuid();
                part.SourceID = course;
                part.SourceType = 0;
                part.Participator = (Guid)p[0];
                part.ParticipatorType = (int)p[1];
                part.IsRequired = (int)p[2];
                part.Save();
            }

            DataTable trainees = ClassParticipator.GetEmployeeFromClass(course.ToString());
            DataRow held = trainees.Rows.Cast<DataRow>().Single(r => (Guid)r["EmployeeID"] == holder);
            Assert.Equal("Sales", held["UnitName"]);
            Assert.Equal("Clerk", held["PositionName"]);
            Assert.Equal("0", held["IsRequired"].ToString());
            Assert.Equal("1", trainees.Rows.Cast<DataRow>().Single(r => (Guid)r["EmployeeID"] == direct)["IsRequired"].ToString());

            for (int pass = 0; pass < 2; pass++)
                foreach (DataRow r in trainees.Rows)
                    if (!ClassParticipator.IsExistActivityClassEmployee(activityClass, (Guid)r["EmployeeId"]))
                    {
                        ClassParticipator actor = new ClassParticipator();
                        actor.ID = Guid.NewGuid();
                        actor.IsRequired = 1;
                        actor.Participator = (Guid)r["EmployeeId"];
                        actor.ParticipatorType = 0;
                        actor.SourceID = activityClass;
                        actor.SourceType = 3;
                        actor.Save();
                    }
            Assert.Equal(new[] { direct, holder }.OrderBy(g => g),
                ClassParticipator.GetEmployeeListByActivityClass(activityClass).Rows.Cast<DataRow>().Select(r => (Guid)r["EmployeeID"]).OrderBy(g => g));
        }
    }
}
