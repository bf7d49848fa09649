using System;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// Page set-up schemes of a report (PageSetSchema) and ledger layouts (LedgerSetup), as the report pages keep them.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PageSetupTests
    {
        public PageSetupTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void A_page_scheme_is_saved_listed_changed_shared_and_deleted()
        {
            string user = Guid.NewGuid().ToString(), other = Guid.NewGuid().ToString(), report = "rpt" + Guid.NewGuid().ToString("N");
            PageSetSchema schema = new PageSetSchema();
            int id = schema.SaveSchema(user, report, "A4", "<main/>", "<else/>");
            Assert.True(id > 0);
            Assert.Equal("<schitem id='" + id + "' title='A4' isAll='0'/> ", schema.GetSchemaList(user, report));
            Assert.Equal("", schema.GetSchemaList(other, report));
            Assert.Equal("<main/><else/>", schema.GetSchemeByID(id.ToString()));

            Assert.Equal(1, schema.UpdateScheme(id.ToString(), report, "A3", "<m/>", ""));
            Assert.Equal("<m/>", schema.GetSchemeByID(id.ToString()));

            Assert.Equal(1, schema.SetPublicSchema(id.ToString()));
            Assert.Equal("<schitem id='" + id + "' title='A3' isAll='1'/> ", schema.GetSchemaList(other, report));
            schema.CancelPublicSchema(id.ToString());
            Assert.Equal(0, schema.GetSchemas(other, report).Rows.Count);

            Assert.Equal(1, schema.DeleteSchema(id.ToString()));
            Assert.Equal(0, schema.DeleteSchema(id.ToString()));
            Assert.Equal("", schema.GetSchemeByID(id.ToString()));
        }

        [Fact]
        public void A_ledger_layout_is_kept_per_user_and_page_and_saved_by_its_setting_name()
        {
            string user = Guid.NewGuid().ToString(), page = "Page" + Guid.NewGuid().ToString("N"), setting = "S" + Guid.NewGuid().ToString("N");
            LedgerSetup ledger = new LedgerSetup();
            Assert.Equal("", ledger.GetDefaultSchema(user, page));

            Assert.True(ledger.InsertDefaultSchema(user, page, "cols=1", setting));
            Assert.Equal("cols=1", ledger.GetDefaultSchema(user, page));
            Assert.Equal("", ledger.GetDefaultSchema(Guid.NewGuid().ToString(), page));

            Assert.True(ledger.SaveDefaultSchema("cols=2", setting));
            Assert.Equal("cols=2", ledger.GetDefaultSchema(user, page));
            Assert.False(ledger.SaveDefaultSchema("x", "no such setting"));

            Assert.True(ledger.DeleteUserDefaultSchema(user, page));
            Assert.Equal("", ledger.GetDefaultSchema(user, page));
            Assert.False(ledger.DeletePublicDefaultSchema(setting));
        }
    }
}
