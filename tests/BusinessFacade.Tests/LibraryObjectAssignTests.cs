using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// Objects assigned to a salary scheme (ObjectAssign) as SLVersionDataDispose.aspx saves and removes them,
    /// and the table rights the report builders filter by (TableRight).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class LibraryObjectAssignTests
    {
        public LibraryObjectAssignTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void An_employee_is_assigned_to_a_scheme_listed_with_his_name_and_removed()
        {
            Guid scheme = Guid.NewGuid(), employee = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", employee),
                DbUtils.MakeNVarCharInParam("Code", "E" + employee.ToString("N").Substring(0, 6), 80), DbUtils.MakeNVarCharInParam("Name", "Zhang San", 50));

            ObjectAssign assign = new ObjectAssign();
            assign.ID = Guid.NewGuid();
            assign.BusinessType = 1;
            assign.BusinessID = scheme;
            assign.ObjectType = 0;
            assign.ObjectID = employee;
            assign.Save();

            Assert.True(ObjectAssign.CheckObjectExists(1, scheme, 0, employee));
            Assert.False(ObjectAssign.CheckObjectExists(2, scheme, 0, employee));
            DataTable objects = ObjectAssign.GetSchemeObject(1, scheme);
            Assert.Equal("Zhang San", objects.Rows[0]["FObjectName"].ToString());
            Assert.Single(ObjectAssign.GetSLSchemeObjList(scheme, "Z.Name like '%San%'", "").Rows);

            ObjectAssign removed = new ObjectAssign();
            removed.ID = assign.ID;
            removed.Delete();
            Assert.False(ObjectAssign.CheckObjectExists(1, scheme, 0, employee));
        }

        [Fact]
        public void A_table_right_is_needless_for_unregistered_tables_and_denied_only_by_right_type_0()
        {
            Guid employee = Guid.NewGuid(), table = Guid.NewGuid();
            string sysName = "HR_T_" + table.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Tables (ID, Name, Sys_Table_Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", table),
                DbUtils.MakeNVarCharInParam("Name", "Table", 100), DbUtils.MakeNVarCharInParam("Sys", sysName, 100));
            TableRight right = new TableRight(employee);

            Assert.Equal(TableRight.TableRightType.NeedNot, right.GetRightType("HR_T_not_registered"));
            Assert.Equal(TableRight.TableRightType.Yes, right.GetRightType(sysName));

            DbUtils.RunCommand("INSERT INTO HRMS_EmployeeRight_Table (ID, EM_ID, TableID, rightType) VALUES (?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeGuidInParam("TableID", table));
            Assert.Equal(TableRight.TableRightType.No, right.GetRightType(sysName));
            DbUtils.RunCommand("INSERT INTO HRMS_TableCategoryMembers (TableID, CategoryID) VALUES (?, '6E1D1B8A-127D-4F92-AD56-3646A8CF0215')",
                DbUtils.MakeGuidInParam("TableID", table));
            DataRow[] set = right.GetEmployeeRightTables().Select("TableID = '" + table + "'");
            Assert.Equal(0, Convert.ToInt32(set[0]["RightType"]));
            Assert.True(new TableRight(Guid.NewGuid()).HasRight(table));
        }
    }
}
