using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class PersonnelInfoTests
    {
        public PersonnelInfoTests()
        {
            TestDatabase.Connect();
        }

        private static readonly DateTime Today = DateTime.Today;
        private static readonly Guid BaseInfoTable = new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F");
        private static readonly Guid WorkInfoTable = new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD");

        private static Guid NewEmployee(string suffix)
        {
            Guid company = Company.Create(Guid.Empty, "公司" + suffix, Today, "C" + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty,
                Guid.Empty, "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid position = PrincipalPosition.Create("专员", company, Guid.Empty, 1, Guid.Empty);
            return Employee.Create("i" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "王五", "Code", "I" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
        }

        // The employee list and InfoMain: an administrator sees every personnel information table; under data rights an
        // employee sees the tables a data-right scheme given to him allows, with the scheme's right, and no others.
        [Fact]
        public void An_employee_sees_the_information_tables_his_data_right_scheme_allows()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid emid = NewEmployee(suffix);
            TableFactory tables = new TableFactory();
            DataTable all = tables.GetAdministratorRightTables();
            Assert.Contains(all.Rows.Cast<DataRow>(), r => r["sys_table_name"].ToString() == "HM_Employees" && r["RightType"].ToString() == "2");
            Assert.Empty(tables.GetRightTables(emid).Rows);

            Guid scheme = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_DataRightScheme (FID, FNumber, FName) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("FID", scheme),
                DbUtils.MakeNVarCharInParam("FNumber", suffix, 50), DbUtils.MakeNVarCharInParam("FName", "方案" + suffix, 50));
            DbUtils.RunCommand("INSERT INTO HRMS_DataRightScheme_Table (FID, FSchemeID, FTableID, FRightType) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeGuidInParam("FSchemeID", scheme), DbUtils.MakeGuidInParam("FTableID", WorkInfoTable));
            DbUtils.RunCommand("INSERT INTO HRMS_DataRightScheme_Employee (FID, FDataRightSchemeID, FEmployeeID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeGuidInParam("FDataRightSchemeID", scheme), DbUtils.MakeGuidInParam("FEmployeeID", emid));

            DataRow granted = tables.GetRightTables(emid).Rows.Cast<DataRow>().Single();
            Assert.Equal("HM_Em_WorkInfo", granted["sys_table_name"].ToString());
            Assert.Equal("1", tables.GetTableRight(emid, WorkInfoTable).Rows[0]["rightType"].ToString());
            Assert.Equal("", tables.GetTableRight(emid, BaseInfoTable).Rows[0]["rightType"].ToString());
        }

        // 后备人才's InfoMain (HasRight): a user who manages the unit R (an operation user, whose range is his managed unit's
        // code) has no right to an employee of the unit Q.R, whose code holds R but does not start with it.
        [Fact]
        public void A_managed_code_inside_another_units_code_gives_no_right_to_its_employee()
        {
            string code = "R" + Guid.NewGuid().ToString("N").Substring(0, 8), account = "op" + code;
            Guid managed = Guid.NewGuid(), other = Guid.NewGuid(), emid = Guid.NewGuid();
            foreach (var unit in new[] { Tuple.Create(managed, code), Tuple.Create(other, "Q." + code) })
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", unit.Item1),
                    DbUtils.MakeNVarCharInParam("Code", unit.Item2, 80), DbUtils.MakeNVarCharInParam("Name", unit.Item2, 80));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '赵六', 4)", DbUtils.MakeGuidInParam("EM_ID", emid));
            DbUtils.RunCommand("INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, UnitID, IsCurStatus) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("UnitID", other));
            var user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.CreateUser(account, "pw");
            DbUtils.RunCommand("UPDATE HRMS_Users SET IsAdmin = 4 WHERE ID = ?", DbUtils.MakeGuidInParam("ID", user.ID));
            DbUtils.RunCommand("INSERT INTO HRMS_SysManage (UserID, UnitID) VALUES (?, ?)", DbUtils.MakeGuidInParam("UserID", user.ID), DbUtils.MakeGuidInParam("UnitID", managed));
            user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(account);

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("InfoMain.aspx", "http://127.0.0.1/ReserveManage/InfoMain.aspx", ""), new HttpResponse(System.IO.TextWriter.Null));
            HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(account), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                HttpContext.Current.Session["User"] = user;
                var page = new HrWebUIV92.ReserveManage.InfoMain();
                const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;
                page.GetType().GetField("m_emid", Own).SetValue(page, emid.ToString());
                page.GetType().GetField("_user", Own).SetValue(page, user);
                Assert.False((bool)page.GetType().GetMethod("HasRight", Own).Invoke(page, null));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // InfoMain (人事档案) under data rights, opened by a user tied to no employee: the menu offers 人事档案 alone, with no table.
        [Fact]
        public void Info_main_under_data_rights_opens_for_a_user_tied_to_no_employee()
        {
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user =
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.CreateUser("n" + Guid.NewGuid().ToString("N").Substring(0, 10), "first1");
            HrWebUIV92.HumanManage.InfoMain page = new HrWebUIV92.HumanManage.InfoMain();
            const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;
            foreach (string name in new[] { "ddl_info1", "ddl_info2" })
                page.GetType().GetField(name, Own).SetValue(page, new System.Web.UI.WebControls.DropDownList());
            page.GetType().GetField("_user", Own).SetValue(page, user);
            page.GetType().GetProperty("IsDataRightControl", Own).SetValue(page, true);

            page.GetType().GetMethod("DDL_Init", Own).Invoke(page, null);
            Assert.Single(((System.Web.UI.WebControls.DropDownList)page.GetType().GetField("ddl_info1", Own).GetValue(page)).Items);
            Assert.Empty(((System.Web.UI.WebControls.DropDownList)page.GetType().GetField("ddl_info2", Own).GetValue(page)).Items);
        }

        // The work-info page saves the dates with no review chosen ("") and then keeps the in-position history's current row
        // (SP_HR_InPositionhistoryInfo 12), which follows a second save instead of adding a row.
        [Fact]
        public void Saving_work_info_keeps_one_current_in_position_row()
        {
            Guid emid = NewEmployee(Guid.NewGuid().ToString("N").Substring(0, 6));
            EmployeeWorkInfo work = new EmployeeWorkInfo(emid);
            foreach (DateTime arrival in new[] { Today.AddDays(-10), Today.AddDays(-3) })
            {
                work.Update(1, Today.AddMonths(-1), Today, arrival, 2, Guid.Empty, work.PrimaryPosition.ID, "", Guid.Empty, Today, Today, Today,
                    Today, Today, "", DateTime.MinValue, DateTime.MinValue, Guid.Empty);
                DbUtils.RunStoredProcedure("SP_HR_InPositionhistoryInfo", DbUtils.MakeInt32InParam("@OptType", 12), DbUtils.MakeGuidInParam("@EmpID", emid),
                    DbUtils.MakeDateTimeInParam("@AppDate", DateTime.MinValue), DbUtils.MakeGuidInParam("@EnterType", Guid.Empty));
            }
            EmployeeWorkInfo saved = new EmployeeWorkInfo(emid);
            Assert.Equal(Today.AddDays(-3), saved.InPositionDate);
            Assert.Equal(0, saved.IsReview);
            DataTable rows;
            DbUtils.RunSelectCommand("SELECT PositionID, InPositionDate FROM Wf_biz_InPositionInfo WHERE EM_ID = ?", out rows, DbUtils.MakeGuidInParam("EM_ID", emid));
            Assert.Equal(Today.AddDays(-3), (DateTime)rows.Rows.Cast<DataRow>().Single()["InPositionDate"]);
        }

        // A contract renewed from the contract form: the form brings the old contract's ID; the renewal is a new current
        // contract and the old one ends.
        [Fact]
        public void Renewing_a_contract_makes_a_new_current_contract_and_ends_the_old_one()
        {
            Guid emid = NewEmployee(Guid.NewGuid().ToString("N").Substring(0, 6));
            Guid category = Guid.NewGuid();
            Table table = new Table(new Guid("95526CA7-4FDB-4584-9138-BC7715938274"));
            Contract first = new Contract();
            first.SetAttribute(table.Fields["EM_ID"], emid);
            first.SetAttribute(table.Fields["ContractCategoryID"], category);
            first.SetAttribute(table.Fields["SerialNo"], "S" + emid.ToString("N"));
            first.SetAttribute(table.Fields["BeginDate"], Today.AddYears(-3));
            first.SetAttribute(table.Fields["EndDate"], Today.AddDays(-1));
            Guid old = first.Create();

            Contract renewal = new Contract();
            renewal.ID = old;
            renewal.SetAttribute(table.Fields["ID"], old);
            renewal.SetAttribute(table.Fields["EM_ID"], emid);
            renewal.SetAttribute(table.Fields["ContractCategoryID"], category);
            renewal.SetAttribute(table.Fields["SerialNo"], "R" + emid.ToString("N"));
            renewal.SetAttribute(table.Fields["ContractStatus"], new Guid("6AFAD56D-1A85-4656-913B-A6FFE352870F"));
            renewal.SetAttribute(table.Fields["BeginDate"], Today);
            renewal.ContinueOrChangeContract(true);

            DataTable rows;
            DbUtils.RunSelectCommand("SELECT ID, SerialNo, IsCurrentStatus, TerminateDate FROM HM_EM_Contracts WHERE EM_ID = ? ORDER BY BeginDate", out rows,
                DbUtils.MakeGuidInParam("EM_ID", emid));
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(old, (Guid)rows.Rows[0]["ID"]);
            Assert.Equal(0, Convert.ToInt32(rows.Rows[0]["IsCurrentStatus"]));
            Assert.Equal(Today.AddDays(-1), (DateTime)rows.Rows[0]["TerminateDate"]);
            Assert.Equal(1, Convert.ToInt32(rows.Rows[1]["IsCurrentStatus"]));
        }

        // Documents searched: the search page returns "name~category~date" (unchosen parts empty) and the document list
        // searches with it: the name (with % inside), the category and the day each narrow the documents filed.
        [Fact]
        public void Documents_are_searched_by_name_category_and_day()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid contracts = Guid.NewGuid(), rules = Guid.NewGuid();
            DateTime day = new DateTime(2024, 5, 6);
            Accessory.Create("劳动合同" + tag, contracts, "text/plain", new byte[] { 1 }, "a.txt", day);
            Accessory.Create("考勤制度" + tag, rules, "text/plain", new byte[] { 2 }, "b.txt", day.AddDays(1));

            Func<string, string[]> names = k => Accessory.GetSearchAccessoryCollection(k).Cast<Accessory>().Select(a => a.Name).ToArray();
            Assert.Equal(new[] { "劳动合同" + tag }, names("合%同" + tag + "~~"));
            Assert.Equal(new[] { "考勤制度" + tag }, names(tag + "~" + rules + "~"));
            Assert.Equal(new[] { "劳动合同" + tag }, names(tag + "~~2024-05-06"));
            Assert.Equal(2, names(tag).Length);
        }

        // A new employee added with base info (NewEmployee's OK button): code, name, ID card, account and password, the
        // position and the dates become the employee in service, his work info, his user and his primary post.
        [Fact]
        public void A_new_employee_gets_his_work_info_user_and_post()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid company = Company.Create(Guid.Empty, "公司" + tag, Today, "N" + tag, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty,
                Guid.Empty, "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid position = PrincipalPosition.Create("文员", company, Guid.Empty, 1, Guid.Empty);
            DateTime enter = new DateTime(2024, 3, 1);

            Guid emid = Employee.Create("K" + tag, "李四", "110101199001011234", "", 1, "n" + tag,
                Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("pw1234"), position, enter, 2, new System.Collections.ArrayList(),
                enter, enter, enter, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, enter);

            Employee employee = Employee.GetEmployee(emid);
            Assert.Equal("李四", employee.Name);
            Assert.Equal(enter, employee.WorkInfo.EnterDate);
            Assert.Equal(position, employee.PrimaryPosition.ID);
            Assert.Equal(emid, DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FEmpID FROM HRMS_Users WHERE Account = ?",
                DbUtils.MakeNVarCharInParam("Account", "n" + tag, 50))));
        }

        // My team: the juniors of an employee's post join his team once (a second add is refused), with their posts.
        [Fact]
        public void A_team_takes_the_juniors_once()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid boss = NewEmployee(tag);
            Guid bossPost = Employee.GetEmployee(boss).PrimaryPosition.ID;
            Guid junior = Guid.NewGuid(), juniorPost = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, 'J01', '赵六', 1)", DbUtils.MakeGuidInParam("ID", junior));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, ParentID) VALUES (?, '助理', ?)", DbUtils.MakeGuidInParam("ID", juniorPost),
                DbUtils.MakeGuidInParam("ParentID", bossPost));
            Position.AddOwner(juniorPost, junior);

            var team = new Kingdee.ERP.HRMS.BusinessFacade.MyHR.MyTeam();
            DataRow row = team.AutoAddDefMember(Guid.NewGuid().ToString(), boss.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(junior, DbUtils.GetGuidValue(row["EM_ID"]));
            Assert.Equal("助理", row["PosName"].ToString());
            Assert.Contains("已在团队中", team.AddMyTeamMember(junior + "\t\n赵六\t\n0\n" + boss));
        }

        // The reserve talents (ReserveManage/EmployeeList): a talent entered in the reserve table (AD248BA8…) is listed for the
        // post he may take over, with the names the list shows and searches: his name, the post, its unit and his own post.
        [Fact]
        public void A_reserve_talent_is_listed_for_his_relay_post()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid emid = NewEmployee(tag);
            Guid post = Employee.GetEmployee(emid).PrimaryPosition.ID;
            DbUtils.RunCommand("INSERT INTO HR_MothballManpower (ID, EM_ID, FRelayPositionID, FPositionOrder) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("Post", post));

            DataRow row = Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem.MothballManpower.GetReserveListByPositionID(post).Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { "王五", "专员", "公司" + tag, "专员" }, new[] { row["EmployeeName"], row["RelayPositionName"], row["UnitName"],
                row["CurrPositionName"] }.Select(v => v.ToString()).ToArray());
        }

        // Batch modify of several tables (EmployeeBatchModifyMultiChild): the multi-row input control shows the fields the batch
        // filter chose but saves each row by the table's key columns, which the filter keeps; a row's key is written as a quoted
        // Guid whatever type the control holds for it after its first row.
        [Fact]
        public void The_batch_filter_keeps_the_reserve_tables_keys()
        {
            TableFactory factory = new TableFactory();
            TableFieldCollection chosen = new TableFieldCollection();
            chosen.Add(TableField.GetTableField("HR_MothballManpower", "FRemark"));
            DataTable fields = factory.GetFieldsFromFieldCollection(factory.GetFields(new Guid("AD248BA8-2428-435C-A966-DDA67B3CEF11")), chosen);

            Assert.Equal(new[] { "EM_ID", "FRemark", "ID" }, fields.Rows.Cast<DataRow>().Select(r => r["SysName"].ToString()).OrderBy(n => n).ToArray());
            Guid row = Guid.NewGuid();
            Assert.Equal("'" + row + "'", TableFactory.GetValueSql(SqlDbType.BigInt, row));
        }

        // The workflow client's lists of leave and overtime types (ClientGetData): a code table's IDs and names, narrowed by
        // the page's fixed " and …" condition when it gives one.
        [Fact]
        public void A_code_tables_names_are_listed_under_the_pages_condition()
        {
            Guid category = Guid.NewGuid(), code = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_Base_PublicCode (FID, FCategoryTypeID, FName) VALUES (?, ?, '调休')", DbUtils.MakeGuidInParam("FID", code),
                DbUtils.MakeGuidInParam("FCategoryTypeID", category));
            TableFactory tables = new TableFactory();
            DataRow row = tables.GetTableData("HR_Base_PublicCode", "FID", "FName", "and FCategorytypeID='" + category + "'").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { code, "调休" }, row.ItemArray);
            Assert.Contains(tables.GetTableData("HR_Base_PublicCode", "FID", "FName", "").Rows.Cast<DataRow>(), r => (Guid)r["FID"] == code);
        }
    }

    [Collection(TestDatabase.Collection)]
    public class PayItemTests
    {
        public PayItemTests()
        {
            TestDatabase.Connect();
        }

        private static void Run(string sql, params int[] values)
        {
            DbUtils.RunCommand(sql, values.Select(v => DbUtils.MakeInt32InParam("p", v)).ToArray());
        }

        // The pay item pages: a payroll user who is no administrator and checks item rights sees, among the payroll-data
        // items, only those he has a right to, and of them the redeploy items; the pay-type list shows the pay categories
        // with their period, and the note settings list the résumé templates by name.
        [Fact]
        public void A_payroll_user_sees_the_items_he_has_rights_to_and_the_pay_categories()
        {
            int user = new Random().Next(100000, 900000);
            string account = "pay" + user;
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, PayUserID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeNVarCharInParam("Account", account, 50), DbUtils.MakeInt32InParam("PayUserID", user));
            Run("INSERT INTO t_User (FUserID, FName, FDataVokeType) VALUES (?, 'u', 2)", user);
            foreach (int[] item in new[] { new[] { user, 1, 1 }, new[] { user + 1, 1, 0 }, new[] { user + 2, 0, 1 } })
                Run("INSERT INTO t_PAItem (FItemID, FItemName, FEmpField, FIsPayRollData, FIsRedeployData, FDataType, FFieldType) VALUES (?, 'i', 'F', ?, ?, 3, 1)", item);
            Run("INSERT INTO t_PaItemRight (FItemID, FUserID, FType) VALUES (?, ?, 0)", user, user);
            Run("INSERT INTO t_PaItemRight (FItemID, FUserID, FType) VALUES (?, ?, 3)", user + 1, user);
            Run("INSERT INTO t_PA_Pama (FClsID, FClsName, FYear, FPeriod, FPutNo, FMulti) VALUES (?, '月薪', 2024, 5, 1, 0)", user);

            Assert.True(PAItem.GetUserIsRight(user));
            Assert.Equal(new[] { user, user + 1 }, PAItem.GetList(account).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FItemID"])).ToArray());
            DataRow redeploy = PAItem.GetRedeployPayItem(account).Rows.Cast<DataRow>().Single();
            Assert.Equal(user, Convert.ToInt32(redeploy["FItemID"]));
            Assert.Equal("True", redeploy["FIsRedeployData"].ToString());

            DataRow cls = PAItem.GetClsData(0).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["FClsID"]) == user);
            Assert.Equal(5, Convert.ToInt32(cls["FPeriod"]));

            DbUtils.RunCommand("INSERT INTO t_Note (FName, FType) VALUES (?, '职员简历表（人力资源）')", DbUtils.MakeNVarCharInParam("FName", "简历" + user, 50));
            Assert.Contains(Report.GetNoteInfo("职员简历表（人力资源）").Rows.Cast<DataRow>(), r => r[0].ToString() == "简历" + user);
        }
    }
}
