using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    /// <summary>Lending, returning and deleting books (TRSystem BookBorrow, BookDelete) and the exams sent for an activity's course (ActivityExam).</summary>
    [Collection(TestDatabase.Collection)]
    public class BookBorrowAndActivityExamTests
    {
        public BookBorrowAndActivityExamTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewUnit(string code)
        {
            Guid unit = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 40), DbUtils.MakeNVarCharInParam("Name", code, 40));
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

        // As BookBorrowLend/BookBorrowReturn do: a loan is listed in its book's unit range and counts
        // as borrowed; a partial return keeps the rest; returning the rest removes the loan.
        [Fact]
        public void A_loan_is_listed_counted_and_removed_when_returned()
        {
            string code = TestDatabase.Unique("B");
            Book book = new Book();
            book.ID = Guid.NewGuid();
            book.Number = code;
            book.Name = "Handbook";
            book.UnitID = NewUnit(code);
            book.TotalAmount = 5;
            book.Save();

            BookBorrow borrow = new BookBorrow();
            borrow.ID = Guid.NewGuid();
            borrow.BookID = book.ID;
            borrow.BorrowAmount = 3;
            borrow.BorrowDate = new DateTime(2026, 3, 1);
            borrow.EmpID = Guid.NewGuid();
            borrow.Save();

            Assert.Equal(3, new Book(book.ID).BorrowedTotal);
            DataRow listed = BookBorrow.GetList(new[] { code }, "", "").Rows.Cast<DataRow>().Single(r => (Guid)r["ID"] == borrow.ID);
            Assert.Equal(code, listed["BookNumber"]);
            Assert.Empty(BookBorrow.GetList(new[] { code + "X" }, "", "").Rows.Cast<DataRow>().Where(r => (Guid)r["ID"] == borrow.ID));

            BookBorrow read = new BookBorrow(borrow.ID);
            read.BorrowAmount -= 2;
            read.Save();
            Assert.Equal(1, new BookBorrow(borrow.ID).BorrowAmount);

            new BookBorrow(borrow.ID).Delete();
            Assert.Equal(0, new Book(book.ID).BorrowedTotal);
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

        // As TrainExamSend/TrainExamList do: once an exam is sent for an activity's course it is known
        // to exist and is listed, with the paper, in the activity's unit range.
        [Fact]
        public void A_sent_exam_is_known_and_listed_in_the_activity_range()
        {
            string code = TestDatabase.Unique("E");
            Guid activity = Guid.NewGuid(), course = Guid.NewGuid(), paper = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainActivity (ID, UnitID, Code, Name) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", activity), DbUtils.MakeGuidInParam("UnitID", NewUnit(code)),
                DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Name", "Activity " + code, 200));
            Assert.False(ActivityExam.IsHasExam(activity, course));

            ActivityExam exam = new ActivityExam();
            exam.ID = Guid.NewGuid();
            exam.ActivityID = activity;
            exam.ExamPaperID = paper;
            exam.ClassID = course;
            exam.CreateDate = DateTime.Now.Date;
            exam.EndDate = DateTime.Now.Date.AddDays(7);
            exam.Save();

            Assert.True(ActivityExam.IsHasExam(activity, course));
            Assert.False(ActivityExam.IsHasExam(activity, Guid.NewGuid()));
            DataRow listed = ActivityExam.GetActivityExamList(new[] { code }, "", "").Rows.Cast<DataRow>().Single(r => (Guid)r["ID"] == exam.ID);
            Assert.Equal(paper, (Guid)listed["PaperID"]);
            Assert.Equal("Activity " + code, listed["ActivityName"]);
            Assert.Empty(ActivityExam.GetActivityExamList(new[] { code + "X" }, "", "").Rows);
        }
    }
}
