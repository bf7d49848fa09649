using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// The salary properties of a category as SLEmpAtb lists them (EntityProp.GetEmpAtb).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class EntityPropTests
    {
        public EntityPropTests()
        {
            TestDatabase.Connect();
        }

        // A category lists its own properties, under the HR table's name, with their saved length.
        [Fact]
        public void Category_lists_its_properties_under_the_table_name()
        {
            Guid cate = Guid.NewGuid();
            string table = TestDatabase.Unique("t_");
            DbUtils.RunCommand("insert into HRMS_Tables (ID, Name, sys_table_name) values (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeNVarCharInParam("Name", "职员表", 80),
                DbUtils.MakeNVarCharInParam("sys_table_name", table, 80));
            Guid mine = NewProp(cate, table), other = NewProp(Guid.NewGuid(), table);
            DataTable dt = new EntityProp().GetEmpAtb(cate);
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(mine, (Guid)dt.Rows[0]["FID"]);
            Assert.Equal("职员表", dt.Rows[0]["FTableName"]);
            Assert.Equal(20, Convert.ToInt32(dt.Rows[0]["FLength"]));
        }

        private static Guid NewProp(Guid cate, string table)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_V_PL_EntityPropPool (FID, FSqlTableName, FFieldName, FSqlFieldName, FBusinessTypeID) values (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeNVarCharInParam("FSqlTableName", table, 80),
                DbUtils.MakeNVarCharInParam("FFieldName", "姓名", 80), DbUtils.MakeNVarCharInParam("FSqlFieldName", "Name", 80),
                DbUtils.MakeGuidInParam("FBusinessTypeID", cate));
            DbUtils.RunCommand("insert into HR_PL_EntityProp (FID, FLength) values (?, ?)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeInt32InParam("FLength", 20));
            return id;
        }
    }
}
