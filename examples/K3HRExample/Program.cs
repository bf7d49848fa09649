using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.ClientCommon.ReportCase;
using Kingdee.K3.HR.Common.Configuration;
using Kingdee.K3.HR.ClientCommon.UserControls;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.LoginAccess;
using Kingdee.K3.HR.ServerCommon.Data;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.HR.ClientCommon;
using Kingdee.K3.HR.ClientCommon.Framework;
using Kingdee.ERP.HRMS.Common;

namespace K3HRExample
{
    /// <summary>
    /// Runs one job of the desktop-client libraries the way their server does: a user signs in and
    /// is registered as the current client, the user's default scheme for new employees is loaded
    /// with its groups and fields, and employees are filtered by name through the F7 search within
    /// the user's data rights; with a display, part 015's lookup editor is shown with the first
    /// name found, and part 015's employee form opens the first employee found; values given after the name filter are
    /// entered into the form and saved ("caption=value" for a field of the employee, "table:caption=value,caption=value"
    /// for a new row of a multi-row table), and the employee is opened again.
    /// Usage: K3HRExample [account] [name filter] [caption=value | table:caption=value,… …]   (defaults: zhangwei, 张)
    /// </summary>
    public static class Program
    {
        // 新增员工方案类型
        private static readonly Guid NewEmployeeSchemeType = new Guid("F335F7DB-BBBC-42D3-B0F4-6296C039B63A");
        // 编辑员工方案类型
        private static readonly Guid EditEmployeeSchemeType = new Guid("66E9B02C-7C69-4D0A-B776-2566210B79BE");

        public static int Main(string[] args)
        {
            string account = args.Length > 0 ? args[0] : "zhangwei";
            string nameFilter = args.Length > 1 ? args[1] : "张";

            // Sign-in: the user's employee, unit and the units the user may see.
            UserMaintain userMaintain = new UserMaintain();
            Employee hrUser = userMaintain.GetLoginUserInfo(account, string.Empty);
            Client client = new Client();
            client.Session = new LoginSession { UserName = account, Language = "CHS", WorkStation = System.Environment.MachineName };
            client.User = new User { UserID = hrUser.UserID, UserName = account, ConnectionString = ConnectionString.SqlConnectionString };
            client.HRUser = hrUser;
            new BaseSetting().RegisterClient(client);
            HRLoginAccess.HRLoginInfo = account;
            ClientInfo.Session = client.Session;
            Console.WriteLine("Signed in: {0} {1} ({2}), unit {3}", hrUser.Code, hrUser.Name, HRLoginAccess.HRLoginInfo, hrUser.FullUnitName);
            Console.WriteLine("Data rights: {0}", string.Join(", ", hrUser.PermissionUnitCodes));

            // The user's default scheme for new employees: its groups and fields.
            Guid schemeID = new SchemeDefaultMaintain().GetDefaultSchemeID(hrUser.HRUserID, NewEmployeeSchemeType, CallFromType.FromPM);
            SchemeInfo scheme = new SchemeInfoMaintain().GetSchemeInfo(schemeID);
            Console.WriteLine("Scheme: {0}", scheme.Name);
            foreach (SchemeSingleGroup group in scheme.SchemeSingleGroupList)
            {
                Console.WriteLine("  group {0}", group.GroupName);
                foreach (SchemeSingleDetail detail in group.SchemeSingleDetailList)
                {
                    Console.WriteLine("    field {0} sequence {1}{2}", detail.FieldID, detail.Sequence, detail.AllowNull ? "" : " required");
                }
            }

            // Employees whose name matches, as the F7 employee search gives them.
            F7FieldCondition byName = new F7FieldCondition("HM_Employees", "Name", "like", "string");
            byName.FieldValue = nameFilter;
            DataTable employees = new F7Search().GetDetailData("employee", new List<F7FieldCondition> { byName });
            Console.WriteLine("Employees named like '{0}': {1}", nameFilter, employees.Rows.Count);
            foreach (DataRow row in employees.Rows)
            {
                Console.WriteLine("  {0}  {1}  {2}  {3}  {4}", row["EMPLOYEECODE"], row["NAME"], row["SEX"], row["POSITIONNAME"], row["UNITFULLNAME"]);
            }

            // Part 015's report filter: a saved filter scheme (conditions and sorts, as the scheme
            // service returns its row) parsed into the filter and sort tabs, their SQL run.
            DataTable schemes = new DataTable();
            foreach (string column in new[] { "Conditions", "Sorts", "Projects", "content" })
                schemes.Columns.Add(column, typeof(string));
            schemes.Rows.Add(",HM_Employees,Sex,性别,int,=,,2,,,,,,", "1,HM_Employees,Code,编码,ASC", DBNull.Value, DBNull.Value);
            ParseFiltrate filtrate = ParseDataRow.GetParseFiltrate(schemes.Rows[0]);
            string reportSql = "select HM_Employees.Code, HM_Employees.Name from HM_Employees where "
                + filtrate.filtrateTab.outStringValue + " order by " + filtrate.sortTab.outStringValue;
            DataTable reportRows = DbUtils.ExecuteDataTable(reportSql);
            Console.WriteLine("Report filter: {0}", reportSql);
            foreach (DataRow row in reportRows.Rows)
            {
                Console.WriteLine("  {0}  {1}", row["Code"], row["Name"]);
            }

            // Part 014's employee save (EmployeeProvider.SaveEmployeeInfo), as the employee form hands it new rows: a
            // row without a name is refused; a named one goes on to the granted-employee count, which the account web
            // service (k3hrwebservice, the licence check) answers, and stops there when it cannot be had.
            DataTable newEmployees = new DataTable();
            foreach (string column in new[] { "EM_ID", "Name", "IDCardID", "UniqueCertificateClass", "PositionID", "Account", "EnterDate" })
                newEmployees.Columns.Add(column);
            newEmployees.Rows.Add(Guid.NewGuid().ToString(), "", "", "1", "8e2d8f50-2f6e-4165-9c70-000000000001", "", DateTime.Today.ToString("yyyy-MM-dd"));
            newEmployees.Rows.Add(Guid.NewGuid().ToString(), "张新", "110105199003071239", "1", "8e2d8f50-2f6e-4165-9c70-000000000001", "zhangxin", DateTime.Today.ToString("yyyy-MM-dd"));
            new EmployeeProvider().SaveEmployeeInfo(ref newEmployees);
            foreach (DataRow row in newEmployees.Rows)
            {
                Console.WriteLine("Employee '{0}' added: {1}", row["Name"], row.RowError.Length == 0 ? "yes" : row.RowError);
            }

            // Part 015's lookup-and-button editor, shown in a window when a display is there
            // (run.sh starts one with Xvfb): the name typed into its button editor reaches its
            // lookup editor.
            if (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("DISPLAY")) && employees.Rows.Count > 0)
            {
                using (Form form = new Form())
                {
                    LookupButtonEdit editor = new LookupButtonEdit();
                    form.Text = "K3HRExample";
                    form.Controls.Add(editor);
                    form.Show();
                    editor.ButtonEdit.Text = Convert.ToString(employees.Rows[0]["NAME"]);
                    Application.DoEvents();
                    Console.WriteLine("Shown: {0} with lookup text '{1}'", editor.GetType().Name, editor.LookUpEdit.Text);

                    // Part 015's F7 editor filled through the server's F7 search, which the
                    // example serves over .NET Remoting as the desktop server does (K3HRServerUrl).
                    Uri server = new Uri(AppConfiguration.GetAppSettingValue("K3HRServerUrl"));
                    IDictionary channel = new Hashtable { { "name", "k3hrserver" }, { "port", server.Port }, { "bindTo", server.Host } };
                    ChannelServices.RegisterChannel(new TcpChannel(channel, null, null), false);
                    foreach (Type service in new[] { typeof(F7Search), typeof(BaseProvider), typeof(HrFormProvider) })
                        RemotingConfiguration.RegisterWellKnownServiceType(service, service.Name + ".rem", WellKnownObjectMode.SingleCall);
                    DevExpress.XtraEditors.ButtonEdit f7Edit = new DevExpress.XtraEditors.ButtonEdit();
                    form.Controls.Add(f7Edit);
                    new F7Decorator(f7Edit, hrUser.EM_ID, "employee", false, DisplayMode.SingleList);
                    Console.WriteLine("F7 editor for {0}: '{1}'", hrUser.EM_ID, f7Edit.Text);

                    // Part 015's employee form on a layout control, with the user's default scheme for editing employees
                    // (the fields his rights show); its messages go to the status bar (here the console).
                    SchemeInfo editScheme = new SchemeInfoMaintain().GetDefaultScheme(hrUser.HRUserID, EditEmployeeSchemeType, CallFromType.FromPM, hrUser.EM_ID);
                    DialogFactory.DefaultMessageShowType = "1";
                    DialogFactory.OnShowMessageInStatus += delegate(TipMessage message) { Console.WriteLine("Status: {0} {1}", message.Text, message.Advance.Trim()); };
                    string empID = Convert.ToString(employees.Rows[0]["EM_ID"]);
                    HrForm hrForm = OpenEmployee(form, editScheme, empID);
                    if (args.Length > 2)
                    {
                        for (int i = 2; i < args.Length; i++)
                            Enter(hrForm, args[i]);
                        hrForm.SaveForm();
                        OpenEmployee(form, editScheme, empID);
                    }
                    form.Close();
                }
            }
            return 0;
        }

        /// <summary>Puts an employee form for one employee on a new layout control of the window and prints its grids as shown.</summary>
        private static HrForm OpenEmployee(Form form, SchemeInfo scheme, string empID)
        {
            form.Controls.Clear();
            LayoutControl layout = new LayoutControl { Dock = DockStyle.Fill };
            form.Controls.Add(layout);
            HrForm hrForm = new HrForm(layout);
            hrForm.InitHumanMaintain(scheme);
            hrForm.SetParameter(new List<string> { empID });
            hrForm.GenForm();
            Application.DoEvents();
            Console.WriteLine("Employee form for {0}:", empID);
            foreach (HrTable table in hrForm.HrTableList)
            {
                DataGridView grid = ((UCGridControlNavigator)hrForm.HrFormControl[table.ID]).gridControl1;
                Console.WriteLine("  {0}: {1} row(s)", table.Name, grid.Rows.Count);
                foreach (DataGridViewRow row in grid.Rows)
                {
                    List<string> cells = new List<string>();
                    foreach (DataGridViewCell cell in row.Cells)
                        cells.Add(grid.Columns[cell.ColumnIndex].HeaderText.Replace(System.Environment.NewLine, "/") + "=" + cell.FormattedValue);
                    Console.WriteLine("    {0}", string.Join(", ", cells));
                }
            }
            return hrForm;
        }

        /// <summary>Enters "caption=value,…" into the employee's row, or into a new row of the table a "table:" prefix names.</summary>
        private static void Enter(HrForm hrForm, string input)
        {
            HrTable table = hrForm.primaryTable;
            int colon = input.IndexOf(':');
            if (colon > 0 && colon < input.IndexOf('='))
            {
                table = hrForm.HrTableList.Find(t => t.Name == input.Substring(0, colon));
                hrForm.AddNewRowWithEvent(table);
                input = input.Substring(colon + 1);
            }
            GridView view = ((UCGridControlNavigator)hrForm.HrFormControl[table.ID]).gridView1;
            foreach (string pair in input.Split(','))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                foreach (HrField field in table.HtFieldList.Values)
                {
                    if (field.GridShowName == parts[0])
                        view.SetRowCellValue(table == hrForm.primaryTable ? 0 : view.FocusedRowHandle, view.Columns.ColumnByName(field.key), parts[1]);
                }
            }
        }
    }
}
