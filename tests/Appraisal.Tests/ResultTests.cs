using System;
using System.Data;
using System.Linq;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    // The result pages' jobs: ranking results (SortSolutionModify, SortSettingEdit, RefSortResult) and
    // picking results for a batch revision (AppraisalReport_BatchPatchInput).
    [Collection("Database")]
    public class ResultTests
    {
        public ResultTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid NewSolution(decimal maxScore, bool editable)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, MaxScore, IsEditTotalScore, ExamType) VALUES (?, ?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("Name", "方案" + id.ToString("N").Substring(0, 6), 100),
                DbUtils.MakeDecimalInParam("MaxScore", maxScore), DbUtils.MakeBitInParam("IsEditTotalScore", editable));
            return id;
        }

        private static Guid NewPeriod(Guid solutionId, Guid gatherPeriodId)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name, FGatherPeriodID) VALUES (?, ?, '2026 年度', ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("SolutionID", solutionId), DbUtils.MakeGuidInParam("G", gatherPeriodId));
            return id;
        }

        // A gathered result of a new employee with the given name and total.
        private static Guid NewResult(Guid periodId, string name, decimal total, int isAuditing, out Guid gatherId)
        {
            Guid empId = Guid.NewGuid();
            gatherId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EM_ID", empId), DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO AP_Gather (ID, PeriodID, EmpID, TotalScore, IsAuditing) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", gatherId), DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", empId),
                DbUtils.MakeDecimalInParam("TotalScore", total), DbUtils.MakeInt32InParam("IsAuditing", isAuditing));
            return empId;
        }

        private static void AddBand(Guid sortId, string level, int count, int order)
        {
            DbUtils.RunCommand("INSERT INTO AP_SortSetting (FID, FSortID, FLevelName, FStyleNumber, FSortNo) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeGuidInParam("FSortID", sortId), DbUtils.MakeNVarCharInParam("L", level, 100),
                DbUtils.MakeInt32InParam("N", count), DbUtils.MakeInt32InParam("O", order));
        }

        // SortSolutionModify: a ranking of a gather period takes a scheme, then its results; they are ranked by
        // total (descending) and the level bands hand out the levels in turn; audited and referenced results stay audited.
        [Fact]
        public void Results_are_ranked_and_given_the_levels_of_the_bands()
        {
            Guid gatherPeriodId = Guid.NewGuid();
            Guid solutionId = NewSolution(100, true);
            Guid periodId = NewPeriod(solutionId, gatherPeriodId);
            Guid g1, g2, g3;
            Guid low = NewResult(periodId, "张低", 60, 0, out g1);
            Guid high = NewResult(periodId, "李高", 95, 0, out g2);
            Guid mid = NewResult(periodId, "王中", 80, 0, out g3);

            SortSolution sort = new SortSolution();
            sort.FID = Guid.NewGuid();
            sort.FSortName = "年度排名";
            sort.FOrderBy = "DESC";
            sort.FPeriodID = gatherPeriodId;
            sort.Save();
            AddBand(sort.FID, "A", 1, 1);
            AddBand(sort.FID, "B", 1, 2);

            Assert.Equal("|", SortAttendSolution.AddSortSolution(sort.FID, solutionId.ToString()));
            Assert.Equal(3, SortResult.GetAllObjectBySortId(sort.FID, 0).Rows.Count);
            Assert.Equal("", SortResult.AddSortObject(sort.FID, periodId + "," + periodId + "," + periodId, low + "," + high + "," + mid, 0));
            Assert.Equal("王中", SortResult.AddSortObject(sort.FID, periodId.ToString(), mid.ToString(), 0));

            DataTable ranked = SortResult.GetObjectsBySortId(sort.FID, 0, "DESC");
            Assert.Equal(new[] { "李高", "王中", "张低" }, new[] { ranked.Rows[0]["Name"], ranked.Rows[1]["Name"], ranked.Rows[2]["Name"] });
            Assert.Equal(new object[] { 1, 2, 3 }, new[] { ranked.Rows[0]["SortNo"], ranked.Rows[1]["SortNo"], ranked.Rows[2]["SortNo"] });
            Assert.Equal(new object[] { "A", "B", DBNull.Value }, new[] { ranked.Rows[0]["LevelName"], ranked.Rows[1]["LevelName"], ranked.Rows[2]["LevelName"] });

            // Audit the top two; the first is then referenced by a result and cannot be un-audited.
            string top = ranked.Rows[0]["FID"] + "," + ranked.Rows[1]["FID"];
            SortResult.DoAuditing(top, "李高,王中", true);
            DbUtils.RunCommand("UPDATE AP_Gather SET FSortResultID = ? WHERE ID = ?",
                DbUtils.MakeGuidInParam("R", (Guid)ranked.Rows[0]["FID"]), DbUtils.MakeGuidInParam("ID", g2));
            Assert.True(new AppraisalResultManage(g2).IsReference);
            Assert.Equal("李高", SortResult.DoAuditing(top, "李高,王中", false));
            DataTable audited = SortResult.GetResultBySolutionIdPeriod(sort.FID, periodId, 0, new string[0], false);
            Assert.Single(audited.Rows);
            Assert.Equal("李高", audited.Rows[0]["ObjName"]);
            Assert.Single(SortResult.IsExitsAuditedObjectBySortId("'" + sort.FID + "'", 0).Rows);

            // A scheme of another scale cannot join; dropping the scheme drops its results.
            Guid other = NewSolution(10, true);
            Assert.Equal("|" + Solution.GetSolution(other).Name, SortAttendSolution.AddSortSolution(sort.FID, other.ToString()));
            DataTable attended = SortAttendSolution.GetSolutionsBySortId(sort.FID, gatherPeriodId);
            Assert.Single(attended.Rows);
            SortAttendSolution.DelSortSolution(attended.Rows[0]["FID"].ToString(), sort.FID, 0);
            Assert.Equal(0, SortResult.GetObjectsBySortId(sort.FID, 0, "DESC").Rows.Count);
        }

        // AppraisalScorePersonalReport: one row a performer and scoring step, one column an objective (the page's CASE form).
        [Fact]
        public void The_personal_score_report_gives_each_step_its_points_per_objective()
        {
            Guid periodId = NewPeriod(NewSolution(100, true), Guid.NewGuid());
            Guid gather;
            Guid emp = NewResult(periodId, "周明", 88, 0, out gather);
            Guid procInst = Guid.NewGuid(), objective = Guid.NewGuid(), other = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Objective_ProcInsts (ID, EmpID, PeriodID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", procInst), DbUtils.MakeGuidInParam("EmpID", emp), DbUtils.MakeGuidInParam("PeriodID", periodId));
            foreach (Guid id in new[] { objective, other })
            {
                DbUtils.RunCommand("INSERT INTO AP_Objective (ID, Content, PerformerID, PeriodID) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                    DbUtils.MakeNVarCharInParam("Content", id == objective ? "销售额" : "回款", 500), DbUtils.MakeGuidInParam("P", emp), DbUtils.MakeGuidInParam("PeriodID", periodId));
            }
            decimal[][] points = { new[] { 80m, 70m }, new[] { 90m, 60m } };
            for (int step = 0; step < 2; step++)
            {
                Guid activity = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO AP_Objective_Activities (ID, ProcInstID, Nodeid, LocationIndex) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", activity),
                    DbUtils.MakeGuidInParam("ProcInstID", procInst), DbUtils.MakeGuidInParam("Nodeid", Guid.NewGuid()), DbUtils.MakeInt32InParam("L", step));
                for (int i = 0; i < 2; i++)
                {
                    DbUtils.RunCommand("INSERT INTO AP_Objective_DetailData (ID, ActivityInstID, ObjectiveID, Point) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                        DbUtils.MakeGuidInParam("A", activity), DbUtils.MakeGuidInParam("O", i == 0 ? objective : other), DbUtils.MakeDecimalInParam("P", points[step][i]));
                }
            }

            string caseObject = "[object_0] = Max(case when ParentContent is null and replace(Content,'\"','''') = '销售额' then ISNULL(Point,-1) else NULL end)";
            DataTable table = AppraisalScorePersonalReportBF.GetDetailData("EmpName,LocationIndex,object_0", "(1=1) AND (PerformerID in ('" + emp + "'))",
                "GatherPeriodName,SolutionName,UnitCode,PositionCode,EmpName,LocationIndex", caseObject);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(80m, Convert.ToDecimal(table.Rows[0]["object_0"]));
            Assert.Equal(90m, Convert.ToDecimal(table.Rows[1]["object_0"]));
        }

        // AppraiseLevelBatchEdit: the current employee sees the results he confirms the level of (AP_Solution_Employee.FType 2), for a
        // performer named himself or by the post he holds.
        [Fact]
        public void The_batch_level_entry_lists_the_results_the_employee_confirms()
        {
            Guid solutionId = NewSolution(100, true);
            Guid periodId = NewPeriod(solutionId, Guid.NewGuid());
            Guid g1, g2, g3;
            Guid mine = NewResult(periodId, "吴甲", 70, 0, out g1);
            Guid byPost = NewResult(periodId, "王丙", 72, 0, out g3);
            NewResult(periodId, "郑乙", 75, 0, out g2);
            Guid confirmer = Guid.NewGuid(), performerRecord = Guid.NewGuid(), postRecord = Guid.NewGuid(), post = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("e", byPost), DbUtils.MakeGuidInParam("p", post));
            DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, 0), (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("id", performerRecord), DbUtils.MakeGuidInParam("s", solutionId), DbUtils.MakeGuidInParam("p", mine),
                DbUtils.MakeGuidInParam("id2", postRecord), DbUtils.MakeGuidInParam("s2", solutionId), DbUtils.MakeGuidInParam("p2", post));
            DbUtils.RunCommand("INSERT INTO AP_Solution_Employee (FPerformerID, EM_ID, FType) VALUES (?, ?, 2), (?, ?, 2)",
                DbUtils.MakeGuidInParam("p", performerRecord), DbUtils.MakeGuidInParam("e", confirmer),
                DbUtils.MakeGuidInParam("p2", postRecord), DbUtils.MakeGuidInParam("e2", confirmer));

            DataTable table = AppraiseLevelBatchResult.GetBatchResult("0 AS 选择,*", "1 <> 2", "", "", "", "", "", " Order By AppraiseLevelBatchResult.PCode ",
                new string[0], false, confirmer);
            Assert.Equal(2, table.Rows.Count);
            Assert.Contains(table.Rows.Cast<DataRow>(), r => byPost.Equals(r["PerformerId"]));
            Assert.Contains(table.Rows.Cast<DataRow>(), r => mine.Equals(r["PerformerId"]));
        }

        // PeriodReset: a period whose levels were entered and audited in batch cannot be reset until they are un-audited.
        [Fact]
        public void Audited_levels_block_the_reset_of_a_period_until_un_audited()
        {
            Guid periodId = NewPeriod(NewSolution(100, true), Guid.NewGuid());
            Guid g1, g2;
            Guid a = NewResult(periodId, "冯一", 70, 0, out g1);
            Guid b = NewResult(periodId, "陈二", 75, 0, out g2);
            Guid group = Guid.NewGuid(), level = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_LevelScoreGroup (ID, Name) VALUES (?, '五级')", DbUtils.MakeGuidInParam("ID", group));
            DbUtils.RunCommand("INSERT INTO AP_LevelScore (ID, GroupId, Name) VALUES (?, ?, '优秀')", DbUtils.MakeGuidInParam("ID", level), DbUtils.MakeGuidInParam("G", group));

            AppraiseLevelBatchResult.SaveBatchResult(a + "," + b, periodId + "," + periodId, level.ToString(), "年度", Guid.NewGuid(), true);
            Assert.Equal("优秀", new AppraisalResultManage(g2).ConvertResult);
            Assert.True(AppraisalResultManage.IsAudited(periodId));
            Assert.Equal("冯一", AppraiseLevelBatchResult.ExitAuditedData(periodId, a));
            Assert.Equal(2, AppraiseLevelBatchResult.ExitAuditedData(periodId).Split(',').Length);

            AppraiseLevelBatchResult.DeApproveAPlevelBatchResult(a + "," + b, periodId + "," + periodId, Guid.NewGuid());
            Assert.Equal("", AppraiseLevelBatchResult.ExitAuditedData(periodId));
        }

        // AppraisalReport_BatchPatchInput: only unaudited results of schemes that allow revising the total are offered.
        [Fact]
        public void Only_unaudited_revisable_results_are_offered_for_a_batch_revision()
        {
            Guid gatherPeriodId = Guid.NewGuid();
            Guid editable = NewPeriod(NewSolution(100, true), gatherPeriodId);
            Guid locked = NewPeriod(NewSolution(100, false), gatherPeriodId);
            Guid open, audited, fixedResult;
            NewResult(editable, "赵一", 70, 0, out open);
            NewResult(editable, "钱二", 75, 1, out audited);
            NewResult(locked, "孙三", 80, 0, out fixedResult);

            DataTable table = AppraisalResultManage.GetAppraisalResult(new[] { open.ToString(), audited.ToString(), fixedResult.ToString() });
            Assert.Single(table.Rows);
            Assert.Equal(open, table.Rows[0]["ID"]);
            Assert.Equal("赵一", table.Rows[0]["EmpName"]);
        }
    }
}
