using System;
using System.Data;
using System.IO;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The F7 page's search (Public/F7Select.aspx): the search of its SelectType run with the field and value the user gives,
    /// the descriptor of web/XMLF7 as the page loads it, and the unit codes of the range.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class F7SelectSearchTests
    {
        private readonly string code = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly Guid position = Guid.NewGuid();

        public F7SelectSearchTests()
        {
            TestDatabase.Connect();
            Guid unit = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID) VALUES (?, ?, '选择部', '集团_选择部', 1)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID, Number_, IsDelete) VALUES (?, ?, '选择员', ?, 3, 0)",
                DbUtils.MakeGuidInParam("ID", position), DbUtils.MakeNVarCharInParam("Code", code + ".01", 50), DbUtils.MakeGuidInParam("UnitID", unit));
            foreach (string name in new[] { "张" + code, "李" + code })
            {
                Guid emid = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", emid),
                    DbUtils.MakeNVarCharInParam("Name", name, 50));
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeGuidInParam("EmID", emid), DbUtils.MakeGuidInParam("PositionID", position));
            }
        }

        private static XmlNode Descriptor(string file)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "web", "XMLF7")))
                dir = dir.Parent;
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir.FullName, "web", "XMLF7", file));
            return doc.SelectSingleNode("ReportList/Report");
        }

        // 姓名 包含 张 within the unit's range: the one employee, keyed by EM_ID, with his post and unit (the given
        // 'PositionName' = CASE … form runs); outside the range, or with no range, nothing.
        [Fact]
        public void The_employee_search_finds_a_name_part_within_the_range_only()
        {
            IF7Manager search = F7Manager.Instance.GetF7Search("employee");
            DataTable found = search.GetSearchResult("hm_employees.name", "张" + code, Descriptor("F7EmployeeXML.xml"), new[] { code }, "", "");
            Assert.Single(found.Rows);
            Assert.Equal("张" + code, found.Rows[0]["Name"].ToString());
            Assert.Equal("选择员", found.Rows[0]["PositionName"].ToString());
            Assert.Equal("集团_选择部", found.Rows[0]["UnitFullName"].ToString());
            Assert.False(found.Rows[0].IsNull(search.PrimaryKeyField));

            Assert.Equal(2, search.GetSearchResult("hm_employees.name", "", Descriptor("F7EmployeeXML.xml"), new[] { code }, "", "").Rows.Count);
            Assert.Empty(search.GetSearchResult("hm_employees.name", "张" + code, Descriptor("F7EmployeeXML.xml"), new[] { "KD99" }, "", "").Rows);
            Assert.Empty(search.GetSearchResult("hm_employees.name", "张" + code, Descriptor("F7EmployeeXML.xml"), new string[0], "", "").Rows);
        }

        // The post search joins v_HR_PositionOwnerCount: a post of 编制 3 held by two still needs one.
        [Fact]
        public void The_post_search_gives_what_the_post_still_needs()
        {
            DataTable found = F7Manager.Instance.GetF7Search("position").GetSearchResult("org_position.name", "选择员", Descriptor("F7PositionXML.xml"), new[] { code }, "", "");
            Assert.Single(found.Rows);
            Assert.Equal(position, (Guid)found.Rows[0]["ID"]);
            Assert.Equal(1, Convert.ToInt32(found.Rows[0]["nextRequireNumber"]));
        }

        // A range whose last code is empty: the employee, post and unit searches still keep to the other codes.
        [Fact]
        public void A_range_ending_in_an_empty_code_searches_within_the_other_codes()
        {
            string[] range = { code, "" };
            Assert.Equal(2, F7Manager.Instance.GetF7Search("employee").GetSearchResult("hm_employees.name", "", Descriptor("F7EmployeeXML.xml"), range, "", "").Rows.Count);
            Assert.Single(F7Manager.Instance.GetF7Search("position").GetSearchResult("org_position.name", "选择员", Descriptor("F7PositionXML.xml"), range, "", "").Rows);
            Assert.Single(F7Manager.Instance.GetF7Search("orgunit").GetSearchResult("org_unit.name", "选择部", Descriptor("F7OrgUnitXML.xml"), range, "", "").Rows);
        }
    }
}
