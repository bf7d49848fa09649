/*
 * Fetches weighted employee-count statistics from one of three stored procedures, chosen by
 * period: year, quarter or month. All three methods build the same parameter set, taking the
 * repeat-count setting from the "EmpStatRule" system parameter, and each returns the result table
 * of its procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class EmpCountStatByWeight
    {
        public EmpCountStatByWeight()
        {
        }

        /// <summary>
        /// 按年统计,时间范围为不跨年的一年之内，如2006.01.01-2006.12.31
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataStat4Year(string ranges, DateTime beginDate, DateTime endDate, int displayLevel, int statType)
        {
            // This table is replaced by the out argument of RunStoredProcedure.
            DataTable dt = new DataTable();

            // Row 0, column 1 of this table is parsed as an int for @IsRepeatCount. An empty table
            // or non-numeric text throws before the procedure runs.
            DataTable tb = BaseSystem.BaseInfo.GetSysParamValue("EmpStatRule");

            string strSQL = "SP_HR_Rpt_EmpCountStatByWeightToYear";
            // ranges is sent as NVarChar with size 1000. The dates are passed unchecked, so
            // keeping them inside one year as the summary states is the caller's job.
            IDbDataParameter[] prams = {
                                           DbUtils.MakeNVarCharInParam("@RangeCode", ranges,1000),
                                          DbUtils.MakeDateTimeInParam("@BeginDate", beginDate),
                                          DbUtils.MakeDateTimeInParam("@EndDate", endDate),
                                          DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel),
                                          DbUtils.MakeInt32InParam("@StatType", statType),
                                          DbUtils.MakeInt32InParam("@IsRepeatCount", int.Parse(tb.Rows[0][1].ToString()))
                                       };
            DbUtils.RunStoredProcedure(strSQL, out dt, prams);
            return dt;
        }

        /// <summary>
        /// 按季度统计，时间范围为不跨季度的一个季度内，如2006.01.01-2006.03.31
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataStat4Quarter(string ranges, DateTime beginDate, DateTime endDate, int displayLevel, int statType)
        {
            DataTable dt = new DataTable();
            DataTable tb = BaseSystem.BaseInfo.GetSysParamValue("EmpStatRule");

            // Uses the same parameters as the yearly method; only the procedure name differs, and
            // the quarter limit from the summary is also left to the caller.
            string strSQL = "SP_HR_Rpt_EmpCountStatByWeightToQuarter";
            IDbDataParameter[] prams = {
                                            DbUtils.MakeNVarCharInParam("@RangeCode", ranges,1000),
                                          DbUtils.MakeDateTimeInParam("@BeginDate", beginDate),
                                          DbUtils.MakeDateTimeInParam("@EndDate", endDate),
                                          DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel),
                                          DbUtils.MakeInt32InParam("@StatType", statType),
                                          DbUtils.MakeInt32InParam("@IsRepeatCount", int.Parse(tb.Rows[0][1].ToString()))
                                       };
            DbUtils.RunStoredProcedure(strSQL, out dt, prams);
            return dt;
        }

        /// <summary>
        /// 按月统计,时间范围为不跨月的一个月之内，如2006.01.01-2006.01.30
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataStat4Month(string ranges, DateTime beginDate, DateTime endDate, int displayLevel, int statType)
        {
            DataTable dt = new DataTable();
            DataTable tb = BaseSystem.BaseInfo.GetSysParamValue("EmpStatRule");

            // Only the procedure name differs here. Nothing in this method checks that the range
            // stays within one calendar month.
            string strSQL = "SP_HR_Rpt_EmpCountStatByWeightToMonth";
            IDbDataParameter[] prams = {
                                          DbUtils.MakeNVarCharInParam("@RangeCode", ranges,1000),
                                          DbUtils.MakeDateTimeInParam("@BeginDate", beginDate),
                                          DbUtils.MakeDateTimeInParam("@EndDate", endDate),
                                          DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel),
                                          DbUtils.MakeInt32InParam("@StatType", statType),
                                          DbUtils.MakeInt32InParam("@IsRepeatCount", int.Parse(tb.Rows[0][1].ToString()))
                                       };
            DbUtils.RunStoredProcedure(strSQL, out dt, prams);
            return dt;
        }
    }
}
