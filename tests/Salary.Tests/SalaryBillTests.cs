using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Kingdee.HR_SLBF.SLSystemBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// A salary bill's rows as GetDataForClient's AddEmpsSLHistoryRecord adds two employees to it (WfSLBillInfo.AddBillSchemaInfo,
    /// DefSLItemGrade), WfSLAdjustmentApply saves and submits it and WfSLApplyRpt reports it (WfSLBill).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SalaryBillTests
    {
        public SalaryBillTests()
        {
            TestDatabase.Connect();
        }

        // The bill takes the scheme's items and property, each row its employee's code and amount before; the saved amounts
        // go into the approval with the bill and, when the bill takes effect, into the employees' salary history.
        [Fact]
        public void Adjustment_bill_rows_are_saved_submitted_and_take_effect()
        {
            SalarySetup s = new SalarySetup();
            Guid old = Guid.NewGuid(), billID = Guid.NewGuid();
            DefSLItemGrade grading = new DefSLItemGrade();
            grading.InertSalaryHistory(old, Guid.Empty, s.Employees[0], s.SchemeID, 0, Guid.Empty);
            new SLSalaryModify().SLSalaryGradeEditSave(old, "HR_PL_SalaryLayout_DefAmount", s.Field, 3000m);
            new SLSalaryModify().SLSalaryAudit(new object[] { old, 1, Guid.Empty });

            WfSLBill bill = new WfSLBill();
            bill.ID = billID;
            bill.Subject = s.Code;
            bill.VersionID = s.SchemeID;
            bill.ServiceType = 2;
            bill.Working = 1;
            bill.Save();
            WfSLBillInfo.AddBillSchemaInfo(billID, s.SchemeID, 2);
            ArrayList tables = new ArrayList(new[] { "HM_Employees" }), fields = new ArrayList(new[] { "Code" });
            Guid[] rows = { Guid.NewGuid(), Guid.NewGuid() };
            for (int i = 0; i < 2; i++)
            {
                grading.InertSalaryHistory(rows[i], billID, s.Employees[i], s.SchemeID, 3, Guid.Empty);
                grading.UpdateEmpSalaryProp(billID, s.Employees[i], tables, fields);
                DefSLItemGrade.UpdateEmpSalaryBeforeItem(rows[i], s.Employees[i], s.SchemeID, 2);
            }
            Assert.Equal(2, DefSLItemGrade.GetBillEmployeeInfo(billID).Count);

            bill = new WfSLBill(billID);
            Assert.Equal(s.Field, bill.GetSalaryItemSchema().Rows[0]["FEmpField"]);
            Assert.Equal("HM_Employees!Code", bill.GetSalaryPropSchema().Rows[0]["SqlFieldName"]);
            string select = "A.FID as [A.FID], A.[HM_Employees!Code] as [A.HM_Employees!Code], B." + s.Field + "_ as [B." + s.Field + "_A], B." + s.Field + " as [B." + s.Field + "_B]";
            DataTable data = bill.GetKDSpreadData(select);
            Assert.Equal(new[] { s.Code + "0", s.Code + "1" }, new[] { data.Rows[0]["A.HM_Employees!Code"].ToString(), data.Rows[1]["A.HM_Employees!Code"].ToString() });
            Assert.Equal(3000m, Convert.ToDecimal(data.Rows[0]["B." + s.Field + "_A"]));

            DataTable changed = new DataTable();
            foreach (string column in new[] { "A.FID", "B." + s.Field + "_B", "B.FIsAgree" })
            {
                changed.Columns.Add(column);
            }
            changed.Rows.Add(rows[0].ToString(), "3300", "1");
            changed.Rows.Add(rows[1].ToString(), "4000", "1");
            bill.SaveData(changed, s.Code + "调薪");
            bill.SetStatus(2);
            Assert.Equal(2, Convert.ToInt32(DbUtils.RunScalarCommand("select FStatus from HR_PL_SalaryLayout_DefAmount where FID = ?", DbUtils.MakeGuidInParam("FID", rows[1]))));
            Assert.Single(bill.GetSLApplyData(select, s.Employees[1].ToString()).Rows);
            bill.SetStatus(4);
            DataTable history = SLReport.GetSlHistoryData("C.Code, B." + s.Field, s.Employees[0] + "," + s.Employees[1], "");
            Assert.Equal(3, history.Rows.Count);
            Assert.Equal(4000m, Convert.ToDecimal(history.Select("Code = '" + s.Code + "1'")[0][1]));
            Assert.Equal(s.Code + "调薪", new WfSLBillInfo(billID).Subject);
        }
    }
}
