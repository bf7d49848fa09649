/*
 * Supplies data to the new-employee statistics report. Each count or detail method packs the
 * organization range, employee type, a begin and end date, the job sequence and sumType into
 * parameters. It then returns the table from one SP_HR_OrgNewEmployee procedure. Unlike the
 * base-information report, no join or condition SQL is passed, so filtering is limited to these
 * arguments. GetAllEnterTypeList reads the entry-type codes of two categories and picks the name
 * column for the current culture. All methods are static and independent, and the constructor does
 * nothing.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.StaffingSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	  public class EmpNewInfoRpt
    {
        public EmpNewInfoRpt()
        {

        }
        /// <summary>
        /// 获取按员工类型区分的当期组织员工人数统计信息(带员工类型)
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="displayLevel">统计级别，0为顶级组织的子节点信息，1为顶级组织的孙子节点信息，以此类推. 它和displayFromTop参数联合，就决定了是从哪个级的信息开始统计</param>
        /// <param name="empType">员工类型</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <returns></returns>
        public static DataTable GetOrgCurrEmpCountWithType(string ranges, int displayLevel
        , string empType, DateTime beginDate, DateTime endDate, string jobSysId, int sumType)
        {

            // Replaced by the table that RunStoredProcedure assigns through its out argument.
            DataTable dtReturn = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Shares its method name with EmpBaseInfoRpt.GetOrgCurrEmpCountWithType, but it calls
            // a different procedure and takes dates instead of SQL fragments. Callers must pick
            // the class deliberately.
            storedProc = "SP_HR_OrgNewEmployeeCountWithType";
            // Seven slots: the dates take the place of the join and condition SQL used by the base
            // report's count method.
            dbParamArr = new IDbDataParameter[7];
            // Same declared lengths as the base report: 1000 for the comma-separated range, 200
            // for employee type and 100 for job sequence.
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@EmpType", empType, 200);
            dbParamArr[3] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            // Both dates are passed as given; nothing here checks that beginDate is not after
            // endDate or trims time parts.
            dbParamArr[4] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            dbParamArr[5] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            dbParamArr[6] = DbUtils.MakeInt32InParam("@sumType", sumType);
            DbUtils.RunStoredProcedure(storedProc, out dtReturn, dbParamArr);
            return dtReturn;

        }
        /// <summary>
        /// 获取员工基本信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <returns></returns>
            public static DataTable GetOrgBaseInfoDtl(string ranges
       , string empType, DateTime beginDate, DateTime endDate, string jobSysId, int sumType)
        {

            DataTable dtReturn = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            storedProc = "SP_HR_OrgNewEmployeeBaseInfoDtl";
            // Six slots. In this array the dates sit between employee type and job sequence, a
            // different order from the count method above.
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            // Employee type is declared 100 characters long in the detail methods, half the 200
            // used by the count method.
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            dbParamArr[3] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[5] = DbUtils.MakeInt32InParam("@sumType", sumType);
            // Returns the procedure's table unchanged, with no sorting or added columns.
            DbUtils.RunStoredProcedure(storedProc, out dtReturn, dbParamArr);
            return dtReturn;

        }

         /// <summary>
        /// 获取员工教育信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <returns></returns>
        public static DataTable GetOrgEduInfoDtlDtl(string ranges
       , string empType, DateTime beginDate, DateTime endDate, string jobSysId, int sumType)
        {

            DataTable dtReturn = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Education detail uses the same six parameters, sizes and order as GetOrgBaseInfoDtl,
            // sent to SP_HR_OrgNewEmployeeEduInfoDtl.
            storedProc = "SP_HR_OrgNewEmployeeEduInfoDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            dbParamArr[3] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[5] = DbUtils.MakeInt32InParam("@sumType", sumType);
            DbUtils.RunStoredProcedure(storedProc, out dtReturn, dbParamArr);
            return dtReturn;

        }

        /// <summary>
        /// 获取员工岗位信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <returns></returns>
        public static DataTable GetOrgJobInfoDtlDtl(string ranges
     , string empType, DateTime beginDate, DateTime endDate, string jobSysId, int sumType)
        {

            DataTable dtReturn = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Job detail follows the same parameter layout, sent to
            // SP_HR_OrgNewEmployeeJobInfoDtl. Any change to that shared layout must be repeated in
            // every detail method here.
            storedProc = "SP_HR_OrgNewEmployeeJobInfoDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            dbParamArr[3] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[5] = DbUtils.MakeInt32InParam("@sumType", sumType);
            DbUtils.RunStoredProcedure(storedProc, out dtReturn, dbParamArr);
            return dtReturn;

        }
        /// <summary>
        /// 获取员工职称信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <returns></returns>

          public static DataTable GetOrgTitleInfoDtl(string ranges
     , string empType, DateTime beginDate, DateTime endDate, string jobSysId, int sumType)
        {

            DataTable dtReturn = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Title detail uses the same layout, routed to SP_HR_OrgNewEmployeeTitleInfoDtl.
            storedProc = "SP_HR_OrgNewEmployeeTitleInfoDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            dbParamArr[3] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[5] = DbUtils.MakeInt32InParam("@sumType", sumType);
            DbUtils.RunStoredProcedure(storedProc, out dtReturn, dbParamArr);
            return dtReturn;

        }
        /// <summary>
        /// 获取员工工种分类信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <returns></returns>
          public static DataTable GetOrgCodeSpecialtyCtgyDtl(string ranges
    , string empType, DateTime beginDate, DateTime endDate, string jobSysId, int sumType)
        {

            DataTable dtReturn = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Specialty-category detail uses the same layout, routed to
            // SP_HR_OrgNewEmployeeSpecialtyCtgyDtl.
            storedProc = "SP_HR_OrgNewEmployeeSpecialtyCtgyDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeDateTimeInParam("@BeginDate", beginDate);
            dbParamArr[3] = DbUtils.MakeDateTimeInParam("@EndDate", endDate);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[5] = DbUtils.MakeInt32InParam("@sumType", sumType);
            DbUtils.RunStoredProcedure(storedProc, out dtReturn, dbParamArr);
            return dtReturn;

        }

           /// <summary>
        /// 返回所有入职类型列表(包括新入职与重新入职)
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllEnterTypeList()
        {
            string strSql;
            // Created here but replaced through the out argument of RunSelectCommand.
            DataTable result_DataTable = new DataTable();
            // Selects code rows whose category is either of two fixed category IDs, joined through
            // HR_Base_Categorytype and ordered by FIndex. The name column is aliased to Name, so
            // callers see one column name whichever language is chosen below.
            strSql = @"SELECT hbp.FID,hbp.FNumber,hbp.FName AS Name,hbp.FIndex,hbp.FEnum,hbp.FIsFixed,hbp.FCategoryTypeID,hbp.FRemark  
                                FROM HR_Base_Publiccode hbp 
                                JOIN HR_Base_Categorytype hbc ON hbp.fcategorytypeid=hbc.fid
	                                WHERE hbc.FID IN('359DD625-CD41-4CCD-8D8C-3140B8BFF1B4',/*新入职类型*/
		                                'C3AD9730-688A-46E4-9BD0-B9A2206CA3F1'/*重新入职类型*/)
                                ORDER BY hbp.FIndex
						";
            // The culture name is lower-cased, so "zh-CHT" picks FName_CHT and "en" picks
            // FName_EN. Any other culture, such as "zh-CN" or "en-US", keeps FName. Replace
            // rewrites every occurrence of "FName" in the text; only the selected column contains
            // it, so the alias AS Name survives.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-cht":
                    strSql = strSql.Replace("FName", "FName_CHT");
                    break;
                case "en":
                    strSql = strSql.Replace("FName", "FName_EN");
                    break;

            }
            // Runs the rewritten query. Unlike GetHireTypeNames in the change statistics, the
            // language here comes from the current culture, not from an argument.
            DbUtils.RunSelectCommand(strSql, out result_DataTable);
            return result_DataTable;
        }
    }
}
