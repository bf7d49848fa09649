using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Kingdee.ERP.HRMS.Common;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.ClientCommon;
using Kingdee.K3.HR.ClientCommon.Framework;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The desktop employee form (015 HrForm) on a layout control: the user's default scheme for editing employees, with
    /// the field rights of his employee, opens one employee; the form loads his rows through the server's SQL builder
    /// (BaseProvider) and saves them through HrFormProvider, both over .NET Remoting.
    /// </summary>
    public class HrFormTests : IDisposable
    {
        private const string UserID = "a0403172-4182-4387-9e92-0000000000e1";
        private const string RightsEmployee = "9f3e9061-3071-4276-8d81-0000000000e1";
        private const string Code = "e4cf25d5-be8e-44f5-b171-73e938735e8a";
        private const string Name = "cb25facb-5849-47ab-8142-cdd91f1fa3a3";
        private const string Birthday = "8bb8f360-7599-4768-b678-edd447fa4b28";
        private const string School = "b1633ec2-bbb6-4a90-86ec-cf4c76543f18";
        private const string GraduateTime = "3c057c4d-3d5c-4425-9439-aa409591fc40";
        private const string Diploma = "0ed03292-f0f2-4a0b-b770-80bc047b26ec";
        private static readonly Guid EditEmployeeSchemeType = new Guid("66E9B02C-7C69-4D0A-B776-2566210B79BE");
        private readonly List<Form> windows = new List<Form>();
        private readonly List<string> statusMessages = new List<string>();

        public HrFormTests()
        {
            TestServer.Serve(typeof(BaseProvider), typeof(HrFormProvider));
            TestDisplay.Ensure();
            Client client = new Client();
            client.Session = new LoginSession { UserName = "hrform", Language = "CHS" };
            client.User = new User { UserName = "hrform" };
            client.HRUser = new Employee { HRUserID = new Guid(UserID), EM_ID = new Guid(RightsEmployee) };
            new BaseSetting().RegisterClient(client);
            ClientInfo.Session = client.Session;
            DialogFactory.DefaultMessageShowType = "1";
            DialogFactory.OnShowMessageInStatus += ShowInStatus;

            Run("delete from HR_Base_SchemeInfo where FID = 'b1514283-5293-4498-afa3-0000000000e1'");
            Run("delete from HR_Base_SchemeDefault where FUserID = '" + UserID + "'");
            Run("delete from HRMS_EmployeeRight_Field where EM_ID = '" + RightsEmployee + "'");
            Run("delete from ORG_Unit where ID = '6c0b6d3e-0d4c-4f43-9a5e-0000000000e1'");
            Run("delete from ORG_Position where ID = '8e2d8f50-2f6e-4165-9c70-0000000000e1'");
            Run("insert into ORG_Unit (ID, Code, Name, FullName, StatusID) values ('6c0b6d3e-0d4c-4f43-9a5e-0000000000e1', 'KD01.HTE', '表单部', '总公司_表单部', 1)");
            Run("insert into ORG_Position (ID, Name, UnitID, IsDelete) values ('8e2d8f50-2f6e-4165-9c70-0000000000e1', '表单岗', '6c0b6d3e-0d4c-4f43-9a5e-0000000000e1', 0)");
            Run(@"insert into HR_Base_SchemeInfo (FID, FName, FTypeID, FIsInit, FIsPublic, FHasLayoutEdited, FCreatorID, FSchemeXml) values
                    ('b1514283-5293-4498-afa3-0000000000e1', '测试维护', '" + EditEmployeeSchemeType + "', 0, 0, 0, '" + UserID + @"',
                     '<schemeConfig><singleGroups><singleGroup groupID=""c2625394-63a4-45a9-b0b4-0000000000e1"" groupName=""基本信息""><groupMembers>"
                     + Member(Code, "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", 1) + Member(Name, "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", 2)
                     + Member(Birthday, "CE4B97EE-3898-4B2B-820B-7D4DA02C07FB", 3) + "</groupMembers></singleGroup></singleGroups>"
                     + @"<multiGroups><multiGroup tableID=""" + Diploma + @"""><groupMembers>" + Member(School, Diploma, 1)
                     + Member(GraduateTime, Diploma, 2) + "</groupMembers></multiGroup></multiGroups></schemeConfig>')");
            Run(@"insert into HR_Base_SchemeDefault (FID, FUserID, FSchemeID, FTypeID, FSource) values
                    ('d3736405-74b5-46ba-81c5-0000000000e1', '" + UserID + "', 'b1514283-5293-4498-afa3-0000000000e1', '" + EditEmployeeSchemeType + "', 0)");
            foreach (string field in new[] { Code, Name, Birthday, School, GraduateTime })
                Run("insert into HRMS_EmployeeRight_Field (ID, EM_ID, FieldID, rightType) values (newid(), '" + RightsEmployee + "', '" + field + "', 2)");
        }

        public void Dispose()
        {
            DialogFactory.OnShowMessageInStatus -= ShowInStatus;
            foreach (Form window in windows)
                window.Close();
        }

        private void ShowInStatus(TipMessage message)
        {
            statusMessages.Add(message.Text + message.Advance);
        }

        private static string Member(string fieldID, string tableID, int sequence)
        {
            return @"<groupMember fieldID=""" + fieldID + @""" tableID=""" + tableID + @""" sequence=""" + sequence + @""" />";
        }

        private static void Run(string sql)
        {
            DbUtils.ExecuteNonQuery(sql);
        }

        /// <summary>An employee in a post, with his ID card number (the employee save reads both), named and coded as given.</summary>
        private static string AddEmployee(string emID, string code, string name, string idCard)
        {
            Run("delete from HM_EM_Diploma_Degree where EM_ID = '" + emID + "'");
            Run("delete from HM_Employees where EM_ID = '" + emID + "'");
            Run("delete from ORG_Position_Employee where EmID = '" + emID + "'");
            Run("insert into HM_Employees (EM_ID, Code, Name, Sex, Status, IDCardID) values ('" + emID + "', '" + code + "', '" + name + "', 1, 1, '" + idCard + "')");
            Run("insert into ORG_Position_Employee (EmID, PositionID, IsPrimary) values ('" + emID + "', '8e2d8f50-2f6e-4165-9c70-0000000000e1', 1)");
            return emID;
        }

        /// <summary>The form on a layout control in a window, for one employee.</summary>
        private HrForm Open(string emID)
        {
            Form window = new Form();
            windows.Add(window);
            LayoutControl layout = new LayoutControl { Dock = DockStyle.Fill };
            window.Controls.Add(layout);
            window.Show();
            HrForm form = new HrForm(layout);
            form.InitHumanMaintain(new SchemeInfoMaintain().GetDefaultScheme(new Guid(UserID), EditEmployeeSchemeType, CallFromType.FromPM, new Guid(RightsEmployee)));
            form.SetParameter(new List<string> { emID });
            form.GenForm();
            return form;
        }

        private static GridView View(HrForm form, HrTable table)
        {
            return ((UCGridControlNavigator)form.HrFormControl[table.ID]).gridView1;
        }

        // Typed into a cell of the table's grid.
        private static void Type(HrForm form, HrTable table, int row, string fieldID, object value)
        {
            GridView view = View(form, table);
            view.SetRowCellValue(row, view.Columns.ColumnByName(fieldID), value);
        }

        [Fact]
        public void An_employee_opens_with_his_values_and_two_changed_fields_are_saved()
        {
            string emID = AddEmployee("9f3e9061-3071-4276-8d81-0000000000e2", "HT-E2", "测表甲", "110101198001010010");
            HrForm form = Open(emID);
            Assert.Equal("测表甲", View(form, form.primaryTable).GetRowCellValue(0, View(form, form.primaryTable).Columns.ColumnByName(Name)));

            Type(form, form.primaryTable, 0, Code, "HT-E2B");
            Type(form, form.primaryTable, 0, Birthday, new DateTime(1980, 1, 2));
            form.SaveForm();

            DataRow saved = DbUtils.ExecuteDataTable("select Code, Name, Birthday from HM_Employees where EM_ID = '" + emID + "'").Rows[0];
            Assert.Equal("HT-E2B", saved["Code"]);
            Assert.Equal("测表甲", saved["Name"]);
            Assert.Equal(new DateTime(1980, 1, 2), saved["Birthday"]);
        }

        [Fact]
        public void Two_rows_added_to_a_multi_row_table_are_saved_with_the_first_as_main()
        {
            string emID = AddEmployee("9f3e9061-3071-4276-8d81-0000000000e3", "HT-E3", "测表乙", "110101198001010029");
            HrForm form = Open(emID);
            HrTable diplomas = form.HrTableList.Find(t => t.ID == Diploma);
            Assert.Equal("学历信息", diplomas.Name);

            foreach (string school in new[] { "北京大学", "清华大学" })
            {
                form.AddNewRowWithEvent(diplomas);
                int row = View(form, diplomas).FocusedRowHandle;
                Type(form, diplomas, row, School, school);
                Type(form, diplomas, row, GraduateTime, new DateTime(school == "北京大学" ? 2002 : 2005, 7, 1));
            }
            form.SaveForm();

            DataTable saved = DbUtils.ExecuteDataTable("select GradauteSchool, GraduateTime, IsDefaultSingletonValue from HM_EM_Diploma_Degree where EM_ID = '"
                + emID + "' order by GraduateTime");
            Assert.Equal(2, saved.Rows.Count);
            Assert.Equal("北京大学", saved.Rows[0]["GradauteSchool"]);
            Assert.Equal(true, saved.Rows[0]["IsDefaultSingletonValue"]);
            Assert.Equal("清华大学", saved.Rows[1]["GradauteSchool"]);
            Assert.Equal(new DateTime(2005, 7, 1), saved.Rows[1]["GraduateTime"]);
        }

        [Fact]
        public void A_required_field_left_empty_gives_the_forms_error_and_nothing_is_saved()
        {
            string emID = AddEmployee("9f3e9061-3071-4276-8d81-0000000000e4", "HT-E4", "测表丙", "110101198001010037");
            HrForm form = Open(emID);

            Type(form, form.primaryTable, 0, Name, "");
            Type(form, form.primaryTable, 0, Code, "HT-E4B");
            form.SaveForm();

            Assert.Contains("[姓名]不能为空!", Assert.Single(statusMessages));
            Assert.NotEqual("", form.primaryTable.datatablesource.Rows[0].GetColumnError(form.primaryTable.GetHrFieldByFieldID(Name).FormatStr));
            DataRow saved = DbUtils.ExecuteDataTable("select Code, Name from HM_Employees where EM_ID = '" + emID + "'").Rows[0];
            Assert.Equal("HT-E4", saved["Code"]);
            Assert.Equal("测表丙", saved["Name"]);
        }
    }

    /// <summary>
    /// A display for the Windows Forms controls when none is set: Xvfb (apt package xvfb) on a free display number,
    /// stopped by its shell once the test host has ended.
    /// </summary>
    internal static class TestDisplay
    {
        private static readonly object displayLock = new object();
        private static Process xvfb;

        public static void Ensure()
        {
            lock (displayLock)
            {
                if (xvfb != null || !string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("DISPLAY")))
                    return;
                string watch = "Xvfb -displayfd 1 -nolisten tcp & while kill -0 " + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $!";
                xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"" + watch + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                System.Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
            }
        }
    }
}
