using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    // The jobs of the pages that gather results and act on them: CollectCalculate, CollectResultConvertPage,
    // APResultWizard3, TotalScoreList, SendMsgForAppraiseNotFinish, SolutionProcessAddPosition and the process
    // service's batch messages.
    [Collection("Database")]
    public class CollectTests
    {
        private const string ObjectiveItem = "B9B20928-5B0C-4A95-8AA6-3C1EDFDE6D18";
        private const string TotalItem = "06A9F0A0-D24B-41A8-B0C6-73340D3EE692";

        public CollectTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid NewEmployee(string name)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", id),
                DbUtils.MakeNVarCharInParam("Code", id.ToString("N").Substring(0, 8), 80), DbUtils.MakeNVarCharInParam("Name", name, 50));
            return id;
        }

        private static Guid NewUser(Guid employeeId)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeNVarCharInParam("Account", id.ToString("N"), 100), DbUtils.MakeGuidInParam("FEmpID", employeeId));
            return id;
        }

        private static Guid NewPeriod(out Guid solutionId)
        {
            solutionId = Guid.NewGuid();
            Guid periodId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, MaxScore) VALUES (?, ?, 100)", DbUtils.MakeGuidInParam("ID", solutionId),
                DbUtils.MakeNVarCharInParam("Name", "方案" + solutionId.ToString("N").Substring(0, 6), 100));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name, Status) VALUES (?, ?, '2026 上半年', 2)",
                DbUtils.MakeGuidInParam("ID", periodId), DbUtils.MakeGuidInParam("SolutionID", solutionId));
            return periodId;
        }

        private static void Gather(Guid periodId, Guid empId, decimal objective, decimal total)
        {
            DbUtils.RunCommand("INSERT INTO AP_Gather (ID, PeriodID, EmpID, ObjectiveScore, TotalScore) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", empId),
                DbUtils.MakeDecimalInParam("O", objective), DbUtils.MakeDecimalInParam("T", total));
        }

        private static Guid NewFormula(string content, int type)
        {
            return Formula.Insert("公式" + Guid.NewGuid().ToString("N").Substring(0, 8), content, (FormulaType)type, "<Root></Root>");
        }

        private static Guid NewCollectSolution(Guid[] actors)
        {
            string name = "汇总" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CollectSolution.Insert(name, 1, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), Guid.Empty, "", Guid.Empty, 0);
            Guid id = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_CollectSolution WHERE Name = ?", DbUtils.MakeNVarCharInParam("Name", name, 100)));
            foreach (Guid actor in actors)
            {
                CollectActor.Insert(id, actor, 0);
            }
            return id;
        }

        private static decimal CollectValue(Guid solutionId, Guid actorId, string itemId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand("SELECT FValue FROM AP_CollectResult WHERE FCollectSolutionID = ? AND EM_ID = ? AND FItemID = ?",
                DbUtils.MakeGuidInParam("S", solutionId), DbUtils.MakeGuidInParam("E", actorId), DbUtils.MakeGuidInParam("I", new Guid(itemId))), -1);
        }

        // CollectCalculate: each item's formula runs for each actor on his results of the periods it names; the
        // scheme is then calculated, and a second run replaces the first results.
        [Fact]
        public void Gathering_runs_each_item_formula_for_each_actor()
        {
            Guid s1, s2;
            Guid p1 = NewPeriod(out s1), p2 = NewPeriod(out s2);
            Guid a = NewEmployee("甲"), b = NewEmployee("乙");
            Gather(p1, a, 80, 82); Gather(p2, a, 90, 88);
            Gather(p1, b, 60, 70); Gather(p2, b, 70, 74);
            Guid solutionId = NewCollectSolution(new Guid[] { a, b });
            ArrayList items = CollectFormula.List(solutionId);
            ((CollectFormula)items[0]).UpdateFormula(NewFormula(string.Format("[{0}] = ([Period!{1}!{0}] + [Period!{2}!{0}]) / 2", ObjectiveItem, p1, p2), 1));
            ((CollectFormula)items[2]).UpdateFormula(NewFormula(string.Format("[{0}] = [Period!{1}!{0}] * 0.4 + [Period!{2}!{0}] * 0.6", TotalItem, p1, p2), 1));

            CollectSolution.GetCollectSolution(solutionId).StartCalculate();
            CollectSolution.GetCollectSolution(solutionId).StartCalculate();

            Assert.Equal(85m, CollectValue(solutionId, a, ObjectiveItem));
            Assert.Equal(65m, CollectValue(solutionId, b, ObjectiveItem));
            Assert.Equal(85.6m, CollectValue(solutionId, a, TotalItem));
            Assert.Equal(72.4m, CollectValue(solutionId, b, TotalItem));
            Assert.Equal(4, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_CollectResult WHERE FCollectSolutionID = ?",
                DbUtils.MakeGuidInParam("S", solutionId)), 0));
            Assert.Equal(CollectSolutionStatus.Calculated, CollectSolution.GetCollectSolution(solutionId).Status);
        }

        // A formula with a syntax error stops the gathering before anything is written.
        [Fact]
        public void Gathering_with_a_wrong_formula_fails()
        {
            Guid a = NewEmployee("丙");
            Guid solutionId = NewCollectSolution(new Guid[] { a });
            ((CollectFormula)CollectFormula.List(solutionId)[0]).UpdateFormula(NewFormula("[" + ObjectiveItem + "] = (1 +", 1));

            Assert.ThrowsAny<Exception>(() => CollectSolution.GetCollectSolution(solutionId).StartCalculate());
            Assert.Equal(CollectSolutionStatus.NotCalculated, CollectSolution.GetCollectSolution(solutionId).Status);
        }

        // CollectResultConvertPage: the level formula turns each unaudited result's scores into a level; an audited
        // result keeps its level.
        [Fact]
        public void Conversion_gives_levels_to_unaudited_results()
        {
            Guid s1;
            Guid p1 = NewPeriod(out s1);
            Guid a = NewEmployee("丁"), b = NewEmployee("戊"), c = NewEmployee("己");
            Gather(p1, a, 90, 92); Gather(p1, b, 60, 65); Gather(p1, c, 95, 96);
            Guid solutionId = NewCollectSolution(new Guid[] { a, b, c });
            ((CollectFormula)CollectFormula.List(solutionId)[2]).UpdateFormula(NewFormula(string.Format("[{0}] = [Period!{1}!{0}]", TotalItem, p1), 1));
            CollectSolution.GetCollectSolution(solutionId).StartCalculate();
            DbUtils.RunCommand("UPDATE AP_CollectActor SET IsAuditing = 1, AppraiseLevel = '原' WHERE FCollectSolutionID = ? AND EM_ID = ?",
                DbUtils.MakeGuidInParam("S", solutionId), DbUtils.MakeGuidInParam("E", c));
            Guid level = NewFormula(string.Format("IF [{0}] >= 90 THEN [LeftRootId] = 'A' ELSE [LeftRootId] = 'C' END IF", TotalItem), 2);

            BasePeriod period = CollectResultConvert.Instance.GetPeriod(solutionId);
            CollectResultConvert.Instance.StartCalculate(period, level);

            DataTable results = CollectResult.List(solutionId);
            Assert.Equal("A", Level(results, a));
            Assert.Equal("C", Level(results, b));
            Assert.Equal("原", Level(results, c));
        }

        private static string Level(DataTable results, Guid empId)
        {
            return DbUtils.GetStringValue(results.Select("EmpID = '" + empId + "'")[0]["AppraiseLevel"]);
        }

        // APResultWizard3: the mapped columns of each sheet row are written to the result of the employee with that
        // code; the total follows the weights when it is not mapped; a score above the scheme's maximum is refused.
        [Fact]
        public void Result_import_writes_mapped_scores_and_refuses_bad_ones()
        {
            Guid solutionId;
            Guid periodId = NewPeriod(out solutionId);
            Guid a = NewEmployee("庚"), b = NewEmployee("辛");
            DataTable sheet = new DataTable();
            sheet.Columns.Add("工号");
            sheet.Columns.Add("目标分");
            sheet.Columns.Add("等级");
            sheet.Rows.Add(Code(a), "88", "B");
            sheet.Rows.Add(Code(b), "120", "A");
            XmlDocument mapping = new XmlDocument();
            mapping.LoadXml("<mappings><mapping sourceid='目标分' destid='" + ObjectiveItem + "'/><mapping sourceid='等级' destid='2E8089B1-5B48-4138-A814-BC701C11079D'/></mappings>");

            APResultImport import = new APResultImport(sheet, mapping.DocumentElement, "工号", periodId.ToString(), 0);
            import.LoadFromSource(null, sheet, solutionId, periodId, new DataTable(), null, 100);

            Assert.Equal(1, import.ImportDataSum);
            Assert.Single(import.NotValidToSave);
            DataTable gather;
            DbUtils.RunSelectCommand("SELECT ObjectiveScore, TotalScore, AppraiseLevel FROM AP_Gather WHERE PeriodID = ? AND EmpID = ?", out gather,
                DbUtils.MakeGuidInParam("P", periodId), DbUtils.MakeGuidInParam("E", a));
            Assert.Equal(88m, DbUtils.GetDecimalValue(gather.Rows[0]["ObjectiveScore"], 0));
            Assert.Equal(88m, DbUtils.GetDecimalValue(gather.Rows[0]["TotalScore"], 0));
            Assert.Equal("B", gather.Rows[0]["AppraiseLevel"]);
            Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Gather WHERE EmpID = ?", DbUtils.MakeGuidInParam("E", b)), 0));
        }

        private static string Code(Guid empId)
        {
            return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Code FROM HM_Employees WHERE EM_ID = ?", DbUtils.MakeGuidInParam("E", empId)));
        }

        // The process service's batch messages and TotalScoreList: an appraiser's performers of one node and message,
        // ranked by his scores either way; a message's records go with the message.
        [Fact]
        public void Batch_message_performers_are_ranked_by_the_node_scores()
        {
            Guid solutionId;
            Guid periodId = NewPeriod(out solutionId);
            Guid actor = NewEmployee("评估人"), a = NewEmployee("壬"), b = NewEmployee("癸");
            Guid node = Guid.NewGuid(), message = Guid.NewGuid();
            foreach (object[] performer in new object[][] { new object[] { a, 70m }, new object[] { b, 90m } })
            {
                Guid procInst = Guid.NewGuid(), activityInst = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO AP_Objective_ProcInsts (ID, EmpID, PeriodID, Status) VALUES (?, ?, ?, 2)", DbUtils.MakeGuidInParam("ID", procInst),
                    DbUtils.MakeGuidInParam("E", (Guid)performer[0]), DbUtils.MakeGuidInParam("P", periodId));
                DbUtils.RunCommand("INSERT INTO AP_Objective_Activities (ID, ProcInstID, Nodeid, ActorID, Score) VALUES (?, ?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeGuidInParam("P", procInst), DbUtils.MakeGuidInParam("N", activityInst), DbUtils.MakeGuidInParam("A", actor), DbUtils.MakeDecimalInParam("S", (decimal)performer[1]));
                ObjectiveActivityInstsActor.AddInfoToNodeActorTable(Guid.NewGuid(), procInst, actor, node, message, activityInst);
            }

            DataTable desc = Period.GetSelectedData(node, actor, periodId, message, "DESC", 0);
            DataTable asc = Period.GetSelectedData(node, actor, periodId, message, "ASC", 0);
            Assert.Equal(new object[] { b, a }, new object[] { desc.Rows[0]["EmpID"], desc.Rows[1]["EmpID"] });
            Assert.Equal(a, asc.Rows[0]["EmpID"]);
            Assert.Equal(2, ObjectiveActivityInstsActor.GetListByMessage(message).Count);

            ObjectiveActivityInstsActor.DeleteByMessage(message);
            Assert.Empty(ObjectiveActivityInstsActor.GetListByMessage(message));
        }

        // SendMsgForAppraiseNotFinish: the unfinished performers are listed with their current appraiser, and each
        // chosen receiver gets one message naming the performers he is reminded of.
        [Fact]
        public void Reminders_go_once_to_each_current_appraiser()
        {
            Guid solutionId;
            Guid periodId = NewPeriod(out solutionId);
            Guid actor = NewEmployee("考核人"), a = NewEmployee("子"), b = NewEmployee("丑");
            Guid actorUser = NewUser(actor);
            NewUser(a); NewUser(b);
            foreach (Guid performer in new Guid[] { a, b })
            {
                Guid procInst = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO AP_Objective_ProcInsts (ID, EmpID, PeriodID, Status) VALUES (?, ?, ?, 2)", DbUtils.MakeGuidInParam("ID", procInst),
                    DbUtils.MakeGuidInParam("E", performer), DbUtils.MakeGuidInParam("P", periodId));
                DbUtils.RunCommand("INSERT INTO AP_Objective_Activities (ID, ProcInstID, Nodeid, ActorID, Status) VALUES (?, ?, ?, ?, 0)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeGuidInParam("P", procInst), DbUtils.MakeGuidInParam("N", Guid.NewGuid()), DbUtils.MakeGuidInParam("A", actor));
            }

            DataTable list = Period.GetPerformerDataList(periodId, solutionId);
            Assert.Equal(2, list.Rows.Count);
            Assert.Equal(actorUser.ToString(), list.Rows[0]["ActorUserId"]);
            AppraiseNotFinishManager manager = new AppraiseNotFinishManager(solutionId, periodId, Guid.Empty);
            manager.PrepareSend(true, false, false, list);
            manager.SendMessage();

            DataTable messages;
            DbUtils.RunSelectCommand("SELECT Body FROM MS_Message WHERE RecieverID = ?", out messages, DbUtils.MakeGuidInParam("R", actorUser));
            Assert.Single(messages.Rows);
            Assert.Contains("子", messages.Rows[0]["Body"].ToString());
            Assert.Contains("丑", messages.Rows[0]["Body"].ToString());
        }

        // SolutionProcessAddPosition and SolutionNotIncludeEmployeeChoose: the performers still free of the process
        // are those not yet given to it, filtered by the page's condition; the excluded employees are listed by name.
        [Fact]
        public void Performers_offered_for_a_process_leave_out_those_it_has()
        {
            Guid solutionId;
            NewPeriod(out solutionId);
            Guid a = NewEmployee("寅"), b = NewEmployee("卯"), c = NewEmployee("辰");
            Solution solution = Solution.GetSolution(solutionId);
            foreach (Guid e in new Guid[] { a, b, c })
            {
                solution.AddPerformer(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(e));
            }
            Guid processId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_SolutionProcess (FID, FSolutionID, FProcessID, FPositionID, FProcessType) VALUES (?, ?, ?, ?, 2)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeGuidInParam("S", solutionId), DbUtils.MakeGuidInParam("P", processId), DbUtils.MakeGuidInParam("E", a));
            solution.AddExcludeEmployee(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(c));

            string names = SolutionPerformer.PerformersNameByProcessID(solutionId, processId);
            ArrayList offered = SolutionPerformer.GetPerformersBySolution(solutionId, names, "Name <> '卯'", "");
            DataTable excluded = SolutionPerformer.GetSolutionNotIncludeEmployee(null, solutionId.ToString(), "");

            Assert.Equal("寅", names);
            Assert.Single(offered);
            Assert.Equal(c, ((MyTriplet)offered[0]).First);
            Assert.Equal("辰", excluded.Rows[0]["Name"]);
        }
    }
}
