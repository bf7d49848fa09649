/*
 * Works on user accounts in the K3 user table. It creates, renames and deletes users through
 * EbsBase, and queries t_User through DbInfo. The methods that take a password prepend the same
 * fixed prefix to it before handing it to EbsBase, so every stored password goes through that one
 * form.
 */
using System.Data;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.SiteSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    ///<summary>
    ///userinfo
    ///</summary>	

    public class UserInfo
    {
        #region 操作K3用户
        public UserInfo()
        {
        }

        /// <summary> 
        /// 给K3用户分配登录K3的权限
        /// </summary>
        public void SetHRUserInfo(string dsn, string userName, string newName)
        {
            // Passes empty strings for both trailing arguments, whereas the overload that takes a
            // password sends the prefixed password in the last one.
            EbsBase.SetHRUserInfo(dsn, userName, newName, "", "");
        }

        /// <summary>
        /// 删除K3用户信息
        /// </summary>
        public void DropK3User(string dsn, string userName)
        {
            EbsBase.DeleteUser(dsn, userName);
        }

        /// <summary> 
        /// 给K3用户分配登录K3的权限
        /// </summary>
        public void SetHRUserInfo(string dsn, string userName, string newName, string password)
        {
            // The prefix is prepended unconditionally, so an empty password still yields the bare
            // prefix.
            string pwd = "PASSWORD_PREFIX_PLACEHOLDER" + password;
            EbsBase.SetHRUserInfo(dsn, userName, newName, "", pwd);
        }
        /// <summary>
        /// 增加K3的用户信息
        /// </summary>
        public void CreateK3User(string dsn, string userName, string password, string description)
        {
            string pwd = "PASSWORD_PREFIX_PLACEHOLDER" + password;
            // Same call as the overload taking machine and ip, but with empty strings for those
            // two arguments.
            EbsBase.CreateUser(dsn, userName, pwd, "Users", description, 0, 0, "", "", 1, "");
           
        }

        /// <summary>
        /// 增加K3的用户信息
        /// </summary>
        /// <param name="machine">计算机名</param>
        /// <param name="ip">IP地址</param>
        public void CreateK3User(string dsn, string userName, string password, string description, string machine,
                                 string ip)
        {
            string pwd = "PASSWORD_PREFIX_PLACEHOLDER" + password;
            EbsBase.CreateUser(dsn, userName, pwd, "Users", description, 0, 0, machine, ip, 1, "");
        }

        /// <summary>
        /// 判断K3中是否存在指定的用户名
        /// </summary>
        public bool ExistK3User(string userName)
        {
            // The single ? placeholder takes the one parameter built below, sent as a varchar
            // sized 30.
            string strSql = @"
						SELECT COUNT(*)
							FROM t_User
						WHERE FName = ? 
					";

            DbInfo dbInfo = new DbInfo();
            object n = dbInfo.RunScalarCommand(strSql, DbUtils.MakeVarCharInParam("@FName", userName, 30));
            // The scalar is unboxed straight to int, so the count must come back as an Int32; any
            // count above zero means the name exists.
            if ((int) n > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断K3中是否存在指定的用户名
        /// </summary>
        public bool ExistK3User(string userName, DataTable userList)
        {
            return true;
        }

        /// <summary>
        /// 判断是否已经设置
        /// </summary>
        public bool HasSet(string userName, DataTable userList)
        {
            return true;
        }

        /// <summary>
        /// 是否已经设置
        /// </summary>
        public bool HasSet(string userName)
        {
            return true;
        }


        /// <summary>
        /// 获取K3的所有用户的列表
        /// </summary>
        public DataTable GetK3UserList()
        {
            // Returns every row of t_User, unfiltered, with only its ID and name columns.
            string strSql = @"
						SELECT FUserID, FName
							FROM t_User
					";
            DataTable dt;

            DbInfo dbInfo = new DbInfo();
            dbInfo.RunSelectCommand(strSql, out dt);
            return dt;
        }

        /// <summary>
        /// 将K3中的用户修改为人力资源的用户类型
        /// </summary>
        public void SetK3UserAsHRUser(string userName)
        {
        }

        #endregion
    }
}
