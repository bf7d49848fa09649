using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// 我的薪资 (HrPay/PersonalPayHistoryInfo, behind its licence check) narrowed to a range of periods: the personal default
    /// scheme of PersonalPayQuery that the report filter page saves, read as the list reads it, through HRPay.GetPersonalPayData
    /// over the payroll's rows (the payroll host's data, entered by SQL).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PersonalPayQueryTests
    {
        [Fact]
        public void The_default_scheme_range_lists_only_its_periods_and_the_total_last()
        {
            TestDatabase.Connect();
            Guid user = Guid.NewGuid(), employee = Guid.NewGuid();
            int id = new Random().Next(100000, 900000), cls = id + 1, item = id + 2, dept = id + 3;
            DbUtils.RunCommand("ALTER TABLE t_PANewData ADD COLUMN IF NOT EXISTS FBasePay numeric");
            DbUtils.RunCommand("INSERT INTO t_PA_Item (FItemID, FItemClassID, FNumber, FName) VALUES (" + id + ", 3, 'E1', '张三'), (" + dept + ", 2, 'D1', '部门')");
            DbUtils.RunCommand("INSERT INTO t_PA_DepartMent (FItemID) VALUES (" + dept + ")");
            DbUtils.RunCommand("INSERT INTO t_PA_Personal (FItemID, FHrID) VALUES (" + id + ", ?)", DbUtils.MakeGuidInParam("FHrID", employee));
            DbUtils.RunCommand("INSERT INTO t_PAItem (FItemID, FItemName, FEmpField, FDataType, FFieldType) VALUES (" + item + ", '基本工资', 'FBasePay', 3, 1)");
            DbUtils.RunCommand("INSERT INTO t_PA_HrQueryItem (FClsID, FItemID, FType) VALUES (" + cls + ", " + item + ", 1)");
            DbUtils.RunCommand("INSERT INTO t_PA_ItemClsV (FClsID, FItemClassID, FItemID) VALUES (" + cls + ", 3, " + id + ")");
            for (int period = 1; period <= 4; period++)
                DbUtils.RunCommand("INSERT INTO t_PANewData (FClsID, FYear, FPeriod, FPutNo, FEmpID, FItemDepID, FBasePay) VALUES (" + cls + ", 2024, "
                    + period + ", 1, " + id + ", " + dept + ", " + period * 100 + ")");

            // The filter page's scheme: the advanced page's range in its content, the chosen columns as "table,field,fieldName,true,...".
            Guid schema = Guid.NewGuid();
            FilterSchema.CreateSchema(schema, user, "二三月", "PersonalPayQuery", false, false, false, SchemaContentParser.CreateSchema("2024,2,1,2024,3,1").OuterXml,
                "", "", ",FYear,年度,true,,,~,FPeriod,期间,true,,,~,FPutNO,次数,true,,,~,FBasePay,基本工资,true,,,");
            FilterSchema.SetAsPersonalDefault(schema.ToString(), user.ToString(), "PersonalPayQuery");

            // As PersonalPayHistoryInfo.GetSchemeString reads it.
            string select = "", advance = "";
            foreach (FilterSchema s in (ArrayList)FilterSchema.ListByUser(user, "PersonalPayQuery"))
                if (s.SchemeType == FilterSchemeType.Default)
                {
                    foreach (string project in s.Projects.Split('~'))
                        select += (select == "" ? "" : ",") + project.Split(',')[1];
                    advance = s.HighLevels;
                }
            DataTable rows = HRPay.GetPersonalPayData(employee.ToString(), select, advance);

            Assert.Equal(new object[] { 2024, 2024, DBNull.Value }, new[] { rows.Rows[0][0], rows.Rows[1][0], rows.Rows[2][0] });
            Assert.Equal(new object[] { 300m, 200m, 500m }, new[] { rows.Rows[0][3], rows.Rows[1][3], rows.Rows[2][3] });
            Assert.Equal(3, rows.Rows.Count);
        }
    }
}
