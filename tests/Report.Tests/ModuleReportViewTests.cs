using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The views that the module report lists read (db/schema/018-report.sql), with the rules the lists filter by.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ModuleReportViewTests
    {
        // The seeded unit 人事部 (KD01.0001.0001), its post 人事专员 and the employee 张三 who holds it.
        private const string Unit = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102", Post = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0201",
            Employee = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301";

        public ModuleReportViewTests()
        {
            TestDatabase.Connect();
        }

        private static DataTable Select(string sql, params IDbDataParameter[] paras)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, paras);
            return dt;
        }

        private static IDbDataParameter G(string name, object id)
        {
            return DbUtils.MakeGuidInParam(name, new Guid(id.ToString()));
        }

        // TrainRequirementReport filters by the kind of requirement, its status text and the unit code: a unit's own
        // requirement, its answer to a notice and an employee's application (unit of his primary post).
        [Fact]
        public void Training_requirements_carry_their_kind_status_and_unit()
        {
            Guid own = Guid.NewGuid(), answer = Guid.NewGuid(), application = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainRequirement (ID, NoticeID, ApplyOrgUnit, Status) VALUES (?, NULL, ?, 0)", G("ID", own), G("U", Unit));
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainRequirement (ID, NoticeID, ApplyOrgUnit, Status) VALUES (?, ?, ?, 1)", G("ID", answer),
                G("N", Guid.NewGuid()), G("U", Unit));
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainApplication (ID, Sender, Status) VALUES (?, ?, 1)", G("ID", application), G("S", Employee));

            DataTable dt = Select("SELECT ApplicationID, Type, StatusShowed, UnitCode FROM v_HR_RequirementReport WHERE ApplicationID IN (?, ?, ?)",
                G("A", own), G("B", answer), G("C", application));
            Assert.Equal(3, dt.Rows.Count);
            foreach (DataRow row in dt.Rows)
            {
                Guid id = (Guid)row["ApplicationID"];
                Assert.Equal(id == own ? "部门申请|未审核" : id == answer ? "需求征集|已审核" : "个人申请|审批中", row["Type"] + "|" + row["StatusShowed"]);
                Assert.Equal("KD01.0001.0001", row["UnitCode"]);
            }
        }

        // TRMPhaseList lists the senior applicants (PersonalCategory 1), one in no phase too; RecruitReport's phase view
        // lists each phase with its post's unit.
        [Fact]
        public void Senior_applicants_are_listed_with_their_phases()
        {
            Guid inPhase = Guid.NewGuid(), noPhase = Guid.NewGuid(), common = Guid.NewGuid();
            foreach (Guid a in new[] { inPhase, noPhase, common })
                DbUtils.RunCommand("INSERT INTO REC_BaseInfo (ApplicantID, ApplicantName, PersonalCategory) VALUES (?, 'T', ?)", G("ID", a),
                    DbUtils.MakeInt32InParam("C", a == common ? 0 : 1));
            DbUtils.RunCommand("INSERT INTO REC_TRM_PositionPhase (ID, ApplicantID, PositionID, PhaseTypeID, CreateDate) VALUES (?, ?, ?, 1, now())",
                G("ID", Guid.NewGuid()), G("A", inPhase), G("P", Post));

            DataTable trm = Select("SELECT ApplicantID, PositionID FROM v_Report_TRMInfo WHERE ApplicantID IN (?, ?, ?)", G("A", inPhase), G("B", noPhase), G("C", common));
            Assert.Equal(2, trm.Rows.Count);
            Assert.Equal(1, trm.Select("PositionID IS NULL").Length);
            Assert.Equal("KD01.0001.0001", DbUtils.RunScalarCommand("SELECT UnitCode FROM V_RECReport_Type1 WHERE ApplicantID = ?", G("A", inPhase)));
        }

        // A training record's attendance rate is its real times in percent of the required times, and TrainNoteReport's
        // date condition (convert(char, date, 101)) compares whole dates.
        [Fact]
        public void Training_records_give_their_attendance_rate_and_filter_by_date()
        {
            Guid note = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_TR_EmpTrainNote (ID, EmployeeID, StartDate, RequireTimes, RealTimes) VALUES (?, ?, '2026-10-08 09:00', 4, 3)",
                G("ID", note), G("E", Employee));
            string sql = "SELECT AttendanceRate, UCode FROM v_HR_EmpTrainNoteReport WHERE Id = ? And CAST(CONVERT(char,v_HR_EmpTrainNoteReport.StartDate,101) as DATETIME)>= '{0}'";
            DataTable dt = Select(string.Format(sql, "2026-10-08"), G("ID", note));
            Assert.Equal(75m, Convert.ToDecimal(dt.Rows[0]["AttendanceRate"]));
            Assert.Equal("KD01.0001.0001", dt.Rows[0]["UCode"]);
            Assert.Equal(0, Select(string.Format(sql, "2026-10-09"), G("ID", note)).Rows.Count);
        }

        // CompetencyDetailReport shows, for an employee's level of a competency, the level his post requires and the
        // degree of match that the competency's rule gives the two.
        [Fact]
        public void Competency_details_match_the_real_level_to_the_posts_required_level()
        {
            Guid competency = Guid.NewGuid(), required = Guid.NewGuid(), real = Guid.NewGuid(), match = Guid.NewGuid(), row = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_CMP_Competency (ID, CategoryID, Code) VALUES (?, ?, 'T')", G("ID", competency), G("C", Guid.NewGuid()));
            DbUtils.RunCommand("INSERT INTO HR_CMP_PositionCompetency (ID, PositionID, CompetencyID, LevelID) VALUES (?, ?, ?, ?)", G("ID", Guid.NewGuid()),
                G("P", Post), G("C", competency), G("L", required));
            DbUtils.RunCommand("INSERT INTO HR_CMP_CompetencyRule (ID, CompetencyID, CompetencyLevelID, RealLevelID, MatchID) VALUES (?, ?, ?, ?, ?)",
                G("ID", Guid.NewGuid()), G("C", competency), G("Q", required), G("R", real), G("M", match));
            DbUtils.RunCommand("INSERT INTO HR_CMP_EmployeeCompetency (ID, EM_ID, CompetencyID, LevelID) VALUES (?, ?, ?, ?)", G("ID", row),
                G("E", Employee), G("C", competency), G("L", real));

            DataRow detail = Select("SELECT MatchID, CompetencyPositionID, UCode FROM v_HR_CompetencyDetailReport WHERE Id = ?", G("ID", row)).Rows[0];
            Assert.Equal(new object[] { match, new Guid(Post), "KD01.0001.0001" }, detail.ItemArray);
        }

        // The appraisal lists: a post named as performer brings its holder into the progress list (ProcessControlReport), with the
        // weight of his objectives and no appraisal started; an objective's point (ObjectiveDetailReport) is the average of what the
        // scoring steps gave it weighed by the steps' weights; the result list carries the solution's send type (AppraisalResultReport
        // lists those of 4).
        [Fact]
        public void Appraisal_lists_take_the_posts_holders_and_weigh_the_steps_points()
        {
            Guid solution = Guid.NewGuid(), period = Guid.NewGuid(), objective = Guid.NewGuid(), proc = Guid.NewGuid(), a1 = Guid.NewGuid(), a2 = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType, MaxScore, KPICategoryAndSendType) VALUES (?, 'T', 0, 100, 4)", G("ID", solution));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name) VALUES (?, ?, 'T')", G("ID", period), G("S", solution));
            DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, 1)", G("ID", Guid.NewGuid()),
                G("S", solution), G("P", Post));
            DbUtils.RunCommand("INSERT INTO AP_Objective (ID, Weight, PerformerID, PeriodID) VALUES (?, 60, ?, ?)", G("ID", objective), G("E", Employee), G("P", period));
            DataRow progress = Select("SELECT ObjectiveWeightSum, ObjectiveStatus, PCode FROM v_Report_Appraisal_Process WHERE PeriodID = ? AND EmpID = ?",
                G("P", period), G("E", Employee)).Rows[0];
            Assert.Equal(new object[] { 60m, "未启动", "KD01.0001.0001.001" }, new object[] { Convert.ToDecimal(progress[0]), progress[1], progress[2] });

            DbUtils.RunCommand("INSERT INTO AP_Objective_ProcInsts (ID, EmpID, PeriodID) VALUES (?, ?, ?)", G("ID", proc), G("E", Employee), G("P", period));
            foreach (object[] step in new[] { new object[] { a1, 7m, 90m }, new object[] { a2, 3m, 60m } })
            {
                DbUtils.RunCommand("INSERT INTO AP_Objective_Activities (ID, ProcInstID, Nodeid, ActivityWeight) VALUES (?, ?, ?, ?)", G("ID", step[0]), G("P", proc),
                    G("N", Guid.NewGuid()), DbUtils.MakeDecimalInParam("W", (decimal)step[1]));
                DbUtils.RunCommand("INSERT INTO AP_Objective_DetailData (ID, ActivityInstID, ObjectiveID, Point) VALUES (?, ?, ?, ?)", G("ID", Guid.NewGuid()),
                    G("A", step[0]), G("O", objective), DbUtils.MakeDecimalInParam("P", (decimal)step[2]));
            }
            DbUtils.RunCommand("INSERT INTO AP_Gather (ID, PeriodID, EmpID) VALUES (?, ?, ?)", G("ID", Guid.NewGuid()), G("P", period), G("E", Employee));
            Assert.Equal(81m, Convert.ToDecimal(DbUtils.RunScalarCommand("SELECT ObjectivePoint FROM V_Report_ObjectiveDetail WHERE ObjectiveID = ?", G("O", objective))));
            Assert.Equal(4, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT IsUseKPICategory FROM v_Report_Appraisal WHERE PeriodID = ?", G("P", period))));
        }

        // PositionFinishDetailReport (019-appraisal-report.sql): each duty objective of a post's holder is its finish degree weighed
        // by its weight, so that the post's rows add up to the post's finish, which the page sums; objectives of no duty stay out.
        [Fact]
        public void A_posts_duties_add_up_to_the_posts_finish()
        {
            Guid solution = Guid.NewGuid(), period = Guid.NewGuid(), proc = Guid.NewGuid(), step = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType, MaxScore) VALUES (?, 'T', 0, 100)", G("ID", solution));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name) VALUES (?, ?, 'T')", G("ID", period), G("S", solution));
            DbUtils.RunCommand("INSERT INTO AP_Objective_ProcInsts (ID, EmpID, PeriodID) VALUES (?, ?, ?)", G("ID", proc), G("E", Employee), G("P", period));
            DbUtils.RunCommand("INSERT INTO AP_Objective_Activities (ID, ProcInstID, Nodeid) VALUES (?, ?, ?)", G("ID", step), G("P", proc), G("N", Guid.NewGuid()));
            foreach (object[] objective in new[] { new object[] { 60m, 90m, true }, new object[] { 40m, 50m, true }, new object[] { 100m, 100m, false } })
            {
                Guid id = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO AP_Objective (ID, Weight, PerformerID, PeriodID, DutyID) VALUES (?, ?, ?, ?, ?)", G("ID", id),
                    DbUtils.MakeDecimalInParam("W", (decimal)objective[0]), G("E", Employee), G("P", period),
                    DbUtils.MakeGuidInParam("D", (bool)objective[2] ? Guid.NewGuid() : Guid.Empty));
                DbUtils.RunCommand("INSERT INTO AP_Objective_DetailData (ID, ActivityInstID, ObjectiveID, Point) VALUES (?, ?, ?, ?)", G("ID", Guid.NewGuid()),
                    G("A", step), G("O", id), DbUtils.MakeDecimalInParam("P", (decimal)objective[1]));
            }
            DbUtils.RunCommand("UPDATE AP_Objective SET DutyID = NULL WHERE PeriodID = ? AND Weight = 100", G("P", period));

            DataTable rows = Select("SELECT PositionID, DutyFinishRate, DutyFinishRateString FROM v_Report_APD_PositionFinishDetail WHERE PeriodID = ? ORDER BY DutyFinishRate",
                G("P", period));
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(new Guid(Post), rows.Rows[0]["PositionID"]);
            Assert.Equal(new object[] { "20.00%", "54.00%" }, new object[] { rows.Rows[0]["DutyFinishRateString"], rows.Rows[1]["DutyFinishRateString"] });
            Assert.Equal(74m, Convert.ToDecimal(rows.Compute("SUM(DutyFinishRate)", "")));
        }

        // AppraisalInterviewTrackReport: a post named as performer brings its holder in, with his top objectives of the period, those
        // issued and their weight, and his interview confirmation (a period summary of type 1); the level statistics read a period's
        // solution as solution_id.
        [Fact]
        public void The_interview_track_counts_the_issued_objectives_and_keeps_the_confirmation()
        {
            Guid solution = Guid.NewGuid(), period = Guid.NewGuid(), parent = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType) VALUES (?, 'T', 0)", G("ID", solution));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name, ValidFrom) VALUES (?, ?, 'T', '2025-01-01')", G("ID", period), G("S", solution));
            DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, 1)", G("ID", Guid.NewGuid()),
                G("S", solution), G("P", Post));
            DbUtils.RunCommand("INSERT INTO AP_Objective (ID, Weight, PerformerID, PeriodID, IsSendDown, FParentID) VALUES (?, 60, ?, ?, true, NULL), " +
                "(?, 40, ?, ?, false, NULL), (?, 30, ?, ?, true, ?)", G("A", parent), G("E", Employee), G("P", period), G("B", Guid.NewGuid()), G("E", Employee),
                G("P", period), G("C", Guid.NewGuid()), G("E", Employee), G("P", period), G("F", parent));
            DbUtils.RunCommand("INSERT INTO AP_PeriodSummary (FID, FPerformerID, FPeriodID, FType, FSummary) VALUES (?, ?, ?, 1, '<Rows/>')", G("ID", Guid.NewGuid()),
                G("E", Employee), G("P", period));

            DataRow row = Select("SELECT ObjCount, SentCount, SentWeight, Period_From, OrgCode, FSummary FROM v_HR_ReportAppraisalInterviewTrack WHERE PeriodsID = ? AND EM_ID = ?",
                G("P", period), G("E", Employee)).Rows[0];
            Assert.Equal(new object[] { 2, 1, 60m, "2025-01-01", "KD01.0001.0001", "<Rows/>" },
                new object[] { row[0], row[1], Convert.ToDecimal(row[2]), row[3], row[4], row[5] });
            Assert.Equal(solution, DbUtils.RunScalarCommand("SELECT solution_id FROM AP_Periods WHERE ID = ?", G("P", period)));
        }

        // CompetencyMatchReport compares, for a post's required competency, each employee's level with the required one by the
        // levels' order; an employee without a level of it stands at 0.
        [Fact]
        public void Competency_match_compares_each_employees_level_with_the_posts_required_level()
        {
            Guid competency = Guid.NewGuid(), low = Guid.NewGuid(), high = Guid.NewGuid(), post = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_CMP_Competency (ID, CategoryID, Code) VALUES (?, ?, 'M')", G("ID", competency), G("C", Guid.NewGuid()));
            DbUtils.RunCommand("INSERT INTO HR_CMP_CompetencyLevel (ID, Index_) VALUES (?, 1), (?, 3)", G("L", low), G("H", high));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID, IsDelete) VALUES (?, 'T', 'T', ?, 0)", G("ID", post), G("U", Unit));
            DbUtils.RunCommand("INSERT INTO HR_CMP_PositionCompetency (ID, PositionID, CompetencyID, LevelID) VALUES (?, ?, ?, ?)", G("ID", Guid.NewGuid()),
                G("P", post), G("C", competency), G("L", low));
            string sql = "SELECT RealLevelValue, ValueDiff FROM v_HR_CompetencyMatchReport WHERE RequirePID = ? AND EM_ID = ?";
            Assert.Equal(new[] { 0, -1 }, Array.ConvertAll(Select(sql, G("P", post), G("E", Employee)).Rows[0].ItemArray, Convert.ToInt32));
            DbUtils.RunCommand("INSERT INTO HR_CMP_EmployeeCompetency (ID, EM_ID, CompetencyID, LevelID) VALUES (?, ?, ?, ?)", G("ID", Guid.NewGuid()),
                G("E", Employee), G("C", competency), G("H", high));
            Assert.Equal(new[] { 3, 2 }, Array.ConvertAll(Select(sql, G("P", post), G("E", Employee)).Rows[0].ItemArray, Convert.ToInt32));
        }
    }
}
