using System;
using System.Collections;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class LibraryAndHistoryTests
    {
        public LibraryAndHistoryTests()
        {
            TestDatabase.Connect();
        }

        // A formula is inserted, read back, changed, described and deleted; its type filters the lists.
        [Fact]
        public void A_formula_is_saved_read_back_changed_and_deleted()
        {
            string name = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.False(Formula.IsExist(name));
            Guid id = Formula.Insert(name, "[a]+[b]", FormulaType.AttendanceRule, "<refs/>");

            Formula formula = Formula.GetFormula(id);
            Assert.Equal(name, formula.Name);
            Assert.Equal("[a]+[b]", formula.Content);
            Assert.Equal(FormulaType.AttendanceRule, formula.Type);
            Assert.True(Formula.IsExist(name, (int)FormulaType.AttendanceRule));
            Assert.False(Formula.IsExist(name, (int)FormulaType.ActualDetail));
            Assert.Contains(Formula.List((int)FormulaType.AttendanceRule).Cast<Formula>(), f => f.Id == id);
            Assert.DoesNotContain(Formula.List((int)FormulaType.ActualDetail).Cast<Formula>(), f => f.Id == id);

            formula.Update(name, "[a]*2", "<refs/>");
            Formula.UpdateDesc(id.ToString(), "doubled");
            Formula read = Formula.GetFormula(id);
            Assert.Equal("[a]*2", read.Content);
            Assert.Equal("doubled", read.Desc);

            read.Drop();
            Assert.Null(Formula.GetFormula(id));
        }

        // Each copy with a new name counts the copies already made of that formula.
        [Fact]
        public void Copies_are_numbered_after_the_copies_already_made()
        {
            string name = "C" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid id = Formula.Insert(name, "1", FormulaType.ActualDetail, "");
            Formula.UpdateDesc(id.ToString(), "source");

            Formula first = Formula.GetFormula(Formula.Copy(id, true));
            Formula second = Formula.GetFormula(Formula.Copy(id, true));
            Assert.StartsWith("(", first.Name);
            Assert.EndsWith("1)" + name, first.Name);
            Assert.EndsWith("2)" + name, second.Name);
            Assert.Equal("1", second.Content);
            Assert.Equal("source", second.Desc);

            Formula same = Formula.GetFormula(Formula.Copy(id, false));
            Assert.Equal(name, same.Name);
        }

        // The relations of a business type come highest operation type first.
        [Fact]
        public void The_relations_of_a_business_type_come_highest_operation_first()
        {
            Guid businessType = Guid.NewGuid();
            Guid low = NewRelation(businessType, 1);
            Guid high = NewRelation(businessType, 3);

            HistoryRelationCollection relations = HistoryRelation.GetBusinessRelation(businessType);
            Assert.Equal(2, relations.Count);
            Guid[] order = relations.Cast<HistoryRelation>().Select(r => r.ID).ToArray();
            Assert.Equal(new[] { high, low }, order);

            HistoryRelation relation = new HistoryRelation(low);
            relation.OperType = 5;
            relation.Save();
            Assert.Equal(low, HistoryRelation.GetBusinessRelation(businessType).Cast<HistoryRelation>().First().ID);

            relation.Delete();
            Assert.Equal(1, HistoryRelation.GetBusinessRelation(businessType).Count);
        }

        private static Guid NewRelation(Guid businessType, int operType)
        {
            HistoryRelation relation = new HistoryRelation();
            relation.ID = Guid.NewGuid();
            relation.BusiTypeID = businessType;
            relation.HisTypeID = Guid.NewGuid();
            relation.OperType = operType;
            relation.IsUsed = 1;
            relation.Save();
            return relation.ID;
        }
    }
}
