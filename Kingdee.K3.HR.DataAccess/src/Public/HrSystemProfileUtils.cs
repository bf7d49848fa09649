/*
 * Reads and writes HR settings stored as key/value rows in t_SystemProfile, and per-profile
 * formula parameter values in HR_Base_SysFormulaParam. Saved values for a profile are loaded into
 * a Hashtable keyed by parameter ID, together with the formula ID. Alternatively, every parameter
 * defined for a formula is listed with its saved value or its default. Saving formula parameters
 * replaces all rows for the profile in one batch. SaveSystemParameter updates a setting when the
 * key exists and inserts it otherwise.
 */
namespace Kingdee.K3.HR.DataAccess.Public
{
    using Kingdee.K3.HR.ServerCommon.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    public static class HrSystemProfileUtils
    {
        public static string GetSystemParameter(string key)
        {
            string sql = "SELECT  FValue FROM t_SystemProfile WHERE FCategory = 'HRMS' AND FKey = @FKey";
            // The as cast gives null whenever the scalar is not a string, for example a database
            // null.
            return (DbUtils.ExecuteScalar(sql, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("@FKey", key, 30) }) as string);
        }

        public static Hashtable GetFormulaParametersFromSysProfile(string profileKey, out int formulaID)
        {
            string sql = "Select FFormulaID, FParameterID,FParameterValue From  HR_Base_SysFormulaParam Where FProfilekey = @FProfilekey";
            DataTable table = DbUtils.ExecuteDataTable(sql, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("@FProfilekey", profileKey, 30) });
            Hashtable hashtable = new Hashtable();
            foreach (DataRow row in table.Rows)
            {
                // Assigning through the indexer overwrites, so if a parameter ID repeats, the last
                // row read wins.
                hashtable[row["FParameterID"].ToString()] = row["FParameterValue"].ToString();
            }
            // A formula ID of -1 means no rows were saved for the profile. Otherwise it is read
            // from the first row only and also falls back to -1 if that value is not an integer.
            if (hashtable.Count <= 0)
            {
                formulaID = -1;
                return hashtable;
            }
            if (!int.TryParse(table.Rows[0]["FFormulaID"].ToString(), out formulaID))
            {
                formulaID = -1;
            }
            return hashtable;
        }

        public static DataTable GetFormulaParametersForSysProfile(string profileKey, int formulaID)
        {
            string nameField;
            // Upper-casing makes the match case-insensitive: "cht" selects FName_Cht, "en" selects
            // FName_EN, and any other language uses FName.
            switch (Kingdee.K3.HR.Common.Resource.ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    nameField = "FName_Cht";
                    break;
                case "EN":
                    nameField = "FName_EN";
                    break;
                default:
                    nameField = "FName";
                    break;
            }
            // The left join keeps every parameter of the formula even when the profile has no
            // saved row. FValue then falls back to FDefaultValue. The caption column is
            // concatenated into the text, but only from the three fixed names chosen above.
            string sql = "Select sp.FID,FRowName=para.FParameterID,para.FParameterID,FSequence,FSysName,\r\n                        FRowCaption=" + nameField + ",FDataType,FLength,FPrecision,FInputType,\r\n                        FParameterSource,FDefaultValue,FValue=Case When FParameterValue is null then FDefaultValue Else FParameterValue end ,\r\n                        FDictTableID,FDictFieldID,para.FCanNull,FRemark,sp.FParameterValue,FOperator,FOperateTime,FOperatorIP,FOperatorHost \r\n                    From HR_Base_Parameter para\r\n\t\t                 Left Join HR_Base_SysFormulaParam sp on sp.FParameterID = para.FParameterID and para.FFormulaID = sp.FFormulaID And sp.FProfilekey = @FProfilekey\r\n                            Where para.FFormulaID = @FormulaID \r\n                        Order By para.FSequence Asc\r\n                    ";
            return DbUtils.ExecuteDataTable(sql, new IDbDataParameter[] { DbUtils.MakeInt32InParam("@FormulaID", formulaID), DbUtils.MakeNVarCharInParam("@FProfilekey", profileKey, 30) });
        }

        public static void SaveFormulaParamsForSysProfile(string profileKey, int formulaID, Hashtable parameters)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            List<IDbDataParameter> paramList = new List<IDbDataParameter>();
            paramList.Add(DbUtils.MakeNVarCharInParam("@FProfilekey", profileKey, 30));
            int index = 0;
            // Everything runs as one command: the delete clears the profile's rows, then one
            // insert follows per entry. An empty Hashtable therefore just removes all saved
            // values.
            sqlBuilder.Append("Delete HR_Base_SysFormulaParam Where FProfilekey = @FProfilekey ");
            foreach (DictionaryEntry entry in parameters)
            {
                // Keys must convert to integers and values must be non-null. Formula and parameter
                // IDs are written into the SQL text as numbers, while each value gets its own
                // numbered parameter: @FParameterValue0, @FParameterValue1, and so on.
                int parameterId = Convert.ToInt32(entry.Key);
                string parameterValue = entry.Value.ToString();
                string valueName = "@FParameterValue" + index;
                index++;
                sqlBuilder.Append(" Insert Into HR_Base_SysFormulaParam ");
                sqlBuilder.Append("    (FProfilekey,FFormulaID,FParameterID,FParameterValue)");
                sqlBuilder.Append(" Values ");
                sqlBuilder.Append(string.Concat(new object[] { "    (@FProfilekey,", formulaID, ",", parameterId, ",", valueName, ")" }));
                paramList.Add(DbUtils.MakeNVarCharInParam(valueName, parameterValue, 4000));
            }
            string sql = sqlBuilder.ToString();
            DbUtils.ExecuteNonQuery(sql, paramList.ToArray());
        }

        public static void SaveSystemParameter(string key, string value)
        {
            int count = 0;
            string sql = " SELECT  Count(1) FROM t_SystemProfile WHERE FCategory = 'HRMS' AND FKey = @FKey ";
            count = Convert.ToInt32(DbUtils.ExecuteScalar(sql, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("@FKey", key, 30) }));
            // The count decides the statement. For a key not yet stored, count is 0, so a new HRMS
            // row is inserted. Otherwise every matching row's FValue is updated. Values are sized
            // to 255 characters.
            sql = (count > 0) ? "UPDATE t_SystemProfile SET FValue = @FValue   WHERE FCategory = 'HRMS' and FKey = @FKey" : "INSERT INTO  t_SystemProfile  (FCategory,FKey,FValue) VALUES ('HRMS',@FKey,@FValue) ";
            DbUtils.ExecuteNonQuery(sql, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("@FKey", key, 30), DbUtils.MakeNVarCharInParam("@FValue", value, 0xff) });
        }

        /// <summary>
        /// This overload works the same way, but the caller supplies the category instead of the
        /// fixed 'HRMS'.
        /// </summary>
        public static void SaveSystemParameter(string category, string key, string value)
        {
            int count = 0;
            string sql = " SELECT  Count(1) FROM t_SystemProfile WHERE FCategory = @FCategory AND FKey = @FKey ";
            count = Convert.ToInt32(DbUtils.ExecuteScalar(sql, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("@FCategory", category, 30), DbUtils.MakeNVarCharInParam("@FKey", key, 30) }));
            sql = (count > 0) ? "UPDATE t_SystemProfile SET FValue = @FValue   WHERE FCategory = @FCategory and FKey = @FKey" : "INSERT INTO  t_SystemProfile  (FCategory,FKey,FValue) VALUES (@FCategory,@FKey,@FValue) ";
            DbUtils.ExecuteNonQuery(sql, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("@FCategory", category, 30), DbUtils.MakeNVarCharInParam("@FKey", key, 30), DbUtils.MakeNVarCharInParam("@FValue", value, 0xff) });
        }
    }
}
