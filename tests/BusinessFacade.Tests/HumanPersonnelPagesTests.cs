using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>The personnel pages of HumanManage: an employee's photo, documents, skills and contract types.</summary>
    [Collection(TestDatabase.Collection)]
    public class HumanPersonnelPagesTests
    {
        public HumanPersonnelPagesTests()
        {
            TestDatabase.Connect();
        }

        // AddPhoto.aspx creates the photo when the employee has none and replaces it otherwise; EmployeePhoto.aspx shows
        // the stored type and content.
        [Fact]
        public void An_employees_photo_is_added_then_replaced()
        {
            Guid emid = Guid.NewGuid();
            Assert.Equal(string.Empty, Accessory.GetPhotoContentType(emid));
            Accessory.CreatePhoto(emid, "image/gif", new byte[] { 1, 2 }, DateTime.Today, "a.gif");
            Assert.Equal("image/gif", Accessory.GetPhotoContentType(emid));

            Accessory.UpdatePhoto(emid, "image/jpeg", new byte[] { 3 }, DateTime.Today, "b.jpg");
            Assert.Equal("image/jpeg", Accessory.GetPhotoContentType(emid));
            Assert.Equal(new byte[] { 3 }, Accessory.GetPhotoContent(emid));
            Assert.Equal("b.jpg", Accessory.GetPhotoFileName(emid));
        }

        // AccessoryCategoryForm.aspx and AccessoryForm.aspx: a document is filed under its category, listed there
        // (AccessoryManage.aspx) and downloaded; a second document of the same name is refused.
        [Fact]
        public void A_document_is_filed_under_its_category_and_its_name_is_unique()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid category = AccessoryCategory.Create("证件" + suffix, "");
            Assert.True(AccessoryCategory.Exists("证件" + suffix));
            Guid doc = Accessory.Create("身份证" + suffix, category, "text/plain", new byte[] { 65 }, "id.txt", DateTime.Today);
            Assert.Throws<ArgumentException>(() => Accessory.Create("身份证" + suffix, category, "text/plain", new byte[] { 66 }, "x.txt", DateTime.Today));

            Accessory listed = Accessory.List(category).Cast<Accessory>().Single();
            Assert.Equal(doc, listed.ID);
            Assert.Equal("证件" + suffix, listed.Category.Name);
            Assert.Equal(new byte[] { 65 }, listed.Content);
        }

        // ModifyEmployeeSkill.aspx sets the level of an employee's skill; EmployeeSkillList.aspx lists the skills with
        // their levels.
        [Fact]
        public void An_employees_skill_level_is_set_and_listed()
        {
            Guid skill = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Skill (ID, Name) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", skill),
                DbUtils.MakeNVarCharInParam("Name", "英语", 20));
            Guid emid = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeNVarCharInParam("Code", emid.ToString("N").Substring(0, 8), 20), DbUtils.MakeNVarCharInParam("Name", "李四", 20));
            Employee em = new Employee(emid);
            em.UpdateSkill(skill, 2);
            em.UpdateSkill(skill, 4);

            Skill listed = em.Skills.Cast<Skill>().Single();
            Assert.Equal("英语", listed.Name);
            Assert.Equal(4, listed.Level);
            Assert.False(listed.IsInherits);
        }

        // ContractCategoryForm.aspx adds contract types (the owner may use them); ContractCategoryDelete.aspx deletes a
        // type with the types under it.
        [Fact]
        public void A_contract_type_is_made_and_deleted_with_its_subtypes()
        {
            string number = "T" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid classId = new Guid("14BA6361-D49E-48DB-9468-996922AC36CB");
            Guid owner = Guid.NewGuid();
            Guid parent = new Guid(ContractCategory.CreateFolder("劳动合同", number, "", classId, owner, "employee"));
            ContractCategory.CreateFolder("固定期限", number + ".01", "", classId, owner, "employee");
            DataTable both = ContractCategory.GetCategoryList(parent);
            Assert.Equal(new[] { number, number + ".01" }, both.Rows.Cast<DataRow>().Select(r => r["FNumber"].ToString()).ToArray());

            ContractCategory.DeleteFolder(parent);
            Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_Base_Item WHERE FNumber LIKE ?",
                DbUtils.MakeNVarCharInParam("FNumber", number + "%", 20)), -1));
        }

        // An employee in service holding a primary position in a new unit coded code (under the admin framework).
        private static Guid HireInNewUnit(string code, string name, out Guid position)
        {
            Guid unit = Guid.NewGuid(), emid = Guid.NewGuid();
            position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID, FrameworkID) VALUES (?, ?, ?, ?, 1, ?)", DbUtils.MakeGuidInParam("ID", unit),
                DbUtils.MakeNVarCharInParam("Code", code, 50), DbUtils.MakeNVarCharInParam("Name", "部门" + code, 50),
                DbUtils.MakeNVarCharInParam("FullName", "部门" + code, 50), DbUtils.MakeGuidInParam("FrameworkID", new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B")));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID, IsDelete) VALUES (?, ?, ?, ?, 0)", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeNVarCharInParam("Code", code + ".001", 50), DbUtils.MakeNVarCharInParam("Name", "专员", 50), DbUtils.MakeGuidInParam("UnitID", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeNVarCharInParam("Code", "E" + code, 50), DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("EmID", emid), DbUtils.MakeGuidInParam("PositionID", position));
            return emid;
        }

        // FindEmpList.aspx: employees in service whose name or code holds the key, within the range's units.
        [Fact]
        public void Employees_are_searched_by_name_or_code_within_the_range()
        {
            string code = "R" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid position;
            Guid inRange = HireInNewUnit(code, "欧阳" + code, out position);
            HireInNewUnit("X" + code, "欧阳" + code, out position);

            Assert.Equal(new[] { inRange }, Employee.GetSearchResult(Guid.NewGuid(), "欧阳" + code, Guid.Empty, new[] { code })
                .Cast<Employee>().Select(e => e.ID).ToArray());
            Assert.Single(Employee.GetSearchResult(Guid.NewGuid(), "E" + code, Guid.Empty, new[] { code }).Cast<Employee>());
            Assert.Empty(Employee.GetSearchResult(inRange, "欧阳" + code, Guid.Empty, new[] { code }).Cast<Employee>());
        }

        // EmpPositionHistoryInfo.aspx keys the rows of the position history by their ID; EmployeeCompetencySuit.aspx
        // lists the employee's positions, the primary one marked.
        [Fact]
        public void An_employees_positions_and_their_history_are_listed()
        {
            Guid position;
            Guid emid = HireInNewUnit("H" + Guid.NewGuid().ToString("N").Substring(0, 6), "赵六", out position);
            Guid row = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_EM_PositionHistory (ID, EM_ID, PositionID, BeginDate) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", row),
                DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("PositionID", position), DbUtils.MakeDateTimeInParam("BeginDate", new DateTime(2025, 3, 1)));

            DataRow history = EmployeeWorkInfo.GetPositionHistoryInfo(emid).Rows.Cast<DataRow>().Single();
            Assert.Equal(row, (Guid)history["ID"]);
            Assert.Equal("专员", history["PositionName"]);
            DataRow held = Employee.GetPositionByEmid(emid).Rows.Cast<DataRow>().Single();
            Assert.Equal("专员", held["PositionName"]);
            Assert.Equal(1, Convert.ToInt32(held["IsPrimaryPosition"]));
        }

        // HumanIndueWithdraw.aspx lists the chosen employees' confirmations that are out of the flow.
        [Fact]
        public void The_confirmations_out_of_the_flow_are_listed_for_withdrawal()
        {
            Guid position;
            string code = "W" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid done = HireInNewUnit(code, "钱七", out position), pending = HireInNewUnit(code + "1", "孙八", out position);
            DbUtils.RunCommand("INSERT INTO Wf_biz_EmployeeIndueInfo (EM_ID, IsValidStatus) VALUES (?, 1)", DbUtils.MakeGuidInParam("EM_ID", done));
            DbUtils.RunCommand("INSERT INTO Wf_biz_EmployeeIndueInfo (EM_ID, IsValidStatus) VALUES (?, 0)", DbUtils.MakeGuidInParam("EM_ID", pending));

            DataTable listed = Kingdee.ERP.HRMS.Base.Workflow.EmployInDueHandler.GetIndueInfo(new[] { done.ToString(), pending.ToString(), "x" });
            Assert.Equal(new[] { "钱七" }, listed.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).ToArray());
        }

        // ContractManage.aspx lists an employee's contracts with the contract's name, its type and its status.
        [Fact]
        public void An_employees_contracts_are_listed_with_type_and_status()
        {
            string number = "L" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid type = new Guid(ContractCategory.CreateFolder("劳动合同", number, "", new Guid("14BA6361-D49E-48DB-9468-996922AC36CB"), Guid.NewGuid(), "employee"));
            ContractInfo.Create("固定期限" + number, type, 36, "", null, "");
            ContractProcess contract = new ContractProcess();
            contract.ID = Guid.NewGuid();
            contract.EM_ID = Guid.NewGuid();
            contract.SerialNo = number;
            contract.ContractID = (Guid)ContractInfo.ListByFNumber(number).Rows[0]["ContractID"];
            contract.ContractStatus = new Guid("6AFAD56D-1A85-4656-913B-A6FFE352870F");
            contract.IsCurrentStatus = 1;
            contract.Save();

            DataRow listed = Contract.ListFromEmployee(contract.EM_ID).Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { "固定期限" + number, "劳动合同", "续签" },
                new[] { listed["ContractName"].ToString(), listed["ContractCategoryName"].ToString(), listed["ContractStatusName"].ToString() });
        }
    }
}
