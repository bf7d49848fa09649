/*
 * Writes an employee operation log row into HR_EmployeeLog, but only when a single settings row in
 * HR_Pub_LogSetting has its switch turned on. RecordEmp calls IsOperationStartUp first on every
 * call, so each logged operation costs one settings query before the insert.
 */
using System;
using Kingdee.K3.HR.ServerCommon.Data;
using System.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 操作记录数据仓
    /// </summary>
    public class HistoryControlDB
    {
        /// <summary>
        /// 记录员工操作
        /// </summary>
        /// <param name="emid">员工ID</param>
        /// <param name="idCard">身份证号</param>
        /// <param name="operateType">操作类型ID</param>
        /// <param name="operatorID">操作人</param>
        public void RecordEmp(Guid emid, string idCard, Guid operateType, Guid operatorID)
        {
            // When the switch is off or its row is missing, nothing is written and no error is
            // raised.
            if (IsOperationStartUp() == true)
            {
                Guid fid = Guid.NewGuid();
                const string sqlInst = @"INSERT INTO HR_EmployeeLog(FID,FSourceID,FIDCARD,FOperateType,FoperateTime,Foperator) 
										values(@FID,@FSourceID,@FIDCARD,@FOperateType,@FoperateTime,@Foperator)";
                // The time stamp comes from the application server clock through DateTime.Now,
                // passed as a parameter.
                DbUtils.ExecuteScalar(sqlInst, DbUtils.MakeGuidInParam("@FID", fid),
                    DbUtils.MakeGuidInParam("@FSourceID", emid),
                    DbUtils.MakeNVarCharInParam("@FIDCARD", idCard, 50),
                    DbUtils.MakeGuidInParam("@FOperateType", operateType),
                    DbUtils.MakeDateTimeInParam("@FoperateTime", DateTime.Now),
                    DbUtils.MakeGuidInParam("@Foperator", operatorID));
            }
        }

        /// <summary>
        /// 是否开启操作记录功能
        /// </summary>
        /// <returns></returns>
        private bool IsOperationStartUp()
        {
            const string sqlStr = "SELECT FStartup FROM HR_Pub_LogSetting WHERE FID='6305AD93-728B-466A-A2C3-3CF38B11014C' ";
            DataTable dataTable = DbUtils.ExecuteDataTable(sqlStr);
            // Defaults to "0" so a missing settings row reads as disabled; only the exact text "1"
            // enables logging.
            string startUp = "0";
            if (dataTable.Rows.Count > 0)
            {
                startUp = dataTable.Rows[0]["FStartup"].ToString();
            }
            return startUp == "1";
        }
    }
}
