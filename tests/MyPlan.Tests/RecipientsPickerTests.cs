using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace MyPlan.Tests
{
    [Collection("Database")]
    public class RecipientsPickerTests
    {
        public RecipientsPickerTests()
        {
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), Environment.GetEnvironmentVariable("HR_DB_CONNECTION"));
        }

        // RecipientsList (我的计划's 发送 → 收件人): the employees picked (hdemids, comma-joined as the picker's hand-back leaves
        // them) are added by lbInsertRecipients as the sender's recipients, once each.
        [Fact]
        public void The_picked_employees_become_the_senders_recipients()
        {
            Guid sender = Guid.NewGuid();
            Guid[] picked = { Guid.NewGuid(), Guid.NewGuid() };
            foreach (Guid emp in picked)
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, '收件人', 1)", DbUtils.MakeGuidInParam("EM_ID", emp),
                    DbUtils.MakeNVarCharInParam("Code", emp.ToString("N").Substring(0, 8), 50));
            new ProcessManageRecipients(sender).InsertRecipients(picked[0]);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("RecipientsList.aspx", "http://127.0.0.1/MyPlan/RecipientsList.aspx", ""),
                new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            try
            {
                HrWebUIV92.MyPlan.RecipientsList page = new HrWebUIV92.MyPlan.RecipientsList();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                Kingdee.Web.UI.WebControls.KDGrid grid = new Kingdee.Web.UI.WebControls.KDGrid();
                page.Controls.Add(grid);
                for (int i = 0; i < 4; i++)
                    grid.Columns.Add(new System.Web.UI.WebControls.BoundColumn());
                // The grid's source, as the page's InitializeComponent wires it.
                grid.GetDataSource += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), page, "dgItemList_GetDataSource");
                page.GetType().GetField("dgItemList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, grid);
                page.GetType().GetField("hdemids", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page,
                    new HtmlInputHidden { Value = string.Join(",", picked) });
                page.GetType().GetProperty("_emId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, sender);
                page.GetType().GetMethod("lbInsertRecipients_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
            }
            finally { HttpContext.Current = null; }

            Assert.Equal(picked.OrderBy(g => g), new ProcessManageRecipients(sender).GetEmployees().Rows.Cast<System.Data.DataRow>()
                .Select(r => DbUtils.GetGuidValue(r["ID"])).OrderBy(g => g));
        }
    }
}
