using System;
using System.Data;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The jobs of the report filter page (Public/ReportFilter.aspx), through the facade as the page joins it: the report's
    /// definition (FilterXmlDoc), a scheme's content (SchemaContentParser.CreateSchema) saved with FilterSchema, read back by
    /// the lists (SchemaSessionFactory, SchemaConvert, SchemaContentParser) and the rows they then list.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ReportFilterJobTests
    {
        private readonly Guid user = Guid.NewGuid();
        private readonly string account;
        private readonly string token = Guid.NewGuid().ToString("N").Substring(0, 6);

        public ReportFilterJobTests()
        {
            TestDatabase.Connect();
            account = "f" + user.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", user),
                DbUtils.MakeNVarCharInParam("Account", account, 50));
        }

        private static DataTable Select(string sql)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }

        // The content the page builds: CreateSchema(advance), the definition's From, a column and a condition of its variables.
        private static XmlDocument Content(XmlNode report, string advance, XmlElement column, XmlElement condition, string value)
        {
            XmlDocument content = SchemaContentParser.CreateSchema(advance);
            content.DocumentElement.SelectSingleNode("From/FromTable").InnerText = report.SelectSingleNode("From/FromTable").InnerText;
            XmlElement select = content.CreateElement("Field");
            foreach (string[] a in new[] { new[] { "tableName", "table" }, new[] { "sysName", "field" }, new[] { "showName", "fieldName" },
                new[] { "refTable", "refTable" }, new[] { "refField", "refField" }, new[] { "showField", "showField" } })
                select.SetAttribute(a[0], column.GetAttribute(a[1]));
            content.DocumentElement.SelectSingleNode("Select").AppendChild(select);
            XmlElement where = content.CreateElement("Field");
            foreach (string[] a in new[] { new[] { "left", "" }, new[] { "tableName", condition.GetAttribute("table") }, new[] { "sysName", condition.GetAttribute("field") },
                new[] { "compare", "like" }, new[] { "valueType", condition.GetAttribute("valueType") }, new[] { "value", value }, new[] { "right", "" }, new[] { "link", "" } })
                where.SetAttribute(a[0], a[1]);
            content.DocumentElement.SelectSingleNode("Where").AppendChild(where);
            return content;
        }

        // 离职人员 narrowed by a name: the scheme saved as the personal default is what the dimission list reads back, its SQL
        // (joined to v_Report_StatInfo as the list joins it) lists the matching dimissioned employees; a second scheme of the
        // name is found existing, and the scheme is deleted.
        [Fact]
        public void A_name_condition_saved_as_the_default_narrows_the_dimission_list()
        {
            TestDatabase.SignIn(account);
            try
            {
                foreach (string name in new[] { "甲" + token, "乙" + token + "乙", "丙" })
                {
                    Guid employee = Guid.NewGuid(), bill = Guid.NewGuid();
                    DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 2)", DbUtils.MakeGuidInParam("EM_ID", employee),
                        DbUtils.MakeNVarCharInParam("Name", name, 50));
                    DbUtils.RunCommand("INSERT INTO Wf_biz_DimissionInfo (ID, EM_ID, IsValidStatus) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("ID", bill),
                        DbUtils.MakeGuidInParam("EM_ID", employee));
                    DbUtils.RunCommand("INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, IsCurStatus, ProcessID) VALUES (?, ?, 1, ?)",
                        DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeGuidInParam("ProcessID", bill));
                }
                XmlNode report = new FilterXmlDoc().GetXmlDoc("DimissionEmployeeReport", account).SelectSingleNode("/ReportList/Report");
                XmlDocument content = Content(report, "~~~~~~~~~~~", (XmlElement)report.SelectSingleNode("Project/Variable[@field='EmployeeName']"),
                    (XmlElement)report.SelectSingleNode("Condition/Variable[@table='v_Report_StatInfo' and @field='EmployeeName']"), "'%" + token + "%'");
                Guid id = Guid.NewGuid();
                FilterSchema.CreateSchema(id, user, "按姓名", "DimissionEmployeeReport", false, false, false, content.OuterXml, "", "", "");
                FilterSchema.SetAsPersonalDefault(id.ToString(), user.ToString(), "DimissionEmployeeReport");

                string sql = new SchemaContentParser(SchemaSessionFactory.Instance.GetSchemaContentFromSession("DimissionEmployeeReport"), true).Sql;
                sql = sql.Insert(sql.IndexOf("WHERE"), "INNER JOIN v_Report_StatInfo ON v_Report_StatInfo.EM_ID = HR_V_OutOfPosition_Relation.EM_ID\n");
                DataTable rows = Select(sql + " AND HR_V_OutOfPosition_Relation.Status = 2 ORDER BY 1");
                Assert.Equal(new object[] { "乙" + token + "乙", "甲" + token }, new object[] { rows.Rows[0][0], rows.Rows[1][0] });
                Assert.Equal(2, rows.Rows.Count);

                Assert.True(FilterSchema.IsExistUserScheme("按姓名", user, "DimissionEmployeeReport"));
                Assert.True(FilterSchema.CanBeDelete(id.ToString(), user.ToString()));
                FilterSchema.Drop(id);
                Assert.False(FilterSchema.IsExistUserScheme("按姓名", user, "DimissionEmployeeReport"));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // 考勤记录: the attendance record report's definition offers the record table's catalogue items (011-attendance.sql)
        // as the list names them, the table it reads and its advanced page.
        [Fact]
        public void The_attendance_record_definition_offers_the_record_fields()
        {
            TestDatabase.SignIn(account);
            try
            {
                XmlNode report = new FilterXmlDoc().GetXmlDoc("YGKQ", account).SelectSingleNode("/ReportList/Report");
                Assert.Equal("HM_EM_Attendance_Records", report.SelectSingleNode("From/FromTable").InnerText);
                Assert.NotNull(report.SelectSingleNode("Condition/Variable[@table='HM_Employees' and @field='Code']"));
                Assert.NotNull(report.SelectSingleNode("Condition/Variable[@table='HM_EM_Attendance_Records' and @field='AttendDays']"));
                Assert.NotNull(report.SelectSingleNode("Sort/Variable[@table='ORG_Unit' and @field='Code']"));
                Assert.NotNull(report.SelectSingleNode("Project/Variable[@table='HM_Employees' and @field='Name']"));
                Assert.Equal("../Attendance/AttendanceReport_Advance.aspx", report.SelectSingleNode("HighLevel").InnerText);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // 使用_静薪: the salary usage definition offers the appraisal fields of the catalogue as conditions, each naming its
        // column as the catalogue writes it.
        [Fact]
        public void The_salary_usage_definition_names_the_appraisal_columns_as_they_are()
        {
            Guid table = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Tables (ID, Name, Sys_Table_Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", table),
                DbUtils.MakeNVarCharInParam("Name", "考核汇总", 100), DbUtils.MakeNVarCharInParam("Sys", "APD_Gather", 100));
            DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("TableID", table), DbUtils.MakeNVarCharInParam("Name", "总分", 100),
                DbUtils.MakeNVarCharInParam("Sys", "TotalScore", 100), DbUtils.MakeNVarCharInParam("DataType", "decimal", 50));

            XmlNode report = new FilterXmlDoc().GetXmlDoc("PAIUsingJX", account).SelectSingleNode("/ReportList/Report");
            Assert.NotNull(report.SelectSingleNode("Condition/Variable[@table='APD_Gather' and @field='TotalScore']"));
        }

        // The contract list (HTGL) narrowed by a condition of its definition: the contract number, as the list's SQL names
        // the contract table.
        [Fact]
        public void The_contract_list_is_narrowed_by_its_contract_number()
        {
            TestDatabase.SignIn(account);
            try
            {
                foreach (string serial in new[] { "HT-" + token + "-1", "HT-" + token + "-2", "HT-X-" + token })
                    DbUtils.RunCommand("INSERT INTO HM_EM_Contracts (ID, SerialNo) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                        DbUtils.MakeNVarCharInParam("SerialNo", serial, 100));
                XmlNode report = new FilterXmlDoc().GetXmlDoc("HTGL", account).SelectSingleNode("/ReportList/Report");
                XmlDocument content = Content(report, "~~~false", (XmlElement)report.SelectSingleNode("Project/Variable[@field='serialno']"),
                    (XmlElement)report.SelectSingleNode("Condition/Variable[@table='s__HM_EM_Contracts' and @field='serialno']"), "'HT-" + token + "%'");

                DataTable rows = Select("SELECT " + SchemaConvert.GetSqlSelect(content) + " FROM HM_EM_Contracts s__HM_EM_Contracts WHERE "
                    + SchemaConvert.GetSqlWhere(content) + " ORDER BY 1");
                Assert.Equal(new object[] { "HT-" + token + "-1", "HT-" + token + "-2" }, new object[] { rows.Rows[0][0], rows.Rows[1][0] });
                Assert.Equal(2, rows.Rows.Count);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // The unit actual-detail list: a period and a unit chosen on ActualDetailAdvance ("period~'id'~business type~'id'~unit~'id'~
        // examType~busitype") list that unit's business data of the period, as ActualDetailList filters the unit view; the
        // definition names the unit report's fields.
        [Fact]
        public void A_period_and_a_unit_chosen_list_their_business_data()
        {
            TestDatabase.SignIn(account);
            try
            {
                Guid busiType = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid(), unit = Guid.NewGuid(), other = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO AP_BusiType (ID, Name) VALUES (?, '销售')", DbUtils.MakeGuidInParam("ID", busiType));
                foreach (Guid period in new[] { first, second })
                    DbUtils.RunCommand("INSERT INTO AP_ActualPeriod (ID, Name) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", period),
                        DbUtils.MakeNVarCharInParam("Name", period.ToString("N"), 100));
                foreach (Guid u in new[] { unit, other })
                {
                    DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, '部门')", DbUtils.MakeGuidInParam("ID", u),
                        DbUtils.MakeNVarCharInParam("Code", "A." + u.ToString("N"), 400));
                    foreach (Guid period in new[] { first, second })
                        DbUtils.RunCommand("INSERT INTO AP_ActualDetail (ID, PeriodID, EmpID, BusiTypeID, ExamType) VALUES (?, ?, ?, ?, 1)",
                            DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("PeriodID", period), DbUtils.MakeGuidInParam("EmpID", u),
                            DbUtils.MakeGuidInParam("BusiTypeID", busiType));
                }
                string advance = "一季度~'" + first + "'~销售~'" + busiType + "'~部门~'" + unit + "'~1~busitype";
                XmlDocument content = SchemaContentParser.CreateSchema(advance);
                Guid id = Guid.NewGuid();
                FilterSchema.CreateSchema(id, user, "一季度", "UnitActualReport", false, false, false, content.OuterXml, "", "", "");
                XmlNode report = new FilterXmlDoc(1, id).GetXmlDoc("UnitActualReport", account).SelectSingleNode("/ReportList/Report");
                Assert.NotNull(report.SelectSingleNode("Condition/Variable[@table='HR_V_AP_Report_ActualUnitDetail' and @field='UnitName' and @fieldName='组织单元名称']"));

                string[] chosen = SchemaConvert.GetSqlAdvance(new FilterSchema(id).Content).Split('~');
                DataTable rows = Select("SELECT ActualPeriodID, EM_ID FROM HR_V_AP_Report_ActualUnitDetail WHERE ActualPeriodID IN (" + chosen[1]
                    + ") AND EM_ID IN (" + chosen[5] + ")");
                Assert.Equal(new object[] { first, unit }, new object[] { rows.Rows[0][0], rows.Rows[0][1] });
                Assert.Equal(1, rows.Rows.Count);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
