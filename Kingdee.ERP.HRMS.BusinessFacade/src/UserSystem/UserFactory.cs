using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    /// <summary>
    /// 用户的读取：按ID、按职员，以及用户列表页面的查询（条件与排序由页面给出）。
    /// </summary>
    public class UserFactory
    {
        private static readonly UserFactory s_instance = new UserFactory();

        private UserFactory()
        {
        }

        public static UserFactory Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 按ID取用户；没有时为 null。
        /// </summary>
        public User GetUser(Guid userId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT * FROM HRMS_Users WHERE ID = ?", out dt, DbUtils.MakeGuidInParam("ID", userId));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            return new User(dt.Rows[0]);
        }

        /// <summary>
        /// 职员的各个用户（按帐号）
        /// </summary>
        public User[] GetUserbyEmpid(Guid empID)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT * FROM HRMS_Users WHERE FEmpID = ? ORDER BY Account", out dt, DbUtils.MakeGuidInParam("FEmpID", empID));
            User[] users = new User[dt.Rows.Count];
            for (int i = 0; i < users.Length; i++)
            {
                users[i] = new User(dt.Rows[i]);
            }
            return users;
        }

        /// <summary>
        /// 用户列表：ID、Account、FUserName、Description、IsStop、IsAdmin、职员姓名 Name 与主岗全名 FullPositionName；
        /// where 与 sort 为页面拼好的条件与排序（可为空），最多 maxReturn 行（不大于 0 时不限）。
        /// </summary>
        public DataTable SelectByDataTable(string where, string sort, int maxReturn)
        {
            string sql = @"SELECT * FROM (SELECT A.ID, A.Account, A.FUserName, A.Description, A.IsStop, A.IsAdmin, A.LastLoginDateTime,
                    E.Name, U.FullName || '_' || P.Name AS FullPositionName
                    FROM HRMS_Users A LEFT OUTER JOIN HM_Employees E ON E.EM_ID = A.FEmpID
                    LEFT OUTER JOIN ORG_Position_Employee PE ON PE.EmID = A.FEmpID AND PE.IsPrimary = 1
                    LEFT OUTER JOIN ORG_Position P ON P.ID = PE.PositionID LEFT OUTER JOIN ORG_Unit U ON U.ID = P.UnitID
                    WHERE A.Deleted = FALSE) T";
            return Select(sql, where, sort, maxReturn);
        }

        /// <summary>
        /// 某类用户（HRMS_Users 别名 A）的列表，条件与排序同上。
        /// </summary>
        public DataTable SelectByDataTable(string where, string sort, int maxReturn, UserTypeEnum userType)
        {
            string sql = "SELECT A.* FROM HRMS_Users A WHERE A.IsAdmin = " + ((int)userType).ToString();
            if (where != null && where.Trim().Length > 0)
            {
                sql += " AND (" + where + ")";
                where = null;
            }
            return Select(sql, where, sort, maxReturn);
        }

        private static DataTable Select(string sql, string where, string sort, int maxReturn)
        {
            if (where != null && where.Trim().Length > 0)
            {
                sql += " WHERE " + where;
            }
            if (sort != null && sort.Trim().Length > 0)
            {
                sql += " ORDER BY " + sort;
            }
            if (maxReturn > 0)
            {
                sql += " LIMIT " + maxReturn.ToString();
            }
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }
    }

    /// <summary>
    /// 用户的登录方式（SP_HR_User_GetLoginType 的结果）
    /// </summary>
    public enum LoginRightsType
    {
        /// <summary>
        /// 人力资源系统的口令
        /// </summary>
        HRPassWord = 0,
        /// <summary>
        /// K3 的口令
        /// </summary>
        K3PassWord = 1
    }
}
