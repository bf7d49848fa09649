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
        // The seeded unit 人事部 (KD01.01.01), its post 人事专员 and the employee 张三 who holds it.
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
                Assert.Equal("KD01.01.01", row["UnitCode"]);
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
            Assert.Equal("KD01.01.01", DbUtils.RunScalarCommand("SELECT UnitCode FROM V_RECReport_Type1 WHERE ApplicantID = ?", G("A", inPhase)));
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
            Assert.Equal("KD01.01.01", dt.Rows[0]["UCode"]);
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
            Assert.Equal(new object[] { match, new Guid(Post), "KD01.01.01" }, detail.ItemArray);
        }
    }
}
