using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.Web.UI.WebControls;
using Xunit;
using static Appraisal.Tests.F7GatherPeriodTests;

namespace Appraisal.Tests
{
    // The objective pages' jobs: search, copy, the scheme's issue of period indicators, principals and senders, the unit tree.
    [Collection("Database")]
    public class ObjectiveTests
    {
        public ObjectiveTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Period NewPeriod(ObjectiveWeightEnum weightType)
        {
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row["ID"] = id;
            row["Name"] = "目标方案 " + id.ToString("N").Substring(0, 6);
            row["ObjectiveWeightType"] = (int)weightType;
            row["MaxScore"] = 80m;
            row["Status"] = 1;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            return Solution.GetSolution(id).CreatePeriod("2026", Guid.NewGuid(), "", new DateTime(2026, 1, 1), new DateTime(2026, 6, 30),
                new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "", "", 0, 1, Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
        }

        // As ObjectiveCreate.aspx (first level) and the child objective pages (parentId, level 2) add objectives.
        private static Objective Add(Period period, Guid performer, string code, decimal weight, Guid parentId, Guid refObjId)
        {
            return Objective.CreateObjective(code, period.ValidFrom, period.ValidTo, Guid.Empty, weight, "目标 " + code, "", Guid.NewGuid(),
                performer, false, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                (int)ExamTypeEnum.PersonExam, refObjId, parentId, parentId == Guid.Empty ? 1 : 2, "", "");
        }

        private static void Sql(string sql, params object[] values)
        {
            IDbDataParameter[] prams = new IDbDataParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
                prams[i] = values[i] is Guid ? DbUtils.MakeGuidInParam("p" + i, (Guid)values[i])
                    : values[i] is int ? DbUtils.MakeInt32InParam("p" + i, (int)values[i]) : DbUtils.MakeNVarCharInParam("p" + i, (string)values[i], 400);
            DbUtils.RunCommand(sql, prams);
        }

        // ObjectiveSearchDetail: the page's filter, the weight shown as the scheme weighs it.
        [Fact]
        public void SearchShowsWeightAsTheSchemeWeighs()
        {
            Guid performer = Guid.NewGuid();
            Add(NewPeriod(ObjectiveWeightEnum.Weight), performer, "S1", 60, Guid.Empty, Guid.Empty);
            Add(NewPeriod(ObjectiveWeightEnum.Score), performer, "S2", 30, Guid.Empty, Guid.Empty);
            DataTable table = Objective.GetObjectiveList_ObjectiveSearch(" and A.PerformerID='" + performer + "' ", "", "0");
            Assert.Equal(new[] { "60.00%", "30.00/80.00" }, new[] { (string)table.Rows[0]["ObjectiveWeight"], (string)table.Rows[1]["ObjectiveWeight"] });
            Assert.NotNull(table.DataSet);
        }

        // ObjectiveCopy: a parent and its child go to another performer's period, still parent and child; the
        // reference to an objective of the old period is dropped; the change log records each copy.
        [Fact]
        public void CopyKeepsParentAndChild()
        {
            Period from = NewPeriod(ObjectiveWeightEnum.Weight), to = NewPeriod(ObjectiveWeightEnum.Weight);
            Guid performer = Guid.NewGuid(), other = Guid.NewGuid();
            Objective parent = Add(from, performer, "C1", 100, Guid.Empty, Guid.NewGuid());
            Objective child = Add(from, performer, "C1.1", 50, parent.Id, Guid.Empty);
            Assert.Single(Objective.GetChildObjectiveList(parent.Id).Rows);

            string ids = Objective.CopyObjective("'" + child.Id + "','" + parent.Id + "'", to.ValidFrom, to.ValidTo, Guid.NewGuid(), other,
                false, to.Id, Guid.Empty, false, false);
            ObjectiveChangeEventAudit.CopyObjective(ids, false, Guid.Empty, other, Guid.NewGuid());

            Objective newParent = (Objective)Assert.Single(Objective.GetObjectiveList(other, to.Id).ToArray(), o => ((Objective)o).Level == 1);
            Assert.Equal(Guid.Empty, newParent.RefObjID);
            DataRow newChild = Assert.Single(Objective.GetChildObjectiveList(newParent.Id).Rows.Cast<DataRow>());
            Assert.Equal("C1.1", newChild["Code"]);
            Assert.Equal(2, ObjectiveChangeEventAudit.List(other.ToString()).Count);
            Assert.Single(Objective.ObjectivePeriods(ids).Rows);
        }

        // ObjectiveCopy with essentialities: an objective whose essentiality is not of the target scheme's group stays behind.
        [Fact]
        public void CopyByEssentialityKeepsOnlyTheTargetGroups()
        {
            Period from = NewPeriod(ObjectiveWeightEnum.Weight), to = NewPeriod(ObjectiveWeightEnum.Weight);
            Guid[] groups = new Guid[2], levels = new Guid[2];
            for (int i = 0; i < 2; i++)
            {
                EssentialityGroup group = new EssentialityGroup { ID = Guid.NewGuid(), Name = "组" + i };
                group.Save();
                Essentiality level = new Essentiality { ID = Guid.NewGuid(), GroupId = group.ID, Name = "重要", Value = 3 };
                level.Save();
                groups[i] = group.ID;
                levels[i] = level.ID;
            }
            Sql("UPDATE AP_Solutions SET EssentialityGroupId = ? WHERE ID = ?", groups[0], to.Solution.Id);
            Guid performer = Guid.NewGuid(), kept = Guid.NewGuid(), dropped = Guid.NewGuid();
            Objective.CreateObjectiveEssentiality(kept, "E1", from.ValidFrom, from.ValidTo, Guid.Empty, 0, "目标 E1", "", Guid.NewGuid(), performer,
                false, from.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false, levels[0], Guid.Empty, 0, "", "");
            Objective.CreateObjectiveEssentiality(dropped, "E2", from.ValidFrom, from.ValidTo, Guid.Empty, 0, "目标 E2", "", Guid.NewGuid(), performer,
                false, from.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false, levels[1], Guid.Empty, 0, "", "");

            string message = "";
            string ids = Objective.CheckObjective(ref message, kept + "," + dropped, performer, to.Id, true);
            Assert.Equal(kept.ToString(), ids);
            Assert.Contains("目标 E2", message);
        }

        // ObjectiveCopy: the weight the target performer already holds counts level-1 objectives only, as the copied weight does;
        // a parent's breakdown into children adds nothing to it.
        [Fact]
        public void CopyCountsTheHeldWeightOfLevelOneOnly()
        {
            Period period = NewPeriod(ObjectiveWeightEnum.Weight);
            Guid performer = Guid.NewGuid();
            Objective parent = Add(period, performer, "H1", 60, Guid.Empty, Guid.Empty);
            Add(period, performer, "H1.1", 50, parent.Id, Guid.Empty);
            Add(period, performer, "H1.2", 50, parent.Id, Guid.Empty);
            var page = Page<HrWebUIV92.Appraisal.ObjectiveCopy>("");
            try
            {
                object held = page.GetType().GetMethod("SumWeight", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { performer, period.Id });
                Assert.Equal(60m, (decimal)held);
            }
            finally { HttpContext.Current = null; }
        }

        // SolutionModify: the scheme's issue of period indicators (ClientGetData's Objective.Insert) and its undoing.
        [Fact]
        public void SchemeIssueIsLockedAndUndone()
        {
            Period period = NewPeriod(ObjectiveWeightEnum.Weight);
            Guid performer = Guid.NewGuid();
            Guid issued = Objective.Insert(period.ValidFrom, period.ValidTo, Guid.Empty, 40, "指标", "", DateTime.Now, Guid.NewGuid(), performer,
                false, true, period.Id, Guid.Empty, Guid.NewGuid(), Guid.Empty, Guid.Empty, true, Guid.Empty, "K1", 0, Guid.Empty, 1);
            Assert.True(Objective.GetObjective(issued).IsRefSolution);
            Assert.True(Objective.HasCommonObjectiveSendDown(performer, period.Id));
            Assert.False(Objective.IsExisNotRefSolution(period.Id));
            Add(period, performer, "O1", 60, Guid.Empty, Guid.Empty);
            Assert.True(Objective.IsExisNotRefSolution(period.Id));

            Objective.UnDoSender(period.Id);
            Assert.Null(Objective.GetObjective(issued));
            Assert.False(Objective.HasCommonObjectiveSendDown(performer, period.Id));
            Assert.Single(Objective.GetObjectiveList(performer, period.Id));
        }

        // Who may issue and drop a performer's objectives: the scheme's named unit manager, else the holder of the
        // parent position (direct superior), and the scheme's named objective sender.
        [Fact]
        public void PrincipalIsDirectSuperiorUnlessSchemeNamesOne()
        {
            Period period = NewPeriod(ObjectiveWeightEnum.Weight);
            Guid solution = period.Solution.Id;
            Guid boss = Guid.NewGuid(), employee = Guid.NewGuid(), sender = Guid.NewGuid(), manager = Guid.NewGuid();
            Guid bossPosition = Guid.NewGuid(), position = Guid.NewGuid(), record = Guid.NewGuid();
            Sql("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '上级', 1)", boss);
            Sql("INSERT INTO ORG_Position (ID, Name) VALUES (?, '经理')", bossPosition);
            Sql("INSERT INTO ORG_Position (ID, Name, ParentID) VALUES (?, '专员', ?)", position, bossPosition);
            Sql("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", boss, bossPosition);
            Sql("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", employee, position);
            Assert.Equal(boss, Objective.GetPrincipalId(solution, employee));

            Sql("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, 0)", record, solution, employee);
            Sql("INSERT INTO AP_Solution_Employee (FPerformerID, EM_ID, FType) VALUES (?, ?, 1)", record, sender);
            Assert.True(Objective.IsAssignSender(employee.ToString(), solution.ToString(), sender.ToString()));
            Assert.False(Objective.IsAssignSender(employee.ToString(), solution.ToString(), boss.ToString()));
            Assert.True(Objective.IsManagerToPerformerInSolution(employee, sender, solution, true));
            Assert.False(Objective.IsManagerToPerformerInSolution(employee, Guid.NewGuid(), solution, true));

            Sql("INSERT INTO AP_Solution_Employee (FPerformerID, EM_ID, FType) VALUES (?, ?, 0)", record, manager);
            Assert.Equal(manager, Objective.GetPrincipalId(solution, employee));
        }

        // ObjectiveList: issued children must share out all of an issued parent (100 % by weight, the parent's score by score).
        [Fact]
        public void IssuedChildrenMustShareOutTheParent()
        {
            Period byWeight = NewPeriod(ObjectiveWeightEnum.Weight), byScore = NewPeriod(ObjectiveWeightEnum.Score);
            Guid performer = Guid.NewGuid();
            foreach (Period period in new[] { byWeight, byScore })
            {
                Objective parent = Add(period, performer, "P1", 40, Guid.Empty, Guid.Empty);
                Objective child = Add(period, performer, "P1.1", 40, parent.Id, Guid.Empty);
                SendDown(parent);
                SendDown(child);
            }
            Assert.False(Objective.IsSubObjectCorrect(byWeight.Id, performer));
            Assert.True(Objective.IsSubObjectCorrect(byScore.Id, performer));
            Objective.CancelSendDownObjective(((Objective)Objective.GetObjectiveList(performer, byWeight.Id, "已下达")[1]).Id);
            Assert.True(Objective.IsSubObjectCorrect(byWeight.Id, performer));
        }

        private static void SendDown(Objective objective)
        {
            DbUtils.RunCommand("UPDATE AP_Objective SET IsSendDown = true WHERE ID = ?", DbUtils.MakeGuidInParam("ID", objective.Id));
        }

        // APSummarizeGatherList (个人绩效总结): its performer list holds the signed-in employee himself, by name (the union's
        // order by B.Name is the first query's EName).
        [Fact]
        public void SummaryListPerformersHoldTheEmployeeHimself()
        {
            DataTable performers = Objective.GetEmpPerformer("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301");
            Assert.Equal("张三", Assert.Single(performers.Select("EID = '6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301'"))["EName"]);
        }

        // ObjectiveSearchList: the employee's unit is the root, every unit below it follows by code, and its tree
        // shows each unit once, under its own parent.
        [Fact]
        public void UnitTreeIsTheEmployeesUnitAndBelow()
        {
            string root = "OT" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid unit = Guid.NewGuid(), position = Guid.NewGuid(), employee = Guid.NewGuid();
            Sql("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID) VALUES (?, ?, '总部', '总部', 1)", unit, root);
            Sql("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID) VALUES (?, ?, '一部', '总部_一部', 1)", Guid.NewGuid(), root + ".01");
            Sql("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID) VALUES (?, ?, '一组', '总部_一部_一组', 1)", Guid.NewGuid(), root + ".01.01");
            Sql("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID) VALUES (?, ?, '外部', '外部', 1)", Guid.NewGuid(), root + "X");
            Sql("INSERT INTO ORG_Position (ID, Name, UnitID) VALUES (?, '主管', ?)", position, unit);
            Sql("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", employee, position);

            DataTable tree = Objective.GetUnitListByEmid(employee.ToString());
            Assert.Equal(3, tree.Rows.Count);
            Assert.Equal(unit, (Guid)Assert.Single(tree.Select("IsUpUnit=1"))["ID"]);
            Assert.Equal(2, tree.Select("ACode like '" + root + ".%'").Length);
            var page = Page<HrWebUIV92.Appraisal.ObjectiveSearchList>("");
            try
            {
                KDTreeNode rootNode = new KDTreeNode();
                page.GetType().GetMethod("InitUnitObjectiveSubTree", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { rootNode, tree, root });
                KDTreeNode department = Assert.Single(rootNode.Nodes.Cast<KDTreeNode>());
                Assert.Equal("一部", department.Text);
                Assert.Equal("一组", Assert.Single(department.Nodes.Cast<KDTreeNode>()).Text);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
