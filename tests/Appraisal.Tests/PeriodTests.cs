using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;
using static Appraisal.Tests.F7GatherPeriodTests;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class PeriodTests
    {
        public PeriodTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Solution NewSolution()
        {
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row["ID"] = id;
            row["Name"] = "周期方案 " + id.ToString("N").Substring(0, 6);
            row["ObjectiveWeightType"] = (int)ObjectiveWeightEnum.Weight;
            row["MaxScore"] = 100m;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            return Solution.GetSolution(id);
        }

        private static Period NewPeriod(Solution solution, Guid gatherPeriodId, DateTime from)
        {
            return solution.CreatePeriod("周期 " + from.ToString("yyyyMM"), gatherPeriodId, "", from, from.AddMonths(6).AddDays(-1),
                from.AddMonths(5), from.AddMonths(6).AddDays(14), "绩效目标评估表", "绩效目标考核", 0, 1, Guid.Empty,
                PeriodStartMode.ahead, DateTime.MinValue);
        }

        private static PeriodKPICategoryGroup NewGroup(Period period, string name)
        {
            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = period.Id;
            group.Name = name;
            group.Insert();
            return group;
        }

        private static KPICategory NewCategory(Guid parentId, string name)
        {
            KPICategory category = new KPICategory();
            category.Name = name;
            category.ParentId = parentId;
            category.Insert();
            return category;
        }

        private static Guid NewPeriodCategory(Guid groupId, Guid categoryId, decimal weight)
        {
            PeriodKPICategory item = new PeriodKPICategory();
            item.GroupID = groupId;
            item.KPICategoryID = categoryId;
            item.Weight = weight;
            item.Insert();
            return item.ID;
        }

        // CopyKPI.aspx: the target group's categories are replaced by the source's, weights kept,
        // and its weight flag follows the source's (set without a later Update).
        [Fact]
        public void Kpi_categories_are_copied_to_another_group()
        {
            Period period = NewPeriod(NewSolution(), Guid.NewGuid(), new DateTime(2026, 1, 1));
            PeriodKPICategoryGroup from = NewGroup(period, "销售组");
            PeriodKPICategoryGroup to = NewGroup(period, "服务组");
            KPICategory sales = NewCategory(Guid.Empty, "销售");
            NewPeriodCategory(from.ID, sales.ID, 40);
            NewPeriodCategory(to.ID, NewCategory(Guid.Empty, "旧类别").ID, 30);
            from.SetWeightFlag = true;

            PeriodKPICategory category = new PeriodKPICategory();
            category.DeleteByGroup(to.ID);
            category.CopyByGroup(from.ID, to.ID);
            PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(to.ID).SetWeightFlag = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(from.ID).SetWeightFlag;

            ArrayList copied = PeriodKPICategory.ListInGroup(to.ID);
            Assert.Single(copied);
            Assert.Equal(sales.ID, ((PeriodKPICategory)copied[0]).KPICategoryID);
            Assert.Equal(40m, ((PeriodKPICategory)copied[0]).Weight);
            Assert.True(PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(to.ID).SetWeightFlag);
        }

        // PeriodKPICategoryDrop.aspx: a category used by an indicator is kept, a parent's children are
        // found in the group's table, and a free category is deleted.
        [Fact]
        public void A_category_is_dropped_only_when_free()
        {
            Period period = NewPeriod(NewSolution(), Guid.NewGuid(), new DateTime(2026, 1, 1));
            PeriodKPICategoryGroup group = NewGroup(period, "默认评价分组");
            KPICategory parent = NewCategory(Guid.Empty, "业绩");
            Guid parentItem = NewPeriodCategory(group.ID, parent.ID, 60);
            Guid childItem = NewPeriodCategory(group.ID, NewCategory(parent.ID, "回款").ID, -1);
            PeriodKPI kpi = new PeriodKPI();
            kpi.PeriodKPICategoryId = childItem;
            kpi.Insert(10);

            DataTable list = PeriodKPICategory.DataTableListInGroup(group.ID);
            DataRow[] children = null;
            Assert.True(PeriodKPICategory.IsHasChildCategory(parentItem, list, ref children));
            Assert.Equal(childItem.ToString(), children.Single()["CategoryID"].ToString());
            Assert.False(PeriodKPICategory.IsHasChildCategory(childItem, list, ref children));
            Assert.True(PeriodKPICategory.IsExistRef(childItem));
            Assert.False(PeriodKPICategory.IsExistRef(parentItem));

            PeriodKPICategory.Delete(parentItem);
            Assert.Null(PeriodKPICategory.GetPeriodKPICategory(parentItem));
        }

        // PeriodKPICategoryDrop.aspx with a parent and its child both chosen, the child used by an indicator: the child
        // stays, and so does its parent.
        [Fact]
        public void A_parent_stays_while_its_chosen_child_cannot_be_dropped()
        {
            Period period = NewPeriod(NewSolution(), Guid.NewGuid(), new DateTime(2026, 1, 1));
            PeriodKPICategoryGroup group = NewGroup(period, "默认评价分组");
            KPICategory parent = NewCategory(Guid.Empty, "业绩");
            Guid parentItem = NewPeriodCategory(group.ID, parent.ID, 60);
            Guid childItem = NewPeriodCategory(group.ID, NewCategory(parent.ID, "回款").ID, -1);
            PeriodKPI kpi = new PeriodKPI();
            kpi.PeriodKPICategoryId = childItem;
            kpi.Insert(10);

            var page = Page<HrWebUIV92.Appraisal.PeriodKPICategoryDrop>("DeleteItemsID=" + parentItem + "," + childItem, "ltscript", new Literal());
            try
            {
                Click(page, "imgBtnSure_Click");
                Assert.NotNull(PeriodKPICategory.GetPeriodKPICategory(childItem));
                Assert.NotNull(PeriodKPICategory.GetPeriodKPICategory(parentItem));
            }
            finally { HttpContext.Current = null; }
        }

        // PeriodKPIUpdate.aspx: the indicators of a category without a weight may take what its
        // nearest weighted ancestor leaves after the other sub-categories (set weights, or their
        // indicators' weights), plus what they take now.
        [Fact]
        public void Indicator_weights_stay_within_the_parent_category()
        {
            Period period = NewPeriod(NewSolution(), Guid.NewGuid(), new DateTime(2026, 1, 1));
            PeriodKPICategoryGroup group = NewGroup(period, "默认评价分组");
            KPICategory parent = NewCategory(Guid.Empty, "业绩");
            Guid parentItem = NewPeriodCategory(group.ID, parent.ID, 60);
            NewPeriodCategory(group.ID, NewCategory(parent.ID, "销售").ID, 20);
            Guid serviceItem = NewPeriodCategory(group.ID, NewCategory(parent.ID, "服务").ID, -1);
            PeriodKPI kpi = new PeriodKPI();
            kpi.PeriodKPICategoryId = serviceItem;
            kpi.Insert(15);

            PeriodKPICategory pc = new PeriodKPICategory();
            Guid ancestor = Guid.Empty;
            Assert.Equal(60m, pc.GetParentWeightSet(serviceItem, ref ancestor));
            Assert.Equal(parentItem, ancestor);
            Assert.Equal(25m, pc.GetRemailWeightInParentCategory(group.ID, Guid.Empty, ancestor, Guid.Empty));
            pc.ClearHashtable();
            Assert.Equal(15m, pc.GetWeightOfOneCategory(pc.GetCategoryDataRow(group.ID, serviceItem), Guid.Empty, true, Guid.Empty));
            Assert.Equal(60m, pc.GetHasSetWeightNumInGroup(group.ID, Guid.Empty, false, Guid.Empty));
            Assert.Equal(-1m, pc.GetParentWeightSet(parentItem, ref ancestor));
        }

        // APDObjectiveReferenceCategory.aspx lists a group's categories with what a performer may still give.
        [Fact]
        public void The_reference_list_shows_the_remaining_weight()
        {
            Period period = NewPeriod(NewSolution(), Guid.NewGuid(), new DateTime(2026, 1, 1));
            PeriodKPICategoryGroup group = NewGroup(period, "默认评价分组");
            group.DefaultFlag = 1;
            group.Update();
            KPICategory sales = NewCategory(Guid.Empty, "销售");
            Guid salesItem = NewPeriodCategory(group.ID, sales.ID, 40);
            Guid performer = Guid.NewGuid();
            Objective.CreateObjective("S1", period.ValidFrom, period.ValidTo, sales.ID, 15, "目标", "", Guid.NewGuid(),
                performer, false, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");

            DataView view = PeriodKPICategory.ObjectiveWeightList(group.ID, performer, Guid.Empty);
            DataRowView row = view.Cast<DataRowView>().Single(r => (Guid)r["ID"] == salesItem);
            Assert.Equal(25m, (decimal)row["RemainWeight"]);
            Assert.Equal(15m, new PeriodKPICategory().GetWeightOfObjectiveInCategory(salesItem, Guid.Empty));
        }

        // GatherPeriodSolutions.aspx moves a scheme's period to another gather period, refusing a
        // gather period the scheme already has; the list shows the period under the new one.
        [Fact]
        public void A_period_is_moved_to_another_gather_period()
        {
            Solution solution = NewSolution();
            Guid oldGather = Guid.NewGuid();
            Guid newGather = Guid.NewGuid();
            Period period = NewPeriod(solution, oldGather, new DateTime(2026, 1, 1));
            Assert.True(Period.CheckExistGatherPeriod(oldGather, solution.Id));
            Assert.False(Period.CheckExistGatherPeriod(newGather, solution.Id));

            Period.Update("2026 下半年", new DateTime(2026, 7, 1), new DateTime(2026, 12, 31), period.Id, newGather);
            Period moved = Period.GetPeriod(period.Id);
            Assert.Equal(newGather, moved.GatherPeriodID);
            Assert.Equal(new DateTime(2026, 7, 1), moved.ValidFrom);
            Assert.True(Period.CheckExistGatherPeriod(newGather, solution.Id));
        }

        // PeriodModify.aspx compares with the scheme's previous period and knows whether objectives
        // (or child objectives) exist.
        [Fact]
        public void A_period_knows_its_predecessor_and_objectives()
        {
            Solution solution = NewSolution();
            Period first = NewPeriod(solution, Guid.NewGuid(), new DateTime(2026, 1, 1));
            Period second = NewPeriod(solution, Guid.NewGuid(), new DateTime(2026, 7, 1));
            Assert.Null(first.PreviousPeriod);
            Assert.Equal(first.Id, second.PreviousPeriod.Id);

            Assert.False(second.CheckExistObjective());
            Objective.CreateObjective("P1", second.ValidFrom, second.ValidTo, Guid.Empty, 100, "目标", "", Guid.NewGuid(),
                Guid.NewGuid(), false, second.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
            Assert.True(second.CheckExistObjective());
            Assert.False(second.CheckExistObjectiveChild());
        }

        // PeriodReset.aspx: a started period goes back to not started with its new operation dates;
        // the appraisal data goes, the objectives stay and it can be started again.
        [Fact]
        public void A_started_period_is_reset()
        {
            Solution solution = NewSolution();
            Period period = NewPeriod(solution, Guid.NewGuid(), new DateTime(2026, 1, 1));
            Guid performer = Guid.NewGuid();
            Objective.CreateObjective("R1", period.ValidFrom, period.ValidTo, Guid.Empty, 100, "目标", "", Guid.NewGuid(),
                performer, false, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
            Period.StartPeriod(period.Id);
            Assert.NotNull(ObjectiveProcInsts.GetObjectiveProcInsts(performer, period.Id));

            Period.ResetPeriod(period.Id, new DateTime(2026, 7, 1), new DateTime(2026, 7, 20));
            Period reset = Period.GetPeriod(period.Id);
            Assert.Equal(PeriodStatus.Inactive, reset.Status);
            Assert.Equal(new DateTime(2026, 7, 20), reset.OperationToDate);
            Assert.Equal(string.Empty, AppraiseGather.GetGatherId(performer, period.Id));
            Assert.True(reset.CheckExistObjective());
            Assert.True(reset.CheckExistObjectiveByUser());
            Period.StartPeriod(period.Id);
            Assert.Equal(PeriodStatus.Started, Period.GetPeriod(period.Id).Status);
        }

        // PeriodStop.aspx: a stopped period is completed, keeps its results and cannot be started again.
        [Fact]
        public void A_stopped_period_cannot_be_started_again()
        {
            Solution solution = NewSolution();
            Period period = NewPeriod(solution, Guid.NewGuid(), new DateTime(2026, 1, 1));
            Guid performer = Guid.NewGuid();
            Objective.CreateObjective("S1", period.ValidFrom, period.ValidTo, Guid.Empty, 100, "目标", "", Guid.NewGuid(),
                performer, false, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
            Period.StartPeriod(period.Id);

            Period.StopPeriod(period.Id);

            Assert.Equal(PeriodStatus.Completed, Period.GetPeriod(period.Id).Status);
            Assert.NotEqual(string.Empty, AppraiseGather.GetGatherId(performer, period.Id));
            Assert.Throws<InvalidOperationException>(() => Period.StartPeriod(period.Id));
        }

        // APPeriodSummarize.aspx: a performer's summary is saved once, found again with what was on
        // record, and dropped when the period's form scheme changes (PeriodModify).
        [Fact]
        public void A_period_summary_is_saved_and_dropped()
        {
            Period period = NewPeriod(NewSolution(), Guid.NewGuid(), new DateTime(2026, 1, 1));
            Guid performer = Guid.NewGuid();
            Assert.Null(PeriodSummary.GetPeriodSummary(performer, period.Id, ConfigInfoType.PeriodSummary));

            PeriodSummary summary = new PeriodSummary();
            summary.ID = Guid.NewGuid();
            summary.PerformerID = performer;
            summary.PeriodID = period.Id;
            summary.Type = ConfigInfoType.PeriodSummary;
            summary.Summary = "<DATA>总结</DATA>";
            summary.Save();
            RecordHereInfoOfAPSummary here = new RecordHereInfoOfAPSummary();
            here.FID = Guid.NewGuid();
            here.FWorkPlanSummaryId = summary.ID;
            here.FSelfOrgUnitName = "销售部";
            here.FSelfPositionName = null;
            here.Save();

            PeriodSummary found = PeriodSummary.GetPeriodSummary(performer, period.Id, 0);
            Assert.Equal("<DATA>总结</DATA>", found.Summary);
            Assert.Null(PeriodSummary.GetPeriodSummary(performer, period.Id, ConfigInfoType.PeriodViewConfirm));
            Assert.Equal("销售部", RecordHereInfoOfAPSummary.GetHereInfo(summary.ID).FSelfOrgUnitName);

            PeriodSummary.DeleteSummaryByPeriodId(period.Id, 0);
            Assert.Null(PeriodSummary.GetPeriodSummary(performer, period.Id, 0));
            Assert.Null(RecordHereInfoOfAPSummary.GetHereInfo(summary.ID));
        }

        // ClientGetData.SaveObjectiveSummarize: an appraiser's summaries of objectives are listed with the
        // appraiser (APObjectiveSummarize.aspx) and changed in place; what was on record is found again.
        [Fact]
        public void Objective_summaries_are_kept_per_appraiser()
        {
            Guid sitting = Guid.NewGuid();
            Guid appraiser = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_ObjectiveAppraiser (FID, EM_ID, FSummarizeDate) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", sitting), DbUtils.MakeGuidInParam("EM_ID", appraiser),
                DbUtils.MakeDateTimeInParam("FSummarizeDate", new DateTime(2026, 6, 30)));
            Guid objective = Guid.NewGuid();
            ObjectiveSummarize summary = new ObjectiveSummarize();
            summary.FID = Guid.NewGuid();
            summary.FObjectiveID = objective;
            summary.FSummarize = "已完成";
            summary.FAppraiserId = sitting;
            summary.Save();
            ObjectiveSummarize.Save(summary.FID, "超额完成");

            DataRow row = ObjectiveSummarize.GetObjectiveSummarize(objective + "," + Guid.NewGuid()).Rows.Cast<DataRow>().Single();
            Assert.Equal("超额完成", row["FSummarize"].ToString());
            Assert.Equal(appraiser.ToString(), row["EM_ID"].ToString());

            Guid gather = Guid.NewGuid(), solution = Guid.NewGuid(), performer = Guid.NewGuid();
            string[] cols = { "FGatherPeriodId", "FSolutionId", "FPerformerId" };
            string[] values = { gather.ToString(), solution.ToString(), performer.ToString() };
            Assert.False(RecordHereInfoOfObjSummarize.Exist(cols, values));
            RecordHereInfoOfObjSummarize here = new RecordHereInfoOfObjSummarize();
            here.FID = Guid.NewGuid();
            here.FGatherPeriodId = gather;
            here.FSolutionId = solution;
            here.FPerformerId = performer;
            here.FDirectSuperiorName = "张三";
            here.Save();
            Assert.True(RecordHereInfoOfObjSummarize.Exist(cols, values));
            Assert.Equal("张三", RecordHereInfoOfObjSummarize.GetHereInfo(gather, solution, performer).FDirectSuperiorName);
        }

        // AppraisalReport.aspx gives a gathering scheme's results a level-conversion formula and drops it.
        [Fact]
        public void A_result_period_keeps_its_conversion_formula()
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_CollectSolution (ID, Name, ValidFrom, ValidTo) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("Name", "年度汇总", 100),
                DbUtils.MakeDateTimeInParam("ValidFrom", new DateTime(2026, 1, 1)), DbUtils.MakeDateTimeInParam("ValidTo", new DateTime(2026, 12, 31)));
            Assert.Null(BasePeriod.GetBasePeriod(Guid.NewGuid()));
            BasePeriod period = BasePeriod.GetBasePeriod(id);
            Assert.True(period.IsCollectSolution);
            Guid formula = Guid.NewGuid();
            period.UpdateFormula(formula);
            period.UpdateFormula(formula);
            Assert.Equal(formula, BasePeriod.GetBasePeriod(id).FormulaId);
            period.DropFormula();
            Assert.Equal(Guid.Empty, BasePeriod.GetBasePeriod(id).FormulaId);
            DbUtils.RunCommand("DELETE FROM AP_CollectSolution WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
        }

        // AppraisalReport.aspx: a date range that lies inside a period (an archived one or a gathering scheme) lists it.
        [Fact]
        public void A_date_range_inside_a_period_finds_that_period()
        {
            Guid archived = Guid.NewGuid(), collect = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO APD_SolutionPeriod (PeriodID, PeriodName, PeriodFrom, PeriodTo) VALUES (?, '2027年度', ?, ?)",
                DbUtils.MakeGuidInParam("PeriodID", archived),
                DbUtils.MakeDateTimeInParam("PeriodFrom", new DateTime(2027, 1, 1)), DbUtils.MakeDateTimeInParam("PeriodTo", new DateTime(2027, 12, 31)));
            DbUtils.RunCommand("INSERT INTO AP_CollectSolution (ID, Name, ValidFrom, ValidTo) VALUES (?, '2027汇总', ?, ?)",
                DbUtils.MakeGuidInParam("ID", collect),
                DbUtils.MakeDateTimeInParam("ValidFrom", new DateTime(2027, 1, 1)), DbUtils.MakeDateTimeInParam("ValidTo", new DateTime(2027, 12, 31)));

            var page = new HrWebUIV92.Appraisal.AppraisalReport();
            string periods = (string)typeof(HrWebUIV92.Appraisal.AppraisalReport).GetMethod("GetPeriodListByDate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(page, new object[] { "2027-03-01", "2027-04-30" });

            Assert.Contains("'" + archived + "'", periods);
            Assert.Contains("'" + collect + "'", periods);
            DbUtils.RunCommand("DELETE FROM APD_SolutionPeriod WHERE PeriodID = ?", DbUtils.MakeGuidInParam("PeriodID", archived));
            DbUtils.RunCommand("DELETE FROM AP_CollectSolution WHERE ID = ?", DbUtils.MakeGuidInParam("ID", collect));
        }

        // ActualDetailWizard3.aspx imports a sheet: a row whose code names an employee gives (or, imported
        // again, changes) his detail in the period and business type; an unknown code is refused.
        [Fact]
        public void Actual_details_are_imported_from_a_sheet()
        {
            ItemType type = new ItemType();
            type.ID = Guid.NewGuid();
            type.Code = type.ID.ToString("N").Substring(0, 8);
            type.Name = "类别 " + type.Code;
            type.Save();
            int code = new Random().Next(100000, 999999);
            Guid tableId = ItemObj.getLastTableId("AP_ActualDetail");
            Guid fieldId = Guid.NewGuid();
            string sysName = ItemObj.getNewField();
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField.CreateField(fieldId, tableId, "回款 " + code, sysName, "nvarchar", 50, "", true, 0, code, "说明");
            ItemObj item = new ItemObj();
            item.ID = Guid.NewGuid();
            item.FieldID = fieldId;
            item.ItemTypeID = type.ID;
            item.Save();
            BusiType busiType = new BusiType();
            busiType.ID = Guid.NewGuid();
            busiType.Name = "业务 " + code;
            busiType.ObjType = 1;
            busiType.Save();
            BusiItem busiItem = new BusiItem();
            busiItem.ID = Guid.NewGuid();
            busiItem.TableName = "AP_ActualDetail";
            busiItem.BusiTypeID = busiType.ID;
            busiItem.IsForbid = 0;
            busiItem.ItemID = item.ID;
            busiItem.Save();
            Guid period = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_ActualPeriod (ID, Name) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", period), DbUtils.MakeNVarCharInParam("Name", "6 月", 100));
            Guid employee = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", employee),
                DbUtils.MakeNVarCharInParam("Code", "E" + code, 80), DbUtils.MakeNVarCharInParam("Name", "李四", 50));

            DataTable sheet = new DataTable();
            sheet.Columns.Add("工号");
            sheet.Columns.Add("回款");
            sheet.Rows.Add("E" + code, "12 万");
            sheet.Rows.Add("X" + code, "3 万");
            XmlDocument mapping = new XmlDocument();
            mapping.LoadXml("<mappings><mapping sourceid='回款' destid='" + fieldId + "'/></mappings>");
            ActualDetailImport import = new ActualDetailImport(sheet, mapping.DocumentElement, "工号", period, busiType.ID, 0);
            import.LoadFromSource(null, sheet, period, null);
            Assert.Equal(1, import.ImportDataSum);
            Assert.Equal("3|0", (string)((System.Web.UI.Triplet)Assert.Single(import.NotValidToSave)).First);

            sheet.Rows[0]["回款"] = "15 万";
            new ActualDetailImport(sheet, mapping.DocumentElement, "工号", period, busiType.ID, 0).LoadFromSource(null, sheet, period, null);
            DataRow detail = ActualDetail.GetDetailByPerformerId("'" + employee + "'", 0).Rows.Cast<DataRow>().Single();
            Assert.Equal("15 万", detail["回款 " + code].ToString());
            Assert.Equal(1, ActualDetail.CheckExistEmp("", employee.ToString(), busiType.ID.ToString(), period.ToString()).Rows.Count);
        }

        // EditActualPeriod.aspx finds the periods a formula refers to, as the formula writes their IDs.
        [Fact]
        public void A_formula_names_its_actual_periods()
        {
            Guid period = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_ActualPeriod (ID, Name) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", period), DbUtils.MakeNVarCharInParam("Name", "7 月", 100));
            string written = period.ToString().ToUpper();
            Guid formula = Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.Insert("公式 " + written.Substring(0, 6), "[" + written + "] * 2",
                Kingdee.ERP.HRMS.BusinessFacade.Library.FormulaType.ActualDetail, "");
            Assert.Equal(written, (string)Assert.Single(ActualPeriod.GetAllPeriodID(formula, 0, 0)));
        }

        // drabero_AppraiseGuide.aspx saves the period's appraisal guide; APBaseFunction.aspx keeps
        // one basic-function text per performer and gather period.
        [Fact]
        public void The_guide_and_basic_functions_are_kept()
        {
            Guid gather = Guid.NewGuid();
            Period period = NewPeriod(NewSolution(), gather, new DateTime(2026, 1, 1));
            period.UpdateAppraiseGuide("先自评，再由上级评价。");
            Assert.Equal("先自评，再由上级评价。", Period.GetPeriod(period.Id).AppriaseGuide);

            Guid performer = Guid.NewGuid();
            Assert.Null(ObjectiveBaseFunction.GetBaseFunction(performer, gather));
            ObjectiveBaseFunction function = new ObjectiveBaseFunction();
            function.ID = Guid.NewGuid();
            function.PerformerID = performer;
            function.GatherPeriodId = gather;
            function.Contents = "客户回访";
            function.SaveTime = DateTime.Now;
            function.Save();
            Assert.Equal("客户回访", ObjectiveBaseFunction.GetBaseFunction(performer, gather).Contents);
            Assert.Null(ObjectiveBaseFunction.GetBaseFunction(performer, Guid.NewGuid()));
        }
    }
}
