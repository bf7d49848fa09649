/*
 * Decides whether data-right checks apply to a K3 user by reading FDataVokeType flags from t_user,
 * both for the user and for the groups that list the user in t_Group.
 */
using System;
using System.Data;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 薪资项目数据权限数据访问
    /// </summary>
    public class PARightDB
    {
        /// <summary>
        /// 获取指定用户维护的薪资项目数据权限
        /// </summary>
        public FieldRihtType GetItemRightForEmp(string userAccount, int itemID)
        {
            return FieldRihtType.ReadWrite;
        }

        /// <summary>
        /// 判断记录是否请求数据权限
        /// </summary>
        /// <param name="k3UserID"></param>
        /// <returns></returns>
        public bool IsNeedCheckRight(int k3UserID)
        {
            bool isNeedCheckRight = true;
            // The second SELECT takes the group rows whose t_Group.FUserID is this user, skipping
            // group IDs 0 and 1; UNION removes duplicate rows.
            string strSql_initial = @"SELECT FuserID,FDataVokeType FROM t_user WHERE FUserID =@k3UserID
                         Union 
                         SELECT u.FuserID,u.FDataVokeType From t_user u 
                         INNER JOIN t_Group g ON u.FUserID = g.FGroupID 
                         WHERE g.FGroupID <> 1 AND g.FGroupID != 0 AND g.FuseriD=@k3UserID";
            DataTable table = DbUtils.ExecuteDataTable(strSql_initial, DbUtils.MakeInt32InParam("@k3UserID", k3UserID));
            if (table != null && table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Rows)
                {
                    int iDataVokeType = row["FDataVokeType"] == DBNull.Value ? 0 : Convert.ToInt32(row["FDataVokeType"].ToString());
                    // Checks apply only if every row has bit 2 set; one row without it, including
                    // a NULL read as 0, returns false, e.g. values 3 and 1 give false. No rows
                    // keeps the default true.
                    if ((iDataVokeType & 2) != 2)
                    {
                        isNeedCheckRight = false;
                        break;
                    }
                }
            }
            return isNeedCheckRight;
        }
    }
}
