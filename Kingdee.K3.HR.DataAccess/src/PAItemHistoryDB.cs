/*
 * Records a per-batch snapshot of pay item field settings in HR_PA_ItemHistory and counts the rows
 * stored for a batch. Both write methods read each item's settings from
 * schemeDetail.HRPaItemField.DictField and build one SQL text that holds a statement per item.
 * That text is sent in a single call, with every statement sharing the one @batchID parameter.
 * InsertPAItemHistoryData adds rows without checking for existing ones. SavePAItemHistoryData
 * wraps each item in an IF NOT EXISTS … ELSE UPDATE block, so running it again for the same batch
 * refreshes the item rows instead of adding new ones.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Cache;
using Kingdee.K3.HR.Common.Model.PAMaintainScheme;


namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 史
    /// </summary>
    public class PAItemHistoryDB
    {
        /// <summary>
        /// 获取某个批次的数据个数
        /// </summary>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public int GetPAItemHistoryDataCount(Guid batchID)
        {
            string sql = @"SELECT COUNT(1) AS HistoryDataCount FROM HR_PA_ItemHistory WHERE FBatchID=@batchID ";
            // COUNT(1) always returns one row, so the scalar is a number even for an unknown
            // batch; a batch with no rows gives 0.
            int historyDataCount = int.Parse(DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@batchID", batchID)).ToString());
            return historyDataCount;
        }
        /// <summary>
        /// 插入历史记录数据
        /// </summary>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public void InsertPAItemHistoryData(Guid batchID, List<PAItemSchemeDetail> schemeDatailList)
        {
            // The prefix stops right after @batchID, and the loop appends the remaining values and
            // the closing parenthesis. NEWID() gives every inserted row its own FID.
            string sql = @"INSERT INTO HR_PA_ItemHistory(FID,FBatchID,FItemID,
                                    FEmpField,FIsPayRollData,FDataType,FFieldType,
                                    FFiledSize,FWeisu,FIsEdit) VALUES(NEWID(),@batchID,";
            StringBuilder sb = new StringBuilder();
            // This first instance is replaced on each pass of the loop.
            HrPaItemFieldMetaData paItemField = new HrPaItemFieldMetaData();
            string isPayRollData;

            foreach (PAItemSchemeDetail schemeDetail in schemeDatailList)
            {
                paItemField = schemeDetail.HRPaItemField.DictField;
                // The flag is stored as 0 or 1 by comparing its lowercase text, so True gives "1"
                // and False gives "0".
                isPayRollData = paItemField.IsPayRollData.ToString().ToLower() == "false" ? "0" : "1";

                // A whole INSERT statement is appended for each detail, so three details produce
                // three statements in one text.
                sb.Append(sql);
                // A null EmpField becomes an empty string, and single quotes are doubled so the
                // literal stays closed; for example O'Neil is written as 'O''Neil'. The other
                // values are written as their ToString text.
                sb.Append(paItemField.ItemID + @",'" + (paItemField.EmpField ?? "").Replace("'", "''") + @"'," + isPayRollData + @"," + paItemField.DataType.ToString() + @"," + paItemField.FieldType +
                    @"," + paItemField.FieldSize + @"," + paItemField.WeiSu + @"," + paItemField.IsEdit.ToString() + @") "
                    );
            }

            string executeSql = sb.ToString();
            DbUtils.ExecuteNonQuery(executeSql, DbUtils.MakeGuidInParam("@batchID", batchID));
        }

        /// <summary>
        /// 保存历史记录数据
        /// </summary>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public void SavePAItemHistoryData(Guid batchID, List<PAItemSchemeDetail> schemeDatailList)
        {
            string sql = @" INSERT INTO HR_PA_ItemHistory(FID,FBatchID,FItemID,
                                    FEmpField,FIsPayRollData,FDataType,FFieldType,
                                    FFiledSize,FWeisu,FIsEdit) VALUES(NEWID(),@batchID,";

            // The loop appends the item ID and a closing parenthesis to finish the existence test
            // for this batch and item.
            string sqlIf = @" IF NOT EXISTS(SELECT 1 FROM HR_PA_ItemHistory WHERE FBatchID=@batchID AND FITEMID=";
            StringBuilder sb = new StringBuilder();
            // This outer BEGIN pairs with the END appended after the loop.
            sb.Append(" BEGIN ");
            HrPaItemFieldMetaData paItemField = new HrPaItemFieldMetaData();
            string isPayRollData;

            foreach (PAItemSchemeDetail schemeDetail in schemeDatailList)
            {
                paItemField = schemeDetail.HRPaItemField.DictField;

                sb.Append(sqlIf);
                // The insert branch runs only when the batch has no row yet for this item ID.
                sb.Append(paItemField.ItemID + " )  BEGIN ");//如果历史记录没有对应ID，则执行************************
                sb.Append(sql);//插入************************
                // The 0/1 flag is computed once here and used in both the insert branch and the
                // update branch.
                isPayRollData = paItemField.IsPayRollData.ToString().ToLower() == "false" ? "0" : "1";
                sb.Append(paItemField.ItemID + @",'" + (paItemField.EmpField ?? "").Replace("'", "''") + @"'," + isPayRollData + @"," + paItemField.DataType.ToString() + @"," + paItemField.FieldType +
                   @"," + paItemField.FieldSize + @"," + paItemField.WeiSu + @"," + paItemField.IsEdit.ToString() + @")  END"
                   ); //插入************************

                sb.Append(" ELSE BEGIN ");//否则执行如下，修改现有记录为最新模板的值************************
                // The ELSE branch overwrites every stored attribute with the current scheme values
                // for the same batch and item. Calling Save twice therefore keeps the existing row
                // and updates it.
                sb.Append(" UPDATE HR_PA_ItemHistory SET FEmpField='" + (paItemField.EmpField ?? "").Replace("'", "''") + @"',FIsPayRollData=" + isPayRollData + ",FDataType=" + paItemField.DataType +
                    ",FFieldType=" + paItemField.FieldType + ",FFiledSize=" + paItemField.FieldSize + ",FWeisu=" + paItemField.WeiSu + ",FIsEdit=" + paItemField.IsEdit +
                    " WHERE FBatchID = @batchID AND FITEMID = " + paItemField.ItemID);

                // This closes the ELSE block for this item.
                sb.Append(" END ");
            }
            sb.Append(" END ");
            string executeSql = sb.ToString();
            // The whole IF/ELSE script runs in one call with the shared @batchID parameter.
            DbUtils.ExecuteNonQuery(executeSql, DbUtils.MakeGuidInParam("@batchID", batchID));
        }
    }
}
