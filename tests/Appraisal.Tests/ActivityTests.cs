using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    /// <summary>
    /// The scheme's approval process, the form items of its nodes, and the scoring steps as the appraisal form reads them.
    /// </summary>
    [Collection("Database")]
    public class ActivityTests
    {
        private static readonly Guid SelfNode = Guid.NewGuid();
        private static readonly Guid ManagerNode = Guid.NewGuid();

        public ActivityTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid NewRow(EntityDB db, params object[] columnsAndValues)
        {
            DataTable table = db.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row[db.PrimaryKey] = id;
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
            }
            table.Rows.Add(row);
            db.Save(table);
            return id;
        }

        // A process the designer saved: start, self appraisal, the manager, end.
        private static Guid NewProcess()
        {
            Guid id = Guid.NewGuid();
            string xml = "<Package Id='pkg' Name='绩效考核'><WorkflowProcesses><WorkflowProcess Id='" + id + "' Name='绩效考核流程'><Activities>" +
                "<Activity Id='a-start' Name='开始' Type='start'/>" +
                "<Activity Id='" + SelfNode.ToString().ToUpper() + "' Name='自评' Type='manpower'/>" +
                "<Activity Id='" + ManagerNode + "' Name='上级评' Type='manpower'/>" +
                "<Activity Id='a-end' Name='结束' Type='end'/></Activities>" +
                "<Transitions><Transition Id='t1' From='a-start' To='" + SelfNode.ToString().ToUpper() + "'/>" +
                "<Transition Id='t2' From='" + SelfNode.ToString().ToUpper() + "' To='" + ManagerNode + "'/>" +
                "<Transition Id='t3' From='" + ManagerNode + "' To='a-end'/></Transitions></WorkflowProcess></WorkflowProcesses></Package>";
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FName, FProcessXml) VALUES (?, ?, ?)",
                DbUtils.MakeVarCharInParam("FProcessID", id.ToString(), 36),
                DbUtils.MakeNVarCharInParam("FName", "绩效考核流程", 100),
                DbUtils.MakeTextInParam("FProcessXml", xml));
            return id;
        }

        [Fact]
        public void The_scheme_process_is_set_and_dropped()
        {
            Solution solution = Solution.GetSolution(NewRow(SolutionDB.Instance, "Name", "方案"));
            Assert.Null(solution.Process);
            Guid processId = NewProcess();
            solution.SetProcess(processId);
            Assert.Equal(processId, solution.ProcessID);
            Assert.Equal(processId.ToString(), solution.Process.ProcessID);
            Assert.Equal("绩效考核流程", solution.Process.Name);
            // SolutionProcessDrop: the process in use on the scheme is removed from it.
            Solution.DeleteSolutionProcess(solution.Id);
            Assert.Equal(Guid.Empty, solution.ProcessID);
            Assert.Null(solution.Process);
        }

        [Fact]
        public void Node_items_show_their_defaults_until_a_setting_is_saved()
        {
            Guid solutionId = NewRow(SolutionDB.Instance, "Name", "方案");
            Guid processId = NewProcess();
            Solution.GetSolution(solutionId).SetProcess(processId);

            // APObjectiveProcActivitySet lists the manual nodes, three items each.
            DataTable items = new ProcessActivitySet().GetFinalActivitySet(solutionId);
            Assert.Equal(6, items.Rows.Count);
            DataRow managerPoint = items.Select("FActivityID = '" + ManagerNode + "' AND FKey = 'point'")[0];
            Assert.Equal(Guid.Empty, managerPoint["FID"]);
            Assert.Equal(1, managerPoint["FIsShow"]);
            Assert.Equal("上级评评分", managerPoint["FCustomName"]);
            Assert.Equal(SelfNode.ToString(), items.Rows[0]["FActivityID"]);

            // The page saves the changed row as a new setting, then changes it again.
            ProcessActivitySet set = new ProcessActivitySet();
            set.ID = Guid.NewGuid();
            set.ActivityID = new Guid(managerPoint["FActivityID"].ToString());
            set.ProcessId = processId;
            set.SolutionId = solutionId;
            set.Sequence = 5;
            set.Key = "point";
            set.CustomName = "经理打分";
            set.IsShow = 0;
            set.Remark = "";
            set.Save();
            ProcessActivitySet again = new ProcessActivitySet(set.ID);
            again.CustomName = "经理评分";
            again.Save();

            items = new ProcessActivitySet().GetFinalActivitySet(solutionId);
            Assert.Equal(6, items.Rows.Count);
            managerPoint = items.Select("FActivityID = '" + ManagerNode + "' AND FKey = 'point'")[0];
            Assert.Equal(set.ID, managerPoint["FID"]);
            Assert.Equal("经理评分", managerPoint["FCustomName"]);
            Assert.Equal(0, managerPoint["FIsShow"]);
            Assert.Equal(5, managerPoint["FSequence"]);
        }

        [Fact]
        public void A_viewer_assigned_to_a_step_is_its_participant()
        {
            Guid solutionId = NewRow(SolutionDB.Instance, "Name", "方案");
            Guid periodId = NewRow(PeriodDB.Instance, "SolutionID", solutionId);
            Guid procInstId = NewRow(ObjectiveProcInstsDB.Instance, "EmpID", Guid.NewGuid(), "PeriodID", periodId);
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(procInstId);
            Guid actor = Guid.NewGuid();
            Guid viewer = Guid.NewGuid();
            Guid node = Guid.NewGuid();
            ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInstId, node, actor);
            // The step is assigned to the viewer and another manager.
            foreach (Guid resource in new Guid[] { Guid.NewGuid(), viewer })
            {
                DbUtils.RunCommand("INSERT INTO T_WF_RunAssignment (FID, FNodeInstID, FResourceId) VALUES (?, ?, ?)",
                    DbUtils.MakeVarCharInParam("FID", Guid.NewGuid().ToString(), 36),
                    DbUtils.MakeVarCharInParam("FNodeInstID", node.ToString(), 36),
                    DbUtils.MakeVarCharInParam("FResourceId", resource.ToString(), 36));
            }

            Assert.Equal(viewer, ((ObjectiveActivityInsts)Assert.Single(ObjectiveActivityInsts.GetObjectiveActivityList(procInsts, viewer))).ActivityParticipantEmId);
            Assert.Equal(actor, ((ObjectiveActivityInsts)Assert.Single(ObjectiveActivityInsts.GetObjectiveActivityList(procInsts, Guid.NewGuid()))).ActivityParticipantEmId);

            // Submitting records the submitter; sending the form back reopens the step.
            Guid submitter = Guid.NewGuid();
            step.ActorId = submitter;
            step.Status = ObjectiveActivityType.Reject;
            ObjectiveActivityInsts.UpdateRemarkInfo(procInstId, node, "好", "再改改");
            step = ObjectiveActivityInsts.GetObjectiveActivityInsts(procInstId, node);
            Assert.Equal(submitter, step.ActorId);
            Assert.Equal(ObjectiveActivityType.Reject, step.Status);
            Assert.Equal("好", step.Comment);
        }

        [Fact]
        public void A_batch_task_lists_the_performers_of_its_message_in_the_group()
        {
            Guid solutionId = NewRow(SolutionDB.Instance, "Name", "方案");
            Guid periodId = NewRow(PeriodDB.Instance, "SolutionID", solutionId);
            Guid groupId = NewRow(PeriodKPICategoryGroupDB.Instance, "PeriodId", periodId, "Name", "默认评价分组");
            Guid manager = Guid.NewGuid();
            Guid node = Guid.NewGuid();
            Guid message = Guid.NewGuid();
            Guid[] performers = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            for (int i = 0; i < performers.Length; i++)
            {
                Guid procInstId = NewRow(ObjectiveProcInstsDB.Instance, "EmpID", performers[i], "PeriodID", periodId, "Status", 4);
                Guid activityInst = Guid.NewGuid();
                ObjectiveActivityInsts.CreateActivityInsts(procInstId, activityInst, manager);
                // The third performer is outside the group; the second one came with another message.
                if (i < 2)
                    NewRow(GroupPerformerDB.Instance, "FGroupID", groupId, "FPerformerID", performers[i]);
                NewRow(ObjectiveActivityInstsActorDB.Instance, "FProcInstID", procInstId, "FActorID", manager, "FNodeDefineID", node,
                    "FMessageID", i == 1 ? Guid.NewGuid() : message, "FActivityInstID", activityInst);
            }

            DataTable list = ObjectiveProcInsts.GetBatchEmployeeListOfAppraiser(node, manager, periodId, message, 0, groupId);
            DataRow row = Assert.Single(list.Rows.Cast<DataRow>());
            Assert.Equal(performers[0], row["ID"]);
            // BatchAppraiseIFrame marks each listed appraisal as being done.
            ObjectiveProcInsts.SetStatus(ObjectiveProcInstsType.Objective, (Guid)row["Procinstid"]);
            Assert.Equal(ObjectiveProcInstsType.Doing, ObjectiveProcInsts.GetObjectiveProcInsts((Guid)row["Procinstid"]).Status);

            // AppraiseLevelEdit: the manager gives levels to the performers whose step he submitted.
            Assert.Equal(0, ObjectiveActivityInstsActor.GetAllSubmitPerformersAtOneNode(node, manager, ExamTypeEnum.PersonExam).Rows.Count);
            ObjectiveActivityInsts.UpdateActivityInsts((Guid)row["Procinstid"], (Guid)row["FActivityInstID"], 80, "", "", (int)ObjectiveProcInstsType.OK, true);
            Assert.Equal(performers[0], Assert.Single(ObjectiveActivityInstsActor.GetAllSubmitPerformersAtOneNode(node, manager, ExamTypeEnum.PersonExam).Rows.Cast<DataRow>())["PerformerId"]);
        }

        [Fact]
        public void A_role_scheme_replaces_the_appraisers_of_a_history_record()
        {
            Guid periodId = Guid.NewGuid();
            Guid performer = Guid.NewGuid();
            Guid scheme = Guid.NewGuid();
            // As APDObjectiveRoleSchemeAdd and ClientGetData save a scheme and its roles.
            DbUtils.RunCommand("insert into APD_Objective_RoleSchema(FID,FCode,FName,ExamType) values(?,?,?,?)",
                DbUtils.MakeGuidInParam("", scheme), DbUtils.MakeNVarCharInParam("", scheme.ToString("N").Substring(0, 8), 50),
                DbUtils.MakeNVarCharInParam("", "方案" + scheme.ToString("N"), 100), DbUtils.MakeInt32InParam("", 0));
            string[] names = { "自评", "上级" };
            decimal[] weights = { 30, 70 };
            for (int i = 0; i < 2; i++)
            {
                DbUtils.RunCommand("insert into APD_Objective_Role (FID,FRoleSchemaID,FName,FWeight,FNumber) values (?,?,?,?,?)",
                    DbUtils.MakeGuidInParam("", Guid.NewGuid()), DbUtils.MakeGuidInParam("", scheme),
                    DbUtils.MakeNVarCharInParam("", names[i], 50), DbUtils.MakeDecimalInParam("", weights[i]), DbUtils.MakeInt32InParam("", i + 1));
            }
            Assert.True(HistoryObjectiveActivity.IsExistRoleSchemeByName("", "方案" + scheme.ToString("N")));
            Assert.False(HistoryObjectiveActivity.IsExistRoleSchemeByName(scheme.ToString(), "方案" + scheme.ToString("N")));

            // An appraiser entered by hand, then the scheme is applied (ObjectiveAppraisalHistoryModify).
            NewRow(HistoryObjectiveActivityDB.Instance, "EM_ID", performer, "PeriodId", periodId, "ActivityName", "旧", "AppraiserWeight", 1m);
            Assert.False(HistoryObjectiveActivity.IsExistRoleScheme(periodId, performer));
            HistoryObjectiveActivity.UpdateObjectiveActivitiesByScheme(periodId, performer, scheme);

            Assert.True(HistoryObjectiveActivity.IsExistRoleScheme(periodId, performer));
            ArrayList activities = HistoryObjectiveActivity.GetHistoryObjectiveActivityList(performer, periodId);
            Assert.Equal(2, activities.Count);
            Assert.Equal("上级", ((HistoryObjectiveActivity)activities[1]).ActivityName);
            Assert.Equal(0.7m, ((HistoryObjectiveActivity)activities[1]).AppraiserWeight);
            ArrayList used = HistoryObjectiveActivity.GetObjectRoleScheme(periodId, performer);
            Assert.Equal(scheme, used[0]);

            // The custom history form reads the record's appraisers in order, with their weights.
            DataTable info = HistoryObjectiveActivity.GetActivitiesInfo(performer, periodId);
            Assert.Equal("自评", info.Rows[0]["ActivityName"]);
            Assert.Equal(0.7m, info.Rows[1]["ActivityWeight"]);
            // A record without appraisers gives the form one empty row.
            Assert.Equal("", Assert.Single(HistoryObjectiveActivity.GetActivitiesInfo(performer, Guid.NewGuid()).Rows.Cast<DataRow>())["ActivityName"].ToString());
        }

        // ProcessControl_Reset (the service's RestartByObjectiveProcInst): the steps and scores of the objective
        // process go, the process instance stays and is given the new workflow instance and its first step.
        [Fact]
        public void A_restarted_process_keeps_its_instance_and_starts_its_steps_anew()
        {
            Guid solutionId = NewRow(SolutionDB.Instance, "Name", "重启" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Guid periodId = NewRow(PeriodDB.Instance, "SolutionID", solutionId, "Status", 2);
            Guid procInstId = NewRow(ObjectiveProcInstsDB.Instance, "EmpID", Guid.NewGuid(), "PeriodID", periodId, "Status", 3, "Score", 86m);
            ObjectiveActivityInsts old = ObjectiveActivityInsts.CreateActivityInsts(procInstId, Guid.NewGuid(), Guid.NewGuid());
            ObjectiveDetailData.CreateObjectiveDetailData(old.Id, Guid.NewGuid(), 90m);

            ObjectiveProcInsts.DropObjectiveProcInsts(procInstId);
            ObjectiveProcInsts restarted = ObjectiveProcInsts.GetObjectiveProcInsts(procInstId);
            Guid wfProcInstId = Guid.NewGuid();
            restarted.SetProcInstsId(wfProcInstId);
            ObjectiveActivityInsts first = ObjectiveActivityInsts.CreateActivityInsts(procInstId, Guid.NewGuid(), restarted.PerformerId);

            Assert.Equal(wfProcInstId, ObjectiveProcInsts.GetObjectiveProcInsts(procInstId).WfProcInstID);
            Assert.Equal(first.Id, ((ObjectiveActivityInsts)ObjectiveProcInsts.GetObjectiveProcInsts(procInstId).ObjectiveActivityInstsCollection.Cast<ObjectiveActivityInsts>().Single()).Id);
            Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Objective_DetailData WHERE ActivityInstID = ?",
                DbUtils.MakeGuidInParam("A", old.Id)), -1));
        }
    }
}
