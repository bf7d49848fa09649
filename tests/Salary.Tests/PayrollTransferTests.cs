using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// Salary data transferred to the payroll (SLDataDispose SLSalaryToPASetting and SLSalaryDataToPA over SLDataToPA).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PayrollTransferTests
    {
        public PayrollTransferTests()
        {
            TestDatabase.Connect();
        }

        // Only the items an employee's setting transfers carry the employee's amount of the grade version.
        [Fact]
        public void Transfer_gives_the_amounts_of_the_items_set_to_transfer()
        {
            SalarySetup s = new SalarySetup();
            Guid grade = s.NewVersion(2);
            DefSLItemGrade grading = new DefSLItemGrade();
            Guid[] records = { Guid.NewGuid(), Guid.NewGuid() };
            for (int i = 0; i < 2; i++)
            {
                grading.InertSalaryHistory(records[i], Guid.Empty, s.Employees[i], grade, 0, Guid.Empty);
                new SLSalaryModify().SLSalaryGradeEditSave(records[i], "HR_PL_SalaryLayout_DefAmount", s.Field, 1000m * (i + 1));
            }
            DataTable setting = new DataTable();
            setting.Columns.Add("EM_ID");
            setting.Columns.Add(s.Field);
            setting.Rows.Add(s.Employees[0].ToString(), "1");
            setting.Rows.Add(s.Employees[1].ToString(), "0");
            SLDataToPA pa = new SLDataToPA();
            pa.SavePASetting(setting);
            DataTable base1 = pa.GetSLPABaseSettingData("", "HR_V_SLDefGradeCalc_EmployeeInfo.Code like '" + s.Code + "%'", "", "", "");
            Assert.Equal(1, Convert.ToInt32(base1.Select("EM_ID = '" + s.Employees[0] + "'")[0][s.Field]));

            string empItems = "";
            foreach (Guid emp in s.Employees)
            {
                empItems += DbUtils.RunScalarCommand("select FItemID from HM_Employees where EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", emp)) + ",";
            }
            DataTable data = pa.getSalaryDataToPA(grade, empItems);
            Assert.Equal(2, data.Rows.Count);
            Assert.Equal(1000m, Convert.ToDecimal(data.Select("FName = '" + s.Code + "员工0'")[0][s.Field]));
            Assert.Equal(DBNull.Value, data.Select("FName = '" + s.Code + "员工1'")[0][s.Field]);
        }
    }
}
