using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class RecordEditPageTests
    {
        public RecordEditPageTests()
        {
            TestDatabase.Connect();
        }

        // 培训记录 修改 (EmpTrainNoteEdit) opened on a record: its load fills the employee's post, the record's own times, its course
        // nature by name and its attendance record from the record's row (EmpTrainNote.GetEmpTrainNote).
        [Fact]
        public void The_record_page_shows_the_record_it_opens()
        {
            EmpTrainNote note = new EmpTrainNote();
            note.ID = Guid.NewGuid();
            note.EmployeeID = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");
            note.ClassID = Guid.NewGuid();
            note.StartDate = new DateTime(2026, 5, 4, 9, 0, 0);
            note.EndDate = new DateTime(2026, 5, 4, 17, 0, 0);
            note.ClassType = new Guid("5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0211");
            note.AttendRecord = "all days";
            note.CreateDate = DateTime.Now;
            note.Save();

            try
            {
                object page = Open(note.ID, "");

                Assert.Equal("张三", ((TextBox)Field(page, "txtEmpName")).Text);
                Assert.Equal("人事专员", ((TextBox)Field(page, "txtPosition")).Text);
                Assert.Equal("2026-05-04", ((HtmlInputHidden)Field(page, "hdStartDate")).Value);
                Assert.Equal("17:00", ((TextBox)Field(page, "endtime")).Text);
                Assert.Equal("必修", ((TextBox)Field(page, "txtClassType")).Text);
                Assert.Equal("all days", ((TextBox)Field(page, "txtAttendRecord")).Text);
            }
            finally { HttpContext.Current = null; }
        }

        // 保存 on a record that has no course nature (课程性质) keeps it without one, as it is shown.
        [Fact]
        public void Saving_a_record_without_course_nature_keeps_it_without_one()
        {
            EmpTrainNote note = new EmpTrainNote();
            note.ID = Guid.NewGuid();
            note.EmployeeID = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");
            note.ClassID = Guid.NewGuid();
            note.StartDate = new DateTime(2026, 5, 5, 9, 0, 0);
            note.EndDate = new DateTime(2026, 5, 5, 17, 0, 0);
            note.CreateDate = DateTime.Now;
            note.Save();

            try
            {
                object page = Open(note.ID, "noteid=" + note.ID);
                Assert.Equal("", ((TextBox)Field(page, "txtClassType")).Text);

                Run(page, "Save", null, EventArgs.Empty);

                Assert.Equal(Guid.Empty, new EmpTrainNote(note.ID).ClassType);
            }
            finally { HttpContext.Current = null; }
        }

        // EmpTrainNoteEdit opened on the record: what Page_Load runs for a record, in its order (the page's resources in the
        // signed-in user's language).
        private static object Open(Guid noteId, string query)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("EmpTrainNoteEdit.aspx", "http://127.0.0.1/TRManage/EmpTrainNoteEdit.aspx", query),
                new HttpResponse(TextWriter.Null));
            object page = new HrWebUIV92.TRManage.EmpTrainNoteEdit();
            foreach (FieldInfo field in page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                if (typeof(Control).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(page, Activator.CreateInstance(field.FieldType));
            ((HtmlInputHidden)Field(page, "noteid")).Value = noteId.ToString();
            page.GetType().GetMethod("PrepareResources", new[] { typeof(Type), typeof(string) }).Invoke(page, new object[] { page.GetType(), "zh-CHS" });
            Run(page, "InitdrpAttendee");
            Run(page, "InitDrpStatus");
            Run(page, "InitDrpIsPass");
            Run(page, "InitdrpHasOrNo", Field(page, "drpHasCertificate"));
            Run(page, "InitdrpHasOrNo", Field(page, "drpHasContract"));
            Run(page, "InitTrainNote");
            return page;
        }

        private static object Field(object page, string name)
        {
            return page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        private static void Run(object page, string name, params object[] args)
        {
            page.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }
    }
}
