using System;
using System.Collections;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// The salary targets of WebSalary: a parameter schema added to a target (WebSalaryAddParamSetting),
    /// listed, the target saved with its recalculation rule and the schema deleted (WebSalaryTargetInfo);
    /// the target categories.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SalaryTargetTests
    {
        public SalaryTargetTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void Target_schema_is_added_listed_and_deleted_and_the_target_keeps_its_rule()
        {
            Guid target = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_TS_Target (Target_ID, Name, Code, SerialCode) values (?, ?, ?, '01')",
                DbUtils.MakeGuidInParam("Target_ID", target), DbUtils.MakeNVarCharInParam("Name", "人均薪酬", 100),
                DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("S"), 80));
            DbUtils.RunCommand("insert into HR_TS_ReCalculateRegular (Regular_ID, Target_ID, ExecuteType, DataStoreType) values (?, ?, 2, 2)",
                DbUtils.MakeGuidInParam("Regular_ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Target_ID", target));
            foreach (string code in new[] { "ORG_UNIT", "In_Position_Type" })
                DbUtils.RunCommand("insert into HR_TS_ParameterInfo (ID, Target_ID, Code, Name) values (?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Target_ID", target),
                    DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Name", code, 100));

            ParameterBindSchema schema = new ParameterBindSchema();
            schema.SchemaName = "总公司人均薪酬";
            schema.Target_ID = target;
            schema.SetParameter("ORG_UNIT", "01");
            schema.SetParameter("In_Position_Type", "1");
            schema.Save();
            ArrayList listed = ParameterBindSchema.GetSchemaByTarget(target);
            ParameterBindSchema read = (ParameterBindSchema)Assert.Single(listed);
            Assert.Equal("01", read.GetParameter("ORG_UNIT").Value);
            Assert.Equal("1", read.GetParameter("In_Position_Type").Value);

            Target tg = new Target(target);
            tg.SerialCode = "03";
            tg.Regular.ExecuteType = RegularExecuteType.EveryWeek;
            tg.Regular.WhichWeekDay = 3;
            tg.SaveWithTrans();
            Target saved = new Target(target);
            Assert.Equal("03", saved.SerialCode);
            Assert.Equal(RegularExecuteType.EachWeek, saved.Regular.ExecuteType);
            Assert.Equal(3, saved.Regular.WhichWeekDay);

            new ParameterBindSchema(read.Schema_ID).Delete();
            Assert.Null(ParameterBindSchema.GetSchemaByTarget(target));
        }

        // A category (HrTargetAssLeftTree, HrTargetInfo) cites schemas, drops one, is released and deleted.
        [Fact]
        public void Category_uncites_a_schema_is_released_and_deleted()
        {
            Guid first = NewSchema(), second = NewSchema();
            TargetCategory category = new TargetCategory();
            category.CategoryName = TestDatabase.Unique("薪酬指标");
            category.CiteBindSchema(first);
            category.CiteBindSchema(second);
            category.SaveWithTrans();
            Guid id = category.Category_ID;

            TargetCategory read = new TargetCategory(id);
            read.UnCiteBindSchema(second);
            read.SaveWithTrans();
            ParameterBindSchema cited = (ParameterBindSchema)Assert.Single(new TargetCategory(id).GetAllCitedBindSchema());
            Assert.Equal(first, cited.Schema_ID);

            TargetCategory released = new TargetCategory(id);
            released.Release();
            released.Save();
            Assert.Equal(1, new TargetCategory(id).ReleaseStatus);
            TargetCategory.DeleteCategory(id);
            Assert.DoesNotContain(id, (TargetCategory.GetAllCategory() ?? new ArrayList()).Cast<TargetCategory>().Select(c => c.Category_ID));
        }

        private static Guid NewSchema()
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_TS_ParameterBindSchema (Schema_ID, SchemaName, Target_ID) values (?, ?, ?)",
                DbUtils.MakeGuidInParam("Schema_ID", id), DbUtils.MakeNVarCharInParam("SchemaName", "方案", 100), DbUtils.MakeGuidInParam("Target_ID", Guid.NewGuid()));
            return id;
        }
    }
}
