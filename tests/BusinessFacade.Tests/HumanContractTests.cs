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
    public class HumanContractTests
    {
        public HumanContractTests()
        {
            TestDatabase.Connect();
        }

        // The contract maintenance page: contracts are made under a contract type, listed by the type's number, marked as
        // employment contracts, renamed (not onto another contract's name) and dropped unless an employee's contract uses them.
        [Fact]
        public void A_contract_is_made_listed_marked_and_dropped_unless_in_use()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid category = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_Base_Item (FItemID, FNumber, FName) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("FItemID", category), DbUtils.MakeNVarCharInParam("FNumber", "HT" + suffix, 20),
                DbUtils.MakeNVarCharInParam("FName", "劳动合同", 20));
            ContractInfo.Create("合同A" + suffix, category, 12, "", null, "");
            ContractInfo.Create("合同B" + suffix, category, 24, "", null, "");
            Assert.Throws<ArgumentException>(() => ContractInfo.Create("合同A" + suffix, category, 6, "", null, ""));

            DataTable listed = ContractInfo.ListByFNumber("HT" + suffix);
            Assert.Equal(new[] { "合同A" + suffix, "合同B" + suffix }, listed.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).ToArray());
            Guid a = (Guid)listed.Rows[0]["ContractID"];
            Guid b = (Guid)listed.Rows[1]["ContractID"];
            Assert.Equal(12, ContractInfo.GetInstance(a).Expiration);

            ContractInfo.SetToEmploymentContract(new ArrayList { a.ToString(), "" }, true, new string[0]);
            Assert.Equal(new[] { true, false }, ContractInfo.List(category).Rows.Cast<DataRow>().Select(r => (bool)r["IsEmploymentContract"]).ToArray());

            Assert.Throws<ArgumentException>(() => ContractInfo.Update(b, "合同A" + suffix, category, 24, ""));
            ContractInfo.Update(b, "合同C" + suffix, category, 36, "");
            Assert.Equal(36, ContractInfo.GetInstance(b).Expiration);

            DbUtils.RunCommand("INSERT INTO HM_EM_Contracts (ID, EM_ID, ContractID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("ContractID", a));
            Assert.Throws<ApplicationException>(() => ContractInfo.Drop(a));
            ContractInfo.Drop(b);
            Assert.False(ContractInfo.Exists(b));
            Assert.True(ContractInfo.Exists(a));
        }
    }
}
