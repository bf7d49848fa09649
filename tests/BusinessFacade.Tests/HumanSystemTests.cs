using System;
using System.Collections;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class HumanSystemTests
    {
        public HumanSystemTests()
        {
            TestDatabase.Connect();
        }

        // 内置关系"项目组成员"：员工负责的团队的成员。
        [Fact]
        public void Project_members_are_the_members_of_the_teams_the_employee_leads()
        {
            Guid leader = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '组长', 1)", DbUtils.MakeGuidInParam("EM_ID", leader));
            new Team(Team.Create(Guid.Empty, "项目组", DateTime.Now, leader, "", "", "")).AddMember(new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301"));
            Guid relation = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Relations (ID, Name, Built_In) VALUES (?, '项目组成员', 1)", DbUtils.MakeGuidInParam("ID", relation));

            Assert.Equal(1, new Relation(relation).GetTargets(new Employee(leader)).Count);
        }

        // As ViewGuide.aspx lists them: the guides of the user's companies only; a title is unique per company.
        [Fact]
        public void Guides_are_kept_per_company()
        {
            Guid company = Guid.NewGuid();
            Guid other = Guid.NewGuid();
            Assert.False(EmployeeGuide.IsTitleExist(company, "Welcome"));
            Guid id = EmployeeGuide.Create(company, "Welcome", "welcome.doc");
            EmployeeGuide.Create(other, "Other", "other.doc");

            Assert.True(EmployeeGuide.IsTitleExist(company, "Welcome"));
            Assert.False(EmployeeGuide.IsTitleExist(other, "Welcome"));
            DataTable list = EmployeeGuide.GetList(new ArrayList { company });
            Assert.Equal(id, (Guid)list.Rows.Cast<DataRow>().Single()["ID"]);
            Assert.Equal(2, EmployeeGuide.GetList(new ArrayList { company, other }).Rows.Count);
            Assert.Equal("welcome.doc", (string)EmployeeGuide.GetInfo(id)["FileName"]);

            EmployeeGuide.Drop(id);
            Assert.Null(EmployeeGuide.GetInfo(id));
            Assert.Empty(EmployeeGuide.GetList(new ArrayList { company }).Rows.Cast<DataRow>());
        }

        // A contract is signed, read back, ended and deleted; an empty date or id is stored as NULL
        // and read back empty.
        [Fact]
        public void A_contract_is_signed_changed_and_deleted()
        {
            string serial = "HT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ContractProcess contract = new ContractProcess();
            contract.ID = Guid.NewGuid();
            contract.EM_ID = Guid.NewGuid();
            contract.SerialNo = serial;
            contract.SignatureDate = new DateTime(2024, 3, 1);
            contract.BeginDate = new DateTime(2024, 3, 1);
            contract.EndDate = new DateTime(2027, 2, 28);
            contract.Expiration = 36;
            contract.IsCurrentStatus = 1;
            contract.Save();

            ContractProcess read = new ContractProcess(contract.ID);
            Assert.Equal(serial, read.SerialNo);
            Assert.Equal(new DateTime(2027, 2, 28), read.EndDate);
            Assert.Equal(36, read.Expiration);
            Assert.Equal(DateTime.MinValue, read.TerminateDate);
            Assert.Equal(Guid.Empty, read.ContractID);
            Assert.True(ContractProcess.Exist("SerialNo", serial));

            read.TerminateDate = new DateTime(2025, 6, 30);
            read.EndReason = "resigned";
            read.IsCurrentStatus = 0;
            read.Save();
            ContractProcess ended = new ContractProcess(contract.ID);
            Assert.Equal(new DateTime(2025, 6, 30), ended.TerminateDate);
            Assert.Equal("resigned", ended.EndReason);
            Assert.Equal(0, ended.IsCurrentStatus);

            ended.Delete();
            Assert.False(ContractProcess.Exist("SerialNo", serial));
        }

        // An employee in service at the job level given, in a new position of the job in the unit.
        private static Guid Hire(string name, string code, Guid unit, Guid job, Guid level, out Guid position)
        {
            Guid emid = Guid.NewGuid();
            position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID, JobID) VALUES (?, ?, '专员', ?, ?)", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeNVarCharInParam("Code", position.ToString("N"), 50), DbUtils.MakeGuidInParam("UnitID", unit), DbUtils.MakeGuidInParam("JobID", job));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Code, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeNVarCharInParam("Name", name, 50), DbUtils.MakeNVarCharInParam("Code", code, 80));
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, GradeID) VALUES (?, ?)", DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("GradeID", level));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EmID", emid),
                DbUtils.MakeGuidInParam("PositionID", position));
            return emid;
        }

        private static Guid Unit(string code)
        {
            Guid unit = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID) VALUES (?, ?, '部门', 1)", DbUtils.MakeGuidInParam("ID", unit),
                DbUtils.MakeNVarCharInParam("Code", code, 50));
            return unit;
        }

        // Looking employees up by name and by code at once finds only those in the units the user may see.
        [Fact]
        public void Employees_looked_up_by_name_and_code_stay_within_the_permitted_units()
        {
            string key = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid position;
            Guid inside = Hire("甲" + key, "A" + key, Unit("P" + key), Guid.Empty, Guid.Empty, out position);
            Hire("乙" + key, "B" + key, Unit("Q" + key), Guid.Empty, Guid.Empty, out position);

            Assert.Equal(new[] { inside }, Employee.GetEmployeeIDs(new[] { "乙" + key }, new[] { "A" + key }, new[] { "P" + key }));
        }

        // A job level counts as in use (DropJobLevel.aspx) by the positions of its job that its holders fill, and only by them.
        [Fact]
        public void A_job_level_lists_the_positions_its_holders_fill()
        {
            string key = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid job = Guid.NewGuid(), held = Guid.NewGuid(), unheld = Guid.NewGuid(), position;
            foreach (Guid level in new[] { held, unheld })
                DbUtils.RunCommand("INSERT INTO Org_JobClass (ID, Name, JobID, IsDeleted) VALUES (?, ?, ?, 0)", DbUtils.MakeGuidInParam("ID", level),
                    DbUtils.MakeNVarCharInParam("Name", key, 50), DbUtils.MakeGuidInParam("JobID", job));
            Hire("丙" + key, "C" + key, Unit("R" + key), job, held, out position);

            Assert.Equal(new[] { position }, new JobLevel(held).PositionList.Cast<Position>().Select(p => p.ID).ToArray());
            Assert.Empty(new JobLevel(unheld).PositionList);
        }

        // The withdrawal pages look up the in-position record of an employee without a dimission date by a default date.
        [Fact]
        public void A_default_dimission_date_finds_the_open_in_position_record()
        {
            Guid emid = Guid.NewGuid(), position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO Wf_biz_InPositionInfo (EM_ID, PositionID) VALUES (?, ?)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeGuidInParam("PositionID", position));

            Assert.Equal(emid, (Guid)Position.getPosUnitSettingByempId(position, emid, DateTime.MinValue).Rows.Cast<DataRow>().Single()["EM_ID"]);
        }
    }
}
