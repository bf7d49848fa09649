using System;
using System.Data;
using System.IO;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR_SLBF;
using Kingdee.Web.UI.WebControls;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// Salary formulas: saved by the formula editor (FormulaEditFrame, type 66) through Library.Formula and
    /// listed by SLFormulaList through SLBF.Instance.GetTypeObject(typeof(SLFormula)).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SLFormulaTests
    {
        public SLFormulaTests()
        {
            TestDatabase.Connect();
        }

        // A formula the editor saves as type 66 is listed and known to the grade rule check; a formula
        // of another type is not.
        [Fact]
        public void Salary_formula_saved_by_the_editor_is_listed()
        {
            string name = TestDatabase.Unique("定薪");
            Guid id = Formula.Insert(name, "[a]+[b]", (FormulaType)66, "");
            Guid other = Formula.Insert(TestDatabase.Unique("考勤"), "1", FormulaType.AttendanceRule, "");
            try
            {
                SLFormula cls = (SLFormula)SLBF.Instance.GetTypeObject(typeof(SLFormula));
                DataTable dt = cls.GetListTbl();
                Assert.Single(dt.Select("FName = '" + name + "'"));
                Assert.Empty(dt.Select("FID = '" + other + "'"));
                Assert.Equal(cls.Heads.Split('|').Length, dt.Columns.Count + 1);
                Assert.True(cls.IsFormulaExists(id));
                Assert.False(cls.IsFormulaExists(other));
            }
            finally
            {
                Formula.Delete(id);
                Formula.Delete(other);
            }
        }

        // The editor's reference objects of a salary formula: the appraisal items, from the appraisal facade
        // that the page loads by its file name (bin/HR_APPBF.dll) and class name.
        [Fact]
        public void Salary_formula_editor_lists_the_appraisal_items_from_HR_APPBF()
        {
            string dll = Path.Combine(Path.GetDirectoryName(new Uri(typeof(SLFormulaTests).Assembly.CodeBase).LocalPath), "HR_APPBF.dll");
            object builder = KDEnvirment._CreateInstance(dll,
                "Kingdee.ERP.HRMS.BusinessFacade.Appraisal.CollectFormula", null);
            KDTreeView tree = new KDTreeView();
            DataTable items = (DataTable)KDEnvirment._InvokeMethod(builder, "SL_BuildAppraisal", new object[] { tree });
            Assert.Equal(3, items.Rows.Count);
            Assert.Equal(3, tree.Nodes[0].Nodes.Count);
            Assert.Equal("Appraisal!" + items.Rows[0]["ID"], tree.Nodes[0].Nodes[0].ID);
        }
    }
}
