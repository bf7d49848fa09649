/*
 * Saves an HR form's DataSet table by table and reports failures through each row's RowError
 * instead of throwing. SaveForm stores the form and DataSet in fields and reads the sync settings.
 * It then saves the primary table, and after it every other table. SaveData writes each changed
 * row to its related tables inside a per-row transaction. While it does so, it queues
 * position-history entries in listUpdatePositionHistory and salary-sync jobs in
 * scheduledJobHelper. SaveForm then sends the history as one SQL batch and submits the jobs.
 * SaveData depends on fields that SaveForm sets, so SaveForm must run first.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Transactions;
using System.Text;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.BusinessFacade.Public;
using Kingdee.K3.HR.Common.Resource;
namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary> 
    /// 人员信息录入维护业务实现类
    /// </summary> 
    public class HrFormProvider : MarshalByRefObject, IHrFormProvider
    {

        //记录表集合
        private List<string> listUpdatePositionHistory = new List<string>();
        //人员信息录入模块模块对象
        private HrFormModule hrformMudule = null;
        //当前正在被处理的数据集
        private DataSet _ds = null;
        //增加职员同步到薪酬时间字段
        private string paEffectiveDateColumn = null;
        //是否增加职员同步到薪酬
        private bool isAddEmpSynPa = false;
        //是否修改职员同步到薪酬
        private bool isModifyEmpSynPa = false;
        //是否删除职员同步到薪酬
        private bool isDeleteEmpSynPa = false;

        /// <summary>
        /// Collects salary-sync jobs keyed by employee ID during one save. It is recreated on every
        /// SaveForm call and submitted at the end of that call.
        /// </summary>
        private ScheduledJobHelper<Guid> scheduledJobHelper = null;


        /// <summary>
        /// 保存表单
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="hrform"></param>
        /// <param name="isSynPaForbided"></param>
        public void SaveForm(ref DataSet ds, HrFormModule hrform, bool isSynPaForbided)
        {
            // These fields are shared with SaveData and overwritten on each call, so calls on one
            // instance share them. The history list is cleared so that entries from an earlier
            // save are not sent again.
            hrformMudule = hrform;
            _ds = ds;
            listUpdatePositionHistory.Clear();

            // Adding-employee sync is on only when the primary table's field list contains this
            // fixed field ID, looked up in lower case. That field's FormatStr names the column
            // that SaveData later reads as the salary effective date.
            isAddEmpSynPa = hrform.primaryTable.HtFieldList.Contains("EC78C84E-006E-4B90-9D03-7B59F89340D9".ToLower());
            if (isAddEmpSynPa)
            {
                paEffectiveDateColumn = (hrform.primaryTable.HtFieldList["EC78C84E-006E-4B90-9D03-7B59F89340D9".ToLower()] as HrField).FormatStr;
            }
            SystemSetting systemSetting = new SystemSetting();
            // Modify and delete sync come from system profile settings rather than from form
            // fields.
            isModifyEmpSynPa = systemSetting.IsSystemProfileSetTrue("SynchronizeEmployeeModifyToPay");
            isDeleteEmpSynPa = systemSetting.IsSystemProfileSetTrue("SynchronizeEmployeeDeleteToPay");
            scheduledJobHelper = new ScheduledJobHelper<Guid>();

            //先保存主表
            if (hrform.primaryTable != null) SaveData(hrform.primaryTable);


            // Child tables are saved after the primary table, so a child row can see whether its
            // newly added parent row failed. When the form has no primary table, no table is saved
            // at all.
            foreach (HrTable hrtable in hrform.hrTableList)
            {
                if (hrtable != hrform.primaryTable && hrform.primaryTable != null)
                {
                    DataTable dt = _ds.Tables[hrtable.ID];
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dr.RowState == DataRowState.Added)//子表新增行
                        {
                            // Requires the child table to have at least one parent relation; only
                            // the first one is used.
                            DataRow ParentDr = dr.GetParentRow(dt.ParentRelations[0].RelationName);//获取子表的父行
                            if (
                              ParentDr.RowState == DataRowState.Added && ParentDr.HasErrors &&
                              GetInfoType(ParentDr.RowError) == HrFormInfoType.主表要求必须更新
                            )//父行是新增行的话(表示新增行操作没有执行)，并且新增行操作失败
                            {
                                //更改子表新增行为错误行
                                dr.RowError = ResManager.LoadKDString("新增职员操作失败，多行表不能保存", "005036014859",
                                                                    Common.Resource.ResourceProxy.Language, SubSystemType.HR);
                            }
                        }

                    }
                    //再保存子表
                    SaveData(hrtable);

                }
            }

            //组成sql语句执行，提高效率
            StringBuilder sb = new StringBuilder();
            // Each entry has the form employeeId#op#enterType#ticks. For example,
            // 'id#1#type#ticks' becomes MakeHrjobSql(id, 1, type, new DateTime(ticks)). All
            // statements are built only after every table is saved and are sent in a single
            // RunUpdatePositionHistory call.
            if (listUpdatePositionHistory.Count > 0)
            {
                foreach (string strRt in listUpdatePositionHistory)
                {
                    string[] strArrReportAttentionSavePositions = strRt.Split('#');
                    DateTime chgTime = new DateTime(long.Parse(strArrReportAttentionSavePositions[3]));
                    sb.AppendLine(DataTableSqlAccess.MakeHrjobSql(new Guid(strArrReportAttentionSavePositions[0]),
                          int.Parse(strArrReportAttentionSavePositions[1]), new Guid(strArrReportAttentionSavePositions[2]), chgTime));
                }
                DataTableSqlAccess.RunUpdatePositionHistory(sb);
            }

            //任务提交
            if (!isSynPaForbided)
            {
                // Jobs are queued during saving whatever isSynPaForbided is; the flag only decides
                // whether they are submitted here.
                scheduledJobHelper.Submit();
            }
        }

        /// <summary>
        /// Saves every row of one form table that is not Unchanged. Each row goes, in order, to the
        /// related tables in tempTableBySequence inside its own TransactionScope. After that,
        /// history and sync work is queued, an audit log is written and the row's changes are
        /// accepted. Exceptions never leave the method: they become the row's RowError, and a
        /// failed delete is restored with RejectChanges.
        /// </summary>
        private void SaveData(HrTable hrtable)
        {
            DataTable dt = _ds.Tables[hrtable.ID];//表单中的表
            //没有数据修改
            if (dt.GetChanges() == null) return;
            //主程序记录错误消息的StringBuilder
            StringBuilder sb = new StringBuilder();

            // The loop is index-based because accepting a deleted row removes it from Rows. The
            // index is then stepped back, so the row that moves into that slot is not skipped.
            for (int li_RowIndex = 0; li_RowIndex < dt.Rows.Count; li_RowIndex++)
            {
                //表措施字段更新记录表
                Hashtable dprColumnUpdateList = new Hashtable();
                // sb is reset for each row and gathers error text from every related table the row
                // is written to.
                sb.Length = 0;
                try
                {
                    DataRow dr = dt.Rows[li_RowIndex];
                    if (dr.RowState == DataRowState.Unchanged) continue;
                    //如果某行DataRow有错误信息，直接作为该行的错误抛出
                    if (dr.HasErrors) throw new Exception(dr.RowError);
                    #region 事务
                    using (TransactionScope scope = new TransactionScope())
                    {
                        // Added and modified rows go to every related table that is not read-only;
                        // a deleted row goes only to the key table.
                        foreach (HrTable relationTable in hrtable.tempTableBySequence)
                        {
                            //非只读表，添加修改，主表的删除
                            if ((!relationTable.ReadOnly && dr.RowState != DataRowState.Deleted) || (dr.RowState == DataRowState.Deleted && relationTable == hrtable.KeyTable))
                            {
                                //提取DataRow实例
                                DataTable p_DataTable = dt;
                                // The row is imported into a one-row clone of the table, keeping
                                // its values and row state. Keys and state can then be changed for
                                // one related table without touching the form's row.
                                DataTable variatyDt = p_DataTable.Clone();
                                variatyDt.ImportRow(p_DataTable.Rows[li_RowIndex]);//提取一条数据
                                DataRow r = variatyDt.Rows[0];//这个获取的是唯一一个数据row
                                //子表的数据处理方法
                                if (relationTable != hrtable.KeyTable)
                                {
                                    // A modified row whose related-table key is null has no record
                                    // in that table yet. A new key is generated and the foreign
                                    // key is copied from the key table's key. AcceptChanges
                                    // followed by SetAdded turns the copy into an insert. The
                                    // generated values are kept in dprColumnUpdateList and copied
                                    // back to the form row after the transaction.
                                    if (r.RowState == DataRowState.Modified)
                                    {
                                        if (r[relationTable.KeyField.FormatStr] == DBNull.Value)
                                        {
                                            r[relationTable.KeyField.FormatStr] = Guid.NewGuid();
                                            dprColumnUpdateList.Add(relationTable.KeyField.FormatStr, r[relationTable.KeyField.FormatStr]);
                                            r[relationTable.ForeignKey.FormatStr] = r[hrtable.KeyTable.KeyField.FormatStr];
                                            dprColumnUpdateList.Add(relationTable.ForeignKey.FormatStr, r[relationTable.ForeignKey.FormatStr]);
                                            r.AcceptChanges();
                                            r.SetAdded();
                                        }
                                    }
                                    else if (r.RowState == DataRowState.Added)
                                    {
                                        //提供附属表具有多记录功能
                                        if (relationTable.HrTableMetaData1.ID == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F")//学历信息
                                     || relationTable.HrTableMetaData1.ID == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD")//外文能力
                                     )
                                        {
                                            // For these two fixed related-table IDs, an added row
                                            // is rebuilt. AcceptChanges makes the copy Unchanged.
                                            // A fresh row is added that holds only the related
                                            // key, and it is accepted too. Each field that differs
                                            // is then copied in, so the row ends up Modified with
                                            // the same key instead of Added.
                                            r.AcceptChanges();
                                            DataRow newRow = variatyDt.NewRow();
                                            variatyDt.Rows.Add(newRow);
                                            newRow[relationTable.KeyField.FormatStr] = r[relationTable.KeyField.FormatStr];
                                            newRow.AcceptChanges();
                                            foreach (HrField f in relationTable.HtFieldList.Values)
                                            {
                                                if (!newRow[f.FormatStr].Equals(r[f.FormatStr]))
                                                {
                                                    newRow[f.FormatStr] = r[f.FormatStr];
                                                }
                                            }

                                            r = newRow;
                                        }

                                    }

                                }
                                //删除数据处理
                                if (r.RowState == DataRowState.Deleted)
                                {
                                    try
                                    {
                                        // Deletion is logged only when the primary key table has
                                        // this fixed metadata ID. Any failure while looking up the
                                        // employee is logged as a warning and does not stop the
                                        // delete.
                                        if (this.hrformMudule.primaryTable.KeyTable.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))//主表是人员主表
                                        {
                                            EmployeeProvider provider = new EmployeeProvider();
                                            Guid EmId = Guid.Empty;
                                            if (hrtable == hrformMudule.primaryTable)//主表
                                            {
                                                // A deleted row exposes only its Original values, so
                                                // the key is read with DataRowVersion.Original.
                                                EmId = new Guid(dt.Rows[li_RowIndex][hrformMudule.primaryTable.KeyTable.KeyField.FormatStr,
                                                           DataRowVersion.Original].ToString());//人员ID
                                            }
                                            else//子表
                                            {
                                                // For a child row, the employee ID comes from the
                                                // parent row, read through the Original versions of
                                                // both the relation and the key.
                                                EmId = new Guid(dt.Rows[li_RowIndex].GetParentRow(dt.ParentRelations[0],
                                                    DataRowVersion.Original)[hrformMudule.primaryTable.KeyTable.KeyField.FormatStr, DataRowVersion.Original].ToString());//人员ID
                                            }
                                            Employee temp = provider.GetEmployee(EmId);
                                            LogProxy.Info("HRC00007",
                                                 string.Format(ResManager.LoadKDString("删除职员{0}：{1}({2})", "005036054881"), hrtable.Name, temp.Name, temp.Code));//记录日志
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogProxy.Warn(ex.Message, ex);
                                    }


                                }
                                // UpdateData reports failure through the row's errors. These
                                // messages are joined with ';' into sb, so two failing tables give
                                // 'A;B'.
                                DataTableSqlAccess.UpdateData(relationTable, r);
                                if (r.HasErrors)
                                {
                                    if (sb.Length > 0)
                                    {
                                        sb.Append(";");
                                    }
                                    sb.Append(r.RowError);
                                }
                            }
                        }
                        // Runs whenever no exception was thrown, so the writes commit even if
                        // UpdateData only set a row error.
                        scope.Complete();
                    }
                    #endregion
                    #region 将表中的初始操作后，对列的值进行修改
                    // emId is also read after this block for the audit log, so it stays Guid.Empty
                    // when no branch below sets it.
                    Guid emId = Guid.Empty;
                    try
                    {
                        if (hrformMudule.primaryTable.KeyTable.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))//为人员表
                        {
                            if (hrtable == hrformMudule.primaryTable)//主表
                            {
                                if (dt.Rows[li_RowIndex].RowState == DataRowState.Added)//增加人员时候的同步操作
                                {
                                    emId = new Guid(dt.Rows[li_RowIndex][hrformMudule.primaryTable.KeyTable.KeyField.FormatStr].ToString());//人员ID
                                    Guid enterType = Guid.Empty;
                                    // The entry-type field is optional. When the form lacks this
                                    // fixed field, or its value is null, a fixed default entry
                                    // type ID is used.
                                    if (hrformMudule.primaryTable.GetHrFieldByFieldID("A2AF9A1A-C845-4A4D-9B0F-A192885A3E85") == null ||
                                        dt.Rows[li_RowIndex][((HrField)hrformMudule.primaryTable.HtFieldList[
                                        new Guid("A2AF9A1A-C845-4A4D-9B0F-A192885A3E85").ToString()]).FormatStr] == DBNull.Value)//没有设置入职类型，则取缺省
                                    {
                                        enterType = new Guid("395E1FD0-86EB-4405-957A-B773E1DCFB0A");
                                    }
                                    else
                                    {
                                        enterType = new Guid(dt.Rows[li_RowIndex][((HrField)hrformMudule.primaryTable.HtFieldList[
                                        new Guid("A2AF9A1A-C845-4A4D-9B0F-A192885A3E85").ToString()]).FormatStr].ToString());
                                    }

                                    // Op code 1 marks an added employee, 2 a modification (also
                                    // used for any change to a child row) and 3 a deletion.
                                    AddUpdatePositionHistory(emId, 1, enterType);

                                    if (isAddEmpSynPa)
                                    {
                                        // Salary sync starts on the date in the column found by
                                        // SaveForm, or today when that value is null.
                                        DateTime startTime = dt.Rows[li_RowIndex][paEffectiveDateColumn] == DBNull.Value ?
                                            DateTime.Now.Date : DateTime.Parse(dt.Rows[li_RowIndex][paEffectiveDateColumn].ToString());

                                        AddSalarySyncJob(emId, AffairOperationType.AddEmployID, enterType, startTime);
                                    }
                                }
                                else if (dt.Rows[li_RowIndex].RowState == DataRowState.Modified)
                                {
                                    emId = new Guid(dt.Rows[li_RowIndex][hrformMudule.primaryTable.KeyTable.KeyField.FormatStr].ToString());//人员ID
                                    AddUpdatePositionHistory(emId, 2, Guid.Empty);
                                    if (isModifyEmpSynPa)
                                    {
                                        AddSalarySyncJob(emId, AffairOperationType.ModifyEmployeeID, Guid.Empty, DateTime.Now.Date);
                                    }
                                }
                                else if (dt.Rows[li_RowIndex].RowState == DataRowState.Deleted)
                                {
                                    emId = new Guid(dt.Rows[li_RowIndex][hrformMudule.primaryTable.KeyTable.KeyField.FormatStr,
                                        DataRowVersion.Original].ToString());//人员ID
                                    AddUpdatePositionHistory(emId, 3, Guid.Empty);
                                    if (isDeleteEmpSynPa)
                                    {
                                        AddSalarySyncJob(emId, AffairOperationType.DelEmployeeID, Guid.Empty, DateTime.Now.Date);
                                    }
                                }
                                else
                                {
                                    // This exception is swallowed by the empty catch below, so the
                                    // row is still accepted afterwards.
                                    throw new Exception(ResManager.LoadKDString("错误的状态", "005036014862", Common.Resource.ResourceProxy.Language, SubSystemType.HR));
                                }
                            }
                            else if (dt.Rows[li_RowIndex].RowState != DataRowState.Unchanged)
                            {
                                DataRow parentDr;
                                if (dt.Rows[li_RowIndex].RowState == DataRowState.Added)
                                {
                                    // An added child row uses its parent's current version; any
                                    // other state uses the Original version.
                                    parentDr = dt.Rows[li_RowIndex].GetParentRow(dt.ParentRelations[0]);
                                }
                                else
                                {
                                    parentDr = dt.Rows[li_RowIndex].GetParentRow(dt.ParentRelations[0], DataRowVersion.Original);
                                }
                                // With no parent row, nothing is queued for this child row.
                                if (parentDr != null)
                                {
                                    emId = new Guid(parentDr[hrformMudule.primaryTable.KeyTable.KeyField.FormatStr,
                                        DataRowVersion.Original].ToString());//人员ID
                                    AddUpdatePositionHistory(emId, 2, Guid.Empty);
                                    if (isModifyEmpSynPa)
                                    {
                                        AddSalarySyncJob(emId, AffairOperationType.ModifyEmployeeID, Guid.Empty, DateTime.Now.Date);
                                    }
                                }

                            }
                        }
                    }
                    catch
                    {
                    }
                    #endregion
                    #region 删除产生的错误信息
                    // Errors gathered from the related tables are copied onto the form row.
                    if (sb.Length > 0)
                    {
                        dt.Rows[li_RowIndex].RowError = String.Format(sb.ToString());
                    }

                    // Keys generated for related tables are written back, so the form row holds
                    // the same values as the database.
                    foreach (DictionaryEntry de in dprColumnUpdateList)
                    {
                        dt.Rows[li_RowIndex][de.Key.ToString()] = de.Value;
                    }

                    // AcceptChanges on a deleted row detaches it from Rows, which is why the index
                    // steps back by one.
                    if (dt.Rows[li_RowIndex].RowState == DataRowState.Deleted)
                    {
                        dt.Rows[li_RowIndex].AcceptChanges();
                        li_RowIndex--;
                    }
                    else if (dt.Rows[li_RowIndex].RowState == DataRowState.Modified)
                    {
                        // The audit log uses emId set above; this runs outside the empty catch, so
                        // a failure here lands in the outer catch as the row's error.
                        if (this.hrformMudule.primaryTable.KeyTable.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))//为人员表
                        {
                            EmployeeProvider provider = new EmployeeProvider();
                            Employee temp = provider.GetEmployee(emId);
                            LogProxy.Info(
                                                 "HRC00007",
                                                 string.Format(ResManager.LoadKDString("修改职员{0}：{1}({2})", "005036054878"), hrtable.Name, temp.Name, temp.Code));//记录日志
                        }
                        dt.Rows[li_RowIndex].AcceptChanges();
                    }
                    else if (dt.Rows[li_RowIndex].RowState == DataRowState.Added)
                    {
                        if (this.hrformMudule.primaryTable.KeyTable.HrTableMetaData1.ID == new Guid("CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"))//为人员表
                        {
                            EmployeeProvider provider2 = new EmployeeProvider();
                            Employee temp2 = provider2.GetEmployee(emId);
                            LogProxy.Info(
                                                 "HRC00007",
                                                 string.Format(ResManager.LoadKDString("新增职员-{0}：{1}({2})", "005036056207"), hrtable.Name, temp2.Name, temp2.Code));//记录日志
                        }
                        dt.Rows[li_RowIndex].AcceptChanges();
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    //表单中产生错误消息
                    dt.Rows[li_RowIndex].RowError = e.Message;
                    // RejectChanges restores a failed deleted row, so it stays in the table
                    // carrying its error.
                    if (dt.Rows[li_RowIndex].RowState == DataRowState.Deleted)
                    {
                        dt.Rows[li_RowIndex].RejectChanges();
                    }
                }

            }
        }

        /// <summary>
        /// 从错误信息中获取错误状态标识位
        /// </summary>
        /// <param name="info"></param>
        private HrFormInfoType GetInfoType(string info)
        {
            // Delegates to HrFormModule.GetInfoType, which reads a status flag from the error
            // text.
            return HrFormModule.GetInfoType(info);
        }

        /// <summary>
        /// 加记录
        /// </summary>
        private void AddUpdatePositionHistory(Guid emid, int op, Guid enterType)
        {
            
            // Builds the '#'-separated entry that SaveForm splits again. Index 0 is the employee
            // ID, 1 the op code, 2 the entry type and 3 DateTime.Now.Ticks. Contains skips only an
            // entry identical in all four parts.
            string strEventSource = emid.ToString() + "#" + op + "#" + enterType + "#" + DateTime.Now.Ticks;
            if (!listUpdatePositionHistory.Contains(strEventSource))
            {
                listUpdatePositionHistory.Add(strEventSource);
            }
        }

        /// <summary>
        /// 添加薪酬同步任务
        /// </summary>
        /// <param name="emid"></param>
        /// <param name="opType"></param>
        /// <param name="enterType"></param>
        /// <param name="startTime"></param>
        void AddSalarySyncJob(Guid emid, AffairOperationType opType, Guid enterType, DateTime startTime)
        {
            // A job is added only when scheduledJobHelper.Contrains returns false for this
            // employee ID, so the first job queued for an employee in one save is the one kept.
            if (!scheduledJobHelper.Contrains(emid))
            {
                SalarySyncJob syncjob = new SalarySyncJob();
                //binding jobapply to affair
                switch (opType)
                {
                    // Adding uses the employee ID as AffairID, while modify and delete use fixed
                    // IDs. Any other op type leaves AffairID unset.
                    case AffairOperationType.AddEmployID:
                        syncjob.AffairID = emid;
                        break;
                    case AffairOperationType.ModifyEmployeeID:
                        syncjob.AffairID = new Guid("A9B11A78-567A-4596-9599-12E503588357");
                        break;
                    case AffairOperationType.DelEmployeeID:
                        syncjob.AffairID = new Guid("F7448FDF-17D3-4bf0-8AB1-DB127B735D69");
                        break;
                }

                syncjob.SynObjID = emid;
                syncjob.Language = ResourceProxy.Language;
                syncjob.OpType = opType;
                syncjob.StartTime = startTime;
                syncjob.SyncType = SalarySyncType.Employee;
                // The job is scheduled at startTime and carries syncjob.ToString() as its payload,
                // together with a fixed handler type string.
                ScheduledJobEntry jobEntry = new ScheduledJobEntry(syncjob.StartTime,
                    "Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SynchronizeSalaryAffair,Kingdee.ERP.HRMS.BusinessFacade", syncjob.ToString());
                scheduledJobHelper.Add(emid, jobEntry);
            }
        }

    }
}
