using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    /// <summary>The book list's delete (BookDelete) and the training activity summary list (TrainActivitySumarryList).</summary>
    [Collection(TestDatabase.Collection)]
    public class BookDeleteAndSummaryListTests
    {
        public BookDeleteAndSummaryListTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewUnit(string code)
        {
            Guid unit = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 40), DbUtils.MakeNVarCharInParam("Name", "Unit " + code, 40));
            return unit;
        }

        private static Book NewBook(string code, string number)
        {
            Book book = new Book();
            book.ID = Guid.NewGuid();
            book.Number = number;
            book.Name = "Book " + number;
            book.UnitID = NewUnit(code + number);
            book.TotalAmount = 2;
            book.Save();
            return book;
        }

        // As BookDelete's OK does: a book out on loan is kept, one not lent is deleted and leaves the list.
        [Fact]
        public void A_book_not_lent_is_deleted_and_a_lent_one_kept()
        {
            string code = TestDatabase.Unique("D");
            Book lent = NewBook(code, "1"), free = NewBook(code, "2");
            BookBorrow borrow = new BookBorrow();
            borrow.ID = Guid.NewGuid();
            borrow.BookID = lent.ID;
            borrow.BorrowAmount = 1;
            borrow.BorrowDate = DateTime.Today;
            borrow.EmpID = Guid.NewGuid();
            borrow.Save();

            foreach (Book book in new[] { lent, free })
            {
                if (!Book.IsExistBookBorrowRef(book.ID))
                    new Book(book.ID).Delete();
            }

            Guid[] listed = Book.GetBookList(new[] { code + "1", code + "2" }, "", "").Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray();
            Assert.Equal(new[] { lent.ID }, listed);
        }

        // The summary list (ActivitySummary.GetList) shows the summaries of the activities in the user's unit range, with the
        // activity's code, name and budget, its unit and the summary's ID that the list's rows carry (ActivitySummaryId).
        [Fact]
        public void Activity_summaries_are_listed_in_the_unit_range()
        {
            string code = TestDatabase.Unique("S");
            TrainActivity activity = new TrainActivity();
            activity.ID = Guid.NewGuid();
            activity.UnitID = NewUnit(code);
            activity.Code = code;
            activity.Name = "Activity " + code;
            activity.Budget = 800;
            activity.CreateDate = DateTime.Now;
            activity.Save();
            ActivitySummary summary = new ActivitySummary();
            summary.ID = Guid.NewGuid();
            summary.ActivityID = activity.ID;
            summary.RealCost = 650;
            summary.RealStartDate = new DateTime(2026, 5, 4);
            summary.RealEndDate = new DateTime(2026, 5, 6);
            summary.CreateDate = DateTime.Now;
            summary.Save();

            DataRow row = ActivitySummary.GetList(new[] { code }, "", "").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { summary.ID, code, "Activity " + code, 800m, "Unit " + code, 650m },
                new[] { row["ActivitySummaryId"], row["ActivityCode"], row["ActivityName"], row["Budget"], row["UnitName"], row["RealCost"] });
            Assert.Empty(ActivitySummary.GetList(new[] { code + "X" }, "", "").Rows);
        }
    }
}
