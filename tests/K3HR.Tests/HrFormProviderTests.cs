using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.Common.Model;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The employee form saved through HrFormProvider.SaveForm, as the desktop form (015 HrForm) hands it its tables: the
    /// employee row through the employee table (DataTableSqlAccess, EmployeeProvider), then the multi-row tables.
    /// </summary>
    public class HrFormProviderTests
    {
        private static readonly Guid EmployeeTable = new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB");

        public HrFormProviderTests()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
        }

        private static HrField Field(HrTable table, string name, string column)
        {
            HrField field = new HrField(new HrFieldMetaData(Guid.NewGuid(), name, name, "nvarchar", table.HrTableMetaData1.ID));
            field.FormatStr = column;
            table.AddHrField(field);
            return field;
        }

        // A new employee without a name is refused; the rows of his multi-row table added with him are not saved, and say
        // why; the form's rows carry the messages.
        [Fact]
        public void A_refused_new_employee_keeps_his_multi_row_rows_unsaved()
        {
            Client client = new Client();
            client.Session = new LoginSession { UserName = "k3form", Language = "CHS" };
            client.User = new User { UserName = "k3form" };
            client.HRUser = new Employee { HRUserID = Guid.NewGuid() };
            new BaseSetting().RegisterClient(client);

            HrTableMetaData meta = new HrTableMetaData { ID = EmployeeTable, Name = "职员", Sys_table_name = "HM_Employees" };
            meta.TableMetaType = TableMetaDataType.EmployeeInfo;
            HrTable employees = new HrTable(meta);
            employees.KeyTable = employees;
            Field(employees, "EM_ID", "col0");
            Field(employees, "Name", "col1");
            HrTable primary = new HrTable(meta) { ID = "singletable", KeyTable = employees };
            primary.tempTableBySequence.Add(employees);
            HrTable child = new HrTable(new HrTableMetaData { ID = Guid.NewGuid(), Name = "外语", Sys_table_name = "HM_EM_Language" })
            { ID = "multitable", ReadOnly = true };
            child.KeyTable = primary;

            DataSet ds = new DataSet();
            DataTable form = ds.Tables.Add("singletable"), rows = ds.Tables.Add("multitable");
            form.Columns.Add("col0");
            form.Columns.Add("col1");
            rows.Columns.Add("col0");
            ds.Relations.Add("singletable_multitable", form.Columns["col0"], rows.Columns["col0"]);
            string id = Guid.NewGuid().ToString();
            form.Rows.Add(id, "");
            rows.Rows.Add(id);

            new HrFormProvider().SaveForm(ref ds, new HrFormModule(new List<HrTable> { primary, child }, primary), true);
            Assert.Equal("职员姓名不能为空！", ds.Tables["singletable"].Rows[0].RowError);
            Assert.Equal(DataRowState.Added, ds.Tables["singletable"].Rows[0].RowState);
            Assert.Equal("新增职员操作失败，多行表不能保存", ds.Tables["multitable"].Rows[0].RowError);
            Assert.Equal(HrFormInfoType.Information, HrFormModule.GetInfoType("1656470913"));
        }
    }
}
