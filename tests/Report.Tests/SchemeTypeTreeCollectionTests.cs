using System;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The categories under a scheme category, as the page schemeTypedrop lists them by position before a delete.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SchemeTypeTreeCollectionTests
    {
        private static readonly Guid Root = new Guid("BDC25650-8BDE-1698-BA8C-169888169888");

        public SchemeTypeTreeCollectionTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void Sixteen_subcategories_are_read_by_position_and_none_past_the_count()
        {
            Guid parent = SchemeTypeTree.Create(Root, "P" + Guid.NewGuid().ToString("N").Substring(0, 8));
            for (int i = 0; i < 16; i++)
                SchemeTypeTree.Create(parent, "c" + i.ToString("00"));

            SchemeTypeTreeCollection all = SchemeTypeTree.GetSchemeTypeTree(parent).GetAllSchemeType();

            Assert.Equal(Enumerable.Range(0, 16).Select(i => "c" + i.ToString("00")), Enumerable.Range(0, all.Count).Select(i => all[i].Name));
            Assert.ThrowsAny<Exception>(() => all[all.Count]);
            SchemeTypeTree.Delete(parent);
        }
    }
}
