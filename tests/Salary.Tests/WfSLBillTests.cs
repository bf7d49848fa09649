using System;
using System.Collections;
using System.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// Salary bills as GetDataForClient saves them (WfSLBillInfo) and WfSLBillList lists, checks and
    /// deletes them (WfSLBillManager).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class WfSLBillTests
    {
        public WfSLBillTests()
        {
            TestDatabase.Connect();
        }

        private static Hashtable Param(Guid user, string stateKey)
        {
            Hashtable param = new Hashtable();
            param.Add("working", "1");
            param.Add("serviceType", "2");
            param.Add(stateKey, "1");
            param.Add("createorID", user.ToString());
            return param;
        }

        // A new adjustment bill is listed for its creator only (and found by its subject), counts as
        // an existing bill, keeps its subject when saved again, and is gone after the list's delete.
        [Fact]
        public void Bill_is_saved_listed_for_its_creator_and_deleted()
        {
            Guid user = Guid.NewGuid();
            string subject = TestDatabase.Unique("调薪");
            WfSLBillInfo bill = new WfSLBillInfo();
            bill.ID = Guid.NewGuid();
            bill.Subject = subject;
            bill.VersionID = Guid.NewGuid();
            bill.ServiceType = 2;
            bill.Working = 1;
            bill.State = 1;
            bill.UserID = user;
            bill.Save();
            WfSLBillInfo again = new WfSLBillInfo(bill.ID);
            again.Subject = subject + "b";
            again.Save();

            WfSLBillManager manager = new WfSLBillManager();
            Hashtable param = Param(user, "status");
            param.Add("conditionSql", "(FSubject like '%" + subject + "%') ");
            DataTable bills = manager.GetBillsInfo(param);
            Assert.Single(bills.Rows);
            Assert.Equal(bill.ID, (Guid)bills.Rows[0]["ID"]);
            Assert.Equal(subject + "b", bills.Rows[0]["FSubject"]);
            Assert.Equal(bill.VersionID, new WfSLBillInfo(bill.ID).VersionID);
            Assert.True(manager.IsExistBill(Param(user, "state")));
            Assert.False(manager.IsExistBill(Param(Guid.NewGuid(), "state")));

            manager.DelBills(bill.ID + ",");
            Assert.False(manager.IsExistBill(Param(user, "state")));
        }
    }
}
