using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The OK buttons of the pay item pages (SetPayItemType, SetManagePayItems, SetRedeployPayItem) hand the ticked
    /// rows' FItemIDs to PAItem's saves; each page then lists the saved choice again.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PayItemSaveTests
    {
        private readonly int first = new Random().Next(100000, 900000);

        public PayItemSaveTests()
        {
            TestDatabase.Connect();
            foreach (int id in new[] { first, first + 1 })
                DbUtils.RunCommand("INSERT INTO t_PAItem (FItemID, FItemName, FEmpField, FIsPayRollData, FDataType, FFieldType) VALUES (?, 'i', 'F', 1, 3, 1)",
                    DbUtils.MakeInt32InParam("FItemID", id));
        }

        private int[] Ticked(DataTable list, string column, string value)
        {
            return list.Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["FItemID"]) >= first && Convert.ToInt32(r["FItemID"]) <= first + 1
                && r[column].ToString() == value).Select(r => Convert.ToInt32(r["FItemID"])).ToArray();
        }

        [Fact]
        public void A_pay_category_keeps_the_ticked_items_and_none_when_nothing_is_ticked()
        {
            DbUtils.RunCommand("INSERT INTO t_PA_Pama (FClsID, FClsName, FYear, FPeriod) VALUES (?, '月薪', 2025, 6)", DbUtils.MakeInt32InParam("FClsID", first));
            PAItem.SavePayItemAndCls(first, first + "," + (first + 1), "employee");
            Assert.Equal(new[] { first, first + 1 }, Ticked(PAItem.GetPayItemData(first), "FIsChecked", "True"));
            PAItem.SavePayItemAndCls(first, (first + 1).ToString(), "employee");
            Assert.Equal(new[] { first + 1 }, Ticked(PAItem.GetPayItemData(first), "FIsChecked", "True"));
            PAItem.SavePayItemAndCls(first, "", "employee");
            Assert.Empty(Ticked(PAItem.GetPayItemData(first), "FIsChecked", "True"));
        }

        [Fact]
        public void The_employee_manager_shows_the_ticked_items()
        {
            PAItem.SaveManagerItems(first + "," + (first + 1));
            Assert.Equal(new[] { first, first + 1 }, Ticked(PAItem.GetManageList("employee"), "FIsManagerVisable", "1"));
            PAItem.SaveManagerItems(first.ToString());
            Assert.Equal(new[] { first }, Ticked(PAItem.GetManageList("employee"), "FIsManagerVisable", "1"));
        }

        [Fact]
        public void A_redeploy_carries_the_ticked_items()
        {
            PAItem.SaveRedeployItems(first + "," + (first + 1));
            Assert.Equal(new[] { first, first + 1 }, Ticked(PAItem.GetRedeployPayItem("employee"), "FIsRedeployData", "True"));
            PAItem.SaveRedeployItems((first + 1).ToString());
            Assert.Equal(new[] { first + 1 }, Ticked(PAItem.GetRedeployPayItem("employee"), "FIsRedeployData", "True"));
        }
    }
}
