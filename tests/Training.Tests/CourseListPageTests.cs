using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class CourseListPageTests
    {
        public CourseListPageTests()
        {
            TestDatabase.Connect();
        }

        // The course list (TrainClassList, the course picker of 培训记录 → 新增) copies each row by position into
        // ID, Name, Code, PlanHours, IsPublic, FixedCost, Type, Type_CHT, Type_EN, TypeName and the attachments;
        // the lists of a category within a unit range give those columns, the course nature as Type.
        [Fact]
        public void The_course_lists_give_the_columns_the_course_list_page_copies()
        {
            Guid unit = Guid.NewGuid();
            string unitCode = TestDatabase.Unique("U");
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", unitCode, 20), DbUtils.MakeNVarCharInParam("Name", "Sales", 20));
            TrainClassType type = new TrainClassType();
            type.ID = Guid.NewGuid();
            type.ParentID = new Guid("3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7");
            type.Code = TestDatabase.Unique("K");
            type.Name = "Soft skills";
            type.CreateDate = DateTime.Now;
            type.Save();
            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TrainClass.AutoClassCode(type.ID);
            course.Name = "Listening";
            course.ClassTypeID = type.ID;
            course.UnitID = unit;
            course.IsPublic = 1;
            course.Type = new Guid("5e0c2b61-2d6a-4e0b-9c1a-7a1d0c3b0211");
            course.PlanHours = 4;
            course.PartEmployees = TestDatabase.Rows();
            course.PartPositions = TestDatabase.Rows();
            course.Channels = TestDatabase.Rows();
            course.Teachers = TestDatabase.Rows();
            course.Materials = TestDatabase.Rows();
            course.Save();

            string[] copied = { "ID", "Name", "Code", "PlanHours", "IsPublic", "FixedCost", "Type", "Type_CHT", "Type_EN", "TypeName" };
            foreach (DataTable list in new[] { TrainClass.GetListByType(unitCode, type.ID.ToString()), TrainClass.GetPublicListByType(unitCode, type.ID.ToString()),
                TrainClass.GetListByType(type.ID.ToString(), Guid.NewGuid(), unitCode) })
            {
                Assert.Equal(copied, list.Columns.Cast<DataColumn>().Take(copied.Length).Select(c => c.ColumnName).ToArray(), StringComparer.OrdinalIgnoreCase);
                Assert.Equal(11, list.Columns.Count);
                DataRow row = list.Rows.Cast<DataRow>().Single();
                Assert.Equal(course.ID, (Guid)row["ID"]);
                Assert.Equal("必修", row["Type"]);
                Assert.Equal("Soft skills", row["TypeName"]);
            }
        }
    }
}
