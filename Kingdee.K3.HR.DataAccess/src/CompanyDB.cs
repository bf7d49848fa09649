/*
 * Loads one company record for an organization unit. The company row is joined to its ORG_UNIT row
 * to get the unit name, and some of the selected columns are copied onto a Company model. When
 * there is no match, or more than one, the result is null.
 */
using System;
using System.Data.SqlClient;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 公司业务实现类
    /// </summary>
    public class CompanyDB
    {

        #region 公司信息


        /// <summary>
        /// 获取公司信息
        /// </summary>
        /// <param name="orgID">组织ID</param>
        /// <returns>公司信息</returns>
        public Company GetCompany(Guid orgID)
        {
            //向返回的sql语句中增加公司负责人的信息
            string sql = string.Format(@"SELECT UnitID,B.NAME AS UNITNAME,
                            PrincipalID,
                            Corporator,
                            WorkScope,
                            Description,
                            PositionSystemKey,
                            IsReferrence_PS,
                            AllowReferrence,
                            ParentID,
                            TradeID,
                            EconomyCategoryID,
                            Telephone,
                            Fax,
                            Address,
                            PostCode,
                            Email,
                            Homepage
                            FROM ORG_COMPANY 
                            INNER JOIN ORG_UNIT B ON B.ID=ORG_COMPANY.UnitID
                            WHERE UNITID = @orgID
                            ");
            string sqlString = sql;

            var data = DbUtils.ExecuteDataTable(sqlString, DbUtils.MakeGuidInParam("@orgID", orgID));
            // Zero rows and several rows both return null, so a caller cannot tell these two cases
            // apart.
            if (data != null && data.Rows.Count == 1)
            {
                var row = data.Rows[0];
                var model = new Company();
                // UnitID is taken from the argument, not from the row; the WHERE clause makes the
                // two equal.
                model.UnitID = orgID;
                // A NULL column becomes Guid.Empty; any other value is parsed from its text, so it
                // must print as a GUID.
                model.PrincipalID = row["PrincipalID"] == DBNull.Value ? Guid.Empty : new Guid(row["PrincipalID"].ToString());
                model.PositionSystemKey = row["PositionSystemKey"] == DBNull.Value ? Guid.Empty : new Guid(row["PositionSystemKey"].ToString());
                model.ParentID = row["ParentID"] == DBNull.Value ? Guid.Empty : new Guid(row["ParentID"].ToString());
                // The flag is true only when the column text is exactly "1"; NULL or any other
                // text gives false.
                model.AllowReferrence = (row["AllowReferrence"] == DBNull.Value ? 0 : row["AllowReferrence"].ToString() == "1" ? 1 : 0) != 0;
                model.IsReferrence_PS = (row["IsReferrence_PS"] == DBNull.Value ? 0 : row["IsReferrence_PS"].ToString() == "1" ? 1 : 0) != 0;
                // The name comes from the joined ORG_UNIT row, and NULL becomes an empty string.
                model.CompanyName = row["UNITNAME"] == DBNull.Value ? string.Empty : row["UNITNAME"].ToString();
                return model;
            }
            return null;
        }

        #endregion
    }
}
