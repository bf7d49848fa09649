using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace MyPlan.Tests
{
    [Collection("Database")]
    public class MyPlanTests
    {
        public MyPlanTests()
        {
            // scripts/test.sh starts the database (scripts/db.sh) and sets HR_DB_CONNECTION;
            // DbUtils reads it from the thread's "ConnectionString" slot.
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // A Monday of its own for each test run, so that periods of earlier runs are not in the way.
        private static readonly DateTime Monday = new DateTime(2100, 1, 4).AddDays(7 * new Random().Next(0, 100000));

        // As MyPlanPeriodModify.aspx saves a new period.
        private static MyPlanPeriod NewPeriod(DateTime start, DateTime end)
        {
            DataTable intervals = MyPlanPeriod.GetAllInterval();
            MyPlanPeriod period = new MyPlanPeriod();
            period.FID = Guid.NewGuid();
            period.FPlanName = "期间 " + period.FID.ToString("N").Substring(0, 6);
            period.FStartTime = start;
            period.FEndTime = end;
            period.FState = 1;
            period.FWeekPlanInterval = DbUtils.GetGuidValue(intervals.Rows[0]["FID"]);
            period.Code = period.FPlanName;
            period.IsWritePlan = 1;
            period.Save();
            return period;
        }

        // MyPlanManage: the executor writes his plan for a period, the superior scores it (then it may not
        // be deleted), SendEmailList finds it by a date and the one before it; MyPlan_MarkView deletes a record.
        // SetSenddown.aspx stores no issuer for an underling whose issuer is the default one (a
        // superior); createcriticalincident.aspx and MyPlanManage.aspx then let that superior issue.
        [Fact]
        public void A_superior_issues_by_default_until_another_issuer_is_set()
        {
            Guid boss = Guid.NewGuid(), employee = Guid.NewGuid(), other = Guid.NewGuid();
            Guid bossPosition = Guid.NewGuid(), position = Guid.NewGuid();
            foreach (Guid id in new[] { boss, employee, other })
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '员工', 1)", DbUtils.MakeGuidInParam("EM_ID", id));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name) VALUES (?, '经理')", DbUtils.MakeGuidInParam("ID", bossPosition));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, ParentID) VALUES (?, '专员', ?)", DbUtils.MakeGuidInParam("ID", position), DbUtils.MakeGuidInParam("ParentID", bossPosition));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EmID", boss), DbUtils.MakeGuidInParam("PositionID", bossPosition));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EmID", employee), DbUtils.MakeGuidInParam("PositionID", position));

            Assert.True(ProcessManageExecutor.CanIssure(employee, boss));
            Assert.False(ProcessManageExecutor.CanIssure(employee, other));
            Assert.False(ProcessManageExecutor.CanIssure(boss, employee));

            ProcessManageExecutor.Insert(employee, 0, Guid.Empty, Guid.Empty, DateTime.MinValue, other, bossPosition);
            Assert.True(ProcessManageExecutor.CanIssure(employee, other));
            Assert.False(ProcessManageExecutor.CanIssure(employee, boss));
        }

        [Fact]
        public void A_plan_record_is_written_scored_found_and_deleted()
        {
            Employee executor = new Employee { ID = Guid.NewGuid() };
            MyPlanPeriod first = NewPeriod(Monday, Monday.AddDays(6));
            MyPlanPeriod second = NewPeriod(Monday.AddDays(7), Monday.AddDays(13));
            ProcessManager manager = new ProcessManager();
            manager.Initial(executor, null);

            ProcessRecord old = manager.CreateRecord(first.FStartTime, first.FEndTime, first.FID);
            old.TaskContent = "上周计划";
            Assert.True(old.Update());
            ProcessRecord record = manager.CreateRecord(second.FStartTime, second.FEndTime, second.FID);
            record.Report = "完成";
            record.Update();
            Assert.False(record.IsClosed());
            record.Mark = 85;
            record.Update();

            ProcessRecord found = manager.FindRecord(record.RecordID);
            Assert.Equal(record.RecordID, found.RecordID);
            Assert.Equal("完成", found.Report);
            Assert.True(found.IsClosed());
            Assert.Equal("100", found.MarkType);
            Assert.Equal(record.RecordID, manager.FindRecord(Monday.AddDays(10)).RecordID);
            Assert.Equal("上周计划", manager.GetClosestForwardRecord(Monday.AddDays(7)).TaskContent);

            ProcessManager.DeleteRecord(record.RecordID);
            Assert.Null(manager.FindRecord(record.RecordID));
        }

        // CreateEvateProcessWizard_confirm stores a node table for the new process; the appraisal form reads
        // each node's settings back and compares AllowPoint with "true".
        [Fact]
        public void Process_node_settings_are_read_back_as_the_forms_compare_them()
        {
            DataTable nodes = new DataTable();
            nodes.Columns.Add("activityId", typeof(string));
            nodes.Columns.Add("Weight", typeof(decimal));
            nodes.Columns.Add("AllowPoint", typeof(bool));
            Guid first = Guid.NewGuid();
            Guid second = Guid.NewGuid();
            nodes.Rows.Add(first.ToString().ToUpper(), 0.6m, true);
            nodes.Rows.Add(second.ToString(), 0.4m, false);

            ActivityAttributes.SetActivityAttribute(nodes, Guid.NewGuid());

            Assert.Equal("true", ActivityAttributes.GetActivityAttributeValue(first, "AllowPoint"));
            Assert.Equal("false", ActivityAttributes.GetActivityAttributeValue(second, "AllowPoint"));
            Assert.Equal(0.4m, decimal.Parse(ActivityAttributes.GetActivityAttributeValue(second, "Weight")));
            Assert.Equal("", ActivityAttributes.GetActivityAttributeValue(second, "SetLevelMan"));
        }

        // The wizard links a new process to the solution (solution level) or registers it for positions;
        // SolutionProcessAddPosition gives it to a position; SolutionModify lists each process once.
        [Fact]
        public void Solution_processes_are_listed_once_with_their_level()
        {
            DataTable table = Kingdee.ERP.HRMS.DataAccess.AppraisalDB.SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid solutionId = Guid.NewGuid();
            row["ID"] = solutionId;
            row["Name"] = "方案 " + solutionId.ToString("N").Substring(0, 6);
            table.Rows.Add(row);
            Kingdee.ERP.HRMS.DataAccess.AppraisalDB.SolutionDB.Instance.Save(table);
            Solution solution = Solution.GetSolution(solutionId);
            Guid main = Guid.NewGuid();
            Guid positionProcess = Guid.NewGuid();

            solution.SetProcess(main);
            SolutionProcess.SetTempPositionProcess(solutionId, positionProcess);
            SolutionProcess.SetTempPositionProcess(solutionId, positionProcess);
            solution.SetProcess(Guid.NewGuid(), positionProcess);

            var list = SolutionProcess.GetProcessList(solutionId);
            Assert.Equal(2, list.Count);
            Assert.Equal(main, ((SolutionProcess)list[0]).Id);
            Assert.Equal(1, ((SolutionProcess)list[0]).ProcessType);
            Assert.Equal(2, ((SolutionProcess)list[1]).ProcessType);
        }

        // A period that a plan record refers to cannot be deleted (MyPlanPeriodDrop): IsReference names it
        // and the page skips DelDataByIds; an unused period is deleted.
        [Fact]
        public void A_referenced_period_is_named_and_an_unused_one_deleted()
        {
            MyPlanPeriod used = NewPeriod(Monday.AddDays(28), Monday.AddDays(34));
            MyPlanPeriod unused = NewPeriod(Monday.AddDays(35), Monday.AddDays(41));
            DataTable record = Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.EmptyTable;
            DataRow row = record.NewRow();
            row["RecordID"] = Guid.NewGuid();
            row["ExecutorID"] = Guid.NewGuid();
            row["MyPeriodID"] = used.FID;
            row["StartTime"] = used.FStartTime;
            row["StopTime"] = used.FEndTime;
            row["DeletedFlag"] = 0;
            record.Rows.Add(row);
            Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.Save(record);

            Assert.Equal(used.FPlanName, MyPlanPeriod.IsReference(used.FID.ToString()));
            Assert.Equal("", MyPlanPeriod.IsReference(unused.FID.ToString()));

            MyPlanPeriod.DelDataByIds(unused.FID.ToString(), "2");
            Assert.Equal(0, MyPlanPeriod.FindPeriodRecord(unused.FID).FState);
            MyPlanPeriod.DelDataByIds(unused.FID.ToString(), "1");
            Assert.Null(MyPlanPeriod.FindPeriodRecord(unused.FID));
        }

        // MyPlan_MarkView hands the reporter "select top 100 percent …" queries over HM_EM_ProcessManage and
        // reads the executors and the first start and last stop date back.
        [Fact]
        public void The_mark_view_queries_give_executors_and_time_range()
        {
            Guid executor = Guid.NewGuid();
            DataTable table = Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.EmptyTable;
            foreach (int day in new[] { 1, 8 })
            {
                DataRow row = table.NewRow();
                row["RecordID"] = Guid.NewGuid();
                row["ExecutorID"] = executor;
                row["StartTime"] = new DateTime(2032, 1, day);
                row["StopTime"] = new DateTime(2032, 1, day + 6);
                row["DeletedFlag"] = 0;
                table.Rows.Add(row);
            }
            Kingdee.ERP.HRMS.DataAccess.AppraisalDB.ProcessRecordDB.Instance.Save(table);
            string from = " From HM_EM_ProcessManage Where HM_EM_ProcessManage.DeletedFlag=0 AND HM_EM_ProcessManage.ExecutorID in ('"
                + executor + "') and StopTime>='2032-01-01' and StartTime<='2032-01-31'";

            DataTable executors = ProcessManageReporter.GetExecutorNum("Select top 100 percent HM_EM_ProcessManage.ExecutorID " + from);
            DataTable times = ProcessManageReporter.GetTimeOrder("Select top 100 percent HM_EM_ProcessManage.StartTime " + from);

            Assert.Single(executors.Rows);
            Assert.Equal(executor.ToString(), executors.Rows[0]["ExecutorID"].ToString());
            Assert.Equal(new DateTime(2032, 1, 1), (DateTime)times.Rows[0]["StartTime"]);
            Assert.Equal(new DateTime(2032, 1, 14), (DateTime)times.Rows[times.Rows.Count - 1]["StopTime"]);
        }

        // PlanOfWeek's 评分查看 opens MarkView with the week's date: the page lists the executor's week plans from the
        // month before to the Sunday on or before that date (SundayOfWeek), with the superior's marks and their average.
        [Fact]
        public void The_mark_view_lists_the_week_plans_of_its_range()
        {
            Guid executor = Guid.NewGuid();
            foreach (DateTime day in new[] { new DateTime(2031, 3, 12), new DateTime(2031, 3, 19) })
            {
                WeekPlan plan = new WeekPlan(executor, day);
                plan.Mark = day.Day == 12 ? 88m : 75m;
                plan.Save();
            }

            Assert.Equal("88,75 81.50", MarkViewList(executor, "2031/02/24", "2031/03/24"));
            Assert.Equal(" 0.00", MarkViewList(executor, "2031/02/10", "2031/03/10"));
        }

        // Opened from PlanOfWeek on a week outside any period, MarkView's period list holds a blank row: choosing it keeps
        // the dates and lists the weeks of that range.
        [Fact]
        public void The_mark_view_keeps_its_range_when_the_blank_period_is_chosen()
        {
            Guid executor = Guid.NewGuid();
            WeekPlan plan = new WeekPlan(executor, new DateTime(2031, 5, 14));
            plan.Mark = 70m;
            plan.Save();

            Assert.Equal("70 70.00", MarkViewList(executor, "2031/04/28", "2031/05/26", true));
        }

        // MarkView's 查询 (DemocracyTable_Query's condition, kept as that page keeps it) for a mark no week has lists no week.
        [Fact]
        public void The_mark_view_query_that_finds_no_week_lists_none()
        {
            Guid executor = Guid.NewGuid();
            WeekPlan plan = new WeekPlan(executor, new DateTime(2031, 7, 16));
            plan.Mark = 60m;
            plan.Save();

            Assert.Equal(" 60.00", MarkViewList(executor, "2031/06/30", "2031/07/28", query: "(Mark >= *90*)"));
        }

        // MarkView's grid source (dgItemList_DataSource) and average (dgItemList_DataBind) for ExecutorID and its dates
        // hdDate, hdDate1, signed in as employee.
        private static string MarkViewList(Guid executor, string from, string to, bool blankPeriodChosen = false, string query = null)
        {
            // The application's paths, which the web host sets and the page's web settings read.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("MarkView.aspx", "http://127.0.0.1/MyPlan/MarkView.aspx", "ExecutorID=" + executor),
                new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.Session["DemocracyTable_Query"] = query;
            try
            {
                HrWebUIV92.MyPlan.MarkView page = new HrWebUIV92.MyPlan.MarkView();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                DropDownList employees = new DropDownList();
                employees.Items.Add(executor.ToString());
                object[] controls = { "drpEmp", employees, "Condition", new HtmlInputHidden { Value = query ?? "" }, "hdDate", new HtmlInputHidden { Value = from },
                    "hdDate1", new HtmlInputHidden { Value = to }, "lbAverage_mark", new Label() };
                for (int i = 0; i < controls.Length; i += 2)
                    page.GetType().GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
                page.GetType().GetField("m_flag_Query", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, query == null ? 0 : 1);
                if (blankPeriodChosen)
                {
                    DropDownList periods = new DropDownList();
                    periods.Items.Add("");
                    Kingdee.Web.UI.WebControls.KDGrid grid = new Kingdee.Web.UI.WebControls.KDGrid { DataSource = new ArrayList() };
                    page.Controls.Add(grid);
                    page.GetType().GetField("drpPeriod", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, periods);
                    page.GetType().GetField("dgItemList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, grid);
                    page.GetType().GetMethod("drpPeriod_SelectedIndexChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { periods, EventArgs.Empty });
                }
                ICollection list = (ICollection)page.GetType().GetMethod("dgItemList_DataSource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                page.GetType().GetMethod("dgItemList_DataBind", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                return string.Join(",", list.Cast<WeekPlan>().Select(p => p.Mark.ToString("0"))) + " " + ((Label)controls[9]).Text;
            }
            finally { HttpContext.Current = null; }
        }

        // PlanOfWeek.aspx leaves a finished week's mark box open; the plan's own executor who types a mark there and saves
        // changes no mark, as in a week not yet over.
        [Fact]
        public void The_executor_of_a_finished_week_plan_does_not_mark_it()
        {
            DateTime day = new DateTime(2001, 1, 3).AddDays(7 * new Random().Next(0, 800));
            HttpContext.Current = new HttpContext(new HttpRequest("PlanOfWeek.aspx", "http://127.0.0.1/MyPlan/PlanOfWeek.aspx", ""),
                new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            try
            {
                Guid executor = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID;
                WeekPlan plan = new WeekPlan(executor, day);
                plan.PlanSelfContent = "整理档案";
                plan.Save();
                HrWebUIV92.MyPlan.PlanOfWeek page = new HrWebUIV92.MyPlan.PlanOfWeek();
                DropDownList employees = new DropDownList();
                employees.Items.Add(executor.ToString());
                object[] controls = { "drpEmp", employees, "hdCurDate", new HtmlInputHidden { Value = day.ToString("yyyy/MM/dd") },
                    "lbMarkType", new Label { Text = "100" }, "tbMarkUp", new TextBox { Text = "95" }, "tbPlanSelf", new TextBox(),
                    "tbPlanUp", new TextBox(), "tbPlanComplete", new TextBox(), "tbMeanUp", new TextBox() };
                for (int i = 0; i < controls.Length; i += 2)
                    page.GetType().GetField((string)controls[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
                page.GetType().GetMethod("lbSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });

                Assert.Equal(0m, new WeekPlan(executor, day).Mark);
            }
            finally { HttpContext.Current = null; }
        }

        // createcriticalincident.aspx for a user without underlings: the employee list is empty, so the page opens with
        // saving turned off.
        [Fact]
        public void The_incident_page_opens_with_saving_off_for_a_user_without_underlings()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("createcriticalincident.aspx", "http://127.0.0.1/MyPlan/createcriticalincident.aspx", ""),
                new HttpResponse(TextWriter.Null));
            try
            {
                HrWebUIV92.MyPlan.CreateCriticalIncident page = new HrWebUIV92.MyPlan.CreateCriticalIncident();
                DropDownList employees = new DropDownList();
                Kingdee.ERP.Web.UI.WebControls.KDErpButton save = new Kingdee.ERP.Web.UI.WebControls.KDErpButton();
                object[] controls = { "ddl_Emp", employees, "btn_save", save, "txt_Content", new TextBox(), "txt_Score", new TextBox(), "txt_Type", new TextBox() };
                for (int i = 0; i < controls.Length; i += 2)
                    page.GetType().GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
                page.GetType().GetMethod("ControlOptPemission", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                Assert.False(save.Enabled);
            }
            finally { HttpContext.Current = null; }
        }

        // MyPlanManage saves the work-item grid (a blank row is dropped by the page's filter), the superior
        // changes an item and issues it; an issued item is not deleted until the issue is revoked.
        [Fact]
        public void Work_items_are_saved_issued_and_only_deleted_when_not_issued()
        {
            Guid executor = Guid.NewGuid();
            Guid superior = Guid.NewGuid();
            MyPlanPeriod period = NewPeriod(Monday.AddDays(42), Monday.AddDays(48));
            ProcessManager manager = new ProcessManager();
            manager.Initial(new Employee { ID = executor }, null);
            Guid planId = manager.CreateRecord(period.FStartTime, period.FEndTime, period.FID).RecordID;
            string fields = "FID|FPlanID|FSelected|FItemName|FPlanStartTime|FWorkProgressPer";
            DataTable grid = new DataTable();
            foreach (string field in new[] { "FID", "FPlanID", "FItemName", "FPlanStartTime", "FWorkProgressPer" })
                grid.Columns.Add(field, typeof(string));
            grid.Rows.Add("", "", "写周报", "2100-01-05", "50");
            grid.Rows.Add("", "", "", "", "");

            WorkItem.ModifyWorkItemData(grid, fields, planId, new[] { executor.ToString(), executor.ToString(), " FItemName <> '' " });
            DataRow item = WorkItem.GetWorkItemByPlanID(planId).Rows[0];
            Assert.Single(WorkItem.GetWorkItemByPlanID(planId).Rows);
            Assert.Equal("写周报", item["FItemName"]);
            Assert.Equal(50m, (decimal)item["FWorkProgressPer"]);
            Assert.Equal("未下达", item["FIssueStatusName"]);
            Assert.NotEqual(DBNull.Value, item["FModifyTime"]);
            Assert.Equal(DBNull.Value, item["FHighUpModifyTime"]);
            string id = item["FID"].ToString();

            grid.Clear();
            grid.Rows.Add(id, planId.ToString(), "写周报", "", "80");
            WorkItem.ModifyWorkItemData(grid, fields, planId, new[] { executor.ToString(), superior.ToString(), " FItemName <> '' " });
            item = WorkItem.GetWorkItemByPlanID(planId).Rows[0];
            Assert.Equal(80m, (decimal)item["FWorkProgressPer"]);
            Assert.Equal(DBNull.Value, item["FPlanStartTime"]);
            Assert.NotEqual(DBNull.Value, item["FHighUpModifyTime"]);

            WorkItem.IssurePlan(id, superior);
            Assert.True(WorkItem.IsIssured(id, 1));
            Assert.False(WorkItem.IsDeleteWorkItem(id));
            Assert.Contains("写周报", WorkItem.BuildOutPutTableForMessage(planId, executor, "1"));
            Assert.DoesNotContain("写周报", WorkItem.BuildOutPutTableForMessage(planId, executor, "0"));
            WorkItem.DeleteWorkItemData(id);
            Assert.Equal(superior, (Guid)WorkItem.GetWorkItemByPlanID(planId).Rows[0]["FIssuerId"]);

            WorkItem.IssurePlan(id, Guid.Empty);
            Assert.True(WorkItem.IsDeleteWorkItem(id));
            WorkItem.DeleteWorkItemData(id);
            Assert.Empty(WorkItem.GetWorkItemByPlanID(planId).Rows);
        }

        // MyPlanManage "import last plan": the plan part of last period's items is copied, the results are not.
        [Fact]
        public void Last_plan_is_imported_without_its_results()
        {
            Guid executor = Guid.NewGuid();
            MyPlanPeriod last = NewPeriod(Monday.AddDays(56), Monday.AddDays(62));
            MyPlanPeriod current = NewPeriod(Monday.AddDays(63), Monday.AddDays(69));
            ProcessManager manager = new ProcessManager();
            manager.Initial(new Employee { ID = executor }, null);
            Guid lastPlan = manager.CreateRecord(last.FStartTime, last.FEndTime, last.FID).RecordID;
            Guid currentPlan = manager.CreateRecord(current.FStartTime, current.FEndTime, current.FID).RecordID;
            DataTable grid = new DataTable();
            foreach (string field in new[] { "FID", "FItemName", "FPlanUseHours", "FRealUseHours" })
                grid.Columns.Add(field, typeof(string));
            grid.Rows.Add("", "客户回访", "8", "6");
            WorkItem.ModifyWorkItemData(grid, "FID|FItemName|FPlanUseHours|FRealUseHours", lastPlan,
                new[] { executor.ToString(), executor.ToString(), " FItemName <> '' " });

            Assert.True(WorkItem.HasLastPlan(last.FID, executor));
            Assert.False(WorkItem.HasLastPlan(current.FID, executor));
            WorkItem.ImportLastPlan(current.FID, last.FID, executor);

            DataRow item = WorkItem.GetWorkItemByPlanID(currentPlan).Rows[0];
            Assert.Equal("客户回访", item["FItemName"]);
            Assert.Equal(8m, (decimal)item["FPlanUseHours"]);
            Assert.Equal(DBNull.Value, item["FRealUseHours"]);
            Assert.Equal(1, WorkItem.GetWorkItemByPlanID(lastPlan).Rows.Count);
        }

        // PlanManagementSetting renames and hides items of the personal plan form; the MyPlan pages read the
        // header names and display flags by the system names, and the grid columns; the item name stays shown.
        [Fact]
        public void Plan_item_settings_rename_and_hide_but_keep_required_items()
        {
            Guid form = new Guid("245DB038-C567-49F4-9778-334003680F2F");
            string types = "BACE0C09-769E-4355-AE3F-6A321F7265AB,47207556-AECD-4F28-A04B-073FCC0D0E55";
            string names = "执行人姓名|执行人职员代码|上级姓名";
            DataTable items = MyPlanItemSetting.GetMyPlanItemBySchemaId(form);
            string code = items.Select("FName = '执行人职员代码'")[0]["FID"].ToString();
            string remark = items.Select("FRefFieldName = 'FRemark'")[0]["FID"].ToString();
            string itemName = items.Select("FRefFieldName = 'FItemName'")[0]["FID"].ToString();
            DataTable changed = new DataTable();
            foreach (string field in new[] { "FID", "FIsDisplay", "FDefinedName" })
                changed.Columns.Add(field, typeof(string));
            changed.Rows.Add(code, "0", "工号");
            changed.Rows.Add(remark, "0", "");
            changed.Rows.Add(itemName, "0", "");
            try
            {
                MyPlanItemSetting.ModifyItemData(changed);

                Assert.Equal(new[] { "执行人姓名", "工号", "上级姓名" }, MyPlanItemSetting.GetItemField(form, types, names));
                Assert.Equal(new[] { "1", "0", "1" }, MyPlanItemSetting.GetItemFieldDisplay(form, types, names));
                string fieldNames = "", fieldCodes = "", widths = "";
                MyPlanItemSetting.GetAllItemField(form, "HM_EM_WorkItem", ref fieldNames, ref fieldCodes, ref widths);
                Assert.Contains("FItemName", fieldCodes.Split('|'));
                Assert.DoesNotContain("FRemark", fieldCodes.Split('|'));
                Assert.Equal(fieldCodes.Split('|').Length, widths.Split('|').Length);
            }
            finally
            {
                changed.Clear();
                changed.Rows.Add(code, "1", "");
                changed.Rows.Add(remark, "1", "");
                MyPlanItemSetting.ModifyItemData(changed);
            }
        }

        // APAddGatherPeriodSummarize: one summary an employee and gathering period; APSummarizeGatherList lists it.
        [Fact]
        public void A_summary_is_created_once_a_gathering_period_and_listed()
        {
            Guid employee = Guid.NewGuid();
            Guid gatherPeriod = Guid.NewGuid();
            Assert.False(WorkPlanSummary.IsExistSummaryInGatherPeriod(gatherPeriod, employee));
            WorkPlanSummary summary = new WorkPlanSummary();
            summary.ID = Guid.NewGuid();
            summary.FPerformerID = employee;
            summary.GatherPeriodId = gatherPeriod;
            summary.SaveTime = DateTime.Now;
            summary.SaveWithTrans();

            Assert.True(WorkPlanSummary.IsExistSummaryInGatherPeriod(gatherPeriod, employee));
            Assert.False(WorkPlanSummary.IsExistSummaryInGatherPeriod(Guid.NewGuid(), employee));
            Assert.Equal(summary.ID, (Guid)WorkPlanSummary.GetWorkPlanSummaryInfo(employee).Rows[0]["FID"]);
        }
    }
}
