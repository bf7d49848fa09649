using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The operation log that LogSetting switches on, the employee code by the user and system rules (EditBaseInfo, EmployeeCodingSetting)
    /// and the positions' rights that ShowRightByUsers lists.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class OrgPeopleTests
    {
        public OrgPeopleTests()
        {
            TestDatabase.Connect();
        }

        private static readonly DateTime Today = DateTime.Today;
        private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);

        // ModifyDepartment records the change only while LogSetting's 职员及组织操作日志 is on.
        [Fact]
        public void A_modified_unit_is_logged_only_while_the_operation_log_is_on()
        {
            Guid unit = BusinessGroup.Create("集团" + suffix, Today, "L" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid user = Guid.NewGuid();
            try
            {
                SetLog(1);
                new HistoryControl().RecordOrgunit(unit, HistoryControl.ModifyOrgUnitType, user);
                SetLog(0);
                new HistoryControl().RecordOrgunit(unit, HistoryControl.DeleteOrgUnitType, user);
            }
            finally
            {
                SetLog(0);
            }

            DataTable log;
            DbUtils.RunSelectCommand("SELECT FOperateType, FOperator FROM HR_OrganizationLog WHERE FUnitID = ?", out log, DbUtils.MakeGuidInParam("FUnitID", unit));
            Assert.Single(log.Rows);
            Assert.Equal(HistoryControl.ModifyOrgUnitType, DbUtils.GetGuidValue(log.Rows[0]["FOperateType"]));
            Assert.Equal(user, DbUtils.GetGuidValue(log.Rows[0]["FOperator"]));
        }

        // EditBaseInfo's 生成代码 under the user rule codes the employee afresh, passing over a number someone holds;
        // EmployeeCodingSetting's 按用户规则 codes every employee afresh in order of entry.
        [Fact]
        public void The_user_rule_codes_one_employee_and_then_all_in_order_of_entry()
        {
            EmployeeCoding coding = new EmployeeCoding();
            Guid first = Hire("u", "X" + suffix, 0);
            Guid later = Hire("v", "Y" + suffix, 6);
            Guid earlier = Hire("w", "Z" + suffix, 5);
            Action restore = KeepCodes();
            try
            {
                Assert.True(coding.GenerateCodingByUserRule(0, first));
                int number = int.Parse(new Employee(first).Code);
                Assert.Equal(number.ToString("000000"), new Employee(first).Code);
                // The next number is already someone's code (typed in by hand).
                Hire("h", (number + 1).ToString("000000"), 0);
                Assert.True(coding.GenerateCodingByUserRule(0, later));
                Assert.Equal((number + 2).ToString("000000"), new Employee(later).Code);
                Assert.False(coding.GenerateCodingByUserRule(0, Guid.NewGuid()));

                coding.GenerateAllCodingByUserRule(0);

                int a = int.Parse(new Employee(earlier).Code), b = int.Parse(new Employee(later).Code);
                Assert.True(number + 2 < a && a < b, a + " " + b);
            }
            finally
            {
                restore();
            }
        }

        // EmployeeCodingSetting's 系统默认规则 codes every employee afresh in order of entry by the rule the page states: the birth
        // year's last two digits, M or F, the entry year's last two and a five-digit serial; one without a birthday keeps no code.
        // The years are read from the dates' text, in the culture the program runs in (web/Web.config's globalization).
        [Fact]
        public void The_system_rule_codes_all_by_birth_year_sex_and_entry_year_in_order_of_entry()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo((string)XDocument.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Web.config"))
                .Descendants("globalization").Single().Attribute("culture"));
            Guid later = Hire("m", null, 61, "Sex", 1, "Birthday", new DateTime(1990, 5, 30));
            Guid none = Hire("n", null, 60, "Sex", 1);
            Guid earlier = Hire("f", null, 59, "Sex", 2, "Birthday", new DateTime(1980, 11, 30));
            Action restore = KeepCodes();
            try
            {
                new EmployeeCoding().GenerateAllCoding();

                string a = new Employee(earlier).Code, b = new Employee(later).Code;
                Assert.Equal("80F" + Today.AddYears(59).ToString("yy"), a.Substring(0, 5));
                Assert.Equal("90M" + Today.AddYears(61).ToString("yy"), b.Substring(0, 5));
                Assert.Equal(int.Parse(a.Substring(5)) + 1, int.Parse(b.Substring(5)));
                Assert.Equal("", new Employee(none).Code);
            }
            finally
            {
                restore();
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // The codes and the serial as they stand, given back after a rebuild: the other tests' employees keep their codes (the
        // seed employee's code is read by the attendance import).
        private static Action KeepCodes()
        {
            DataTable codes;
            DbUtils.RunSelectCommand("SELECT EM_ID, Code FROM HM_Employees", out codes);
            object serial = DbUtils.RunScalarCommand("SELECT MaxValue FROM HM_AutoCodingBase WHERE ID = '015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2'");
            return () =>
            {
                foreach (DataRow row in codes.Rows)
                    DbUtils.RunCommand("UPDATE HM_Employees SET Code = ? WHERE EM_ID = ?", DbUtils.MakeNVarCharInParam("Code", row["Code"] as string, 100),
                        DbUtils.MakeGuidInParam("EM_ID", DbUtils.GetGuidValue(row["EM_ID"])));
                DbUtils.RunCommand("UPDATE HM_AutoCodingBase SET MaxValue = ? WHERE ID = '015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2'",
                    DbUtils.MakeNVarCharInParam("MaxValue", serial.ToString(), 20));
            };
        }

        private Guid Hire(string account, string code, int yearsOn, params object[] more)
        {
            object[] fields = (code == null ? new object[] { "Name", account + suffix } : new object[] { "Name", account + suffix, "Code", code }).Concat(more).ToArray();
            DateTime enter = Today.AddYears(yearsOn);
            return Employee.Create(account + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"), fields, 1, 3,
                enter, enter, enter, Guid.Empty, Guid.Empty, enter, enter, enter, enter, enter, enter);
        }

        // ShowRightByUsers lists the rights of the users' positions: given to the position with its range, or through a right
        // group; a range outside the position's company adds the company itself (Right.AdjustPositionRight).
        [Fact]
        public void A_users_position_lists_its_own_and_its_groups_rights()
        {
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "P" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid company = Company.Create(group, "公司" + suffix, Today, "C" + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid other = Company.Create(group, "分公司" + suffix, Today, "O" + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid department = Department.Create(company, "人事部" + suffix, Today, Guid.Empty, "", "", "D" + suffix, Guid.Empty, "", "", "", "",
                company, Today, Today, Guid.Empty);
            Guid position = Position.Create("专员" + suffix, department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("r" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "丁" + suffix, "Code", "R" + suffix }, 1, 3, Today, Today, Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            Guid own = Guid.NewGuid(), grouped = Guid.NewGuid(), rightGroup = Guid.NewGuid();
            Run("INSERT INTO HRMS_Permissions (ID, Name, RightType, Updated) VALUES (?, '职员查询" + suffix + "', 1, 0)", own);
            Run("INSERT INTO HRMS_Permissions (ID, Name, RightType, Updated) VALUES (?, '合同管理" + suffix + "', 1, 0)", grouped);
            Run("INSERT INTO HRMS_PositionRight (PositionID, RightID, FEnableDefaultRange) VALUES (?, ?, 1)", position, own);
            Run("INSERT INTO HRMS_PositionRight_Range (PositionID, RightID, Range) VALUES (?, ?, ?)", position, own, other);
            Run("INSERT INTO HRMS_RightGroup_Right (GroupID, RightID) VALUES (?, ?)", rightGroup, grouped);
            Run("INSERT INTO HRMS_RightGroup_Position (GroupID, PositionID) VALUES (?, ?)", rightGroup, position);

            DataRow[] rows = Right.GetPositionRightByEmp("EM_ID='" + emid + "'").Select("PositionID='" + position + "'");

            string companyName = OrganizationalUnit.GetOrganizationalUnit(company).FullName;
            string otherName = OrganizationalUnit.GetOrganizationalUnit(other).FullName;
            Assert.Equal(new[] { "合同管理" + suffix + "|" + companyName, "职员查询" + suffix + "|" + companyName, "职员查询" + suffix + "|" + otherName },
                rows.Select(r => r["rName"] + "|" + r["uFullName"]).OrderBy(s => s, StringComparer.Ordinal).ToArray());
        }

        private static void SetLog(int startup)
        {
            // As LogSetting.aspx saves its third switch.
            DbUtils.RunCommand("update HR_Pub_LogSetting set FStartup=? where FID='6305AD93-728B-466A-A2C3-3CF38B11014C'",
                DbUtils.MakeInt32InParam("FStartup", startup));
        }

        private static void Run(string sql, params Guid[] ids)
        {
            DbUtils.RunCommand(sql, ids.Select(id => (IDbDataParameter)DbUtils.MakeGuidInParam("ID", id)).ToArray());
        }
    }
}
