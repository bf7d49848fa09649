using System;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow.Client;
using WorkflowRuntime = Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    // The scoring form's script (ObjectiveAppraisalForm.aspx, 保存) as it calls the process service: the step's scores, its total and
    // the remark, which the script encodes once more, saved by AppraiseProcessService.SaveInputInfo on the step of a started process.
    [Collection("Database")]
    public class ScoringFormScriptTests
    {
        [Fact]
        public void The_forms_save_keeps_the_scores_in_objective_order_and_the_step_open()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
            KDConnectionInfo connInfo = new KDConnectionInfo { ConnectionString = cs, RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs } };
            WorkflowRuntime.DbSetting = new Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting(connInfo);

            // The appraised employee with his account, and a published process whose one step he scores.
            Guid employee = Guid.NewGuid(), user = Guid.NewGuid(), post = Guid.NewGuid(), step = Guid.NewGuid();
            string account = "s" + employee.ToString("N").Substring(0, 8), processId = Guid.NewGuid().ToString();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, '自评人', 1)",
                DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeNVarCharInParam("Code", account, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EmID", employee), DbUtils.MakeGuidInParam("PositionID", post));
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", user),
                DbUtils.MakeNVarCharInParam("Account", account, 50), DbUtils.MakeGuidInParam("FEmpID", employee));
            string xpdl = @"<Package Id='Global' Name='Global'>
  <Applications><Application Id='app-form' Name='评估表'><ExtendedAttributes>
    <ExtendedAttribute Name='Url'>Appraisal/ObjectiveAppraisalForm.aspx</ExtendedAttribute>
    <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application></Applications>
  <Participants><Participant Id='p-self' Name='本人'><ParticipantType Type='Employee'/>
    <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + employee + @"</ExtendedAttribute></ExtendedAttributes></Participant></Participants>
  <WorkflowProcesses><WorkflowProcess Id='" + processId + @"' Name='考核'>
    <ProcessHeader><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
    <Activities><Activity Id='a-start' Name='开始' Type='start'/><Activity Id='" + step + @"' Name='自评' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation><Performer>p-self</Performer></Activity>
      <Activity Id='a-end' Name='结束' Type='end'/></Activities>
    <Transitions><Transition Id='t-1' From='a-start' To='" + step + @"'/><Transition Id='t-2' From='" + step + @"' To='a-end'/></Transitions>
    <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
  </WorkflowProcess></WorkflowProcesses>
</Package>";
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FName, FProcessXml, FPublishStatus) VALUES (?, 'Global', '考核', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeTextInParam("FProcessXml", xpdl));
            new WfClientManager().Client.LoadXpdlDocument(xpdl);
            ActivityAttributeDB.Insert(new Guid(processId), step.ToString(), "AllowPoint", "true");
            ActivityAttributeDB.Insert(new Guid(processId), step.ToString(), "Weight", "10");

            // A started period with two weighted objectives.
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid solutionId = Guid.NewGuid();
            row["ID"] = solutionId;
            row["Name"] = "评分脚本 " + solutionId.ToString("N").Substring(0, 6);
            row["MaxScore"] = 100m;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            Period period = Solution.GetSolution(solutionId).CreatePeriod("2026 上半年", Guid.NewGuid(), "", new DateTime(2026, 1, 1),
                new DateTime(2026, 6, 30), new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "绩效目标评估表", "绩效目标考核", 0, 1,
                Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            foreach (var item in new[] { Tuple.Create("C01", 60m), Tuple.Create("C02", 40m) })
            {
                Objective.CreateObjective(item.Item1, period.ValidFrom, period.ValidTo, Guid.Empty, item.Item2, "目标 " + item.Item1, "",
                    employee, employee, false, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                    (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
            }
            Period.StartPeriod(period.Id);
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(employee, period.Id);

            // The signed-in employee's request, as the form's page posts it to the service (the web host's application paths set).
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext context = new HttpContext(new HttpRequest("AppraiseProcessService.asmx", "http://127.0.0.1/Appraisal/AppraiseProcessService.asmx", ""),
                new HttpResponse(new System.IO.StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("score", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["ConnectionInfo"] = connInfo;
            context.Request.ContentEncoding = System.Text.Encoding.UTF8;
            context.User = new GenericPrincipal(new GenericIdentity(account), null);
            HttpContext.Current = context;
            try
            {
                HrWebUIV92.Appraisal.AppraiseProcessService service = new HrWebUIV92.Appraisal.AppraiseProcessService();
                // The process started and its first step written, as CreateProcessInstance and the restart do.
                string activityInstId = service.CreateProcessInstance(processId, procInsts.Id.ToString());
                ObjectiveActivityInsts self = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, new Guid(activityInstId), employee);
                foreach (Objective objective in procInsts.ObjectiveCollection)
                {
                    ObjectiveDetailData.CreateObjectiveDetailData(self.Id, objective.Id);
                }

                Assert.Equal("true", service.SaveInputInfo(procInsts.Id.ToString(), activityInstId, "86.00", 0, "90,80",
                    Uri.EscapeDataString("到岗率 92%"), 2, "", "", false, "", "", "", ""));

                ObjectiveActivityInsts saved = (ObjectiveActivityInsts)procInsts.ObjectiveActivityInstsCollection[0];
                Assert.Equal(ObjectiveActivityType.Running, saved.Status);
                Assert.Equal("到岗率 92%", saved.Comment);
                Assert.Equal(new[] { 90m, 80m }, procInsts.ObjectiveCollection.Cast<Objective>()
                    .Select(o => Convert.ToDecimal(saved.DetailData.Select("ObjectiveID='" + o.Id + "'")[0]["Point"])).ToArray());
                Assert.Equal(86m, ObjectiveProcInsts.CalculateTotalScore(procInsts));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
