using System;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class MyPlanAndFormTests
    {
        public MyPlanAndFormTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // As createcriticalincident.aspx records an incident, CheckEmpCriticalIncident.aspx checks it,
        // UpdateCriticalIncident.aspx edits it and ReadEmpCriticalIncident.aspx lists it: with the
        // check parameter on, only checked incidents are listed.
        [Fact]
        public void A_critical_incident_is_recorded_checked_and_listed()
        {
            Employee employee = new Employee { ID = Guid.NewGuid() };
            DateTime from = new DateTime(2031, 1, 1), to = new DateTime(2031, 12, 31);
            CriticalIncident incident = new CriticalIncident(employee, "按期交付", new DateTime(2031, 4, 2), DateTime.Today,
                Guid.NewGuid(), "经理", "正面", "5");
            incident.Save();

            Assert.Single(CriticalIncidentCollection.GetCriticalIncidentTable(employee.ID, from, to, false).Rows);
            Assert.Empty(CriticalIncidentCollection.GetCriticalIncidentTable(employee.ID, from, to, true).Rows);

            CriticalIncident.Check(Guid.NewGuid(), DateTime.Now, 1, incident.ID + ",");
            DataTable listed = CriticalIncidentCollection.GetCriticalIncidentTable(employee.ID, from, to, true);
            Assert.Equal(incident.ID, (Guid)listed.Rows[0]["CriticalIncidentID"]);

            new CriticalIncident(incident.ID).Update("提前交付", "正面", "8");
            CriticalIncident read = new CriticalIncident(incident.ID);
            Assert.Equal("提前交付", read.Content);
            Assert.Equal("8", read.Score);

            read.Delete();
            Assert.Empty(CriticalIncidentCollection.GetCriticalIncidentTable(employee.ID, from, to, false).Rows);
        }

        // As the form scheme pages (PeriodSummaryPrament.aspx, ObjectiveViewConfirmPrament.aspx) read
        // and ClientGetData.aspx saves a scheme's summary structures: one per type, a new scheme's
        // is empty until saved.
        [Fact]
        public void A_form_scheme_keeps_one_summary_structure_per_type()
        {
            APConfigureItemScheme scheme = new APConfigureItemScheme();
            scheme.ID = Guid.NewGuid();
            scheme.Name = "评估表 " + scheme.ID.ToString("N").Substring(0, 6);
            scheme.Save();

            APConfigurePeriodSummary summary = APConfigurePeriodSummary.GetConfigurePeriodSummary(scheme.ID, ConfigInfoType.PeriodSummary);
            Assert.Equal("", summary.PeriodSummaryStruct);
            summary.PeriodSummaryStruct = "<Summary><Row>工作总结</Row></Summary>";
            summary.Save();
            APConfigurePeriodSummary confirm = APConfigurePeriodSummary.GetConfigurePeriodSummary(scheme.ID, 1);
            confirm.PeriodSummaryStruct = "<Confirm><IsUseConfirm>true</IsUseConfirm></Confirm>";
            confirm.Save();

            Assert.Equal("<Summary><Row>工作总结</Row></Summary>", APConfigurePeriodSummary.GetConfigurePeriodSummary(scheme.ID, 0).PeriodSummaryStruct);
            APConfigurePeriodSummary again = APConfigurePeriodSummary.GetConfigurePeriodSummary(scheme.ID, (int)ConfigInfoType.ObjConfirm);
            Assert.Equal(confirm.ID, again.ID);
            again.PeriodSummaryStruct = "<Confirm><IsUseConfirm>false</IsUseConfirm></Confirm>";
            again.Save();
            Assert.Contains("false", APConfigurePeriodSummary.GetConfigurePeriodSummary(scheme.ID, 1).PeriodSummaryStruct);
        }

        // MyPlanView.aspx selects the plan interval set for the employee (upper-case, as the drop
        // down compares it) and falls back to the weekly interval when none is set.
        [Fact]
        public void An_employees_plan_interval_is_his_default()
        {
            Guid employee = Guid.NewGuid();
            Assert.Equal("", MyPlanPeriod.GetDefultPeriodId(employee));
            Guid month = new Guid("BCDB85DC-B784-409B-998B-FBA8B506F9C4");
            ProcessManageExecutor.Insert(employee, 2, month, Guid.Empty, DateTime.Today, Guid.Empty, Guid.Empty);
            Assert.Equal("BCDB85DC-B784-409B-998B-FBA8B506F9C4", MyPlanPeriod.GetDefultPeriodId(employee));
        }

        // As PlanOfWeek.aspx writes an executor's plan for the week of a day and reads it back on any
        // day of that week (Monday to Sunday); a week that is over only takes the superior's mark.
        [Fact]
        public void A_week_plan_is_written_and_read_back_in_its_week()
        {
            Guid executor = Guid.NewGuid();
            WeekPlan plan = new WeekPlan(executor, new DateTime(2031, 3, 12));   // a Wednesday
            plan.PlanSelfContent = "完成需求评审";
            plan.SelfRemark = "已完成";
            plan.Mark = 90;
            plan.Save();

            WeekPlan sunday = new WeekPlan(executor, new DateTime(2031, 3, 16));
            Assert.Equal(plan.PlanID, sunday.PlanID);
            Assert.Equal("完成需求评审", sunday.PlanSelfContent);
            Assert.Equal(90m, sunday.Mark);
            Assert.NotEqual(plan.PlanID, new WeekPlan(executor, new DateTime(2031, 3, 17)).PlanID);
            Assert.False(sunday.PlanIsFinished());
            Assert.True(new WeekPlan(executor, new DateTime(2020, 3, 12)).PlanIsFinished());
        }

        // PlanOfWeek.aspx marks a plan on the scale of the scheme the executor is in on that day, and
        // MyPlanInterval.aspx offers the plan intervals of all his schemes.
        [Fact]
        public void An_employees_schemes_are_those_he_is_a_performer_of()
        {
            DataTable table = Kingdee.ERP.HRMS.DataAccess.AppraisalDB.SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row["ID"] = id;
            row["Name"] = "周计划方案 " + id.ToString("N").Substring(0, 6);
            row["ValidFrom"] = new DateTime(2032, 1, 1);
            row["ValidTo"] = new DateTime(2032, 12, 31);
            row["SolutionScoreMax"] = 10m;
            table.Rows.Add(row);
            Kingdee.ERP.HRMS.DataAccess.AppraisalDB.SolutionDB.Instance.Save(table);
            Employee employee = new Employee { ID = Guid.NewGuid() };
            Solution.GetSolution(id).AddPerformer(employee);

            Assert.Equal(id, ((Solution)SolutionPerformer.GetSolutions(employee.ID)[0]).Id);
            Assert.Equal(10m, Solution.GetSolution(employee, new DateTime(2032, 5, 1)).SolutionMaxScore);
            Assert.Null(Solution.GetSolution(employee, new DateTime(2033, 5, 1)));
        }
    }
}
