using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// Administrator reports (WebReport) as the report designer pages save, publish and list them,
    /// and the data dictionary the dictionary reports are built on (DictReport).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class WebReportTests
    {
        public WebReportTests()
        {
            TestDatabase.Connect();
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void A_report_is_saved_overwritten_published_and_deleted()
        {
            string name = Unique("Report");
            Guid owner = Guid.NewGuid(), menu = Guid.NewGuid();
            WebReport.CreateReport(name, owner, "<Report v='1'/>", 1, 0);
            Assert.Equal(0, WebReport.GetReportIssueStatus(name, 1));

            WebReport.CoverSaveReport(name, "<Report v='2'/>", 1);
            DataTable read = WebReport.GetReport(name, 1);
            Assert.Equal("<Report v='2'/>", read.Rows[0]["Contents"].ToString());
            Assert.Equal(owner, WebReport.GetReportOwnerId(name, 1));

            WebReport.IssueReport(name, 1, menu);
            Guid id = WebReport.GetReportId(name, 1);
            Assert.Equal(1, new WebReport(id).IssueStatus);
            Assert.Equal(menu, DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ParentID FROM HRMS_Permissions WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", id))));

            WebReport.DeleteReport(id);
            Assert.Equal(0, WebReport.GetReport(id).Rows.Count);
            Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Permissions WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", id))));
        }

        [Fact]
        public void An_employee_sees_only_the_published_reports_his_position_has_the_right_to()
        {
            Guid employee = Guid.NewGuid(), position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EmID", employee), DbUtils.MakeGuidInParam("PositionID", position));
            string granted = Unique("Granted"), other = Unique("Other");
            foreach (string name in new[] { granted, other })
            {
                WebReport.CreateReport(name, Guid.NewGuid(), "<Report/>", 1, 0);
                WebReport.IssueReport(name, 1, Guid.NewGuid());
            }
            DbUtils.RunCommand("INSERT INTO HRMS_PositionRight (PositionID, RightID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("PositionID", position), DbUtils.MakeGuidInParam("RightID", WebReport.GetReportId(granted, 1)));

            DataTable list = WebReport.GetPemissionCydaLixRptList(employee, 0);
            Assert.Single(list.Rows);
            Assert.Equal(granted, list.Rows[0]["Name"].ToString());
        }

        [Fact]
        public void The_dictionary_upgrade_writes_each_category_table_and_field_into_the_database_xml()
        {
            Guid category = Guid.NewGuid(), table = Guid.NewGuid(), field = Guid.NewGuid();
            string sysName = Unique("HR_T_");
            DbUtils.RunCommand("INSERT INTO HRMS_TableCategories (ID, Name) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("ID", category), DbUtils.MakeNVarCharInParam("Name", "Category", 100));
            DbUtils.RunCommand("INSERT INTO HRMS_Tables (ID, Name, Sys_Table_Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", table), DbUtils.MakeNVarCharInParam("Name", "Table", 100), DbUtils.MakeNVarCharInParam("Sys", sysName, 100));
            DbUtils.RunCommand("INSERT INTO HRMS_TableCategoryMembers (TableID, CategoryID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("TableID", table), DbUtils.MakeGuidInParam("CategoryID", category));
            DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", field), DbUtils.MakeGuidInParam("TableID", table), DbUtils.MakeNVarCharInParam("Name", "Field", 100),
                DbUtils.MakeNVarCharInParam("Sys", "FAmount", 100), DbUtils.MakeNVarCharInParam("DataType", "Decimal", 50));

            DictReport report = new DictReport();
            report.Upgrade("zh-chs", 1);

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(report.GetHrdbXml("zh-chs"));
            System.Xml.XmlNode node = doc.SelectSingleNode("//DATABASE/GROUP[ID='" + category + "']/TABLE[TABLE_NAME='" + sysName + "']/FIELD");
            Assert.NotNull(node);
            Assert.Equal("FAmount", node.SelectSingleNode("FIELD_NAME").InnerText);
            Assert.Equal("decimal", node.SelectSingleNode("DATA_TYPE").InnerText);
            Assert.Contains("FAmount", report.GetHrdbTableXml("zh-chs", table));
        }
    }
}
