/*
 * Serves the workflow side of the attendance system. Of its members, only GetEmployeeInfoByID
 * reaches the data layer. It is static, so callers can look up an employee without creating an
 * instance.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
    /// <summary>
    /// ATS出勤考勤系统工作流相关方法
    /// </summary>
    public class ATSWfInfoBF
    {

        public ATSWfInfoBF()
        {
        }

        /// <summary>
        /// 获取服务业务描述
        /// </summary>
        /// <param name="parm">流程入参内容</param>
        /// <returns>返回流程业务描述</returns>
        public DataTable GetBillSubjectInfo(Hashtable parm)
        {
            DataTable SubjectInfo = new DataTable();

            return SubjectInfo;
        }

        /// <summary>
        /// 获取服务业务描述
        /// </summary>
        /// <param name="serviceType">服务类型</param>
        /// <param name="EmpID">PersonID</param>
        /// <returns>返回流程业务描述</returns>
        public DataTable GetBillSubjectInfo(string serviceType, Guid EmpID)
        {
            DataTable SubjectInfo = new DataTable();

            return SubjectInfo;
        }

        #region 判断当前业务是否配置服务业务场景


       /// <summary>
       /// 当前业务是否有配置流程
       /// </summary>
       /// <param name="servicesType"></param>
       /// <returns></returns>
        public bool IsExistSubject(string servicesType)
        {
            bool isExist = false;

            return isExist;
        }


        #endregion


        /// <summary>
        /// 获取员工信息
        /// </summary>
        /// <param name="EmpID"></param>
        /// <returns></returns>
        public static DataTable GetEmployeeInfoByID(string EmpID)
        {
            // Passes the ID string straight to ATSWfInfoDB without parsing or checking it. The
            // accepted format of EmpID and the shape of the returned table are therefore set by
            // the data layer alone.
            return ATSWfInfoDB.GetEmployeeInfoByID(EmpID);
        }
    }
}
