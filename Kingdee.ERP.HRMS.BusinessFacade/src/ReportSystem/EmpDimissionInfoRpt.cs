/*
 * Supplies data for the employee dimission statistics report. Each static method packs its
 * arguments into a fixed-length parameter array, runs one stored procedure and returns the
 * DataTable it fills. The methods share one scheme: a range string up to 1000 characters, begin
 * and end dates, and a job-system ID up to 100 characters. Most also send a dimission type, and
 * the two count methods add a display level. The methods differ only in the procedure name and in
 * which parameters are sent. The class keeps no state, so calls can be made in any order.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Configuration;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessRules.Interface;
using Kingdee.ERP.HRMS.SystemFrameworks.RuleGroupHandle;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 离职信息统计表
    /// </summary>
    public class EmpDimissionInfoRpt
    {
        #region - 构造函数 -
        /// <summary>
        /// 构造函数
        /// </summary>
        public EmpDimissionInfoRpt()
        { 
        }
        #endregion

        #region - 方法 -
        /// <summary>
        /// 取人员在职人数
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="displayLevel">显示层级</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        /// <param name="sumType">统计类型</param>
        public static DataTable GetOrgCurrEmpCountWithType(string ranges, int displayLevel, DateTime beginDate, DateTime endDate, string jobSysId, int sumType)
        {
            #region 参数合法性检查与转换
            // The array length of 6 matches the six parameters filled below. Adding one means
            // growing the array and keeping its position consistent.
            IDbDataParameter[] paramArray = new IDbDataParameter[6];
            // ranges is sent as NVarChar of size 1000 under @RangeCode, while the detail methods
            // below send the same value as @Ranges. Each name must match the parameter of the
            // procedure it is sent to.
            paramArray[0] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
            // displayLevel and sumType pass through as Int32 with no range check here, so only the
            // procedure gives their values meaning.
            paramArray[1] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            // Both dates are sent as given; nothing here checks that beginDate is not after
            // endDate.
            paramArray[2] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[3] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            paramArray[5] = DbUtils.MakeInt32InParam("@sumType", sumType);
            #endregion

            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeAvgCountWithType
            // The new table is only a placeholder: as an out argument, dtSum is replaced by
            // whatever RunStoredProcedure assigns.
            DataTable dtSum = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeAvgCountWithType";
            // The table RunStoredProcedure assigns through dtSum is returned to the caller without
            // changes.
            DbUtils.RunStoredProcedure(spName, out dtSum, paramArray);
            #endregion

            return dtSum;
        }

        /// <summary>
        /// 统计主表离职人数取数
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="displayLevel">显示层级</param>
        /// <param name="dimissionType">离职类型</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgDimissionEmpCountWithType(string ranges, int displayLevel, string dimissionType, DateTime beginDate, DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // Unlike the method above, this one sends @DimissionType instead of @sumType; the
            // array order is range, level, begin date, end date, type and job system.
            IDbDataParameter[] paramArray = new IDbDataParameter[6];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
            paramArray[1] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[3] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@DimissionType", dimissionType, 100);
            paramArray[5] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion

            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeCountWithType
            DataTable dtSum = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeCountWithType";
            DbUtils.RunStoredProcedure(spName, out dtSum, paramArray);
            #endregion

            return dtSum;
        }
        /// <summary>
        /// 取基础资料
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="dimissionType">离职类型</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgBaseInfoDtl(string ranges, string dimissionType, DateTime beginDate, DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // The detail methods send five parameters and no display level: @Ranges, both dates,
            // @DimissionType and @JobSysID, in that array order.
            IDbDataParameter[] paramArray = new IDbDataParameter[5];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            paramArray[1] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[3] = DbUtils.MakeNVarCharInParam("@DimissionType", dimissionType, 100);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion 
            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeBaseInfoDtl
            DataTable dtDetail = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeBaseInfoDtl";
            // The procedure name is a plain string, so a renamed or missing procedure shows up
            // only at run time, when this call fails.
            DbUtils.RunStoredProcedure(spName, out dtDetail, paramArray);
            #endregion
            return dtDetail;
        }
        /// <summary>
        /// 取教育信息
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="dimissionType">离职类型</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgEduInfoDtlDtl(string ranges, string dimissionType, DateTime beginDate,DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // Same five parameters in the same order as GetOrgBaseInfoDtl; only the procedure
            // called differs.
            IDbDataParameter[] paramArray = new IDbDataParameter[5];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            paramArray[1] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[3] = DbUtils.MakeNVarCharInParam("@DimissionType", dimissionType, 100);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion 
            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeEduInfoDtl
            DataTable dtDetail = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeEduInfoDtl";
            DbUtils.RunStoredProcedure(spName, out dtDetail, paramArray);
            #endregion
            return dtDetail;
        }
        /// <summary>
        /// 取工作信息
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="dimissionType">离职类型</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgJobInfoDtlDtl(string ranges, string dimissionType, DateTime beginDate, DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // Parameters repeat the GetOrgBaseInfoDtl layout, so callers can send the same five
            // values to every detail method and get tables for one filter.
            IDbDataParameter[] paramArray = new IDbDataParameter[5];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            paramArray[1] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[3] = DbUtils.MakeNVarCharInParam("@DimissionType", dimissionType, 100);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion 
            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeJobInfoDtl
            DataTable dtDetail = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeJobInfoDtl";
            DbUtils.RunStoredProcedure(spName, out dtDetail, paramArray);
            #endregion
            return dtDetail;
        }

        /// <summary>
        /// 取职称信息
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="dimissionType">离职类型</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgTitleInfoDtl(string ranges, string dimissionType, DateTime beginDate, DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // Same five-parameter layout as the other detail methods, sent to the
            // title-information procedure.
            IDbDataParameter[] paramArray = new IDbDataParameter[5];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            paramArray[1] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[3] = DbUtils.MakeNVarCharInParam("@DimissionType", dimissionType, 100);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion 
            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeTitleInfoDtl
            DataTable dtDetail = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeTitleInfoDtl";
            DbUtils.RunStoredProcedure(spName, out dtDetail, paramArray);
            #endregion
            return dtDetail;
        }
        /// <summary>
        /// 取离职原因信息
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="dimissionType">离职类型</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgDimissionReasonInfoDtl(string ranges, string dimissionType, DateTime beginDate, DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // Same five-parameter layout again; dimissionType goes as NVarChar of size 100 like
            // the job-system ID.
            IDbDataParameter[] paramArray = new IDbDataParameter[5];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            paramArray[1] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[3] = DbUtils.MakeNVarCharInParam("@DimissionType", dimissionType, 100);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion 
            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeReasonInfoDtl
            DataTable dtDetail = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeReasonInfoDtl";
            DbUtils.RunStoredProcedure(spName, out dtDetail, paramArray);
            #endregion
            return dtDetail;
        }

        /// <summary>
        /// 获取离职信息明细表
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgDimissionInfoDtl(string ranges, DateTime beginDate, DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // Four parameters only: unlike the other detail methods, no @DimissionType is sent, so
            // the array must stay at length 4.
            IDbDataParameter[] paramArray = new IDbDataParameter[4];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            paramArray[1] = DbUtils.MakeDateTimeProcedure("@BeginDate", beginDate);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[3] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion 
            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeInfoDtl
            DataTable dtDetail = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeInfoDtl";
            DbUtils.RunStoredProcedure(spName, out dtDetail, paramArray);
            #endregion
            return dtDetail;
        }

        /// <summary>
        /// 取专业类别信息
        /// </summary>
        /// <param name="ranges">统计范围</param>
        /// <param name="dimissionType">离职类型</param>
        /// <param name="beginDate">统计开始日期</param>
        /// <param name="endDate">统计结束日期</param>
        /// <param name="jobSysId">人力资源体系</param>
        public static DataTable GetOrgDimissionSpecialtyCtgyDtl(string ranges, string dimissionType, DateTime beginDate, DateTime endDate, string jobSysId)
        {
            #region 参数合法性检查与转换
            // Same five-parameter layout as the other detail methods, sent to the
            // specialty-category procedure.
            IDbDataParameter[] paramArray = new IDbDataParameter[5];
            paramArray[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            paramArray[1] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            paramArray[2] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            paramArray[3] = DbUtils.MakeNVarCharInParam("@DimissionType", dimissionType, 100);
            paramArray[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            #endregion 
            #region 执行取数存储过程 SP_HR_OrgDimissionEmployeeSpecialtyCtgyDtl
            DataTable dtDetail = new DataTable();
            string spName = "SP_HR_OrgDimissionEmployeeSpecialtyCtgyDtl";
            DbUtils.RunStoredProcedure(spName, out dtDetail, paramArray);
            #endregion
            // As in every method here, whatever table the procedure call assigns is returned as
            // is, with no added columns or filtering.
            return dtDetail;
        }
        #endregion
    }
}
