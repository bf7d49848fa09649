using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebControls;
using Xunit;

// One test at a time: Mono (6.8) crashes now and then when several test threads load types at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebControls.Tests
{
    /// <summary>
    /// Part 013's controls over the registered tables (HRMS_Tables, HRMS_Fields) of the database that
    /// scripts/test.sh starts: a unit's attached table with a level that refers to a code table.
    /// </summary>
    public class FieldControlTests
    {
        // The view category of unit tables (OrganizationalMultiViewerControl.unitViewId).
        static readonly Guid UnitView = new Guid("DCB51886-4057-4FF9-9E14-927FACD57ABD");

        Guid codeTable = Guid.NewGuid(), unitTable = Guid.NewGuid(), unit = Guid.NewGuid();
        Guid codeA = Guid.NewGuid(), codeB = Guid.NewGuid();
        Guid levelField = Guid.NewGuid(), remarkField = Guid.NewGuid();

        public FieldControlTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);

            DbUtils.RunCommand("create table if not exists hm_ctltest_code (ID uuid primary key, FName varchar(50))");
            DbUtils.RunCommand("create table if not exists hm_ctltest_unit (ID uuid primary key, UnitID uuid, LevelID uuid, Remark varchar(200), Secret varchar(50))");
            DbUtils.RunCommand("delete from hm_ctltest_code");
            DbUtils.RunCommand("delete from hm_ctltest_unit");
            Exec("insert into hm_ctltest_code (ID, FName) values (?, ?)", codeA, "一级");
            Exec("insert into hm_ctltest_code (ID, FName) values (?, ?)", codeB, "二级");
            Exec("insert into hm_ctltest_unit (ID, UnitID, LevelID, Remark, Secret) values (?, ?, ?, ?, ?)", Guid.NewGuid(), unit, codeB, "r1", "s1");

            Exec("insert into hrms_tables (ID, Name, Sys_Table_Name) values (?, ?, ?)", codeTable, "级别", "hm_ctltest_code");
            Exec("insert into hrms_tables (ID, Name, Sys_Table_Name) values (?, ?, ?)", unitTable, "组织附加信息", "hm_ctltest_unit");
            Guid codeId = Guid.NewGuid(), codeName = Guid.NewGuid();
            Field(codeId, codeTable, "ID", "ID", "UniqueIdentifier", "", null, null, 1);
            Field(codeName, codeTable, "名称", "FName", "NVarChar", "", null, null, 2);
            Field(Guid.NewGuid(), unitTable, "ID", "ID", "UniqueIdentifier", "", null, null, 1);
            Field(Guid.NewGuid(), unitTable, "组织单元", "UnitID", "UniqueIdentifier", "", null, null, 2);
            Field(levelField, unitTable, "级别", "LevelID", "UniqueIdentifier", "radiobuttonlist", codeId, codeName, 3);
            Field(remarkField, unitTable, "备注", "Remark", "NVarChar", "TextArea", null, null, 4);
            Field(Guid.NewGuid(), unitTable, "保密", "Secret", "NVarChar", "TextBox", null, null, 5);
            Exec("insert into HRMS_FieldCategoryMembers (FieldID, CategoryID) values (?, ?)", levelField, UnitView);
            Exec("insert into HRMS_FieldCategoryMembers (FieldID, CategoryID) values (?, ?)", remarkField, UnitView);
        }

        static void Exec(string sql, params object[] values)
        {
            var prams = new System.Data.IDbDataParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
                prams[i] = values[i] is Guid ? DbUtils.MakeGuidInParam("p" + i, (Guid)values[i])
                    : DbUtils.MakeNVarCharInParam("p" + i, (string)values[i], 200);
            DbUtils.RunCommand(sql, prams);
        }

        static void Field(Guid id, Guid table, string name, string sysName, string dataType, string inputType, Guid? refField, Guid? refShow, int sequence)
        {
            Exec("insert into hrms_fields (ID, TableID, Name, Sys_Field_Name_, DataType, InputType) values (?, ?, ?, ?, ?, ?)",
                id, table, name, sysName, dataType, inputType);
            DbUtils.RunCommand("update hrms_fields set Sequence_ = ?, DataLength = 200 where ID = ?", DbUtils.MakeInt32InParam("s", sequence), DbUtils.MakeGuidInParam("ID", id));
            if (refField.HasValue)
                Exec("update hrms_fields set RefFieldID = ?, RefShowFieldID = ? where ID = ?", refField.Value, refShow.Value, id);
        }

        [Fact]
        public void A_field_gets_the_control_of_its_stored_input_type_and_a_reference_lists_the_referred_rows()
        {
            // "radiobuttonlist" as stored (any case): a radio list of the code table, a blank first
            // item for a nullable field, the stored value chosen.
            Control level = ControlUtils.BuildFieldControl(TableField.GetTableField(levelField), codeB, "level");
            RadioButtonList list = Assert.IsType<RadioButtonList>(level);
            Assert.Equal(new[] { "", "一级", "二级" }, new[] { list.Items[0].Text, list.Items[1].Text, list.Items[2].Text });
            Assert.Equal(codeB.ToString(), list.SelectedValue);

            TextBox remark = Assert.IsType<TextBox>(ControlUtils.BuildFieldControl(TableField.GetTableField(remarkField), "r1", "remark"));
            Assert.Equal(TextBoxMode.MultiLine, remark.TextMode);
        }

        /// <summary>The page that holds the viewer, as the web host runs it for a request.</summary>
        class ViewerPage : Page
        {
            public OrganizationalMultiViewerControl Viewer = new OrganizationalMultiViewerControl();
            protected override void OnInit(EventArgs e)
            {
                Controls.Add(Viewer);
                base.OnInit(e);
            }
        }

        [Fact]
        public void The_unit_viewer_shows_the_view_fields_of_the_units_rows_with_the_referred_names()
        {
            // The application's paths, which the web host sets.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(new HttpRequest("UnitDetail.aspx", "http://127.0.0.1/UnitDetail.aspx", ""), new HttpResponse(output));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            ViewerPage page = new ViewerPage();
            page.Viewer.TableID = unitTable;
            page.Viewer.UnitID = unit;

            page.ProcessRequest(context);

            string html = output.ToString();
            Assert.Contains(">级别<", html);
            Assert.Contains(">备注<", html);
            Assert.Contains(">二级<", html);
            Assert.Contains(">r1<", html);
            // a field outside the view category is neither a column nor a value
            Assert.DoesNotContain("保密", html);
            Assert.DoesNotContain("s1", html);
        }

        /// <summary>The page that holds the unit's single-row info control.</summary>
        class InfoPage : Page
        {
            public OrganizationalSingletonInfoControl Info = new OrganizationalSingletonInfoControl();
            protected override void OnInit(EventArgs e)
            {
                Controls.Add(Info);
                base.OnInit(e);
            }
        }

        [Fact]
        public void The_unit_info_asked_to_display_all_shows_every_field()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(new HttpRequest("UnitInfo.aspx", "http://127.0.0.1/UnitInfo.aspx", "DisplayAll=true"), new HttpResponse(output));
            HttpContext.Current = context;
            InfoPage page = new InfoPage();
            page.Info.TableID = unitTable;
            page.Info.UnitID = unit;

            page.ProcessRequest(context);

            string html = output.ToString();
            Assert.Contains(">备注<", html);
            Assert.Contains(">r1<", html);
            Assert.Contains(">保密<", html);
            Assert.Contains(">s1<", html);
        }

            [Fact]
        public void An_employee_sees_the_fields_of_his_highest_right_that_is_not_zero()
        {
            Guid employee = Guid.NewGuid(), scheme = Guid.NewGuid(), deletedScheme = Guid.NewGuid();
            Exec("insert into HRMS_DataRightScheme (FID, FName) values (?, ?)", scheme, "方案");
            Exec("insert into HRMS_DataRightScheme (FID, FName) values (?, ?)", deletedScheme, "已删除");
            DbUtils.RunCommand("update HRMS_DataRightScheme set FIsDeleted = 1 where FID = ?", DbUtils.MakeGuidInParam("FID", deletedScheme));
            Exec("insert into HRMS_DataRightScheme_Employee (FID, FDataRightSchemeID, FEmployeeID) values (?, ?, ?)", Guid.NewGuid(), scheme, employee);
            Exec("insert into HRMS_DataRightScheme_Employee (FID, FDataRightSchemeID, FEmployeeID) values (?, ?, ?)", Guid.NewGuid(), deletedScheme, employee);
            // level: own right 1, scheme right 2; remark: own right 0 only; the deleted scheme's grant counts for nothing
            Right(employee, levelField, 1);
            Right(employee, remarkField, 0);
            Exec("insert into HRMS_DataRightScheme_Field (FID, FSchemeID, FFieldID) values (?, ?, ?)", Guid.NewGuid(), scheme, levelField);
            Exec("insert into HRMS_DataRightScheme_Field (FID, FSchemeID, FFieldID) values (?, ?, ?)", Guid.NewGuid(), deletedScheme, remarkField);
            DbUtils.RunCommand("update HRMS_DataRightScheme_Field set FRightType = 2 where FSchemeID in (?, ?)",
                DbUtils.MakeGuidInParam("a", scheme), DbUtils.MakeGuidInParam("b", deletedScheme));

            System.Data.DataTable fields = new TableFactory().GetEmployeeFieldList(unitTable, employee);

            Assert.Equal(1, fields.Rows.Count);
            Assert.Equal("LevelID", fields.Rows[0]["SysName"]);
            Assert.Equal(2, Convert.ToInt32(fields.Rows[0]["RightType"]));
        }

        // What the batch pages save through ControlUtils.GetValue: a Text field's input as typed, a float one unrounded.
        [Fact]
        public void A_text_field_is_read_as_typed_and_a_float_at_double_precision()
        {
            Assert.Equal("备注", ControlUtils.Convert(System.Data.SqlDbType.Text, "备注"));
            Assert.Equal(123456.789, Convert.ToDouble(ControlUtils.Convert(System.Data.SqlDbType.Float, "123456.789")));
        }

        /// <summary>The page that holds the employee input control and saves it, as a page's save button does.</summary>
        class InputPage : Page
        {
            public EmployeeSingletonInputControl Input = new EmployeeSingletonInputControl();
            public string RemarkID, Remark;
            protected override void OnInit(EventArgs e)
            {
                Controls.Add(Input);
                base.OnInit(e);
            }
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                ((TextBox)Input.FindControl(RemarkID)).Text = Remark;
                Input.Save();
            }
            protected override void Render(HtmlTextWriter writer)
            {
            }
        }

        [Fact]
        public void An_employee_table_linked_by_EMID_saves_what_is_typed()
        {
            Guid table = Guid.NewGuid(), employee = Guid.NewGuid(), remark = Guid.NewGuid();
            DbUtils.RunCommand("create table if not exists hm_ctltest_emp (ID uuid primary key, EMID uuid, Remark varchar(200))");
            Exec("insert into hm_ctltest_emp (ID, EMID, Remark) values (?, ?, ?)", Guid.NewGuid(), employee, "旧");
            Exec("insert into hrms_tables (ID, Name, Sys_Table_Name) values (?, ?, ?)", table, "员工附加信息", "hm_ctltest_emp");
            Field(Guid.NewGuid(), table, "ID", "ID", "UniqueIdentifier", "", null, null, 1);
            Field(Guid.NewGuid(), table, "职员", "EMID", "UniqueIdentifier", "TextBox", null, null, 2);
            Field(remark, table, "备注", "Remark", "NVarChar", "TextBox", null, null, 3);
            HttpContext context = new HttpContext(new HttpRequest("EmployeeInfo.aspx", "http://127.0.0.1/EmployeeInfo.aspx",
                "TableID=" + table + "&EmployeeID=" + employee + "&DisplayAll=true"), new HttpResponse(new StringWriter()));
            HttpContext.Current = context;
            InputPage page = new InputPage { RemarkID = remark.ToString(), Remark = "新" };

            page.ProcessRequest(context);

            System.Data.DataTable rows;
            DbUtils.RunSelectCommand("select Remark from hm_ctltest_emp where EMID = ?", out rows, DbUtils.MakeGuidInParam("EMID", employee));
            Assert.Equal("新", rows.Rows[0]["Remark"].ToString());
        }

        /// <summary>The page that holds the single-row input control; a typed text is saved as a page's save button does.</summary>
        class SingletonInputPage : Page
        {
            public OrganizationalSingletonInputControl Input = new OrganizationalSingletonInputControl();
            public string FieldID, Typed;
            protected override void OnInit(EventArgs e)
            {
                Controls.Add(Input);
                base.OnInit(e);
            }
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                if (Typed == null)
                    return;
                ((TextBox)Input.FindControl(FieldID)).Text = Typed;
                Input.Save();
            }
            public override void VerifyRenderingInServerForm(Control control)
            {
            }
        }

        static string OpenUnitInput(Guid table, Guid unit, Guid field, string typed)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(new HttpRequest("UnitAttach.aspx", "http://127.0.0.1/UnitAttach.aspx", "DisplayAll=true"), new HttpResponse(output));
            context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("administrator"), new string[0]);
            HttpContext.Current = context;
            SingletonInputPage page = new SingletonInputPage { FieldID = field.ToString(), Typed = typed };
            page.Input.TableID = table;
            page.Input.keyItemName = "UnitID";
            page.Input.OID = unit;
            page.ProcessRequest(context);
            return output.ToString();
        }

        // A unit's password field (kept encoded, as the client save GetDataForClient writes it): its edit page carries no
        // password, and a typed one is saved encoded, so that the record opens again with it.
        [Fact]
        public void A_password_field_is_not_written_into_the_page_and_a_typed_one_is_saved_encoded()
        {
            Guid table = Guid.NewGuid(), unit = Guid.NewGuid(), password = Guid.NewGuid();
            Kingdee.ERP.HRMS.SystemFrameworks.Security.Cryptography crypto = new Kingdee.ERP.HRMS.SystemFrameworks.Security.Cryptography();
            DbUtils.RunCommand("create table if not exists hm_ctltest_pwd (ID uuid primary key, UnitID uuid, Pwd varchar(200))");
            Exec("insert into hm_ctltest_pwd (ID, UnitID, Pwd) values (?, ?, ?)", Guid.NewGuid(), unit, crypto.Encrypto("old-secret"));
            Exec("insert into hrms_tables (ID, Name, Sys_Table_Name) values (?, ?, ?)", table, "组织口令", "hm_ctltest_pwd");
            Field(Guid.NewGuid(), table, "ID", "ID", "UniqueIdentifier", "", null, null, 1);
            Field(Guid.NewGuid(), table, "组织单元", "UnitID", "UniqueIdentifier", "TextBox", null, null, 2);
            Field(password, table, "口令", "Pwd", "NVarChar", "password", null, null, 3);

            string html = OpenUnitInput(table, unit, password, null);
            Assert.Contains(password.ToString(), html);
            Assert.DoesNotContain("old-secret", html);

            OpenUnitInput(table, unit, password, "new-secret");
            object stored = DbUtils.RunScalarCommand("select Pwd from hm_ctltest_pwd where UnitID = ?", DbUtils.MakeGuidInParam("UnitID", unit));
            Assert.Equal("new-secret", crypto.Decrypto(stored.ToString()));
        }

        static void Right(Guid employee, Guid field, int right)
        {
            DbUtils.RunCommand("insert into HRMS_EmployeeRight_Field (ID, EM_ID, FieldID, rightType) values (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employee),
                DbUtils.MakeGuidInParam("FieldID", field), DbUtils.MakeInt32InParam("rightType", right));
        }
    }
}
