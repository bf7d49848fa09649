using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class CourseTests
    {
        private static readonly Guid Root = new Guid("3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7");

        public CourseTests()
        {
            TestDatabase.Connect();
        }

        private static TrainClassType NewCategory(Guid parent, string code, string name)
        {
            TrainClassType type = new TrainClassType();
            type.ID = Guid.NewGuid();
            type.ParentID = parent;
            type.Code = code;
            type.Name = name;
            type.CreateDate = DateTime.Now;
            type.Save();
            return type;
        }

        // Categories form a tree under the shipped root; a code is used once; a category with
        // children cannot be deleted.
        [Fact]
        public void Categories_nest_keep_codes_unique_and_delete_leaves_first()
        {
            string code = TestDatabase.Unique("C");
            TrainClassType it = NewCategory(Root, code, "IT");
            TrainClassType java = NewCategory(it.ID, code + ".01", "Java");

            Assert.Equal("IT/Java", TrainClassType.GetFullName(java.ID));
            Assert.Contains(TrainClassType.GetList().Rows.Cast<DataRow>(), r => (Guid)r["ID"] == java.ID);

            Exception dup = Assert.ThrowsAny<Exception>(() => NewCategory(Root, code, "Other"));
            Assert.Contains("类别编码已经存在", dup.Message);

            TrainClassType read = new TrainClassType(java.ID);
            read.Name = "Java EE";
            read.Save();
            Assert.Equal("IT/Java EE", TrainClassType.GetFullName(java.ID));

            Assert.ThrowsAny<Exception>(() => new TrainClassType(it.ID).Delete());
            new TrainClassType(java.ID).Delete();
            new TrainClassType(it.ID).Delete();
            Assert.Equal("", TrainClassType.GetFullName(it.ID));
        }

        // A course is saved with its participants, channel, teacher and material, read back,
        // changed (its links replaced) and deleted with its links.
        [Fact]
        public void A_course_is_saved_with_its_links_changed_and_deleted()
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

            TrainChannel channel = new TrainChannel();
            channel.ID = Guid.NewGuid();
            channel.Name = TestDatabase.Unique("Channel");
            channel.Teachers = TestDatabase.Rows();
            channel.Save();
            TrainMaterial material = new TrainMaterial();
            material.ID = Guid.NewGuid();
            material.Name = TestDatabase.Unique("Book");
            material.Classes = TestDatabase.Rows();
            material.DeletedFiles = "";
            material.Save();

            TrainClassType type = NewCategory(Root, TestDatabase.Unique("K"), "Sales");
            Assert.Equal(type.Code + "001", TrainClass.AutoClassCode(type.ID));

            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TrainClass.AutoClassCode(type.ID);
            course.Name = "Selling";
            course.ClassTypeID = type.ID;
            course.UnitID = unit;
            course.PlanHours = 8;
            course.PartEmployees = TestDatabase.Rows(new[] { "", "", direct.ToString(), "1" });
            course.PartPositions = TestDatabase.Rows(new[] { "", position.ToString(), "0" });
            course.Channels = TestDatabase.Rows(new[] { channel.ID.ToString() });
            course.Teachers = TestDatabase.Rows();
            course.Materials = TestDatabase.Rows(new[] { material.ID.ToString() });
            course.Save();

            TrainClass read = new TrainClass(course.ID);
            Assert.Equal("Selling", read.Name);
            Assert.Equal(8m, read.PlanHours);
            Assert.Equal(type.Code + "002", TrainClass.AutoClassCode(type.ID));
            DataTable employees = ClassParticipator.GetEmployeeListByClass(course.ID.ToString(), 0);
            Assert.Equal(direct, (Guid)employees.Rows.Cast<DataRow>().Single()["EmployeeID"]);
            Assert.Equal(position, (Guid)ClassParticipator.GetPositionListByClass(course.ID.ToString(), 0).Rows[0]["PositionID"]);
            Assert.Equal(new[] { direct, holder }.OrderBy(g => g), ClassParticipator.GetEmployeeFromClass(course.ID.ToString()).Rows.Cast<DataRow>().Select(r => (Guid)r["EmployeeID"]).OrderBy(g => g));
            Assert.Equal(channel.ID, (Guid)ClassChannel.GetChannelListByClass(course.ID.ToString()).Rows[0]["ID"]);
            Assert.Equal(material.ID, (Guid)ClassMaterial.GetMaterialListByClass(course.ID.ToString()).Rows[0]["ID"]);
            Assert.Contains(TrainClass.GetListByType(type.ID.ToString(), false).Rows.Cast<DataRow>(), r => (Guid)r["ID"] == course.ID);
            // An employee sees the course when named or holding a named position; others do not, as it is not public.
            Assert.Contains(TrainClass.GetListByType(type.ID.ToString(), holder).Rows.Cast<DataRow>(), r => (Guid)r["ID"] == course.ID);
            Assert.Contains(TrainClass.GetListByType(type.ID.ToString(), direct).Rows.Cast<DataRow>(), r => (Guid)r["ID"] == course.ID);
            Assert.Empty(TrainClass.GetListByType(type.ID.ToString(), Guid.NewGuid()).Rows);

            // A material that a course uses cannot be deleted.
            Assert.ThrowsAny<Exception>(() => new TrainMaterial(material.ID).Delete());

            read.Name = "Selling 2";
            read.PartEmployees = TestDatabase.Rows();
            read.PartPositions = TestDatabase.Rows();
            read.Channels = TestDatabase.Rows();
            read.Teachers = TestDatabase.Rows();
            read.Materials = TestDatabase.Rows(new[] { material.ID.ToString() });
            read.Save();
            Assert.Equal("Selling 2", new TrainClass(course.ID).Name);
            Assert.Equal(0, ClassParticipator.GetEmployeeListByClass(course.ID.ToString(), 0).Rows.Count);
            Assert.Equal(0, ClassChannel.GetChannelListByClass(course.ID.ToString()).Rows.Count);
            Assert.Equal(1, ClassMaterial.GetMaterialListByClass(course.ID.ToString()).Rows.Count);

            // A second course may not take the same code.
            TrainClass twin = new TrainClass();
            twin.ID = Guid.NewGuid();
            twin.Code = course.Code;
            twin.Name = "Twin";
            Exception dup = Assert.ThrowsAny<Exception>(() => twin.SaveClass());
            Assert.Contains("课程编号已经存在", dup.Message);

            new TrainClass(course.ID).Delete();
            Assert.ThrowsAny<Exception>(() => new TrainClass(course.ID));
            Assert.Equal(0, ClassMaterial.GetListByMaterial(material.ID.ToString()).Rows.Count);
            new TrainMaterial(material.ID).Delete();
            Assert.Equal(0, TrainMaterial.GetList("ID = '" + material.ID + "'", "").Rows.Count);
        }
    }
}
