using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Xunit;

namespace Training.Tests
{
    /// <summary>The training records' batch edit (EmpTrainNoteBatchEdit) and a questionnaire item's evaluations (QuestionnaireEvaluteList).</summary>
    [Collection(TestDatabase.Collection)]
    public class BatchEditAndEvaluationTests
    {
        // The seed's employee 张三, whose primary post is in 人事部.
        private static readonly Guid Employee = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");

        public BatchEditAndEvaluationTests()
        {
            TestDatabase.Connect();
        }

        // The batch edit's spread shows the chosen records under its field names: dates and times as the text its save joins
        // back into the start and end, an unwritten fill-in date as 1900-01-01 (which the save leaves alone) and empty numbers as 0.
        [Fact]
        public void The_chosen_records_come_with_the_fields_the_batch_edit_shows_and_saves()
        {
            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TestDatabase.Unique("C");
            course.Name = "团队管理";
            course.PartEmployees = course.PartPositions = course.Channels = course.Teachers = course.Materials = TestDatabase.Rows();
            course.Save();
            Guid[] ids = new Guid[2];
            for (int i = 0; i < 2; i++)
            {
                EmpTrainNote note = new EmpTrainNote();
                note.ID = ids[i] = Guid.NewGuid();
                note.EmployeeID = Employee;
                note.ClassID = course.ID;
                note.StartDate = new DateTime(2024, 5, 6 + i, 9, 0, 0);
                note.EndDate = new DateTime(2024, 5, 6 + i, 17, 30, 0);
                note.ClassHours = 8;
                note.TrainPlace = "三楼会议室";
                note.Save();
            }

            DataRow[] rows = EmpTrainNote.GetEmpTrainBatchNote(ids[0] + "," + ids[1]).Rows.Cast<DataRow>().OrderBy(r => r["FinalStartDate"]).ToArray();

            Assert.Equal(new object[] { ids[0], "张三", "团队管理", "2024-05-06", "09:00", "2024-05-06", "17:30", "1900-01-01", "三楼会议室", "人事部" },
                new[] { rows[0]["ID"], rows[0]["EmployeeName"], rows[0]["ClassName"], rows[0]["FinalStartDate"], rows[0]["FinalStartTime"], rows[0]["FinalEndDate"],
                    rows[0]["FinalEndTime"], rows[0]["WDate"], rows[0]["TrainPlace"], rows[0]["UnitName"] });
            Assert.Equal(new[] { 8m, 0m }, new[] { Convert.ToDecimal(rows[0]["ClassHours"]), Convert.ToDecimal(rows[0]["ExamMark"]) });
            Assert.Equal(ids[1], rows[1]["ID"]);
        }

        // The questionnaire statistics (QuestionnaireExport) open an item's evaluations in the instance: each answer of that
        // item with its evaluator, the evaluator's unit, score and comment; answers to other items are left out.
        [Fact]
        public void An_items_evaluations_come_with_the_evaluator_and_unit()
        {
            Guid instance = Guid.NewGuid(), asked = Guid.NewGuid(), other = Guid.NewGuid();
            QuestionnaireLog log = new QuestionnaireLog();
            log.ID = Guid.NewGuid();
            log.QInstanceID = instance;
            log.EmpID = Employee;
            log.Status = 1;
            log.Save();
            foreach (Guid item in new[] { asked, other })
            {
                QuestionEmpReply reply = new QuestionEmpReply();
                reply.ID = Guid.NewGuid();
                reply.QnLogID = log.ID;
                reply.QnItemID = item;
                reply.Score = item == asked ? 13 : 5;
                reply.Evalute = item == asked ? "内容很实用" : "一般";
                reply.Save();
            }

            DataRow row = QuestionEmpReply.GetEvaluteList(asked.ToString(), instance.ToString()).Rows.Cast<DataRow>().Single();

            Assert.Equal(new object[] { "张三", "人事部", "内容很实用" }, new[] { row["EmployeeName"], row["UnitName"], row["Evalute"] });
            Assert.Equal(13m, Convert.ToDecimal(row["Score"]));
        }
    }
}
