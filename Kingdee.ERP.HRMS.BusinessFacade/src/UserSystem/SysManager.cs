/*
 * Represents an account that administers one organizational unit. Its static queries report which
 * unit an account manages, which administrators a caller may see, and how one account ranks
 * against another. An instance holds an ID and, once loaded, a DataRow in RowCache; the getters
 * call Load on first use unless the row came from the constructor, as it does for rows from
 * GetAdministrators. Static methods build SQL text from IDs and from quoted accounts run through
 * EscapeSql, and the account administrator, matched case-insensitively, is handled by special
 * cases before any query. Unit codes nest by prefix, so a LIKE on a caller's code selects the
 * caller's unit and everything under it.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    /// <summary>
    /// 系统管理员业务对象，不管人员与单位的上下级权限只管当前帐户的管理工作；
    /// 如果要用到权限则调用HRMS.BusinessFacade.CompanyUserInfos中的相应管方法；
    /// </summary>
    public class SysManager
    {
        /// <summary>
        /// GetAdminType 对不在任何管理员组的帐号的结果（无权限组）
        /// </summary>
        public const SysManagerType ADMINISTRATOR_NO = SysManagerType.Null;

        /// <summary>
        /// Set either by the DataRow constructor or by Load on the first property read, and never
        /// cleared afterwards, so later reads reuse it.
        /// </summary>
        protected DataRow RowCache;

        private Guid m_id;

        /// <summary>
        /// 系统管理员管理对象构造函数
        /// </summary>
        /// <param name="ID">用户ID</param>
        public SysManager(Guid ID)
        {
            // No database access happens here; the first property getter fetches the row.
            m_id = ID;
        }

        public SysManager(DataRow row)
        {
            if (row == null)
            {
                throw new System.ArgumentNullException();
            }
            // Every getter uses this row as it is, so it must carry the ID, Account, UnitName,
            // UnitID and Description columns, as the rows from GetAdministrators do.
            RowCache = row;

            m_id = DbUtils.GetGuidValue(RowCache["ID"]);
        }
        /// <summary>
        /// 管理员ID
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_id;
            }
            // Changing the ID does not drop a row already in RowCache, so after a load the getters
            // keep returning the earlier account's values.
            set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// 帐户
        /// </summary>
        public string Account
        {
            get
            {
                if (RowCache == null)
                {
                    Load(m_id);
                }
                return DbUtils.GetStringValue(RowCache["Account"]);
            }
        }

        /// <summary>
        /// 范围，不可更改该属性直接设值，请调用SetRange方法
        /// </summary>
        public string UnitName
        {
            get
            {
                if (RowCache == null)
                {
                    Load(m_id);
                }
                return DbUtils.GetStringValue(RowCache["UnitName"]);
            }
        }
        /// <summary>
        /// Load and GetAdministrators both select B.UnitID, so this getter works for rows from
        /// either source.
        /// </summary>
        public Guid UnitID
        {
            get
            {
                if (RowCache == null)
                {
                    Load(m_id);
                }
                return DbUtils.GetGuidValue(RowCache["UnitID"]);
            }
        }


        public string Description
        {
            get
            {
                if (RowCache == null)
                {
                    Load(m_id);
                }
                return DbUtils.GetStringValue(RowCache["Description"]);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        protected void Load(Guid ID)
        {
            DataTable dt;
            // The left outer joins keep an account that has no HRMS_SysManage row; its UnitName
            // and UnitID then come back null.
            string cmdText =
                "Select A.ID,A.Account,C.Name As UnitName,A.Description,B.UnitID " +
                 "From HRMS_Users A " +
                 " Left Outer Join HRMS_SysManage B On A.ID=B.UserID " +
                 " Left Outer Join Org_Unit C On B.UnitID=C.ID " +
                 " Where A.ID='" + ID.ToString() + "'";
            DbUtils.RunSelectCommand(cmdText, out dt);
            if (dt.Rows.Count == 0)
            {
                // A missing user raises a plain Exception with a localized message instead of
                // leaving RowCache null.
                throw new System.Exception(HRResource.GetResource("当前ID：", "009004026752") + ID.ToString() + HRResource.GetResource("在表HRMS_Users中已不存在", "009004026762"));
            }
            RowCache = dt.Rows[0];
        }
        /// <summary>
        /// 完全删除对应的管理员信息
        /// </summary>
        public void DeleteAdministrator()
        {
            // The removal is handed to the User object for this ID, and RowCache is left as it
            // was.
            User user = User.GetUser(this.m_id);
            user.Drop();
        }

        /// <summary>
        /// 设置此系统管理员管理的单位或人员
        /// </summary>
        /// <param name="range">添加的管理范围</param>
        public void SetRange(Guid range)
        {
            //数据库操作
            string cmdText;
            // Only the HRMS_SysManage row changes. A cached row still shows the old UnitID and
            // UnitName, so a new instance is needed to see the new values.
            cmdText = "Update HRMS_SysManage " +
                "Set UnitID = '" + range.ToString() + "' Where UserID = '" + m_id.ToString() + "'";
            DbUtils.RunCommand(cmdText);
        }

        /// <summary>
        /// 根据帐户取得对应的系统管理员管理的对象单位或人员ID
        /// </summary>
        /// <param name="account">帐户</param>
        /// <returns>范围</returns>
        public static string[] GetRange(string account)
        {
            string[] a = new string[1];
            // The administrator account, compared case-insensitively, gets the business group ID,
            // or an empty array when there is no business group.
            if (account.ToLower() == "administrator")
            {
                if (OrganizationalUnit.GetBusinessGroup() != null)
                {
                    a[0] = OrganizationalUnit.GetBusinessGroup().ID.ToString();
                    return a;
                }
                else
                {
                    a = new string[0];
                    return a;
                }
            }

            string sqlCmm = "Select distinct A.UnitID " +
                "From HRMS_SysManage A inner join HRMS_Users B ON A.UserID = B.ID " +
                "Where B.Account = '" + EscapeSql(account.ToString()) + "'";

            // RunScalarCommand keeps only the first value, even if the account manages several
            // units. With no match the array still has one element, and that element is null.
            object result = DbUtils.RunScalarCommand(sqlCmm);
            if (result != null)
            {
                a[0] = result.ToString();
            }
            return a;

        }

        /// <summary>
        /// 根据帐户取得对应的系统管理员管理的对象单位或人员编码
        ///  历史文件名：FormPermission.vb
        ///  功能：用户所属管理范围的组织编码，该值包含 N 个字符，它是一个数值，不重复出现,例：（0103030303，0202030706）
        /// </summary>
        /// <param name="account">帐户</param>
        /// <returns>范围</returns>
        public static string GetRangeCode(string account)
        {
            string range = "";
            // For administrator the business group code is only a starting value: the method does
            // not return here, and the query below replaces the code if it finds a row.
            if (account.ToLower() == "administrator")
            {
                if (OrganizationalUnit.GetBusinessGroup() != null)
                {
                    range = OrganizationalUnit.GetBusinessGroup().Code;
                }
                else
                {
                    return null;
                }
            }

            // Only units with StatusID 1 count. A non-administrator account with no such unit gets
            // an empty string, not null.
            string sqlCmm = "Select distinct C.Code " +
                "From HRMS_SysManage A  inner join HRMS_Users B On A.UserID = B.ID " +
                " Left Outer Join Org_Unit C On C.ID = A.UnitID " +
                " Where C.StatusID = 1 AND B.Account = '" + EscapeSql(account.ToString()) + "'";

            object result = DbUtils.RunScalarCommand(sqlCmm);
            if (result != null)
            {
                range = result.ToString();
            }
            return range;
        }

        /// <summary>
        /// 取得所有系统管理员
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetAdministrators(string account)
        {
            // Each row becomes a SysManager built from that row, so its getters read the row
            // without another query.
            ArrayList be = new ArrayList();

            DataTable dt;
            string cmdText;
            string cmdCondition = "";
            if (account.ToLower() == "administrator")
            {
                cmdCondition = "1=1";
            }
            else
            {
                //取得登陆帐户对应的范围范围
                cmdText = "Select C.Code " +
                    "From HRMS_Users A " +
                    " Left Outer Join HRMS_SysManage B On A.ID=B.UserID " +
                    " Left Outer Join Org_Unit C On B.UnitID=C.ID " +
                    " Where A.Account='" + EscapeSql(account) + "'";
                // If the caller has no unit, no administrator matches.
                string rangeCode = DbUtils.GetStringValue(DbUtils.RunScalarCommand(cmdText), "");
                // Example: caller code 0103 gives C.Code Like '0103%', which matches 0103 itself
                // and 010305 but not 0104.
                cmdCondition = rangeCode == "" ? "1=0" : "C.Code Like '"
                    + EscapeSql(rangeCode) + "%'";

            }
            // Administrators with no unit have a null C.Code, so they pass only the 1=1 condition.
            cmdText =
                "Select A.ID,A.Account,C.Name As UnitName,A.Description,B.UnitID " +
                "From HRMS_Users A " +
                " Left Outer Join HRMS_SysManage B On A.ID=B.UserID " +
                " Left Outer Join Org_Unit C On B.UnitID=C.ID " +
                " Where IsAdmin = 1 And " + cmdCondition;
            DbUtils.RunSelectCommand(cmdText, out dt);
            foreach (DataRow row in dt.Rows)
            {
                be.Add(new SysManager(row));
            }
            return be;
        }

        /// <summary>
        /// 取得所有系统管理员(Table型)
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAdministratorsList(string account)
        {
             // Builds the same filter and query as GetAdministrators but returns the raw table
             // instead of wrapping each row in a SysManager, so any change to one query belongs in
             // both.
             DataTable dt;
            string cmdText;
            string cmdCondition = "";
            if (account.ToLower() == "administrator")
            {
                cmdCondition = "1=1";
            }
            else
            {
                //取得登陆帐户对应的范围范围
                cmdText = "Select C.Code " +
                    "From HRMS_Users A " +
                    " Left Outer Join HRMS_SysManage B On A.ID=B.UserID " +
                    " Left Outer Join Org_Unit C On B.UnitID=C.ID " +
                    " Where A.Account='" + EscapeSql(account) + "'";
                string rangeCode = DbUtils.GetStringValue(DbUtils.RunScalarCommand(cmdText), "");
                cmdCondition = rangeCode == "" ? "1=0" : "C.Code Like '"
                    + EscapeSql(rangeCode) + "%'";

            }
            cmdText =
                "Select A.ID,A.Account,C.Name As UnitName,A.Description,B.UnitID " +
                "From HRMS_Users A " +
                " Left Outer Join HRMS_SysManage B On A.ID=B.UserID " +
                " Left Outer Join Org_Unit C On B.UnitID=C.ID " +
                " Where IsAdmin = 1 And " + cmdCondition;
            DbUtils.RunSelectCommand(cmdText, out dt);
            
            return dt;
        }
        /// <summary>
        /// 添加一个系统用户
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="range"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public static Guid AddAdministrator(string account, string password, Guid range, string description)
        {
            // The count prevents a duplicate account. With a count above zero or an empty range
            // nothing is written and Guid.Empty is returned.
            string sqlCmd = "Select count(*) From HRMS_Users Where Account = '"
                + EscapeSql(account) + "'";
            int resultOfCount = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlCmd), 0);

            if (range != Guid.Empty && resultOfCount == 0)
            {
                RightManageDBUpdate rightManageDB = new RightManageDBUpdate();
                Guid userID = rightManageDB.AddAdministrator(account, range, description);
                UserRule userRule = new UserRule();
                // The password is stored twice: as a hash from Cryptography.GetHashValue, and as
                // LoginLib.Encode output through SetK3Password.
                userRule.SetPassword(userID, Cryptography.GetHashValue(password));
                userRule.SetK3Password(userID, LoginLib.Encode(password));
                return userID;           
            }
            return Guid.Empty;
        }

        /// <summary>
        /// 检测是否是管理员类型,除了super,subLower还可能为其他类型
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static SysManagerType GetAdminType(string account, string loginaccount)
        {
            // The checks run in order: a target of administrator gives Super, the same account
            // gives Self, and a caller of administrator gives Sub. Only after these is the
            // database read.
            if (account.ToLower() == "administrator")
            {
                return SysManagerType.Super;
            }
            if (account.Trim().ToLower() == loginaccount.Trim().ToLower())
            {
                return SysManagerType.Self;
            }
            if (loginaccount.Trim().ToLower() == "administrator")
            {
                return SysManagerType.Sub;
            }


            DataTable dt;
            // One query fetches the code for both accounts, and DataTable.Select then splits them.
            // If an account manages several units, only the code from its first matching row is
            // compared.
            string cmdText =
                "Select distinct A.Account,C.Code " +
                 "From HRMS_Users A " +
                 " Inner Join HRMS_SysManage B On A.ID=B.UserID " +
                 " Left Outer Join Org_Unit C On B.UnitID=C.ID " +
                 " Where A.Account='" + EscapeSql(account) + "' OR A.Account ='" + EscapeSql(loginaccount) + "'";
            DbUtils.RunSelectCommand(cmdText, out dt);
            // If either account has no HRMS_SysManage row the result is Null, because the first
            // join is inner.
            DataRow[] rows = dt.Select("Account='" + EscapeSql(account) + "'");
            if (rows.Length == 0)
            {
                return SysManagerType.Null;
            }
            // A row with no unit gives an empty code, and an empty caller code never passes the
            // prefix test below.
            string manageCode = DbUtils.GetStringValue(rows[0]["Code"], "");
            rows = dt.Select("Account='" + EscapeSql(loginaccount) + "' ");
            if (rows.Length == 0)
            {
                return SysManagerType.Null;
            }
            string loginCode = DbUtils.GetStringValue(rows[0]["Code"], "");
            // The target counts only when its code starts with the caller's non-empty code.
            if (loginCode != "" && manageCode.StartsWith(loginCode, StringComparison.Ordinal))
            {
                // A length difference of exactly 5 counts as Sub and anything else under the
                // caller counts as SubLower, e.g. caller 01 against target 0103030 gives Sub.
                if (manageCode.Length - loginCode.Length == 5)
                {  
                    return SysManagerType.Sub;
                }
                // Equal codes also end here: caller 0103 against target 0103 differs by 0, which
                // gives SubLower. A target code that does not start with the caller's code gives
                // Null below.
                return SysManagerType.SubLower;
            }
            return SysManagerType.Null;
        }

        /// <summary>
        /// 检测是否是管理员类型,除了super,group,company外HRMS不再视任何类型
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static SysManagerType GetAdminType(string account)
        {
            // Unlike the two-argument overload, this ranks only by the account's own range code:
            // no code gives Null, a code without a dot gives Group, and a code with a dot gives
            // Company.
            if (account.ToLower() == "administrator")
            {
                return SysManagerType.Super;
            }
            else
            {
                // GetRangeCode returns an empty string when no active unit matches, and that case
                // also leads to Null.
                string range = GetRangeCode(account);
                if ((range != null) && (range != ""))
                {
                    if (range.IndexOf(".", 0) == -1)
                    {
                        return SysManagerType.Group;
                    }
                    else
                    {
                        return SysManagerType.Company;
                    }
                }
            }

            return SysManagerType.Null;
        }

        /// <summary>
        /// 是否是系统管理员
        /// </summary>
        public static bool IsAdmin(string account)
        {
            if (account.ToLower() == "administrator")
            {
                return true;
            }
            // Any HRMS_SysManage row for the account makes it an admin, whatever its unit's
            // status; the administrator account needs no row.
            string sqlCmm = "Select count(*)  From HRMS_SysManage A,HRMS_Users B Where A.UserID = B.ID AND B.Account = '" + EscapeSql(account) + "'";

            int i = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlCmm));


            if (i > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据帐户得到组织编码
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static string GetUnitCode(string account)
        {
            if (account.ToLower() == "administrator")
            {
                // The administrator account gets a fixed code without a query.
                return "KD01";
            }
            // Only active units (StatusID 1) count, and the first row's code is returned. Unlike
            // GetRangeCode, no match gives null rather than an empty string.
            string sqlCmm = "Select C.Code From HRMS_SysManage A,HRMS_Users B,Org_Unit C Where A.UserID = B.ID AND A.UnitID = C.ID"
                + "  AND (C.StatusID = 1) AND B.Account = '" + EscapeSql(account) + "'";
            DataTable dt;

            DbUtils.RunSelectCommand(sqlCmm, out dt);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["Code"].ToString();
            }

            return null;
        }



        /// <summary>
        /// 某一个组织下面是否存在系统管理员
        /// </summary>
        /// <param name="unitID">组织ID</param>
        /// <returns></returns>
        public static bool IsExistAdmin(Guid unitID)
        {
            // Counts assignments to this exact unit ID only; administrators of units below it are
            // not counted.
            string sqlCmm =
                "Select Count(*) From " +
                "HRMS_SysManage  Where UnitID = '" + unitID.ToString() + "'";
            int result = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlCmm), 0);
            if (result > 0)
            {
                return true;
            }
            return false;
        }
    }
}
