using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.ClientCommon.ReportCase;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The filter scheme form's save: the client creates a scheme and makes it the user's default
    /// through the server's condition service (.NET Remoting); the scheme list shows it as the
    /// default, the report filter reads it back by ID, and a drop removes it.
    /// </summary>
    public class FilterSchemeTests
    {
        public FilterSchemeTests()
        {
            TestServer.Serve(typeof(ConditionOfSelect));
        }

        [Fact]
        public void SchemeSavedAsDefaultIsListedAndReadBackByTheReportFilter()
        {
            Guid userID = new Guid("a0403172-4182-4387-9e92-0000000000e1");
            DbUtils.ExecuteNonQuery("delete from PUB_Filter_Schema where ReportName = 'K3HRTestReport'");
            IConditionOfSelect service = RemotingHelper.CreateProxy<IConditionOfSelect>();

            Guid id = Guid.NewGuid();
            string sorts = "1,HM_Employees,Code,编码,DESC";
            string content = XmlSchemaBuild.CreateContent("", "", "", "", sorts, "");
            service.CreateSchema(id, userID, "测方案", "K3HRTestReport", false, false, false, content, null, sorts, null);
            service.SetAsDefault(id, userID, "K3HRTestReport", true);

            DataTable listed = service.GetPUBFilterSchemaDT("K3HRTestReport", userID);
            Assert.Equal(1, listed.Rows.Count);
            Assert.NotEqual(DBNull.Value, listed.Rows[0]["MyDefaultID"]);
            Assert.Equal("HM_Employees.Code DESC", ParseDataRow.GetFiltrate(id).sortTab.outStringValue);

            service.Drop(id);
            Assert.Empty(service.GetPUBFilterSchemaDT("K3HRTestReport", userID).Rows);
        }
    }
}
