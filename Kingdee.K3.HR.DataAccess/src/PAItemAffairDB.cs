/*
 * Keeps the temporary item data for a batch in HR_PA_ItemTempData, one record per employee
 * (EM_ID), class (FClsID) and, when the scheme has details, per field (FEmpField). A snapshot of
 * the scheme details is kept in HR_PA_ItemHistory through PAItemHistoryDB. SavePAItemData is the
 * entry point. It chooses between a first insert, a merge after a scheme change, and a save driven
 * by row state. Each of these builds one block of T-SQL from the DataTable rows and the scheme
 * detail list, then runs it with a single ExecuteNonQuery. Only @batchID is a parameter; all other
 * values are written into the text through QuoteSqlValue. The delete methods also clear the
 * history once a batch has no temporary records left.
 */
using Kingdee.K3.HR.Common.Model.PAMaintainScheme;
using Kingdee.K3.HR.ServerCommon.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 事项维护临时表数据操作类
    /// <date>2012-09-04</date>
    /// </summary>
    public class PAItemAffairDB
    {
        /// <summary>
        /// 保存事项数据
        /// </summary>
        /// <param name="paItemAffairData">事项数据</param>
        public void SavePAItemData(PAItemAffairData paItemAffairData)
        {
            PAItemHistoryDB paItemHistoryDB = new PAItemHistoryDB();

            // DataTable.Select() with no filter returns only the current rows, so a table whose
            // rows are all deleted does nothing here.
            if (paItemAffairData.PaItemData != null && paItemAffairData.PaItemData.Select() != null
                && paItemAffairData.PaItemData.Select().Length > 0)
            {
                //如果方案发生变更
                if (paItemAffairData.IsSchemeChanged)
                {
                    //保存历史数据
                    if (paItemAffairData.PAItemSchemeDetailList.Count > 0)
                    {
                        // After a scheme change, the first save of a batch inserts history and
                        // later saves overwrite it, so the history always follows the newest
                        // scheme.
                        if (paItemHistoryDB.GetPAItemHistoryDataCount(paItemAffairData.BatchID) == 0)
                        {
                            paItemHistoryDB.InsertPAItemHistoryData(paItemAffairData.BatchID, paItemAffairData.PAItemSchemeDetailList);
                        }
                        else
                        {
                            paItemHistoryDB.SavePAItemHistoryData(
                                paItemAffairData.BatchID, paItemAffairData.PAItemSchemeDetailList);
                        }
                    }
                    //如果事项临时表无记录则插入事项临时表记录
                    if (GetPAItemDataCount(paItemAffairData.BatchID) == 0)
                    {
                        // When the batch has no records yet, plain INSERTs are enough and no
                        // existence checks are built.
                        InsertPAItemData(paItemAffairData);
                    }
                    //插入或是更新事项临时表数据
                    else
                    {
                        // When records already exist, every employee, class and field gets its own
                        // IF NOT EXISTS check, which chooses between insert and update.
                        SavePAItemDataWhenSchemeChanged(paItemAffairData);
                    }
                }
                //如果方案没有变更
                else
                {
                    //如果不存在历史记录则保存该项
                    if (paItemAffairData.PAItemSchemeDetailList.Count > 0)
                    {
                        // If the scheme is unchanged, history is written only when none exists yet
                        // and is never overwritten.
                        if (paItemHistoryDB.GetPAItemHistoryDataCount(paItemAffairData.BatchID) == 0)
                        {
                            paItemHistoryDB.InsertPAItemHistoryData(paItemAffairData.BatchID, paItemAffairData.PAItemSchemeDetailList);
                        }
                    }
                    // This runs even when the detail list is empty; that case stores records
                    // without FEmpField.
                    SavePAItemDataWhenSchemeNotChanged(paItemAffairData);
                }
            }
        }

        /// <summary>
        /// 删除事项数据
        /// </summary>
        /// <param name="deleteData">删除的数据</param>
        /// <param name="batchID">批次号</param>
        public void DeletePAItemData(DataTable deleteData, Guid batchID)
        {
            StringBuilder strBuilder = new StringBuilder();

            foreach (DataRow row in deleteData.Rows)
            {
                // One DELETE per row, keyed by employee and class. All of them share the single
                // @batchID parameter.
                strBuilder.AppendFormat(
               " DELETE HR_PA_ItemTempData WHERE FBatchID=@batchID AND EM_ID = {0} AND FClsID = {1} ",
               QuoteSqlValue(row["EM_ID"]), QuoteSqlValue(row["FClsID"]));
            }
            //删除历史记录表数据
            strBuilder.Append(" IF NOT EXISTS (SELECT 1 FROM HR_PA_ItemTempData WHERE FBatchID=@batchID ) ");
            // History is removed only when the batch has no temporary records left. For example,
            // deleting one employee out of two keeps the history.
            strBuilder.Append(" BEGIN DELETE HR_PA_ItemHistory WHERE FBatchID=@batchID END ");

            string sql = strBuilder.ToString();
            IDbDataParameter[] paras = new IDbDataParameter[] {
                DbUtils.MakeGuidInParam("@batchID", batchID)
            };

            DbUtils.ExecuteNonQuery(sql, paras);
        }

        /// <summary>
        /// 删除事项数据
        /// </summary>
        /// <param name="batchID">批次号</param>
        public void DeletePAItemData(Guid batchID)
        {
            StringBuilder strBuilder = new StringBuilder();
            // Removes only records whose FAffairID is null or the zero GUID, that is, records that
            // UpdateAffairID has not linked to an affair.
            strBuilder.Append(
            " DELETE HR_PA_ItemTempData WHERE FBatchID=@batchID AND ( FAffairID IS NULL or FAffairID='00000000-0000-0000-0000-000000000000')");
            //删除历史记录表数据
            strBuilder.Append(" IF NOT EXISTS (SELECT 1 FROM HR_PA_ItemTempData WHERE FBatchID=@batchID ) ");
            strBuilder.Append(" BEGIN DELETE HR_PA_ItemHistory WHERE FBatchID=@batchID END ");

            string sql = strBuilder.ToString();
            IDbDataParameter[] paras = new IDbDataParameter[] {
                DbUtils.MakeGuidInParam("@batchID", batchID)
            };

            DbUtils.ExecuteNonQuery(sql, paras);
        }

        /// <summary>
        /// 删除事项数据
        /// </summary>
        /// <param name="empIDs">人员ID</param>
        /// <param name="batchID">批次号</param>
        public void DeletePAItemData(List<Guid> empIDs, Guid batchID)
        {
            StringBuilder strBuilder = new StringBuilder();

            foreach (Guid id in empIDs)
            {
                // Each ID is written into the text in Guid.ToString format, inside quotes.
                strBuilder.AppendFormat(
               " DELETE HR_PA_ItemTempData WHERE FBatchID=@batchID  AND EM_ID = '{0}' ",
                id.ToString());
            }
            //删除历史记录表数据
            strBuilder.Append(" IF NOT EXISTS (SELECT 1 FROM HR_PA_ItemTempData WHERE FBatchID=@batchID ) ");
            // This is the same history cleanup as the other overloads, and it runs after all the
            // per-employee deletes.
            strBuilder.Append(" BEGIN DELETE HR_PA_ItemHistory WHERE FBatchID=@batchID END ");

            string sql = strBuilder.ToString();
            IDbDataParameter[] paras = new IDbDataParameter[] {
                DbUtils.MakeGuidInParam("@batchID", batchID)
            };

            DbUtils.ExecuteNonQuery(sql, paras);
        }

        /// <summary>
        /// 获取事项临时表数据个数
        /// </summary>
        /// <param name="batchID">批次号</param>
        /// <returns>事项临时表数据个数</returns>
        private int GetPAItemDataCount(Guid batchID)
        {
            string sql = "SELECT COUNT(1) AS DataCount FROM HR_PA_ItemTempData WHERE FBatchID=@batchID ";

            // ExecuteScalar's result is parsed through ToString. SavePAItemData uses the count to
            // choose between InsertPAItemData and the merge.
            int dataCount = int.Parse(DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam(
                "@batchID", batchID)).ToString());

            return dataCount;
        }

        /// <summary>
        /// 插入事项数据
        /// </summary>
        /// <param name="paItemAffairData">事项数据</param>
        private void InsertPAItemData(PAItemAffairData paItemAffairData)
        {
            DataTable paItemData = paItemAffairData.PaItemData;
            Guid batchID = paItemAffairData.BatchID;
            // callType is "0" or "1" and is written unquoted into FAffairType.
            string callType = GetCallType(paItemAffairData.CallType);

            //分割SQL语句
            StringBuilder strBuilder = new StringBuilder();

            // The opening BEGIN and the closing END group every generated statement into one block
            // run by a single call.
            strBuilder.Append(" BEGIN ");

            List<PAItemSchemeDetail> detailList = paItemAffairData.PAItemSchemeDetailList;

            foreach (DataRow row in paItemData.Rows)
            {
                //如果方案明细有数据
                if (detailList.Count > 0)
                {
                    // Each data row is expanded into one INSERT per detail field; for example, 3
                    // rows and 2 details give 6 INSERTs.
                    foreach (PAItemSchemeDetail detail in detailList)
                    {
                        strBuilder.Append(GetInsertPaItemDataSql(row, detail, callType));
                    }
                }
                else
                {
                    // Without scheme details, each row gets one record with FEmpField and
                    // FItemValue left unset.
                    strBuilder.Append(GetInsertNoPaItemDataSql(row, callType));
                }
            }
            strBuilder.Append(" END ");

            string sql = strBuilder.ToString();

            IDbDataParameter[] paras = new IDbDataParameter[]
            {
                DbUtils.MakeGuidInParam("@batchID",batchID)
            };

            DbUtils.ExecuteNonQuery(sql, paras);
        }

        /// <summary>
        /// 历史记录为空则插入数据，变更方案则把原方案中的数据全部更新为新方案默认值
        /// </summary>
        /// <param name="paItemAffairData">事项数据</param>
        private void SavePAItemDataWhenSchemeChanged(PAItemAffairData paItemAffairData)
        {
            DataTable paItemData = paItemAffairData.PaItemData;
            Guid batchID = paItemAffairData.BatchID;
            string callType = GetCallType(paItemAffairData.CallType);

            //查询SQL语句
            string existsSql = " IF NOT EXISTS(SELECT 1 FROM HR_PA_ItemTempData WHERE ";
            //分割SQL语句
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(" BEGIN ");

            List<PAItemSchemeDetail> detailList = paItemAffairData.PAItemSchemeDetailList;
            string empFieldValue = "";
            foreach (DataRow row in paItemData.Rows)
            {
                //如果方案明细有数据
                if (detailList.Count > 0)
                {
                    //删除不在该方案中的数据
                    strBuilder.Append(GetDeleteNullPaItemSql(row["EM_ID"].ToString(), row["FClsID"].ToString()));

                    foreach (PAItemSchemeDetail detail in detailList)
                    {
                        empFieldValue = detail.HRPaItemField.DictField.EmpField;

                        // The check also matches on FEmpField, so for 2 details this produces two
                        // separate IF/ELSE pairs per row: fields already stored are updated and
                        // new fields are inserted.
                        strBuilder.AppendFormat(existsSql +
                        " FBatchID=@batchID AND EM_ID={0} AND FClsID={1} AND FEmpField={2}) ",
                        QuoteSqlValue(row["EM_ID"]), QuoteSqlValue(row["FClsID"]), QuoteSqlValue(empFieldValue));
                        strBuilder.Append(" BEGIN ");
                        strBuilder.Append(GetInsertPaItemDataSql(row, detail, callType));
                        strBuilder.Append(" END ");
                        strBuilder.Append(" ELSE ");
                        strBuilder.Append(" BEGIN ");
                        //根据原ClsID把ClsID替换掉
                        strBuilder.Append(GetUpdatePaItemDataSql(row, detail, callType));
                        strBuilder.Append(" END ");
                    }
                }
                else
                {
                    // With no details, the existence check leaves out FEmpField and only looks for
                    // any record of this employee and class.
                    strBuilder.AppendFormat(
                    existsSql + " FBatchID=@batchID AND EM_ID={0} AND FClsID={1}) ",
                       QuoteSqlValue(row["EM_ID"]), QuoteSqlValue(row["FClsID"]));

                    strBuilder.Append(" BEGIN ");
                    strBuilder.Append(GetInsertNoPaItemDataSql(row, callType));
                    strBuilder.Append(" END ");
                    strBuilder.Append(" ELSE ");
                    strBuilder.Append(" BEGIN ");
                    //根据原ClsID把ClsID替换掉
                    strBuilder.Append(GetUpdateNoPaItemDataSql(row, callType));
                    strBuilder.Append(" END ");
                }
            }
            strBuilder.Append(" END ");

            string sql = strBuilder.ToString();
            IDbDataParameter[] paras = new IDbDataParameter[]
            {
                DbUtils.MakeGuidInParam("@batchID",batchID)
            };

            DbUtils.ExecuteNonQuery(sql, paras);
        }

        /// <summary>
        /// 获取信息调用类型
        /// </summary>
        /// <param name="callFromType">调用来源</param>
        /// <returns>调用类型</returns>
        private string GetCallType(Kingdee.K3.HR.Common.Model.DynamicMaintainScheme.CallFromType callFromType)
        {
            // Any source other than FromPM maps to "0", the same code as FromPA.
            string callType = "";

            switch (callFromType)
            {
                case Kingdee.K3.HR.Common.Model.DynamicMaintainScheme.CallFromType.FromPA:
                    callType = "0";
                    break;

                case Kingdee.K3.HR.Common.Model.DynamicMaintainScheme.CallFromType.FromPM:
                    callType = "1";
                    break;

                default:
                    callType = "0";
                    break;
            }

            return callType;
        }

        /// <summary>
        /// 方案没有更改的情况下
        /// </summary>
        /// <param name="paItemAffairData">事项数据</param>
        private void SavePAItemDataWhenSchemeNotChanged(PAItemAffairData paItemAffairData)
        {
            DataTable paItemData = paItemAffairData.PaItemData;
            Guid batchID = paItemAffairData.BatchID;
            string callType = GetCallType(paItemAffairData.CallType);

            List<PAItemSchemeDetail> detailList = paItemAffairData.PAItemSchemeDetailList;

            //分割SQL语句
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(" BEGIN ");
            foreach (DataRow row in paItemData.Rows)
            {
                //如果方案明细有数据
                if (detailList.Count > 0)
                {
                    // This runs for every row whatever its state, so unchanged rows also lose
                    // their detail-less records whenever the scheme has details.
                    strBuilder.Append(GetDeleteNullPaItemSql(row["EM_ID"].ToString(), row["FClsID"].ToString()));
                }

                // Only Added and Modified rows write values. Rows in other states fall through the
                // switch, and only the delete above is added for them.
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        if (detailList.Count > 0)
                        {
                            foreach (PAItemSchemeDetail detail in detailList)
                            {
                                // New rows are inserted without an existence check. This relies on
                                // the row not having been saved before.
                                strBuilder.Append(GetInsertPaItemDataSql(row, detail, callType));
                            }
                        }
                        else
                        {
                            strBuilder.Append(GetInsertNoPaItemDataSql(row, callType));
                        }
                        break;

                    case DataRowState.Modified:
                        if (detailList.Count > 0)
                        {
                            foreach (PAItemSchemeDetail detail in detailList)
                            {
                                // If the class is unchanged, the UPDATE only touches records that
                                // already exist. A field with no stored record is not created
                                // here.
                                strBuilder.Append(GetUpdatePaItemDataSql(row, detail, callType));
                            }
                        }
                        else
                        {
                            strBuilder.Append(GetUpdateNoPaItemDataSql(row, callType));
                        }
                        break;
                }
            }
            strBuilder.Append(" END ");

            string sql = strBuilder.ToString();
            IDbDataParameter[] paras = new IDbDataParameter[]
            {
                DbUtils.MakeGuidInParam("@batchID",batchID)
            };

            DbUtils.ExecuteNonQuery(sql, paras);
        }

        /// <summary>
        /// 获取字段值
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="field">字段</param>
        /// <returns>字段值</returns>
        private string GetFieldValue(object value, HrPaItemField field)
        {
            string fieldValue = "";

            // The result is placed between single quotes by the callers, so every branch returns
            // text without its own surrounding quotes.
            switch (field.ControlType)
            {
                case ControlShowType.DateType:
                case ControlShowType.TimeType:
                    // DateTime.Parse reads the value with the current culture, and the result is
                    // written in one fixed layout, for example 2012-09-04 08:30:00.
                    fieldValue = DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    break;

                case ControlShowType.CheckControl:
                    // Any value whose text is not "true", ignoring case, is stored as "0".
                    fieldValue = (value.ToString().ToLower() == "true" ? "1" : "0");
                    break;

                case ControlShowType.EditControl:
                case ControlShowType.MultiControl:
                case ControlShowType.NumberControl:
                    // Single quotes are doubled so the value stays inside the literal; for
                    // example, O'Neil becomes O''Neil.
                    fieldValue = value.ToString().Replace("'", "''");
                    break;

                default:
                    fieldValue = value.ToString().Replace("'", "''");
                    break;
            }

            return fieldValue;
        }

        /// <summary>
        /// 获取SQL字符串常量
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>SQL字符串常量</returns>
        private static string QuoteSqlValue(object value)
        {
            // Converts the value to text, doubles any single quote, and wraps the result in
            // quotes; for example, ab'c becomes 'ab''c'.
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }

        /// <summary>
        /// 获取删除为空的事项数据的SQL
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="clsID">事项类ID</param>
        /// <returns>删除为空的事项数据的SQL</returns>
        private string GetDeleteNullPaItemSql(string empID, string clsID)
        {
            StringBuilder strBuilder = new StringBuilder();
            // The same two values fill both the IF and the DELETE, so four placeholders are used.
            // Only records with a null FEmpField are removed, which are the records written by the
            // detail-less insert and update.
            strBuilder.AppendFormat(@"IF EXISTS(SELECT 1 FROM HR_PA_ItemTempData 
                                WHERE FBatchID=@batchID AND EM_ID={0} AND FClsID={1} 
                                AND FEmpField IS NULL) 
                                BEGIN                                   
                                DELETE HR_PA_ItemTempData WHERE FBatchID=@batchID AND EM_ID={2} AND FClsID={3}
                                AND FEmpField IS NULL  
                                END ", QuoteSqlValue(empID), QuoteSqlValue(clsID), QuoteSqlValue(empID), QuoteSqlValue(clsID));

            return strBuilder.ToString();
        }

        /// <summary>
        /// 获取插入事项数据的SQL
        /// </summary>
        /// <param name="row">数据</param>
        /// <param name="detail">明细</param>
        /// <param name="callType">调用类型</param>
        /// <returns>插入事项数据的SQL</returns>
        private string GetInsertPaItemDataSql(DataRow row, PAItemSchemeDetail detail, string callType)
        {
            StringBuilder strBuilder = new StringBuilder();
            // The FEmpField name is stored as the record's field and is also used as the column to
            // read from the row. The row must therefore have a column with that name, or the
            // DataRow indexer throws.
            string fieldName = detail.HRPaItemField.DictField.EmpField;

            // The VALUES list is left open after the FEmpField value, and the item value and
            // closing parenthesis are added below.
            strBuilder.AppendFormat(@" INSERT INTO HR_PA_ItemTempData(FID,EM_ID,FAffairType,FClsID,
                FBatchID,FEmpField,FItemValue) VALUES(NEWID(),{0},{1},{2},@batchID,{3}, ",
            QuoteSqlValue(row["EM_ID"]), callType, QuoteSqlValue(row["FClsID"]), QuoteSqlValue(fieldName));

            // DBNull becomes SQL null. Any other value is formatted by GetFieldValue and quoted.
            if (row[fieldName] != DBNull.Value)
            {
                strBuilder.Append("'" +
                    GetFieldValue(row[fieldName], detail.HRPaItemField) + "') ");
            }
            else
            {
                strBuilder.Append("null) ");
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// 获取插入为空事项数据的SQL
        /// </summary>
        /// <param name="row">数据</param>
        /// <returns>插入为空事项数据的SQL</returns>
        private string GetInsertNoPaItemDataSql(DataRow row, string callType)
        {
            StringBuilder strBuilder = new StringBuilder();

            // FEmpField and FItemValue are left out, so this record stands for the row alone.
            strBuilder.AppendFormat(@" INSERT INTO HR_PA_ItemTempData(FID,EM_ID,FAffairType,FClsID,
                FBatchID) VALUES(NEWID(),{0},{1},{2},@batchID) ",
            QuoteSqlValue(row["EM_ID"]), callType, QuoteSqlValue(row["FClsID"]));

            return strBuilder.ToString();
        }

        /// <summary>
        /// 获取更新事项数据的SQL
        /// </summary>
        /// <param name="row">数据</param>
        /// <param name="detail">明细</param>
        /// <returns>获取更新事项数据的SQL</returns>
        private string GetUpdatePaItemDataSql(DataRow row, PAItemSchemeDetail detail, string callType)
        {
            StringBuilder strBuilder = new StringBuilder();
            string fieldName = detail.HRPaItemField.DictField.EmpField;
            string clsID = row["FClsID"].ToString();
            // A null FOldClsID counts as the same class, which leads to the UPDATE branch. For
            // example, FClsID B with FOldClsID A deletes the field's records under both A and B,
            // then inserts one under B.
            string oldClsID = row["FOldClsID"] == DBNull.Value ? row["FClsID"].ToString() : row["FOldClsID"].ToString();

            //如果ClsID有改变
            if (clsID != oldClsID)
            {
                //删除旧的
                strBuilder.AppendFormat(
                    @" DELETE FROM HR_PA_ItemTempData  WHERE FBatchID=@batchID 
                                AND EM_ID={0} AND (FClsID={1} OR FClsID={2}) AND FEmpField={3} ",
                    QuoteSqlValue(row["EM_ID"]), QuoteSqlValue(oldClsID), QuoteSqlValue(clsID), QuoteSqlValue(fieldName));

                //插入新的
                strBuilder.AppendFormat(
                    @" INSERT INTO HR_PA_ItemTempData(FID,EM_ID,FAffairType,FClsID,
                FBatchID,FEmpField,FItemValue) VALUES(NEWID(),{0},{1},{2},@batchID,{3},",
                    QuoteSqlValue(row["EM_ID"]), callType, QuoteSqlValue(row["FClsID"]), QuoteSqlValue(fieldName));

                if (row[fieldName] != DBNull.Value)
                {
                    strBuilder.Append("'" +
                        GetFieldValue(row[fieldName], detail.HRPaItemField) + "') ");
                }
                else
                {
                    strBuilder.Append("null) ");
                }
            }
            else
            {
                // When the class is unchanged, only the value is changed. If no record matches
                // employee, class and field, nothing is written.
                strBuilder.Append(" UPDATE HR_PA_ItemTempData SET FItemValue=");

                if (row[fieldName] != DBNull.Value)
                {
                    strBuilder.Append("'" +
                        GetFieldValue(row[fieldName], detail.HRPaItemField) + "' ");
                }
                else
                {
                    strBuilder.Append("null ");
                }

                strBuilder.AppendFormat(
                    @" WHERE FBatchID=@batchID AND EM_ID={0} AND FClsID={1} AND FEmpField={2} ",
                    QuoteSqlValue(row["EM_ID"]), QuoteSqlValue(clsID), QuoteSqlValue(fieldName));
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// 获取更新事项数据的SQL
        /// </summary>
        /// <param name="row">数据</param>
        /// <returns>获取更新事项数据的SQL</returns>
        private string GetUpdateNoPaItemDataSql(DataRow row, string callType)
        {
            StringBuilder strBuilder = new StringBuilder();
            string clsID = row["FClsID"].ToString();
            // The class fallback works the same way as in GetUpdatePaItemDataSql, but the delete
            // and insert below run whether or not the class changed.
            string oldClsID = row["FOldClsID"] == DBNull.Value ? row["FClsID"].ToString() : row["FOldClsID"].ToString();

            //删除旧的和新的数据
            strBuilder.Append(
                " DELETE FROM HR_PA_ItemTempData  WHERE FBatchID=@batchID AND EM_ID=" +
                QuoteSqlValue(row["EM_ID"]) + " AND (FClsID=" + QuoteSqlValue(oldClsID) + " OR FClsID=" + QuoteSqlValue(clsID) + " ) AND FEmpField IS NULL ");

            //插入新数据
            strBuilder.Append(
                " INSERT INTO HR_PA_ItemTempData(FID,EM_ID,FAffairType,FClsID,\r\n            FBatchID) VALUES(NEWID()," +
                QuoteSqlValue(row["EM_ID"]) + "," + callType + "," + QuoteSqlValue(row["FClsID"]) + ",@batchID) ");

            return strBuilder.ToString();
        }

        /// <summary>
        /// 更新事项数据对应的事项ID
        /// </summary>
        /// <param name="affairID">事项ID</param>
        /// <param name="em_ID">人员ID</param>
        /// <param name="batchID">批次号</param>
        public void UpdateAffairID(Guid affairID, Guid em_ID, Guid batchID)
        {
            // Every record of the employee in the batch is linked to the affair, whatever its
            // class or field.
            string sql = @" UPDATE HR_PA_ItemTempData SET FAffairID=@affairID 
                    WHERE em_id=@em_ID AND FBatchID=@batchID ";

            IDbDataParameter[] paras = new IDbDataParameter[]
            {
                DbUtils.MakeGuidInParam("@affairID",affairID),
                DbUtils.MakeGuidInParam("@em_ID",em_ID),
                DbUtils.MakeGuidInParam("@batchID",batchID)
            };

            DbUtils.ExecuteNonQuery(sql, paras);
        }

        /// <summary>
        /// 更新事项数据对应的事项ID
        /// </summary>
        /// <param name="data">更新数据</param>
        /// <param name="batchID">批次号</param>
        public void MultiUpdateAffairID(DataTable data, Guid batchID)
        {
            StringBuilder strBuilder = new StringBuilder();

            // The table needs both an affairID and an em_ID column; otherwise nothing is run.
            if (data != null && data.Rows.Count > 0 && data.Columns.Contains("affairID")
                && data.Columns.Contains("em_ID"))
            {
                strBuilder.Append(" BEGIN ");

                string affairID, em_ID;

                affairID = Guid.Empty.ToString();
                em_ID = Guid.Empty.ToString();

                foreach (DataRow row in data.Rows)
                {
                    // A null cell keeps the value from the previous row, or the empty GUID text
                    // for the first row, so that row reuses the earlier ID.
                    if (row["affairID"] != DBNull.Value)
                    {
                        affairID = row["affairID"].ToString();
                    }
                    if (row["em_ID"] != DBNull.Value)
                    {
                        em_ID = row["em_ID"].ToString();
                    }

                    strBuilder.AppendFormat(
                    @" UPDATE HR_PA_ItemTempData SET FAffairID={0} 
                                    WHERE em_id={1} AND FBatchID=@batchID ",
                        QuoteSqlValue(affairID), QuoteSqlValue(em_ID));
                }

                strBuilder.Append(" END ");

                string sql = strBuilder.ToString();

                IDbDataParameter[] paras = new IDbDataParameter[]
                {
                    DbUtils.MakeGuidInParam("@batchID",batchID)
                };

                DbUtils.ExecuteNonQuery(sql, paras);
            }
        }

        /// <summary>
        /// 获取事项临时表数据
        /// </summary>
        /// <param name="batchID">批次号</param>
        /// <returns>事项临时表数据</returns>
        public DataTable GetPaItemData(Guid batchID)
        {
            // FItemValue comes back as stored, with dates in the layout written by GetFieldValue
            // and check boxes as 1 or 0.
            string sql = @" SELECT EM_ID,FClsID,FEmpField,FItemValue FROM HR_PA_ItemTempData 
                            WHERE FBatchID=@batchID";

            DataTable paItemData = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@batchID",
                batchID));

            return paItemData;
        }
    }
}
