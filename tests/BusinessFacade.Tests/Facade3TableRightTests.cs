using System;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class Facade3TableRightTests
    {
        public Facade3TableRightTests()
        {
            TestDatabase.Connect();
        }

        // The field-right page saves the table right the field rights add up to (a new record the first time, the same
        // record after); the batch page offers a table's rows only while the employee may change it (or has no right set).
        [Fact]
        public void A_table_right_saved_from_the_field_rights_decides_whether_the_employee_may_change_the_table()
        {
            Guid employee = Guid.NewGuid();
            Guid table = Guid.NewGuid();
            Assert.True(TableRight.HasUpdateRight(table, employee));

            TableRight right = new TableRight(employee);
            right.UpdateEmployeeRightForTableByFieldRight(table, 1);
            Assert.False(TableRight.HasUpdateRight(table, employee));

            right.UpdateEmployeeRightForTableByFieldRight(table, 2);
            Assert.True(TableRight.HasUpdateRight(table, employee));
            Assert.Equal(1, Convert.ToInt32(Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM HRMS_EmployeeRight_Table WHERE TableID = ? AND EM_ID = ?",
                Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("TableID", table), Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("EM_ID", employee))));
        }
    }
}
