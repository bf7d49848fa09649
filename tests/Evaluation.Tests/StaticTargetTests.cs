using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Evaluation.Tests
{
    /// <summary>
    /// The HR statistics pages' jobs through HRStaticTarget, against PostgreSQL. The tests insert a target
    /// and its parameter definitions of their own, beside the shipped ones (db/schema/020-hr-targets.sql).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class StaticTargetTests
    {
        private static readonly string[] Parameters = { "ORG_UNIT", "In_Position_Type", "STATIC_START_TIME", "STATIC_END_TIME", "DATABUILD_START_TIME", "DATABUILD_END_TIME" };

        public StaticTargetTests()
        {
            TestDatabase.Connect();
        }

        private static Guid AddUnit(string code)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Name", code, 80));
            return id;
        }

        /// <summary>A dimission-rate target with its six parameters.</summary>
        private static Guid AddTarget()
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_TS_Target (Target_ID, Name, Code, ReportName, IsDefault, OrderNumber) VALUES (?, ?, ?, ?, 1, 1)",
                DbUtils.MakeGuidInParam("Target_ID", id), DbUtils.MakeNVarCharInParam("Name", "Dimission rate", 50),
                DbUtils.MakeNVarCharInParam("Code", "DimissionRate", 50), DbUtils.MakeNVarCharInParam("ReportName", "DimissionRate", 50));
            foreach (string code in Parameters)
                DbUtils.RunCommand("INSERT INTO HR_TS_ParameterInfo (ID, Target_ID, Code, Name) VALUES (?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Target_ID", id),
                    DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Name", code, 80));
            return id;
        }

        private static ParameterBindSchema AddSchema(Guid targetID, string unitCode)
        {
            ParameterBindSchema schema = new ParameterBindSchema();
            schema.Target_ID = targetID;
            schema.SchemaName = "Schema " + unitCode;
            schema.SetParameter("ORG_UNIT", unitCode);
            schema.SetParameter("In_Position_Type", "1");
            schema.SetParameter("STATIC_START_TIME", "2026-01-01");
            schema.SetParameter("STATIC_END_TIME", "2026-01-31");
            schema.SetParameter("DATABUILD_START_TIME", "2026-02-01");
            schema.SetParameter("DATABUILD_END_TIME", "2026-03-01");
            schema.SaveWithTrans();
            return schema;
        }

        [Fact]
        public void A_bound_schema_keeps_its_parameter_values_and_answers_with_the_stored_result()
        {
            string unitCode = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unitID = AddUnit(unitCode);
            Guid targetID = AddTarget();
            ParameterBindSchema schema = AddSchema(targetID, unitCode);

            ParameterBindSchema loaded = new ParameterBindSchema(schema.Schema_ID);
            Assert.Equal(targetID, loaded.Target_ID);
            Assert.Equal(6, loaded.Parameters.Count);
            Assert.Equal(unitCode, loaded.GetParameter("ORG_UNIT").Value);
            Assert.Single(ParameterBindSchema.GetSchemaByTarget(targetID));

            // Only a result built inside the data-build window and for the schema's unit counts.
            foreach (object[] row in new[] {
                new object[] { unitID, new DateTime(2026, 2, 10), 12.5m },
                new object[] { unitID, new DateTime(2026, 3, 10), 99m },
                new object[] { Guid.NewGuid(), new DateTime(2026, 2, 10), 77m } })
                DbUtils.RunCommand(@"INSERT INTO HR_TS_StaticData (ID, Unit_ID, Target_ID, StaticStartTime, StaticEndTime, DataBuildTime, InPositionType, Result)
                    VALUES (?, ?, ?, ?, ?, ?, 1, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Unit_ID", (Guid)row[0]),
                    DbUtils.MakeGuidInParam("Target_ID", targetID), DbUtils.MakeDateTimeInParam("S", new DateTime(2026, 1, 1)),
                    DbUtils.MakeDateTimeInParam("E", new DateTime(2026, 1, 31)), DbUtils.MakeDateTimeInParam("B", (DateTime)row[1]),
                    DbUtils.MakeDecimalInParam("Result", (decimal)row[2]));
            Assert.Equal(12.5f, loaded.GetCalculateResult());

            loaded.SetParameter("ORG_UNIT", "nowhere");
            loaded.SaveWithTrans();
            Assert.Equal("nowhere", new ParameterBindSchema(schema.Schema_ID).GetParameter("ORG_UNIT").Value);
            Assert.Equal(0f, new ParameterBindSchema(schema.Schema_ID).GetCalculateResult());

            loaded.Delete();
            // No rows read as null.
            Assert.Null(ParameterBindSchema.GetSchemaByTarget(targetID));
            Assert.Null(ParameterValue.GetParameterValue(schema.Schema_ID));
        }

        [Fact]
        public void Granting_a_schema_gives_its_unit_and_chart_once_and_revoking_takes_them_away()
        {
            string unitCode = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unitID = AddUnit(unitCode);
            Guid targetID = AddTarget();
            ParameterBindSchema schema = AddSchema(targetID, unitCode);

            TargetCategory category = new TargetCategory();
            category.CategoryName = "Category " + unitCode;
            category.SerialCode = unitCode;
            category.CiteBindSchema(schema.Schema_ID);
            category.SaveWithTrans();
            Assert.Single(new TargetCategory(category.Category_ID).GetAllCitedBindSchema());

            Guid emID = Guid.NewGuid();
            UserGrantManager.GrantBindSchema(emID, category.Category_ID, schema.Schema_ID, 1);
            Assert.True(EmpUnitSetting.ExistUnitSetting(emID, category.Category_ID, schema.Schema_ID));
            Assert.True(EmpTargetSetting.ExistTargetSetting(emID, category.Category_ID, schema.Schema_ID));
            Assert.Equal(1, EmpTargetSetting.GetMaxSerial(emID));
            Assert.Single(UserGrantManager.GetUserAllGrantedSchema(emID));

            // A second grant of the same schema adds no second unit or chart.
            UserGrantManager.GrantBindSchema(emID, category.Category_ID, schema.Schema_ID, 0);
            Assert.Equal(1, EmpTargetSetting.GetMaxSerial(emID));
            Assert.Single(UserGrantManager.GetUserAllGrantedSchema(emID));

            UserGrantManager.RevokeUserGrantedBindSchema(emID, category.Category_ID, schema.Schema_ID);
            Assert.False(EmpUnitSetting.ExistUnitSetting(emID, category.Category_ID, schema.Schema_ID));
            Assert.Equal(0, EmpTargetSetting.GetMaxSerial(emID));
            Assert.Null(UserGrantManager.GetUserAllGrantedSchema(emID));

            TargetCategory.DeleteCategory(category.Category_ID);
            Assert.False(TargetCategory.Exist("Category_ID", category.Category_ID.ToString()));
            schema.Delete();
        }

        [Fact]
        public void Removing_a_statistics_user_takes_away_the_grants_and_the_mail_recipient()
        {
            string unitCode = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AddUnit(unitCode);
            ParameterBindSchema schema = AddSchema(AddTarget(), unitCode);
            TargetCategory category = new TargetCategory();
            category.CategoryName = "Category " + unitCode;
            category.SerialCode = unitCode;
            category.CiteBindSchema(schema.Schema_ID);
            category.SaveWithTrans();

            Guid emID = Guid.NewGuid();
            GrantUser.AddUser(emID);
            Assert.Contains(emID, GrantUser.GetAllUser().ToArray());
            UserGrantManager.GrantBindSchema(emID, category.Category_ID, schema.Schema_ID, 1);
            DbUtils.RunCommand("INSERT INTO hrindex_recipient (id, recipientid) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("id", Guid.NewGuid()), DbUtils.MakeGuidInParam("recipientid", emID));

            GrantUser.DeleteUser(emID);
            ArrayList users = GrantUser.GetAllUser();
            Assert.True(users == null || !users.Contains(emID));
            Assert.Null(UserGrantManager.GetUserAllGrantedSchema(emID));
            Assert.False(EmpUnitSetting.ExistUnitSetting(emID, category.Category_ID, schema.Schema_ID));
            Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM hrindex_recipient WHERE recipientid = ?",
                DbUtils.MakeGuidInParam("recipientid", emID)), -1));

            TargetCategory.DeleteCategory(category.Category_ID);
            schema.Delete();
        }

        // The statistics scheduler (TimingTrigger) moves a yearly rule whose day has passed to that
        // day of the next year.
        [Fact]
        public void A_yearly_rule_whose_day_has_passed_runs_next_year()
        {
            ReCalculateRegular rule = new ReCalculateRegular();
            rule.ExecuteType = RegularExecuteType.EachYearQuarterMonthDay;
            rule.WhichQuarter = 1;
            rule.WhichMonth = 1;
            rule.WhichDay = 1;
            rule.ExecuteTime = DateTime.Today;
            Assert.Equal(new DateTime(DateTime.Today.Year + 1, 1, 1), rule.GetNextExecuteTime());
        }

        [Fact]
        public void A_target_is_read_listed_and_computed_by_the_calculator_named_by_its_code()
        {
            Guid targetID = AddTarget();
            Target target = new Target(targetID);
            Assert.Equal("Dimission rate", target.Name);
            Assert.Contains(Target.List().ToArray(), t => ((Target)t).Target_ID == targetID);

            DateTime start, end;
            target.GetStaticStartAndEndTime(out start, out end);
            DateTime monthFirstDay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Assert.Equal(monthFirstDay.AddMonths(-1), start);
            Assert.Equal(monthFirstDay.AddDays(-1), end);

            Hashtable query = new Hashtable();
            query["ORG_UNIT"] = "nowhere";
            query["In_Position_Type"] = "1";
            query["STATIC_START_TIME"] = "2026-01-01";
            query["STATIC_END_TIME"] = "2026-01-31";
            query["DATABUILD_START_TIME"] = "2026-02-01";
            query["DATABUILD_END_TIME"] = "2026-03-01";
            Assert.Equal(0f, target.QueryResult(query));

            DbUtils.RunCommand("UPDATE HR_TS_Target SET Code = 'NoSuchCalculator' WHERE Target_ID = ?", DbUtils.MakeGuidInParam("Target_ID", targetID));
            Assert.ThrowsAny<Exception>(() => new Target(targetID).QueryResult(query));
            Assert.Throws<ArgumentNullException>(() => new Target(Guid.NewGuid()));
        }

        // The average age, service time and training hours statistics: a target coded AvgAge, AvgServiceTime or
        // AvgTrainClassHours is answered by the class of that name with the unit's stored result of the period.
        [Fact]
        public void The_average_statistics_answer_with_the_units_stored_result()
        {
            string unitCode = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unitID = AddUnit(unitCode);
            decimal value = 30m;
            foreach (string code in new[] { "AvgAge", "AvgServiceTime", "AvgTrainClassHours" })
            {
                Guid targetID = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HR_TS_Target (Target_ID, Name, Code) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("T", targetID),
                    DbUtils.MakeNVarCharInParam("N", code, 50), DbUtils.MakeNVarCharInParam("C", code, 50));
                DbUtils.RunCommand(@"INSERT INTO HR_TS_StaticData (Unit_ID, Target_ID, StaticStartTime, StaticEndTime, DataBuildTime, Result)
                    VALUES (?, ?, ?, ?, ?, ?)", DbUtils.MakeGuidInParam("U", unitID), DbUtils.MakeGuidInParam("T", targetID),
                    DbUtils.MakeDateTimeInParam("S", new DateTime(2026, 1, 1)), DbUtils.MakeDateTimeInParam("E", new DateTime(2026, 1, 31)),
                    DbUtils.MakeDateTimeInParam("B", new DateTime(2026, 2, 10)), DbUtils.MakeDecimalInParam("R", value));
                Hashtable parameters = new Hashtable();
                parameters["ORG_UNIT"] = unitCode;
                parameters["STATIC_START_TIME"] = "2026-01-01";
                parameters["STATIC_END_TIME"] = "2026-01-31";
                parameters["DATABUILD_START_TIME"] = "2026-02-01";
                parameters["DATABUILD_END_TIME"] = "2026-03-01";
                Assert.Equal((float)value, new Target(targetID).QueryResult(parameters));
                parameters["STATIC_START_TIME"] = "2025-12-01";
                Assert.Equal(0f, new Target(targetID).QueryResult(parameters));
                value += 1.5m;
            }
        }

        // WebSalaryTargetInfo's recalculation of the average targets (SP_HR_TS_StaticAvg): last month's row of each unit, over
        // the employees in service whose primary post is in the unit or below it; an employee out of service is not counted.
        [Fact]
        public void Recalculating_the_averages_stores_each_units_result_of_last_month()
        {
            string code = "A" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid sub = AddUnit(code + ".01");
            AddUnit(code);
            Guid position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, UnitID, Name) VALUES (?, ?, '专员')", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeGuidInParam("U", sub));
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1), last = first.AddMonths(1).AddDays(-1);
            foreach (object[] e in new[] { new object[] { 30, 24, 1, 6m }, new object[] { 40, 66, 1, 2.5m }, new object[] { 60, 120, 2, 9m } })
            {
                Guid emp = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Birthday, Status) VALUES (?, '员工', ?, ?)", DbUtils.MakeGuidInParam("E", emp),
                    DbUtils.MakeDateTimeInParam("B", last.AddYears(-(int)e[0])), DbUtils.MakeInt32InParam("S", (int)e[2]));
                DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, EnterDate) VALUES (?, ?)", DbUtils.MakeGuidInParam("E", emp),
                    DbUtils.MakeDateTimeInParam("D", last.AddMonths(-(int)e[1])));
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("E", emp),
                    DbUtils.MakeGuidInParam("P", position));
                foreach (DateTime end in new[] { first.AddDays(9), first.AddDays(-1) })
                    DbUtils.RunCommand("INSERT INTO HR_TR_EmpTrainNote (ID, EmployeeID, ClassHours, EndDate) VALUES (?, ?, ?, ?)",
                        DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("E", emp), DbUtils.MakeDecimalInParam("H", (decimal)e[3]),
                        DbUtils.MakeDateTimeInParam("D", end));
            }
            Hashtable query = new Hashtable();
            query["STATIC_START_TIME"] = first.ToString("yyyy-MM-dd");
            query["STATIC_END_TIME"] = last.ToString("yyyy-MM-dd");
            query["DATABUILD_START_TIME"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            query["DATABUILD_END_TIME"] = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd");
            foreach (object[] average in new[] { new object[] { "AvgAge", 35f }, new object[] { "AvgServiceTime", 3.75f }, new object[] { "AvgTrainClassHours", 4.25f } })
            {
                Guid targetID = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HR_TS_Target (Target_ID, Name, Code) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("T", targetID),
                    DbUtils.MakeNVarCharInParam("N", (string)average[0], 50), DbUtils.MakeNVarCharInParam("C", (string)average[0], 50));
                new Target(targetID).HandCalculate();
                new Target(targetID).HandCalculate();
                foreach (string unit in new[] { code, code + ".01" })
                {
                    query["ORG_UNIT"] = unit;
                    Assert.Equal((float)average[1], new Target(targetID).QueryResult(query));
                }
                Assert.Equal(2L, Convert.ToInt64(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_TS_StaticData S JOIN ORG_Unit U ON U.ID = S.Unit_ID WHERE S.Target_ID = ? AND U.Code LIKE ?",
                    DbUtils.MakeGuidInParam("T", targetID), DbUtils.MakeNVarCharInParam("C", code + "%", 80))));
            }
        }
    }
}
