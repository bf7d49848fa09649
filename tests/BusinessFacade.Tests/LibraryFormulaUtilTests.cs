using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The formula editor reads an employee's info-set item (HRTableInfoFormulaUtil), as the attendance rules do.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class LibraryFormulaUtilTests
    {
        public LibraryFormulaUtilTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void An_info_set_item_is_read_from_the_employees_row_of_its_table()
        {
            Table table = Table.CreateTable("Skills", "HR_T_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string sysName = table.SysName;
            TableField.CreateField(table, "员工ID", "EM_ID", SqlDbType.UniqueIdentifier, 16);
            TableField level = TableField.CreateField(table, "Level", "SkillLevel", SqlDbType.NVarChar, 20);
            Guid employee = Guid.NewGuid(), other = Guid.NewGuid();
            foreach (Guid em in new[] { other, employee })
            {
                Kingdee.ERP.HRMS.Data.DbUtils.RunCommand("INSERT INTO " + sysName + " (ID, EM_ID, SkillLevel) VALUES (?, ?, ?)",
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("EM_ID", em),
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("SkillLevel", em == employee ? "Senior" : "Junior", 20));
            }

            Assert.Equal("Senior", HRTableInfoFormulaUtil.GetHRInfoItemValue(employee, level.ID));
            Assert.Null(HRTableInfoFormulaUtil.GetHRInfoItemValue(Guid.NewGuid(), level.ID));
        }
    }
}
