using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// Salary item categories as CreateSalaryCategory, ModifySalaryCategory, SalaryCategoryFrm and
    /// SLSalaryPointDeleteSalaryCategory call them through SLBF.Instance.GetTypeObject(typeof(SalaryItem)).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SalaryCategoryTests
    {
        public SalaryCategoryTests()
        {
            TestDatabase.Connect();
        }

        private static SalaryItem Facade()
        {
            return (SalaryItem)SLBF.Instance.GetTypeObject(typeof(SalaryItem));
        }

        private static DataRow Category(string code)
        {
            DataRow[] rows = Facade().GetSalaryCategories().Select("FCode = '" + code + "'");
            return rows.Length == 1 ? rows[0] : null;
        }

        // A category and its child are created, read back as the tree reads them, renamed (the
        // child's code follows the new parent code), and deleted together.
        [Fact]
        public void Category_is_created_modified_and_deleted_with_its_children()
        {
            string root = TestDatabase.Unique("C"), newRoot = TestDatabase.Unique("N");
            Facade().AddSalaryCategory(root, root + "名", "备注");
            Facade().AddSalaryCategory(root + ".01", root + "子", "");
            Assert.True(Facade().IsExistSalaryCategory(root + ".01"));
            Assert.True(Facade().IsExistSalaryCategoryName(root + "名"));
            DataRow parent = Category(root);
            Assert.Equal(1, (int)parent["FLevel"]);
            Assert.Equal(2, (int)Category(root + ".01")["FLevel"]);

            Guid id = (Guid)parent["FID"];
            Assert.Equal("备注", Facade().GetSalaryCategoryInfoByCateID(id).Rows[0]["FRemark"]);
            SalaryItem objSal = Facade();
            new Kingdee.ERP.HRMS.Common.RunInTransaction().Run(new Kingdee.ERP.HRMS.Common.RunInTransactionWithParamsDelegate(objSal.ModifySalaryCategory),
                new object[] { id, root, newRoot, newRoot + "名", "新备注" });
            Assert.False(Facade().IsExistSalaryCategory(root));
            Assert.NotNull(Category(newRoot + ".01"));

            Assert.False(Facade().isExistPayItemInSalaryCategory(id.ToString()));
            Facade().deleteSalaryCategory(id.ToString());
            Assert.Null(Category(newRoot));
            Assert.Null(Category(newRoot + ".01"));
        }

        // A category whose sub-category holds a salary item may not be deleted: the page asks
        // isExistPayItemInSalaryCategory first. A category whose code only starts with the same
        // text (S and S9) is not a sub-category.
        [Fact]
        public void Salary_item_in_a_sub_category_blocks_the_parent()
        {
            string root = TestDatabase.Unique("P"), other = TestDatabase.Unique("S");
            foreach (string code in new[] { root, root + ".01", other, other + "9" })
                Facade().AddSalaryCategory(code, code, "");
            foreach (string code in new[] { root + ".01", other + "9" })
                DbUtils.RunCommand("insert into HR_PL_SLItem (FID, FItemID, FCategoryID, FisValidation) values (?, ?, ?, 1)",
                    DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeInt32InParam("FItemID", 0),
                    DbUtils.MakeGuidInParam("FCategoryID", (Guid)Category(code)["FID"]));

            Assert.True(Facade().isExistPayItemInSalaryCategory(Category(root)["FID"].ToString()));
            Assert.False(Facade().isExistPayItemInSalaryCategory(Category(other)["FID"].ToString()));
        }
    }
}
