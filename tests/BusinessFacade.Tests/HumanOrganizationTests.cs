using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Human;
using Xunit;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class HumanOrganizationTests
    {
        public HumanOrganizationTests()
        {
            TestDatabase.Connect();
        }

        private static readonly DateTime Today = DateTime.Today;

        // As the recruitment and training pages ask a unit for its head: the holder of the unit's principal position, a
        // blank employee while nobody holds it; the organisation tree pages read all sub-units with their category.
        [Fact]
        public void A_department_names_the_holder_of_its_principal_position_and_lists_its_sub_units()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "H" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid company = Company.Create(group, "公司", Today, "C1", Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid department = Department.Create(company, "财务部", Today, Guid.Empty, "核算", "", "D1", Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(department);
            Assert.Equal(Guid.Empty, unit.Principal.ID);
            Assert.Empty(unit.Principals);

            Guid position = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("p" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "李四", "Code", "P" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);

            Assert.Equal(position, unit.PrincipalPosition.ID);
            Assert.Equal(emid, unit.Principal.ID);
            Assert.Equal("李四", unit.Principals.Cast<Employee>().Single().Name);

            DataTable sub = OrganizationalUnit.GetOrganizationalUnit(group).SubUnitsDT;
            Assert.Equal(new[] { company, department }, sub.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
            Assert.Equal((byte)OrganizationalUnitCategory.Department, (byte)sub.Rows[1]["Categoryid"]);
            Assert.Equal((byte)OrganizationalUnitCategory.Department, unit.CategoryID);
        }

        // The organisation-level settings page: "create" adds a level under the chosen one; "insert" puts the new level
        // between the chosen one and its former children, whose codes move under it.
        [Fact]
        public void Inserting_an_organisation_level_moves_the_former_children_under_it()
        {
            DataTable all = OrganizationalUnitLevel.GetOrgUnitLevelDataTable();
            Guid root = new Guid(all.Rows[0]["ID"].ToString());
            string name = "级次" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid child = OrganizationalUnitLevel.Create(root, name + "A");
            Guid inserted = OrganizationalUnitLevel.Insert(root, name + "B");

            OrganizationalUnitLevel rootLevel = OrganizationalUnitLevel.GetOrganizationalUnitLevel(root);
            OrganizationalUnitLevel middle = OrganizationalUnitLevel.GetOrganizationalUnitLevel(inserted);
            OrganizationalUnitLevel moved = OrganizationalUnitLevel.GetOrganizationalUnitLevel(child);
            Assert.Equal(new[] { inserted }, rootLevel.Children.Cast<OrganizationalUnitLevel>().Select(l => l.ID).ToArray());
            Assert.StartsWith(middle.Code + ".", moved.Code);
            Assert.True(OrganizationalUnitLevel.ExistsName(name + "A"));

            OrganizationalUnitLevel.Delete(inserted);
            Assert.False(OrganizationalUnitLevel.ExistsName(name + "A"));
            Assert.False(rootLevel.HasChildren);
        }

        // The workflow service pages: a service is created, found by name and id, switched to the workflow, renamed
        // and dropped.
        [Fact]
        public void A_workflow_service_is_created_switched_to_the_workflow_and_dropped()
        {
            ServiceFactory factory = ServiceFactory.Instance;
            string name = "业务" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Service service = factory.CreateService(name, "说明", 0);
            Assert.True(factory.Exists(name));
            Assert.False(factory.Exists(service.ID, name));
            Assert.Equal(1, service.IsUseWorkflow);
            Assert.False(service.IsBuildIn);

            factory.SetIsUseWorkFlow(service, ServiceOperationType.Both);
            factory.UpdateService(service.ID, name + "X", "新说明");
            Service read = factory.GetService(service.ID);
            Assert.Equal(2, read.IsUseWorkflow);
            Assert.Equal(name + "X", read.Name);
            Assert.Contains(factory.GetOpenedServiceList().Cast<Service>(), s => s.ID == service.ID);

            factory.DropService(service.ID + ",");
            Assert.Null(factory.GetService(service.ID));
        }

        // As the recruitment and training pages check before they start an approval: an employee may start a service's
        // process when a published process in use is owned by the employee or by a unit above the employee's position.
        [Fact]
        public void An_employee_may_start_a_process_owned_by_a_unit_above_but_not_an_unpublished_one()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "S" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid company = Company.Create(group, "公司", Today, "C1", Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid department = Department.Create(company, "培训部", Today, Guid.Empty, "培训", "", "D1", Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            Guid position = Position.CreateWithDescription("培训专员", department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("w" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "王五", "Code", "W" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            Employee employee = new Employee(emid);
            Service service = ServiceFactory.Instance.CreateService("培训申请" + suffix, "", 0);

            AddProcess(service, emid, 13, 0);
            Assert.False(ServiceFactory.Instance.ExistProcess(service, employee));
            AddProcess(service, company, 15, 1);
            Assert.True(ServiceFactory.Instance.ExistProcess(service, employee));
        }

        private static void AddProcess(Service service, Guid owner, int ownerType, int published)
        {
            string processId = Guid.NewGuid().ToString().ToUpper();
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(
                "INSERT INTO t_Wf_DefProcess (FProcessID, FServiceID, BuiltIn, FPublishStatus, FUseStatus) VALUES (?, ?, 0, ?, 1)",
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("FProcessID", processId, 36),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("FServiceID", service.ID.ToString().ToUpper(), 36),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeInt32InParam("FPublishStatus", published));
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand("INSERT INTO HRMS_ServiceProcesses (ProcessId, OwnerId, OwnerType) VALUES (?, ?, ?)",
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("ProcessId", processId, 36),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("OwnerId", owner.ToString().ToUpper(), 36),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeInt32InParam("OwnerType", ownerType));
        }
    }
}
