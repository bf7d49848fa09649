/*
 * Saves edited HR table data to SQL Server, applying rules that depend on the table before each
 * save. The single-row UpdateData copies one DataRow into a one-row table and picks its steps by
 * the table's metadata type and ID. Those steps are date-order checks, keeping one "main" row per
 * employee, filling name columns, encrypting a field, or handing the row to the employee provider.
 * Most tables then reach the HrTable-level UpdateData, which builds parameter-to-column mappings
 * from the field list. The lowest UpdateData writes added, then modified, then deleted rows
 * through one reused command, optionally inside one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Transactions;

using Kingdee.K3.BizService.Sql;
using Kingdee.K3.Sql.ORMap;

using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Security;
using Kingdee.K3.HR.BusinessFacade.ERPService;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.EMWebService;


namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 员工存储相关方法调用处理
    /// </summary>
    public class DataTableSqlAccess
    {
        /// <summary>
        /// 员工信息管理服务接口
        /// </summary>
        private static IEmployeeProvider provider;

        /// <summary>
        /// 获取待执行Job的SQL语句
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="operateType">操作类型（新增、修改、删除）</param>
        /// <param name="enterType">入职类型</param>
        /// <param name="dt">最小执行时间</param>
        public static string MakeHrjobSql(Guid empID, int operateType, Guid enterType, DateTime dt)
        {
            //作业调度插入语句
            string jobSql =
                @"INSERT INTO HRMS_JobSchedulers
								(ID, TaskName, StartAtTime,ConnectionString, Args,FCreateTime)
								VALUES ('{0}', '{1}', '{2}', 0, '{3}', '{4}')";

            //returnsql
            string sql = string.Format(jobSql, Guid.NewGuid().ToString(), "Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobEmployeeUpdateSalary,Kingdee.ERP.HRMS.BusinessFacade", dt.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                                                                            
                                                                                            string.Format("{0}@#@{1}@#@{2}@#@{3}@#@{4}",
                                                                                            empID.ToString(),
                                                                                            operateType.ToString(),
                                                                                            enterType.ToString(), 
                                                                                            ConnectionString.SqlConnectionString + ";Provider=SQLOLEDB.1;",
                                                                                            ClientGroup.GetCurrent().Session.Language

                                                                                            ).Replace("'", "''"), DateTime.Now);
            // The statement is only built and returned; the caller has to run it. Args packs five
            // values separated by "@#@": employee ID, operation type, entry type, the SQL
            // connection string with ";Provider=SQLOLEDB.1;" appended, and the session language.
            // For example, with operation type 1 the text reads "<emp>@#@1@#@<entry>@#@...".
            // Single quotes in that packed text are doubled so it fits inside the quoted SQL
            // literal. StartAtTime uses a fixed format down to milliseconds, ConnectionString is
            // written as 0, and FCreateTime takes DateTime.Now's default string form.
            return sql;
        }


        /// <summary>
        /// 同步HrPositionHistory数据任务的执行
        /// </summary>

        /// <param name="sb">组装好的调动履历数据操作语句</param>
        public static void RunUpdatePositionHistory(StringBuilder sb)
        {
            // The builder's text goes to the database as one batch with no parameters and no
            // transaction of its own, so each statement in it commits on its own terms.
            DbUtils.ExecuteNonQuery(sb.ToString());
        }

        /// <summary>
        /// 获取员工服务实现
        /// </summary>
        public static IEmployeeProvider EmployeeProvider
        {
            get
            {
                // The provider is created on first access and kept in the static field, so every
                // later caller in the process gets that same instance.
                if (provider == null)
                {
                    provider = new EmployeeProvider();
                }
                return provider;
            }
        }

        /// <summary>
        /// 规范要更新数据表的名称，为各部分加上方括号 etc:[dbo].[HMS_Test]
        /// </summary> 
        private static string PrepareDbTableName(string dbTableName)
        {
            // Splits on '.' and brackets each part that does not already start with '['. For
            // example, "dbo.HMS_Test" becomes "[dbo].[HMS_Test]", "HMS_Test" becomes "[HMS_Test]",
            // and "[dbo].Emp" becomes "[dbo].[Emp]". Only the first character of each part is
            // checked, and an empty part such as the middle of "a..b" has no first character, so
            // indexing it throws.
            string[] strDbTableNames = dbTableName.Split('.');
            if (strDbTableNames.Length == 1)
            {
                // With a single part that is already bracketed, the name is returned as given,
                // with no further checks.
                if (strDbTableNames[0][0] == '[')
                {
                    return strDbTableNames[0];
                }
                return "[" + dbTableName + "]";

            }
            StringBuilder sb = new StringBuilder(100);
            for (int i = 0; i < strDbTableNames.Length; i++)
            {
                if (strDbTableNames[i][0] == '[')
                {
                    sb.Append(strDbTableNames[i] + ".");
                }
                else
                {
                    sb.Append("[" + strDbTableNames[i] + "].");
                }
            }
            // Each part was appended with a trailing dot, so the last dot is removed to finish the
            // name.
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// 更新表格数据
        /// </summary>
        /// <param name="table">HR表格</param>
        /// <param name="datatable">要保存的数据</param>
        /// <param name="needTransaction">执行时是否需要事务,需要事务处理传true，不需要传false</param>
        public static void UpdateData(HrTable table, DataTable datatable, bool needTransaction)
        {
            DataTable dt = datatable;
            #region 构造数据库映射关系
            // Builds one mapping per field in HtFieldList, in that collection's enumeration order.
            // Sys_field_name_ is the database column and FormatStr is the DataTable column. The
            // array is sized by Count and filled with i++, so the two always match in length.
            int count = table.HtFieldList.Count;
            ParameterColumnMapping[] dataColumnMappings = new ParameterColumnMapping[count];
            int i = 0;
            foreach (HrField act in table.HtFieldList.Values)
            {
                // The parameter is named "@" plus the database column, typed through
                // ConvertToSqlDbType, sized by DataLength, and bound to the DataTable column
                // FormatStr. When the adapter runs a command, it fills the parameter from that
                // column of the current row.
                dataColumnMappings[i++] = new ParameterColumnMapping(
                    act.DictField.Sys_field_name_,
                    act.FormatStr,
                    new SqlParameter("@" + act.DictField.Sys_field_name_, ConvertToSqlDbType(act.DictField.DataType), act.DictField.DataLength, act.FormatStr));
            }
            #endregion

            #region 构造主键映射关系
            //这个地方这样写,只是为了适应该函数的调用
            ParameterColumnMapping[] keyColumnMappings = new ParameterColumnMapping[1] {
            new ParameterColumnMapping(        
            table.KeyField.DictField.Sys_field_name_,
            table.KeyField.FormatStr,
            new SqlParameter(
            "@" + table.KeyField.DictField.Sys_field_name_,
            ConvertToSqlDbType(table.KeyField.DictField.DataType),
            0,
            ParameterDirection.Input,
            true,
            0,
            0,
            table.KeyField.FormatStr,
            DataRowVersion.Original,
            null))
        };
            #endregion
            // The connection is created closed. The lower UpdateData sees it closed, opens it, and
            // closes it again in its finally block, so nothing here has to dispose of an open
            // connection.
            SqlConnection sqlConn = new SqlConnection(ConnectionString.SqlConnectionString);
            // The key mapping above binds its parameter to DataRowVersion.Original. UPDATE and
            // DELETE therefore find the row by the key it had before editing, and deleted rows,
            // which expose only their Original version, can still supply it. The needTransaction
            // flag is passed straight through.
            DataTableSqlAccess.UpdateData(dt, sqlConn, table.HrTableMetaData1.Sys_table_name, dataColumnMappings, keyColumnMappings, needTransaction);
        }

        /// <summary>
        /// 更新表格数据,调用这个方法后，可以通过检查是否有错误的描述。来做一些判断。
        /// </summary>
        /// <param name="table"></param>
        public static void UpdateData(HrTable table)
        {
            // Saves the table's own datatablesource inside a transaction. Rows that already have
            // errors are skipped by the lower UpdateData, so callers can inspect row errors
            // afterwards.
            UpdateData(table, table.datatablesource, true);
        }

        /// <summary>
        /// 更新单行数据
        /// </summary>
        /// <param name="table">表格的Meta信息</param>
        /// <param name="datarow">当前数据行的信息</param>
        public static void UpdateData(HrTable table, DataRow datarow)
        {
            // The row must belong to a DataTable because its schema is cloned below; a detached
            // row is rejected with a plain Exception.
            if (datarow.Table == null)
            {
                throw new Exception("datarow must belong to a table");
            }

            DataTable dt;

            // All of the handling that depends on the table sits inside this try, so numeric flag
            // codes thrown by the employee save are turned into row error text by the catch at the
            // end.
            try
            {
                // Clone copies only the schema. ImportRow then copies the row with its RowState
                // and both its Original and Current values, so the state checks below behave as
                // they would on the caller's row. Edits made to dt do not change the caller's row.
                dt = datarow.Table.Clone();
                dt.ImportRow(datarow);
                #region 进行特殊表格的特殊处理
                // EmployeeInfo tables take this branch. Every other metadata type goes to the else
                // branch, which ends with the generic UpdateData.
                if (table.HrTableMetaData1.TableMetaType == TableMetaDataType.EmployeeInfo)
                {
                    // Only this one table ID is handled for the EmployeeInfo type; for any other
                    // EmployeeInfo table, nothing is checked or saved here.
                    if (table.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))
                    {
                        DataRow dr = dt.Rows[0];
                        // For a Modified row, each field's Current value is compared with its
                        // Original value. If no field differs, the method returns at the check
                        // below without calling the provider.
                        if (dr.RowState == DataRowState.Modified)
                        {
                            bool haschange = false;
                            // The loop does not stop at the first difference, because every column
                            // has to be renamed through EmployeeVar.ExchangeData before
                            // SaveEmployeeInfo receives the table.
                            foreach (HrField fld in table.HtFieldList.Values)
                            {
                                if (!dr[fld.FormatStr, DataRowVersion.Current].Equals(dr[fld.FormatStr, DataRowVersion.Original]))
                                {
                                    haschange = true;
                                }
                                dr.Table.Columns[fld.FormatStr].ColumnName = EmployeeVar.ExchangeData(fld);//变化字段名
                            }

                            if (!haschange)
                            {
                                // With no real change, the method returns without saving and
                                // leaves RowError on the caller's row untouched.
                                return;
                            }
                        }
                        else
                        {
                            // Added and Deleted rows skip the change check; their columns are only
                            // renamed.
                            foreach (HrField fld in table.HtFieldList.Values)
                            {
                                dr.Table.Columns[fld.FormatStr].ColumnName = EmployeeVar.ExchangeData(fld);//变化字段名
                            }
                        }

                        // The provider receives dt by ref and may replace it. It reports failure
                        // through the first row's RowError, which is raised as an exception. The
                        // catch below then tries to read that message as a numeric flag code.
                        EmployeeProvider.SaveEmployeeInfo(ref dt);
                        if (dt.HasErrors)
                        {
                            // The message carries the RowError text. If that text is a known
                            // integer flag, the catch turns it back into a row error instead of
                            // letting it reach the caller.
                            throw new Exception(dt.Rows[0].RowError);
                        }
                    }
                }
                else
                {
                    //更新：如果设置为主要的,先把该员工的其他兼职表格的主要清空掉
                    if (table.HrTableMetaData1.TableType == 2)
                    {
                        //删除：如果该行原来是主要的，但是有其他兼职的行，需要设置一个兼职的主要的
                        if (dt.Rows[0].RowState == DataRowState.Deleted)
                        {
                            // TableType 2 tables hold several rows per employee, one of them
                            // marked main in IsDefaultSingletonValue. For a deleted row, the
                            // stored flag is read by the key's Original value, because a deleted
                            // row has no Current version. These steps run only when the
                            // main-marker field exists and is editable.
                            if (table.DefaultSingletonField != null && table.DefaultSingletonField.ReadOnly == false)
                            {
                                string sql = "select IsDefaultSingletonValue from {0} where {1} = @KeyValue";
                                // The table and key column names are formatted into the SQL text,
                                // while the key value is sent as a parameter. The flag column name
                                // is fixed as IsDefaultSingletonValue, whatever
                                // DefaultSingletonField is called.
                                object IsDefaultSingleValue = DbUtils.ExecuteScalar(string.Format(sql, table.HrTableMetaData1.Sys_table_name, table.KeyField.DictField.Sys_field_name_), new SqlParameter("@KeyValue", dt.Rows[0][table.KeyField.FormatStr, DataRowVersion.Original].ToString()));
                                if (IsDefaultSingleValue != null)
                                {
                                    // The bit value comes back as a bool, and its ToString form
                                    // ("True" or "False") is what bool.Parse reads.
                                    bool IsDefaultSingle = bool.Parse(IsDefaultSingleValue.ToString());
                                    if (IsDefaultSingle)
                                    {
                                        // This runs before the DELETE is written further down, so
                                        // the row being deleted still exists with flag 1. The "<>
                                        // 1" filter in AdjustMultiTableSetOneLineTrue keeps it
                                        // from being chosen, and a different row of the same
                                        // employee becomes main.
                                        DataTableSqlAccess.AdjustMultiTableSetOneLineTrue(table.HrTableMetaData1.Sys_table_name,
                                            table.KeyField.DictField.Sys_field_name_, table.ForeignKey.DictField.Sys_field_name_, dt.Rows[0][table.ForeignKey.FormatStr, DataRowVersion.Original].ToString());
                                    }
                                }

                            }
                        }
                        else if (dt.Rows[0].RowState == DataRowState.Added)
                        {
                            bool IsDefaultSingle;
                            // A new row counts as main only when the field exists, is editable,
                            // holds a non-null value, and that value parses as true; otherwise it
                            // is treated as not main.
                            if (table.DefaultSingletonField != null && table.DefaultSingletonField.ReadOnly == false)
                            {
                                if (dt.Rows[0][table.DefaultSingletonField.FormatStr] != DBNull.Value && bool.Parse(dt.Rows[0][table.DefaultSingletonField.FormatStr].ToString()))
                                {
                                    IsDefaultSingle = true;
                                }
                                else
                                {
                                    IsDefaultSingle = false;
                                }
                            }
                            else
                            {
                                IsDefaultSingle = false;
                            }

                            if (IsDefaultSingle)
                            {
                                // Before the new main row is inserted, every stored row of the
                                // employee is set to not main. Because the insert comes later, the
                                // new row is not affected and ends up as the only main row.
                                DataTableSqlAccess.AdjustMultiTableSetAllLineFalse(table.HrTableMetaData1.Sys_table_name, table.ForeignKey.DictField.Sys_field_name_, dt.Rows[0][table.ForeignKey.FormatStr].ToString());
                            }
                            else
                            {
                                // When a non-main row is added for an employee who has no rows
                                // yet, the count is 0 and the new row is marked main before
                                // insert. For example, a first row sent with the flag unset is
                                // saved with the flag set to true.
                                int count = DataTableSqlAccess.GetMultiTableCount(table.HrTableMetaData1.Sys_table_name, table.ForeignKey.DictField.Sys_field_name_, dt.Rows[0][table.ForeignKey.FormatStr].ToString());
                                if (count == 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    // BeginEdit and EndEdit on an Added row change only its
                                    // Current value; it stays Added, so it is still written by the
                                    // INSERT step.
                                    dr.BeginEdit();
                                    dr[table.DefaultSingletonField.FormatStr] = true;
                                    dr.EndEdit();
                                }
                            }
                        }
                        else if (dt.Rows[0].RowState == DataRowState.Modified)
                        {
                            // For a Modified row, this branch acts only when the main flag itself
                            // changed between the Original and Current versions; any other edit
                            // skips the adjustment.
                            if (table.DefaultSingletonField != null && table.DefaultSingletonField.ReadOnly == false && !dt.Rows[0][table.DefaultSingletonField.FormatStr, DataRowVersion.Original].Equals(dt.Rows[0][table.DefaultSingletonField.FormatStr, DataRowVersion.Current]))
                            {
                                bool newproperty = bool.Parse(dt.Rows[0][table.DefaultSingletonField.FormatStr].ToString());
                                if (newproperty)//修改成主要的
                                {
                                    // If the row is set to main, all stored rows of the employee
                                    // are cleared first, including this row's stored value. The
                                    // later UPDATE then writes 1 for this row.
                                    DataTableSqlAccess.AdjustMultiTableSetAllLineFalse(table.HrTableMetaData1.Sys_table_name, table.ForeignKey.DictField.Sys_field_name_, dt.Rows[0][table.ForeignKey.FormatStr].ToString());
                                }
                                else//修改成非主要的
                                {
                                    string sql = "select IsDefaultSingletonValue from {0} where {1} = @KeyValue";
                                    // When a row is set to not main, its stored flag is read by
                                    // the key's Current value. Reading the scalar through ToString
                                    // before bool.Parse handles the bit value returned.
                                    bool oldproperty = bool.Parse(DbUtils.ExecuteScalar(string.Format(sql, table.HrTableMetaData1.Sys_table_name, table.KeyField.DictField.Sys_field_name_), new SqlParameter("@KeyValue", dt.Rows[0][table.KeyField.FormatStr].ToString())).ToString());
                                    if (oldproperty)//修改的是原来主要的，置一条其他主要的
                                    {
                                        // The stored row still holds 1 at this point, so the "<>
                                        // 1" filter promotes a different row, and the later UPDATE
                                        // writes 0 for this one. If the employee has no other row,
                                        // none is promoted.
                                        DataTableSqlAccess.AdjustMultiTableSetOneLineTrue(table.HrTableMetaData1.Sys_table_name, table.KeyField.DictField.Sys_field_name_, table.ForeignKey.DictField.Sys_field_name_, dt.Rows[0][table.ForeignKey.FormatStr].ToString());
                                    }
                                }
                            }
                        }
                    }
                    #region 工作履历限制时间
                    // For this table ID, a row that is not being deleted must not have its start
                    // date after its end date. When the start or end field is not among the
                    // table's fields, the stored value is read from HM_EM_Resumes for the same
                    // employee and row ID.
                    if (table.HrTableMetaData1.ID == new Guid("48B7DE06-6A19-4496-A089-94A067775B4D"))
                    {
                        if (dt.Rows[0].RowState != DataRowState.Deleted)
                        {
                            //判断是否含有起始字段和结束字段
                            bool hasBeginfield = table.HtFieldList.ContainsKey(new Guid("1F775BE4-9083-486B-BB37-F3BAD423BBB3"));
                            // The two flags record whether each date field is among the fields
                            // passed in HtFieldList; an absent field means the stored value is
                            // used instead.
                            bool hasEndfield = table.HtFieldList.ContainsKey(new Guid("AC84316B-56A9-4CC1-AB91-6A545F601048"));
                            // DateTime.MinValue marks "unknown". The check at the end runs only
                            // when both dates are known, so a missing or empty date never fails
                            // validation.
                            DateTime beginTime = DateTime.MinValue;
                            DateTime endTime = DateTime.MinValue;
                            // The employee ID and row ID come from the foreign key and key columns
                            // as Guids. Text that is not a GUID makes the Guid constructor throw.
                            Guid emid = new Guid(dt.Rows[0][table.ForeignKey.FormatStr].ToString());
                            Guid dataid = new Guid(dt.Rows[0][table.KeyField.FormatStr].ToString());
                            DataTable din = new DataTable();
                            if (hasBeginfield)
                            {
                                //获取起始时间
                                string tempBeginTime = dt.Rows[0][(table.HtFieldList[new Guid("1F775BE4-9083-486B-BB37-F3BAD423BBB3")] as HrField).FormatStr].ToString();
                                // An empty start date skips the whole check, including any lookup
                                // of the stored end date.
                                if (!string.IsNullOrEmpty(tempBeginTime))
                                {
                                    beginTime = DateTime.Parse(tempBeginTime);//实际的起始时间
                                    if (hasEndfield)
                                    {
                                        string tempEndTime = dt.Rows[0][(table.HtFieldList[new Guid("AC84316B-56A9-4CC1-AB91-6A545F601048")] as HrField).FormatStr].ToString();
                                        if (!string.IsNullOrEmpty(tempEndTime))
                                        {
                                            endTime = DateTime.Parse(tempEndTime);//实际的终止时间
                                        }
                                    }
                                    else
                                    {
                                        //获取现有记录的终止时间
                                        string sql = "SELECT EndTime FROM HM_EM_Resumes WHERE EM_ID=@EM_ID AND ID=@ID";
                                        // The stored end date is looked up only when the end field
                                        // is absent. An empty or missing stored value leaves
                                        // endTime at MinValue, so no check is made.
                                        din = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@EM_ID", emid), DbUtils.MakeGuidInParam("@ID", dataid));
                                        if (din != null && din.Rows.Count > 0 && !string.IsNullOrEmpty(din.Rows[0][0].ToString()))
                                        {
                                            endTime = DateTime.Parse(din.Rows[0][0].ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a start field, the stored start date is fetched only
                                // when a non-empty end date is given. For example, an end date
                                // earlier than the stored start date raises the error below.
                                if (hasEndfield)
                                {
                                    string tempEndTime = dt.Rows[0][(table.HtFieldList[new Guid("AC84316B-56A9-4CC1-AB91-6A545F601048")] as HrField).FormatStr].ToString();
                                    if (!string.IsNullOrEmpty(tempEndTime))
                                    {
                                        endTime = DateTime.Parse(tempEndTime);
                                        //获取现有记录的起始时间
                                        string sql = "SELECT StartTime FROM HM_EM_Resumes WHERE EM_ID=@EM_ID AND ID=@ID";
                                        din = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@EM_ID", emid), DbUtils.MakeGuidInParam("@ID", dataid));
                                        if (din != null && din.Rows.Count > 0 && !string.IsNullOrEmpty(din.Rows[0][0].ToString()))
                                        {
                                            beginTime = DateTime.Parse(din.Rows[0][0].ToString());
                                        }
                                    }
                                }
                            }
                            // Strict comparison: equal start and end dates pass, and only a start
                            // date later than the end date raises the localized error.
                            if (beginTime != DateTime.MinValue && endTime != DateTime.MinValue && beginTime > endTime)
                            {
                                throw new Exception(ResManager.LoadKDString("终止时间不应在起始时间之前","005036014787"));
                            }
                        }
                    }
                    #endregion
                    #region 简历分类和简历类别名称的描述
                    else if (table.HrTableMetaData1.ID == new Guid("44FA8026-BA52-4C08-8B8B-BFBD559720D6"))
                    {
                        // For a Modified row, the resume type name and resume category name are
                        // recomputed only when their code columns changed between the Original and
                        // Current versions.
                        if (dt.Rows[0].RowState == DataRowState.Modified)
                        {
                            // BeginEdit and EndEdit group the name updates; the row stays
                            // Modified, so the UPDATE step includes the new name columns.
                            dt.Rows[0].BeginEdit();

                            //简历类别代码
                            if (table.EntryFieldContainsKey("EF4DEC59-4E07-4DE9-AB5D-E39241A18447"))
                            {
                                string resuTypeCode = table.GetEntryFieldByFieldID("EF4DEC59-4E07-4DE9-AB5D-E39241A18447").FormatStr;
                                if (!dt.Rows[0][resuTypeCode, DataRowVersion.Original].Equals(dt.Rows[0][resuTypeCode, DataRowVersion.Current]))
                                {
                                    // The position name is looked up from the GUID in the code
                                    // column. A null code or an unknown position gives an empty
                                    // string.
                                    dt.Rows[0][table.GetEntryFieldByFieldID("71D642EC-B147-4172-B4CC-C6CF66E9C16D").FormatStr] = GetPostionName(dt.Rows[0], resuTypeCode);
                                }
                            }

                            //简历分类代码
                            if (table.EntryFieldContainsKey("75FC2949-F3BF-47BB-AB16-A1041ED61C1C"))
                            {
                                string NumberCategory = table.GetEntryFieldByFieldID("75FC2949-F3BF-47BB-AB16-A1041ED61C1C").FormatStr;
                                OrgnizationalUnitMaintain OUMaintain = new OrgnizationalUnitMaintain();
                                if (!dt.Rows[0][NumberCategory, DataRowVersion.Original].Equals(dt.Rows[0][NumberCategory, DataRowVersion.Current]))
                                {
                                    // The category name uses the unit's full name; a null code or
                                    // an unknown unit gives an empty string.
                                    dt.Rows[0][table.GetEntryFieldByFieldID("A0B31E53-AEED-40FF-97FA-A258CE1824E6").FormatStr] = GetUnitFullName(dt.Rows[0], NumberCategory);
                                }
                            }

                            dt.Rows[0].EndEdit();
                        }
                        else if (dt.Rows[0].RowState == DataRowState.Added)
                        {
                            // For an Added row, both names are filled in every time, whatever the
                            // codes hold, so the INSERT carries them.
                            dt.Rows[0].BeginEdit();

                            //简历类别名称
                            if (table.EntryFieldContainsKey("EF4DEC59-4E07-4DE9-AB5D-E39241A18447"))
                            {
                                string resuTypeCode = table.GetEntryFieldByFieldID("EF4DEC59-4E07-4DE9-AB5D-E39241A18447").FormatStr;
                                dt.Rows[0][table.GetEntryFieldByFieldID("71D642EC-B147-4172-B4CC-C6CF66E9C16D").FormatStr] = GetPostionName(dt.Rows[0], resuTypeCode);
                            }

                            //简历分类名称
                            if (table.EntryFieldContainsKey("75FC2949-F3BF-47BB-AB16-A1041ED61C1C"))
                            {
                                string NumberCategory = table.GetEntryFieldByFieldID("75FC2949-F3BF-47BB-AB16-A1041ED61C1C").FormatStr;
                                dt.Rows[0][table.GetEntryFieldByFieldID("A0B31E53-AEED-40FF-97FA-A258CE1824E6").FormatStr] = GetUnitFullName(dt.Rows[0], NumberCategory);
                            }

                            dt.Rows[0].EndEdit();
                        }
                    }
                    #endregion
                    #region 员工岗位属性历史限制时间
                    //员工岗位属性历史
                    else if (table.HrTableMetaData1.ID == HrTableID.EmPositionHistoryID)
                    {
                        // Applies the same start-before-end rule to position property history. It
                        // uses its own field IDs, and the stored values come from FBeginDate and
                        // FEndDate in HR_EM_PositionPropertyHistory.
                        if (dt.Rows[0].RowState != DataRowState.Deleted)
                        {
                            //判断是否含有起始字段和结束字段
                            bool hasBeginfield = table.HtFieldList.ContainsKey(new Guid("D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C"));
                            bool hasEndfield = table.HtFieldList.ContainsKey(new Guid("590801F1-1906-4BF2-9AA9-8D3908C4406A"));
                            DateTime beginTime = DateTime.MinValue;
                            DateTime endTime = DateTime.MinValue;
                            // As in the resume check, the Guid constructor throws if either key
                            // column holds text that is not a GUID.
                            Guid emid = new Guid(dt.Rows[0][table.ForeignKey.FormatStr].ToString());
                            Guid dataid = new Guid(dt.Rows[0][table.KeyField.FormatStr].ToString());
                            DataTable din = new DataTable();
                            if (hasBeginfield)
                            {
                                //获取起始时间
                                string tempBeginTime = dt.Rows[0][(table.HtFieldList[new Guid("D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C")] as HrField).FormatStr].ToString();
                                if (!string.IsNullOrEmpty(tempBeginTime))
                                {
                                    beginTime = DateTime.Parse(tempBeginTime);//实际的起始时间
                                    if (hasEndfield)
                                    {
                                        string tempEndTime = dt.Rows[0][(table.HtFieldList[new Guid("590801F1-1906-4BF2-9AA9-8D3908C4406A")] as HrField).FormatStr].ToString();
                                        if (!string.IsNullOrEmpty(tempEndTime))
                                        {
                                            endTime = DateTime.Parse(tempEndTime);//实际的终止时间
                                        }
                                    }
                                    else
                                    {
                                        //获取现有记录的终止时间
                                        string sql = "SELECT FEndDate FROM HR_EM_PositionPropertyHistory WHERE EM_ID=@EM_ID AND ID=@ID";
                                        // The stored end date is used only when the end field is
                                        // absent from the table's fields; an empty result leaves
                                        // the date unknown.
                                        din = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@EM_ID", emid), DbUtils.MakeGuidInParam("@ID", dataid));
                                        if (din != null && din.Rows.Count > 0 && !string.IsNullOrEmpty(din.Rows[0][0].ToString()))
                                        {
                                            endTime = DateTime.Parse(din.Rows[0][0].ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (hasEndfield)
                                {
                                    string tempEndTime = dt.Rows[0][(table.HtFieldList[new Guid("590801F1-1906-4BF2-9AA9-8D3908C4406A")] as HrField).FormatStr].ToString();
                                    if (!string.IsNullOrEmpty(tempEndTime))
                                    {
                                        endTime = DateTime.Parse(tempEndTime);
                                        //获取现有记录的起始时间
                                        string sql = "SELECT FBeginDate FROM HR_EM_PositionPropertyHistory WHERE EM_ID=@EM_ID AND ID=@ID";
                                        // The stored start date is read only when a non-empty end
                                        // date is given and the start field is absent.
                                        din = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@EM_ID", emid), DbUtils.MakeGuidInParam("@ID", dataid));
                                        if (din != null && din.Rows.Count > 0 && !string.IsNullOrEmpty(din.Rows[0][0].ToString()))
                                        {
                                            beginTime = DateTime.Parse(din.Rows[0][0].ToString());
                                        }
                                    }
                                }
                            }
                            // Only a known start date that comes after a known end date fails;
                            // equal dates are accepted.
                            if (beginTime != DateTime.MinValue && endTime != DateTime.MinValue && beginTime > endTime)
                            {
                                throw new Exception(ResManager.LoadKDString("结束日期不应在开始日期之前", "005036052394"));
                            }
                        }
                    }
                    #endregion
                    #region 调动履历名称的描述
                    //调动履历分录
                    else if (table.HrTableMetaData1.ID == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
                    {
                        // For transfer history, the department name is refilled from the unit
                        // number on every non-deleted row, changed or not. It uses the unit's
                        // short name, not its full name.
                        if (dt.Rows[0].RowState != DataRowState.Deleted)
                        {
                            dt.Rows[0].BeginEdit();

                            //部门名称
                            if (table.EntryFieldContainsKey("8B27D948-C2EC-41CD-86EE-2B01FF91F97B"))
                            {
                                string unitnumber = table.GetEntryFieldByFieldID("8B27D948-C2EC-41CD-86EE-2B01FF91F97B").FormatStr;
                                // GetUnitName returns an empty string when the unit column is null
                                // or no unit matches.
                                dt.Rows[0][table.GetEntryFieldByFieldID("1CC9063C-52D1-416D-AB69-F25A5F9F7E37").FormatStr] = GetUnitName(dt.Rows[0], unitnumber);
                            }
                            dt.Rows[0].EndEdit();
                        }
                    }
                    #endregion
                    #region 服务器URL名称的描述
                    //服务器URL
                    else if (table.HrTableMetaData1.ID == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))
                    {
                        // For this table, the value in this field is passed through
                        // HRWebCryptography.Encrypto before the save. This happens whenever the
                        // field is present, whatever the row state.
                        if (table.EntryFieldContainsKey("338021F9-A607-40D2-A8CA-141E11DCF310"))
                        {
                            //邮箱服务器密码
                            string SwitchKey = table.GetEntryFieldByFieldID("338021F9-A607-40D2-A8CA-141E11DCF310").FormatStr;

                            // The value is read as a string, encrypted, and written back to the
                            // same column, so the generic save below stores the encrypted text.
                            dt.Rows[0][SwitchKey] = HRWebCryptography.Encrypto(dt.Rows[0][SwitchKey].ToString());

                            dt.Rows[0].EndEdit();
                        }
                    }
                    #endregion
                    // The save runs without a transaction, and the adjustment statements above
                    // already ran separately, so nothing groups them with this write.
                    UpdateData(table, dt, false);

                    // After the write, for this table ID, the employee's rows in
                    // HR_MothballManpower are counted and HM_EM_WorkInfo.FIsReserved is set to 1
                    // when there is at least one, or 0 when there are none.
                    if (table.HrTableMetaData1.ID == new Guid("AD248BA8-2428-435C-A966-DDA67B3CEF11"))
                    {
                        Guid emid;
                        // A deleted row exposes only its Original version, so the employee ID is
                        // read from that version; other row states use the Current value.
                        if (dt.Rows[0].RowState == DataRowState.Deleted)
                        {
                            emid = new Guid(dt.Rows[0][table.ForeignKey.FormatStr, DataRowVersion.Original].ToString());
                        }
                        else
                        {
                            emid = new Guid(dt.Rows[0][table.ForeignKey.FormatStr].ToString());
                        }
                        string sql = "SELECT COUNT(*) FROM HR_MothballManpower WHERE EM_ID=@EM_ID";
                        // Because the count runs after the save, it already includes this write.
                        // For example, deleting an employee's last row gives 0, and FIsReserved
                        // becomes 0.
                        int count = int.Parse(DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@EM_ID", emid)).ToString());
                        string sqlupdateworkinfo = "UPDATE HM_EM_WorkInfo SET FIsReserved=@FIsReserved where EM_ID=@EM_ID";
                        if (count > 0)
                        {
                            DbUtils.ExecuteNonQuery(sqlupdateworkinfo, DbUtils.MakeInt32InParam("@FIsReserved", 1), DbUtils.MakeGuidInParam("@EM_ID", emid));
                        }
                        else
                        {
                            DbUtils.ExecuteNonQuery(sqlupdateworkinfo, DbUtils.MakeInt32InParam("@FIsReserved", 0), DbUtils.MakeGuidInParam("@EM_ID", emid));
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Every exception from the try block arrives here. Its message is read as an
                // integer SetPwdFlag code; known codes become localized text written to the
                // caller's datarow.RowError, and the method then returns normally.
                try
                {
                    string flagmsg = "";
                    // A message that is not a number makes int.Parse throw, which hands control to
                    // the inner catch below.
                    int outcomeCode = int.Parse(ex.Message);
                    switch (outcomeCode)
                    {
                        case (int)SetPwdFlag.NoSendEmailWhilePasswordIsUsed:
                            {
                                // Each known code maps to a localized message, with an HRMSFlag
                                // value shown in brackets at the end.
                                flagmsg = string.Format(ResManager.LoadKDString("系统管理员邮箱为空，无法将密码发送到用户邮箱![{0}]", "005036014789"), HRMSFlag.System_SendMailErrorInvalidEmail.GetHashCode());
                                break;
                            }
                        case (int)SetPwdFlag.OperateFailureWhilePasswordIsUsed:
                            {
                                flagmsg = string.Format(ResManager.LoadKDString("用户邮箱为空，无法将密码发送到用户邮箱![{0}]", "005036014790"), HRMSFlag.System_SendMailErrorNullEmail.GetHashCode());
                                break;
                            }
                        case (int)SetPwdFlag.SetPlainPasswordFailure:
                            {
                                //同步工资失败
                                flagmsg = string.Format(ResManager.LoadKDString("同步工资失败![{0}]", "005036014791"), HRMSFlag.K3ERRORSYNCSALDATAERROE.GetHashCode());
                                break;
                            }
                        case (int)SetPwdFlag.SendEmailError:
                            {
                                flagmsg = string.Format(ResManager.LoadKDString("密码通知邮件发送失败！请联系系统管理员正确配置邮件服务参数并重新生成该用户的密码！[{0}]", "005036014788"), HRMSFlag.NoError.GetHashCode());
                                break;
                            }
                        case ((int)SetPwdFlag.OperateSuccessPwdSame):
                            {
                                flagmsg = string.Format(ResManager.LoadKDString("将沿用用户名原来对应的登录密码，不会向该职员发送用户名及密码通知邮件！[{0}]", "005036050675"), HRMSFlag.OperateSuccessPwdSame.GetHashCode());
                                break;
                            }
                        default:
                            {
                                // An unrecognized numeric code throws here. The inner catch
                                // replaces that exception, so the caller sees the original
                                // message, not this one.
                                throw new Exception(string.Format("not catch flag[{0}] at Employee Save", outcomeCode.ToString()));
                            }
                    }
                    // 写入描述，返回到前台
                    datarow.RowError = flagmsg;
                }
                catch (Exception)
                {
                    // Any error that is not a known flag reaches the caller as a plain Exception
                    // that carries only the original message text.
                    throw new Exception(ex.Message);
                }

            }
        }

        /// <summary>
        /// 更新表格数据
        /// </summary>
        /// <param name="table">准备更新的数据表格，更新的时候只更新他在数据库id对应一个名种记录</param>
        /// <param name="sqlConn">要连接的SQL Server 数据库</param>
        /// <param name="dataColumnMappings">要更新数据</param>
        /// <param name="dbTableName">数据表的名称，可以带[]</param>
        /// <param name="keyColumnMappings">主键字段</param>
        /// <param name="needTransaction">是否需要事务</param>
        public static void UpdateData(DataTable table, SqlConnection sqlConn, string dbTableName, ParameterColumnMapping[] dataColumnMappings, ParameterColumnMapping[] keyColumnMappings, bool needTransaction)
        {
            #region 参数判断
            // Null or empty arguments are rejected before any work. For the string and the arrays,
            // an empty value raises ArgumentNullException as well.
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            if (sqlConn == null)
            {
                throw new ArgumentNullException("sqlConn");
            }
            if (dbTableName == null || dbTableName.Length == 0)
            {
                throw new ArgumentNullException("dbTableName");
            }
            if (dataColumnMappings == null || dataColumnMappings.Length == 0)
            {
                throw new ArgumentNullException("dataColumnMappings");
            }
            if (keyColumnMappings == null || keyColumnMappings.Length == 0)
            {
                throw new ArgumentNullException("keyColumnMappings");
            }
            #endregion
            // An empty table returns at once, before the connection is opened or the table name is
            // normalized.
            if (table.Rows.Count == 0)//没有要更新数据
            {
                return;
            }
            // Normalizes the name, for example turning "dbo.T" into "[dbo].[T]", so it can be
            // placed directly into the INSERT, UPDATE and DELETE text.
            dbTableName = PrepareDbTableName(dbTableName);
            //当前连接状态,没有连接的话，就要打开连接
            bool sqlConnState = (sqlConn.State == ConnectionState.Closed);

            #region 构造数据适配器SqlDataAdapter及DataTabltMapping
            // The adapter gets a table mapping from the database name to the DataTable name and
            // one column mapping for each data field. Its commands are assigned later, just before
            // each step runs.
            SqlDataAdapter da = new SqlDataAdapter();
            System.Data.Common.DataTableMapping dataTableMapping = da.TableMappings.Add(dbTableName, table.TableName);
            for (int i = 0; i < dataColumnMappings.Length; i++)
            {
                dataTableMapping.ColumnMappings.Add(dataColumnMappings[i].SourceColumn, dataColumnMappings[i].DataTableColumn);
            }
            #endregion
            #region 构造Where语句
            StringBuilder WhereSql = new StringBuilder(256);
            // The WHERE clause is built once from the key mappings and joined with AND. For a
            // single key "ID", it reads " WHERE [ID] = @ID".
            WhereSql = new StringBuilder(256);
            WhereSql.Append(" WHERE ");//Where语句
            for (int i = 0; i < keyColumnMappings.Length; i++)
            {
                if (i == 0)
                {
                    WhereSql.Append(string.Format("[{0}] = @{0}", keyColumnMappings[i].SourceColumn));
                }
                else
                {
                    WhereSql.Append(string.Format(" AND [{0}] = @{0}", keyColumnMappings[i].SourceColumn));
                }
            }
            #endregion
            // count holds how many columns a modified row actually changed; a row with 0 is not
            // sent.
            int count;//行个数
            StringBuilder sb = new StringBuilder(1024);
            SqlTransaction sqlTransaction = null;
            try
            {
                // The connection is opened only if it was closed on entry, and the finally block
                // closes it only in that case, so a connection the caller opened stays open.
                if (sqlConnState)
                {
                    sqlConn.Open();
                }
                if (needTransaction)
                {
                    // With a transaction, every INSERT, UPDATE and DELETE below is committed or
                    // rolled back together.
                    sqlTransaction = sqlConn.BeginTransaction();
                }
                // One command serves every step. Its text and parameters are rebuilt for each row,
                // and drs holds one row at a time, so each da.Update call runs the command built
                // for that row.
                SqlCommand cmd = new SqlCommand("", sqlConn, sqlTransaction);
                //添加一个临时的转关行，用自己的来更新修改记录行
                DataRow[] drs = new DataRow[1];

                #region ***   1 添加操作   ***
                //获取添加的行数组
                DataTable temp = table.GetChanges(DataRowState.Added);
                if (temp != null)
                {
                    da.InsertCommand = cmd;
                    StringBuilder arrFields = new StringBuilder(256);
                    foreach (DataRow dr in temp.Rows)
                    {
                        // Rows that already have errors are skipped silently and stay unsaved. The
                        // deletion step does not make this check.
                        if ((!dr.HasErrors))
                        {
                            // The mapping parameters are shared objects, reused for every row.
                            // Clearing the collection first lets them be added again to the same
                            // command.
                            cmd.Parameters.Clear();
                            sb.Length = 0;
                            arrFields.Length = 0;
                            sb.Append("INSERT INTO " + dbTableName + " (");
                            for (int i = 0; i < dataColumnMappings.Length; i++)
                            {
                                // Only columns holding a non-null value are inserted, so database
                                // defaults apply to null columns. For example, with columns A, B
                                // and C and B null, the command becomes "INSERT INTO [t] ( [A],
                                // [C] ) VALUES ( @A, @C)".
                                if (dr[dataColumnMappings[i].DataTableColumn] != DBNull.Value)
                                {
                                    sb.Append(string.Format(" [{0}],", dataColumnMappings[i].SourceColumn));
                                    arrFields.Append(string.Format(" @{0},", dataColumnMappings[i].SourceColumn));
                                    cmd.Parameters.Add(dataColumnMappings[i].DbParameter);
                                }
                            }
                            // Each column and each placeholder was appended with a trailing comma,
                            // so the last comma is removed from both lists.
                            sb.Remove(sb.Length - 1, 1);
                            arrFields.Remove(arrFields.Length - 1, 1);
                            sb.Append(string.Format(" ) VALUES ({0})", arrFields.ToString()));
                            cmd.CommandText = sb.ToString();
                            drs[0] = dr;
                            // The rows come from a GetChanges copy. Update accepts changes on that
                            // copy only, so the row states in the table passed in stay as they
                            // were.
                            da.Update(drs);
                        }
                    }
                }
                #endregion
                #region ***   2 修改操作   ***
                temp = table.GetChanges(DataRowState.Modified);
                if (temp != null)
                {
                    count = 0;
                    da.UpdateCommand = cmd;
                    foreach (DataRow dr in temp.Rows)
                    {
                        if ((!dr.HasErrors))
                        {
                            cmd.Parameters.Clear();
                            sb.Length = 0;
                            sb.Append(string.Format("UPDATE {0} SET", dbTableName));
                            count = 0;
                            for (int i = 0; i < dataColumnMappings.Length; i++)
                            {
                                // Only columns whose Current value differs from their Original
                                // value go into SET. DBNull equals DBNull, so a column that stays
                                // null is not sent.
                                if (!dr[dataColumnMappings[i].DataTableColumn, DataRowVersion.Current].Equals(dr[dataColumnMappings[i].DataTableColumn, DataRowVersion.Original]))
                                {
                                    sb.Append(string.Format(" [{0}]=@{0},", dataColumnMappings[i].SourceColumn));
                                    cmd.Parameters.Add(dataColumnMappings[i].DbParameter);
                                    count++;
                                }
                            }
                            // A modified row with no changed mapped column produces no statement
                            // at all.
                            if (count > 0)
                            {
                                sb.Remove(sb.Length - 1, 1);
                                sb.Append(" " + WhereSql.ToString());
                                for (int i = 0; i < keyColumnMappings.Length; i++)
                                {
                                    // The key parameters, bound to the Original version, fill the
                                    // WHERE clause, so a row whose key was edited is still found
                                    // by its old value.
                                    cmd.Parameters.Add(keyColumnMappings[i].DbParameter);
                                }
                                cmd.CommandText = sb.ToString();
                                drs[0] = dr;
                                da.Update(drs);
                            }
                        }
                    }
                }
                #endregion
                #region ***   3 删除操作   ***
                // Deleted rows use one shared DELETE by key only, and da.Update runs it once for
                // each deleted row in the copy.
                temp = table.GetChanges(DataRowState.Deleted);
                if (temp != null && temp.Rows.Count > 0) //构造Sql
                {
                    sb.Length = 0;
                    sb.Append("DELETE FROM " + dbTableName + WhereSql.ToString());
                    cmd.CommandText = sb.ToString();
                    cmd.Parameters.Clear();
                    for (int i = 0; i < keyColumnMappings.Length; i++)
                    {
                        // Only the key is needed, taken from the Original version, since deleted
                        // rows have no Current values.
                        cmd.Parameters.Add(keyColumnMappings[i].DbParameter);//只根据主键删除
                    }
                    da.DeleteCommand = cmd;
                    // A failing delete throws, so the work is rolled back and the caller sees the
                    // error.
                    da.ContinueUpdateOnError = false;
                    da.Update(temp);
                }
                #endregion
                // Without a transaction, each statement is committed by itself as it runs, and
                // there is nothing left to commit here.
                if (sqlTransaction != null)
                {
                    sqlTransaction.Commit();
                }
            }
            catch (Exception ex)
            {
                if (sqlTransaction != null)
                {
                    // With a transaction, everything written by this call so far is rolled back
                    // before the exception is thrown again.
                    sqlTransaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                // The connection is closed only if this method opened it, whether the work
                // succeeded or failed.
                if (sqlConnState)
                    sqlConn.Close();
            }
        }

        /// <summary>
        /// 用于存储update时需要的字段映射
        /// </summary>
        public class ParameterColumnMapping
        {
            /// <summary>
            /// Links a database column (SourceColumn), a DataTable column (DataTableColumn) and the
            /// parameter used for it. SourceColumn names the bracketed column and the "@"
            /// placeholder in the SQL text.
            /// </summary>
            private string m_SourceColumn;
            private string m_DataTableColumn;
            /// <summary>
            /// The same parameter object is reused for every row. The adapter fills its value from
            /// the row each time it runs a command.
            /// </summary>
            private SqlParameter m_DbParameter;
            public ParameterColumnMapping(string sourceColumn, string dataTableColumn, SqlParameter dbParameter)
            {
                m_SourceColumn = sourceColumn;
                m_DataTableColumn = dataTableColumn;
                m_DbParameter = dbParameter;
            }
            /// <summary>
            /// The parameterless constructor leaves all three members null until they are set
            /// through the properties.
            /// </summary>
            public ParameterColumnMapping()
                : this(null, null, null)
            {
            }
            /// <summary>
            /// 要更新表格的数据字段,绑定列映射的源列
            /// </summary>
            public string SourceColumn
            {
                get { return m_SourceColumn; }
                set { m_SourceColumn = value; }
            }
            /// <summary>
            /// 数据表的列名
            /// </summary>
            public string DataTableColumn
            {
                get { return m_DataTableColumn; }
                set { m_DataTableColumn = value; }
            }
            /// <summary>
            /// 数据库参数
            /// </summary>
            public SqlParameter DbParameter
            {
                get { return m_DbParameter; }
                set { m_DbParameter = value; }
            }
        }

        #region 维护类代码

        /// <summary>
        /// 将数据表格中该人员的一条非主要记录设置为主要
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="keyFieldName">主键列名</param>
        /// <param name="foreignKeyName">用来指定值的列，这一列标识用来设置的员工</param>
        /// <param name="keyValue">外键的值，id</param>
        public static void AdjustMultiTableSetOneLineTrue(string tableName, string keyFieldName, string foreignKeyName, string keyValue)
        {
            //同步主属性，设置员工的任职中的一个为主要
            string sqlUpdate = @"update {0} set IsDefaultSingletonValue =1
                                        where {1} in (select  top 1 {1} from {0} 
                                        where {2} = @KeyValue 
                                        and IsDefaultSingletonValue<>1)";

            // Sets the flag on one row of the employee, chosen by TOP 1 without an ORDER BY from
            // the rows whose flag is not 1. A NULL flag does not match "<> 1", so such rows are
            // not picked. If every row is already main, or the employee has no rows, nothing
            // changes. A null keyValue is sent as an empty string.
            DbUtils.ExecuteNonQuery(string.Format(sqlUpdate, tableName, keyFieldName, foreignKeyName), new SqlParameter("@KeyValue", keyValue ?? string.Empty));
        }

        /// <summary>
        /// 将数据表格该列的人员的主要属性设置为假
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="foreignKeyName">用来指定值的列，这一列标识用来设置的员工</param>
        /// <param name="keyValue">外键的值，id</param>
        public static void AdjustMultiTableSetAllLineFalse(string tableName, string foreignKeyName, string keyValue)
        {
            //同步主属性，将员工的所有任职设置为非主要
            string sqlUpdate = @"update {0} set IsDefaultSingletonValue =0
                                    where IsDefaultSingletonValue=1 and {1}=@KeyValue";

            //执行一段SQL语句
            DbUtils.ExecuteNonQuery(string.Format(sqlUpdate, tableName, foreignKeyName), new SqlParameter("@KeyValue", keyValue ?? string.Empty));
        }

        /// <summary>
        /// 获取给定员工在表格中的记录数
        /// </summary>
        public static int GetMultiTableCount(string tableName, string foreignKeyName, string keyValue)
        {
            // Counts every row of the employee, main or not. The Added branch uses this count to
            // decide whether a new row is the employee's first.
            string sql = "select count(*) from {0} where {1}=@KeyValue";

            // COUNT(*) returns an integer, which is read back through its string form.
            return int.Parse(DbUtils.ExecuteScalar(string.Format(sql, tableName, foreignKeyName), new SqlParameter("@KeyValue", keyValue ?? string.Empty)).ToString());
        }
        /// <summary>
        /// 获取岗位名称
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <param name="col">col</param>
        /// <returns>岗位名称</returns>
        public static string GetPostionName(DataRow dr, string col)
        {
            // A null column gives an empty name; otherwise the text must be a GUID, or the Guid
            // constructor throws. An unknown position also gives an empty name.
            PositionMaintain posmaintain = new PositionMaintain();
            string pname = "";
            if (dr[col] != DBNull.Value)
            {
                Position pos = posmaintain.GetPositionInfo(new Guid(dr[col].ToString()));
                if (pos != null)
                {
                    pname = pos.PositionName;
                }
            }
            return pname;
        }

        /// <summary>
        /// 获取部门长名名称
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <param name="col">col</param>
        /// <returns>部门长名名称</returns>
        public static string GetUnitFullName(DataRow dr, string col)
        {
            // Returns the unit's FullName. A null column or an unknown unit gives an empty string.
            OrgnizationalUnitMaintain maintain = new OrgnizationalUnitMaintain();
            string name = "";
            if (dr[col] != DBNull.Value)
            {
                OrganizationalUnit unit = maintain.GetOrganizationalUnit(new Guid(dr[col].ToString()));
                if (unit != null)
                {
                    name = unit.FullName;
                }
            }
            return name;
        }
        /// <summary>
        /// 获取部门名称
        /// </summary>
        /// <returns>部门名称</returns>
        public static string GetUnitName(DataRow dr, string col)
        {
            // Same lookup as GetUnitFullName, but it returns the short UnitName instead of the
            // full name.
            OrgnizationalUnitMaintain maintain = new OrgnizationalUnitMaintain();
            string name = "";
            if (dr[col] != DBNull.Value)
            {
                OrganizationalUnit unit = maintain.GetOrganizationalUnit(new Guid(dr[col].ToString()));
                if (unit != null)
                {
                    name = unit.UnitName;
                }
            }
            return name;
        }
        #endregion
        /// <summary>
        /// 转换类似varchar这样的类型为SqlDbType
        /// </summary>
        /// <param name="datatype">varchar这样的类型字符串</param>
        /// <returns>SqlDbType</returns>
        public static SqlDbType ConvertToSqlDbType(string datatype)
        {
            // Every listed case overwrites this starting value and any other type throws, so the
            // starting value is never returned by itself. ToLower makes the match ignore case, so
            // "NVARCHAR" maps to NVarChar. A type such as "bigint" or "text" raises the localized
            // "not implemented" error.
            SqlDbType st = SqlDbType.UniqueIdentifier;
            switch (datatype.ToLower())
            {
                case "uniqueidentifier":
                    st = SqlDbType.UniqueIdentifier;
                    break;
                case "nvarchar":
                    st = SqlDbType.NVarChar;
                    break;
                case "varchar":
                    st = SqlDbType.VarChar;
                    break;
                case "int":
                    st = SqlDbType.Int;
                    break;
                case "datetime":
                    st = SqlDbType.DateTime;
                    break;
                case "decimal":
                    st = SqlDbType.Decimal;
                    break;
                case "bit":
                    st = SqlDbType.Bit;
                    break;
                case "tinyint":
                    st = SqlDbType.TinyInt;
                    break;
                case "nchar":
                    st = SqlDbType.NChar;
                    break;
                case "ntext":
                    st = SqlDbType.NText;
                    break;
                case "float":
                    st = SqlDbType.Float;
                    break;

                default:
                    throw new Exception(string.Format(ResManager.LoadKDString("对不起!{0}没有实现保存","005036014792"), datatype));
            }
            return st;
        }
    }
}
