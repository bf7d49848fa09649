/*
 * Supplies data to the employee base-information statistics report. The count and detail methods
 * each pack their arguments into typed parameters, run one stored procedure and return its result
 * table unchanged. The code-list methods run fixed SELECT statements against code tables. Every
 * method is static, keeps no state and needs no calling order, and the constructor does nothing.
 * Filtering, level handling and the sumType modes are not handled in this class; it passes the
 * values to the procedures as given.
 */
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.StaffingSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 员工信息统计-员工基本信息统计报表
    /// </summary>
    public class EmpBaseInfoRpt
    {
        public EmpBaseInfoRpt()
        {

        }
        /// <summary>
        /// 获取按员工类型区分的当期组织员工人数统计信息(带员工类型)
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="displayLevel">统计级别，0为顶级组织的子节点信息，1为顶级组织的孙子节点信息，以此类推. 它和displayFromTop参数联合，就决定了是从哪个级的信息开始统计</param>
        /// <param name="empType">员工类型</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <returns></returns>
        /// <param name="sqlJoin">表间关系Sql</param>
        /// <param name="sqlWhere">条件Sql</param>
        public static DataTable GetOrgCurrEmpCountWithType(string ranges, int displayLevel
        , string empType, string  jobSysId, int sumType, string sqlJoin,string sqlWhere)
        {
            
            // The out argument of RunStoredProcedure replaces this reference, so the caller
            // receives whatever table DbUtils assigns, not this empty one.
            DataTable actualTable= new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // DbUtils takes the procedure name as written. If the procedure is renamed in the
            // database, this method fails only at run time.
            storedProc = "SP_HR_OrgCurrEmpCountWithType";
            // Seven slots, one for each parameter set below. Adding a parameter means enlarging
            // this array too; otherwise the extra assignment throws IndexOutOfRangeException.
            dbParamArr = new IDbDataParameter[7];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@RangeCode", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeInt32InParam("@DisplayLevel", displayLevel);
            // The third argument is the declared NVarChar length. Employee type gets 200
            // characters here but 100 in the detail methods below.
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@EmpType", empType, 200);
            dbParamArr[3] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[4] = DbUtils.MakeInt32InParam("@sumType",sumType);
            // sqlJoin and sqlWhere are SQL fragments supplied by the caller. They travel as
            // parameter values with room for 1000 and 3000 characters, and the database side
            // decides what is done with that text.
            dbParamArr[5] = DbUtils.MakeNVarCharInParam("@JoinTableSql", sqlJoin, 1000);
            dbParamArr[6] = DbUtils.MakeNVarCharInParam("@ConditionSql", sqlWhere, 3000);
            DbUtils.RunStoredProcedure(storedProc, out actualTable,
            dbParamArr);
            // No post-processing happens here: rows and columns are exactly what the procedure
            // returns, including an empty result.
            return actualTable;
            
        }
        /// <summary>
        /// 获取员工基本信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <param name="sqlJoin">表间关系Sql</param>
        /// <param name="sqlWhere">条件Sql</param>
        /// <returns></returns>
        public static DataTable GetOrgBaseInfoDtl(string ranges
       , string empType, string jobSysId, int sumType, string sqlJoin, string sqlWhere)
        {

            DataTable actualTable = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            storedProc = "SP_HR_OrgBaseInfoDtl";
            // Six slots: there is no display level here, and the range list is sent as @Ranges
            // rather than @RangeCode. The names must match this procedure's own parameter list.
            dbParamArr = new IDbDataParameter[6];
            // ranges keeps the doc-comment format, comma-separated organization IDs in one string,
            // and is neither split nor checked here.
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType",empType, 100);
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@JobSysID",jobSysId, 100);
            dbParamArr[3] = DbUtils.MakeInt32InParam("@sumType", sumType);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JoinTableSql", sqlJoin, 1000);
            dbParamArr[5] = DbUtils.MakeNVarCharInParam("@ConditionSql", sqlWhere, 3000);
            // The returned table has whatever shape SP_HR_OrgBaseInfoDtl produces; this method
            // adds no columns or sorting.
            DbUtils.RunStoredProcedure(storedProc, out actualTable,dbParamArr);
            return actualTable;
        }
        /// <summary>
        /// 获取员工教育信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <param name="sqlJoin">表间关系Sql</param>
        /// <param name="sqlWhere">条件Sql</param>
        /// <returns></returns>
        public static DataTable GetOrgEduInfoDtl(string ranges
       , string empType, string jobSysId, int sumType, string sqlJoin, string sqlWhere)
        {

            DataTable actualTable = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Education detail uses the same parameter set as the base detail method; only the
            // procedure name differs. Changing that shared parameter list therefore means editing
            // each of these methods separately.
            storedProc = "SP_HR_OrgEduInfoDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[3] = DbUtils.MakeInt32InParam("@sumType", sumType);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JoinTableSql", sqlJoin, 1000);
            dbParamArr[5] = DbUtils.MakeNVarCharInParam("@ConditionSql", sqlWhere, 3000);
            DbUtils.RunStoredProcedure(storedProc, out actualTable, dbParamArr);
            return actualTable;
        }

        /// <summary>
        /// 获取员工岗位信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <param name="sqlJoin">表间关系Sql</param>
        /// <param name="sqlWhere">条件Sql</param>
        /// <returns></returns>
        public static DataTable GetOrgJobInfoDtl(string ranges
     , string empType, string jobSysId, int sumType, string sqlJoin, string sqlWhere)
        {

            DataTable actualTable = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Job detail uses the same six parameters and sizes, routed to SP_HR_OrgJobInfoDtl.
            storedProc = "SP_HR_OrgJobInfoDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[3] = DbUtils.MakeInt32InParam("@sumType", sumType);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JoinTableSql", sqlJoin, 1000);
            dbParamArr[5] = DbUtils.MakeNVarCharInParam("@ConditionSql", sqlWhere, 3000);
            DbUtils.RunStoredProcedure(storedProc, out actualTable, dbParamArr);
            return actualTable;
        }
        /// <summary>
        /// 获取员工职称信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <param name="sqlJoin">表间关系Sql</param>
        /// <param name="sqlWhere">条件Sql</param>
        /// <returns></returns>

          public static DataTable GetOrgTitleInfoDtl(string ranges
     , string empType, string jobSysId, int sumType, string sqlJoin, string sqlWhere)
        {

            DataTable actualTable = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Title detail uses the same six parameters and sizes, routed to
            // SP_HR_OrgTitleInfoDtl.
            storedProc = "SP_HR_OrgTitleInfoDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[3] = DbUtils.MakeInt32InParam("@sumType", sumType);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JoinTableSql", sqlJoin, 1000);
            dbParamArr[5] = DbUtils.MakeNVarCharInParam("@ConditionSql", sqlWhere, 3000);
            DbUtils.RunStoredProcedure(storedProc, out actualTable, dbParamArr);
            return actualTable;

        }
        /// <summary>
        /// 获取员工工种分类信息明细
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <param name="sqlJoin">表间关系Sql</param>
        /// <param name="sqlWhere">条件Sql</param>
        /// <returns></returns>
          public static DataTable GetSpecialtyCtgyDtl(string ranges
    , string empType, string jobSysId, int sumType, string sqlJoin, string sqlWhere)
        {

            DataTable actualTable = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Specialty-category detail goes to SP_HR_OrgSpecialtyCtgyDtl; the method name leaves
            // out the Org prefix that the procedure name carries.
            storedProc = "SP_HR_OrgSpecialtyCtgyDtl";
            dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[3] = DbUtils.MakeInt32InParam("@sumType", sumType);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JoinTableSql", sqlJoin, 1000);
            dbParamArr[5] = DbUtils.MakeNVarCharInParam("@ConditionSql", sqlWhere, 3000);
            DbUtils.RunStoredProcedure(storedProc, out actualTable, dbParamArr);
            return actualTable;

        }

        /// <summary>
        /// 返回员工工种分类列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSpecialtyCtgyCodeList()
        {
            // Sorted by Index_ descending, unlike the sex, marital-status and diploma lists below,
            // which sort ascending. The result has only the ID and Name columns.
            string strSql = "SELECT ID, Name FROM HM_EM_Code_SpecialityCategory ORDER BY Index_ desc";
            DataTable result_DataTable = new DataTable();
            DbUtils.RunSelectCommand(strSql, out result_DataTable);
            return result_DataTable;
        }

        /// <summary>
        /// 获取性别列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSexCodeList()
        {
            // Two columns, ID and SexType, in ascending Index_ order.
            string strSql = "SELECT ID, SexType FROM HM_EM_Sex_Code ORDER BY Index_";
            DataTable result_DataTable = new DataTable();
            DbUtils.RunSelectCommand(strSql, out result_DataTable);
            return result_DataTable;
        }

        /// <summary>
        /// 获取婚姻状况列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetMarriedStatusList()
        {
            // The column is read under the name MarridStatus exactly as spelled, so callers
            // binding to the result must use that name.
            string strSql = "SELECT ID, MarridStatus FROM HM_EM_MarriedStatus_Code ORDER BY Index_";
            DataTable result_DataTable = new DataTable();
            DbUtils.RunSelectCommand(strSql, out result_DataTable);
            return result_DataTable;
        }
        /// <summary>
        /// 返回所有学历列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllDiplomaTypeList()
        {
            string strSql;
            DataTable result_DataTable = new DataTable();
            // The verbatim string keeps its tabs and line breaks, which SQL Server treats as
            // ordinary whitespace.
            strSql = @"
							SELECT ID, DiplomaType
								FROM HM_EM_Diploma_Code
							ORDER BY Index_
						";
            DbUtils.RunSelectCommand(strSql, out result_DataTable);
            // Returns ID and DiplomaType in ascending Index_ order.
            return result_DataTable;
        }


        /// <summary>
        /// 获取员工岗位性质统计信息
        /// </summary>
        /// <param name="ranges">被统计组织ID串(行政组织树结构的顶层组织),多个组织以逗号分隔，如果为空，则为全部组织</param>
        /// <param name="empType">员工类型</param>
        /// <param name="jobSysId">岗位序列，紧紧对事业系统的组织有效，用来区分事业系统，当空串时，将选择所有岗位序列信息</param>
        /// <param name="sumType">统计方法参数:0，只统计当前一级组织下的的员工个数；1，统计包括当前一级组织及其下属的所有组织的员工个数</param>
        /// <param name="sqlJoin">表间关系Sql</param>
        /// <param name="sqlWhere">条件Sql</param>
        /// <returns></returns>
       public static DataTable GetOrgPositionProperty(string ranges
     , string empType, string jobSysId, int sumType, string sqlJoin, string sqlWhere)
        {

            DataTable actualTable = new DataTable();
            string storedProc;
            IDbDataParameter[] dbParamArr;
            // Position-property statistics call a procedure outside the SP_HR_ naming pattern, but
            // it takes the same six parameters and sizes as the detail methods.
            storedProc = "p_HR_Rpt_PositionProperty";
              dbParamArr = new IDbDataParameter[6];
            dbParamArr[0] = DbUtils.MakeNVarCharInParam("@Ranges", ranges, 1000);
            dbParamArr[1] = DbUtils.MakeNVarCharInParam("@EmpType", empType, 100);
            dbParamArr[2] = DbUtils.MakeNVarCharInParam("@JobSysID", jobSysId, 100);
            dbParamArr[3] = DbUtils.MakeInt32InParam("@sumType", sumType);
            dbParamArr[4] = DbUtils.MakeNVarCharInParam("@JoinTableSql", sqlJoin, 1000);
            dbParamArr[5] = DbUtils.MakeNVarCharInParam("@ConditionSql", sqlWhere, 3000);
            DbUtils.RunStoredProcedure(storedProc, out actualTable, dbParamArr);
            return actualTable;

        }
    }
}
