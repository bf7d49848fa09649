using System;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.DPASystem;
using Kingdee.ERP.HRMS.BusinessFacade.INSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SLSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class FilterXmlTests
    {
        public FilterXmlTests()
        {
            TestDatabase.Connect();
        }

        private static void NewItem(int id, string field, int dataType, int visibled)
        {
            DbUtils.RunCommand("INSERT INTO HR_DPA_Item (FID, FCode, FName, FSqlTableName, FSqlFieldName, FDataType, FVisibled) VALUES (?, ?, ?, ?, ?, ?, ?)",
                DbUtils.MakeInt32InParam("FID", id), DbUtils.MakeNVarCharInParam("FCode", field, 80),
                DbUtils.MakeNVarCharInParam("FName", field, 255), DbUtils.MakeNVarCharInParam("FSqlTableName", "HR_DPA_Data", 255),
                DbUtils.MakeNVarCharInParam("FSqlFieldName", field, 255), DbUtils.MakeInt32InParam("FDataType", dataType),
                DbUtils.MakeInt32InParam("FVisibled", visibled));
        }

        // The pay distribution filter page gets the unit fields and every visible item, typed by
        // its data type, as condition, sort and column choices (an ampersand in an item's name is
        // kept), and the address of its advanced page.
        [Fact]
        public void Pay_distribution_filter_offers_the_visible_items()
        {
            int id = new Random().Next(100000, 900000);
            NewItem(id, "FBonus" + id, 1, 0);
            NewItem(id + 1, "FHidden" + id, 2, 1);
            DbUtils.RunCommand("UPDATE HR_DPA_Item SET FName = ? WHERE FID = ?",
                DbUtils.MakeNVarCharInParam("FName", "Bonus & allowance", 255), DbUtils.MakeInt32InParam("FID", id));
            try
            {
                XmlDocument doc = new DPAFilterXml().GetXmlDoc("DPACalc");
                XmlNode report = doc.SelectSingleNode("/ReportList/Report");
                Assert.Equal("DPACalc", report.SelectSingleNode("Name").InnerText);
                Assert.Equal("../DPASystem/DPACalcSchemaAdvance.aspx", report.SelectSingleNode("HighLevel/Url").InnerText);
                Assert.NotNull(report.SelectSingleNode("Condition/Variable[@table='ORG_Unit' and @field='K3UnitCode']"));

                XmlElement bonus = (XmlElement)report.SelectSingleNode("Condition/Variable[@field='FBonus" + id + "']");
                Assert.NotNull(bonus);
                Assert.Equal("int", bonus.GetAttribute("valueType"));
                Assert.NotNull(report.SelectSingleNode("Sort/Variable[@field='FBonus" + id + "']"));
                Assert.NotNull(report.SelectSingleNode("Project/Variable[@field='FBonus" + id + "']"));
                XmlElement item = (XmlElement)report.SelectSingleNode("Project/Variable[@field='FBonus" + id + "']");
                Assert.Equal("Bonus & allowance", item.GetAttribute("fieldName"));
                Assert.Null(report.SelectSingleNode("Condition/Variable[@field='FHidden" + id + "']"));
            }
            finally
            {
                DbUtils.RunCommand("DELETE FROM HR_DPA_Item WHERE FID IN (?, ?)", DbUtils.MakeInt32InParam("A", id), DbUtils.MakeInt32InParam("B", id + 1));
            }
        }

        // The insurance list filters open the shared filter page with their own type; the reason
        // list offers the reason fields as columns.
        [Fact]
        public void Insurance_list_filter_points_at_its_filter_page()
        {
            XmlNode report = new INSFilterXml().GetXmlDoc("INSReasonList").SelectSingleNode("/ReportList/Report");
            Assert.Equal("../INSSystem/INSFilter.aspx?INSType=INSReasonList", report.SelectSingleNode("HighLevel/Url").InnerText);
            Assert.NotNull(report.SelectSingleNode("Project/Variable[@table='HR_INS_Reason' and @field='Code']"));
            Assert.Equal("../INSSystem/INSReportFilter.aspx?INSType=INSTypeMonthRecRPT",
                new INSFilterXml().GetXmlDoc("INSTypeMonthRecRPT").SelectSingleNode("/ReportList/Report/HighLevel/Url").InnerText);
        }

        // The salary grade filter (its pieces now one partial class) offers the grade employee
        // view's fields and the advanced page of its type.
        [Fact]
        public void Salary_grade_filter_offers_the_grade_fields_and_its_advanced_page()
        {
            XmlNode report = new SLFilterXml().GetXmlDoc("SalaryPointGradeFilter").SelectSingleNode("/ReportList/Report");
            Assert.Equal("SalaryPointGradeFilter", report.SelectSingleNode("Name").InnerText);
            Assert.Equal("../SLSystem/SLGradeSchemeAdvance.aspx", report.SelectSingleNode("HighLevel/Url").InnerText);
            Assert.NotNull(report.SelectSingleNode("Condition/Variable[@table='HR_V_SLDefGradeCalc_EmployeeInfo' and @field='PositionID']"));
            Assert.Null(report.SelectSingleNode("StatisticMode"));
        }
    }
}
