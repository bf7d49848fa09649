using System;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class CourseNamesReadBackTests
    {
        public CourseNamesReadBackTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewUnit(string name)
        {
            Guid unit = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("U"), 20), DbUtils.MakeNVarCharInParam("Name", name, 20));
            return unit;
        }

        // 课程 修改 (TrainClassEdit) shows the course's UnitName, while its save sets only UnitID: the name read back is
        // the saved unit's, also after the unit is changed.
        [Fact]
        public void A_course_read_back_names_its_saved_unit()
        {
            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TestDatabase.Unique("K");
            course.Name = "Listening";
            course.ClassTypeID = new Guid("3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7");
            course.UnitID = NewUnit("Sales");
            course.PartEmployees = course.PartPositions = course.Channels = course.Teachers = course.Materials = TestDatabase.Rows();
            course.Save();
            Assert.Equal("Sales", new TrainClass(course.ID).UnitName);

            TrainClass read = new TrainClass(course.ID);
            read.UnitID = NewUnit("Finance");
            read.PartEmployees = read.PartPositions = read.Channels = read.Teachers = read.Materials = TestDatabase.Rows();
            read.Save();
            Assert.Equal("Finance", new TrainClass(course.ID).UnitName);
        }

        // 培训课程 of an activity (TrainActivityClassEdit) and a plan's course save only the chosen course's ID; their lists and
        // 修改 show the course's name as ClassName.
        [Fact]
        public void Activity_and_plan_classes_read_back_name_their_course()
        {
            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TestDatabase.Unique("K");
            course.Name = "Teamwork";
            course.PartEmployees = course.PartPositions = course.Channels = course.Teachers = course.Materials = TestDatabase.Rows();
            course.Save();
            TrainActivityClass tac = new TrainActivityClass();
            tac.ID = Guid.NewGuid();
            tac.ActivityID = Guid.NewGuid();
            tac.ClassID = course.ID;
            tac.Teachers = tac.Channels = TestDatabase.Rows();
            tac.SaveWithTrans();
            Assert.Equal("Teamwork", new TrainActivityClass(tac.ID).ClassName);
            Assert.Equal("Teamwork", TrainActivityClass.GetItemList(tac.ActivityID.ToString(), "").Rows[0]["ClassName"]);

            // A training plan's course (TrainPlanClassEdit) likewise.
            TrainPlanClass planClass = new TrainPlanClass();
            planClass.ID = Guid.NewGuid();
            planClass.TrainPlanID = Guid.NewGuid();
            planClass.ClassID = course.ID;
            planClass.Save();
            Assert.Equal("Teamwork", new TrainPlanClass(planClass.ID).ClassName);
        }

        // The course list of a category (TrainClassList) takes the user's ranges as one comma-joined code: the courses of
        // each range are listed.
        [Fact]
        public void A_category_lists_the_courses_of_each_range()
        {
            Guid category = Guid.NewGuid();
            string[] codes = { TestDatabase.Unique("R"), TestDatabase.Unique("R") };
            foreach (string code in codes)
            {
                Guid unit = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, 'Range')",
                    DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 20));
                TrainClass course = new TrainClass();
                course.ID = Guid.NewGuid();
                course.Code = TestDatabase.Unique("K");
                course.Name = code;
                course.ClassTypeID = category;
                course.UnitID = unit;
                course.PartEmployees = course.PartPositions = course.Channels = course.Teachers = course.Materials = TestDatabase.Rows();
                course.Save();
            }
            Assert.Equal(2, TrainClass.GetListByType(string.Join(",", codes), category.ToString()).Rows.Count);
        }
    }
}
