using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;
using HttpContext = System.Web.HttpContext;
using Mail = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message;
using Notice = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings;
using TextBox = System.Web.UI.WebControls.TextBox;
using Hidden = System.Web.UI.HtmlControls.HtmlInputHidden;
using Literal = System.Web.UI.WebControls.Literal;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class SysManageTests
    {
        // The position 人事专员 and its holder 张三 of db/schema/zz-login-data.sql.
        private static readonly Guid Position = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201");
        private static readonly Guid Employee = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");

        public SysManageTests()
        {
            TestDatabase.Connect();
        }

        private static string Code()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static object Scalar(string sql, Guid id)
        {
            return DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("@ID", id));
        }

        // As UserCreate.aspx, UserModify.aspx (stop, start, rename) and UserChangePassword.aspx do.
        [Fact]
        public void A_user_is_created_stopped_started_renamed_and_given_a_new_password()
        {
            string account = "u" + Code();
            Assert.False(User.Exists(account));
            User user = User.CreateUser(account, "first1");
            Assert.NotNull(user);
            Assert.True(User.Exists(account));
            Assert.True(User.Exists(user.ID));

            user.setAccountStop(true);
            Assert.Equal((int)User.UserState.Admin, User.GetUser(user.ID).IsStop);
            user.setAccountStop(false);
            Assert.Equal((int)User.UserState.Normal, User.GetUser(user.ID).IsStop);

            user.Update(account + "x", "clerk");
            User read = User.GetUser(user.ID);
            Assert.Equal(account + "x", read.Account);
            Assert.Equal("clerk", read.Description);
            Assert.False(User.Exists(account));

            read.SetPassword("second2");
            byte[] hash = (byte[])Scalar("SELECT PasswordHashValue FROM HRMS_Users WHERE ID = ?", user.ID);
            Assert.Equal(Kingdee.ERP.HRMS.SystemFrameworks.Security.Cryptography.GetHashValue("second2"), hash);
        }

        private static Guid NewRight(string name)
        {
            Guid right = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Permissions (ID, Name, RightType) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("@ID", right), DbUtils.MakeNVarCharInParam("@Name", name, 100));
            return right;
        }

        private static bool EmployeeHolds(Guid right)
        {
            return Right.GetEmpRightRange(Employee).Rows.Cast<DataRow>().Any(r => (Guid)r["RightID"] == right);
        }

        // As UserGroupCreate.aspx, UserGroupMemberList.aspx (add a position), PermissionTree.aspx
        // (Type=1: the ticked rights are added, the others taken back) do; the sign-in hands the
        // employee's rights (LoginInfo: GetEmpRightRange) to ValidatePermission.
        [Fact]
        public void Rights_given_to_a_group_and_taken_back_reach_the_employees_of_its_positions()
        {
            string keptName = "r" + Code();
            Guid kept = NewRight("menu-" + keptName), dropped = NewRight("r" + Code());
            string name = "g" + Code();
            Assert.False(RightGroup.ExistName(name));
            Guid id = RightGroup.SetGroup(name, "clerks", 0);
            Assert.True(RightGroup.ExistName(name));
            try
            {
                RightGroup group = new RightGroup(id);
                group.SetPositions(new string[] { Position.ToString() });
                group.SetRights(new string[] { kept.ToString(), dropped.ToString() });
                Assert.Contains(RightGroup.List(Position).Cast<RightGroup>(), g => g.ID == id);
                Assert.True(EmployeeHolds(kept) && EmployeeHolds(dropped));

                string[] ticked = { kept.ToString() };
                group.SetRights(ticked);
                group.DeleteRight(group.Rights().Cast<Right>().Where(r => !ticked.Contains(r.ID.ToString())).Select(r => r.ID.ToString()).ToArray());
                Assert.Equal(new[] { kept }, group.Rights().Cast<Right>().Select(r => r.ID).ToArray());
                // As UserGroupPermissionList.aspx lists them: the name after its menu prefix.
                Assert.Equal(keptName, group.GetRights().Rows[0]["name"]);
                Assert.True(EmployeeHolds(kept));
                Assert.False(EmployeeHolds(dropped));
            }
            finally
            {
                RightGroup.DeleteGroup(id);
                DbUtils.RunCommand("DELETE FROM HRMS_PositionRight WHERE RightID = ?", DbUtils.MakeGuidInParam("@ID", kept));
            }
            Assert.False(RightGroup.ExistName(name));
        }

        // As RightGroup.DeleteRight asks (Right.HowRights): a right the position lacks is not held
        // because the workbench group, which every position has, holds another.
        [Fact]
        public void A_right_the_position_lacks_is_not_held_while_the_workbench_group_holds_another()
        {
            Guid held = NewRight("r" + Code()), asked = NewRight("r" + Code());
            DbUtils.RunCommand("INSERT INTO HRMS_RightGroup_Right (GroupID, RightID) VALUES ('FD700B48-F4D7-4807-9EF0-1F1F80688410', ?)",
                DbUtils.MakeGuidInParam("@ID", held));
            try
            {
                Assert.Equal(0, Right.HowRights(Position, asked));
                Assert.Equal(1, Right.HowRights(Position, held));
            }
            finally
            {
                DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Right WHERE RightID = ?", DbUtils.MakeGuidInParam("@ID", held));
            }
        }

        // As LogList.aspx?ID=Application does with the filter of EventLogFilterOption.aspx: operator,
        // dates (style 111, yyyy/mm/dd) and entry types.
        [Fact]
        public void The_log_list_is_searched_by_operator_date_and_type()
        {
            EventLogNew log = new EventLogNew(LogType.Application);
            string user = "op" + Code();
            log.WriteEntry("kept", "tests", EventLogEntryType.Error, user);
            log.WriteEntry("other type", "tests", EventLogEntryType.Information, user);
            log.WriteEntry("other user", "tests", EventLogEntryType.Error, "admin");
            string today = DateTime.Now.ToString("yyyy/MM/dd");
            string where = "(UserAccount like '%" + user + "%') and"
                + "(convert(char(10),TimeGenerated,111) >= '" + today + "') and"
                + "(convert(char(10),TimeGenerated,111) <= '" + today + "') and"
                + "((EntryType = " + (int)EventLogEntryType.Error + "))";
            DataTable rows = EventLogNew.GetLogListByType(log.ID, 100, where);
            Assert.Equal(new[] { "kept" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["Message"]).ToArray());
        }

        // As UserCreate.aspx records the new account (LogType.Write, a second name of Security):
        // the entry goes to the log that LogSetting.xml names for that type.
        [Fact]
        public void A_log_type_of_several_names_is_written_to_its_log()
        {
            string message = "add user " + Code();
            LogApp log = new LogApp(LogType.Write);
            log.UserAccount = "administrator";
            log.Source = "user management";
            log.Message = message;
            log.MessageType = EventLogEntryType.Information;
            log.WriteEventLog();
            DataTable rows = EventLogNew.GetLogListByType(new Guid("B71744FD-C504-4040-9783-3399BEBD6876"), 50);
            Assert.Contains(rows.Rows.Cast<DataRow>(), r => (string)r["Message"] == message);
        }

        // As SystemSettingEmail.aspx saves the mail server (the one row that it opens) and its link setting.
        [Fact]
        public void The_mail_settings_are_saved_and_read_back()
        {
            string host = "smtp" + Code();
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.MailSetting info = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.GetMailSettingInfo();
            info.SMTPADDRESS = host;
            info.AdminEmail = "admin@example.test";
            info.SMTP_AuthenType = true;
            info.IsSendEmail = true;
            Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SaveNoticeSettingInfo(info);
            Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SaveSysParamValue("HRMS", "MailDispayLink", "http://" + host + "/");
            Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SaveSysParamValue("HRMS", "IsMailDisplayLink", "1");

            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.MailSetting read = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.GetMailSettingInfo();
            Assert.Equal(host, read.SMTPADDRESS);
            Assert.Equal("admin@example.test", read.AdminEmail);
            Assert.True(read.SMTP_AuthenType && read.IsSendEmail);
            Assert.Equal("http://" + host + "/", Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.GetSysParamValue());
            Assert.True(Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.IsSystemProfileSetTrue());
        }

        // As SystemSettingPwdCtrl.aspx saves the password rules that the user pages read.
        [Fact]
        public void The_password_rules_are_saved_and_read_by_the_user_pages()
        {
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSysParamSetting("IsUseSafePassword", "1");
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSysParamSetting("UseSafePasswordMinLength", "9");
            try
            {
                Assert.True(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword"));
                Assert.Equal("9", Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("UseSafePasswordMinLength").Rows[0]["FValue"].ToString());
            }
            finally
            {
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSysParamSetting("IsUseSafePassword", "0");
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSysParamSetting("UseSafePasswordMinLength", "6");
            }
        }

        // SystemAdminAccountDrop.aspx and SystemAdminAccountModify.aspx confirmed by a company administrator for his own
        // account (the window that Page_Load closes kept open): the account is neither deleted nor renamed.
        [Fact]
        public void An_administrator_cannot_delete_or_rename_his_own_account_on_confirm()
        {
            string account = "a" + Code();
            Guid id = SysManager.AddAdministrator(account, "pw", new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101"), "admin");
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("x.aspx", "http://127.0.0.1/SysManage/x.aspx", ""),
                new System.Web.HttpResponse(System.IO.TextWriter.Null));
            System.Web.HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(account), null);
            try
            {
                var drop = new HrWebUIV92.SysManage.SystemAdminAccountDrop();
                var modify = new HrWebUIV92.SysManage.SystemAdminAccountModify();
                foreach (System.Web.UI.Page page in new System.Web.UI.Page[] { drop, modify })
                    foreach (System.Reflection.FieldInfo field in page.GetType().GetFields(Own))
                        if (typeof(System.Web.UI.Control).IsAssignableFrom(field.FieldType))
                            field.SetValue(page, Activator.CreateInstance(field.FieldType));

                drop.GetType().GetProperty("DeleteItemsID", Own).SetValue(drop, id.ToString());
                drop.GetType().GetMethod("imgBtnSure_Click", Own).Invoke(drop, new object[] { null, EventArgs.Empty });
                Assert.NotNull(User.GetUser(id));

                ((System.Web.UI.WebControls.TextBox)modify.GetType().GetField("txtUser", Own).GetValue(modify)).Text = account + "x";
                ((System.Web.UI.WebControls.DropDownList)modify.GetType().GetField("dropDownFrency", Own).GetValue(modify)).Items.Add("1");
                ((System.Web.UI.StateBag)typeof(System.Web.UI.Control).GetProperty("ViewState", Own).GetValue(modify))["ID"] = id;
                modify.GetType().GetMethod("imgBtnSure_Click", Own).Invoke(modify, new object[] { null, EventArgs.Empty });
                Assert.Equal(account, User.GetUser(id).Account);
            }
            finally
            {
                System.Web.HttpContext.Current = null;
            }
        }

        // SystemAdminAccountList.aspx and SAUserList.aspx opened by an account that manages no unit list no administrator;
        // an administrator read back by his ID (SystemAdminAccountModify.aspx) gives his unit.
        [Fact]
        public void An_account_without_a_managed_unit_lists_no_administrators()
        {
            Guid unit = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101");
            Guid id = SysManager.AddAdministrator("a" + Code(), "pw", unit, "admin");
            Assert.Equal(unit, new SysManager(id).UnitID);

            User plain = User.CreateUser("u" + Code(), "pw");
            Assert.Empty(SysManager.GetAdministrators(plain.Account));
            Assert.Equal(0, SysManager.GetAdministratorsList(plain.Account).Rows.Count);
        }

        // The ranges of a common user (User.GetUserRanges) whose employee holds posts in an active unit and in a disabled
        // one: only the active unit's code; a user tied to no employee has none.
        [Fact]
        public void A_user_holding_two_posts_gets_the_code_of_his_active_unit_only()
        {
            string tag = Code();
            Guid emid = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeNVarCharInParam("Name", "两岗" + tag, 50));
            foreach (int status in new[] { 1, 0 })
            {
                Guid unit = Guid.NewGuid(), position = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID, FrameworkID) VALUES (?, ?, '部门', ?, 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')",
                    DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", tag + status, 50), DbUtils.MakeInt32InParam("StatusID", status));
                DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, IsDelete) VALUES (?, '专员', ?, 0)", DbUtils.MakeGuidInParam("ID", position),
                    DbUtils.MakeGuidInParam("UnitID", unit));
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EmID", emid),
                    DbUtils.MakeGuidInParam("PositionID", position), DbUtils.MakeInt32InParam("IsPrimary", status));
            }
            User user = User.CreateUser("u" + tag, "pw");
            DbUtils.RunCommand("UPDATE HRMS_Users SET FEmpID = ? WHERE ID = ?", DbUtils.MakeGuidInParam("FEmpID", emid), DbUtils.MakeGuidInParam("ID", user.ID));

            Assert.Equal(new[] { tag + "1" }, User.GetUser(user.ID).GetUserRanges(Guid.Empty));
            Assert.Null(User.CreateUser("v" + tag, "pw").GetUserRanges(Guid.Empty));
        }

        // EmployeeRightSetForTable.aspx setting a table of a scheme to 可写 while one of its fields already is: every field
        // becomes writable; the change-record tables that the page lists are all there, 0 where the scheme has no row.
        [Fact]
        public void A_table_set_writable_makes_each_of_its_fields_writable()
        {
            Guid scheme = Guid.NewGuid(), table = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_DataRightScheme (FID, FName) VALUES (?, '方案')", DbUtils.MakeGuidInParam("FID", scheme));
            DbUtils.RunCommand("INSERT INTO HRMS_Tables (ID, Name, TableType, Sys_Table_Name) VALUES (?, '表', 1, 'T_Right')", DbUtils.MakeGuidInParam("ID", table));
            foreach (int right in new[] { 2, 1 })
            {
                Guid field = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType) VALUES (?, ?, '字段', 'F', 'NVarChar')",
                    DbUtils.MakeGuidInParam("ID", field), DbUtils.MakeGuidInParam("TableID", table));
                DbUtils.RunCommand("INSERT INTO HRMS_DataRightScheme_Field (FID, FSchemeID, FFieldID, FRightType) VALUES (?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("FID", Guid.NewGuid()), DbUtils.MakeGuidInParam("FSchemeID", scheme), DbUtils.MakeGuidInParam("FFieldID", field),
                    DbUtils.MakeInt32InParam("FRightType", right));
            }

            DataRightScheme rights = new DataRightScheme();
            Assert.Equal("Success", rights.UpdateSchemeRightForField(scheme.ToString(), table.ToString(), 2));
            Assert.Equal(2, DbUtils.GetInt32Value(Scalar("SELECT MIN(FRightType) FROM HRMS_DataRightScheme_Field WHERE FSchemeID = ?", scheme)));
            DataTable tables = rights.GetAlterateRightTables(scheme);
            Assert.Equal(8, tables.Rows.Count);
            Assert.All(tables.Rows.Cast<DataRow>(), r => Assert.Equal(0, DbUtils.GetInt32Value(r["FRightType"])));
        }

        // SystemSettingPositionPlan.aspx's 关闭 of the year's plan while the employee pool is empty: the plan is closed.
        [Fact]
        public void The_position_plan_closes_when_the_employee_pool_is_empty()
        {
            Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_EmployeePool"), -1));
            string status = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.HrPlanEnableStatus;
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.HrPlanEnableStatus = "1";
            try
            {
                var page = new HrWebUIV92.SysManage.SystemSettingPositionPlan();
                const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                page.GetType().GetField("ltscript", Own).SetValue(page, new System.Web.UI.WebControls.Literal());
                page.GetType().GetField("planEnableStatus", Own).SetValue(page, new System.Web.UI.HtmlControls.HtmlInputHidden());
                page.GetType().GetMethod("lbnClosePlan_Click", Own).Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.Equal("2", Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.HrPlanEnableStatus);
            }
            finally
            {
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.HrPlanEnableStatus = status;
            }
        }

        // NormalUserList.aspx from 查找 (UserSearch: account and description, fuzzy) with the saved filter 正常用户
        // (IsStop = 0): a stopped user whose account matches is not listed.
        [Fact]
        public void A_user_search_with_the_normal_users_filter_leaves_out_stopped_users()
        {
            string prefix = "n" + Code();
            User.CreateUser(prefix + "a", "pw");
            User.CreateUser(prefix + "s", "pw").setAccountStop(true);
            var page = new HrWebUIV92.SysManage.NormalUserList();
            System.Web.HttpContext context = new System.Web.HttpContext(new System.Web.HttpRequest("NormalUserList.aspx",
                "http://127.0.0.1/SysManage/NormalUserList.aspx", "DataRightSet=UserManage&SearchOption=" + prefix + ";true;true;true"),
                new System.Web.HttpResponse(System.IO.TextWriter.Null));
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(System.Web.UI.Page).GetMethod("SetContext", Own).Invoke(page, new object[] { context });
            page.GetType().GetProperty("FromMenuType", Own).SetValue(page, "UserManage");
            page.GetType().GetField("dgItemList", Own).SetValue(page, new Kingdee.Web.UI.WebControls.KDGrid());
            foreach (string hidden in new[] { "hdWhere", "hdWhereAdvance", "hdSort" })
                page.GetType().GetField(hidden, Own).SetValue(page, new System.Web.UI.HtmlControls.HtmlInputHidden { Value = hidden == "hdWhereAdvance" ? "2~3" : "" });
            DataTable rows;
            DbUtils.RunSelectCommand((string)page.GetType().GetMethod("GetSqlDataTable", Own).Invoke(page, null), out rows);
            Assert.Equal(new[] { prefix + "a" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["Account"]).ToArray());
        }

        // A request of the signed-in account with a session of its own.
        private static void SignedIn(string account, string query)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new System.Web.HttpRequest("x.aspx", "http://127.0.0.1/SysManage/x.aspx", query),
                new System.Web.HttpResponse(System.IO.TextWriter.Null));
            HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(account), null);
            System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new System.Web.SessionState.HttpSessionStateContainer(
                Guid.NewGuid().ToString("N"), new System.Web.SessionState.SessionStateItemCollection(), new System.Web.HttpStaticObjectsCollection(), 20, true,
                System.Web.HttpCookieMode.UseCookies, System.Web.SessionState.SessionStateMode.InProc, false));
        }

        // Out of the request; the message settings as before any message (read again, nothing sent).
        private static void SignedOut()
        {
            HttpContext.Current = null;
            Mail.m_stmp = null;
            Mail.m_sendemai = Mail.m_sendsms = false;
        }

        private const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

        // A page in the request, its controls new as the markup gives them.
        private static T NewPage<T>() where T : System.Web.UI.Page, new()
        {
            T page = new T();
            typeof(System.Web.UI.Page).GetMethod("SetContext", Own).Invoke(page, new object[] { HttpContext.Current });
            foreach (System.Reflection.FieldInfo field in typeof(T).GetFields(Own))
                if (typeof(System.Web.UI.Control).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(page, Activator.CreateInstance(field.FieldType));
            return page;
        }

        private static T Control<T>(object page, string name)
        {
            return (T)page.GetType().GetField(name, Own).GetValue(page);
        }

        private static void Click(object page, string handler)
        {
            page.GetType().GetMethod(handler, Own).Invoke(page, new object[] { null, EventArgs.Empty });
        }

        // PersonalInfoChange.aspx's 保存 with the old password typed and no new one, then f_Confirm's 是 (keep the old password,
        // save the description): the page between the two posts does not hold the old password, which stays the user's.
        [Fact]
        public void Keeping_the_old_password_on_the_personal_page_keeps_it_out_of_the_page()
        {
            string account = "u" + Code();
            User user = User.CreateUser(account, "old1pw");
            SignedIn(account, "");
            try
            {
                Func<string, string, HrWebUIV92.SysManage.PersonalInfoChange> save = (oldPassword, status) =>
                {
                    var page = NewPage<HrWebUIV92.SysManage.PersonalInfoChange>();
                    page.GetType().GetField("isPasswordEditable", Own).SetValue(page, true);
                    Control<TextBox>(page, "txtAccount").Text = account;
                    Control<TextBox>(page, "txtDescription").Text = "kept";
                    Control<TextBox>(page, "txtOldPassword").Text = oldPassword;
                    Control<Hidden>(page, "hdStatus").Value = status;
                    Click(page, "imgBtnChangePassword_Click");
                    return page;
                };
                var asked = save("old1pw", "");
                Assert.Equal("f_Confirm();", Control<Literal>(asked, "ltPwdChangeInfo").Text);
                Assert.NotEqual("old1pw", Control<Hidden>(asked, "hdOldPwd").Value);

                save("", "true");
                User read = User.GetUser(user.ID);
                Assert.True(read.isCurrentPassword("old1pw"));
                Assert.Equal("kept", read.Description);
            }
            finally
            {
                SignedOut();
            }
        }

        // TestMessageSend.aspx opened by SystemSettingSms.aspx's 测试消息发送 (mode=tosms&m_authenType=false): the messages go out
        // through the saved mail server.
        [Fact]
        public void The_message_test_send_keeps_the_saved_mail_server()
        {
            string host = "smtp" + Code();
            Notice.SMTPADDRESS = host;
            SignedIn("administrator", "mode=tosms&m_authenType=false");
            try
            {
                var page = NewPage<HSWebUI.SysManage.TestMessageSend>();
                page.GetType().GetMethod("InitMsgSystem", Own).Invoke(page, null);
                Assert.Equal(host, Mail.m_stmp);
            }
            finally
            {
                SignedOut();
            }
        }

        // ShowSendTestMail.aspx's 确定 while no administrator mailbox is saved: the send fails, and the page's script that shows
        // why stays one line with the message as one string.
        [Fact]
        public void A_failed_test_mail_is_shown_by_the_page_script()
        {
            string admin = Notice.AdminEmail;
            Notice.AdminEmail = "";
            SignedIn("administrator", "");
            try
            {
                var page = NewPage<HrWebUIV92.OrganizationalManage.ShowSendTestMail>();
                Control<TextBox>(page, "txtName").Text = "someone@example.test";
                Click(page, "send_Click");
                Assert.Matches(@"^f_sendUnsuccessful\('([^'\\\r\n]|\\.)+'\);$", Control<Literal>(page, "ltscript").Text);
            }
            finally
            {
                Notice.AdminEmail = admin;
                SignedOut();
            }
        }

        // As NormalUserList.aspx's grid pages its query (KDGrid.GetDataSourceByExeSql): p_HR_SplitPage
        // with the page and its size gives the page count and row count as output parameters and the
        // page's rows as the last result set.
        [Fact]
        public void The_user_list_is_read_a_page_at_a_time()
        {
            string prefix = "p" + Code();
            foreach (string n in new[] { "a", "b", "c" })
                User.CreateUser(prefix + n, "pw");
            string exec = "Select * From v_HR_HRUsersList Where (Account like '" + prefix + "%') ORDER BY Account ";
            using (OleDbConnection conn = DbUtils.GetConnection(Isolation.ReadCommitted))
            {
                OleDbCommand command = (OleDbCommand)conn.CreateCommand();
                command.CommandText = "p_HR_SplitPage";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new OleDbParameter("@ExecSql", System.Data.OleDb.OleDbType.VarWChar) { Value = exec });
                command.Parameters.Add(new OleDbParameter("@CurrentPage", System.Data.OleDb.OleDbType.Integer) { Value = 2 });
                command.Parameters.Add(new OleDbParameter("@PageSize", System.Data.OleDb.OleDbType.Integer) { Value = 2 });
                OleDbParameter pageCount = new OleDbParameter("@PageCount", System.Data.OleDb.OleDbType.Integer) { Direction = ParameterDirection.Output };
                OleDbParameter rowCount = new OleDbParameter("@PageRowCount", System.Data.OleDb.OleDbType.Integer) { Direction = ParameterDirection.Output };
                command.Parameters.Add(pageCount);
                command.Parameters.Add(rowCount);
                DataSet ds = new DataSet();
                new OleDbDataAdapter(command).Fill(ds);
                Assert.Equal(2, DbUtils.GetInt32Value(pageCount.Value, 0));
                Assert.Equal(3, DbUtils.GetInt32Value(rowCount.Value, 0));
                DataTable page = ds.Tables[ds.Tables.Count - 1];
                Assert.Equal(new[] { prefix + "c" }, page.Rows.Cast<DataRow>().Select(r => (string)r["Account"]).ToArray());
            }
        }
    }
}
