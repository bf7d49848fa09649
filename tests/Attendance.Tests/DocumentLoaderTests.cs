using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class DocumentLoaderTests
    {
        public DocumentLoaderTests()
        {
            TestDatabase.Connect();
        }

        private static DataTable Sheet(string code)
        {
            DataTable table = new DataTable("Sheet1");
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Days", typeof(decimal));
            table.Rows.Add(code, 21.5m);
            return table;
        }

        // The import steps stage the uploaded sheet, read it back by id and drop it; a drop also
        // purges every staged sheet older than a day.
        [Fact]
        public void Uploaded_sheet_is_staged_read_back_and_dropped()
        {
            Guid id = Guid.NewGuid(), stale = Guid.NewGuid(), fresh = Guid.NewGuid();
            DocumentLoader.Save(id, Sheet("E001"));
            DocumentLoader.Save(stale, Sheet("E002"));
            DocumentLoader.Save(fresh, Sheet("E003"));
            DbUtils.RunCommand("UPDATE HM_EM_Attendance_TempInfo SET InputDate = ? WHERE ID = ?",
                DbUtils.MakeDateTimeInParam("InputDate", DateTime.Now.AddHours(-30)), DbUtils.MakeGuidInParam("ID", stale));

            DataTable read = DocumentLoader.LoadFromID(id);
            Assert.Equal("E001", read.Rows[0]["Code"].ToString());
            Assert.Equal("21.5", read.Rows[0]["Days"].ToString());

            DocumentLoader.Drop(id);
            Assert.ThrowsAny<Exception>(() => DocumentLoader.LoadFromID(id));
            Assert.ThrowsAny<Exception>(() => DocumentLoader.LoadFromID(stale));
            Assert.Equal("E003", DocumentLoader.LoadFromID(fresh).Rows[0]["Code"].ToString());
            DocumentLoader.Drop(fresh);
        }
    }
}
