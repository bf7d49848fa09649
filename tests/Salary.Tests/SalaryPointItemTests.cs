using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// Salary point items as SLSalaryPoint lists them (SLBF.Instance.GetTypeObject(typeof(SalaryPointItem)).GetList),
    /// and the salary item tree of SLSalaryPointItemTree (SalaryItemTree.GetSalaryItemTree).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SalaryPointItemTests
    {
        public SalaryPointItemTests()
        {
            TestDatabase.Connect();
        }

        // The list's columns stand in the order of the page's eleven headers (LedgerDataDispose.Parking is positional).
        [Fact]
        public void Point_items_are_listed_in_the_page_header_order()
        {
            string code = TestDatabase.Unique("P");
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_PL_SalaryPointItem (FID, FCode, FName, FType, FSPointFieldName) values (?, ?, ?, 1, ?)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeNVarCharInParam("FCode", code, 80),
                DbUtils.MakeNVarCharInParam("FName", code + "名", 80), DbUtils.MakeNVarCharInParam("FSPointFieldName", "FPoint1", 80));
            DataTable dt = SLBF.Instance.GetTypeObject(typeof(SalaryPointItem)).GetList("");
            Assert.Equal(11, dt.Columns.Count);
            DataRow row = dt.Select("FCode = '" + code + "'")[0];
            Assert.Equal(id, (Guid)row[0]);
            Assert.Equal("FPoint1", row[8].ToString());
            Assert.Equal(1, Convert.ToInt32(row[10]));
        }

        // The tree offers valid salary items only, by their payroll item names.
        [Fact]
        public void Salary_item_tree_offers_valid_items_only()
        {
            string name = TestDatabase.Unique("T");
            Guid valid = NewSalaryItem(name + "有效", 1), invalid = NewSalaryItem(name + "无效", 0);
            DataTable dt = new SalaryItemTree().GetSalaryItemTree();
            Assert.Equal(name + "有效", dt.Select("FID = '" + valid + "'")[0]["FItemName"]);
            Assert.Empty(dt.Select("FID = '" + invalid + "'"));
        }

        // A standard item's point items (SLPointStandardSLPoint) are its own, in their sequence.
        [Fact]
        public void Standard_item_lists_its_point_items_in_sequence()
        {
            Guid sItem = Guid.NewGuid(), first = NewPointItem(), second = NewPointItem(), foreign = NewPointItem();
            Link(sItem, second, 2);
            Link(sItem, first, 1);
            Link(Guid.NewGuid(), foreign, 0);
            SalaryPointstandard point = new SalaryPointstandard();
            point.FStandardSItemID = sItem;
            DataTable dt = point.GetAllSPointBySLItem();
            Assert.Equal(new[] { first, second }, new[] { (Guid)dt.Rows[0]["FID"], (Guid)dt.Rows[1]["FID"] });
            Assert.Equal(2, dt.Rows.Count);
        }

        // A copied scheme (SLVersionDataDispose BatchCopyVersion) keeps each standard item's point items in their sequence.
        [Fact]
        public void Copied_scheme_keeps_the_point_items_of_its_standard_items()
        {
            string code = TestDatabase.Unique("C"), ids = "\t";
            SalaryVersion versions = (SalaryVersion)SLBF.Instance.GetTypeObject(typeof(SalaryVersion));
            versions.SaveSingleRec(ref ids, "FCode\t" + code + "\nFName\t" + code + "\nFVerType\t1\n");
            SalaryPointstandard sps = new SalaryPointstandard();
            sps.FVersionID = new Guid(ids);
            sps.FSLItemID = NewSalaryItem(code, 1);
            sps.SaveSalaryItem();
            Guid first = NewPointItem(), second = NewPointItem();
            Link((Guid)sps.GetSItemByVersion().Rows[0]["FID"], second, 2);
            Link((Guid)sps.GetSItemByVersion().Rows[0]["FID"], first, 1);
            sps.CopySPointVersion();
            SalaryPointstandard copy = new SalaryPointstandard();
            copy.FVersionID = (Guid)versions.GetAnyTable(" And FCode = '" + code + "_1'").Rows[0]["FID"];
            copy.FStandardSItemID = (Guid)copy.GetSItemByVersion().Rows[0]["FID"];
            DataTable dt = copy.GetAllSPointBySLItem();
            Assert.Equal(new[] { first, second }, new[] { (Guid)dt.Rows[0]["FID"], (Guid)dt.Rows[1]["FID"] });
        }

        // The filter of the point standard detail report (SLFilterXml "SLPointSTDetail") offers a point item named with an "&".
        [Fact]
        public void Point_item_named_with_an_ampersand_is_offered_by_the_detail_report_filter()
        {
            string name = TestDatabase.Unique("R&D");
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_PL_SalaryPointItem (FID, FCode, FName, FType, FSPointFieldName) values (?, ?, ?, 1, ?)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeNVarCharInParam("FCode", name, 80),
                DbUtils.MakeNVarCharInParam("FName", name, 80), DbUtils.MakeNVarCharInParam("FSPointFieldName", "FPoint1", 80));
            try
            {
                System.Xml.XmlDocument doc = new Kingdee.ERP.HRMS.BusinessFacade.SLSystem.SLFilterXml().GetXmlDoc("SLPointSTDetail");
                Assert.NotNull(doc.SelectSingleNode("//Condition/Variable[@fieldName='" + name + "']"));
            }
            finally
            {
                DbUtils.RunCommand("delete from HR_PL_SalaryPointItem where FID = ?", DbUtils.MakeGuidInParam("FID", id));
            }
        }

        private static Guid NewPointItem()
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_PL_SalaryPointItem (FID, FCode, FName, FType) values (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeNVarCharInParam("FCode", TestDatabase.Unique("P"), 80),
                DbUtils.MakeNVarCharInParam("FName", "薪点", 80));
            return id;
        }

        private static void Link(Guid sItem, Guid spItem, int seq)
        {
            DbUtils.RunCommand("insert into HR_PL_StandardSPoint (FID, FStandardSItemID, FSPItemID, FSequence) values (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeGuidInParam("FStandardSItemID", sItem),
                DbUtils.MakeGuidInParam("FSPItemID", spItem), DbUtils.MakeInt32InParam("FSequence", seq));
        }

        private static Guid NewSalaryItem(string name, int validation)
        {
            int itemId = Math.Abs(Guid.NewGuid().GetHashCode());
            DbUtils.RunCommand("insert into t_PAItem (FItemID, FItemName) values (?, ?)",
                DbUtils.MakeInt32InParam("FItemID", itemId), DbUtils.MakeNVarCharInParam("FItemName", name, 80));
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_PL_SLItem (FID, FItemID, FisValidation) values (?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeInt32InParam("FItemID", itemId), DbUtils.MakeInt32InParam("FisValidation", validation));
            return id;
        }
    }
}
