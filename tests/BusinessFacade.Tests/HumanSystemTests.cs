using System;
using System.Collections;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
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
    }
}
