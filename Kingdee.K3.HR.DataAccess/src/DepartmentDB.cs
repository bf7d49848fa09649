/*
 * Reads the owning company ID of a department unit from ORG_DEPARTMENT.
 */
using System;
using System.Data;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    public class DepartmentDB
    {

        /// <summary>
        /// 根据部门获取所属的公司
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns>公司ID</returns>
        public Guid GetCompanyID(Guid orgid)
        {
            string sql = @"SELECT CompanyID FROM ORG_DEPARTMENT WHERE UNITID=@orgid";
            DataTable table = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@orgid", orgid));
            Guid id = Guid.Empty;
            // Returns Guid.Empty unless exactly one row matches; a NULL CompanyID also yields
            // Guid.Empty, otherwise its text is parsed back into a Guid.
            if (table != null && table.Rows.Count == 1)
            {
                id = table.Rows[0]["CompanyID"] == DBNull.Value ? Guid.Empty : new Guid(table.Rows[0]["CompanyID"].ToString());
            }
            return id;
        }
    }
}
