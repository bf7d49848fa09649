using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// An employee's grade and salary in a grade version, as GetDataForClient calculates them from a grade scheme (DefSLItemGrade,
    /// DefSLPaItemValue) and SLDataDispose modifies and audits them (SLGradeModify, SLSalaryModify), with the reports computed from
    /// them (SLDefGradeDetailRpt, SLDefValueStatisticRpt, SLHistoryRpt).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class GradeSalaryTests
    {
        public GradeSalaryTests()
        {
            TestDatabase.Connect();
        }

        // The rule grades the first employee 二级 and the other 一级; their salaries come from the standard; a modified,
        // audited salary is enabled and shows in the reports, and an audited record can't be modified again.
        [Fact]
        public void Grades_and_salaries_are_calculated_modified_and_reported()
        {
            SalarySetup s = new SalarySetup();
            Guid grade = s.NewVersion(2), rule = Guid.NewGuid(), schema = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_PUB_Formula (ID, Name, Type, Content) values (?, ?, 66, ?)", DbUtils.MakeGuidInParam("ID", rule),
                DbUtils.MakeNVarCharInParam("Name", s.Code, 100), DbUtils.MakeNVarCharInParam("Content",
                "IF [" + s.Code + "代码] = '" + s.Code + "0' THEN [" + s.ItemName + "." + s.Code + "职级] = '二级' ELSE [" + s.ItemName + "." + s.Code + "职级] = '一级' END IF", 1000));
            string advance = "1~~~~~~~~~~" + grade + "~" + s.SchemeID + "~" + rule + "~" + s.Code;
            FilterSchema.CreateSchema(schema, Guid.NewGuid(), s.Code, "SalaryPointGradeFilter", false, false, false,
                "<Schema><Advance>" + advance + "</Advance><Where><Field tableName=\"HR_V_SLDefGradeCalc_EmployeeInfo\" sysName=\"Code\" compare=\"like\""
                + " valueType=\"string\" value=\"'" + s.Code + "%'\" /></Where></Schema>", "", "", "");

            DefSLItemGrade grading = new DefSLItemGrade();
            DataTable emps = grading.GetEmsListBySchemaID(schema, grade, "");
            Assert.Equal(2, emps.Rows.Count);
            Assert.Equal("", grading.DefGradeCalculate(schema, emps));
            DefSLPaItemValue values = new DefSLPaItemValue();
            Assert.Equal(1, values.ExistsData(grade, s.SchemeID));
            Assert.Equal("10003", values.DefValueCalcByScheme(grade, s.SchemeID, schema));
            DataTable calc = SalaryHistory.getCalcSalaryData("EM_ID," + s.Field, grade, s.Employees[0] + "," + s.Employees[1]);
            Assert.Equal(8000m, Convert.ToDecimal(calc.Select("EM_ID = '" + s.Employees[0] + "'")[0][1]));
            Assert.Equal(5000m, Convert.ToDecimal(calc.Select("EM_ID = '" + s.Employees[1] + "'")[0][1]));

            Guid record = (Guid)DbUtils.RunScalarCommand("select FID from HR_PL_SalaryLayout_DefProp where FVersionID = ? and EM_ID = ?",
                DbUtils.MakeGuidInParam("FVersionID", grade), DbUtils.MakeGuidInParam("EM_ID", s.Employees[1]));
            SLSalaryModify modify = new SLSalaryModify();
            modify.SLSalaryGradeEditSave(record, "HR_PL_SalaryLayout_DefAmount", s.Field, 6000m);
            Assert.Equal(6000m, Convert.ToDecimal(s.Amount(record)));
            modify.SLSalaryAudit(new object[] { record, 1, Guid.NewGuid() });
            Assert.Throws<ApplicationException>(() => modify.SLSalaryGradeEditSave(record, "HR_PL_SalaryLayout_DefAmount", s.Field, 7000m));
            Assert.Throws<ApplicationException>(() => modify.SLSalaryGradeEditSave(record, "HR_PL_Version", "FName", 7000m));

            string select = "HR_V_SLDefGradeCalc_EmployeeInfo.Name AS [姓名],HR_PL_DefGrade." + s.Field + " AS [项目." + s.ItemName + "],HR_PL_SalaryLayout_DefAmount."
                + s.Field + " AS [定薪]";
            DataTable report = new SLGradeModify().GetKDSpreadData(select, "HR_V_SLDefGradeCalc_EmployeeInfo.Code like '" + s.Code + "%'", "", "~~~~~~~" + grade, null);
            Assert.Equal(new[] { 8000m, 5000m }, new[] { Convert.ToDecimal(report.Rows[0]["HR_PL_DefGrade." + s.Field]), Convert.ToDecimal(report.Rows[1]["HR_PL_DefGrade." + s.Field]) });
            string cols = null;
            DataTable statistic = new SLReport().GetSLValueStatisticDt("", select, "HR_V_SLDefGradeCalc_EmployeeInfo.Code like '" + s.Code + "%'", "", "~~~~~~~" + grade, "", ref cols, null);
            Assert.Equal(2, statistic.Rows.Count);
            Assert.Equal(6000m, Convert.ToDecimal(statistic.Select("FGroup = '" + s.Code + "员工1'")[0]["HR_PL_SalaryLayout_DefAmount." + s.Field]));
            DataTable history = SLReport.GetSlHistoryData("C.Name, B." + s.Field, s.Employees[0] + "," + s.Employees[1], "");
            Assert.Single(history.Rows);
            Assert.Equal(6000m, Convert.ToDecimal(history.Rows[0][1]));
        }

        // SLSalaryEdit.aspx saves its edited amounts through SLDataDispose (OpeType SLSalaryEdit, a row "record, amount, table,
        // field" a line): a row left empty after a row with an amount is saved as 0.
        [Fact]
        public void A_salary_row_left_empty_after_an_amount_is_saved_as_zero()
        {
            SalarySetup s = new SalarySetup();
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<Root><OpeType>SLSalaryEdit</OpeType><Value>" + first + "\t6000\tHR_PL_SalaryLayout_DefAmount\t" + s.Field + "\n"
                + second + "\t\tHR_PL_SalaryLayout_DefAmount\t" + s.Field + "\n</Value></Root>");
            // As the web program hands it in at start: the log settings of the web root.
            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp.LogSetting = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogSettingFile(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogSetting.xml"));
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("SLDataDispose.aspx", "http://127.0.0.1/SLSystem/SLDataDispose.aspx", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            try
            {
                Kingdee.HR_SLWeb.SLSystem.SLDataDispose page = new Kingdee.HR_SLWeb.SLSystem.SLDataDispose();
                Assert.Equal("保存成功", page.GetType().GetMethod("SLSalaryEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { xml }));
            }
            finally
            {
                HttpContext.Current = null;
            }

            Assert.Equal(6000m, Convert.ToDecimal(s.Amount(first)));
            Assert.Equal(0m, Convert.ToDecimal(s.Amount(second)));
        }
    }
}
