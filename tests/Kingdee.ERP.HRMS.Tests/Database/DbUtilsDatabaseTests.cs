using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Kingdee.ERP.HRMS.Tests.Database
{
    /// <summary>DbUtils and the code on it, against the PostgreSQL database of scripts/db.sh.</summary>
    [Collection(TestDatabase.Collection)]
    public class DbUtilsDatabaseTests
    {
        const string InsertTable = "insert into hrms_tables (ID, Name, IsView, TableType, ViewStatus, Sys_Table_Name) values (?, ?, ?, ?, ?, ?)";
        const string InsertField = "insert into hrms_fields (ID, TableID, Name, Sys_Field_Name_, DataType, InputType, AllowNull, DataLength, FWeiSu) values (?, ?, ?, ?, ?, ?, ?, ?, ?)";

        static void AddField(Guid tableId, Guid fieldId, string sysName, int weiSu)
        {
            DbUtils.RunCommand(InsertField,
                DbUtils.MakeGuidInParam("ID", fieldId), DbUtils.MakeGuidInParam("TableID", tableId),
                DbUtils.MakeNVarCharInParam("Name", "字段" + sysName, 100), DbUtils.MakeNVarCharInParam("Sys_Field_Name_", sysName, 100),
                DbUtils.MakeNVarCharInParam("DataType", "nvarchar", 50), DbUtils.MakeNVarCharInParam("InputType", "text", 50),
                DbUtils.MakeBitInParam("AllowNull", true), DbUtils.MakeInt32InParam("DataLength", 50), DbUtils.MakeInt32InParam("FWeiSu", weiSu));
        }

        [Fact]
        public void TableMetadataIsWrittenAndReadBackThroughDbUtils()
        {
            TestDatabase.Connect();
            Guid tableId = Guid.NewGuid(), emField = Guid.NewGuid(), otherField = Guid.NewGuid();
            DbUtils.RunCommand(InsertTable,
                DbUtils.MakeGuidInParam("ID", tableId), DbUtils.MakeNVarCharInParam("Name", "员工", 100),
                DbUtils.MakeBitInParam("IsView", false), DbUtils.MakeInt32InParam("TableType", 1),
                DbUtils.MakeInt32InParam("ViewStatus", 0), DbUtils.MakeNVarCharInParam("Sys_Table_Name", "HM_Test", 100));
            AddField(tableId, emField, "EM_ID", 0);
            AddField(tableId, otherField, "Salary", 2);

            int changed;
            DbUtils.RunCommand("update hrms_tables set Sys_Table_Name = ? where ID = ?", out changed,
                DbUtils.MakeNVarCharInParam("Sys_Table_Name", "HM_Employees", 100), DbUtils.MakeGuidInParam("ID", tableId));
            Assert.Equal(1, changed);

            HrTableMetaData meta = HrDbHelp.GetHrTableMetaData(tableId, true);
            Assert.Equal("HM_Employees", meta.Sys_table_name);
            Assert.False(meta.IsView);
            Assert.Equal(2, meta.HtFieldList.Count);
            Assert.Equal(emField, meta.ForeignKeyID);
            Assert.Equal(2, ((HrFieldMetaData)meta.HtFieldList[otherField]).FWeiSu);

            DataTable fields = DbHelper.ExecuteDataTable(DbUtils.ConnectionString, CommandType.Text,
                "select Sys_Field_Name_, AllowNull from hrms_fields where TableID = ? and DataLength >= ? order by Sys_Field_Name_",
                DbUtils.MakeGuidInParam("TableID", tableId), DbUtils.MakeInt32InParam("DataLength", 50));
            Assert.Equal("Sys_Field_Name_", fields.Columns[0].ColumnName);
            Assert.Equal("EM_ID", fields.Rows[0]["sys_field_name_"]);
            Assert.True(DbUtils.GetBooleanValue(fields.Rows[1]["AllowNull"]));

            DbUtils.RunCommand("delete from hrms_fields where TableID = ?", DbUtils.MakeGuidInParam("TableID", tableId));
            object count = DbUtils.RunScalarCommand("select count(*) from hrms_fields where TableID = ?", DbUtils.MakeGuidInParam("TableID", tableId));
            Assert.Equal(0, DbUtils.GetInt32Value(count));
            Assert.Throws<Exception>(() => HrDbHelp.GetHrFieldMetaData(emField));
        }

        [Fact]
        public void EmptyValuesAreStoredAsNullAndReadBackAsEmpty()
        {
            TestDatabase.Connect();
            Assert.Equal(DBNull.Value, DbUtils.MakeGuidInParam("ID", Guid.Empty).Value);
            Assert.Equal(DBNull.Value, DbUtils.MakeDateTimeInParam("StartAtTime", DateTime.MinValue).Value);
            Assert.Equal(DBNull.Value, DbUtils.MakeTextInParam("Args", "").Value);
            Assert.Equal(new DateTime(1900, 1, 1), DbUtils.MakeDateTimeProcedure("FCreateTime", DateTime.MinValue).Value);

            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HRMS_JobSchedulers (ID, TaskName, StartAtTime, Args, FCreateTime) values (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("TaskName", null, 50),
                DbUtils.MakeDateTimeInParam("StartAtTime", DateTime.MinValue), DbUtils.MakeTextInParam("Args", ""),
                DbUtils.MakeDateTimeProcedure("FCreateTime", DateTime.MinValue));
            DataTable dt;
            DbUtils.RunSelectCommand("select * from HRMS_JobSchedulers where ID = ?", out dt, DbUtils.MakeGuidInParam("ID", id));
            DataRow row = dt.Rows[0];
            Assert.Equal(id, DbUtils.GetGuidValue(row["ID"]));
            Assert.Equal(DateTime.MinValue, DbUtils.GetDateTimeValue(row["StartAtTime"]));
            Assert.Equal(string.Empty, DbUtils.GetStringValue(row["Args"]));
            Assert.Equal(DBNull.Value, row["TaskName"]);
            Assert.Equal(new DateTime(1900, 1, 1), DbUtils.GetDateTimeValue(row["FCreateTime"]));
        }

        [Fact]
        public void AFailedSaveRollsBackTheWholeTransaction()
        {
            TestDatabase.Connect();
            Guid id = Guid.NewGuid();
            DataTable table = new DataTable("hrms_tables");
            table.Columns.Add("ID", typeof(Guid));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(id, "first");
            table.Rows.Add(id, "same key again");
            var key = new DataTableSqlAccess.ParameterColumnMapping("ID", "ID",
                new OleDbParameter("@ID", System.Data.OleDb.OleDbType.Guid, 0, ParameterDirection.Input, true, 0, 0, "ID", DataRowVersion.Original, null));
            var columns = new[] {
                new DataTableSqlAccess.ParameterColumnMapping("ID", "ID", new OleDbParameter("@ID", System.Data.OleDb.OleDbType.Guid, 16, "ID")),
                new DataTableSqlAccess.ParameterColumnMapping("Name", "Name", new OleDbParameter("@Name", System.Data.OleDb.OleDbType.VarWChar, 100, "Name")) };

            Exception error = Record.Exception(() =>
                DataTableSqlAccess.UpdateData(table, DbUtils.GetConnection(), "hrms_tables", columns, new[] { key }, true));

            Assert.IsType<OleDbException>(error);
            Assert.Equal(0, DbUtils.RunScalarCommand("select count(*) from hrms_tables where ID = ?", DbUtils.MakeGuidInParam("ID", id)));

            // The same save of one row goes through and commits.
            table.Rows.RemoveAt(1);
            DataTableSqlAccess.UpdateData(table, DbUtils.GetConnection(), "hrms_tables", columns, new[] { key }, true);
            Assert.Equal("first", DbUtils.RunScalarCommand("select Name from hrms_tables where ID = ?", DbUtils.MakeGuidInParam("ID", id)));
        }

        // A row deleted in the caller's table that another user has deleted meanwhile: its DELETE finds no row,
        // and the caller is told instead of the error staying on the adapter's copy of the row.
        [Fact]
        public void AFailingDeleteIsReportedToTheCaller()
        {
            TestDatabase.Connect();
            DataTable table = new DataTable("hrms_tables");
            table.Columns.Add("ID", typeof(Guid));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(Guid.NewGuid(), "deleted meanwhile");
            table.AcceptChanges();
            table.Rows[0].Delete();
            var key = new DataTableSqlAccess.ParameterColumnMapping("ID", "ID",
                new OleDbParameter("@ID", System.Data.OleDb.OleDbType.Guid, 0, ParameterDirection.Input, true, 0, 0, "ID", DataRowVersion.Original, null));
            var columns = new[] { key, new DataTableSqlAccess.ParameterColumnMapping("Name", "Name", new OleDbParameter("@Name", System.Data.OleDb.OleDbType.VarWChar, 100, "Name")) };

            Assert.Throws<DBConcurrencyException>(() =>
                DataTableSqlAccess.UpdateData(table, DbUtils.GetConnection(), "hrms_tables", columns, new[] { key }, true));
        }

        [Fact]
        public void AFailingSelectReportsItsSql()
        {
            TestDatabase.Connect();
            DataTable dt;
            const string sql = "select * from NoSuchTable where ID = ?";
            Exception e = Assert.Throws<Exception>(() => DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeInt32InParam("ID", 1)));
            Assert.Equal(sql, e.Message);
            Assert.IsType<OleDbException>(e.InnerException);
        }
    }
}
