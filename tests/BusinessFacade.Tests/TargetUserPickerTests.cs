using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class TargetUserPickerTests
    {
        public TargetUserPickerTests()
        {
            TestDatabase.Connect();
        }

        // 指标项授权's user list (WebSalary/HrTargetAuthorizationUserList) → 新增: the employees picked (txtEmployeesIDs, "|"-joined as
        // the picker's hand-back leaves them) are each made users of the HR targets by lbAddUser.
        [Fact]
        public void Each_picked_employee_becomes_a_target_user()
        {
            Guid[] picked = { Guid.NewGuid(), Guid.NewGuid() };
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("HrTargetAuthorizationUserList.aspx", "http://127.0.0.1/WebSalary/HrTargetAuthorizationUserList.aspx", ""),
                new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            try
            {
                HrWebUIV92.WebSalary.HrTargetAuthorizationUserList page = new HrWebUIV92.WebSalary.HrTargetAuthorizationUserList();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                Kingdee.Web.UI.WebControls.KDGrid grid = new Kingdee.Web.UI.WebControls.KDGrid();
                page.Controls.Add(grid);
                // The grid's source, as the page's InitializeComponent wires it.
                grid.GetDataSource += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), page, "dgItemList_GetDataSource");
                page.GetType().GetField("dgItemList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, grid);
                page.GetType().GetField("txtEmployeesIDs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page,
                    new HtmlInputHidden { Value = string.Join("|", picked) });
                page.GetType().GetMethod("AddUser", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
            }
            finally { HttpContext.Current = null; }

            Assert.Contains(picked[0], GrantUser.GetAllUser().ToArray());
            Assert.Contains(picked[1], GrantUser.GetAllUser().ToArray());
        }
    }
}
