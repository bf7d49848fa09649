using System;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class UserDeleteTests
    {
        // The holder 张三 of db/schema/zz-login-data.sql and his user employee.
        private static readonly Guid EmployeeUser = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0002");

        public UserDeleteTests()
        {
            TestDatabase.Connect();
        }

        // As UserDelete.aspx (UserType=common, from the user list's row) does: a user tied to an employee is kept;
        // a user without business data (the K3 objects-in-use list t_Base_ObjectInUsed names where to look) is deleted.
        [Fact]
        public void A_user_without_an_employee_or_business_data_is_deleted()
        {
            Assert.NotNull(User.GetUser(EmployeeUser).Owner);

            User user = User.CreateUser("d" + Guid.NewGuid().ToString("N").Substring(0, 10), "first1");
            Assert.Null(user.Owner);
            Assert.False(User.IsExistBusinessDataByUser(user.ID));
            user.Delete();
            Assert.Null(User.GetUser(user.ID));
        }
    }
}
