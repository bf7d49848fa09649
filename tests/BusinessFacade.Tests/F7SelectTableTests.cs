using System;
using System.Data;
using System.Linq;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The F7 page for a table name (Public/F7Select.aspx?SelectType=Wf_biz_RedeployType&amp;displayField=name): the search that
    /// F7Manager gives for it is F7Item, set up as the page sets it, with the descriptor that F7Item builds from the data dictionary.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class F7SelectTableTests
    {
        public F7SelectTableTests()
        {
            TestDatabase.Connect();
        }

        // The redeploy types less 在职转岗 and 离职返聘, keyed by their IDs, shown by name.
        [Fact]
        public void A_table_name_lists_the_tables_rows()
        {
            F7Item search = (F7Item)F7Manager.Instance.GetF7Search("Wf_biz_RedeployType");
            search.TableName = "Wf_biz_RedeployType";
            search.DisplayFieldName = "name";
            XmlNode report = search.GetXmlDoc().SelectSingleNode("ReportList/Report");
            XmlElement name = (XmlElement)report.SelectSingleNode("Project/Variable");
            Assert.Equal("名称", name.GetAttribute("showName"));

            DataTable found = search.GetSearchResult((name.GetAttribute("table") + "." + name.GetAttribute("field")).ToLower(), "", report, new string[0], "", "");
            Assert.Equal(new[] { "晋升", "降级" }, found.Rows.Cast<DataRow>().Select(r => r["name"].ToString()).OrderBy(n => n, StringComparer.Ordinal).ToArray());
            Assert.Equal("ID", search.PrimaryKeyField);
            Assert.Contains(found.Rows.Cast<DataRow>(), r => (Guid)r["ID"] == new Guid("5E0F6C1A-7A55-4C43-9B1D-3C2A0F9D7101"));
        }
    }
}
