/*
 * Reads and writes the data behind automatic employee numbering: a switch value in
 * HRMS_IsUseSysGen, a running maximum in HM_AutoCodingBase, and the Code column of HM_Employees.
 * GetBaseNumber and SetBaseNumber address the same HM_AutoCodingBase row through one fixed GUID,
 * so one reads what the other last wrote. GenerateCodingByUserRule hands generation to a stored
 * procedure and reduces its first returned cell to true or false. No state is kept between calls.
 */
using System;
using Kingdee.K3.HR.ServerCommon.Data;
using System.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 员工编码数据管理类
    /// </summary>
    public class EmployeeCodingDB
    {
        /// <summary>
        /// 取编码设置参数
        /// </summary>
        public int GetCodingSetting()
        {
            //返回结果
            int result = -1;

            //查询语句
            string sql = "SELECT IsUseSysGen FROM HRMS_IsUseSysGen "
                        + "WHERE id=@empCode";

            DataTable returnedTable = DbUtils.ExecuteDataTable(sql,
                    DbUtils.MakeGuidInParam("@empCode", new Guid("368DF83E-97EF-4538-B9CD-F9E82445BA54")));

            // Anything other than exactly one row, including a null table, leaves the result at
            // -1; a stored value that is not an integer makes Int32.Parse throw.
            if (returnedTable != null
                && returnedTable.Rows.Count == 1)
            {//入参正确
                //返回结果
                result = Int32.Parse(returnedTable.Rows[0]["IsUseSysGen"].ToString());
            }


            return result;
        }


        /// <summary>
        /// 取当前最大号
        /// </summary>
        public int GetBaseNumber()
        {

            //返回结果
            int result = 0;

            //查询语句（如果有，返回最后编码，如果没有返回空）
            string sql = @"SELECT MaxValue
				       FROM HM_AutoCodingBase
				          WHERE ID=@empCode";

            DataTable returnedTable = DbUtils.ExecuteDataTable(sql,
                    DbUtils.MakeGuidInParam("@empCode", new Guid("015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2")));

            // With no row, or with more than one, the result stays 0, so a missing counter reads
            // the same as a counter at zero.
            if (returnedTable != null
                && returnedTable.Rows.Count == 1)
            {//入参正确
                //返回结果
                result = Int32.Parse(returnedTable.Rows[0]["MaxValue"].ToString());
            }

            return result;

        }

        /// <summary>
        /// 更新当前最大号
        /// </summary>
        /// <param name="maxValue"></param>
        public void SetBaseNumber(int maxValue)
        {
            string sql = @"UPDATE HM_AutoCodingBase SET MaxValue=@maxValue Where ID = @empCode";

            // The UPDATE returns no rows, so ExecuteScalar only runs the statement and its result
            // is discarded.
            DbUtils.ExecuteScalar(sql,
                DbUtils.MakeInt32InParam("@maxValue", maxValue),
                DbUtils.MakeGuidInParam("@empCode", new Guid("015A2B4D-BAF2-4FC1-AF6C-358293A3DDA2")));
        }

        /// <summary>
        /// 更新编码
        /// </summary>
        /// <param name="empCode"></param>
        /// <param name="empID"></param>
        public void UpdateEmployeeCode(string empCode, Guid empID)
        {
            string sql = @"UPDATE HM_Employees SET Code=@empCode 
                       WHERE EM_ID=@empID";

            // The new code is passed as NVarChar with length 100, and only the employee whose
            // EM_ID matches is changed.
            DbUtils.ExecuteScalar(sql,
                DbUtils.MakeNVarCharInParam("@empCode", empCode, 100),
                DbUtils.MakeGuidInParam("@empID", empID));

        }

        #region 自动编码开关处理

        /// <summary>
        /// [存储过程]按用户选择的编码规则生成员工编码
        /// </summary>
        public bool GenerateCodingByUserRule(int OptType, Guid empid)
        {
            string result = "";

            string procName = "SP_HR_GenerateCodingByUserRule";


            // IsChangeAll is always 0, so only OptType and the employee ID vary between calls.
            DataSet outDataSet = DbUtils.ExcuteStoredProcToDataSet(procName,
                DbUtils.MakeInt32InParam("@OptType", OptType),
                DbUtils.MakeInt32InParam("@IsChangeAll", 0),
                DbUtils.MakeGuidInParam("@EmpID", empid)
                );


            //解析 outDataSet 第一个表的返回值
            if (outDataSet != null && outDataSet.Tables.Count > 0)
            {
                DataTable resultTable = outDataSet.Tables[0];
                if (resultTable != null && resultTable.Rows.Count > 0)
                    result = resultTable.Rows[0][0].ToString();
            }

            // Only the exact text "1" counts as success; a null DataSet, no tables, no rows or any
            // other value gives false.
            if (result == "1")
            {
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
