using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class TrainingRecordTests
    {
        public TrainingRecordTests()
        {
            TestDatabase.Connect();
        }

        private static EmpTrainNote NewNote(Guid activity, Guid course, Guid employee, DateTime start, DateTime end)
        {
            EmpTrainNote note = new EmpTrainNote();
            note.ID = Guid.NewGuid();
            note.ActivityID = activity;
            note.ClassID = course;
            note.EmployeeID = employee;
            note.StartDate = start;
            note.EndDate = end;
            note.CreateDate = DateTime.Now;
            note.Save();
            return note;
        }

        // A training record is saved, found for its employee, changed and deleted; a second record
        // of the same course may not overlap the first one's period; an approved summary's real cost
        // is shared among the course's records.
        [Fact]
        public void Records_are_kept_per_employee_and_share_the_class_cost()
        {
            Guid activity = Guid.NewGuid(), course = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid(), activityClass = Guid.NewGuid();
            DateTime start = new DateTime(2026, 5, 4), end = new DateTime(2026, 5, 8);
            EmpTrainNote note = NewNote(activity, course, first, start, end);
            NewNote(activity, course, second, start, end);

            Assert.Equal(note.ID, (Guid)EmpTrainNote.GetEmployeeAllTrainNote(first).Rows.Cast<DataRow>().Single()["ID"]);
            Assert.Equal(note.ID, EmpTrainNote.GetEmpTrainNote(activity, course, first).ID);
            Assert.True(EmpTrainNote.IsEmpHasClassNote(first, course));
            Assert.True(EmpTrainNote.IsEmpHasClassNote(Guid.NewGuid(), first, course, end, end.AddDays(3)));
            Assert.False(EmpTrainNote.IsEmpHasClassNote(note.ID, first, course, start, end));
            Assert.False(EmpTrainNote.IsEmpHasClassNote(Guid.NewGuid(), first, course, end.AddDays(1), end.AddDays(3)));

            EmpTrainNote read = new EmpTrainNote(note.ID);
            read.Remark = "late";
            read.Save();
            Assert.Equal("late", new EmpTrainNote(note.ID).Remark);

            DbUtils.RunCommand("INSERT INTO HR_TR_TrainActivityClass (ID, ActivityID, ClassID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", activityClass), DbUtils.MakeGuidInParam("ActivityID", activity), DbUtils.MakeGuidInParam("ClassID", course));
            DbUtils.RunCommand("INSERT INTO HR_TR_ClassSummary (ID, ActivityClassID, RealCost) VALUES (?, ?, 300)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("ActivityClassID", activityClass));
            EmpTrainNote.UpdateTrianCost(activity);
            Assert.All(EmpTrainNote.GetList(activity.ToString(), course.ToString()).Rows.Cast<DataRow>(),
                r => Assert.Equal(150m, DbUtils.GetDecimalValue(r["TrainCost"])));

            EmpTrainNote.UpdateNoteStatus(activity, 2);
            Assert.Equal(2, new EmpTrainNote(note.ID).NoteStatus);

            new EmpTrainNote(note.ID).Delete();
            Assert.Null(EmpTrainNote.GetEmpTrainNote(activity, course, first));
            EmpTrainNote.DeleteEmpTrainNoteByActivityID(activity);
            Assert.Empty(EmpTrainNote.GetList(activity.ToString(), course.ToString()).Rows.Cast<DataRow>());
        }

        // EmpTrainNoteAdd: the record statuses it offers, the chosen course's training type and course nature with their names
        // (lbClass), then one record a chosen employee with them and the chosen status (btnOK), which the record report names.
        [Fact]
        public void Records_added_for_a_course_take_its_types_and_the_chosen_status_for_each_employee()
        {
            Guid first = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301"), second = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, '李四', 1)", DbUtils.MakeGuidInParam("E", second),
                DbUtils.MakeNVarCharInParam("C", TestDatabase.Unique("E9"), 50));
            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TestDatabase.Unique("C");
            course.Name = "Excel";
            course.Type = new Guid("5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0211");
            course.TrainType = new Guid("5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0221");
            course.SaveClass();

            Assert.Equal(new[] { "0 未进行", "1 进行中", "2 已完成" },
                EmpTrainNote.GetTrainNoteStatusList().Rows.Cast<DataRow>().Select(r => r["Code"] + " " + r["Description"]));
            string[] types = TrainClass.GetType(course.ID).Split('|');
            Assert.Equal("内部培训", TrainClass.GetClassTrainTypeNameById(new Guid(types[0]), "zh-chs"));
            Assert.Equal("必修", TrainClass.GetClassTypeNameById(new Guid(types[1]), "zh-chs"));
            EmpTrainNote.InsertTrainNote(new System.Collections.ArrayList { first.ToString(), second.ToString() }, course.ID, new Guid(types[0]),
                new Guid(types[1]), 2);

            DataTable notes;
            DbUtils.RunSelectCommand("SELECT EmployeeName, TrainTypeName, ClassTypeName, NoteStatus FROM v_HR_EmpTrainNoteReport WHERE ClassID = ? ORDER BY EmployeeCode",
                out notes, DbUtils.MakeGuidInParam("ClassID", course.ID));
            Assert.Equal(new[] { "张三 内部培训 必修 已完成", "李四 内部培训 必修 已完成" },
                notes.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
        }

        // TrainClassPlanAndCostReport: the employees' training records in the period, their real hours and costs summed per unit,
        // position and employee by the report's query over HR_P_TR_TrainClassPlanAndCostReport.
        [Fact]
        public void The_class_plan_and_cost_report_sums_each_employees_hours_and_costs_in_the_period()
        {
            Guid employee = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");
            foreach (object[] note in new[] { new object[] { 6m, 300m, new DateTime(1999, 5, 10) },
                new object[] { 2.5m, 120m, new DateTime(1999, 6, 1) }, new object[] { 9m, 900m, new DateTime(1999, 8, 1) } })
                DbUtils.RunCommand("INSERT INTO HR_TR_EmpTrainNote (ID, EmployeeID, ClassHours, TrainCost, EndDate) VALUES (?, ?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("E", employee), DbUtils.MakeDecimalInParam("H", (decimal)note[0]),
                    DbUtils.MakeDecimalInParam("C", (decimal)note[1]), DbUtils.MakeDateTimeInParam("D", (DateTime)note[2]));

            DataTable report = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Report.GetReportDataSource(
                "Select Code,UnitName,PositionName,Name,Sum(EmpRealHours) AS EmpRealHours,Sum(RealCost) AS RealCost From HR_P_TR_TrainClassPlanAndCostReport "
                + " Where (1=1) and RealEndDate BETWEEN  '1999-05-01' and '1999-06-30 23:59:59' AND ( (Code Like 'KD01%') ) Group By Code,UnitName,PositionName,Name,EM_ID ");

            DataRow row = report.Rows.Cast<DataRow>().Single();
            Assert.Equal("张三", row["Name"]);
            Assert.Equal("人事专员", row["PositionName"]);
            Assert.Equal(8.5m, Convert.ToDecimal(row["EmpRealHours"]));
            Assert.Equal(420m, Convert.ToDecimal(row["RealCost"]));
        }

        // 培训记录报表的显示项目：英文与中文列出同样多的列。
        [Fact]
        public void The_English_record_report_offers_the_same_columns_as_the_Chinese()
        {
            Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.ReportXmlDoc report = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.ReportXmlDoc();
            Assert.Equal(report.MakeTrainNoteProjectElement(new System.Xml.XmlDocument(), "TrainningNoteReport", "zh-chs").ChildNodes.Count,
                report.MakeTrainNoteProjectElement(new System.Xml.XmlDocument(), "TrainningNoteReport", "en").ChildNodes.Count);
        }
    }
}
