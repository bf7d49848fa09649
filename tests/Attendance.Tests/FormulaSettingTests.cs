using System;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class FormulaSettingTests
    {
        public FormulaSettingTests()
        {
            TestDatabase.Connect();
        }

        private static void NewFormula(int id, string sysName, int status)
        {
            DbUtils.RunCommand("INSERT INTO HR_Base_Formula (FFormulaID, FName, FSysName, FStatus) VALUES (?, ?, ?, ?)",
                DbUtils.MakeInt32InParam("FFormulaID", id), DbUtils.MakeNVarCharInParam("FName", "Limit", 255),
                DbUtils.MakeNVarCharInParam("FSysName", sysName, 128), DbUtils.MakeInt32InParam("FStatus", status));
            string[] names = { "FromDate", "ToDate", "EmpIDs" };
            for (int i = 0; i < names.Length; i++)
                DbUtils.RunCommand("INSERT INTO HR_Base_Parameter (FFormulaID, FParameterID, FSequence, FSysName) VALUES (?, ?, ?, ?)",
                    DbUtils.MakeInt32InParam("FFormulaID", id), DbUtils.MakeInt32InParam("FParameterID", id * 10 + i),
                    DbUtils.MakeInt32InParam("FSequence", i + 1), DbUtils.MakeNVarCharInParam("FSysName", names[i], 128));
        }

        // The holiday limit formula is named by a system parameter and run with values given by
        // sequence (WfATSHolodayBF.ReCalcHolidayLimit): 1 ran, 2 formula stopped, 3 no such formula;
        // an error inside the formula comes back as an exception.
        [Fact]
        public void Holiday_limit_formula_runs_with_its_parameters_in_sequence()
        {
            FormulaSetting setting = new FormulaSetting();
            DbUtils.RunCommand("DELETE FROM t_SystemProfile WHERE FCategory = 'HRMS' AND FKey = 'HolidayLimitFormula'");
            Assert.Equal(-1, setting.GetHolidayLimitFormulaAsSysParam());

            int id = new Random().Next(10000, 20000000);
            DbUtils.RunCommand("INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES ('HRMS', 'HolidayLimitFormula', ?)",
                DbUtils.MakeNVarCharInParam("FValue", id.ToString(), 20));
            Assert.Equal(id, setting.GetHolidayLimitFormulaAsSysParam());

            DbUtils.RunCommand("CREATE OR REPLACE FUNCTION hr_test_holiday_limit(a timestamp, b timestamp, c text) RETURNS int LANGUAGE sql AS "
                + "$$SELECT CASE WHEN b < a OR c IS NULL THEN 1 / 0 ELSE 1 END$$");
            NewFormula(id, "hr_test_holiday_limit", 1);
            NewFormula(id + 1, "hr_test_holiday_limit", 0);

            Dictionary<int, object> values = new Dictionary<int, object>();
            values[1] = new DateTime(2026, 1, 1);
            values[2] = new DateTime(2026, 12, 31);
            values[3] = "'E1'";
            Assert.Equal(1, setting.FormulaCalculate(id, setting.ConvertToParameterIDValues(id, values)));
            Assert.Equal(2, setting.FormulaCalculate(id + 1, setting.ConvertToParameterIDValues(id + 1, values)));
            Assert.Equal(3, setting.FormulaCalculate(-id, setting.ConvertToParameterIDValues(-id, values)));

            values[2] = new DateTime(2025, 12, 31);
            Exception error = Assert.ThrowsAny<Exception>(() => setting.FormulaCalculate(id, setting.ConvertToParameterIDValues(id, values)));
            Assert.Contains("division by zero", error.Message);
        }
    }
}
