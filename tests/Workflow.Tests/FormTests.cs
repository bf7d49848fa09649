using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Form;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using Process = Kingdee.Erp.Base.Workflow.Process;

namespace Workflow.Tests
{
    /// <summary>
    /// The form designer's forms (FormManage pages): an HTML file made into a process's form (CreateForm), an input
    /// control's rights, key data and type saved (InputControlEdit), and the form shown with a bill's values and its
    /// filled-in values checked (FormBuilder, as FormDisplay and FormViewer use it).
    /// </summary>
    public class FormTests
    {
        private const string Html = @"<html><head><title>Hire</title></head><body><form name='f1'><table>
<tr><td>Name:</td><td><input type=""text"" name=""empName"" size=""20""></td></tr>
<tr><td>Reason:</td><td><textarea name=""reason"">none</textarea></td></tr>
<tr><td>Start:</td><td><select name=""start""><option value=""1"">May</option><option value=""2"" selected>June</option></select></td></tr>
</table><input type=""button"" value=""Print""></form></body></html>";

        private readonly string m_processId = Guid.NewGuid().ToString();
        private readonly KDConnectionInfo m_connInfo;

        public FormTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(cs), "HR_DB_CONNECTION is not set: run the tests with scripts/test.sh");
            WorkflowRuntime.DbSetting = new DefaultDbSetting(cs, DbServerType.SqlServer);
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);
            m_connInfo = new KDConnectionInfo { ConnectionString = cs, RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs } };
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FName) VALUES (?, 'Global', 'Hire')",
                DbUtils.MakeVarCharInParam("FProcessID", m_processId, 36));
        }

        private Form CreateForm()
        {
            Process process = new Process(m_connInfo, m_processId);
            process.Form = FormFactory.Instance.CreateForm(new StringReader(Html), "", "", "");
            return new Process(m_connInfo, m_processId).Form;
        }

        private Guid KeyData(string name)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO Wf_ProcesseVariants (Id, ProcessId, Name, DataType) VALUES (?, ?, ?, 3)", DbUtils.MakeGuidInParam("Id", id),
                DbUtils.MakeGuidInParam("ProcessId", new Guid(m_processId)), DbUtils.MakeNVarCharInParam("Name", name, 100));
            return id;
        }

        [Fact]
        public void AnUploadedHtmlFileBecomesTheProcessesFormWithItsInputControls()
        {
            Form form = CreateForm();

            Assert.NotNull(form);
            StringBuilder inputs = new StringBuilder(), text = new StringBuilder();
            foreach (FormItem item in form.Items)
            {
                if (item.IsInputControl())
                    inputs.Append(item.Name + ":" + item.FormItemType + ":" + ((HtmlInputControl)item).InputName + " ");
                text.Append(item.Text);
            }
            Assert.Equal("item3:INPUTTEXTID:empName item5:INPUTAREAID:reason item7:SELECTCONTROLID:start ", inputs.ToString());
            // The page's own form holds the form: the file's form tags go; the button stays in the text.
            Assert.DoesNotContain("<form", text.ToString());
            Assert.Contains("<td>Reason:</td><td>", text.ToString());
            Assert.Contains("<input type=\"button\" value=\"Print\">", text.ToString());
        }

        [Fact]
        public void AnEditedInputControlKeepsItsRightsKeyDataAndType()
        {
            Form form = CreateForm();
            Guid fill = Guid.NewGuid(), approve = Guid.NewGuid(), keyData = KeyData("Start date");
            FormItem item = FormItemFactory.Instance.GetFormItem(form, "item3");
            Assert.False(item.ValueSource.IsActivityParticipant());

            // As InputControlEdit saves an item filled in by the activities' participants: "must fill" is true.
            FormItemFactory.Instance.AddActor(item, new[] { fill, approve }, new[] { true, true }, new[] { true, false }, true, 0, 0);
            FormItemFactory.Instance.SetProcessKeyData(item, keyData);
            FormItemFactory.Instance.SetImputDataType(item, FormItemImputDataType.GetInstance(2));

            item = FormItemFactory.Instance.GetFormItem(form, "item3");
            Assert.True(item.ValueSource.IsActivityParticipant());
            Assert.True(item.IsAllowEdit(fill) && item.IsAllowRead(approve));
            Assert.False(item.IsAllowEdit(approve));
            Assert.False(item.AllowNull);
            Assert.Equal(keyData, item.KeyDataID);
            Assert.Equal(FormItemImputDataType.Date.Value, item.IuputDataType.Value);
        }

        [Fact]
        public void TheFormShowsABillsValues()
        {
            Form form = CreateForm();
            Guid keyData = KeyData("Employee");
            FormItemFactory.Instance.SetProcessKeyData(FormItemFactory.Instance.GetFormItem(form, "item3"), keyData);
            ProcessFormData data = new ProcessFormData(m_processId);
            data.SetValue(ProcessFormKeyData.GetInstance(new Guid(m_processId), "Employee"), "Zhang San");
            data.SetTempValue("item5", "New branch");

            FormBuilder builder = new FormBuilder { ID = "MyForm", Mode = "Read", ProcessID = new Guid(m_processId), FormId = form.Id.ToString(), DataSource = data };
            StringWriter html = new StringWriter();
            builder.RenderControl(new HtmlTextWriter(html));

            Assert.Contains("<span id=\"MyForm_item3_text\">Zhang San</span>", html.ToString());
            Assert.Contains("<span id=\"MyForm_item5_text\">New branch</span>", html.ToString());
            // A list shows the text of the option the file selected.
            Assert.Contains("<span id=\"MyForm_item7_text\">June</span>", html.ToString());
        }

        [Fact]
        public void FilledInValuesAreCheckedAndKeptByKeyData()
        {
            Form form = CreateForm();
            Guid fill = Guid.NewGuid(), zhangSan = new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301");
            KeyData("职员姓名");
            // The employee is chosen from a list (input mode 3) into the key data 职员姓名; the reason must be a date.
            FormItem employee = FormItemFactory.Instance.GetFormItem(form, "item3"), reason = FormItemFactory.Instance.GetFormItem(form, "item5");
            FormItemFactory.Instance.AddActor(employee, new[] { fill }, new[] { true }, new[] { true }, true, 3, 0);
            FormItemFactory.Instance.SetProcessKeyData(employee, ProcessFormKeyData.GetInstance(new Guid(m_processId), "职员姓名").ID);
            FormItemFactory.Instance.AddActor(reason, new[] { fill }, new[] { true }, new[] { true }, false, 0, 0);
            FormItemFactory.Instance.SetImputDataType(reason, FormItemImputDataType.Date);
            FormBuilder builder = new FormBuilder { ID = "MyForm", Mode = "Edit", ProcessID = new Guid(m_processId), FormId = form.Id.ToString(),
                ActivityDefID = fill.ToString(), IsNeedValidCheck = true };

            Post("MyForm$item3=&MyForm$item5=x");
            ArgumentException empty = Assert.Throws<ArgumentException>(() => builder.Data);
            Assert.Equal("item3", empty.Source);
            Assert.Contains("必须填写", empty.Message);
            Post("MyForm$item3=" + zhangSan + "&MyForm$item5=soon");
            Assert.Contains("必须是日期", Assert.Throws<ArgumentException>(() => builder.Data).Message);

            Post("MyForm$item3=" + zhangSan + "&MyForm$item5=2024-06-01");
            ProcessFormData data = builder.Data;
            Assert.Equal("张三", data.GetValue(ProcessFormKeyData.GetInstance(new Guid(m_processId), "职员姓名")));
            Assert.Equal("2024-06-01", data.GetTempValue("item5"));
            // FormDisplay submits for the employee so chosen (the process object).
            Assert.Equal(zhangSan, new Kingdee.ERP.HRMS.Human.BizInfoHandler(null).GetProcessEmpID(new Guid(m_processId), data));
        }

        /// <summary>
        /// FormDisplay's submit for a built-in or personnel service names the bill's table of the built-in personnel service
        /// with that handler; without one it refuses ("不支持这种流程！").
        /// </summary>
        [Fact]
        public void APersonnelServicesBillTableIsThatOfItsBuiltInService()
        {
            int handler = new Random().Next(1000, 100000);
            Guid table = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, TableID, IsBuildIn, HandlerID, FTopClassID) VALUES (?, 'Hire', ?, 1, ?, 40)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("TableID", table), DbUtils.MakeInt32InParam("HandlerID", handler));

            string title;
            Assert.Equal(table.ToString(), ServiceOperation.GetHumanServiceTable(handler, "zh-cn", out title));
            Assert.Equal("Hire", title);
            Assert.Null(ServiceOperation.GetHumanServiceTable(handler + 1, "zh-cn", out title));
        }

        /// <summary>A form posted to the page, as the browser sends it.</summary>
        private static void Post(string body)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new PostRequest(body));
        }

        private class PostRequest : SimpleWorkerRequest
        {
            private readonly byte[] m_body;

            public PostRequest(string body) : base("FormDisplay.aspx", "", new StringWriter())
            {
                m_body = Encoding.UTF8.GetBytes(body);
            }

            public override string GetHttpVerbName() { return "POST"; }
            public override byte[] GetPreloadedEntityBody() { return m_body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentType) return "application/x-www-form-urlencoded";
                if (index == HeaderContentLength) return m_body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
        }
    }
}
