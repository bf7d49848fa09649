using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class PersonnelMenuTests
    {
        public PersonnelMenuTests()
        {
            TestDatabase.Connect();
        }

        // InfoMain's menu of an employee's information tables offers his contracts (ContractManage) for the contract table.
        [Fact]
        public void The_contract_table_is_one_of_the_employee_information_tables()
        {
            DataRow contracts = new TableFactory().GetAdministratorRightTables().Rows.Cast<DataRow>()
                .Single(r => r["sys_table_name"].ToString() == "HM_EM_Contracts");
            Assert.Equal("2", contracts["RightType"].ToString());
        }
    }
}
