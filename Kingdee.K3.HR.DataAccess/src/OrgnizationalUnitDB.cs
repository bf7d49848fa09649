/*
 * Reads organizational units from ORG_UNIT by ID or by code, returning single columns, a full
 * OrganizationalUnit, or the IDs that match a list of codes. Lookups by ID treat anything other
 * than exactly one row as not found and fall back to a default such as Guid.Empty, an empty
 * string, 0 or null. GetHigherUpID combines GetCode and GetFrameworkID: it treats a unit's code as
 * its parent's code plus five trailing characters, and it looks for the parent only in the same
 * framework.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 组织单元数据仓
    /// </summary>
    public class OrgnizationalUnitDB
    {
        /// <summary>
        /// 取组织单元框架ID
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
        public Guid GetFrameworkID(Guid orgid)
        {
            const string sqlStr = @"
					SELECT FrameworkID 
						FROM Org_Unit 
							WHERE (ID = @orgid)
					";
            // The GUID is bound as a parameter; on no match or several matches the result stays
            // Guid.Empty.
            DataTable dataTable = DbUtils.ExecuteDataTable(sqlStr, DbUtils.MakeGuidInParam("@orgid", orgid));
            Guid frameworkid = Guid.Empty;
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                frameworkid = new Guid(dataTable.Rows[0]["FrameworkID"].ToString());
            }
            return frameworkid;
        }

        /// <summary>
        /// 读取组织单元
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
        public OrganizationalUnit GetOrganizationalUnit(Guid orgid)
        {
            string sql = "SELECT ID,\r\n                        FrameworkID,\r\n                        Name,\r\n                        Code,\r\n                        CategoryID,\r\n                        CreateTime,\r\n                        EndTime,\r\n                        StatusID,\r\n                        OrderCode,\r\n                        SelfCode,\r\n                        UnitLevel,\r\n                        FullName,\r\n                        K3UnitCode \r\n                        FROM ORG_UNIT \r\n                        WHERE ID = @orgid\r\n                        ";
            DataTable dataTable = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@orgid", orgid));
            // Only a unique match is mapped; no row, or duplicate IDs, give null.
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                DataRow dr = dataTable.Rows[0];
                OrganizationalUnit orgController = new OrganizationalUnit();
                orgController.UnitID = new Guid(dr["ID"].ToString());
                orgController.FrameWorkID = new Guid(dr["FrameworkID"].ToString());
                orgController.UnitName = dr["Name"].ToString();
                orgController.UnitCode = dr["Code"].ToString();
                orgController.CategoryID = int.Parse(dr["CategoryID"].ToString());
                // Null dates become DateTime.MinValue, a null status becomes 1, null text columns
                // become empty strings and a null UnitLevel becomes Guid.Empty.
                orgController.CreateTime = (dr["CreateTime"] == DBNull.Value) ? DateTime.MinValue : DateTime.Parse(dr["CreateTime"].ToString());
                orgController.EndTime = (dr["EndTime"] == DBNull.Value) ? DateTime.MinValue : DateTime.Parse(dr["EndTime"].ToString());
                orgController.StatusID = (dr["StatusID"] == DBNull.Value) ? 1 : int.Parse(dr["StatusID"].ToString());
                orgController.OrderCode = (dr["OrderCode"] == DBNull.Value) ? "" : dr["OrderCode"].ToString();
                orgController.SelfCode = (dr["SelfCode"] == DBNull.Value) ? "" : dr["SelfCode"].ToString();
                orgController.UnitLevel = (dr["UnitLevel"] == DBNull.Value) ? Guid.Empty : new Guid(dr["UnitLevel"].ToString());
                orgController.FullName = (dr["FullName"] == DBNull.Value) ? "" : dr["FullName"].ToString();
                orgController.K3UnitCode = (dr["K3UnitCode"] == DBNull.Value) ? "" : dr["K3UnitCode"].ToString();
                return orgController;
            }
            return null;
        }

        /// <summary>
        /// 获取部门、组织单元名称
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
        public string GetOrgUnitName(Guid orgid)
        {
            const string sql = "SELECT NAME FROM ORG_UNIT WHERE ID=@orgid";
            DataTable dataTable = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@orgid", orgid));
            // Stays empty when the unit is missing or the ID matches more than one row.
            string orgName = "";
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                orgName = dataTable.Rows[0]["NAME"].ToString();
            }
            return orgName;
        }

        /// <summary>
        /// 取上级ID
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
        public Guid GetHigherUpID(Guid orgid)
        {
            string currentCode = GetCode(orgid);
            // A code shorter than one five-character segment has no parent; this also covers a
            // missing unit, since GetCode then returns an empty string.
            if (currentCode.Length < 5)
            {
                return Guid.Empty;
            }
            // The parent lookup is limited to the same framework, so an equal code in another
            // framework is not matched.
            Guid frameworkid = GetFrameworkID(orgid);
            // Example: code "0000100002" has length 10, so pos is 5, and Remove(5, 5) leaves
            // "00001" as the parent code.
            int pos = currentCode.Length - 5;
            string codeStr = currentCode.Remove(pos, 5);
            const string sqlStr = @"SELECT  id  FROM Org_Unit
						 WHERE (code = @code)
								and frameworkid=@frameworkID";
            DataTable dataTable = DbUtils.ExecuteDataTable(sqlStr,
                DbUtils.MakeNVarCharInParam("@code", codeStr, 200),
                DbUtils.MakeGuidInParam("@frameworkID", frameworkid));
            // Empty when no unit, or more than one, has the parent code in that framework.
            Guid higherID = Guid.Empty;
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                higherID = new Guid(dataTable.Rows[0]["id"].ToString());
            }
            return higherID;
        }

        /// <summary>
        /// 取编码
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
        public string GetCode(Guid orgid)
        {
            const string sql = @"
					SELECT code 
						FROM Org_Unit 
							WHERE (ID = @orgid)
					";
            DataTable dataTable = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@orgid", orgid));
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                return dataTable.Rows[0]["code"].ToString();
            }
            // The empty string signals not found; GetHigherUpID relies on its length being below
            // 5.
            return "";
        }

        /// <summary>
        /// 获取组织单元类型
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
        public int GetOrgUnitCategory(Guid orgid)
        {
            const string sql = "SELECT CategoryID FROM ORG_UNIT WHERE ID=@orgid";
            DataTable dataTable = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@orgid", orgid));
            // A missing unit, duplicate rows or a null CategoryID all yield 0.
            int orgCategory = 0;
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                orgCategory = (dataTable.Rows[0]["CategoryID"] == DBNull.Value) ? 0 : int.Parse(dataTable.Rows[0]["CategoryID"].ToString());
            }
            return orgCategory;
        }

        /// <summary>
        /// 根据unit编码查单元ID
        /// </summary>
        /// <param name="UnitCodes"></param>
        /// <returns></returns>
        public Guid[] GetOrgUintIDByCode(string[] UnitCodes)
        {
            Guid[] orgUintIDs = null;

            // Null or empty input returns an empty array without querying the database.
            if (UnitCodes == null || UnitCodes.Length == 0)
            {
                orgUintIDs = new Guid[0];
                return orgUintIDs;
            }

            string codes = "";
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            int paramIndex = 0;
            // Each code gets its own numbered parameter, so the code values never enter the SQL
            // text; only the generated names do.
            foreach (string s in UnitCodes)
            {
                string paramName = "@code" + paramIndex;
                codes = codes + paramName + ",";
                parameters.Add(DbUtils.MakeNVarCharInParam(paramName, s, 200));
                paramIndex++;
            }

            // Drops the trailing comma; with codes A and B the list becomes "@code0,@code1" and
            // the query reads CODE IN (@code0,@code1).
            if (codes.IndexOf(",") != -1)
            {
                codes = codes.Substring(0, codes.Length - 1);
            }
            string sql = "SELECT ID FROM ORG_UNIT WHERE CODE IN (" + codes + ")";
            DataTable dataTable = DbUtils.ExecuteDataTable(sql, parameters.ToArray());
            // When no code matches, orgUintIDs stays null, so callers get null here rather than
            // the empty array returned for empty input.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                // The result length follows the matched rows, not the input, so duplicate or
                // unknown codes change it, and the order is whatever the query returns.
                orgUintIDs = new Guid[dataTable.Rows.Count];
                int i = 0;
                foreach (DataRow dr in dataTable.Rows)
                {
                    orgUintIDs[i] = new Guid(dr["ID"].ToString());
                    i++;
                }
            }

            return orgUintIDs;
        }
    }
}
