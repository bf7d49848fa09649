using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>The employee list's 打印 (HumanManage/EmployeeListPrintSelectUnit): a unit's headcount of this and last month.</summary>
    [Collection(TestDatabase.Collection)]
    public class HumanPrintHeadcountTests
    {
        public HumanPrintHeadcountTests()
        {
            TestDatabase.Connect();
        }

        // An employee with a primary post in the unit coded code, entered on entered; left on left (Status 2) when given.
        private static Guid Hire(string code, DateTime entered, DateTime? left = null)
        {
            Guid emid = Guid.NewGuid(), position = Guid.NewGuid();
            Guid unit = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Code = ?", DbUtils.MakeNVarCharInParam("Code", code, 50)));
            if (unit == Guid.Empty)
            {
                unit = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", unit),
                    DbUtils.MakeNVarCharInParam("Code", code, 50), DbUtils.MakeNVarCharInParam("Name", "部门" + code, 50));
            }
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID) VALUES (?, ?, '专员', ?)", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeNVarCharInParam("Code", position.ToString("N"), 50), DbUtils.MakeGuidInParam("UnitID", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '职员', ?)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeInt32InParam("Status", left.HasValue ? 2 : 1));
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, EnterDate, DimissionDate) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeDateTimeInParam("EnterDate", entered), DbUtils.MakeDateTimeInParam("DimissionDate", left ?? DateTime.MinValue));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EmID", emid),
                DbUtils.MakeGuidInParam("PositionID", position));
            return emid;
        }

        private static object Call(object page, string method, params object[] args)
        {
            return page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }

        // 打印 counts the unit's employees (with its sub-units) at the end of this and of last month, the rate and the increase
        // (GetRefreshUnitData over HR_P_HM_CountEmployeeOfMonth); 确定 keeps the employee's unit and the unit's figures, and a
        // second 确定 replaces them (SaveEditRusultToDB, read back as the page reads them when it opens again).
        [Fact]
        public void The_print_counts_this_and_last_months_headcount_and_keeps_the_saved_figures()
        {
            string code = "P" + Guid.NewGuid().ToString("N").Substring(0, 6);
            DateTime firstOfMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Guid emid = Hire(code, firstOfMonth.AddYears(-1));
            Hire(code + ".0001", firstOfMonth);
            Hire(code + ".0001", firstOfMonth.AddDays(1));
            Hire(code, firstOfMonth.AddYears(-1), firstOfMonth.AddDays(2));
            Hire("X" + code, firstOfMonth.AddYears(-1));

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("EmployeeListPrintSelectUnit.aspx", "http://127.0.0.1/HumanManage/EmployeeListPrintSelectUnit.aspx",
                "ActionFrom=employeeprint&emid=" + emid), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            try
            {
                object page = new HrWebUIV92.HumanManage.EmployeeListPrintSelectUnit();
                object[] args = { code, null, null, null, null };
                Call(page, "GetRefreshUnitData", args);
                Assert.Equal(new object[] { "50", "3", "2", "1" }, new[] { args[1], args[2], args[3], args[4] });

                string unitid = DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Code = ?", DbUtils.MakeNVarCharInParam("Code", code, 50)).ToString();
                Assert.False((bool)Call(page, "IsExitsEmIDRecord", emid.ToString()));
                Call(page, "SaveEditRusultToDB", emid.ToString(), unitid, "50", "3", "2", "1");
                Call(page, "SaveEditRusultToDB", emid.ToString(), unitid, "100", "4", "2", "2");
                Assert.True((bool)Call(page, "IsExitsEmIDRecord", emid.ToString()));
                Assert.True((bool)Call(page, "IsExitsUnitIDRecord", unitid));
                object[] saved = { unitid, "UnitIndex", null, null, null, null };
                Call(page, "GetUnitRecordValue", saved);
                Assert.Equal(new object[] { "100", "4", "2", "2" }, new[] { saved[2], saved[3], saved[4], saved[5] });
            }
            finally { HttpContext.Current = null; }
        }
    }
}
