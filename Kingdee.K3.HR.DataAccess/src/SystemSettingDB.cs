/*
 * Static reads and writes of configuration rows: per-user values in t_UserDataFlowProfile, system
 * parameters in t_SystemProfile keyed by category and key, new-employee field settings in
 * HRMS_NEWEMPSETTING, and a mail template row. Each method builds a query, binds typed parameters
 * and hands both to DbUtils. Two of them assemble an OR list with one parameter per array element.
 * Nothing is cached, so every call reaches the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    public class SystemSettingDB
    {
        public SystemSettingDB()
        {
        }
        #region 从数据库中都系统参数值
        /// <summary>
        ///  从数据库中按照FKey值，读取系统参数值
        /// </summary>
        /// <param name="adminID"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static DataTable GetSystemSettings(int adminID, string keyValue)
        {
            DataTable result = null;
            string strSql = string.Empty;
            // An adminID of -1 drops the user filter and returns every user's rows for that name.
            // For example, (-1, "X") can return one row per FUserID, while (5, "X") returns only
            // user 5's row.
            if (adminID == -1)
            {
                strSql = "SELECT FUserID,FName,FValue FROM t_UserDataFlowProfile WHERE FName=@keyvalue";
                result = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeNVarCharInParam("@keyvalue", keyValue, 50)
                    );
            }
            else
            {
                strSql = "SELECT FUserID,FName,FValue FROM t_UserDataFlowProfile WHERE FUserID=@adminid and FName=@keyvalue";
                result = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeInt32InParam("@adminid", adminID),
                    DbUtils.MakeNVarCharInParam("@keyvalue", keyValue, 50));
            }
            return result;
        }

        /// <summary>
        ///  新增用户的系统参数值
        /// </summary>
        /// <param name="adminID"></param>
        /// <param name="keyValue"></param>
        /// <param name="setting"></param>
        public static void InsertSystemSettings(int adminID, string keyValue, string setting)
        {
            // keyValue is stored as the name (FName) through @keyname, and setting as the value
            // (FValue) through @keyvalue. The SQL parameter names are crossed relative to the C#
            // arguments.
            string strSql = @" INSERT INTO t_UserDataFlowProfile (FUserID,FName,FValue) VALUES 
                              (@adminid,@keyname,@keyvalue)";
            DbUtils.ExecuteNonQuery(strSql, DbUtils.MakeInt32InParam("@adminid", adminID),
                DbUtils.MakeNVarCharInParam("@keyname", keyValue, 50),
                DbUtils.MakeNVarCharInParam("@keyvalue", setting, 255));
        }

        /// <summary>
        ///  修改用户的系统参数值
        /// </summary>
        /// <param name="adminID"></param>
        /// <param name="keyValue"></param>
        /// <param name="setting"></param>
        public static void UpdateSystemSettings(int adminID, string keyValue, string setting)
        {
            // Only FValue changes. If no row has this user and name, the update touches nothing,
            // and since the affected count is discarded the caller gets no sign of it. A missing
            // row needs InsertSystemSettings instead.
            string strSql = @" UPDATE t_UserDataFlowProfile 
                                  SET FValue=@keyvalue
                              WHERE FUserID=@adminid AND FName = @keyname";
            DbUtils.ExecuteNonQuery(strSql, DbUtils.MakeInt32InParam("@adminid", adminID),
                DbUtils.MakeNVarCharInParam("@keyname", keyValue, 50),
                DbUtils.MakeNVarCharInParam("@keyvalue", setting, 255));
        }

        /// <summary>
        ///  通过Key值查询系统参数
        /// </summary>
        /// <param name="fkey"></param>
        /// <returns></returns>
        public static DataTable GetSysParamValue(string fkey)
        {
            // The category is fixed to HRMS; the two-argument overload runs the same query with a
            // category chosen by the caller.
            string strSql = @"
						select FKey,FValue from t_SystemProfile where FCategory = @FCategory and FKey = @FKey
					";
            return DbUtils.ExecuteDataTable(strSql,
                 DbUtils.MakeNVarCharInParam("@FCategory", "HRMS", 30),
                 DbUtils.MakeNVarCharInParam("@FKey", fkey, 30));
        }
        /// <summary>
        /// 通过Category和Key值查询系统参数
        /// </summary>
        /// <param name="category"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static DataTable GetSysParamValue(string category, string key)
        {
            string strSql = @"
						select FKey,FValue from t_SystemProfile where FCategory = @FCategory and FKey = @FKey
					";
            return DbUtils.ExecuteDataTable(strSql,
                 DbUtils.MakeNVarCharInParam("@FCategory", category, 30),
                 DbUtils.MakeNVarCharInParam("@FKey", key, 30));
        }
        /// <summary>
        /// 获取为新员工自动产生档案类别工号的相关参数
        /// </summary>
        /// <returns></returns>
        public static DataTable GetNewEmpSysParam(string[] fkeys)
        {
            DataTable result = null;

            // An empty array returns null, not an empty table, so callers must check for null.
            if (fkeys.Length > 0)
            {
                string where = "";
                IDbDataParameter[] parameters = new IDbDataParameter[fkeys.Length];
                int index = 0;
                // Each key gets its own numbered parameter and OR clause, and null keys are sent
                // as empty strings. For ["A", "B"] the loop builds " FKey=@FKey0 OR FKey=@FKey1
                // OR" with @FKey0 = A and @FKey1 = B.
                foreach (var item in fkeys)
                {
                    where += " FKey=@FKey" + index + " OR";
                    parameters[index] = DbUtils.MakeNVarCharInParam("@FKey" + index, item ?? string.Empty, 30);
                    index++;
                }
                // The last two characters, the trailing OR, are cut off, leaving " FKey=@FKey0 OR
                // FKey=@FKey1 ".
                if (where.IndexOf("OR") != -1)
                {
                    where = where.Substring(0, where.Length - 2);
                }
                string strSQL = "";
               // The parentheses around the OR list are needed because AND binds tighter than OR.
               // Without them, every key after the first would match rows outside the HRMS
               // category.
               strSQL = @"SELECT FKey,FValue from t_SystemProfile 
                        WHERE FCategory = 'HRMS' 
                        AND ("+where
						+ @")";
                result = DbUtils.ExecuteDataTable(strSQL, parameters);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 获取新建档案的设置
        /// </summary>
        /// <param name="id"></param>
        public static DataTable GetFieldSetting(Guid id)
        {
            // Rows are matched on FieldID, not on the ID column, so the Guid passed is compared
            // with FieldID.
            string strSQL = @" SELECT ID, 
                                    SysTableName,
                                    SysFieldName,
                                    FieldID,
                                    FieldName,
                                    Display,    
                                    MustFill,
                                    Sequence
                                FROM HRMS_NEWEMPSETTING 
                                WHERE  FieldID=@FieldID ";

            return DbUtils.ExecuteDataTable(strSQL, DbUtils.MakeGuidInParam("@FieldID", id));
        }

        /// <summary>
        /// Same OR-list pattern as GetNewEmpSysParam, matching FieldID against each string bound as
        /// nvarchar of size 50. An empty array returns null, and with no ORDER BY the rows come
        /// back in no set order.
        /// </summary>
        public static DataTable GetNewEmpDefaultSetting(string[] fieldSetting)
        {
            DataTable result = null;
            if (fieldSetting.Length > 0)
            {
                string where = "";
                IDbDataParameter[] parameters = new IDbDataParameter[fieldSetting.Length];
                int index = 0;
                foreach (var item in fieldSetting)
                {
                    where += " FieldID=@FieldID" + index + " OR";
                    parameters[index] = DbUtils.MakeNVarCharInParam("@FieldID" + index, item ?? string.Empty, 50);
                    index++;
                }
                if (where.IndexOf("OR") != -1)
                {
                    where = where.Substring(0, where.Length - 2);
                }
                string strSQL = @" SELECT ID, 
                                    SysTableName,
                                    SysFieldName,
                                    FieldID,
                                    FieldName,
                                    Display,    
                                    MustFill,
                                    Sequence
                                FROM HRMS_NEWEMPSETTING 
                                WHERE  " + where;

                result = DbUtils.ExecuteDataTable(strSQL, parameters);
            }
            return result;
        }

        public static DataTable GetMustFillFields()
        {
            // Only rows with MustFill = 1 are returned, sorted by Sequence ascending, unlike
            // GetNewEmpDefaultSetting.
            string strSQL = @" SELECT ID, 
                                    SysTableName,
                                    SysFieldName,
                                    FieldID,
                                    FieldName,
                                    Display,    
                                    MustFill,
                                    Sequence
                                FROM HRMS_NEWEMPSETTING 
                                WHERE MUSTFILL = 1 
                                    AND FieldID <> '1CC9063C-52D1-416D-AB69-F25A5F9F7E37'/*为了兼容老版本数据，排除录用组织单元名称字段*/
                                ORDER BY Sequence ";

            return DbUtils.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 判断当前数据库是否已经使用，解决切换数据库后，人员入职日期无法保存问题
        /// </summary>
        public static bool DBHasBeenUsed()
        {
            // COUNT(*) always yields one row, so the scalar is not null. Any GL CurrentYear row
            // whose value differs from '0000' counts as use and returns true.
            string strSQL = "SELECT COUNT(*) FROM t_SystemProFile WHERE FCategory = 'GL' AND FKey = 'CurrentYear' AND FValue <> '0000'";

            object value = DbUtils.ExecuteScalar(strSQL);

            if (int.Parse(value.ToString()) <= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 获取邮件模板
        /// </summary>
        /// <param name="id"></param>
        public static DataTable GetMailTemplate(Guid id)
        {
            // Returns every column of the HR_Base_HugeParam rows whose fid equals the given id.
            string strSQL = @"SELECT * FROM HR_Base_HugeParam where fid= @id";

            return DbUtils.ExecuteDataTable(strSQL, DbUtils.MakeGuidInParam("@id", id));
        }
    }
}
