using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class UserSystemTests
    {
        public UserSystemTests()
        {
            TestDatabase.Connect();
        }

        private static string Code()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // As CCWebSiteEdit.aspx does: check the code, fill a new site, save; then edit and delete it.
        [Fact]
        public void A_query_site_is_saved_read_back_changed_and_deleted()
        {
            string code = Code();
            Assert.False(CCWebSite.IsExistWebCode(code));

            CCWebSite site = new CCWebSite();
            site.ID = Guid.NewGuid();
            site.Code = code;
            site.Name = "Head office";
            site.URL = "http://127.0.0.1/hr";
            site.AccountCode = "001";
            site.AccountName = "Main";
            site.Remark = "r";
            site.Save();
            Assert.True(CCWebSite.IsExistWebCode(code));

            CCWebSite read = new CCWebSite(site.ID);
            Assert.Equal("Head office", read.Name);
            Assert.Equal("http://127.0.0.1/hr", read.URL);
            Assert.Equal("001", read.AccountCode);

            read.Name = "Branch";
            read.Save();
            Assert.Equal("Branch", new CCWebSite(site.ID).Name);
            Assert.Equal(1, CCWebSite.GetWebSiteByAccount("001", null).Rows.Cast<DataRow>().Count(r => (Guid)r["FID"] == site.ID));

            read.Delete();
            Assert.Equal(0, CCWebSite.GetWebSiteByID(site.ID).Rows.Count);
            Assert.False(CCWebSite.IsExistWebCode(code));
        }

        // As CCAccountList.aspx and CCAccountRight.aspx do: create an account, grant it sites, take
        // the grant back, delete the account.
        [Fact]
        public void A_group_user_is_granted_sites_and_deleted_with_its_grants()
        {
            Guid siteA = NewSite();
            Guid siteB = NewSite();
            CCAccount accounts = new CCAccount();
            string account = Code();
            Guid id = accounts.Create(account, "Group user", "");
            Assert.True(CCAccount.IsExistAccount(account));
            Assert.Equal("Group user", new CCAccount(id).Name);
            Assert.False(CCAccount.IsGranted(id));

            CCAccoutRight right = new CCAccoutRight();
            right.UpdateRight(id, siteA + "," + siteB);
            Assert.True(CCAccount.IsGranted(id));
            DataTable sites = right.GetWebsiteList(id);
            Assert.Equal(1, Selected(sites, siteA));
            Assert.Equal(1, Selected(sites, siteB));
            Assert.Contains(right.GetGrantedAccount(siteA).Rows.Cast<DataRow>(), r => (string)r["FAccount"] == account);

            // Saving the page again with one site ticked replaces the grant.
            right.UpdateRight(id, siteB.ToString());
            Assert.Equal(0, Selected(right.GetWebsiteList(id), siteA));
            Assert.Empty(right.GetGrantedAccount(siteA).Rows.Cast<DataRow>().Where(r => (string)r["FAccount"] == account));

            accounts.Update(id, account, "Renamed", "x");
            Assert.Equal("Renamed", new CCAccount(id).Name);

            accounts.Delete(id);
            Assert.False(CCAccount.IsExistAccount(account));
            Assert.Empty(right.GetGrantedAccount(siteB).Rows.Cast<DataRow>().Where(r => (string)r["FAccount"] == account));
            Assert.Throws<ArgumentNullException>(() => new CCAccount(id));
        }

        // 获取集团用户: the control centre lists its group users (User.GetCCUser over the account set's connection, as
        // its service does for CCFindAccountList), and the page takes the chosen ones in (lkbUpdate): a new account
        // becomes a group user that CCAccountList lists, one taken again is updated, a common user's account is refused.
        [Fact]
        public void The_control_centres_group_users_are_listed_and_taken_into_the_group_user_list()
        {
            string a = "a" + Code(), b = "b" + Code();
            foreach (string account in new[] { b, a })
                Kingdee.ERP.HRMS.Data.DbUtils.RunCommand("INSERT INTO HR_CC_Account (FID, FAccount, FName, FRemark) VALUES (?, ?, ?, ?)",
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("FID", Guid.NewGuid()),
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("FAccount", account, 50),
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("FName", "Name " + account, 100),
                    Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("FRemark", "Group", 255));
            DataTable offered = User.GetCCUser(Environment.GetEnvironmentVariable("HR_DB_CONNECTION"));
            string[] accounts = offered.Rows.Cast<DataRow>().Select(r => (string)r["FAccount"]).ToArray();
            Assert.True(Array.IndexOf(accounts, a) >= 0 && Array.IndexOf(accounts, a) < Array.IndexOf(accounts, b));

            Assert.Null(User.GetUser(a));
            User.CreateUser(a, "", "Name " + a, "Group", UserTypeEnum.cccenter);
            User taken = User.GetUser(a);
            Assert.Equal(UserTypeEnum.cccenter, taken.UserType);
            Func<DataRow> listed = () => new CCAccount().GetAccountList().Rows.Cast<DataRow>().Single(r => (string)r["FAccount"] == a);
            Assert.Equal("Name " + a, listed()["FName"]);

            taken.UpdateCCUserInfo("Renamed", "Group");
            Assert.Equal("Renamed", listed()["FName"]);
            Assert.NotEqual(UserTypeEnum.cccenter, User.GetUser("administrator").UserType);
        }

        private static int Selected(DataTable sites, Guid site)
        {
            DataRow row = sites.Rows.Cast<DataRow>().Single(r => (Guid)r["FWebsiteID"] == site);
            return Convert.ToInt32(row["FIsSel"]);
        }

        private static Guid NewSite()
        {
            CCWebSite site = new CCWebSite();
            site.ID = Guid.NewGuid();
            site.Code = Code();
            site.Name = "Site " + site.Code;
            site.Save();
            return site.ID;
        }
    }
}
