using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// Salary versions as SLVersionDataDispose, SLVersionManage, SLPointStandardLeftTree and
    /// GetDataForClient call them: save a version, read it back, put salary items in it, audit,
    /// copy and delete it.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SalaryVersionTests
    {
        public SalaryVersionTests()
        {
            TestDatabase.Connect();
        }

        private static SalaryVersion Versions()
        {
            return (SalaryVersion)SLBF.Instance.GetTypeObject(typeof(SalaryVersion));
        }

        private static Guid NewSalaryItem(string name)
        {
            int itemId = Math.Abs(Guid.NewGuid().GetHashCode());
            DbUtils.RunCommand("insert into t_PAItem (FItemID, FItemName) values (?, ?)",
                DbUtils.MakeInt32InParam("FItemID", itemId), DbUtils.MakeNVarCharInParam("FItemName", name, 80));
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_PL_SLItem (FID, FItemID, FisValidation) values (?, ?, 1)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeInt32InParam("FItemID", itemId));
            return id;
        }

        // A scheme is saved from the single-record grid data, listed, given a salary item, read
        // back in the standard tree, audited (it may then not be deleted), copied into a new
        // planning version with its item, and the copy deleted.
        [Fact]
        public void Version_is_saved_read_back_filled_audited_copied_and_deleted()
        {
            string code = TestDatabase.Unique("V");
            string ids = "\t";
            string saved = Versions().SaveSingleRec(ref ids, "FCode\t" + code + "\nFName\t" + code + "方案\nFStartDate\t2026-01-01\nFEndDate\t2026-12-31\nFVerType\t1\n");
            Guid ver = new Guid(ids);
            Assert.EndsWith("|" + ver, saved);
            Assert.Equal(code, Versions().GetList(ver + "\t").Rows[0]["FCode"]);
            Assert.Single(Versions().GetListTbl2("1", new string[0]).Select("FCode = '" + code + "'"));
            Assert.Equal(0, Versions().getVerStateByGuid(ver));
            string other = "";
            Assert.StartsWith("保存失败", Versions().SaveSingleRec(ref other, "FCode\tX" + code + "\nFName\t" + code + "方案\n"));

            Guid item = NewSalaryItem(code + "岗位工资");
            SalaryPointstandard sps = (SalaryPointstandard)SLBF.Instance.GetTypeObject(typeof(SalaryPointstandard));
            sps.FVersionID = ver;
            sps.FSLItemID = item;
            sps.SaveSalaryItem();
            sps.SaveSalaryItem();
            Assert.True(sps.IsSlItemExist());
            DataTable items = sps.GetSItemByVersion();
            Assert.Single(items.Rows);
            Assert.Equal(code + "岗位工资", items.Rows[0]["FItemName"]);
            Assert.Equal("规划", sps.GetAnyTable(" And FID ='" + ver + "'").Rows[0]["FStateName"]);

            Versions().UpdateStatus(ver + "\n" + code + "\n1\n" + Guid.NewGuid() + "\n");
            Assert.Equal(1, Versions().getVerStateByGuid(ver));
            Versions().BatchDelete(ver + "\n" + code + "\n");
            Assert.Equal(1, Versions().getVerStateByGuid(ver));

            sps.CopySPointVersion();
            DataTable copy = Versions().GetAnyTable(" And FCode = '" + code + "_1'");
            Assert.Single(copy.Rows);
            Assert.Equal(0, Convert.ToInt32(copy.Rows[0]["FState"]));
            Guid copyId = (Guid)copy.Rows[0]["FID"];
            SalaryPointstandard copied = new SalaryPointstandard();
            copied.FVersionID = copyId;
            Assert.Single(copied.GetSItemByVersion().Rows);

            Versions().BatchDelete(copyId + "\n" + code + "_1\n");
            Assert.Empty(Versions().GetAnyTable(" And FID = '" + copyId + "'").Rows);
            Assert.Empty(copied.GetSItemByVersion().Rows);
        }
    }
}
