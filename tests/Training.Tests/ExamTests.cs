using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Xunit;

namespace Training.Tests
{
    internal static class ArrayListExtensions
    {
        public static ArrayList ToArrayList(this System.Collections.Generic.IEnumerable<object> items)
        {
            return new ArrayList(items.ToArray());
        }
    }

    /// <summary>Exam paper instances and their online exams (TRSystem ExamPaperInstance, OnLineExam).</summary>
    [Collection(TestDatabase.Collection)]
    public class ExamTests
    {
        public ExamTests()
        {
            TestDatabase.Connect();
        }

        private static OnLineExam Appraised(Guid instance, decimal mark)
        {
            OnLineExam exam = new OnLineExam();
            exam.ID = Guid.NewGuid();
            exam.PaperInstanceID = instance;
            exam.EmpID = Guid.NewGuid();
            exam.CreateDate = DateTime.Now;
            exam.Save();
            // As the appraisal page does: reload, mark, status 2 (appraised), then rank.
            OnLineExam read = new OnLineExam(exam.ID);
            read.Mark = mark;
            read.Status = 2;
            read.Save();
            OnLineExam.SetScoresort(read.PaperInstanceID, read.EmpID, read.Mark);
            return read;
        }

        // An exam instance is created; appraised exams are ranked by mark as each is scored (equal
        // marks share a rank); the grade bands set for the instance grade the appraised exams;
        // the average and the pass count take appraised exams only.
        [Fact]
        public void Appraised_exams_are_ranked_and_the_grade_bands_are_kept()
        {
            ExamPaperInstance instance = new ExamPaperInstance();
            instance.ID = Guid.NewGuid();
            instance.Name = TestDatabase.Unique("Exam");
            instance.PaperID = Guid.NewGuid();
            instance.CreateDate = DateTime.Now;
            instance.Save();
            Assert.Equal(instance.Name, new ExamPaperInstance(instance.ID).Name);

            OnLineExam low = Appraised(instance.ID, 60);
            OnLineExam high = Appraised(instance.ID, 90);
            OnLineExam tie = Appraised(instance.ID, 60);
            OnLineExam pending = new OnLineExam();
            pending.ID = Guid.NewGuid();
            pending.PaperInstanceID = instance.ID;
            pending.EmpID = Guid.NewGuid();
            pending.Mark = 10;
            pending.Save();

            DataTable sorted = ExamPaperInstance.GetExamListSorted(instance.ID);
            Assert.Equal(new[] { high.ID }, sorted.Rows.Cast<DataRow>().Where(r => (int)r["ScoreSort"] == 1).Select(r => (Guid)r["ID"]).ToArray());
            Assert.Equal(new[] { low.ID, tie.ID }.OrderBy(g => g), sorted.Rows.Cast<DataRow>().Where(r => (int)r["ScoreSort"] == 2).Select(r => (Guid)r["ID"]).OrderBy(g => g));
            Assert.Equal(3, OnLineExam.GetPaperEmpAmount(instance.ID, 2));
            Assert.Equal(70m, OnLineExam.GetPaperAverScore(instance.ID));

            OnLineExam.SetPaperScoreGrade(instance.ID, new ArrayList { 100m, 79.99m }, new ArrayList { 80m, 0m }, new ArrayList { "000", "003" });
            DataTable grades = OnLineExam.GetPaperGrade(instance.ID);
            Assert.Equal(new[] { "000", "003" }, grades.Rows.Cast<DataRow>().Select(r => (string)r["gradecode"]).ToArray());
            Assert.Equal(80m, (decimal)grades.Rows[0]["dscore"]);

            // The appraisal page then grades the appraised exams by these bands.
            OnLineExam.SetPaperEmpGrade(instance.ID, grades.Rows.Cast<DataRow>().Select(r => r["uscore"]).ToArrayList(),
                grades.Rows.Cast<DataRow>().Select(r => r["dscore"]).ToArrayList(), grades.Rows.Cast<DataRow>().Select(r => r["gradecode"]).ToArrayList());
            Assert.Equal("000", new OnLineExam(high.ID).GradeCode);
            Assert.Equal("003", new OnLineExam(tie.ID).GradeCode);
            Assert.Equal("", new OnLineExam(pending.ID).GradeCode);
            DataTable pass = ExamPaperInstance.GetPassNumAndPassRate(instance.ID.ToString());
            Assert.Equal(1L, Convert.ToInt64(pass.Rows[0]["PassCount"]));

            new OnLineExam(pending.ID).Delete();
            Assert.Equal(3, OnLineExam.GetPaperEmpAmount(instance.ID));
        }

        // 考试结果 (PaperExamResultShow): a question the employee left unanswered shows no answer and no score, not the
        // previous question's.
        [Fact]
        public void An_unanswered_question_shows_no_answer_or_score_of_the_question_before()
        {
            Guid paperId = Guid.NewGuid();
            PaperItem[] items = new PaperItem[2];
            for (int i = 0; i < 2; i++)
            {
                items[i] = new PaperItem();
                items[i].ID = Guid.NewGuid();
                items[i].PaperID = paperId;
                items[i].Number = i + 1;
                items[i].Name = "Question " + (i + 1);
                items[i].Content = "";
                items[i].Answer = "reference";
                items[i].Score = 10;
                items[i].Save();
            }
            OnLineExam exam = new OnLineExam();
            exam.ID = Guid.NewGuid();
            exam.PaperInstanceID = Guid.NewGuid();
            exam.PaperID = paperId;
            exam.EmpID = Guid.NewGuid();
            exam.CreateDate = DateTime.Now;
            exam.Save();
            PaperExamReply reply = new PaperExamReply();
            reply.ID = Guid.NewGuid();
            reply.ExamID = exam.ID;
            reply.PaperItemID = items[0].ID;
            reply.Answer = "first answer";
            reply.Score = 7;
            reply.Save();

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("PaperExamResultShow.aspx", "http://127.0.0.1/TRManage/PaperExamResultShow.aspx", ""),
                new HttpResponse(TextWriter.Null));
            try
            {
                object page = new HrWebUIV92.TRManage.PaperExamResultShow();
                foreach (FieldInfo field in page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    if (typeof(Control).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                        field.SetValue(page, Activator.CreateInstance(field.FieldType));
                page.GetType().GetMethod("PrepareResources", new[] { typeof(Type), typeof(string) }).Invoke(page, new object[] { page.GetType(), "zh-CHS" });
                page.GetType().GetMethod("CreateTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { new OnLineExam(exam.ID) });

                Table content = (Table)page.GetType().GetField("tbContent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Assert.Equal(2, content.Rows.Count);
                Assert.Contains("first answer", content.Rows[0].Cells[1].Text);
                Assert.EndsWith("7", content.Rows[0].Cells[1].Text.TrimEnd('0', '.'));
                Assert.DoesNotContain("first answer", content.Rows[1].Cells[1].Text);
                Assert.False(char.IsDigit(content.Rows[1].Cells[1].Text[content.Rows[1].Cells[1].Text.Length - 1]));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
