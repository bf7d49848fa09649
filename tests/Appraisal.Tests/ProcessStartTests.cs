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
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    // 考核过程管理's process list (ProcessControl_ObjectiveList): a process without a workflow instance is started by the row's 启动
    // script through the process service's CreateProcessInstance with the solution's process; its 重新启动 (ProcessControl_Reset, the
    // service's RestartByObjectiveProcInst) then gives the employee his first scoring step and the to-do that opens the scoring form.
    [Collection("Database")]
    public class ProcessStartTests
    {
        [Fact]
        public void A_process_started_from_the_list_and_restarted_sends_the_employee_his_scoring_form()
        {
            ScoringProcess scoring = ScoringProcess.Create();
            try
            {
                ObjectiveProcInsts row = ObjectiveProcInsts.GetObjectiveProcInstsList(scoring.Period.Id).Cast<ObjectiveProcInsts>().Single();
                Assert.Equal(Guid.Empty, row.WfProcInstID);
                scoring.Service.CreateProcessInstance(row.Period.Solution.ProcessID.ToString(), row.Id.ToString());
                // ProcessControl_Reset restarts only a process whose workflow instance the engine has.
                Assert.NotNull(new WfClientManager().Client.GetProcessInstance(ObjectiveProcInsts.GetObjectiveProcInsts(row.Id).WfProcInstID.ToString()));

                scoring.Service.RestartByObjectiveProcInst(row.Id.ToString());
                Assert.Equal(scoring.Employee, ((ObjectiveActivityInsts)Assert.Single(row.ObjectiveActivityInstsCollection)).ActorId);
                DataRow task = Assert.Single(Message.GetTask(scoring.User, 0).Rows.Cast<DataRow>());
                Assert.StartsWith("../Appraisal/ObjectiveAppraisalForm.aspx?PeriodId=" + scoring.Period.Id + "&EmployeeId=" + scoring.Employee, (string)task["UrlPath"]);
            }
            finally { HttpContext.Current = null; }
        }
    }

    // The appraised employee with his account and post, a published process whose one step he scores (the solution's process), and a
    // started period with two weighted objectives; the signed-in employee's request to the process service (HttpContext.Current, which
    // the caller clears).
    internal class ScoringProcess
    {
        public Guid Employee, User;
        public string ProcessId;
        public Period Period;
        public HrWebUIV92.Appraisal.AppraiseProcessService Service;

        public static ScoringProcess Create()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
            KDConnectionInfo connInfo = new KDConnectionInfo { ConnectionString = cs, RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs } };
            WorkflowRuntime.DbSetting = new Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting(connInfo);

            ScoringProcess s = new ScoringProcess { Employee = Guid.NewGuid(), User = Guid.NewGuid(), ProcessId = Guid.NewGuid().ToString() };
            Guid post = Guid.NewGuid(), step = Guid.NewGuid();
            string account = "s" + s.Employee.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, '自评人', 1)",
                DbUtils.MakeGuidInParam("EM_ID", s.Employee), DbUtils.MakeNVarCharInParam("Code", account, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EmID", s.Employee), DbUtils.MakeGuidInParam("PositionID", post));
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", s.User),
                DbUtils.MakeNVarCharInParam("Account", account, 50), DbUtils.MakeGuidInParam("FEmpID", s.Employee));
            string xpdl = @"<Package Id='Global' Name='Global'>
  <Applications><Application Id='app-form' Name='评估表'><ExtendedAttributes>
    <ExtendedAttribute Name='Url'>Appraisal/ObjectiveAppraisalForm.aspx</ExtendedAttribute>
    <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application></Applications>
  <Participants><Participant Id='p-self' Name='本人'><ParticipantType Type='Employee'/>
    <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + s.Employee + @"</ExtendedAttribute></ExtendedAttributes></Participant></Participants>
  <WorkflowProcesses><WorkflowProcess Id='" + s.ProcessId + @"' Name='考核'>
    <ProcessHeader><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
    <Activities><Activity Id='a-start' Name='开始' Type='start'/><Activity Id='" + step + @"' Name='自评' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation><Performer>p-self</Performer></Activity>
      <Activity Id='a-end' Name='结束' Type='end'/></Activities>
    <Transitions><Transition Id='t-1' From='a-start' To='" + step + @"'/><Transition Id='t-2' From='" + step + @"' To='a-end'/></Transitions>
    <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
  </WorkflowProcess></WorkflowProcesses>
</Package>";
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FName, FProcessXml, FPublishStatus) VALUES (?, 'Global', '考核', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", s.ProcessId, 36), DbUtils.MakeTextInParam("FProcessXml", xpdl));
            new WfClientManager().Client.LoadXpdlDocument(xpdl);
            ActivityAttributeDB.Insert(new Guid(s.ProcessId), step.ToString(), "AllowPoint", "true");
            ActivityAttributeDB.Insert(new Guid(s.ProcessId), step.ToString(), "Weight", "10");

            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid solutionId = Guid.NewGuid();
            row["ID"] = solutionId;
            row["Name"] = "评分脚本 " + solutionId.ToString("N").Substring(0, 6);
            row["MaxScore"] = 100m;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            Solution solution = Solution.GetSolution(solutionId);
            solution.SetProcess(new Guid(s.ProcessId));
            s.Period = solution.CreatePeriod("2026 上半年", Guid.NewGuid(), "", new DateTime(2026, 1, 1),
                new DateTime(2026, 6, 30), new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "绩效目标评估表", "绩效目标考核", 0, 1,
                Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            foreach (var item in new[] { Tuple.Create("C01", 60m), Tuple.Create("C02", 40m) })
            {
                Objective.CreateObjective(item.Item1, s.Period.ValidFrom, s.Period.ValidTo, Guid.Empty, item.Item2, "目标 " + item.Item1, "",
                    s.Employee, s.Employee, false, s.Period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                    (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
            }
            Period.StartPeriod(s.Period.Id);

            // The signed-in employee's request, as the pages post it to the service (the web host's application paths set).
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
            s.Service = new HrWebUIV92.Appraisal.AppraiseProcessService();
            return s;
        }
    }
}
