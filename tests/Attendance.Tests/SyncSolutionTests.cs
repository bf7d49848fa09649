using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    /// <summary>The record list's 同步假期 (Attendance/SynchronizeConfirm): the user's sync solutions.</summary>
    [Collection(TestDatabase.Collection)]
    public class SyncSolutionTests
    {
        public SyncSolutionTests()
        {
            TestDatabase.Connect();
        }

        private static void Call(object page, string method, params object[] args)
        {
            page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(page, args);
        }

        // 保存方案 saves a named solution with its conditions for the signed-in employee, refuses a name already taken and an
        // empty one, and choosing the solution in the list puts its conditions back (HRMS_SyncAttendanceSolution).
        [Fact]
        public void A_sync_solution_is_saved_with_its_conditions_under_a_unique_name_and_read_back()
        {
            DropDownList list = new DropDownList();
            TextBox solutionName = new TextBox();
            Literal message = new Literal();
            try
            {
                HrWebUIV92.Attendance.SynchronizeConfirm page = Open(list, solutionName, message);
                string name = "年假" + Guid.NewGuid().ToString("N").Substring(0, 6);
                HtmlInputHidden start = (HtmlInputHidden)page.FindControl("hdDate_StartTime");
                solutionName.Text = name;
                start.Value = "2026-12-01";
                Call(page, "lbSaveSolution_onclick", page, EventArgs.Empty);
                Assert.Contains("保存成功", message.Text);
                Assert.Equal(name, list.SelectedItem.Text);

                list.SelectedIndex = 0;
                Call(page, "lbSaveSolution_onclick", page, EventArgs.Empty);
                Assert.Contains("方案名已经存在", message.Text);
                solutionName.Text = " ";
                Call(page, "lbSaveSolution_onclick", page, EventArgs.Empty);
                Assert.Contains("请输入同步方案名称", message.Text);
                Assert.Equal(1, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_SyncAttendanceSolution WHERE Name = ?",
                    DbUtils.MakeNVarCharInParam("Name", name, 100))));

                start.Value = "";
                list.SelectedIndex = list.Items.IndexOf(list.Items.FindByText(name));
                Call(page, "dg_ListSelected_Changed", page, EventArgs.Empty);
                Assert.Equal("2026-12-01", start.Value);
            }
            finally { HttpContext.Current = null; }
        }

        // The page with its solution list, leave-type mappings and conditions, as its first request builds them.
        private static HrWebUIV92.Attendance.SynchronizeConfirm Open(DropDownList list, TextBox name, Literal message)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("SynchronizeConfirm.aspx", "http://127.0.0.1/Attendance/SynchronizeConfirm.aspx", "periodID="),
                new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            HrWebUIV92.Attendance.SynchronizeConfirm page = new HrWebUIV92.Attendance.SynchronizeConfirm();
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            page.PrepareResources(page.GetType(), "zh-chs");
            object[] controls = { "MainTable", new Table(), "SqlCondition", new Table(), "list", list, "solutionName", name,
                "returnMessage", message, "ltscript1", new Literal(), "ltscript2", new Literal(), "ltscript3", new Literal() };
            for (int i = 0; i < controls.Length; i += 2)
            {
                page.GetType().GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
                page.Controls.Add((System.Web.UI.Control)controls[i + 1]);
            }
            Call(page, "GenerateList");
            Call(page, "GenerateTableRow");
            Call(page, "GenerateSqlCondition");
            return page;
        }

        // A solution with an end date, chosen in the list and saved again, keeps the date with one end-of-day time.
        [Fact]
        public void A_chosen_solution_saved_again_keeps_its_end_date()
        {
            DropDownList list = new DropDownList();
            TextBox name = new TextBox { Text = TestDatabase.Unique("事假") };
            try
            {
                HrWebUIV92.Attendance.SynchronizeConfirm page = Open(list, name, new Literal());
                ((HtmlInputHidden)page.FindControl("hdDate_StopTime")).Value = "2026-12-31";
                Call(page, "lbSaveSolution_onclick", page, EventArgs.Empty);
                Call(page, "dg_ListSelected_Changed", page, EventArgs.Empty);
                Call(page, "lbSaveSolution_onclick", page, EventArgs.Empty);
            }
            finally { HttpContext.Current = null; }
            Assert.Contains("@2026-12-31 23:59:59@", DbUtils.RunScalarCommand("SELECT SqlCondition FROM HRMS_SyncAttendanceSolution WHERE Name = ?",
                DbUtils.MakeNVarCharInParam("Name", name.Text, 100)).ToString());
        }

        // Choosing a solution without mappings in the list shows no mapping, whatever the page showed before.
        [Fact]
        public void Choosing_a_solution_shows_only_its_mappings()
        {
            Guid type = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_VocationTypes (ID, VocationTypeID, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", type), DbUtils.MakeGuidInParam("VocationTypeID", type), DbUtils.MakeNVarCharInParam("Name", TestDatabase.Unique("婚假"), 255));
            try
            {
                DropDownList list = new DropDownList();
                HrWebUIV92.Attendance.SynchronizeConfirm page = Open(list, new TextBox { Text = TestDatabase.Unique("婚假") }, new Literal());
                Call(page, "lbSaveSolution_onclick", page, EventArgs.Empty);
                DropDownList map = (DropDownList)page.FindControl("dropdownList_" + type.ToString().ToUpper());
                map.SelectedIndex = 1;
                Call(page, "dg_ListSelected_Changed", page, EventArgs.Empty);
                Assert.Equal("NULL", map.SelectedValue);
            }
            finally
            {
                HttpContext.Current = null;
                DbUtils.RunCommand("DELETE FROM HRMS_VocationTypes WHERE ID = ?", DbUtils.MakeGuidInParam("ID", type));
            }
        }
    }
}
